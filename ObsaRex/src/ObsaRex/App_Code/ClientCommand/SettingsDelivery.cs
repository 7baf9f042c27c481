/*
 * Sends settings to the server as XML through RequestHandler, either per-package upload settings
 * built from a BrivaviaTaskUpload or client-wide settings passed in ready-made. Both senders fill
 * the same RequestSettingsUpload fields: a Windows source, the stored login and password, and the
 * PC name. They differ in the command, the package ID and the XML payload. Both treat a missing,
 * wrongly typed or non-OK response as a failure. Package XML is put together by GetSettings from
 * the security, notification and expiry helpers plus the screenshot flag, and every failure is
 * logged and then rethrown.
 */
using System;

using Brivavia.Settings;
using Brivavia.Email;

namespace ObsaRex.App_Code.ClientCommand
{
    internal class SettingsDelivery
    {
        public static void SendPackageSettings(BrivaviaTaskUpload task)
        {
            try
            {
                var req = new RequestSettingsUpload();
                req.Command = RequestSettingsBase.enCommand.UpdatePackageSettings;
                req.Source = RequestSettingsBase.enSource.Windows;

                req.Login = CommonCode.UserLogin;
                req.Password = CommonCode.UserPassword;
                req.PcName = AppPreferences.Parameter_PCName;

                req.PackageID = task.PackageID;

                req.Settings = GetSettings(task);

                // The as-cast gives null both when no response comes back and when the response is
                // of another type, so the first check catches both cases.
                var response = RequestHandler.GetResponse(req) as ResponseSettingsUpload;
                if (response == null)
                {
                    throw new Exception("Failed to Update Upload's Settings");
                }
                if (response.Result != ResponseSettingsUpload.enResult.OK)
                {
                    throw new Exception("Failed to Update Upload's Settings");
                }
            }
            catch (Exception ex)
            {
                // Logging and then using a bare throw keeps the original stack trace. Callers
                // still see the failure, including the exceptions raised by the response checks
                // and any exception thrown while building the XML.
                Logger.WriteLog(ex);
                throw;
            }
        }

        public static void SendClientSettings(CustomerClientsSettings settings)
        {
            try
            {
                var req = new RequestSettingsUpload();
                req.Command = RequestSettingsBase.enCommand.UpdateClientSettings;
                req.Source = RequestSettingsBase.enSource.Windows;

                req.Login = CommonCode.UserLogin;
                req.Password = CommonCode.UserPassword;
                req.PcName = AppPreferences.Parameter_PCName;

                // No PackageID is set here, because client settings arrive already serialized
                // through AsXML.
                req.Settings = settings.AsXML;

                var response = RequestHandler.GetResponse(req) as ResponseSettingsUpload;
                if (response == null)
                {
                    throw new Exception("Failed to Update Security Settings");
                }
                if (response.Result != ResponseSettingsUpload.enResult.OK)
                {
                    throw new Exception("Failed to Update Security Settings");
                }
            }
            catch (Exception ex)
            {
                Logger.WriteLog(ex);
                throw;
            }
        }

        /// <summary>
        /// Combines the helpers' results into one XML string. A FormatException from a malformed
        /// provider in the cell phone list comes out of here and reaches the caller through
        /// SendPackageSettings.
        /// </summary>
        private static string GetSettings(BrivaviaTaskUpload task)
        {
            var settings = new UploadedPackagesSettings()
            {
                Security = FillSecurity(task)
                ,
                Notification = FillNotification(task)
                ,
                Expire = FillExpire(task)
                , IsScreenshot = task.IsScreenshot
            };

            return settings.AsXML;
        }

        private static SecuritySettings FillSecurity(BrivaviaTaskUpload task)
        {
            var settings = new SecuritySettings();

            settings.IsRequireEmailAddressDownload = task.IsRequireEmailAddressDownload;

            // The address is copied only when the requirement is on; otherwise
            // DownloadEmailAddress keeps whatever SecuritySettings starts with.
            if (settings.IsRequireEmailAddressDownload)
            {
                settings.DownloadEmailAddress = task.DownloadEmailAddress;
            }

            settings.IsRequireDownloadPassword = task.IsRequireDownloadPassword;

            // The encrypted password is copied whether or not IsRequireDownloadPassword is set.
            settings.EncryptedDownloadPassword = task.EncryptedDownloadPassword;

            return settings;
        }

