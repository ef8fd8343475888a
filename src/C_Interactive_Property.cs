/*
 * Property object carrying a C_Interactive, which Browsable(false) keeps out of the property grid.
 */
using System.ComponentModel;

namespace renvofen.micaps3
{
    public class C_Interactive_Property : C_ChartBase_Property
    {
        [Browsable(false)]
        public C_Interactive ci;
    }
}
