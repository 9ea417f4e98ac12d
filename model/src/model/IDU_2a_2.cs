/*
 * Carries one page of live readings for a fresh-air indoor unit: the common address and paging
 * header, then capacity, power, valve, airflow, pressure and speed readings. A coefficient, a
 * computed power and four longest on and standby times within 15-minute windows, for cooling and
 * heating, follow. Watts, pascals and RPM are nullable ints, while percentages, Cv values,
 * enthalpy, the coefficient and the durations are nullable doubles. Every field is null until
 * assigned, and nothing here computes one reading from another.
 */
namespace model
{

    public class IDU_2a_2 : BaseEntity
    {
        private int? target_device_address;
        /// <summary>
        ///  目标设备地址
        /// </summary>
        public int? Target_device_address
        {
            get => target_device_address;
            set => target_device_address = value;
        }
        private int? target_system_address;
        /// <summary>
        /// 目标系统地址
        /// </summary>
        public int? Target_system_address
        {
            get => target_system_address;
            set => target_system_address = value;
        }
        private int? target_device_type;
        /// <summary>
        /// 目标设备类型
        /// </summary>
        public int? Target_device_type
        {
            get => target_device_type;
            set => target_device_type = value;
        }
        /// <summary>
        /// Double underscore as in IDU_2a_0, unlike the single-underscore name in FullHeat_IDU_2f_0
        /// and SYS_2b; code using the property name must match it.
        /// </summary>
        private int? original__device_address;
        /// <summary>
        /// 原始设备地址
        /// </summary>
        public int? Original__device_address
        {
            get => original__device_address;
            set => original__device_address = value;
        }
        private int? original_system_address;
        /// <summary>
        /// 原始系统地址
        /// </summary>
        public int? Original_system_address
        {
            get => original_system_address;
            set => original_system_address = value;
        }
        private int? original_device_type;
        /// <summary>
        /// 原始设备类型
        /// </summary>
        public int? Original_device_type
        {
            get => original_device_type;
            set => original_device_type = value;
        }
        private int? page_length;
        /// <summary>
        /// 本页数据长度
        /// </summary>
        public int? Page_length
        {
            get => page_length;
            set => page_length = value;
        }
        private int? parameter_page;
        /// <summary>
        /// 本页页码
        /// </summary>
        public int? Parameter_page
        {
            get => parameter_page;
            set => parameter_page = value;
        }

        #region 换热器容量
        /// <summary>
        /// Capacity in watts and the percentage at p1 are separate fields; this class stores the
        /// percentage it is given and does not derive it from power consumption.
        /// </summary>
        private int? heat_exchanger_volume;

        /// <summary>
        /// p0：新风单元：换热器换算容量(W)
        /// </summary>
        public int? Heat_exchanger_volume
        {
            get => heat_exchanger_volume;
            set => heat_exchanger_volume = value;
        }
        #endregion
        #region 换热器容量%
        private int? heat_exchanger_value;

        /// <summary>
        /// p1：新风单元：换热器容量%（据机组消耗功率计算）
        /// </summary>
        public int? Heat_exchanger_value
        {
            get => heat_exchanger_value;
            set => heat_exchanger_value = value;
        }
        #endregion
        #region 实时风机功率
        private int? real_time_fan_power;

