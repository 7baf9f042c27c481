namespace ObsaRex.App_Code.Fetch
{
    /// <summary>
    /// A file or a folder (with its whole tree) that goes into a package.
    /// </summary>
    public class FetchItem
    {
        public enum FetchItemType { File, Folder }

        public FetchItemType ItemType { get; private set; }
        public string Path { get; private set; }

        public void SetFile(string path)
        {
            ItemType = FetchItemType.File;
            Path = path;
        }

        public void SetFolder(string path)
        {
            ItemType = FetchItemType.Folder;
            Path = path;
        }
    }
}
