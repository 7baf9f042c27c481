/*
 * Collects file and folder paths to fetch, ignoring repeats. Repeats are detected per item type
 * with a case-insensitive comparison, so one path can appear once as a file and once as a folder.
 */
using System;
using System.Collections.Generic;

namespace ObsaRex.App_Code.Fetch
{
    public class FetchItemList : List<FetchItem>
    {
        public void AddFile(string path)
        {
            if (HasFile(path))
                return;

            var item = new FetchItem();
            item.SetFile(path);
            Add(item);
        }

        public void AddFolder(string path)
        {
            if (HasFolder(path))
                return;

            var item = new FetchItem();
            item.SetFolder(path);
            Add(item);
        }

        /// <summary>
        /// Each path goes through the single-path AddFile, so repeats inside the array are dropped
        /// too.
        /// </summary>
        internal void AddFile(string[] paths)
        {
            foreach (var s in paths)
                AddFile(s);
        }

        /// <summary>
        /// A linear scan of the whole list, so each add costs time in proportion to the list's
        /// length.
        /// </summary>
        private bool HasFile(string path)
        {
            foreach (var i in this)
                if (i.ItemType == FetchItem.FetchItemType.File
                    && path.ToLower() == i.Path.ToLower())
                        return true;
            return false;
        }

        private bool HasFolder(string path)
        {
            foreach (var i in this)
                if (i.ItemType == FetchItem.FetchItemType.Folder
                    && path.ToLower() == i.Path.ToLower())
                    return true;
            return false;
        }
    }
}
