using System;
using System.IO;
using System.Text;
using basic;
using Micaps.AddIn.MainView;
using Micaps.Base.Gui;
using Micaps.Core;
using renvofen.micaps3;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Diamond14.Tests
{
    // joins the add-in to the host stand-in as the host program does
    public static class Host
    {
        /// <summary>
        /// Every interactive tool id below is this prefix plus the tool name.
        /// </summary>
        public const string P = "RENVOFEN_MICAPS3_INTERACTIVE_";

        public static C_Map Map
        {
            get { return ((IMicapsMainView)WorkspaceSingleton.Workspace.ActiveViewContent).Map; }
        }

        // a new interactive layer on an empty map, as Layer > New interactive layer makes it
        public static C_Diamond14 NewLayer()
        {
            Clear();
            AddInTree.ShowInteractiveLayerCommand().Execute(null);
            return (C_Diamond14)Map.GraphicsData.ActiveChart;
        }

        private static void Clear()
        {
            // These statics outlive a layer; clearing them keeps points or picks left by the
            // previous test out of the next.
            while (Map.GraphicsData.Layers.Count > 0)
                Map.GraphicsData.RemoveLayer((C_ChartBase)Map.GraphicsData.Layers[0]);
            GlobalLineSymbol.MousePool.count = 0;
            GlobalRes.PickConOk = 0;
            GlobalRes.bSelConOk = false;
        }

        // a file opened as File > Open opens it
        public static C_Diamond14 Open(string text, string extension)
        {
            Clear();
            // One file name per extension, so a later open with the same extension overwrites the
            // earlier file.
            string file = Path.Combine(Path.GetTempPath(), "diamond14test" + extension);
            File.WriteAllText(file, text, Encoding.Default);
            Micaps.AddIn.MainView.Models.Layer layer = (Micaps.AddIn.MainView.Models.Layer)AddInTree.Diamond14Binding().CreateLayerForFile(new Micaps.Base.OpenedFile(file));
            Map.GraphicsData.AddLayer(layer.Chart);
            return (C_Diamond14)layer.Chart;
        }

        // a contour drawn with a contour tool through the points (x, y, ...) and given its value
        public static void Contour(C_Diamond14 layer, string tool, string value, params int[] xy)
        {
            for (int i = 0; i < xy.Length; i += 2)
                Click(layer, P + tool, xy[i], xy[i + 1]);
            // Queued before the right click that ends the line and raises the value prompt; xy
            // needs at least one (x, y) pair.
            AnswerValue(value);
            Mouse(layer, P + tool, 2, 0, xy[xy.Length - 2], xy[xy.Length - 1]);
        }

        // answers the host's value prompt
        public static void AnswerValue(string value)
        {
            // Matches any form, so it answers whichever dialog opens first; only top-level text
            // boxes are filled, and a form without an AcceptButton throws on the tick.
            Answer<System.Windows.Forms.Form>(f =>
            {
                foreach (System.Windows.Forms.Control c in f.Controls)
                    if (c is System.Windows.Forms.TextBox) c.Text = value;
                ((System.Windows.Forms.Button)f.AcceptButton).PerformClick();
            });
        }

        // the host's mouse: tool chosen, then the event at pixel (x, y)
        public static void Mouse(C_Diamond14 layer, string tool, int mouseId, int statusId, int x, int y)
        {
            // Mouse id 0 is the left button and 2 the right; pixel (100, 100) lands at 80E 50N.
            GlobalRes.currentToolButtonSubID = tool;
            layer.ProcessMouseEvent(mouseId, statusId, 0, x, y, tool);
        }

        public static void Click(C_Diamond14 layer, string tool, int x, int y)
        {
            // One left click is statuses 0, 2, 1 at the same pixel, in this order.
            Mouse(layer, tool, 0, 0, x, y);
            Mouse(layer, tool, 0, 2, x, y);
            Mouse(layer, tool, 0, 1, x, y);
        }

        // answers the next dialog of type T that opens: fill sets its controls and closes it
        public static void Answer<T>(Action<T> fill) where T : System.Windows.Forms.Form
        {
            // A modal dialog blocks the caller, so this timer polls from the dialog's message
            // loop; call Answer before the action that opens it.
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
            timer.Interval = 50;
            timer.Tick += delegate
            {
                foreach (System.Windows.Forms.Form f in System.Windows.Forms.Application.OpenForms)
                {
                    T dialog = f as T;
                    // Forms not yet shown are skipped; a timer that never finds a T keeps polling
                    // and answers a later one.
                    if (dialog == null || !dialog.Visible) continue;
                    // Stopped before fill so a dialog that fill itself opens is not answered by
                    // this timer.
                    timer.Stop();
                    timer.Dispose();
                    fill(dialog);
                    return;
                }
            };
            timer.Start();
        }

        public static T Item<T>(C_Diamond14 layer, int i) where T : C_InteractiveSymbol_Base
        {
            return (T)layer.symbols.items[i];
        }

        public static string Save(C_Diamond14 layer)
        {
            // False gives the plain text layout; true writes XML.
            GlobalRes.XMLSavePath = false;
            MemoryStream ms = new MemoryStream();
            StreamWriter sw = new StreamWriter(ms, Encoding.Default);
            layer.SaveMicaps14(sw);
            // The writer buffers, so it is flushed before the stream is rewound and read.
            sw.Flush();
            ms.Position = 0;
            return new StreamReader(ms, Encoding.Default).ReadToEnd();
        }
    }
}
