using System;
using System.Collections.Generic;
using System.Net;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using Brivavia.Settings;
using Brivavia.Common;
using ObsaRex;
using ObsaRex.App_Code;
using ObsaRex.App_Code.ClientCommand;
using SyvoVan;
using Xunit;

namespace Tests
{
    public class AccountTests
    {
        [Fact]
        public void LogInRightWrongAndOffline()
        {
            string login = TestEnv.LogInNewUser();
            Assert.Equal(MainForm.UserStateEnum.Unauthorized, TestEnv.Form.LogIn(login, Encryptor.Encrypt("wrong")));
            Assert.Equal(MainForm.UserStateEnum.Authorized, TestEnv.Form.LogIn(login, Encryptor.Encrypt("secret")));
            Assert.Equal("Brivavia - Ann", TestEnv.Form.Text);
            string host = AppPreferences.Parameter_HostToUpload;
            AppPreferences.Parameter_HostToUpload = "http://127.0.0.1:" + TestEnv.FreePort() + "/";
            try { Assert.Equal(MainForm.UserStateEnum.Offline, TestEnv.Form.LogIn(login, Encryptor.Encrypt("secret"))); }
            finally { AppPreferences.Parameter_HostToUpload = host; }
        }

        [Fact]
        public void RegisterNewThenTaken()
        {
            string login = TestEnv.LogInNewUser();
            Assert.Equal(login, AppPreferences.StoredLogin);
            Assert.Equal(MainForm.BrivaviaOperationStateEnum.Exists, TestEnv.Form.Register(login, "x", "", "B", "C", "", ""));
        }

        [Fact]
        public void FirstRunRegistersAndLogsInAnAccountNamedFromTheMachine()
        {
            TestEnv.Start();
            AppPreferences.StoreUsersAccountInfoInConfigFile("", "");
            // The account is made, stored and logged in; the Office step stops at Mono's missing COM activation and is logged.
            TestEnv.Form.Invoke((Action)(() => TestEnv.Pipe.Execute(new Command(enCommand.FirstRun, new Dictionary<string, object>()))));
            string label = ((string)typeof(SilentHandler).GetMethod("EmailCreate", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, null)).Split('@')[0];
            Assert.Matches("^" + Regex.Escape(label) + @"@mail[0-9a-f]{5}\.com$", CommonCode.UserLogin);
            Assert.Equal(CommonCode.UserLogin, AppPreferences.StoredLogin);
            Assert.Equal(MainForm.BrivaviaOperationStateEnum.Exists, BrivaviaAuthorization.CheckIfExists(CommonCode.UserLogin));
            Assert.True(TestEnv.Pipe.IsAuthorized());
            Assert.Equal("Brivavia - First Name", TestEnv.Form.Text);
        }

        [Fact]
        public void PcNameIsSavedAndAFailedSaveIsAServerError()
        {
            TestEnv.LogInNewUser();
            string pcName = "pc 2";
            Assert.Equal(MainForm.BrivaviaOperationStateEnum.Ok, BrivaviaAuthorization.SetPcName(ref pcName));
            Assert.Equal("pc 2", TestEnv.Server.State.Accounts.Find(a => a.Login == CommonCode.UserLogin).PcName);

            // A server that cannot save the name answers PcNameSaveFailed.
            string host = AppPreferences.Parameter_HostToUpload;
            var listener = new HttpListener();
            AppPreferences.Parameter_HostToUpload = "http://127.0.0.1:" + TestEnv.FreePort() + "/";
            listener.Prefixes.Add(AppPreferences.Parameter_HostToUpload);
            listener.Start();
            listener.BeginGetContext(r =>
            {
                var c = listener.EndGetContext(r);
                byte[] body = Encoding.UTF8.GetBytes(new ResponseSettingsAuthorization { Result = ResponseSettingsAuthorization.enAuthorizationResult.PcNameSaveFailed }.AsXML);
                c.Response.OutputStream.Write(body, 0, body.Length);
                c.Response.Close();
            }, null);
            try { Assert.Equal(MainForm.BrivaviaOperationStateEnum.ServerError, BrivaviaAuthorization.SetPcName(ref pcName)); }
            finally { listener.Close(); AppPreferences.Parameter_HostToUpload = host; }
        }

        [Fact]
        public void GuestLinkAndClientSettingsComeBack()
        {
            string login = TestEnv.LogInNewUser();
            Assert.StartsWith(AppPreferences.Parameter_HostToUpload + "g/", GuestUploadHandler.CreateGuestLink(10, 2, DateTime.Today.AddDays(3), "x@y.z", true));

            AppPreferences.Parameter_NotificationEmailAddressList = "a@x;b@x";
            AppPreferences.Parameter_SpecificPassword = "pw1";
            AppPreferences.Parameter_ExpireCount = 4;
            SettingsDelivery.SendClientSettings(MainForm.PreferencesAsClientSettings());
            AppPreferences.Parameter_NotificationEmailAddressList = "";
            AppPreferences.Parameter_SpecificPassword = "";
            AppPreferences.Parameter_ExpireCount = 0;
            Assert.Equal(MainForm.UserStateEnum.Authorized, TestEnv.Form.LogIn(login, Encryptor.Encrypt("secret")));
            Assert.Equal(new object[] { "a@x;b@x", "pw1", 4, 100 }, new object[] { AppPreferences.Parameter_NotificationEmailAddressList,
                AppPreferences.Parameter_SpecificPassword, AppPreferences.Parameter_ExpireCount, AppPreferences.Parameter_TariffExpireCount });
        }

        [Fact]
        public void ClearHistoryEmptiesBothSides()
        {
            string login = TestEnv.LogInNewUser();
            UploadHandler.DoUpload(TestEnv.NewFile("h.txt", 3), true, null, null);
            TestEnv.WaitForEnd(TestEnv.LastTask());
            Assert.NotEmpty(TestEnv.Form.TaskList.History);
            TestEnv.Form.ClearHistory();
            Assert.Empty(TestEnv.Form.TaskList.History);
            Assert.DoesNotContain(TestEnv.Server.State.Packages, p => p.Owner == login && p.IsInHistory);
        }
    }
}
