using Brivavia.Common;
using Brivavia.Email;
using Brivavia.Settings;
using Xunit;

namespace Tests
{
    public class BrivaviaSettingsTests
    {
        [Fact]
        public void RequestsComeBackFromTheirXml()
        {
            var upload = new RequestSettingsUpload { Source = RequestSettingsBase.enSource.Windows, Login = "a@b.c", Password = "p<&>", PackageID = 7, Block = new byte[] { 1, 2, 3 } };
            upload.Files.Add(new RequestSettingsUploadMultiFileItem { FilePath = "x.txt", FileSize = 10, FileOffset = 4, BlockSize = 3 });
            var u = Assert.IsType<RequestSettingsUpload>(RequestSettingsBase.Create(upload.AsXML));
            Assert.Equal(new object[] { "a@b.c", "p<&>", 7, "x.txt", 4L, 3 }, new object[] { u.Login, u.Password, u.PackageID, u.Files[0].FilePath, u.Files[0].FileOffset, u.Files[0].BlockSize });
            Assert.Equal(new byte[] { 1, 2, 3 }, u.Block);

            var check = new RequestSettingsRegister { Login = "a", Command = RequestSettingsBase.enCommand.CheckExists, Phone = "5" };
            var r = Assert.IsType<RequestSettingsRegister>(RequestSettingsBase.Create(check.AsXML));
            Assert.Equal(RequestSettingsBase.enCommand.CheckExists, r.Command);
            Assert.Equal("5", r.Phone);
            Assert.IsType<RequestSettingsDownload>(RequestSettingsBase.Create(new RequestSettingsDownload { DownloadUrl = "http://x/d/1" }.AsXML));
        }

        [Fact]
        public void UnknownCommandGivesTheInvalidRequest()
        {
            var x = RequestSettingsBase.Create("<Request><Command>Teleport</Command><Login>a</Login></Request>");
            Assert.Equal("RequestSettingsInvalid", x.GetType().Name);
            Assert.Equal(RequestSettingsBase.enCommand.Unknown, x.Command);
            Assert.Equal("a", x.Login);
        }

        [Fact]
        public void SettingsComeBackFromTheirXml()
        {
            var s = new CustomerClientsSettings();
            s.Notification.EmailAddress1 = "a@x";
            s.Notification.EmailAddress3 = "c@x";
            s.Notification.CellPhone2 = "555";
            s.Notification.CellPhoneProvider2 = SmsHandler.enMobileProvider.Verizon;
            s.Security.EncryptedDownloadPassword = Encryptor.Encrypt("pw");
            s.Expire.ExpireRange = 9;
            var back = CustomerClientsSettings.FromXML(s.AsXML);
            Assert.Equal("a@x;c@x", back.Notification.GetEmailList());
            Assert.Equal("555/2", back.Notification.GetCellPhoneList());
            Assert.Equal("pw", Encryptor.Decrypt(back.Security.EncryptedDownloadPassword));
            Assert.Equal(9, back.Expire.ExpireRange);
            Assert.True(UploadedPackagesSettings.FromXML(new UploadedPackagesSettings { IsScreenshot = true }.AsXML).IsScreenshot);
        }
    }
}
