// Stand-in for the MICAPS 3 core model (renvofen.micaps3): the layer base class, global state, undo and
// the records that the host shares with its layers.
using System;
using System.Collections;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using basic;
using basic.OPENGL.Entities;

namespace renvofen.micaps3
{
    public delegate void Confirmation(UndoStruct us);
    public delegate void AfterShowNotice();

    public class C_ChartBase_Property
    {
    }

    public class confgCtrlBase : UserControl
    {
    }

    public class C_ChartBase
    {
        public DateTime DeadDateTime;
        public DateTime CreatedDateTime;
        public Color layerColor = Color.Blue;
        public int chartSerialNo = GlobalRes.ChartSerialNo;
        public int groupID;
        public int layerId;
        public string RegisteredName;
        public int cb_fileType;
        public string cb_filename = "";
        public C_Map map;

        public C_Map Map
        {
            get { return map; }
            set { map = value; }
        }

        public virtual void Dispose() { }
        public virtual void beforeDispose() { }
        public virtual void PostCreatedAction() { }
        public virtual object GetPropertyInstance() { return null; }
        public virtual string Description() { return RegisteredName; }
        public virtual void setDescription(string strDescript) { }
        public virtual confgCtrlBase GetConfigCtrl() { return null; }
        public virtual int Z_Order { get; set; }
        public virtual void AddLayer(ArrayList list)
        {
            LayerZOrder lz = new LayerZOrder();
            lz.obj = this;
            lz.zOrder = Z_Order;
            list.Add(lz);
        }
        public virtual DateTime getDateTimeFromFilename(string filename, out DateTime basetime, out int fcstminutes)
        {
            basetime = DateTime.MinValue;
            fcstminutes = 0;
            return DateTime.MinValue;
        }
        public virtual string getFilenameByTimeInterval(string fullPathFile, int prevOrNext, DateTime specialTime, out double realInterval)
        {
            realInterval = 0;
            return fullPathFile;
        }
        public virtual string ReadDB(object obj) { return "not implemented"; }
        public virtual string ReadFile(string filename) { return "not implemented"; }
        public virtual string ReadXmlFile(string filename) { return "not implemented"; }
        public virtual string readDataFromArray(float[] data, string description, object obj) { return "not implemented"; }
        public virtual void Draw(GLGraphics g) { }
        public virtual DateTime NextDateTime() { return DateTime.MinValue; }
        public virtual DateTime PreviousDateTime() { return DateTime.MinValue; }
        public virtual void UndoLayerid(UndoStruct us0) { }
        public virtual string getInifile() { return null; }
        public virtual void GetAllCommonClosedLine(C_ChartBase mobj, string strObjSubject) { }
        public virtual void DeleteAllCommonClosedLine(C_ChartBase mobj, string strObjSubject) { }

        // the host builds no display lists of its own for a layer
        public bool ContainsList() { return false; }
        public void ClearAllBuildedEntitiesList() { }
        // called on the module that asked for an edited line, after the line changed
        public virtual void AfterUseEditLineSelected() { }
    }

    public class LayerZOrder
    {
        public C_ChartBase obj;
        public int zOrder;
    }

    public interface IInteractive
    {
        event Confirmation OperationCompleted;
        void ProcessMouseEvent(int mouseId, int statusId, int KEYStatus, int x, int y, string toolId);
        void SaveMicaps14(StreamWriter sw);
        void Undo(UndoStruct us0);
    }

    public interface IOnScreenObjects
    {
        void DrawOnScreenObjects();
    }

    public class SymbolButton
    {
        public string ID;
        public C_ChartBase_Property property;
    }

    public class DisasterItem
    {
        public Color col;
        public string notes;
    }

    public class ContourLine
    {
        public int LineptNum;
        public PointF[] data;
        public PointF[] strdata;
        public int LineWidth = 1;
        public float FValue;
        public int type;
        public int StrptNum;
        public string StrLabel;
        public Font StrFont;
        public C_Map map;
        public C_ChartBase MYOBJ;
        public bool allowfill;
        public int ColorId;
        public bool bdisaster;
        public Color LineColor = Color.Empty;
    }

