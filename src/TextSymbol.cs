/*
 * Holds one text label's string, font, colour, angle, position and a screen-lock flag.
 */
using System.Drawing;

namespace renvofen.micaps3
{
    public class TextSymbol
    {
        public string text;
        public Font font;
        public Color color;
        public float angle;
        public bool byScreenFrame; //锁定在屏幕上
        public PointF postion;     //经纬度，锁定时为屏幕坐标
    }
}