        private static NotificationSettings FillNotification(BrivaviaTaskUpload task)
        {
            NotificationSettings notification = new NotificationSettings();
            notification.IsItemLimitNotification = task.IsItemLimitNotification;
            {
                var list = task.NotificationEmailAddressList;
                if (!String.IsNullOrEmpty(list))
                {
                    // Entries are split on ';' with empty ones dropped, and at most the first four
                    // are used, in order. For example, "a@x;;b@y" gives ["a@x", "b@y"], so
                    // EmailAddress1 is a@x and EmailAddress2 is b@y. IsEmailNotification is set
                    // only when at least one entry remains.
                    string[] emailList = list.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
                    if (emailList.Length > 0 && emailList[0] != "")
                    {
                        notification.IsEmailNotification = true;
                        notification.EmailAddress1 = emailList[0];
                        if (emailList.Length > 1 && emailList[1] != "")
                        {
                            notification.EmailAddress2 = emailList[1];
                            if (emailList.Length > 2 && emailList[2] != "")
                            {
                                notification.EmailAddress3 = emailList[2];
                                if (emailList.Length > 3 && emailList[3] != "")
                                {
                                    notification.EmailAddress4 = emailList[3];
                                }
                            }
                        }
                    }
                }
            }
            {
                var list = task.NotificationCellPhoneList;
                if (!String.IsNullOrEmpty(list))
                {
                    // Each entry is read as number/provider. For "5551234/3;5559876", slot 1 gets
                    // 5551234 with provider value 3. Slot 2 has no '/', so its number is empty and
                    // its provider is the enum value 0. Slots past the end of the list get an
                    // empty number and Undefined.
                    string[] cellList = list.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
                    notification.CellPhone1 = ExtractCellPhoneNumber(cellList, 0);
                    notification.CellPhone2 = ExtractCellPhoneNumber(cellList, 1);
                    notification.CellPhone3 = ExtractCellPhoneNumber(cellList, 2);
                    notification.CellPhone4 = ExtractCellPhoneNumber(cellList, 3);

                    notification.CellPhoneProvider1 = ExtractCellPhoneProvider(cellList, 0);
                    notification.CellPhoneProvider2 = ExtractCellPhoneProvider(cellList, 1);
                    notification.CellPhoneProvider3 = ExtractCellPhoneProvider(cellList, 2);
                    notification.CellPhoneProvider4 = ExtractCellPhoneProvider(cellList, 3);

                    // Cell notification is on when any of the four numbers is non-empty, so a list
                    // whose entries all lack a usable number leaves it off.
                    notification.IsCellNotification =
                        !(String.IsNullOrEmpty(notification.CellPhone1)
                          && String.IsNullOrEmpty(notification.CellPhone2)
                          && String.IsNullOrEmpty(notification.CellPhone3)
                          && String.IsNullOrEmpty(notification.CellPhone4));
                }
            }

            return notification;
        }

        private static ExpireSettings FillExpire(BrivaviaTaskUpload task)
        {
            return new ExpireSettings()
            {
                ExpireCount = task.ExpireCount, ExpireRange = task.ExpireRange
            };
        }

        private static string ExtractCellPhoneNumber(string[] phones, int index)
        {
            if (phones == null || index >= phones.Length) return String.Empty;
            var phone = phones[index] ?? String.Empty;
            var parts = phone.Split('/');
            // Only an entry with exactly one '/' yields a number, so "555/3/x" and a bare "555"
            // both give an empty string.
            return parts.Length == 2 ? parts[0] : String.Empty;
        }

        private static SmsHandler.enMobileProvider ExtractCellPhoneProvider(string[] phones, int index)
        {
            if (phones == null || index >= phones.Length) return SmsHandler.enMobileProvider.Undefined;
            var phone = phones[index] ?? String.Empty;
            var parts = phone.Split('/');
            // Convert.ToInt32 returns 0 for null but throws FormatException for a non-numeric
            // string, so an entry without exactly one '/' or with nothing after it gives null.
            var provider = parts.Length == 2 && parts[1] != "" ? parts[1] : null;
            return (SmsHandler.enMobileProvider)Convert.ToInt32(provider);
        }
    }
}
