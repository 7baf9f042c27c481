using System;
using System.Windows.Forms;

namespace ObsaRex.Utils
{
    //This class is used to specify a wait cursor to be shown
    //It will set the wait cursor when it is created 
    //and will reset the previous cursor when the object is disposed.

    public class WaitCursor : IDisposable
    {
        #region Member Variables
        /// <summary>
        /// Holds whichever cursor was showing before construction, so Dispose can put it back
        /// exactly.
        /// </summary>
        public readonly Cursor crsCurrent = null;
        public readonly Control objControl = null;
        #endregion 

        #region Constructors
        public WaitCursor(Control p_objOwner)
        {
            objControl = p_objOwner;
            // A null owner means the application-wide cursor is swapped instead of a single
            // control's cursor.
            if (objControl == null)
            {
                crsCurrent = Cursor.Current;
                Cursor.Current = Cursors.WaitCursor;
            }
            else
            {
                crsCurrent = objControl.Cursor;
                objControl.Cursor = Cursors.WaitCursor;
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Restores the cursor that was shown before the wait cursor
        /// </summary>
        public void Dispose()
        {
            // Dispose restores the same target the constructor changed; calling it twice just
            // reapplies the saved cursor.
            if (objControl == null)
                Cursor.Current = crsCurrent;
            else
                objControl.Cursor = crsCurrent;
        }
        #endregion
    }
}
