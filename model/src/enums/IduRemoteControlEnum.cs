/*
 * Idu remote switch control choices: 0 follows the remote switch, and 1 and 2 are one-key off and
 * on, each localized through a resource key.
 */
using util;

namespace enums
{
    /// <summary>
    /// 内机远程开关控制
    /// </summary>
    public enum IduRemoteControlEnum
    {
        [LocalDescription(ResourceKey = "IduRemoteControl_0")]
        根据远程开关控制 = 0,
        /// <summary>
        /// 外机一键关
        /// </summary>
        [LocalDescription(ResourceKey = "IduRemoteControl_1")]
        外机一键关 = 1,
        /// <summary>
        /// 外机一键开
        /// </summary>
        [LocalDescription(ResourceKey = "IduRemoteControl_2")]
        外机一键开 = 2,
    }
}
