/*
 * Checks the reading of diamond 14 text and XML layers, that a saved layer reads back the same,
 * and that other files are refused. Describe turns a symbol into one comparable string from its
 * tool ID, points, text, label and properties. Items adds one string per contour and sorts them
 * all, so the order of sections doesn't matter.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Text;
using renvofen.micaps3;
using Xunit;

namespace Diamond14.Tests
{
    public class ReaderTests
    {
        // every section, one item or so of each kind
        private const string Sample = "diamond 14 test_all\n26 12 11 08 0\n"
            + "LINES: 1\n2 3 100 30 0 105 32 0 110 30 0 588 1 105 32 0\n"
            + "LINES_SYMBOL: 1\n2 2 3 100 40 0 110 42 0 120 40 0 0 0\n"
            + "SYMBOLS: 3\n26 110 30 0 0\n39 112 31 0 1.5708\n48 114 33 1 hello world\n"
            + "CLOSED_CONTOURS: 1\n1 4 100 20 0 110 20 0 105 25 0 100 20 0 10 1 105 22 0\n"
            + "STATION_SITUATION\n"
            + "WEATHER_REGION: 1\n2 4 90 20 0 95 20 0 95 25 0 90 20 0\n"
            + "FILLAREA: 1\n1101 4 80 20 0 85 20 0 85 25 0 80 20 0\n1 0 0 255 255 2 23 250 150 255 255 255 255 1.5 3 1\n"
            + "NOTES_SYMBOL: 1\n48 100 45 0 5 hi yo 0 5 Arial 12 1 255 255 0 0\n"
            + "WithProp_LINESYMBOLS: 2\n1110 3 255 0 0 0 0 2 100 50 0 110 50 0 0 0\n0 2 139 69 19 1 0 2 100 55 0 110 55 0 500 1 105 55 0\n";

        private static string Describe(object o)
        {
            C_InteractiveSymbol_Base item = (C_InteractiveSymbol_Base)o;
            // The tool ID is kept without the shared prefix, so a symbol reads as XiaoYu, CaoXian
            // and so on.
            StringBuilder sb = new StringBuilder(item.GlobalMicapsID.Replace(Host.P, ""));
            TextSymbol ts = item.data as TextSymbol;
            // Text symbols keep one position in a TextSymbol, while every other symbol keeps its
            // points as a PointF array in data.
            PointF[] p = ts != null ? new PointF[] { ts.postion } : (PointF[])item.data;
            foreach (PointF q in p) sb.AppendFormat(" {0:0.###},{1:0.###}", q.X, q.Y);
            if (ts != null) sb.AppendFormat(" '{0}' {1} {2} {3}", ts.text, ts.font.Size, ts.font.Style, ts.color.ToArgb());
            C_LineSymbol line = item as C_LineSymbol;
            if (line != null && line.StrptNum > 0) sb.Append(" label " + line.StrLabel);
            LineSimpleProp lsp = item.dataProperty as LineSimpleProp;
            // Line properties are printed only for line symbols, as width, ARGB colour and line
            // type.
            if (lsp != null && line != null) sb.AppendFormat(" {0} {1} {2}", lsp.linewidth, lsp.linecolor.ToArgb(), lsp.linetype);
            LineFillArea lfa = item.dataProperty as LineFillArea;
            if (lfa != null) sb.AppendFormat(" fill {0} {1} {2} {3}", lfa.filltype, lfa.qxfillpattern, lfa.forecolor.ToArgb(), lfa.IsDrawFrame);
            LineArrowhead lar = item.dataProperty as LineArrowhead;
            if (lar != null) sb.AppendFormat(" arrow {0} {1}", lar.arrowtype, lar.linewidth);
            return sb.ToString();
        }

        private static List<string> Items(C_Diamond14 layer)
        {
            List<string> r = new List<string>();
            foreach (object o in layer.symbols.items) r.Add(Describe(o));
            // A contour gives its type, value, point count, second point and whether it may be
            // filled.
            foreach (ContourLine cl in layer.isoline.items) r.Add(cl.type + " " + cl.FValue + " " + cl.data.Length + " " + cl.data[1] + " " + cl.allowfill);
            r.Sort();
            return r;
        }

        [Fact]
        public void EverySectionIsRead()
        {
            C_Diamond14 layer = Host.Open(Sample, ".000");
            List<string> items = Items(layer);
            // The eleven records in the sample give eleven entries. The open LINES contour is type
            // 0 with value 588, and the closed one is type 1 and fillable.
            Assert.Equal(new string[] {
                "0 588 3 {X=105, Y=32} False",
                "1 10 4 {X=110, Y=20} True",
                "3Feng 112,31 180,0",
                "Arrowhead 100,50 110,50 arrow 0 3",
                "CaoXian 100,55 110,55 label 500 2 -7650029 LT_DASH",
                "FillArea 80,20 85,20 85,25 80,20 fill 1 0 -1778247686 True",
                "FillArea 90,20 95,20 95,25 90,20 fill 4 1 -1769484565 False",
                "LengFengM 100,40 110,42 120,40 2 -5952982 LT_SOLID",
                "XiaoYu 110,30 0,0",
                "ZhuShi 100,45 'hi yo' 12 Bold -65536",
                "ZhuShi 114,33 'hello world' 24 Bold -16776961" }, items.ToArray());
            // The description is the word after "diamond 14" in the header.
            Assert.Equal("test_all", layer.Description());
        }

        [Fact]
        public void SavedLayerOpensWithTheSameItems()
        {
            C_Diamond14 layer = Host.Open(Sample, ".000");
            List<string> before = Items(layer);
            string saved = Host.Save(layer);
            C_Diamond14 again = Host.Open(saved, ".001");
            List<string> after = Items(again);
            Assert.Equal(before, after);
            // Saving writes the trough into both LINES_SYMBOL and WithProp_LINESYMBOLS, as
            // LineTests shows, yet reading it back must give one trough.
            Assert.Single(after.FindAll(s => s.StartsWith("CaoXian")));
        }

        [Fact]
        public void XmlFileOpensAgainWithItsSymbolsAndLines()
        {
            C_Diamond14 layer = Host.NewLayer();
            Host.Click(layer, Host.P + "XiaoYu", 100, 100);
            Host.Click(layer, Host.P + "GD", 200, 100);
            // These flags are on only for the note click, and they are off again before the front
            // is drawn.
            GlobalRes.bIsUseInteractiveReturnLine = GlobalRes.IsOpenMToolbox = true;
            GlobalRes.currentText = "note";
            Host.Click(layer, Host.P + "ZhuShi", 300, 100);
            GlobalRes.bIsUseInteractiveReturnLine = GlobalRes.IsOpenMToolbox = false;
            Host.Click(layer, Host.P + "LengFengM", 100, 200);
            Host.Click(layer, Host.P + "LengFengM", 200, 200);
            Host.Mouse(layer, Host.P + "LengFengM", 2, 0, 200, 200);
            string file = Path.Combine(Path.GetTempPath(), "diamond14test.xml");
            layer.cb_filename = file;
            // XMLSavePath makes SaveMicaps14 write the XML form, and it is reset afterwards so
            // later saves write text.
            GlobalRes.XMLSavePath = true;
            layer.SaveMicaps14(new StreamWriter(file));
            GlobalRes.XMLSavePath = false;
            List<string> before = new List<string>();
            // Each entry is cut to its tool ID and first point, for example XiaoYu 80,50.
            foreach (object o in layer.symbols.items) before.Add(string.Join(" ", Describe(o).Split(' '), 0, 2));
            C_Diamond14 again = Host.Open(File.ReadAllText(file), ".xml");
            List<string> after = new List<string>();
            foreach (object o in again.symbols.items) after.Add(string.Join(" ", Describe(o).Split(' '), 0, 2));
            Assert.Equal(new string[] { "XiaoYu 80,50", "G 90,50", "ZhuShi 100,50", "LengFengM 80,40" }, before.ToArray());
            Assert.Equal(before, after);
        }

        [Fact]
        public void OtherFilesAreRefused()
        {
            string file = Path.Combine(Path.GetTempPath(), "diamond14test.txt");
            File.WriteAllText(file, "diamond 13 not a layer\n");
            // A diamond 13 header and an empty Micaps3File XML element are both refused.
            Assert.False(Micaps.Core.AddInTree.Diamond14Binding().CanCreateForFile(file));
            File.WriteAllText(file, "<Micaps3File/>\n");
            Assert.False(Micaps.Core.AddInTree.Diamond14Binding().CanCreateForFile(file));
            // A missing file gives back this message string rather than throwing.
            Assert.Equal("File is not exists", new C_Diamond14().ReadFile(file + ".missing"));
        }
    }
}
