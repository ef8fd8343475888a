// Stand-in for the MICAPS 3 isoline layer that C_Diamond14 holds: diamond 4 grids traced into contour
// lines (OxyPlot's Conrec), the contours and closed contours of diamond 14 files, and the contour tools.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using basic;
using OxyPlot;

namespace renvofen.micaps3
{
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class C_Isoline_MoreConfig
    {
        // grid points holding the undefined value are left out of the analysis
        public bool IsuseUndefineValueFilled { get; set; }
        public float UndefineValueFilled { get; set; }

        public C_Isoline_MoreConfig()
        {
            UndefineValueFilled = 9999f;
        }

        public override string ToString()
        {
            return IsuseUndefineValueFilled ? UndefineValueFilled.ToString() : "";
        }
    }

    public class C_Isoline_Property : C_ChartBase_Property
    {
        public Color SLineColor { get; set; }
        public C_Isoline_MoreConfig MoreConfig { get; set; }
        public float startValue { get; set; }
        public float endValue { get; set; }
        public float SLineIntervalValue { get; set; }
        public int SmoothPoint { get; set; }
        // values to trace, separated by commas or blanks; when empty, start to end by the interval
        public string AnalysisLineValueStr { get; set; }
        public string description { get; set; }
        [Browsable(false)]
        public Color[] fillColor { get; set; }
        [Browsable(false)]
        public string iniFilename { get; set; }
        [Browsable(false)]
        public string[] legendTitle { get; set; }

        public C_Isoline_Property()
        {
            SLineColor = Color.Blue;
            MoreConfig = new C_Isoline_MoreConfig();
            legendTitle = new string[4];
            // the colours of the closed contours' value bands
            Color[] palette = { Color.FromArgb(150, 0, 160, 255), Color.FromArgb(150, 0, 200, 120), Color.FromArgb(150, 160, 220, 0),
                Color.FromArgb(150, 255, 220, 0), Color.FromArgb(150, 255, 150, 0), Color.FromArgb(150, 255, 60, 0), Color.FromArgb(150, 200, 0, 120) };
            fillColor = new Color[200];
            for (int i = 0; i < fillColor.Length; i++)
                fillColor[i] = palette[i % palette.Length];
        }

        // the legend's titles are the data time
        public void setLegendTitle(DateTime dt, int index)
        {
            legendTitle[index] = dt == DateTime.MinValue ? "" : dt.ToString("yyyy-MM-dd HH:00");
        }
    }

    public class C_Isoline : C_ChartBase
    {
        public C_Isoline_Property property = new C_Isoline_Property();
        public ArrayList items = new ArrayList();
        public ArrayList cutList = new ArrayList();
        public bool readMicaps4;
        public int ItemLineNum;
        public bool changeUseUndefStat;
        public bool oldUseUndefValue;
        public float oldUndefValue;
        public float oldStartValue;
        public float oldEndValue;
        public float oldInterval;
        public int oldSmoothPnts;
        public string oldanalysisLineValueStr;
        public bool bIsAllowClosedfill;
        public int closedValNum;
        public bool setLegendLabel;
        public string[] closedAreaLabel = new string[200];
        // what the area tool found last
        public string AreaText;
        private Confirmation an;
        private C_ChartBase owner;

        // the grid
        private float[] grid;
        private int nLon, nLat;
        private float lonStep, latStep, startLon, startLat, boldValue;
        private ArrayList analysed = new ArrayList();

        // the contour tools
        private List<PointF> stroke = new List<PointF>();
        private ContourLine picked;
        private bool labelPicked;

        public event Confirmation OperationCompleted
        {
            add { an += value; }
            remove { an -= value; }
        }

        public C_Isoline(C_ChartBase owner)
        {
            this.owner = owner;
            RegisteredName = "RENVOFEN_MICAPS_ISOLINE";
        }

        public override object GetPropertyInstance()
        {
            return property;
        }

        public override string Description()
        {
            return property.description;
        }

        public override void AddLayer(ArrayList list)
        {
            LayerZOrder lz = new LayerZOrder();
            lz.obj = this;
            lz.zOrder = 5000;
            list.Add(lz);
        }

