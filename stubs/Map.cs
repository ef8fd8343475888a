// Stand-in for the MICAPS 3 map (C_Map), its view widget and the layer manager (C_Graphics): a plain
// longitude/latitude map on a WinForms control that draws every layer, sends the mouse to the active
// layer and keeps the host's undo stack.
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using renvofen.micaps3;

namespace basic
{
    public interface IViewWidget
    {
        GLGraphics GetGraphic();
        void RefreshPainter();
    }

    public class C_Map
    {
        // memory coordinates: ten units a degree, x east, y north; ScalefX pixels a unit
        public const float MemPerDegree = 10f;
        public float ScalefX = 1f;
        public float ScrLeftBlank = 0;
        public float ScrTopBlank = 0;
        public float LeftLon = 70f;
        public float TopLat = 60f;
        public IViewWidget ViewWidget;
        public C_Graphics GraphicsData = renvofen.micaps3.GlobalRes.currentGraphics;
        public event AfterShowNotice AfterShowMessage;

        public C_Map()
        {
            ViewWidget = new MapView(this);
        }

        public void MemTY(float lon, float lat, out float x, out float y)
        {
            x = lon * MemPerDegree;
            y = lat * MemPerDegree;
        }

        public void RevMemTY(float x, float y, ref float lon, ref float lat)
        {
            lon = x / MemPerDegree;
            lat = y / MemPerDegree;
        }

        public PointF MemToPixel(float x, float y)
        {
            return new PointF((x - LeftLon * MemPerDegree) * ScalefX, (TopLat * MemPerDegree - y) * ScalefX);
        }

        public void ScrTY(float lon, float lat, out float x, out float y)
        {
            float mx, my;
            MemTY(lon, lat, out mx, out my);
            PointF p = MemToPixel(mx, my);
            x = p.X;
            y = p.Y;
        }

        public void RevScrTY(float x, float y, out float lon, out float lat)
        {
            lon = LeftLon + x / ScalefX / MemPerDegree;
            lat = TopLat - y / ScalefX / MemPerDegree;
        }

        // every layer in the z order that AddLayer gives, the legend, then the on-screen objects
        public void Paint(Graphics g, Size size)
        {
            g.Clear(Color.White);
            GLGraphics glg = new GLGraphics(this, g);
            float lon0, lat0, lon1, lat1;
            RevScrTY(0, 0, out lon0, out lat1);
            RevScrTY(size.Width, size.Height, out lon1, out lat0);
            for (float lon = (float)Math.Ceiling(lon0 / 10) * 10; lon <= lon1; lon += 10)
                glg.DrawLine(Color.LightGray, lon * MemPerDegree, lat0 * MemPerDegree, lon * MemPerDegree, lat1 * MemPerDegree, 1);
            for (float lat = (float)Math.Ceiling(lat0 / 10) * 10; lat <= lat1; lat += 10)
                glg.DrawLine(Color.LightGray, lon0 * MemPerDegree, lat * MemPerDegree, lon1 * MemPerDegree, lat * MemPerDegree, 1);

            ArrayList list = new ArrayList();
            foreach (C_ChartBase chart in GraphicsData.Layers)
                chart.AddLayer(list);
            LayerZOrder[] order = (LayerZOrder[])list.ToArray(typeof(LayerZOrder));
            int[] keys = new int[order.Length];
            for (int i = 0; i < keys.Length; i++) keys[i] = order[i].zOrder * 10000 + i;
            Array.Sort(keys, order);
            foreach (LayerZOrder lz in order)
                lz.obj.Draw(glg);

            using (Font font = new Font(FontFamily.GenericSansSerif, 8f))
            {
                int y = size.Height - 16 * renvofen.micaps3.GlobalRes.legendList.Count - 4;
                foreach (DisasterItem item in renvofen.micaps3.GlobalRes.legendList)
                {
                    using (Brush b = new SolidBrush(item.col))
                        g.FillRectangle(b, 4, y, 20, 12);
                    g.DrawString(item.notes, font, Brushes.Black, 28, y);
                    y += 16;
                }
            }
            if (AfterShowMessage != null) AfterShowMessage();
        }

        public void Invalidate()
        {
            ((Control)ViewWidget).Invalidate();
        }
    }

    public class MapView : Control, IViewWidget
    {
        private C_Map map;
        private Bitmap buffer;
        private Graphics bufferGraphics;
        // the host's menu on a right click, shown while Commands allows it
        public ContextMenuStrip Menu;

