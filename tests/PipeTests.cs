using System.Collections.Concurrent;
using System.IO;
using System.Linq;
using System.ServiceModel;
using System.Threading;
using ObsaRex;
using SyvoVan;
using Xunit;

namespace Tests
{
    public class PipeTests : IPipeCommandCallback
    {
        readonly ConcurrentQueue<string> calls = new ConcurrentQueue<string>();
        public void OnUploadProgress(int taskID, long bytesPosition, long bytesTotal) => calls.Enqueue("progress " + taskID);
        public void OnMessage(string message) => calls.Enqueue("message " + message);
        public void OnUploadStatusChanged(UploadTaskInfo x) => calls.Enqueue("status " + x.TaskID + " " + x.TaskStatus);

        static BrivaviaTask WaitForFile(string name)
        {
            for (int i = 0; i < 100; i++, Thread.Sleep(100))
            {
                var t = TestEnv.Form.TaskList.Queue.Concat(TestEnv.Form.TaskList.History).LastOrDefault(x => x.FileName == name);
                if (t != null) return TestEnv.WaitForEnd(t);
            }
            return null;
        }

        // Mono's net.tcp listener re-arms its accept about 100 ms after a connection and leaves a client
        // that connects in that moment waiting, so no pipe connection follows another sooner than this.
        static void Spaced() => Thread.Sleep(500);

        [Fact]
        public void ForwardedCommandLineUploadsInTheRunningInstance()
        {
            TestEnv.LogInNewUser();
            string file = TestEnv.NewFile("forwarded file.txt", 100);
            Spaced();
            Assert.True(Program.Forward(Program.ParseCommandLine(new[] { "/c:Upload", "/f:" + file })));
            var task = WaitForFile("forwarded file.txt");
            Assert.Equal(enTaskStatus.Completed, task.Status);
            Assert.Equal(Path.GetDirectoryName(file), task.DirectoryName);
        }

        [Fact]
        public void ShellBatchesUploadGroupAndCommit()
        {
            TestEnv.LogInNewUser();
            string a = TestEnv.NewFile("shell a.txt", 10), b = TestEnv.NewFile("shell b.txt", 10), c = TestEnv.NewFile("shell c.txt", 10);
            Spaced();
            ShellExtension.ShellExtension.Send(new[] { "--auto", a });
            Assert.Equal(enTaskStatus.Completed, WaitForFile("shell a.txt").Status);

            string folder = Path.GetDirectoryName(c);
            Spaced();
            ShellExtension.ShellExtension.Send(new[] { "--auto", folder });
            Assert.Equal(enTaskStatus.Completed, WaitForFile(Path.GetFileName(folder) + ".zip").Status);

            Spaced();
            ShellExtension.ShellExtension.Send(new[] { "--group", a, b });
            for (int i = 0; i < 50 && TestEnv.Pipe.GetFileListGroup().Length < 2; i++) Thread.Sleep(100);
            Assert.Equal(new[] { a, b }, TestEnv.Pipe.GetFileListGroup());
            string name = "shell group " + System.Guid.NewGuid().ToString("N");
            Spaced();
            ShellExtension.ShellExtension.Send(new[] { "--commit", "--name=" + name });
            Assert.Equal(enTaskStatus.Completed, WaitForFile(name + ".zip").Status);
            Assert.Empty(TestEnv.Pipe.GetFileListGroup());
        }

        [Fact]
        public void PipeOperationsAnswerFromTheTasks()
        {
            TestEnv.LogInNewUser();
            Spaced();
            var pipe = ConnectionHandler.CreateDuplexChannel<IPipeCommand, IPipeCommandCallback>(this);
            try
            {
                Assert.True(pipe.HelloWorld());
                Assert.True(pipe.IsAuthorized());
                Assert.Equal(typeof(MainForm).Assembly.GetName().Version.ToString(), pipe.GetVersion());
                Assert.True(pipe.Subscribe());
                string file = TestEnv.NewFile("piped.txt", 300);
                int?[] ids = pipe.UploadFileList(new[] { file, file + ".missing" });
                Assert.Null(ids[1]);
                TestEnv.WaitForEnd(TestEnv.Form.TaskList[ids[0].Value]);
                for (int i = 0; i < 50 && !calls.Any(x => x.StartsWith("message")); i++) Thread.Sleep(100);
                Assert.Contains("status " + ids[0] + " Completed", calls);
                Assert.Contains(calls, x => x == "progress " + ids[0]);
                var info = pipe.GetFileInfo(ids[0].Value);
                Assert.StartsWith(AppPreferences.Parameter_HostToUpload + "d/", info.DownloadLink);
                Assert.Contains(pipe.GetTaskListHistory(), x => x.TaskID == ids[0]);
                Assert.DoesNotContain(pipe.GetTaskListUpload(), x => x.TaskID == ids[0]);
                Assert.True(pipe.Unsubscribe());
            }
            finally { ((IClientChannel)pipe).Abort(); }
        }
    }
}
