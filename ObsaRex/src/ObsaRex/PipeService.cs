using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.ServiceModel;
using Microsoft.Win32;
using ObsaRex.App_Code;
using SyvoVan;

namespace ObsaRex
{
    /// <summary>
    /// The pipe that the Office add-in, the shell extension and a second ObsaRex talk to: it
    /// answers from the task list and the group, carries out commands on the main window's thread
    /// and tells subscribers about the uploads.
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, ConcurrencyMode = ConcurrencyMode.Multiple, UseSynchronizationContext = false)]
    public class PipeService : IPipeCommand
    {
        const string RunKey = @"Software\Microsoft\Windows\CurrentVersion\Run";
        readonly MainForm form;
        /// <summary>
        /// Callbacks by the caller's session, since each call may hand a new callback proxy.
        /// </summary>
        readonly Dictionary<string, IPipeCommandCallback> subscribers = new Dictionary<string, IPipeCommandCallback>();
        readonly Dictionary<int, enTaskStatus> statuses = new Dictionary<int, enTaskStatus>();

        public PipeService(MainForm form)
        {
            this.form = form;
            form.TaskList.TaskChanged += Notify;
        }

        public void Command(enCommand cmdName, IDictionary<string, object> args)
        {
            var command = new Command(cmdName, args);
            form.BeginInvoke((Action)(() => Execute(command)));
        }

        /// <summary>
        /// Carries out a command; a segment index in its arguments means a shell-extension batch.
        /// </summary>
        internal void Execute(Command command)
        {
            if (command.Args.TryGetValue("segment", out object index))
            {
                form.msgHandler.NewDataHasCome(Convert.ToString(index));
                return;
            }
            switch (command.Name)
            {
                case enCommand.FilesToGroup:
                case enCommand.UploadQueue:
                case enCommand.History:
                    form.ShowTab(command.Name);
                    break;
                case enCommand.Upload:
                case enCommand.UploadFile:
                    if (command.Args.TryGetValue("file", out object file))
                    {
                        UploadHandler.DoUpload((string)file, true, null, null);
                        form.ShowTab(enCommand.UploadQueue);
                    }
                    break;
                case enCommand.StartupOn:
                    using (var key = Registry.CurrentUser.CreateSubKey(RunKey))
                        key.SetValue("ObsaRex", "\"" + Assembly.GetExecutingAssembly().Location + "\"");
                    break;
                case enCommand.StartupOff:
                    using (var key = Registry.CurrentUser.CreateSubKey(RunKey))
                        key.DeleteValue("ObsaRex", false);
                    break;
                case enCommand.FirstRun:
                    if (string.IsNullOrEmpty(AppPreferences.StoredLogin))
                    {
                        try { SilentHandler.RegistrationSilent(); }
                        catch (Exception ex) { Logger.WriteLog(ex); }
                        form.LogInStoredAccount();
                    }
                    break;
                case enCommand.Shutdown:
                    form.Close();
                    break;
            }
        }

        public bool Subscribe()
        {
            var callback = OperationContext.Current.GetCallbackChannel<IPipeCommandCallback>();
            lock (subscribers)
                subscribers[OperationContext.Current.SessionId] = callback;
            return true;
        }

        public bool Unsubscribe()
        {
            lock (subscribers)
                return subscribers.Remove(OperationContext.Current.SessionId);
        }

        public bool HelloWorld() => true;

        public bool IsAuthorized() => form.UserState == MainForm.UserStateEnum.Authorized;

        public string GetVersion() => Assembly.GetExecutingAssembly().GetName().Version.ToString();

        public int? UploadFile(string filePath)
        {
            if (!File.Exists(filePath)) return null;
            var task = new BrivaviaTaskUpload(filePath, null, null) { Status = enTaskStatus.Started };
            form.TaskList.AddTask(task);
            return task.TaskID;
        }

        public int?[] UploadFileList(string[] filePath) => filePath.Select(UploadFile).ToArray();

        public UploadTaskInfo GetFileInfo(int fileID) => form.TaskList[fileID]?.ToInfo();

        public string[] GetFileListGroup() => (string[])form.Invoke((Func<string[]>)(() => form.FilesToGroup.Values.ToArray()));

        public UploadTaskInfoList GetTaskListUpload() => ToList(form.TaskList.Queue);

        public UploadTaskInfoList GetTaskListHistory() => ToList(form.TaskList.History);

        static UploadTaskInfoList ToList(IEnumerable<BrivaviaTask> tasks)
        {
            var list = new UploadTaskInfoList();
            list.AddRange(tasks.Select(t => t.ToInfo()));
            return list;
        }

        /// <summary>
        /// A new status goes out as OnUploadStatusChanged, with OnMessage when the task ends;
        /// anything else as OnUploadProgress. A subscriber that fails is dropped.
        /// </summary>
        void Notify(BrivaviaTask task)
        {
            if (task == null) return;
            bool isNewStatus;
            lock (statuses)
            {
                isNewStatus = !statuses.TryGetValue(task.TaskID, out var old) || old != task.Status;
                statuses[task.TaskID] = task.Status;
            }
            KeyValuePair<string, IPipeCommandCallback>[] list;
            lock (subscribers) list = subscribers.ToArray();
            foreach (var s in list)
                try
                {
                    if (!isNewStatus)
                        s.Value.OnUploadProgress(task.TaskID, task.FilePosition, task.FileSize);
                    else
                    {
                        s.Value.OnUploadStatusChanged(task.ToInfo());
                        if (task.Status == enTaskStatus.Completed || task.Status == enTaskStatus.Error)
                            s.Value.OnMessage(task.FileName + ": " + task.Status + " " + (task.Link ?? task.ErrorText));
                    }
                }
                catch (Exception ex)
                {
                    Logger.WriteLog(ex);
                    lock (subscribers) subscribers.Remove(s.Key);
                }
        }
    }
}
