/*
 * Loads MICAPS "diamond" data into two editable sub-layers: a C_Isoline for contour and closed
 * lines, and a C_Interactive for symbols, line symbols, fill areas and text. It can also write
 * that data back out as text or XML. ReadFile reads the first header line to pick a path. Type-4
 * grids go to the isoline object, which analyses them into contour lines. Type-14 files go through
 * the native ReadMicapsData14, whose flat float buffers ReadMicaps14 walks with a moving position
 * index. Paths containing ".xml" go to ReadXmlMicaps14. Each read line is announced through
 * GlobalUndo, and both sub-layers' OperationCompleted events feed Confirmation2Graphics, which
 * keeps a chart-level undo list that maps back to the sub-layer operations; mouse input is routed
 * to one or both sub-layers by tool id.
 */
using System;
using System.Collections;
using System.Text;
using System.IO;
using System.Runtime.InteropServices;
using basic;
using System.Drawing;
using System.Timers;
using System.Xml;
using System.ComponentModel;
using Micaps.Message;
using System.Windows.Forms;

namespace renvofen.micaps3
{
    /// <summary>
    /// Layer that owns an isoline sub-layer and an interactive symbol sub-layer and passes most
    /// base-class work (description, configuration control, layer registration, disposal, mouse
    /// input) on to them, keeping a chart-level undo list on top of theirs.
    /// </summary>
    public class C_Diamond14 : C_ChartBase, IInteractive, IOnScreenObjects
    {
        protected const int NO_DATA = 999999;
        protected const int NO_DATA2 = 9999;
        public const int ID_MICAPS_WIND_NUM = 104;
        public C_ChartBase_Property property;
        /// <summary>
        /// Receives contour lines from type-4 grids and from the contour and closed-line sections
        /// of type-14 files; its property object also holds the legend colours and labels.
        /// </summary>
        public C_Isoline isoline;
        /// <summary>
        /// Receives point symbols, line symbols, attributed regions, fill areas, text and labelled
        /// lines from type-14 and XML files.
        /// </summary>
        public C_Interactive symbols;
        /// <summary>
        /// One UndoStruct2 per completed sub-layer operation, oldest first; Undo only ever removes
        /// the last entry, while UndoLayerid walks the list from the end and removes every entry of
        /// either sub-layer.
        /// </summary>
        private ArrayList undoList;
        public string strLayerDescript;
        public static int layerID = 0;// 每种对象的layerID是一样的，即同时处理的数据只能是同一类型。layerID为int咯
        /// <summary>
        /// Static, so setting Z_Order on any instance changes the value every C_Diamond14 reports.
        /// </summary>
        protected static int z_order = 9991;
        protected ArrayList UndoList;
        /// <summary>
        /// Static counter shared by all instances; Confirmation2Graphics increments it before each
        /// record, so chart-level operation numbers rise across all layers of this class, not per
        /// layer.
        /// </summary>
        protected static int operationNo = 0;
        /// <summary>
        /// Handlers behind the OperationCompleted event; the same delegate is passed to
        /// GlobalUndo.FireOperationCompleted whenever this class adds a contour line.
        /// </summary>
        private Confirmation ap;
        /// <summary>
        /// Set only by the type-14 branch of ReadFile from the file name and used for the legend
        /// titles; stays MinValue when the name does not parse.
        /// </summary>
        private DateTime dataDT = DateTime.MinValue;

        /// <summary>
        /// Native reader returning the contour-line buffer directly and the other sections through
        /// out parameters; ReadMicaps14 treats a null pointer as an absent section, and each
        /// non-null float buffer begins with its object count.
        /// </summary>
        [DllImport("readdata14.dll", EntryPoint = "ReadMicapsData14", CallingConvention = CallingConvention.StdCall)]
        unsafe public static extern float* ReadMicapsData14(string filename, out float* linesympt, out float* closeconline, out SymbolText sobj, out float* region, out float* fillarea, out SymbolText snobj, out SymbolText strwithprop);