    // an operation recorded in a layer's cutList, with what it takes to take it back
    public class UndoStruct
    {
        public int chartSerialNo;
        public int operationNo;
        public GlobalUndo.OperationType type;
        public object newObj;
        public object oldObj;
        public int index;
    }

    public static class GlobalUndo
    {
        public enum OperationType
        {
            NORMAL = 0,
            DELETE = 1,
            Delete = 2,
            Modify = 3,
            Add = 4,
            RemoveLast = 5
        }

        private static int operationNo = 0;

        // the history of a layer is its own cutList; registering keeps nothing more
        public static void RegisterUndo(int chartSerialNo, object handler) { }
        public static void Unmanage(int chartSerialNo) { }

        public static void FireOperationCompleted(int chartSerialNo, ArrayList items, ArrayList cutList, Confirmation confirm, object newObj, object oldObj, OperationType type)
        {
            if (type == OperationType.DELETE || type == OperationType.RemoveLast)
            {
                TakeBack(items, cutList);
                return;
            }
            UndoStruct us = new UndoStruct();
            us.chartSerialNo = chartSerialNo;
            us.operationNo = ++operationNo;
            us.type = type;
            us.newObj = newObj;
            us.oldObj = oldObj;
            if (type == OperationType.Modify)
            {
                us.index = items.IndexOf(oldObj);
                if (us.index < 0) return;
                items[us.index] = newObj;
            }
            else if (type == OperationType.Delete)
            {
                us.index = items.IndexOf(newObj);
                if (us.index < 0) return;
                items.RemoveAt(us.index);
            }
            else
            {
                us.index = items.Count;
                items.Add(newObj);
            }
            cutList.Add(us);
            if (confirm != null)
            {
                UndoStruct done = new UndoStruct();
                done.chartSerialNo = chartSerialNo;
                done.operationNo = us.operationNo;
                confirm(done);
            }
        }

        public static void FireOperationCompletedLayerid(int chartSerialNo, ArrayList items, ArrayList cutList, Confirmation confirm, object newObj, object oldObj, OperationType type)
        {
            TakeBack(items, cutList);
        }

        private static void TakeBack(ArrayList items, ArrayList cutList)
        {
            if (cutList.Count == 0) return;
            UndoStruct us = (UndoStruct)cutList[cutList.Count - 1];
            cutList.RemoveAt(cutList.Count - 1);
            if (us.type == OperationType.Modify)
            {
                int i = items.IndexOf(us.newObj);
                if (i >= 0) items[i] = us.oldObj;
            }
            else if (us.type == OperationType.Delete)
                items.Insert(Math.Min(us.index, items.Count), us.newObj);
            else
                items.Remove(us.newObj);
        }
    }

    public static class GlobalRes
    {
        public static string language = "中文";
        public static StreamWriter micapsLog;
        public static bool noMessageBox;
        public static bool XMLSavePath;
        private static int serialNo = 0;
        // every layer gets a serial number of its own
        public static int ChartSerialNo
        {
            get { return ++serialNo; }
        }
        public static C_Graphics currentGraphics = new C_Graphics();
        public static int currentActiveWindow = 0;
        public static ArrayList AllMutualButtons = new ArrayList();
        public static ArrayList MutualLayerId = new ArrayList();
        public static ArrayList CurrentEditLayerClosedLine = new ArrayList();
        public static PointF[] CurrentInteractiveLinePt;
        public static Color CurrentMutualLineColor = Color.Red;
        public static LineType CurrentMutualLineType = LineType.LT_SOLID;
        public static int CurrentMutualLineWidth = 2;
        public static int currentMutualToolSubId;
        public static string currentToolButtonSubID;
        public static string currentText;
        public static Color currentTextColor = Color.Red;
        public static Font currentTextFont = new Font("宋体", 12);
        public static C_ChartBase currentUseInteractiveModualObject;
        public static string strObjSubjectName;
        public static bool bIsUseInteractiveReturnLine;
        public static bool IsOpenMToolbox;
        public static bool IsUseDigitalboard;
        public static bool IndividualViewCard;
        public static bool EnableBlend;
        public static bool stopTimerPaintsMap;
        public static bool bSelConOk;
        public static bool bListExist1;
        public static int PickConOk;
        public static PropertyGrid toolPropertyComm;
        public static int pingfenStaNum;
        public static DisasterItem[] disaterTable = NewDisasterTable();
        public static ArrayList legendList = new ArrayList();
        public static ArrayList selfLegendList = new ArrayList();
        public static string[] hostName = new string[16];
        public static string[] hypoName = new string[16];
        public static string[] hypoName2 = new string[16];
        public static string selfhostName;
        public static string selfhypoName;
        public static string selfhypoName2;
        public static bool selfIsFistLineView;

