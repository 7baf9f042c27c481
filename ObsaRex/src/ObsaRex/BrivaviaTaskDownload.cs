using System.IO;
using System.Net;
using Brivavia.Settings;
using SyvoVan;

namespace ObsaRex
{
    /// <summary>
    /// Saves a package's file, as the server's download answer describes it, into a folder.
    /// </summary>
    public class BrivaviaTaskDownload : BrivaviaTask
    {
        readonly string fileUrl;

        public BrivaviaTaskDownload(ResponseSettingsDownload response, string directory)
        {
            TaskType = enTaskType.Download;
            DirectoryName = directory;
            FileName = response.FileName;
            FileSize = response.FileSize;
            fileUrl = response.FileUrl;
            Status = enTaskStatus.Started;
        }

        protected override void Execute()
        {
            using (var input = WebRequest.Create(fileUrl).GetResponse().GetResponseStream())
            using (var output = File.Create(Path.Combine(DirectoryName, FileName)))
            {
                var buffer = new byte[64 * 1024];
                int n;
                while ((n = input.Read(buffer, 0, buffer.Length)) > 0)
                {
                    output.Write(buffer, 0, n);
                    SetPosition(FilePosition + n);
                }
            }
            SetStatus(enTaskStatus.Completed);
        }
    }
}
