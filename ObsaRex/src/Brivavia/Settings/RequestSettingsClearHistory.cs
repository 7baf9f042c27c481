/*
 * Request settings for the ClearHistory command, which adds no fields of its own; XML output and
 * loading are left entirely to RequestSettingsBase.
 */
using System.Text;
using System.Xml;

namespace Brivavia.Settings
{
    public class RequestSettingsClearHistory : RequestSettingsBase
    {
        public override void SetDefault()
        {
            base.SetDefault();
            // The command is assigned after the base defaults, so it replaces whatever the base
            // sets.
            Command = enCommand.ClearHistory;
        }

        public override void FillXMLContent(StringBuilder sb)
        {
            base.FillXMLContent(sb);
        }

        public override void Load(XmlNode n)
        {
            base.Load(n);
        }

        public static RequestSettingsClearHistory Create(XmlNode x)
        {
            var v = new RequestSettingsClearHistory();
            v.Load(x);
            return v;
        }
    }
}
