/*
 * Registers or unregisters a COM-visible managed Office add-in by writing registry keys directly,
 * choosing the action from the first command-line argument. Install checks that Word, Excel or
 * PowerPoint is registered, runs a bundled MSI quietly, and then writes the class keys under both
 * HKEY_CLASSES_ROOT and HKEY_LOCAL_MACHINE\SOFTWARE\Classes plus one add-in key per Office
 * application. Uninstall deletes the same keys through a recursive helper. Progress and exceptions
 * are appended to a log file next to the executable, and results go to the console.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security.Principal;
using Microsoft.Win32;

namespace RegisterAddIn
{
    class Program
    {
        #region Constants

        /// <summary>
        /// ProgID key under HKEY_CLASSES_ROOT. DeleteKey only understands this hive prefix and the
        /// HKEY_LOCAL_MACHINE one, so every key path here must start with one of them.
        /// </summary>
        static readonly string keyCR = @"HKEY_CLASSES_ROOT\GarsaRex.Connect";
        /// <summary>
        /// CLSID key under HKEY_CLASSES_ROOT, holding the server entries that point COM at the
        /// managed DLL.
        /// </summary>
        static readonly string keyCrID = @"HKEY_CLASSES_ROOT\CLSID\{22C566DA-171D-4119-B34A-41B5EB16FBC4}";

        /// <summary>
        /// The same ProgID and CLSID keys under HKEY_LOCAL_MACHINE\SOFTWARE\Classes, which is one
        /// of the sources merged into HKEY_CLASSES_ROOT.
        /// </summary>
        static readonly string keyClasses = @"HKEY_LOCAL_MACHINE\SOFTWARE\Classes\GarsaRex.Connect";
        static readonly string keyID = @"HKEY_LOCAL_MACHINE\SOFTWARE\Classes\CLSID\{22C566DA-171D-4119-B34A-41B5EB16FBC4}";

        /// <summary>
        /// Per-application add-in keys. Install writes them and uninstall deletes them first.
        /// </summary>
        static readonly string keyWord = @"HKEY_LOCAL_MACHINE\Software\Microsoft\Office\Word\Addins\GarsaRex.Connect";
        static readonly string keyExcel = @"HKEY_LOCAL_MACHINE\Software\Microsoft\Office\Excel\Addins\GarsaRex.Connect";
        static readonly string keyPowerPoint = @"HKEY_LOCAL_MACHINE\Software\Microsoft\Office\PowerPoint\Addins\GarsaRex.Connect";

        #endregion
        /// <summary>
        /// The argument is trimmed and lower-cased, so " I " selects install. Both startup log
        /// lines are written before the argument is checked, so a run with no arguments still
        /// leaves them in the log.
        /// </summary>
        static void Main(string[] args)
        {
            LogWrite("regesterer Started");
            LogWrite("Elevated: " + IsElevated.ToString());
            if (args.Count()==0)
            {
                Console.WriteLine("Argument missing");
            }
            else
            {
				
				
				// Register or unregister
                var action = args[0].Trim().ToLower();
                switch (action)
                {
                    // Install steps run in this order, and an early return skips the registry
                    // writes. This means a failed Office check or a failed MSI run leaves the
                    // registry untouched.
                    case "i":
					
					// check if office installed
					if (!IsOfficeInstalled())
					{
					 Console.WriteLine("Microsoft Office Detection Failed");
                     return;
					}
					
					// Install extensibility
					if (!InstallExtensibility())
					{
					 Console.WriteLine("Failed to install Extensibility");
                     return;
					}
					
                        RegistryRegister();
                        break;
                    // Uninstall runs without the Office or MSI checks.
                    case "u":
                        RegistryUnregister();
                        break; 
                    default:
                        Console.WriteLine("Invalid argument");
                        break;
                }
				
            }


        }

        private static string GetDllVersion(string filePath)
        {
            return Assembly.LoadFile(filePath).GetName().Version.ToString();
        }

        /// <summary>
        /// Folder of the running executable's main module. The DLL, the MSI and log.txt are all
        /// expected there.
        /// </summary>
        private static string GetCurrentFolder()
        {
            return Path.GetDirectoryName(Assembly.GetExecutingAssembly().GetModules(false)[0].FullyQualifiedName);
        }

        private static void RegistryRegister()
        {
            RegistryRegister(GetCurrentFolder());
        }

        /// <summary>
        /// Every write happens inside one try block. The first exception stops the remaining
        /// writes, and the keys already written stay in place. Registry.SetValue creates any
        /// missing keys along each path.
        /// </summary>
        private static void RegistryRegister(string dllFolder)
        {
            try
            {
                // Plain concatenation, so dllFolder must not end with a backslash.
                var filePath = dllFolder + "\\GarsaRex.dll";
                var version = GetDllVersion(filePath);


                // HKEY_CLASSES_ROOT
                Registry.SetValue(keyCR, "", "GarsaRex.Connect");
                Registry.SetValue(keyCR + @"\CLSID", "", "{22C566DA-171D-4119-B34A-41B5EB16FBC4}");
                Registry.SetValue(keyCR + @"\CLSID\{22C566DA-171D-4119-B34A-41B5EB16FBC4}", "", "GarsaRex.Connect");

                // The default value mscoree.dll makes COM start the .NET runtime. The runtime then
                // loads the class named in Class from the assembly given by Assembly and CodeBase.
                Registry.SetValue(keyCrID + @"\InprocServer32", "", "mscoree.dll");
                Registry.SetValue(keyCrID + @"\InprocServer32", "Assembly", "GarsaRex, Version=" + version + ", Culture=neutral, PublicKeyToken=null");
                Registry.SetValue(keyCrID + @"\InprocServer32", "CodeBase", "file:///" + filePath.Replace(@"\", "/"));
                Registry.SetValue(keyCrID + @"\InprocServer32", "RuntimeVersion", "v2.0.50727");
                Registry.SetValue(keyCrID + @"\InprocServer32", "Class", "GarsaRex.Connect");
                Registry.SetValue(keyCrID + @"\InprocServer32", "ThreadingModel", "Both");

                // Repeats the entries under a subkey named by the assembly version, for example
                // InprocServer32\1.0.0.0.
                Registry.SetValue(keyCrID + @"\InprocServer32\" + version, "CodeBase", "file:///" + filePath.Replace(@"\", "/"));
                Registry.SetValue(keyCrID + @"\InprocServer32\" + version, "RuntimeVersion", "v2.0.50727");
                Registry.SetValue(keyCrID + @"\InprocServer32\" + version, "Class", "GarsaRex.Connect");
                Registry.SetValue(keyCrID + @"\InprocServer32\" + version, "Assembly", "GarsaRex, Version=" + version + ", Culture=neutral, PublicKeyToken=null");

                Registry.SetValue(keyCrID + @"\ProgId", "", "GarsaRex.Connect");
                Registry.SetValue(keyCrID + @"\VersionIndependentProgId", "", "GarsaRex.Connect");

                // Programmable has no values, so SetValue cannot create it. CreateSubKey needs a
                // path relative to the hive, so the prefix is stripped first, leaving
                // CLSID\{...}\Programmable. Close releases the returned handle.
                var key = Registry.ClassesRoot.CreateSubKey(keyCrID.Substring(@"HKEY_CLASSES_ROOT\".Length) + @"\Programmable");
                key.Close();


                // HKEY_LOCAL_MACHINE
                Registry.SetValue(keyClasses, "", "GarsaRex.Connect");
                Registry.SetValue(keyClasses + @"\CLSID", "", "{22C566DA-171D-4119-B34A-41B5EB16FBC4}");
                Registry.SetValue(keyClasses + @"\CLSID\{22C566DA-171D-4119-B34A-41B5EB16FBC4}", "", "GarsaRex.Connect");

                Registry.SetValue(keyID + @"\InprocServer32", "", "mscoree.dll");
                Registry.SetValue(keyID + @"\InprocServer32", "Assembly", "GarsaRex, Version=" + version + ", Culture=neutral, PublicKeyToken=null");
                Registry.SetValue(keyID + @"\InprocServer32", "CodeBase", "file:///" + filePath.Replace(@"\", "/"));
                Registry.SetValue(keyID + @"\InprocServer32", "RuntimeVersion", "v2.0.50727");
                Registry.SetValue(keyID + @"\InprocServer32", "Class", "GarsaRex.Connect");
                Registry.SetValue(keyID + @"\InprocServer32", "ThreadingModel", "Both");

                Registry.SetValue(keyID + @"\InprocServer32\" + version, "CodeBase", "file:///" + filePath.Replace(@"\", "/"));
                Registry.SetValue(keyID + @"\InprocServer32\" + version, "RuntimeVersion", "v2.0.50727");
                Registry.SetValue(keyID + @"\InprocServer32\" + version, "Class", "GarsaRex.Connect");
                Registry.SetValue(keyID + @"\InprocServer32\" + version, "Assembly", "GarsaRex, Version=" + version + ", Culture=neutral, PublicKeyToken=null");

                Registry.SetValue(keyID + @"\ProgId", "", "GarsaRex.Connect");
                Registry.SetValue(keyID + @"\VersionIndependentProgId", "", "GarsaRex.Connect");

                key = Registry.LocalMachine.CreateSubKey(keyID.Substring(@"HKEY_LOCAL_MACHINE\".Length) + @"\Programmable");
                key.Close();


                // Office add-in registry
                Registry.SetValue(keyWord, "FriendlyName", "Brivavia");
                Registry.SetValue(keyWord, "Description", "Brivavia Upload add-in");
                // LoadBehavior is written as a DWORD. The value 3 asks the Office application to
                // load the add-in at startup.
                Registry.SetValue(keyWord, "LoadBehavior", 3, RegistryValueKind.DWord);

                Registry.SetValue(keyExcel, "FriendlyName", "Brivavia");
                Registry.SetValue(keyExcel, "Description", "Brivavia Upload add-in");
                Registry.SetValue(keyExcel, "LoadBehavior", 3, RegistryValueKind.DWord);

                Registry.SetValue(keyPowerPoint, "FriendlyName", "Brivavia");
                Registry.SetValue(keyPowerPoint, "Description", "Brivavia Upload add-in");
                Registry.SetValue(keyPowerPoint, "LoadBehavior", 3, RegistryValueKind.DWord);

                Console.WriteLine("Registration Completed");
            }
            catch (Exception ex)
            {
                Console.WriteLine("Registration Failed");
                LogWrite(ex);
            }
        }

        /// <summary>
        /// Office add-in keys are removed before the class keys. Each DeleteKey call logs and
        /// absorbs its own errors, so a failure on one key does not stop the attempts on the keys
        /// after it.
        /// </summary>
        private static void RegistryUnregister()
        {
            try
            {
                DeleteKey(keyWord);
                DeleteKey(keyExcel);
                DeleteKey(keyPowerPoint);

                DeleteKey(keyClasses);
                DeleteKey(keyID);

                // HKEY_CLASSES_ROOT shows HKEY_LOCAL_MACHINE\SOFTWARE\Classes entries, so these
                // keys may already be gone. In that case OpenSubKey returns null and DeleteKey
                // does nothing.
                DeleteKey(keyCR);
                DeleteKey(keyCrID);

                Console.WriteLine("Unregistered Successfully");

            }
            catch (Exception ex)
            {
                Console.WriteLine("Undegister Failed");
                LogWrite(ex);
            }
        }

        /// <summary>
        /// Takes a full path with a hive prefix and deletes it depth-first: child keys first, then
        /// named values, then the key itself. DeleteSubKey refuses a key that still has subkeys,
        /// which is why the children go first. A path with any other prefix is ignored.
        /// </summary>
        private static void DeleteKey(string key)
        {
            try
            {
                LogWrite("Delete Key");
                LogWrite(key);
            const string classesRoot = @"HKEY_CLASSES_ROOT\";
            const string localMachine = @"HKEY_LOCAL_MACHINE\";

            if (key.StartsWith(classesRoot))
            {
                // Strips the hive prefix. For example, HKEY_CLASSES_ROOT\CLSID\{...} becomes
                // CLSID\{...}.
                var newKey = key.Substring(classesRoot.Length);
                var regkey = Registry.ClassesRoot.OpenSubKey(newKey);
                if (regkey != null)
                {
                    // Recursive delete subkey
                    var names = regkey.GetSubKeyNames();
                    foreach (var name in names)
                    {
                        // The child path keeps the hive prefix, so the recursive call enters this
                        // same branch.
                        DeleteKey(string.Format(@"{0}\{1}", key, name));
                    }

                    // The read-only handle regkey is only used to list names. DeleteValue needs
                    // this writable handle.
                    var registryKey = Registry.ClassesRoot.OpenSubKey(newKey, true);

                    // Delete Value
                    var valueNames = regkey.GetValueNames();
                    foreach (var valueName in valueNames)
                    {
                        // The unnamed default value is skipped, because it is removed together
                        // with the key.
                        if (string.IsNullOrEmpty(valueName))
                            continue;
                        LogWrite("key: " + valueName);
                        LogWrite(string.Format(@"{0}\{1}", newKey, valueName));
                        registryKey.DeleteValue(valueName);
                    }

                    registryKey.Close();
                    regkey.Close();
                    // Reopens the key to confirm it still exists before calling DeleteSubKey,
                    // which throws on a missing key.
                    var openedkey = Registry.ClassesRoot.OpenSubKey(newKey);
                    if(openedkey != null)
                    {
                        openedkey.Close();
                        Registry.ClassesRoot.DeleteSubKey(newKey);
                    }
                }
                return;
            }

            // Mirrors the HKEY_CLASSES_ROOT branch for HKEY_LOCAL_MACHINE paths.
            if (key.StartsWith(localMachine))
            {
                var newKey = key.Substring(localMachine.Length);
                var regkey = Registry.LocalMachine.OpenSubKey(newKey);
                if (regkey != null)
                {
                    // Recursive delete subkey
                    var names = regkey.GetSubKeyNames();
                    foreach (var name in names)
                    {
                        LogWrite("Delete SubKey");
                        
                        DeleteKey(string.Format(@"{0}\{1}", key, name));
                    }

                    var registryKey = Registry.LocalMachine.OpenSubKey(newKey, true);

                    // Delete Value
                    var valueNames = regkey.GetValueNames();
                    foreach (var valueName in valueNames)
                    {
                        if (string.IsNullOrEmpty(valueName))
                            continue;
                        LogWrite("key: " + valueName);
                        LogWrite(string.Format(@"{0}\{1}", key, valueName));
                        registryKey.DeleteValue(valueName);
                    }
                    
                    registryKey.Close();
                    regkey.Close();
                    var openedkey = Registry.LocalMachine.OpenSubKey(newKey);
                    if (openedkey != null)
                    {
                        openedkey.Close();
                        Registry.LocalMachine.DeleteSubKey(newKey);
                    }
                }
                return;
            }
            }
            catch (Exception ex)
            {
                // Only the error is logged. When a child deletion fails, the recursion continues
                // in the parent, whose own DeleteSubKey will then fail too and be logged.
                LogWrite(ex);
            }
        }

        #region Status Check

        /// <summary>
        /// True when the current Windows identity is in the Administrators role. Main only logs
        /// this value; it does not block any step.
        /// </summary>
        public static bool IsElevated => new WindowsPrincipal(WindowsIdentity.GetCurrent())
            .IsInRole(WindowsBuiltInRole.Administrator);

        /// <summary>
        /// Tries to load the named assembly by its full strong name. Any load failure is reported
        /// as false.
        /// </summary>
        public bool IsExtensibilityInstalled
        {
            get
            {
                try
                {
                    var assembly = Assembly.Load("Extensibility, Version=7.0.3300.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a");
                    return assembly != null;
                }
                catch
                {
                    return false;
                }
            }
        }

        /// <summary>
        /// Returns true as soon as any one of the three ProgIDs resolves. GetTypeFromProgID returns
        /// null for an unregistered ProgID, so a missing application does not throw.
        /// </summary>
        private static bool IsOfficeInstalled()
        {
            var type = Type.GetTypeFromProgID("Word.Application");
            if (type != null)
                return true;

            type = Type.GetTypeFromProgID("Excel.Application");
            if (type != null)
                return true;

            type = Type.GetTypeFromProgID("PowerPoint.Application");
            if (type != null)
                return true;

            return false;
        }

        #endregion

        #region Install

        private static bool InstallExtensibility()
        {
            var path = GetCurrentFolder() + @"\ExtensibilityMSM.msi";
            // The MSI is started through its file association with the quiet switch. Only
            // finishing within 120000 ms (2 minutes) with exit code 0 counts as success.
            var p = Process.Start(path,"/q");
            // The && short-circuits, so ExitCode is read only after the process has exited.
            // Reading ExitCode earlier would throw.
            return p.WaitForExit(120000) && p.ExitCode == 0;
        }

        #endregion

        #region Log Helper

        /// <summary>
        /// Writes the exception's type, message and stack trace to the log as three separate lines.
        /// </summary>
        private static void LogWrite(Exception ex)
        {
            LogWrite(ex.GetType().FullName);
            LogWrite(ex.Message);
            LogWrite(ex.StackTrace);
        }

        /// <summary>
        /// Appends to log.txt beside the executable and creates it if missing. The file is opened
        /// and closed for each line, so every entry is written out immediately.
        /// </summary>
        private static void LogWrite(string s)
        {
            var path = GetCurrentFolder() + @"\log.txt";
            using (var sw = new StreamWriter(path, true))
            {
                sw.WriteLine(s);
            }
        }

        #endregion
    }
}
