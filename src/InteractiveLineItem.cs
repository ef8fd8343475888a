/*
 * Holds one line's points together with the colour, dash type and width to draw it.
 */
using System.Drawing;
using basic.OPENGL.Entities;

namespace renvofen.micaps3
{
    public class InteractiveLineItem
    {
        public PointF[] pts;
        public Color linecolor;
        public LineType linetype;
        public int linewidth;
    }
}
