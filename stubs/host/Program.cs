// Stand-in for the MICAPS 3 workstation: one window with the map, the tools, the property grid and the
// menus that start the Diamond14 add-in's jobs.
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;
using basic;
using basic.OPENGL.Entities;
using Micaps.AddIn.MainView;
using Micaps.AddIn.MainView.Models;
using Micaps.Base;
using Micaps.Base.Gui;
using Micaps.Base.Gui.ToolWindows.PropertyWindow;
using Micaps.Core;
using renvofen.micaps3;

namespace Micaps.Host
{
    // what the ModifyLine* and ModifyFont* tools give a picked line or text
    public class CurrentStyle
    {
        public Color LineColor { get { return GlobalRes.CurrentMutualLineColor; } set { GlobalRes.CurrentMutualLineColor = value; } }
        public int LineWidth { get { return GlobalRes.CurrentMutualLineWidth; } set { GlobalRes.CurrentMutualLineWidth = value; } }
        public LineType LineType { get { return GlobalRes.CurrentMutualLineType; } set { GlobalRes.CurrentMutualLineType = value; } }
        public Color TextColor { get { return GlobalRes.currentTextColor; } set { GlobalRes.currentTextColor = value; } }
        public Font TextFont { get { return GlobalRes.currentTextFont; } set { GlobalRes.currentTextFont = value; } }
    }

    public class MainForm : Form
    {
        private const string ToolPrefix = "RENVOFEN_MICAPS3_INTERACTIVE_";
        // tools the layer handles beside the add-in's buttons
        private static readonly string[] MoreTools = {
            "RENVOFEN_MICAPS3_MAIN_PAN", "RENVOFEN_MICAPS3_MAIN_CUT", ToolPrefix + "NUMFeng", ToolPrefix + "PolygonLine",
            ToolPrefix + "Past12hLengFengM", ToolPrefix + "Past12hNuanFengM", ToolPrefix + "NuanShiFengM", ToolPrefix + "BaoFENGXueStrong",
            ToolPrefix + "HollowCirPtStrong", ToolPrefix + "SolidCirPtStrong", ToolPrefix + "HollowCirDashDotStrong", ToolPrefix + "SolidCirDashDotStrong",
            ToolPrefix + "CirDotStrong", ToolPrefix + "SquareDotStrong", ToolPrefix + "SpaceMarkStrong", ToolPrefix + "FlexStrong", ToolPrefix + "ArcStrong",
            ToolPrefix + "24hBianGaoStrong", ToolPrefix + "24hBianWenStrong", ToolPrefix + "WenDuCaoStrong", ToolPrefix + "QJiangWenStrong", ToolPrefix + "GanShiSheStrong",
            ToolPrefix + "ModifyLineWidth", ToolPrefix + "ModifyLineType", ToolPrefix + "ModifyLineColor", ToolPrefix + "ModifyLineAllProp",
            ToolPrefix + "ModifyFontSize", ToolPrefix + "ModifyFontColor", ToolPrefix + "ModifyFontAllProp", ToolPrefix + "CreatGrid" };
        private ILayerDisplayBinding binding = AddInTree.Diamond14Binding();
        private ListBox tools = new ListBox();
        private PropertyGrid grid = new PropertyGrid();

        private C_Map Map
        {
            get { return ((IMicapsMainView)WorkspaceSingleton.Workspace.ActiveViewContent).Map; }
        }

