/*
 * Holds the state of one upload task as a mutable record: each public property reads and writes
 * its own private field directly, with no validation, events or locking. Nothing in the class ties
 * the values to each other, so callers must keep them consistent themselves.
 */
namespace SyvoVan
{
    /// <summary>
    /// A new instance starts with TaskID 0, FileSize and FilePosition 0, every string field null,
    /// and TaskStatus at the default value of enTaskStatus.
    /// </summary>
    public class UploadTaskInfo
    {
        private int taskId;
        /// <summary>
        /// The three download link fields are independent, so assigning DownloadLink does not fill
        /// or clear the standard or extended variants.
        /// </summary>
        private string downloadLink;
        private string downloadLinkStandard;
        private string downloadLinkExtended;
        private string fileName;
        private long fileSize;
        private long filePosition;
        private string errorText;
        private enTaskStatus taskStatus;


        public int TaskID
        {
            get
            {
                return this.taskId;
            }
            set
            {
                this.taskId = value;
            }
        }


        public string DownloadLink
        {
            get
            {
                return this.downloadLink;
            }
            set
            {
                this.downloadLink = value;
            }
        }


        public string DownloadLinkStandard
        {
            get
            {
                return this.downloadLinkStandard;
            }
            set
            {
                this.downloadLinkStandard = value;
            }
        }


        public string DownloadLinkExtended
        {
            get
            {
                return this.downloadLinkExtended;
            }
            set
            {
                this.downloadLinkExtended = value;
            }
        }


        public string FileName
        {
            get
            {
                return this.fileName;
            }
            set
            {
                this.fileName = value;
            }
        }


        public long FileSize
        {
            get
            {
                return this.fileSize;
            }
            set
            {
                this.fileSize = value;
            }
        }


        /// <summary>
        /// The setter accepts any long, so a position below zero or past FileSize is stored as
        /// given.
        /// </summary>
        public long FilePosition
        {
            get
            {
                return this.filePosition;
            }
            set
            {
                this.filePosition = value;
            }
        }


        /// <summary>
        /// ErrorText is not cleared when TaskStatus changes; an earlier message stays until a
        /// caller overwrites it.
        /// </summary>
        public string ErrorText
        {
            get
            {
                return this.errorText;
            }
            set
            {
                this.errorText = value;
            }
        }


        /// <summary>
        /// Assigning TaskStatus changes only this field, and no other property reacts to it.
        /// </summary>
        public enTaskStatus TaskStatus
        {
            get
            {
                return this.taskStatus;
            }
            set
            {
                this.taskStatus = value;
            }
        }
    }
}
