/*
 * Holds the live state of one indoor unit as plain read/write properties: on/off and lock state,
 * run mode, room and set temperatures, fan speed and swing settings with their auto flags, an
 * error code, addresses, Horse and machine type. Value-type fields start at 0 or false and
 * ErrorCode starts null, so a fresh instance looks the same as one that was given zeros.
 */
using System.IO.Ports;
namespace model
{
    public class IDUData
    {
        // 开关状态：开机、关机
        private SwitchState switchState;
        public SwitchState SwitchState
        {
            get => switchState;
            set => switchState = value;
        }
        private LockState lockState;

        public LockState LockState {
            get => lockState;
            set => lockState = value;
        }

        // 运行模式
        private RunMode runMode;
        public RunMode RunMode
        {
            get => runMode;
            set => runMode = value;
        }

        // 室内温度
        private double roomTemp;
        public double RoomTemp
        {
            get => roomTemp;
            set => roomTemp = value;
        }

        // 设置温度
        private double setTemp;
        public double SetTemp
        {
            get => setTemp;
            set => setTemp = value;
        }

        // 风扇速度
        private int fanSpeed;
        public int FanSpeed
        {
            get => fanSpeed;
            set => fanSpeed = value;
        }
        /// <summary>
        /// Fan speed and its auto flag are independent fields; setting AutoFanSpeed does not change
        /// FanSpeed, and the same holds for each swing value and its auto flag.
        /// </summary>
        private bool autoFanSpeed;

        public bool AutoFanSpeed {
            get => autoFanSpeed; 
            set => autoFanSpeed = value;
        }
        // 风扇摆角
        private int swingAngle;
        public int SwingAngle
        {
            get => swingAngle;
            set => swingAngle = value;
        }
        private bool autoUpDownSwing;

        public bool AutoUpDownSwing {
            get
            {
                return autoUpDownSwing;
            }
            set => autoUpDownSwing =value;
        }
        private int leftRightSwing;
        public int LeftRightSwing
        {
            get => leftRightSwing;
            set => leftRightSwing = value;
        }
        private bool autoLeftRightSwing;
        public bool AutoLeftRightSwing {
            get => autoLeftRightSwing; 
            set => autoLeftRightSwing = value;
        }
        // 错误代码
        private string errorCode;
        public string ErrorCode{
            get => errorCode; 
            set => errorCode = value;
        }
        private int device_Address;
        public int Device_Address
        {
            get => device_Address;
            set => device_Address = value;
        }
        private int system_Address;
        public int System_Address
        {
            get => system_Address;
            set => system_Address = value;
        }
        private double horse;
        public double Horse { 
            get => horse; 
            set => horse = value; 
        }
        /// <summary>
        /// Nullable, so null can stand for an unknown type; both branches of the setter store
        /// exactly what a plain assignment would, null when value has none and the same enum value
        /// otherwise.
        /// </summary>
        private IduTypeEnum? machineType;
        public IduTypeEnum? MachineType
        {
            get
            {
                return machineType;
            }
            set
            {
                if (!value.HasValue)
                {
                    this.machineType = value;
                }
                else
                {
                    this.machineType = new IduTypeEnum?(value.Value);
                }
            }
        }
    }
}
