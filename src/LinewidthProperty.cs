/*
 * Property-grid object exposing a line width that starts at 3.
 */
using System.ComponentModel;
using Micaps.Base.Gui.ToolWindows.PropertyWindow;

namespace renvofen.micaps3
{
    public class LinewidthProperty : C_ChartBase_Property
    {
        protected int linewidth = 3;
        public LinewidthProperty()
        {
        }

        [Category("线条属性"),
        GlobalizedPropertyAttribute("pLineWidth"),
        Description("线宽")]
        public int pLineWidth
        {
            get { return linewidth; }
            set
            {
                // Values outside 1 to 60 are dropped without notice, so setting 0 or 61 keeps the
                // previous width.
                if (value <= 0 || value > 60) return;
                linewidth = value;
            }
        }
    }
}
