/*
 * Checks the point, wind, text and cut tools through the layer's mouse events and, for the cut
 * tool, through the map view's own handlers. Several tests change tool properties held in
 * GlobalRes.AllMutualButtons, which all layers share, and set them back before their asserts so
 * later tests start from the defaults.
 */
using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using renvofen.micaps3;
using Xunit;

namespace Diamond14.Tests
{
    public class ToolTests
    {
        [Fact]
        public void PointSymbolsArePlacedWhereClicked()
        {
            C_Diamond14 layer = Host.NewLayer();
            Host.Click(layer, Host.P + "XiaoYu", 100, 100);
            Host.Click(layer, Host.P + "3Feng", 200, 100);
            Host.Click(layer, Host.P + "3Feng", 250, 100);
            Host.Click(layer, Host.P + "GD", 300, 200);
            // GD puts G on a left click and D on a right click; (320,200) is lon 102, lat 40.
            Host.Mouse(layer, Host.P + "GD", 2, 0, 320, 200);
            // Five actions make four symbols, because the second 3Feng click completes the first
            // wind symbol instead of adding one.
            Assert.Equal(4, layer.symbols.items.Count);
            Assert.Equal(new PointF(80, 50), ((PointF[])Host.Item<C_SurfacePlotSymbol>(layer, 0).data)[0]);
            PointF[] wind = (PointF[])Host.Item<C_SurfacePlotSymbol>(layer, 1).data;
            Assert.Equal(new PointF(90, 50), wind[0]);
            // The second 3Feng click, 50 pixels east of the first, is kept in the symbol's second
            // point as -270.
            Assert.Equal(-270, wind[1].X);
            Assert.Equal("G", ((TextSymbol)Host.Item<C_SurfacePlotSymbol>(layer, 2).data).text);
            Assert.Equal("D", ((TextSymbol)Host.Item<C_SurfacePlotSymbol>(layer, 3).data).text);
            Assert.Equal(new PointF(102, 40), ((TextSymbol)Host.Item<C_SurfacePlotSymbol>(layer, 3).data).postion);
        }

        [Fact]
        public void NumberedWindAndTextAskForTheirValue()
        {
            C_Diamond14 layer = Host.NewLayer();
            Host.Click(layer, Host.P + "NUMFeng", 100, 100);
            // Letters leave OK disabled, and 24 is stored as the second point's Y.
            Host.Answer<ExInputBox>(box => { box.input.Text = "abc"; Assert.False(box.ok.Enabled); box.input.Text = "24"; box.ok.PerformClick(); });
            Host.Click(layer, Host.P + "NUMFeng", 100, 50);
            Host.Answer<ExInputBox>(box => { box.input.Text = "高空急流"; box.ok.PerformClick(); });
            Host.Click(layer, Host.P + "ZhuShi", 200, 200);
            // Cancelling the second note adds nothing, so only the wind and one note remain.
            Host.Answer<ExInputBox>(box => box.cancel.PerformClick());
            Host.Click(layer, Host.P + "ZhuShi", 300, 200);
            Assert.Equal(2, layer.symbols.items.Count);
            Assert.Equal(24, ((PointF[])Host.Item<C_SurfacePlotSymbol>(layer, 0).data)[1].Y);
            Assert.Equal("高空急流", ((TextSymbol)Host.Item<C_SurfacePlotSymbol>(layer, 1).data).text);
        }

        // the map view's own mouse handlers, in the order WinForms raises them
        private static void View(string handler, MouseButtons button, int x, int y)
        {
            // The handlers are not public, so reflection calls them with a MouseEventArgs built
            // here.
            typeof(basic.MapView).GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(Host.Map.ViewWidget, new object[] { new MouseEventArgs(button, 1, x, y, 0) });
        }

        [Fact]
        public void CutToolDragsAndDeletesASymbol()
        {
            C_Diamond14 layer = Host.NewLayer();
            Host.Click(layer, Host.P + "XiaoYu", 100, 100);
            GlobalRes.currentToolButtonSubID = "RENVOFEN_MICAPS3_MAIN_CUT";
            // Pressing at (102,101) grabs the symbol placed at (100,100). The drag ends 30 pixels
            // east and 20 south of the press, moving the symbol 3 degrees east and 2 south to
            // 83,48.
            View("OnMouseDown", MouseButtons.Left, 102, 101);
            View("OnMouseMove", MouseButtons.Left, 120, 110);
            View("OnMouseMove", MouseButtons.Left, 132, 121);
            View("OnMouseClick", MouseButtons.Left, 132, 121);
            View("OnMouseUp", MouseButtons.Left, 132, 121);
            PointF p = ((PointF[])Host.Item<C_SurfacePlotSymbol>(layer, 0).data)[0];
            Assert.Equal(83, p.X, 3);
            Assert.Equal(48, p.Y, 3);
            // A right press with the cut tool over the moved symbol deletes it.
            View("OnMouseDown", MouseButtons.Right, 130, 120);
            Assert.Empty(layer.symbols.items);
        }

