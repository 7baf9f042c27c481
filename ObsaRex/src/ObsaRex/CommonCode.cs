using System.IO;
using System.Linq;

namespace ObsaRex
{
    public static class CommonCode
    {
        /// <summary>
        /// The account of this session, as sent with every request (the password encrypted).
        /// </summary>
        public static string UserLogin;
        public static string UserPassword;

        /// <summary>
        /// Folder where packages are zipped and screenshots saved before they are uploaded.
        /// </summary>
        public static string AppTmpPath
        {
            get
            {
                string path = Path.Combine(Path.GetTempPath(), "ObsaRex");
                Directory.CreateDirectory(path);
                return path;
            }
        }

        /// <summary>
        /// The package name, numbered when a package of that name already lies in AppTmpPath.
        /// </summary>
        public static string GetNotExistedFileName(string name)
        {
            string rv = name;
            for (int i = 2; File.Exists(Path.Combine(AppTmpPath, rv + ".zip")); i++)
                rv = string.Format("{0} ({1})", name, i);
            return rv;
        }

        /// <summary>
        /// One item gives its own name, several the name of the first item's folder.
        /// </summary>
        internal static string CreatePackageName(FileItemList items)
        {
            string first = items.First().FileName.TrimEnd('\\', '/');
            string name = items.Count == 1 ? Path.GetFileNameWithoutExtension(first) : Path.GetFileName(Path.GetDirectoryName(first));
            return GetNotExistedFileName(string.IsNullOrEmpty(name) ? "Package" : name);
        }
    }
}
