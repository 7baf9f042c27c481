using System.Collections;
using System.IO;
using System.IO.Compression;
using System.Linq;
using ObsaRex;
using SyvoVan;
using Xunit;

namespace Tests
{
    public class UploadTests
    {
        static byte[] OnServer(BrivaviaTaskUpload task) => File.ReadAllBytes(Path.Combine(TestEnv.Folder, "server", "files", task.PackageID.ToString()));

        [Fact]
        public void OneFileUploadsInBlocksAndGetsItsLink()
        {
            TestEnv.LogInNewUser();
            BrivaviaTaskUpload.BlockSize = 1000;
            // A phone entry without its provider is sent without one.
            AppPreferences.Parameter_IsCellPhoneNotification = true;
            AppPreferences.Parameter_NotificationCellPhoneList = "555;556/2";
            try
            {
                string file = TestEnv.NewFile("one file.txt", 2500);
                UploadHandler.DoUpload(file, true, "d", "s");
                var task = (BrivaviaTaskUpload)TestEnv.WaitForEnd(TestEnv.LastTask());
                Assert.Equal(enTaskStatus.Completed, task.Status);
                Assert.StartsWith(AppPreferences.Parameter_HostToUpload + "d/", task.Link);
                Assert.Equal(File.ReadAllBytes(file), OnServer(task));
                Assert.Contains(task, TestEnv.Form.TaskList.History);
                Assert.Null(task.ErrorText);
                Assert.Contains("556", TestEnv.Server.State.Packages.Find(p => p.ID == task.PackageID).Settings);
            }
            finally
            {
                BrivaviaTaskUpload.BlockSize = 256 * 1024;
                AppPreferences.Parameter_IsCellPhoneNotification = false;
                AppPreferences.Parameter_NotificationCellPhoneList = "";
            }
        }

        [Fact]
        public void FilesAndFolderUploadAsOneZip()
        {
            TestEnv.LogInNewUser();
            string a = TestEnv.NewFile("a.txt", 10), b = TestEnv.NewFile("b.txt", 20), c = TestEnv.NewFile("c.txt", 30);
            string folder = Path.GetDirectoryName(c);
            Directory.CreateDirectory(Path.Combine(folder, "sub"));
            File.WriteAllText(Path.Combine(folder, "sub", "d.txt"), "d");
            UploadHandler.DoUpload(new ArrayList { a, b }, new ArrayList { folder }, "pack.zip", true, null, null);
            var task = (BrivaviaTaskUpload)TestEnv.WaitForEnd(TestEnv.LastTask());
            Assert.Equal(enTaskStatus.Completed, task.Status);
            using (var zip = new ZipArchive(new MemoryStream(OnServer(task))))
                Assert.Equal(new[] { "a.txt", "b.txt", Path.GetFileName(folder) + "/c.txt", Path.GetFileName(folder) + "/sub/d.txt" }.OrderBy(n => n, System.StringComparer.Ordinal),
                    zip.Entries.Select(e => e.FullName).OrderBy(n => n, System.StringComparer.Ordinal));
        }

        [Fact]
        public void TaskStoppedPartWayRunsOnWhenStartedAgain()
        {
            TestEnv.LogInNewUser();
            BrivaviaTaskUpload.BlockSize = 1000;
            string host = AppPreferences.Parameter_HostToUpload;
            // The server goes away once the first block is up.
            System.Action<BrivaviaTask> outage = t => { if (t.FilePosition > 0) AppPreferences.Parameter_HostToUpload = "http://127.0.0.1:" + TestEnv.FreePort() + "/"; };
            TestEnv.Form.TaskList.TaskChanged += outage;
            try
            {
                string file = TestEnv.NewFile("restarted.txt", 2500);
                UploadHandler.DoUpload(file, true, null, null);
                var task = (BrivaviaTaskUpload)TestEnv.WaitForEnd(TestEnv.LastTask());
                Assert.Equal(new object[] { enTaskStatus.Error, 1000L }, new object[] { task.Status, task.FilePosition });
                TestEnv.Form.TaskList.TaskChanged -= outage;
                AppPreferences.Parameter_HostToUpload = host;
                TestEnv.Form.TaskList.Start(task);
                TestEnv.WaitForEnd(task);
                Assert.Equal(enTaskStatus.Completed, task.Status);
                Assert.StartsWith(host + "d/", task.Link);
                Assert.Null(task.ErrorText);
                Assert.Equal(File.ReadAllBytes(file), OnServer(task));
            }
            finally
            {
                TestEnv.Form.TaskList.TaskChanged -= outage;
                AppPreferences.Parameter_HostToUpload = host;
                BrivaviaTaskUpload.BlockSize = 256 * 1024;
            }
        }

        [Fact]
        public void WaitingTaskStartsOnlyWhenStartedAndMissingFileEndsInError()
        {
            TestEnv.LogInNewUser();
            string file = TestEnv.NewFile("gone.txt", 5);
            UploadHandler.DoUpload(file, false, null, null);
            var task = TestEnv.LastTask();
            System.Threading.Thread.Sleep(300);
            Assert.Equal(enTaskStatus.WaitingForStart, task.Status);
            File.Delete(file);
            TestEnv.Form.TaskList.Start(task);
            TestEnv.WaitForEnd(task);
            Assert.Equal(enTaskStatus.Error, task.Status);
            Assert.Contains("gone.txt", task.ErrorText);
        }
    }
}
