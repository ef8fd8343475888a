/*
 * Five static name arrays, one per dropdown; each stays null until it is filled.
 */
namespace renvofen.micaps3
{
    //属性表下拉列表的名称，由C_Diamond14.InitialProperty按语言填写
    public class ListDataLineType
    {
        /// <summary>
        /// Its order follows E_LineType, so index 0 holds the name of Solid.
        /// </summary>
        public static string[] strLineTypeName;
    }

    public class ListDataArrowType
    {
        public static string[] strArrowTypeName;
    }

    public class ListDataPointSign
    {
        public static string[] strPointSignName;
    }

    public class ListDataFillAreaStyle
    {
        public static string[] strFillAreaStyleName;
    }

    public class ListDataQXFillType
    {
        public static string[] strQXFillTypeName;
    }
}