        #region diamond 4
        public override string ReadFile(string filename)
        {
            string[] lines = File.ReadAllLines(filename, Encoding.Default);
            string[] head = GlobalRes.ToStringArrayLYA(lines[0]);
            property.description = string.Join(" ", head, 3, head.Length - 3);
            List<float> v = new List<float>();
            for (int i = 1; i < lines.Length; i++)
                foreach (string s in lines[i].Split((char[])null, StringSplitOptions.RemoveEmptyEntries))
                    v.Add(Convert.ToSingle(s));
            float[] data = new float[v.Count - 11];
            v.CopyTo(6, data, 0, 8);
            v.CopyTo(19, data, 8, v.Count - 19);
            SetGrid(data);
            property.SLineIntervalValue = v[14];
            property.startValue = v[15];
            property.endValue = v[16];
            property.SmoothPoint = (int)v[17];
            boldValue = v[18];
            readMicaps4 = true;
            reAnalysisLine();
            return "success";
        }

        // data: lon step, lat step, start lon, end lon, start lat, end lat, lon count, lat count, then the values
        public override string readDataFromArray(float[] data, string description, object obj)
        {
            property.description = description;
            SetGrid(data);
            if (property.SLineIntervalValue <= 0)
            {
                float min = float.MaxValue, max = float.MinValue;
                foreach (float f in grid)
                {
                    min = Math.Min(min, f);
                    max = Math.Max(max, f);
                }
                float step = (float)Math.Pow(10, Math.Floor(Math.Log10(Math.Max(max - min, 1e-6f) / 10)));
                property.SLineIntervalValue = step;
                property.startValue = (float)Math.Ceiling(min / step) * step;
                property.endValue = (float)Math.Floor(max / step) * step;
            }
            readMicaps4 = true;
            reAnalysisLine();
            return "success";
        }

        private void SetGrid(float[] data)
        {
            lonStep = data[0];
            latStep = data[1];
            startLon = data[2];
            startLat = data[4];
            nLon = (int)data[6];
            nLat = (int)data[7];
            grid = new float[nLon * nLat];
            Array.Copy(data, 8, grid, 0, grid.Length);
        }

        // traces the grid again with the current properties
        public void reAnalysisLine()
        {
            analysed.Clear();
            ItemLineNum = 0;
            oldStartValue = property.startValue;
            oldEndValue = property.endValue;
            oldInterval = property.SLineIntervalValue;
            oldSmoothPnts = property.SmoothPoint;
            oldanalysisLineValueStr = property.AnalysisLineValueStr;
            oldUseUndefValue = property.MoreConfig.IsuseUndefineValueFilled;
            oldUndefValue = property.MoreConfig.UndefineValueFilled;
            if (grid == null) return;

            List<double> levels = new List<double>();
            if (!string.IsNullOrEmpty(property.AnalysisLineValueStr) && property.AnalysisLineValueStr.Trim() != "")
            {
                foreach (string s in property.AnalysisLineValueStr.Split(new char[] { ',', ' ', ';' }, StringSplitOptions.RemoveEmptyEntries))
                    levels.Add(Convert.ToDouble(s));
            }
            else if (property.SLineIntervalValue > 0)
            {
                for (int k = 0; property.startValue + k * property.SLineIntervalValue <= property.endValue + 1e-4; k++)
                    levels.Add(Math.Round(property.startValue + k * property.SLineIntervalValue, 4));
            }
            levels.Sort();
            if (levels.Count == 0) return;

            double[,] d = new double[nLon, nLat];
            double[] x = new double[nLon], y = new double[nLat];
            for (int i = 0; i < nLon; i++) x[i] = startLon + i * lonStep;
            for (int j = 0; j < nLat; j++) y[j] = startLat + j * latStep;
            for (int j = 0; j < nLat; j++)
                for (int i = 0; i < nLon; i++)
                {
                    float f = grid[j * nLon + i];
                    bool undefined = property.MoreConfig.IsuseUndefineValueFilled && f == property.MoreConfig.UndefineValueFilled;
                    d[i, j] = undefined ? double.NaN : f;
                }
            Dictionary<double, List<PointF[]>> segments = new Dictionary<double, List<PointF[]>>();
            Conrec.Contour(d, x, y, levels.ToArray(), delegate(double x1, double y1, double x2, double y2, double z)
            {
                if (double.IsNaN(x1 + y1 + x2 + y2)) return;
                if (!segments.ContainsKey(z)) segments[z] = new List<PointF[]>();
                segments[z].Add(new PointF[] { new PointF((float)x1, (float)y1), new PointF((float)x2, (float)y2) });
            });
            foreach (double z in levels)
            {
                if (!segments.ContainsKey(z)) continue;
                foreach (PointF[] line in Join(segments[z]))
                    analysed.Add(NewContour(Smooth(line), (float)z, 0));
            }
            ItemLineNum = analysed.Count;
        }

