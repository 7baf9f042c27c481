/*
 * Carries a Command as event data; the constructor rejects null, so Command is never null on an
 * instance.
 */
using System;

namespace SyvoVan
{
    public class CommandEventArgs : EventArgs
    {
        private Command command;
        public CommandEventArgs(Command cmd)
        {
            if (cmd == null) throw new ArgumentNullException(nameof(cmd));
            this.Command = cmd;
        }
        public Command Command { get => command; private set => command = value; }
    }
}
