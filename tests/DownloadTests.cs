using System.IO;
using Brivavia.Settings;
using ObsaRex;
using ObsaRex.App_Code.ClientCommand;
using SyvoVan;
using Xunit;

namespace Tests
{
    public class DownloadTests
    {
        static BrivaviaTaskUpload Upload(string name)
        {
            string file = TestEnv.NewFile(name, 5000);
            UploadHandler.DoUpload(file, true, null, null);
            return (BrivaviaTaskUpload)TestEnv.WaitForEnd(TestEnv.LastTask());
        }

        [Fact]
        public void LinkDownloadsTheSameBytesIntoTheFolder()
        {
            TestEnv.LogInNewUser();
            var up = Upload("down.bin");
            Assert.True(DownloadHandler.GetDownloadResponse(null, null, up.Link, out var response));
            string folder = Path.Combine(TestEnv.Folder, "downloads");
            Directory.CreateDirectory(folder);
            var task = new BrivaviaTaskDownload(response, folder);
            TestEnv.Form.TaskList.AddTask(task);
            Assert.Equal(enTaskStatus.Completed, TestEnv.WaitForEnd(task).Status);
            Assert.Equal(File.ReadAllBytes(Path.Combine(up.DirectoryName, up.FileName)), File.ReadAllBytes(Path.Combine(folder, "down.bin")));
            Assert.Contains(task, TestEnv.Form.TaskList.History);
        }

        [Fact]
        public void ProtectedPackageShowsTheSecurityFormAndUnknownLinkTheServersError()
        {
            TestEnv.LogInNewUser();
            AppPreferences.Parameter_RequirePassword = true;
            BrivaviaTaskUpload up;
            try { up = Upload("protected.bin"); }
            finally { AppPreferences.Parameter_RequirePassword = false; }
            ResponseSettingsDownload response = null;
            string shown = TestEnv.ClosingDialogs(() => Assert.False(DownloadHandler.GetDownloadResponse(null, null, up.Link, out response)));
            Assert.Contains("DownloadSecurityForm", shown);
            Assert.Contains(response.DownloadPage, shown);

            TestEnv.ClosingDialogs(() => Assert.False(DownloadHandler.GetDownloadResponse(null, null, up.Link + "x", out response)));
            Assert.Equal(ResponseSettingsDownload.enErrorType.ErrorNotFound, response.ErrorType);
            Assert.Equal("The package is not found.", response.ErrorMessage);
        }
    }
}
