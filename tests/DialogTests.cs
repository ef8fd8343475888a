/*
 * Checks that dialogs opened by tools feed the layer. The grid dialog's bounds and steps shape the
 * interpolated grid, and the typhoon position dialog places a symbol only when it is confirmed.
 * Each Answer is queued before the mouse event that opens its dialog, so the polling timer finds
 * that dialog open.
 */
using System;
using System.Drawing;
using renvofen.micaps3;
using Xunit;

namespace Diamond14.Tests
{
    public class DialogTests
    {
        [Fact]
        public void GridIsInterpolatedBetweenContours()
        {
            C_Diamond14 layer = Host.NewLayer();
            Host.Contour(layer, "ISOLINECreate", "10", 100, 300, 500, 300);
            Host.Contour(layer, "ISOLINECreate", "20", 100, 200, 500, 200);
            float[] grid = null;
            Host.Answer<gridedSave>(d =>
            {
                // Lon 95 to 105 and lat 30 to 40 at step 5 give three values each way, nine in
                // all.
                d.tb_slon.Text = "95"; d.tb_elon.Text = "105"; d.tb_slat.Text = "30"; d.tb_elat.Text = "40";
                d.tb_lonI.Text = "5"; d.tb_latI.Text = "5";
                d.btn_ok.PerformClick();
                grid = d.gridval;
            });
            Host.Mouse(layer, Host.P + "CreatGrid", 0, 0, 300, 250);
            Assert.Equal(9, grid.Length);
            // The contours lie along lat 30 (value 10) and lat 40 (value 20). At lon 100 the grid
            // climbs 10, 15, 20 over lat 30, 35, 40.
            Assert.Equal(10, grid[1 * 3 + 0], 3);
            Assert.Equal(15, grid[1 * 3 + 1], 3);
            Assert.Equal(20, grid[1 * 3 + 2], 3);
        }

        [Fact]
        public void TyphoonIsPlacedWhereTheDialogSays()
        {
            C_Diamond14 layer = Host.NewLayer();
            Host.Answer<tfOrientation>(d => { d.tb_lon.Text = "125.5"; d.tb_lat.Text = "22.5"; d.btn_ok.PerformClick(); });
            Host.Mouse(layer, Host.P + "TaiFeng", 2, 0, 300, 300);
            Host.Answer<tfOrientation>(d => d.btn_cancel.PerformClick());
            Host.Mouse(layer, Host.P + "TaiFeng", 2, 0, 300, 300);
            Assert.Single(layer.symbols.items);
            Assert.Equal(new PointF(125.5f, 22.5f), ((PointF[])Host.Item<C_SurfacePlotSymbol>(layer, 0).data)[0]);
        }
    }
}
