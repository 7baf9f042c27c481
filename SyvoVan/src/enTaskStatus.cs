/*
 * Upload task states; WCF serializes enums by member name, so renaming a member breaks peers.
 */
namespace SyvoVan
{
    public enum enTaskStatus
    {
        Paused,
        Started,
        NotStarted,
        Completed,
        TriesToConnect,
        Error,
        WaitingForStart,
        Stopped,
        Preparing,
        Expired
    }
}
