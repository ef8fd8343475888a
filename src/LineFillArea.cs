/*
 * Holds the settings for a filled area and its outline as public fields, with no methods or
 * validation.
 */
using System.Drawing.Drawing2D;
using System.Drawing;
using basic.OPENGL.Entities;
using System.Drawing.Imaging;
namespace renvofen.micaps3
{
    public class LineFillArea
    {
        public bool bIsShadow;
        public int linewidth;
        public int linetype;
        public System.Drawing.Color linecolor;
        public System.Drawing.Color forecolor;
        public System.Drawing.Color backcolor;
        public float angle;
        public int filltype;
        /// <summary>
        /// The hatch style is stored beside the integer filltype code, and nothing here ties the
        /// two together.
        /// </summary>
        public System.Drawing.Drawing2D.HatchStyle hstyle;
        public bool IsDrawFrame; //是否绘制填充区域边框
        public int qxfillpattern;//2号气象报文中的填充图案
    }
}
