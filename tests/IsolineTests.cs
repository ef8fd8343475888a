/*
 * Checks contour tracing from diamond 4 grids, read from a file or from an array. It also checks
 * the save, area and cut tools on contours drawn by hand. Values lists each traced contour's
 * value, so the count for a value shows how many pieces that level produced.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using renvofen.micaps3;
using Xunit;

namespace Diamond14.Tests
{
    public class IsolineTests
    {
        // a saddle: high corners, low edges
        private const string Saddle = "diamond 4 saddle\n26 12 11 08 0 500\n1 1 100 102 30 32 3 3\n5 5 5 1 0\n10 0 10\n0 4 0\n10 0 10\n";

        private static List<float> Values(C_Diamond14 layer)
        {
            List<float> v = new List<float>();
            foreach (ContourLine cl in layer.isoline.items) v.Add(cl.FValue);
            return v;
        }

        [Fact]
        public void GridIsTracedAgainWhenTheIntervalChanges()
        {
            C_Diamond14 layer = Host.Open(Saddle, ".000");
            Assert.Equal("saddle", layer.Description());
            // The 3 by 3 grid has 10 in each corner, 0 on the edges and 4 in the middle, so level
            // 5 cuts off each corner: four contours.
            Assert.Equal(new float[] { 5, 5, 5, 5 }, Values(layer).ToArray());
            layer.isoline.property.SLineIntervalValue = 2.5f;
            layer.isoline.property.startValue = 2.5f;
            layer.isoline.property.endValue = 7.5f;
            Host.Map.ViewWidget.RefreshPainter();
            List<float> v = Values(layer);
            // After the repaint traces again, levels 2.5, 5 and 7.5 each cut off the four corners,
            // giving 3 × 4 = 12 contours.
            Assert.Equal(12, v.Count);
            Assert.Equal(4, v.FindAll(f => f == 2.5f).Count);
            Assert.Equal(4, v.FindAll(f => f == 7.5f).Count);
        }

        [Fact]
        public void ArrayGridGivesContours()
        {
            C_Diamond14 layer = Host.NewLayer();
            // The array holds the same steps, bounds, counts and nine values as the saddle file,
            // without its contour settings.
            layer.readDataFromArray(new float[] { 1, 1, 100, 102, 30, 32, 3, 3, 10, 0, 10, 0, 4, 0, 10, 0, 10 }, "array grid", null);
            List<float> v = Values(layer);
            Assert.Equal(4, v.FindAll(f => f == 5).Count);
            Assert.Equal("array grid", layer.Description());
        }

        [Fact]
        public void CreatedContoursAreSaved()
        {
            C_Diamond14 layer = Host.NewLayer();
            Host.Contour(layer, "ISOLINECreate", "588", 100, 100, 200, 100, 300, 120);
            Host.Contour(layer, "ISOLINECreateClosed", "20", 100, 200, 200, 200, 200, 300);
            string text = Host.Save(layer).Replace(Environment.NewLine, "\n");
            // Pixels (100,100), (200,100) and (300,120) map to 80,50, 90,50 and 100,48. The 588
            // label sits on the middle point.
            Assert.Contains("\nLINES: 1 \n3 3 80 50 0 90 50 0 100 48 0\n588 1 90 50 0\n", text);
            // The closed contour repeats its first point, so three clicks save four points.
            Assert.Contains("\nCLOSED_CONTOURS: 1 \n3 4 80 40 0 90 40 0 90 30 0 80 40 0\n20 1 90 30 0\n", text);
        }

        [Fact]
        public void AreaAndCutToolsWorkOnAContour()
        {
            C_Diamond14 layer = Host.NewLayer();
            Host.Contour(layer, "ISOLINECreateClosed", "20", 100, 200, 200, 200, 200, 300);
            GlobalRes.noMessageBox = true;
            // noMessageBox is set only around the area click. The area is then read from AreaText
            // as the piece after the first separator.
            Host.Click(layer, Host.P + "ISOLINESingelCalArea", 180, 230);
            GlobalRes.noMessageBox = false;
            double area = double.Parse(layer.isoline.AreaText.Split(' ', '：')[1]);
            Assert.InRange(area, 480000, 510000);
            // A right click of the cut tool on the contour's first edge removes the contour.
            Host.Mouse(layer, "RENVOFEN_MICAPS3_MAIN_CUT", 2, 0, 150, 200);
            Assert.Empty(layer.isoline.items);
        }
    }
}