        // disaster codes 0..99 of closed contours: a colour and a note each (MICAPS reads them from its
        // configuration; here they are shades of red named by their code)
        private static DisasterItem[] NewDisasterTable()
        {
            DisasterItem[] table = new DisasterItem[100];
            for (int i = 0; i < table.Length; i++)
            {
                table[i] = new DisasterItem();
                table[i].col = Color.FromArgb(200, 255, 255 - 2 * i, 0);
                table[i].notes = i.ToString("000");
            }
            return table;
        }

        // "[count, token1, token2, ...]": the tokens of a line split on white space
        public static string[] ToStringArrayLYA(string line)
        {
            return ToStringArrayLYA(line, null);
        }

        public static string[] ToStringArrayLYA(string line, string separator)
        {
            char[] sep = separator == null || separator.Trim() == "" ? null : separator.ToCharArray();
            string[] tokens = line.Split(sep, StringSplitOptions.RemoveEmptyEntries);
            string[] result = new string[tokens.Length + 1];
            result[0] = tokens.Length.ToString();
            Array.Copy(tokens, 0, result, 1, tokens.Length);
            return result;
        }

        public static float Distance(PointF p1, PointF p2)
        {
            return (float)Math.Sqrt((p1.X - p2.X) * (p1.X - p2.X) + (p1.Y - p2.Y) * (p1.Y - p2.Y));
        }

        // a cubic (Catmull-Rom) curve through pts[start..end] with `smooth` points between each pair;
        // the given points stay on it
        public static PointF[] Spline3(int n, PointF[] pts, int start, int end, int smooth, ref int outnum)
        {
            if (smooth < 0) smooth = 0;
            int count = end - start + 1;
            PointF[] result = new PointF[(count - 1) * (smooth + 1) + 1];
            int k = 0;
            for (int i = start; i < end; i++)
            {
                PointF p0 = pts[Math.Max(i - 1, start)], p1 = pts[i], p2 = pts[i + 1], p3 = pts[Math.Min(i + 2, end)];
                for (int j = 0; j <= smooth; j++)
                {
                    float t = (float)j / (smooth + 1), t2 = t * t, t3 = t2 * t;
                    result[k].X = 0.5f * (2 * p1.X + (p2.X - p0.X) * t + (2 * p0.X - 5 * p1.X + 4 * p2.X - p3.X) * t2 + (3 * p1.X - p0.X - 3 * p2.X + p3.X) * t3);
                    result[k].Y = 0.5f * (2 * p1.Y + (p2.Y - p0.Y) * t + (2 * p0.Y - 5 * p1.Y + 4 * p2.Y - p3.Y) * t2 + (3 * p1.Y - p0.Y - 3 * p2.Y + p3.Y) * t3);
                    k++;
                }
            }
            result[k++] = pts[end];
            outnum = k;
            return result;
        }

        public static void SetLegendList(int count, Color[] colors, string[] labels)
        {
            FillLegend(legendList, count, colors, labels);
        }

        public static void SetSelfLegendList(int count, Color[] colors, string[] labels)
        {
            FillLegend(selfLegendList, count, colors, labels);
        }

        private static void FillLegend(ArrayList list, int count, Color[] colors, string[] labels)
        {
            list.Clear();
            for (int i = 0; i < count; i++)
            {
                DisasterItem item = new DisasterItem();
                item.col = colors[i];
                item.notes = labels[i];
                list.Add(item);
            }
        }
    }
}
