/*
 * Sends authorization, registration and PC-name requests for the Windows client through
 * RequestHandler.GetResponse, then turns each typed server result into a MainForm user-state or
 * operation-state value. A successful login also copies tariff limits and the customer's
 * notification, security and expiry settings into static AppPreferences properties. The request
 * paths catch exceptions, log them and report Offline, or null for the first-name lookup. A null
 * response, or one of an unexpected type, is handled the same way. Saving a PC name is mapped in
 * two stages: the server result becomes a UserStateEnum, which then becomes a
 * BrivaviaOperationStateEnum.
 */
using Brivavia.Settings;
using System;
using ObsaRex.App_Code;
using System.Collections;

namespace ObsaRex.App_Code.ClientCommand
{
    public class BrivaviaAuthorization
    {
        /// <summary>
        /// Overload for callers with no extra data. It passes a new, empty Hashtable, so the
        /// request goes out without a pcname and the caller never sees the table.
        /// </summary>
        internal static MainForm.UserStateEnum AuthorizeUserOnServer(string login, string password)
        {
            Hashtable h = new Hashtable();
            return AuthorizeUserOnServer(login, password, ref h);
        }

        //основная функция запроса авторизации
        //если ошибка сети или сервер недоступен - возвращает UserStateEnum.Offline, что означает "продолжить работу БЕЗ авторизации"
        internal static MainForm.UserStateEnum AuthorizeUserOnServer(string login, string password, ref Hashtable parameters)
        {
            return AuthorizeUserOnServer(login, password, AppPreferences.Parameter_HostToUpload, ref parameters);
        }

        /// <summary>
        /// Builds one authorization request and maps the server's answer onto UserStateEnum.
        /// Offline is the fallback for a null or mistyped response, an unlisted result, or any
        /// exception thrown inside the try block.
        /// </summary>
        private static MainForm.UserStateEnum AuthorizeUserOnServer(string login, string password, string serverAddress, ref Hashtable parameters)
        {
            try
            {
                RequestSettingsAuthorization x = new RequestSettingsAuthorization();
                x.Source = RequestSettingsBase.enSource.Windows;
                x.Login = login;
                x.Password = password;
                // A null table, or one without the "pcname" key, leaves PcName unset. The value is
                // cast to string, so a non-string entry throws and the call ends in Offline.
                bool isPcNameSet = parameters != null && parameters.ContainsKey("pcname");
                if (isPcNameSet)
                    x.PcName = (string)parameters["pcname"];

                // The as cast yields null when the service returns some other response type, and
                // that is treated like no answer at all.
                ResponseSettingsAuthorization y = RequestHandler.GetResponse(x) as ResponseSettingsAuthorization;
                if (y == null)
                    return MainForm.UserStateEnum.Offline;

                switch (y.Result)
                {
                    case ResponseSettingsAuthorization.enAuthorizationResult.Unauthorized:
                        return MainForm.UserStateEnum.Unauthorized;

                    case ResponseSettingsAuthorization.enAuthorizationResult.Authorized:
                        // Only this branch changes shared state. Preferences are written before
                        // Authorized is returned, so a caller can read AppPreferences as soon as
                        // the call returns.
                        ProcessAuthorization(y, parameters);
                        return MainForm.UserStateEnum.Authorized;

                    case ResponseSettingsAuthorization.enAuthorizationResult.Disabled:
                        return MainForm.UserStateEnum.Disabled;

                    case ResponseSettingsAuthorization.enAuthorizationResult.WrongVersion:
                        return MainForm.UserStateEnum.WrongVersion;

                    case ResponseSettingsAuthorization.enAuthorizationResult.Closed:
                        return MainForm.UserStateEnum.Closed;

                    // Results this switch does not list, such as the PC-name results, are reported
                    // as Offline.
                    default:
                        return MainForm.UserStateEnum.Offline;
                }
            }
            catch (Exception ex)
            {
                // The exception is logged and swallowed, and control falls through to the Offline
                // return below.
                Logger.WriteLog(ex);
            }
            return MainForm.UserStateEnum.Offline;
        }

        /// <summary>
        /// Tariff limits are applied before customer settings. If the customer step throws, the
        /// limits are already stored.
        /// </summary>
        private static void ProcessAuthorization(ResponseSettingsAuthorization y, Hashtable parameters)
        {
            SetTariffLimits(y);
            SetCustomerSettings(y.ClientSettings);
        }

