/*
 * Backup kinds: 0 means none, and 1 to 3 name the compressor, sensor and fan. Each is keyed
 * OduBackupType_ plus its value.
 */
using util;

namespace model
{
    public enum OduBackupTypeEnum
    {
        [LocalDescription(ResourceKey = "OduBackupType_0")]
        无后备 = 0,
        [LocalDescription(ResourceKey = "OduBackupType_1")]
        压缩机后备 = 1,
        [LocalDescription(ResourceKey = "OduBackupType_2")]
        传感器后背 = 2,
        [LocalDescription(ResourceKey = "OduBackupType_3")]
        风机后备 = 3,
    }
}
