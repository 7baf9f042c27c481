// Stand-in for Microsoft.Office.Interop.PowerPoint: the members of PowerPoint's object model that
// GarsaRex calls.
using Microsoft.Office.Core;

namespace Microsoft.Office.Interop.PowerPoint
{
    public delegate void EApplication_PresentationSaveEventHandler(Presentation Pres);

    public interface EApplication_Event
    {
        event EApplication_PresentationSaveEventHandler PresentationSave;
    }

    public interface Application : EApplication_Event
    {
        string Version { get; }
        Presentation ActivePresentation { get; }
    }

    public interface Presentation
    {
        string Path { get; }
        string FullName { get; }
        MsoTriState Saved { get; set; }
        void Save();
    }
}
