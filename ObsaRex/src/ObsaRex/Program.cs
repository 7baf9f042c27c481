using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.Windows.Forms;
using ObsaRex.App_Code;
using SyvoVan;

namespace ObsaRex
{
    static class Program
    {
        /// <summary>
        /// Reads "/c:&lt;command&gt;" and "/f:&lt;file&gt;". A running ObsaRex gets the command
        /// through the pipe; otherwise this one starts, serves the pipe and carries it out.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            AppPreferences.Load();
            Command command = ParseCommandLine(args);
            if (Forward(command)) return;

            Logger.WriteLog("ObsaRex started");
            Application.EnableVisualStyles();
            var form = new MainForm();
            var service = new PipeService(form);
            ServiceHost host = null;
            try
            {
                host = ConnectionHandler.CreateServiceHost<PipeService, IPipeCommand>(service);
                host.Open();
            }
            catch (Exception ex)
            {
                Logger.WriteLog(ex);
            }
            form.Shown += (s, e) =>
            {
                form.LogInStoredAccount();
                service.Execute(command);
            };
            Application.Run(form);
            try { host?.Close(); } catch (Exception ex) { Logger.WriteLog(ex); }
        }

        internal static Command ParseCommandLine(string[] args)
        {
            var name = enCommand.Empty;
            var commandArgs = new Dictionary<string, object>();
            foreach (string a in args)
            {
                if (a.StartsWith("/c:", StringComparison.OrdinalIgnoreCase))
                    Enum.TryParse(a.Substring(3), true, out name);
                else if (a.StartsWith("/f:", StringComparison.OrdinalIgnoreCase))
                    commandArgs["file"] = a.Substring(3);
            }
            return new Command(name, commandArgs);
        }

        /// <summary>
        /// Hands the command to an ObsaRex that already answers on the pipe; false when none does.
        /// </summary>
        internal static bool Forward(Command command)
        {
            try
            {
                var pipe = ConnectionHandler.CreateDuplexChannel<IPipeCommand, IPipeCommandCallback>(new LogCallback());
                if (!pipe.HelloWorld()) return false;
                pipe.Command(command.Name, command.Args);
                // Mono's Close of a duplex channel waits forever, so the channel is aborted.
                ((IClientChannel)pipe).Abort();
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Writes what the running ObsaRex tells this one into the log.
        /// </summary>
        class LogCallback : IPipeCommandCallback
        {
            public void OnMessage(string message) => Logger.WriteLog(message);
            public void OnUploadProgress(int taskID, long bytesPosition, long bytesTotal) { }
            public void OnUploadStatusChanged(UploadTaskInfo x) => Logger.WriteLog(x.FileName + ": " + x.TaskStatus);
        }
    }
}
