namespace Brivavia.Settings
{
    /// <summary>
    /// A package expires after ExpireCount downloads or ExpireRange days.
    /// </summary>
    public class ExpireSettings
    {
        public int ExpireCount { get; set; }
        public int ExpireRange { get; set; }

        public string AsXML => SettingsXml.Serialize(this);

        public static ExpireSettings FromXML(string xml) => SettingsXml.Deserialize<ExpireSettings>(xml);
    }
}
