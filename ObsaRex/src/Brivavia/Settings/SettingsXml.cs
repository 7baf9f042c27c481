using System;
using System.Globalization;
using System.IO;
using System.Security;
using System.Text;
using System.Xml;
using System.Xml.Serialization;

namespace Brivavia.Settings
{
    /// <summary>
    /// Element writing and reading shared by the requests and responses, and the XML form of the
    /// settings classes.
    /// </summary>
    public static class SettingsXml
    {
        public static void Write(StringBuilder sb, string name, object value)
        {
            if (value == null) return;
            string s = value is DateTime d ? d.ToString("o", CultureInfo.InvariantCulture)
                : value is byte[] b ? Convert.ToBase64String(b)
                : Convert.ToString(value, CultureInfo.InvariantCulture);
            sb.Append('<').Append(name).Append('>').Append(SecurityElement.Escape(s)).Append("</").Append(name).Append('>');
        }

        public static string Read(XmlNode n, string name)
        {
            return n.SelectSingleNode(name)?.InnerText;
        }

        public static T Read<T>(XmlNode n, string name, T defaultValue)
        {
            string s = Read(n, name);
            if (s == null) return defaultValue;
            Type t = Nullable.GetUnderlyingType(typeof(T)) ?? typeof(T);
            if (t.IsEnum) return Enum.IsDefined(t, s) ? (T)Enum.Parse(t, s) : defaultValue;
            if (t == typeof(byte[])) return (T)(object)Convert.FromBase64String(s);
            if (t == typeof(DateTime)) return (T)(object)DateTime.Parse(s, CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind);
            return (T)Convert.ChangeType(s, t, CultureInfo.InvariantCulture);
        }

        public static XmlElement Parse(string xml)
        {
            var doc = new XmlDocument();
            doc.LoadXml(xml);
            return doc.DocumentElement;
        }

        public static string Serialize(object settings)
        {
            var sw = new StringWriter();
            new XmlSerializer(settings.GetType()).Serialize(sw, settings);
            return sw.ToString();
        }

        public static T Deserialize<T>(string xml) where T : new()
        {
            if (string.IsNullOrEmpty(xml)) return new T();
            return (T)new XmlSerializer(typeof(T)).Deserialize(new StringReader(xml));
        }
    }
}