        private PointF[] Smooth(PointF[] line)
        {
            if (property.SmoothPoint <= 0 || line.Length < 3) return line;
            int n = 0;
            return GlobalRes.Spline3(line.Length, line, 0, line.Length - 1, property.SmoothPoint, ref n);
        }

        private static string Key(PointF p)
        {
            return Math.Round(p.X, 4) + "," + Math.Round(p.Y, 4);
        }

        // joins the segments of one level into lines
        private static List<PointF[]> Join(List<PointF[]> segs)
        {
            Dictionary<string, List<int>> ends = new Dictionary<string, List<int>>();
            for (int i = 0; i < segs.Count; i++)
                foreach (PointF p in segs[i])
                {
                    string k = Key(p);
                    if (!ends.ContainsKey(k)) ends[k] = new List<int>();
                    ends[k].Add(i);
                }
            bool[] used = new bool[segs.Count];
            List<PointF[]> lines = new List<PointF[]>();
            for (int i = 0; i < segs.Count; i++)
            {
                if (used[i]) continue;
                used[i] = true;
                List<PointF> line = new List<PointF>(segs[i]);
                for (int pass = 0; pass < 2; pass++)
                {
                    while (true)
                    {
                        PointF end = line[line.Count - 1];
                        int next = -1;
                        foreach (int k in ends[Key(end)])
                            if (!used[k]) { next = k; break; }
                        if (next < 0) break;
                        used[next] = true;
                        line.Add(Key(segs[next][0]) == Key(end) ? segs[next][1] : segs[next][0]);
                    }
                    line.Reverse();
                }
                lines.Add(line.ToArray());
            }
            return lines;
        }

        private ContourLine NewContour(PointF[] line, float value, int type)
        {
            ContourLine cl = new ContourLine();
            cl.LineptNum = line.Length;
            cl.data = line;
            cl.FValue = value;
            cl.type = type;
            cl.LineWidth = value == boldValue && readMicaps4 ? 2 : 1;
            cl.StrLabel = value.ToString();
            cl.StrptNum = 1;
            cl.strdata = new PointF[] { line[line.Length / 2] };
            cl.StrFont = new Font("Arial", 9);
            cl.map = map;
            cl.MYOBJ = owner;
            return cl;
        }

        // the i-th line traced, from 1
        public ContourLine ReadOneIsoData(int index)
        {
            return (ContourLine)analysed[index - 1];
        }
        #endregion

        #region draw
        private PointF[] Mem(PointF[] p)
        {
            PointF[] m = new PointF[p.Length];
            for (int i = 0; i < p.Length; i++)
            {
                float x, y;
                map.MemTY(p[i].X, p[i].Y, out x, out y);
                m[i] = new PointF(x, y);
            }
            return m;
        }

        // the band of a filled closed contour: values of the fillable closed contours, ascending, from 1
        private Color FillColor(ContourLine cl)
        {
            if (cl.bdisaster)
                return GlobalRes.disaterTable[Math.Max(0, Math.Min(99, (int)cl.FValue))].col;
            List<float> values = new List<float>();
            foreach (ContourLine c in items)
                if (c.type == 1 && c.allowfill && !c.bdisaster && !values.Contains(c.FValue)) values.Add(c.FValue);
            values.Sort();
            return property.fillColor[values.IndexOf(cl.FValue) + 1];
        }

        public override void Draw(GLGraphics g)
        {
            List<ContourLine> fills = new List<ContourLine>();
            foreach (ContourLine cl in items)
                if (cl.type == 1 && (cl.allowfill || cl.bdisaster)) fills.Add(cl);
            fills.Sort(delegate(ContourLine a, ContourLine b) { return a.FValue.CompareTo(b.FValue); });
            foreach (ContourLine cl in fills)
                g.FillPolygon(FillColor(cl), Mem(cl.data));
            foreach (ContourLine cl in items)
            {
                Color color = cl == picked ? Color.Green : (cl.LineColor.IsEmpty ? property.SLineColor : cl.LineColor);
                g.DrawLines(color, Mem(cl.data), cl.LineWidth);
                if (cl.StrptNum <= 0 || cl.StrLabel == null || cl.strdata == null) continue;
                Font font = cl.StrFont ?? new Font("Arial", 9);
                for (int i = 0; i < cl.StrptNum && i < cl.strdata.Length; i++)
                {
                    float x, y;
                    map.MemTY(cl.strdata[i].X, cl.strdata[i].Y, out x, out y);
                    g.DrawString(cl.StrLabel, font, color, x, y);
                }
            }
            if (stroke.Count > 0)
                g.DrawLines(Color.Red, Mem(stroke.ToArray()), 1);
        }
        #endregion

