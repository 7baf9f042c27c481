using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.IO.Compression;
using Brivavia.Common;
using Brivavia.Settings;
using ObsaRex.App_Code;
using ObsaRex.App_Code.ClientCommand;
using ObsaRex.App_Code.Fetch;
using SyvoVan;

namespace ObsaRex
{
    /// <summary>
    /// Uploads one file, a package of files and folders zipped first, or a screenshot saved as JPEG,
    /// in blocks; started again after an error, it goes on from the block where it stopped. The
    /// package settings come from the preferences that authorization fills.
    /// </summary>
    public class BrivaviaTaskUpload : BrivaviaTask
    {
        public static int BlockSize = 256 * 1024;

        readonly FetchItemList items;
        public string Description { get; }
        public string Subject { get; }
        public int? PackageID { get; private set; }
        public bool IsScreenshot { get; }

        public bool IsRequireEmailAddressDownload { get; } = AppPreferences.Parameter_RequireEmailAddress;
        public string DownloadEmailAddress { get; } = AppPreferences.Parameter_SpecificEmailAddress;
        public bool IsRequireDownloadPassword { get; } = AppPreferences.Parameter_RequirePassword;
        public string EncryptedDownloadPassword { get; } = Encryptor.Encrypt(AppPreferences.Parameter_SpecificPassword);
        public bool IsItemLimitNotification { get; } = AppPreferences.Parameter_IsItemLimitNotification;
        public string NotificationEmailAddressList { get; } = AppPreferences.Parameter_NotificationEmailAddressList;
        public string NotificationCellPhoneList { get; } = AppPreferences.Parameter_IsCellPhoneNotification ? AppPreferences.Parameter_NotificationCellPhoneList : "";
        public int ExpireCount { get; } = AppPreferences.Parameter_ExpireCount;
        public int ExpireRange { get; } = AppPreferences.Parameter_ExpireRange;

        /// <summary>
        /// A package of files and folders, zipped under the package name into the given folder.
        /// </summary>
        public BrivaviaTaskUpload(IEnumerable files, IEnumerable directories, string packetName, string directory, bool isCompress, string description, string subject)
            : this(Path.Combine(directory, packetName), description, subject)
        {
            items = new FetchItemList();
            foreach (string f in files) items.AddFile(f);
            foreach (string d in directories) items.AddFolder(d);
        }

        public BrivaviaTaskUpload(string fileName, string description, string subject)
        {
            TaskType = enTaskType.Upload;
            DirectoryName = Path.GetDirectoryName(fileName);
            FileName = Path.GetFileName(fileName);
            Description = description;
            Subject = subject;
            Status = enTaskStatus.WaitingForStart;
        }

        public BrivaviaTaskUpload(string fileName, Bitmap image)
            : this(Path.Combine(CommonCode.AppTmpPath, fileName), null, null)
        {
            IsScreenshot = true;
            image.Save(FullPath, ImageFormat.Jpeg);
        }

        string FullPath => Path.Combine(DirectoryName, FileName);

        protected override void Execute()
        {
            if (items != null && FilePosition == 0)
            {
                SetStatus(enTaskStatus.Preparing);
                Zip();
            }
            var file = new FileLocal(FullPath, FileName);
            FileSize = file.Size;
            SetStatus(enTaskStatus.Started);
            ResponseSettingsUpload response;
            using (var stream = File.OpenRead(FullPath))
            {
                stream.Position = FilePosition;
                do
                {
                    var block = new byte[Math.Min(BlockSize, FileSize - FilePosition)];
                    int length = stream.Read(block, 0, block.Length);
                    var request = new RequestSettingsUpload
                    {
                        Source = RequestSettingsBase.enSource.Windows,
                        Login = CommonCode.UserLogin,
                        Password = CommonCode.UserPassword,
                        PcName = AppPreferences.Parameter_PCName,
                        PackageID = PackageID,
                        FileName = FileName,
                        Description = Description,
                        Subject = Subject,
                        Block = block
                    };
                    request.Files.Add(file, FilePosition, 0, length);
                    response = RequestHandler.GetResponse(request) as ResponseSettingsUpload;
                    if (response == null || response.Result != ResponseSettingsUpload.enResult.OK)
                        throw new Exception(response?.ErrorMessage ?? "Error on the server side");
                    PackageID = response.PackageID;
                    SetPosition(FilePosition + length);
                } while (FilePosition < FileSize);
            }
            Link = response.Link;
            try
            {
                SettingsDelivery.SendPackageSettings(this);
            }
            catch (Exception ex)
            {
                ErrorText = ex.Message;
            }
            SetStatus(enTaskStatus.Completed);
        }

        /// <summary>
        /// Files go into the zip by their names, folders with their whole tree under their names.
        /// </summary>
        void Zip()
        {
            File.Delete(FullPath);
            using (var zip = ZipFile.Open(FullPath, ZipArchiveMode.Create))
                foreach (var item in items)
                {
                    string path = item.Path.TrimEnd('\\', '/');
                    if (item.ItemType == FetchItem.FetchItemType.File)
                        zip.CreateEntryFromFile(path, Path.GetFileName(path));
                    else
                        foreach (var f in Directory.GetFiles(path, "*", SearchOption.AllDirectories))
                            zip.CreateEntryFromFile(f, Path.GetFileName(path) + f.Substring(path.Length).Replace('\\', '/'));
                }
        }
    }
}
