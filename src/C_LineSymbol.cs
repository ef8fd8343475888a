/*
 * Draws, hit-tests and saves one interactive line symbol whose points are held in data as a PointF
 * array. Points trims the array and MemPoints turns it into drawing coordinates. Draw picks the
 * style from dataProperty and sends filled areas to DrawFillArea, arrows to DrawArrow and all
 * other lines to DrawLine. DrawLine uses GlobalMicapsID to choose a mark kind, and DrawMarks steps
 * along the line calling DrawMark with the Triangle and HalfCircle shapes. Selected works in
 * screen coordinates and shares the GlobalRes.bSelConOk flag with other symbols. SaveMicaps14 and
 * SaveXmlMicaps14 write the same trimmed points with the code from Micaps14Code.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Xml;
using basic;
using basic.OPENGL.Entities;
using OPENGL = basic.OPENGL;

namespace renvofen.micaps3
{
    /// <summary>
    /// 交互线符号：锋面、槽线、加强线、箭头、填充区等，data为经纬度PointF[]
    /// </summary>
    public class C_LineSymbol : C_InteractiveSymbol_Base
    {
        /// <summary>
        /// Label text drawn at each of the first StrptNum points of strdata; a null label turns
        /// labels off in Draw and a blank one saves as "0" with count 0.
        /// </summary>
        public string StrLabel;
        /// <summary>
        /// Color.Empty here makes Draw use the line's resolved colour for the label.
        /// </summary>
        public Color StrColor;
        /// <summary>
        /// When null, Draw makes a bold 12-point font for each call and disposes it afterwards; a
        /// font set here is never disposed by this class.
        /// </summary>
        public Font StrFont;

        //沿线标记的种类
        private const int MARK_TRIANGLE = 1;      //冷锋三角
        private const int MARK_HALFCIRCLE = 2;    //暖锋半圆
        private const int MARK_STATIONARY = 3;    //静止锋：三角与半圆分在两侧
        private const int MARK_OCCLUDED = 4;      //锢囚锋：三角与半圆在同侧
        /// <summary>
        /// Outline triangle, drawn as a closed stroke of width 1; the Past12hLengFengM ID uses it.
        /// </summary>
        private const int MARK_HOLLOWTRIANGLE = 5;
        /// <summary>
        /// Outline half circle; the arc's ends are not joined, so the side on the line stays open.
        /// </summary>
        private const int MARK_HOLLOWHALFCIRCLE = 6;
        private const int MARK_HOLLOWCIRCLE = 7;  //线外空心圆
        private const int MARK_SOLIDCIRCLE = 8;   //线外实心圆
        private const int MARK_ARC = 9;           //线外圆弧
        private const int MARK_SQUARE = 10;       //线外方形
        private const int MARK_TICK = 11;         //短横
        private const int MARK_WAVE = 12;         //两侧交替的圆弧
        private const int MARK_ONCIRCLE = 13;     //线上空心圆

        public C_LineSymbol()
            : base()
        {
            this.selected = false;
        }

        //去掉末尾的空点
        private PointF[] Points()
        {
            // Only trailing (0,0) points are dropped, because PointF.IsEmpty is true for them, and
            // at least one point is always kept. For example [(110,30),(115,35),(0,0),(0,0)] gives
            // a new two-point array. When nothing is trimmed the stored array itself is returned,
            // so callers must not write into the result.
            PointF[] p = (PointF[])data;
            int n = p.Length;
            while (n > 1 && p[n - 1].IsEmpty) n--;
            if (n == p.Length) return p;
            PointF[] r = new PointF[n];
            Array.Copy(p, r, n);
            return r;
        }

        //内存坐标，加上拖动偏移
        private PointF[] MemPoints()
        {
            // The drag offset is added after map.MemTY, so deltaX and deltaY are in drawing units,
            // not in the stored coordinates; a new array is built on every call.
            PointF[] p = Points();
            PointF[] m = new PointF[p.Length];
            for (int i = 0; i < p.Length; i++)
            {
                float x, y;
                map.MemTY(p[i].X, p[i].Y, out x, out y);
                m[i] = new PointF(x + this.deltaX, y + this.deltaY);
            }
            return m;
        }

        #region 绘制
        public override void Draw(GLGraphics g, bool onMem)
        {
            PointF[] pts = MemPoints();
            // Defaults used when dataProperty is neither LineSimpleProp nor LineArrowhead: blue,
            // width 2, solid, no shadow.
            Color color = Color.Blue;
            float width = 2;
            LineType linetype = LineType.LT_SOLID;
            bool shadow = false;
            LineSimpleProp lsp = this.dataProperty as LineSimpleProp;
            if (lsp != null)
            {
                color = lsp.linecolor;
                width = lsp.linewidth;
                linetype = lsp.linetype;
                shadow = lsp.bIsShadow;
            }
            // Checked after LineSimpleProp, so if both casts succeed the arrowhead's values win.
            LineArrowhead lar = this.dataProperty as LineArrowhead;
            if (lar != null)
            {
                color = lar.linecolor;
                width = lar.linewidth;
                linetype = (LineType)lar.linetype;
                shadow = lar.bIsShadow;
            }
            // mark makes DrawLine draw fronts in the single given colour and makes DrawFillArea
            // always draw the frame.
            bool mark = this.selected || !onMem;
            if (this.selected)
                color = Color.Green;
            // Applied after the selection colour, so when drawing off memory the purple replaces
            // green even for a selected symbol.
            if (!onMem)
                color = Color.FromArgb(170, 10, 170);

            LineFillArea lfa = this.dataProperty as LineFillArea;
            if (lfa != null)
            {
                // The frame keeps the area's own linecolor unless mark is set; the fill colours
                // come from lfa either way.
                DrawFillArea(g, pts, lfa, mark ? color : lfa.linecolor, mark);
            }
            else
            {
                if (shadow)
                {
                    // Push and Pop keep the shadow's translation from affecting the main line
                    // drawn next.
                    OPENGL.gl.PushMatrix();
                    // The shift shrinks as map.ScalefX grows: at ScalefX 2 the shadow moves by 0.7
                    // in x and -0.675 in y.
                    OPENGL.gl.Translatef(2.8f / (2 * map.ScalefX), -2.7f / (2 * map.ScalefX), 0);
                    // keepColor is true so that front triangles and half circles in the shadow are
                    // also black.
                    DrawLine(g, pts, Color.Black, width, linetype, lar, true);
                    OPENGL.gl.PopMatrix();
                }
                DrawLine(g, pts, color, width, linetype, lar, mark);
            }

            // Labels need all three: a positive count, a label text and label positions.
            if (this.StrptNum > 0 && this.StrLabel != null && this.strdata != null)
            {
                PointF[] sp = (PointF[])this.strdata;
                Font font = this.StrFont;
                if (font == null)
                    font = new Font("黑体", 12, FontStyle.Bold);
                Color col = this.selected ? Color.Green : this.StrColor;
                // Only an unset StrColor falls back; a selected symbol's label is always green.
                if (col.IsEmpty) col = color;
                for (int i = 0; i < this.StrptNum && i < sp.Length; i++)
                {
                    float x, y;
                    map.MemTY(sp[i].X, sp[i].Y, out x, out y);
                    g.DrawString(this.StrLabel, font, col, x + this.deltaX, y + this.deltaY);
                }
                // Only the fallback font made above is disposed.
                if (this.StrFont == null) font.Dispose();
            }
        }

        //按GlobalMicapsID画线及其标记，keepColor为真时锋面也用给定颜色
        private void DrawLine(GLGraphics g, PointF[] pts, Color color, float width, LineType linetype, LineArrowhead lar, bool keepColor)
        {
            // An arrowhead property takes this path whatever GlobalMicapsID is, so no front marks
            // are added.
            if (lar != null)
            {
                DrawArrow(g, pts, lar.arrowtype, color, width, linetype);
                return;
            }
            // Without keepColor the fronts use fixed blue and red and ignore the colour passed in.
            Color cold = keepColor ? color : Color.Blue;
            Color warm = keepColor ? color : Color.Red;
            // 0 means no marks; each case below that sets a mark kind draws the line first and the
            // marks over it.
            int markKind = 0;
            Color markColor = color;
            Color lineColor = color;
            switch (GlobalMicapsID)
            {
                case "RENVOFEN_MICAPS3_INTERACTIVE_LengFengM":
                    markKind = MARK_TRIANGLE; markColor = lineColor = cold; break;
                case "RENVOFEN_MICAPS3_INTERACTIVE_Past12hLengFengM":
                    markKind = MARK_HOLLOWTRIANGLE; markColor = lineColor = cold; break;
                case "RENVOFEN_MICAPS3_INTERACTIVE_NuanFengM":
                    markKind = MARK_HALFCIRCLE; markColor = lineColor = warm; break;
                case "RENVOFEN_MICAPS3_INTERACTIVE_Past12hNuanFengM":
                    markKind = MARK_HOLLOWHALFCIRCLE; markColor = lineColor = warm; break;
                case "RENVOFEN_MICAPS3_INTERACTIVE_NuanShiFengM":
                    // NuanShiFengM draws half circles in the passed colour, not in red.
                    markKind = MARK_HALFCIRCLE; break;
                case "RENVOFEN_MICAPS3_INTERACTIVE_JingZhiFengM":
                    // The stationary front draws its line in warm, gives triangles the cold colour
                    // and passes warm on as color2 for the half circles.
                    markKind = MARK_STATIONARY; markColor = cold; lineColor = warm; break;
                case "RENVOFEN_MICAPS3_INTERACTIVE_GuQiuFengM":
                    markKind = MARK_OCCLUDED; markColor = lineColor = keepColor ? color : Color.Purple; break;
                case "RENVOFEN_MICAPS3_INTERACTIVE_ShuangShiXian":
                case "RENVOFEN_MICAPS3_INTERACTIVE_BaoFENGXueStrong":
                    markKind = MARK_TICK; break;
                case "RENVOFEN_MICAPS3_INTERACTIVE_HollowCirPtStrong":
                    markKind = MARK_HOLLOWCIRCLE; break;
                case "RENVOFEN_MICAPS3_INTERACTIVE_SolidCirPtStrong":
                    markKind = MARK_SOLIDCIRCLE; break;
                case "RENVOFEN_MICAPS3_INTERACTIVE_HollowCirDashDotStrong":
                    // The dash-dot IDs override any line type from dataProperty.
                    markKind = MARK_HOLLOWCIRCLE; linetype = LineType.LT_DASHDOT; break;
                case "RENVOFEN_MICAPS3_INTERACTIVE_SolidCirDashDotStrong":
                    markKind = MARK_SOLIDCIRCLE; linetype = LineType.LT_DASHDOT; break;
                case "RENVOFEN_MICAPS3_INTERACTIVE_CirDotStrong":
                case "RENVOFEN_MICAPS3_INTERACTIVE_ArcStrong":
                    markKind = MARK_ARC; break;
                case "RENVOFEN_MICAPS3_INTERACTIVE_SquareDotStrong":
                    markKind = MARK_SQUARE; break;
                case "RENVOFEN_MICAPS3_INTERACTIVE_SpaceMarkStrong":
                    markKind = MARK_ONCIRCLE; break;
                // FlexStrong draws no line of its own, only alternating arcs every 10 units.
                case "RENVOFEN_MICAPS3_INTERACTIVE_FlexStrong":
                    DrawMarks(g, pts, color, color, MARK_WAVE, 10);
                    return;
                // IDs not listed, such as CaoXian, draw a plain line with no marks.
                default:
                    break;
            }
            g.DrawLines(lineColor, pts, width, linetype);
            // warm is always passed as the second colour, but only MARK_STATIONARY uses it.
            if (markKind != 0)
                DrawMarks(g, pts, markColor, warm, markKind, 40);
        }

        //沿线每隔space像素在线的左侧画一个标记
        private void DrawMarks(GLGraphics g, PointF[] pts, Color color, Color color2, int kind, float space)
        {
            // Both spacing and mark size are divided by map.ScalefX, so marks keep the same look
            // as the map scale changes.
            float step = space / map.ScalefX;
            float size = 7 / map.ScalefX;
            // The first mark sits half a step from the start. With space 40 and ScalefX 1 the
            // marks fall at 20, 60, 100 … along the whole line.
            float dist = step / 2;
            int n = 0;
            for (int i = 1; i < pts.Length; i++)
            {
                float dx = pts[i].X - pts[i - 1].X;
                float dy = pts[i].Y - pts[i - 1].Y;
                float len = (float)Math.Sqrt(dx * dx + dy * dy);
                // Zero-length segments are skipped so that the division below never divides by
                // zero; the carried distance is left unchanged.
                if (len == 0) continue;
                PointF u = new PointF(dx / len, dy / len);
                while (dist <= len)
                {
                    PointF p = new PointF(pts[i - 1].X + u.X * dist, pts[i - 1].Y + u.Y * dist);
                    DrawMark(g, p, u, size, kind, n, color, color2);
                    // n counts marks over the whole line, not per segment, so alternating kinds
                    // keep alternating across vertices.
                    n++;
                    dist += step;
                }
                // The leftover distance carries into the next segment. With step 40 and a first
                // segment of length 50, one mark falls at 20, dist becomes 60, and the next
                // segment starts at 10.
                dist -= len;
            }
        }

        private void DrawMark(GLGraphics g, PointF p, PointF u, float size, int kind, int n, Color color, Color color2)
        {
            // v is u turned a quarter turn. Kinds that use v put their mark on that side, and
            // kinds that use -v put it on the other side.
            PointF v = new PointF(-u.Y, u.X); //左侧法向
            switch (kind)
            {
                case MARK_TRIANGLE:
                    g.FillPolygon(color, Triangle(p, u, v, size));
                    break;
                case MARK_HOLLOWTRIANGLE:
                    g.DrawLines(color, Close(Triangle(p, u, v, size)), 1);
                    break;
                case MARK_HALFCIRCLE:
                    g.FillPolygon(color, HalfCircle(p, u, v, size));
                    break;
                case MARK_HOLLOWHALFCIRCLE:
                    g.DrawLines(color, HalfCircle(p, u, v, size), 1);
                    break;
                case MARK_STATIONARY:
                    // Even-numbered marks are triangles on the v side; odd ones are color2 half
                    // circles on the opposite side.
                    if (n % 2 == 0)
                        g.FillPolygon(color, Triangle(p, u, v, size));
                    else
                        g.FillPolygon(color2, HalfCircle(p, u, new PointF(-v.X, -v.Y), size));
                    break;
                case MARK_OCCLUDED:
                    // Triangles and half circles alternate, both on the v side and in one colour.
                    g.FillPolygon(color, n % 2 == 0 ? Triangle(p, u, v, size) : HalfCircle(p, u, v, size));
                    break;
                case MARK_HOLLOWCIRCLE:
                    // The circle's centre is moved off the line by size along v; size / 2 is given
                    // for both extents.
                    g.DrawEllipse(color, p.X + v.X * size, p.Y + v.Y * size, size / 2, size / 2, 1);
                    break;
                case MARK_SOLIDCIRCLE:
                    g.FillEllipse(new SolidBrushs(color), p.X + v.X * size, p.Y + v.Y * size, size / 2, size / 2);
                    break;
                case MARK_ONCIRCLE:
                    // Unlike the other circle kinds, this one is centred on the line point itself.
                    g.DrawEllipse(color, p.X, p.Y, size / 2, size / 2, 1);
                    break;
                case MARK_ARC:
                    // Same shape as the hollow half circle; the two kinds differ only in which IDs
                    // pick them.
                    g.DrawLines(color, HalfCircle(p, u, v, size), 1);
                    break;
                case MARK_WAVE:
                    // The arc flips side on every mark and is 0.7 of the normal size, so
                    // consecutive marks make a wave.
                    g.DrawLines(color, HalfCircle(p, u, n % 2 == 0 ? v : new PointF(-v.X, -v.Y), size * 0.7f), 1);
                    break;
                case MARK_SQUARE:
                    {
                        // The square is centred size away from the line along v, with sides of
                        // length size aligned with u and v.
                        float h = size / 2;
                        PointF c = new PointF(p.X + v.X * size, p.Y + v.Y * size);
                        g.DrawLines(color, Close(new PointF[] {
                            new PointF(c.X - u.X * h - v.X * h, c.Y - u.Y * h - v.Y * h),
                            new PointF(c.X + u.X * h - v.X * h, c.Y + u.Y * h - v.Y * h),
                            new PointF(c.X + u.X * h + v.X * h, c.Y + u.Y * h + v.Y * h),
                            new PointF(c.X - u.X * h + v.X * h, c.Y - u.Y * h + v.Y * h) }), 1);
                        break;
                    }
                case MARK_TICK:
                    // The tick runs from the line point out along v for size.
                    g.DrawLine(color, p.X, p.Y, p.X + v.X * size, p.Y + v.Y * size, 1);
                    break;
            }
        }

        private static PointF[] Triangle(PointF p, PointF u, PointF v, float size)
        {
            // The base lies on the line from p - u·size to p + u·size (length 2·size), and the
            // apex stands 1.5·size out along v.
            return new PointF[] {
                new PointF(p.X - u.X * size, p.Y - u.Y * size),
                new PointF(p.X + u.X * size, p.Y + u.Y * size),
                new PointF(p.X + v.X * size * 1.5f, p.Y + v.Y * size * 1.5f) };
        }

        //以p为圆心、凸向v一侧的半圆
        private static PointF[] HalfCircle(PointF p, PointF u, PointF v, float size)
        {
            // Nine points span angles 0 to π in eight equal steps. Each point is p - u·cos(a)·size
            // + v·sin(a)·size, so a = 0 gives p - u·size, a = π/2 gives p + v·size and a = π gives
            // p + u·size, and the arc bulges toward v.
            PointF[] r = new PointF[9];
            for (int i = 0; i < r.Length; i++)
            {
                double a = Math.PI * i / (r.Length - 1);
                r[i].X = p.X - (float)(u.X * Math.Cos(a) - v.X * Math.Sin(a)) * size;
                r[i].Y = p.Y - (float)(u.Y * Math.Cos(a) - v.Y * Math.Sin(a)) * size;
            }
            return r;
        }

        private static PointF[] Close(PointF[] p)
        {
            // Appends a copy of the first point so that the outline ends where it starts; p must
            // not be empty, or p[0] throws.
            PointF[] r = new PointF[p.Length + 1];
            Array.Copy(p, r, p.Length);
            r[p.Length] = p[0];
            return r;
        }

        //线向左平移d
        private static PointF[] Offset(PointF[] p, float d)
        {
            PointF[] r = new PointF[p.Length];
            for (int i = 0; i < p.Length; i++)
            {
                // The direction at each point is taken from its neighbours, so inner points use
                // the chord from i-1 to i+1 and the ends use their single segment.
                PointF a = p[Math.Max(i - 1, 0)], b = p[Math.Min(i + 1, p.Length - 1)];
                float len = (float)Math.Sqrt((b.X - a.X) * (b.X - a.X) + (b.Y - a.Y) * (b.Y - a.Y));
                // Setting len to 1 avoids a division by zero; when the neighbours coincide the
                // difference is zero too, so the point is left in place.
                if (len == 0) len = 1;
                // The shift (-dy, dx)/len·d points to the same side as v in DrawMark for positive
                // d; negative d goes to the other side.
                r[i].X = p[i].X - (b.Y - a.Y) / len * d;
                r[i].Y = p[i].Y + (b.X - a.X) / len * d;
            }
            return r;
        }

        //箭头：0-6为属性表中的样式，7-13为其红色的同类，其余画单线箭头
        private void DrawArrow(GLGraphics g, PointF[] pts, int arrowtype, Color color, float width, LineType linetype)
        {
            // Dir needs two points, so shorter lines draw nothing.
            if (pts.Length < 2) return;
            // Types 7–13 fold onto 0–6 and draw with the passed colour. For example, 9 gives 2 and
            // any value outside 0–13 gives 3, a single line with an open head.
            int t = arrowtype >= 0 && arrowtype < 14 ? arrowtype % 7 : 3;
            // w is half the gap between the twin outlines, at least 2 / ScalefX even for widths
            // under 1.
            float w = Math.Max(width, 1) * 2 / map.ScalefX;
            float head = 14 / map.ScalefX;
            int last = pts.Length - 1;
            PointF endDir = Dir(pts[last - 1], pts[last]);
            // The start direction points back off the first point, so heads at the start face
            // outward.
            PointF startDir = Dir(pts[1], pts[0]);
            switch (t)
            {
                case 0:
                case 1:
                case 2:
                    // Types 0–2 draw the arrow as two thin lines on either side of the path.
                    g.DrawLines(color, Offset(pts, w), 1, linetype);
                    g.DrawLines(color, Offset(pts, -w), 1, linetype);
                    if (t == 1)
                    {
                        // Type 1 puts its head at the middle point, index Length / 2 (point 2 of
                        // 5), facing along the segment that arrives there.
                        int m = pts.Length / 2;
                        OpenHead(g, pts[m], Dir(pts[Math.Max(m - 1, 0)], pts[m]), head + w, color);
                    }
                    else
                        OpenHead(g, pts[last], endDir, head + w, color);
                    if (t == 2)
                        OpenHead(g, pts[0], startDir, head + w, color);
                    break;
                case 3:
                case 4:
                    // Type 4 doubles the line width; type 3 uses it as given.
                    g.DrawLines(color, pts, t == 4 ? width * 2 : width, linetype);
                    OpenHead(g, pts[last], endDir, head, color);
                    break;
                default:
                    {
                        PointF[] left = Offset(pts, w), right = Offset(pts, -w);
                        // The body runs forward along the left offset and back along the right.
                        // For 3 points body[0..2] = left[0..2] and body[3], body[4], body[5] =
                        // right[2], right[1], right[0], which gives one outline around the shaft.
                        PointF[] body = new PointF[pts.Length * 2];
                        for (int i = 0; i < pts.Length; i++)
                        {
                            body[i] = left[i];
                            body[body.Length - 1 - i] = right[i];
                        }
                        g.FillPolygon(color, body);
                        g.FillPolygon(color, SolidHead(pts[last], endDir, head + w));
                        if (t == 6)
                            g.FillPolygon(color, SolidHead(pts[0], startDir, head + w));
                        break;
                    }
            }
        }

        private static PointF Dir(PointF a, PointF b)
        {
            // Gives the unit vector from a to b; coincident points give (1, 0) so that callers
            // never divide by zero.
            float len = (float)Math.Sqrt((b.X - a.X) * (b.X - a.X) + (b.Y - a.Y) * (b.Y - a.Y));
            if (len == 0) return new PointF(1, 0);
            return new PointF((b.X - a.X) / len, (b.Y - a.Y) / len);
        }

        private static void OpenHead(GLGraphics g, PointF p, PointF u, float size, Color color)
        {
            // Two width-2 strokes meet at p, starting size behind it and 0.6·size to each side.
            PointF v = new PointF(-u.Y, u.X);
            g.DrawLines(color, new PointF[] {
                new PointF(p.X - u.X * size + v.X * size * 0.6f, p.Y - u.Y * size + v.Y * size * 0.6f),
                p,
                new PointF(p.X - u.X * size - v.X * size * 0.6f, p.Y - u.Y * size - v.Y * size * 0.6f) }, 2);
        }

        private static PointF[] SolidHead(PointF p, PointF u, float size)
        {
            // The tip is 0.5·size ahead of p and the base is 0.5·size behind it, 1.6·size wide.
            PointF v = new PointF(-u.Y, u.X);
            return new PointF[] {
                new PointF(p.X + u.X * size * 0.5f, p.Y + u.Y * size * 0.5f),
                new PointF(p.X - u.X * size * 0.5f + v.X * size * 0.8f, p.Y - u.Y * size * 0.5f + v.Y * size * 0.8f),
                new PointF(p.X - u.X * size * 0.5f - v.X * size * 0.8f, p.Y - u.Y * size * 0.5f - v.Y * size * 0.8f) };
        }

        //填充区：0无填充 1颜色 2Hatch图案 3线性渐变 4气象填充区
        private void DrawFillArea(GLGraphics g, PointF[] pts, LineFillArea lfa, Color frameColor, bool mark)
        {
            // No_Fill has no case here, so it gets only the frame drawn below.
            switch (lfa.filltype)
            {
                case (int)FillAreaStyle.Color_Fill:
                    g.FillPolygon(lfa.forecolor, pts);
                    break;
                case (int)FillAreaStyle.Hatch_Pattern:
                    g.FillPolygon(lfa.hstyle, lfa.forecolor, lfa.backcolor, pts);
                    break;
                case (int)FillAreaStyle.ColorLinearGradualChange:
                    g.FillPolygon(lfa.forecolor, lfa.backcolor, lfa.angle, pts);
                    break;
                case (int)FillAreaStyle.weatherFillArea:
                    {
                        // qxfillpattern indexes this list; an index outside 0–5 leaves just the
                        // solid fill.
                        HatchStyle[] patterns = { HatchStyle.SmallConfetti, HatchStyle.Percent10, HatchStyle.ZigZag, HatchStyle.Horizontal, HatchStyle.Wave, HatchStyle.Sphere };
                        g.FillPolygon(lfa.forecolor, pts);
                        if (lfa.qxfillpattern >= 0 && lfa.qxfillpattern < patterns.Length)
                            g.FillPolygon(patterns[lfa.qxfillpattern], Color.FromArgb(160, lfa.linecolor), Color.Transparent, pts);
                        break;
                    }
            }
            // The frame is also forced for No_Fill, so that an unfilled area stays visible, and
            // when the symbol is marked.
            if (lfa.IsDrawFrame || lfa.filltype == (int)FillAreaStyle.No_Fill || mark)
                g.DrawLines(frameColor, Close(pts), Math.Max(lfa.linewidth, 1), (LineType)lfa.linetype);
        }
        #endregion

        #region 选取
        public override bool Selected(GLGraphics canvas, float lon, float lat, float x, float y)
        {
            // The hit test is done in screen coordinates from map.ScrTY, against the mouse
            // position x, y.
            PointF[] p = Points();
            PointF[] s = new PointF[p.Length];
            for (int i = 0; i < p.Length; i++)
            {
                float sx, sy;
                map.ScrTY(p[i].X, p[i].Y, out sx, out sy);
                s[i] = new PointF(sx, sy);
            }
            bool hit = false;
            for (int i = 1; i < s.Length && !hit; i++)
                hit = DistanceToSegment(s[i - 1], s[i], x, y) <= 5;
            if (s.Length == 1)
                hit = GlobalRes.Distance(s[0], new PointF(x, y)) <= 5;
            // Only the FillArea ID also counts clicks inside the outline.
            if (!hit && GlobalMicapsID == "RENVOFEN_MICAPS3_INTERACTIVE_FillArea")
                hit = Inside(s, x, y);

            // selectedLock keeps a symbol in the hit branch even when the click misses it.
            if (hit || this.selectedLock)
            {
                if (!this.selected)
                {
                    // While GlobalRes.bSelConOk is set, this symbol is not selected; that flag is
                    // set below by a symbol that is already selected.
                    if (GlobalRes.bSelConOk)
                        this.selected = false;
                    else
                        this.selected = true;
                    Repaint(canvas);
                }
                // A selected symbol sets the shared flag, which stops later symbols in the same
                // pass from selecting.
                if (selected)
                    GlobalRes.bSelConOk = true;
                return this.selected;
            }
            else if (this.selected)
            {
                // Deselecting clears the shared flag and returns true to report the change, even
                // though the symbol is no longer selected.
                this.selected = false;
                GlobalRes.bSelConOk = false;
                Repaint(canvas);
                return true;
            }
            return false;
        }

        private void Repaint(GLGraphics canvas)
        {
            // Either the whole view is refreshed, or, with IndividualViewCard set, only this
            // symbol is drawn and flushed.
            if (!GlobalRes.IndividualViewCard)
            {
                map.ViewWidget.RefreshPainter();
            }
            else
            {
                this.Draw(canvas, true);
                canvas.Flush();
            }
        }

        private static float DistanceToSegment(PointF a, PointF b, float x, float y)
        {
            float dx = b.X - a.X, dy = b.Y - a.Y;
            float len2 = dx * dx + dy * dy;
            // t is the projection of (x, y) onto the segment, clamped to 0–1 so that the nearest
            // point stays between a and b; a zero-length segment uses a.
            float t = len2 == 0 ? 0 : ((x - a.X) * dx + (y - a.Y) * dy) / len2;
            t = Math.Max(0, Math.Min(1, t));
            return GlobalRes.Distance(new PointF(a.X + t * dx, a.Y + t * dy), new PointF(x, y));
        }

        private static bool Inside(PointF[] s, float x, float y)
        {
            // Even-odd ray casting: each edge that crosses the horizontal line at y to the right
            // of x toggles the result. Starting with j at the last point treats the outline as
            // closed.
            bool inside = false;
            for (int i = 0, j = s.Length - 1; i < s.Length; j = i++)
            {
                // The division runs only when the two y values lie on opposite sides of y, so its
                // denominator is never zero.
                if ((s[i].Y > y) != (s[j].Y > y) && x < (s[j].X - s[i].X) * (y - s[i].Y) / (s[j].Y - s[i].Y) + s[i].X)
                    inside = !inside;
            }
            return inside;
        }
        #endregion

        #region 存储micaps14
        //第14类数据中的线代码，与C_Interactive.ReadLineSymbol14、ReadAreaSymbol14对应
        private int Micaps14Code()
        {
            // Any ID not listed gives 0.
            switch (GlobalMicapsID)
            {
                case "RENVOFEN_MICAPS3_INTERACTIVE_CaoXian": return C_Interactive.ID_MICAPS_CAOXIAN;
                case "RENVOFEN_MICAPS3_INTERACTIVE_LengFengM": return C_Interactive.ID_MICAPS_LENGFENG;
                case "RENVOFEN_MICAPS3_INTERACTIVE_Past12hLengFengM": return C_Interactive.ID_MICAPS_Past12hLENGFENG;
                case "RENVOFEN_MICAPS3_INTERACTIVE_NuanFengM": return C_Interactive.ID_MICAPS_NUANFENG;
                case "RENVOFEN_MICAPS3_INTERACTIVE_Past12hNuanFengM": return C_Interactive.ID_MICAPS_Past12hNUANFENG;
                case "RENVOFEN_MICAPS3_INTERACTIVE_JingZhiFengM": return C_Interactive.ID_MICAPS_JINGZHIFENG;
                case "RENVOFEN_MICAPS3_INTERACTIVE_GuQiuFengM": return C_Interactive.ID_MICAPS_GUQIUFENG;
                case "RENVOFEN_MICAPS3_INTERACTIVE_NuanShiFengM": return C_Interactive.ID_MICAPS_NUANSHIFENG;
                case "RENVOFEN_MICAPS3_INTERACTIVE_BaoFENGXueStrong": return C_Interactive.ID_MICAPS_BAOFENGXUE;
                case "RENVOFEN_MICAPS3_INTERACTIVE_ShuangDongXian": return C_Interactive.ID_MICAPS_SHUANGDONGXIAN;
                case "RENVOFEN_MICAPS3_INTERACTIVE_WenDuXian": return C_Interactive.ID_MICAPS_35WENDUXIAN;
                case "RENVOFEN_MICAPS3_INTERACTIVE_ShuangShiXian": return C_Interactive.ID_MICAPS_SHUANGSHIXIAN;
                case "RENVOFEN_MICAPS3_INTERACTIVE_HollowCirPtStrong": return C_Interactive.ID_MICAPS_HollowCirPtLINE;
                case "RENVOFEN_MICAPS3_INTERACTIVE_SolidCirPtStrong": return C_Interactive.ID_MICAPS_SolidLCirPtINE;
                case "RENVOFEN_MICAPS3_INTERACTIVE_HollowCirDashDotStrong": return C_Interactive.ID_MICAPS_HollowCirDashDotLINE;
                case "RENVOFEN_MICAPS3_INTERACTIVE_SolidCirDashDotStrong": return C_Interactive.ID_MICAPS_SolidCirDashDotLINE;
                case "RENVOFEN_MICAPS3_INTERACTIVE_CirDotStrong": return C_Interactive.ID_MICAPS_CirDotLINE;
                case "RENVOFEN_MICAPS3_INTERACTIVE_SquareDotStrong": return C_Interactive.ID_MICAPS_SquareDotLINE;
                case "RENVOFEN_MICAPS3_INTERACTIVE_SpaceMarkStrong": return C_Interactive.ID_MICAPS_SpaceMarkLINE;
                case "RENVOFEN_MICAPS3_INTERACTIVE_FlexStrong": return C_Interactive.ID_MICAPS_FlexLINE;
                case "RENVOFEN_MICAPS3_INTERACTIVE_ArcStrong": return C_Interactive.ID_MICAPS_ARCLINE;
                case "RENVOFEN_MICAPS3_INTERACTIVE_24hBianGaoStrong": return C_Interactive.ID_MICAPS_24hBianGao;
                case "RENVOFEN_MICAPS3_INTERACTIVE_24hBianWenStrong": return C_Interactive.ID_MICAPS_24hBianWen;
                case "RENVOFEN_MICAPS3_INTERACTIVE_WenDuCaoStrong": return C_Interactive.ID_MICAPS_WenDuCao;
                case "RENVOFEN_MICAPS3_INTERACTIVE_QJiangWenStrong": return C_Interactive.ID_MICAPS_QJiangWen;
                case "RENVOFEN_MICAPS3_INTERACTIVE_GanShiSheStrong": return C_Interactive.ID_MICAPS_GanShiShe;
                case "RENVOFEN_MICAPS3_INTERACTIVE_PolygonLine": return C_Interactive.ID_MICAPS_PolygonLine;
                // The code is ARROWHEAD0 offset by arrowtype; this needs dataProperty to be a
                // LineArrowhead.
                case "RENVOFEN_MICAPS3_INTERACTIVE_Arrowhead": return C_Interactive.ID_MICAPS_ARROWHEAD0 + ((LineArrowhead)dataProperty).arrowtype;
                // A weather fill area's code is a single bit: qxfillpattern 3 gives 1 << 3 = 8.
                case "RENVOFEN_MICAPS3_INTERACTIVE_FillArea":
                    //气象填充区：雨、雪、雷暴、雾、大风、沙暴为1、2、4、8、16、32
                    if (((LineFillArea)dataProperty).filltype == (int)FillAreaStyle.weatherFillArea)
                        return 1 << ((LineFillArea)dataProperty).qxfillpattern;
                    // Other fill types all share one code.
                    return C_Interactive.ID_MICAPS_FillArea;
                default:
                    return 0;
            }
        }

        private static void WritePoints(StreamWriter sw, PointF[] p, int n)
        {
            // Each point is written as " X Y 0"; n may be below the array length, and with n = 0
            // only the newline is written and p is not read.
            for (int i = 0; i < n; i++)
                sw.Write(" {0} {1} 0", p[i].X, p[i].Y);
            sw.WriteLine();
        }

        private static string Rgba(Color c)
        {
            // Four space-separated numbers, in the order R, G, B, A.
            return c.R + " " + c.G + " " + c.B + " " + c.A;
        }

        //state 0：LINES_SYMBOL、WEATHER_REGION、FILLAREA；state 1：WithProp_LINESYMBOLS
        public override void SaveMicaps14(StreamWriter sw, int state)
        {
            PointF[] p = Points();
            int code = Micaps14Code();
            LineFillArea lfa = dataProperty as LineFillArea;
            if (lfa != null)
            {
                // Fill areas write "code count" and then the points, with no width or label lines.
                sw.Write("{0} {1}", code, p.Length);
                WritePoints(sw, p, p.Length);
                // Weather fill areas stop after the points; the other types add a style line of
                // filltype, three colours as four numbers each, angle, hatch style and frame flag.
                if (lfa.filltype != (int)FillAreaStyle.weatherFillArea)
                    sw.WriteLine("{0} {1} {2} {3} {4} {5} {6}", lfa.filltype, Rgba(lfa.linecolor), Rgba(lfa.forecolor), Rgba(lfa.backcolor),
                        lfa.angle, (int)lfa.hstyle, lfa.IsDrawFrame ? 1 : 0);
                return;
            }
            // Same defaults and property order as Draw, but the width is an int here.
            int width = 2;
            Color color = Color.Blue;
            int linetype = 0;
            bool shadow = false;
            LineSimpleProp lsp = dataProperty as LineSimpleProp;
            if (lsp != null)
            {
                width = lsp.linewidth;
                color = lsp.linecolor;
                linetype = (int)lsp.linetype;
                shadow = lsp.bIsShadow;
            }
            LineArrowhead lar = dataProperty as LineArrowhead;
            if (lar != null)
            {
                width = lar.linewidth;
                color = lar.linecolor;
                linetype = lar.linetype;
                shadow = lar.bIsShadow;
            }
            // A null or blank label saves no label points, whatever StrptNum holds.
            int labelNum = StrLabel == null || StrLabel.Trim() == "" ? 0 : StrptNum;
            // Spaces become underscores so that the label is one token. For example, " H 1" with
            // two points writes "H_1 2".
            string label = labelNum == 0 ? "0" : StrLabel.Trim().Replace(' ', '_');
            // State 0 writes code, width and count. State 1 also writes R, G, B, the line type and
            // the shadow flag before the count.
            if (state == 0)
                sw.Write("{0} {1} {2}", code, width, p.Length);
            else
                sw.Write("{0} {1} {2} {3} {4} {5} {6} {7}", code, width, color.R, color.G, color.B, linetype, shadow ? 1 : 0, p.Length);
            WritePoints(sw, p, p.Length);
            sw.Write("{0} {1}", label, labelNum);
            // strdata is only read when labelNum > 0, so a symbol without labels writes an empty
            // line here.
            WritePoints(sw, (PointF[])strdata, labelNum);
        }

        //xml的LINES_SYMBOL，填充区不写入
        public void SaveXmlMicaps14(XmlDocument xmlDoc, int state)
        {
            // Fill areas are not written to this XML.
            if (GlobalMicapsID.Contains("FillArea")) return;
            int width = 2;
            Color color = Color.Blue;
            if (dataProperty is LineSimpleProp)
            {
                width = ((LineSimpleProp)dataProperty).linewidth;
                color = ((LineSimpleProp)dataProperty).linecolor;
            }
            if (dataProperty is LineArrowhead)
            {
                width = ((LineArrowhead)dataProperty).linewidth;
                color = ((LineArrowhead)dataProperty).linecolor;
            }
            // The document's first node must have a second child that holds a LINES_SYMBOL
            // element; otherwise lines is null and AppendChild throws.
            XmlElement root = (XmlElement)xmlDoc.ChildNodes[0].ChildNodes[1];
            XmlElement lines = (XmlElement)root.SelectSingleNode("LINES_SYMBOL");
            XmlElement element = xmlDoc.CreateElement("", "Geometry", "");
            lines.AppendChild(element);
            XmlElement child = xmlDoc.CreateElement("", "Code", "");
            // Each symbol adds one Geometry with a Code, a Style/LineStyle holding width and
            // color, and a LineString/coordinates.
            child.InnerText = Micaps14Code().ToString();
            element.AppendChild(child);
            XmlElement style = xmlDoc.CreateElement("", "Style", "");
            element.AppendChild(style);
            XmlElement lineStyle = xmlDoc.CreateElement("", "LineStyle", "");
            style.AppendChild(lineStyle);
            child = xmlDoc.CreateElement("", "width", "");
            child.InnerText = width.ToString();
            lineStyle.AppendChild(child);
            child = xmlDoc.CreateElement("", "color", "");
            // Color.Name gives a known colour's name, such as "Blue", and otherwise the ARGB value
            // in hex, such as "ff0000ff".
            child.InnerText = color.Name;
            lineStyle.AppendChild(child);
            XmlElement lineString = xmlDoc.CreateElement("", "LineString", "");
            element.AppendChild(lineString);
            child = xmlDoc.CreateElement("", "coordinates", "");
            PointF[] p = Points();
            // The coordinates are "x,y,0" triples separated by single spaces.
            string[] coords = new string[p.Length];
            for (int i = 0; i < p.Length; i++)
                coords[i] = p[i].X + "," + p[i].Y + ",0";
            child.InnerText = string.Join(" ", coords);
            lineString.AppendChild(child);
        }
        #endregion
    }
}
