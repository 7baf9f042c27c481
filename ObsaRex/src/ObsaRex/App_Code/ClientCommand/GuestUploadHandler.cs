/*
 * Builds a guest-link upload request carrying the signed-in user's login, password and PC name
 * plus the caller's limits, sends it through RequestHandler, and returns the server's link. Only a
 * GuestLinkCreated result yields a link. Every failure is logged and then rethrown to the caller.
 */
using Brivavia.Settings;
using System;

namespace ObsaRex.App_Code.ClientCommand
{
    public static class GuestUploadHandler
    {
        public static readonly int Version = 1;

        public static string CreateGuestLink(int uploadLimit, int numberOfUses, DateTime expirationDate, string emailTo, bool isAllowAddRecipients)
        {
            try
            {
                RequestSettingsUpload requestSettings = new RequestSettingsUpload();
                requestSettings.Source = RequestSettingsUpload.enSource.Windows;
                requestSettings.Command = RequestSettingsUpload.enCommand.CreateGuestLink;
                requestSettings.Login = CommonCode.UserLogin;
                requestSettings.Password = CommonCode.UserPassword;
                requestSettings.PcName = AppPreferences.Parameter_PCName;

                requestSettings.UploadLimit = uploadLimit;
                requestSettings.NumberOfUses = numberOfUses;
                requestSettings.ExpirationDate = expirationDate;
                requestSettings.EmailTo = emailTo;
                requestSettings.IsAllowAddRecipients = isAllowAddRecipients;

                // The "as" cast turns a missing or differently typed response into null, which is
                // then handled as a failure.
                ResponseSettingsUpload responseSettings = RequestHandler.GetResponse(requestSettings) as ResponseSettingsUpload;
                if (responseSettings == null)
                {
                    throw new Exception("Failed to Create Guest Link");
                }

                // Any other result counts as failure, even if Link holds a value.
                if (responseSettings.Result == ResponseSettingsUpload.enResult.GuestLinkCreated)
                    return responseSettings.Link;
                else
                {
                    throw new Exception("Failed to Create Guest Link");
                }
            }
            catch (Exception ex)
            {
                Logger.WriteLog(ex);
                // The bare throw keeps the original stack trace, so callers still receive the
                // exception after it is logged.
                throw;
            }
        }
    }
}