        /// <summary>
        /// Each limit is nullable, and a null value keeps the previous preference instead of
        /// clearing it. Example: ExpireDownloadCount 5 with ExpireDownloadDays null sets the count
        /// to 5 and leaves the range unchanged.
        /// </summary>
        private static void SetTariffLimits(ResponseSettingsAuthorization y)
        {
            if (y.ExpireDownloadCount!=null)
                AppPreferences.Parameter_TariffExpireCount = y.ExpireDownloadCount.Value;
            
            if (y.ExpireDownloadDays!=null)
                AppPreferences.Parameter_TariffExpireRange = y.ExpireDownloadDays.Value;
        }

        private static void SetCustomerSettings(CustomerClientsSettings customerClientsSettings)
        {
            // A response without client settings leaves all notification, security and expiry
            // preferences as they were.
            if (customerClientsSettings == null)
                return;

            //Notification
            NotificationSettings notification = customerClientsSettings.Notification;
            // The Notification, Security and Expire sub-objects are read without null checks. An
            // exception here reaches AuthorizeUserOnServer's handler, which logs it and returns
            // Offline even though the server answered Authorized.
            AppPreferences.Parameter_IsItemLimitNotification = notification.IsItemLimitNotification;
            AppPreferences.Parameter_NotificationEmailAddressList = notification.GetEmailList();
            AppPreferences.Parameter_IsCellPhoneNotification = notification.IsCellNotification;
            AppPreferences.Parameter_NotificationCellPhoneList = notification.GetCellPhoneList();

            //Security
            SecuritySettings security = customerClientsSettings.Security;
            AppPreferences.Parameter_RequireEmailAddress = security.IsRequireEmailAddressDownload;
            AppPreferences.Parameter_RequirePassword = security.IsRequireDownloadPassword;
            AppPreferences.Parameter_SpecificEmailAddress = security.DownloadEmailAddress;
            AppPreferences.Parameter_GeneratePassword = security.IsGenerateDownloadPassword;
            // The download password arrives encrypted and is decrypted with
            // Brivavia.Common.Encryptor before it is stored as plain text in the preference.
            AppPreferences.Parameter_SpecificPassword = Brivavia.Common.Encryptor.Decrypt(security.EncryptedDownloadPassword);

            //Expire
            ExpireSettings expire = customerClientsSettings.Expire;
            AppPreferences.Parameter_ExpireCount = expire.ExpireCount;
            AppPreferences.Parameter_ExpireRange = expire.ExpireRange;
        }

        /// <summary>
        /// Asks the server whether a login is already registered. A null response or an exception
        /// gives Offline. Error and any unlisted result give ServerError, and WrongVersion passes
        /// through unchanged.
        /// </summary>
        internal static MainForm.BrivaviaOperationStateEnum CheckIfExists(string login)
        {
            try {
                RequestSettingsRegister x = new RequestSettingsRegister();
                x.Source = RequestSettingsBase.enSource.Windows;
                x.Login = login;
                x.Command = RequestSettingsBase.enCommand.CheckExists;
                ResponseSettingsRegister y = RequestHandler.GetResponse(x) as ResponseSettingsRegister;
                if (y == null)
                    return MainForm.BrivaviaOperationStateEnum.Offline;
               
                switch (y.Result)
                {
                    case ResponseSettingsRegister.enResult.LoginNotExists: return MainForm.BrivaviaOperationStateEnum.NotExists;
                    case ResponseSettingsRegister.enResult.LoginAlreadyExists: return MainForm.BrivaviaOperationStateEnum.Exists;
                    case ResponseSettingsRegister.enResult.Error: return MainForm.BrivaviaOperationStateEnum.ServerError;
                    case ResponseSettingsRegister.enResult.WrongVersion: return MainForm.BrivaviaOperationStateEnum.WrongVersion;
                    default: return MainForm.BrivaviaOperationStateEnum.ServerError;
                }
            }
            catch (Exception ex)
            {
                Logger.WriteLog(ex);
                return MainForm.BrivaviaOperationStateEnum.Offline;
            }
        }

        /// <summary>
        /// Sends the same CheckExists command as CheckIfExists and returns ClientFirstName only
        /// when the answer is LoginAlreadyExists. Every other outcome returns null, including a
        /// missing login, a server error and a network failure, so null alone does not say which
        /// one happened.
        /// </summary>
        internal static string GetFirstName(string login)
        {
            try
            {
                RequestSettingsRegister x = new RequestSettingsRegister();
                x.Source = RequestSettingsBase.enSource.Windows;
                x.Login = login;
                x.Command = RequestSettingsBase.enCommand.CheckExists;
                ResponseSettingsRegister y = RequestHandler.GetResponse(x) as ResponseSettingsRegister;
                if (y == null)
                    return null;

                switch (y.Result)
                {
                    case ResponseSettingsRegister.enResult.LoginAlreadyExists: 
                        return y.ClientFirstName;
                }
                return null;
            }
            catch (Exception ex)
            {
                Logger.WriteLog(ex);
                return null;
            }
        }

