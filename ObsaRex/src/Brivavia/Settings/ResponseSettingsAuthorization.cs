using System.Text;
using System.Xml;

namespace Brivavia.Settings
{
    /// <summary>
    /// Answer to Authorization and SetPcName; an authorized user gets the stored client settings and
    /// the tariff's download limits.
    /// </summary>
    public class ResponseSettingsAuthorization : ResponseSettingsBase
    {
        #region Properties

        public enum enAuthorizationResult { Undefined, Authorized, Unauthorized, Disabled, WrongVersion, Closed, PcNameSaved, PcNameSaveFailed }

        public enAuthorizationResult Result { get; set; }
        public CustomerClientsSettings ClientSettings { get; set; }
        public int? ExpireDownloadCount { get; set; }
        public int? ExpireDownloadDays { get; set; }

        #endregion

        #region Methods

        public override void FillXMLContent(StringBuilder sb)
        {
            base.FillXMLContent(sb);
            SettingsXml.Write(sb, "Result", Result);
            SettingsXml.Write(sb, "ClientSettings", ClientSettings?.AsXML);
            SettingsXml.Write(sb, "ExpireDownloadCount", ExpireDownloadCount);
            SettingsXml.Write(sb, "ExpireDownloadDays", ExpireDownloadDays);
        }

        public override void Load(XmlNode n)
        {
            base.Load(n);
            Result = SettingsXml.Read(n, "Result", enAuthorizationResult.Undefined);
            string settings = SettingsXml.Read(n, "ClientSettings");
            ClientSettings = settings == null ? null : CustomerClientsSettings.FromXML(settings);
            ExpireDownloadCount = SettingsXml.Read<int?>(n, "ExpireDownloadCount", null);
            ExpireDownloadDays = SettingsXml.Read<int?>(n, "ExpireDownloadDays", null);
        }

        #endregion
    }
}
