using System.Text;
using System.Xml;

namespace Brivavia.Settings
{
    /// <summary>
    /// A client request: its command, source and the user's credentials, sent as one XML document.
    /// </summary>
    public abstract class RequestSettingsBase
    {
        #region Properties

        public enum enCommand { Unknown, Authorization, SetPcName, CheckExists, Register, Upload, CreateGuestLink, UpdatePackageSettings, UpdateClientSettings, Download, ClearHistory }
        public enum enSource { Unknown, Windows }

        public enCommand Command { get; set; }
        public enSource Source { get; set; }
        public string Login { get; set; }
        public string Password { get; set; }
        public string PcName { get; set; }

        #endregion

        #region Methods

        protected RequestSettingsBase()
        {
            SetDefault();
        }

        public virtual void SetDefault()
        {
            Command = enCommand.Unknown;
            Source = enSource.Unknown;
            Login = Password = PcName = null;
        }

        public virtual void FillXMLContent(StringBuilder sb)
        {
            SettingsXml.Write(sb, "Command", Command);
            SettingsXml.Write(sb, "Source", Source);
            SettingsXml.Write(sb, "Login", Login);
            SettingsXml.Write(sb, "Password", Password);
            SettingsXml.Write(sb, "PcName", PcName);
        }

        public virtual void Load(XmlNode n)
        {
            Command = SettingsXml.Read(n, "Command", Command);
            Source = SettingsXml.Read(n, "Source", Source);
            Login = SettingsXml.Read(n, "Login");
            Password = SettingsXml.Read(n, "Password");
            PcName = SettingsXml.Read(n, "PcName");
        }

        public string AsXML
        {
            get
            {
                var sb = new StringBuilder("<Request>");
                FillXMLContent(sb);
                return sb.Append("</Request>").ToString();
            }
        }

        /// <summary>
        /// Reads a request and hands it to the class of its command; a command that no class
        /// serves gives RequestSettingsInvalid.
        /// </summary>
        public static RequestSettingsBase Create(string xml)
        {
            XmlNode x = SettingsXml.Parse(xml);
            switch (SettingsXml.Read(x, "Command", enCommand.Unknown))
            {
                case enCommand.Authorization:
                case enCommand.SetPcName:
                    return RequestSettingsAuthorization.Create(x);
                case enCommand.CheckExists:
                case enCommand.Register:
                    return RequestSettingsRegister.Create(x);
                case enCommand.Upload:
                case enCommand.CreateGuestLink:
                case enCommand.UpdatePackageSettings:
                case enCommand.UpdateClientSettings:
                    return RequestSettingsUpload.Create(x);
                case enCommand.Download:
                    return RequestSettingsDownload.Create(x);
                case enCommand.ClearHistory:
                    return RequestSettingsClearHistory.Create(x);
                default:
                    return RequestSettingsInvalid.Create(x);
            }
        }

        #endregion
    }
}
