using util;

namespace model
{
    /// <summary>
    /// Lock flag with 0 for unlocked and 1 for locked. Each ResourceKey ends in the member's
    /// numeric value.
    /// </summary>
    public enum LockEnum
    {
        /// <summary>
        /// 解锁
        /// </summary>
        [LocalDescription(ResourceKey = "Lock_0")]
        未锁定 = 0,
        /// <summary>
        /// 锁定
        /// </summary>
        [LocalDescription(ResourceKey = "Lock_1")]
        锁定 = 1,
    }
}
