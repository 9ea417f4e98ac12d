/*
 * Run-mode codes, each tagged with the resource key RunMode_ plus its value. The gaps are at 7 to
 * 9 and at 18 to 28.
 */
using util;

namespace model
{
    public enum RunModeEnum
    {
        /// <summary>
        /// 0 is the off state, so default(RunModeEnum) reads as off.
        /// </summary>
        [LocalDescription(ResourceKey = "RunMode_0")]
        关机 = 0,
        [LocalDescription(ResourceKey = "RunMode_1")]
        送风_免费制冷 = 1,
        [LocalDescription(ResourceKey = "RunMode_2")]
        制冷_热交换 = 2,
        [LocalDescription(ResourceKey = "RunMode_3")]
        制热_旁通 = 3,
        [LocalDescription(ResourceKey = "RunMode_4")]
        强制制冷 = 4,
        [LocalDescription(ResourceKey = "RunMode_5")]
        清爽 = 5,
        [LocalDescription(ResourceKey = "RunMode_6")]
        除湿_排风 = 6,
        [LocalDescription(ResourceKey = "RunMode_10")]
        制热水 = 10,
        [LocalDescription(ResourceKey = "RunMode_11")]
        制冷水 = 11,
        [LocalDescription(ResourceKey = "RunMode_12")]
        地暖 = 12,
        [LocalDescription(ResourceKey = "RunMode_13")]
        制冷制热水 = 13,
        [LocalDescription(ResourceKey = "RunMode_14")]
        制热制热水 = 14,
        [LocalDescription(ResourceKey = "RunMode_15")]
        采暖制热水 = 15,
        [LocalDescription(ResourceKey = "RunMode_16")]
        电加热模式 = 16,
        [LocalDescription(ResourceKey = "RunMode_17")]
        制热_地暖 = 17,
        /// <summary>
        /// 29 and 30 follow 17 directly, with no members in between.
        /// </summary>
        [LocalDescription(ResourceKey = "RunMode_29")]
        主制冷 = 29,
        [LocalDescription(ResourceKey = "RunMode_30")]
        主制热 = 30,
        /// <summary>
        /// None has no resource-key attribute. At 999 it lies above every decoded code here, the
        /// highest of which is 30.
        /// </summary>
        None = 999,
        // Set by the cycle-diagram screen itself (heat-recovery defrost); no decoded code stands for it.
        Defrost = 1000,
    }
}