        /// <summary>
        /// Registration without a phone number. The result mapping is shared with the overload
        /// below through GetStateByStatus, and a null response or an exception gives Offline.
        /// </summary>
        internal static MainForm.BrivaviaOperationStateEnum Register(string login, string password, string hint, string firstName, string lastName, string promoCode)
        {
            try
            {
                RequestSettingsRegister x = new RequestSettingsRegister() { 
                    Source = RequestSettingsBase.enSource.Windows, 
                    Login = login, 
                    Command = RequestSettingsBase.enCommand.Register,
                    Password = password,
                    PasswordHint = hint,
                    FirstName = firstName,
                    LastName = lastName,
                    PromoCode = promoCode
                };
                ResponseSettingsRegister y = RequestHandler.GetResponse(x) as ResponseSettingsRegister;
                if (y == null)
                    return MainForm.BrivaviaOperationStateEnum.Offline;

                return GetStateByStatus(y.Result);
            }
            catch (Exception ex)
            {
                Logger.WriteLog(ex);
                return MainForm.BrivaviaOperationStateEnum.Offline;
            }
        }

        /// <summary>
        /// Same request as the overload above, with Phone also set. Keep both object initializers
        /// in step when adding request fields.
        /// </summary>
        internal static MainForm.BrivaviaOperationStateEnum Register(string login, string password, string hint, string firstName, string lastName, string promoCode, string phone)
        {
            try
            {
                RequestSettingsRegister x = new RequestSettingsRegister()
                {
                    Source = RequestSettingsBase.enSource.Windows,
                    Login = login,
                    Command = RequestSettingsBase.enCommand.Register,
                    Password = password,
                    PasswordHint = hint,
                    FirstName = firstName,
                    LastName = lastName,
                    PromoCode = promoCode,
                    Phone = phone
                };
                ResponseSettingsRegister y = RequestHandler.GetResponse(x) as ResponseSettingsRegister;
                if (y == null)
                    return MainForm.BrivaviaOperationStateEnum.Offline;

                return GetStateByStatus(y.Result);
            }
            catch (Exception ex)
            {
                Logger.WriteLog(ex);
                return MainForm.BrivaviaOperationStateEnum.Offline;
            }
        }

        /// <summary>
        /// Maps registration results: Registered gives Ok, LoginAlreadyExists gives Exists, Expired
        /// gives Expired. Error and any unlisted value give ServerError.
        /// </summary>
        private static MainForm.BrivaviaOperationStateEnum GetStateByStatus(ResponseSettingsRegister.enResult result)
        {
            switch (result)
            {
                case ResponseSettingsRegister.enResult.Registered: return MainForm.BrivaviaOperationStateEnum.Ok;
                case ResponseSettingsRegister.enResult.LoginAlreadyExists: return MainForm.BrivaviaOperationStateEnum.Exists;
                case ResponseSettingsRegister.enResult.Error: return MainForm.BrivaviaOperationStateEnum.ServerError;
                case ResponseSettingsRegister.enResult.WrongVersion: return MainForm.BrivaviaOperationStateEnum.WrongVersion;
                case ResponseSettingsRegister.enResult.Expired: return MainForm.BrivaviaOperationStateEnum.Expired;
                default: return MainForm.BrivaviaOperationStateEnum.ServerError;
            }
        }

        /// <summary>
        /// Uses the credentials held in CommonCode.UserLogin and CommonCode.UserPassword, then
        /// converts the user state into an operation state. Example: the server answers
        /// PcNameSaved, which becomes Authorized and then Ok.
        /// </summary>
        public static MainForm.BrivaviaOperationStateEnum SetPcName(ref string pcName)
        {
            MainForm.UserStateEnum status = SetPcNameRequest(CommonCode.UserLogin, CommonCode.UserPassword, ref pcName);
            return GetPcNameOperationState(status);
        }

