using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Brivavia.Common;
using ObsaRex;
using SyvoVan;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>
    /// One server stand-in on a free port, preferences in a temp folder, and the main window made
    /// as Program makes it, shared by the tests.
    /// </summary>
    static class TestEnv
    {
        public static readonly string Folder = Path.Combine(Path.GetTempPath(), "BrivaviaTests" + Guid.NewGuid().ToString("N"));
        public static BrivaviaServer.Server Server;
        public static MainForm Form;
        public static int Port;

        public static void Start()
        {
            if (Server != null) return;
            Directory.CreateDirectory(Folder);
            Port = FreePort();
            Server = new BrivaviaServer.Server(Port, Path.Combine(Folder, "server"));
            Server.Start();
            AppPreferences.AppDataFolder = Path.Combine(Folder, "app");
            AppPreferences.Load();
            AppPreferences.Parameter_HostToUpload = "http://127.0.0.1:" + Port + "/";
            var ready = new ManualResetEvent(false);
            var ui = new Thread(() =>
            {
                Form = new MainForm();
                var handle = Form.Handle;
                ready.Set();
                System.Windows.Forms.Application.Run();
            }) { IsBackground = true };
            ui.SetApartmentState(ApartmentState.STA);
            ui.Start();
            ready.WaitOne();
            Pipe = new PipeService(Form);
            ConnectionHandler.CreateServiceHost<PipeService, IPipeCommand>(Pipe).Open();
        }

        public static PipeService Pipe;

        /// <summary>
        /// Runs the action while another thread closes every dialog that it opens, and gives the
        /// dialogs' texts.
        /// </summary>
        public static string ClosingDialogs(System.Action action)
        {
            var seen = new System.Text.StringBuilder();
            bool running = true;
            var closer = new Thread(() =>
            {
                while (running)
                {
                    Thread.Sleep(300);
                    System.Windows.Forms.Form[] forms;
                    // The test thread may open or close a form meanwhile: then look again at the next tick.
                    try { forms = System.Windows.Forms.Application.OpenForms.Cast<System.Windows.Forms.Form>().ToArray(); }
                    catch (InvalidOperationException) { continue; }
                    foreach (var f in forms)
                        if (f != Form && f.IsHandleCreated)
                            f.BeginInvoke((System.Action)(() =>
                            {
                                seen.Append(f.GetType().Name).Append(": ");
                                foreach (System.Windows.Forms.Control c in f.Controls) seen.Append(c.Text).Append(' ');
                                f.Close();
                            }));
                }
            }) { IsBackground = true };
            closer.Start();
            try { action(); }
            finally { running = false; }
            return seen.ToString();
        }

        public static int FreePort()
        {
            var l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            int port = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            return port;
        }

        /// <summary>
        /// Registers a new account on the server and makes it this session's user.
        /// </summary>
        public static string LogInNewUser()
        {
            Start();
            string login = "u" + Guid.NewGuid().ToString("N").Substring(0, 8) + "@test.com", password = Encryptor.Encrypt("secret");
            Assert.Equal(MainForm.BrivaviaOperationStateEnum.Ok, Form.Register(login, password, "hint", "Ann", "Lee", "", "555"));
            return login;
        }

        public static string NewFile(string name, int size)
        {
            string path = Path.Combine(Folder, Guid.NewGuid().ToString("N"), name);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            var data = new byte[size];
            new Random(size).NextBytes(data);
            File.WriteAllBytes(path, data);
            return path;
        }

        public static BrivaviaTask WaitForEnd(BrivaviaTask task)
        {
            for (int i = 0; i < 300 && task.Status != enTaskStatus.Completed && task.Status != enTaskStatus.Error; i++)
                Thread.Sleep(100);
            return task;
        }

        public static BrivaviaTask LastTask()
        {
            var q = Form.TaskList.Queue;
            return q.Length > 0 ? q[q.Length - 1] : Form.TaskList.History[Form.TaskList.History.Length - 1];
        }
    }
}