        /// <summary>
        /// Both sub-layers get the current GlobalRes.ChartSerialNo and are registered with
        /// GlobalUndo, and their OperationCompleted events are wired to Confirmation2Graphics so
        /// every sub-layer edit also creates a chart-level undo record.
        /// </summary>
        public C_Diamond14()
        {
            DeadDateTime = DateTime.MinValue;
            isoline = new C_Isoline(this);
            // Initial colour only; the type-14 branch of ReadFile replaces it after choosing a
            // line colour from the file name.
            layerColor = isoline.layerColor;
            isoline.chartSerialNo = GlobalRes.ChartSerialNo;
            groupID = GlobalRes.currentGraphics.groupID;
            symbols = new C_Interactive(this);
            symbols.chartSerialNo = GlobalRes.ChartSerialNo;
            // ReadFile, readDataFromArray and Draw repeat these registrations after clearing the
            // item lists on a reload.
            GlobalUndo.RegisterUndo(isoline.chartSerialNo, null);
            GlobalUndo.RegisterUndo(symbols.chartSerialNo, null);
            undoList = new ArrayList(100);
            symbols.OperationCompleted += new Confirmation(Confirmation2Graphics);
            isoline.OperationCompleted += new Confirmation(Confirmation2Graphics);

            RegisteredName = "RENVOFEN_MICAPS_DIAMOND14";
            cb_fileType = 14;
        }
        /// <summary>
        /// Builds the shared toolbar button descriptors and adds each to
        /// GlobalRes.AllMutualButtons. One style object per kind is created and handed to every
        /// button whose id matches it. The option lists and defaults for those styles are filled in
        /// after the loop, in Chinese or English depending on GlobalRes.language.
        /// </summary>
        private static void InitialProperty()
        {
            //文字按钮
            TextProperty MouseStyle0 = new TextProperty();
            //填充属性
            FillAreaProperty MouseStyle2 = new FillAreaProperty();
            //箭头属性
            ArrowheadProperty MouseStyle3 = new ArrowheadProperty();
            //点号属性
            PointSignProperty MouseStyle4 = new PointSignProperty();

            //线条属性
            LineProperty MouseStyle5 = new LineProperty();
            //线宽属性
            LinewidthProperty MouseStyle6 = new LinewidthProperty();
            //加强线属性
            LinePropertySM MouseStyle7 = new LinePropertySM();

            // Must equal the number of ids assigned below; an unassigned slot would be null and
            // the Contains checks in the loop would throw.
            int symbolSize = 63;
            string[] SymbolIDs = new string[symbolSize];
            SymbolIDs[0] = "RENVOFEN_MICAPS3_INTERACTIVE_WuFeng";
            SymbolIDs[1] = "RENVOFEN_MICAPS3_INTERACTIVE_3Feng";
            SymbolIDs[2] = "RENVOFEN_MICAPS3_INTERACTIVE_4Feng";
            SymbolIDs[3] = "RENVOFEN_MICAPS3_INTERACTIVE_5Feng";
            SymbolIDs[4] = "RENVOFEN_MICAPS3_INTERACTIVE_6Feng";
            SymbolIDs[5] = "RENVOFEN_MICAPS3_INTERACTIVE_7Feng";
            SymbolIDs[6] = "RENVOFEN_MICAPS3_INTERACTIVE_8Feng";
            SymbolIDs[7] = "RENVOFEN_MICAPS3_INTERACTIVE_9Feng";
            SymbolIDs[8] = "RENVOFEN_MICAPS3_INTERACTIVE_10Feng";
            SymbolIDs[9] = "RENVOFEN_MICAPS3_INTERACTIVE_11Feng";
            SymbolIDs[10] = "RENVOFEN_MICAPS3_INTERACTIVE_12Feng";
            SymbolIDs[11] = "RENVOFEN_MICAPS3_INTERACTIVE_XiaoYu";
            SymbolIDs[12] = "RENVOFEN_MICAPS3_INTERACTIVE_ZhongYu";
            SymbolIDs[13] = "RENVOFEN_MICAPS3_INTERACTIVE_DaYu";
            SymbolIDs[14] = "RENVOFEN_MICAPS3_INTERACTIVE_BaoYu";
            SymbolIDs[15] = "RENVOFEN_MICAPS3_INTERACTIVE_DaBaoYu";
            SymbolIDs[16] = "RENVOFEN_MICAPS3_INTERACTIVE_TeDaBaoYu";
            SymbolIDs[17] = "RENVOFEN_MICAPS3_INTERACTIVE_ZhenYu";
            SymbolIDs[18] = "RENVOFEN_MICAPS3_INTERACTIVE_QingDongYu";
            SymbolIDs[19] = "RENVOFEN_MICAPS3_INTERACTIVE_DongYu";
            SymbolIDs[20] = "RENVOFEN_MICAPS3_INTERACTIVE_YuXue";
            SymbolIDs[21] = "RENVOFEN_MICAPS3_INTERACTIVE_XiaoXue";
            SymbolIDs[22] = "RENVOFEN_MICAPS3_INTERACTIVE_ZhongXue";
            SymbolIDs[23] = "RENVOFEN_MICAPS3_INTERACTIVE_DaXue";
            SymbolIDs[24] = "RENVOFEN_MICAPS3_INTERACTIVE_BaoXue";
            SymbolIDs[25] = "RENVOFEN_MICAPS3_INTERACTIVE_ZhenXue";
            SymbolIDs[26] = "RENVOFEN_MICAPS3_INTERACTIVE_FuChen";
            SymbolIDs[27] = "RENVOFEN_MICAPS3_INTERACTIVE_YangSha";
            SymbolIDs[28] = "RENVOFEN_MICAPS3_INTERACTIVE_QiangShaBao";
            SymbolIDs[29] = "RENVOFEN_MICAPS3_INTERACTIVE_ShaBao";
            SymbolIDs[30] = "RENVOFEN_MICAPS3_INTERACTIVE_QingTian";
            SymbolIDs[31] = "RENVOFEN_MICAPS3_INTERACTIVE_DuoYun";
            SymbolIDs[32] = "RENVOFEN_MICAPS3_INTERACTIVE_YingTian";
            SymbolIDs[33] = "RENVOFEN_MICAPS3_INTERACTIVE_QingWu";
            SymbolIDs[34] = "RENVOFEN_MICAPS3_INTERACTIVE_Wu";
            SymbolIDs[35] = "RENVOFEN_MICAPS3_INTERACTIVE_LeiBao";
            SymbolIDs[36] = "RENVOFEN_MICAPS3_INTERACTIVE_BingBao";
            SymbolIDs[37] = "RENVOFEN_MICAPS3_INTERACTIVE_ShuangDong";
            SymbolIDs[38] = "RENVOFEN_MICAPS3_INTERACTIVE_XuanZhuanFeng";
            SymbolIDs[39] = "RENVOFEN_MICAPS3_INTERACTIVE_TaiFeng";
            SymbolIDs[40] = "RENVOFEN_MICAPS3_INTERACTIVE_Yan";
            SymbolIDs[41] = "RENVOFEN_MICAPS3_INTERACTIVE_Mai";
            // Two slots hold the same id; both still get a button with a null style and are both
            // added to the global list.
            SymbolIDs[42] = "RENVOFEN_MICAPS3_INTERACTIVE_NULL";
            SymbolIDs[43] = "RENVOFEN_MICAPS3_INTERACTIVE_NULL";
            SymbolIDs[44] = "RENVOFEN_MICAPS3_INTERACTIVE_ISOLINESingelCalArea";
            SymbolIDs[45] = "RENVOFEN_MICAPS3_INTERACTIVE_CaoXian";
            SymbolIDs[46] = "RENVOFEN_MICAPS3_INTERACTIVE_NuanFengM";
            SymbolIDs[47] = "RENVOFEN_MICAPS3_INTERACTIVE_GuQiuFengM";
            SymbolIDs[48] = "RENVOFEN_MICAPS3_INTERACTIVE_JingZhiFengM";
            SymbolIDs[49] = "RENVOFEN_MICAPS3_INTERACTIVE_LengFengM";
            SymbolIDs[50] = "RENVOFEN_MICAPS3_INTERACTIVE_Arrowhead";
            SymbolIDs[51] = "RENVOFEN_MICAPS3_INTERACTIVE_ShuangShiXian";
            SymbolIDs[52] = "RENVOFEN_MICAPS3_INTERACTIVE_WenDuXian";
            SymbolIDs[53] = "RENVOFEN_MICAPS3_INTERACTIVE_ShuangDongXian";
            SymbolIDs[54] = "RENVOFEN_MICAPS3_INTERACTIVE_ISOLINECreateClosed";
            SymbolIDs[55] = "RENVOFEN_MICAPS3_INTERACTIVE_FillArea";
            SymbolIDs[56] = "RENVOFEN_MICAPS3_INTERACTIVE_ZhuShi";
            SymbolIDs[57] = "RENVOFEN_MICAPS3_INTERACTIVE_GD";
            SymbolIDs[58] = "RENVOFEN_MICAPS3_INTERACTIVE_NL";
            SymbolIDs[59] = "RENVOFEN_MICAPS3_INTERACTIVE_PointSign";
            SymbolIDs[60] = "RENVOFEN_MICAPS3_INTERACTIVE_ISOLINECreate";
            SymbolIDs[61] = "RENVOFEN_MICAPS3_INTERACTIVE_ISOLINEModify";
            SymbolIDs[62] = "RENVOFEN_MICAPS3_INTERACTIVE_ISOLINEModifyLabel";
            SymbolButton[] button = new SymbolButton[symbolSize];
            for (int i = 0; i < symbolSize; i++)
            {
                button[i] = new SymbolButton();
                button[i].ID = SymbolIDs[i];
                // The checks run in order and the first match wins. "ISOLINECreateClosed" contains
                // "ISOLINECreate", so it gets the line-width style. "ISOLINEModify" and
                // "ISOLINESingelCalArea" match nothing and get null.
                if (SymbolIDs[i].Contains("ZhuShi"))
                {
                    button[i].property = MouseStyle0;
                }
                else if (SymbolIDs[i].Contains("FillArea"))
                {
                    button[i].property = MouseStyle2;
                }
                else if (SymbolIDs[i].Contains("Arrowhead"))
                {
                    button[i].property = MouseStyle3;
                }
                else if (SymbolIDs[i].Contains("PointSign"))
                {
                    button[i].property = MouseStyle4;
                }
                else if (SymbolIDs[i].Contains("CaoXian"))
                {
                    button[i].property = MouseStyle5;
                }
                else if (SymbolIDs[i].Contains("FengM") || SymbolIDs[i].Contains("ShuangDongXian") || SymbolIDs[i].Contains("WenDuXian") || SymbolIDs[i].Contains("ISOLINECreate"))
                {
                    button[i].property = MouseStyle6;
                }
                else if (SymbolIDs[i].Contains("Strong") || SymbolIDs[i].Contains("ShuangShiXian"))
                {
                    button[i].property = MouseStyle7;
                }
                else
                {
                    button[i].property = null;
                }
                // Buttons are appended to a global list, so running this more than once would add
                // duplicates; the static constructor keeps it to a single run.
                GlobalRes.AllMutualButtons.Add(button[i]);
            }
            //文字属性
            MouseStyle0.pTxtColor = Color.Red;
            // Only the exact text "中文" selects the Chinese font and lists; any other language
            // value gets the English ones.
            if (GlobalRes.language == "中文")
                MouseStyle0.pTxtFont = new System.Drawing.Font("黑体", 30, FontStyle.Bold);
            else
                MouseStyle0.pTxtFont = new System.Drawing.Font("Arial", 30, FontStyle.Bold);
            MouseStyle0.pTxtAngle = 0;
            MouseStyle0.pText = "";

            //线型属性
            string[] LineTypeNames;
            if (GlobalRes.language == "中文")
                LineTypeNames = new string[] { "实线", "虚线", "点划线", "双点划线", "点线" };
            else
                LineTypeNames = new string[] { "Solid", "Dash", "DashDot", "DashDotDot", "Dot" };
            // The static option lists are replaced for the whole program; each default chosen
            // below is the first entry of the matching list so it exists in that list.
            ListDataLineType.strLineTypeName = LineTypeNames;
            if (GlobalRes.language == "中文")
                MouseStyle5.strLineType = "实线";
            else
                MouseStyle5.strLineType = "Solid";

            //箭头属性
            string[] ArrowTypeName;
            if (GlobalRes.language == "中文")
                ArrowTypeName = new string[] { "双线箭头_前", "双线箭头_中", "双线箭头_两端", "单线箭头", "粗单线箭头", "实心箭头_前", "实心箭头_两端" };
            else
                ArrowTypeName = new string[] { "Crewel_Arrow_front", "Crewel_Arrow_middle", "Crewel_Arrow_bothsides", "Arrow", "ThickArrow", "Solid_Arrow_front", "Solid_Arrow_bothsides" };
            ListDataArrowType.strArrowTypeName = ArrowTypeName;
            if (GlobalRes.language == "中文")
                MouseStyle3.strArrowType = "双线箭头_前";
            else
                MouseStyle3.strArrowType = "Crewel_Arrow_front";
            // Arrow colour is given with an explicit alpha of 220 ahead of the RGB values.
            MouseStyle3.pArrowColor = Color.FromArgb(220, 34, 87, 213);

            //点号属性
            string[] PointSignName;
            if (GlobalRes.language == "中文")
                PointSignName = new string[] { "a_实心圆", "b_空心圆", "c_星号", "d_三角", "e_实三角", "f_方形", "g_实方形" };
            else
                PointSignName = new string[] { "a_solieCircle", "b_blankCircle", "c_asterisk", "d_triangle", "e_solietriangle", "f_squareness", "g_solidsquareness" };
            ListDataPointSign.strPointSignName = PointSignName;
            if (GlobalRes.language == "中文")
                MouseStyle4.strPointSign = "a_实心圆";
            else
                MouseStyle4.strPointSign = "a_solieCircle";

            //填充属性名称
            string[] FillAreaStyleName;
            // The default fill style set below is the second entry of this list and the default
            // weather fill the first entry of the next list, in both languages.
            if (GlobalRes.language == "中文")
                FillAreaStyleName = new string[] { "无填充", "颜色填充", "Hatch图案", "颜色线性渐变", "气象填充区" };
            else
                FillAreaStyleName = new string[] { "No_Fill", "Color_Fill", "Hatch_Pattern", "ColorLinearGradualChange", "WeatherFillArea" };
            ListDataFillAreaStyle.strFillAreaStyleName = FillAreaStyleName;

            //气象填充区
            string[] QXFillTypeName;
            if (GlobalRes.language == "中文")
                QXFillTypeName = new string[] { "雨区", "雪区", "雷暴区", "雾区", "大风区", "沙暴区" };
            else
                QXFillTypeName = new string[] { "RainArea", "SnowArea", "Thunderstorm", "BrumeArea", "GaleArea", "SandStormArea" };
            ListDataQXFillType.strQXFillTypeName = QXFillTypeName;
            if (GlobalRes.language == "中文")
            {
                MouseStyle2.strQXFillType = "雨区";
                MouseStyle2.strFillAreaStyle = "颜色填充";
            }
            else
            {
                MouseStyle2.strQXFillType = "RainArea";
                MouseStyle2.strFillAreaStyle = "Color_Fill";
            }

        }
        #region "获取数据"
        /// <summary>
        /// Runs once, before the class is first used, so the toolbar buttons are registered once no
        /// matter how many layers of this type are created.
        /// </summary>
        static C_Diamond14()
        {
            InitialProperty();
        }
        #endregion

