/*
 * Entry point of an Office COM add-in that runs in Word, Excel or PowerPoint. OnConnection wraps
 * the host application in one helper per program, and only the helper whose cast succeeds reports
 * IsOK. GetCustomUI serves that helper's ribbon markup, and the ribbon button callbacks are
 * forwarded to the helper of the same program. OnConnection must run before any ribbon call, since
 * the helper fields stay null until then.
 */
namespace GarsaRex {
	using System;
	using System.Windows.Forms;
	using Extensibility;
	using System.Runtime.InteropServices;
	using Microsoft.Office.Core;
	using Microsoft.Win32;
	using System.Drawing;
	
	[GuidAttribute("22C566DA-171D-4119-B34A-41B5EB16FBC4"), ProgId("GarsaRex.Connect")]
	public class Connect : IDTExtensibility2, IRibbonExtensibility {
		private ConnectWord cw;
		private ConnectExcel cx;
		private ConnectPowerPoint cp;
		private object addInInstance;
		public Connect() {
		}

		public void OnDisconnection(ext_DisconnectMode disconnectMode, ref Array custom) {
		}

		public void OnAddInsUpdate(ref Array custom) {
		}

		public void OnStartupComplete(ref Array custom) {
		}

		public void OnBeginShutdown(ref Array custom) {
		}

        public void OnConnection (object application, ext_ConnectMode connectMode, object addInInst, ref Array custom)
        {
            cw = new ConnectWord(application);
            cx = new ConnectExcel(application);
            cp = new ConnectPowerPoint(application);
            addInInstance = addInInst;
        }

        string IRibbonExtensibility.GetCustomUI (string RibbonID)
        {
			// The helpers are tried in a fixed order and the first one that is OK wins. The result
			// is an empty string when the host is none of the three programs.
			if (cw.IsOK)
				return cw.GetCustomUi ();
			if (cx.IsOK)
				return cx.GetCustomUi ();
			if (cp.IsOK)
				return cp.GetCustomUi ();
			return "";
        }

        public void Brivavia_Word (IRibbonControl control)
        {
			cw.Brivavia_Word (control);
        }

        public void Brivavia_Excel (IRibbonControl control)
        {
			cx.Brivavia_Excel (control);
        }

		public void Brivavia_PowerPoint(IRibbonControl control)
		{
			cp.Brivavia_PowerPoint(control);
		}

		/// <summary>
		/// The imageName argument is ignored, so every ribbon image request gets a new bitmap of
		/// the same resource.
		/// </summary>
		public Bitmap LoadImage(string imageName)
		{
			return new Bitmap(Properties.Resources.Brivavia);
		}
	}
}
