/*
 * Holds one timestamped sample of an indoor unit's readings, mode codes and on/off-style values,
 * all nullable, with no logic. Flags are stored as Int32? rather than Boolean?, so their meaning
 * rests on the integer codes readers compare against, not on this class. Several members also
 * appear on OduInformation: System_teMin, System_tes, System_run_mode, System_special_mode,
 * System_backup and Compressor_start_signal. Each object keeps its own copy, and nothing keeps the
 * two in step.
 */
using System;

namespace diagnosis_analysis.model
{
    public class IduInformation
    {
        //设备地址
        private Int32? iduAddress;
        /// <summary>
        /// IduAddress is the only identifying member, and nothing enforces that it is unique.
        /// Samples of the same unit taken at different times share it and differ only by TimeStamp.
        /// </summary>
        public Int32? IduAddress
        {
            get { return iduAddress; }
            set { iduAddress = value; }
        }
        //室内机T1
        private Double? indoor_temp_t1;
        /// <summary>
        /// Lifted comparisons on Double? return false when either side is null. With Indoor_temp_t1
        /// unset, both `Indoor_temp_t1 &gt; Idu_set_temp` and `Indoor_temp_t1 &lt;= Idu_set_temp`
        /// are false, so a missing reading fails every threshold test instead of raising an error.
        /// </summary>
        public Double? Indoor_temp_t1
        {
            get { return indoor_temp_t1; }
            set { indoor_temp_t1 = value; }
        }

        //室内机T2
        private Double? indoor_temp_t2;
        /// <summary>
        /// T2, T2a and T2b are separate readings. A difference such as Indoor_temp_t2b -
        /// Indoor_temp_t2a yields null, not zero, when either value is missing.
        /// </summary>
        public Double? Indoor_temp_t2
        {
            get { return indoor_temp_t2; }
            set { indoor_temp_t2 = value; }
        }

        //室内机T2b
        private Double? indoor_temp_t2b;
        public Double? Indoor_temp_t2b
        {
            get { return indoor_temp_t2b; }
            set { indoor_temp_t2b = value; }
        }

        //室内机T2a
        private Double? indoor_temp_t2a;
        public Double? Indoor_temp_t2a
        {
            get { return indoor_temp_t2a; }
            set { indoor_temp_t2a = value; }
        }
        //系统的最低蒸发温度
        private Double? system_teMin;
        public Double? System_teMin
        {
            get { return system_teMin; }
            set { system_teMin = value; }
        }

        //室内机工作模式
        private Int32? idu_run_mode;
        /// <summary>
        /// Mode codes are plain Int32?, and this class keeps no list of valid values. Idu_run_mode
        /// and System_run_mode can disagree within one sample.
        /// </summary>
        public Int32? Idu_run_mode
        {
            get { return idu_run_mode; }
            set { idu_run_mode = value; }
        }

        //系统工作模式
        private Int32? system_run_mode;
        public Int32? System_run_mode
        {
            get { return system_run_mode; }
            set { system_run_mode = value; }
        }

        //室内机电子膨胀阀
        private Double? electronic_ex;
        public Double? Electronic_ex
        {
            get { return electronic_ex; }
            set { electronic_ex = value; }
        }

        //室内机风门开度比
        private Int32? idu_air_damper;
        public Int32? Idu_air_damper
        {
            get { return idu_air_damper; }
            set { idu_air_damper = value; }
        }

        //室内机风门开度比锁定状态
        private Int32? idu_air_damper_lock;
        public Int32? Idu_air_damper_lock
        {
            get { return idu_air_damper_lock; }
            set { idu_air_damper_lock = value; }
        }

        //室内机静压
        private Int32? idu_static_pressure;
        public Int32? Idu_static_pressure
        {
            get { return idu_static_pressure; }
            set { idu_static_pressure = value; }
        }

        //室内机是否受堵
        private Int32? idu_blocking_situation;
        public Int32? Idu_blocking_situation 
        {
            get { return idu_blocking_situation; }
            set { idu_blocking_situation = value; }
        }

        //室内机设定温度
        private Double? idu_set_temp;
        public Double? Idu_set_temp
        {
            get { return idu_set_temp; }
            set { idu_set_temp = value; }
        }

        //室内机是否在请求使用
        private Int32? idu_need_power;
        public Int32? Idu_need_power
        {
            get { return idu_need_power; }
            set { idu_need_power = value; }
        }

        //室内机状态码
        private String idu_fault;
        /// <summary>
        /// The fault code is kept as text, not a number, so == comparisons against it are ordinal
        /// and case-sensitive.
        /// </summary>
        public String Idu_fault
        {
            get { return idu_fault; }
            set { idu_fault = value; }
        }
        //是高风量
        private Int32? is_run_high_air_damper;
        public Int32? Is_run_high_air_damper
        {
            get { return is_run_high_air_damper; }
            set { is_run_high_air_damper = value; }
        }

        //机组运行状态
        private Int32? idu_onoff;
        /// <summary>
        /// Idu_onoff, Idu_need_power and Is_run_high_air_damper are Int32?, so values other than 0
        /// and 1 can be stored. The reader's comparison decides how such values are treated.
        /// </summary>
        public Int32? Idu_onoff
        {
            get { return idu_onoff; }
            set { idu_onoff = value; }
        }

        //室内过热度
        private Double? indoor_sh;
        public Double? Indoor_sh
        {
            get { return indoor_sh; }
            set { indoor_sh = value; }
        }

       
        //室内机主控实测温度
        private Double? controller_temp_t1;
        public Double? Controller_temp_t1
        {
            get { return controller_temp_t1; }
            set { controller_temp_t1 = value; }
        }

        //室内机模式冲突
        private Int32? indoor_runMode_conflict;
        public Int32? Indoor_runMode_conflict
        {
            get { return indoor_runMode_conflict; }
            set { indoor_runMode_conflict = value; }
        }
        //系统的最高蒸发温度
        private Double? system_tes;
        public Double? System_tes
        {
            get { return system_tes; }
            set { system_tes = value; }
        }

        //室内机压缩机1运行启动
        private Int32? compressor_start_signal;
        public Int32? Compressor_start_signal
        {
            get { return compressor_start_signal; }
            set { compressor_start_signal = value; }
        }

        //备机信号
        private Int32? system_backup;
        public Int32? System_backup
        {
            get { return system_backup; }
            set { system_backup = value; }
        }

        //系统特殊模式
        private Int32? system_special_mode;
        public Int32? System_special_mode
        {
            get { return system_special_mode; }
            set { system_special_mode = value; }
        }

        //系统最高冷凝温度
        private Double? system_tcMax;
        public Double? System_tcMax
        {
            get { return system_tcMax; }
            set { system_tcMax = value; }
        }

        private Int32? isEco;
        /// <summary>
        /// Declared as int? while its field uses Int32?; both name the same type.
        /// </summary>
        public int? IsEco
        {
            get { return isEco; }
            set { isEco = value; }
        }

        //实际发生时间
        private DateTime? timeStamp;
        /// <summary>
        /// When ordered with Comparer&lt;DateTime?&gt;.Default, a sample without a time keeps null
        /// and sorts before every dated sample.
        /// </summary>
        public DateTime? TimeStamp
        {
            get { return timeStamp; }
            set { timeStamp = value; }
        }
    }
}
