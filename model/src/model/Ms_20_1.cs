/*
 * Holds one decoded status snapshot as properties that inherit BaseEntity: a routing header, a
 * fault code string, expansion valve openings, pressure, current and temperature readings, many
 * nullable integer status flags, and sixteen pipeline connection states. Most properties simply
 * store and return their field. The object-typed ones convert on set: Ms_Exv1MinSign and the
 * pipeline states pass the input through util.Extensions.ToInt and cast it to
 * CommonEnum.CommonYesEnum, while Power_off_state uses Convert.ToInt32 and casts to
 * PowerOffStateEnum, so callers read back a boxed enum. No property depends on another, so they
 * may be set in any order.
 */
using backend.enums;
using System;
using util;

namespace model
{
    /// <summary>  
    /// Ms_20_1
    /// </summary>    
    public class Ms_20_1 : BaseEntity
    {
        /// <summary>
        /// The eight header fields are nullable, so null means the message did not fill that field
        /// and stays apart from a real address, type or page of 0.
        /// </summary>
        private Nullable<int> target_device_address;
        /// <summary>
        /// 目标设备地址
        /// </summary>
        public Nullable<int> Target_device_address
        {
            get { return target_device_address; }
            set { target_device_address = value; }
        }
        private Nullable<int> target_system_address;
        /// <summary>
        /// 目标系统地址
        /// </summary>
        public Nullable<int> Target_system_address
        {
            get { return target_system_address; }
            set { target_system_address = value; }
        }
        private Nullable<int> target_device_type;
        /// <summary>
        /// 目标设备类型
        /// </summary>
        public Nullable<int> Target_device_type
        {
            get { return target_device_type; }
            set { target_device_type = value; }
        }
        /// <summary>
        /// The original fields mirror the target fields above with the same nullable rule; nothing
        /// here compares the two sets.
        /// </summary>
        private Nullable<int> original_device_address;
        /// <summary>
        /// 原设备地址
        /// </summary>
        public Nullable<int> Original_device_address
        {
            get { return original_device_address; }
            set { original_device_address = value; }
        }
        private Nullable<int> original_system_address;
        /// <summary>
        /// 原系统地址
        /// </summary>
        public Nullable<int> Original_system_address
        {
            get { return original_system_address; }
            set { original_system_address = value; }
        }
        private Nullable<int> original_device_type;
        /// <summary>
        /// 原设备类型
        /// </summary>
        public Nullable<int> Original_device_type
        {
            get { return original_device_type; }
            set { original_device_type = value; }
        }
        /// <summary>
        /// Page length and page number are kept as given, with no check that the page fits within
        /// the length.
        /// </summary>
        private Nullable<int> page_length;
        /// <summary>
        /// 整页长度
        /// </summary>
        public Nullable<int> Page_length
        {
            get { return page_length; }
            set { page_length = value; }
        }
        private Nullable<int> parameter_page;
        /// <summary>
        /// 参数的页码
        /// </summary>
        public Nullable<int> Parameter_page
        {
            get { return parameter_page; }
            set { parameter_page = value; }
        }
        /// <summary>
        /// The fault code is kept as a string, so whatever form it is given in is stored unchanged;
        /// it stays null until set.
        /// </summary>
        private string fault;
        /// <summary>
        /// 故障代码 
        /// </summary>
        public string Fault
        {
            get { return fault; }
            set { fault = value; }
        }
        /// <summary>
        /// The four Ms_exv openings are nullable doubles, so an opening the message lacks reads as
        /// null rather than 0. They are separate fields from the numbered cooling and heating
        /// groups below, and setting one does not change the other.
        /// </summary>
        private Nullable<double> ms_exv1;
        /// <summary>
        /// 膨胀阀MS1 1
        /// </summary>
        public Nullable<double> Ms_exv1
        {
            get { return ms_exv1; }
            set { ms_exv1 = value; }
        }
        private Nullable<double> ms_exv2;
        /// <summary>
        /// 膨胀阀MS1 2
        /// </summary>
        public Nullable<double> Ms_exv2
        {
            get { return ms_exv2; }
            set { ms_exv2 = value; }
        }
        private Nullable<double> ms_exv3;
        /// <summary>
        /// 膨胀阀MS1 3
        /// </summary>
        public Nullable<double> Ms_exv3
        {
            get { return ms_exv3; }
            set { ms_exv3 = value; }
        }
        private Nullable<double> ms_exv4;
        /// <summary>
        /// 膨胀阀MS1 4
        /// </summary>
        public Nullable<double> Ms_exv4
        {
            get { return ms_exv4; }
            set { ms_exv4 = value; }
        }
        /// <summary>
        /// Each of the sixteen groups has a _C and a _D property, thirty-two nullable doubles in
        /// all, each stored with no scaling or range check; a group that was not reported reads as
        /// null.
        /// </summary>
        private Nullable<double> ms_exv1_C;
        /// <summary>
        /// 阀体第1组制冷
        /// </summary>
        public Nullable<double> Ms_exv1_C
        {
            get { return ms_exv1_C; }
            set { ms_exv1_C = value; }
        }
        private Nullable<double> ms_exv1_D;
        /// <summary>
        /// 阀体第1组制热
        /// </summary>
        public Nullable<double> Ms_exv1_D
        {
            get { return ms_exv1_D; }
            set { ms_exv1_D = value; }
        }
        private Nullable<double> ms_exv2_C;
        /// <summary>
        /// 阀体第2组制冷
        /// </summary>
        public Nullable<double> Ms_exv2_C
        {
            get { return ms_exv2_C; }
            set { ms_exv2_C = value; }
        }
        private Nullable<double> ms_exv2_D;
        /// <summary>
        /// 阀体第2组制热
        /// </summary>
        public Nullable<double> Ms_exv2_D
        {
            get { return ms_exv2_D; }
            set { ms_exv2_D = value; }
        }
        private Nullable<double> ms_exv3_C;
        /// <summary>
        /// 阀体第3组制冷
        /// </summary>
        public Nullable<double> Ms_exv3_C
        {
            get { return ms_exv3_C; }
            set { ms_exv3_C = value; }
        }
        private Nullable<double> ms_exv3_D;
        /// <summary>
        /// 阀体第3组制热
        /// </summary>
        public Nullable<double> Ms_exv3_D
        {
            get { return ms_exv3_D; }
            set { ms_exv3_D = value; }
        }
        private Nullable<double> ms_exv4_C;
        /// <summary>
        /// 阀体第4组制冷
        /// </summary>
        public Nullable<double> Ms_exv4_C
        {
            get { return ms_exv4_C; }
            set { ms_exv4_C = value; }
        }
        private Nullable<double> ms_exv4_D;
        /// <summary>
        /// 阀体第4组制热
        /// </summary>
        public Nullable<double> Ms_exv4_D
        {
            get { return ms_exv4_D; }
            set { ms_exv4_D = value; }
        }
        private Nullable<double> ms_exv5_C;
        /// <summary>
        /// 阀体第5组制冷
        /// </summary>
        public Nullable<double> Ms_exv5_C
        {
            get { return ms_exv5_C; }
            set { ms_exv5_C = value; }
        }
        private Nullable<double> ms_exv5_D;
        /// <summary>
        /// 阀体第5组制热
        /// </summary>
        public Nullable<double> Ms_exv5_D
        {
            get { return ms_exv5_D; }
            set { ms_exv5_D = value; }
        }
        private Nullable<double> ms_exv6_C;
        /// <summary>
        /// 阀体第6组制冷
        /// </summary>
        public Nullable<double> Ms_exv6_C
        {
            get { return ms_exv6_C; }
            set { ms_exv6_C = value; }
        }
        private Nullable<double> ms_exv6_D;
        /// <summary>
        /// 阀体第6组制热
        /// </summary>
        public Nullable<double> Ms_exv6_D
        {
            get { return ms_exv6_D; }
            set { ms_exv6_D = value; }
        }
        private Nullable<double> ms_exv7_C;
        /// <summary>
        /// 阀体第7组制冷
        /// </summary>
        public Nullable<double> Ms_exv7_C
        {
            get { return ms_exv7_C; }
            set { ms_exv7_C = value; }
        }
        private Nullable<double> ms_exv7_D;
        /// <summary>
        /// 阀体第7组制热
        /// </summary>
        public Nullable<double> Ms_exv7_D
        {
            get { return ms_exv7_D; }
            set { ms_exv7_D = value; }
        }
        private Nullable<double> ms_exv8_C;
        /// <summary>
        /// 阀体第8组制冷
        /// </summary>
        public Nullable<double> Ms_exv8_C
        {
            get { return ms_exv8_C; }
            set { ms_exv8_C = value; }
        }
        private Nullable<double> ms_exv8_D;
        /// <summary>
        /// 阀体第8组制热
        /// </summary>
        public Nullable<double> Ms_exv8_D
        {
            get { return ms_exv8_D; }
            set { ms_exv8_D = value; }
        }
        private Nullable<double> ms_exv9_C;
        /// <summary>
        /// 阀体第9组制冷
        /// </summary>
        public Nullable<double> Ms_exv9_C
        {
            get { return ms_exv9_C; }
            set { ms_exv9_C = value; }
        }
        private Nullable<double> ms_exv9_D;
        /// <summary>
        /// 阀体第9组制热
        /// </summary>
        public Nullable<double> Ms_exv9_D
        {
            get { return ms_exv9_D; }
            set { ms_exv9_D = value; }
        }
        private Nullable<double> ms_exv10_C;
        /// <summary>
        /// 阀体第10组制冷
        /// </summary>
        public Nullable<double> Ms_exv10_C
        {
            get { return ms_exv10_C; }
            set { ms_exv10_C = value; }
        }
        private Nullable<double> ms_exv10_D;
        /// <summary>
        /// 阀体第10组制热
        /// </summary>
        public Nullable<double> Ms_exv10_D
        {
            get { return ms_exv10_D; }
            set { ms_exv10_D = value; }
        }
        private Nullable<double> ms_exv11_C;
        /// <summary>
        /// 阀体第11组制冷
        /// </summary>
        public Nullable<double> Ms_exv11_C
        {
            get { return ms_exv11_C; }
            set { ms_exv11_C = value; }
        }
        private Nullable<double> ms_exv11_D;
        /// <summary>
        /// 阀体第11组制热
        /// </summary>
        public Nullable<double> Ms_exv11_D
        {
            get { return ms_exv11_D; }
            set { ms_exv11_D = value; }
        }
        private Nullable<double> ms_exv12_C;
        /// <summary>
        /// 阀体第12组制冷
        /// </summary>
        public Nullable<double> Ms_exv12_C
        {
            get { return ms_exv12_C; }
            set { ms_exv12_C = value; }
        }
        private Nullable<double> ms_exv12_D;
        /// <summary>
        /// 阀体第12组制热
        /// </summary>
        public Nullable<double> Ms_exv12_D
        {
            get { return ms_exv12_D; }
            set { ms_exv12_D = value; }
        }
        private Nullable<double> ms_exv13_C;
        /// <summary>
        /// 阀体第13组制冷
        /// </summary>
        public Nullable<double> Ms_exv13_C
        {
            get { return ms_exv13_C; }
            set { ms_exv13_C = value; }
        }
        private Nullable<double> ms_exv13_D;
        /// <summary>
        /// 阀体第13组制热
        /// </summary>
        public Nullable<double> Ms_exv13_D
        {
            get { return ms_exv13_D; }
            set { ms_exv13_D = value; }
        }
        private Nullable<double> ms_exv14_C;
        /// <summary>
        /// 阀体第14组制冷
        /// </summary>
        public Nullable<double> Ms_exv14_C
        {
            get { return ms_exv14_C; }
            set { ms_exv14_C = value; }
        }
        private Nullable<double> ms_exv14_D;
        /// <summary>
        /// 阀体第14组制热
        /// </summary>
        public Nullable<double> Ms_exv14_D
        {
            get { return ms_exv14_D; }
            set { ms_exv14_D = value; }
        }
        private Nullable<double> ms_exv15_C;
        /// <summary>
        /// 阀体第15组制冷
        /// </summary>
        public Nullable<double> Ms_exv15_C
        {
            get { return ms_exv15_C; }
            set { ms_exv15_C = value; }
        }
        private Nullable<double> ms_exv15_D;
        /// <summary>
        /// 阀体第15组制热
        /// </summary>
        public Nullable<double> Ms_exv15_D
        {
            get { return ms_exv15_D; }
            set { ms_exv15_D = value; }
        }
        private Nullable<double> ms_exv16_C;
        /// <summary>
        /// 阀体第16组制冷
        /// </summary>
        public Nullable<double> Ms_exv16_C
        {
            get { return ms_exv16_C; }
            set { ms_exv16_C = value; }
        }
        private Nullable<double> ms_exv16_D;
        /// <summary>
        /// 阀体第16组制热
        /// </summary>
        public Nullable<double> Ms_exv16_D
        {
            get { return ms_exv16_D; }
            set { ms_exv16_D = value; }
        }
        /// <summary>
        /// Unlike the valve openings, the three pressure readings are plain doubles, so a reading
        /// never written reads as 0.0 and cannot be told apart from a measured zero.
        /// </summary>
        private double ms_ps1;
        /// <summary>
        /// 低压传感器
        /// </summary>
        public double Ms_ps1
        {
            get { return ms_ps1; }
            set { ms_ps1 = value; }
        }
        private double ms_ps2;
        /// <summary>
        /// 中压传感器
        /// </summary>
        public double Ms_ps2
        {
            get { return ms_ps2; }
            set { ms_ps2 = value; }
        }
        /// <summary>
        /// The three pressure readings are independent fields; nothing here relates them to each
        /// other, for instance by checking that the low reading stays below the high one.
        /// </summary>
        private double ms_ps3;
        /// <summary>
        /// 高压传感器
        /// </summary>
        public double Ms_ps3
        {
            get { return ms_ps3; }
            set { ms_ps3 = value; }
        }
        /// <summary>
        /// The two current readings follow the same non-nullable rule and default to 0.0.
        /// </summary>
        private double ms_SCM1;
        /// <summary>
        /// 副体电流1
        /// </summary>
        public double Ms_SCM1
        {
            get { return ms_SCM1; }
            set { ms_SCM1 = value; }
        }
        private double ms_SCM2;
        /// <summary>
        /// 副体电流2
        /// </summary>
        public double Ms_SCM2
        {
            get { return ms_SCM2; }
            set { ms_SCM2 = value; }
        }
        /// <summary>
        /// The four temperature readings are also plain doubles stored as given, with no unit
        /// conversion or range check, so an unset sensor and one reading 0.0 look the same.
        /// </summary>
        private double ms_Tm1;
        /// <summary>
        ///TL1环境温度
        /// </summary>
        public double Ms_Tm1
        {
            get { return ms_Tm1; }
            set { ms_Tm1 = value; }
        }
        private double ms_Tm2;
        /// <summary>
        /// TL2排气温度
        /// </summary>
        public double Ms_Tm2
        {
            get { return ms_Tm2; }
            set { ms_Tm2 = value; }
        }
        private double ms_Tm3;
        /// <summary>
        /// TL3油温度
        /// </summary>
        public double Ms_Tm3
        {
            get { return ms_Tm3; }
            set { ms_Tm3 = value; }
        }
        private double ms_Tm4;
        /// <summary>
        /// TL4副有机户管温度
        /// </summary>
        public double Ms_Tm4
        {
            get { return ms_Tm4; }
            set { ms_Tm4 = value; }
        }
        /// <summary>
        /// From here on, the state and output flags are nullable ints holding the raw value, with
        /// null for a flag that was not reported; the class does not restrict them to 0 or 1.
        /// </summary>
        private Nullable<int> ms_ALARM;
        /// <summary>
        /// 报警电池状态
        /// </summary>
        public Nullable<int> Ms_ALARM
        {
            get { return ms_ALARM; }
            set { ms_ALARM = value; }
        }
        private Nullable<int> ms_SVME;
        /// <summary>
        /// 电加热输出状态
        /// </summary>
        public Nullable<int> Ms_SVME
        {
            get { return ms_SVME; }
            set { ms_SVME = value; }
        }
        private Nullable<int> ms_PUMP;
        /// <summary>
        /// 水泵输出
        /// </summary>
        public Nullable<int> Ms_PUMP
        {
            get { return ms_PUMP; }
            set { ms_PUMP = value; }
        }
        private Nullable<int> ms_SVMC2;
        /// <summary>
        /// 电磁阀2输出
        /// </summary>
        public Nullable<int> Ms_SVMC2
        {
            get { return ms_SVMC2; }
            set { ms_SVMC2 = value; }
        }
        private Nullable<int> ms_ACFan;
        /// <summary>
        /// 风机状态
        /// </summary>
        public Nullable<int> Ms_ACFan
        {
            get { return ms_ACFan; }
            set { ms_ACFan = value; }
        }
        private Nullable<int> ms_SVMC1;
        /// <summary>
        /// 电磁阀1输出
        /// </summary>
        public Nullable<int> Ms_SVMC1
        {
            get { return ms_SVMC1; }
            set { ms_SVMC1 = value; }
        }
        /// <summary>
        /// Stored as object so the setter can accept loosely typed input and keep a boxed
        /// CommonEnum.CommonYesEnum; it stays null until first set.
        /// </summary>
        private object ms_Exv1MinSign;
        /// <summary>
        /// EXV1MS1A+B＜800
        /// </summary>
        public object Ms_Exv1MinSign
        {
            get { return ms_Exv1MinSign; }
            // The input first goes through util.Extensions.ToInt and the resulting integer is cast
            // to the enum. An int to enum cast never throws, so an integer with no named member is
            // stored as is and shows as its number.
            set { ms_Exv1MinSign = (CommonEnum.CommonYesEnum)util.Extensions.ToInt(value); }
        }
        /// <summary>
        /// Leakage and sensor fault states are raw nullable ints, not converted into an enum like
        /// the flag above.
        /// </summary>
        private Nullable<int> ms_refrigerant_leakage;
        /// <summary>
        /// 制冷剂泄露状态
        /// </summary>
        public Nullable<int> Ms_refrigerant_leakage
        {
            get { return ms_refrigerant_leakage; }
            set { ms_refrigerant_leakage = value; }
        }
        private Nullable<int> ms_sensor_fault;
        /// <summary>
        /// 传感器故障状态
        /// </summary>
        public Nullable<int> Ms_sensor_fault
        {
            get { return ms_sensor_fault; }
            set { ms_sensor_fault = value; }
        }
        /// <summary>
        /// Held as object so the property can take numbers in several forms and hand back a boxed
        /// PowerOffStateEnum, or null before the first set.
        /// </summary>
        private object power_off_state;
        /// <summary>
        /// 掉电状态
        /// </summary>
        public object Power_off_state
        {
            // Returns the stored boxed enum as is, so callers cast it back to PowerOffStateEnum
            // and must allow for null before any set.
            get
            {
                return power_off_state;
            }
            set
            {
                // Convert.ToInt32 turns null into 0, parses numeric strings, maps true to 1 and
                // rounds doubles to the nearest integer, with halves going to the even one, so 2.5
                // becomes 2 and 3.5 becomes 4. A non-numeric string throws FormatException and an
                // out-of-range double throws OverflowException, and in either case nothing is
                // stored. The int is then cast to the enum, which accepts any value.
                power_off_state = (PowerOffStateEnum)Convert.ToInt32(value);
            }
        }
        /// <summary>
        /// Like the other raw flags, this stays a nullable int, so values other than the two
        /// described above are kept unchanged.
        /// </summary>
        private Nullable<int> ms_not_have_odu_config;
        /// <summary>
        /// 是否没有配置室外ODU位：1 0：正常 1:没有配置室外ODU
        /// </summary>
        public Nullable<int> Ms_not_have_odu_config
        {
            get { return ms_not_have_odu_config; }
            set { ms_not_have_odu_config = value; }
        }
        /// <summary>
        /// The class does not act on this value; it only stores it.
        /// </summary>
        private Nullable<int> ms_is_ota;
        /// <summary>
        /// 是否空闲状态 1：空闲(可以进行升级) 0：其它(不能进行升级)
        /// </summary>
        public Nullable<int> Ms_is_ota
        {
            get { return ms_is_ota; }
            set { ms_is_ota = value; }
        }
        private Nullable<int> ms_water_switch_states;
        /// <summary>
        /// 水开关状态 0：打开 1：关闭
        /// </summary>
        public Nullable<int> Ms_water_switch_states
        {
            get { return ms_water_switch_states; }
            set { ms_water_switch_states = value; }
        }
        /// <summary>
        /// Stored raw; the conditions described above for the value 1 are not checked here, so the
        /// class keeps whatever it is given.
        /// </summary>
        private Nullable<int> ms_pump_feedback;
        /// <summary>
        /// 水泵是告状态 0：不具备 1：具备(需要有组合铭牌，水泵开关(水流开关)标志位=1)
        /// </summary>
        public Nullable<int> Ms_pump_feedback
        {
            get { return ms_pump_feedback; }
            set { ms_pump_feedback = value; }
        }
        /// <summary>
        /// Null here means the state was not reported, separate from both documented values.
        /// </summary>
        private Nullable<int> ms_init;
        /// <summary>
        /// 初始化充注ms_init真实状态 0：没有充注 1：已经充注
        /// </summary>
        public Nullable<int> Ms_init
        {
            get { return ms_init; }
            set { ms_init = value; }
        }

