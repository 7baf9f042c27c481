using System.IO;
using System.Text;

namespace ObsaRex
{
    /// <summary>
    /// One item of a shell-extension batch. The batch is UTF-8 text, one item a line, its fields
    /// separated by tabs: path, description, subject, then 1 or 0 for commit group, add to group and
    /// start automatically.
    /// </summary>
    public class FileItem
    {
        public string FileName;
        public string Description;
        public string Subject;
        public bool isCommitGroup;
        public bool isFilesInGroup;
        public bool isStartTaskAutomatically;

        internal static FileItemList GetList(Stream stream)
        {
            var list = new FileItemList();
            var reader = new StreamReader(stream, Encoding.UTF8);
            string line;
            while ((line = reader.ReadLine()) != null)
            {
                if (line.Length == 0) continue;
                string[] f = line.Split('\t');
                list.Add(new FileItem
                {
                    FileName = f[0],
                    Description = f[1],
                    Subject = f[2],
                    isCommitGroup = f[3] == "1",
                    isFilesInGroup = f[4] == "1",
                    isStartTaskAutomatically = f[5] == "1"
                });
            }
            return list;
        }
    }
}
