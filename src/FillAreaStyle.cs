/*
 * Numbers the fill styles of a closed area, from no fill to weather fill.
 */
namespace renvofen.micaps3
{
    public enum FillAreaStyle
    {
        No_Fill = 0,
        Color_Fill = 1,
        Hatch_Pattern = 2,
        ColorLinearGradualChange = 3,
        weatherFillArea = 4
    }
}
