using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using ObsaRex.App_Code;
using ObsaRex.Menus;
using SyvoVan;

namespace ObsaRex
{
    /// <summary>
    /// The main window: the files collected for a group, the upload queue and the history.
    /// </summary>
    public partial class MainForm : Form
    {
        public enum UserStateEnum { Authorized, Unauthorized, Disabled, WrongVersion, Closed, Offline, OperationFailed }
        public enum BrivaviaOperationStateEnum { Ok, Exists, NotExists, ServerError, WrongVersion, Expired, Offline, UserIsUnauthorized, UserIsDisabled, UserIsClosed }

        public static MainForm BrivaviaMainForm;

        public FilesToGroup FilesToGroup = new FilesToGroup();
        public TaskList TaskList = new TaskList();

        /// <summary>
        /// Raises OnNewDataHasCome when the shell extension has written a batch.
        /// </summary>
        internal MessageHandler msgHandler = new MessageHandler();

        internal TabControl tabControl = new TabControl { Dock = DockStyle.Fill };
        internal TabPage tabFilesToGroup = new TabPage("Files to group");
        internal TabPage tabUploadQueue = new TabPage("Upload queue");
        internal TabPage tabHistory = new TabPage("History");
        internal ListView lvGroup = NewList("File");
        internal ListView lvQueue = NewList("Name", "Status", "Progress", "Link");
        internal ListView lvHistory = NewList("Name", "Status", "Progress", "Link");
        internal Button btnProcessGroup = NewButton("Process group", Properties.Resources.btnProcessGroup_RegularStyle);
        internal Button btnCancelGroup = NewButton("Cancel group", Properties.Resources.btnCancelGroup_RegularStyle);
        internal MenuItem menuAddIn = new MenuItem("Office add-in");

        public MainForm()
        {
            BrivaviaMainForm = this;
            Text = "Brivavia";
            Icon = Properties.Resources.MainIcon;
            ClientSize = new Size(640, 400);

            Menu = new MainMenu(new[]
            {
                new MenuItem("File", new[]
                {
                    new MenuItem("Upload files...", (s, e) => UploadFiles()),
                    new MenuItem("Upload screenshot", (s, e) => UploadScreenshot()),
                    new MenuItem("Download by link...", (s, e) => DownloadByLink()),
                    new MenuItem("Exit", (s, e) => Close())
                }),
                new MenuItem("Account", new[]
                {
                    new MenuItem("Log in...", (s, e) => LogIn()),
                    new MenuItem("Register...", (s, e) => Register()),
                    new MenuItem("Guest link...", (s, e) => GuestLink()),
                    new MenuItem("Settings...", (s, e) => ClientSettings()),
                    menuAddIn
                })
            });
            menuAddIn.Click += (s, e) => { AddInHandler.RegisterLazy(!menuAddIn.Checked); menuAddIn.Checked = AddInHandler.IsAddIn; };
            menuAddIn.Checked = AddInHandler.IsAddIn;

            var groupMenu = new ExtendedGroupsContextMenu();
            groupMenu.AddMenuItem(new MenuItem("Open", (s, e) => OpenFileHandler.OpenFile(this, SelectedGroupFile)), enGroupsMenuItems.Open);
            groupMenu.AddMenuItem(new MenuItem("Remove", (s, e) => { if (SelectedGroupFile != -1) FilesToGroup.DeleteFile(SelectedGroupFile); }), enGroupsMenuItems.Remove);
            lvGroup.ContextMenu = groupMenu;
            lvGroup.DoubleClick += (s, e) => OpenFileHandler.OpenFile(this, SelectedGroupFile);
            lvQueue.ContextMenu = new ContextMenu(new[] { new MenuItem("Start", (s, e) => { foreach (var t in Selected(lvQueue)) TaskList.Start(t); }) });
            lvHistory.ContextMenu = new ContextMenu(new[] { new MenuItem("Clear history", (s, e) => ClearHistory()) });
            lvQueue.DoubleClick += (s, e) => OpenFileHandler.OpenFile(this, Selected(lvQueue).FirstOrDefault());
            lvHistory.DoubleClick += (s, e) => OpenFileHandler.OpenFile(this, Selected(lvHistory).FirstOrDefault());

            btnProcessGroup.Click += (s, e) => ProcessGroup();
            btnCancelGroup.Click += (s, e) => FilesToGroup.DeleteAllFiles();
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 36, FlowDirection = FlowDirection.RightToLeft };
            buttons.Controls.AddRange(new Control[] { btnCancelGroup, btnProcessGroup });
            tabFilesToGroup.Controls.Add(lvGroup);
            tabFilesToGroup.Controls.Add(buttons);
            tabUploadQueue.Controls.Add(lvQueue);
            tabHistory.Controls.Add(lvHistory);
            tabControl.TabPages.AddRange(new[] { tabFilesToGroup, tabUploadQueue, tabHistory });
            Controls.Add(tabControl);

