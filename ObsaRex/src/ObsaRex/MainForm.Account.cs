using System;
using System.Collections;
using System.Windows.Forms;
using Brivavia.Common;
using Brivavia.Settings;
using ObsaRex.App_Code;
using ObsaRex.App_Code.ClientCommand;
using ObsaRex.Utils;

namespace ObsaRex
{
    /// <summary>
    /// The account, guest-link, settings and history commands of the main menu.
    /// </summary>
    public partial class MainForm
    {
        static readonly string[] StateMessages =
        {
            "You are logged in.", "Wrong e-mail or password.", "The account is disabled.", "This version of the program is no longer supported.",
            "The account is closed.", "The server cannot be reached.", "The operation failed."
        };

        static readonly string[] OperationMessages =
        {
            "The account is registered.", "An account with this e-mail address already exists.", "No account with this e-mail address exists.",
            "Error on the server side.", "This version of the program is no longer supported.", "The promo code has expired.",
            "The server cannot be reached.", "Wrong e-mail or password.", "The account is disabled.", "The account is closed."
        };

        internal UserStateEnum UserState = UserStateEnum.Offline;

        /// <summary>
        /// At start, a stored account logs in without a message; offline it is kept for later.
        /// </summary>
        internal void LogInStoredAccount()
        {
            if (string.IsNullOrEmpty(AppPreferences.StoredLogin)) return;
            CommonCode.UserLogin = AppPreferences.StoredLogin;
            CommonCode.UserPassword = AppPreferences.StoredPassword;
            LogIn(CommonCode.UserLogin, CommonCode.UserPassword);
        }

        /// <summary>
        /// Logs in with an encrypted password and the PC name; an authorized account is stored and
        /// its first name shown in the title.
        /// </summary>
        internal UserStateEnum LogIn(string login, string encryptedPassword)
        {
            var parameters = new Hashtable { ["pcname"] = AppPreferences.Parameter_PCName };
            UserStateEnum state;
            using (new WaitCursor(this))
                state = BrivaviaAuthorization.AuthorizeUserOnServer(login, encryptedPassword, ref parameters);
            UserState = state;
            if (state == UserStateEnum.Authorized)
            {
                StoreAccount(login, encryptedPassword);
                Text = "Brivavia - " + BrivaviaAuthorization.GetFirstName(login);
            }
            return state;
        }

        void StoreAccount(string login, string encryptedPassword)
        {
            AppPreferences.StoreUsersAccountInfoInConfigFile(login, encryptedPassword);
            CommonCode.UserLogin = login;
            CommonCode.UserPassword = encryptedPassword;
        }

        void LogIn()
        {
            var v = DialogHandler.Ask(this, "Log in", new[] { "E-mail", "Password*" }, null);
            if (v != null)
                MessageBox.Show(this, StateMessages[(int)LogIn(v[0], Encryptor.Encrypt(v[1]))], "Brivavia");
        }

        void Register()
        {
            var v = DialogHandler.Ask(this, "Register", new[] { "E-mail", "Password*", "First name", "Last name", "Password hint", "Phone", "Promo code" },
                new[] { "", "", "", "", "", "", AppPreferences.Parameter_PromoCode });
            if (v != null)
                MessageBox.Show(this, OperationMessages[(int)Register(v[0], Encryptor.Encrypt(v[1]), v[4], v[2], v[3], v[6], v[5])], "Brivavia");
        }

        internal BrivaviaOperationStateEnum Register(string login, string encryptedPassword, string hint, string firstName, string lastName, string promoCode, string phone)
        {
            using (new WaitCursor(this))
            {
                var state = BrivaviaAuthorization.Register(login, encryptedPassword, hint, firstName, lastName, promoCode, phone);
                if (state == BrivaviaOperationStateEnum.Ok) LogIn(login, encryptedPassword);
                return state;
            }
        }

        void GuestLink()
        {
            var v = DialogHandler.Ask(this, "Guest link", new[] { "Upload limit (MB)", "Number of uses", "Expiration date", "E-mail to", "Allow recipients (yes/no)" },
                new[] { "100", "1", DateTime.Today.AddDays(7).ToShortDateString(), "", "no" });
            if (v == null) return;
            try
            {
                string link;
                using (new WaitCursor(this))
                    link = GuestUploadHandler.CreateGuestLink(int.Parse(v[0]), int.Parse(v[1]), DateTime.Parse(v[2]), v[3], v[4].Trim().ToLower() == "yes");
                DialogHandler.Ask(this, "Guest link", new[] { "Link" }, new[] { link });
            }
            catch (Exception ex)
            {
                DialogHandler.ShowError(this, ex.Message);
            }
        }

