namespace GarsaRex
{
	using Microsoft.Win32;
	using System.Diagnostics;
	using System.Windows.Forms;
	public class ConnectBase
	{
		string BrivaviaPath;
        static public string GetAmPath()
        {
            // The tool's path comes from a machine-wide registry key. A missing key or value returns
            // null, which IsBrivaviaFound reports as not found.
            using (RegistryKey key = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Brivavia"))
            {
                if (key == null)
                    return null;
                return key.GetValue("ObsaRexPath")?.ToString();
            }
        }
		public void FindBrivavia()
		{
			BrivaviaPath = GetAmPath();
		}
		public bool IsBrivaviaFound
		{
			get
			{
				if (string.IsNullOrEmpty(BrivaviaPath))
					return false;
				return true;
			}
		}
		public void StartUpload(string filename)
		{
			try
			{
				// The quotes keep a file name with spaces as one argument. A tool that cannot be
				// started is reported as not found.
				Process.Start(BrivaviaPath, string.Format(@"/c:Upload ""/f:{0}""", filename));
			}
			catch
			{
				MessageBox.Show("Unable to locate Brivavia program");
			}
		}

	}
}