            msgHandler.OnNewDataHasCome += ShellExtensionHandler.msgHandler_OnNewDataHasCome;
            FilesToGroup.Changed += ShowGroup;
            TaskList.TaskChanged += t => { if (IsHandleCreated) BeginInvoke((Action)ShowTasks); };
            HandleCreated += (s, e) => ShowTasks();
        }

        static ListView NewList(params string[] columns)
        {
            var lv = new ListView { Dock = DockStyle.Fill, View = View.Details, FullRowSelect = true };
            foreach (var c in columns) lv.Columns.Add(c, c == "Name" || c == "File" ? 240 : c == "Link" ? 200 : 90);
            return lv;
        }

        static Button NewButton(string text, Image image)
        {
            return new Button { Text = text, Width = 120, Height = 28, BackgroundImage = image, BackgroundImageLayout = ImageLayout.Stretch };
        }

        int SelectedGroupFile => lvGroup.SelectedItems.Count == 0 ? -1 : (int)lvGroup.SelectedItems[0].Tag;

        static BrivaviaTask[] Selected(ListView lv) => lv.SelectedItems.Cast<ListViewItem>().Select(i => (BrivaviaTask)i.Tag).ToArray();

        /// <summary>
        /// Shows the tab that a command names.
        /// </summary>
        public void ShowTab(enCommand command)
        {
            tabControl.SelectedTab = command == enCommand.FilesToGroup ? tabFilesToGroup : command == enCommand.History ? tabHistory : tabUploadQueue;
            Show();
            Activate();
        }

        void ShowGroup()
        {
            lvGroup.Items.Clear();
            foreach (var f in FilesToGroup)
                lvGroup.Items.Add(new ListViewItem(f.Value) { Tag = f.Key });
        }

        void ShowTasks()
        {
            Fill(lvQueue, TaskList.Queue);
            Fill(lvHistory, TaskList.History);
        }

        static void Fill(ListView lv, BrivaviaTask[] tasks)
        {
            lv.BeginUpdate();
            lv.Items.Clear();
            foreach (var t in tasks)
            {
                string progress = t.FileSize == 0 ? "" : (100 * t.FilePosition / t.FileSize) + "%";
                lv.Items.Add(new ListViewItem(new[] { t.FileName, t.ErrorText == null ? t.Status.ToString() : t.Status + ": " + t.ErrorText, progress, t.Link ?? "" }) { Tag = t });
            }
            lv.EndUpdate();
        }

        /// <summary>
        /// Uploads the group as one package, as the shell extension's commit does.
        /// </summary>
        void ProcessGroup()
        {
            string index = "Group" + Environment.TickCount;
            using (var segment = new ShellLib.Segment("ObsaRex" + index, ShellLib.SharedMemoryCreationFlag.Create, 0))
                segment.CopyStreamToSharedMemory(new System.IO.MemoryStream(System.Text.Encoding.UTF8.GetBytes("\t\t\t1\t0\t0\n")));
            ShellExtensionHandler.msgHandler_OnNewDataHasCome(index);
        }

        void UploadFiles()
        {
            using (var d = new OpenFileDialog { Multiselect = true, Title = "Upload files" })
            {
                if (d.ShowDialog(this) != DialogResult.OK) return;
                if (d.FileNames.Length == 1)
                {
                    UploadHandler.DoUpload(d.FileNames[0], true, null, null);
                    return;
                }
                var items = new FileItemList();
                items.AddRange(d.FileNames.Select(f => new FileItem { FileName = f }));
                if (DialogHandler.GetPackageName(CommonCode.CreatePackageName(items), out string name))
                    UploadHandler.DoUpload(d.FileNames, name + ".zip", true, null, null);
            }
        }

        void UploadScreenshot()
        {
            Rectangle r = Screen.PrimaryScreen.Bounds;
            using (var image = new Bitmap(r.Width, r.Height))
            {
                using (var g = Graphics.FromImage(image))
                    g.CopyFromScreen(r.Location, Point.Empty, r.Size);
                UploadHandler.UploadScreenshot(image);
            }
        }

        void DownloadByLink()
        {
            if (!DownloadHandler.GetDownloadLink(out string link)) return;
            if (!DownloadHandler.GetDownloadDirectory(out string path)) return;
            if (DownloadHandler.GetDownloadResponse(this, null, link, out var response))
                TaskList.AddTask(new BrivaviaTaskDownload(response, path));
        }
    }
}