        void ClientSettings()
        {
            var v = DialogHandler.Ask(this, "Settings", new[] { "Notify e-mails (a;b)", "Notify phones (number/provider;...)", "Require e-mail (yes/no)", "Specific e-mail",
                "Require password (yes/no)", "Generate password (yes/no)", "Specific password*", "Expire after downloads", "Expire after days" },
                new[] { AppPreferences.Parameter_NotificationEmailAddressList, AppPreferences.Parameter_NotificationCellPhoneList, YesNo(AppPreferences.Parameter_RequireEmailAddress),
                AppPreferences.Parameter_SpecificEmailAddress, YesNo(AppPreferences.Parameter_RequirePassword), YesNo(AppPreferences.Parameter_GeneratePassword),
                AppPreferences.Parameter_SpecificPassword, AppPreferences.Parameter_ExpireCount.ToString(), AppPreferences.Parameter_ExpireRange.ToString() });
            if (v == null) return;
            try
            {
                AppPreferences.Parameter_NotificationEmailAddressList = v[0];
                AppPreferences.Parameter_NotificationCellPhoneList = v[1];
                AppPreferences.Parameter_IsCellPhoneNotification = v[1] != "";
                AppPreferences.Parameter_RequireEmailAddress = v[2] == "yes";
                AppPreferences.Parameter_SpecificEmailAddress = v[3];
                AppPreferences.Parameter_RequirePassword = v[4] == "yes";
                AppPreferences.Parameter_GeneratePassword = v[5] == "yes";
                AppPreferences.Parameter_SpecificPassword = v[6];
                AppPreferences.Parameter_ExpireCount = int.Parse(v[7]);
                AppPreferences.Parameter_ExpireRange = int.Parse(v[8]);
                using (new WaitCursor(this))
                    SettingsDelivery.SendClientSettings(PreferencesAsClientSettings());
            }
            catch (Exception ex)
            {
                DialogHandler.ShowError(this, ex.Message);
            }
        }

        static string YesNo(bool b) => b ? "yes" : "no";

        /// <summary>
        /// The preferences as the client settings that authorization reads back.
        /// </summary>
        internal static CustomerClientsSettings PreferencesAsClientSettings()
        {
            var x = new CustomerClientsSettings();
            x.Notification.IsItemLimitNotification = AppPreferences.Parameter_IsItemLimitNotification;
            string[] emails = (AppPreferences.Parameter_NotificationEmailAddressList + ";;;;").Split(';');
            x.Notification.IsEmailNotification = emails[0] != "";
            x.Notification.EmailAddress1 = emails[0];
            x.Notification.EmailAddress2 = emails[1];
            x.Notification.EmailAddress3 = emails[2];
            x.Notification.EmailAddress4 = emails[3];
            x.Notification.IsCellNotification = AppPreferences.Parameter_IsCellPhoneNotification;
            string[] phones = (AppPreferences.Parameter_NotificationCellPhoneList + ";;;;").Split(';');
            x.Notification.CellPhone1 = phones[0].Split('/')[0];
            x.Notification.CellPhone2 = phones[1].Split('/')[0];
            x.Notification.CellPhone3 = phones[2].Split('/')[0];
            x.Notification.CellPhone4 = phones[3].Split('/')[0];
            x.Notification.CellPhoneProvider1 = Provider(phones[0]);
            x.Notification.CellPhoneProvider2 = Provider(phones[1]);
            x.Notification.CellPhoneProvider3 = Provider(phones[2]);
            x.Notification.CellPhoneProvider4 = Provider(phones[3]);
            x.Security.IsRequireEmailAddressDownload = AppPreferences.Parameter_RequireEmailAddress;
            x.Security.DownloadEmailAddress = AppPreferences.Parameter_SpecificEmailAddress;
            x.Security.IsRequireDownloadPassword = AppPreferences.Parameter_RequirePassword;
            x.Security.IsGenerateDownloadPassword = AppPreferences.Parameter_GeneratePassword;
            x.Security.EncryptedDownloadPassword = Encryptor.Encrypt(AppPreferences.Parameter_SpecificPassword);
            x.Expire.ExpireCount = AppPreferences.Parameter_ExpireCount;
            x.Expire.ExpireRange = AppPreferences.Parameter_ExpireRange;
            return x;
        }

        static Brivavia.Email.SmsHandler.enMobileProvider Provider(string phone)
        {
            string[] p = phone.Split('/');
            return p.Length == 2 && p[1] != "" ? (Brivavia.Email.SmsHandler.enMobileProvider)int.Parse(p[1]) : Brivavia.Email.SmsHandler.enMobileProvider.Undefined;
        }

        /// <summary>
        /// Clears the history on the server, then the History list.
        /// </summary>
        internal void ClearHistory()
        {
            try
            {
                var request = new RequestSettingsClearHistory
                {
                    Source = RequestSettingsBase.enSource.Windows,
                    Login = CommonCode.UserLogin,
                    Password = CommonCode.UserPassword,
                    PcName = AppPreferences.Parameter_PCName
                };
                ResponseSettingsUpload response;
                using (new WaitCursor(this))
                    response = RequestHandler.GetResponse(request) as ResponseSettingsUpload;
                if (response == null || response.Result != ResponseSettingsUpload.enResult.OK)
                    throw new Exception(response?.ErrorMessage ?? "Failed to clear the history");
                TaskList.ClearHistory();
            }
            catch (Exception ex)
            {
                Logger.WriteLog(ex);
                DialogHandler.ShowError(this, ex.Message);
            }
        }
    }
}
