using backend.enums;
using System;
using util;

namespace model
{
    /// <summary>
    /// 升级任务详情实体类
    /// </summary>
    public class FirmwareUpgradeTaskDetailEntity
    {
        /// <summary>
        /// 状态
        /// </summary>
        private FirmwareUpgradeStatusEnum taskStatus;
        /// <summary>
        /// 设备类型
        /// </summary>
        private UpgradeDeviceMainTypeEnum mainType;
        /// <summary>
        /// Unlike the package entity, all three enum fields start at the enum's zero value, not at
        /// a named default.
        /// </summary>
        private UpgradeDeviceSubTypeEnum subType;
        /// <summary>
        /// UID
        /// </summary>
        public string Uid { get; set; }
        /// <summary>
        /// 升级任务详细信息Uid
        /// </summary>
        public string BUid { get; set; }
        /// <summary>
        /// 版本
        /// </summary>
        public string Versions { get; set; }
        /// <summary>
        /// 升级状态
        /// </summary>
        public object UpgradeStatus
        {
            get { return taskStatus; }
            // Convert.ToInt32 accepts the boxed enum that the getter returns, so a value read here
            // can be assigned back. A null value stores the enum's zero value.
            set { taskStatus = (FirmwareUpgradeStatusEnum)Convert.ToInt32(value); }
        }
        /// <summary>
        /// 升级文字状态
        /// </summary>
        public string TaskStatusName
        {
            get { return taskStatus.GetDescription(); }
        }
        /// <summary>
        /// 设备类型
        /// </summary>
        public object MainType
        {
            get { return mainType; }
            // Follows the same conversion as UpgradeStatus. Any integer is accepted, even one that
            // is not a defined member.
            set { mainType = (UpgradeDeviceMainTypeEnum)Convert.ToInt32(value); }
        }
        /// <summary>
        /// 设备类型
        /// </summary>
        public object SubType
        {
            get { return subType; }
            // Sub type and main type are set separately, and nothing here checks that they belong
            // together.
            set { subType = (UpgradeDeviceSubTypeEnum)Convert.ToInt32(value); }
        }
        /// <summary>
        /// 升级时间
        /// </summary>
        public string UpgradeDateTime { get; set; }
        /// <summary>
        /// 升级工程名称
        /// </summary>
        public string UpgradeProject { get; set; }
        /// <summary>
        /// 设备地址
        /// </summary>
        public int DeviceAddress { get; set; } = 0xff;
        /// <summary>
        /// 系统号
        /// </summary>
        public int SystemAddress { get; set; } = -1;
        /// <summary>
        /// 进度
        /// </summary>
        public double Progress { get; set; } = 0;
    }
}
