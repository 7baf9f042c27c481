namespace Brivavia.Settings
{
    /// <summary>
    /// What a download asks for: an e-mail address (optionally a specific one) and a password.
    /// </summary>
    public class SecuritySettings
    {
        public bool IsRequireEmailAddressDownload { get; set; }
        public string DownloadEmailAddress { get; set; }
        public bool IsRequireDownloadPassword { get; set; }
        public bool IsGenerateDownloadPassword { get; set; }
        public string EncryptedDownloadPassword { get; set; }
    }
}