        /// <summary>
        /// Sends the SetPcName command along with the login and password, so the server checks the
        /// credentials and stores the name in one request. The result can therefore be a credential
        /// state or a PC-name state.
        /// </summary>
        private static MainForm.UserStateEnum SetPcNameRequest(string login, string password, ref string pcName)
        {
            try
            {

                RequestSettingsAuthorization x = new RequestSettingsAuthorization();
                x.Command = RequestSettingsBase.enCommand.SetPcName;
                x.Source = RequestSettingsBase.enSource.Windows;
                x.Login = login;
                x.Password = password;
                x.PcName = pcName;

                ResponseSettingsAuthorization y = RequestHandler.GetResponse(x) as ResponseSettingsAuthorization;
                if (y == null)
                    return MainForm.UserStateEnum.Offline;

                switch (y.Result)
                {
                    // The PC-name results are checked first here. AuthorizeUserOnServer does not
                    // list them and would map them to Offline.
                    case ResponseSettingsAuthorization.enAuthorizationResult.PcNameSaved:
                        return MainForm.UserStateEnum.Authorized;

                    case ResponseSettingsAuthorization.enAuthorizationResult.PcNameSaveFailed:
                        return MainForm.UserStateEnum.OperationFailed;

                    case ResponseSettingsAuthorization.enAuthorizationResult.Unauthorized:
                        return MainForm.UserStateEnum.Unauthorized;

                    case ResponseSettingsAuthorization.enAuthorizationResult.Authorized:
                        // This branch is reached only with Authorized, and ProcessSetPcName maps
                        // that value to WrongVersion. An Authorized answer to this command
                        // therefore ends as WrongVersion in both stages.
                        return ProcessSetPcName(y);

                    case ResponseSettingsAuthorization.enAuthorizationResult.Disabled:
                        return MainForm.UserStateEnum.Disabled;

                    case ResponseSettingsAuthorization.enAuthorizationResult.WrongVersion:
                        return MainForm.UserStateEnum.WrongVersion;

                    case ResponseSettingsAuthorization.enAuthorizationResult.Closed:
                        return MainForm.UserStateEnum.Closed;

                    default:
                        return MainForm.UserStateEnum.Offline;
                }
            }
            catch (Exception ex)
            {
                // The exception is logged and then falls through to Offline, which
                // GetPcNameOperationState turns into the Offline operation state.
                Logger.WriteLog(ex);
            }
            return MainForm.UserStateEnum.Offline;
        }

        /// <summary>
        /// Re-examines the same result. The two PC-name results map as they do in SetPcNameRequest,
        /// and every other value, listed or not, is grouped under WrongVersion.
        /// </summary>
        private static MainForm.UserStateEnum ProcessSetPcName(ResponseSettingsAuthorization y)
        {
            switch (y.Result)
            {

                case ResponseSettingsAuthorization.enAuthorizationResult.PcNameSaved:
                    return MainForm.UserStateEnum.Authorized;

                case ResponseSettingsAuthorization.enAuthorizationResult.PcNameSaveFailed:
                    return MainForm.UserStateEnum.OperationFailed;

                case ResponseSettingsAuthorization.enAuthorizationResult.Unauthorized:
                case ResponseSettingsAuthorization.enAuthorizationResult.Authorized:
                case ResponseSettingsAuthorization.enAuthorizationResult.Disabled:
                case ResponseSettingsAuthorization.enAuthorizationResult.WrongVersion:
                case ResponseSettingsAuthorization.enAuthorizationResult.Closed:
                default:
                    return MainForm.UserStateEnum.WrongVersion;
            }
        }

        /// <summary>
        /// Second stage of the PC-name mapping. Credential states become their UserIs counterparts,
        /// OperationFailed becomes ServerError, and any state not listed becomes WrongVersion.
        /// </summary>
        private static MainForm.BrivaviaOperationStateEnum GetPcNameOperationState(MainForm.UserStateEnum status)
        {
            switch (status)
            {
                case MainForm.UserStateEnum.Authorized:
                    return MainForm.BrivaviaOperationStateEnum.Ok;

                case MainForm.UserStateEnum.WrongVersion:
                    return MainForm.BrivaviaOperationStateEnum.WrongVersion;

                case MainForm.UserStateEnum.Offline:
                    return MainForm.BrivaviaOperationStateEnum.Offline;

                case MainForm.UserStateEnum.Unauthorized:
                    return MainForm.BrivaviaOperationStateEnum.UserIsUnauthorized;

                case MainForm.UserStateEnum.Disabled:
                    return MainForm.BrivaviaOperationStateEnum.UserIsDisabled;

                case MainForm.UserStateEnum.Closed:
                    return MainForm.BrivaviaOperationStateEnum.UserIsClosed;

                case MainForm.UserStateEnum.OperationFailed:
                    return MainForm.BrivaviaOperationStateEnum.ServerError;

                default:
                    return MainForm.BrivaviaOperationStateEnum.WrongVersion;
            }
        }
    }
}
