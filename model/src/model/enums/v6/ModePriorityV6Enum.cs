using util;

namespace model.enums.v6
{
    /// <summary>
    /// 模式优先枚举
    /// </summary>
    public enum ModePriorityV6Enum
    {
        #region 模式优先

        // 自动优先
        [LocalDescription(ResourceKey = "ModePriorityV6_0")]
        自动优先 = 0,
        // 制冷优先
        [LocalDescription(ResourceKey = "ModePriorityV6_1")]
        制冷优先 = 1,
        /// <summary>
        /// VIP优先
        /// </summary>
        [LocalDescription(ResourceKey = "ModePriorityV6_2")]
        VIP优先 = 2,
        /// <summary>
        /// 只制热
        /// </summary>
        [LocalDescription(ResourceKey = "ModePriorityV6_3")]
        只制热 = 3,
        /// <summary>
        /// 只制冷
        /// </summary>
        [LocalDescription(ResourceKey = "ModePriorityV6_4")]
        只制冷 = 4,
        // 制热优先
        [LocalDescription(ResourceKey = "ModePriorityV6_6")]
        制热优先 = 6,
        //先开优先
        [LocalDescription(ResourceKey = "ModePriorityV6_8")]
        先开优先 = 8,
        /// <summary>
        /// 能需优先
        /// </summary>
        [LocalDescription(ResourceKey = "ModePriorityV6_14")]
        能需优先 = 14,
        #endregion
    }
}