        #region contour tools
        // the contour within 5 pixels of (x, y), or the closed contour around it when inside counts
        private ContourLine Pick(int x, int y, bool inside)
        {
            foreach (ContourLine cl in items)
            {
                PointF[] s = new PointF[cl.data.Length];
                for (int i = 0; i < s.Length; i++)
                {
                    float sx, sy;
                    map.ScrTY(cl.data[i].X, cl.data[i].Y, out sx, out sy);
                    s[i] = new PointF(sx, sy);
                }
                bool hit = false;
                for (int i = 1; i < s.Length && !hit; i++)
                {
                    float dx = s[i].X - s[i - 1].X, dy = s[i].Y - s[i - 1].Y, len2 = dx * dx + dy * dy;
                    float t = len2 == 0 ? 0 : Math.Max(0, Math.Min(1, ((x - s[i - 1].X) * dx + (y - s[i - 1].Y) * dy) / len2));
                    hit = GlobalRes.Distance(new PointF(s[i - 1].X + t * dx, s[i - 1].Y + t * dy), new PointF(x, y)) <= 5;
                }
                if (!hit && inside && cl.type == 1)
                    for (int i = 0, j = s.Length - 1; i < s.Length; j = i++)
                        if ((s[i].Y > y) != (s[j].Y > y) && x < (s[j].X - s[i].X) * (y - s[i].Y) / (s[j].Y - s[i].Y) + s[i].X)
                            hit = !hit;
                if (hit) return cl;
            }
            return null;
        }

        private PointF LonLat(int x, int y)
        {
            float lon, lat;
            map.RevScrTY(x, y, out lon, out lat);
            return new PointF(lon, lat);
        }

        private ContourLine Copy(ContourLine cl, PointF[] data)
        {
            ContourLine c = NewContour(data, cl.FValue, cl.type);
            c.LineWidth = cl.LineWidth;
            c.LineColor = cl.LineColor;
            c.allowfill = cl.allowfill;
            c.ColorId = cl.ColorId;
            c.bdisaster = cl.bdisaster;
            c.StrLabel = cl.StrLabel;
            c.StrptNum = cl.StrptNum;
            c.strdata = cl.strdata;
            c.StrFont = cl.StrFont;
            return c;
        }

        // the width the tool button's property gives
        private int ToolLineWidth(string toolId)
        {
            foreach (SymbolButton b in GlobalRes.AllMutualButtons)
            {
                if (b.ID != toolId || b.property == null) continue;
                PropertyDescriptor pd = TypeDescriptor.GetProperties(b.property)["pLineWidth"];
                if (pd != null) return (int)pd.GetValue(b.property);
            }
            return 1;
        }

