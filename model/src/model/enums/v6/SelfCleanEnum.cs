/*
 * Lists self-clean states, from off through start, cleaning and stage done, as consecutive values
 * 0 to 3 with resource keys.
 */
using util;

namespace model.enums.v6
{
    /// <summary>
    /// 自清洗模式
    /// </summary>
    public enum SelfCleanEnum
    {
        [LocalDescription(ResourceKey = "SelfClean_0")]
        关闭 = 0,
        [LocalDescription(ResourceKey = "SelfClean_1")]
        启动自清洁 = 1,
        [LocalDescription(ResourceKey = "SelfClean_2")]
        自清洁中 = 2,
        [LocalDescription(ResourceKey = "SelfClean_3")]
        自清洁阶段完成 = 3,
    }
}
