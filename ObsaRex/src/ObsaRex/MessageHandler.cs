using System;

namespace ObsaRex
{
    /// <summary>
    /// Tells the main window that the shell extension has written a batch into segment
    /// "ObsaRex" + index.
    /// </summary>
    internal class MessageHandler
    {
        public event Action<string> OnNewDataHasCome = i => { };

        public void NewDataHasCome(string segmentIndex)
        {
            OnNewDataHasCome(segmentIndex);
        }
    }
}
