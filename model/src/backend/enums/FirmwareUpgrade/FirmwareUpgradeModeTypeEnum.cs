/*
 * Two firmware upgrade modes: the first is 0, the second 1.
 */
namespace backend.enums.FirmwareUpgrade
{
    /// <summary>
    /// 固件升级模式类型
    /// </summary>
    public enum FirmwareUpgradeModeTypeEnum
    {
        本地模式,
        远程模式
    }
}
