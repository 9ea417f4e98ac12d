/*
 * Mode-priority codes. Each is tagged with a resource key of ModePriority_ followed by its numeric
 * value.
 */
using util;

namespace model
{
    public enum ModePriorityEnum
    {
        [LocalDescription(ResourceKey = "ModePriority_0")]
        自动优先 = 0,
        [LocalDescription(ResourceKey = "ModePriority_1")]
        制冷优先 = 1,
        [LocalDescription(ResourceKey = "ModePriority_2")]
        VIP优先 = 2,
        [LocalDescription(ResourceKey = "ModePriority_3")]
        只制热 = 3,
        [LocalDescription(ResourceKey = "ModePriority_4")]
        只制冷 = 4,
        [LocalDescription(ResourceKey = "ModePriority_5")]
        制热优先 = 5,
        [LocalDescription(ResourceKey = "ModePriority_6")]
        ChangeOver = 6,
        [LocalDescription(ResourceKey = "ModePriority_7")]
        多开优先 = 7,
        [LocalDescription(ResourceKey = "ModePriority_8")]
        先开优先 = 8,
        /// <summary>
        /// The value jumps from 8 to 14, so 9 through 13 have no member. Iterating by counting up
        /// from 0 would not reach this entry.
        /// </summary>
        [LocalDescription(ResourceKey = "ModePriority_14")]
        能需优先 = 14,
    }
}
