/*
 * Device main types numbered from 1, each keyed UpgradeDeviceMainType_ plus its value. Values 1 to
 * 24 run without gaps, followed by one lone member at 28672.
 */
using util;

namespace model
{
    public enum UpgradeDeviceMainTypeEnum
    {

        /// <summary>
        /// No member is 0, so default(UpgradeDeviceMainTypeEnum) names no type.
        /// </summary>
        [LocalDescription(ResourceKey = "UpgradeDeviceMainType_1")]
        大多联外机 = 1,
        /// <summary>
        /// MS is the only member here without a LocalDescription attribute, so value 2 has no
        /// resource key.
        /// </summary>
        MS = 2,
        [LocalDescription(ResourceKey = "UpgradeDeviceMainType_3")]
        商用热水 = 3,
        [LocalDescription(ResourceKey = "UpgradeDeviceMainType_4")]
        小多联外机 = 4,
        [LocalDescription(ResourceKey = "UpgradeDeviceMainType_5")]
        精密空调 = 5,
        [LocalDescription(ResourceKey = "UpgradeDeviceMainType_6")]
        模块机 = 6,
        [LocalDescription(ResourceKey = "UpgradeDeviceMainType_7")]
        屋顶机 = 7,
        [LocalDescription(ResourceKey = "UpgradeDeviceMainType_8")]
        户式水机 = 8,
        [LocalDescription(ResourceKey = "UpgradeDeviceMainType_9")]
        基站空调 = 9,
        [LocalDescription(ResourceKey = "UpgradeDeviceMainType_10")]
        离心机 = 10,
        [LocalDescription(ResourceKey = "UpgradeDeviceMainType_11")]
        螺杆机 = 11,
        [LocalDescription(ResourceKey = "UpgradeDeviceMainType_12")]
        燃气炉 = 12,
        [LocalDescription(ResourceKey = "UpgradeDeviceMainType_13")]
        家用热水机 = 13,
        [LocalDescription(ResourceKey = "UpgradeDeviceMainType_14")]
        水冷柜机 = 14,
        [LocalDescription(ResourceKey = "UpgradeDeviceMainType_15")]
        水源热泵 = 15,
        /// <summary>
        /// Indoor units are 16 and 17, while the matching outdoor units are 1 and 4. The kinds are
        /// not grouped by value.
        /// </summary>
        [LocalDescription(ResourceKey = "UpgradeDeviceMainType_16")]
        大多联内机 = 16,
        [LocalDescription(ResourceKey = "UpgradeDeviceMainType_17")]
        小多联内机 = 17,
        [LocalDescription(ResourceKey = "UpgradeDeviceMainType_18")]
        线控器 = 18,
        [LocalDescription(ResourceKey = "UpgradeDeviceMainType_19")]
        集控器 = 19,
        [LocalDescription(ResourceKey = "UpgradeDeviceMainType_20")]
        智能终端 = 20,
        /// <summary>
        /// The outdoor and indoor drive boards, 21 and 24, are separated by the comm-module entries
        /// 22 and 23.
        /// </summary>
        [LocalDescription(ResourceKey = "UpgradeDeviceMainType_21")]
        外机变频驱动 = 21,
        [LocalDescription(ResourceKey = "UpgradeDeviceMainType_22")]
        通讯模组主站 = 22,
        [LocalDescription(ResourceKey = "UpgradeDeviceMainType_23")]
        通讯模组从站 = 23,
        [LocalDescription(ResourceKey = "UpgradeDeviceMainType_24")]
        内机变频驱动 = 24,
        /// <summary>
        /// 28672 is 0x7000 in hex; the key uses the decimal form.
        /// </summary>
        [LocalDescription(ResourceKey = "UpgradeDeviceMainType_28672")]
        V8内机 = 28672
    }
}
