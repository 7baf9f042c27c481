using System.IO;

namespace Brivavia.Common
{
    /// <summary>
    /// A local file of an upload: its path inside the package and its size.
    /// </summary>
    public class FileLocal
    {
        public string RelativePath { get; }
        public long Size { get; }

        public FileLocal(string fullPath, string relativePath)
        {
            RelativePath = relativePath;
            Size = new FileInfo(fullPath).Length;
        }
    }
}