        #region "绘制文件,操作数据"

        public override void Dispose()
        {
        }
        /// <summary>
        /// Stops and disposes the symbol timer first so it cannot fire while the rest is torn down.
        /// It then asks the current graphics to undo this chart's entries and lets each sub-layer
        /// clean up, and only after that empties both item lists.
        /// </summary>
        public override void beforeDispose()
        {
            symbols.timer.Stop();
            symbols.timer.Dispose();
            C_Graphics g = GlobalRes.currentGraphics;
            g.UndoLayerid(this.chartSerialNo);
            isoline.beforeDispose();
            symbols.beforeDispose();
            symbols.items.Clear();
            isoline.items.Clear();
        }

        /// <summary>
        /// Both sub-layers need the map before reading: ReadMicaps14 stores it on each contour
        /// line, and ClearUndo, which the type-4 and array loads call, dereferences
        /// map.GraphicsData. The AfterShowMessage hook makes the symbol layer redraw its on-screen
        /// objects after the map shows a message.
        /// </summary>
        public override void PostCreatedAction()
        {
            isoline.Map = map;
            symbols.Map = map;
            map.AfterShowMessage += new AfterShowNotice(DrawOnScreenObjects);
        }
        public override object GetPropertyInstance()
        {
            return isoline.GetPropertyInstance();
        }
        public override string Description()
        {
            // readMicaps4 is cleared by ReadMicaps14, so type-14 data is described by the symbol
            // layer and grid data by the isoline layer.
            if (isoline.readMicaps4 == true)
                return isoline.Description();
            else
                return symbols.Description();
        }
        public override confgCtrlBase GetConfigCtrl()
        {
            // The configuration control always comes from the isoline layer, since the constructor
            // always creates it.
            if (isoline != null)
            {
                return isoline.GetConfigCtrl();
            }
            else
            {
                return null;
            }
        }
        public override int Z_Order
        {
            get
            {
                return z_order;
            }
            set
            {
                z_order = value;
            }
        }
        /// <summary>
        /// The sub-layers add their own entries first; this layer then adds itself with z-order 1.
        /// </summary>
        public override void AddLayer(ArrayList list)
        {
            isoline.AddLayer(list);
            symbols.AddLayer(list);
            LayerZOrder lz = new LayerZOrder();
            lz.obj = this;
            lz.zOrder = 1;
            list.Add(lz);
        }
        // 根据文件名计算其时间,文件名是micaps系统规定
        public override DateTime getDateTimeFromFilename(string filename, out DateTime basetime, out int fcstminutes)
        {
            // Returns DateTime(1,1,1) as both result and base time with zero forecast minutes for
            // every file name; the type-14 reader takes its time from getDTFromFilename instead.
            DateTime dt = new DateTime(1, 1, 1, 0, 0, 0);
            basetime = dt;
            fcstminutes = 0;
            return dt;
        }
        // 根据时间修改文件名
        public override string getFilenameByTimeInterval(string fullPathFile, int prevOrNext, DateTime specialTime, out double realInterval)
        {
            realInterval = 0;
            return "not implemented";
        }
        // 未实现
        public override string ReadDB(object obj)
        {
            return "not implemented";
        }

        // 读文件
        public override string ReadFile(string filename)
        {
            // Any path containing ".xml" anywhere, in any case, goes to the XML reader before the
            // existence check. The XML reader appends to the current items without clearing them,
            // and this path returns lowercase "success".
            if (filename.ToLower().Contains(".xml"))
            {
                ReadXmlMicaps14(filename);
                return "success";
            }
            StreamReader sr = null;
            if (!File.Exists(filename))
            {
                return "File is not exists";
            }
            // Encoding.Default is the system's default code page, so Chinese titles in the header
            // decode only when the file was written in that code page.
            sr = new StreamReader(File.OpenRead(filename), Encoding.Default);
            string strLine = sr.ReadLine();
            // The checks below read str[0] as a number and str[1] and str[2] as the first two
            // header words.
            string[] str = GlobalRes.ToStringArrayLYA(strLine);

            // Existing entities are cleared before the type is known, so even a header that ends
            // in "error" leaves the layer empty.
            if (ContainsList())
            {
                ClearAllBuildedEntitiesList();
            }
            if (str[1].ToLower() == "diamond" && str[2] == "4")// micaps4类数据
            {
                sr.Close();
                cb_fileType = 4;
                cb_filename = filename;
                isoline.ReadFile(filename);
                isoline.items.Clear();
                symbols.items.Clear();
                GlobalUndo.Unmanage(isoline.chartSerialNo);
                GlobalUndo.Unmanage(symbols.chartSerialNo);
                ClearUndo();
                GlobalUndo.RegisterUndo(isoline.chartSerialNo, null);
                GlobalUndo.RegisterUndo(symbols.chartSerialNo, null);

                for (int i = 1; i <= isoline.ItemLineNum; i++)
                {
                    ContourLine cl = isoline.ReadOneIsoData(i);
                    GlobalUndo.FireOperationCompleted(isoline.chartSerialNo, isoline.items, isoline.cutList, ap, cl, null, GlobalUndo.OperationType.NORMAL);
                }

            }
            else if (str[1].ToLower() == "diamond" && str[2] == "14")
            {
                cb_fileType = 14;
                cb_filename = filename;

                // A name that cannot be parsed gives MinValue, which is still passed on to all
                // three legend titles.
                dataDT = getDTFromFilename(cb_filename);
                isoline.property.setLegendTitle(dataDT, 1);
                isoline.property.setLegendTitle(dataDT, 2);
                isoline.property.setLegendTitle(dataDT, 3);

                // The title comes from the first line when it has at least three tokens, otherwise
                // from the whole second line.
                int lengths = Convert.ToInt32(str[0]);
                if (lengths >= 3)
                {
                    // In this branch str[0], str[1] and str[2] are all non-empty, so zhushi
                    // reaches 3 at i = 2 and the description is always sdes[2]. For "diamond 14
                    // Title" that is "Title". With a double space after "14", sdes[2] is the empty
                    // piece between the spaces.
                    string[] sdes = strLine.Split(' ');
                    int zhushi = 0;
                    for (int i = 0; i < str.Length; i++)
                    {
                        if (str[i].Trim() != "")
                        {
                            zhushi++;
                            if (zhushi == 3)
                                symbols.description = sdes[i];
                        }
                    }
                }
                else
                {
                    if (GlobalRes.micapsLog != null)
                        GlobalRes.micapsLog.WriteLine("LOG 01_读diamond 14数据:"+str[0]);
                    // A header such as "diamond 14" with only two tokens takes the second line,
                    // trimmed, as the description.
                    strLine = sr.ReadLine();
                    symbols.description = strLine.Trim();
                }
                sr.Close();

                // Unlike the type-4 branch, this path does not call Unmanage or ClearUndo, so
                // records already in undoList stay there.
                symbols.items.Clear();
                isoline.items.Clear();
                symbols.cutList.Clear();
                isoline.cutList.Clear();
                GlobalUndo.RegisterUndo(isoline.chartSerialNo, null);
                GlobalUndo.RegisterUndo(symbols.chartSerialNo, null);
                ReadMicaps14(filename);

                // The checks are independent and later ones win, so a name containing both "T500"
                // and "H500" ends up Navy. IndexOf > 0 means a match at the very first character
                // is not counted; for example a bare name starting with "T500" keeps its colour.
                if (filename.ToUpper().IndexOf("T500") > 0)
                {
                    isoline.property.SLineColor = Color.Red;
                }
                if (filename.ToUpper().IndexOf("T850") > 0)
                {
                    isoline.property.SLineColor = Color.Red;
                }
                if (filename.ToUpper().IndexOf("T700") > 0)
                {
                    isoline.property.SLineColor = Color.Red;
                }
                if (filename.ToUpper().IndexOf("H500") > 0)
                {
                    isoline.property.SLineColor = Color.Navy;
                }
                if (filename.ToUpper().IndexOf("H850") > 0)
                {
                    isoline.property.SLineColor = Color.Navy;
                }
                if (filename.ToUpper().IndexOf("H700") > 0)
                {
                    isoline.property.SLineColor = Color.Navy;
                }
                if (filename.ToUpper().IndexOf("H000") > 0)
                {
                    isoline.property.SLineColor = Color.Navy;
                }
                // The layer's colour follows whatever line colour the file name produced.
                layerColor = isoline.property.SLineColor;

            }
            else if (str[1].ToLower() == "diamond" && str[2] == "16")// 九宫站况格式
            {
                sr.Close();
            }
            else
            {
                sr.Close();
                return "error";
            }
            // The type-14 and type-16 branches return "Sucess", while the XML and array paths
            // return "success"; a caller that compares the text must match the exact spelling.
            return "Sucess";
        }
        /// <summary>
        /// Same reload sequence as the type-4 branch, but from an in-memory grid. The description
        /// is stored as the file name, and cb_fileType -4 marks the array source.
        /// </summary>
        public override string readDataFromArray(float[] data, string description, object obj)
        {
            cb_filename = description;
            cb_fileType = -4;
            isoline.readDataFromArray(data, description, obj);
            isoline.items.Clear();
            symbols.items.Clear();
            GlobalUndo.Unmanage(isoline.chartSerialNo);
            GlobalUndo.Unmanage(symbols.chartSerialNo);
            ClearUndo();
            GlobalUndo.RegisterUndo(isoline.chartSerialNo, null);
            GlobalUndo.RegisterUndo(symbols.chartSerialNo, null);

            for (int i = 1; i <= isoline.ItemLineNum; i++)
            {
                ContourLine cl = isoline.ReadOneIsoData(i);
                GlobalUndo.FireOperationCompleted(isoline.chartSerialNo, isoline.items, isoline.cutList, ap, cl, null, GlobalUndo.OperationType.NORMAL);
            }
            return "success";
        }
        /// <summary>
        /// Splits a line into runs of printable ASCII ('!' to '~'). Tokens go in from index 1 and
        /// their count, as text, goes in index 0, so at most 99 tokens fit. Spaces, tabs and any
        /// non-ASCII character such as Chinese text act as separators. For example, "diamond 14 x"
        /// gives ["3","diamond","14","x", null…].
        /// </summary>
        public static string[] ToStringArray(string line)
        {
            string[] results = new string[100];

            int left = -1;
            bool inPhrase = false;
            int location = 1;
            int maxLength = line.Length;
            // Only the first 200 characters are scanned for token boundaries.
            if (maxLength > 200)
            {
                maxLength = 200;
            }
            for (int i = 0; i < maxLength; i++)
            {
                if (line[i] >= '!' && line[i] <= '~')
                {
                    if (!inPhrase)
                    {
                        inPhrase = true;
                        left = i;
                    }
                }
                else
                {
                    if (inPhrase)
                    {
                        inPhrase = false;
                        results[location] = line.Substring(left, i - left);
                        location++;
                    }
                }
            }
            // A token still open when the loop stops is closed here, using the real end of the
            // line. When the line is longer than 200 characters, that last token runs from its
            // start to the end of the whole line.
            if (line[line.Length - 1] >= '!' && line[line.Length - 1] <= '~')
            {
                results[location] = line.Substring(left, line.Length - left);
                location++;

            }
            results[0] = Convert.ToString(location - 1);
            return results;
        }
        /// <summary>
        /// The pan tool enables the context menu and every other tool disables it. Tool ids
        /// containing "ISOLINE" or "CUT" go to the isoline layer. CUT, ISOLINEModify and
        /// ISOLINESymbol tools also go to the symbol layer, after the isoline layer. All other
        /// tools go to the symbol layer only. For example, "…ISOLINEModifyLabel" reaches both
        /// layers, while "…ISOLINECreate" reaches only the isoline layer.
        /// </summary>
        public void ProcessMouseEvent(int mouseId, int statusId, int KEYStatus, int x, int y, string toolId)
        {
            if (toolId == "RENVOFEN_MICAPS3_MAIN_PAN")
            {
                Commands.SendEnableContextMenuMessage();
            }
            else
            {
                Commands.SendDisableContextMenuMessage();
            }
            if (toolId.Contains("ISOLINE") || toolId.Contains("CUT"))
            {
                isoline.ProcessMouseEvent(mouseId, statusId, KEYStatus, x, y, toolId);
                if (toolId.Contains("CUT") || toolId.Contains("ISOLINEModify") || toolId.Contains("ISOLINESymbol"))
                {
                    symbols.ProcessMouseEvent(mouseId, statusId, KEYStatus, x, y, toolId);
                }
            }
            else
            {
                symbols.ProcessMouseEvent(mouseId, statusId, KEYStatus, x, y, toolId);
            }
        }

