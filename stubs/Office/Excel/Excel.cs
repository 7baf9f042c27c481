// Stand-in for Microsoft.Office.Interop.Excel: the members of Excel's object model that GarsaRex calls.
using System.Runtime.InteropServices;

namespace Microsoft.Office.Interop.Excel
{
    /// <summary>
    /// Declares only the save-workbook dialog, unlike Excel's XlBuiltInDialog, which lists many
    /// dialogs.
    /// </summary>
    public enum XlBuiltInDialog { xlDialogSaveWorkbook = 145 }

    public interface Application
    {
        string Version { get; }
        Workbook ActiveWorkbook { get; }
        Dialogs Dialogs { get; }
    }

    public interface Workbook
    {
        string Path { get; }
        string FullName { get; }
        bool Saved { get; set; }
        void Save();
    }

    public interface Dialogs
    {
        Dialog this[XlBuiltInDialog Index] { get; }
    }

    public interface Dialog
    {
        bool Show([Optional] object Arg1, [Optional] object Arg2, [Optional] object Arg3, [Optional] object Arg4, [Optional] object Arg5,
            [Optional] object Arg6, [Optional] object Arg7, [Optional] object Arg8, [Optional] object Arg9, [Optional] object Arg10,
            [Optional] object Arg11, [Optional] object Arg12, [Optional] object Arg13, [Optional] object Arg14, [Optional] object Arg15,
            [Optional] object Arg16, [Optional] object Arg17, [Optional] object Arg18, [Optional] object Arg19, [Optional] object Arg20,
            [Optional] object Arg21, [Optional] object Arg22, [Optional] object Arg23, [Optional] object Arg24, [Optional] object Arg25,
            [Optional] object Arg26, [Optional] object Arg27, [Optional] object Arg28, [Optional] object Arg29, [Optional] object Arg30);
    }
}
