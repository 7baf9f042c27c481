using System.Diagnostics;
using System.IO;
using System.Threading;
using Microsoft.Win32;
using OfficeHost;
using Xunit;

namespace Tests
{
    [Collection("registry")]
    public class GarsaRexTests
    {
        /// <summary>
        /// Clicks the host's button with ObsaRexPath pointing at a script that records its arguments.
        /// </summary>
        static string Click(string host, Document document)
        {
            string dir = Path.Combine(Path.GetTempPath(), "GarsaRexTests");
            Directory.CreateDirectory(dir);
            string script = Path.Combine(dir, "record.sh"), record = Path.Combine(dir, "args.txt");
            File.Delete(record);
            File.WriteAllText(script, "#!/bin/sh\nfor a in \"$@\"; do echo \"$a\"; done > \"" + record + "\"\n");
            Process.Start("chmod", "+x \"" + script + "\"").WaitForExit();
            Registry.SetValue(@"HKEY_LOCAL_MACHINE\SOFTWARE\Brivavia", "ObsaRexPath", script);
            Host.Run(new GarsaRex.Connect(), Host.CreateApplication(host, "14.0", document), TextWriter.Null);
            for (int i = 0; i < 50 && !File.Exists(record); i++) Thread.Sleep(100);
            Thread.Sleep(200);
            return File.Exists(record) ? File.ReadAllText(record) : null;
        }

        [Theory]
        [InlineData("Word")]
        [InlineData("Excel")]
        [InlineData("PowerPoint")]
        public void ButtonSavesAChangedDocumentThenStartsObsaRex(string host)
        {
            string file = Path.Combine(Path.GetTempPath(), "GarsaRexTests", "my " + host + ".doc");
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            File.WriteAllText(file, "x");
            var document = new Document(file, null) { Saved = false };
            Assert.Equal("/c:Upload\n/f:" + file + "\n", Click(host, document));
            Assert.Equal(1, document.SaveCount);
        }

        [Fact]
        public void KeyWithoutThePathValueIsToldAsNotFound()
        {
            using (var key = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\Brivavia"))
                key.DeleteValue("ObsaRexPath", false);
            var document = new Document(null, Path.Combine(Path.GetTempPath(), "GarsaRexTests", "not found.doc"));
            Assert.Equal("MessageBoxForm: OK ", TestEnv.ClosingDialogs(() => Host.Run(new GarsaRex.Connect(), Host.CreateApplication("Word", "14.0", document), TextWriter.Null)));
        }

        [Theory]
        [InlineData("Word")]
        [InlineData("Excel")]
        [InlineData("PowerPoint")]
        public void NewDocumentIsNamedFirstAndACancelledDialogStartsNothing(string host)
        {
            string file = Path.Combine(Path.GetTempPath(), "GarsaRexTests", "new " + host + ".doc");
            var named = new Document(null, file);
            Assert.Equal("/c:Upload\n/f:" + file + "\n", Click(host, named));
            var cancelled = new Document(null, null);
            Assert.Null(Click(host, cancelled));
            Assert.Equal(0, cancelled.SaveCount);
        }

        [Theory]
        [InlineData("Word")]
        [InlineData("Excel")]
        [InlineData("PowerPoint")]
        public void RibbonFollowsTheVersion(string host)
        {
            foreach (var v in new[] { "12.0", "14.0" })
            {
                var connect = new GarsaRex.Connect();
                System.Array custom = new object[0];
                connect.OnConnection(Host.CreateApplication(host, v, new Document(null, null)), Extensibility.ext_ConnectMode.ext_cm_Startup, null, ref custom);
                string xml = ((Microsoft.Office.Core.IRibbonExtensibility)connect).GetCustomUI("");
                Assert.Contains(v == "12.0" ? "office/2006/01/customui" : "office/2009/07/customui", xml);
                Assert.Contains("onAction=\"Brivavia_" + host + "\"", xml);
            }
            Assert.NotNull(new GarsaRex.Connect().LoadImage("Brivavia"));
        }
    }
}