        public void GetGridData(float[] griddata, float sLonf, float sLatf, float eLonf, float eLatf, float inLonf, float inLatf)
        {
        }

        // 绘制物体
        public override void Draw(basic.GLGraphics g)
        {
            // No drawing happens here. The method compares the isoline layer's current settings
            // with the old* snapshot fields it keeps and rebuilds the contour items when any
            // setting differs; the old* fields are not updated in this method.
            isoline.changeUseUndefStat = false;
            // Turning undefined-value filling on or off always counts as a change. A new fill
            // value counts only while filling is turned on.
            if (isoline.property.MoreConfig.IsuseUndefineValueFilled != isoline.oldUseUndefValue)
            {
                isoline.changeUseUndefStat = true;
            }
            if (isoline.property.MoreConfig.UndefineValueFilled != isoline.oldUndefValue && isoline.property.MoreConfig.IsuseUndefineValueFilled)
            {
                isoline.changeUseUndefStat = true;
            }
            if (isoline.oldStartValue != isoline.property.startValue || isoline.oldEndValue != isoline.property.endValue
                || isoline.oldInterval != isoline.property.SLineIntervalValue || isoline.property.SmoothPoint != isoline.oldSmoothPnts || isoline.changeUseUndefStat || isoline.oldanalysisLineValueStr != isoline.property.AnalysisLineValueStr)
            {
                // Only grid-backed data is re-analysed; lines read from a type-14 file stay as
                // they were read.
                if (isoline.readMicaps4)
                {
                    isoline.reAnalysisLine();
                    // With zero lines the lists and undo state are still reset. A negative count
                    // leaves everything as it was, and the loop below then adds nothing.
                    if (isoline.ItemLineNum >= 0)
                    {
                        isoline.items.Clear();
                        symbols.items.Clear();
                        GlobalUndo.Unmanage(isoline.chartSerialNo);
                        GlobalUndo.Unmanage(symbols.chartSerialNo);
                        ClearUndo();
                        GlobalUndo.RegisterUndo(isoline.chartSerialNo, null);
                        GlobalUndo.RegisterUndo(symbols.chartSerialNo, null);
                    }
                    for (int i = 1; i <= isoline.ItemLineNum; i++)
                    {
                        ContourLine cl = isoline.ReadOneIsoData(i);
                        GlobalUndo.FireOperationCompleted(isoline.chartSerialNo, isoline.items, isoline.cutList, ap, cl, null, GlobalUndo.OperationType.NORMAL);
                    }
                }


            }
            // Reset so the next Draw starts its comparison from false.
            isoline.changeUseUndefStat = false;
        }
        #endregion

        #region "xml文件操作"
        /// <summary>
        /// Reads the XML form into the symbol layer only. The isoline layer is untouched and
        /// nothing is cleared first, so items are appended to whatever is already loaded. The
        /// description is fixed to "14".
        /// </summary>
        public void ReadXmlMicaps14(string filename)
        {
            XmlDocument doc = new XmlDocument();
            // With no resolver, Load does not fetch external DTDs or entities referenced by the
            // file.
            doc.XmlResolver = null;
            doc.Load(filename);
            symbols.description = "14";
            // The paths are evaluated relative to the document's first child node; a missing
            // section is simply skipped.
            XmlElement symbolsElement = (XmlElement)doc.ChildNodes[0].SelectSingleNode("Data/SYMBOLS");
            if (symbolsElement != null)
            {
                XmlNodeList symbol_geo = symbolsElement.SelectNodes("Geometry");
                foreach (XmlNode geo in symbol_geo)
                {
                    System.Drawing.PointF[] points = new System.Drawing.PointF[2];
                    int type_code = Convert.ToInt16(geo.SelectSingleNode("Code").InnerText);
                    // Coordinates are "x,y" pairs separated by single spaces after CR/LF removal,
                    // e.g. "110.5,30.2 111,31". When only one pair is present, the second point
                    // stays at (0,0).
                    string[] temp = geo.SelectSingleNode("Point/coordinates").InnerText.Replace("\r\n", "").Trim().Split(' ');
                    points[0].X = Convert.ToSingle(temp[0].Split(',')[0]);
                    points[0].Y = Convert.ToSingle(temp[0].Split(',')[1]);
                    if (temp.Length > 1)
                    {
                        points[1].X = Convert.ToSingle(temp[1].Split(',')[0]);
                        points[1].Y = Convert.ToSingle(temp[1].Split(',')[1]);
                    }
                    // XML point symbols carry no text, so they are passed with length 0, empty
                    // text, blue colour and no font.
                    symbols.ReadSymbol14(type_code, points, 0, "", 0, 0f, System.Drawing.Color.Blue, null);
                }
            }
            XmlElement line_symbolsElement = (XmlElement)doc.ChildNodes[0].SelectSingleNode("Data/LINES_SYMBOL");
            if (line_symbolsElement != null)
            {
                XmlNodeList line_symbol_geo = line_symbolsElement.SelectNodes("Geometry");
                foreach (XmlNode geo in line_symbol_geo)
                {
                    LineSimpleProp line_prop = new LineSimpleProp();
                    int type_code = Convert.ToInt16(geo.SelectSingleNode("Code").InnerText);
                    line_prop.linewidth = Convert.ToInt16(geo.SelectSingleNode("Style/LineStyle/width").InnerText);
                    // Colours are looked up by name, and the double line type is forced to blue
                    // just as in the binary reader.
                    line_prop.linecolor = Color.FromName(geo.SelectSingleNode("Style/LineStyle/color").InnerText);
                    if (type_code == C_Interactive.ID_MICAPS_SHUANGSHIXIAN) line_prop.linecolor = System.Drawing.Color.Blue;
                    string[] temp = geo.SelectSingleNode("LineString/coordinates").InnerText.Replace("\r\n", "").Trim().Split(' ');
                    // One point per space-separated pair, so a line with three pairs becomes a
                    // three-point symbol.
                    int PtNum = temp.Length;
                    System.Drawing.PointF[] points = new System.Drawing.PointF[PtNum];
                    for (int i = 0; i < PtNum; i++)
                    {
                        points[i].X = Convert.ToSingle(temp[i].Split(',')[0]);
                        points[i].Y = Convert.ToSingle(temp[i].Split(',')[1]);
                    }
                    symbols.ReadLineSymbol14(type_code, points, line_prop, 0, "", 0, null);
                }
            }
        }
        public override string ReadXmlFile(string filename)
        {
            throw new Exception("The method or operation is not implemented.");
        }
        #endregion

