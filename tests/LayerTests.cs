/*
 * Checks layer naming, the saving of a placed symbol, and undo, each on a fresh layer from
 * Host.NewLayer.
 */
using System;
using renvofen.micaps3;
using Xunit;

namespace Diamond14.Tests
{
    public class LayerTests
    {
        [Fact]
        public void NewInteractiveLayersAreNumberedInTurn()
        {
            C_Diamond14 first = Host.NewLayer();
            Micaps.Core.AddInTree.ShowInteractiveLayerCommand().Execute(null);
            C_Diamond14 second = (C_Diamond14)Host.Map.GraphicsData.ActiveChart;
            Assert.Equal("交互符号", first.cb_filename);
            // A second layer takes the first layer's name with the suffix 1.
            Assert.Equal("交互符号1", second.cb_filename);
        }

        [Fact]
        public void PlacedSymbolIsSavedAsDiamond14()
        {
            C_Diamond14 layer = Host.NewLayer();
            Host.Click(layer, Host.P + "XiaoYu", 100, 100);
            string text = Host.Save(layer);
            Assert.StartsWith("diamond 14 ", text);
            Assert.Contains("SYMBOLS: 1 ", text);
            // XiaoYu at pixel (100,100) is saved with code 26 at lon 80, lat 50.
            Assert.Contains("26  80  50   0   0", text);
        }

        [Fact]
        public void UndoTakesBackThePlacedSymbol()
        {
            C_Diamond14 layer = Host.NewLayer();
            Host.Click(layer, Host.P + "XiaoYu", 100, 100);
            Host.Click(layer, Host.P + "DaYu", 200, 100);
            // Undo takes back only the last placement, the DaYu symbol.
            Host.Map.GraphicsData.Undo();
            Assert.Single(layer.symbols.items);
            Assert.Equal(Host.P + "XiaoYu", ((C_InteractiveSymbol_Base)layer.symbols.items[0]).GlobalMicapsID);

            // an undo meant for another layer leaves an empty layer alone
            UndoStruct us = new UndoStruct();
            // The undo record names the first layer but is handed to a new empty layer, which must
            // leave the first layer's symbols alone.
            us.chartSerialNo = layer.chartSerialNo;
            Micaps.Core.AddInTree.ShowInteractiveLayerCommand().Execute(null);
            ((C_Diamond14)Host.Map.GraphicsData.ActiveChart).Undo(us);
            Assert.Single(layer.symbols.items);
        }
    }
}
