using System.Drawing;
using System.Xml;

namespace renvofen.micaps3
{
    public class C_LineSymbol : C_InteractiveSymbol_Base
    {
        public string StrLabel;
        public Color StrColor;
        public Font StrFont;

        public void SaveXmlMicaps14(XmlDocument xmlDoc, int state)
        {
        }
    }
}
