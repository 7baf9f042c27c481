using System.Text;
using System.Xml;

namespace Brivavia.Settings
{
    /// <summary>
    /// One block of one file of an upload: the file's path and size, where the block starts in the
    /// file and in the sent block, and how long it is.
    /// </summary>
    public class RequestSettingsUploadMultiFileItem
    {
        #region Properties

        public string FilePath { get; set; }
        public long FileSize { get; set; }
        public long FileOffset { get; set; }
        public long BlockOffset { get; set; }
        public int BlockSize { get; set; }

        #endregion

        #region Methods

        public void FillXMLContent(StringBuilder sb)
        {
            sb.Append("<File>");
            SettingsXml.Write(sb, "FilePath", FilePath);
            SettingsXml.Write(sb, "FileSize", FileSize);
            SettingsXml.Write(sb, "FileOffset", FileOffset);
            SettingsXml.Write(sb, "BlockOffset", BlockOffset);
            SettingsXml.Write(sb, "BlockSize", BlockSize);
            sb.Append("</File>");
        }

        public static RequestSettingsUploadMultiFileItem Create(XmlNode n)
        {
            return new RequestSettingsUploadMultiFileItem
            {
                FilePath = SettingsXml.Read(n, "FilePath"),
                FileSize = SettingsXml.Read(n, "FileSize", 0L),
                FileOffset = SettingsXml.Read(n, "FileOffset", 0L),
                BlockOffset = SettingsXml.Read(n, "BlockOffset", 0L),
                BlockSize = SettingsXml.Read(n, "BlockSize", 0)
            };
        }

        #endregion
    }
}
