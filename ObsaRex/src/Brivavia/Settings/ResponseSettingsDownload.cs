using System.Text;
using System.Xml;

namespace Brivavia.Settings
{
    /// <summary>
    /// Answer to Download: the package file's name, size and the address its bytes are read from,
    /// or the error and, for a protected package, the page to download it from.
    /// </summary>
    public class ResponseSettingsDownload : ResponseSettingsBase
    {
        #region Properties

        public enum enResult { Undefined, OK, Error }
        public enum enErrorType { ErrorNotFound, ErrorSecurityDownload }

        public enResult Result { get; set; }
        public enErrorType? ErrorType { get; set; }
        public string DownloadPage { get; set; }
        public string FileName { get; set; }
        public long FileSize { get; set; }
        public string FileUrl { get; set; }

        #endregion

        #region Methods

        public override void FillXMLContent(StringBuilder sb)
        {
            base.FillXMLContent(sb);
            SettingsXml.Write(sb, "Result", Result);
            SettingsXml.Write(sb, "ErrorType", ErrorType);
            SettingsXml.Write(sb, "DownloadPage", DownloadPage);
            SettingsXml.Write(sb, "FileName", FileName);
            SettingsXml.Write(sb, "FileSize", FileSize);
            SettingsXml.Write(sb, "FileUrl", FileUrl);
        }

        public override void Load(XmlNode n)
        {
            base.Load(n);
            Result = SettingsXml.Read(n, "Result", enResult.Undefined);
            ErrorType = SettingsXml.Read<enErrorType?>(n, "ErrorType", null);
            DownloadPage = SettingsXml.Read(n, "DownloadPage");
            FileName = SettingsXml.Read(n, "FileName");
            FileSize = SettingsXml.Read(n, "FileSize", 0L);
            FileUrl = SettingsXml.Read(n, "FileUrl");
        }

        #endregion
    }
}
