using System.Text;
using System.Xml;

namespace Brivavia.Settings
{
    /// <summary>
    /// Answer to the upload-side commands: the package id and its download link after a block, a
    /// guest link, or a plain OK.
    /// </summary>
    public class ResponseSettingsUpload : ResponseSettingsBase
    {
        #region Properties

        public enum enResult { Undefined, OK, GuestLinkCreated, Error }

        public enResult Result { get; set; }
        public int? PackageID { get; set; }
        public string Link { get; set; }

        #endregion

        #region Methods

        public override void FillXMLContent(StringBuilder sb)
        {
            base.FillXMLContent(sb);
            SettingsXml.Write(sb, "Result", Result);
            SettingsXml.Write(sb, "PackageID", PackageID);
            SettingsXml.Write(sb, "Link", Link);
        }

        public override void Load(XmlNode n)
        {
            base.Load(n);
            Result = SettingsXml.Read(n, "Result", enResult.Undefined);
            PackageID = SettingsXml.Read<int?>(n, "PackageID", null);
            Link = SettingsXml.Read(n, "Link");
        }

        #endregion
    }
}
