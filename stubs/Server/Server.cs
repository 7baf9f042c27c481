// Stand-in for the product's web server (not part of this project): an HttpListener on 127.0.0.1
// that answers the client's Brivavia.Settings requests for real, keeping accounts and packages in a
// folder. Usage: BrivaviaServer <port> [data folder]
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Xml.Serialization;
using Brivavia.Settings;

namespace BrivaviaServer
{
    public class Account
    {
        public string Login, Password, FirstName, LastName, PasswordHint, Phone, PromoCode, PcName, ClientSettings;
        public int TariffExpireCount = 100, TariffExpireDays = 30;
    }

    public class Package
    {
        public int ID;
        public string Owner, FileName, Token, Settings, Description, Subject;
        public long Size;
        public bool IsComplete, IsInHistory = true;
    }

    public class GuestLink
    {
        public string Owner, Token, EmailTo;
        public int UploadLimit, NumberOfUses;
        public DateTime ExpirationDate;
        public bool IsAllowAddRecipients;
    }

    public class State
    {
        public List<Account> Accounts = new List<Account>();
        public List<Package> Packages = new List<Package>();
        public List<GuestLink> GuestLinks = new List<GuestLink>();
    }

    public class Server
    {
        readonly HttpListener listener = new HttpListener();
        readonly string folder, baseUrl;
        public readonly State State;

        public Server(int port, string folder)
        {
            this.folder = folder;
            baseUrl = "http://127.0.0.1:" + port + "/";
            Directory.CreateDirectory(Path.Combine(folder, "files"));
            string file = Path.Combine(folder, "state.xml");
            State = File.Exists(file) ? (State)new XmlSerializer(typeof(State)).Deserialize(new StringReader(File.ReadAllText(file))) : new State();
            listener.Prefixes.Add(baseUrl);
        }

        public static void Main(string[] args)
        {
            var server = new Server(int.Parse(args[0]), args.Length > 1 ? args[1] : "server-data");
            server.Start();
            Console.WriteLine("Listening on " + server.baseUrl);
            System.Threading.Thread.Sleep(System.Threading.Timeout.Infinite);
        }

        public void Start()
        {
            listener.Start();
            listener.BeginGetContext(OnRequest, null);
        }

        void OnRequest(IAsyncResult ar)
        {
            HttpListenerContext c;
            try { c = listener.EndGetContext(ar); listener.BeginGetContext(OnRequest, null); }
            catch (Exception) { return; }
            try
            {
                byte[] body;
                lock (State) body = Answer(c.Request, c.Response);
                c.Response.OutputStream.Write(body, 0, body.Length);
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
                c.Response.StatusCode = 500;
            }
            c.Response.Close();
        }

        byte[] Answer(HttpListenerRequest request, HttpListenerResponse response)
        {
            string[] path = request.Url.AbsolutePath.Trim('/').Split('/');
            if (request.HttpMethod == "GET" && path.Length == 2)
            {
                var p = State.Packages.FirstOrDefault(x => x.Token == path[1] && x.IsComplete);
                if (p == null) { response.StatusCode = 404; return new byte[0]; }
                if (path[0] == "f") return File.ReadAllBytes(FilePath(p));
                response.ContentType = "text/html";
                return Encoding.UTF8.GetBytes("<html><body><h1>" + WebUtility.HtmlEncode(p.FileName) + "</h1><form>E-mail <input name=email> Password <input name=password type=password> <input type=submit value=Download></form></body></html>");
            }
            string xml = new StreamReader(request.InputStream, Encoding.UTF8).ReadToEnd();
            ResponseSettingsBase answer = Handle(RequestSettingsBase.Create(xml));
            Save();
            response.ContentType = "text/xml; charset=utf-8";
            return Encoding.UTF8.GetBytes(answer.AsXML);
        }

        void Save()
        {
            var sw = new StringWriter();
            new XmlSerializer(typeof(State)).Serialize(sw, State);
            File.WriteAllText(Path.Combine(folder, "state.xml"), sw.ToString());
        }

        string FilePath(Package p) => Path.Combine(folder, "files", p.ID.ToString());

        Account Find(string login) => State.Accounts.FirstOrDefault(a => string.Equals(a.Login, login, StringComparison.OrdinalIgnoreCase));

        Account Authorize(RequestSettingsBase r)
        {
            var a = Find(r.Login);
            return a != null && a.Password == r.Password ? a : null;
        }

        static ResponseSettingsUpload UploadError(string message) => new ResponseSettingsUpload { Result = ResponseSettingsUpload.enResult.Error, ErrorMessage = message };

