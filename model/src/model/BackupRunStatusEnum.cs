using util;

namespace model
{
    /// <summary>
    /// 后备运行状态
    /// </summary>
    public enum BackupRunStatusEnum
    {
        /// <summary>
        ///未进入后备运行
        /// </summary>
        [LocalDescription(ResourceKey = "BackupRunStatus_0")]
        未进入后备运行 = 0,
        /// <summary>
        /// 提示后备运行
        /// </summary>
        [LocalDescription(ResourceKey = "BackupRunStatus_1")]
        提示后备运行 = 1,
        /// <summary>
        /// 后备运行中
        /// </summary>
        [LocalDescription(ResourceKey = "BackupRunStatus_2")]
        后备运行中 = 2,
        /// <summary>
        /// 后备运行完
        /// </summary>
        [LocalDescription(ResourceKey = "BackupRunStatus_3")]
        后备运行完 = 3,
    }
}
