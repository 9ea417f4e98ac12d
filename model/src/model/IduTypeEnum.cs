using util;

namespace model
{
    /// <summary>
    /// Every value is pinned and the resource key suffix equals it, so a member's number must not
    /// change. Values run 0 to 36, then jump to 61 and 62.
    /// </summary>
    public enum IduTypeEnum
    {
        /// <summary>
        /// 老内机
        /// </summary>
        [LocalDescription(ResourceKey = "IduType_0")]
        老内机 = 0,
        /// <summary>
        /// 环形出风Q4大冷霸
        /// </summary>
        [LocalDescription(ResourceKey = "IduType_1")]
        环形出风Q4大冷霸 = 1,
        /// <summary>
        /// 挂壁
        /// </summary>
        [LocalDescription(ResourceKey = "IduType_2")]
        G挂壁 = 2,
        /// <summary>
        /// 中静压
        /// </summary>
        [LocalDescription(ResourceKey = "IduType_3")]
        自由静压T2中静压A5 = 3,
        /// <summary>
        /// 低静压
        /// </summary>
        [LocalDescription(ResourceKey = "IduType_4")]
        薄型风管机T2低静压A5 = 4,
        /// <summary>
        /// AHU美式风管机
        /// </summary>
        [LocalDescription(ResourceKey = "IduType_5")]
        AHU美式风管机 = 5,
        /// <summary>
        /// T1高静压
        /// </summary>
        [LocalDescription(ResourceKey = "IduType_6")]
        T1高静压 = 6,
        ///<summary>
        /// 环形出风Q4小冷霸
        /// </summary>
        [LocalDescription(ResourceKey = "IduType_7")]
        环形出风Q4小冷霸 = 7,
        /// <summary>
        /// DL座吊
        /// </summary>
        [LocalDescription(ResourceKey = "IduType_8")]
        DL座吊 = 8,
        /// <summary>
        /// 立式暗装
        /// </summary>
        [LocalDescription(ResourceKey = "IduType_9")]
        立式暗装 = 9,
        /// <summary>
        /// 立式明装
        /// </summary>
        [LocalDescription(ResourceKey = "IduType_10")]
        立式明装 = 10,
        /// <summary>
        /// 新风机
        /// </summary>
        [LocalDescription(ResourceKey = "IduType_11")]
        新风机 = 11,
        /// <summary>
        /// 一拖一
        /// </summary>
        [LocalDescription(ResourceKey = "IduType_12")]
        一拖一 = 12,
        /// <summary>
        /// 全热交换器
        /// </summary>
        [LocalDescription(ResourceKey = "IduType_13")]
        全热交换器 = 13,
        /// <summary>
        /// 一面出风
        /// </summary>
        [LocalDescription(ResourceKey = "IduType_14")]
        一面出风 = 14,
        /// <summary>
        /// 两面出风
        /// </summary>
        [LocalDescription(ResourceKey = "IduType_15")]
        两面出风 = 15,
        /// <summary>
        /// Console
        /// </summary>
        [LocalDescription(ResourceKey = "IduType_16")]
        Console = 16,
        /// <summary>
        /// 高温水力模块
        /// </summary>
        [LocalDescription(ResourceKey = "IduType_17")]
        高温水力模块 = 17,
        /// <summary>
        /// T3新风机
        /// </summary>
        [LocalDescription(ResourceKey = "IduType_18")]
        T3新风机 = 18,

        /// <summary>
        /// Clivet新风机
        /// </summary>
        [LocalDescription(ResourceKey = "IduType_19")]
        Clivet新风机 = 19,
        /// <summary>
        /// 常温小风量新风机
        /// </summary>
        [LocalDescription(ResourceKey = "IduType_20")]
        常温小风量新风机 = 20,
        /// <summary>
        /// 独立控制盒
        /// </summary>
        [LocalDescription(ResourceKey = "IduType_21")]
        独立控制盒 = 21,
        /// <summary>
        /// 柜机
        /// </summary>
        [LocalDescription(ResourceKey = "IduType_22")]
        柜机 = 22,
        /// <summary>
        /// 加湿器
        /// </summary>
        [LocalDescription(ResourceKey = "IduType_23")]
        加湿器 = 23,
        /// <summary>
        /// 独立控制盒_出风温度控制
        /// </summary>
        [LocalDescription(ResourceKey = "IduType_24")]
        独立控制盒_出风温度控制 = 24,
        /// <summary>
        /// 小多联新风机
        /// </summary>
        [LocalDescription(ResourceKey = "IduType_25")]
        小多联新风机 = 25,
        /// <summary>
        /// 直棚机
        /// </summary>
        [LocalDescription(ResourceKey = "IduType_26")]
        直棚机 = 26,
        /// <summary>
        /// 低温水力模块
        /// </summary>
        [LocalDescription(ResourceKey = "IduType_27")]
        低温水力模块 = 27,
        /// <summary>
        /// 中温水力模块
        /// </summary>
        [LocalDescription(ResourceKey = "IduType_28")]
        中温水力模块 = 28,
        /// <summary>
        /// 采暖水力模块
        /// </summary>
        [LocalDescription(ResourceKey = "IduType_29")]
        采暖水力模块 = 29,

        /// <summary>
        /// Value 30 follows 29 directly; its key IduType_30 keeps the suffix equal to the value.
        /// </summary>
        [LocalDescription(ResourceKey = "IduType_30")]
        直棚机_再热 = 30,
        /// <summary>
        /// 烤烟内机
        /// </summary>
        [LocalDescription(ResourceKey = "IduType_31")]
        烤烟内机 = 31,
        /// <summary>
        /// AT内机
        /// </summary>
        [LocalDescription(ResourceKey = "IduType_32")]
        AT内机 = 32,
        /// <summary>
        /// 卧式
        /// </summary>
        [LocalDescription(ResourceKey = "IduType_33")]
        卧式 = 33,
        /// <summary>
        /// 制热水箱
        /// </summary>
        [LocalDescription(ResourceKey = "IduType_34")]
        制热水箱 = 34,

        /// <summary>
        /// AirC二代
        /// </summary>
        [LocalDescription(ResourceKey = "IduType_35")]
        AirC二代 = 35,

        /// <summary>
        /// 分段式高静压
        /// </summary>
        [LocalDescription(ResourceKey = "IduType_36")]
        分段式高静压 = 36,
        /// <summary>
        /// 37 to 60 have no member; casting those numbers yields an unnamed value with no
        /// description.
        /// </summary>
        [LocalDescription(ResourceKey = "IduType_61")]
        ByPassKit = 61,
        /// <summary>
        /// 62 is the highest value in this enum.
        /// </summary>
        [LocalDescription(ResourceKey = "IduType_62")]
        屋顶机 = 62,
    }
}
