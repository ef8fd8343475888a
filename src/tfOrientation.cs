using System.Windows.Forms;

namespace renvofen.micaps3
{
    public class tfOrientation : Form
    {
        public bool tfflag;
        public float tforlon;
        public float tforlat;

        public tfOrientation(float lon, float lat)
        {
            tforlon = lon;
            tforlat = lat;
        }
    }
}
