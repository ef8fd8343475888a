/*
 * Dialog for placing a typhoon symbol: it opens showing the given lon and lat. OK parses both
 * boxes into tforlon and tforlat and sets tfflag, while text that does not parse leaves the dialog
 * open.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace renvofen.micaps3
{
    /// <summary>
    /// 台风定位：显示右击处的经纬度，修改后确定，台风符号放在输入的位置
    /// </summary>
    public class tfOrientation : Form
    {
        public bool tfflag;      //确定为true
        public float tforlon;
        public float tforlat;
        public TextBox tb_lon = new TextBox();
        public TextBox tb_lat = new TextBox();
        public Button btn_ok = new Button();
        public Button btn_cancel = new Button();

        public tfOrientation(float lon, float lat)
        {
            bool cn = GlobalRes.language == "中文";
            Text = cn ? "台风定位" : "Typhoon position";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            MinimizeBox = false;
            MaximizeBox = false;
            ClientSize = new Size(230, 105);
            Label l1 = new Label();
            l1.SetBounds(10, 13, 60, 20);
            l1.Text = cn ? "经度：" : "Lon:";
            Label l2 = new Label();
            l2.SetBounds(10, 43, 60, 20);
            l2.Text = cn ? "纬度：" : "Lat:";
            tb_lon.SetBounds(75, 10, 140, 20);
            // The box shows two decimals, so 116.456 appears as 116.46, and pressing OK without
            // editing moves the point by that rounding.
            tb_lon.Text = lon.ToString("0.00");
            tb_lat.SetBounds(75, 40, 140, 20);
            tb_lat.Text = lat.ToString("0.00");
            btn_ok.SetBounds(60, 72, 75, 25);
            btn_ok.Text = cn ? "确定" : "OK";
            btn_ok.Click += new EventHandler(btn_ok_Click);
            btn_cancel.SetBounds(140, 72, 75, 25);
            btn_cancel.Text = cn ? "取消" : "Cancel";
            // Cancel closes without touching tfflag, which stays false unless an earlier OK set
            // it.
            btn_cancel.DialogResult = DialogResult.Cancel;
            AcceptButton = btn_ok;
            CancelButton = btn_cancel;
            Controls.AddRange(new Control[] { l1, l2, tb_lon, tb_lat, btn_ok, btn_cancel });
        }

        private void btn_ok_Click(object sender, EventArgs e)
        {
            // A failed TryParse has already overwritten tforlon or tforlat, so read them only when
            // tfflag is true.
            if (!float.TryParse(tb_lon.Text, out tforlon) || !float.TryParse(tb_lat.Text, out tforlat))
                return;
            tfflag = true;
            DialogResult = DialogResult.OK;
        }
    }
}
