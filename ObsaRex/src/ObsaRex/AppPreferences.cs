using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Xml.Linq;

namespace ObsaRex
{
    /// <summary>
    /// The program's settings, kept as name/value pairs in an XML settings file. The server address
    /// defaults to the HostToUpload entry of ObsaRex.exe.config.
    /// </summary>
    public static class AppPreferences
    {
        public static string AppDataFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Brivavia");
        static Dictionary<string, string> values;

        static string SettingsFile => Path.Combine(AppDataFolder, "ObsaRex.settings.xml");

        public static void Load()
        {
            values = new Dictionary<string, string>();
            if (File.Exists(SettingsFile))
                foreach (var e in XElement.Load(SettingsFile).Elements())
                    values[e.Name.LocalName] = e.Value;
            else
                Set("PCName", Environment.MachineName);
        }

        static string Get(string name, string defaultValue = null)
        {
            if (values == null) Load();
            return values.TryGetValue(name, out var v) ? v : defaultValue;
        }

        static void Set(string name, object value)
        {
            if (values == null) Load();
            values[name] = Convert.ToString(value);
            Directory.CreateDirectory(AppDataFolder);
            var root = new XElement("ObsaRex");
            foreach (var p in values)
                root.Add(new XElement(p.Key, p.Value));
            root.Save(SettingsFile);
        }

        static int GetInt(string name, int defaultValue) => int.TryParse(Get(name), out var v) ? v : defaultValue;
        static bool GetBool(string name) => Get(name) == bool.TrueString;

        public static void StoreUsersAccountInfoInConfigFile(string login, string password)
        {
            Set("Login", login);
            Set("Password", password);
        }

        public static string StoredLogin => Get("Login");
        public static string StoredPassword => Get("Password");

        public static string Parameter_HostToUpload { get => Get("HostToUpload", ConfigurationManager.AppSettings["HostToUpload"]); set => Set("HostToUpload", value); }
        public static string Parameter_LogFile => Get("LogFile", Path.Combine(AppDataFolder, "ObsaRex.log"));
        public static string DownloadDirectory { get => Get("DownloadDirectory", Environment.GetFolderPath(Environment.SpecialFolder.Personal)); set => Set("DownloadDirectory", value); }
        public static string Parameter_PCName { get => Get("PCName", Environment.MachineName); set => Set("PCName", value); }
        public static string Parameter_PromoCode => Get("PromoCode", "");
        public static int Parameter_TariffExpireCount { get => GetInt("TariffExpireCount", 0); set => Set("TariffExpireCount", value); }
        public static int Parameter_TariffExpireRange { get => GetInt("TariffExpireRange", 0); set => Set("TariffExpireRange", value); }
        public static bool Parameter_IsItemLimitNotification { get => GetBool("IsItemLimitNotification"); set => Set("IsItemLimitNotification", value); }
        public static string Parameter_NotificationEmailAddressList { get => Get("NotificationEmailAddressList", ""); set => Set("NotificationEmailAddressList", value); }
        public static bool Parameter_IsCellPhoneNotification { get => GetBool("IsCellPhoneNotification"); set => Set("IsCellPhoneNotification", value); }
        public static string Parameter_NotificationCellPhoneList { get => Get("NotificationCellPhoneList", ""); set => Set("NotificationCellPhoneList", value); }
        public static bool Parameter_RequireEmailAddress { get => GetBool("RequireEmailAddress"); set => Set("RequireEmailAddress", value); }
        public static bool Parameter_RequirePassword { get => GetBool("RequirePassword"); set => Set("RequirePassword", value); }
        public static string Parameter_SpecificEmailAddress { get => Get("SpecificEmailAddress", ""); set => Set("SpecificEmailAddress", value); }
        public static bool Parameter_GeneratePassword { get => GetBool("GeneratePassword"); set => Set("GeneratePassword", value); }
        public static string Parameter_SpecificPassword { get => Get("SpecificPassword", ""); set => Set("SpecificPassword", value); }
        public static int Parameter_ExpireCount { get => GetInt("ExpireCount", 0); set => Set("ExpireCount", value); }
        public static int Parameter_ExpireRange { get => GetInt("ExpireRange", 0); set => Set("ExpireRange", value); }
    }
}
