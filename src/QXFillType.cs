/*
 * Names six area fill kinds, numbered 0 to 5 in declaration order.
 */
using renvofen.micaps3;
namespace renvofen.micaps3 {


    public enum QXFillType
    {
        RainArea,

        SnowArea,

        thunderstorm,

        brumeArea,

        galeArea,

        sandstormArea
    }
}
