/*
 * Reshapes an existing line with a freshly drawn mouse stroke. ModifyOneContour reads the stroke
 * from the static MousePool arrays and projects both the stroke and the line to memory
 * coordinates. It cuts the line between the vertices nearest to the stroke's two ends and can
 * smooth the stroke. It then converts the stroke back with RevMemTY and leaves the spliced line in
 * the static ConPoint and PointNum.
 */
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
            /// <summary>
            /// Each array holds Size slots; ModifyOneContour reads lon and lat from index 1 to
            /// count, so count must stay below Size.
            /// </summary>
            public const int Size = 5000;
            public static int count;
            public static string toolId;
            public static Point[] points = new Point[Size];  //屏幕坐标
            public static float[] lon = new float[Size];
            public static float[] lat = new float[Size];
            public static float[] xx = new float[Size];      //内存坐标
            public static float[] yy = new float[Size];
        }

        /// <summary>
        /// 用鼠标画的一段(MousePool.lon/lat[1..count])替换线上离其首尾最近的两点之间的部分，
        /// 结果在ConPoint、PointNum中，没有修改时PointNum为0
        /// </summary>
        public static void ModifyOneContour(C_Map map, C_InteractiveSymbol_Base line, bool smooth)
        {
            // Cleared first so that every early return reports no change.
            PointNum = 0;
            PointF[] old = (PointF[])line.data;
            int count = MousePool.count;
            if (count < 2 || old == null || old.Length < 2) return;
            //画的一段，内存坐标
            PointF[] stroke = new PointF[count];
            for (int i = 0; i < count; i++)
                stroke[i] = Mem(map, MousePool.lon[i + 1], MousePool.lat[i + 1]);
            PointF[] mem = new PointF[old.Length];
            for (int i = 0; i < old.Length; i++)
                mem[i] = Mem(map, old[i].X, old[i].Y);
            int first = Nearest(mem, stroke[0]);
            int last = Nearest(mem, stroke[count - 1]);
            // A stroke drawn against the line's direction is flipped; for example, first 7 and
            // last 2 become 2 and 7, and the stroke is reversed.
            if (first > last)
            {
                Array.Reverse(stroke);
                int t = first;
                first = last;
                last = t;
            }
            if (smooth)
            {
                int outnum = 0;
                // The returned array can differ in length from count, so stroke.Length is used
                // from here on.
                stroke = GlobalRes.Spline3(count, stroke, 0, count - 1, 3, ref outnum);
            }
            // Keeps old[0..first-1] and old[last+1..end] and drops old[first] through old[last]:
            // 10 old points, first 2, last 7 and a 5-point stroke give 2 + 5 + 2 = 9 points.
            ConPoint = new PointF[first + stroke.Length + old.Length - 1 - last];
            Array.Copy(old, 0, ConPoint, 0, first);
            for (int i = 0; i < stroke.Length; i++)
            {
                float lon = 0, lat = 0;
                map.RevMemTY(stroke[i].X, stroke[i].Y, ref lon, ref lat);
                ConPoint[first + i] = new PointF(lon, lat);
            }
            Array.Copy(old, last + 1, ConPoint, first + stroke.Length, old.Length - 1 - last);
            PointNum = ConPoint.Length;
        }

        private static PointF Mem(C_Map map, float lon, float lat)
        {
            float x, y;
            map.MemTY(lon, lat, out x, out y);
            return new PointF(x, y);
        }

        private static int Nearest(PointF[] p, PointF q)
        {
            int k = 0;
            for (int i = 1; i < p.Length; i++)
                if (GlobalRes.Distance(p[i], q) < GlobalRes.Distance(p[k], q)) k = i;
            return k;
        }
    }
}
