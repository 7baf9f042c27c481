namespace Brivavia.Settings
{
    /// <summary>
    /// A package expires after ExpireCount downloads or ExpireRange days.
    /// </summary>
    public class ExpireSettings
    {
        public int ExpireCount { get; set; }
        public int ExpireRange { get; set; }
    }
}