        // mouse codes: (0, 0) left down, (0, 1) left click, (2, 0) right down, (3, 5) move
        public void ProcessMouseEvent(int mouseId, int statusId, int KEYStatus, int x, int y, string toolId)
        {
            if (GlobalRes.PickConOk == 1 && picked == null && (mouseId == 3 || (mouseId == 0 && statusId == 0)))
                GlobalRes.PickConOk = 0;
            if (toolId.Contains("CUT"))
            {
                ContourLine cl = mouseId == 2 && statusId == 0 ? Pick(x, y, false) : null;
                if (cl == null) return;
                GlobalUndo.FireOperationCompleted(chartSerialNo, items, cutList, an, cl, null, GlobalUndo.OperationType.Delete);
                map.ViewWidget.RefreshPainter();
                return;
            }
            switch (toolId)
            {
                case "RENVOFEN_MICAPS3_INTERACTIVE_ISOLINECreate":
                case "RENVOFEN_MICAPS3_INTERACTIVE_ISOLINECreateClosed":
                    if (mouseId == 0 && statusId == 0)
                    {
                        stroke.Add(LonLat(x, y));
                        map.ViewWidget.RefreshPainter();
                    }
                    else if (mouseId == 2 && statusId == 0 && stroke.Count > 0)
                    {
                        bool closed = toolId.EndsWith("Closed");
                        if (closed) stroke.Add(stroke[0]);
                        PointF[] line = stroke.ToArray();
                        stroke.Clear();
                        float value;
                        if (line.Length >= 2 && AskValue(closed ? "闭合等值线的值：" : "等值线的值：", "", out value))
                        {
                            ContourLine cl = NewContour(line, value, closed ? 1 : 0);
                            cl.LineWidth = ToolLineWidth(toolId);
                            cl.allowfill = closed;
                            GlobalUndo.FireOperationCompleted(chartSerialNo, items, cutList, an, cl, null, GlobalUndo.OperationType.Add);
                        }
                        map.ViewWidget.RefreshPainter();
                    }
                    return;
                case "RENVOFEN_MICAPS3_INTERACTIVE_ISOLINEModify":
                    if (mouseId == 0 && statusId == 0)
                    {
                        if (picked == null)
                        {
                            picked = GlobalRes.PickConOk == 0 ? Pick(x, y, false) : null;
                            if (picked == null) return;
                            GlobalRes.PickConOk = 1;
                        }
                        stroke.Add(LonLat(x, y));
                        map.ViewWidget.RefreshPainter();
                    }
                    else if (mouseId == 2 && statusId == 0 && picked != null)
                    {
                        if (stroke.Count >= 2)
                            GlobalUndo.FireOperationCompleted(chartSerialNo, items, cutList, an, Copy(picked, Replace(picked.data, stroke)), picked, GlobalUndo.OperationType.Modify);
                        stroke.Clear();
                        picked = null;
                        GlobalRes.PickConOk = 0;
                        map.ViewWidget.RefreshPainter();
                    }
                    return;
                case "RENVOFEN_MICAPS3_INTERACTIVE_ISOLINEModifyLabel":
                    if (mouseId == 0 && statusId == 0 && GlobalRes.PickConOk == 0)
                    {
                        labelPicked = Pick(x, y, false) != null;
                        if (labelPicked) GlobalRes.PickConOk = 1;
                    }
                    else if (mouseId == 0 && statusId == 1 && labelPicked)
                    {
                        labelPicked = false;
                        ContourLine cl = Pick(x, y, false);
                        float value;
                        if (cl != null && AskValue("等值线的值：", cl.FValue.ToString(), out value))
                        {
                            ContourLine c = Copy(cl, cl.data);
                            c.FValue = value;
                            c.StrLabel = value.ToString();
                            GlobalUndo.FireOperationCompleted(chartSerialNo, items, cutList, an, c, cl, GlobalUndo.OperationType.Modify);
                            map.ViewWidget.RefreshPainter();
                        }
                    }
                    return;
                case "RENVOFEN_MICAPS3_INTERACTIVE_ISOLINESingelCalArea":
                    if (mouseId == 0 && statusId == 0)
                    {
                        ContourLine cl = Pick(x, y, true);
                        if (cl == null || cl.type != 1) return;
                        AreaText = (GlobalRes.language == "中文" ? "面积：" : "Area: ") + Area(cl.data).ToString("f0") + " km²";
                        if (!GlobalRes.noMessageBox) MessageBox.Show(AreaText);
                    }
                    return;
            }
        }

        // the part of the line between the points nearest to the stroke's ends, replaced by the stroke
        private PointF[] Replace(PointF[] line, List<PointF> s)
        {
            int first = Nearest(line, s[0]), last = Nearest(line, s[s.Count - 1]);
            List<PointF> part = new List<PointF>(s);
            if (first > last)
            {
                part.Reverse();
                int t = first; first = last; last = t;
            }
            List<PointF> r = new List<PointF>();
            for (int i = 0; i < first; i++) r.Add(line[i]);
            r.AddRange(part);
            for (int i = last + 1; i < line.Length; i++) r.Add(line[i]);
            return r.ToArray();
        }

        private static int Nearest(PointF[] p, PointF q)
        {
            int k = 0;
            for (int i = 1; i < p.Length; i++)
                if (GlobalRes.Distance(p[i], q) < GlobalRes.Distance(p[k], q)) k = i;
            return k;
        }

        // square kilometres inside a closed line of longitudes and latitudes
        public static double Area(PointF[] p)
        {
            const double km = 6371.0 * Math.PI / 180;
            double lat0 = 0, sum = 0;
            foreach (PointF q in p) lat0 += q.Y;
            lat0 = lat0 / p.Length * Math.PI / 180;
            for (int i = 0, j = p.Length - 1; i < p.Length; j = i++)
                sum += (p[j].X * p[i].Y - p[i].X * p[j].Y);
            return Math.Abs(sum) / 2 * km * km * Math.Cos(lat0);
        }