        public MainForm()
        {
            Text = "MICAPS 3 - Diamond14";
            ClientSize = new Size(1100, 560);
            Control view = (Control)Map.ViewWidget;
            view.Dock = DockStyle.Fill;
            tools.Dock = DockStyle.Left;
            tools.Width = 190;
            grid.Dock = DockStyle.Right;
            grid.Width = 210;
            GlobalRes.toolPropertyComm = grid;

            AddInTree.InitializeTools();
            ArrayList ids = new ArrayList();
            foreach (SymbolButton b in GlobalRes.AllMutualButtons)
                if (!b.ID.EndsWith("_NULL") && !ids.Contains(b.ID)) ids.Add(b.ID);
            ids.AddRange(MoreTools);
            foreach (string id in ids) tools.Items.Add(id.Replace(ToolPrefix, ""));
            tools.SelectedIndexChanged += delegate
            {
                string id = (string)ids[tools.SelectedIndex];
                GlobalRes.currentToolButtonSubID = id;
                grid.SelectedObject = null;
                foreach (SymbolButton b in GlobalRes.AllMutualButtons)
                    if (b.ID == id && b.property != null) grid.SelectedObject = new GlobalizedObject(b.property);
            };
            grid.PropertyValueChanged += delegate { Map.ViewWidget.RefreshPainter(); };

            MenuStrip menu = new MenuStrip();
            ToolStripMenuItem file = new ToolStripMenuItem("File");
            file.DropDownItems.Add("Open...", null, delegate { OpenDialog(); });
            file.DropDownItems.Add("Save As...", null, delegate { SaveDialog(); });
            file.DropDownItems.Add("Exit", null, delegate { Close(); });
            ToolStripMenuItem edit = new ToolStripMenuItem("Edit");
            edit.DropDownItems.Add("Undo", null, delegate { Map.GraphicsData.Undo(); Map.ViewWidget.RefreshPainter(); });
            edit.DropDownItems.Add("Current line and text style", null, delegate { grid.SelectedObject = new CurrentStyle(); });
            ToolStripMenuItem layer = new ToolStripMenuItem("Layer");
            layer.DropDownItems.Add("New interactive layer", null, delegate { AddInTree.ShowInteractiveLayerCommand().Execute(null); });
            layer.DropDownItems.Add("Properties", null, delegate
            {
                if (Map.GraphicsData.ActiveChart != null) grid.SelectedObject = Map.GraphicsData.ActiveChart.GetPropertyInstance();
            });
            layer.DropDownItems.Add("Close layer", null, delegate
            {
                if (Map.GraphicsData.ActiveChart == null) return;
                Map.GraphicsData.RemoveLayer(Map.GraphicsData.ActiveChart);
                Map.ViewWidget.RefreshPainter();
            });
            menu.Items.AddRange(new ToolStripItem[] { file, edit, layer });
            ((MapView)view).Menu = new ContextMenuStrip();
            ((MapView)view).Menu.Items.Add("Refresh", null, delegate { Map.ViewWidget.RefreshPainter(); });

            Controls.Add(view);
            Controls.Add(tools);
            Controls.Add(grid);
            Controls.Add(menu);
            MainMenuStrip = menu;
        }

        public void OpenFile(string filename)
        {
            if (!binding.CanCreateForFile(filename))
            {
                MessageBox.Show("Not a diamond 14, diamond 4 or diamond 14 XML file: " + filename);
                return;
            }
            Layer result = (Layer)binding.CreateLayerForFile(new OpenedFile(filename));
            Map.GraphicsData.AddLayer(result.Chart);
            Text = "MICAPS 3 - " + result.LayerName;
            Map.ViewWidget.RefreshPainter();
        }

        private void OpenDialog()
        {
            using (OpenFileDialog dlg = new OpenFileDialog())
                if (dlg.ShowDialog(this) == DialogResult.OK) OpenFile(dlg.FileName);
        }

        private void SaveDialog()
        {
            IInteractive chart = Map.GraphicsData.ActiveChart as IInteractive;
            if (chart == null) return;
            using (SaveFileDialog dlg = new SaveFileDialog())
            {
                if (dlg.ShowDialog(this) != DialogResult.OK) return;
                GlobalRes.XMLSavePath = dlg.FileName.ToLower().EndsWith(".xml");
                if (GlobalRes.XMLSavePath) Map.GraphicsData.ActiveChart.cb_filename = dlg.FileName;
                StreamWriter sw = new StreamWriter(dlg.FileName, false, Encoding.Default);
                chart.SaveMicaps14(sw);
                sw.Close();
            }
        }

        [STAThread]
        public static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            MainForm form = new MainForm();
            if (args.Length > 0) form.OpenFile(args[0]);
            Application.Run(form);
        }
    }
}
