using System;
using System.Collections;

namespace ObsaRex
{
    class UploadHandler
    {
        /// <summary>
        /// Queues one package task built from files and folders, staged under AppTmpPath. When it
        /// is not started automatically, the task keeps the initial status set by its constructor.
        /// </summary>
        public static void DoUpload(ArrayList FilesList, ArrayList DirectoriesList, string packetName, bool isStartTaskAutomatically, string description, string subject) 
        {
            BrivaviaTaskUpload task = new BrivaviaTaskUpload(FilesList, DirectoriesList, packetName, CommonCode.AppTmpPath, true, description, subject);
            if (isStartTaskAutomatically) task.Status = SyvoVan.enTaskStatus.Started;
            MainForm.BrivaviaMainForm.TaskList.AddTask(task);

        }

        public static void DoUpload(string fileName, bool isStartTaskAutomatically, string description, string subject)
        {

            BrivaviaTaskUpload task = new BrivaviaTaskUpload(fileName, description, subject);
            if (isStartTaskAutomatically) task.Status = SyvoVan.enTaskStatus.Started;
            MainForm.BrivaviaMainForm.TaskList.AddTask(task);

        }

        /// <summary>
        /// Same as the list overload but takes files only; an empty folder array is passed.
        /// </summary>
        public static void DoUpload(string[] fileNames, string packetName, bool isStartTaskAutomatically, string description, string subject)
        {
            BrivaviaTaskUpload task = new BrivaviaTaskUpload(fileNames, new string[0], packetName, CommonCode.AppTmpPath, true, description, subject);
            if (isStartTaskAutomatically) task.Status = SyvoVan.enTaskStatus.Started;
            MainForm.BrivaviaMainForm.TaskList.AddTask(task);

        }

        internal static void UploadScreenshot(System.Drawing.Bitmap image)
        {
            // The name follows yyMMdd_HHmmss in local time, so two screenshots taken in the same
            // second get the same name.
            string fName = string.Format("Sh{0:yy}{0:MM}{0:dd}_{0:HH}{0:mm}{0:ss}.jpg", DateTime.Now);
            BrivaviaTaskUpload task = new BrivaviaTaskUpload(fName, image);
            // Screenshots are always started at once, unlike the other uploads.
            task.Status = SyvoVan.enTaskStatus.Started;
            MainForm.BrivaviaMainForm.TaskList.AddTask(task);
        }

       
    }
}