        #region "micaps4类数据操作"
        /// <summary>
        /// Passes mode 1 to the isoline layer's closed-line XML writer.
        /// </summary>
        unsafe public void SaveXmlClosedLineMicaps14(StreamWriter sw)
        {
            isoline.SaveXmlClosedLineMicaps14(sw, 1);
        }
        public override void setDescription(string strDescript)
        {
            // The new text is kept only when the current description contains the interactive-sign
            // marker in either language; otherwise the call does nothing. A kept value overrides
            // the title in SaveMicaps14.
            string sDesc = Description();
            if (sDesc != null)
                if (sDesc.Contains("交互符号") || sDesc.Contains("MutualSign"))
                    strLayerDescript = strDescript;
        }
        public void SaveMicaps14(StreamWriter sw)
        {
            // The title goes through these steps in order: start from Description(); replace it
            // with the isoline description when that is non-null; use fallback A when it is null;
            // use fallback B when it is blank; finally, strLayerDescript wins whenever it is set.
            string Title = Description();
            if (isoline.property.description != null)
                Title = isoline.property.description;
            if (Title == null)
            {
                if (GlobalRes.language == "中文")
                    Title = "第14类数据标题A";
                else
                    Title = "Diamond14TitleA";
            }
            if (Title.Trim() == "")
            {
                if (GlobalRes.language == "中文")
                    Title = "第14类数据标题B";
                else
                    Title = "Diamond14TitleB";
            }
            if (strLayerDescript != null)
                Title = strLayerDescript;
            // Spaces become underscores so the title stays one token after "diamond 14", which
            // ReadFile reads back as sdes[2]; "Rain forecast" becomes "Rain_forecast". A title
            // whose first space is at index 0 fails the > 0 test and keeps all its spaces.
            if (Title.IndexOf(" ") > 0)
                Title = Title.Replace(" ", "_");
            // In XML mode the supplied writer is closed first and the document is saved to
            // cb_filename instead. The computed title is not used; the Description element takes
            // the isoline description directly.
            if (GlobalRes.XMLSavePath == true)
            {
                sw.Close();
                XmlDocument xmldoc = new XmlDocument();
                XmlElement root = xmldoc.CreateElement("", "Micaps3File", "");
                root.SetAttribute("Version", "1");
                xmldoc.AppendChild(root);

                XmlElement FileHeadelement = xmldoc.CreateElement("", "FileHead", "");
                root.AppendChild(FileHeadelement);
                XmlElement subelement = xmldoc.CreateElement("", "DataType", "");
                subelement.InnerText = "Diamond 14";
                FileHeadelement.AppendChild(subelement);
                subelement = xmldoc.CreateElement("", "Description", "");
                subelement.InnerText = isoline.property.description;
                FileHeadelement.AppendChild(subelement);
                subelement = xmldoc.CreateElement("", "Date", "");
                subelement.InnerText = DateTime.Now.ToString();
                FileHeadelement.AppendChild(subelement);
                subelement = xmldoc.CreateElement("", "TimeSpan", "");
                subelement.InnerText = "";
                FileHeadelement.AppendChild(subelement);
                subelement = xmldoc.CreateElement("", "Level", "");
                subelement.InnerText = "";
                FileHeadelement.AppendChild(subelement);

                XmlElement dataelement = xmldoc.CreateElement("", "Data", "");
                root.AppendChild(dataelement);
                //写微块
                isoline.SaveXmlMicaps14(xmldoc, 0);
                symbols.SaveXmlMicaps14(xmldoc, 0);
                //写等值线
                isoline.SaveXmlMicaps14(xmldoc, 1);
                if (GlobalRes.pingfenStaNum != 0)
                {
                    isoline.SaveXmlMicaps14(xmldoc, 2);
                }
                symbols.SaveXmlMicaps14(xmldoc, 1);
                symbols.SaveXmlMicaps14(xmldoc, 2);
                symbols.SaveXmlMicaps14(xmldoc, 3);
                symbols.SaveXmlMicaps14(xmldoc, 4);
                xmldoc.Save(cb_filename);
                return;
            }



            sw.WriteLine("diamond 14 " + Title);
            // The second line holds the save time as year, month, day and hour, followed by a
            // literal 0.
            sw.WriteLine("{0} {1} {2} {3} 0 ", System.DateTime.Now.Year, System.DateTime.Now.Month, System.DateTime.Now.Day, System.DateTime.Now.Hour);
            //写微块
            isoline.SaveMicaps14(sw, 0);
            symbols.SaveMicaps14(sw, 0);
            //写等值线
            isoline.SaveMicaps14(sw, 1);
            if (GlobalRes.pingfenStaNum == 0)//如果点数为0我们也要写一个总共的标题
            {
                sw.WriteLine("STATION_SITUATION ");
            }
            else
            {
                isoline.SaveMicaps14(sw, 2);
            }
            symbols.SaveMicaps14(sw, 1);
            symbols.SaveMicaps14(sw, 2);
            symbols.SaveMicaps14(sw, 3);
            symbols.SaveMicaps14(sw, 4);
        }
        /// <summary>
        /// Filled by the native reader through out parameters, so the field order must match its
        /// layout. The fields are: sympp, float records led by a count; slen, one string length per
        /// item, or two per item for the text section; and strsym, an ANSI string whose pieces are
        /// separated by '#'.
        /// </summary>
        public struct SymbolText
        {
            public unsafe float* sympp;
            public unsafe int* slen;
            public IntPtr strsym;
        }
        /// <summary>
        /// Walks every native section in a fixed order with one position index that is reset
        /// between sections. The records have variable length, so every field must be read in
        /// exactly this order; skipping or adding one read shifts every later value in that
        /// section. Contour and closed lines go to the isoline layer; all other sections go to the
        /// symbol layer.
        /// </summary>
        unsafe public void ReadMicaps14(string filename)
        {
            int i, num, n;
            PointF[] p;
            PointF[] p2;
            PointF[] s;
            LineSimpleProp lineprop = null;

            // Marks the data as not grid-backed, so Draw will not re-analyse it and Description
            // uses the symbol layer.
            isoline.readMicaps4 = false;

            float* contourline = null;
            float* linesympt = null;
            float* closedconline = null;
            float* region = null;
            float* fillarea = null;
            SymbolText sobj;
            SymbolText snobj;
            SymbolText strwithprop;

            contourline = ReadMicapsData14(filename, out linesympt, out closedconline, out sobj, out region, out fillarea, out snobj, out strwithprop);

            int pos = 0;
            if (contourline != null)
            {
                // Each contour record is: point count, line width, that many x,y pairs, value,
                // label point count, then label x,y pairs. For example, [1, 2, 3, 10,20, 11,21,
                // 5880, 0] is one line of width 3 through (10,20) and (11,21) with value 5880 and
                // no label.
                num = (int)contourline[pos++];		//	对象个数

                for (i = 0; i < num; i++)
                {
                    int ptNum = (int)contourline[pos++];		//	点数
                    int LineWidth = (int)contourline[pos++];	//	线宽
                    p = new PointF[ptNum];
                    for (n = 0; n < ptNum; n++)
                    {
                        p[n].X = contourline[pos++];	//	点坐标
                        p[n].Y = contourline[pos++];	//	点坐标
                    }
                    float fvalue = contourline[pos++];
                    int ptNum2 = (int)contourline[pos++];	//	文字的点数
                    p2 = new PointF[ptNum2];
                    if (ptNum2 != 0)
                    {
                        for (n = 0; n < ptNum2; n++)
                        {
                            p2[n].X = contourline[pos++];	//	点坐标
                            p2[n].Y = contourline[pos++];	//	点坐标
                        }
                    }
                    // Records with fewer than two points are still read past, so the position
                    // stays aligned, but no line is created for them.
                    if (ptNum >= 2)
                    {
                        //给ContourLine数据赋值
                        ContourLine CL = new ContourLine();
                        CL.LineptNum = ptNum;
                        CL.data = p;
                        CL.strdata = p2;
                        CL.LineWidth = LineWidth;

                        CL.FValue = fvalue;
                        // Values of 3100000 or more are shifted down by 3200000 and get a
                        // zero-padded label. 3200005 becomes 5 with label "005"; 3200042 becomes
                        // "042"; 3200150 becomes "150". 3150000 becomes -50000 and, failing both
                        // range checks, gets the plain label "-50000".
                        if (fvalue >= 3100000)
                            CL.FValue = fvalue - 3200000;

                        CL.type = 0;	//	区分是台风等值线或常规线

                        if (ptNum2 != 0)
                        {
                            CL.StrptNum = ptNum2;
                            CL.strdata = p2;
                            if (fvalue < 3100000)
                                CL.StrLabel = Convert.ToString(CL.FValue);
                            else
                            {
                                if (CL.FValue < 10 && CL.FValue > 0)
                                    CL.StrLabel = Convert.ToString("00" + CL.FValue);
                                else if (CL.FValue < 100 && CL.FValue > 0)
                                    CL.StrLabel = Convert.ToString("0" + CL.FValue);
                                else
                                    CL.StrLabel = Convert.ToString(CL.FValue);
                            }

                            CL.StrFont = new System.Drawing.Font("黑体", 10, FontStyle.Bold);
                        }
                        CL.map = map;
                        CL.MYOBJ = this;
                        // Announced through GlobalUndo together with this layer's own handlers, as
                        // in the grid paths.
                        GlobalUndo.FireOperationCompleted(isoline.chartSerialNo, isoline.items, isoline.cutList, ap, CL, null, GlobalUndo.OperationType.NORMAL);
                        
                    }

                }	//	end of num
            }
            if (linesympt != null)
            {
                pos = 0;
                // Each line-symbol record is: point count, type code, width, then x,y pairs.
                // Colour is brown unless the type is the double line, which is blue.
                num = (int)linesympt[pos++];		//	对象个数
                for (i = 0; i < num; i++)
                {
                    lineprop = new LineSimpleProp();
                    int ptNum = (int)linesympt[pos++];	//	点数
                    int type_code = (int)linesympt[pos++];		//	类型
                    lineprop.linewidth = (int)linesympt[pos++];
                    lineprop.linecolor = Color.Brown;
                    if (type_code == C_Interactive.ID_MICAPS_SHUANGSHIXIAN) lineprop.linecolor = System.Drawing.Color.Blue;
                    s = new PointF[ptNum];
                    for (n = 0; n < ptNum; n++)
                    {
                        s[n].X = linesympt[pos++];	//	点坐标
                        s[n].Y = linesympt[pos++];	//	点坐标
                    }
                    symbols.ReadLineSymbol14(type_code, s, lineprop, 0, "", 0, null);
                }	//	end of num
            }



            int slen; string strText;
            PointF[] pt;
            int nsize, n_font;
            int r, g, b, tc;
            int[] LabelChar;
            Color[] LabelColor;
            string[] LabelNote;
            int iLabelNum;
            bool SameValue;
            int iCloseLineAfterFillPoints;

            //微块
            if (sobj.sympp != null)
            {
                pos = 0;
                int pntsNum = (int)sobj.sympp[pos++];	//	点的总数
                i = 0;
                string[] subStr = System.Runtime.InteropServices.Marshal.PtrToStringAnsi(sobj.strsym).Split('#');

                for (num = 0; num < pntsNum; num++)
                {
                    pos++;	//	跳过高低空参数
                    pt = new PointF[2];
                    int type_code = (int)sobj.sympp[pos++];	//	类型
                    pt[0].X = sobj.sympp[pos++];
                    pt[0].Y = sobj.sympp[pos++];
                    pt[1].X = sobj.sympp[pos++];
                    pt[1].Y = sobj.sympp[pos++];
                    slen = sobj.slen[num];
                    if (slen != 0)
                        strText = subStr[i++];
                    else
                        strText = "";
                    //读入微块
                    symbols.ReadSymbol14(type_code, pt, slen, strText, 0, 0, System.Drawing.Color.Blue, null);

                }
            }
            pos = 0;
            //读入填充区
            //只读填充区,现在剖面图和站点有利于变化的冰雹暴雨数据中出现填充区
            if (closedconline != null)
            {
                // After the count comes a mode flag (2 reverses the legend ranges below). Each
                // record is then: point count, width, fill flag, colour id, x,y pairs, value,
                // label count, label pairs. After the last record come the number of thresholds
                // and the threshold values themselves.
                int j = 0;
                iLabelNum = 0;
                // Room for at most 50 distinct disaster codes; j counts the distinct codes and
                // iLabelNum counts every shifted line.
                LabelChar = new int[50];
                LabelColor = new Color[50];
                LabelNote = new string[50];
                num = (int)closedconline[pos++];		//	对象个数
                iCloseLineAfterFillPoints = (int)closedconline[pos++];
                // Cleared here and set again when any record has fill flag 1 or a shifted value,
                // so it ends true if at least one line allows filling.
                isoline.bIsAllowClosedfill = false;
                for (i = 0; i < num; i++)
                {
                    int ptNum = (int)closedconline[pos++];	//	点数
                    int LineWidth = (int)closedconline[pos++];	//	线宽
                    int bIsAllowClosedfill = (int)closedconline[pos++];
                    bool IsAllowClosedfill = false;
                    if (bIsAllowClosedfill == 1)
                    {
                        IsAllowClosedfill = true;
                        isoline.bIsAllowClosedfill = true;
                    }
                    int ColorId = (int)closedconline[pos++];
                    p = new PointF[ptNum];
                    for (n = 0; n < ptNum; n++)
                    {
                        p[n].X = closedconline[pos++];	//	点坐标
                        p[n].Y = closedconline[pos++];	//	点坐标
                    }
                    float fvalue = closedconline[pos++];
                    int ptNum2 = (int)closedconline[pos++];	//	文字的点数
                    p2 = new PointF[ptNum2];
                    if (ptNum2 != 0)
                    {
                        for (n = 0; n < ptNum2; n++)
                        {
                            p2[n].X = closedconline[pos++];	//	点坐标
                            p2[n].Y = closedconline[pos++];	//	点坐标
                        }
                    }
                    if (ptNum >= 2)
                    {
                        //给ContourLine数据赋值
                        ContourLine CL = new ContourLine();
                        CL.LineptNum = ptNum;
                        CL.data = p;
                        CL.strdata = p2;
                        CL.LineWidth = LineWidth;

                        CL.allowfill = IsAllowClosedfill;
                        CL.ColorId = ColorId;
                        CL.FValue = fvalue;
                        CL.bdisaster = false;
                        // A shifted line always allows filling. Its code picks a colour and note
                        // from the disaster table, with codes outside 0 to 99 using entry 0.
                        if (fvalue >= 3100000)
                        {
                            CL.FValue = fvalue - 3200000;
                            CL.bdisaster = true;
                            IsAllowClosedfill = true;
                            isoline.bIsAllowClosedfill = true;
                            iLabelNum++;
                            LabelChar[j] = (int)CL.FValue;
                            int disasterIndex = (int)CL.FValue;
                            if (disasterIndex >= 100 || disasterIndex < 0)
                                disasterIndex = 0;// 配置文件错误，则变为 无冰雹
                            LabelColor[j] = GlobalRes.disaterTable[disasterIndex].col;
                            LabelNote[j] = GlobalRes.disaterTable[disasterIndex].notes;
                            // The code is always written at slot j but j advances only when the
                            // code is new, so a repeat is overwritten by the next one. Codes 3, 5,
                            // 3 leave j = 2 and iLabelNum = 3.
                            SameValue = true;
                            if (j > 0)
                            {
                                for (int kk = 0; kk < j; kk++)
                                {
                                    if (LabelChar[kk] == (int)CL.FValue)// 值相同时，不加入数组中， 数组为 图例值
                                    {
                                        SameValue = false;
                                    }
                                }
                            }
                            if (SameValue == true)
                            {
                                j++;
                            }
                        }

                        // Type 1 marks closed lines, as opposed to the type 0 given to plain
                        // contours above.
                        CL.type = 1;	//	区分是台风等值线或常规线

                        //	如果有数字（区）
                        if (ptNum2 != 0)
                        {
                            CL.StrptNum = ptNum2;
                            CL.strdata = p2;
                            if (fvalue < 3100000)
                                CL.StrLabel = Convert.ToString(CL.FValue);
                            else
                            {
                                if (CL.FValue < 10 && CL.FValue > 0)
                                    CL.StrLabel = Convert.ToString("00" + CL.FValue);
                                else if (CL.FValue < 100 && CL.FValue > 0)
                                    CL.StrLabel = Convert.ToString("0" + CL.FValue);
                                else
                                    CL.StrLabel = Convert.ToString(CL.FValue);
                            }
                            CL.StrFont = new System.Drawing.Font("黑体", 10, FontStyle.Bold);
                        }
                        // Every closed line is drawn deep pink, whatever its colour id.
                        CL.LineColor = System.Drawing.Color.DeepPink;
                        CL.map = map;
                        CL.MYOBJ = this;
                        GlobalUndo.FireOperationCompleted(isoline.chartSerialNo, isoline.items, isoline.cutList, ap, CL, null, GlobalUndo.OperationType.NORMAL);
                    }
                }
                //以下代码是把micaps第14类数据替代的含义加进去
                // 求取 标签值的  差
                float Diff = 0;
                float iTmpValue1 = 0, iTmpValue2 = 0;
                int k;
                // Read after every closed-line record has been consumed; iLabelValue holds
                // regionNum values plus one spare slot.
                int regionNum = (int)closedconline[pos++];
                float[] iLabelValue;
                iLabelValue = new float[regionNum + 1];
                isoline.closedValNum = 0;
                {
                    if (isoline.bIsAllowClosedfill == true)
                    {
                        if (regionNum > 0 || iLabelNum > 0)//如果微块中有灾害色卡 或者是有填充区数据则将legend清空
                            //从legend中将原有的ss.con文件中关联的色卡切换出来
                            GlobalRes.selfLegendList.Clear();
                    }
                }
                if (regionNum > 0)
                {
                    isoline.closedValNum = regionNum;
                    iLabelValue[0] = closedconline[pos++];
                    // Legend labels are built only while setLegendLabel is false; otherwise the
                    // existing labels stay, though closedValNum is still updated.
                    if (!isoline.setLegendLabel)
                    {
                        if (iCloseLineAfterFillPoints != 2)
                            isoline.closedAreaLabel[0] = "<" + iLabelValue[0].ToString();
                        else
                            isoline.closedAreaLabel[0] = ">" + iLabelValue[0].ToString();
                    }
                    // Normal mode with thresholds [0,10,25] gives "<0", "0 ～ 9.9", "10 ～ 24.9",
                    // ">= 25". Mode 2 with [25,10,0] gives ">25", "10 ～ 24.9", "0 ～ 9.9", "<=
                    // -0.1". That is regionNum + 1 labels, at indices 0 to regionNum.
                    for (k = 1; k < regionNum; k++)
                    {
                        iLabelValue[k] = closedconline[pos++];
                        if (iCloseLineAfterFillPoints != 2)
                        {
                            Diff = iLabelValue[k] - (float)0.1;//用于去掉之前人工加上的值
                            if (!isoline.setLegendLabel)
                            {
                                isoline.closedAreaLabel[k] = iLabelValue[k - 1].ToString() + " ～ " + Diff.ToString("f1");
                            }
                        }
                        else
                        {
                            iTmpValue1 = iLabelValue[k];
                            iTmpValue2 = iLabelValue[k - 1] - (float)0.1;//用于去掉之前人工加上的值   //为了取整

                            if (!isoline.setLegendLabel)
                            {
                                isoline.closedAreaLabel[k] = iTmpValue1.ToString() + " ～ " + iTmpValue2.ToString("f1");
                            }
                        }
                    }
                    if (!isoline.setLegendLabel)
                    {
                        if (iCloseLineAfterFillPoints != 2)
                            isoline.closedAreaLabel[regionNum] = ">= " + iLabelValue[k - 1].ToString();
                        else
                        {
                            Diff = iLabelValue[k - 1] - (float)0.1;//用于去掉之前人工加上的值   //为了取整
                            isoline.closedAreaLabel[regionNum] = "<= " + Diff.ToString();
                        }
                    }

                }
                // Legend layout: thresholds only gives regionNum + 1 entries; disaster codes only
                // gives the j collected colour and note pairs. With both, slot regionNum + 1 holds
                // a heading and the disaster entries follow. For example, regionNum 3 and j 2 put
                // the heading in slot 4 and codes in slots 5 and 6, for a count of 7.
                if (regionNum > 0 || j > 0)
                {
                    if (regionNum > 0)
                    {
                        if (j > 0)
                        {
                            isoline.property.fillColor[regionNum + 1] = (Color)new ColorConverter().ConvertFromString("0,170,255,255");
                            if (GlobalRes.language == "中文")
                                isoline.closedAreaLabel[regionNum + 1] = "灾害性天气";
                            else
                                isoline.closedAreaLabel[regionNum + 1] = "Disater Weather";

                            //把台风的灾害性天气和微块的灾害性天气相加
                            for (k = 0; k < j; k++)
                            {
                                isoline.property.fillColor[regionNum + 1 + k + 1] = LabelColor[k];
                                isoline.closedAreaLabel[regionNum + 1 + k + 1] = LabelNote[k];
                            }
                            GlobalRes.SetLegendList(regionNum + 1 + j + 1, isoline.property.fillColor, isoline.closedAreaLabel);
                            GlobalRes.SetSelfLegendList(regionNum + 1 + j + 1, isoline.property.fillColor, isoline.closedAreaLabel);

                        }
                        else
                        {
                            GlobalRes.SetLegendList(regionNum + 1, isoline.property.fillColor, isoline.closedAreaLabel);
                            GlobalRes.SetSelfLegendList(regionNum + 1, isoline.property.fillColor, isoline.closedAreaLabel);
                        }
                    }
                    else if (j > 0)
                    {
                        GlobalRes.SetLegendList(j, LabelColor, LabelNote);
                        GlobalRes.SetSelfLegendList(j, LabelColor, LabelNote);
                    }
                    // The names for the self legend are copied from this layer's group, whose id
                    // was taken from the current graphics at construction.
                    GlobalRes.selfhostName = GlobalRes.hostName[groupID];
                    GlobalRes.selfhypoName = GlobalRes.hypoName[groupID];
                    GlobalRes.selfhypoName2 = GlobalRes.hypoName2[groupID];
                    GlobalRes.selfIsFistLineView = false;

                }
            }


            pos = 0;
            //微块带属性的
            if (region != null)
            {
                // Each region record is: point count, type code, then x,y pairs. The type is
                // raised by 2000, so raw 5 becomes 2005, and every region is passed with null line
                // properties.
                num = (int)region[pos++];		//	对象个数

                lineprop = new LineSimpleProp();
                for (n = 0; n < num; n++)
                {

                    int ptNum = (int)region[pos++];	//	点数
                    int type_code = (int)region[pos++] + 2000;		//	类型

                    s = new PointF[ptNum];
                    for (int m = 0; m < ptNum; m++)
                    {
                        s[m].X = region[pos++];	//	点坐标
                        s[m].Y = region[pos++];	//	点坐标
                    }
                    lineprop = null;
                    //读入没有标记的带属性的微块
                    symbols.ReadLineSymbol14(type_code, s, lineprop, 0, "", 0, null);
                }	//	end of num
            }
            pos = 0;
            System.Drawing.Color[] disaterCol = new Color[3];
            if (fillarea != null)
            {
                // Each fill-area record takes 2 × points + 18 floats. They are: point count, type,
                // x,y pairs, fill colour id, three colours of r,g,b and alpha each, transparency,
                // an integer transparency value, and a halftone flag (non-zero means true). Four
                // points therefore take 26 floats.
                int areaNum = (int)fillarea[pos++];		//	对象个数
                for (n = 0; n < areaNum; n++)
                {
                    int ptNum = (int)fillarea[pos++];
                    int type_code = (int)fillarea[pos++];
                    p = new PointF[ptNum];
                    for (i = 0; i < ptNum; i++)
                    {
                        p[i].X = fillarea[pos++];	//	点坐标
                        p[i].Y = fillarea[pos++];	//	点坐标
                    }
                    int fillcolID = (int)fillarea[pos++];
                    for (i = 0; i < 3; i++)
                    {
                        r = (int)fillarea[pos++];
                        g = (int)fillarea[pos++];
                        b = (int)fillarea[pos++];
                        tc = (int)fillarea[pos++];
                        // FromArgb takes the alpha first, so the fourth value read for each colour
                        // is its alpha.
                        disaterCol[i] = Color.FromArgb(tc, r, g, b);
                    }
                    float transparency = fillarea[pos++];
                    int trans = (int)fillarea[pos++];
                    bool HalftoneShading = Convert.ToBoolean(fillarea[pos++]);

                    symbols.ReadAreaSymbol14(type_code, p, fillcolID, disaterCol[0], disaterCol[1], disaterCol[2], transparency, trans, HalftoneShading);
                }	//	end of num
            }


            //微块文字
            pos = 0;
            // Each text record takes ten floats: a skipped field, type, first point x and y,
            // second x, size, style bits, and four colour values. slen has two entries per record
            // and is read at 2·n; a non-empty text consumes two '#' pieces, the text and then its
            // font name.
            if (snobj.sympp != null)
            {
                num = (int)snobj.sympp[pos++];
                i = 0;
                string[] subStr = System.Runtime.InteropServices.Marshal.PtrToStringAnsi(snobj.strsym).Split('#');
                for (n = 0; n < num; n++)
                {
                    pos++;	//	跳过高低空参数
                    s = new PointF[2];
                    int type_code = (int)snobj.sympp[pos++];		//	类型
                    s[0].X = snobj.sympp[pos++];
                    s[0].Y = snobj.sympp[pos++];
                    s[1].X = snobj.sympp[pos++];

                    slen = snobj.slen[2 * n];

                    strText = "";
                    string strFont = "";
                    if (slen != 0)
                    {
                        strText = subStr[i++];
                        strFont = subStr[i++];
                    }
                    nsize = (int)snobj.sympp[pos++];	//	文字大小
                    n_font = (int)snobj.sympp[pos++];	//	文字字体
                    r = (int)snobj.sympp[pos++];		//	颜色
                    g = (int)snobj.sympp[pos++];		//	颜色
                    b = (int)snobj.sympp[pos++];		//	颜色
                    tc = (int)snobj.sympp[pos++];		//	颜色
                    Color charcol = Color.FromArgb(r, g, b, tc);//	字符的颜色

                    System.Drawing.Font cf;
                    // Records without text get a fixed 15-point bold font; otherwise the style
                    // bits add up, so 5 gives Bold and Underline.
                    if (strText == "")
                    {
                        cf = new System.Drawing.Font("黑体", 15, FontStyle.Bold);
                    }
                    else
                    {
                        FontStyle fs = FontStyle.Regular;
                        if ((n_font & 1) != 0)
                        {
                            fs |= FontStyle.Bold;
                        }
                        if ((n_font & 2) != 0)
                        {
                            fs |= FontStyle.Italic;

                        }
                        if ((n_font & 4) != 0)
                        {
                            fs |= FontStyle.Underline;
                        }
                        if ((n_font & 8) != 0)
                        {
                            fs |= FontStyle.Strikeout;

                        }
                        cf = new System.Drawing.Font(strFont, nsize, fs);
                    }
                    //读入标注
                    symbols.ReadSymbol14(type_code, s, slen, strText, 1, s[1].X, charcol, cf);
                }	//	end of num
            }


            //带属性和标注的线
            float* swp = strwithprop.sympp;
            if (swp != null)
            {
                pos = 0;
                // Each record holds: point count, type, width, line type, four colour values,
                // shadow flag, x,y pairs, label point count and label pairs. That makes 9 + 2 ×
                // points + 2 × label points floats, with one '#' piece per record whose slen is
                // non-zero.
                num = (int)swp[pos++];		//	对象个数
                i = 0;
                string[] sarry = System.Runtime.InteropServices.Marshal.PtrToStringAnsi(strwithprop.strsym).Split('#');
                for (n = 0; n < num; n++)
                {
                    int ptNum = (int)swp[pos++];	//	点数
                    int type_code = (int)swp[pos++];	//	类型
                    s = new PointF[ptNum];
                    lineprop = new LineSimpleProp();
                    lineprop.linewidth = (int)swp[pos++];
                    lineprop.linetype = (basic.OPENGL.Entities.LineType)(int)swp[pos++];
                    // C# evaluates arguments left to right, so the four values are taken in file
                    // order as alpha, red, green, blue.
                    lineprop.linecolor = Color.FromArgb((int)swp[pos++], (int)swp[pos++], (int)swp[pos++], (int)swp[pos++]);
                    lineprop.bIsShadow = Convert.ToBoolean(swp[pos++]);
                    for (int m = 0; m < ptNum; m++)
                    {
                        s[m].X = swp[pos++];	//	点坐标
                        s[m].Y = swp[pos++];	//	点坐标
                    }
                    slen = strwithprop.slen[n];
                    strText = "";
                    if (slen != 0)
                    {
                        strText = sarry[i++];
                    }
                    int labelPtNum = (int)swp[pos++];	//	标注的点数
                    PointF[] labelPts = new PointF[labelPtNum];
                    if (labelPtNum != 0)
                    {
                        for (int m = 0; m < labelPtNum; m++)
                        {
                            labelPts[m].X = swp[pos++];	//	点坐标
                            labelPts[m].Y = swp[pos++];	//	点坐标
                        }
                    }
                    symbols.ReadLineSymbol14(type_code, s, lineprop, slen, strText, labelPtNum, labelPts);
                }	//	end of num
            }
        }
        #endregion