        /// <summary>
        /// p2:风机实时功率(W)
        /// </summary>
        public int? Real_time_fan_power
        {
            get => real_time_fan_power;
            set => real_time_fan_power = value;
        }
        #endregion
        #region 电子膨胀阀CV值
        /// <summary>
        /// The Cv value and its maximum at p7 are stored apart; no ratio between them is computed
        /// or checked here.
        /// </summary>
        private double? electronic_exv_cv;
        /// <summary>
        /// p3:电子膨胀阀CV
        /// </summary>
        public double? Electronic_exv_cv
        {
            get => electronic_exv_cv;
            set => electronic_exv_cv=value;
        }
        #endregion
        #region 实时电加热功率
        private int? electronic_heat_power;
        /// <summary>
        /// p4:电加热实时功率(W)
        /// </summary>
        public int? Electronic_heat_power
        {
            get => electronic_heat_power;
            set => electronic_heat_power = value;
        }
        #endregion
        #region 功率消耗百分比
        /// <summary>
        /// No property here holds p6, so the index goes straight from p5 to p7.
        /// </summary>
        private double? power_consum_percent;
        /// <summary>
        /// p5:功率消耗%
        /// </summary>
        public double? Power_consum_percent
        {
            get => power_consum_percent;
            set => power_consum_percent=value;
        }
        #endregion
        #region 电子膨胀阀CV值最大值
        private double? electronic_exv_cv_max;
        /// <summary>
        /// p7:电子膨胀阀Cv最大值
        /// </summary>
        public double? Electronic_exv_cv_max
        {
            get => electronic_exv_cv_max;
            set => electronic_exv_cv_max=value;
        }
        #endregion
        #region 新风内机焓值
        private double? idu_enthalpy;
        /// <summary>
        /// p8:新风内机焓值（kJ/kg）
        /// </summary>
        public double? Idu_enthalpy
        {
            get => idu_enthalpy;
            set => idu_enthalpy=value;
        }
        #endregion
        #region 当前静压
        /// <summary>
        /// Current static pressure and the added static pressure further down are separate Pa
        /// readings; nothing sums or compares them.
        /// </summary>
        private int? current_static_pressure;
        /// <summary>
        /// p9:新风当前静压(Pa)
        /// </summary>
        public int? Current_static_pressure
        {
            get => current_static_pressure;
            set => current_static_pressure=value;
        }
        #endregion
        #region 转速
        private int? rotate_speed;
        /// <summary>
        /// p10：风机实时转速（RPM）
        /// </summary>
        public int? Rotate_speed 
        { 
            get => rotate_speed; 
            set => rotate_speed=value;
        }
        #endregion
        #region 风量百分比
        /// <summary>
        /// Airflow percentage and maximum airflow are kept as two doubles; nothing here converts
        /// one into the other.
        /// </summary>
        private double? air_volume_percentage;
        /// <summary>
        /// p11：新风单元风量%
        /// </summary>
        public double? Air_volume_percentage
        {
            get => air_volume_percentage; 
            set => air_volume_percentage=value;
        }
        #endregion
        #region 风量最大值
        private double? air_volume_max;
        /// <summary>
        /// p12：新风单元风量最大值(m3/h)
        /// </summary>
        public double? Air_volume_max 
        { 
            get => air_volume_max; 
            set => air_volume_max=value;
        }
        #endregion
        #region 增加静压
        private int? increases_static_pressure;
        /// <summary>
        /// p13：增加静压（Pa）
        /// </summary>
        public int? Increases_static_pressure
        {
            get => increases_static_pressure;
            set => increases_static_pressure= value;
        }
        #endregion

        #region ka系数 
        /// <summary>
        /// The indices jump here from p13 to P48 and then to p55; a value at any other index has no
        /// property to land in.
        /// </summary>
        private double? ka;

        /// <summary>
        /// P48-ka系数
        /// </summary>
        public double? Ka
        {
            get
            {
                return ka;
            }
            set => ka=value;
        }
        #endregion
        #region 内机计算功率
        private double? idu_computer_power;

        /// <summary>
        /// p55:内机计算功率
        /// </summary>
        public double? Idu_computer_power
        {
            get => idu_computer_power;
            set => idu_computer_power =value;
        }
        #endregion


        #region 制冷15分钟内最长开机时长
        /// <summary>
        /// These four duration fields have no p-index in their doc comments and hold doubles;
        /// nothing in this class fixes their unit.
        /// </summary>
        private double? idu_cool_power_on_duration;

        /// <summary>
        /// 制冷15分钟内最长开机时长
        /// </summary>
        public double? Idu_cool_power_on_duration
        {
            get => idu_cool_power_on_duration;
            set => idu_cool_power_on_duration=value;
        }
        #endregion
        #region 制冷15分钟内最长待机时长
        private double? idu_cool_downtime_duration;
        /// <summary>
        /// 制冷15分钟内最长待机时长
        /// </summary>
        public double? Idu_cool_downtime_duration
        {
            get => idu_cool_downtime_duration;
            set => idu_cool_downtime_duration=value;
        }
        #endregion
        #region 制热15分钟内最长开机时长
        private double? idu_heat_power_on_duration;

        /// <summary>
        /// 制热15分钟内最长开机时长
        /// </summary>
        public double? Idu_heat_power_on_duration
        {
            get => idu_heat_power_on_duration;
            set => idu_heat_power_on_duration=value;
        }
        #endregion
        #region 制热15分钟内最长待机时长
        private double? idu_heat_downtime_duration;

        /// <summary>
        /// 制热15分钟内最长待机时长
        /// </summary>
        public double? Idu_heat_downtime_duration
        {
            get => idu_heat_downtime_duration;
            set => idu_heat_downtime_duration=value;
        }
        #endregion

    }
}
