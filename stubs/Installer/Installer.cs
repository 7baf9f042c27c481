// Stand-in for the product's installer (not part of this project): records where ObsaRex.exe is in
// HKLM\SOFTWARE\Brivavia, value ObsaRexPath (the add-in reads it), and places ExtensibilityMSM.msi, a
// script that stands for the Extensibility package and ends 0, beside RegisterAddIn.exe.
// Usage: Installer [path of ObsaRex.exe]     Installer /u removes that key.
using System;
using System.Diagnostics;
using System.IO;
using Microsoft.Win32;

namespace Installer
{
    static class Installer
    {
        static void Main(string[] args)
        {
            if (args.Length > 0 && args[0] == "/u")
            {
                Registry.LocalMachine.DeleteSubKeyTree(@"SOFTWARE\Brivavia", false);
                Console.WriteLine("ObsaRexPath removed");
                return;
            }
            string exe = Path.GetFullPath(args.Length > 0 ? args[0] : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "..", "..", "out", "ObsaRex.exe"));
            Registry.SetValue(@"HKEY_LOCAL_MACHINE\SOFTWARE\Brivavia", "ObsaRexPath", exe);
            string msi = Path.Combine(Path.GetDirectoryName(exe), "AddIn", "ExtensibilityMSM.msi");
            Directory.CreateDirectory(Path.GetDirectoryName(msi));
            File.WriteAllText(msi, "#!/bin/sh\nexit 0\n");
            Process.Start("chmod", "+x \"" + msi + "\"").WaitForExit();
            Console.WriteLine("ObsaRexPath = " + exe);
        }
    }
}
