/*
 * Dialog that turns the contours in the temp file into a regular lon/lat grid. OK parses the six
 * boxes and reads the LINES and CLOSED_CONTOURS blocks through C_Diamond14.ReadMicapsData14. It
 * then densifies each line into sample points carrying the line's value and fills gridval by
 * inverse-square-distance weighting. The file must already hold the data when OK is pressed.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace renvofen.micaps3
{
    /// <summary>
    /// 生成格点：读入刚存的第14类数据(c:\m14temp1.dat)中的等值线，按输入的范围和格距用距离反比插值
    /// </summary>
    public class gridedSave : Form
    {
        public const string TempFile = "c:\\m14temp1.dat";
        public float[] gridval;  //经向i、纬向j的格点值在i * 纬向点数 + j
        /// <summary>
        /// These are set by btn_ok_Click as it parses the boxes and are meaningful only after the
        /// dialog returns OK.
        /// </summary>
        public float slat, slon, elat, elon, lonI, latI;
        public TextBox tb_slon = new TextBox();
        public TextBox tb_elon = new TextBox();
        public TextBox tb_slat = new TextBox();
        public TextBox tb_elat = new TextBox();
        public TextBox tb_lonI = new TextBox();
        public TextBox tb_latI = new TextBox();
        public Button btn_ok = new Button();
        public Button btn_cancel = new Button();

        public gridedSave()
        {
            bool cn = GlobalRes.language == "中文";
            Text = cn ? "生成格点数据" : "Make grid";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            MinimizeBox = false;
            MaximizeBox = false;
            ClientSize = new Size(300, 135);
            string[] names = cn ? new string[] { "起始经度", "终止经度", "起始纬度", "终止纬度", "经向格距", "纬向格距" }
                : new string[] { "Start lon", "End lon", "Start lat", "End lat", "Lon step", "Lat step" };
            TextBox[] boxes = { tb_slon, tb_elon, tb_slat, tb_elat, tb_lonI, tb_latI };
            // The defaults span 70 to 140 lon and 10 to 60 lat at step 1, a 71 × 51 grid.
            string[] values = { "70", "140", "10", "60", "1", "1" };
            for (int i = 0; i < boxes.Length; i++)
            {
                Label l = new Label();
                l.SetBounds(10 + 145 * (i % 2), 12 + 30 * (i / 2), 70, 20);
                l.Text = names[i];
                boxes[i].SetBounds(80 + 145 * (i % 2), 10 + 30 * (i / 2), 60, 20);
                boxes[i].Text = values[i];
                Controls.Add(l);
                Controls.Add(boxes[i]);
            }
            btn_ok.SetBounds(130, 102, 75, 25);
            btn_ok.Text = cn ? "确定" : "OK";
            btn_ok.Click += new EventHandler(btn_ok_Click);
            btn_cancel.SetBounds(215, 102, 75, 25);
            btn_cancel.Text = cn ? "取消" : "Cancel";
            btn_cancel.DialogResult = DialogResult.Cancel;
            AcceptButton = btn_ok;
            CancelButton = btn_cancel;
            Controls.Add(btn_ok);
            Controls.Add(btn_cancel);
        }

        private void btn_ok_Click(object sender, EventArgs e)
        {
            // A box that does not parse, a step of zero or less, or a reversed range returns
            // without a message and leaves the dialog open.
            if (!float.TryParse(tb_slon.Text, out slon) || !float.TryParse(tb_elon.Text, out elon)
                || !float.TryParse(tb_slat.Text, out slat) || !float.TryParse(tb_elat.Text, out elat)
                || !float.TryParse(tb_lonI.Text, out lonI) || !float.TryParse(tb_latI.Text, out latI)
                || lonI <= 0 || latI <= 0 || elon < slon || elat < slat)
                return;
            List<PointF> pts = new List<PointF>();
            List<float> vals = new List<float>();
            ReadContours(TempFile, pts, vals);
            // A file with no points still closes with OK and leaves gridval unassigned (null the
            // first time), so callers have to check it.
            if (pts.Count > 0)
                gridval = Interpolate(pts, vals);
            DialogResult = DialogResult.OK;
        }

        //等值线上的点和值：LINES和CLOSED_CONTOURS两块，点之间加密到半个格距
        private unsafe void ReadContours(string filename, List<PointF> pts, List<float> vals)
        {
            float* linesympt, closeconline, region, fillarea;
            C_Diamond14.SymbolText sobj, snobj, strwithprop;
            // Only the lines and closed-contour pointers are used; the other out values are
            // ignored.
            float* lines = C_Diamond14.ReadMicapsData14(filename, out linesympt, out closeconline, out sobj, out region, out fillarea, out snobj, out strwithprop);
            // Sample spacing is half the smaller grid step; for example, steps 1 and 0.5 give
            // 0.25.
            float step = Math.Min(lonI, latI) / 2;
            for (int block = 0; block < 2; block++)
            {
                float* b = block == 0 ? lines : closeconline;
                if (b == null) continue;
                int pos = 0;
                // Each block starts with its line count; each line then holds its point count,
                // width values, x/y pairs, the contour value and its label points.
                int num = (int)b[pos++];
                if (block == 1) pos++;            //填充顺序
                for (int n = 0; n < num; n++)
                {
                    int ptNum = (int)b[pos++];
                    pos += block == 0 ? 1 : 3;     //线宽(闭合线还有填充标志和颜色号)
                    PointF[] p = new PointF[ptNum];
                    for (int i = 0; i < ptNum; i++)
                    {
                        p[i].X = b[pos++];
                        p[i].Y = b[pos++];
                    }
                    float value = b[pos++];
                    // Reads the label count at b[pos] and skips it plus its x/y pairs; for
                    // example, 2 labels skip 5 floats.
                    pos += 2 * (int)b[pos] + 1;     //标注点
                    for (int i = 0; i < ptNum; i++)
                    {
                        // A segment is cut into ceil(length / step) parts, at least 1, and the
                        // last point adds itself once. With length 1.1 and step 0.5 this gives
                        // three samples at t = 0, 1/3 and 2/3, and the segment's end arrives as
                        // the next segment's start.
                        int parts = i + 1 < ptNum ? Math.Max(1, (int)Math.Ceiling(GlobalRes.Distance(p[i], p[i + 1]) / step)) : 1;
                        for (int k = 0; k < parts; k++)
                        {
                            float t = (float)k / parts;
                            PointF q = i + 1 < ptNum ? new PointF(p[i].X + (p[i + 1].X - p[i].X) * t, p[i].Y + (p[i + 1].Y - p[i].Y) * t) : p[i];
                            pts.Add(q);
                            vals.Add(value);
                        }
                    }
                }
            }
        }

        //距离反比(平方)插值
        private float[] Interpolate(List<PointF> pts, List<float> vals)
        {
            // Counts are rounded, so 0 to 10 at step 3 gives round(3.33) + 1 = 4 columns, at 0, 3,
            // 6 and 9.
            int nlon = (int)Math.Round((elon - slon) / lonI) + 1;
            int nlat = (int)Math.Round((elat - slat) / latI) + 1;
            float[] g = new float[nlon * nlat];
            for (int i = 0; i < nlon; i++)
                for (int j = 0; j < nlat; j++)
                {
                    PointF at = new PointF(slon + i * lonI, slat + j * latI);
                    double sw = 0, sv = 0;
                    for (int k = 0; k < pts.Count; k++)
                    {
                        double d2 = (pts[k].X - at.X) * (pts[k].X - at.X) + (pts[k].Y - at.Y) * (pts[k].Y - at.Y);
                        // A sample closer than 1e-5 gives its own value exactly instead of
                        // dividing by zero.
                        if (d2 < 1e-10)
                        {
                            sw = 1;
                            sv = vals[k];
                            break;
                        }
                        // Two samples at distances 1 and 2 with values 10 and 20 weigh 1 and 0.25,
                        // giving (10 + 5) / 1.25 = 12.
                        sw += 1 / d2;
                        sv += vals[k] / d2;
                    }
                    g[i * nlat + j] = (float)(sv / sw);
                }
            return g;
        }
    }
}
