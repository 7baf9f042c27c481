namespace GarsaRex
{
	using System;
	using System.Windows.Forms;
	using Microsoft.Office.Core;

	public partial class ConnectPowerPoint
	{
		public void Brivavia_PowerPoint(IRibbonControl control)
		{
			if (!IsOK)
				return;

			FindBrivavia();
			if (!IsBrivaviaFound)
			{
				MessageBox.Show("Unable to locate Brivavia program");
				return;
			}
			// A saved, unchanged presentation is uploaded as it is. Otherwise it is saved first and
			// the PresentationSave handler uploads it; a save that does not happen (a cancelled
			// dialog) leaves the handler switched off again.
			var p = _App.ActivePresentation;
			if (!string.IsNullOrEmpty(p.Path) && p.Saved == MsoTriState.msoTrue)
			{
				StartUpload(p.FullName);
				return;
			}
			SetSaveHandler(true);
			p.Save();
			SetSaveHandler(false);
		}

		void SetSaveHandler(bool isOn)
		{
			if (isOn == IsSaveHandled)
				return;
			if (isOn)
				_App.PresentationSave += PowerPoint_PresentationSave;
			else
				_App.PresentationSave -= PowerPoint_PresentationSave;
			IsSaveHandled = isOn;
			AM_Timer = isOn ? DateTime.Now : (DateTime?)null;
		}
	}
}
