/*
 * Lists device kinds for fault diagnosis. Each kind carries a fixed English display text in a
 * standard Description attribute, not a localized resource key.
 */
using System.ComponentModel;

namespace model.FaultAnalysis
{
    /// <summary>
    /// 故障诊断设备类型
    /// </summary>
    public enum FaultDeviceTypeEnum
    {
        [Description(" V8 VRF ODU")]
        V8多联外机 = 0,
        [Description("V8 VRF IDU")]
        V8多联内机 = 1,
        [Description(" V8 Commercial Hot Water")]
        V8商用热水 = 2,
        [Description("V8 Modular Unit ")]
        V8模块机 = 3,
        [Description("V8 Roaring Flame")]
        V8烈焰 = 4,       
        [Description("V8MS")]
        V8MS = 5,

        /// <summary>
        /// Values jump from 5 to 128 here, and later to 240 and to 254 (0xFE). Code must not treat
        /// these members as a contiguous range.
        /// </summary>
        [Description("V8 VRF Running V6 Protocol")]
        V8多联外机跑V6协议 = 128,

        [Description(" V6_V7 VRF")]
        V6_V7大多联 = 240,
        [Description(" Old Small VRF PQE")]
        旧小多联PQE = 241,
        [Description(" Old Commercial Hot Modular Unit")]
        老商热模块机 = 242,

        [Description("Other Model Types")]
        其他机型 = 0xFE,
        [Description("Unknown")]
        未知 = 0xFF,
    }
}
