/*
 * Special operating modes from 0 to 48 with no gaps, each tagged with the resource key
 * SpecialModel_ plus its value. Every integer from 0 to 48 therefore casts to a named member.
 */
using util;

namespace model
{
    /// <summary>
    /// 特殊模式
    /// </summary>
    public enum SpecialModelEnum
    {
        /// <summary>
        /// 0 stands both for having no special mode and for leaving one, so the value alone does
        /// not say which.
        /// </summary>
        [LocalDescription(ResourceKey = "SpecialModel_0")]
        无特殊模式或退出特殊模式 = 0,
        [LocalDescription(ResourceKey = "SpecialModel_1")]
        自清洁 = 1,
        /// <summary>
        /// 2 and 3, together with 24 below, are the dirty-blockage-rate checks.
        /// </summary>
        [LocalDescription(ResourceKey = "SpecialModel_2")]
        脏堵率重检试运转 = 2,
        [LocalDescription(ResourceKey = "SpecialModel_3")]
        脏堵率初始静压判断 = 3,
        [LocalDescription(ResourceKey = "SpecialModel_4")]
        管线判断 = 4,
        /// <summary>
        /// 单独试运行
        /// </summary>
        [LocalDescription(ResourceKey = "SpecialModel_5")]
        试运行 = 5,
        /// <summary>
        /// 6 and 7 are the cooling and heating tests; 8 and 9 force defrost and oil return.
        /// </summary>
        [LocalDescription(ResourceKey = "SpecialModel_6")]
        制冷测试 = 6,
        [LocalDescription(ResourceKey = "SpecialModel_7")]
        制热测试 = 7,
        [LocalDescription(ResourceKey = "SpecialModel_8")]
        强制除霜 = 8,
        [LocalDescription(ResourceKey = "SpecialModel_9")]
        强制回油 = 9,
        /// <summary>
        /// 10 to 12 are engineering or factory checks at board, control-box and whole-unit level.
        /// </summary>
        [LocalDescription(ResourceKey = "SpecialModel_10")]
        PCB工程检测 = 10,
        [LocalDescription(ResourceKey = "SpecialModel_11")]
        电控盒工厂检测 = 11,
        [LocalDescription(ResourceKey = "SpecialModel_12")]
        整机工厂检测 = 12,
        /// <summary>
        /// Refrigerant charging uses 13 and 14, and recovery uses 15 to 17. Each numbered stage is
        /// a separate member.
        /// </summary>
        [LocalDescription(ResourceKey = "SpecialModel_13")]
        冷媒充注1 = 13,
        [LocalDescription(ResourceKey = "SpecialModel_14")]
        冷媒充注2 = 14,
        [LocalDescription(ResourceKey = "SpecialModel_15")]
        冷媒回收1 = 15,
        [LocalDescription(ResourceKey = "SpecialModel_16")]
        冷媒回收2 = 16,
        [LocalDescription(ResourceKey = "SpecialModel_17")]
        冷媒回收3 = 17,
        [LocalDescription(ResourceKey = "SpecialModel_18")]
        抽空 = 18,
        [LocalDescription(ResourceKey = "SpecialModel_19")]
        冷媒判断 = 19,
        /// <summary>
        /// 测试模式1 to 测试模式4 occupy 20 to 23. The series then resumes at 29 after the diagnostic modes
        /// 24 to 28, so 测试模式5 is 29, not 24.
        /// </summary>
        [LocalDescription(ResourceKey = "SpecialModel_20")]
        测试模式1 = 20,
        [LocalDescription(ResourceKey = "SpecialModel_21")]
        测试模式2 = 21,
        [LocalDescription(ResourceKey = "SpecialModel_22")]
        测试模式3 = 22,
        [LocalDescription(ResourceKey = "SpecialModel_23")]
        测试模式4 = 23,
        [LocalDescription(ResourceKey = "SpecialModel_24")]
        系统脏堵率检测 = 24,
        [LocalDescription(ResourceKey = "SpecialModel_25")]
        计算系统衰减率 = 25,
        [LocalDescription(ResourceKey = "SpecialModel_26")]
        试运行加冷媒诊断 = 26,
        [LocalDescription(ResourceKey = "SpecialModel_27")]
        试运行_脏堵率_冷媒量检测 = 27,
        [LocalDescription(ResourceKey = "SpecialModel_28")]
        内机送风调试 = 28,
        /// <summary>
        /// 测试模式5 to 测试模式17 run from 29 to 41. In this block the mode number is the value minus 24.
        /// </summary>
        [LocalDescription(ResourceKey = "SpecialModel_29")]
        测试模式5 = 29,
        [LocalDescription(ResourceKey = "SpecialModel_30")]
        测试模式6 = 30,
        [LocalDescription(ResourceKey = "SpecialModel_31")]
        测试模式7 = 31,
        [LocalDescription(ResourceKey = "SpecialModel_32")]
        测试模式8 = 32,
        [LocalDescription(ResourceKey = "SpecialModel_33")]
        测试模式9 = 33,
        [LocalDescription(ResourceKey = "SpecialModel_34")]
        测试模式10 = 34,
        [LocalDescription(ResourceKey = "SpecialModel_35")]
        测试模式11 = 35,
        [LocalDescription(ResourceKey = "SpecialModel_36")]
        测试模式12 = 36,
        [LocalDescription(ResourceKey = "SpecialModel_37")]
        测试模式13 = 37,
        [LocalDescription(ResourceKey = "SpecialModel_38")]
        测试模式14 = 38,
        [LocalDescription(ResourceKey = "SpecialModel_39")]
        测试模式15 = 39,
        [LocalDescription(ResourceKey = "SpecialModel_40")]
        测试模式16 = 40,
        [LocalDescription(ResourceKey = "SpecialModel_41")]
        测试模式17 = 41,
        [LocalDescription(ResourceKey = "SpecialModel_42")]
        电控盒老化测试 = 42,
        /// <summary>
        /// 试运行2 to 试运行6 are 43 to 47, while the first trial run, 试运行, is 5. The number equals the
        /// value minus 41 only within this block.
        /// </summary>
        [LocalDescription(ResourceKey = "SpecialModel_43")]
        试运行2 = 43,
        [LocalDescription(ResourceKey = "SpecialModel_44")]
        试运行3 = 44,
        [LocalDescription(ResourceKey = "SpecialModel_45")]
        试运行4 = 45,
        [LocalDescription(ResourceKey = "SpecialModel_46")]
        试运行5 = 46,
        [LocalDescription(ResourceKey = "SpecialModel_47")]
        试运行6 = 47,
        /// <summary>
        /// 48 is the highest member. Anything above it has no name and no key.
        /// </summary>
        [LocalDescription(ResourceKey = "SpecialModel_48")]
        总装老化检测 = 48,
    }
}