        [Fact]
        public void ToolPropertiesReachTheNextSymbol()
        {
            C_Diamond14 layer = Host.NewLayer();
            foreach (SymbolButton b in GlobalRes.AllMutualButtons)
            {
                // Point sign name 3 gives the symbol kind 3, and trough line type name 1 gives
                // LT_DASH.
                if (b.ID == Host.P + "PointSign") ((PointSignProperty)b.property).strPointSign = ListDataPointSign.strPointSignName[3];
                if (b.ID == Host.P + "CaoXian")
                {
                    ((LineProperty)b.property).pLineColor = Color.Green;
                    ((LineProperty)b.property).strLineType = ListDataLineType.strLineTypeName[1];
                }
            }
            Host.Click(layer, Host.P + "PointSign", 100, 100);
            Host.Click(layer, Host.P + "CaoXian", 100, 200);
            Host.Click(layer, Host.P + "CaoXian", 200, 220);
            Host.Mouse(layer, Host.P + "CaoXian", 2, 0, 200, 220);
            // The line type is set back before the asserts, so other tests get the first line type
            // again.
            foreach (SymbolButton b in GlobalRes.AllMutualButtons)
                if (b.ID == Host.P + "CaoXian") ((LineProperty)b.property).strLineType = ListDataLineType.strLineTypeName[0];
            Assert.Equal(3, Host.Item<C_SurfacePlotSymbol>(layer, 0).kind);
            LineSimpleProp lsp = (LineSimpleProp)Host.Item<C_LineSymbol>(layer, 1).dataProperty;
            Assert.Equal(Color.Green, lsp.linecolor);
            Assert.Equal(basic.OPENGL.Entities.LineType.LT_DASH, lsp.linetype);
        }

        [Fact]
        public void ScreenTextIsDrawnAfterEachPaint()
        {
            C_Diamond14 layer = Host.NewLayer();
            TextProperty tp = null;
            foreach (SymbolButton b in GlobalRes.AllMutualButtons)
                if (b.ID == Host.P + "ZhuShi") tp = (TextProperty)b.property;
            // A locked text keeps its screen place: after the map moves 20 degrees and repaints,
            // red pixels must still be found around pixel (300,300).
            tp.pTxtLock = true;
            tp.pTxtColor = Color.FromArgb(255, 0, 0);
            Host.Answer<ExInputBox>(box => { box.input.Text = "WWWW"; box.ok.PerformClick(); });
            Host.Click(layer, Host.P + "ZhuShi", 300, 300);
            Host.Map.LeftLon += 20;
            Host.Map.ViewWidget.RefreshPainter();
            Bitmap picture = ((basic.MapView)Host.Map.ViewWidget).Picture;
            // The map is moved back before counting, so the next steps use the usual pixel
            // mapping.
            Host.Map.LeftLon -= 20;
            int red = 0;
            for (int x = 270; x < 330; x++)
                for (int y = 280; y < 320; y++)
                    if (picture.GetPixel(x, y).R > 200 && picture.GetPixel(x, y).G < 80) red++;

            // the right button turns the text upright, then picks it along its own axis
            tp.pTxtAngle = 90;
            // With angle 90 set, a right click at the text turns it upright.
            Host.Mouse(layer, Host.P + "ZhuShi", 2, 0, 300, 300);
            Host.Map.ViewWidget.RefreshPainter();
            C_SurfacePlotSymbol text = Host.Item<C_SurfacePlotSymbol>(layer, 0);
            // The private rectf holds the text's drawn box, and its width sets how far along the
            // upright axis the next pick goes.
            float width = ((RectangleF)typeof(C_SurfacePlotSymbol).GetField("rectf", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(text)).Width;
            tp.pTxtColor = Color.Blue;
            // A right click 0.35 of that width below the anchor must still pick the turned text
            // and give it the new blue colour.
            Host.Mouse(layer, Host.P + "ZhuShi", 2, 0, 300, 300 + (int)(0.35f * width));
            TextSymbol ts = (TextSymbol)Host.Item<C_SurfacePlotSymbol>(layer, 0).data;
            tp.pTxtLock = false;
            tp.pTxtAngle = 0;
            Assert.True(red > 10);
            Assert.Equal(90, ts.angle);
            Assert.Equal(Color.Blue, ts.color);
        }

        [Fact]
        public void ClosedLayerLeavesNothingBehind()
        {
            C_Diamond14 layer = Host.NewLayer();
            Host.Click(layer, Host.P + "XiaoYu", 100, 100);
            Host.Click(layer, Host.P + "DaYu", 200, 100);
            // Removing the layer must empty its symbols and drop its undo entries.
            Host.Map.GraphicsData.RemoveLayer(layer);
            Assert.Empty(layer.symbols.items);
            Assert.False(Host.Map.GraphicsData.Layers.Contains(layer));
            Assert.Equal(0, Host.Map.GraphicsData.UndoCount(layer));
        }
    }
}
