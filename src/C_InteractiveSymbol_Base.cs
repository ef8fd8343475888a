/*
 * Common state of an interactive map symbol, plus empty virtual hooks for drawing, hit testing and
 * saving. Because data and dataProperty are typed object, each subclass fills them with the types
 * its own draw and save code cast them to.
 */
using System.IO;
using basic;

namespace renvofen.micaps3
{
    /// <summary>
    /// 交互符号基类：点符号(C_SurfacePlotSymbol)和线符号(C_LineSymbol)共有的数据
    /// </summary>
    public class C_InteractiveSymbol_Base
    {
        public object data;          //点符号为PointF[]或TextSymbol，线符号为经纬度PointF[]
        public object dataProperty;  //LineSimpleProp、LineFillArea或LineArrowhead
        public object strdata;       //标注位置PointF[]
        public int StrptNum;
        public string GlobalMicapsID;
        public C_Map map;
        public C_ChartBase MYOBJ;
        public string strObjSubjectName;
        public int type;             //0点符号 1线符号
        public int kind;
        public bool selected;
        public bool selectedLock;
        public int selectedX;
        public int selectedY;
        public int deltaX;           //拖动时的内存坐标偏移
        public int deltaY;
        public int olddeltax;
        public int olddeltay;

        public C_InteractiveSymbol_Base()
        {
        }

        public virtual void Draw(GLGraphics g, bool onMem)
        {
        }

        public virtual bool Selected(GLGraphics canvas, float lon, float lat, float x, float y)
        {
            // The base symbol can never be hit, so a subclass that does not override this cannot
            // be picked with the mouse.
            return false;
        }

        public virtual void SaveMicaps14(StreamWriter sw, int state)
        {
        }

        public virtual void SaveXml(StreamWriter sw)
        {
        }
    }
}
