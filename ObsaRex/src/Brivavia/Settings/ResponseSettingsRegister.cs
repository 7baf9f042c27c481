using System.Text;
using System.Xml;

namespace Brivavia.Settings
{
    /// <summary>
    /// Answer to Register and CheckExists; an existing login comes with its first name.
    /// </summary>
    public class ResponseSettingsRegister : ResponseSettingsBase
    {
        #region Properties

        public enum enResult { Undefined, LoginNotExists, LoginAlreadyExists, Registered, Error, WrongVersion, Expired }

        public enResult Result { get; set; }
        public string ClientFirstName { get; set; }

        #endregion

        #region Methods

        public override void FillXMLContent(StringBuilder sb)
        {
            base.FillXMLContent(sb);
            SettingsXml.Write(sb, "Result", Result);
            SettingsXml.Write(sb, "ClientFirstName", ClientFirstName);
        }

        public override void Load(XmlNode n)
        {
            base.Load(n);
            Result = SettingsXml.Read(n, "Result", enResult.Undefined);
            ClientFirstName = SettingsXml.Read(n, "ClientFirstName");
        }

        #endregion
    }
}
