/*
 * Off is 0 and on is 1, each keyed Switch_ plus its value.
 */
using util;

namespace model
{
    public enum SwitchEnum
    {
        [LocalDescription(ResourceKey = "Switch_0")]
        关 = 0,
        [LocalDescription(ResourceKey = "Switch_1")]
        开 = 1,
    }
}
