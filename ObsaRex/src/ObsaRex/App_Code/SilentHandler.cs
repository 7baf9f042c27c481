using System;

namespace ObsaRex.App_Code
{
    public class SilentHandler
    {
        /// <summary>
        /// Returns false when no free address is found or registration fails. Setting the PC name
        /// and registering the add-in run afterwards, and their results do not change the return
        /// value.
        /// </summary>
        public static bool RegistrationSilent()
        {
            string email = EmailCreate();
            if (string.IsNullOrEmpty(email)) return false;

            if(!AccountCreate(email))  return false;

            PCNameSet();

            AddIn();

            return true;
        }


        private static string EmailCreate()
        {
            MainForm.BrivaviaOperationStateEnum stateEx = MainForm.BrivaviaOperationStateEnum.NotExists;

            string computerName = Environment.MachineName.ToLower();
            string emailLabel = "";

            var startWithLetter = true;

            if (string.IsNullOrEmpty(computerName)) 
            {
                emailLabel = "my";
            }
            else {
                // Only letters and digits are kept. If the first one kept is a digit, "my" is put
                // in front, so "7-pc" becomes "my7pc".
                foreach (var c in computerName)
                {
                    if (Char.IsLetterOrDigit(c))
                    {

                        if (startWithLetter && Char.IsDigit(c))
                        {
                            emailLabel = "my";
                        }
                        startWithLetter = false;

                        emailLabel = emailLabel + c;
                    }
                }
            }

            if (string.IsNullOrEmpty(emailLabel)) 
            {
                emailLabel = "my";
            }


            // Tries random mail domains for the label while the server reports the address as taken.
            string email;
            do
            {
                email = emailLabel + "@mail" + Guid.NewGuid().ToString().Replace("-", "").Substring(0, 5) + ".com";
                stateEx = ClientCommand.BrivaviaAuthorization.CheckIfExists(email.Trim());
            } while (stateEx == MainForm.BrivaviaOperationStateEnum.Exists);

             
            // Any state other than NotExists, such as an error, yields an empty string.
            if(stateEx != MainForm.BrivaviaOperationStateEnum.NotExists) 
            {
                return string.Empty;
            }

            return email;

        }

        
        private static bool AccountCreate(string email) 
        {
            string password = Brivavia.Common.Encryptor.Encrypt("DefaultPassword");
            string firstName = "First Name";
            string lastName = "Last Name";
            string restorePass = "DefaultPassword";
            
            MainForm.BrivaviaOperationStateEnum state = ClientCommand.BrivaviaAuthorization.Register(email, password, restorePass, firstName, lastName, AppPreferences.Parameter_PromoCode);

            if (state == MainForm.BrivaviaOperationStateEnum.Ok)
            {
                // Credentials are saved and kept in memory only after a successful registration.
                AppPreferences.StoreUsersAccountInfoInConfigFile(email, password);

                CommonCode.UserLogin = email;
                CommonCode.UserPassword = password;

                return true;
            }

             
            return false;

        }

        private static void PCNameSet()
        {
            string pcName = Environment.MachineName;
            // SetPcName may change the name through ref. The returned value is stored whatever
            // state comes back.
            ClientCommand.BrivaviaAuthorization.SetPcName(ref pcName);
            AppPreferences.Parameter_PCName = pcName;
        }


        private static void AddIn()
        {

            if (AddInHandler.IsOfficeInstalled())
            {
                AddInHandler.RegisterAddIn(true);
            }
        }

    }
}