        ResponseSettingsBase Handle(RequestSettingsBase r)
        {
            Account a = Authorize(r);
            switch (r.Command)
            {
                case RequestSettingsBase.enCommand.Authorization:
                case RequestSettingsBase.enCommand.SetPcName:
                    if (a == null) return new ResponseSettingsAuthorization { Result = ResponseSettingsAuthorization.enAuthorizationResult.Unauthorized };
                    if (r.PcName != null) a.PcName = r.PcName;
                    if (r.Command == RequestSettingsBase.enCommand.SetPcName)
                        return new ResponseSettingsAuthorization { Result = ResponseSettingsAuthorization.enAuthorizationResult.PcNameSaved };
                    return new ResponseSettingsAuthorization
                    {
                        Result = ResponseSettingsAuthorization.enAuthorizationResult.Authorized,
                        ClientSettings = CustomerClientsSettings.FromXML(a.ClientSettings),
                        ExpireDownloadCount = a.TariffExpireCount,
                        ExpireDownloadDays = a.TariffExpireDays
                    };
                case RequestSettingsBase.enCommand.CheckExists:
                    var e = Find(r.Login);
                    return new ResponseSettingsRegister { Result = e == null ? ResponseSettingsRegister.enResult.LoginNotExists : ResponseSettingsRegister.enResult.LoginAlreadyExists, ClientFirstName = e?.FirstName };
                case RequestSettingsBase.enCommand.Register:
                    var reg = (RequestSettingsRegister)r;
                    if (Find(r.Login) != null) return new ResponseSettingsRegister { Result = ResponseSettingsRegister.enResult.LoginAlreadyExists };
                    if (string.IsNullOrEmpty(r.Login) || string.IsNullOrEmpty(r.Password)) return new ResponseSettingsRegister { Result = ResponseSettingsRegister.enResult.Error, ErrorMessage = "Login and password are required" };
                    State.Accounts.Add(new Account { Login = r.Login, Password = r.Password, FirstName = reg.FirstName, LastName = reg.LastName, PasswordHint = reg.PasswordHint, Phone = reg.Phone, PromoCode = reg.PromoCode });
                    return new ResponseSettingsRegister { Result = ResponseSettingsRegister.enResult.Registered };
                case RequestSettingsBase.enCommand.Download:
                    return Download((RequestSettingsDownload)r);
            }
            if (r.Command == RequestSettingsBase.enCommand.Unknown) return UploadError("Unknown command");
            if (a == null) return UploadError("Unauthorized");
            if (r.Command == RequestSettingsBase.enCommand.ClearHistory)
            {
                foreach (var p in State.Packages.Where(p => p.Owner == a.Login)) p.IsInHistory = false;
                return new ResponseSettingsUpload { Result = ResponseSettingsUpload.enResult.OK };
            }
            var u = (RequestSettingsUpload)r;
            switch (r.Command)
            {
                case RequestSettingsBase.enCommand.Upload:
                    return Upload(a, u);
                case RequestSettingsBase.enCommand.CreateGuestLink:
                    var g = new GuestLink { Owner = a.Login, Token = Guid.NewGuid().ToString("N"), UploadLimit = u.UploadLimit, NumberOfUses = u.NumberOfUses, ExpirationDate = u.ExpirationDate, EmailTo = u.EmailTo, IsAllowAddRecipients = u.IsAllowAddRecipients };
                    State.GuestLinks.Add(g);
                    return new ResponseSettingsUpload { Result = ResponseSettingsUpload.enResult.GuestLinkCreated, Link = baseUrl + "g/" + g.Token };
                case RequestSettingsBase.enCommand.UpdatePackageSettings:
                    var p = State.Packages.FirstOrDefault(x => x.ID == u.PackageID);
                    if (p == null || p.Owner != a.Login) return UploadError("Package not found");
                    p.Settings = u.Settings;
                    return new ResponseSettingsUpload { Result = ResponseSettingsUpload.enResult.OK, PackageID = p.ID };
                default:
                    a.ClientSettings = u.Settings;
                    return new ResponseSettingsUpload { Result = ResponseSettingsUpload.enResult.OK };
            }
        }

        /// <summary>
        /// Writes each described block into the package's file; the first block makes the package,
        /// the one that reaches the file's end completes it.
        /// </summary>
        ResponseSettingsBase Upload(Account a, RequestSettingsUpload u)
        {
            Package p;
            if (u.PackageID == null)
            {
                p = new Package { ID = State.Packages.Count + 1, Owner = a.Login, FileName = u.FileName, Token = Guid.NewGuid().ToString("N"), Description = u.Description, Subject = u.Subject };
                State.Packages.Add(p);
                File.WriteAllBytes(FilePath(p), new byte[0]);
            }
            else
            {
                p = State.Packages.FirstOrDefault(x => x.ID == u.PackageID);
                if (p == null || p.Owner != a.Login || p.IsComplete) return UploadError("Package not found");
            }
            using (var f = File.OpenWrite(FilePath(p)))
                foreach (var item in u.Files)
                {
                    f.Position = item.FileOffset;
                    f.Write(u.Block, (int)item.BlockOffset, item.BlockSize);
                    p.Size = item.FileSize;
                    p.IsComplete = item.FileOffset + item.BlockSize >= item.FileSize;
                }
            return new ResponseSettingsUpload { Result = ResponseSettingsUpload.enResult.OK, PackageID = p.ID, Link = p.IsComplete ? baseUrl + "d/" + p.Token : null };
        }

        ResponseSettingsDownload Download(RequestSettingsDownload r)
        {
            string token = r.DownloadUrl?.TrimEnd('/').Split('/').Last();
            var p = State.Packages.FirstOrDefault(x => x.IsComplete && (r.PackageID != null ? x.ID == r.PackageID : x.Token == token));
            if (p == null)
                return new ResponseSettingsDownload { Result = ResponseSettingsDownload.enResult.Error, ErrorType = ResponseSettingsDownload.enErrorType.ErrorNotFound, ErrorMessage = "The package is not found." };
            var s = UploadedPackagesSettings.FromXML(p.Settings).Security;
            if (s.IsRequireEmailAddressDownload || s.IsRequireDownloadPassword)
                return new ResponseSettingsDownload
                {
                    Result = ResponseSettingsDownload.enResult.Error,
                    ErrorType = ResponseSettingsDownload.enErrorType.ErrorSecurityDownload,
                    ErrorMessage = "This package asks for an e-mail address or a password. Download it from its page.",
                    DownloadPage = baseUrl + "d/" + p.Token
                };
            return new ResponseSettingsDownload { Result = ResponseSettingsDownload.enResult.OK, FileName = p.FileName, FileSize = p.Size, FileUrl = baseUrl + "f/" + p.Token };
        }
    }
}
