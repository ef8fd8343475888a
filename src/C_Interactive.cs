/*
 * Keeps a layer of user-placed symbols (texts, point symbols, wind symbols, polylines and filled
 * areas) in the items list and turns mouse events into additions, moves, deletions and restyling
 * of them. Nearly every change goes through GlobalUndo.FireOperationCompleted with items, cutList
 * and the an delegate, so the list, the undo record and listeners stay in step. An unfinished line
 * keeps its clicked points in the shared GlobalLineSymbol.MousePool and is previewed with XOR
 * strokes on the GL canvas; oldoutpt remembers the last stroke so the next one can erase it.
 * Numeric Micaps14 codes are mapped to tool ids when reading, and items are written back one
 * section per call; a timer redraws circles around TaiFeng symbols.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Text;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Collections;
using System.Collections.Generic;
using TestFormat;
using renvofen.Contour;
using renvofen.micaps3;
using Micaps.Core;
using PluginBasic = Micaps.Core.Graphics;
using basic;
using basic.OPENGL;
using basic.OPENGL.Entities;
using basic.OPENGL.Entities.ftgl;
using basic.OPENGL.malgo;
using basic.OPENGL.malgo.renvofen.Contour;
using basic.GlobalRes;
using basic.OPENGL.malgo.Interpolation;
using basic.malgo;
using System.Xml;
using renvofen.Symbols;

namespace renvofen.micaps3
{
    /// <summary>
    /// Chart layer whose Draw paints every held symbol and whose ProcessMouseEvent receives the
    /// active tool's mouse events. MYOBJ is the chart object that new symbols are normally attached
    /// to; in return-line mode a module object from GlobalRes can take its place.
    /// </summary>
    public class C_Interactive : C_ChartBase
    {
        #region 交互符号识别ID
        /// <summary>
        /// Numeric codes found in Micaps14 content. ReadLineSymbol14 switches over the line and
        /// area codes and ReadSymbol14 over the point and text codes, mapping each to a
        /// RENVOFEN_MICAPS3_INTERACTIVE tool id. A few values occur in both groups, such as 39 for
        /// ID_MICAPS_35WENDUXIAN and ID_MICAPS_WIND_03; they never meet in one switch, so each
        /// reader keeps its own meaning.
        /// </summary>
        public const int ID_MICAPS_CAOXIAN = 00;
        /// <summary>
        /// Pairs such as 02 and 06 lead to the same tool id in ReadLineSymbol14, so either code
        /// reads back as the same line type.
        /// </summary>
        public const int ID_MICAPS_LENGFENG = 02;
        public const int ID_MICAPS_LENGFENG1 = 06;
        public const int ID_MICAPS_NUANFENG = 03;
        public const int ID_MICAPS_NUANFENG1 = 07;
        public const int ID_MICAPS_JINGZHIFENG = 04;
        public const int ID_MICAPS_JINGZHIFENG1 = 08;
        public const int ID_MICAPS_GUQIUFENG = 05;
        public const int ID_MICAPS_GUQIUFENG1 = 09;
        /// <summary>
        /// These two codes have their own tool ids ending in Past12hLengFengM and Past12hNuanFengM
        /// instead of sharing the plain LengFengM and NuanFengM ids.
        /// </summary>
        public const int ID_MICAPS_Past12hLENGFENG = 18;
        public const int ID_MICAPS_Past12hNUANFENG = 19;
        public const int ID_MICAPS_NUANSHIFENG = 10;
        public const int ID_MICAPS_BAOFENGXUE = 11;
        public const int ID_MICAPS_SHUANGDONGXIAN = 38;
        public const int ID_MICAPS_35WENDUXIAN = 39;

        /// <summary>
        /// Codes from 1101 upward are line and area styles. ARROWHEAD0 to ARROWHEAD15 are
        /// consecutive, so ReadLineSymbol14 gets the arrow type by subtracting
        /// ID_MICAPS_ARROWHEAD0: 1113 gives type 3.
        /// </summary>
        public const int ID_MICAPS_FillArea = 1101;
        public const int ID_MICAPS_SHUANGSHIXIAN = 1102;
        public const int ID_MICAPS_ARROWHEAD0 = 1110;
        public const int ID_MICAPS_ARROWHEAD1 = 1111;
        public const int ID_MICAPS_ARROWHEAD2 = 1112;
        public const int ID_MICAPS_ARROWHEAD3 = 1113;
        public const int ID_MICAPS_ARROWHEAD4 = 1114;
        public const int ID_MICAPS_ARROWHEAD5 = 1115;
        public const int ID_MICAPS_ARROWHEAD6 = 1116;
        public const int ID_MICAPS_ARROWHEAD7 = 1117;
        public const int ID_MICAPS_ARROWHEAD8 = 1118;
        public const int ID_MICAPS_ARROWHEAD9 = 1119;
        public const int ID_MICAPS_ARROWHEAD10 = 1120;
        public const int ID_MICAPS_ARROWHEAD11 = 1121;
        public const int ID_MICAPS_ARROWHEAD12 = 1122;
        public const int ID_MICAPS_ARROWHEAD13 = 1123;
        public const int ID_MICAPS_ARROWHEAD14 = 1124;
        public const int ID_MICAPS_ARROWHEAD15 = 1125;
        /// <summary>
        /// The 1211 to 1224 codes each map to a tool id ending in Strong. Those ids count as lines
        /// with properties when saving and take their colour and width from a LinePropertySM
        /// button.
        /// </summary>
        public const int ID_MICAPS_HollowCirPtLINE = 1211;
        public const int ID_MICAPS_SolidLCirPtINE = 1212;
        public const int ID_MICAPS_HollowCirDashDotLINE = 1213;
        public const int ID_MICAPS_SolidCirDashDotLINE = 1214;
        public const int ID_MICAPS_CirDotLINE = 1215;
        public const int ID_MICAPS_SquareDotLINE = 1216;
        public const int ID_MICAPS_SpaceMarkLINE = 1217;
        public const int ID_MICAPS_FlexLINE = 1218;
        public const int ID_MICAPS_ARCLINE = 1219;
        public const int ID_MICAPS_24hBianGao = 1220;
        public const int ID_MICAPS_24hBianWen = 1221;
        public const int ID_MICAPS_WenDuCao = 1222;
        public const int ID_MICAPS_QJiangWen = 1223;
        public const int ID_MICAPS_GanShiShe = 1224;
        public const int ID_MICAPS_PolygonLine = 1225;

        /// <summary>
        /// Point symbol codes that ReadSymbol14 turns into single-point C_SurfacePlotSymbol items.
        /// </summary>
        public const int ID_MICAPS_FUCHEN = 201;
        public const int ID_MICAPS_QINGSHABAO = 46;
        public const int ID_MICAPS_DABAOYU = 221;
        public const int ID_MICAPS_TEDABAOYU = 231;
        public const int ID_MICAPS_QINGTIAN = 50;
        public const int ID_MICAPS_DUOYUN = 51;
        public const int ID_MICAPS_YINGTIAN = 52;

        public const int ID_MICAPS_XIAOYU = 26;
        public const int ID_MICAPS_ZHONGYU = 47;
        public const int ID_MICAPS_DAYU = 55;
        public const int ID_MICAPS_BAOYU = 64;
        public const int ID_MICAPS_ZHENGYU = 25;
        public const int ID_MICAPS_YUJIAXUE = 24;
        public const int ID_MICAPS_XIAOXUE = 23;
        public const int ID_MICAPS_ZHONGXUE = 22;
        public const int ID_MICAPS_DAXUE = 21;
        public const int ID_MICAPS_BAOXUE = 66;
        public const int ID_MICAPS_ZHENGXUE = 65;

        public const int ID_MICAPS_LEIBAO = 32;
        public const int ID_MICAPS_BINBAO = 31;
        public const int ID_MICAPS_QINGDONGYU = 27;
        public const int ID_MICAPS_DONGYU = 28;

        public const int ID_MICAPS_YANGSHA = 45;
        public const int ID_MICAPS_SHABAO = 211;
        public const int ID_MICAPS_QINGWU = 29;
        public const int ID_MICAPS_WU = 30;

        public const int ID_MICAPS_YAN = 69;
        public const int ID_MICAPS_MAI = 70;

        public const int ID_MICAPS_XUANZHUANFEN = 42;
        public const int ID_MICAPS_TAIFEN = 37;
        /// <summary>
        /// Wind codes. WIND_00 maps to WuFeng, WIND_03 to WIND_12 to the numbered Feng ids, and
        /// WIND_NUM to NUMFeng, whose second data point carries an entered value instead of the
        /// fixed 32.
        /// </summary>
        public const int ID_MICAPS_WIND_00 = 43;
        public const int ID_MICAPS_WIND_03 = 39;
        public const int ID_MICAPS_WIND_04 = 40;
        public const int ID_MICAPS_WIND_05 = 36;
        public const int ID_MICAPS_WIND_06 = 33;
        public const int ID_MICAPS_WIND_07 = 41;
        public const int ID_MICAPS_WIND_08 = 34;
        public const int ID_MICAPS_WIND_09 = 35;
        public const int ID_MICAPS_WIND_10 = 101;
        public const int ID_MICAPS_WIND_11 = 102;
        public const int ID_MICAPS_WIND_12 = 103;
        public const int ID_MICAPS_WIND_NUM = 104;

        /// <summary>
        /// Both codes become a ZhuShi text; only STRINGLock sets byScreenFrame, which makes the
        /// position a screen pixel instead of a map position.
        /// </summary>
        public const int ID_MICAPS_STRING = 48;
        public const int ID_MICAPS_STRINGLock = 49;
        /// <summary>
        /// Single-letter texts with fixed font and colour: G and L in blue, D and N in red.
        /// </summary>
        public const int ID_MICAPS_G = 60;
        public const int ID_MICAPS_D = 61;
        public const int ID_MICAPS_N = 62;
        public const int ID_MICAPS_L = 63;

        public const int ID_MICAPS_SHUANGDONG = 44;
        public const int ID_MICAPS_SHUANGDONG2 = 68;

        /// <summary>
        /// Seven codes share one PointSign tool id; the offset from ID_MICAPS_POINTSIGN becomes the
        /// symbol's kind, so 153 gives kind 3.
        /// </summary>
        public const int ID_MICAPS_POINTSIGN = 150;
        public const int ID_MICAPS_POINTSIGN1 = 151;
        public const int ID_MICAPS_POINTSIGN2 = 152;
        public const int ID_MICAPS_POINTSIGN3 = 153;
        public const int ID_MICAPS_POINTSIGN4 = 154;
        public const int ID_MICAPS_POINTSIGN5 = 155;
        public const int ID_MICAPS_POINTSIGN6 = 156;

        #endregion
        /// <summary>
        /// Object returned by GetPropertyInstance. Its ci field points back to this layer.
        /// </summary>
        private C_Interactive_Property property;

        // for animation
        public System.Windows.Forms.Timer timer;
        /// <summary>
        /// Animation step cycled 0 to 3 by Timer_tick; the circle drawn around TaiFeng symbols has
        /// diameter sequence * 5 + 5 pixels.
        /// </summary>
        private int sequence;

        /// <summary>
        /// Owner given to new symbols. CreateGridInput also calls SaveMicaps14 on it through
        /// IInteractive and calls GetGridData on it by reflection, so it must support both when
        /// that tool is used.
        /// </summary>
        public C_ChartBase MYOBJ;

        /// <summary>
        /// Line picked by one of the line-modifying tools. It stays set between the pick and the
        /// finishing click; the finishing code reads it without a null check and relies on
        /// GlobalRes.PickConOk having been set to 2 by a pick.
        /// </summary>
        public C_LineSymbol PickCis; // 被修改对象
        /// <summary>
        /// Screen position of the last accepted click in ModifyLineInput, used to drop clicks
        /// within 5 pixels of it. Being static, the pair is shared by every instance of the layer.
        /// </summary>
        public static float xtmpold;
        public static float ytmpold;

        public string description;
        /// <summary>
        /// Grid values from the gridedSave dialog. Save4File reads them with index i * gnumlat + j,
        /// so all latitudes of one longitude column sit next to each other.
        /// </summary>
        private float[] gridval;  //存储插值后得到的格点数据

        /// <summary>
        /// The grid bounds and spacings are filled from the dialog in CreateGridInput; Save4File
        /// writes them into its header line.
        /// </summary>
        private float sLon; //插值的经度起点
        private float eLon; //插值的经度终点
        private float sLat; //插值的纬度起点
        private float eLat; //插值的纬度终点
        private float inLon; //插值的经度格距
        private float inLat; //插值的纬度格距

        /// <summary>
        /// Column and row counts used by Save4File as loop bounds into gridval; gnumlon * gnumlat
        /// values must exist there.
        /// </summary>
        private int gnumlon; //插值的格点经向数据点数
        private int gnumlat;  //插值的格点纬向数据点数
        private int gnum;    //插值的格点数据总数
        private string save4filename;  //插值保存的文件名
        /// <summary>
        /// Smoothing level passed to GlobalRes.Spline3. Zero means not chosen yet. The first
        /// computation sets it from the first segment's length, and later preview steps only ever
        /// raise it until a new line starts.
        /// </summary>
        private int ismooth = 0; //光滑度
        /// <summary>
        /// Set by a press while digital-board mode is on. Point collection on drag events and the
        /// release-time finish run only while it is true; finishing clears it.
        /// </summary>
        private bool shouldPaint = false;
        /// <summary>
        /// Count of valid points in oldoutpt, that is, of the last XOR preview stroke; zero means
        /// there is nothing to erase.
        /// </summary>
        private int oldoutnum = 0;
        /// <summary>
        /// Zero right after a line starts or the preview is erased, so the next preview draws
        /// without first erasing an old stroke; set to 1 after each preview.
        /// </summary>
        private int nummiddle;
        /// <summary>
        /// Set when a preview reaches 5000 points. Further movement is ignored, and the next
        /// left-button event of a line tool jumps straight to the right-click finish, which clears
        /// it.
        /// </summary>
        private bool endflag = false;
        /// <summary>
        /// Undo records handed to GlobalUndo along with items. Undo compares a request against the
        /// last record here.
        /// </summary>
        public System.Collections.ArrayList cutList;//裁剪记录
        /// <summary>
        /// Symbols of this layer. Their order sets the drawing order within each of Draw's two
        /// passes and the order of hit tests, so the first hit in list order wins.
        /// </summary>
        public ArrayList items;
        /// <summary>
        /// Delegate behind the OperationCompleted event. It is passed to every
        /// FireOperationCompleted call so listeners learn of each change.
        /// </summary>
        private Confirmation an;

        /// <summary>
        /// Native entry point rainmain in testrain.dll with stdcall convention, taking a string, a
        /// float grid array, and start/end longitude and latitude with their spacings.
        /// </summary>
        [DllImport("testrain.dll", EntryPoint = "rainmain", CallingConvention = CallingConvention.StdCall)]
        private static extern void rainmain(string sbuf, float[] grid, float startLon, float endLon,
            float startLat, float endLat, float interLon, float interLat);

        /// <summary>
        /// Buffer for the last preview stroke in drawing coordinates. Line previews store points
        /// only while the stroke has fewer than 5000 points, so they never write past its end; the
        /// wind preview uses slots 0 to 3 only.
        /// </summary>
        private PointF[] oldoutpt = new PointF[5000];

        /// <summary>
        /// Sets up the layer for one owner chart object. It reserves a layer id in
        /// GlobalRes.MutualLayerId, which beforeDispose gives back, and appends that id to the
        /// description so layers can be told apart.
        /// </summary>
        public C_Interactive(C_ChartBase obj)
        {
            property = new C_Interactive_Property();
            property.ci = this;
            items = new System.Collections.ArrayList(200);
            RegisteredName = "RENVOFEN_MICAPS3_INTERACTIVE";
            description = "交互符号";
            // Any language setting other than the Chinese one gets the English description, so
            // with id 3 the description becomes MutualSign3.
            if (GlobalRes.language != "中文")
            {
                description = "MutualSign";
            }
            cutList = new System.Collections.ArrayList(100);
            // initialize timer
            this.timer = new System.Windows.Forms.Timer();
            // 250 ms per tick and four animation steps give one full circle cycle per second once
            // the timer is enabled.
            this.timer.Interval = 250;
            this.timer.Tick += new EventHandler(this.Timer_tick);
            this.sequence = 0;
            // try to turn it off.
            this.timer.Enabled = false;
            this.MYOBJ = obj;
            // Reserves the smallest free id above the current count; see GetMutualLayerId.
            this.layerId = GetMutualLayerId();
            this.description += layerId.ToString();
        }

        /// <summary>
        /// Reads and writes the static z_order, so setting it on one layer changes the value seen
        /// by every instance.
        /// </summary>
        public override int Z_Order
        {
            get { return z_order; }
            set { z_order = value; }
        }

        /// <summary>
        /// Registers this layer for ordering with a fixed zOrder of 9999, independent of Z_Order.
        /// </summary>
        public override void AddLayer(ArrayList list)
        {
            LayerZOrder layer = new LayerZOrder();
            layer.obj = this;
            layer.zOrder = 9999;
            list.Add(layer);
        }

        /// <summary>
        /// Finds an id not yet in GlobalRes.MutualLayerId, starting at count + 1 and stepping
        /// upward, then records it. With the list [2, 3]: count 2 tries 3, finds it, tries 4,
        /// rescans, finds none, adds 4 and returns it.
        /// </summary>
        public int GetMutualLayerId()
        {
            int step = 1;
            int count = GlobalRes.MutualLayerId.Count;
            int id = count + step;
            // Each time the candidate is found, the scan starts over, because an earlier entry
            // might equal the new candidate.
            for (int i = 0; i < count; i++)
            {
                if ((int)GlobalRes.MutualLayerId[i] == id)
                {
                    // -1 becomes 0 after the loop's increment, so the scan restarts from the first
                    // entry.
                    i = -1;
                    step++;
                    id = count + step;
                }
            }
            GlobalRes.MutualLayerId.Add(id);
            return id;
        }

        /// <summary>
        /// Removes the first entry equal to id; an id not in the list leaves it unchanged.
        /// </summary>
        public void deleteMutualLayerId(int id)
        {
            int count = GlobalRes.MutualLayerId.Count;
            for (int i = 0; i < count; i++)
            {
                if ((int)GlobalRes.MutualLayerId[i] == id)
                {
                    GlobalRes.MutualLayerId.RemoveAt(i);
                    return;
                }
            }
        }

        /// <summary>
        /// Deletes every item through the undo path so listeners see each removal, then gives the
        /// layer id back.
        /// </summary>
        public override void beforeDispose()
        {
            for (int i = 0; i < items.Count; i++)
            {
                // The index is stepped back after each Delete call, so the loop keeps working on
                // index 0; it ends only once items has no entries left.
                GlobalUndo.FireOperationCompleted(chartSerialNo, items, cutList, an, items[i], null, GlobalUndo.OperationType.Delete);
                i--;
            }
            deleteMutualLayerId(layerId);
        }

        public override object GetPropertyInstance()
        {
            return property;
        }

        public override string Description()
        {
            return description;
        }

        /// <summary>
        /// Draws in two passes: fill areas and arrowheads first, then everything else, so lines,
        /// points and texts stay visible on top of filled regions. It then overlays the points of
        /// an unfinished line held in MousePool.
        /// </summary>
        public override void Draw(GLGraphics pDC)
        {
            //填充区和箭头先画
            for (int i = 0; i < items.Count; i++)
            {
                C_InteractiveSymbol_Base tmpObj = items[i] as C_InteractiveSymbol_Base;
                // The pass is chosen by exact tool id; a new area-like type must be added to both
                // conditions to move it to the first pass.
                if (tmpObj.GlobalMicapsID == "RENVOFEN_MICAPS3_INTERACTIVE_FillArea" || tmpObj.GlobalMicapsID == "RENVOFEN_MICAPS3_INTERACTIVE_Arrowhead")
                {
                    tmpObj.Draw(pDC, true);
                }
            }
            for (int i = 0; i < items.Count; i++)
            {
                C_InteractiveSymbol_Base tmpObj = items[i] as C_InteractiveSymbol_Base;
                if (tmpObj.GlobalMicapsID != "RENVOFEN_MICAPS3_INTERACTIVE_FillArea" && tmpObj.GlobalMicapsID != "RENVOFEN_MICAPS3_INTERACTIVE_Arrowhead")
                {
                    tmpObj.Draw(pDC, true);
                }
            }
            // Any points still in MousePool belong to a line being drawn. They are converted from
            // their stored longitude and latitude, so the preview follows zoom and pan on a full
            // repaint.
            if (GlobalLineSymbol.MousePool.count > 0)
            {
                float x0, y0, x1, y1;
                map.MemTY(GlobalLineSymbol.MousePool.lon[0], GlobalLineSymbol.MousePool.lat[0], out x0, out y0);
                // Red cross with arms of 3 pixels, divided by ScalefX into drawing units so its
                // size on screen stays the same at any zoom.
                pDC.DrawLine(Color.Red, x0 - 3f / map.ScalefX, y0, x0 + 3f / map.ScalefX, y0, 1f);
                pDC.DrawLine(Color.Red, x0, y0 - 3f / map.ScalefX, x0, y0 + 3f / map.ScalefX, 1f);
                // Each later point gets a red segment from the previous point and its own cross.
                for (int i = 1; i < GlobalLineSymbol.MousePool.count; i++)
                {
                    map.MemTY(GlobalLineSymbol.MousePool.lon[i - 1], GlobalLineSymbol.MousePool.lat[i - 1], out x0, out y0);
                    map.MemTY(GlobalLineSymbol.MousePool.lon[i], GlobalLineSymbol.MousePool.lat[i], out x1, out y1);
                    pDC.DrawLine(Color.Red, x0, y0, x1, y1, 1f);
                    pDC.DrawLine(Color.Red, x1 - 3f / map.ScalefX, y1, x1 + 3f / map.ScalefX, y1, 1f);
                    pDC.DrawLine(Color.Red, x1, y1 - 3f / map.ScalefX, x1, y1 + 3f / map.ScalefX, 1f);
                }
            }
        }

        /// <summary>
        /// Sets the description to DIAMOND14 and returns a message string without reading the file.
        /// </summary>
        public override string ReadFile(string filename)
        {
            description = "DIAMOND14";
            return "not surported now ";
        }

        /// <summary>
        /// Fills GlobalRes.CurrentEditLayerClosedLine with the CaoXian lines of this layer. A null
        /// mobj or strObjSubject matches every owner or subject. Colour, type and width come from
        /// the item's LineSimpleProp when one is set.
        /// </summary>
        public override void GetAllCommonClosedLine(C_ChartBase mobj, string strObjSubject)
        {
            // The global list is cleared first, so it holds only this call's result even if
            // nothing matches.
            GlobalRes.CurrentEditLayerClosedLine.Clear();
            LineSimpleProp lsp;
            for (int i = 0; i < items.Count; i++)
            {
                C_InteractiveSymbol_Base tmpObj = (C_InteractiveSymbol_Base)items[i];
                if (mobj == null || mobj == tmpObj.MYOBJ)
                {
                    if (tmpObj.GlobalMicapsID == "RENVOFEN_MICAPS3_INTERACTIVE_CaoXian")
                    {
                        if (strObjSubject == null || tmpObj.strObjSubjectName == strObjSubject)
                        {
                            InteractiveLineItem lineItem = new InteractiveLineItem();
                            // The line item refers to the same point array as the symbol; no copy
                            // is made, so changing one changes the other.
                            lineItem.pts = (PointF[])tmpObj.data;
                            lsp = (LineSimpleProp)tmpObj.dataProperty;
                            if (lsp != null)
                            {
                                lineItem.linecolor = lsp.linecolor;
                                lineItem.linetype = lsp.linetype;
                                lineItem.linewidth = lsp.linewidth;
                            }
                            GlobalRes.CurrentEditLayerClosedLine.Add(lineItem);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Deletes, through the undo path, every CaoXian line matching owner and subject by the
        /// same rules as GetAllCommonClosedLine, and also clears the global closed-line list.
        /// </summary>
        public override void DeleteAllCommonClosedLine(C_ChartBase mobj, string strObjSubject)
        {
            GlobalRes.CurrentEditLayerClosedLine.Clear();
            for (int i = 0; i < items.Count; i++)
            {
                C_InteractiveSymbol_Base tmpObj = (C_InteractiveSymbol_Base)items[i];
                if (mobj == null || mobj == tmpObj.MYOBJ)
                {
                    if (tmpObj.GlobalMicapsID == "RENVOFEN_MICAPS3_INTERACTIVE_CaoXian")
                    {
                        if (strObjSubject == null || tmpObj.strObjSubjectName == strObjSubject)
                        {
                            GlobalUndo.FireOperationCompleted(chartSerialNo, items, cutList, an, items[i], null, GlobalUndo.OperationType.Delete);
                            // Stepping back keeps the index on the same slot after a Delete call,
                            // so the item that now occupies that slot is tested next.
                            i--;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns the whole text of the file. Any exception, such as a missing file, is written to
        /// the console and gives null, so callers must handle null separately from an empty file.
        /// </summary>
        public string ReadGridFile(string fileName)
        {
            string content = "";
            try
            {
                StreamReader sr = File.OpenText(fileName);
                content = sr.ReadToEnd();
                sr.Close();
            }
            catch (Exception e)
            {
                Console.Write(e.Message);
                return null;
            }
            return content;
        }

        /// <summary>
        /// Writes the grid held in gridval as a text file: three header lines, then values row by
        /// row with at most ten per line. A null name or a writer that cannot be opened (reported
        /// in a message box unless noMessageBox is set) ends without writing.
        /// </summary>
        private void Save4File(string FileName)
        {
            StreamWriter sw = null;
            bool failed = false;
            if (FileName == null) return;
            try
            {
                // GBK encoding is used so that the Chinese first header line is stored in that
                // code page; false overwrites any existing file.
                sw = new StreamWriter(FileName, false, Encoding.GetEncoding("GBK"));
            }
            catch (Exception e)
            {
                if (!GlobalRes.noMessageBox)
                {
                    if (GlobalRes.language == "中文")
                        MessageBox.Show("无法保存文件" + e);
                    else
                        MessageBox.Show("Can not save file" + e);
                }
                failed = true;
            }
            if (failed || sw == null) return;
            sw.WriteLine("diamond 4 插值格点数据");
            // Second header line, written as fixed text.
            sw.WriteLine("10 03 30 08 00 1000 ");
            // Third header line: the two spacings, longitude start and end, latitude start and
            // end, column and row counts, then fixed trailing values.
            sw.WriteLine(" {0} {1}   {2} {3}   {4} {5}  {6} {7}  5 0  100 0  0",
                inLon, inLat, sLon, eLon, sLat, eLat, gnumlon, gnumlat);
            // The outer loop walks rows (latitude), the inner loop walks columns (longitude)
            // inside a row, matching the column-major layout of gridval.
            for (int j = 0; j < gnumlat; j++)
            {
                for (int i = 0; i < gnumlon; i++)
                {
                    int k = i * gnumlat + j;
                    // Ten values go on one line while more than ten columns remain; the rest go
                    // one per line. With 25 columns: columns 0 to 9 and 10 to 19 take two lines,
                    // then 20 to 24 take one line each. With exactly 20 columns, columns 10 to 19
                    // go one per line.
                    if (gnumlon - i > 10)
                    {
                        //每行10个数据
                        sw.WriteLine(" {0}  {1}  {2}  {3}  {4}  {5}  {6}  {7}  {8}  {9} ",
                            gridval[k],
                            gridval[(i + 1) * gnumlat + j],
                            gridval[(i + 2) * gnumlat + j],
                            gridval[(i + 3) * gnumlat + j],
                            gridval[(i + 4) * gnumlat + j],
                            gridval[(i + 5) * gnumlat + j],
                            gridval[(i + 6) * gnumlat + j],
                            gridval[(i + 7) * gnumlat + j],
                            gridval[(i + 8) * gnumlat + j],
                            gridval[(i + 9) * gnumlat + j]);
                        // Together with the loop's own increment this skips the nine columns just
                        // written, landing on the next unwritten column.
                        i += 9;
                    }
                    else
                    {
                        sw.WriteLine(" {0} ", gridval[k]);
                    }
                }
            }
            sw.Close();
        }

        /// <summary>
        /// On the first event of the CreatGrid tool it saves the owner's content to a temporary
        /// file, shows the gridedSave dialog and passes the resulting grid to the owner's
        /// GetGridData. It then sets the pool count to 1, so further events do nothing until
        /// something resets the count.
        /// </summary>
        private void CreateGridInput(int mouseId, int statusId, int KEYStatus, int x, int y, string toolId)
        {
            map.ViewWidget.GetGraphic();
            // MousePool.count works here as a once-only flag for this tool, not as a point count.
            if (GlobalLineSymbol.MousePool.count == 0)
            {
                // The owner writes its content to a fixed file path; the finally block closes the
                // writer even if SaveMicaps14 throws.
                StreamWriter sw = new StreamWriter("c:\\m14temp1.dat", false, Encoding.GetEncoding("GBK"));
                try { ((IInteractive)MYOBJ).SaveMicaps14(sw); }
                finally { sw.Close(); }
                gridedSave gs = new gridedSave();
                if (gs.ShowDialog() == DialogResult.OK)
                {
                    gridval = gs.gridval;
                    sLat = gs.slat;
                    sLon = gs.slon;
                    eLat = gs.elat;
                    eLon = gs.elon;
                    inLon = gs.lonI;
                    inLat = gs.latI;
                    gs.Dispose();
                    // A dialog that gives no grid returns before the count is set to 1, so the
                    // next mouse event for this tool opens the dialog again.
                    if (gridval == null) return;
                    // GetGridData is found by name on the owner's runtime type and called with
                    // seven arguments in this order: values, start lon, start lat, end lon, end
                    // lat, lon step, lat step. The owner must have a public method with that
                    // signature.
                    Type type = MYOBJ.GetType();
                    MethodInfo method = type.GetMethod("GetGridData");
                    method.Invoke(MYOBJ, new object[] { gridval, sLon, sLat, eLon, eLat, inLon, inLat });
                    map.ViewWidget.RefreshPainter();
                }
                else gs.Dispose();
                // A cancelled dialog also reaches this line, so one attempt is made per reset of
                // the pool.
                GlobalLineSymbol.MousePool.count = 1;
            }
        }

        #region  bulid command
        /// <summary>
        /// Entry point for all mouse input of this layer. mouseId gives the event class and
        /// statusId its phase; by the comments in the code, mouseId 0 is a left click, 2 a right
        /// click and 3 a mouse move, and statusId 1 a drag. When the main cut tool is active,
        /// events move, delete or highlight existing symbols; otherwise toolId picks a creation or
        /// editing handler. Most branches return directly; only the pan tool reaches the final pool
        /// reset and repaint.
        /// </summary>
        public void ProcessMouseEvent(int mouseId, int statusId, int KEYStatus, int x, int y, string toolId)
        {
            // Several canvases are taken: pDC11 for hit tests, pDC2 for XOR line previews and pDC
            // for the mouse-move preview of line tools.
            GLGraphics pDC11 = map.ViewWidget.GetGraphic();
            GLGraphics pDC2 = map.ViewWidget.GetGraphic();
            System.Drawing.Pen redPen = new System.Drawing.Pen(new System.Drawing.SolidBrush(System.Drawing.Color.Red), 1);
            GLGraphics pDC = map.ViewWidget.GetGraphic();

            // The cut tool is detected through the global sub-tool id, not through toolId.
            if (GlobalRes.currentToolButtonSubID == "RENVOFEN_MICAPS3_MAIN_CUT")
            {
                float xx, yy;
                float sx, sy;
                float mx = 0, my = 0;
                // xx, yy are the event position in the coordinates that symbol data is stored in;
                // Selected gets both these and the raw screen position.
                map.RevScrTY(x, y, out xx, out yy);
                GLGraphics pDCSel = map.ViewWidget.GetGraphic();
                bool bInSelect = false;

                #region 判断是否点中线
                switch (mouseId)
                {
                    case 0: //单击操作
                        switch (statusId)
                        {
                            // Press: locks the first item under the cursor and records the press
                            // position. Offsets and the previous preview offsets are reset to zero
                            // so the first XOR erase in the drag phase draws nothing stale.
                            case 0:
                                for (int i = 0; i < this.items.Count; i++)
                                {
                                    C_InteractiveSymbol_Base cis = this.items[i] as C_InteractiveSymbol_Base;
                                    if (cis.Selected(pDCSel, xx, yy, x, y))
                                    {
                                        cis.selectedLock = true;
                                        cis.selectedX = x;
                                        cis.selectedY = y;
                                        cis.deltaX = 0;
                                        cis.deltaY = 0;
                                        cis.olddeltax = 0;
                                        cis.olddeltay = 0;
                                        // Only the first hit in list order is locked, so
                                        // overlapping symbols move one at a time.
                                        return;
                                    }
                                }
                                return;
                            // Drag phase of a move: draws the locked symbol as an XOR ghost at the
                            // new offset.
                            case 3:
                                {
                                    // Stops timer-driven repaints so the map is not redrawn over
                                    // the XOR ghost while dragging.
                                    GlobalRes.stopTimerPaintsMap = true;
                                    GLGraphics pDC1 = map.ViewWidget.GetGraphic();
                                    for (int i = 0; i < this.items.Count; i++)
                                    {
                                        C_InteractiveSymbol_Base cis = this.items[i] as C_InteractiveSymbol_Base;
                                        if (cis.selectedLock)
                                        {
                                            if (!GlobalRes.IndividualViewCard)
                                                pDC2.Flush();
                                            if (!GlobalRes.IndividualViewCard)
                                                gl.Disable(gl.GL_BLEND);
                                            gl.Color3f(0, 1, 0);
                                            // With XOR, drawing the same shape twice restores the
                                            // pixels, so the ghost can be erased without a
                                            // repaint.
                                            gl.Enable(gl.GL_COLOR_LOGIC_OP);
                                            gl.LogicOp(gl.GL_XOR);
                                            // The screen offset from the press point is divided by
                                            // ScalefX into drawing units, and the y offset is
                                            // negated. Dragging 20 pixels right at ScalefX 2 gives
                                            // deltaX 10.
                                            cis.deltaX = (int)((x - cis.selectedX) / map.ScalefX);
                                            cis.deltaY = -(int)((y - cis.selectedY) / map.ScalefX);
                                            {
                                                // The old offset is restored for the first Draw,
                                                // which erases the previous ghost by XOR, then the
                                                // new offset is drawn and saved as the next erase
                                                // target.
                                                int ttx = cis.deltaX;
                                                int tty = cis.deltaY;
                                                cis.deltaX = cis.olddeltax;
                                                cis.deltaY = cis.olddeltay;
                                                cis.Draw(pDC1, false);
                                                cis.deltaX = ttx;
                                                cis.deltaY = tty;
                                                cis.olddeltax = ttx;
                                                cis.olddeltay = tty;
                                                cis.Draw(pDC1, false);
                                            }
                                            pDC1.Flush();
                                            // Logic op and blending are restored right away, so
                                            // later normal drawing is not XORed.
                                            gl.LogicOp(gl.GL_COPY);
                                            gl.Disable(gl.GL_COLOR_LOGIC_OP);
                                            if (!GlobalRes.IndividualViewCard)
                                                if (GlobalRes.EnableBlend)
                                                    gl.Enable(gl.GL_BLEND);
                                        }
                                    }
                                    return;
                                }
                            // Release: each locked item is replaced through a Modify operation by
                            // a copy at the moved position, which keeps the original for undo.
                            case 2:
                                {
                                    // Timer repaints are allowed again now that the ghost is done.
                                    GlobalRes.stopTimerPaintsMap = false;
                                    GlobalRes.bSelConOk = false;
                                    bool bDragItem = false;
                                    for (int i = 0; i < this.items.Count; i++)
                                    {
                                        C_InteractiveSymbol_Base cis = this.items[i] as C_InteractiveSymbol_Base;
                                        if (cis.selectedLock)
                                        {
                                            switch (cis.GlobalMicapsID)
                                            {
                                                case "RENVOFEN_MICAPS3_INTERACTIVE_G":
                                                case "RENVOFEN_MICAPS3_INTERACTIVE_D":
                                                case "RENVOFEN_MICAPS3_INTERACTIVE_N":
                                                case "RENVOFEN_MICAPS3_INTERACTIVE_L":
                                                case "RENVOFEN_MICAPS3_INTERACTIVE_ZhuShi":
                                                    {
                                                        TextSymbol ts = ((TextSymbol)cis.data);
                                                        PointF[] pt = new PointF[1];
                                                        // A map-anchored text is moved in screen space: its
                                                        // position is turned into pixels, shifted by the
                                                        // mouse offset from the press point and turned back.
                                                        // A screen-anchored text stores pixels, so the
                                                        // offset is added to it directly.
                                                        if (!ts.byScreenFrame)
                                                        {
                                                            map.ScrTY(ts.postion.X, ts.postion.Y, out sx, out sy);
                                                            sx = x + sx - cis.selectedX;
                                                            sy = y + sy - cis.selectedY;
                                                            map.RevScrTY(sx, sy, out xx, out yy);
                                                            pt[0].X = xx;
                                                            pt[0].Y = yy;
                                                        }
                                                        else
                                                        {
                                                            pt[0].X = x - cis.selectedX + ts.postion.X;
                                                            pt[0].Y = y - cis.selectedY + ts.postion.Y;
                                                        }
                                                        // A new TextSymbol is built so the old item's data
                                                        // stays unchanged for undo.
                                                        TextSymbol ts1 = new TextSymbol();
                                                        ts1.postion = pt[0];
                                                        ts1.color = ts.color;
                                                        ts1.font = ts.font;
                                                        ts1.text = ts.text;
                                                        ts1.angle = ts.angle;
                                                        ts1.byScreenFrame = ts.byScreenFrame;
                                                        C_SurfacePlotSymbol cis1 = new C_SurfacePlotSymbol();
                                                        cis1.GlobalMicapsID = cis.GlobalMicapsID;
                                                        cis1.data = ts1;
                                                        cis1.map = cis.map;
                                                        // Only cis.selected is cleared in this branch; the
                                                        // lock on the old item is cleared after the switch.
                                                        cis.selected = false;
                                                        cis1.selected = false;
                                                        cis1.type = 0;
                                                        cis1.MYOBJ = MYOBJ;
                                                        cis.deltaX = 0;
                                                        cis.deltaY = 0;
                                                        GlobalUndo.FireOperationCompleted(chartSerialNo, items, cutList, an, cis1, cis, GlobalUndo.OperationType.Modify);
                                                        bDragItem = true;
                                                        break;
                                                    }
                                                // Single-point symbols move the same way as map
                                                // texts: the stored point goes to screen, is shifted
                                                // by the mouse offset and comes back.
                                                case "RENVOFEN_MICAPS3_INTERACTIVE_XiaoYu":
                                                case "RENVOFEN_MICAPS3_INTERACTIVE_ZhongYu":
                                                case "RENVOFEN_MICAPS3_INTERACTIVE_DaYu":
                                                case "RENVOFEN_MICAPS3_INTERACTIVE_ZhenYu":
                                                case "RENVOFEN_MICAPS3_INTERACTIVE_QingDongYu":
                                                case "RENVOFEN_MICAPS3_INTERACTIVE_DongYu":
                                                case "RENVOFEN_MICAPS3_INTERACTIVE_YuXue":
                                                case "RENVOFEN_MICAPS3_INTERACTIVE_XiaoXue":
                                                case "RENVOFEN_MICAPS3_INTERACTIVE_ZhongXue":
                                                case "RENVOFEN_MICAPS3_INTERACTIVE_DaXue":
                                                case "RENVOFEN_MICAPS3_INTERACTIVE_BaoXue":
                                                case "RENVOFEN_MICAPS3_INTERACTIVE_ZhenXue":
                                                case "RENVOFEN_MICAPS3_INTERACTIVE_FuChen":
                                                case "RENVOFEN_MICAPS3_INTERACTIVE_YangSha":
                                                case "RENVOFEN_MICAPS3_INTERACTIVE_QiangShaBao":
                                                case "RENVOFEN_MICAPS3_INTERACTIVE_ShaBao":
                                                case "RENVOFEN_MICAPS3_INTERACTIVE_QingTian":
                                                case "RENVOFEN_MICAPS3_INTERACTIVE_DuoYun":
                                                case "RENVOFEN_MICAPS3_INTERACTIVE_YingTian":
                                                case "RENVOFEN_MICAPS3_INTERACTIVE_QingWu":
                                                case "RENVOFEN_MICAPS3_INTERACTIVE_Wu":
                                                case "RENVOFEN_MICAPS3_INTERACTIVE_LeiBao":
                                                case "RENVOFEN_MICAPS3_INTERACTIVE_BingBao":
                                                case "RENVOFEN_MICAPS3_INTERACTIVE_ShuangDong":
                                                case "RENVOFEN_MICAPS3_INTERACTIVE_XuanZhuanFeng":
                                                case "RENVOFEN_MICAPS3_INTERACTIVE_TaiFeng":
                                                case "RENVOFEN_MICAPS3_INTERACTIVE_WuFeng":
                                                case "RENVOFEN_MICAPS3_INTERACTIVE_BaoYu":
                                                case "RENVOFEN_MICAPS3_INTERACTIVE_DaBaoYu":
                                                case "RENVOFEN_MICAPS3_INTERACTIVE_TeDaBaoYu":
                                                case "RENVOFEN_MICAPS3_INTERACTIVE_PointSign":
                                                case "RENVOFEN_MICAPS3_INTERACTIVE_Yan":
                                                case "RENVOFEN_MICAPS3_INTERACTIVE_Mai":
                                                    {
                                                        map.ScrTY(((PointF[])cis.data)[0].X, ((PointF[])cis.data)[0].Y, out sx, out sy);
                                                        sx = sx + x - cis.selectedX;
                                                        sy = sy + y - cis.selectedY;
                                                        map.RevScrTY(sx, sy, out xx, out yy);
                                                        PointF[] pt = new PointF[1];
                                                        pt[0].X = xx;
                                                        pt[0].Y = yy;
                                                        C_SurfacePlotSymbol cis1 = new C_SurfacePlotSymbol();
                                                        cis1.GlobalMicapsID = cis.GlobalMicapsID;
                                                        cis1.data = pt;
                                                        cis1.map = cis.map;
                                                        cis.selected = false;
                                                        cis1.selected = false;
                                                        cis1.type = 0;
                                                        cis1.MYOBJ = MYOBJ;
                                                        cis.selectedLock = false;
                                                        cis.deltaX = 0;
                                                        cis.deltaY = 0;
                                                        // The new symbol shares the old one's property
                                                        // object; no copy is made.
                                                        cis1.dataProperty = cis.dataProperty;
                                                        GlobalUndo.FireOperationCompleted(chartSerialNo, this.items, this.cutList,
                       an, cis1, cis, GlobalUndo.OperationType.Modify);
                                                        bDragItem = true;
                                                        break;
                                                    }
                                                // Wind symbols move only their first point; the
                                                // second point, which holds angle and value, is
                                                // copied unchanged so the symbol keeps its
                                                // direction.
                                                case "RENVOFEN_MICAPS3_INTERACTIVE_3Feng":
                                                case "RENVOFEN_MICAPS3_INTERACTIVE_4Feng":
                                                case "RENVOFEN_MICAPS3_INTERACTIVE_5Feng":
                                                case "RENVOFEN_MICAPS3_INTERACTIVE_6Feng":
                                                case "RENVOFEN_MICAPS3_INTERACTIVE_7Feng":
                                                case "RENVOFEN_MICAPS3_INTERACTIVE_8Feng":
                                                case "RENVOFEN_MICAPS3_INTERACTIVE_9Feng":
                                                case "RENVOFEN_MICAPS3_INTERACTIVE_10Feng":
                                                case "RENVOFEN_MICAPS3_INTERACTIVE_11Feng":
                                                case "RENVOFEN_MICAPS3_INTERACTIVE_12Feng":
                                                case "RENVOFEN_MICAPS3_INTERACTIVE_NUMFeng":
                                                    {//原有场加上偏移
                                                        map.ScrTY(((PointF[])cis.data)[0].X, ((PointF[])cis.data)[0].Y, out sx, out sy);
                                                        sx = x + sx - cis.selectedX;
                                                        sy = y + sy - cis.selectedY;
                                                        map.RevScrTY(sx, sy, out xx, out yy);
                                                        PointF[] pt = new PointF[2];
                                                        pt[0].X = xx;
                                                        pt[0].Y = yy;
                                                        pt[1].X = ((PointF[])cis.data)[1].X;
                                                        pt[1].Y = ((PointF[])cis.data)[1].Y;
                                                        C_SurfacePlotSymbol cis1 = new C_SurfacePlotSymbol();
                                                        cis1.GlobalMicapsID = cis.GlobalMicapsID;
                                                        cis1.data = pt;
                                                        cis1.map = cis.map;
                                                        cis.selected = false;
                                                        cis1.selected = false;
                                                        cis1.type = 0;
                                                        cis1.MYOBJ = MYOBJ;
                                                        cis.selectedLock = false;
                                                        cis.deltaX = 0;
                                                        cis.deltaY = 0;
                                                        cis1.dataProperty = cis.dataProperty;
                                                        GlobalUndo.FireOperationCompleted(chartSerialNo, items, cutList,
                       an, cis1, cis, GlobalUndo.OperationType.Modify);
                                                        bDragItem = true;
                                                        break;
                                                    }
                                                case "RENVOFEN_MICAPS3_INTERACTIVE_HollowCirPtStrong":
                                                case "RENVOFEN_MICAPS3_INTERACTIVE_SolidCirPtStrong":
                                                case "RENVOFEN_MICAPS3_INTERACTIVE_HollowCirDashDotStrong":
                                                case "RENVOFEN_MICAPS3_INTERACTIVE_SolidCirDashDotStrong":
                                                case "RENVOFEN_MICAPS3_INTERACTIVE_CirDotStrong":
                                                case "RENVOFEN_MICAPS3_INTERACTIVE_SquareDotStrong":
                                                case "RENVOFEN_MICAPS3_INTERACTIVE_SpaceMarkStrong":
                                                case "RENVOFEN_MICAPS3_INTERACTIVE_FlexStrong":
                                                case "RENVOFEN_MICAPS3_INTERACTIVE_ArcStrong":
                                                case "RENVOFEN_MICAPS3_INTERACTIVE_24hBianGaoStrong":
                                                case "RENVOFEN_MICAPS3_INTERACTIVE_24hBianWenStrong":
                                                case "RENVOFEN_MICAPS3_INTERACTIVE_WenDuCaoStrong":
                                                case "RENVOFEN_MICAPS3_INTERACTIVE_QJiangWenStrong":
                                                case "RENVOFEN_MICAPS3_INTERACTIVE_GanShiSheStrong":
                                                case "RENVOFEN_MICAPS3_INTERACTIVE_NuanShiFengM":
                                                case "RENVOFEN_MICAPS3_INTERACTIVE_BaoFENGXueStrong":
                                                case "RENVOFEN_MICAPS3_INTERACTIVE_FillArea":
                                                case "RENVOFEN_MICAPS3_INTERACTIVE_ShuangDongXian":
                                                case "RENVOFEN_MICAPS3_INTERACTIVE_WenDuXian":
                                                case "RENVOFEN_MICAPS3_INTERACTIVE_NuanFengM":
                                                case "RENVOFEN_MICAPS3_INTERACTIVE_Past12hNuanFengM":
                                                case "RENVOFEN_MICAPS3_INTERACTIVE_GuQiuFengM":
                                                case "RENVOFEN_MICAPS3_INTERACTIVE_JingZhiFengM":
                                                case "RENVOFEN_MICAPS3_INTERACTIVE_LengFengM":
                                                case "RENVOFEN_MICAPS3_INTERACTIVE_Past12hLengFengM":
                                                case "RENVOFEN_MICAPS3_INTERACTIVE_Arrowhead":
                                                case "RENVOFEN_MICAPS3_INTERACTIVE_ShuangShiXian":
                                                case "RENVOFEN_MICAPS3_INTERACTIVE_PolygonLine":
                                                case "RENVOFEN_MICAPS3_INTERACTIVE_CaoXian":
                                                    {
                                                        //多边形处理
                                                        int j;
                                                        // Lines are moved in drawing coordinates using the
                                                        // deltaX/deltaY left by the last drag step. Without
                                                        // any drag step the deltas are zero and the line is
                                                        // replaced by an equal copy.
                                                        PointF[] ptF = new PointF[((PointF[])cis.data).Length];
                                                        for (j = 0; j < ptF.Length; j++)
                                                        {
                                                            map.MemTY(((PointF[])cis.data)[j].X, ((PointF[])cis.data)[j].Y, out mx, out my);
                                                            mx = mx + cis.deltaX;
                                                            my = my + cis.deltaY;
                                                            map.RevMemTY(mx, my, ref xx, ref yy);
                                                            // Negative longitudes from the reverse conversion
                                                            // are shifted by 360, so a point at -10 is stored as
                                                            // 350, matching how newly drawn lines are stored.
                                                            if (xx < 0)
                                                            {
                                                                xx += 360;
                                                            }
                                                            ptF[j].X = xx;
                                                            ptF[j].Y = yy;
                                                        }
                                                        // Label anchor points in strdata are shifted with
                                                        // the same offset so labels move with the line.
                                                        int alStrpts1 = cis.StrptNum; //number of strings
                                                        // The label array has one slot more than StrptNum;
                                                        // the extra slot keeps its default value.
                                                        PointF[] ptStrF = new PointF[alStrpts1 + 1];
                                                        for (j = 0; j < alStrpts1; j++)
                                                        {
                                                            map.MemTY(((PointF[])cis.strdata)[j].X, ((PointF[])cis.strdata)[j].Y, out mx, out my);
                                                            mx = mx + cis.deltaX;
                                                            my = my + cis.deltaY;
                                                            map.RevMemTY(mx, my, ref xx, ref yy);
                                                            if (xx < 0)
                                                            {
                                                                xx += 360;
                                                            }
                                                            ptStrF[j].X = xx;
                                                            ptStrF[j].Y = yy;
                                                        }

                                                        C_LineSymbol cis2 = new C_LineSymbol();
                                                        cis2.GlobalMicapsID = cis.GlobalMicapsID;
                                                        cis2.data = ptF;
                                                        cis2.map = cis.map;
                                                        cis.selected = false;
                                                        cis.selectedLock = false;
                                                        cis2.selectedLock = false;
                                                        cis2.type = 1;
                                                        cis2.dataProperty = cis.dataProperty;
                                                        cis2.strdata = ptStrF;
                                                        // This cast needs every item in this group to be a
                                                        // C_LineSymbol.
                                                        cis2.StrLabel = ((C_LineSymbol)cis).StrLabel;
                                                        cis2.StrptNum = cis.StrptNum;
                                                        cis2.MYOBJ = cis.MYOBJ;
                                                        cis.deltaX = 0;
                                                        cis.deltaY = 0;
                                                        cis2.strObjSubjectName = cis.strObjSubjectName;
                                                        GlobalUndo.FireOperationCompleted(chartSerialNo, items, cutList,
                       an, cis2, cis, GlobalUndo.OperationType.Modify);
                                                        bDragItem = true;

                                                        // The moved points are published, and an attached
                                                        // return-line module is told to read them.
                                                        GlobalRes.CurrentInteractiveLinePt = ptF;
                                                        if (GlobalRes.bIsUseInteractiveReturnLine && GlobalRes.currentUseInteractiveModualObject != null)
                                                            GlobalRes.currentUseInteractiveModualObject.AfterUseEditLineSelected();
                                                        break;
                                                    }
                                            }
                                            // Lock and offsets are cleared for every locked item,
                                            // including those whose tool id matched no case, so a
                                            // failed move does not leave a stuck lock.
                                            cis.selectedLock = false;
                                            cis.deltaX = 0;
                                            cis.deltaY = 0;
                                        }
                                    }
                                    // The map is repainted only when something was replaced;
                                    // otherwise the XOR ghost remains until the next repaint.
                                    if (!bDragItem) return;
                                    map.ViewWidget.RefreshPainter();
                                    return;
                                }
                            // Drag status ends a move without committing: locks and offsets are
                            // cleared and the map is repainted to remove any ghost.
                            case 1://拖动
                                {
                                    for (int i = 0; i < this.items.Count; i++)
                                    {
                                        C_InteractiveSymbol_Base cis = this.items[i] as C_InteractiveSymbol_Base;
                                        if (cis.selectedLock)
                                        {
                                            cis.selectedLock = false;
                                            cis.deltaX = 0;
                                            cis.deltaY = 0;
                                            bInSelect = true;
                                        }
                                    }
                                    if (!bInSelect) return;
                                    map.ViewWidget.RefreshPainter();
                                    return;
                                }
                            default:
                                return;
                        }
                    case 2://右键单击
                        {
                            // Right click: deletes the first item under the cursor through the
                            // undo path.
                            if (statusId != 0) return;
                            GlobalRes.bSelConOk = false;
                            bool bDragItem = false;
                            for (int i = 0; i < this.items.Count; i++)
                            {
                                C_InteractiveSymbol_Base cis = this.items[i] as C_InteractiveSymbol_Base;
                                // The position is converted inside the loop; the values are the
                                // same on each pass.
                                map.RevScrTY(x, y, out xx, out yy);
                                if (cis.Selected(pDCSel, xx, yy, x, y))
                                {
                                    cis.selected = false;
                                    //删除选中的符号线
                                    GlobalUndo.FireOperationCompleted(chartSerialNo, this.items, this.cutList, an, items[i], null, GlobalUndo.OperationType.Delete);
                                    bDragItem = true;
                                    GlobalRes.CurrentInteractiveLinePt = null;
                                    // Only one item is deleted per click, the first hit in list
                                    // order.
                                    break;
                                }
                            }
                            if (bDragItem) map.ViewWidget.RefreshPainter();
                            GlobalRes.bSelConOk = false;
                            return;
                        }
                    case 3://鼠标移动
                        {
                            // Hover: once an item under the cursor is found, the first later item
                            // still marked selected is unmarked and redrawn, so only one highlight
                            // stays visible.
                            if (statusId != 5) return;
                            for (int i = 0; i < this.items.Count; i++)
                            {
                                C_InteractiveSymbol_Base cis = this.items[i] as C_InteractiveSymbol_Base;
                                if (cis.Selected(pDCSel, xx, yy, x, y))
                                {
                                    for (int j = i + 1; j < this.items.Count; j++)
                                    {
                                        cis = this.items[j] as C_InteractiveSymbol_Base;
                                        if (cis.selected)
                                        {
                                            cis.selected = false;
                                            GlobalRes.bSelConOk = false;
                                            // With an individual view card the item is redrawn
                                            // alone; otherwise the whole map is repainted.
                                            if (GlobalRes.IndividualViewCard)
                                                cis.Draw(pDCSel, true);
                                            else
                                                map.ViewWidget.RefreshPainter();
                                            return;
                                        }
                                    }
                                    return;
                                }
                            }
                            return;
                        }
                    default:
                        return;
                }
                #endregion
            }

            float xmem, ymem;
            float xtmp, ytmp;
            float xmem1 = 0, ymem1 = 0;
            // outnum receives the point count produced by GlobalRes.Spline3.
            int outnum = 0;

            switch (toolId)
            {
                case "RENVOFEN_MICAPS3_INTERACTIVE_ISOLINEModify":
                    // The modify tools run only while PickConOk is not 1.
                    if (GlobalRes.PickConOk != 1)
                        ModifyLineInput(mouseId, statusId, KEYStatus, x, y, toolId);
                    return;
                case "RENVOFEN_MICAPS3_INTERACTIVE_ISOLINEModifyLabel":
                    if (GlobalRes.PickConOk != 1)
                        ModifyLineLabelInput(mouseId, statusId, KEYStatus, x, y, toolId);
                    return;
                case "RENVOFEN_MICAPS3_INTERACTIVE_ModifyLineWidth":
                case "RENVOFEN_MICAPS3_INTERACTIVE_ModifyLineType":
                case "RENVOFEN_MICAPS3_INTERACTIVE_ModifyLineColor":
                case "RENVOFEN_MICAPS3_INTERACTIVE_ModifyLineAllProp":
                    if (GlobalRes.PickConOk != 1)
                        ModifyLinePropInput(mouseId, statusId, KEYStatus, x, y, toolId);
                    return;
                case "RENVOFEN_MICAPS3_INTERACTIVE_ModifyFontSize":
                case "RENVOFEN_MICAPS3_INTERACTIVE_ModifyFontColor":
                case "RENVOFEN_MICAPS3_INTERACTIVE_ModifyFontAllProp":
                    if (GlobalRes.PickConOk != 1)
                        ModifyFontPropInput(mouseId, statusId, KEYStatus, x, y, toolId);
                    return;
                case "RENVOFEN_MICAPS3_INTERACTIVE_CreatGrid":
                    // The grid tool ignores the mouse details; see CreateGridInput.
                    CreateGridInput(mouseId, statusId, KEYStatus, x, y, toolId);
                    return;
                // The GD and NL tools place letter marks: left click places G (blue) or N (red),
                // right click places D (red) or L (blue), all in 24 pt bold.
                case "RENVOFEN_MICAPS3_INTERACTIVE_GD":
                case "RENVOFEN_MICAPS3_INTERACTIVE_NL":
                    switch (mouseId)
                    {
                        case 0:
                            {
                                // Only the press phase adds a mark, so one click adds one mark.
                                if (statusId != 0) return;
                                C_SurfacePlotSymbol cis2 = new C_SurfacePlotSymbol();
                                map.RevScrTY(x, y, out xmem, out ymem);
                                PointF[] pt2 = new PointF[1];
                                pt2[0].X = xmem;
                                pt2[0].Y = ymem;
                                TextSymbol ts = new TextSymbol();
                                ts.postion = pt2[0];
                                System.Drawing.Font tf = new System.Drawing.Font("黑体", 24, FontStyle.Bold);
                                ts.font = tf;
                                ts.angle = 0;
                                ts.byScreenFrame = false;
                                string sss;
                                if (toolId.Equals("RENVOFEN_MICAPS3_INTERACTIVE_GD"))
                                {
                                    sss = "G";
                                    cis2.GlobalMicapsID = "RENVOFEN_MICAPS3_INTERACTIVE_G";
                                    ts.color = Color.Blue;
                                }
                                else
                                {
                                    sss = "N";
                                    cis2.GlobalMicapsID = "RENVOFEN_MICAPS3_INTERACTIVE_N";
                                    ts.color = Color.Red;
                                }
                                ts.text = sss;
                                cis2.data = ts;
                                cis2.map = map;
                                cis2.type = 0;
                                cis2.MYOBJ = MYOBJ;
                                // Added through the undo path with no old item, so the add can be
                                // undone.
                                GlobalUndo.FireOperationCompleted(chartSerialNo, items, cutList,
                                                  an, cis2, null, GlobalUndo.OperationType.Add);
                                map.ViewWidget.RefreshPainter();
                                return;
                            }
                        case 2:
                            {
                                if (statusId != 0) return;
                                GlobalRes.bSelConOk = false;
                                C_SurfacePlotSymbol cis3 = new C_SurfacePlotSymbol();
                                map.RevScrTY(x, y, out xmem, out ymem);
                                PointF[] pt3 = new PointF[1];
                                pt3[0].X = xmem;
                                pt3[0].Y = ymem;
                                TextSymbol ts1 = new TextSymbol();
                                ts1.postion = pt3[0];
                                System.Drawing.Font tf1 = new System.Drawing.Font("黑体", 24, FontStyle.Bold);
                                ts1.font = tf1;
                                ts1.angle = 0;
                                ts1.byScreenFrame = false;
                                string sss1;
                                if (toolId.Equals("RENVOFEN_MICAPS3_INTERACTIVE_GD"))
                                {
                                    sss1 = "D";
                                    cis3.GlobalMicapsID = "RENVOFEN_MICAPS3_INTERACTIVE_D";
                                    ts1.color = Color.Red;
                                }
                                else
                                {
                                    sss1 = "L";
                                    cis3.GlobalMicapsID = "RENVOFEN_MICAPS3_INTERACTIVE_L";
                                    ts1.color = Color.Blue;
                                }
                                ts1.text = sss1;
                                cis3.data = ts1;
                                cis3.map = map;
                                cis3.type = 0;
                                cis3.MYOBJ = MYOBJ;
                                GlobalUndo.FireOperationCompleted(chartSerialNo, items, cutList,
                                                  an, cis3, null, GlobalUndo.OperationType.Add);
                                GlobalRes.bSelConOk = false;
                                map.ViewWidget.RefreshPainter();
                                return;
                            }
                        default:
                            return;
                    }
                // Annotation text tool. Left click either picks an existing annotation into the
                // button's properties (when the button's pTxyModify is set) or places a new text;
                // right click restyles the annotation under the cursor.
                case "RENVOFEN_MICAPS3_INTERACTIVE_ZhuShi":
                    {
                        TextProperty tp = new TextProperty();
                        // Empty text by default; it stays so if no button with this tool id
                        // exists.
                        tp.pText = "";
                        switch (mouseId)
                        {
                            case 0:
                                {
                                    if (statusId != 0) return;
                                    map.RevScrTY(x, y, out xmem, out ymem);
                                    bool yes = false;
                                    string ss = null;
                                    foreach (SymbolButton mval in GlobalRes.AllMutualButtons)
                                    {
                                        if (mval.ID == toolId)
                                        {
                                            tp = mval.property as TextProperty;
                                            // With pTxyModify off, the button loop is left and a
                                            // new text is placed below.
                                            if (!tp.pTxyModify) break;
                                            yes = true;
                                            // Pick mode: the first annotation under the cursor has
                                            // its font, colour and text copied into the button's
                                            // property, which is then shown in the property grid.
                                            for (int i = 0; i < items.Count; i++)
                                            {
                                                C_InteractiveSymbol_Base cis = items[i] as C_InteractiveSymbol_Base;
                                                if (cis.GlobalMicapsID == "RENVOFEN_MICAPS3_INTERACTIVE_ZhuShi")
                                                {
                                                    if (cis.Selected(pDC11, xmem, ymem, x, y))
                                                    {
                                                        TextSymbol ddd = (TextSymbol)cis.data;
                                                        tp = mval.property as TextProperty;
                                                        tp.pTxtFont = ddd.font;
                                                        tp.pTxtColor = ddd.color;
                                                        tp.pText = ddd.text;
                                                        ss = ddd.text;
                                                        GlobalRes.toolPropertyComm.SelectedObject = mval.property;
                                                        break;
                                                    }
                                                }
                                            }
                                            // Pick mode returns whether or not anything was hit,
                                            // so it never places a new text.
                                            return;
                                        }
                                    }
                                    // In toolbox return-line mode the text comes from
                                    // GlobalRes.currentText below, so no input box is shown.
                                    if (yes || (GlobalRes.bIsUseInteractiveReturnLine && GlobalRes.currentUseInteractiveModualObject == null && GlobalRes.IsOpenMToolbox))
                                    {
                                    }
                                    else
                                    {
                                        string text = "";
                                        if (tp.pText != null)
                                        {
                                            text = tp.pText;
                                        }
                                        // The box is prefilled with the button's last text; Cancel
                                        // gives null and nothing is added.
                                        ss = ExInputBox.ShowInputBox("请输入文字：", text, InputType.IT_TEXT);
                                        if (ss == null) return;
                                        tp.pText = ss;
                                    }
                                    C_SurfacePlotSymbol cis2 = new C_SurfacePlotSymbol();
                                    cis2.GlobalMicapsID = toolId;
                                    PointF[] pt4 = new PointF[1];
                                    pt4[0].X = xmem;
                                    pt4[0].Y = ymem;
                                    TextSymbol ts2 = new TextSymbol();
                                    // Font, colour, angle and screen lock come from the tool's
                                    // button; a missing button leaves them at the TextSymbol
                                    // defaults.
                                    foreach (SymbolButton mval in GlobalRes.AllMutualButtons)
                                    {
                                        if (mval.ID == toolId)
                                        {
                                            tp = mval.property as TextProperty;

                                            ts2.font = tp.pTxtFont;
                                            ts2.color = tp.pTxtColor;
                                            ts2.text = ss;
                                            ts2.angle = tp.pTxtAngle;
                                            ts2.byScreenFrame = tp.pTxtLock;
                                            break;
                                        }
                                    }
                                    // Toolbox mode overrides all style from GlobalRes, with a 12
                                    // pt default font if none is set yet.
                                    if (GlobalRes.bIsUseInteractiveReturnLine && GlobalRes.currentUseInteractiveModualObject == null && GlobalRes.IsOpenMToolbox)
                                    {
                                        ts2.text = GlobalRes.currentText;
                                        ts2.color = GlobalRes.currentTextColor;
                                        if (GlobalRes.currentTextFont == null)
                                            GlobalRes.currentTextFont = new System.Drawing.Font("宋体", 12);
                                        ts2.font = GlobalRes.currentTextFont;
                                        ts2.angle = 0f;
                                        ts2.byScreenFrame = false;
                                    }
                                    // A screen-locked text stores the raw pixel position instead
                                    // of the map position.
                                    if (ts2.byScreenFrame)
                                    {
                                        pt4[0].X = x;
                                        pt4[0].Y = y;
                                    }
                                    ts2.postion = pt4[0];
                                    cis2.data = ts2;
                                    cis2.map = map;
                                    cis2.type = 0;
                                    cis2.MYOBJ = MYOBJ;
                                    GlobalUndo.FireOperationCompleted(chartSerialNo, items, cutList,
                                                      an, cis2, null, GlobalUndo.OperationType.Add);
                                    map.ViewWidget.RefreshPainter();
                                    return;
                                }
                            // Right click: replaces the first annotation under the cursor with one
                            // in the button's current style. Its text is the button's text when
                            // pTxyModify is set, otherwise its own text; its position is kept.
                            case 2:
                                {
                                    if (statusId != 0) return;
                                    map.RevScrTY(x, y, out xmem, out ymem);
                                    TextSymbol tsold = new TextSymbol();
                                    for (int i = 0; i < items.Count; i++)
                                    {
                                        C_InteractiveSymbol_Base cis = items[i] as C_InteractiveSymbol_Base;
                                        if (cis.GlobalMicapsID == "RENVOFEN_MICAPS3_INTERACTIVE_ZhuShi")
                                        {
                                            if (cis.Selected(pDC11, xmem, ymem, x, y))
                                            {
                                                TextSymbol ddd = (TextSymbol)cis.data;
                                                foreach (SymbolButton mval in GlobalRes.AllMutualButtons)
                                                {
                                                    if (mval.ID == toolId)
                                                    {
                                                        tp = mval.property as TextProperty;
                                                        tsold.font = tp.pTxtFont;
                                                        tsold.color = tp.pTxtColor;
                                                        if (tp.pTxyModify)
                                                        {
                                                            tsold.text = tp.pText;
                                                        }
                                                        else
                                                        {
                                                            tsold.text = ddd.text;
                                                        }
                                                        tsold.angle = tp.pTxtAngle;
                                                        tsold.byScreenFrame = tp.pTxtLock;
                                                        if (cis.data == null) break;
                                                        // The original screen lock wins over the button's
                                                        // setting, so the stored position keeps its meaning.
                                                        tsold.byScreenFrame = ((TextSymbol)cis.data).byScreenFrame;
                                                        break;
                                                    }
                                                }
                                                PointF[] pt = new PointF[1];
                                                pt[0].X = ddd.postion.X;
                                                pt[0].Y = ddd.postion.Y;
                                                tsold.postion = pt[0];
                                                C_SurfacePlotSymbol cis1 = new C_SurfacePlotSymbol();
                                                cis1.GlobalMicapsID = toolId;
                                                cis1.data = tsold;
                                                cis1.map = cis.map;
                                                cis1.type = cis.type;
                                                cis1.MYOBJ = cis.MYOBJ;
                                                GlobalUndo.FireOperationCompleted(chartSerialNo, items, cutList,
                                     an, cis1, cis, GlobalUndo.OperationType.Modify);
                                                map.ViewWidget.RefreshPainter();
                                                return;
                                            }
                                        }
                                    }
                                    return;
                                }
                            default:
                                return;
                        }
                    }
                // Polyline tools. The mouse flow is: left press adds points, moves draw an XOR
                // rubber band to the cursor, right click finishes. In digital-board mode, drag
                // events collect points and release finishes. Finishing smooths the points with
                // Spline3 (except PolygonLine), converts them to map positions and adds one
                // C_LineSymbol with properties from the tool's button.
                case "RENVOFEN_MICAPS3_INTERACTIVE_HollowCirPtStrong":
                case "RENVOFEN_MICAPS3_INTERACTIVE_SolidCirPtStrong":
                case "RENVOFEN_MICAPS3_INTERACTIVE_HollowCirDashDotStrong":
                case "RENVOFEN_MICAPS3_INTERACTIVE_SolidCirDashDotStrong":
                case "RENVOFEN_MICAPS3_INTERACTIVE_CirDotStrong":
                case "RENVOFEN_MICAPS3_INTERACTIVE_SquareDotStrong":
                case "RENVOFEN_MICAPS3_INTERACTIVE_SpaceMarkStrong":
                case "RENVOFEN_MICAPS3_INTERACTIVE_FlexStrong":
                case "RENVOFEN_MICAPS3_INTERACTIVE_ArcStrong":
                case "RENVOFEN_MICAPS3_INTERACTIVE_24hBianGaoStrong":
                case "RENVOFEN_MICAPS3_INTERACTIVE_24hBianWenStrong":
                case "RENVOFEN_MICAPS3_INTERACTIVE_WenDuCaoStrong":
                case "RENVOFEN_MICAPS3_INTERACTIVE_QJiangWenStrong":
                case "RENVOFEN_MICAPS3_INTERACTIVE_GanShiSheStrong":
                case "RENVOFEN_MICAPS3_INTERACTIVE_NuanShiFengM":
                case "RENVOFEN_MICAPS3_INTERACTIVE_BaoFENGXueStrong":
                case "RENVOFEN_MICAPS3_INTERACTIVE_Arrowhead":
                case "RENVOFEN_MICAPS3_INTERACTIVE_ShuangShiXian":
                case "RENVOFEN_MICAPS3_INTERACTIVE_FillArea":
                case "RENVOFEN_MICAPS3_INTERACTIVE_ShuangDongXian":
                case "RENVOFEN_MICAPS3_INTERACTIVE_WenDuXian":
                case "RENVOFEN_MICAPS3_INTERACTIVE_NuanFengM":
                case "RENVOFEN_MICAPS3_INTERACTIVE_Past12hNuanFengM":
                case "RENVOFEN_MICAPS3_INTERACTIVE_GuQiuFengM":
                case "RENVOFEN_MICAPS3_INTERACTIVE_JingZhiFengM":
                case "RENVOFEN_MICAPS3_INTERACTIVE_LengFengM":
                case "RENVOFEN_MICAPS3_INTERACTIVE_Past12hLengFengM":
                case "RENVOFEN_MICAPS3_INTERACTIVE_PolygonLine":
                case "RENVOFEN_MICAPS3_INTERACTIVE_CaoXian":
                    {
                        // Default style, used when no button property overrides it: solid red
                        // line, width 2, no shadow.
                        LineSimpleProp lsp = new LineSimpleProp();
                        lsp.linetype = LineType.LT_SOLID;
                        lsp.linewidth = 2;
                        lsp.bIsShadow = false;
                        lsp.linecolor = Color.Red;
                        Color tmppataColor = Color.Red;
                        LineFillArea lfa = null;
                        LineArrowhead lar = null;
                        PointF[] pt, ptt, ocis;
                        switch (mouseId)
                        {
                            case 0:
                                // After the preview hit its 5000-point cap, the next left-button
                                // event finishes the line.
                                if (endflag) goto case 2;
                                switch (statusId)
                                {
                                    case 0:
                                        {
                                            // Switching to another tool discards points left in
                                            // the shared pool by the previous tool.
                                            if (GlobalLineSymbol.MousePool.toolId != toolId)
                                            {
                                                GlobalLineSymbol.MousePool.count = 0;
                                                GlobalLineSymbol.MousePool.toolId = toolId;
                                            }
                                            // A new line resets the preview state and smoothing
                                            // level.
                                            if (GlobalLineSymbol.MousePool.count == 0)
                                            {
                                                oldoutnum = 0;
                                                nummiddle = 0;
                                                endflag = false;
                                            }
                                            if (GlobalLineSymbol.MousePool.count == 0)
                                                ismooth = 0;
                                            if (GlobalRes.IsUseDigitalboard) shouldPaint = true;
                                            // A fresh line repaints the map to clear leftover
                                            // preview strokes.
                                            if (GlobalLineSymbol.MousePool.count == 0)
                                                map.ViewWidget.RefreshPainter();
                                            if (!GlobalRes.IndividualViewCard && GlobalLineSymbol.MousePool.count != 0)
                                                pDC2.Flush();
                                            // Each point is stored three ways in parallel arrays
                                            // at the same index: screen pixels (points), map
                                            // position (lon/lat) and drawing coordinates (xx/yy).
                                            GlobalLineSymbol.MousePool.points[GlobalLineSymbol.MousePool.count].X = x;
                                            GlobalLineSymbol.MousePool.points[GlobalLineSymbol.MousePool.count].Y = y;
                                            map.RevScrTY(x, y, out xmem, out ymem);
                                            GlobalLineSymbol.MousePool.lon[GlobalLineSymbol.MousePool.count] = xmem;
                                            GlobalLineSymbol.MousePool.lat[GlobalLineSymbol.MousePool.count] = ymem;
                                            map.MemTY(GlobalLineSymbol.MousePool.lon[GlobalLineSymbol.MousePool.count],
                                                GlobalLineSymbol.MousePool.lat[GlobalLineSymbol.MousePool.count],
                                                out xtmp, out ytmp);
                                            GlobalLineSymbol.MousePool.xx[GlobalLineSymbol.MousePool.count] = xtmp;
                                            GlobalLineSymbol.MousePool.yy[GlobalLineSymbol.MousePool.count] = ytmp;
                                            GlobalLineSymbol.MousePool.count++;
                                            return;
                                        }
                                    // Digital-board drag: each event appends a point and draws the
                                    // segment to the previous one right away.
                                    case 3:
                                    case 5:
                                        {//如果这时还是数字板模式，那么这些也不执行
                                            // Outside digital-board mode, or before a press
                                            // started the stroke, drag events are ignored.
                                            if (!GlobalRes.IsUseDigitalboard || !shouldPaint) return;
                                            if (!GlobalRes.IndividualViewCard)
                                                pDC2.Flush();
                                            GlobalLineSymbol.MousePool.points[GlobalLineSymbol.MousePool.count].X = x;
                                            GlobalLineSymbol.MousePool.points[GlobalLineSymbol.MousePool.count].Y = y;
                                            map.RevScrTY(x, y, out xmem, out ymem);
                                            GlobalLineSymbol.MousePool.lon[GlobalLineSymbol.MousePool.count] = xmem;
                                            GlobalLineSymbol.MousePool.lat[GlobalLineSymbol.MousePool.count] = ymem;
                                            map.MemTY(GlobalLineSymbol.MousePool.lon[GlobalLineSymbol.MousePool.count],
                                                GlobalLineSymbol.MousePool.lat[GlobalLineSymbol.MousePool.count],
                                                out xtmp, out ytmp);
                                            GlobalLineSymbol.MousePool.xx[GlobalLineSymbol.MousePool.count] = xtmp;
                                            GlobalLineSymbol.MousePool.yy[GlobalLineSymbol.MousePool.count] = ytmp;
                                            if (GlobalLineSymbol.MousePool.count >= 1)
                                                pDC2.DrawLine(System.Drawing.Color.Red, GlobalLineSymbol.MousePool.xx[GlobalLineSymbol.MousePool.count], GlobalLineSymbol.MousePool.yy[GlobalLineSymbol.MousePool.count],
                                                GlobalLineSymbol.MousePool.xx[GlobalLineSymbol.MousePool.count - 1], GlobalLineSymbol.MousePool.yy[GlobalLineSymbol.MousePool.count - 1], 1);
                                            GlobalLineSymbol.MousePool.count++;
                                            pDC2.Flush();
                                            pDC2.Dispose();
                                            // At 2500 collected points the stroke is finished as
                                            // if released.
                                            if (GlobalLineSymbol.MousePool.count < 2500) return;
                                            goto case 1;
                                        }
                                    // Digital-board release: turns the collected screen points
                                    // into a finished line.
                                    case 1:
                                    case 2:
                                        {
                                            if (!GlobalRes.IsUseDigitalboard || !shouldPaint) return;
                                            shouldPaint = false;
                                            if (GlobalLineSymbol.MousePool.count <= 0) return;
                                            PointF[] ptControl, ftmp;
                                            GlobalRes.bSelConOk = false;
                                            // Fewer than 3 points are dropped as a stray tap.
                                            if (GlobalLineSymbol.MousePool.count < 3)
                                            {
                                                GlobalLineSymbol.MousePool.count = 0;
                                                oldoutnum = 0;
                                                return;
                                            }
                                            ptControl = GetControlPoints(GlobalLineSymbol.MousePool.count);
                                            // Screen points closer than about 7.8 pixels to the
                                            // last kept one are dropped (see GetPointsByN with n
                                            // 11) before they become drawing coordinates.
                                            ftmp = BuildPoints(GetPointsByN(ptControl, 11));//需要对线进行光滑处理
                                            // The smoothing level is chosen from the first
                                            // segment's on-screen length: up to 50 px gives 3,
                                            // over 50 to 300 gives 6, over 300 to 500 gives 10,
                                            // and beyond that length / 50, so 800 px gives 16.
                                            if (ftmp.Length > 1 && ismooth == 0)//处理数字板移动太快的问题
                                            {
                                                ismooth = 3;
                                                float disBtTwoPoints = GlobalRes.Distance(ftmp[0], ftmp[1]) * map.ScalefX;
                                                if (disBtTwoPoints > 50 && disBtTwoPoints <= 300)
                                                {
                                                    ismooth = 6;
                                                }
                                                else if (disBtTwoPoints > 300 && disBtTwoPoints <= 500)
                                                {
                                                    ismooth = 10;
                                                }
                                                else if (disBtTwoPoints > 500)
                                                {
                                                    ismooth = (int)(disBtTwoPoints / 50);
                                                }
                                            }
                                            // PolygonLine keeps its vertices as they are; every
                                            // other tool is smoothed into outnum points.
                                            if (toolId != "RENVOFEN_MICAPS3_INTERACTIVE_PolygonLine")
                                            {
                                                pt = GlobalRes.Spline3(ftmp.Length, ftmp,//样条曲线光滑
                                                    0, ftmp.Length - 1, ismooth, ref outnum);
                                            }
                                            else
                                            {
                                                outnum = ftmp.Length;
                                                pt = ftmp;
                                            }
                                            // Drawing coordinates are turned back into map
                                            // positions, with negative longitudes shifted by 360.
                                            ocis = new PointF[outnum];
                                            for (int i = 0; i < outnum; i++)
                                            {
                                                map.RevMemTY(pt[i].X, pt[i].Y, ref xmem1, ref ymem1);
                                                if (xmem1 < 0) xmem1 += 360;
                                                ocis[i].X = xmem1;
                                                ocis[i].Y = ymem1;
                                            }
                                            // The pool is emptied before the join test, so both
                                            // the join path and the new-line path leave it clear.
                                            GlobalLineSymbol.MousePool.count = 0;
                                            oldoutnum = 0;
                                            // Join test: if the newest item is a line of the same
                                            // tool and its last point is within 2.5 pixels of the
                                            // new stroke's start, the new points are appended to
                                            // it instead of creating a new item.
                                            if (items.Count >= 1)
                                            {
                                                C_InteractiveSymbol_Base tmp = items[items.Count - 1] as C_InteractiveSymbol_Base;
                                                if (tmp.GlobalMicapsID.Contains("Xian") || tmp.GlobalMicapsID.Contains("FengM") || tmp.GlobalMicapsID.Contains("Arrowhead") || tmp.GlobalMicapsID.Contains("FillArea") || tmp.GlobalMicapsID.Contains("Strong"))
                                                {
                                                    PointF[] ptor = (PointF[])tmp.data;
                                                    int otmp = ptor.Length;
                                                    if (otmp != 0 && tmp.GlobalMicapsID == toolId)
                                                    {
                                                        // A trailing empty point (0,0) at the end of the old
                                                        // line is left out of the join.
                                                        if (ptor[otmp - 1].IsEmpty)
                                                            otmp--;
                                                        if (otmp > 1)
                                                        {
                                                            map.MemTY(ptor[otmp - 1].X, ptor[otmp - 1].Y, out xmem, out ymem);
                                                            map.MemTY(ocis[0].X, ocis[0].Y, out xmem1, out ymem1);
                                                            if (Math.Abs(xmem - xmem1) < 2.5 / map.ScalefX &&
                                                                Math.Abs(ymem - ymem1) < 2.5 / map.ScalefX)
                                                            {
                                                                int outnumTmp = ocis.Length;
                                                                // If the joined line would exceed 5000 points, both
                                                                // parts are thinned first, but only when delta is
                                                                // over 0.2 and the new stroke's first two points are
                                                                // within 2.8 pixels of each other.
                                                                if (otmp + outnumTmp > 5000)
                                                                {
                                                                    float xdelta = Math.Abs(ocis[0].X - ocis[1].X);
                                                                    float ydelta = Math.Abs(ocis[0].Y - ocis[1].Y);
                                                                    // Thinning step is 1.5 times the larger coordinate
                                                                    // difference of the new stroke's first two points. A
                                                                    // point is kept if its X moved more than delta, or
                                                                    // its Y moved more than ydelta, from the last kept
                                                                    // point.
                                                                    float delta = Math.Max(xdelta, ydelta) * 1.5f;
                                                                    if (delta > 0.2)
                                                                    {
                                                                        map.MemTY(ocis[0].X, ocis[0].Y, out xmem, out ymem);
                                                                        map.MemTY(ocis[1].X, ocis[1].Y, out xmem1, out ymem1);
                                                                        if (Math.Abs(xmem - xmem1) < 2.8 / map.ScalefX &&
                                                                            Math.Abs(ymem - ymem1) < 2.8 / map.ScalefX)
                                                                        {
                                                                            int ii = 1;
                                                                            for (int j = 1; j < otmp; j++)
                                                                            {
                                                                                if (Math.Abs(ptor[j].X - ptor[ii - 1].X) > delta ||
                                                                                    Math.Abs(ptor[j].Y - ptor[ii - 1].Y) > ydelta)
                                                                                {
                                                                                    ptor[ii].X = ptor[j].X;
                                                                                    ptor[ii].Y = ptor[j].Y;
                                                                                    ii++;
                                                                                }
                                                                            }
                                                                            otmp = ii;
                                                                            ii = 1;
                                                                            for (int i = 1; i < outnumTmp; i++)
                                                                            {
                                                                                if (Math.Abs(ocis[i].X - ocis[ii - 1].X) > delta ||
                                                                                    Math.Abs(ocis[i].Y - ocis[ii - 1].Y) > ydelta)
                                                                                {
                                                                                    ocis[ii].X = ocis[i].X;
                                                                                    ocis[ii].Y = ocis[i].Y;
                                                                                    ii++;
                                                                                }
                                                                            }
                                                                            outnumTmp = ii;
                                                                        }
                                                                    }
                                                                }
                                                                // Old points first, then new ones, in one new array.
                                                                PointF[] pxt = new PointF[otmp + outnumTmp];
                                                                for (int i = 0; i < otmp; i++)
                                                                {
                                                                    pxt[i].X = ptor[i].X;
                                                                    pxt[i].Y = ptor[i].Y;
                                                                }
                                                                for (int i = 0; i < outnumTmp; i++)
                                                                {
                                                                    pxt[i + otmp].X = ocis[i].X;
                                                                    pxt[i + otmp].Y = ocis[i].Y;
                                                                }
                                                                // The existing item's data is replaced in place
                                                                // without an undo record, so this join cannot be
                                                                // undone as a separate step.
                                                                tmp.data = pxt;
                                                                ptor = null;
                                                                ocis = null;
                                                                //draw
                                                                GLGraphics drawcanvas = map.ViewWidget.GetGraphic();
                                                                // Only the extended item is drawn here and the
                                                                // method returns, skipping the add and the
                                                                // notification of return-line modules.
                                                                tmp.Draw(drawcanvas, true);
                                                                drawcanvas.Flush();
                                                                return;
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                            // Fill-area style comes from the FillArea button, with
                                            // the chosen transparency used as the alpha of the
                                            // fill colour.
                                            if (toolId == "RENVOFEN_MICAPS3_INTERACTIVE_FillArea")
                                            {
                                                lfa = new LineFillArea();
                                                foreach (SymbolButton mval in GlobalRes.AllMutualButtons)
                                                {
                                                    if (mval.ID == toolId)
                                                    {
                                                        FillAreaProperty fap = mval.property as FillAreaProperty;
                                                        lfa.filltype = (int)fap.FillType;
                                                        lfa.qxfillpattern = (int)fap.pFillpattern;
                                                        lfa.linecolor = fap.LineAreaColor;
                                                        lfa.hstyle = fap.HatchPattern;
                                                        Color c = fap.Forecolor;
                                                        int tmpforecolorTransparence = fap.forecolorTransparence;
                                                        int r = c.R;
                                                        int g = c.G;
                                                        int b = c.B;
                                                        lfa.forecolor = Color.FromArgb(tmpforecolorTransparence, r,
                                                            g, b);
                                                        lfa.backcolor = fap.Backcolor;
                                                        lfa.angle = fap.ColorGradualAngle;
                                                        lfa.IsDrawFrame = fap.isDrawFrame;
                                                        lfa.linewidth = 1;
                                                        lfa.linetype = 0;
                                                        lfa.bIsShadow = false;
                                                        tmppataColor = lfa.linecolor;
                                                        break;
                                                    }
                                                }
                                            }
                                            // Arrow style comes from the Arrowhead button; types 4
                                            // and 11 always get width 5.
                                            if (toolId == "RENVOFEN_MICAPS3_INTERACTIVE_Arrowhead")
                                            {
                                                lar = new LineArrowhead();
                                                foreach (SymbolButton mval in GlobalRes.AllMutualButtons)
                                                {
                                                    if (mval.ID == toolId)
                                                    {
                                                        ArrowheadProperty ap = mval.property as ArrowheadProperty;
                                                        lar.arrowtype = (int)ap.pArrowType;
                                                        lar.linecolor = ap.pArrowColor;
                                                        lar.linewidth = ap.pArrowWidth;
                                                        lar.linetype = 0;
                                                        if (lar.arrowtype == 4 || lar.arrowtype == 11)//图例和折线箭头用户不能修改线型，设置成粗线好看
                                                            lar.linewidth = 5;
                                                        lar.bIsShadow = false;
                                                        tmppataColor = lar.linecolor;
                                                        break;
                                                    }
                                                }
                                                // Toolbox return-line mode replaces the arrow style
                                                // with GlobalRes values and takes the arrow type
                                                // from the current sub-tool id.
                                                if (GlobalRes.bIsUseInteractiveReturnLine && GlobalRes.currentUseInteractiveModualObject == null && GlobalRes.IsOpenMToolbox)
                                                {
                                                    lar.linewidth = GlobalRes.CurrentMutualLineWidth;
                                                    lar.linecolor = GlobalRes.CurrentMutualLineColor;
                                                    lar.linetype = (int)(GlobalRes.CurrentMutualLineType);
                                                    lar.arrowtype = GlobalRes.currentMutualToolSubId;
                                                    if (lar.arrowtype == 4)
                                                        lar.linewidth = GlobalRes.CurrentMutualLineWidth;
                                                    tmppataColor = lar.linecolor;
                                                }
                                            }
                                            // CaoXian and PolygonLine take colour, type and width
                                            // from their LineProperty button. In return-line mode
                                            // the GlobalRes line settings win, even without the
                                            // toolbox.
                                            if (toolId == "RENVOFEN_MICAPS3_INTERACTIVE_CaoXian" || toolId == "RENVOFEN_MICAPS3_INTERACTIVE_PolygonLine")
                                            {
                                                foreach (SymbolButton mval in GlobalRes.AllMutualButtons)
                                                {
                                                    if (mval.ID == toolId)
                                                    {
                                                        LineProperty lineprop = mval.property as LineProperty;
                                                        lsp.linecolor = lineprop.pLineColor;
                                                        lsp.linetype = (LineType)lineprop.pLineType;
                                                        lsp.linewidth = lineprop.pLineWidth;
                                                        lsp.bIsShadow = false;
                                                        if (GlobalRes.bIsUseInteractiveReturnLine)
                                                        {
                                                            lsp.linewidth = GlobalRes.CurrentMutualLineWidth;
                                                            lsp.linecolor = GlobalRes.CurrentMutualLineColor;
                                                            lsp.linetype = GlobalRes.CurrentMutualLineType;
                                                        }
                                                        tmppataColor = lsp.linecolor;
                                                    }
                                                }
                                            }
                                            // FengM tools and the ShuangDongXian and WenDuXian
                                            // lines take only the width from their button.
                                            if (toolId.Contains("FengM") || toolId.Contains("ShuangDongXian") || toolId.Contains("WenDuXian"))//风杆特殊
                                            {
                                                foreach (SymbolButton mval in GlobalRes.AllMutualButtons)
                                                {
                                                    if (mval.ID == toolId)
                                                    {
                                                        LinewidthProperty wp = mval.property as LinewidthProperty;
                                                        lsp.linewidth = wp.pLineWidth;
                                                    }
                                                }
                                            }
                                            // Strong tools and ShuangShiXian take colour and width
                                            // from a LinePropertySM button.
                                            if (toolId.Contains("Strong") || toolId.Contains("ShuangShiXian"))//加粗类型的属性值得设定
                                            {
                                                foreach (SymbolButton mval in GlobalRes.AllMutualButtons)
                                                {
                                                    if (mval.ID == toolId)
                                                    {
                                                        LinePropertySM lpsm = mval.property as LinePropertySM;
                                                        lsp.linecolor = lpsm.pLineColor;
                                                        lsp.linewidth = lpsm.pLineWidth;
                                                        tmppataColor = lsp.linecolor;
                                                    }
                                                }
                                            }
                                            // Toolbox return-line mode overrides line style last,
                                            // so its values win over every button.
                                            if (GlobalRes.bIsUseInteractiveReturnLine && GlobalRes.currentUseInteractiveModualObject == null && GlobalRes.IsOpenMToolbox)
                                            {
                                                lsp.linewidth = GlobalRes.CurrentMutualLineWidth;
                                                lsp.linecolor = GlobalRes.CurrentMutualLineColor;
                                                lsp.linetype = GlobalRes.CurrentMutualLineType;
                                                tmppataColor = lsp.linecolor;
                                            }
                                            C_LineSymbol cis4 = new C_LineSymbol();
                                            cis4.data = ocis;
                                            cis4.map = map;
                                            // One label anchor at the first point is always
                                            // created; StrptNum 0 means no label is shown.
                                            PointF[] ptor1 = new PointF[1];//增加标注属性
                                            ptor1[0].X = ocis[0].X;
                                            ptor1[0].Y = ocis[0].Y;
                                            cis4.strdata = ptor1;
                                            cis4.StrColor = tmppataColor;
                                            cis4.StrptNum = 0;

                                            cis4.GlobalMicapsID = toolId;
                                            cis4.type = 1;
                                            cis4.dataProperty = null;
                                            cis4.MYOBJ = MYOBJ;
                                            cis4.dataProperty = lsp;
                                            // Property choice by precedence: lsp by default, lfa
                                            // for FillArea, lar for Arrowhead, then back to lsp
                                            // for ids containing FengM, Xian or Strong.
                                            // ShuangShiXian and ShuangDongXian contain Xian and
                                            // therefore end with lsp.
                                            if (toolId == "RENVOFEN_MICAPS3_INTERACTIVE_FillArea")
                                                cis4.dataProperty = lfa;

                                            if (toolId == "RENVOFEN_MICAPS3_INTERACTIVE_Arrowhead")
                                                cis4.dataProperty = lar;

                                            if (toolId.Contains("FengM") || toolId.Contains("Xian") || toolId.Contains("Strong"))
                                                cis4.dataProperty = lsp;
                                            // In return-line mode the subject name is stored, and
                                            // an attached module object becomes the owner.
                                            if (GlobalRes.bIsUseInteractiveReturnLine)
                                            {
                                                cis4.strObjSubjectName = GlobalRes.strObjSubjectName;
                                                if (GlobalRes.currentUseInteractiveModualObject != null)
                                                    cis4.MYOBJ = GlobalRes.currentUseInteractiveModualObject;
                                            }
                                            //加标注属性
                                            if (toolId == "RENVOFEN_MICAPS3_INTERACTIVE_CaoXian" || toolId.Contains("GanShiShe"))
                                            {
                                                // In toolbox mode, CaoXian and GanShiShe lines get a
                                                // label from the sub-tool id 1 to 6 taken as a
                                                // position in the fixed list; sub id 3 gives 850.
                                                if (GlobalRes.bIsUseInteractiveReturnLine && GlobalRes.currentUseInteractiveModualObject == null && GlobalRes.IsOpenMToolbox)
                                                {
                                                    if (GlobalRes.currentMutualToolSubId >= 1 && GlobalRes.currentMutualToolSubId <= 6)
                                                    {
                                                        string[] strs = { "1000", "925", "850", "700", "500", "200" };
                                                        cis4.StrLabel = strs[GlobalRes.currentMutualToolSubId - 1];//设置标注属性
                                                        cis4.StrptNum = 1;
                                                    }
                                                }
                                            }
                                            // Added through the undo path with no old item.
                                            GlobalUndo.FireOperationCompleted(chartSerialNo, items, cutList,
                                                an, cis4, null, GlobalUndo.OperationType.Add);
                                            // The new points are published, and an attached
                                            // return-line module is told to read them.
                                            GlobalRes.CurrentInteractiveLinePt = ocis;
                                            if (GlobalRes.bIsUseInteractiveReturnLine && GlobalRes.currentUseInteractiveModualObject != null)
                                                GlobalRes.currentUseInteractiveModualObject.AfterUseEditLineSelected();

                                            map.ViewWidget.RefreshPainter();
                                            return;
                                        }
                                    default:
                                        return;
                                }
                            // Events of mouseId 1: status 3 erases the rubber band, status 2
                            // redraws it to the cursor. A preview that hit its cap sends them to
                            // the finishing code.
                            case 1:
                                if (endflag) goto case 2;
                                switch (statusId)
                                {
                                    // Erase: redrawing the last stroke with XOR removes it; a full
                                    // repaint follows unless an individual view card is used.
                                    case 3:
                                        {//擦除橡皮线
                                            nummiddle = 0;
                                            if (!GlobalRes.IndividualViewCard)
                                                gl.Disable(gl.GL_BLEND);
                                            gl.Color3f(1, 0, 0);
                                            gl.Enable(gl.GL_COLOR_LOGIC_OP);
                                            gl.LogicOp(gl.GL_XOR);
                                            for (int i = 0; i < oldoutnum - 1; i++)
                                                pDC2.DrawLine(Color.FromArgb(63, 255, 192), oldoutpt[i].X, oldoutpt[i].Y,
                                                    oldoutpt[i + 1].X, oldoutpt[i + 1].Y, 1);
                                            pDC2.Flush();
                                            // The logic op is reset only if a stroke existed; the
                                            // colour logic op is disabled either way.
                                            if (oldoutnum != 0)
                                                gl.LogicOp(gl.GL_COPY);
                                            gl.Disable(gl.GL_COLOR_LOGIC_OP);
                                            if (!GlobalRes.IndividualViewCard)
                                                if (GlobalRes.EnableBlend)
                                                    gl.Enable(gl.GL_BLEND);
                                            if (GlobalRes.IndividualViewCard) return;
                                            map.ViewWidget.RefreshPainter();
                                            return;
                                        }
                                    case 2:
                                        {
                                            map.ViewWidget.RefreshPainter();
                                            // A preview is drawn only while points exist and this
                                            // canvas belongs to the active window.
                                            if (GlobalLineSymbol.MousePool.count >= 1 && pDC2.GroupID == GlobalRes.currentActiveWindow)
                                            {
                                                if (!GlobalRes.IndividualViewCard)
                                                    pDC2.Flush();
                                                // The pool points plus the cursor as last point, all
                                                // in drawing coordinates.
                                                PointF[] ptsp = new PointF[GlobalLineSymbol.MousePool.count + 1];

                                                for (int i = 0; i < GlobalLineSymbol.MousePool.count; i++)
                                                {
                                                    ptsp[i].X = GlobalLineSymbol.MousePool.xx[i];
                                                    ptsp[i].Y = GlobalLineSymbol.MousePool.yy[i];
                                                }
                                                map.RevScrTY(x, y, out xmem1, out ymem1);
                                                map.MemTY(xmem1, ymem1, out xmem, out ymem);
                                                ptsp[GlobalLineSymbol.MousePool.count].X = xmem;
                                                ptsp[GlobalLineSymbol.MousePool.count].Y = ymem;
                                                // The first preview picks the smoothing level from
                                                // the first segment. Later previews only raise it
                                                // when the newest segment is long: with level 6, a
                                                // 400 px segment raises it to 10, a 100 px one
                                                // leaves it.
                                                if (GlobalLineSymbol.MousePool.count > 1 && ismooth == 0)
                                                {
                                                    ismooth = 3;
                                                    float disBtTwoPoints = GlobalRes.Distance(ptsp[0], ptsp[1]) * map.ScalefX;
                                                    if (disBtTwoPoints > 50 && disBtTwoPoints <= 300)
                                                    {
                                                        ismooth = 6;
                                                    }
                                                    else if (disBtTwoPoints > 300 && disBtTwoPoints <= 500)
                                                    {
                                                        ismooth = 10;
                                                    }
                                                    else if (disBtTwoPoints > 500)
                                                    {
                                                        ismooth = (int)(disBtTwoPoints / 50);
                                                    }
                                                }
                                                else if (GlobalLineSymbol.MousePool.count >= 2 && ismooth != 0)
                                                {
                                                    float disBtTwoPoints = GlobalRes.Distance(ptsp[GlobalLineSymbol.MousePool.count], ptsp[GlobalLineSymbol.MousePool.count - 1]) * map.ScalefX;
                                                    if (disBtTwoPoints > 50 && disBtTwoPoints <= 300 && ismooth < 6)
                                                    {
                                                        ismooth = 6;
                                                    }
                                                    else if (disBtTwoPoints > 300 && disBtTwoPoints <= 500 && ismooth < 10)
                                                    {
                                                        ismooth = 10;
                                                    }
                                                    else if (disBtTwoPoints > 500 && ismooth < (int)(disBtTwoPoints / 50))
                                                    {
                                                        ismooth = (int)(disBtTwoPoints / 50);
                                                    }
                                                }
                                                // With one clicked point the preview is a straight
                                                // segment to the cursor.
                                                if (GlobalLineSymbol.MousePool.count <= 1)
                                                {
                                                    ptt = new PointF[2];
                                                    outnum = 2;
                                                    ptt[0].X = ptsp[0].X;
                                                    ptt[0].Y = ptsp[0].Y;
                                                    ptt[1].X = xmem;
                                                    ptt[1].Y = ymem;
                                                }
                                                else if (!toolId.Contains("PolygonLine"))
                                                {
                                                    ptt = GlobalRes.Spline3(GlobalLineSymbol.MousePool.count + 1, ptsp,//样条曲线光滑
                                                 0, GlobalLineSymbol.MousePool.count, ismooth, ref outnum);
                                                }
                                                else
                                                {
                                                    outnum = ptsp.Length;
                                                    ptt = ptsp;
                                                }
                                                if (!GlobalRes.IndividualViewCard)
                                                    gl.Disable(gl.GL_BLEND);
                                                gl.Color3f(1, 0, 0);
                                                gl.Enable(gl.GL_COLOR_LOGIC_OP);
                                                gl.LogicOp(gl.GL_XOR);
                                                // The previous stroke is erased by XOR before the
                                                // new one is drawn; nummiddle 0 means there is none
                                                // yet.
                                                if (nummiddle != 0)
                                                {
                                                    for (int i = 0; i < oldoutnum - 1; i++)
                                                        pDC2.DrawLine(Color.FromArgb(63, 255, 192), oldoutpt[i].X, oldoutpt[i].Y,
                                                            oldoutpt[i + 1].X, oldoutpt[i + 1].Y, 1);
                                                }
                                                for (int i = 0; i < outnum - 1; i++)
                                                {
                                                    pDC2.DrawLine(Color.FromArgb(63, 255, 192), ptt[i].X, ptt[i].Y,
                                                        ptt[i + 1].X, ptt[i + 1].Y, 1);
                                                    // Points are kept for the next erase only while the
                                                    // stroke has fewer than 5000, the size of oldoutpt.
                                                    if (outnum < 5000)
                                                    {
                                                        oldoutpt[i].X = ptt[i].X;
                                                        oldoutpt[i].Y = ptt[i].Y;
                                                    }
                                                }
                                                pDC2.Flush();
                                                if (oldoutnum != 0 && nummiddle != 0)
                                                    gl.LogicOp(gl.GL_COPY);
                                                gl.Disable(gl.GL_COLOR_LOGIC_OP);
                                                if (!GlobalRes.IndividualViewCard)
                                                    if (GlobalRes.EnableBlend)
                                                        gl.Enable(gl.GL_BLEND);
                                                // A stroke of 5000 or more points is not recorded,
                                                // so oldoutnum still describes the previous stroke.
                                                if (outnum >= 5000)
                                                {
                                                    return;
                                                }
                                                oldoutpt[outnum - 1].X = ptt[outnum - 1].X;
                                                oldoutpt[outnum - 1].Y = ptt[outnum - 1].Y;
                                                oldoutnum = outnum;
                                            }
                                            nummiddle = 1;
                                            return;
                                        }
                                    default:
                                        return;
                                }
                            // Right click finishes a mouse-drawn line from the points in the pool.
                            case 2:
                                {
                                    endflag = false;
                                    if (statusId != 0) return;
                                    GlobalRes.bSelConOk = false;
                                    // Fewer than 2 points cannot form a line and are dropped.
                                    if (GlobalLineSymbol.MousePool.count < 2)
                                    {
                                        GlobalLineSymbol.MousePool.count = 0;
                                        oldoutnum = 0;
                                        return;
                                    }
                                    shouldPaint = false;
                                    // In digital-board mode lines are finished on release, so the
                                    // right click leaves the pool as it is.
                                    if (GlobalRes.IsUseDigitalboard) return;

                                    #region
                                    // Same style rules as the digital-board finish above, with
                                    // null checks on the LineProperty and LinePropertySM casts.
                                    if (toolId == "RENVOFEN_MICAPS3_INTERACTIVE_FillArea")
                                    {
                                        lfa = new LineFillArea();
                                        foreach (SymbolButton mval in GlobalRes.AllMutualButtons)
                                        {
                                            if (mval.ID == toolId)
                                            {
                                                FillAreaProperty fap = mval.property as FillAreaProperty;
                                                lfa.filltype = (int)fap.FillType;
                                                lfa.qxfillpattern = (int)fap.pFillpattern;
                                                lfa.linecolor = fap.LineAreaColor;
                                                lfa.hstyle = fap.HatchPattern;
                                                Color c = fap.Forecolor;
                                                int tmpforecolorTransparence = fap.forecolorTransparence;
                                                int r = c.R;
                                                int g = c.G;
                                                int b = c.B;
                                                lfa.forecolor = Color.FromArgb(tmpforecolorTransparence, r,
                                                    g, b);
                                                lfa.backcolor = fap.Backcolor;
                                                lfa.angle = fap.ColorGradualAngle;
                                                lfa.IsDrawFrame = fap.isDrawFrame;
                                                lfa.linewidth = 1;
                                                lfa.linetype = 0;
                                                lfa.bIsShadow = false;
                                                tmppataColor = lfa.linecolor;
                                                break;
                                            }
                                        }
                                    }
                                    if (toolId == "RENVOFEN_MICAPS3_INTERACTIVE_Arrowhead")
                                    {
                                        lar = new LineArrowhead();
                                        foreach (SymbolButton mval in GlobalRes.AllMutualButtons)
                                        {
                                            if (mval.ID == toolId)
                                            {
                                                ArrowheadProperty ap = mval.property as ArrowheadProperty;
                                                lar.arrowtype = (int)ap.pArrowType;
                                                lar.linecolor = ap.pArrowColor;
                                                lar.linewidth = ap.pArrowWidth;
                                                lar.linetype = 0;
                                                if (lar.arrowtype == 4 || lar.arrowtype == 11)//图例和折线箭头用户不能修改线型，设置成粗线好看
                                                    lar.linewidth = 5;
                                                lar.bIsShadow = false;
                                                tmppataColor = lar.linecolor;
                                                break;
                                            }
                                        }
                                        if (GlobalRes.bIsUseInteractiveReturnLine && GlobalRes.currentUseInteractiveModualObject == null && GlobalRes.IsOpenMToolbox)
                                        {
                                            lar.linewidth = GlobalRes.CurrentMutualLineWidth;
                                            lar.linecolor = GlobalRes.CurrentMutualLineColor;
                                            lar.linetype = (int)(GlobalRes.CurrentMutualLineType);
                                            lar.arrowtype = GlobalRes.currentMutualToolSubId;
                                            if (lar.arrowtype == 4)
                                                lar.linewidth = GlobalRes.CurrentMutualLineWidth;
                                            tmppataColor = lar.linecolor;
                                        }
                                    }
                                    if (toolId == "RENVOFEN_MICAPS3_INTERACTIVE_CaoXian" || toolId == "RENVOFEN_MICAPS3_INTERACTIVE_PolygonLine")
                                    {
                                        foreach (SymbolButton mval in GlobalRes.AllMutualButtons)
                                        {
                                            if (mval.ID == toolId)
                                            {
                                                LineProperty lineprop = mval.property as LineProperty;
                                                if (lineprop == null) break;
                                                lsp.linecolor = lineprop.pLineColor;
                                                lsp.linetype = (LineType)lineprop.pLineType;
                                                lsp.linewidth = lineprop.pLineWidth;
                                                lsp.bIsShadow = false;
                                                if (GlobalRes.bIsUseInteractiveReturnLine)
                                                {
                                                    lsp.linewidth = GlobalRes.CurrentMutualLineWidth;
                                                    lsp.linecolor = GlobalRes.CurrentMutualLineColor;
                                                    lsp.linetype = GlobalRes.CurrentMutualLineType;
                                                }
                                                tmppataColor = lsp.linecolor;
                                            }
                                        }
                                    }
                                    if (toolId.Contains("FengM") || toolId.Contains("ShuangDongXian") || toolId.Contains("WenDuXian"))//风杆特殊
                                    {
                                        foreach (SymbolButton mval in GlobalRes.AllMutualButtons)
                                        {
                                            if (mval.ID == toolId)
                                            {
                                                LinewidthProperty wp = mval.property as LinewidthProperty;
                                                lsp.linewidth = wp.pLineWidth;
                                            }
                                        }
                                    }
                                    if (toolId.Contains("Strong") || toolId.Contains("ShuangShiXian"))//加粗类型的属性值得设定
                                    {
                                        foreach (SymbolButton mval in GlobalRes.AllMutualButtons)
                                        {
                                            if (mval.ID == toolId)
                                            {
                                                LinePropertySM lpsm = mval.property as LinePropertySM;
                                                if (lpsm == null) break;
                                                lsp.linecolor = lpsm.pLineColor;
                                                lsp.linewidth = lpsm.pLineWidth;
                                                tmppataColor = lsp.linecolor;
                                            }
                                        }
                                    }
                                    if (GlobalRes.bIsUseInteractiveReturnLine && GlobalRes.currentUseInteractiveModualObject == null && GlobalRes.IsOpenMToolbox)
                                    {
                                        lsp.linewidth = GlobalRes.CurrentMutualLineWidth;
                                        lsp.linecolor = GlobalRes.CurrentMutualLineColor;
                                        lsp.linetype = GlobalRes.CurrentMutualLineType;
                                        tmppataColor = lsp.linecolor;
                                    }
                                    #endregion
                                    // The stored drawing coordinates feed the spline directly; the
                                    // cursor position is not added here.
                                    ptt = new PointF[GlobalLineSymbol.MousePool.count];
                                    for (int i = 0; i < GlobalLineSymbol.MousePool.count; i++)
                                    {
                                        ptt[i].X = GlobalLineSymbol.MousePool.xx[i];
                                        ptt[i].Y = GlobalLineSymbol.MousePool.yy[i];
                                    }
                                    // The smoothing level is computed only if no preview has set
                                    // it yet.
                                    if (GlobalLineSymbol.MousePool.count > 1 && ismooth == 0)
                                    {
                                        ismooth = 3;
                                        float disBtTwoPoints = GlobalRes.Distance(ptt[0], ptt[1]) * map.ScalefX;
                                        if (disBtTwoPoints > 50 && disBtTwoPoints <= 300)
                                        {
                                            ismooth = 6;
                                        }
                                        else if (disBtTwoPoints > 300 && disBtTwoPoints <= 500)
                                        {
                                            ismooth = 10;
                                        }
                                        else if (disBtTwoPoints > 500)
                                        {
                                            ismooth = (int)(disBtTwoPoints / 50);
                                        }
                                    }
                                    if (!toolId.Contains("PolygonLine"))
                                    {
                                        pt = GlobalRes.Spline3(GlobalLineSymbol.MousePool.count, ptt,//样条曲线光滑
                                         0, GlobalLineSymbol.MousePool.count - 1, ismooth, ref outnum);
                                    }
                                    else
                                    {
                                        outnum = GlobalLineSymbol.MousePool.count;
                                        pt = ptt;
                                    }
                                    ocis = new PointF[outnum];
                                    // The pool is emptied before building the item, so the next
                                    // press starts a new line.
                                    GlobalLineSymbol.MousePool.count = 0;
                                    oldoutnum = 0;
                                    for (int i = 0; i < outnum; i++)
                                    {
                                        map.RevMemTY(pt[i].X, pt[i].Y, ref xmem1, ref ymem1);
                                        if (xmem1 < 0) xmem1 += 360;
                                        ocis[i].X = xmem1;
                                        ocis[i].Y = ymem1;
                                    }
                                    pt = null;
                                    C_LineSymbol cis = new C_LineSymbol();
                                    cis.data = ocis;
                                    cis.map = map;

                                    PointF[] ptor = new PointF[1];//增加标注属性
                                    ptor[0].X = ocis[0].X;
                                    ptor[0].Y = ocis[0].Y;
                                    cis.strdata = ptor;
                                    cis.StrColor = tmppataColor;
                                    cis.StrptNum = 0;

                                    cis.GlobalMicapsID = toolId;
                                    cis.type = 1;
                                    // dataProperty is reset and then chosen by the same precedence
                                    // as in the digital-board finish.
                                    cis.dataProperty = null;
                                    cis.StrptNum = 0;

                                    cis.MYOBJ = MYOBJ;
                                    cis.dataProperty = lsp;
                                    if (toolId == "RENVOFEN_MICAPS3_INTERACTIVE_FillArea")
                                        cis.dataProperty = lfa;
                                    if (toolId == "RENVOFEN_MICAPS3_INTERACTIVE_Arrowhead")
                                        cis.dataProperty = lar;
                                    if (toolId.Contains("FengM") || toolId.Contains("Xian") || toolId.Contains("Strong"))
                                        cis.dataProperty = lsp;
                                    if (GlobalRes.bIsUseInteractiveReturnLine)
                                    {
                                        cis.strObjSubjectName = GlobalRes.strObjSubjectName;
                                        if (GlobalRes.currentUseInteractiveModualObject != null)
                                            cis.MYOBJ = GlobalRes.currentUseInteractiveModualObject;
                                    }
                                    //加标注属性
                                    if (toolId == "RENVOFEN_MICAPS3_INTERACTIVE_CaoXian" || toolId.Contains("GanShiShe"))
                                    {
                                        if (GlobalRes.bIsUseInteractiveReturnLine && GlobalRes.currentUseInteractiveModualObject == null && GlobalRes.IsOpenMToolbox)
                                        {
                                            if (GlobalRes.currentMutualToolSubId >= 1 && GlobalRes.currentMutualToolSubId <= 6)
                                            {
                                                string[] strs = { "1000", "925", "850", "700", "500", "200" };
                                                cis.StrLabel = strs[GlobalRes.currentMutualToolSubId - 1];//设置标注属性
                                                cis.StrptNum = 1;
                                            }
                                        }
                                    }
                                    GlobalUndo.FireOperationCompleted(chartSerialNo, items, cutList,
                                                           an, cis, null, GlobalUndo.OperationType.Add);
                                    GlobalRes.CurrentInteractiveLinePt = ocis;
                                    if (GlobalRes.bIsUseInteractiveReturnLine && GlobalRes.currentUseInteractiveModualObject != null)
                                        GlobalRes.currentUseInteractiveModualObject.AfterUseEditLineSelected();

                                    map.ViewWidget.RefreshPainter();
                                    ptt = null;
                                    return;
                                }
                            // Mouse move: redraws the rubber band from the clicked points to the
                            // cursor with XOR.
                            default:
                                {
                                    // After the 5000-point cap the preview is frozen until the
                                    // next click finishes the line.
                                    if (endflag) return;//维持当前状态不动
                                    if (statusId != 5) return;
                                    GLGraphics pDCTmp1 = map.ViewWidget.GetGraphic();
                                    if (GlobalLineSymbol.MousePool.count < 1 || pDCTmp1.GroupID != GlobalRes.currentActiveWindow)
                                        return;
                                    // Digital-board strokes draw their own segments, so no rubber
                                    // band is shown.
                                    if (GlobalRes.IsUseDigitalboard) return;
                                    if (!GlobalRes.IndividualViewCard)
                                        pDC2.Flush();
                                    PointF[] ptsp = new PointF[GlobalLineSymbol.MousePool.count + 1];
                                    for (int i = 0; i < GlobalLineSymbol.MousePool.count; i++)
                                    {
                                        ptsp[i].X = GlobalLineSymbol.MousePool.xx[i];
                                        ptsp[i].Y = GlobalLineSymbol.MousePool.yy[i];
                                    }
                                    map.RevScrTY(x, y, out xmem1, out ymem1);
                                    map.MemTY(xmem1, ymem1, out xmem, out ymem);
                                    ptsp[GlobalLineSymbol.MousePool.count].X = xmem;
                                    ptsp[GlobalLineSymbol.MousePool.count].Y = ymem;
                                    if (GlobalLineSymbol.MousePool.count > 1 && ismooth == 0)
                                    {
                                        ismooth = 3;
                                        float disBtTwoPoints = GlobalRes.Distance(ptsp[0], ptsp[1]) * map.ScalefX;
                                        if (disBtTwoPoints > 50 && disBtTwoPoints <= 300)
                                        {
                                            ismooth = 6;
                                        }
                                        else if (disBtTwoPoints > 300 && disBtTwoPoints <= 500)
                                        {
                                            ismooth = 10;
                                        }
                                        else if (disBtTwoPoints > 500)
                                        {
                                            ismooth = (int)(disBtTwoPoints / 50);
                                        }
                                    }
                                    else if (GlobalLineSymbol.MousePool.count >= 2 && ismooth != 0)
                                    {
                                        float disBtTwoPoints = GlobalRes.Distance(ptsp[GlobalLineSymbol.MousePool.count], ptsp[GlobalLineSymbol.MousePool.count - 1]) * map.ScalefX;
                                        if (disBtTwoPoints > 50 && disBtTwoPoints <= 300 && ismooth < 6)
                                        {
                                            ismooth = 6;
                                        }
                                        else if (disBtTwoPoints > 300 && disBtTwoPoints <= 500 && ismooth < 10)
                                        {
                                            ismooth = 10;
                                        }
                                        else if (disBtTwoPoints > 500 && ismooth < (int)(disBtTwoPoints / 50))
                                        {
                                            ismooth = (int)(disBtTwoPoints / 50);
                                        }
                                    }
                                    if (GlobalLineSymbol.MousePool.count <= 1)
                                    {
                                        ptt = new PointF[2];
                                        outnum = 2;
                                        ptt[0].X = ptsp[0].X;
                                        ptt[0].Y = ptsp[0].Y;
                                        ptt[1].X = xmem;
                                        ptt[1].Y = ymem;
                                    }
                                    else if (!toolId.Contains("PolygonLine"))
                                    {
                                        ptt = GlobalRes.Spline3(GlobalLineSymbol.MousePool.count + 1, ptsp,//样条曲线光滑
                                     0, GlobalLineSymbol.MousePool.count, ismooth, ref outnum);
                                    }
                                    else
                                    {
                                        outnum = ptsp.Length;
                                        ptt = ptsp;
                                    }
                                    if (!GlobalRes.IndividualViewCard)
                                        gl.Disable(gl.GL_BLEND);
                                    gl.Color3f(1, 0, 0);
                                    gl.Enable(gl.GL_COLOR_LOGIC_OP);
                                    gl.LogicOp(gl.GL_XOR);
                                    // The previous stroke is erased first so only one preview is
                                    // visible at a time.
                                    if (nummiddle != 0)
                                    {
                                        for (int i = 0; i < oldoutnum - 1; i++)
                                            pDC.DrawLine(Color.FromArgb(63, 255, 192), oldoutpt[i].X, oldoutpt[i].Y,
                                                oldoutpt[i + 1].X, oldoutpt[i + 1].Y, 1);
                                    }
                                    for (int i = 0; i < outnum - 1; i++)
                                    {
                                        pDC.DrawLine(Color.FromArgb(63, 255, 192), ptt[i].X, ptt[i].Y,
                                            ptt[i + 1].X, ptt[i + 1].Y, 1);
                                        if (outnum < 5000)
                                        {
                                            oldoutpt[i].X = ptt[i].X;
                                            oldoutpt[i].Y = ptt[i].Y;
                                        }
                                    }
                                    pDC.Flush();
                                    if (oldoutnum != 0 && nummiddle != 0)
                                        gl.LogicOp(gl.GL_COPY);
                                    gl.Disable(gl.GL_COLOR_LOGIC_OP);
                                    if (!GlobalRes.IndividualViewCard)
                                        if (GlobalRes.EnableBlend)
                                            gl.Enable(gl.GL_BLEND);
                                    // Reaching the cap sets endflag; the next left click jumps to
                                    // the right-click finish.
                                    if (outnum >= 5000)
                                    {
                                        endflag = true;
                                        return;
                                    }
                                    nummiddle = 1;
                                    oldoutpt[outnum - 1].X = ptt[outnum - 1].X;
                                    oldoutpt[outnum - 1].Y = ptt[outnum - 1].Y;
                                    oldoutnum = outnum;
                                    ptt = null;
                                    ptsp = null;
                                    redPen.Dispose();
                                    return;
                                }
                        }
                    }
                // Single-point weather symbols: left click places one at the cursor; right click
                // is used only by TaiFeng, to place one at a position entered in a dialog.
                case "RENVOFEN_MICAPS3_INTERACTIVE_XiaoYu":
                case "RENVOFEN_MICAPS3_INTERACTIVE_ZhongYu":
                case "RENVOFEN_MICAPS3_INTERACTIVE_DaYu":
                case "RENVOFEN_MICAPS3_INTERACTIVE_ZhenYu":
                case "RENVOFEN_MICAPS3_INTERACTIVE_QingDongYu":
                case "RENVOFEN_MICAPS3_INTERACTIVE_DongYu":
                case "RENVOFEN_MICAPS3_INTERACTIVE_YuXue":
                case "RENVOFEN_MICAPS3_INTERACTIVE_XiaoXue":
                case "RENVOFEN_MICAPS3_INTERACTIVE_ZhongXue":
                case "RENVOFEN_MICAPS3_INTERACTIVE_DaXue":
                case "RENVOFEN_MICAPS3_INTERACTIVE_BaoXue":
                case "RENVOFEN_MICAPS3_INTERACTIVE_ZhenXue":
                case "RENVOFEN_MICAPS3_INTERACTIVE_FuChen":
                case "RENVOFEN_MICAPS3_INTERACTIVE_YangSha":
                case "RENVOFEN_MICAPS3_INTERACTIVE_QiangShaBao":
                case "RENVOFEN_MICAPS3_INTERACTIVE_ShaBao":
                case "RENVOFEN_MICAPS3_INTERACTIVE_QingTian":
                case "RENVOFEN_MICAPS3_INTERACTIVE_DuoYun":
                case "RENVOFEN_MICAPS3_INTERACTIVE_YingTian":
                case "RENVOFEN_MICAPS3_INTERACTIVE_QingWu":
                case "RENVOFEN_MICAPS3_INTERACTIVE_Wu":
                case "RENVOFEN_MICAPS3_INTERACTIVE_LeiBao":
                case "RENVOFEN_MICAPS3_INTERACTIVE_BingBao":
                case "RENVOFEN_MICAPS3_INTERACTIVE_ShuangDong":
                case "RENVOFEN_MICAPS3_INTERACTIVE_XuanZhuanFeng":
                case "RENVOFEN_MICAPS3_INTERACTIVE_TaiFeng":
                case "RENVOFEN_MICAPS3_INTERACTIVE_WuFeng":
                case "RENVOFEN_MICAPS3_INTERACTIVE_BaoYu":
                case "RENVOFEN_MICAPS3_INTERACTIVE_DaBaoYu":
                case "RENVOFEN_MICAPS3_INTERACTIVE_TeDaBaoYu":
                case "RENVOFEN_MICAPS3_INTERACTIVE_PointSign":
                case "RENVOFEN_MICAPS3_INTERACTIVE_Yan":
                case "RENVOFEN_MICAPS3_INTERACTIVE_Mai":
                    switch (mouseId)
                    {
                        case 0:
                            {
                                if (statusId != 0) return;
                                C_SurfacePlotSymbol cis2 = new C_SurfacePlotSymbol();
                                cis2.GlobalMicapsID = toolId;
                                map.RevScrTY(x, y, out xmem, out ymem);
                                PointF[] ptt = new PointF[1];
                                ptt[0].X = xmem;
                                ptt[0].Y = ymem;
                                cis2.data = ptt;
                                cis2.map = map;
                                cis2.type = 0;
                                // kind 0 unless a PointSign button gives another form.
                                cis2.kind = 0;
                                cis2.dataProperty = null;
                                LineSimpleProp lsp = new LineSimpleProp();
                                // Base colour for these symbols, then overrides by tool name; a
                                // later match wins, and no name matches two of them.
                                lsp.linecolor = Color.FromArgb(92, 170, 232);
                                lsp.linetype = LineType.LT_SOLID;
                                lsp.linewidth = 2;
                                lsp.bIsShadow = true;
                                if (toolId == "RENVOFEN_MICAPS3_INTERACTIVE_LeiBao" || toolId == "RENVOFEN_MICAPS3_INTERACTIVE_TaiFeng")
                                {
                                    lsp.linecolor = Color.FromArgb(253, 22, 11);
                                }
                                if (toolId == "RENVOFEN_MICAPS3_INTERACTIVE_Wu" || toolId == "RENVOFEN_MICAPS3_INTERACTIVE_QingWu")
                                {
                                    lsp.linecolor = Color.FromArgb(255, 128, 00);
                                }
                                // Every id containing Xue gets the same colour.
                                if (toolId.Contains("Xue"))
                                {
                                    lsp.linecolor = Color.FromArgb(02, 221, 0);
                                }
                                if (toolId.Contains("XuanZhuanFeng") || toolId.Contains("WuFeng"))
                                {
                                    lsp.linecolor = Color.FromArgb(248, 182, 7);
                                }
                                cis2.dataProperty = lsp;
                                // PointSign takes its shape from the button's SignForm as the
                                // kind.
                                if (toolId == "RENVOFEN_MICAPS3_INTERACTIVE_PointSign")
                                {
                                    foreach (SymbolButton mval in GlobalRes.AllMutualButtons)
                                    {
                                        if (mval.ID == toolId)
                                        {
                                            PointSignProperty psp = mval.property as PointSignProperty;
                                            cis2.kind = (int)psp.SignForm;
                                            break;
                                        }
                                    }
                                }
                                cis2.MYOBJ = MYOBJ;
                                GlobalUndo.FireOperationCompleted(chartSerialNo, items, cutList,
                                                  an, cis2, null, GlobalUndo.OperationType.Add);

                                map.ViewWidget.GetGraphic();
                                map.ViewWidget.RefreshPainter();
                                return;
                            }
                        case 2:
                            {
                                // Right click places only TaiFeng symbols; other tools ignore it.
                                if (!toolId.Contains("RENVOFEN_MICAPS3_INTERACTIVE_TaiFeng"))
                                    return;
                                if (statusId != 0) return;
                                GlobalRes.bSelConOk = false;
                                map.RevScrTY(x, y, out xmem, out ymem);
                                // The dialog starts from the clicked position; tfflag tells
                                // whether the user confirmed, and the position comes from the
                                // dialog's tforlon/tforlat.
                                tfOrientation tform = new tfOrientation(xmem, ymem);
                                tform.TopLevel = true;
                                tform.BringToFront();
                                tform.ShowDialog();
                                if (tform.tfflag)
                                {
                                    xmem = tform.tforlon;
                                    ymem = tform.tforlat;
                                    C_SurfacePlotSymbol cis2 = new C_SurfacePlotSymbol();
                                    cis2.GlobalMicapsID = toolId;
                                    PointF[] ptt = new PointF[1];
                                    ptt[0].X = xmem;
                                    ptt[0].Y = ymem;
                                    cis2.data = ptt;
                                    cis2.map = map;
                                    cis2.type = 0;
                                    LineSimpleProp lsp = new LineSimpleProp();
                                    lsp.linecolor = Color.FromArgb(253, 22, 11);
                                    lsp.linetype = LineType.LT_SOLID;
                                    lsp.linewidth = 2;
                                    lsp.bIsShadow = true;
                                    cis2.dataProperty = lsp;
                                    cis2.MYOBJ = MYOBJ;
                                    GLGraphics pDC3 = map.ViewWidget.GetGraphic();
                                    // The symbol is drawn once right away, before it is added and
                                    // the map repainted.
                                    cis2.Draw(pDC3, true);
                                    GlobalUndo.FireOperationCompleted(chartSerialNo, items, cutList,
                                                      an, cis2, null, GlobalUndo.OperationType.Add);
                                    map.ViewWidget.RefreshPainter();
                                }
                                tform.Dispose();
                                return;
                            }
                        default:
                            return;
                    }
                // Wind symbols need two clicks: the first fixes the position, the second sets the
                // direction. The mouse move between them shows a rubber band labelled with the
                // bearing.
                case "RENVOFEN_MICAPS3_INTERACTIVE_3Feng": //多个符号连续摆放
                case "RENVOFEN_MICAPS3_INTERACTIVE_4Feng":
                case "RENVOFEN_MICAPS3_INTERACTIVE_5Feng":
                case "RENVOFEN_MICAPS3_INTERACTIVE_6Feng":
                case "RENVOFEN_MICAPS3_INTERACTIVE_7Feng":
                case "RENVOFEN_MICAPS3_INTERACTIVE_8Feng":
                case "RENVOFEN_MICAPS3_INTERACTIVE_9Feng":
                case "RENVOFEN_MICAPS3_INTERACTIVE_10Feng":
                case "RENVOFEN_MICAPS3_INTERACTIVE_11Feng":
                case "RENVOFEN_MICAPS3_INTERACTIVE_12Feng":
                case "RENVOFEN_MICAPS3_INTERACTIVE_NUMFeng":
                    {
                        switch (mouseId)
                        {
                            case 0:
                                if (statusId != 0) return;
                                // A first click is one for a different tool or with an empty pool;
                                // it records the anchor and sets count to 1.
                                if (GlobalLineSymbol.MousePool.toolId != toolId || (GlobalLineSymbol.MousePool.toolId == toolId && GlobalLineSymbol.MousePool.count == 0))
                                {
                                    map.RevScrTY(x, y, out xmem, out ymem);
                                    //多个符号时，第一次画的符号，不带线，直接设置外部观察变量记录位置信息
                                    GlobalRes.stopTimerPaintsMap = true;
                                    GlobalLineSymbol.MousePool.count = 0;
                                    oldoutnum = 0;
                                    GlobalLineSymbol.MousePool.toolId = toolId;
                                    GlobalLineSymbol.MousePool.lon[GlobalLineSymbol.MousePool.count] = xmem;
                                    GlobalLineSymbol.MousePool.lat[GlobalLineSymbol.MousePool.count] = ymem;
                                    map.MemTY(GlobalLineSymbol.MousePool.lon[0], GlobalLineSymbol.MousePool.lat[0], out xtmp, out ytmp);
                                    GLGraphics g = map.ViewWidget.GetGraphic();
                                    // Small red circle of 3 pixels at the anchor, divided by
                                    // ScalefX into drawing units.
                                    g.DrawEllipse(System.Drawing.Color.Red, xtmp, ytmp, 3 / map.ScalefX, 3 / map.ScalefX);
                                    map.ViewWidget.RefreshPainter();
                                    GlobalLineSymbol.MousePool.count++;
                                    return;
                                }
                                else //计算风向符号角度，并画
                                {
                                    // Second click: the direction from the cursor position toward
                                    // the anchor, as given by ComputeWindAngle, is negated and
                                    // stored, truncated to an integer, in the second data point.
                                    GlobalRes.stopTimerPaintsMap = false;
                                    map.MemTY(GlobalLineSymbol.MousePool.lon[0], GlobalLineSymbol.MousePool.lat[0], out xtmp, out ytmp);
                                    map.RevScrTY(x, y, out xmem, out ymem);
                                    map.MemTY(xmem, ymem, out xmem1, out ymem1);
                                    float angTmp = ComputeWindAngle(xmem, ymem, GlobalLineSymbol.MousePool.lon[0], GlobalLineSymbol.MousePool.lat[0]);
                                    angTmp = -angTmp;
                                    GlobalLineSymbol.MousePool.count = 0;
                                    PointF[] pts = new PointF[2];
                                    pts[0].X = GlobalLineSymbol.MousePool.lon[0];
                                    pts[0].Y = GlobalLineSymbol.MousePool.lat[0];
                                    // Truncation toward zero: -123.7 is stored as -123.
                                    pts[1].X = (int)angTmp;
                                    // 32 is the fixed second value for every wind tool except
                                    // NUMFeng.
                                    pts[1].Y = 32;
                                    float hightValue = 0;
                                    if (toolId == "RENVOFEN_MICAPS3_INTERACTIVE_NUMFeng")
                                    {
                                        // NUMFeng asks for a value; an empty box converts to 0 and
                                        // non-numeric text throws. The value is clamped to 0 to
                                        // 198, so 250 becomes 198.
                                        string ss1 = ExInputBox.ShowInputBox("请输入风速值：", "", InputType.IT_NUMBER);
                                        hightValue = (float)Convert.ToDouble(ss1);
                                        if (hightValue < 0)
                                            hightValue = 0;
                                        if (hightValue > 198)
                                            hightValue = 198;
                                        pts[1].Y = hightValue;
                                    }
                                    C_SurfacePlotSymbol cis = new C_SurfacePlotSymbol();
                                    cis.GlobalMicapsID = toolId;
                                    cis.data = pts;
                                    cis.map = map;
                                    cis.type = 0;
                                    LineSimpleProp lsp = new LineSimpleProp();
                                    lsp.linecolor = Color.FromArgb(248, 182, 7);
                                    lsp.linetype = LineType.LT_SOLID;
                                    lsp.linewidth = 2;
                                    lsp.bIsShadow = true;
                                    cis.dataProperty = lsp;
                                    cis.MYOBJ = MYOBJ;
                                    GLGraphics pDC3 = map.ViewWidget.GetGraphic();
                                    GlobalUndo.FireOperationCompleted(chartSerialNo, items, cutList,
                                                              an, cis, null, GlobalUndo.OperationType.Add);
                                    map.ViewWidget.RefreshPainter();
                                }
                                return;
                            // Right click: with no anchor it only resets the pool for this tool.
                            // With an anchor it adds a wind symbol like the left click, but stores
                            // the angle without negation and always uses 32.
                            case 2: //做图例符号
                                if (GlobalLineSymbol.MousePool.toolId != toolId || (GlobalLineSymbol.MousePool.toolId == toolId && GlobalLineSymbol.MousePool.count == 0))
                                {
                                    GlobalRes.stopTimerPaintsMap = true;
                                    GlobalLineSymbol.MousePool.count = 0;
                                    GlobalLineSymbol.MousePool.toolId = toolId;
                                }
                                else
                                {
                                    GlobalRes.stopTimerPaintsMap = false;
                                    map.RevScrTY(x, y, out xmem, out ymem);
                                    float angTmp = ComputeWindAngle(xmem, ymem, GlobalLineSymbol.MousePool.lon[0], GlobalLineSymbol.MousePool.lat[0]);
                                    GlobalLineSymbol.MousePool.count = 0;
                                    PointF[] pts = new PointF[2];
                                    pts[0].X = GlobalLineSymbol.MousePool.lon[0];
                                    pts[0].Y = GlobalLineSymbol.MousePool.lat[0];
                                    pts[1].X = (int)angTmp;
                                    pts[1].Y = 32;
                                    C_SurfacePlotSymbol cis = new C_SurfacePlotSymbol();
                                    cis.GlobalMicapsID = toolId;
                                    cis.data = pts;
                                    cis.map = map;
                                    cis.type = 0;
                                    LineSimpleProp lsp = new LineSimpleProp();
                                    lsp.linecolor = Color.FromArgb(248, 182, 7);
                                    lsp.linetype = LineType.LT_SOLID;
                                    lsp.linewidth = 2;
                                    lsp.bIsShadow = true;
                                    cis.dataProperty = lsp;
                                    cis.MYOBJ = MYOBJ;
                                    GlobalUndo.FireOperationCompleted(chartSerialNo, items, cutList,
                                                              an, cis, null, GlobalUndo.OperationType.Add);
                                    map.ViewWidget.RefreshPainter();
                                }
                                GlobalRes.bSelConOk = false;
                                return;
                            // Rubber band between the two clicks, drawn with XOR.
                            case 3:  // mouse move
                                {
                                    if (statusId != 5) return;
                                    // Only when exactly the anchor point is in the pool.
                                    if (GlobalLineSymbol.MousePool.count != 1)
                                        return;

                                    GLGraphics draw = map.ViewWidget.GetGraphic();
                                    if (!GlobalRes.IndividualViewCard)
                                        draw.Flush();
                                    map.MemTY(GlobalLineSymbol.MousePool.lon[0], GlobalLineSymbol.MousePool.lat[0], out xtmp, out ytmp);
                                    map.RevScrTY(x, y, out xmem, out ymem);
                                    map.MemTY(xmem, ymem, out xmem1, out ymem1);
                                    draw.DrawEllipse(System.Drawing.Color.Red, xtmp, ytmp, 3 / map.ScalefX, 3 / map.ScalefX);

                                    // oldoutpt slots: 0 and 1 hold the old and new cursor in
                                    // drawing coordinates, 2 and 3 hold them as map positions, so
                                    // each step can erase the previous line and label by drawing
                                    // them again.
                                    oldoutpt[1].X = xmem1;
                                    oldoutpt[1].Y = ymem1;
                                    oldoutpt[3].X = xmem;
                                    oldoutpt[3].Y = ymem;
                                    if (!GlobalRes.IndividualViewCard)
                                        gl.Disable(gl.GL_BLEND);
                                    gl.Color3f(1, 0, 0);
                                    gl.Enable(gl.GL_COLOR_LOGIC_OP);
                                    gl.LogicOp(gl.GL_XOR);

                                    // Pass 0 erases the previous line and label, pass 1 draws the
                                    // new ones.
                                    for (int i2 = 0; i2 < 2; i2++)
                                    {
                                        // Pass 0 is skipped on the first preview, when oldoutnum
                                        // is 0 and nothing is on screen yet.
                                        if (oldoutnum != 0 || i2 != 0)
                                        {
                                            draw.DrawLine(Color.FromArgb(63, 255, 192), xtmp, ytmp, oldoutpt[i2].X, oldoutpt[i2].Y, 1);
                                            float angTmp = ComputeWindAngle(GlobalLineSymbol.MousePool.lon[0], GlobalLineSymbol.MousePool.lat[0], oldoutpt[i2 + 2].X, oldoutpt[i2 + 2].Y);
                                            // The bearing label is 180 minus ComputeWindAngle,
                                            // moved into 0 to 360: a result of 270 gives -90, then
                                            // 270.
                                            angTmp = 180 - angTmp;
                                            if (angTmp < 0) angTmp += 360;
                                            string angTmp1 = "N";
                                            int angTmp2 = (int)angTmp;
                                            // Multiples of 45 get a one- or two-letter name; every
                                            // angle between two of them gets one three-letter name
                                            // for the whole gap: 30 shows NNE, 45 NE, 60 ENE.
                                            if (angTmp2 == 0)
                                                angTmp1 = "N";
                                            else if (angTmp2 > 0 && angTmp2 < 45)
                                                angTmp1 = "NNE";
                                            else if (angTmp2 == 45)
                                                angTmp1 = "NE";
                                            else if (angTmp2 > 45 && angTmp2 < 90)
                                                angTmp1 = "ENE";
                                            else if (angTmp2 == 90)
                                                angTmp1 = "E";
                                            else if (angTmp2 > 90 && angTmp2 < 135)
                                                angTmp1 = "ESE";
                                            else if (angTmp2 == 135)
                                                angTmp1 = "SE";
                                            else if (angTmp2 > 135 && angTmp2 < 180)
                                                angTmp1 = "SSE";
                                            else if (angTmp2 == 180)
                                                angTmp1 = "S";
                                            else if (angTmp2 > 180 && angTmp2 < 225)
                                                angTmp1 = "SSW";
                                            else if (angTmp2 == 225)
                                                angTmp1 = "SW";
                                            else if (angTmp2 > 225 && angTmp2 < 270)
                                                angTmp1 = "WSW";
                                            else if (angTmp2 == 270)
                                                angTmp1 = "W";
                                            else if (angTmp2 > 270 && angTmp2 < 315)
                                                angTmp1 = "WNW";
                                            else if (angTmp2 == 315)
                                                angTmp1 = "NW";
                                            else
                                                angTmp1 = "NNW";
                                            System.Drawing.Font font1 = new System.Drawing.Font("黑体", 10, System.Drawing.FontStyle.Bold);
                                            draw.MeasureString((int)angTmp + "°/" + angTmp1, font1);
                                            // The label is drawn at the cursor in the same XOR
                                            // mode, so the next pass 0 erases it.
                                            draw.DrawString((int)angTmp + "°/" + angTmp1, font1, new SolidBrushs(System.Drawing.Color.FromArgb(63, 255, 192)), new PointF(oldoutpt[i2].X, oldoutpt[i2].Y),
                                                GLFont.AlignType.ALIGN_LEFT);
                                            font1.Dispose();
                                        }
                                    }
                                    // The new cursor becomes the old one for the next erase, and
                                    // oldoutnum 1 marks that an old line is on screen.
                                    oldoutpt[0].X = xmem1;
                                    oldoutpt[0].Y = ymem1;
                                    oldoutpt[2].X = xmem;
                                    oldoutpt[2].Y = ymem;
                                    oldoutnum = 1;
                                    draw.Flush();
                                    if (oldoutnum != 0)
                                        gl.LogicOp(gl.GL_COPY);
                                    gl.Disable(gl.GL_COLOR_LOGIC_OP);
                                    if (!GlobalRes.IndividualViewCard)
                                        if (GlobalRes.EnableBlend)
                                            gl.Enable(gl.GL_BLEND);
                                    return;
                                }
                            default:
                                return;
                        }
                    }
                case "RENVOFEN_MICAPS3_INTERACTIVE_Legend":
                    // The Legend tool takes no mouse input here.
                    return;
                case "RENVOFEN_MICAPS3_MAIN_PAN":
                    // Pan falls through to the pool reset and repaint, dropping any unfinished
                    // line or wind anchor.
                    break;
                default:
                    return;
            }
            // Only the pan tool reaches these lines; every other case returns earlier.
            GlobalLineSymbol.MousePool.count = 0;
            map.ViewWidget.RefreshPainter();
        }

        private void ModifyLineInput(int mouseId, int statusId, int KEYStatus, int x, int y, string toolId)
        {
            // Reshapes an existing line. The first left press picks a line; each further press
            // adds a point of the new course, with clicks within 5 pixels of the previous one
            // ignored. A right click (or digital-board release) hands the points to
            // GlobalLineSymbol.ModifyOneContour and replaces the picked line with the result
            // through a Modify operation.
            float xmem;//地理坐标
            float ymem;
            map.RevScrTY(x, y, out xmem, out ymem);
            float xtmp = 0, ytmp = 0;
            GLGraphics pDC11 = map.ViewWidget.GetGraphic();
            GLGraphics pDC2 = map.ViewWidget.GetGraphic();
            GLGraphics pDC1 = map.ViewWidget.GetGraphic();
            System.Drawing.Pen redPen = new System.Drawing.Pen(new System.Drawing.SolidBrush(System.Drawing.Color.Red), 1);
            int i;
            C_InteractiveSymbol_Base tmpObj;
            switch (mouseId)
            {
                case 0:
                    switch (statusId)
                    {
                        case 0://鼠标左键按下，判断是否已经按下了（已经开始操作）
                            // A tool switch discards pool points from the previous tool.
                            if (GlobalLineSymbol.MousePool.toolId != toolId)
                            {
                                GlobalLineSymbol.MousePool.count = 0;
                                GlobalLineSymbol.MousePool.toolId = toolId;
                            }
                            // Pick phase: the first line-type item (type 1) under the cursor is
                            // remembered in PickCis and PickConOk becomes 2.
                            if (GlobalRes.PickConOk == 0)
                            {
                                GlobalLineSymbol.MousePool.count = 0;
                                for (i = 0; i < this.items.Count; i++)
                                {
                                    tmpObj = this.items[i] as C_InteractiveSymbol_Base;
                                    if (tmpObj.type == 1 && tmpObj.Selected(pDC2, xmem, ymem, x, y)) //pick the line
                                    {
                                        if (GlobalRes.IsUseDigitalboard) shouldPaint = true;
                                        GlobalRes.PickConOk = 2;
                                        PickCis = this.items[i] as C_LineSymbol;
                                        GlobalRes.CurrentInteractiveLinePt = (PointF[])PickCis.data;
                                        // The pick position becomes the reference for the 5-pixel
                                        // check on the next press.
                                        xtmpold = x;
                                        ytmpold = y;
                                        map.RevScrTY(x, y, out xtmp, out ytmp);
                                        // The pick point is written at index 0 and again at index
                                        // 1, with count 1, so the first added segment starts from
                                        // the pick point.
                                        GlobalLineSymbol.MousePool.lon[0] = xtmp;
                                        GlobalLineSymbol.MousePool.lat[0] = ytmp;
                                        GlobalLineSymbol.MousePool.points[0].X = x;
                                        GlobalLineSymbol.MousePool.points[0].Y = y;
                                        GlobalLineSymbol.MousePool.count++;
                                        GlobalLineSymbol.MousePool.lon[GlobalLineSymbol.MousePool.count] = xtmp;
                                        GlobalLineSymbol.MousePool.lat[GlobalLineSymbol.MousePool.count] = ytmp;
                                        GlobalLineSymbol.MousePool.points[GlobalLineSymbol.MousePool.count].X = x;
                                        GlobalLineSymbol.MousePool.points[GlobalLineSymbol.MousePool.count].Y = y;
                                        map.MemTY(GlobalLineSymbol.MousePool.lon[1], GlobalLineSymbol.MousePool.lat[1], out xmem, out ymem);
                                        GlobalLineSymbol.MousePool.xx[0] = xmem;
                                        GlobalLineSymbol.MousePool.yy[0] = ymem;
                                        GlobalLineSymbol.MousePool.xx[GlobalLineSymbol.MousePool.count] = xmem;
                                        GlobalLineSymbol.MousePool.yy[GlobalLineSymbol.MousePool.count] = ymem;
                                        if (!GlobalRes.IsUseDigitalboard)
                                            MarkPoint(pDC2, redPen, xmem, ymem);
                                        break;
                                    }
                                }
                                // A press that hits no line leaves PickConOk at 0, so the next
                                // press tries to pick again.
                                break;
                            }
                            else if (GlobalRes.PickConOk == 2)
                            {
                                // Drawing phase: the new point is appended first and removed again
                                // if it counts as a repeat.
                                map.RevScrTY(x, y, out xtmp, out ytmp);
                                GlobalLineSymbol.MousePool.count++;
                                GlobalLineSymbol.MousePool.lon[GlobalLineSymbol.MousePool.count] = xtmp;
                                GlobalLineSymbol.MousePool.lat[GlobalLineSymbol.MousePool.count] = ytmp;
                                if (GlobalLineSymbol.MousePool.count > 1)
                                {
                                    // A press within 5 pixels in both axes of the last accepted
                                    // one is dropped: after (100,100), a press at (103,98) is
                                    // ignored, one at (106,100) is kept.
                                    if (Math.Abs(xtmpold - x) < 5 && Math.Abs(ytmpold - y) < 5) //鼠标跳跃了
                                    {
                                        GlobalLineSymbol.MousePool.count--;
                                        break;
                                    }
                                    else
                                    {
                                        xtmpold = x;
                                        ytmpold = y;
                                    }
                                }
                                if (!GlobalRes.IndividualViewCard)
                                    pDC11.Flush();
                                // Only the segment to the newest point is drawn; earlier ones are
                                // already on screen.
                                int i1 = GlobalLineSymbol.MousePool.count - 1;
                                if (i1 < 1) i1 = 1;//还没经过一次左键按下
                                for (; i1 < GlobalLineSymbol.MousePool.count; i1++)
                                {
                                    map.MemTY(GlobalLineSymbol.MousePool.lon[i1], GlobalLineSymbol.MousePool.lat[i1], out xmem, out ymem);
                                    map.MemTY(GlobalLineSymbol.MousePool.lon[i1 + 1], GlobalLineSymbol.MousePool.lat[i1 + 1], out xtmp, out ytmp);
                                    pDC2.DrawLine(redPen.Color, xmem, ymem, xtmp, ytmp, 1);
                                    MarkPoint(pDC2, redPen, xtmp, ytmp);
                                }
                                break;
                            }
                            break;
                        case 3:
                        case 5:
                            // Digital-board drag: points are appended and drawn as they come,
                            // without the 5-pixel check.
                            if (!GlobalRes.IsUseDigitalboard || !shouldPaint) break;
                            if (!GlobalRes.IndividualViewCard)
                                pDC11.Flush();
                            GlobalLineSymbol.MousePool.count++;
                            GlobalLineSymbol.MousePool.points[GlobalLineSymbol.MousePool.count].X = x;
                            GlobalLineSymbol.MousePool.points[GlobalLineSymbol.MousePool.count].Y = y;
                            map.RevScrTY(x, y, out xmem, out ymem);
                            GlobalLineSymbol.MousePool.lon[GlobalLineSymbol.MousePool.count] = xmem;
                            GlobalLineSymbol.MousePool.lat[GlobalLineSymbol.MousePool.count] = ymem;
                            map.MemTY(GlobalLineSymbol.MousePool.lon[GlobalLineSymbol.MousePool.count],
                                GlobalLineSymbol.MousePool.lat[GlobalLineSymbol.MousePool.count],
                                out xtmp, out ytmp);
                            GlobalLineSymbol.MousePool.xx[GlobalLineSymbol.MousePool.count] = xtmp;
                            GlobalLineSymbol.MousePool.yy[GlobalLineSymbol.MousePool.count] = ytmp;
                            if (GlobalLineSymbol.MousePool.count > 1)
                                pDC11.DrawLine(System.Drawing.Color.Red, GlobalLineSymbol.MousePool.xx[GlobalLineSymbol.MousePool.count], GlobalLineSymbol.MousePool.yy[GlobalLineSymbol.MousePool.count],
                                GlobalLineSymbol.MousePool.xx[GlobalLineSymbol.MousePool.count - 1], GlobalLineSymbol.MousePool.yy[GlobalLineSymbol.MousePool.count - 1], 1);
                            pDC11.Flush();
                            pDC11.Dispose();
                            // At 2500 points the stroke is finished as if released.
                            if (GlobalLineSymbol.MousePool.count < 2500) break;
                            goto case 1;
                        case 1:
                        case 2:
                            // Digital-board release: the stroke is thinned, stored back into the
                            // pool as map positions starting at index 1, and index 0 copies index
                            // 1, the same layout as a mouse-drawn path.
                            if (GlobalRes.IsUseDigitalboard && shouldPaint)
                            {
                                if (GlobalLineSymbol.MousePool.count <= 0) return;

                                PointF[] ptControl, ftmp;

                                GlobalRes.bSelConOk = false;
                                // Fewer than 3 points are dropped.
                                if (GlobalLineSymbol.MousePool.count < 3)
                                {
                                    GlobalLineSymbol.MousePool.count = 0;
                                    oldoutnum = 0;
                                }
                                else
                                {
                                    // count + 1 screen points are taken because index 0 holds the
                                    // pick point.
                                    ptControl = GetControlPoints(GlobalLineSymbol.MousePool.count + 1);
                                    ftmp = BuildPoints(GetPointsByN(ptControl, 11));//需要对线进行光滑处理
                                    for (int i1 = 0; i1 < ftmp.Length; i1++)
                                    {
                                        map.RevMemTY(ftmp[i1].X, ftmp[i1].Y, ref xtmp, ref ytmp);
                                        GlobalLineSymbol.MousePool.lat[i1 + 1] = ytmp;
                                        GlobalLineSymbol.MousePool.lon[i1 + 1] = xtmp;
                                    }
                                    GlobalLineSymbol.MousePool.lat[0] = GlobalLineSymbol.MousePool.lat[1];
                                    GlobalLineSymbol.MousePool.lon[0] = GlobalLineSymbol.MousePool.lon[1];
                                    GlobalLineSymbol.MousePool.count = ftmp.Length;
                                    oldoutnum = 0;
                                    GlobalRes.PickConOk = 0;
                                    GlobalRes.bSelConOk = false;
                                    if (GlobalLineSymbol.MousePool.count >= 3)
                                    {
                                        // PolygonLine items are passed with false and all others
                                        // with true.
                                        if (!PickCis.GlobalMicapsID.Contains("PolygonLine"))
                                        {
                                            GlobalLineSymbol.ModifyOneContour(map, PickCis, true);
                                        }
                                        else
                                        {
                                            GlobalLineSymbol.ModifyOneContour(map, PickCis, false);
                                        }
                                        GlobalLineSymbol.MousePool.count = 0;
                                        // The new shape is read from GlobalLineSymbol.PointNum and
                                        // ConPoint; zero points ends without any change.
                                        if (GlobalLineSymbol.PointNum == 0) return;

                                        // The replacement copies style, labels, owner and subject
                                        // from the picked line and takes only the new points.
                                        C_LineSymbol cis = new C_LineSymbol();
                                        cis.data = GlobalLineSymbol.ConPoint;
                                        cis.map = PickCis.map;
                                        cis.GlobalMicapsID = PickCis.GlobalMicapsID;
                                        cis.dataProperty = PickCis.dataProperty;
                                        cis.strdata = PickCis.strdata;
                                        cis.StrLabel = PickCis.StrLabel;
                                        cis.StrColor = PickCis.StrColor;
                                        cis.StrptNum = PickCis.StrptNum;
                                        cis.StrFont = PickCis.StrFont;
                                        cis.selected = false;
                                        cis.selectedLock = false;
                                        cis.type = PickCis.type;
                                        cis.MYOBJ = PickCis.MYOBJ;
                                        cis.strObjSubjectName = PickCis.strObjSubjectName;
                                        GlobalUndo.FireOperationCompleted(chartSerialNo, items, cutList,
                                                  an, cis, PickCis, GlobalUndo.OperationType.Modify);
                                        GlobalRes.CurrentInteractiveLinePt = GlobalLineSymbol.ConPoint;
                                        if (GlobalRes.bIsUseInteractiveReturnLine && GlobalRes.currentUseInteractiveModualObject != null)
                                            GlobalRes.currentUseInteractiveModualObject.AfterUseEditLineSelected();
                                        map.ViewWidget.RefreshPainter();
                                    }
                                    shouldPaint = false;
                                    GlobalLineSymbol.MousePool.count = 0;
                                }
                            }
                            break;
                    }
                    break;
                case 1:
                    break;
                // Right click: finishes with at least 2 pool points and always ends the pick, so a
                // right click right after a pick cancels it.
                case 2:
                    if (statusId == 0)
                    {
                        GlobalRes.PickConOk = 0;
                        GlobalRes.bSelConOk = false;
                        if (GlobalLineSymbol.MousePool.count >= 2)
                        {
                            if (!PickCis.GlobalMicapsID.Contains("PolygonLine"))
                            {
                                GlobalLineSymbol.ModifyOneContour(map, PickCis, true);
                            }
                            else
                            {
                                GlobalLineSymbol.ModifyOneContour(map, PickCis, false);
                            }
                            GlobalLineSymbol.MousePool.count = 0;
                            if (GlobalLineSymbol.PointNum == 0) return;

                            C_LineSymbol cis = new C_LineSymbol();
                            cis.data = GlobalLineSymbol.ConPoint;
                            cis.map = PickCis.map;
                            cis.GlobalMicapsID = PickCis.GlobalMicapsID;
                            cis.dataProperty = PickCis.dataProperty;
                            cis.type = PickCis.type;
                            cis.strdata = PickCis.strdata;
                            cis.StrColor = PickCis.StrColor;
                            cis.StrptNum = PickCis.StrptNum;
                            cis.StrFont = PickCis.StrFont;
                            cis.StrLabel = PickCis.StrLabel;
                            cis.selected = false;
                            cis.selectedLock = false;
                            cis.MYOBJ = PickCis.MYOBJ;
                            cis.strObjSubjectName = PickCis.strObjSubjectName;
                            GlobalUndo.FireOperationCompleted(chartSerialNo, items, cutList,
                                      an, cis, PickCis, GlobalUndo.OperationType.Modify);
                            GlobalRes.CurrentInteractiveLinePt = GlobalLineSymbol.ConPoint;
                            if (GlobalRes.bIsUseInteractiveReturnLine && GlobalRes.currentUseInteractiveModualObject != null)
                                GlobalRes.currentUseInteractiveModualObject.AfterUseEditLineSelected();
                            map.ViewWidget.RefreshPainter();
                        }
                        GlobalLineSymbol.MousePool.count = 0;
                    }
                    break;
                default:
                    // Hover while nothing is picked: the first line under the cursor is left
                    // highlighted, and the first later line still marked selected is unmarked and
                    // redrawn.
                    if (statusId == 5 && GlobalRes.PickConOk == 0)
                    {
                        bool bInSelect = false;
                        for (i = 0; i < this.items.Count; i++)
                        {
                            tmpObj = this.items[i] as C_InteractiveSymbol_Base;
                            if (toolId == "RENVOFEN_MICAPS3_INTERACTIVE_ISOLINEModify" && tmpObj.type == 1)
                            {
                                if (!bInSelect && tmpObj.Selected(pDC1, xmem, ymem, x, y))
                                {
                                    bInSelect = true;
                                }
                                else if (bInSelect && tmpObj.selected)
                                {
                                    tmpObj.selected = false;
                                    GlobalRes.bSelConOk = false;
                                    tmpObj.Draw(pDC1, true);
                                    pDC1.Flush();
                                    break;
                                }
                            }
                        }
                    }
                    break;
            }
            // The pen is disposed on every path of this method, since none returns early after
            // creating it apart from the PointNum check.
            redPen.Dispose();
        }

        private void ModifyLineLabelInput(int mouseId, int statusId, int KEYStatus, int x, int y, string toolId)
        {
            // Edits the label of a line. On left release over a line of type ShuangShiXian,
            // Arrowhead, Strong, CaoXian or PolygonLine, an input box prefilled with the current
            // label is shown and the line is replaced by a copy with the new label.
            float xmem;//地理坐标
            float ymem;
            map.RevScrTY(x, y, out xmem, out ymem);
            GLGraphics pDC11 = map.ViewWidget.GetGraphic();
            GLGraphics pDC2 = map.ViewWidget.GetGraphic();
            System.Drawing.SolidBrush bHollow = new System.Drawing.SolidBrush(System.Drawing.Color.Red);
            System.Drawing.Pen redPen = new System.Drawing.Pen(bHollow);
            switch (mouseId)
            {
                case 0:
                    switch (statusId)
                    {
                        // Status 1 is the only left-button phase handled, so one click makes one
                        // edit.
                        case 1:
                            if (GlobalLineSymbol.MousePool.toolId != toolId)
                            {
                                GlobalLineSymbol.MousePool.count = 0;
                                GlobalLineSymbol.MousePool.toolId = toolId;
                            }
                            if (GlobalRes.PickConOk == 0)
                            {
                                GlobalRes.bListExist1 = true;
                                GlobalLineSymbol.MousePool.count = 0;
                                bool xm = false;
                                for (int i = 0; i < this.items.Count; i++)
                                {
                                    C_InteractiveSymbol_Base tmpObj = this.items[i] as C_InteractiveSymbol_Base;
                                    if (tmpObj.type == 1 && tmpObj.Selected(pDC11, xmem, ymem, x, y))
                                    {
                                        PickCis = this.items[i] as C_LineSymbol;
                                        if (PickCis.GlobalMicapsID.Contains("ShuangShiXian") || PickCis.GlobalMicapsID.Contains("Arrowhead") || PickCis.GlobalMicapsID.Contains("Strong") || PickCis.GlobalMicapsID.Contains("CaoXian") || PickCis.GlobalMicapsID.Contains("PolygonLine"))
                                        {
                                            string ss;
                                            // The box starts empty when the line shows no label,
                                            // even if StrLabel holds text.
                                            if (PickCis.StrLabel == null || PickCis.StrLabel == "" || PickCis.StrptNum == 0)
                                                ss = ExInputBox.ShowInputBox("请输入线标注：", "", InputType.IT_TEXT);
                                            else
                                                ss = ExInputBox.ShowInputBox("请输入线标注：", PickCis.StrLabel, InputType.IT_TEXT);
                                            if (ss != null)
                                                ss = ss.Trim();
                                            string sstmp = ss;
                                            // Empty or unchanged input on an unlabelled line does
                                            // nothing, and an unchanged label on a non-arrow line
                                            // does nothing. Empty input on a labelled line clears
                                            // it (StrptNum 0); an unchanged label on an arrow
                                            // still moves the label.
                                            if (ss == null || ss == "" || ss.Equals(PickCis.StrLabel))
                                            {
                                                if (PickCis.StrptNum == 0) xm = true;
                                                else if (ss != null && ss != "" && ss.Equals(PickCis.StrLabel) && !PickCis.GlobalMicapsID.Contains("Arrowhead")) xm = true;
                                            }
                                            // The break leaves the item loop, so only the first
                                            // hit line is considered.
                                            if (xm) break;//与无标注本质一样
                                            ss = sstmp;
                                            GlobalRes.PickConOk = 0;
                                            GlobalRes.bSelConOk = false;
                                            C_LineSymbol cis1 = new C_LineSymbol();
                                            cis1.data = PickCis.data;
                                            cis1.map = PickCis.map;
                                            cis1.GlobalMicapsID = PickCis.GlobalMicapsID;
                                            cis1.dataProperty = PickCis.dataProperty;
                                            cis1.type = PickCis.type;
                                            cis1.strdata = PickCis.strdata;
                                            // Arrow labels are anchored at the click position
                                            // instead of the stored anchors.
                                            if (PickCis.GlobalMicapsID.Contains("Arrowhead"))
                                            {
                                                PointF[] ptt = new PointF[1];
                                                ptt[0].X = xmem;
                                                ptt[0].Y = ymem;
                                                cis1.strdata = ptt;
                                            }
                                            cis1.StrColor = PickCis.StrColor;
                                            cis1.StrptNum = 1;

                                            cis1.StrFont = PickCis.StrFont;
                                            // An empty label sets StrptNum 0, hiding the label
                                            // while keeping the line.
                                            if (ss == null || ss == "") { cis1.StrptNum = 0; }
                                            cis1.StrLabel = ss;
                                            cis1.GlobalMicapsID = PickCis.GlobalMicapsID;
                                            cis1.MYOBJ = PickCis.MYOBJ;
                                            cis1.strObjSubjectName = PickCis.strObjSubjectName;
                                            GlobalUndo.FireOperationCompleted(chartSerialNo, items, cutList,
                                             an, cis1, PickCis, GlobalUndo.OperationType.Modify);
                                            // The published points are the picked line's own
                                            // array; the copy shares it.
                                            GlobalRes.CurrentInteractiveLinePt = (PointF[])PickCis.data;
                                            if (GlobalRes.bIsUseInteractiveReturnLine && GlobalRes.currentUseInteractiveModualObject != null)
                                                GlobalRes.currentUseInteractiveModualObject.AfterUseEditLineSelected();
                                            map.ViewWidget.RefreshPainter();
                                            break;
                                        }
                                    }
                                }
                            }
                            break;
                        default:
                            break;
                    }
                    break;
                case 1:
                case 2:
                    break;
                default:
                    // Hover: the first line under the cursor stays highlighted, and the first
                    // later line still marked selected is unmarked and redrawn.
                    if (statusId == 5)
                    {
                        if (GlobalRes.PickConOk == 0)
                        {
                            bool bInSelect = false;
                            for (int i = 0; i < this.items.Count; i++)
                            {
                                C_InteractiveSymbol_Base tmpObj = this.items[i] as C_InteractiveSymbol_Base;
                                if (toolId.Contains("ISOLINEModifyLabel") && tmpObj.type == 1)
                                {
                                    if (!bInSelect && tmpObj.Selected(pDC2, xmem, ymem, x, y))
                                    {
                                        bInSelect = true;
                                        continue;
                                    }
                                    else if (bInSelect && tmpObj.selected)
                                    {
                                        tmpObj.selected = false;
                                        GlobalRes.bSelConOk = false;
                                        tmpObj.Draw(pDC2, true);
                                        pDC2.Flush();
                                        break;
                                    }
                                }
                            }
                        }
                    }
                    break;
            }
            redPen.Dispose();
            bHollow.Dispose();
        }

        //线显示方式命令设置
        private void ModifyLinePropInput(int mouseId, int statusId, int KEYStatus, int x, int y, string toolId)
        {
            // Restyles a line with one press: the first line under the cursor is replaced by a
            // copy whose width, colour, type or all three come from GlobalRes current line
            // settings, depending on the tool id. Only press and hover are handled; right click
            // and other statuses return.
            float xmem;//地理坐标
            float ymem;
            map.RevScrTY(x, y, out xmem, out ymem);
            map.ViewWidget.GetGraphic();
            GLGraphics pDC11 = map.ViewWidget.GetGraphic();
            GLGraphics pDC2 = map.ViewWidget.GetGraphic();
            switch (mouseId)
            {
                case 0:
                    switch (statusId)
                    {
                        case 0: //左键按下
                            // Clearing endflag means a capped preview from a drawing tool no
                            // longer forces a finish.
                            endflag = false;
                            if (GlobalLineSymbol.MousePool.toolId != toolId)
                            {
                                GlobalLineSymbol.MousePool.count = 0;
                                GlobalLineSymbol.MousePool.toolId = toolId;
                            }
                            if (GlobalRes.PickConOk == 0)
                            {
                                GlobalLineSymbol.MousePool.count = 0;
                                for (int i = 0; i < this.items.Count; i++)
                                {
                                    C_InteractiveSymbol_Base tmpObj = this.items[i] as C_InteractiveSymbol_Base;
                                    if (tmpObj.type == 1 && tmpObj.Selected(pDC11, xmem, ymem, x, y)) //pick the line
                                    {
                                        if (GlobalRes.IsUseDigitalboard) shouldPaint = true;
                                        GlobalRes.PickConOk = 2;
                                        PickCis = this.items[i] as C_LineSymbol;
                                        GlobalRes.CurrentInteractiveLinePt = (PointF[])PickCis.data;
                                        break;
                                    }
                                }
                                // The pick and the replacement happen in the same press, so
                                // PickConOk is 2 only briefly and is reset to 0 below.
                                if (GlobalRes.PickConOk == 2)
                                {
                                    C_LineSymbol cis = new C_LineSymbol();
                                    cis.data = PickCis.data;
                                    cis.map = PickCis.map;
                                    cis.GlobalMicapsID = PickCis.GlobalMicapsID;
                                    cis.dataProperty = PickCis.dataProperty;
                                    // Arrow lines get a new LineArrowhead with the old values, so
                                    // the old item's property stays unchanged for undo.
                                    if (cis.GlobalMicapsID.Contains("Arrowhead"))
                                    {
                                        LineArrowhead lar = new LineArrowhead();
                                        lar.arrowtype = ((LineArrowhead)PickCis.dataProperty).arrowtype;
                                        lar.bIsShadow = ((LineArrowhead)PickCis.dataProperty).bIsShadow;
                                        lar.linecolor = ((LineArrowhead)PickCis.dataProperty).linecolor;
                                        lar.linetype = ((LineArrowhead)PickCis.dataProperty).linetype;
                                        lar.linewidth = ((LineArrowhead)PickCis.dataProperty).linewidth;
                                        if (toolId == "RENVOFEN_MICAPS3_INTERACTIVE_ModifyLineWidth")
                                            lar.linewidth = GlobalRes.CurrentMutualLineWidth;
                                        else if (toolId == "RENVOFEN_MICAPS3_INTERACTIVE_ModifyLineColor")
                                            lar.linecolor = GlobalRes.CurrentMutualLineColor;
                                        else if (toolId == "RENVOFEN_MICAPS3_INTERACTIVE_ModifyLineType")
                                            lar.linetype = (int)GlobalRes.CurrentMutualLineType;
                                        else if (toolId == "RENVOFEN_MICAPS3_INTERACTIVE_ModifyLineAllProp")
                                        {
                                            lar.linecolor = GlobalRes.CurrentMutualLineColor;
                                            lar.linetype = (int)GlobalRes.CurrentMutualLineType;
                                            lar.linewidth = GlobalRes.CurrentMutualLineWidth;
                                        }
                                        cis.dataProperty = lar;
                                    }
                                    else if (!cis.GlobalMicapsID.Contains("FillArea"))
                                    {
                                        // Other lines except fill areas get a new LineSimpleProp
                                        // with the old values. Fill areas keep the same property
                                        // object, so these tools do not change their style.
                                        LineSimpleProp lsp = new LineSimpleProp();
                                        lsp.bIsShadow = ((LineSimpleProp)PickCis.dataProperty).bIsShadow;
                                        lsp.linecolor = ((LineSimpleProp)PickCis.dataProperty).linecolor;
                                        lsp.linetype = ((LineSimpleProp)PickCis.dataProperty).linetype;
                                        lsp.linewidth = ((LineSimpleProp)PickCis.dataProperty).linewidth;
                                        if (toolId == "RENVOFEN_MICAPS3_INTERACTIVE_ModifyLineWidth")
                                            lsp.linewidth = GlobalRes.CurrentMutualLineWidth;
                                        else if (toolId == "RENVOFEN_MICAPS3_INTERACTIVE_ModifyLineColor")
                                            lsp.linecolor = GlobalRes.CurrentMutualLineColor;
                                        else if (toolId == "RENVOFEN_MICAPS3_INTERACTIVE_ModifyLineType")
                                            lsp.linetype = GlobalRes.CurrentMutualLineType;
                                        else if (toolId == "RENVOFEN_MICAPS3_INTERACTIVE_ModifyLineAllProp")
                                        {
                                            lsp.linecolor = GlobalRes.CurrentMutualLineColor;
                                            lsp.linetype = GlobalRes.CurrentMutualLineType;
                                            lsp.linewidth = GlobalRes.CurrentMutualLineWidth;
                                        }
                                        cis.dataProperty = lsp;
                                    }
                                    cis.strdata = PickCis.strdata;
                                    cis.StrLabel = PickCis.StrLabel;
                                    cis.StrColor = PickCis.StrColor;
                                    cis.StrptNum = PickCis.StrptNum;
                                    cis.StrFont = PickCis.StrFont;
                                    cis.selected = false;
                                    cis.selectedLock = false;
                                    // The replacement is always type 1, the line type used by the
                                    // hit tests.
                                    cis.type = 1;
                                    cis.MYOBJ = PickCis.MYOBJ;
                                    cis.strObjSubjectName = PickCis.strObjSubjectName;
                                    GlobalUndo.FireOperationCompleted(chartSerialNo, items, cutList,
                                              an, cis, PickCis, GlobalUndo.OperationType.Modify);
                                    GlobalRes.CurrentInteractiveLinePt = (PointF[])cis.data;
                                    if (GlobalRes.bIsUseInteractiveReturnLine && GlobalRes.currentUseInteractiveModualObject != null)
                                        GlobalRes.currentUseInteractiveModualObject.AfterUseEditLineSelected();
                                    map.ViewWidget.RefreshPainter();
                                    GlobalRes.PickConOk = 0;
                                    GlobalRes.bSelConOk = false;
                                    GlobalLineSymbol.MousePool.count = 0;
                                    return;
                                }
                            }
                            break;
                        case 1:
                        case 2:
                        case 3:
                        case 4:
                        case 5:
                            break;
                        default:
                            return;
                    }
                    break;
                case 1:
                case 2:
                    return;
                default:
                    // Hover: applies only to the four property tools and to line items; the first
                    // hit keeps its highlight and the next selected line is unmarked.
                    if (statusId != 5) return;
                    if (GlobalRes.PickConOk == 0)
                    {
                        bool bInSelect = false;
                        C_InteractiveSymbol_Base tmpObj;
                        for (int i = 0; i < this.items.Count; i++)
                        {
                            tmpObj = this.items[i] as C_InteractiveSymbol_Base;
                            if (tmpObj.type == 1)
                            {
                                if (toolId == "RENVOFEN_MICAPS3_INTERACTIVE_ModifyLineAllProp" ||
                                     toolId == "RENVOFEN_MICAPS3_INTERACTIVE_ModifyLineWidth" ||
                                     toolId == "RENVOFEN_MICAPS3_INTERACTIVE_ModifyLineType" ||
                                     toolId == "RENVOFEN_MICAPS3_INTERACTIVE_ModifyLineColor")
                                {
                                    if (!bInSelect && tmpObj.Selected(pDC2, xmem, ymem, x, y))
                                    {
                                        bInSelect = true;
                                        continue;
                                    }
                                    else if (bInSelect && tmpObj.selected)
                                    {
                                        tmpObj.selected = false;
                                        GlobalRes.bSelConOk = false;
                                        tmpObj.Draw(pDC2, true);
                                        pDC2.Flush();
                                        return;
                                    }
                                }
                            }
                        }
                    }
                    break;
            }
        }

        //字体显示方式命令设置
        private void ModifyFontPropInput(int mouseId, int statusId, int KEYStatus, int x, int y, string toolId)
        {
            // Restyles a text with one press: the first ZhuShi, G, D, N or L item under the cursor
            // is replaced by a copy with the current text size, colour or both from GlobalRes.
            // Only press and hover are handled.
            float xmem;//地理坐标
            float ymem;
            map.RevScrTY(x, y, out xmem, out ymem);
            GLGraphics pDC11 = map.ViewWidget.GetGraphic();
            GLGraphics pDC1 = map.ViewWidget.GetGraphic();
            GLGraphics pDC2 = map.ViewWidget.GetGraphic();
            switch (mouseId)
            {
                case 0:
                    switch (statusId)
                    {
                        case 0: //左键按下
                            endflag = false;
                            if (GlobalLineSymbol.MousePool.toolId != toolId)
                            {
                                GlobalLineSymbol.MousePool.count = 0;
                                GlobalLineSymbol.MousePool.toolId = toolId;
                            }
                            if (GlobalRes.PickConOk == 0)
                            {
                                GlobalLineSymbol.MousePool.count = 0;
                                C_SurfacePlotSymbol rtmp = null;

                                for (int i = 0; i < this.items.Count; i++)
                                {
                                    C_InteractiveSymbol_Base tmpObj = this.items[i] as C_InteractiveSymbol_Base;
                                    // Only these five text-carrying ids are considered; all of
                                    // them store a TextSymbol in data.
                                    if (tmpObj.GlobalMicapsID == "RENVOFEN_MICAPS3_INTERACTIVE_ZhuShi"
                                         || tmpObj.GlobalMicapsID == "RENVOFEN_MICAPS3_INTERACTIVE_G"
                                         || tmpObj.GlobalMicapsID == "RENVOFEN_MICAPS3_INTERACTIVE_D"
                                         || tmpObj.GlobalMicapsID == "RENVOFEN_MICAPS3_INTERACTIVE_N"
                                         || tmpObj.GlobalMicapsID == "RENVOFEN_MICAPS3_INTERACTIVE_L")
                                    {
                                        if (tmpObj.Selected(pDC11, xmem, ymem, x, y))
                                        {
                                            GlobalRes.PickConOk = 2;
                                            rtmp = this.items[i] as C_SurfacePlotSymbol;
                                            break;
                                        }
                                    }
                                }
                                if (GlobalRes.PickConOk == 2)
                                {
                                    // All fields are copied into a new TextSymbol so the old item
                                    // stays unchanged for undo.
                                    TextSymbol ts1 = new TextSymbol();
                                    ts1.postion = ((TextSymbol)rtmp.data).postion;
                                    ts1.text = ((TextSymbol)rtmp.data).text;
                                    ts1.angle = ((TextSymbol)rtmp.data).angle;
                                    ts1.byScreenFrame = ((TextSymbol)rtmp.data).byScreenFrame;
                                    ts1.font = ((TextSymbol)rtmp.data).font;
                                    ts1.color = ((TextSymbol)rtmp.data).color;
                                    if (toolId == "RENVOFEN_MICAPS3_INTERACTIVE_ModifyFontSize")
                                    {
                                        string name = ((TextSymbol)rtmp.data).font.Name;
                                        float size = GlobalRes.currentTextFont.Size;
                                        // The new font keeps the family name and takes only the
                                        // size; built as new Font(name, size) it has regular
                                        // style, so a bold text loses its boldness.
                                        ts1.font = new Font(name, size);
                                    }
                                    else if (toolId == "RENVOFEN_MICAPS3_INTERACTIVE_ModifyFontColor")
                                    {
                                        ts1.color = GlobalRes.currentTextColor;
                                    }
                                    else if (toolId == "RENVOFEN_MICAPS3_INTERACTIVE_ModifyFontAllProp")
                                    {
                                        string name = ((TextSymbol)rtmp.data).font.Name;
                                        float size = GlobalRes.currentTextFont.Size;
                                        ts1.font = new Font(name, size);
                                        ts1.color = GlobalRes.currentTextColor;
                                    }
                                    C_SurfacePlotSymbol cis1 = new C_SurfacePlotSymbol();
                                    cis1.GlobalMicapsID = rtmp.GlobalMicapsID;
                                    cis1.data = ts1;
                                    cis1.map = rtmp.map;
                                    rtmp.selected = false;
                                    cis1.selected = false;
                                    cis1.type = 0;
                                    // The copy is owned by this layer's MYOBJ, not by the owner of
                                    // the replaced item.
                                    cis1.MYOBJ = MYOBJ;
                                    rtmp.deltaX = 0;
                                    rtmp.deltaY = 0;
                                    GlobalUndo.FireOperationCompleted(chartSerialNo, items, cutList,
                  an, cis1, rtmp, GlobalUndo.OperationType.Modify);
                                    map.ViewWidget.RefreshPainter();
                                    GlobalRes.PickConOk = 0;
                                    GlobalRes.bSelConOk = false;
                                    GlobalLineSymbol.MousePool.count = 0;
                                    return;
                                }
                            }
                            break;
                        case 1:
                        case 2:
                        case 3:
                        case 4:
                        case 5:
                            break;
                        default:
                            return;
                    }
                    break;
                case 1:
                case 2:
                    return;
                default:
                    // Hover: once a text item is under the cursor, the first later text item still
                    // marked selected is unmarked and redrawn.
                    if (statusId != 5) return;
                    {
                        C_InteractiveSymbol_Base tmpObj;
                        for (int i = 0; i < this.items.Count; i++)
                        {
                            tmpObj = this.items[i] as C_InteractiveSymbol_Base;
                            if (tmpObj.GlobalMicapsID == "RENVOFEN_MICAPS3_INTERACTIVE_ZhuShi"
                                 || tmpObj.GlobalMicapsID == "RENVOFEN_MICAPS3_INTERACTIVE_G"
                                 || tmpObj.GlobalMicapsID == "RENVOFEN_MICAPS3_INTERACTIVE_D"
                                 || tmpObj.GlobalMicapsID == "RENVOFEN_MICAPS3_INTERACTIVE_N"
                                 || tmpObj.GlobalMicapsID == "RENVOFEN_MICAPS3_INTERACTIVE_L")
                            {
                                if (tmpObj.Selected(pDC11, xmem, ymem, x, y))
                                {
                                    for (int j = i + 1; j < this.items.Count; j++)
                                    {
                                        tmpObj = this.items[j] as C_InteractiveSymbol_Base;
                                        if (tmpObj.GlobalMicapsID == "RENVOFEN_MICAPS3_INTERACTIVE_ZhuShi"
                                 || tmpObj.GlobalMicapsID == "RENVOFEN_MICAPS3_INTERACTIVE_G"
                                 || tmpObj.GlobalMicapsID == "RENVOFEN_MICAPS3_INTERACTIVE_D"
                                 || tmpObj.GlobalMicapsID == "RENVOFEN_MICAPS3_INTERACTIVE_N"
                                 || tmpObj.GlobalMicapsID == "RENVOFEN_MICAPS3_INTERACTIVE_L")
                                        {
                                            if (tmpObj.selected)
                                            {
                                                tmpObj.selected = false;
                                                GlobalRes.bSelConOk = false;
                                                if (GlobalRes.IndividualViewCard)
                                                    tmpObj.Draw(pDC11, true);
                                                else
                                                    map.ViewWidget.RefreshPainter();
                                                return;
                                            }
                                        }
                                    }
                                    return;
                                }
                            }
                        }
                    }
                    break;
            }
        }
        #endregion

        /// <summary>
        /// draw red line and point
        /// </summary>
        private void MarkPoint(GLGraphics canvas, System.Drawing.Pen redPen, float xtmp, float ytmp)
        {
            // Draws a red cross with arms of 4 pixels, turned into drawing units by dividing by
            // ScalefX, and flushes the canvas so the mark shows at once.
            double distance = 4 / map.ScalefX;//地图需要更具scale设置线容差标准
            canvas.DrawLine(redPen.Color, (float)(xtmp - distance), ytmp, (float)(xtmp + distance), ytmp, 1);
            canvas.DrawLine(redPen.Color, xtmp, (float)(ytmp - distance), xtmp, (float)(ytmp + distance), 1);
            canvas.Flush();
        }
        /// <summary>
        /// 只画红点
        /// </summary>
        private void MarkPointNF(GLGraphics canvas, System.Drawing.Pen redPen, float xtmp, float ytmp)
        {
            // The same cross without a flush, for callers that draw several marks before flushing
            // once.
            double distance = 4 / map.ScalefX;//地图需要更具scale设置线容差标准
            canvas.DrawLine(redPen.Color, (float)(xtmp - distance), ytmp, (float)(xtmp + distance), ytmp, 1);
            canvas.DrawLine(redPen.Color, xtmp, (float)(ytmp - distance), xtmp, (float)(ytmp + distance), 1);
        }

        public override string ReadDB(object param)
        {
            // Database reading is not offered by this layer; the call returns the string error.
            return "error";
        }

        public override DateTime NextDateTime()
        {
            // Time stepping is not offered; calling it throws.
            throw new Exception("The method or operation is not implemented.");
        }

        public override DateTime PreviousDateTime()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public override string ReadXmlFile(string filename)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        /// <summary>
        /// Adds this layer's items to an XML document under the second child of the document's
        /// first child node. Only state 0 writes anything: a SYMBOLS element if there are point or
        /// text symbols, and a LINES_SYMBOL element if there are lines other than fill areas; each
        /// item then writes itself through its own SaveXmlMicaps14.
        /// </summary>
        public void SaveXmlMicaps14(XmlDocument xmlDoc, int state)
        {
            XmlElement root = (XmlElement)xmlDoc.ChildNodes[0].ChildNodes[1];
            int symbolNum = 0;
            int lineSymbolNum = 0;
            int fillAreaNum = 0;
            int weatherRegionNum = 0;
            string temp;
            for (int k = 0; k < items.Count; k++)
            {
                // Items are sorted by the text of ToString containing SurfacePlotSymbol or
                // LineSymbol, which holds while neither class overrides ToString.
                temp = items[k].ToString();
                if (temp.Contains("SurfacePlotSymbol"))
                {
                    symbolNum++;
                }
                if (temp.Contains("LineSymbol"))
                {
                    temp = ((C_LineSymbol)items[k]).GlobalMicapsID;
                    if (!temp.Contains("FillArea"))
                    {
                        lineSymbolNum++;
                    }
                    else
                    {
                        // Every FillArea item must carry a LineFillArea, or this cast throws.
                        int fil = ((LineFillArea)((C_LineSymbol)items[k]).dataProperty).filltype;
                        if (fil == (int)FillAreaStyle.weatherFillArea)
                        {
                            weatherRegionNum++;
                        }
                        else
                        {
                            fillAreaNum++;
                        }
                    }
                }
            }
            if (state == 0)
            {
                if (symbolNum != 0)
                {
                    XmlElement NODE_SYMBOLS = xmlDoc.CreateElement("", "SYMBOLS", "");
                    root.AppendChild(NODE_SYMBOLS);
                    for (int i = 0; i < items.Count; i++)
                    {
                        temp = items[i].ToString();
                        if (temp.Contains("SurfacePlotSymbol"))
                        {
                            C_SurfacePlotSymbol cis = (items[i] as C_SurfacePlotSymbol);
                            cis.SaveXmlMicaps14(xmlDoc, 0);
                        }
                    }
                }
                // The element depends on non-fill-area lines being present, but the loop then asks
                // every line item, fill areas included, to write itself.
                if (lineSymbolNum != 0)
                {
                    XmlElement NODE_LINES_SYMBOL = xmlDoc.CreateElement("", "LINES_SYMBOL", "");
                    root.AppendChild(NODE_LINES_SYMBOL);
                    for (int i = 0; i < items.Count; i++)
                    {
                        temp = items[i].ToString();
                        if (temp.Contains("LineSymbol"))
                        {
                            C_LineSymbol cis = (items[i] as C_LineSymbol);
                            cis.SaveXmlMicaps14(xmlDoc, 0);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Writes one section of Micaps14 text per call, chosen by state. 0 writes LINES_SYMBOL
        /// then SYMBOLS, 1 WEATHER_REGION, 2 FILLAREA, 3 NOTES_SYMBOL and 4 WithProp_LINESYMBOLS.
        /// Each section starts with its name and item count; an empty section is written as the
        /// name with 0.
        /// </summary>
        public void SaveMicaps14(System.IO.StreamWriter sw, int state)
        {
            int symbolNum = 0;
            int lineSymbolNum = 0;
            int fillAreaNum = 0;
            int noteNum = 0;
            int propLineNum = 0;
            int weatherRegionNum = 0;
            string temp;
            string name;
            // One pass counts every section so each header can be written before its items.
            for (int k = 0; k < items.Count; k++)
            {
                temp = items[k].ToString();
                if (temp.Contains("SurfacePlotSymbol"))
                {
                    symbolNum++;
                    name = ((C_SurfacePlotSymbol)items[k]).GlobalMicapsID;
                    if (name.Contains("ZhuShi"))
                    {
                        noteNum++;
                    }
                }
                if (temp.Contains("LineSymbol"))
                {
                    name = ((C_LineSymbol)items[k]).GlobalMicapsID;
                    if (!name.Contains("FillArea"))
                    {
                        // Plain lines exclude fill areas, arrows, Strong types and ShuangShiXian.
                        if (!name.Contains("Arrowhead") && !name.Contains("Strong") && !name.Contains("ShuangShiXian"))
                        {
                            lineSymbolNum++;
                        }
                        // Lines with properties include CaoXian and PolygonLine, which are also
                        // plain lines, so those two types are written in both sections 0 and 4.
                        if (name.Contains("CaoXian") || name.Contains("PolygonLine") || name.Contains("Arrowhead") || name.Contains("Strong") || name.Contains("ShuangShiXian"))
                        {
                            propLineNum++;
                        }
                    }
                    else
                    {
                        int fil = ((LineFillArea)((C_LineSymbol)items[k]).dataProperty).filltype;
                        if (fil == (int)FillAreaStyle.weatherFillArea)
                        {
                            weatherRegionNum++;
                        }
                        else
                        {
                            fillAreaNum++;
                        }
                    }
                }
            }
            if (state == 0)
            {
                if (lineSymbolNum != 0)
                {
                    sw.WriteLine("LINES_SYMBOL: {0} ", lineSymbolNum);
                    for (int i = 0; i < this.items.Count; i++)
                    {
                        temp = items[i].ToString();
                        if (temp.Contains("LineSymbol"))
                        {
                            name = ((C_LineSymbol)items[i]).GlobalMicapsID;
                            if (!name.Contains("FillArea") && !name.Contains("Arrowhead") && !name.Contains("Strong") && !name.Contains("ShuangShiXian"))
                            {
                                C_InteractiveSymbol_Base cis = (items[i] as C_InteractiveSymbol_Base);
                                cis.SaveMicaps14(sw, 0);
                            }
                        }
                    }
                }
                else
                {
                    sw.WriteLine("LINES_SYMBOL:  0 ");
                }
                // SYMBOLS covers every point or text symbol, ZhuShi texts included; section 3
                // writes those texts once more as notes.
                if (symbolNum != 0)
                {
                    sw.WriteLine("SYMBOLS: {0} ", symbolNum);
                    for (int i = 0; i < this.items.Count; i++)
                    {
                        temp = items[i].ToString();
                        if (temp.Contains("SurfacePlotSymbol"))
                        {
                            C_InteractiveSymbol_Base cis = (items[i] as C_InteractiveSymbol_Base);
                            cis.SaveMicaps14(sw, 0);
                        }
                    }
                }
                else
                {
                    sw.WriteLine("SYMBOLS:  0 ");
                }
            }
            // Weather regions are fill areas whose filltype equals FillAreaStyle.weatherFillArea;
            // all other fill areas go to section 2.
            if (state == 1)
            {
                if (weatherRegionNum != 0)
                {
                    sw.WriteLine("WEATHER_REGION: {0} ", weatherRegionNum);
                    for (int i = 0; i < this.items.Count; i++)
                    {
                        temp = items[i].ToString();
                        if (temp.Contains("LineSymbol"))
                        {
                            name = ((C_LineSymbol)items[i]).GlobalMicapsID;
                            if (name.Contains("FillArea"))
                            {
                                int fil = ((LineFillArea)((C_LineSymbol)items[i]).dataProperty).filltype;
                                if (fil == (int)FillAreaStyle.weatherFillArea)
                                {
                                    C_InteractiveSymbol_Base cis = (items[i] as C_InteractiveSymbol_Base);
                                    cis.SaveMicaps14(sw, 0);
                                }
                            }
                        }
                    }
                }
                else
                {
                    sw.WriteLine("WEATHER_REGION:  0 ");
                }
            }
            else if (state == 2)
            {
                if (fillAreaNum != 0)
                {
                    sw.WriteLine("FILLAREA: {0} ", fillAreaNum);
                    for (int i = 0; i < this.items.Count; i++)
                    {
                        temp = items[i].ToString();
                        if (temp.Contains("LineSymbol"))
                        {
                            name = ((C_LineSymbol)items[i]).GlobalMicapsID;
                            if (name.Contains("FillArea"))
                            {
                                int fil = ((LineFillArea)((C_LineSymbol)items[i]).dataProperty).filltype;
                                if (fil != (int)FillAreaStyle.weatherFillArea)
                                {
                                    C_InteractiveSymbol_Base cis = (items[i] as C_InteractiveSymbol_Base);
                                    cis.SaveMicaps14(sw, 0);
                                }
                            }
                        }
                    }
                }
                else
                {
                    sw.WriteLine("FILLAREA:  0 ");
                }
            }
            else if (state == 3)
            {
                if (noteNum != 0)
                {
                    // Notes and lines with properties pass 1 to the item's writer instead of 0.
                    sw.WriteLine("NOTES_SYMBOL: {0} ", noteNum);
                    for (int i = 0; i < this.items.Count; i++)
                    {
                        temp = items[i].ToString();
                        if (temp.Contains("SurfacePlotSymbol"))
                        {
                            name = ((C_SurfacePlotSymbol)items[i]).GlobalMicapsID;
                            if (name.Contains("ZhuShi"))
                            {
                                C_InteractiveSymbol_Base cis = (items[i] as C_InteractiveSymbol_Base);
                                cis.SaveMicaps14(sw, 1);
                            }
                        }
                    }
                }
                else
                {
                    sw.WriteLine("NOTES_SYMBOL:  0 ");
                }
            }
            else if (state == 4)
            {
                if (propLineNum != 0)
                {
                    sw.WriteLine("WithProp_LINESYMBOLS: {0} ", propLineNum);
                    for (int i = 0; i < this.items.Count; i++)
                    {
                        temp = items[i].ToString();
                        if (temp.Contains("LineSymbol"))
                        {
                            name = ((C_LineSymbol)items[i]).GlobalMicapsID;
                            if (name.Contains("CaoXian") || name.Contains("PolygonLine") || name.Contains("Arrowhead") || name.Contains("Strong") || name.Contains("ShuangShiXian"))
                            {
                                C_InteractiveSymbol_Base cis = (items[i] as C_InteractiveSymbol_Base);
                                cis.SaveMicaps14(sw, 1);
                            }
                        }
                    }
                }
                else
                {
                    sw.WriteLine("WithProp_LINESYMBOLS:  0 ");
                }
            }
        }

        /// <summary>
        /// Rebuilds one line item from Micaps14 data and adds it through the undo path. id picks
        /// the tool id and default style; lineWithP supplies style for several types; strnum,
        /// strtext, symnum and ptssym give the label and its anchors. An empty point array returns
        /// without adding anything.
        /// </summary>
        public void ReadLineSymbol14(int id, PointF[] pts, LineSimpleProp lineWithP, int strnum, string strtext, int symnum, PointF[] ptssym)
        {
            string str;
            LineArrowhead lar;
            LineSimpleProp lsp = null;
            lar = null;
            // Default style: blue, width 2, no shadow; it applies only to types that keep lsp
            // below.
            lsp = new LineSimpleProp();
            lsp.bIsShadow = false;
            lsp.linecolor = Color.Blue;
            lsp.linewidth = 2;
            Color tmppataColor = Color.Blue;
            switch (id)
            {
                case ID_MICAPS_CAOXIAN:
                    str = "RENVOFEN_MICAPS3_INTERACTIVE_CaoXian";
                    break;
                case ID_MICAPS_LENGFENG:
                case ID_MICAPS_LENGFENG1:
                    str = "RENVOFEN_MICAPS3_INTERACTIVE_LengFengM";
                    break;
                case ID_MICAPS_Past12hLENGFENG:
                    str = "RENVOFEN_MICAPS3_INTERACTIVE_Past12hLengFengM";
                    break;
                case ID_MICAPS_NUANFENG:
                case ID_MICAPS_NUANFENG1:
                    str = "RENVOFEN_MICAPS3_INTERACTIVE_NuanFengM";
                    break;
                case ID_MICAPS_Past12hNUANFENG:
                    str = "RENVOFEN_MICAPS3_INTERACTIVE_Past12hNuanFengM";
                    break;
                case ID_MICAPS_JINGZHIFENG:
                case ID_MICAPS_JINGZHIFENG1:
                    str = "RENVOFEN_MICAPS3_INTERACTIVE_JingZhiFengM";
                    break;
                case ID_MICAPS_GUQIUFENG:
                case ID_MICAPS_GUQIUFENG1:
                    str = "RENVOFEN_MICAPS3_INTERACTIVE_GuQiuFengM";
                    break;
                case ID_MICAPS_NUANSHIFENG:
                    str = "RENVOFEN_MICAPS3_INTERACTIVE_NuanShiFengM";
                    break;
                case ID_MICAPS_BAOFENGXUE:
                    str = "RENVOFEN_MICAPS3_INTERACTIVE_BaoFENGXueStrong";
                    break;
                // These two types take width from lineWithP, so it must not be null for them.
                case ID_MICAPS_SHUANGDONGXIAN:
                    str = "RENVOFEN_MICAPS3_INTERACTIVE_ShuangDongXian";
                    lsp.linecolor = Color.Red;
                    lsp.linewidth = lineWithP.linewidth;
                    tmppataColor = Color.Red;
                    break;
                case ID_MICAPS_35WENDUXIAN:
                    str = "RENVOFEN_MICAPS3_INTERACTIVE_WenDuXian";
                    lsp.linecolor = Color.Red;
                    lsp.linewidth = lineWithP.linewidth;
                    tmppataColor = Color.Red;
                    break;
                case ID_MICAPS_ARROWHEAD0:
                case ID_MICAPS_ARROWHEAD1:
                case ID_MICAPS_ARROWHEAD2:
                case ID_MICAPS_ARROWHEAD3:
                case ID_MICAPS_ARROWHEAD4:
                case ID_MICAPS_ARROWHEAD5:
                case ID_MICAPS_ARROWHEAD6:
                case ID_MICAPS_ARROWHEAD7:
                case ID_MICAPS_ARROWHEAD8:
                case ID_MICAPS_ARROWHEAD9:
                case ID_MICAPS_ARROWHEAD10:
                case ID_MICAPS_ARROWHEAD11:
                case ID_MICAPS_ARROWHEAD12:
                case ID_MICAPS_ARROWHEAD13:
                case ID_MICAPS_ARROWHEAD14:
                case ID_MICAPS_ARROWHEAD15:
                    str = "RENVOFEN_MICAPS3_INTERACTIVE_Arrowhead";
                    lar = new LineArrowhead();
                    // Arrow type is the offset from the first arrow code: 1110 gives 0, 1125 gives
                    // 15.
                    lar.arrowtype = id - ID_MICAPS_ARROWHEAD0;
                    lar.linewidth = 2;
                    // Types 0 to 6 get one default colour and the rest another, unless lineWithP
                    // is given, whose colour and width then win.
                    if (lar.arrowtype >= 0 && lar.arrowtype <= 6)
                        lar.linecolor = Color.FromArgb(220, 34, 87, 213);
                    else
                        lar.linecolor = Color.FromArgb(180, 255, 00, 00);
                    if (lineWithP != null)
                    {
                        lar.linecolor = lineWithP.linecolor;
                        lar.linewidth = lineWithP.linewidth;
                    }
                    tmppataColor = lar.linecolor;
                    lar.bIsShadow = false;
                    break;
                case ID_MICAPS_SHUANGSHIXIAN:
                    str = "RENVOFEN_MICAPS3_INTERACTIVE_ShuangShiXian";
                    break;
                case ID_MICAPS_HollowCirPtLINE: //外空心圆线
                    str = "RENVOFEN_MICAPS3_INTERACTIVE_HollowCirPtStrong";
                    break;
                case ID_MICAPS_SolidLCirPtINE://外实心圆线
                    str = "RENVOFEN_MICAPS3_INTERACTIVE_SolidCirPtStrong";
                    break;
                case ID_MICAPS_HollowCirDashDotLINE://外带空心圆点虚线
                    str = "RENVOFEN_MICAPS3_INTERACTIVE_HollowCirDashDotStrong";
                    break;
                case ID_MICAPS_SolidCirDashDotLINE://外带实心圆点虚线
                    str = "RENVOFEN_MICAPS3_INTERACTIVE_SolidCirDashDotStrong";
                    break;
                case ID_MICAPS_CirDotLINE://多外圆弧点
                    str = "RENVOFEN_MICAPS3_INTERACTIVE_CirDotStrong";
                    break;
                case ID_MICAPS_SquareDotLINE://多外方形点
                    str = "RENVOFEN_MICAPS3_INTERACTIVE_SquareDotStrong";
                    break;
                case ID_MICAPS_SpaceMarkLINE://间隔标记空心圆点
                    str = "RENVOFEN_MICAPS3_INTERACTIVE_SpaceMarkStrong";
                    break;
                case ID_MICAPS_FlexLINE://波浪线
                    str = "RENVOFEN_MICAPS3_INTERACTIVE_FlexStrong";
                    break;
                case ID_MICAPS_ARCLINE:
                    str = "RENVOFEN_MICAPS3_INTERACTIVE_ArcStrong";
                    break;
                case ID_MICAPS_24hBianGao:
                    str = "RENVOFEN_MICAPS3_INTERACTIVE_24hBianGaoStrong";
                    break;
                case ID_MICAPS_24hBianWen:
                    str = "RENVOFEN_MICAPS3_INTERACTIVE_24hBianWenStrong";
                    break;
                case ID_MICAPS_WenDuCao:
                    str = "RENVOFEN_MICAPS3_INTERACTIVE_WenDuCaoStrong";
                    break;
                case ID_MICAPS_QJiangWen:
                    str = "RENVOFEN_MICAPS3_INTERACTIVE_QJiangWenStrong";
                    break;
                case ID_MICAPS_GanShiShe:
                    str = "RENVOFEN_MICAPS3_INTERACTIVE_GanShiSheStrong";
                    break;
                case ID_MICAPS_PolygonLine:
                    str = "RENVOFEN_MICAPS3_INTERACTIVE_PolygonLine";
                    break;
                default:
                    // Codes above 2000 are fill areas; any other unknown code gets a tool id of a
                    // single space.
                    if (id > 2000) str = "RENVOFEN_MICAPS3_INTERACTIVE_FillArea";
                    else str = " ";
                    break;
            }
            int nn = pts.Length;
            if (nn <= 0) return;
            C_LineSymbol cis = new C_LineSymbol();
            cis.data = pts;
            cis.map = map;
            cis.GlobalMicapsID = str;
            cis.type = 1;
            cis.dataProperty = lsp;
            // These types take their whole style from lineWithP; a null lineWithP leaves them with
            // no property.
            if (str.Contains("CaoXian") || str.Contains("PolygonLine") || str.Contains("FengM") || str.Contains("Strong") || str.Contains("ShuangShiXian")) cis.dataProperty = lineWithP;
            if (str.Contains("FillArea"))
            {
                LineFillArea lfa = new LineFillArea();
                lfa.bIsShadow = false;
                lfa.linewidth = 1;
                lfa.linetype = 0;
                lfa.linecolor = Color.Blue;
                // Codes 2001 to 2039 are weather regions, and the offset from 2000 picks the
                // pattern: 1 RainArea, 2 SnowArea, 4 thunderstorm, 8 brumeArea, 16 galeArea, any
                // other sandstormArea. So 2004 gives thunderstorm and 2003 gives sandstormArea.
                if (id > 2000 && id < 2040)
                {
                    lfa.filltype = (int)FillAreaStyle.weatherFillArea;
                    id -= 2000;
                    if (id == 1) lfa.qxfillpattern = (int)QXFillType.RainArea;
                    else if (id == 2) lfa.qxfillpattern = (int)QXFillType.SnowArea;
                    else if (id == 4) lfa.qxfillpattern = (int)QXFillType.thunderstorm;
                    else if (id == 8) lfa.qxfillpattern = (int)QXFillType.brumeArea;
                    else if (id == 16) lfa.qxfillpattern = (int)QXFillType.galeArea;
                    else lfa.qxfillpattern = (int)QXFillType.sandstormArea;

                    lfa.linecolor = Color.Blue;
                    lfa.forecolor = Color.Green;
                    // Each pattern gets a fill colour with alpha 150 so the map shows through the
                    // region.
                    if (lfa.qxfillpattern == (int)QXFillType.RainArea)
                        lfa.forecolor = Color.FromArgb(150, 30, 144, 255);
                    else if (lfa.qxfillpattern == (int)QXFillType.SnowArea)
                        lfa.forecolor = Color.FromArgb(150, 135, 206, 235);
                    else if (lfa.qxfillpattern == (int)QXFillType.thunderstorm)
                        lfa.forecolor = Color.FromArgb(150, 147, 112, 215);
                    else if (lfa.qxfillpattern == (int)QXFillType.brumeArea)
                        lfa.forecolor = Color.FromArgb(150, 169, 169, 169);
                    else if (lfa.qxfillpattern == (int)QXFillType.galeArea)
                        lfa.forecolor = Color.FromArgb(150, 255, 215, 0);
                    else if (lfa.qxfillpattern == (int)QXFillType.sandstormArea)
                        lfa.forecolor = Color.FromArgb(150, 182, 57, 16);
                }
                // Codes of 2040 and above get a plain fill area with a blue outline and the
                // LineFillArea default fill type.
                tmppataColor = lfa.linecolor;
                cis.dataProperty = lfa;
            }
            if (str.Contains("Arrowhead"))
                cis.dataProperty = lar;
            cis.MYOBJ = MYOBJ;
            // Without extra anchors, one label anchor at the first point is used; with them,
            // ptssym is used and StrptNum takes symnum. Either way a label shows only when strnum
            // is positive.
            if (symnum < 1)
            {
                PointF[] ptor = new PointF[1];//增加标注属性
                ptor[0].X = pts[0].X;
                ptor[0].Y = pts[0].Y;
                cis.strdata = ptor;
                cis.StrColor = tmppataColor;
                cis.StrptNum = 0;
                if (strnum > 0)
                {
                    cis.StrptNum = 1;
                }
                cis.StrLabel = strtext;
            }
            else
            {
                PointF[] aa = ptssym;
                cis.strdata = aa;
                cis.StrColor = tmppataColor;
                cis.StrptNum = 0;
                if (strnum > 0)
                {
                    cis.StrptNum = symnum;
                }
                cis.StrLabel = strtext;
            }

            GlobalUndo.FireOperationCompleted(chartSerialNo, items, cutList,
                                             an, cis, null, GlobalUndo.OperationType.Add);

        }
        /// <summary>
        /// Rebuilds one fill area from explicit style values and adds it through the undo path. pts
        /// must hold at least one point, since the label anchor is taken from the first one.
        /// </summary>
        public void ReadAreaSymbol14(int id, PointF[] pts, int filltype, Color linecolor,
            Color forecolor, Color backcolor, float angle, int hstyle, bool iss)
        {
            string str = "RENVOFEN_MICAPS3_INTERACTIVE_FillArea";
            C_LineSymbol cis = new C_LineSymbol();
            cis.data = pts;
            cis.map = map;
            cis.GlobalMicapsID = str;
            cis.type = 1;
            LineFillArea lfa = new LineFillArea();
            lfa.filltype = filltype;
            lfa.linecolor = linecolor;
            lfa.forecolor = forecolor;
            lfa.backcolor = backcolor;
            // hstyle is cast directly to a HatchStyle value.
            lfa.hstyle = (System.Drawing.Drawing2D.HatchStyle)hstyle;
            lfa.angle = angle;
            lfa.IsDrawFrame = iss;
            lfa.bIsShadow = false;
            lfa.linewidth = 1;
            lfa.linetype = 0;
            cis.dataProperty = lfa;

            cis.MYOBJ = MYOBJ;

            PointF[] ptor = new PointF[1];//增加标注属性
            ptor[0].X = pts[0].X;
            ptor[0].Y = pts[0].Y;
            cis.strdata = ptor;
            cis.StrColor = linecolor;
            cis.StrptNum = 0;
            GlobalUndo.FireOperationCompleted(chartSerialNo, items, cutList,
                                             an, cis, null, GlobalUndo.OperationType.Add);

        }
        /// <summary>
        /// Rebuilds one point, wind or text symbol from Micaps14 data and adds it through the undo
        /// path. Text codes (STRING, STRINGLock, G, D, N, L) store a TextSymbol at pts[0]; all
        /// others store pts as they are.
        /// </summary>
        public void ReadSymbol14(int id, PointF[] pts, int strnum, string stext, int state,
            float angle, Color txcolor, System.Drawing.Font txfont)
        {
            string str, strtext;
            int kindofno;
            System.Drawing.Font tf;

            LineSimpleProp lsp = null;
            TextSymbol ts = new TextSymbol();
            // kind stays 0 except for point signs.
            kindofno = 0;
            switch (id)
            {
                case ID_MICAPS_DABAOYU:
                    str = "RENVOFEN_MICAPS3_INTERACTIVE_DaBaoYu";
                    break;
                case ID_MICAPS_TEDABAOYU:
                    str = "RENVOFEN_MICAPS3_INTERACTIVE_TeDaBaoYu";
                    break;
                case ID_MICAPS_SHABAO:
                    str = "RENVOFEN_MICAPS3_INTERACTIVE_ShaBao";
                    break;
                case ID_MICAPS_WIND_00:
                    str = "RENVOFEN_MICAPS3_INTERACTIVE_WuFeng";
                    break;
                case ID_MICAPS_WIND_03:
                    str = "RENVOFEN_MICAPS3_INTERACTIVE_3Feng";
                    break;
                case ID_MICAPS_WIND_04:
                    str = "RENVOFEN_MICAPS3_INTERACTIVE_4Feng";
                    break;
                case ID_MICAPS_WIND_05:
                    str = "RENVOFEN_MICAPS3_INTERACTIVE_5Feng";
                    break;
                case ID_MICAPS_WIND_06:
                    str = "RENVOFEN_MICAPS3_INTERACTIVE_6Feng";
                    break;
                case ID_MICAPS_WIND_07:
                    str = "RENVOFEN_MICAPS3_INTERACTIVE_7Feng";
                    break;
                case ID_MICAPS_WIND_08:
                    str = "RENVOFEN_MICAPS3_INTERACTIVE_8Feng";
                    break;
                case ID_MICAPS_WIND_09:
                    str = "RENVOFEN_MICAPS3_INTERACTIVE_9Feng";
                    break;
                case ID_MICAPS_WIND_10:
                    str = "RENVOFEN_MICAPS3_INTERACTIVE_10Feng";
                    break;
                case ID_MICAPS_WIND_11:
                    str = "RENVOFEN_MICAPS3_INTERACTIVE_11Feng";
                    break;
                case ID_MICAPS_WIND_12:
                    str = "RENVOFEN_MICAPS3_INTERACTIVE_12Feng";
                    break;
                case ID_MICAPS_WIND_NUM:
                    str = "RENVOFEN_MICAPS3_INTERACTIVE_NUMFeng";
                    break;
                case ID_MICAPS_XUANZHUANFEN:
                    str = "RENVOFEN_MICAPS3_INTERACTIVE_XuanZhuanFeng";
                    break;
                case ID_MICAPS_TAIFEN:
                    str = "RENVOFEN_MICAPS3_INTERACTIVE_TaiFeng";
                    break;
                case ID_MICAPS_XIAOYU:
                    str = "RENVOFEN_MICAPS3_INTERACTIVE_XiaoYu";
                    break;
                case ID_MICAPS_ZHONGYU:
                    str = "RENVOFEN_MICAPS3_INTERACTIVE_ZhongYu";
                    break;
                case ID_MICAPS_DAYU:
                    str = "RENVOFEN_MICAPS3_INTERACTIVE_DaYu";
                    break;
                case ID_MICAPS_BAOYU:
                    str = "RENVOFEN_MICAPS3_INTERACTIVE_BaoYu";
                    break;
                case ID_MICAPS_ZHENGYU:
                    str = "RENVOFEN_MICAPS3_INTERACTIVE_ZhenYu";
                    break;
                case ID_MICAPS_QINGDONGYU:
                    str = "RENVOFEN_MICAPS3_INTERACTIVE_QingDongYu";
                    break;
                case ID_MICAPS_DONGYU:
                    str = "RENVOFEN_MICAPS3_INTERACTIVE_DongYu";
                    break;
                case ID_MICAPS_YUJIAXUE:
                    str = "RENVOFEN_MICAPS3_INTERACTIVE_YuXue";
                    break;
                case ID_MICAPS_XIAOXUE:
                    str = "RENVOFEN_MICAPS3_INTERACTIVE_XiaoXue";
                    break;
                case ID_MICAPS_ZHONGXUE:
                    str = "RENVOFEN_MICAPS3_INTERACTIVE_ZhongXue";
                    break;
                case ID_MICAPS_DAXUE:
                    str = "RENVOFEN_MICAPS3_INTERACTIVE_DaXue";
                    break;
                case ID_MICAPS_BAOXUE:
                    str = "RENVOFEN_MICAPS3_INTERACTIVE_BaoXue";
                    break;
                case ID_MICAPS_ZHENGXUE:
                    str = "RENVOFEN_MICAPS3_INTERACTIVE_ZhenXue";
                    break;
                case ID_MICAPS_FUCHEN:
                    str = "RENVOFEN_MICAPS3_INTERACTIVE_FuChen";
                    break;
                case ID_MICAPS_YANGSHA:
                    str = "RENVOFEN_MICAPS3_INTERACTIVE_YangSha";
                    break;
                case ID_MICAPS_QINGSHABAO:
                    str = "RENVOFEN_MICAPS3_INTERACTIVE_QiangShaBao";
                    break;
                case ID_MICAPS_QINGTIAN:
                    str = "RENVOFEN_MICAPS3_INTERACTIVE_QingTian";
                    break;
                case ID_MICAPS_DUOYUN:
                    str = "RENVOFEN_MICAPS3_INTERACTIVE_DuoYun";
                    break;
                case ID_MICAPS_YINGTIAN:
                    str = "RENVOFEN_MICAPS3_INTERACTIVE_YingTian";
                    break;
                case ID_MICAPS_QINGWU:
                    str = "RENVOFEN_MICAPS3_INTERACTIVE_QingWu";
                    break;
                case ID_MICAPS_WU:
                    str = "RENVOFEN_MICAPS3_INTERACTIVE_Wu";
                    break;
                case ID_MICAPS_LEIBAO:
                    str = "RENVOFEN_MICAPS3_INTERACTIVE_LeiBao";
                    break;
                case ID_MICAPS_BINBAO:
                    str = "RENVOFEN_MICAPS3_INTERACTIVE_BingBao";
                    break;
                case ID_MICAPS_SHUANGDONG:
                case ID_MICAPS_SHUANGDONG2:
                    str = "RENVOFEN_MICAPS3_INTERACTIVE_ShuangDong";
                    break;
                case ID_MICAPS_POINTSIGN:
                case ID_MICAPS_POINTSIGN1:
                case ID_MICAPS_POINTSIGN2:
                case ID_MICAPS_POINTSIGN3:
                case ID_MICAPS_POINTSIGN4:
                case ID_MICAPS_POINTSIGN5:
                case ID_MICAPS_POINTSIGN6:
                    str = "RENVOFEN_MICAPS3_INTERACTIVE_PointSign";
                    // Point sign kind is the offset from the first point sign code: 156 gives 6.
                    kindofno = id - ID_MICAPS_POINTSIGN;
                    break;
                case ID_MICAPS_YAN:
                    str = "RENVOFEN_MICAPS3_INTERACTIVE_Yan";
                    break;
                case ID_MICAPS_MAI:
                    str = "RENVOFEN_MICAPS3_INTERACTIVE_Mai";
                    break;
                case ID_MICAPS_STRING:
                case ID_MICAPS_STRINGLock:
                    {
                        str = "RENVOFEN_MICAPS3_INTERACTIVE_ZhuShi";
                        // State 0 uses fixed defaults (24 pt bold, blue, angle 0); any other state
                        // uses the font, colour and angle passed in.
                        if (state == 0)
                            tf = new System.Drawing.Font("黑体", 24, FontStyle.Bold);
                        else
                            tf = txfont;
                        ts.font = tf;
                        if (state == 0)
                            ts.color = Color.Blue;
                        else
                            ts.color = txcolor;
                        ts.text = stext;
                        if (state == 0)
                            ts.angle = 0;
                        else
                            ts.angle = angle;
                        ts.byScreenFrame = false;
                        // STRINGLock marks the text as placed by screen position.
                        if (id == ID_MICAPS_STRINGLock)
                            ts.byScreenFrame = true;
                        ts.postion.X = pts[0].X;
                        ts.postion.Y = pts[0].Y;
                        break;
                    }
                case ID_MICAPS_G:
                    {
                        strtext = "G";
                        str = "RENVOFEN_MICAPS3_INTERACTIVE_G";
                        tf = new System.Drawing.Font("黑体", 24, FontStyle.Bold);
                        ts.font = tf;
                        ts.color = Color.Blue;
                        ts.text = strtext;
                        ts.angle = 0;
                        ts.byScreenFrame = false;
                        ts.postion.X = pts[0].X;
                        ts.postion.Y = pts[0].Y;
                        break;
                    }
                case ID_MICAPS_D:
                    {
                        strtext = "D";
                        str = "RENVOFEN_MICAPS3_INTERACTIVE_D";
                        tf = new System.Drawing.Font("黑体", 24, FontStyle.Bold);
                        ts.font = tf;
                        ts.color = Color.Red;
                        ts.text = strtext;
                        ts.angle = 0;
                        ts.byScreenFrame = false;
                        ts.postion.X = pts[0].X;
                        ts.postion.Y = pts[0].Y;
                        break;
                    }
                case ID_MICAPS_N:
                    {
                        strtext = "N";
                        str = "RENVOFEN_MICAPS3_INTERACTIVE_N";
                        tf = new System.Drawing.Font("黑体", 24, FontStyle.Bold);
                        ts.font = tf;
                        ts.color = Color.Red;
                        ts.text = strtext;
                        ts.angle = 0;
                        ts.byScreenFrame = false;
                        ts.postion.X = pts[0].X;
                        ts.postion.Y = pts[0].Y;
                        break;
                    }
                case ID_MICAPS_L:
                    {
                        strtext = "L";
                        str = "RENVOFEN_MICAPS3_INTERACTIVE_L";
                        tf = new System.Drawing.Font("黑体", 24, FontStyle.Bold);
                        ts.font = tf;
                        ts.color = Color.Blue;
                        ts.text = strtext;
                        ts.angle = 0;
                        ts.byScreenFrame = false;
                        ts.postion.X = pts[0].X;
                        ts.postion.Y = pts[0].Y;
                        break;
                    }
                // Unknown codes still add an item, with a tool id of a single space.
                default:
                    str = " ";
                    break;
            }
            // Shadowed solid width-2 style; its colour is set by name below and otherwise keeps
            // the LineSimpleProp default.
            lsp = new LineSimpleProp();
            lsp.linetype = LineType.LT_SOLID;
            lsp.linewidth = 2;
            lsp.bIsShadow = true;
            // Every id containing Feng except TaiFeng, which includes the numbered wind symbols
            // and XuanZhuanFeng, gets one colour; TaiFeng and LeiBao get another.
            if (str.Contains("Feng") && str != "RENVOFEN_MICAPS3_INTERACTIVE_TaiFeng")
            {
                lsp.linecolor = Color.FromArgb(248, 182, 7);
            }
            if (str == "RENVOFEN_MICAPS3_INTERACTIVE_LeiBao" || str == "RENVOFEN_MICAPS3_INTERACTIVE_TaiFeng")
            {
                lsp.linecolor = Color.FromArgb(253, 22, 11);
            }
            if (str == "RENVOFEN_MICAPS3_INTERACTIVE_Wu" || str == "RENVOFEN_MICAPS3_INTERACTIVE_QingWu")
            {
                lsp.linecolor = Color.FromArgb(255, 128, 0);
            }
            if (str.Contains("Xue"))
            {
                lsp.linecolor = Color.FromArgb(02, 221, 0);
            }
            C_SurfacePlotSymbol cis = new C_SurfacePlotSymbol();
            // Text codes store the TextSymbol; all others store the raw point array, whose second
            // point carries angle and value for wind symbols.
            if (id == ID_MICAPS_STRING || id == ID_MICAPS_STRINGLock
                || id == ID_MICAPS_G || id == ID_MICAPS_D || id == ID_MICAPS_N
                || id == ID_MICAPS_L)
                cis.data = ts;
            else cis.data = pts;
            cis.map = map;
            cis.GlobalMicapsID = str;
            cis.dataProperty = lsp;
            cis.type = 0;
            cis.kind = kindofno;
            cis.MYOBJ = MYOBJ;
            GlobalUndo.FireOperationCompleted(chartSerialNo, items, cutList,
                                             an, cis, null, GlobalUndo.OperationType.Add);
        }

        /// <summary>
        /// Replaces the description shown for this layer.
        /// </summary>
        public void SetDescription(string str)
        {
            description = str;
        }
        /// <summary>
        /// Reads base time and forecast offset from a 12-character name of the form YYMMDDHH.FFF
        /// after the last backslash; the character at index 8 is skipped. For FFF = 024 it sets
        /// fcstminutes to 1440 and returns the base time plus 24 hours. A name of any other length
        /// returns the year-1 default with basetime DateTime.MinValue and fcstminutes -1.
        /// </summary>
        public override DateTime getDateTimeFromFilename(string filename, out DateTime basetime, out int fcstminutes)
        {
            DateTime tm = new DateTime(1, 1, 1, 0, 0, 0);
            string filenameonly = filename.ToString();
            filenameonly = filenameonly.Substring(filenameonly.LastIndexOf('\\') + 1, filenameonly.Length - filenameonly.LastIndexOf('\\') - 1);
            basetime = DateTime.MinValue;
            fcstminutes = -1;
            if (filenameonly.Length != 12) return tm;
            try
            {
                // The two-digit year is taken as 2000 plus its value.
                int yy = Convert.ToInt32(filenameonly.Substring(0, 2)) + 2000;
                int mm = Convert.ToInt32(filenameonly.Substring(2, 2));
                int dd = Convert.ToInt32(filenameonly.Substring(4, 2));
                int hh = Convert.ToInt32(filenameonly.Substring(6, 2));
                int icstHours = Convert.ToInt32(filenameonly.Substring(9, 3));
                // fcstminutes is set before the date is built, so an invalid date leaves it filled
                // while basetime stays MinValue.
                fcstminutes = icstHours * 60;
                tm = new DateTime(yy, mm, dd);
                tm = tm.AddHours(hh);
                basetime = tm;
                tm = tm.AddHours(icstHours);
            }
            catch (Exception)
            {
            }
            // A parse failure is swallowed; the caller sees the default time.
            return tm;

        }
        /// <summary>
        /// Stepping to a neighbouring file is not done here; the same path comes back with interval
        /// 0.
        /// </summary>
        public override string getFilenameByTimeInterval(string fullPathFile, int prevOrNext, DateTime specialTime, out double realInterval)
        {
            realInterval = 0;
            return fullPathFile;
        }

        #region  undo support
        /// <summary>
        /// Synchronized add and remove on the delegate that every undo operation of this layer
        /// reports through.
        /// </summary>
        public event Confirmation OperationCompleted
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { this.an += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { this.an -= value; }
        }
        /// <summary>
        /// Undoes only the newest operation of this chart: the request must carry this layer's
        /// chartSerialNo and the operationNo of the last record in cutList. cutList must not be
        /// empty, since the last record is read without a check.
        /// </summary>
        public void Undo(UndoStruct us0)
        {
            if (us0.chartSerialNo != chartSerialNo || us0.operationNo != (cutList[cutList.Count - 1] as UndoStruct).operationNo) return;
            GlobalUndo.FireOperationCompleted(chartSerialNo, items, cutList, an,
                                              null, null, GlobalUndo.OperationType.RemoveLast);
        }

        #endregion//undosupport

        #region   2010-3-20

        #region 计算风向角度
        /// <summary>
        /// Returns an angle in degrees between the direction from (lon0, lat0) to (lon, lat) and
        /// the direction toward a point 0.1 degrees further in latitude from (lon0, lat0), all
        /// measured in drawing coordinates, then turned by 180. A target straight along the
        /// reference gives 180; one at a right angle with positive cross product gives 270. Equal
        /// points also give 180.
        /// </summary>
        private float ComputeWindAngle(float lon0, float lat0, float lon, float lat)
        {
            float xo, yo;
            float x, y;
            float xtmp; float ytmp;
            map.MemTY(lon, lat, out x, out y);
            map.MemTY(lon0, lat0, out xo, out yo);
            // A point 0.1 degrees further in latitude gives the reference direction as drawn, so
            // map distortion is taken into account.
            map.MemTY(lon0, lat0 + 0.1f, out xtmp, out ytmp);
            float bb = (float)Math.Sqrt((xtmp - xo) * (xtmp - xo) + (ytmp - yo) * (ytmp - yo));
            float cc = (float)Math.Sqrt((x - xo) * (x - xo) + (y - yo) * (y - yo));
            // vv is the dot product and kk the cross product of reference and target vectors;
            // their signs pick the quadrant, and asin of kk / (bb * cc) gives the size.
            float vv = (x - xo) * (xtmp - xo) + (y - yo) * (ytmp - yo);
            float kk = (xtmp - xo) * (y - yo) - (ytmp - yo) * (x - xo);
            float ang = 0;
            // Degrees per radian, 180 divided by pi.
            float deg = 57.295784f;//asin转换角度
            if (vv == 0 && kk > 0)
                ang = 90;
            else if (vv == 0 && kk < 0)
                ang = 270;
            else if (vv > 0 && kk > 0)
                ang = (float)(Math.Asin(kk / bb / cc) * deg);
            else if (vv < 0 && kk > 0)
                ang = 180 - (float)(Math.Asin(kk / bb / cc) * deg);
            else if (vv < 0 && kk < 0)
                ang = 180 - (float)(Math.Asin(kk / bb / cc) * deg);
            else if (vv > 0 && kk < 0)
                ang = 360 + (float)(Math.Asin(kk / bb / cc) * deg);
            else if (kk == 0 && vv > 0)
                ang = 0;
            else if (kk == 0 && vv < 0)
                ang = 180;
            // After the half turn, a result over 360 is brought back into range; exactly 360 stays
            // as is.
            ang += 180;
            if (ang > 360) ang -= 360;
            return ang;
        }
        #endregion//

        /// <summary>
        /// Each tick advances the animation step and, if any TaiFeng symbol exists, repaints the
        /// map and draws a red GDI+ circle around each one, with diameter growing from 5 to 20
        /// pixels and starting over.
        /// </summary>
        private void Timer_tick(object sender, EventArgs e)
        {
            // Ticks do nothing while interactive drawing has stopped timer repaints.
            if (GlobalRes.stopTimerPaintsMap) return;
            //动态变化部分符号 激风球等 摆动
            this.sequence = this.sequence + 1;
            if (this.sequence == 4) this.sequence = 0;
            bool bHave = false;
            foreach (C_InteractiveSymbol_Base tmp in this.items)
            {
                if (tmp.GlobalMicapsID == "RENVOFEN_MICAPS3_INTERACTIVE_TaiFeng")
                {
                    bHave = true;
                    break;
                }
            }
            // The repaint comes first so the circle is drawn over a fresh map; with no TaiFeng
            // symbol the map is not repainted at all.
            if (bHave) map.ViewWidget.RefreshPainter();
            else return;
            foreach (C_InteractiveSymbol_Base tmp in this.items)
            {
                if (tmp.GlobalMicapsID == "RENVOFEN_MICAPS3_INTERACTIVE_TaiFeng")
                {
                    int size = this.sequence * 5 + 5;
                    // These circles are drawn with GDI+ directly on the control, outside the GL
                    // canvas, and disappear on the next repaint.
                    using (Graphics pDC = ((Control)map.ViewWidget).CreateGraphics())
                    using (Pen pen = new Pen(System.Drawing.Color.Red, 2))
                    {
                        PointF[] ptf = tmp.data as PointF[];
                        float xt, yt;
                        map.ScrTY(ptf[0].X, ptf[0].Y, out xt, out yt);
                        // size / 2 is integer division, so size 15 offsets by 7.
                        pDC.DrawEllipse(pen,
                            xt - size / 2, yt - size / 2, size, size);
                    }
                }
            }
        }
        /// <summary>
        /// Draws only the annotations fixed to the screen, through DrawTextByScr, so they can be
        /// painted apart from map-bound content.
        /// </summary>
        public void DrawOnScreenObjects()
        {
            GLGraphics pDC = map.ViewWidget.GetGraphic();
            for (int i = 0; i < this.items.Count; i++)
            {
                C_InteractiveSymbol_Base tmpObj = this.items[i] as C_InteractiveSymbol_Base;
                if (tmpObj.GlobalMicapsID == "RENVOFEN_MICAPS3_INTERACTIVE_ZhuShi")
                {
                    C_SurfacePlotSymbol destpoint = tmpObj as C_SurfacePlotSymbol;
                    TextSymbol tmps = destpoint.data as TextSymbol;
                    if (tmps.byScreenFrame)
                    {
                        destpoint.DrawTextByScr(pDC);
                    }
                }
            }
        }
        /// <summary>
        /// Copies the first nps screen points from MousePool.points; nps must not exceed the points
        /// stored there.
        /// </summary>
        private PointF[] GetControlPoints(int nps)
        {
            int i = 0;
            PointF[] ptControl = new PointF[nps];
            for (i = 0; i < nps; i++)
            {
                ptControl[i].X = GlobalLineSymbol.MousePool.points[i].X;
                ptControl[i].Y = GlobalLineSymbol.MousePool.points[i].Y;
            }
            return ptControl;
        }
        /// <summary>
        /// Thins a point chain: keeps the first point, then each point more than 0.707 * n from the
        /// last kept one, and always ends with the last point. With n 11 the gap is about 7.78:
        /// from (0,0),(5,0),(10,0),(12,0) it keeps (0,0),(10,0),(12,0).
        /// </summary>
        public List<PointF> GetPointsByN(PointF[] pts, int n)
        {
            List<PointF> re = new List<PointF>();
            PointF p = pts[0];//起始点
            int i = 1;
            re.Add(p);
            for (; i < pts.Length; i++)
            {
                if (GlobalRes.Distance(pts[i], p) > 0.707 * n)
                {
                    re.Add(pts[i]);
                    p = pts[i];
                    // If the last point was kept by the distance test it is removed again, since
                    // it is appended once after the loop anyway.
                    if (pts.Length - 1 == i)
                        re.Remove(pts[i]);
                }
            }
            re.Add(pts[pts.Length - 1]);
            return re;
        }
        /// <summary>
        /// Turns screen points into drawing coordinates by going through the map position, giving
        /// one output point per input point.
        /// </summary>
        public PointF[] BuildPoints(List<PointF> pa)
        {
            int n = pa.Count;
            float tmpx, tmpy, memx, memy;
            PointF[] re = new PointF[n];
            for (int i = 0; i < n; i++)
            {
                map.RevScrTY(pa[i].X, pa[i].Y, out tmpx, out tmpy);
                map.MemTY(tmpx, tmpy, out memx, out memy);
                re[i] = new PointF(memx, memy);
            }
            return re;
        }

        #endregion //2010-3-20
        /// <summary>
        /// Static, so every C_Interactive shares one z-order value, starting at 9991.
        /// </summary>
        protected static int z_order = 9991;
    }
}
