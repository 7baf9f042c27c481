/*
 * Keeps a context menu's visible items and a lookup keyed by enGroupsMenuItems in step: adding
 * puts an item in both, removing takes it from both, and the indexer reads the lookup.
 */
using System.Collections.Generic;
using System.Windows.Forms;

namespace ObsaRex.Menus {
    public class ExtendedGroupsContextMenu : ExtendedContextMenu {
        public void AddMenuItem(MenuItem item, enGroupsMenuItems index) {
            m_MenuItemsList.Add(index, item);
            this.MenuItems.Add(item);
        }

        public void RemoveMenuItem(enGroupsMenuItems index) {
            MenuItem selectedMenuItem = m_MenuItemsList[index] as MenuItem;
            // Both collections change only when the lookup yields a MenuItem for the key.
            if (selectedMenuItem != null) {
                this.MenuItems.Remove(selectedMenuItem);
                m_MenuItemsList.Remove(index);
            }
        }

        public MenuItem this[enGroupsMenuItems index] {
            get {
                return m_MenuItemsList[index] as MenuItem;
            }
        }
    }
}
