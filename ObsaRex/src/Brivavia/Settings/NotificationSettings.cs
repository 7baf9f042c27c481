using System.Collections.Generic;
using Brivavia.Email;

namespace Brivavia.Settings
{
    /// <summary>
    /// Who is told of downloads: up to four e-mail addresses and four cell phones with their
    /// providers.
    /// </summary>
    public class NotificationSettings
    {
        public bool IsItemLimitNotification { get; set; }
        public bool IsEmailNotification { get; set; }
        public string EmailAddress1 { get; set; }
        public string EmailAddress2 { get; set; }
        public string EmailAddress3 { get; set; }
        public string EmailAddress4 { get; set; }
        public bool IsCellNotification { get; set; }
        public string CellPhone1 { get; set; }
        public string CellPhone2 { get; set; }
        public string CellPhone3 { get; set; }
        public string CellPhone4 { get; set; }
        public SmsHandler.enMobileProvider CellPhoneProvider1 { get; set; }
        public SmsHandler.enMobileProvider CellPhoneProvider2 { get; set; }
        public SmsHandler.enMobileProvider CellPhoneProvider3 { get; set; }
        public SmsHandler.enMobileProvider CellPhoneProvider4 { get; set; }

        /// <summary>
        /// The addresses that are set, as "a;b".
        /// </summary>
        public string GetEmailList()
        {
            var list = new List<string>();
            foreach (var s in new[] { EmailAddress1, EmailAddress2, EmailAddress3, EmailAddress4 })
                if (!string.IsNullOrEmpty(s)) list.Add(s);
            return string.Join(";", list);
        }

        /// <summary>
        /// The phones that are set, as "number/provider;..." with the provider's number.
        /// </summary>
        public string GetCellPhoneList()
        {
            var list = new List<string>();
            var phones = new[] { CellPhone1, CellPhone2, CellPhone3, CellPhone4 };
            var providers = new[] { CellPhoneProvider1, CellPhoneProvider2, CellPhoneProvider3, CellPhoneProvider4 };
            for (int i = 0; i < phones.Length; i++)
                if (!string.IsNullOrEmpty(phones[i])) list.Add(phones[i] + "/" + (int)providers[i]);
            return string.Join(";", list);
        }
    }
}
