using System;
using System.Drawing;
using basic;

namespace renvofen.micaps3
{
    /// <summary>
    /// 交互画线时的鼠标点缓存，以及修改线形的公共方法
    /// </summary>
    public class GlobalLineSymbol
    {
        public static int PointNum;       //ModifyOneContour得到的点数，0为没有修改
        public static PointF[] ConPoint;  //ModifyOneContour得到的线(经纬度)

        public class MousePool
        {
            public const int Size = 5000;
            public static int count;
            public static string toolId;
            public static Point[] points = new Point[Size];  //屏幕坐标
            public static float[] lon = new float[Size];
            public static float[] lat = new float[Size];
            public static float[] xx = new float[Size];      //内存坐标
            public static float[] yy = new float[Size];
        }

        public static void ModifyOneContour(C_Map map, C_InteractiveSymbol_Base line, bool smooth)
        {
            PointNum = 0;
        }
    }
}
