/*
 * Numbers the five dash styles a line can be drawn with, solid first.
 */
namespace renvofen.micaps3
{
    //与ListDataLineType中名称的顺序一致
    public enum E_LineType
    {
        Solid = 0,
        Dash = 1,
        DashDot = 2,
        DashDotDot = 3,
        Dot = 4
    }
}
