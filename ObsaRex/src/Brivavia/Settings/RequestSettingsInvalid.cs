/*
 * Describes a request whose command is Unknown. Apart from that default, all XML loading and
 * writing comes from the base class, and Create builds one from a node.
 */
using System.Text;
using System.Xml;

namespace Brivavia.Settings
{
    class RequestSettingsInvalid : RequestSettingsBase
    {
        #region Properties

        #endregion

        #region Methods

        public override void SetDefault()
        {
            base.SetDefault();

            // Set after base.SetDefault so the base defaults cannot replace Unknown.
            Command = enCommand.Unknown;
        }

        public override void FillXMLContent(StringBuilder sb)
        {
            base.FillXMLContent(sb);
        }

        public override void Load(XmlNode n)
        {
            base.Load(n);
        }

        public static RequestSettingsInvalid Create(XmlNode x)
        {
            RequestSettingsInvalid rv = new RequestSettingsInvalid();
            rv.Load(x);
            return rv;
        }

        #endregion
    }
}