        #region "时间相关操作"
        public override DateTime NextDateTime()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public override DateTime PreviousDateTime()
        {
            throw new Exception("The method or operation is not implemented.");
        }
        #endregion

        #region "Undo"
        /// <summary>
        /// Links one chart-level operation number to the sub-layer serial and the sub-layer's own
        /// operation number it came from.
        /// </summary>
        class UndoStruct2
        {
            public int subChartSerialNo;
            public int operationNo;
            public int subOperationNo;
        }
        /// <summary>
        /// The handlers are kept in ap, which Confirmation2Graphics raises and which is also passed
        /// down to GlobalUndo when this class adds contour lines.
        /// </summary>
        public event Confirmation OperationCompleted
        {
            add
            {
                ap += value;
            }
            remove
            {
                ap -= value;
            }
        }
        /// <summary>
        /// Each sub-layer completion becomes a chart-level operation. For example, an isoline
        /// completion numbered 7 while the shared counter is 41 raises (this chart, 42) and stores
        /// {sub serial = isoline serial, subOp = 7, op = 42}. The record is added after the
        /// handlers run, so a handler that calls Undo right away still sees the earlier last
        /// record.
        /// </summary>
        public void Confirmation2Graphics(UndoStruct us0)
        {
            operationNo++;
            UndoStruct us = new UndoStruct();
            us.chartSerialNo = chartSerialNo;
            us.operationNo = operationNo;
            if (ap != null) ap(us);
            UndoStruct2 us2 = new UndoStruct2();
            us2.subChartSerialNo = us0.chartSerialNo;
            us2.subOperationNo = us0.operationNo;
            us2.operationNo = operationNo;
            undoList.Add(us2);

        }
        /// <summary>
        /// Clears both this list and the map's undo entries for this chart; map must already be
        /// set.
        /// </summary>
        public void ClearUndo()
        {
            undoList.Clear();
            map.GraphicsData.ClearUndo(chartSerialNo);
        }
        /// <summary>
        /// Only the newest chart-level operation of this chart can be undone: any other request
        /// returns at once. A match fires a DELETE on the sub-layer that produced it, removes the
        /// record, and then lets the active interactive module react when that feature is on.
        /// </summary>
        public void Undo(UndoStruct us0)
        {
            if (us0.chartSerialNo != chartSerialNo ||
                us0.operationNo != (undoList[undoList.Count - 1] as UndoStruct2).operationNo) return;
            UndoStruct2 us2 = undoList[undoList.Count - 1] as UndoStruct2;
            UndoStruct us1 = new UndoStruct();
            us1.operationNo = us2.subOperationNo;
            us1.chartSerialNo = us2.subChartSerialNo;
            if (us2.subChartSerialNo == isoline.chartSerialNo)
            {
                GlobalUndo.FireOperationCompleted(isoline.chartSerialNo, isoline.items, isoline.cutList, null, null, null, GlobalUndo.OperationType.DELETE);
            }
            if (us2.subChartSerialNo == symbols.chartSerialNo)
            {
                GlobalUndo.FireOperationCompleted(symbols.chartSerialNo, symbols.items, symbols.cutList, null, null, null, GlobalUndo.OperationType.DELETE);
            }
            undoList.RemoveAt(undoList.Count - 1);
            if (GlobalRes.bIsUseInteractiveReturnLine && GlobalRes.currentUseInteractiveModualObject != null)
            {
                GlobalRes.currentUseInteractiveModualObject.AfterUseEditLineSelected();
            }
        }
        /// <summary>
        /// Fires a DELETE for every recorded operation of either sub-layer, newest first, and
        /// removes each record.
        /// </summary>
        public override void UndoLayerid(UndoStruct us0)
        {
            if (us0.chartSerialNo != chartSerialNo &&
                us0.operationNo != (undoList[undoList.Count - 1] as UndoStruct2).operationNo) return;
            // Walking from the end means RemoveAt(i) shifts only entries already visited.
            for (int i = undoList.Count - 1; i >= 0; i--)
            {
                UndoStruct2 us2 = undoList[i] as UndoStruct2;
                UndoStruct us1 = new UndoStruct();
                us1.operationNo = us2.subOperationNo;
                us1.chartSerialNo = us2.subChartSerialNo;
                if (us2.subChartSerialNo == isoline.chartSerialNo || us2.subChartSerialNo == symbols.chartSerialNo)
                {
                    if (us2.subChartSerialNo == isoline.chartSerialNo)
                        GlobalUndo.FireOperationCompletedLayerid(isoline.chartSerialNo, isoline.items, isoline.cutList, null, null, null, GlobalUndo.OperationType.DELETE);

                    if (us2.subChartSerialNo == symbols.chartSerialNo)
                        GlobalUndo.FireOperationCompletedLayerid(symbols.chartSerialNo, symbols.items, symbols.cutList, null, null, null, GlobalUndo.OperationType.DELETE);

                    undoList.RemoveAt(i);
                }
            }
        }
        #endregion

