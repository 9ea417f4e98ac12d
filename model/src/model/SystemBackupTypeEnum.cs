/*
 * Keys end in _0 and _1 while the values are 1 and 2, so each key suffix is its value minus one.
 */
using util;

namespace model
{
    public enum SystemBackupTypeEnum
    {
        [LocalDescription(ResourceKey = "SystemBackupType_0")]
        压缩机后备 = 1,
        [LocalDescription(ResourceKey = "SystemBackupType_1")]
        传感器后背 = 2,
    }
}
