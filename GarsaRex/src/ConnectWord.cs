/*
 * Word side of the add-in: it keeps the host only when it is Word and picks ribbon markup by
 * version. On the ribbon button, it has the active document saved to a file, through Save As when
 * it has no path yet, and then uploads that file.
 */
namespace GarsaRex
{
	using System;
	using System.Windows.Forms;
	using Microsoft.Office.Core;
	using Extensibility;
	using Word = Microsoft.Office.Interop.Word;
	using WdWordDialog = Microsoft.Office.Interop.Word.WdWordDialog;

	public class ConnectWord : ConnectBase
	{
		private Word.Application _App;

		public ConnectWord(object application)
		{
			SetApplication(application);
		}

		public void SetApplication(object application)
		{
			_App = application as Word.Application;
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
				return Properties.Resources.Word_2007;
			else
				return Properties.Resources.Word_2010;
		}

        public void Brivavia_Word (IRibbonControl control)
        {
			if (!IsOK) 
				return;

			FindBrivavia();
			if (!IsBrivaviaFound)
			{
				MessageBox.Show("Unable to locate Brivavia program");
			}
			else
			{
				if (string.IsNullOrEmpty(_App.ActiveDocument.Path))
				{
					Word.Dialog d = _App.Dialogs[WdWordDialog.wdDialogFileSaveAs];
					// Show takes its timeout by reference, so a local variable is needed even
					// though it only holds null.
					object o = null;
					int rv = d.Show(ref o);
					// Only a completed save lets the upload go on.
					if (rv != -1) // 0:Cancel, -1:Save, 2:More >>
						return;
				}
				else
				{
					// Pending edits are saved first, so the uploaded file matches what is on
					// screen.
					if (!_App.ActiveDocument.Saved)
						_App.ActiveDocument.Save();
				}
				StartUpload(_App.ActiveDocument.FullName);
			}
        }
    }
}
