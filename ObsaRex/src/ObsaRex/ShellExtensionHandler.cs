using System;
using System.Collections;
using System.Windows.Forms;
using System.IO;
using System.ServiceModel;

namespace ObsaRex
{
    public class ShellExtensionHandler
    {  
        /// <summary>
        /// Handles one batch delivered through the shared memory segment named "ObsaRex" plus the
        /// index. The first item's flags choose the mode: commit the collected group, add to the
        /// group, package several items or a folder, or upload a single file.
        /// </summary>
        internal static void msgHandler_OnNewDataHasCome(string segmentIndex)
        {

                FileItemList fileItemList = null;
                try
                {

                    // OpenIfExists means the segment must already exist. Any failure to open it or
                    // parse it is logged and the batch is dropped without a message.
                    using (ShellLib.Segment segment = new ShellLib.Segment("ObsaRex" + segmentIndex, ShellLib.SharedMemoryCreationFlag.OpenIfExists, 0))
                    {

                        MemoryStream memoryStream = new MemoryStream();
                        segment.CopySharedMemoryToStream(memoryStream);
                        // Rewind so GetList reads the copied data from the start.
                        memoryStream.Seek(0, SeekOrigin.Begin);

                        fileItemList = FileItem.GetList(memoryStream);
                    }
                }
                catch (Exception err)
                {
                    ObsaRex.App_Code.Logger.WriteLog(err);
                    return;
                }
                if (fileItemList == null) return;

                string errorMessage = "";


                // A commit zips what was collected earlier in FilesToGroup, not the items in this
                // batch. Only the first item's name, description and subject are used.
                if (fileItemList.Count > 0 && fileItemList[0].isCommitGroup)
                {
                    if (MainForm.BrivaviaMainForm.FilesToGroup.Count > 0)
                    {
                        ArrayList FilesListStr = new ArrayList();
                        ArrayList DirectoriesListStr = new ArrayList();
                        foreach (System.Collections.Generic.KeyValuePair<int, string> fileItem in MainForm.BrivaviaMainForm.FilesToGroup)
                        {
                            string fileName = fileItem.Value;
                            // Collected paths that are no longer a file or a folder are skipped.
                            if (File.Exists(fileName)) FilesListStr.Add(fileName);
                            else if (Directory.Exists(fileName)) DirectoriesListStr.Add(fileName);
                        }
                        string pkgName = fileItemList[0].FileName;
                        string description = fileItemList[0].Description;
                        string subject = fileItemList[0].Subject;
                        // With no name given, one file gives its name without extension, and
                        // several give the folder of the first file. At a drive root, "C:\"
                        // becomes "C". This reads FilesListStr[0], so at least one file must still
                        // exist.
                        if (string.IsNullOrEmpty(pkgName))
                        {
                            string firstItem = FilesListStr[0].ToString();
                            if (FilesListStr.Count == 1)
                            {
                                pkgName = Path.GetFileNameWithoutExtension(firstItem);
                            }
                            else
                            {
                                DirectoryInfo diName = new DirectoryInfo(Path.GetDirectoryName(firstItem));
                                if (diName.Parent == null)
                                {
                                    pkgName = diName.Name.Replace(":", "").Replace("\\", "");
                                }
                                else
                                {
                                    // Below the root, the whole folder path is taken as the name.
                                    pkgName = Path.GetDirectoryName(firstItem);
                                }
                            }
                        }
                        // The name is made unique before ".zip" is appended.
                        pkgName = CommonCode.GetNotExistedFileName(pkgName);
                        pkgName += ".zip";


                        try { 
                        // The group is cleared before queuing, so it ends up empty even when
                        // DoUpload throws.
                        MainForm.BrivaviaMainForm.FilesToGroup.DeleteAllFiles();
                        UploadHandler.DoUpload(FilesListStr, DirectoriesListStr, pkgName, true, description, subject);
                        }
                        catch (Exception ex)
                        {
                            errorMessage = errorMessage + "\r\n" + ex.Message;
                        }

                    }
                }
                else if (fileItemList.Count > 0 && fileItemList[0].isFilesInGroup)
                {
                    foreach (FileItem fileItem in fileItemList)
                    {
                        string fName = fileItem.FileName;
                        // The second argument marks a folder. Paths that do not exist are not
                        // added.
                        if (File.Exists(fName)) MainForm.BrivaviaMainForm.FilesToGroup.AddFile(fName, false);
                        else if (Directory.Exists(fName)) MainForm.BrivaviaMainForm.FilesToGroup.AddFile(fName, true);
                    }
                }
                else if (fileItemList.Count > 1 || (fileItemList.Count == 1 && Directory.Exists(fileItemList[0].FileName)))
                {
                    ArrayList FilesListStr = new ArrayList();
                    ArrayList DirectoriesListStr = new ArrayList();
                    foreach (FileItem fileItem in fileItemList)
                    {
                        try
                        {
                            string fName = fileItem.FileName;
                            // Anything that is not an existing folder is treated as a file, even
                            // if it is missing.
                            if (Directory.Exists(fName)) DirectoriesListStr.Add(fName);
                            else FilesListStr.Add(fName);
                        }
                        catch (Exception ex)
                        {
                            errorMessage = errorMessage + "File name: " + Path.GetFileName(fileItem.FileName) + "\r\n" + ex.Message + "\r\n----------\r\n";
                        }
                    }

                    string packageName = CommonCode.CreatePackageName(fileItemList);
                    if (fileItemList.Count != 1)
                    {
                        // The name is asked for only when there are several items. Cancelling the
                        // dialog drops the whole batch.
                        if (!App_Code.DialogHandler.GetPackageName(packageName, out packageName))return;
                    }
                    packageName += ".zip";

                    try
                    {
                        UploadHandler.DoUpload(FilesListStr, DirectoriesListStr, packageName, fileItemList[0].isStartTaskAutomatically, fileItemList[0].Description, fileItemList[0].Subject);
                    }
                    catch (Exception ex)
                    {
                        errorMessage = errorMessage + "\r\n" + ex.Message;
                    }
                }
                else if (fileItemList.Count == 1)
                {
                    
                    try
                    {
                        UploadHandler.DoUpload(fileItemList[0].FileName, fileItemList[0].isStartTaskAutomatically, fileItemList[0].Description, fileItemList[0].Subject);
                    }
                    catch (Exception ex)
                    {
                        errorMessage = errorMessage + "\r\n" + ex.Message;
                    }
                }
                // Errors from every step are gathered and shown together in one dialog.
                if (errorMessage != "")
                {
                    App_Code.DialogHandler.ShowError(MainForm.BrivaviaMainForm,errorMessage);
                }

        }



    }
}
