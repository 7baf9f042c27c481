/*
 * Collects what a download needs from the user and the server: a link typed into a dialog, a
 * target folder picked in a folder browser, and a server reply approving a package or URL
 * download. Each method returns false to tell the caller to stop. The server request carries the
 * stored user login, password and PC name. The chosen folder is saved back to application
 * preferences, so the next browse starts there.
 */
using System;
using System.Windows.Forms;
using System.IO;
using ObsaRex.Forms;
using Brivavia.Settings;
using ObsaRex.App_Code.ClientCommand;

namespace ObsaRex
{
    public class DownloadHandler
    {
        /// <summary>
        /// Returns true only when the server sends a defined result that is not Error, and response
        /// then holds that reply. Any exception here, including one from the request call, is shown
        /// to the owner window in a message box and yields false. In that case response may still
        /// hold the server's reply.
        /// </summary>
        public static bool GetDownloadResponse(IWin32Window ownerForm, int? packageID, string downloadUrl, out ResponseSettingsDownload response)
        {
            response = null;
            try
            {
                // Either a package ID or a URL is required; when both are set, both are sent.
                if (!packageID.HasValue && downloadUrl == null)
                {
                    throw new Exception("Do not set any link does not file identifier");
                }
                RequestSettingsDownload request = new RequestSettingsDownload();
                request.Command = RequestSettingsBase.enCommand.Download;
                request.Source = RequestSettingsBase.enSource.Windows;
                request.PackageID = packageID;
                request.DownloadUrl = downloadUrl;
                request.Login = CommonCode.UserLogin;
                request.Password = CommonCode.UserPassword;
                request.PcName = AppPreferences.Parameter_PCName;
                response = RequestHandler.GetResponse(request) as ResponseSettingsDownload;
                if (response == null || response.Result == ResponseSettingsDownload.enResult.Undefined)
                {
                    throw new Exception("Server's response came a zero value");
                }
                if (response.Result == ResponseSettingsDownload.enResult.Error)
                {
                    // A security refusal opens its own dialog with the server's message and
                    // download page, instead of the generic message box.
                    if (response.ErrorType.HasValue && response.ErrorType == ResponseSettingsDownload.enErrorType.ErrorSecurityDownload)
                    {
                        using (DownloadSecurityForm f = new DownloadSecurityForm(response.ErrorMessage, response.DownloadPage))
                            f.ShowDialog();
                        return false;
                    }
                    else
                    {
                        // Uses generic text when the server sends no message; the catch below
                        // displays it.
                        throw new Exception(response.ErrorMessage ?? "Error on the server side");
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ownerForm, ex.Message, "Information", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                return false;
            }
            return true;
        }

        public static bool GetDownloadLink(out string downloadLink)
        {
            using (AddLinkDownloadForm linkForm = new AddLinkDownloadForm())
            {
                // The dialog's return value is ignored, and the form's IsOK flag decides
                // acceptance. downloadLink keeps the typed text even when false is returned.
                linkForm.ShowDialog();
                downloadLink = linkForm.txtUrl.Text;
                if (!linkForm.IsOK  || string.IsNullOrEmpty(downloadLink))
                {
                    return false;
                }
                return true;
            }
        }

        public static bool GetDownloadDirectory(out string path)
        {
            path = "";
            using (FolderBrowserDialog folderBrowser = new FolderBrowserDialog())
            {
                folderBrowser.ShowNewFolderButton = true;
                folderBrowser.SelectedPath = AppPreferences.DownloadDirectory;
                if (folderBrowser.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    // If the selected folder does not exist, the method returns false, path stays
                    // empty and preferences are left unchanged.
                    if (Directory.Exists(folderBrowser.SelectedPath))
                    {
                        AppPreferences.DownloadDirectory = folderBrowser.SelectedPath;
                        path = folderBrowser.SelectedPath;
                        return true;
                    }
                }
                return false;
            }
        }
    }
}
