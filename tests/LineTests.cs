/*
 * Checks the line tools: drawing fronts and troughs through clicked points, reshaping, relabelling
 * and restyling them, collecting and deleting troughs, and the save section each kind of line goes
 * to. DrawLine clicks each point and ends with a right click, which finishes the line as the
 * layer's newest item.
 */
using System;
using System.Drawing;
using System.IO;
using renvofen.micaps3;
using Xunit;

namespace Diamond14.Tests
{
    public class LineTests
    {
        private static C_LineSymbol DrawLine(C_Diamond14 layer, string tool, params int[] xy)
        {
            for (int i = 0; i < xy.Length; i += 2)
                Host.Click(layer, Host.P + tool, xy[i], xy[i + 1]);
            Host.Mouse(layer, Host.P + tool, 2, 0, xy[xy.Length - 2], xy[xy.Length - 1]);
            return (C_LineSymbol)layer.symbols.items[layer.symbols.items.Count - 1];
        }

        /// <summary>
        /// Drawn lines may hold more points than clicks, so Has looks for any point within 0.01
        /// degree rather than checking a fixed index.
        /// </summary>
        private static bool Has(PointF[] p, float lon, float lat)
        {
            return Array.Exists(p, q => Math.Abs(q.X - lon) < 0.01 && Math.Abs(q.Y - lat) < 0.01);
        }

        [Fact]
        public void FrontIsDrawnThroughTheClickedPoints()
        {
            C_Diamond14 layer = Host.NewLayer();
            C_LineSymbol front = DrawLine(layer, "LengFengM", 100, 200, 200, 150, 300, 200);
            Assert.Single(layer.symbols.items);
            PointF[] p = (PointF[])front.data;
            // Pixels map as lon = 70 + x/10 and lat = 60 - y/10, so (100,200) is 80,40 and
            // (200,150) is 90,45.
            Assert.Equal(new PointF(80, 40), p[0]);
            Assert.True(Has(p, 90, 45));
            Assert.Equal(new PointF(100, 40), p[p.Length - 1]);
        }

        [Fact]
        public void LineShapeAndLabelAreChanged()
        {
            C_Diamond14 layer = Host.NewLayer();
            DrawLine(layer, "CaoXian", 100, 200, 200, 200, 300, 200);
            string modify = Host.P + "ISOLINEModify";
            // Clicks at (150,200), (200,150) and (250,200) drag the straight trough up through
            // 90,45 while its two ends stay put.
            Host.Click(layer, modify, 150, 200);
            Host.Click(layer, modify, 200, 150);
            Host.Click(layer, modify, 250, 200);
            Host.Mouse(layer, modify, 2, 0, 250, 200);
            PointF[] p = (PointF[])((C_LineSymbol)layer.symbols.items[0]).data;
            Assert.True(Has(p, 90, 45));
            Assert.Equal(new PointF(80, 40), p[0]);
            Assert.Equal(new PointF(100, 40), p[p.Length - 1]);

            Host.Answer<ExInputBox>(box => { box.input.Text = "500"; box.ok.PerformClick(); });
            // The label tool asks for its text in an ExInputBox, and 500 becomes the line's single
            // label.
            Host.Click(layer, Host.P + "ISOLINEModifyLabel", 120, 200);
            C_LineSymbol line = (C_LineSymbol)layer.symbols.items[0];
            Assert.Equal("500", line.StrLabel);
            Assert.Equal(1, line.StrptNum);

            // Changing the width must keep the label that was just set.
            Host.Click(layer, Host.P + "ModifyLineWidth", 150, 200);
            line = (C_LineSymbol)layer.symbols.items[0];
            Assert.Equal("500", line.StrLabel);
            Assert.Equal(1, line.StrptNum);
        }

        [Fact]
        public void LinePropertiesAndTextFontAreChanged()
        {
            C_Diamond14 layer = Host.NewLayer();
            DrawLine(layer, "CaoXian", 100, 200, 200, 200);
            Host.Click(layer, Host.P + "GD", 300, 300);
            // The colour and font are taken from GlobalRes when the modify tools are clicked on
            // the line at (150,200) and on the G at (300,300).
            GlobalRes.CurrentMutualLineColor = Color.Orange;
            GlobalRes.currentTextFont = new Font("Arial", 40);
            Host.Click(layer, Host.P + "ModifyLineColor", 150, 200);
            Host.Map.ViewWidget.RefreshPainter();
            Host.Click(layer, Host.P + "ModifyFontSize", 300, 300);
            Assert.Equal(Color.Orange, ((LineSimpleProp)((C_LineSymbol)layer.symbols.items[0]).dataProperty).linecolor);
            // Item 1 is the G placed by the GD tool at pixel (300,300).
            Assert.Equal(40, ((TextSymbol)Host.Item<C_SurfacePlotSymbol>(layer, 1).data).font.Size);
        }

