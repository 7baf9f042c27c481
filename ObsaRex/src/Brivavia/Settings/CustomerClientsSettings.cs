namespace Brivavia.Settings
{
    /// <summary>
    /// The customer's default settings for new packages, kept on the server and sent back at log in.
    /// </summary>
    public class CustomerClientsSettings
    {
        public NotificationSettings Notification { get; set; } = new NotificationSettings();
        public SecuritySettings Security { get; set; } = new SecuritySettings();
        public ExpireSettings Expire { get; set; } = new ExpireSettings();

        public string AsXML => SettingsXml.Serialize(this);

        public static CustomerClientsSettings FromXML(string xml) => SettingsXml.Deserialize<CustomerClientsSettings>(xml);
    }
}
