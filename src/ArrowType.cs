/*
 * Numbers the arrow styles a line can carry; each red style is its plain counterpart plus 7, e.g.
 * Arrow is 3 and Arrow_Red is 10.
 */
namespace renvofen.micaps3
{
    //0-6为属性表中的箭头，7-13为其红色的同类(文件代码1117-1123)
    public enum ArrowType
    {
        Crewel_Arrow_front = 0,
        Crewel_Arrow_middle = 1,
        Crewel_Arrow_bothsides = 2,
        Arrow = 3,
        ThickArrow = 4,
        Solid_Arrow_front = 5,
        Solid_Arrow_bothsides = 6,
        Crewel_Arrow_front_Red = 7,
        Crewel_Arrow_middle_Red = 8,
        Crewel_Arrow_bothsides_Red = 9,
        Arrow_Red = 10,
        ThickArrow_Red = 11,
        Solid_Arrow_front_Red = 12,
        Solid_Arrow_bothsides_Red = 13,
        /// <summary>
        /// 14 and 15 have no red counterpart and no descriptive name.
        /// </summary>
        Arrow_14 = 14,
        Arrow_15 = 15
    }
}
