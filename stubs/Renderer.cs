// Stand-in for the MICAPS 3 OpenGL renderer (basic.GLGraphics, basic.OPENGL.gl, FTGL fonts): draws with
// System.Drawing onto the map view's back buffer; coordinates are the map's memory coordinates (y up).
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using basic.OPENGL;

namespace basic
{
    public class SolidBrushs
    {
        public Color color;
        public SolidBrushs(Color color)
        {
            this.color = color;
        }
    }

    public class GLGraphics : IDisposable
    {
        public int GroupID;
        private C_Map map;
        private Graphics g;

        public GLGraphics(C_Map map, Graphics g)
        {
            this.map = map;
            this.g = g;
            g.SmoothingMode = SmoothingMode.AntiAlias;
        }

        private PointF Pixel(float x, float y)
        {
            return map.MemToPixel(x + gl.offsetX, y + gl.offsetY);
        }

        // lines and texts are drawn without blending: a colour's alpha of 0 does not hide them
        private static Color Ink(Color color)
        {
            return color.A == 0 ? Color.FromArgb(255, color) : color;
        }

        private PointF[] Pixels(PointF[] points)
        {
            PointF[] p = new PointF[points.Length];
            for (int i = 0; i < p.Length; i++) p[i] = Pixel(points[i].X, points[i].Y);
            return p;
        }

        private Pen NewPen(Color color, float width)
        {
            return new Pen(Ink(color), Math.Max(width, 1f));
        }

        public void DrawLine(Color color, float x1, float y1, float x2, float y2, float width)
        {
            using (Pen pen = NewPen(color, width))
                g.DrawLine(pen, Pixel(x1, y1), Pixel(x2, y2));
        }

        public void DrawLines(Color color, PointF[] points, float width)
        {
            if (points.Length < 2) return;
            PointF[] p = Pixels(points);
            using (Pen pen = NewPen(color, width))
                g.DrawLines(pen, p);
        }

        public void DrawLines(Color color, PointF[] points, float width, basic.OPENGL.Entities.LineType type)
        {
            if (points.Length < 2) return;
            PointF[] p = Pixels(points);
            using (Pen pen = NewPen(color, width))
            {
                DashStyle[] styles = { DashStyle.Solid, DashStyle.Dash, DashStyle.DashDot, DashStyle.DashDotDot, DashStyle.Dot };
                pen.DashStyle = styles[Math.Max(0, Math.Min((int)type, 4))];
                g.DrawLines(pen, p);
            }
        }

        private void Fill(Brush brush, PointF[] points)
        {
            if (points.Length < 3) return;
            PointF[] p = Pixels(points);
            g.FillPolygon(brush, p);
        }

        public void FillPolygon(Color color, PointF[] points)
        {
            using (Brush b = new SolidBrush(color)) Fill(b, points);
        }

        public void FillPolygon(HatchStyle style, Color fore, Color back, PointF[] points)
        {
            using (Brush b = new HatchBrush(style, fore, back)) Fill(b, points);
        }

        // a linear gradient from fore to back at angle degrees across the polygon
        public void FillPolygon(Color fore, Color back, float angle, PointF[] points)
        {
            if (points.Length < 3) return;
            float x0 = float.MaxValue, y0 = float.MaxValue, x1 = float.MinValue, y1 = float.MinValue;
            foreach (PointF m in points)
            {
                PointF p = Pixel(m.X, m.Y);
                x0 = Math.Min(x0, p.X); y0 = Math.Min(y0, p.Y); x1 = Math.Max(x1, p.X); y1 = Math.Max(y1, p.Y);
            }
            RectangleF r = new RectangleF(x0, y0, Math.Max(x1 - x0, 1), Math.Max(y1 - y0, 1));
            using (Brush b = new LinearGradientBrush(r, fore, back, angle)) Fill(b, points);
        }

        // (x, y) is the centre, rx and ry the radii
        public void DrawEllipse(Color color, float x, float y, float rx, float ry)
        {
            DrawEllipse(color, x, y, rx, ry, 1f);
        }

        public void DrawEllipse(Color color, float x, float y, float rx, float ry, float width)
        {
            PointF c = Pixel(x, y);
            float w = Math.Abs(rx * map.ScalefX), h = Math.Abs(ry * map.ScalefX);
            using (Pen pen = NewPen(color, width))
                g.DrawEllipse(pen, c.X - w, c.Y - h, 2 * w, 2 * h);
        }

        public void FillEllipse(SolidBrushs brush, float x, float y, float rx, float ry)
        {
            PointF c = Pixel(x, y);
            float w = Math.Abs(rx * map.ScalefX), h = Math.Abs(ry * map.ScalefX);
            using (Brush b = new SolidBrush(brush.color))
                g.FillEllipse(b, c.X - w, c.Y - h, 2 * w, 2 * h);
        }

        public Rectangle MeasureString(string text, Font font)
        {
            SizeF size = g.MeasureString(text ?? "", font);
            return new Rectangle(0, 0, (int)Math.Ceiling(size.Width), (int)Math.Ceiling(size.Height));
        }

        // (x, y) is the lower left corner of the text, as a raster position is
        public void DrawString(string text, Font font, Color color, float x, float y)
        {
            PointF p = Pixel(x, y);
            using (Brush b = new SolidBrush(Ink(color)))
                g.DrawString(text ?? "", font, b, p.X, p.Y - MeasureString(text, font).Height);
        }

        public void DrawString(string text, Font font, SolidBrushs brush, PointF pos, float angle)
        {
            PointF p = Pixel(pos.X, pos.Y);
            GraphicsState state = g.Save();
            g.TranslateTransform(p.X, p.Y);
            g.RotateTransform(-angle);
            using (Brush b = new SolidBrush(Ink(brush.color)))
                g.DrawString(text ?? "", font, b, 0, -MeasureString(text, font).Height);
            g.Restore(state);
        }

