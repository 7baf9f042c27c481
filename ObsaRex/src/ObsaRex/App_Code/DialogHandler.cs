using System;
using System.Drawing;
using System.Windows.Forms;

namespace ObsaRex.App_Code
{
    public static class DialogHandler
    {
        /// <summary>
        /// Asks for the package name, offering the given one; false when cancelled.
        /// </summary>
        public static bool GetPackageName(string defaultName, out string packageName)
        {
            string[] v = Ask(MainForm.BrivaviaMainForm, "Package name", new[] { "Package name" }, new[] { defaultName });
            packageName = v == null || v[0].Trim() == "" ? defaultName : v[0].Trim();
            return v != null;
        }

        public static void ShowError(IWin32Window owner, string message)
        {
            MessageBox.Show(owner, message, "Brivavia", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        /// <summary>
        /// One small dialog for any list of text fields; null when cancelled. A label that ends in
        /// '*' is a password field. The boxes stand right of the widest label.
        /// </summary>
        public static string[] Ask(IWin32Window owner, string title, string[] labels, string[] values)
        {
            using (var f = new Form { Text = title, FormBorderStyle = FormBorderStyle.FixedDialog, MinimizeBox = false, MaximizeBox = false, StartPosition = FormStartPosition.CenterParent })
            {
                var boxes = new TextBox[labels.Length];
                int left = 150;
                foreach (string label in labels)
                    left = Math.Max(left, TextRenderer.MeasureText(label.TrimEnd('*'), f.Font).Width + 20);
                for (int i = 0; i < labels.Length; i++)
                {
                    f.Controls.Add(new Label { Text = labels[i].TrimEnd('*'), Location = new Point(10, 13 + i * 28), AutoSize = true });
                    boxes[i] = new TextBox { Name = "txt" + i, Text = values?[i] ?? "", Location = new Point(left, 10 + i * 28), Width = 260, UseSystemPasswordChar = labels[i].EndsWith("*") };
                    f.Controls.Add(boxes[i]);
                }
                var ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(left + 100, 15 + labels.Length * 28) };
                var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(left + 185, 15 + labels.Length * 28) };
                f.Controls.Add(ok);
                f.Controls.Add(cancel);
                f.AcceptButton = ok;
                f.CancelButton = cancel;
                f.ClientSize = new Size(left + 270, 50 + labels.Length * 28);
                if (f.ShowDialog(owner) != DialogResult.OK) return null;
                var rv = new string[labels.Length];
                for (int i = 0; i < labels.Length; i++) rv[i] = boxes[i].Text;
                return rv;
            }
        }
    }
}
