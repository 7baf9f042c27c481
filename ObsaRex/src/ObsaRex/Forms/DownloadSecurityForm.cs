using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;

namespace ObsaRex.Forms
{
    /// <summary>
    /// Tells that the package asks for an e-mail address or a password, and links to the page where
    /// it can be downloaded.
    /// </summary>
    public class DownloadSecurityForm : Form
    {
        public DownloadSecurityForm(string message, string page)
        {
            Text = "Protected download";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            ClientSize = new Size(420, 120);
            var link = new LinkLabel { Text = page, Location = new Point(10, 55), Width = 400 };
            link.LinkClicked += (s, e) => Process.Start(page);
            var close = new Button { Text = "Close", DialogResult = DialogResult.Cancel, Location = new Point(335, 88) };
            Controls.Add(new Label { Text = message, Location = new Point(10, 10), Size = new Size(400, 40) });
            Controls.AddRange(new Control[] { link, close });
            CancelButton = close;
        }
    }
}
