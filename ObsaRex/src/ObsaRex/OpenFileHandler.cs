/*
 * Opens a file with the program the system picks for it, after checking that it exists on disk,
 * and shows a warning box on the owner form when it is missing or cannot be started. One overload
 * takes the path from a task, and the other takes it from the main form's list of files to group.
 */
using System;
using System.Diagnostics;
using System.Windows.Forms;
using System.IO;

namespace ObsaRex {
    public static class OpenFileHandler {

        /// <summary>
        /// Opens the file of a completed download or of a task that is not a download
        /// </summary>
        public static void OpenFile(Form ownerForm, BrivaviaTask ActiveTask) {

            // A download is opened only once its status is Completed, while tasks of any other
            // type pass whatever their status; a null task does nothing.
            if (ActiveTask != null && (ActiveTask.Status == SyvoVan.enTaskStatus.Completed ||
                ActiveTask.TaskType != enTaskType.Download)) {
                if (!File.Exists(ActiveTask.DirectoryName + '\\' + ActiveTask.FileName)) {
                    MessageBox.Show(ownerForm, "File is not found on the disk.", "Brivavia",
                        MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                else {
                    try {
                        Process.Start(ActiveTask.DirectoryName + '\\' + ActiveTask.FileName);
                    }
                    catch (Exception ex) {
                        // A failure to start is logged before the warning appears, while the other
                        // overload shows its warning without logging.
                        ObsaRex.App_Code.Logger.WriteLog(ex);
                        MessageBox.Show(ownerForm, "File can not be executed.", "Brivavia",
                            MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                }
            }
        }

        /// <summary>
        /// Opens file from the task to groups list
        /// </summary>
        /// <param name="iFileID">index in task to group files list</param>
        public static void OpenFile(MainForm mainForm, int iFileID) {
            // An ID of -1 is skipped without any message, and any other value indexes FilesToGroup
            // directly.
            if (iFileID != -1) {
                string strFileName = mainForm.FilesToGroup[iFileID];
                if (!File.Exists(strFileName)) {
                    MessageBox.Show(mainForm, "File is not found on the disk.", "Brivavia",
                        MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                else {
                    try {
                        Process.Start(strFileName);
                    }
                    catch {
                        MessageBox.Show(mainForm, "File can not be opened.", "Brivavia",
                            MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                }
            }
        }
    }
}
