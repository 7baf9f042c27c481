using System.Drawing;
using System.Windows.Forms;

namespace ObsaRex.Forms
{
    /// <summary>
    /// Asks for the download link; IsOK tells whether the user confirmed it.
    /// </summary>
    public class AddLinkDownloadForm : Form
    {
        public TextBox txtUrl = new TextBox { Location = new Point(10, 30), Width = 400 };
        public bool IsOK;

        public AddLinkDownloadForm()
        {
            Text = "Download by link";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            ClientSize = new Size(420, 95);
            var ok = new Button { Text = "OK", Location = new Point(250, 62) };
            var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(335, 62) };
            ok.Click += (s, e) => { IsOK = true; Close(); };
            Controls.Add(new Label { Text = "Download link:", Location = new Point(10, 10), AutoSize = true });
            Controls.AddRange(new Control[] { txtUrl, ok, cancel });
            AcceptButton = ok;
            CancelButton = cancel;
        }
    }
}
