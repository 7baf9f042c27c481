/*
 * Reports and changes whether an add-in is registered with Windows, and checks for Office
 * applications. The IsAddIn getter treats the add-in as registered when the registry key named by
 * key exists under HKEY_CLASSES_ROOT. The setter runs RegisterAddIn.exe from the AddIn subfolder
 * next to this assembly, with elevation, and waits for it to exit. RegisterLazy reads the current
 * state first and only runs the tool when the state must change. Failures are logged rather than
 * thrown.
 */
using Microsoft.Win32;
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Windows.Forms;

namespace ObsaRex.App_Code
{
    public static class AddInHandler
    {
        static readonly string key = "GarsaRex.Connect";

        /// <summary>
        /// If true is passed while the key already exists, this returns at once and no elevation
        /// prompt appears.
        /// </summary>
        public static void RegisterLazy(bool isRegister)
        {
            if (isRegister == IsAddIn) return;
            IsAddIn = isRegister;
        }

        public static bool IsAddIn
        {
            get
            {
                RegistryKey rk = null;

                try
                {
                    // The key is opened only to test that it exists; a null result means it is
                    // absent, and any exception is logged and counted as not registered.
                    rk = Registry.ClassesRoot.OpenSubKey(key);

                    if (rk == null) return false;

                    return true;
                }
                catch (Exception ex)
                {
                    Logger.WriteLog(ex);
                    return false;
                }
                finally
                {
                    rk?.Close();
                }
            }
            // Nothing here checks the outcome, so read IsAddIn again to learn the new state.
            set
            {
                RegisterAddIn(value);
            }
        }

        public static void RegisterAddIn(bool isRegister)
        {
            string args, dir, exe;

            try
            {
                args = isRegister ? "i" : "u";
                dir = GetCurrentFolder() + "\\AddIn";
                exe = dir + "\\RegisterAddIn.exe";

                var psi = new ProcessStartInfo(exe, args);
                psi.WorkingDirectory = dir;
                psi.UseShellExecute = true;
                // The "runas" verb asks for elevation and only works because UseShellExecute is
                // true.
                psi.Verb = "runas";
                psi.WindowStyle = ProcessWindowStyle.Hidden;
                try
                {
                    Process.Start(psi).WaitForExit();
                }
                catch (Win32Exception ex)
                {
                    if (ex.NativeErrorCode == 1223) // user refused requesting of elevated privileges
                        MessageBox.Show("The operation was canceled by the user.");
                    else
                        throw;
                }
            }
            catch (Exception ex)
            {
                Logger.WriteLog("RegisterAddIn Failed");
                Logger.WriteLog(ex);
                // exe may not be set yet if an earlier step threw, so the path is rebuilt for the
                // log.
                exe = GetCurrentFolder() + "\\AddIn\\RegisterAddIn.exe";
                Logger.WriteLog("Path: " + exe);
            }

        }

        private static string GetCurrentFolder()
        {
            return Path.GetDirectoryName(Assembly.GetExecutingAssembly().GetModules(false)[0].FullyQualifiedName);
        }

        public static bool IsOfficeInstalled()
        {
            //this will return null if word isnt installed
            Type officeType = Type.GetTypeFromProgID("Word.Application");
            if (officeType != null) return true;

            // Returns true at the first ProgID that resolves, and false only when none of the
            // three does.
            officeType = Type.GetTypeFromProgID("Excel.Application");
            if (officeType != null) return true;

            officeType = Type.GetTypeFromProgID("PowerPoint.Application");
            if (officeType != null) return true;

            return false;
        }

    }

}
