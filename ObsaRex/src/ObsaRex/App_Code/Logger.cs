/*
 * Appends timestamped entries to the log file named in preferences, and does nothing when no file
 * name is set.
 */
using System;
using System.IO;

namespace ObsaRex.App_Code
{
    public class Logger
    {
        public static void WriteLog(string s)
        {
            var fileName = AppPreferences.Parameter_LogFile;
            if (string.IsNullOrEmpty(fileName))
                return;

            // AppendText creates the file if it is missing, and the file is opened and closed on
            // every call.
            using (StreamWriter w = File.AppendText(fileName))
            {
                w.WriteLine("\r\n\r\n     [{0}]   ---------------", DateTime.Now);
                w.WriteLine(s);
                w.WriteLine();
                w.Flush();
                w.Close();
            }
        }

        public static void WriteLog(Exception ex)
        {
            // Each part is written through the string overload, so type, error code, message and
            // stack trace each get their own timestamp header.
            WriteLog(ex.GetType().FullName);
            if (ex is System.ComponentModel.Win32Exception)
                WriteLog(string.Format("Error code: {0}", ((System.ComponentModel.Win32Exception)ex).NativeErrorCode));
            WriteLog(ex.Message);
            WriteLog(ex.StackTrace);
        }
    }
}
