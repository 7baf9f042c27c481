/*
 * Excel side of the add-in: it keeps the host only when it is Excel and chooses ribbon markup by
 * Excel version. On the ribbon button, it makes sure the active workbook exists on disk and holds
 * no unsaved changes. It then hands the workbook's full path to the uploader inherited from
 * ConnectBase.
 */
namespace GarsaRex
{
	using System;
	using System.Windows.Forms;
	using ExcelApplication = Microsoft.Office.Interop.Excel.Application;
	using System.Reflection;
	using Microsoft.Office.Core;
	using ExcelDialog = Microsoft.Office.Interop.Excel.Dialog;
	using ExcelXlBuiltInDialog = Microsoft.Office.Interop.Excel.XlBuiltInDialog;


	public class ConnectExcel : ConnectBase
	{
		private ExcelApplication _App;

		public ConnectExcel(object application)
		{
			SetApplication(application);
		}

		public void SetApplication(object application)
		{
			_App = application as ExcelApplication;
			// Runs on every SetApplication call; if the named assembly cannot be loaded,
			// Assembly.Load throws out of the constructor.
			Assembly.Load("Extensibility, Version=7.0.3300.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a");
		}

		public bool IsOK
		{
			get { return _App != null; }
		}

		public string GetCustomUi()
		{
			if (!IsOK) 
				return "";

			// A version string such as "12.0" gets the 2007 markup, and any other, such as "14.0",
			// gets the 2010 markup.
			if (_App.Version.StartsWith("12.0"))
				return Properties.Resources.Excel_2007;
			else
				return Properties.Resources.Excel_2010;
        }

        public void Brivavia_Excel (IRibbonControl control)
        {
			if (!IsOK) 
				return;

			// The registry is read again on each click, so a tool installed while Excel is open is
			// found.
			FindBrivavia();
			if (!IsBrivaviaFound)
			{
				MessageBox.Show("Unable to locate Brivavia program");
			}
			else
			{
				// An empty Path means the workbook was never saved. Show returns false on cancel,
				// which stops the upload.
				if (string.IsNullOrEmpty(_App.ActiveWorkbook.Path))
				{
					ExcelDialog d = _App.Dialogs[ExcelXlBuiltInDialog.xlDialogSaveWorkbook];
					if (!d.Show())
						return;
				}
				else if (!_App.ActiveWorkbook.Saved)
					_App.ActiveWorkbook.Save();
				StartUpload(_App.ActiveWorkbook.FullName);
            }
        }
    }
}