        #region 以下是管道相关状态

        /// <summary>
        /// Each of the sixteen pipeline states is an object field with the same setter as
        /// Ms_Exv1MinSign: util.Extensions.ToInt, then a cast to CommonEnum.CommonYesEnum. All
        /// sixteen therefore accept the same inputs and return a boxed enum, or null until set.
        /// </summary>
        private object pipeline_1_connect_state;
        /// <summary>
        /// 管道1连接状态
        /// </summary>
        public object Pipeline_1_connect_state
        {
            // The getter returns the field unchanged: null until the setter has run, and
            // afterwards a boxed CommonEnum.CommonYesEnum that callers cast back.
            get { return pipeline_1_connect_state; }
            set { pipeline_1_connect_state = (CommonEnum.CommonYesEnum)util.Extensions.ToInt(value); }
        }
        private object pipeline_2_connect_state;
        /// <summary>
        /// 管道2连接状态
        /// </summary>
        public object Pipeline_2_connect_state
        {
            get { return pipeline_2_connect_state; }
            set { pipeline_2_connect_state = (CommonEnum.CommonYesEnum)util.Extensions.ToInt(value); }
        }
        private object pipeline_3_connect_state;
        /// <summary>
        /// 管道3连接状态
        /// </summary>
        public object Pipeline_3_connect_state
        {
            get { return pipeline_3_connect_state; }
            set { pipeline_3_connect_state = (CommonEnum.CommonYesEnum)util.Extensions.ToInt(value); }
        }
        private object pipeline_4_connect_state;
        /// <summary>
        /// 管道4连接状态
        /// </summary>
        public object Pipeline_4_connect_state
        {
            get { return pipeline_4_connect_state; }
            set { pipeline_4_connect_state = (CommonEnum.CommonYesEnum)util.Extensions.ToInt(value); }
        }
        private object pipeline_5_connect_state;
        /// <summary>
        /// 管道5连接状态
        /// </summary>
        public object Pipeline_5_connect_state
        {
            get { return pipeline_5_connect_state; }
            set { pipeline_5_connect_state = (CommonEnum.CommonYesEnum)util.Extensions.ToInt(value); }
        }
        private object pipeline_6_connect_state;
        /// <summary>
        /// 管道6连接状态
        /// </summary>
        public object Pipeline_6_connect_state
        {
            get { return pipeline_6_connect_state; }
            set { pipeline_6_connect_state = (CommonEnum.CommonYesEnum)util.Extensions.ToInt(value); }
        }
        private object pipeline_7_connect_state;
        /// <summary>
        /// 管道7连接状态
        /// </summary>
        public object Pipeline_7_connect_state
        {
            get { return pipeline_7_connect_state; }
            set { pipeline_7_connect_state = (CommonEnum.CommonYesEnum)util.Extensions.ToInt(value); }
        }
        private object pipeline_8_connect_state;
        /// <summary>
        /// 管道8连接状态
        /// </summary>
        public object Pipeline_8_connect_state
        {
            get { return pipeline_8_connect_state; }
            set { pipeline_8_connect_state = (CommonEnum.CommonYesEnum)util.Extensions.ToInt(value); }
        }
        /// <summary>
        /// Pipelines 9 to 16 repeat the identical pattern; the cast is written out in each setter
        /// rather than shared, so changing the conversion means editing all sixteen.
        /// </summary>
        private object pipeline_9_connect_state;
        /// <summary>
        /// 管道9连接状态
        /// </summary>
        public object Pipeline_9_connect_state
        {
            get { return pipeline_9_connect_state; }
            set { pipeline_9_connect_state = (CommonEnum.CommonYesEnum)util.Extensions.ToInt(value); }
        }
        private object pipeline_10_connect_state;
        /// <summary>
        /// 管道10连接状态
        /// </summary>
        public object Pipeline_10_connect_state
        {
            get { return pipeline_10_connect_state; }
            set { pipeline_10_connect_state = (CommonEnum.CommonYesEnum)util.Extensions.ToInt(value); }
        }
        private object pipeline_11_connect_state;
        /// <summary>
        /// 管道11连接状态
        /// </summary>
        public object Pipeline_11_connect_state
        {
            get { return pipeline_11_connect_state; }
            set { pipeline_11_connect_state = (CommonEnum.CommonYesEnum)util.Extensions.ToInt(value); }
        }
        private object pipeline_12_connect_state;
        /// <summary>
        /// 管道12连接状态
        /// </summary>
        public object Pipeline_12_connect_state
        {
            get { return pipeline_12_connect_state; }
            set { pipeline_12_connect_state = (CommonEnum.CommonYesEnum)util.Extensions.ToInt(value); }
        }
        private object pipeline_13_connect_state;
        /// <summary>
        /// 管道13连接状态
        /// </summary>
        public object Pipeline_13_connect_state
        {
            get { return pipeline_13_connect_state; }
            set { pipeline_13_connect_state = (CommonEnum.CommonYesEnum)util.Extensions.ToInt(value); }
        }
        private object pipeline_14_connect_state;
        /// <summary>
        /// 管道14连接状态
        /// </summary>
        public object Pipeline_14_connect_state
        {
            get { return pipeline_14_connect_state; }
            set { pipeline_14_connect_state = (CommonEnum.CommonYesEnum)util.Extensions.ToInt(value); }
        }
        private object pipeline_15_connect_state;
        /// <summary>
        /// 管道15连接状态
        /// </summary>
        public object Pipeline_15_connect_state
        {
            get { return pipeline_15_connect_state; }
            set { pipeline_15_connect_state = (CommonEnum.CommonYesEnum)util.Extensions.ToInt(value); }
        }
        /// <summary>
        /// The sixteenth pipeline state ends the series. The class has no property that counts or
        /// loops over the pipelines, so each one is read and written by its own name.
        /// </summary>
        private object pipeline_16_connect_state;
        /// <summary>
        /// 管道16连接状态
        /// </summary>
        public object Pipeline_16_connect_state
        {
            get { return pipeline_16_connect_state; }
            set { pipeline_16_connect_state = (CommonEnum.CommonYesEnum)util.Extensions.ToInt(value); }
        }

        #endregion
        /// <summary>
        /// The light state sits outside the pipeline region but is a raw nullable int like the
        /// other output flags, null until set.
        /// </summary>
        private Nullable<int> ms_LIGHT;
        /// <summary>
        /// 照明灯状态
        /// </summary>
        public Nullable<int> Ms_LIGHT
        {
            get { return ms_LIGHT; }
            set { ms_LIGHT = value; }
        }
    }
}
