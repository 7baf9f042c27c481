using System.Text;
using System.Xml;

namespace Brivavia.Settings
{
    /// <summary>
    /// Asks for a package's download, by its id or by its download link.
    /// </summary>
    public class RequestSettingsDownload : RequestSettingsBase
    {
        #region Properties

        public int? PackageID { get; set; }
        public string DownloadUrl { get; set; }

        #endregion

        #region Methods

        public override void SetDefault()
        {
            base.SetDefault();
            Command = enCommand.Download;
        }

        public override void FillXMLContent(StringBuilder sb)
        {
            base.FillXMLContent(sb);
            SettingsXml.Write(sb, "PackageID", PackageID);
            SettingsXml.Write(sb, "DownloadUrl", DownloadUrl);
        }

        public override void Load(XmlNode n)
        {
            base.Load(n);
            PackageID = SettingsXml.Read<int?>(n, "PackageID", null);
            DownloadUrl = SettingsXml.Read(n, "DownloadUrl");
        }

        public static RequestSettingsDownload Create(XmlNode x)
        {
            var rv = new RequestSettingsDownload();
            rv.Load(x);
            return rv;
        }

        #endregion
    }
}
