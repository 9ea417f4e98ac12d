/*
 * Presence flag: 0 means someone is present and 1 means no one is.
 */
using util;

namespace model
{
    public enum PeopleStatusEnum
    {
        [LocalDescription(ResourceKey = "PeopleStatus_0")]
        有人 = 0,
        [LocalDescription(ResourceKey = "PeopleStatus_1")]
        无人 = 1,
    }
}
