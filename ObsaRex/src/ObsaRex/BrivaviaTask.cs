using System;
using SyvoVan;

namespace ObsaRex
{
    public enum enTaskType { Upload, Download }

    /// <summary>
    /// One upload or download in the queue. TaskList runs it in the background once its Status is
    /// Started.
    /// </summary>
    public abstract class BrivaviaTask
    {
        public int TaskID { get; internal set; }
        public enTaskStatus Status { get; set; }
        public enTaskType TaskType { get; protected set; }
        public string DirectoryName { get; protected set; }
        public string FileName { get; protected set; }
        public long FileSize { get; protected set; }
        public long FilePosition { get; protected set; }
        public string ErrorText { get; protected set; }
        public string Link { get; protected set; }

        /// <summary>
        /// Called with the task whenever its status or position changes.
        /// </summary>
        internal Action<BrivaviaTask> Changed = t => { };

        protected void SetStatus(enTaskStatus status)
        {
            Status = status;
            Changed(this);
        }

        protected void SetPosition(long position)
        {
            FilePosition = position;
            Changed(this);
        }

        /// <summary>
        /// Does the transfer; a failure ends the task in Error with its message.
        /// </summary>
        internal void Run()
        {
            try
            {
                ErrorText = null;
                Execute();
            }
            catch (Exception ex)
            {
                App_Code.Logger.WriteLog(ex);
                ErrorText = ex.Message;
                SetStatus(enTaskStatus.Error);
            }
        }

        protected abstract void Execute();

        public UploadTaskInfo ToInfo()
        {
            return new UploadTaskInfo
            {
                TaskID = TaskID,
                FileName = FileName,
                FileSize = FileSize,
                FilePosition = FilePosition,
                TaskStatus = Status,
                ErrorText = ErrorText,
                DownloadLink = Link
            };
        }
    }
}
