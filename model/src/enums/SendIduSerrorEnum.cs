/*
 * Alarm timing choices: 0 alarms after ten minutes, 1 alarms immediately.
 */
using util;

namespace enums
{
    public enum SendIduSerrorEnum
    {
        [LocalDescription(ResourceKey = "SendIduSerror_0")]
        _10分钟后报警 = 0,
        [LocalDescription(ResourceKey = "SendIduSerror_1")]
        马上报警 = 1,
    }
}
