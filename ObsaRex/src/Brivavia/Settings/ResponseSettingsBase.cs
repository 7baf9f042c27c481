using System.Text;
using System.Xml;

namespace Brivavia.Settings
{
    /// <summary>
    /// A server answer, sent as one XML document whose Type names the response class.
    /// </summary>
    public abstract class ResponseSettingsBase
    {
        #region Properties

        public string ErrorMessage { get; set; }

        #endregion

        #region Methods

        public virtual void FillXMLContent(StringBuilder sb)
        {
            SettingsXml.Write(sb, "ErrorMessage", ErrorMessage);
        }

        public virtual void Load(XmlNode n)
        {
            ErrorMessage = SettingsXml.Read(n, "ErrorMessage");
        }

        public string AsXML
        {
            get
            {
                var sb = new StringBuilder("<Response>");
                SettingsXml.Write(sb, "Type", GetType().Name);
                FillXMLContent(sb);
                return sb.Append("</Response>").ToString();
            }
        }

        public static ResponseSettingsBase Create(string xml)
        {
            XmlNode x = SettingsXml.Parse(xml);
            ResponseSettingsBase rv;
            switch (SettingsXml.Read(x, "Type"))
            {
                case nameof(ResponseSettingsAuthorization): rv = new ResponseSettingsAuthorization(); break;
                case nameof(ResponseSettingsRegister): rv = new ResponseSettingsRegister(); break;
                case nameof(ResponseSettingsUpload): rv = new ResponseSettingsUpload(); break;
                case nameof(ResponseSettingsDownload): rv = new ResponseSettingsDownload(); break;
                default: return null;
            }
            rv.Load(x);
            return rv;
        }

        #endregion
    }
}
