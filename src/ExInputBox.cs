/*
 * Modal prompt for one line of text: ShowInputBox builds the form, shows it, and returns the typed
 * text on OK or null on any other close. In number mode the OK button is enabled only while the
 * text parses as a double.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace renvofen.micaps3
{
    public enum InputType
    {
        IT_TEXT = 0,
        IT_NUMBER = 1
    }

    /// <summary>
    /// 输入框：返回输入的文字，取消时返回null
    /// </summary>
    public class ExInputBox : Form
    {
        public Label prompt = new Label();
        public TextBox input = new TextBox();
        public Button ok = new Button();
        public Button cancel = new Button();
        private InputType type;

        public ExInputBox(string promptText, string defaultText, InputType type)
        {
            this.type = type;
            Text = "MICAPS";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            MinimizeBox = false;
            MaximizeBox = false;
            ClientSize = new Size(320, 100);
            prompt.SetBounds(10, 10, 300, 20);
            prompt.Text = promptText;
            input.SetBounds(10, 35, 300, 20);
            input.Text = defaultText;
            ok.SetBounds(150, 65, 75, 25);
            ok.Text = GlobalRes.language == "中文" ? "确定" : "OK";
            ok.DialogResult = DialogResult.OK;
            cancel.SetBounds(235, 65, 75, 25);
            cancel.Text = GlobalRes.language == "中文" ? "取消" : "Cancel";
            cancel.DialogResult = DialogResult.Cancel;
            AcceptButton = ok;
            CancelButton = cancel;
            Controls.AddRange(new Control[] { prompt, input, ok, cancel });
            input.TextChanged += new EventHandler(input_TextChanged);
            // Run once by hand so that the OK button's state already fits the default text before
            // the first keystroke; for example, an empty default in number mode starts with OK
            // disabled.
            input_TextChanged(null, null);
        }

        //数字输入时只有数字才能确定
        private void input_TextChanged(object sender, EventArgs e)
        {
            double d;
            // Parsing follows the current culture's number format; in text mode OK is always
            // enabled.
            ok.Enabled = type != InputType.IT_NUMBER || double.TryParse(input.Text, out d);
        }

        public static string ShowInputBox(string prompt, string defaultText, InputType type)
        {
            // The text is read inside the using block, before the form is disposed.
            using (ExInputBox box = new ExInputBox(prompt, defaultText, type))
            {
                if (box.ShowDialog() != DialogResult.OK) return null;
                return box.input.Text;
            }
        }
    }
}
