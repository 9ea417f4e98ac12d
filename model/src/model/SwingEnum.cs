/*
 * Swing settings keyed Swing_ plus their value: 0 turns auto swing off, and 1 to 5 are fixed
 * angles.
 */
using util;

namespace model
{
    public enum SwingEnum
    {
        [LocalDescription(ResourceKey = "Swing_0")]
        关闭自动摇摆 = 0,
        [LocalDescription(ResourceKey = "Swing_1")]
        摇摆角度1 = 1,
        [LocalDescription(ResourceKey = "Swing_2")]
        摇摆角度2 = 2,
        [LocalDescription(ResourceKey = "Swing_3")]
        摇摆角度3 = 3,
        [LocalDescription(ResourceKey = "Swing_4")]
        摇摆角度4 = 4,
        [LocalDescription(ResourceKey = "Swing_5")]
        摇摆角度5 = 5,
        /// <summary>
        /// 6 to 11 and 13 have no member. 12 closes the louver and 14 is auto swing.
        /// </summary>
        [LocalDescription(ResourceKey = "Swing_12")]
        关闭导风条 = 12,
        [LocalDescription(ResourceKey = "Swing_14")]
        自动摇摆 = 14,
    }
}
