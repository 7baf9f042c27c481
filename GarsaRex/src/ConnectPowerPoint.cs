/*
 * PowerPoint side of the add-in: it keeps the host only when it is PowerPoint and picks ribbon
 * markup by version. After a presentation save it calls SetSaveHandler(false) and uploads the
 * active presentation's file.
 */
namespace GarsaRex
{
	using System;
	using System.Windows.Forms;
	using PowerPointApplication = Microsoft.Office.Interop.PowerPoint.Application;
	using PowerPointPresentation = Microsoft.Office.Interop.PowerPoint.Presentation;

	public partial class ConnectPowerPoint : ConnectBase
	{
		private PowerPointApplication _App;
		DateTime? AM_Timer = null;
		bool IsSaveHandled = false;

		public ConnectPowerPoint(object application)
		{
			SetApplication(application);
		}

		public void SetApplication(object application)
		{
			_App = application as PowerPointApplication;
		}

		public bool IsOK
		{
			get { return _App != null; }
		}

		public string GetCustomUi()
		{
			if (!IsOK)
				return "";

			if (_App.Version.StartsWith("12.0"))
				return Properties.Resources.PowerPoint_2007;
			else
				return Properties.Resources.PowerPoint_2010;
		}

		public void PowerPoint_PresentationSave(PowerPointPresentation p)
		{
			SetSaveHandler(false);
			// Uploads the active presentation, not the presentation passed in as p.
			StartUpload(_App.ActivePresentation.FullName);
		}
	}
}
