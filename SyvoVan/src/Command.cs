/*
 * Pairs an enCommand name with a copied argument dictionary, matching the arguments of the
 * IPipeCommand.Command operation.
 */
using System.Collections.Generic;

namespace SyvoVan
{
    public class Command
    {
        private enCommand commandName;
        private IDictionary<string, object> commandArgs;
        public enCommand Name { get => commandName; private set => commandName = value; }
        public IDictionary<string, object> Args { get => commandArgs; private set => commandArgs = value; }

        public Command(enCommand name) : this(name, null)
        {
        }

        public Command(enCommand name, IDictionary<string, object> args)
        {
            Name = name;
            // Null args yield an empty dictionary, so Args is never null; the copy keeps later
            // changes to the caller's dictionary out.
            Args = new Dictionary<string, object>(args ?? new Dictionary<string, object>());
        }

        /// <summary>
        /// Only null counts here; a command whose Args is empty still returns false.
        /// </summary>
        public static bool IsNullOrEmpty(Command command)
        {
            return command == null;
        }
    }
}
