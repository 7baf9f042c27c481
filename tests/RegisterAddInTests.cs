using System;
using System.IO;
using System.Reflection;
using Microsoft.Win32;
using Xunit;

namespace Tests
{
    [Collection("registry")]
    public class RegisterAddInTests
    {
        static readonly Type Program = Assembly.Load("RegisterAddIn").GetType("RegisterAddIn.Program");

        static string Run(params string[] args)
        {
            var old = Console.Out;
            var sw = new StringWriter();
            Console.SetOut(sw);
            try { Program.GetMethod("Main", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { args }); }
            finally { Console.SetOut(old); }
            return sw.ToString();
        }

        [Fact]
        public void ArgumentMessagesAreLogged()
        {
            var log = Path.Combine(Path.GetDirectoryName(Program.Assembly.Location), "log.txt");
            File.Delete(log);
            Assert.Equal("Argument missing", Run().Trim());
            Assert.Equal("Invalid argument", Run("x").Trim());
            Assert.Equal(2, File.ReadAllText(log).Split(new[] { "regesterer Started" }, StringSplitOptions.None).Length - 1);
        }

        [Fact]
        public void ExtensibilityCountsAsInstalledOnlyWhenItsInstallEndsWithZero()
        {
            string msi = Path.Combine(Path.GetDirectoryName(Program.Assembly.Location), "ExtensibilityMSM.msi");
            var install = Program.GetMethod("InstallExtensibility", BindingFlags.NonPublic | BindingFlags.Static);
            try
            {
                foreach (var code in new[] { 3, 0 })
                {
                    File.WriteAllText(msi, "#!/bin/sh\nexit " + code + "\n");
                    System.Diagnostics.Process.Start("chmod", "+x \"" + msi + "\"").WaitForExit();
                    Assert.Equal(code == 0, install.Invoke(null, null));
                }
            }
            finally { File.Delete(msi); }
        }

        [Fact]
        public void UnregisterRemovesEveryKeyThatRegisterWrites()
        {
            // Writes the keys as `i` does once Office and Extensibility are found.
            var dllFolder = Path.GetDirectoryName(typeof(SyvoVan.Command).Assembly.Location);
            File.Copy(typeof(SyvoVan.Command).Assembly.Location, Path.Combine(dllFolder, "GarsaRex.dll"), true);
            Program.GetMethod("RegistryRegister", BindingFlags.NonPublic | BindingFlags.Static, null, new[] { typeof(string) }, null)
                .Invoke(null, new object[] { dllFolder });
            Assert.NotNull(Registry.ClassesRoot.OpenSubKey(@"CLSID\{22C566DA-171D-4119-B34A-41B5EB16FBC4}\InprocServer32"));

            Assert.Contains("Unregistered Successfully", Run("u"));
            foreach (var k in new[] { @"GarsaRex.Connect", @"CLSID\{22C566DA-171D-4119-B34A-41B5EB16FBC4}" })
                Assert.Null(Registry.ClassesRoot.OpenSubKey(k));
            foreach (var k in new[] { @"SOFTWARE\Classes\GarsaRex.Connect", @"SOFTWARE\Classes\CLSID\{22C566DA-171D-4119-B34A-41B5EB16FBC4}",
                @"Software\Microsoft\Office\Word\Addins\GarsaRex.Connect", @"Software\Microsoft\Office\Excel\Addins\GarsaRex.Connect",
                @"Software\Microsoft\Office\PowerPoint\Addins\GarsaRex.Connect" })
                Assert.Null(Registry.LocalMachine.OpenSubKey(k));
        }
    }
}
