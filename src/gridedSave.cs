using System.Windows.Forms;

namespace renvofen.micaps3
{
    public class gridedSave : Form
    {
        public float[] gridval;
        public float slat, slon, elat, elon, lonI, latI;
    }
}
