/*
 * Describes an authorization request. It adds no fields of its own, so XML reading and writing
 * pass straight to the base class; only SetDefault differs, setting the command to Authorization.
 */
using System.Text;
using System.Xml;

namespace Brivavia.Settings
{
    public class RequestSettingsAuthorization : RequestSettingsBase
    {
        #region Properties

        #endregion

        #region Methods

        public override void SetDefault()
        {
            base.SetDefault();

            // Set after the base call so the base defaults cannot overwrite the command.
            Command = enCommand.Authorization;
        }

        public override void FillXMLContent(StringBuilder sb)
        {
            base.FillXMLContent(sb);
        }

        public override void Load(XmlNode n)
        {
            base.Load(n);
        }

        public static RequestSettingsAuthorization Create(XmlNode x)
        {
            RequestSettingsAuthorization rv = new RequestSettingsAuthorization();
            rv.Load(x);
            return rv;
        }

        #endregion
    }
}
