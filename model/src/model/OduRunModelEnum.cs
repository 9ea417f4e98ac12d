/*
 * Run states, each keyed OduRunModel_ plus its value, from Normal at 0 to PumpDown at 5.
 */
using util;

namespace model
{
    public enum OduRunModelEnum
    {
        [LocalDescription(ResourceKey = "OduRunModel_0")]
        Normal = 0,
        [LocalDescription(ResourceKey = "OduRunModel_1")]
        Preheat = 1,
        [LocalDescription(ResourceKey = "OduRunModel_2")]
        Oil = 2,
        [LocalDescription(ResourceKey = "OduRunModel_3")]
        Defrost = 3,
        [LocalDescription(ResourceKey = "OduRunModel_4")]
        Startup = 4,
        [LocalDescription(ResourceKey = "OduRunModel_5")]
        PumpDown = 5,
        /// <summary>
        /// Value 6 has no member, so this entry is 7 and its key ends in _7.
        /// </summary>
        [LocalDescription(ResourceKey = "OduRunModel_7")]
        换热器切换 = 7,
    }
}
