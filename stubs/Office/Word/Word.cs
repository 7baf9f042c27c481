// Stand-in for Microsoft.Office.Interop.Word: the members of Word's object model that GarsaRex calls.
namespace Microsoft.Office.Interop.Word
{
    /// <summary>
    /// Declares only the Save As dialog, unlike Word's WdWordDialog, which lists many dialogs.
    /// </summary>
    public enum WdWordDialog { wdDialogFileSaveAs = 84 }

    public interface Application
    {
        string Version { get; }
        Document ActiveDocument { get; }
        Dialogs Dialogs { get; }
    }

    public interface Document
    {
        string Path { get; }
        string FullName { get; }
        bool Saved { get; set; }
        void Save();
    }

    public interface Dialogs
    {
        Dialog this[WdWordDialog Index] { get; }
    }

    public interface Dialog
    {
        int Show(ref object TimeOut);
    }
}
