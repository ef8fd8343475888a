// Stand-in for the MICAPS 3 isoline layer (diamond 4 grids and contour lines) that C_Diamond14 holds.
using System;
using System.Collections;
using System.Drawing;
using System.IO;
using System.Xml;
using basic;

namespace renvofen.micaps3
{
    public class C_Isoline_MoreConfig
    {
        public bool IsuseUndefineValueFilled;
        public float UndefineValueFilled = 9999f;
    }

    public class C_Isoline_Property : C_ChartBase_Property
    {
        public Color SLineColor = Color.Blue;
        public C_Isoline_MoreConfig MoreConfig = new C_Isoline_MoreConfig();
        public float startValue;
        public float endValue;
        public float SLineIntervalValue;
        public int SmoothPoint;
        public string AnalysisLineValueStr;
        public string description;
        public Color[] fillColor = new Color[200];
        public string iniFilename;
        public void setLegendTitle(DateTime dt, int index) { }
    }

    public class C_Isoline : C_ChartBase
    {
        public C_Isoline_Property property = new C_Isoline_Property();
        public ArrayList items = new ArrayList();
        public ArrayList cutList = new ArrayList();
        public bool readMicaps4;
        public int ItemLineNum;
        public bool changeUseUndefStat;
        public bool oldUseUndefValue;
        public float oldUndefValue;
        public float oldStartValue;
        public float oldEndValue;
        public float oldInterval;
        public int oldSmoothPnts;
        public string oldanalysisLineValueStr;
        public bool bIsAllowClosedfill;
        public int closedValNum;
        public bool setLegendLabel;
        public string[] closedAreaLabel = new string[200];
        private Confirmation an;
        private C_ChartBase owner;

        public event Confirmation OperationCompleted
        {
            add { an += value; }
            remove { an -= value; }
        }

        public C_Isoline(C_ChartBase owner)
        {
            this.owner = owner;
        }

        public ContourLine ReadOneIsoData(int index) { return null; }
        public void reAnalysisLine() { }
        public void ProcessMouseEvent(int mouseId, int statusId, int KEYStatus, int x, int y, string toolId) { }
        public void SaveMicaps14(StreamWriter sw, int state) { }
        public void SaveXmlMicaps14(XmlDocument xmlDoc, int state) { }
        public void SaveXmlClosedLineMicaps14(StreamWriter sw, int state) { }
    }
}
