using System.Text;
using System.Xml;

namespace Brivavia.Settings
{
    /// <summary>
    /// Registers an account, or (CheckExists) asks whether a login is taken.
    /// </summary>
    public class RequestSettingsRegister : RequestSettingsBase
    {
        #region Properties

        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string PasswordHint { get; set; }
        public string PromoCode { get; set; }
        public string Phone { get; set; }

        #endregion

        #region Methods

        public override void SetDefault()
        {
            base.SetDefault();
            Command = enCommand.Register;
        }

        public override void FillXMLContent(StringBuilder sb)
        {
            base.FillXMLContent(sb);
            SettingsXml.Write(sb, "FirstName", FirstName);
            SettingsXml.Write(sb, "LastName", LastName);
            SettingsXml.Write(sb, "PasswordHint", PasswordHint);
            SettingsXml.Write(sb, "PromoCode", PromoCode);
            SettingsXml.Write(sb, "Phone", Phone);
        }

        public override void Load(XmlNode n)
        {
            base.Load(n);
            FirstName = SettingsXml.Read(n, "FirstName");
            LastName = SettingsXml.Read(n, "LastName");
            PasswordHint = SettingsXml.Read(n, "PasswordHint");
            PromoCode = SettingsXml.Read(n, "PromoCode");
            Phone = SettingsXml.Read(n, "Phone");
        }

        public static RequestSettingsRegister Create(XmlNode x)
        {
            var rv = new RequestSettingsRegister();
            rv.Load(x);
            return rv;
        }

        #endregion
    }
}
