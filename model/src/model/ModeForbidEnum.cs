/*
 * Mode-forbid codes from 0 (none) to 3. Each is tagged with the resource key ModeForbid_ plus its
 * value.
 */
using util;

namespace model
{
    public enum ModeForbidEnum
    {
        [LocalDescription(ResourceKey = "ModeForbid_0")]
        无模式禁止 = 0,
        [LocalDescription(ResourceKey = "ModeForbid_1")]
        制热禁止 = 1,
        [LocalDescription(ResourceKey = "ModeForbid_2")]
        制冷禁止 = 2,
        [LocalDescription(ResourceKey = "ModeForbid_3")]
        冷热禁止 = 3,
    }
}