        public void DrawString(string text, Font font, SolidBrushs brush, PointF pos, basic.OPENGL.Entities.ftgl.GLFont.AlignType align)
        {
            DrawString(text, font, brush, pos, 0f);
        }

        // a wind shaft from (x, y) towards angle + 90 degrees, with a barb for every 4 of speed
        // (a half barb for the rest of 2 or more) and a pennant for every 20
        public void ShowWind(float speed, float x, float y, float scaleX, float scaleY, Color color, float angle, bool onMap, int width)
        {
            PointF p0 = Pixel(x, y);
            double a = (angle + 90) * Math.PI / 180;
            float len = 30 * scaleX;
            float dx = (float)Math.Cos(a), dy = -(float)Math.Sin(a);
            PointF end = new PointF(p0.X + dx * len, p0.Y + dy * len);
            using (Pen pen = NewPen(color, width))
            using (Brush brush = new SolidBrush(Ink(color)))
            {
                g.DrawLine(pen, p0, end);
                float bx = -dy, by = dx, pos = len;
                int s = (int)Math.Round(speed);
                for (; s >= 20; s -= 20, pos -= 8)
                {
                    PointF a1 = new PointF(p0.X + dx * pos, p0.Y + dy * pos);
                    PointF a2 = new PointF(p0.X + dx * (pos - 6), p0.Y + dy * (pos - 6));
                    g.FillPolygon(brush, new PointF[] { a1, new PointF(a1.X + bx * 12, a1.Y + by * 12), a2 });
                }
                for (; s >= 2; s -= 4, pos -= 4)
                {
                    float blen = s >= 4 ? 12 : 6;
                    PointF a1 = new PointF(p0.X + dx * pos, p0.Y + dy * pos);
                    g.DrawLine(pen, a1, new PointF(a1.X + (bx + dx * 0.5f) * blen, a1.Y + (by + dy * 0.5f) * blen));
                }
            }
        }

        // a letter (G, D, N, L) centred on (x, y)
        public void ShowLetters(string text, float x, float y, float width, float height, Color color, Color color2)
        {
            PointF p = Pixel(x, y);
            using (Font font = new Font(FontFamily.GenericSansSerif, Math.Max(20 * height, 6f), FontStyle.Bold))
            using (Brush b = new SolidBrush(Ink(color)))
            {
                SizeF size = g.MeasureString(text, font);
                g.DrawString(text, font, b, p.X - size.Width / 2, p.Y - size.Height / 2);
            }
        }

        // the weather glyphs are the renderer's art: a plain mark with the symbol's number stands for them
        public void DrawWeatherWithShadow(float x, float y, int id, float scale, Color color, int width, float shadowScaleX, float shadowScaleY, Color shadowColor)
        {
            PointF p = Pixel(x, y);
            float r = 24 * scale;
            using (Pen pen = NewPen(color, width))
            using (Font font = new Font(FontFamily.GenericSansSerif, 7f))
            using (Brush b = new SolidBrush(Ink(color)))
            {
                g.DrawEllipse(pen, p.X, p.Y, 2 * r, 2 * r);
                g.DrawString(id.ToString(), font, b, p.X + 2, p.Y + r / 2);
            }
        }

        public void Flush()
        {
            map.Invalidate();
        }

        public void Dispose()
        {
        }
    }
}

namespace basic.OPENGL
{
    public static class gl
    {
        public const uint GL_BLEND = 3042;
        public const uint GL_COLOR_LOGIC_OP = 3058;
        public const uint GL_XOR = 5382;
        public const uint GL_COPY = 5379;

        // the model view matrix is kept only as a translation, which GLGraphics adds to every point
        internal static float offsetX, offsetY;
        private static System.Collections.Stack matrices = new System.Collections.Stack();

        /// <summary>
        /// Only the translation is saved here; glPushMatrix in OpenGL saves the whole current
        /// matrix, rotation and scale included.
        /// </summary>
        public static void PushMatrix()
        {
            matrices.Push(new PointF(offsetX, offsetY));
        }

        public static void PopMatrix()
        {
            // Popping an empty stack throws InvalidOperationException here, whereas glPopMatrix in
            // OpenGL only records GL_STACK_UNDERFLOW and keeps the matrix.
            PointF p = (PointF)matrices.Pop();
            offsetX = p.X;
            offsetY = p.Y;
        }

        public static void Translatef(float x, float y, float z)
        {
            // z is ignored here, while glTranslatef also moves along z.
            offsetX += x;
            offsetY += y;
        }

        // blending and logic operations are OpenGL state that System.Drawing has no use for
        public static void Enable(uint cap) { }
        public static void Disable(uint cap) { }
        /// <summary>
        /// The colour is dropped here; glColor3f sets the current colour for later vertices.
        /// </summary>
        public static void Color3f(float r, float g, float b) { }
        /// <summary>
        /// With GL_XOR set, OpenGL erases a shape when it is drawn a second time; here the second
        /// drawing paints over the first.
        /// </summary>
        public static void LogicOp(uint opcode) { }
    }
}

namespace basic.OPENGL.Entities
{
    public enum LineType
    {
        LT_SOLID = 0,
        LT_DASH = 1,
        LT_DASHDOT = 2,
        LT_DASHDOTDOT = 3,
        LT_DOT = 4
    }
}

namespace basic.OPENGL.Entities.ftgl
{
    public class GLFont
    {
        public enum AlignType
        {
            ALIGN_LEFT = 0,
            ALIGN_CENTER = 1,
            ALIGN_RIGHT = 2
        }
    }
}