        // the host's prompt for a contour value
        private static bool AskValue(string prompt, string text, out float value)
        {
            value = 0;
            using (Form f = new Form())
            {
                TextBox box = new TextBox();
                Button ok = new Button();
                f.ClientSize = new Size(260, 70);
                f.FormBorderStyle = FormBorderStyle.FixedDialog;
                f.StartPosition = FormStartPosition.CenterScreen;
                box.SetBounds(10, 10, 240, 20);
                box.Text = text;
                ok.SetBounds(175, 38, 75, 25);
                ok.Text = "OK";
                ok.DialogResult = DialogResult.OK;
                f.Text = prompt;
                f.AcceptButton = ok;
                f.Controls.AddRange(new Control[] { box, ok });
                if (f.ShowDialog() != DialogResult.OK) return false;
                return float.TryParse(box.Text, out value);
            }
        }
        #endregion

        #region save
        private static void WritePoints(StreamWriter sw, PointF[] p, int n)
        {
            for (int i = 0; i < n; i++)
                sw.Write(" {0} {1} 0", p[i].X, p[i].Y);
            sw.WriteLine();
        }

        private float Value(ContourLine cl)
        {
            return cl.bdisaster ? cl.FValue + 3200000 : cl.FValue;
        }

        // 0: LINES, the contours; 1: CLOSED_CONTOURS; 2: STATION_SITUATION
        public void SaveMicaps14(StreamWriter sw, int state)
        {
            if (state == 2)
            {
                sw.WriteLine("STATION_SITUATION ");
                return;
            }
            List<ContourLine> lines = new List<ContourLine>();
            foreach (ContourLine cl in items)
                if (cl.type == state) lines.Add(cl);
            sw.WriteLine("{0}: {1} ", state == 0 ? "LINES" : "CLOSED_CONTOURS", lines.Count);
            foreach (ContourLine cl in lines)
            {
                sw.Write("{0} {1}", cl.LineWidth, cl.data.Length);
                WritePoints(sw, cl.data, cl.data.Length);
                int labels = cl.strdata == null ? 0 : Math.Min(cl.StrptNum, cl.strdata.Length);
                sw.Write("{0} {1}", Value(cl), labels);
                WritePoints(sw, cl.strdata, labels);
            }
        }

        public void SaveXmlMicaps14(XmlDocument xmlDoc, int state)
        {
            XmlElement root = (XmlElement)xmlDoc.ChildNodes[0].ChildNodes[1];
            if (state == 2)
            {
                root.AppendChild(xmlDoc.CreateElement("", "STATION_SITUATION", ""));
                return;
            }
            XmlElement section = null;
            foreach (ContourLine cl in items)
            {
                if (cl.type != state) continue;
                if (section == null)
                    section = (XmlElement)root.AppendChild(xmlDoc.CreateElement("", state == 0 ? "LINES" : "CLOSED_CONTOURS", ""));
                XmlElement geo = (XmlElement)section.AppendChild(xmlDoc.CreateElement("", "Geometry", ""));
                geo.AppendChild(xmlDoc.CreateElement("", "Code", "")).InnerText = Value(cl).ToString();
                XmlElement style = (XmlElement)geo.AppendChild(xmlDoc.CreateElement("", "Style", "")).AppendChild(xmlDoc.CreateElement("", "LineStyle", ""));
                style.AppendChild(xmlDoc.CreateElement("", "width", "")).InnerText = cl.LineWidth.ToString();
                style.AppendChild(xmlDoc.CreateElement("", "color", "")).InnerText = (cl.LineColor.IsEmpty ? property.SLineColor : cl.LineColor).Name;
                string[] coords = new string[cl.data.Length];
                for (int i = 0; i < coords.Length; i++)
                    coords[i] = cl.data[i].X + "," + cl.data[i].Y + ",0";
                geo.AppendChild(xmlDoc.CreateElement("", "LineString", "")).AppendChild(xmlDoc.CreateElement("", "coordinates", "")).InnerText = string.Join(" ", coords);
            }
        }

        // the closed contours as diamond 14 XML
        public void SaveXmlClosedLineMicaps14(StreamWriter sw, int state)
        {
            XmlDocument doc = new XmlDocument();
            XmlElement root = (XmlElement)doc.AppendChild(doc.CreateElement("", "Micaps3File", ""));
            root.AppendChild(doc.CreateElement("", "FileHead", ""));
            root.AppendChild(doc.CreateElement("", "Data", ""));
            SaveXmlMicaps14(doc, state);
            doc.Save(sw);
        }
        #endregion
    }
}