        public MapView(C_Map map)
        {
            this.map = map;
            Size = new Size(700, 500);
            DoubleBuffered = true;
        }

        private Graphics Buffer()
        {
            Size size = new Size(Math.Max(Width, 1), Math.Max(Height, 1));
            if (buffer == null || buffer.Size != size)
            {
                if (buffer != null) { bufferGraphics.Dispose(); buffer.Dispose(); }
                buffer = new Bitmap(size.Width, size.Height);
                bufferGraphics = Graphics.FromImage(buffer);
                map.Paint(bufferGraphics, size);
            }
            return bufferGraphics;
        }

        // what the view shows
        public Bitmap Picture
        {
            get { Buffer(); return buffer; }
        }

        public GLGraphics GetGraphic()
        {
            return new GLGraphics(map, Buffer());
        }

        public void RefreshPainter()
        {
            map.Paint(Buffer(), buffer.Size);
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Buffer();
            e.Graphics.DrawImage(buffer, 0, 0);
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            Invalidate();
        }

        // mouse codes of the host: (0, 0) left down, (0, 3) drag, (0, 2) left up, then (0, 1) left click,
        // (2, 0) right down, (1, 2) and (3, 5) a plain move
        private void Send(int mouseId, int statusId, MouseEventArgs e)
        {
            IInteractive layer = map.GraphicsData.ActiveChart as IInteractive;
            if (layer != null)
                layer.ProcessMouseEvent(mouseId, statusId, (int)ModifierKeys, e.X, e.Y, renvofen.micaps3.GlobalRes.currentToolButtonSubID ?? "");
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            if (e.Button == MouseButtons.Left) Send(0, 0, e);
            if (e.Button == MouseButtons.Right)
            {
                Send(2, 0, e);
                if (Menu != null && Micaps.Message.Commands.ContextMenuEnabled) Menu.Show(this, e.Location);
            }
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (e.Button == MouseButtons.Left)
                Send(0, 3, e);
            else
            {
                Send(1, 2, e);
                Send(3, 5, e);
            }
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            if (e.Button == MouseButtons.Left) { Send(0, 2, e); Send(0, 1, e); }
        }
    }

    public class C_Graphics
    {
        public int groupID = 0;
        public ArrayList Layers = new ArrayList();
        public ArrayList MutualList = new ArrayList();
        // the layer that gets the mouse: the last one opened or created
        public C_ChartBase ActiveChart;
        private ArrayList undoStack = new ArrayList();

        private class UndoEntry
        {
            public C_ChartBase chart;
            public UndoStruct us;
        }

        public void AddLayer(C_ChartBase chart)
        {
            Layers.Add(chart);
            IInteractive layer = chart as IInteractive;
            if (layer != null)
            {
                MutualList.Add(chart);
                layer.OperationCompleted += delegate(UndoStruct us)
                {
                    if (us.chartSerialNo != chart.chartSerialNo || !Layers.Contains(chart)) return;
                    UndoEntry entry = new UndoEntry();
                    entry.chart = chart;
                    entry.us = us;
                    undoStack.Add(entry);
                };
            }
            ActiveChart = chart;
        }

        public void RemoveLayer(C_ChartBase chart)
        {
            chart.beforeDispose();
            Layers.Remove(chart);
            MutualList.Remove(chart);
            UndoLayerid(chart.chartSerialNo);
            if (ActiveChart == chart)
                ActiveChart = Layers.Count > 0 ? (C_ChartBase)Layers[Layers.Count - 1] : null;
        }

        public int UndoCount(C_ChartBase chart)
        {
            int n = 0;
            foreach (UndoEntry entry in undoStack)
                if (entry.chart == chart) n++;
            return n;
        }

        // takes back the last operation of any layer
        public void Undo()
        {
            if (undoStack.Count == 0) return;
            UndoEntry entry = (UndoEntry)undoStack[undoStack.Count - 1];
            undoStack.RemoveAt(undoStack.Count - 1);
            ((IInteractive)entry.chart).Undo(entry.us);
        }

        public void UndoLayerid(int chartSerialNo)
        {
            ClearUndo(chartSerialNo);
        }

        public void ClearUndo(int chartSerialNo)
        {
            for (int i = undoStack.Count - 1; i >= 0; i--)
                if (((UndoEntry)undoStack[i]).chart.chartSerialNo == chartSerialNo)
                    undoStack.RemoveAt(i);
        }
    }
}
