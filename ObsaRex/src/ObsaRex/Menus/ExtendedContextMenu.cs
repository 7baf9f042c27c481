using System.Collections;
using System.Windows.Forms;

namespace ObsaRex.Menus {
    public enum enGroupsMenuItems { Open, Remove }

    /// <summary>
    /// A context menu whose items can also be found by a key.
    /// </summary>
    public class ExtendedContextMenu : ContextMenu {
        protected Hashtable m_MenuItemsList = new Hashtable();
    }
}
