using System;
using System.Collections.Generic;

namespace ObsaRex
{
    /// <summary>
    /// The files and folders collected for a group package, by a number that stays with each path.
    /// </summary>
    public class FilesToGroup : Dictionary<int, string>
    {
        int lastID;

        public event Action Changed = () => { };

        public void AddFile(string path, bool isFolder)
        {
            if (ContainsValue(path)) return;
            Add(++lastID, path);
            Changed();
        }

        public void DeleteFile(int id)
        {
            Remove(id);
            Changed();
        }

        public void DeleteAllFiles()
        {
            Clear();
            Changed();
        }
    }
}
