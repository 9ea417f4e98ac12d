/*
 * Two-state lock flag with implicit values: Unlock is 0 and Lock is 1.
 */
namespace model
{
    public enum LockState
    {
        Unlock,
        Lock
    }
}
