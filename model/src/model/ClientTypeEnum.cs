/*
 * Client kinds: None is 0 and RemoteClient is 1.
 */
namespace model
{
    public enum ClientTypeEnum
    {
        None, RemoteClient
    }
}
