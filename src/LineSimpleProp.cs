/*
 * Holds a simple line's style as public fields; unlike the other two classes, its line type is the
 * LineType enum rather than an int.
 */
using System.Drawing;
using basic.OPENGL.Entities;

namespace renvofen.micaps3
{
    public class LineSimpleProp 
    {
        public System.Drawing.Color linecolor;
        public int linewidth;
        public basic.OPENGL.Entities.LineType linetype;
        public bool bIsShadow;
    }
}