        [Fact]
        public void TroughLinesAreCollectedAndDeleted()
        {
            C_Diamond14 layer = Host.NewLayer();
            DrawLine(layer, "CaoXian", 100, 200, 200, 200);
            DrawLine(layer, "LengFengM", 100, 300, 200, 300);
            DrawLine(layer, "CaoXian", 100, 400, 200, 400);
            // Only the two CaoXian lines are collected. The second one starts at pixel (100,400),
            // which is 80,20.
            layer.symbols.GetAllCommonClosedLine(null, null);
            Assert.Equal(2, GlobalRes.CurrentEditLayerClosedLine.Count);
            Assert.Equal(new PointF(80, 20), ((InteractiveLineItem)GlobalRes.CurrentEditLayerClosedLine[1]).pts[0]);
            // Deleting them leaves only the cold front.
            layer.symbols.DeleteAllCommonClosedLine(null, null);
            Assert.Single(layer.symbols.items);
            Assert.Equal(Host.P + "LengFengM", ((C_LineSymbol)layer.symbols.items[0]).GlobalMicapsID);
        }

        [Fact]
        public void EachKindOfLineIsSavedInItsSection()
        {
            C_Diamond14 layer = Host.NewLayer();
            PointF[] pts = { new PointF(100, 30), new PointF(110, 35) };
            LineSimpleProp lsp = new LineSimpleProp();
            lsp.linewidth = 3;
            lsp.linecolor = Color.FromArgb(10, 20, 30);
            // The lines are fed in directly, without the mouse: a warm front, a trough labelled
            // 850, an arrowhead kind and a code 2004 weather region.
            layer.symbols.ReadLineSymbol14(C_Interactive.ID_MICAPS_NUANFENG, pts, lsp, 0, "", 0, null);
            layer.symbols.ReadLineSymbol14(C_Interactive.ID_MICAPS_CAOXIAN, pts, lsp, 3, "850", 1, new PointF[] { new PointF(101, 31) });
            layer.symbols.ReadLineSymbol14(C_Interactive.ID_MICAPS_ARROWHEAD0 + 5, pts, lsp, 0, "", 0, null);
            layer.symbols.ReadLineSymbol14(2000 + 4, pts, null, 0, "", 0, null);
            layer.symbols.ReadAreaSymbol14(C_Interactive.ID_MICAPS_FillArea, pts, 2, Color.Red, Color.FromArgb(150, 2, 23, 250), Color.White, 1.5f, 3, true);
            string text = Host.Save(layer);
            // Both lines land in LINES_SYMBOL with width 3 and two points. The warm front has no
            // label (0 0), and the trough has its 850 label at 101,31.
            Assert.Contains("LINES_SYMBOL: 2 \r\n3 3 2 100 30 0 110 35 0\r\n0 0\r\n0 3 2 100 30 0 110 35 0\r\n850 1 101 31 0\r\n", text.Replace(Environment.NewLine, "\r\n"));
            Assert.Contains("WEATHER_REGION: 1 \r\n4 2 100 30 0 110 35 0\r\n", text.Replace(Environment.NewLine, "\r\n"));
            // Fill type 2 is followed by the three colours as R G B A, so FromArgb(150, 2, 23,
            // 250) is written as 2 23 250 150, then 1.5, 3, and true written as 1.
            Assert.Contains("FILLAREA: 1 \r\n1101 2 100 30 0 110 35 0\r\n2 255 0 0 255 2 23 250 150 255 255 255 255 1.5 3 1\r\n", text.Replace(Environment.NewLine, "\r\n"));
            // Lines that carry a property are written again with width 3 and colour 10 20 30. The
            // arrowhead appears only here, as 1115.
            Assert.Contains("WithProp_LINESYMBOLS: 2 \r\n0 3 10 20 30 0 0 2 100 30 0 110 35 0\r\n850 1 101 31 0\r\n1115 3 10 20 30 0 0 2 100 30 0 110 35 0\r\n0 0\r\n", text.Replace(Environment.NewLine, "\r\n"));
        }
    }
}
