namespace Brivavia.Settings
{
    /// <summary>
    /// The settings of one uploaded package.
    /// </summary>
    public class UploadedPackagesSettings
    {
        public SecuritySettings Security { get; set; } = new SecuritySettings();
        public NotificationSettings Notification { get; set; } = new NotificationSettings();
        public ExpireSettings Expire { get; set; } = new ExpireSettings();
        public bool IsScreenshot { get; set; }

        public string AsXML => SettingsXml.Serialize(this);

        public static UploadedPackagesSettings FromXML(string xml) => SettingsXml.Deserialize<UploadedPackagesSettings>(xml);
    }
}
