/*
 * Names seven point marker shapes, each pinned to an explicit integer code from 0 to 6.
 */
using renvofen.micaps3;

namespace renvofen.micaps3
{
    public enum PointSign : int
    {
        a_solieCircle=0,
        b_blankCircle=1,
        c_asterisk=2,
        d_triangle=3,
        e_solietriangle=4,
        f_squareness=5,
        g_solidsquareness=6,
    }
}
