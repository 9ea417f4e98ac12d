using backend.enums;
using backend.enums.FirmwareUpgrade;
using backend.ViewModel;
using System;
using System.Threading.Tasks;
using util;

namespace model
{
    /// <summary>
    /// 升级任务实体类
    /// </summary>
    public class FirmwareUpgradeTaskEntity : BaseViewModel
    {
        /// <summary>
        /// 状态
        /// </summary>
        private FirmwareUpgradeTaskStatusEnum taskStatus;
        /// <summary>
        /// 主类型
        /// </summary>
        private UpgradeDeviceMainTypeEnum mainType;
        /// <summary>
        /// 子类型
        /// </summary>
        private UpgradeDeviceSubTypeEnum subType;
        /// <summary>
        /// 任务类型
        /// </summary>
        private FirmwareUpgradeTaskTypeEnum taskType;
        /// <summary>
        /// 执行阶段
        /// </summary>
        private FirmwareUpgradePeriodEnum period;
        /// <summary>
        /// UID
        /// </summary>
        public string Uid { get; set; }
        /// <summary>
        /// 任务名称
        /// </summary>
        public string TaskName { get; set; }
        /// <summary>
        /// 版本
        /// </summary>
        public string Versions { get; set; }
        /// <summary>
        /// 任务状态
        /// </summary>
        public object TaskStatus
        {
            // A boxed int, a boxed enum or a numeric string is accepted. A null value becomes the
            // zero value, and a non-numeric string throws.
            get { return taskStatus; }
            set { taskStatus = (FirmwareUpgradeTaskStatusEnum)Convert.ToInt32(value); }
        }
        /// <summary>
        /// 升级文字状态
        /// </summary>
        public string TaskStatusName
        {
            // This label comes from the stored enum each time it is read. No change notification
            // is raised, so a bound view does not refresh when TaskStatus changes.
            get { return taskStatus.GetDescription(); }
        }
        /// <summary>
        /// 设备类型
        /// </summary>
        public object MainType
        {
            get { return mainType; }
            // Follows the same conversion as TaskStatus. An undefined number is stored, and its
            // description comes from GetDescription's handling of undefined values.
            set { mainType = (UpgradeDeviceMainTypeEnum)Convert.ToInt32(value); }
        }
        /// <summary>
        /// 主类型文本
        /// </summary>
        public string MainTypeName
        {
            get { return mainType.GetDescription(); }
        }
        /// <summary>
        /// 子类型
        /// </summary>
        public object SubType
        {
            get { return subType; }
            // Follows the same conversion as MainType. The sub type is not checked against the
            // main type.
            set { subType = (UpgradeDeviceSubTypeEnum)Convert.ToInt32(value); }
        }
        /// <summary>
        /// 子类型文本
        /// </summary>
        public string SubTypeName
        {
            get { return subType.GetDescription(); }
        }
        /// <summary>
        /// 任务类型
        /// </summary>
        public object TaskType
        {
            get { return taskType; }
            // Follows the same conversion as TaskStatus. TaskTypeName below is typed object even
            // though it holds the description text.
            set { taskType = (FirmwareUpgradeTaskTypeEnum)Convert.ToInt32(value); }
        }
        /// <summary>
        /// 任务类型文本
        /// </summary>
        public object TaskTypeName
        {
            get { return taskType.GetDescription(); }
        }
        /// <summary>
        /// 升级时间
        /// </summary>
        public string UpgradeDateTime { get; set; }
        /// <summary>
        /// 固件Uid
        /// </summary>
        public string PackagesUid { get; set; }
        /// <summary>
        /// 设备地址
        /// </summary>
        public int DeviceAddress { get; set; } = 0xff;
        /// <summary>
        /// 不关心目标系统，一律升级
        /// </summary>
        public int CoerceUpgrade { get; set; }
        /// <summary>
        /// 系统号
        /// </summary>
        public int SystemAddress { get; set; } = -1;
        /// <summary>
        /// 广播升级
        /// </summary>
        public int IsBroadcast { get; set; } = 0;
        /// <summary>
        /// 备注
        /// </summary>
        public string Remark { get; set; }
        /// <summary>
        /// 升级协议
        /// </summary>
        public int UpgradeProtocol { get; set; }
        /// <summary>
        /// 进度
        /// </summary>
        public int UpgradeProgress { get; set; }
        /// <summary>
        /// 执行周期
        /// </summary>
        public object Period { get => period; set => period = (FirmwareUpgradePeriodEnum)value.ToInt(); }
        /// <summary>
        /// 执行频率
        /// </summary>
        public int Interval { get; set; }
        /// <summary>
        /// 任务创建时间
        /// </summary>
        public string CreateDateTime { get; set; }
        /// <summary>
        /// 任务升级时间点
        /// </summary>
        public string TaskUpgradeTime { get; set; }
        /// <summary>
        /// 是否可以执行
        /// </summary>
        int enabled;
        /// <summary>
        /// 是否可以执行
        /// </summary>
        public int Enabled { get => enabled; set { enabled = value; OnPropertyChanged("Enabled"); } }
        /// <summary>
        /// 升级模式
        /// </summary>
        public FirmwareUpgradeModeTypeEnum ModeType { get; set; }
    }
}
