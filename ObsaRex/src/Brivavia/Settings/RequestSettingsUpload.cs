using System;
using System.Text;
using System.Xml;

namespace Brivavia.Settings
{
    /// <summary>
    /// Uploads one block of a package (Upload), and carries the package and client settings and the
    /// guest-link order.
    /// </summary>
    public class RequestSettingsUpload : RequestSettingsBase
    {
        #region Properties

        public int? PackageID { get; set; }
        public string FileName { get; set; }
        public string Description { get; set; }
        public string Subject { get; set; }
        public byte[] Block { get; set; }
        public RequestSettingsUploadMultiFileItemList Files { get; set; }
        public string Settings { get; set; }

        public int UploadLimit { get; set; }
        public int NumberOfUses { get; set; }
        public DateTime ExpirationDate { get; set; }
        public string EmailTo { get; set; }
        public bool IsAllowAddRecipients { get; set; }

        #endregion

        #region Methods

        public override void SetDefault()
        {
            base.SetDefault();
            Command = enCommand.Upload;
            Files = new RequestSettingsUploadMultiFileItemList();
        }

        public override void FillXMLContent(StringBuilder sb)
        {
            base.FillXMLContent(sb);
            SettingsXml.Write(sb, "PackageID", PackageID);
            SettingsXml.Write(sb, "FileName", FileName);
            SettingsXml.Write(sb, "Description", Description);
            SettingsXml.Write(sb, "Subject", Subject);
            SettingsXml.Write(sb, "Block", Block);
            sb.Append("<Files>");
            foreach (var f in Files)
                f.FillXMLContent(sb);
            sb.Append("</Files>");
            SettingsXml.Write(sb, "Settings", Settings);
            SettingsXml.Write(sb, "UploadLimit", UploadLimit);
            SettingsXml.Write(sb, "NumberOfUses", NumberOfUses);
            SettingsXml.Write(sb, "ExpirationDate", ExpirationDate);
            SettingsXml.Write(sb, "EmailTo", EmailTo);
            SettingsXml.Write(sb, "IsAllowAddRecipients", IsAllowAddRecipients);
        }

        public override void Load(XmlNode n)
        {
            base.Load(n);
            PackageID = SettingsXml.Read<int?>(n, "PackageID", null);
            FileName = SettingsXml.Read(n, "FileName");
            Description = SettingsXml.Read(n, "Description");
            Subject = SettingsXml.Read(n, "Subject");
            Block = SettingsXml.Read<byte[]>(n, "Block", null);
            foreach (XmlNode f in n.SelectNodes("Files/File"))
                Files.Add(RequestSettingsUploadMultiFileItem.Create(f));
            Settings = SettingsXml.Read(n, "Settings");
            UploadLimit = SettingsXml.Read(n, "UploadLimit", 0);
            NumberOfUses = SettingsXml.Read(n, "NumberOfUses", 0);
            ExpirationDate = SettingsXml.Read(n, "ExpirationDate", DateTime.MinValue);
            EmailTo = SettingsXml.Read(n, "EmailTo");
            IsAllowAddRecipients = SettingsXml.Read(n, "IsAllowAddRecipients", false);
        }

        public static RequestSettingsUpload Create(XmlNode x)
        {
            var rv = new RequestSettingsUpload();
            rv.Load(x);
            return rv;
        }

        #endregion
    }
}
