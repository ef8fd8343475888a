/*
 * Holds arrowhead line style settings as public fields, with no methods or checks.
 */
using System.Drawing;

namespace renvofen.micaps3
{

    public class LineArrowhead
    {
        public int arrowtype;
        public bool bIsShadow;
        public int linewidth;
        public int linetype;
        public System.Drawing.Color linecolor;
    }
}