        /// <summary>
        /// Hooked to map.AfterShowMessage in PostCreatedAction.
        /// </summary>
        public void DrawOnScreenObjects()
        {
            symbols.DrawOnScreenObjects();
        }

        private DateTime getDTFromFilename(string filename)
        {
            DateTime reTime = DateTime.MinValue;
            string fileName1 = filename;
            // Keeps only the part after the last backslash, so a bare name with no folder is used
            // whole.
            fileName1 = fileName1.Substring(fileName1.LastIndexOf('\\') + 1, fileName1.Length - fileName1.LastIndexOf('\\') - 1);
            int iyear;
            int imonth;
            int iday;
            int ihour, imin;
            bool bCanConvert = false;
            // Only 12-character names are parsed. Characters 0–1 are the year after 2000, 2–3 the
            // month, 4–5 the day and 6–7 the hour; minutes and seconds are set to 0. Any other
            // length returns MinValue.
            if (fileName1.Length == 12)
            {
                try
                {
                    iyear = Convert.ToInt32(fileName1.Substring(0, 2)) + 2000;
                    imonth = Convert.ToInt32(fileName1.Substring(2, 2));
                    iday = Convert.ToInt32(fileName1.Substring(4, 2));
                    ihour = Convert.ToInt32(fileName1.Substring(6, 2));
                    imin = Convert.ToInt32(fileName1.Substring(9, 3));
                    reTime = new DateTime(iyear, imonth, iday, ihour, 0, 0);
                }
                catch (Exception) { bCanConvert = true; }
            }

            // When the first try fails, the same month, day and hour are used with the current
            // year. The year then drops by one when the result lies more than 300 days ahead of
            // now.
            if (bCanConvert)
            {
                try
                {
                    iyear = System.DateTime.Now.Year;
                    imonth = Convert.ToInt32(fileName1.Substring(2, 2));
                    iday = Convert.ToInt32(fileName1.Substring(4, 2));
                    ihour = Convert.ToInt32(fileName1.Substring(6, 2));
                    imin = Convert.ToInt32(fileName1.Substring(9, 3));
                    reTime = new DateTime(iyear, imonth, iday, ihour, 0, 0);
                    TimeSpan ts = reTime - System.DateTime.Now;
                    if (ts.TotalDays > 300)
                        iyear = iyear - 1;
                    // If the earlier year has no such day, this line throws and the current-year
                    // value from the line above is kept. If the month, day or hour do not parse,
                    // the result stays MinValue.
                    reTime = new DateTime(iyear, imonth, iday, ihour, 0, 0);
                }
                catch (Exception)
                {

                }
            }
            return reTime;
        }

        /// <summary>
        /// Returns the isoline property's ini file name, and writes it to the log first when a log
        /// is set.
        /// </summary>
        public override string getInifile()
        {
            if (GlobalRes.micapsLog != null)
            {
                GlobalRes.micapsLog.WriteLine("LOG_00_输出配置文件名" + this.isoline.property.iniFilename);
            }
            return this.isoline.property.iniFilename;
        }
    }
}
