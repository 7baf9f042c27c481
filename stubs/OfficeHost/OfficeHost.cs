// Stand-in for Office (not part of this project): does Office's part for Word, Excel or PowerPoint.
// It makes the application object with one active document, loads GarsaRex.Connect, calls
// OnConnection and GetCustomUI, clicks the ribbon button by its onAction name, asks LoadImage for the
// button's image and disconnects. Save and the save dialogs write real files.
// Usage: OfficeHost <Word|Excel|PowerPoint> <version, 12.0 or 14.0> <document> [changed] [path of GarsaRex.dll]
//   document: an existing file; "new:<path>" for an unsaved one that the save dialog names <path>;
//   "new:" for an unsaved one whose save dialog is cancelled.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using Extensibility;
using Microsoft.Office.Core;
using Word = Microsoft.Office.Interop.Word;
using Excel = Microsoft.Office.Interop.Excel;
using PowerPoint = Microsoft.Office.Interop.PowerPoint;

namespace OfficeHost
{
    /// <summary>
    /// One document of any of the three applications: a file path once saved, and the name that the
    /// save dialog gives it (null: the dialog is cancelled).
    /// </summary>
    public class Document : Word.Document, Excel.Workbook, PowerPoint.Presentation
    {
        public string FullName { get; private set; } = "";
        public string SaveAsName;
        public bool Saved { get; set; } = true;
        public int SaveCount;
        public event Action<Document> AfterSave = d => { };

        public Document(string path, string saveAsName)
        {
            if (path != null) FullName = System.IO.Path.GetFullPath(path);
            SaveAsName = saveAsName;
        }

        public string Path => FullName == "" ? "" : System.IO.Path.GetDirectoryName(FullName);

        MsoTriState PowerPoint.Presentation.Saved { get => Saved ? MsoTriState.msoTrue : MsoTriState.msoFalse; set => Saved = value == MsoTriState.msoTrue; }

        /// <summary>
        /// Save on a new document shows the save dialog, as PowerPoint does.
        /// </summary>
        public void Save()
        {
            if (FullName == "") { SaveAs(); return; }
            File.AppendAllText(FullName, "saved " + DateTime.Now + Environment.NewLine);
            Saved = true;
            SaveCount++;
            AfterSave(this);
        }

        public bool SaveAs()
        {
            if (SaveAsName == null) return false;
            FullName = System.IO.Path.GetFullPath(SaveAsName);
            Save();
            return true;
        }
    }

    public class SaveDialog : Word.Dialogs, Word.Dialog, Excel.Dialogs, Excel.Dialog
    {
        readonly Document document;
        public SaveDialog(Document document) { this.document = document; }
        public Word.Dialog this[Word.WdWordDialog Index] => this;
        public Excel.Dialog this[Excel.XlBuiltInDialog Index] => this;
        public int Show(ref object TimeOut) => document.SaveAs() ? -1 : 0;
        public bool Show(object Arg1, object Arg2, object Arg3, object Arg4, object Arg5, object Arg6, object Arg7, object Arg8, object Arg9, object Arg10,
            object Arg11, object Arg12, object Arg13, object Arg14, object Arg15, object Arg16, object Arg17, object Arg18, object Arg19, object Arg20,
            object Arg21, object Arg22, object Arg23, object Arg24, object Arg25, object Arg26, object Arg27, object Arg28, object Arg29, object Arg30) => document.SaveAs();
    }

    public class WordApplication : Word.Application
    {
        public string Version { get; set; }
        public Document Document;
        public Word.Document ActiveDocument => Document;
        public Word.Dialogs Dialogs => new SaveDialog(Document);
    }

    public class ExcelApplication : Excel.Application
    {
        public string Version { get; set; }
        public Document Document;
        public Excel.Workbook ActiveWorkbook => Document;
        public Excel.Dialogs Dialogs => new SaveDialog(Document);
    }

    public class PowerPointApplication : PowerPoint.Application
    {
        public string Version { get; set; }
        public Document Document;
        public PowerPoint.Presentation ActivePresentation => Document;
        public event PowerPoint.EApplication_PresentationSaveEventHandler PresentationSave;

        public PowerPointApplication(Document document)
        {
            Document = document;
            document.AfterSave += d => PresentationSave?.Invoke(d);
        }
    }

    public class RibbonControl : IRibbonControl
    {
        public string Id { get; set; }
        public object Context { get; set; }
        public string Tag { get; set; }
    }

    public static class Host
    {
        public static object CreateApplication(string host, string version, Document document)
        {
            switch (host)
            {
                case "Word": return new WordApplication { Version = version, Document = document };
                case "Excel": return new ExcelApplication { Version = version, Document = document };
                default: return new PowerPointApplication(document) { Version = version };
            }
        }

        /// <summary>
        /// What Office does with an add-in: connect, read the ribbon, click its button, load its image.
        /// </summary>
        public static string Run(object addIn, object application, TextWriter output)
        {
            Array custom = new object[0];
            ((IDTExtensibility2)addIn).OnConnection(application, ext_ConnectMode.ext_cm_Startup, addIn, ref custom);
            string xml = ((IRibbonExtensibility)addIn).GetCustomUI("Microsoft." + application.GetType().Name.Replace("Application", "") + ".Document");
            output.WriteLine(xml);
            XElement ui = XElement.Parse(xml);
            XElement button = ui.Descendants().First(e => e.Name.LocalName == "button");
            var control = new RibbonControl { Id = (string)button.Attribute("id") };
            addIn.GetType().GetMethod((string)button.Attribute("onAction")).Invoke(addIn, new object[] { control });
            object image = addIn.GetType().GetMethod((string)ui.Attribute("loadImage")).Invoke(addIn, new object[] { (string)button.Attribute("image") });
            output.WriteLine("LoadImage: " + image);
            ((IDTExtensibility2)addIn).OnDisconnection(ext_DisconnectMode.ext_dm_HostShutdown, ref custom);
            return xml;
        }

        static void Main(string[] args)
        {
            string doc = args[2];
            var document = doc.StartsWith("new:") ? new Document(null, doc.Length > 4 ? doc.Substring(4) : null) : new Document(doc, null);
            document.Saved = !args.Contains("changed");
            string dll = args.Skip(3).FirstOrDefault(a => a.EndsWith(".dll"))
                ?? Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "..", "..", "out", "AddIn", "GarsaRex.dll");
            object addIn = Assembly.LoadFrom(dll).CreateInstance("GarsaRex.Connect");
            Run(addIn, CreateApplication(args[0], args[1], document), Console.Out);
            Console.WriteLine("Saved " + document.SaveCount + " time(s): " + document.FullName);
        }
    }
}
