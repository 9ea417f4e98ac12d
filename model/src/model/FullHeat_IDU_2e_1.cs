/*
 * Holds one IDU parameter record as a flat set of nullable values. The values cover target and
 * original addressing, page bookkeeping, capability flags, temperature limits and offsets, locks,
 * linkage, fan and sensor options, and I/O control points. No field has an initializer, so every
 * value starts null, and null is the only marker for a setting that was never filled. Numeric
 * settings are Int32? or Double?. The object-typed settings cast the incoming value to an enum
 * type on set, so a reader gets that enum back boxed as object, and a value the cast rejects makes
 * the setter throw. No setter checks a range or a related value, so any consistency between paired
 * settings is left to the code that fills the object.
 */
using System;
using util;

namespace model
{
    /// <summary>
    /// Adds only storage to BaseEntity: no constructor, methods or validation. A fresh instance
    /// reports null for every property until something assigns it.
    /// </summary>
    public class FullHeat_IDU_2e_1 : BaseEntity
    {

        /// <summary>
        /// 目标设备地址
        /// </summary>
        private Int32? target_device_address;

        /// <summary>
        /// Pass-through with no range check. A negative or oversized number is kept exactly as
        /// given, and null stays distinct from 0, which is an ordinary storable value here.
        /// </summary>
        public Int32? Target_device_address
        {
            get { return target_device_address; }
            set { target_device_address = value; }
        }

        /// <summary>
        /// 目标系统地址
        /// </summary>
        private Int32? target_system_address;

        /// <summary>
        /// Stored independently of Target_device_address and Target_device_type. Setting one of the
        /// three never clears or adjusts the other two.
        /// </summary>
        public Int32? Target_system_address
        {
            get { return target_system_address; }
            set { target_system_address = value; }
        }



        /// <summary>
        /// 目标设备类型
        /// </summary>
        private Int32? target_device_type;

        /// <summary>
        /// Kept as a raw Int32? code rather than an enum. Unlike the object-typed flags further
        /// down, no cast runs on set, so any integer is accepted.
        /// </summary>
        public Int32? Target_device_type
        {
            get { return target_device_type; }
            set { target_device_type = value; }
        }




        /// <summary>
        /// 原始设备地址
        /// </summary>
        private Int32? original_device_address;

        /// <summary>
        /// The original triple matches the target triple in shape only. Nothing in the class
        /// copies, swaps or compares source and target values, so building one record from another
        /// means moving each value over explicitly.
        /// </summary>
        public Int32? Original_device_address
        {
            get { return original_device_address; }
            set { original_device_address = value; }
        }

        /// <summary>
        /// 原始系统地址
        /// </summary>
        private Int32? original_system_address;

        /// <summary>
        /// Same storage rule as Target_system_address: any Int32 or null, kept verbatim.
        /// </summary>
        public Int32? Original_system_address
        {
            get { return original_system_address; }
            set { original_system_address = value; }
        }

        /// <summary>
        /// 原始设备类型
        /// </summary>
        private Int32? original_device_type;

        /// <summary>
        /// Raw type code, stored apart from Target_device_type with no link between them.
        /// </summary>
        public Int32? Original_device_type
        {
            get { return original_device_type; }
            set { original_device_type = value; }
        }


        /// <summary>
        /// 本页数据长度
        /// </summary>
        private Int32? page_length;

        /// <summary>
        /// Not computed from the properties that are filled. It stays null, or keeps its last
        /// assigned number, however many other values are set afterwards.
        /// </summary>
        public Int32? Page_length
        {
            get { return page_length; }
            set { page_length = value; }
        }




        /// <summary>
        /// 参数页
        /// </summary>
        private Int32? parameter_page;

        /// <summary>
        /// Only stored. No other property here is keyed by it, so the object holds values for every
        /// page side by side.
        /// </summary>
        public Int32? Parameter_page
        {
            get { return parameter_page; }
            set { parameter_page = value; }
        }


        /// <summary>
        /// IDU模式支持
        /// </summary>
        private Int32? idu_mode_support;

        /// <summary>
        /// Kept apart from the six Is_support_* flags that follow. Neither side is derived from the
        /// other, so changing this code leaves those flags untouched, and the reverse is also true.
        /// </summary>
        public Int32? Idu_mode_support
        {
            get { return idu_mode_support; }
            set { idu_mode_support = value; }
        }


        /// <summary>
        /// 是否支持排风
        /// </summary>
        private object is_support_exhaust_air;

        /// <summary>
        /// Object-typed flag. The setter casts the incoming object to CommonEnum.CommonYesEnum
        /// before storing it, so the getter returns that enum boxed as object and callers must cast
        /// it back. A value the cast can't convert throws inside the setter, and the previous value
        /// remains.
        /// </summary>
        public object Is_support_exhaust_air
        {
            get { return is_support_exhaust_air; }
            set
            {
                is_support_exhaust_air = (CommonEnum.CommonYesEnum)value;
            }
        }

        /// <summary>
        /// 是否支持旁通
        /// </summary>
        private object is_support_bypass;

        /// <summary>
        /// Same cast-on-set rule as Is_support_exhaust_air. The value is cast, not parsed, so a
        /// string such as "1" makes the setter throw instead of becoming an enum member.
        /// </summary>
        public object Is_support_bypass
        {
            get { return is_support_bypass; }
            set
            {
                is_support_bypass = (CommonEnum.CommonYesEnum)value;
            }
        }

        /// <summary>
        /// 是否支持换热
        /// </summary>
        private object is_support_heat_transfer;

        /// <summary>
        /// Reading this before any set returns null, not an enum member. A check that compares
        /// against a CommonYesEnum member therefore has to handle null separately.
        /// </summary>
        public object Is_support_heat_transfer
        {
            get { return is_support_heat_transfer; }
            set
            {
                is_support_heat_transfer = (CommonEnum.CommonYesEnum)value;
            }
        }

        /// <summary>
        /// 是否支持送风
        /// </summary>
        private object is_support_supply_air;

        /// <summary>
        /// Same CommonYesEnum cast. This flag is independent of the exhaust and bypass flags, so
        /// several support flags can be on at once.
        /// </summary>
        public object Is_support_supply_air
        {
            get { return is_support_supply_air; }
            set
            {
                is_support_supply_air = (CommonEnum.CommonYesEnum)value;
            }
        }

        /// <summary>
        /// 是否支持自由冷
        /// </summary>
        private object is_support_free_cool;

        /// <summary>
        /// Same CommonYesEnum cast, with no link to any cooling limit or mode code stored elsewhere
        /// in the class.
        /// </summary>
        public object Is_support_free_cool
        {
            get { return is_support_free_cool; }
            set
            {
                is_support_free_cool = (CommonEnum.CommonYesEnum)value;
            }
        }

        /// <summary>
        /// 是否支持AUTO模式
        /// </summary>
        private object is_support_auto;

        /// <summary>
        /// Same CommonYesEnum cast. It is stored apart from Auto_lock and Auto_mode_D2, and neither
        /// of those is updated when this changes.
        /// </summary>
        public object Is_support_auto
        {
            get { return is_support_auto; }
            set
            {
                is_support_auto = (CommonEnum.CommonYesEnum)value;
            }
        }

        /// <summary>
        /// 机组分组
        /// </summary>
        private Int32? idu_group;

        /// <summary>
        /// Group number stored raw, with no bound on its value.
        /// </summary>
        public Int32? Idu_group
        {
            get { return idu_group; }
            set { idu_group = value; }
        }


        /// <summary>
        /// IDU中枢寄存器地址
        /// </summary>
        private Int32? binding_mid_addr;

        /// <summary>
        /// Stored separately from Binding_mid_num. Nothing checks that the count is non-negative or
        /// that address plus count fits a register range. For example, an address of 250 with a
        /// count of 10 is kept without complaint.
        /// </summary>
        public Int32? Binding_mid_addr
        {
            get { return binding_mid_addr; }
            set { binding_mid_addr = value; }
        }


        /// <summary>
        /// IDU中枢设备数量
        /// </summary>
        private Int32? binding_mid_num;

        public Int32? Binding_mid_num
        {
            get { return binding_mid_num; }
            set { binding_mid_num = value; }
        }


        /// <summary>
        ///  制热设置温度上限
        /// </summary>
        private Double? heat_temp_up_lock;

        /// <summary>
        /// Double?, so fractional settings such as 25.5 fit. The four lock limits are independent,
        /// and no setter enforces lower ≤ upper. A Heat_temp_down_lock of 30 with a
        /// Heat_temp_up_lock of 26 is stored as is.
        /// </summary>
        public Double? Heat_temp_up_lock
        {
            get { return heat_temp_up_lock; }
            set { heat_temp_up_lock = value; }
        }

        /// <summary>
        ///  制热设置温度下限
        /// </summary>
        private Double? heat_temp_down_lock;

        public Double? Heat_temp_down_lock
        {
            get { return heat_temp_down_lock; }
            set { heat_temp_down_lock = value; }
        }


        /// <summary>
        ///  制冷设置温度上限
        /// </summary>
        private Double? cool_temp_up_lock;

        /// <summary>
        /// The cooling pair follows the same rule as the heating pair. Neither pair clamps the
        /// other, and both are separate from Set_temperature_upper_limit and
        /// Set_temperature_lower_limit at the end of the class.
        /// </summary>
        public Double? Cool_temp_up_lock
        {
            get { return cool_temp_up_lock; }
            set { cool_temp_up_lock = value; }
        }

        /// <summary>
        ///  制冷设置温度下限
        /// </summary>
        private Double? cool_temp_down_lock;

        public Double? Cool_temp_down_lock
        {
            get { return cool_temp_down_lock; }
            set { cool_temp_down_lock = value; }
        }



        /// <summary>
        ///  手操器限制制热 最大==MAX
        /// </summary>
        private Double? cool_temp_down;

        /// <summary>
        /// Has its own Double? field with no link to Cool_temp_down_lock or the heat limits, so
        /// setting one never moves another.
        /// </summary>
        public Double? Cool_temp_down
        {
            get { return cool_temp_down; }
            set { cool_temp_down = value; }
        }



        /// <summary>
        ///  手操器限制制冷 最小==MIN
        /// </summary>
        private Double? heat_temp_up;

        /// <summary>
        /// Stands alone beside Heat_temp_up_lock. The class never compares the handheld limit with
        /// the lock limits.
        /// </summary>
        public Double? Heat_temp_up
        {
            get { return heat_temp_up; }
            set { heat_temp_up = value; }
        }




        /// <summary>
        ///  出风口防冷风温度值 0E防冷风设置值
        /// </summary>
        private Int32? air_outlet_anti_cold_temp;

        /// <summary>
        /// Int32?, so only whole numbers fit. It is separate from the Double? Anti_cold_temp
        /// further down, and the two can hold different values at once.
        /// </summary>
        public Int32? Air_outlet_anti_cold_temp
        {
            get { return air_outlet_anti_cold_temp; }
            set { air_outlet_anti_cold_temp = value; }
        }

        /// <summary>
        /// IDU场景类型
        /// </summary>
        private Int32? scene_type;
        /// <summary>
        /// Raw scene code. The class gives no meaning to particular numbers.
        /// </summary>
        public Int32? Scene_type
        {
            get { return scene_type; }
            set { scene_type = value; }
        }
        /// <summary>
        /// IDU制热锁定
        /// </summary>
        private object idu_lock_mode;

        /// <summary>
        /// Unlike the other CommonYesEnum flags, this setter first calls the ToInt extension on
        /// value and then casts the result. Callers may therefore pass anything ToInt accepts
        /// rather than an already-typed enum. How ToInt treats null or unconvertible input decides
        /// what happens on such a set.
        /// </summary>
        public object Idu_lock_mode
        {
            get { return idu_lock_mode; }
            set
            {
                idu_lock_mode = (CommonEnum.CommonYesEnum)value.ToInt();
            }
        }


        /// <summary>
        /// IDU机组锁定
        /// </summary>
        private object idu_lock;

        /// <summary>
        /// Cast to LockModeEnum rather than a CommonEnum type. This lock's getter returns a
        /// different enum from the other lock flags, so code reading several locks can't assume one
        /// type.
        /// </summary>
        public object Idu_lock
        {
            get { return idu_lock; }
            set
            {
                idu_lock = (LockModeEnum)value;
            }
        }



        /// <summary>
        /// IDU AUTO模式开关锁定
        /// </summary>
        private object auto_lock;

        /// <summary>
        /// Uses the CommonEnum.CommonOpenEnum family rather than CommonYesEnum. Callers need a
        /// value that casts to that type, otherwise the setter throws.
        /// </summary>
        public object Auto_lock
        {
            get { return auto_lock; }
            set
            {
                auto_lock = (CommonEnum.CommonOpenEnum)value;
            }
        }



        /// <summary>
        /// IDU风速锁定
        /// </summary>
        private Int32? wind_speed_lock;

        /// <summary>
        /// The wind-speed, switch and vane locks are plain Int32? codes. Unlike Idu_lock and
        /// Auto_lock, they run no cast and accept any integer.
        /// </summary>
        public Int32? Wind_speed_lock
        {
            get { return wind_speed_lock; }
            set { wind_speed_lock = value; }
        }

        /// <summary>
        /// IDU开关锁定
        /// </summary>
        private Int32? switch_lock;

        /// <summary>
        /// Independent of Idu_lock. Setting one lock leaves the other untouched.
        /// </summary>
        public Int32? Switch_lock
        {
            get { return switch_lock; }
            set { switch_lock = value; }
        }


        /// <summary>
        /// 上下导风叶锁定
        /// </summary>
        private Int32? lock_up_down_wind;

        /// <summary>
        /// Raw code for the up/down vane lock, stored apart from the swing settings further down.
        /// </summary>
        public Int32? Lock_up_down_wind
        {
            get { return lock_up_down_wind; }
            set { lock_up_down_wind = value; }
        }


        /// <summary>
        /// 左右导风叶锁定
        /// </summary>
        private Int32? lock_left_right_wind;

        /// <summary>
        /// Raw code for the left/right vane lock, independent of Lock_up_down_wind.
        /// </summary>
        public Int32? Lock_left_right_wind
        {
            get { return lock_left_right_wind; }
            set { lock_left_right_wind = value; }
        }


        /// <summary>
        /// 有线控制使能标志
        /// </summary>
        private object wire_control_lock;

        /// <summary>
        /// The wired and remote control flags return to the CommonYesEnum cast. Changing this flag
        /// does not touch Wire_control_limit or the two wired key locks.
        /// </summary>
        public object Wire_control_lock
        {
            get { return wire_control_lock; }
            set
            {
                wire_control_lock = (CommonEnum.CommonYesEnum)value;
            }
        }

        /// <summary>
        /// 遥控控制允许锁定
        /// </summary>
        private object remote_control_lock;

        /// <summary>
        /// Same CommonYesEnum cast, with no link to Remote_switch_choose or Remote_switch_time.
        /// </summary>
        public object Remote_control_lock
        {
            get { return remote_control_lock; }
            set
            {
                remote_control_lock = (CommonEnum.CommonYesEnum)value;
            }
        }

        /// <summary>
        /// 有线温度调节按键锁定
        /// </summary>
        private object wire_temp_key_lock;

        /// <summary>
        /// Same CommonYesEnum cast. It is independent of Wire_mode_key_lock, so temperature keys
        /// and mode keys lock separately.
        /// </summary>
        public object Wire_temp_key_lock
        {
            get { return wire_temp_key_lock; }
            set
            {
                wire_temp_key_lock = (CommonEnum.CommonYesEnum)value;
            }
        }

        /// <summary>
        /// 有线模式键盘锁定
        /// </summary>
        private object wire_mode_key_lock;

        /// <summary>
        /// Same CommonYesEnum cast as the other wired key lock.
        /// </summary>
        public object Wire_mode_key_lock
        {
            get { return wire_mode_key_lock; }
            set
            {
                wire_mode_key_lock = (CommonEnum.CommonYesEnum)value;
            }
        }


        /// <summary>
        /// T4判断辅热温度值
        /// </summary>
        private Double? electric_heat_t4;

        /// <summary>
        /// Double?, while the T1–T4 heater thresholds later in the class are Int32?. The class
        /// never relates this value to those thresholds.
        /// </summary>
        public Double? Electric_heat_t4
        {
            get { return electric_heat_t4; }
            set { electric_heat_t4 = value; }
        }



        /// <summary>
        /// 联动机组地址绑定
        /// </summary>
        private Int32? bind_link_addr;

        /// <summary>
        /// The link address, mode and AUTO values are stored independently. They are also separate
        /// from Link_function_sel and Is_link_function, so a caller must keep the linkage values in
        /// agreement.
        /// </summary>
        public Int32? Bind_link_addr
        {
            get { return bind_link_addr; }
            set { bind_link_addr = value; }
        }


        /// <summary>
        /// 联动模式设置
        /// </summary>
        private Int32? link_mode_set;

        public Int32? Link_mode_set
        {
            get { return link_mode_set; }
            set { link_mode_set = value; }
        }


        /// <summary>
        /// 联动机组AUTO模式
        /// </summary>
        private Int32? link_auto_mode;

        /// <summary>
        /// Raw code with no relation to Is_support_auto or Auto_mode_D2.
        /// </summary>
        public Int32? Link_auto_mode
        {
            get { return link_auto_mode; }
            set { link_auto_mode = value; }
        }


        /// <summary>
        /// 风机节能参数
        /// </summary>
        private Int32? wind_speed_gear;

        /// <summary>
        /// Stored apart from Wind_speed_auto and Wind_speed_lock. None of the three is derived from
        /// another.
        /// </summary>
        public Int32? Wind_speed_gear
        {
            get { return wind_speed_gear; }
            set { wind_speed_gear = value; }
        }


        /// <summary>
        /// 风速参数
        /// </summary>
        private Int32? wind_speed_auto;

        public Int32? Wind_speed_auto
        {
            get { return wind_speed_auto; }
            set { wind_speed_auto = value; }
        }


        /// <summary>
        /// 静压参数值
        /// </summary>
        private Int32? idu_static_pressure;

        /// <summary>
        /// Separate from Idu_static_pressure_diff further down. Setting this value does not change
        /// the gear value stored there.
        /// </summary>
        public Int32? Idu_static_pressure
        {
            get { return idu_static_pressure; }
            set { idu_static_pressure = value; }
        }


        /// <summary>
        /// AUTO模式
        /// </summary>
        private Int32? auto_mode_D2;

        /// <summary>
        /// A raw code kept beside the Is_support_auto flag and Auto_lock. Here it is an integer,
        /// whereas those two are enum-cast objects.
        /// </summary>
        public Int32? Auto_mode_D2
        {
            get { return auto_mode_D2; }
            set { auto_mode_D2 = value; }
        }


        /// <summary>
        /// 线控开关时间
        /// </summary>
        private Int32? auto_switch_time;

        /// <summary>
        /// Whole-number time with no unit conversion or bound applied.
        /// </summary>
        public Int32? Auto_switch_time
        {
            get { return auto_switch_time; }
            set { auto_switch_time = value; }
        }


        /// <summary>
        /// 制热温度补偿值
        /// </summary>
        private Int32? heat_temp_compen;

        /// <summary>
        /// Int32? with no sign check, so a negative offset such as -2 is stored as given.
        /// </summary>
        public Int32? Heat_temp_compen
        {
            get { return heat_temp_compen; }
            set { heat_temp_compen = value; }
        }


        /// <summary>
        /// 制冷温度补偿值
        /// </summary>
        private Int32? cool_temp_compen;

        /// <summary>
        /// Same rule as Heat_temp_compen, and the two offsets are independent.
        /// </summary>
        public Int32? Cool_temp_compen
        {
            get { return cool_temp_compen; }
            set { cool_temp_compen = value; }
        }


        /// <summary>
        /// 内机达温停机时间
        /// </summary>
        private Int32? termal_stop_time;

        /// <summary>
        /// Stored verbatim. No value is rejected, including 0 and negative numbers.
        /// </summary>
        public Int32? Termal_stop_time
        {
            get { return termal_stop_time; }
            set { termal_stop_time = value; }
        }


        /// <summary>
        /// 制热风机停机风速参数
        /// </summary>
        private Int32? heat_stop_speed;

        public Int32? Heat_stop_speed
        {
            get { return heat_stop_speed; }
            set { heat_stop_speed = value; }
        }


        /// <summary>
        /// 滤网清洗提醒时间
        /// </summary>
        private Int32? filter_reminder_time;

        /// <summary>
        /// Reminder time and reminder setting are separate fields. Setting one doesn't enable or
        /// clear the other.
        /// </summary>
        public Int32? Filter_reminder_time
        {
            get { return filter_reminder_time; }
            set { filter_reminder_time = value; }
        }


        /// <summary>
        /// 滤网清洗提醒设置
        /// </summary>
        private Int32? filter_reminder_set;

        public Int32? Filter_reminder_set
        {
            get { return filter_reminder_set; }
            set { filter_reminder_set = value; }
        }


        /// <summary>
        /// 掉电记忆
        /// </summary>
        private Int32? powerdown_memory;

        /// <summary>
        /// Raw option code kept as given.
        /// </summary>
        public Int32? Powerdown_memory
        {
            get { return powerdown_memory; }
            set { powerdown_memory = value; }
        }


        /// <summary>
        /// 遥控优先选择
        /// </summary>
        private Int32? remote_switch_choose;

        /// <summary>
        /// Stored apart from Remote_control_lock, which is an enum-cast flag. This one is a plain
        /// integer.
        /// </summary>
        public Int32? Remote_switch_choose
        {
            get { return remote_switch_choose; }
            set { remote_switch_choose = value; }
        }


        /// <summary>
        /// 板载照明选项
        /// </summary>
        private Int32? board_lighting_sel;

        public Int32? Board_lighting_sel
        {
            get { return board_lighting_sel; }
            set { board_lighting_sel = value; }
        }


        /// <summary>
        /// 摄氏华氏选择
        /// </summary>
        private Int32? temp_type;

        /// <summary>
        /// Only a selector. Changing it converts no stored temperature, so values such as
        /// Heat_temp_up_lock stay in whatever scale they were written in.
        /// </summary>
        public Int32? Temp_type
        {
            get { return temp_type; }
            set { temp_type = value; }
        }


        /// <summary>
        /// 定静压风量模式设置
        /// </summary>
        private Int32? constant_air_sel;

        /// <summary>
        /// Raw mode code, unrelated in code to the static-pressure values.
        /// </summary>
        public Int32? Constant_air_sel
        {
            get { return constant_air_sel; }
            set { constant_air_sel = value; }
        }


        /// <summary>
        /// 通讯协议选项
        /// </summary>

        private Int32? pqe_protocol;

        /// <summary>
        /// One of three independent protocol-like codes, along with Control_type and
        /// Agreement_type. No setter keeps them consistent.
        /// </summary>
        public Int32? Pqe_protocol
        {
            get { return pqe_protocol; }
            set { pqe_protocol = value; }

        }
        /// <summary>
        /// 通讯类型选择
        /// </summary>
        private Int32? control_type;

        public Int32? Control_type
        {
            get { return control_type; }
            set { control_type = value; }
        }


        /// <summary>
        /// 客控号数设置
        /// </summary>
        private Int32? control_num;

        /// <summary>
        /// Count stored raw, with no check against Control_type.
        /// </summary>
        public Int32? Control_num
        {
            get { return control_num; }
            set { control_num = value; }
        }


        /// <summary>
        /// 开关专转使能
        /// </summary>
        private Int32? remote_switch_time;

        public Int32? Remote_switch_time
        {
            get { return remote_switch_time; }
            set { remote_switch_time = value; }
        }

        /// <summary>
        /// 自清洁功能选择
        /// </summary>
        private Int32? self_clean_time;

        /// <summary>
        /// Stored apart from Sterilize_sel, so the two options can be set in any combination.
        /// </summary>
        public Int32? Self_clean_time
        {
            get { return self_clean_time; }
            set { self_clean_time = value; }
        }


        /// <summary>
        /// 自清洁杀菌功能选择
        /// </summary>
        private Int32? sterilize_sel;

        public Int32? Sterilize_sel
        {
            get { return sterilize_sel; }
            set { sterilize_sel = value; }
        }

        /// <summary>
        /// PM2.5传感器工作模式
        /// </summary>
        private Int32? pm25_work_mode;

        /// <summary>
        /// Raw mode code, independent of Pm25_choose.
        /// </summary>
        public Int32? Pm25_work_mode
        {
            get { return pm25_work_mode; }
            set { pm25_work_mode = value; }
        }


        /// <summary>
        /// 人走功能
        /// </summary>
        private Int32? human_sel;

        /// <summary>
        /// Stored apart from Human_temp_set, Human_time and the enum-cast Idu_human_status point.
        /// </summary>
        public Int32? Human_sel
        {
            get { return human_sel; }
            set { human_sel = value; }
        }


        /// <summary>
        /// 协议选择
        /// </summary>
        private Int32? agreement_type;

        public Int32? Agreement_type
        {
            get { return agreement_type; }
            set { agreement_type = value; }
        }


        /// <summary>
        /// 线控切冷风样式/温度
        /// </summary>
        private Int32? idu_CutOff_set;

        public Int32? Idu_CutOff_set
        {
            get { return idu_CutOff_set; }
            set { idu_CutOff_set = value; }
        }


        /// <summary>
        /// 蜂鸣音设置
        /// </summary>
        private Int32? idu_beep;

        public Int32? Idu_beep
        {
            get { return idu_beep; }
            set { idu_beep = value; }
        }


        /// <summary>
        /// 设定回差 0:不使能 1.使能
        /// </summary>
        private Int32? setBack_enable;

        /// <summary>
        /// The existing comment lists 0 and 1, but the Int32? type accepts any integer, so 2 or -1
        /// is stored without error.
        /// </summary>
        public Int32? SetBack_enable
        {
            get { return setBack_enable; }
            set { setBack_enable = value; }
        }


        /// <summary>
        /// MPC参数使能
        /// </summary>
        private Int32? idu_mpc_enable;

        public Int32? Idu_mpc_enable
        {
            get { return idu_mpc_enable; }
            set { idu_mpc_enable = value; }
        }


        /// <summary>
        /// 选择去度数还是加度数 0：度数 1：加度数
        /// </summary>
        private Int32? pm25_choose;

        /// <summary>
        /// Likewise only documented as 0 or 1. Any other integer is kept as is.
        /// </summary>
        public Int32? Pm25_choose
        {
            get { return pm25_choose; }
            set { pm25_choose = value; }
        }


        /// <summary>
        /// 电加热 P4 输出逻辑
        /// </summary>
        private Int32? ide_load_alarm_logic;

        public Int32? Ide_load_alarm_logic
        {
            get { return ide_load_alarm_logic; }
            set { ide_load_alarm_logic = value; }
        }


        /// <summary>
        /// 制热待机开阀温度设定
        /// </summary>
        private Int32? heat_standby_opening;

        public Int32? Heat_standby_opening
        {
            get { return heat_standby_opening; }
            set { heat_standby_opening = value; }
        }


        /// <summary>
        /// 低频延时停机时间
        /// </summary>
        private Int32? shutdown_delay_time;

        public Int32? Shutdown_delay_time
        {
            get { return shutdown_delay_time; }
            set { shutdown_delay_time = value; }
        }


        /// <summary>
        /// 有线控制限制设定
        /// </summary>
        private Int32? wire_control_limit;

        public Int32? Wire_control_limit
        {
            get { return wire_control_limit; }
            set { wire_control_limit = value; }
        }

        /// <summary>
        /// The fields from here to Leave_low_limit carry no summary, but they follow the same rule:
        /// a nullable backing field read and written directly with no check.
        /// </summary>
        private Int32? autoDry_enable;

        public Int32? AutoDry_enable
        {
            get { return autoDry_enable; }
            set { autoDry_enable = value; }
        }

        private Int32? ceiling_blowing;

        public Int32? Ceiling_blowing
        {
            get { return ceiling_blowing; }
            set { ceiling_blowing = value; }
        }

        private Int32? anti_condensation;

        public Int32? Anti_condensation
        {
            get { return anti_condensation; }
            set { anti_condensation = value; }
        }

        private Int32? mlink;

        public Int32? Mlink
        {
            get { return mlink; }
            set { mlink = value; }
        }

        private Int32? idu_cc_sel;

        public Int32? Idu_cc_sel
        {
            get { return idu_cc_sel; }
            set { idu_cc_sel = value; }
        }

        private Int32? is_conflic_wind_heat;

        public Int32? Is_conflic_wind_heat
        {
            get { return is_conflic_wind_heat; }
            set { is_conflic_wind_heat = value; }
        }

        /// <summary>
        /// Cooling and heating auto-vane settings are separate Int32? values that never affect each
        /// other.
        /// </summary>
        private Int32? cool_auto_up_wind;

        public Int32? Cool_auto_up_wind
        {
            get { return cool_auto_up_wind; }
            set { cool_auto_up_wind = value; }
        }

        private Int32? heat_auto_up_wind;

        public Int32? Heat_auto_up_wind
        {
            get { return heat_auto_up_wind; }
            set { heat_auto_up_wind = value; }
        }

        /// <summary>
        /// Cool_standby and Heat_standby are distinct from Idu_cool_standby, Dehumid_standby and
        /// Heat_standby_opening. Each of these holds its own value.
        /// </summary>
        private Int32? cool_standby;

        public Int32? Cool_standby
        {
            get { return cool_standby; }
            set { cool_standby = value; }
        }

        private Int32? heat_standby;

        public Int32? Heat_standby
        {
            get { return heat_standby; }
            set { heat_standby = value; }
        }

        /// <summary>
        /// Double? anti-cold value, separate from the Int32? Air_outlet_anti_cold_temp. Setting one
        /// leaves the other unchanged.
        /// </summary>
        private Double? anti_cold_temp;

        public Double? Anti_cold_temp
        {
            get { return anti_cold_temp; }
            set { anti_cold_temp = value; }
        }

        private Int32? hcho_choose;

        public Int32? Hcho_choose
        {
            get { return hcho_choose; }
            set { hcho_choose = value; }
        }

        private Int32? link_function_sel;

        public Int32? Link_function_sel
        {
            get { return link_function_sel; }
            set { link_function_sel = value; }
        }

        private Int32? pressure_switch_sel;

        public Int32? Pressure_switch_sel
        {
            get { return pressure_switch_sel; }
            set { pressure_switch_sel = value; }
        }

        private Int32? co2_sensor_sel;

        public Int32? Co2_sensor_sel
        {
            get { return co2_sensor_sel; }
            set { co2_sensor_sel = value; }
        }

        private Int32? setback_heat_sel;

        public Int32? Setback_heat_sel
        {
            get { return setback_heat_sel; }
            set { setback_heat_sel = value; }
        }

        private Int32? human_temp_set;

        public Int32? Human_temp_set
        {
            get { return human_temp_set; }
            set { human_temp_set = value; }
        }

        private Int32? human_time;

        public Int32? Human_time
        {
            get { return human_time; }
            set { human_time = value; }
        }

        /// <summary>
        /// The electric-heat open and close thresholds (T1 and T2) and the auxiliary-heat pair (T3
        /// and T4) are four separate Int32? values. No ordering between open and close points is
        /// enforced.
        /// </summary>
        private Int32? electric_temp_close_t2;

        public Int32? Electric_temp_close_t2
        {
            get { return electric_temp_close_t2; }
            set { electric_temp_close_t2 = value; }
        }

        private Int32? electric_temp_open_t1;

        public Int32? Electric_temp_open_t1
        {
            get { return electric_temp_open_t1; }
            set { electric_temp_open_t1 = value; }
        }

        private Int32? auxh_temp_close_t4;

        public Int32? Auxh_temp_close_t4
        {
            get { return auxh_temp_close_t4; }
            set { auxh_temp_close_t4 = value; }
        }

        private Int32? auxh_temp_open_t3;

        public Int32? Auxh_temp_open_t3
        {
            get { return auxh_temp_open_t3; }
            set { auxh_temp_open_t3 = value; }
        }

        /// <summary>
        /// Double?, so fractional factors fit, with no bound checked.
        /// </summary>
        private Double? idu_weight_factor;

        public Double? Idu_weight_factor
        {
            get { return idu_weight_factor; }
            set { idu_weight_factor = value; }
        }

        /// <summary>
        /// Double? temperature, independent of the set-temperature limits at the end of the class.
        /// </summary>
        private Double? hotel_card_set_temp;

        public Double? Hotel_card_set_temp
        {
            get { return hotel_card_set_temp; }
            set { hotel_card_set_temp = value; }
        }

        private Int32? dehumid_standby;

        public Int32? Dehumid_standby
        {
            get { return dehumid_standby; }
            set { dehumid_standby = value; }
        }

        private Int32? idu_cool_standby;

        public Int32? Idu_cool_standby
        {
            get { return idu_cool_standby; }
            set { idu_cool_standby = value; }
        }

        private Int32? high_patio_repair;

        public Int32? High_patio_repair
        {
            get { return high_patio_repair; }
            set { high_patio_repair = value; }
        }

        private Int32? on_site_correction;

        public Int32? On_site_correction
        {
            get { return on_site_correction; }
            set { on_site_correction = value; }
        }

        private Int32? el_use_heat_cotorl;

        public Int32? El_use_heat_cotorl
        {
            get { return el_use_heat_cotorl; }
            set { el_use_heat_cotorl = value; }
        }

        private Int32? warmup_temp_T4_PreH;

        public Int32? Warmup_temp_T4_PreH
        {
            get { return warmup_temp_T4_PreH; }
            set { warmup_temp_T4_PreH = value; }
        }

        private Int32? leave_mode;

        public Int32? Leave_mode
        {
            get { return leave_mode; }
            set { leave_mode = value; }
        }

        /// <summary>
        /// The four swing slots are separate properties rather than an array. Code that handles all
        /// of them must name each one.
        /// </summary>
        private Int32? independent_swing1;

        public Int32? Independent_swing1
        {
            get { return independent_swing1; }
            set { independent_swing1 = value; }
        }

        private Int32? independent_swing2;

        public Int32? Independent_swing2
        {
            get { return independent_swing2; }
            set { independent_swing2 = value; }
        }

        private Int32? independent_swing3;

        public Int32? Independent_swing3
        {
            get { return independent_swing3; }
            set { independent_swing3 = value; }
        }

        private Int32? independent_swing4;

        public Int32? Independent_swing4
        {
            get { return independent_swing4; }
            set { independent_swing4 = value; }
        }

        /// <summary>
        /// Double? value, unrelated in code to the T1–T4 integer thresholds above.
        /// </summary>
        private Double? electric_temp_DT1_AUX;

        public Double? Electric_temp_DT1_AUX
        {
            get { return electric_temp_DT1_AUX; }
            set { electric_temp_DT1_AUX = value; }
        }

        /// <summary>
        /// Leave limits stored apart from Leave_mode. No check that high ≥ low, so a high of 20
        /// with a low of 24 is kept as given.
        /// </summary>
        private Double? leave_higt_limit;

        public Double? Leave_higt_limit
        {
            get { return leave_higt_limit; }
            set { leave_higt_limit = value; }
        }

        private Double? leave_low_limit;

        public Double? Leave_low_limit
        {
            get { return leave_low_limit; }
            set { leave_low_limit = value; }
        }

        /// <summary>
        /// 智慧屏/娱乐屏高度参数设定
        /// </summary>
        private Int32? smart_panel_height;

        /// <summary>
        /// Raw height parameter with no unit conversion.
        /// </summary>
        public Int32? Smart_panel_height
        {
            get { return smart_panel_height; }
            set { smart_panel_height = value; }
        }


        /// <summary>
        /// 霉菌防治风机启停时间
        /// </summary>
        private Int32? mold_fan_run_time;

        public Int32? Mold_fan_run_time
        {
            get { return mold_fan_run_time; }
            set { mold_fan_run_time = value; }
        }


        /// <summary>
        /// IDU加湿器联动设置位
        /// </summary>
        private Int32? idu_humidifier_addr;

        /// <summary>
        /// Address and count are stored separately. As with Binding_mid_addr and Binding_mid_num,
        /// nothing checks the count against the address.
        /// </summary>
        public Int32? Idu_humidifier_addr
        {
            get { return idu_humidifier_addr; }
            set { idu_humidifier_addr = value; }
        }


        /// <summary>
        /// IDU加湿器绑定数量
        /// </summary>
        private Int32? idu_humidifier_num;

        public Int32? Idu_humidifier_num
        {
            get { return idu_humidifier_num; }
            set { idu_humidifier_num = value; }
        }


        /// <summary>
        /// IDU辅热防凝露温度设置值
        /// </summary>
        private Int32? idu_DT1_Deh;

        /// <summary>
        /// Int32? value kept apart from the Double? electric-heat values above.
        /// </summary>
        public Int32? Idu_DT1_Deh
        {
            get { return idu_DT1_Deh; }
            set { idu_DT1_Deh = value; }
        }

        /// <summary>
        /// 风机状态点
        /// </summary>
        private object fan_status_point;

        /// <summary>
        /// The I/O point flags from here through Dual_heat_source all cast to
        /// CommonEnum.CommonOpenEnum. They share one type, which differs from the CommonYesEnum
        /// capability and control flags.
        /// </summary>
        public object Fan_status_point
        {
            get { return fan_status_point; }
            set
            {
                fan_status_point = (CommonEnum.CommonOpenEnum)value;
            }
        }


        /// <summary>
        /// 运行状态点
        /// </summary>
        private object run_point;

        /// <summary>
        /// Same CommonOpenEnum cast. A value that can't be cast throws in the setter and leaves the
        /// old point state.
        /// </summary>
        public object Run_point
        {
            get { return run_point; }
            set
            {
                run_point = (CommonEnum.CommonOpenEnum)value;
            }
        }

        /// <summary>
        /// 辅热点
        /// </summary>
        private object axheat_control;

        /// <summary>
        /// Same CommonOpenEnum cast, with no link to the electric-heat thresholds.
        /// </summary>
        public object Axheat_control
        {
            get { return axheat_control; }
            set
            {
                axheat_control = (CommonEnum.CommonOpenEnum)value;
            }
        }

        /// <summary>
        /// 故障反馈点
        /// </summary>
        private object fault_feedback;

        public object Fault_feedback
        {
            get { return fault_feedback; }
            set
            {
                fault_feedback = (CommonEnum.CommonOpenEnum)value; ;
            }
        }

        /// <summary>
        /// 加湿控制点
        /// </summary>
        private object humidify_control_point;

        /// <summary>
        /// Same CommonOpenEnum cast. It is independent of the dehumidify point and the humidifier
        /// binding values.
        /// </summary>
        public object Humidify_control_point
        {
            get { return humidify_control_point; }
            set
            {
                humidify_control_point = (CommonEnum.CommonOpenEnum)value;
            }
        }
        /// <summary>
        /// 除湿控制点
        /// </summary>
        private object unhumidify_control_point;

        /// <summary>
        /// Callers reach this field through Unhumidify_control_poInt32, so code that binds by
        /// property name has to use that spelling.
        /// </summary>
        public object Unhumidify_control_poInt32
        {
            get { return unhumidify_control_point; }
            set
            {
                unhumidify_control_point = (CommonEnum.CommonOpenEnum)value;
            }
        }

        /// <summary>
        /// 循环KEEP风控制点
        /// </summary>
        private object warm_control;

        /// <summary>
        /// Same CommonOpenEnum cast as the other control points.
        /// </summary>
        public object Warm_control
        {
            get { return warm_control; }
            set
            {
                warm_control = (CommonEnum.CommonOpenEnum)value;
            }
        }
        /// <summary>
        /// 其他热源控制点
        /// </summary>
        private object other_heat_source;

        public object Other_heat_source
        {
            get { return other_heat_source; }
            set
            {
                other_heat_source = (CommonEnum.CommonOpenEnum)value;
            }
        }
        /// <summary>
        /// 内机制冷运转控制点
        /// </summary>
        private object idu_cool_operation_point;

        /// <summary>
        /// The cooling and heating operation points are separate, and setting one never clears the
        /// other.
        /// </summary>
        public object Idu_cool_operation_point
        {
            get { return idu_cool_operation_point; }
            set
            {
                idu_cool_operation_point = (CommonEnum.CommonOpenEnum)value;
            }
        }

        /// <summary>
        /// 内机制热运转控制点
        /// </summary>
        private object idu_heat_operation_point;

        public object Idu_heat_operation_point
        {
            get { return idu_heat_operation_point; }
            set
            {
                idu_heat_operation_point = (CommonEnum.CommonOpenEnum)value;
            }
        }


        /// <summary>
        /// 人走功能状态点
        /// </summary>
        private object idu_human_status;

        /// <summary>
        /// CommonOpenEnum point, stored apart from the Int32? Human_sel option.
        /// </summary>
        public object Idu_human_status
        {
            get { return idu_human_status; }
            set
            {
                idu_human_status = (CommonEnum.CommonOpenEnum)value;
            }
        }

        /// <summary>
        /// 新风联动控制点
        /// </summary>
        private object idu_fresh_air_linkage;

        public object Idu_fresh_air_linkage
        {
            get { return idu_fresh_air_linkage; }
            set
            {
                idu_fresh_air_linkage = (CommonEnum.CommonOpenEnum)value;
            }
        }

        /// <summary>
        /// 融霜监控
        /// </summary>
        private object idu_defrost;

        /// <summary>
        /// Same CommonOpenEnum cast, read back boxed as object.
        /// </summary>
        public object Idu_defrost
        {
            get { return idu_defrost; }
            set
            {
                idu_defrost = (CommonEnum.CommonOpenEnum)value;
            }
        }

        /// <summary>
        /// 制冷双热源
        /// </summary>
        private object dual_heat_source;

        public object Dual_heat_source
        {
            get { return dual_heat_source; }
            set
            {
                dual_heat_source = (CommonEnum.CommonOpenEnum)value;
            }
        }


        /// <summary>
        /// 制冷MPC档位切换
        /// </summary>
        private Int32? idu_mpc_cool_level;

        /// <summary>
        /// The cooling and heating MPC levels are separate Int32? values. Neither depends on
        /// Idu_mpc_enable in this class.
        /// </summary>
        public Int32? Idu_mpc_cool_level
        {
            get { return idu_mpc_cool_level; }
            set { idu_mpc_cool_level = value; }
        }


        /// <summary>
        /// 制热MPC档位切换
        /// </summary>
        private Int32? idu_mpc_heat_level;

        public Int32? Idu_mpc_heat_level
        {
            get { return idu_mpc_heat_level; }
            set { idu_mpc_heat_level = value; }
        }


        /// <summary>
        /// 静压模式档位设定
        /// </summary>
        private Int32? idu_static_pressure_diff;

        /// <summary>
        /// Separate from Idu_static_pressure.
        /// </summary>
        public Int32? Idu_static_pressure_diff
        {
            get { return idu_static_pressure_diff; }
            set { idu_static_pressure_diff = value; }
        }
        /// <summary>
        /// 热回收类型设置
        /// </summary>
        private Int32? idu_heat_recovery_type;

        public Int32? Idu_heat_recovery_type
        {
            get { return idu_heat_recovery_type; }
            set { idu_heat_recovery_type = value; }
        }


        /// <summary>
        /// 防热风设定值
        /// </summary>
        private Double? defend_hot_wind;

        /// <summary>
        /// Double? setting, kept apart from the anti-cold values.
        /// </summary>
        public Double? Defend_hot_wind
        {
            get { return defend_hot_wind; }
            set { defend_hot_wind = value; }
        }


        /// <summary>
        /// 二通阀设置
        /// </summary>
        private Int32? valve_set;

        public Int32? Valve_set
        {
            get { return valve_set; }
            set { valve_set = value; }
        }

        /// <summary>
        /// IDU回油运行
        /// </summary>
        private Double? idu_oil_return_open;

        /// <summary>
        /// Double?, so fractional values fit, with no range applied.
        /// </summary>
        public Double? Idu_oil_return_open
        {
            get { return idu_oil_return_open; }
            set { idu_oil_return_open = value; }
        }


        /// <summary>
        /// 面积设置 ㎡
        /// </summary>
        private Int32? area_set;

        /// <summary>
        /// Int32?, so only whole square metres are stored.
        /// </summary>
        public Int32? Area_set
        {
            get { return area_set; }
            set { area_set = value; }
        }

        /// <summary>
        /// 压力模式SW1
        /// </summary>
        private object pressure_mode;

        /// <summary>
        /// The setter casts to PressureModeEnum. As with the other enum-cast settings, the getter
        /// returns the stored enum as object.
        /// </summary>
        public object Pressure_mode
        {
            get
            {
                return pressure_mode;
            }

            set
            {
                pressure_mode = (PressureModeEnum)value;
            }
        }


        /// <summary>
        /// 内风机使能
        /// </summary>
        private object is_fan_enable;

        /// <summary>
        /// CommonYesEnum cast, like the capability flags.
        /// </summary>
        public object Is_fan_enable
        {
            get { return is_fan_enable; }
            set
            {
                is_fan_enable = (CommonEnum.CommonYesEnum)value;
            }
        }

        /// <summary>
        /// 联动设置
        /// </summary>
        private Int32? is_link_function;
        /// <summary>
        /// Integer setting kept separate from Link_function_sel and the other linkage values.
        /// </summary>
        public Int32? Is_link_function
        {
            get { return is_link_function; }
            set { is_link_function = value; }
        }

        /// <summary>
        /// IDU地址设置
        /// </summary>
        private object set_idu_address_way;

        /// <summary>
        /// The setter casts to IduAddressSetWayEnum, so the getter returns that enum boxed as
        /// object.
        /// </summary>
        public object Set_idu_address_way
        {
            get { return set_idu_address_way; }
            set { set_idu_address_way = (IduAddressSetWayEnum)value; }
        }






        /// <summary>
        /// 制冷温差
        /// </summary>
        private Int32? cool_temperature_difference;
        public Int32? Cool_temperature_difference
        {
            get { return heat_temperature_difference; }
            set { heat_temperature_difference = value; }
        }

        /// <summary>
        /// 制热温差
        /// </summary>
        private Int32? heat_temperature_difference;
        public Int32? Heat_temperature_difference
        {
            get { return cool_temperature_difference; }
            set { cool_temperature_difference = value; }
        }
        /// <summary>
        /// IDU冲突设置
        /// </summary>
        private Int32? idu_conflict_setting;
        /// <summary>
        /// Raw code with no link to Is_conflic_wind_heat.
        /// </summary>
        public Int32? Idu_conflict_setting
        {
            get { return idu_conflict_setting; }
            set { idu_conflict_setting = value; }
        }
        /// <summary>
        /// 远程关机
        /// </summary>
        private Int32? remote_shutdown_status;
        /// <summary>
        /// Stored apart from Remote_off_activate. Setting either leaves the other unchanged.
        /// </summary>
        public Int32? Remote_shutdown_status
        {
            get { return remote_shutdown_status; }
            set { remote_shutdown_status = value; }
        }
        /// <summary>
        /// 制热模式选择
        /// </summary>
        private Int32? heating_mode_selection;
        public Int32? Heating_mode_selection
        {
            get { return heating_mode_selection; }
            set { heating_mode_selection = value; }
        }
        /// <summary>
        /// 热源延时设置
        /// </summary>
        private Int32? heat_source_delay_set;
        /// <summary>
        /// Whole-number delay, stored verbatim.
        /// </summary>
        public Int32? Heat_source_delay_set
        {
            get { return heat_source_delay_set; }
            set { heat_source_delay_set = value; }
        }
        /// <summary>
        /// 远程关机启动
        /// </summary>
        private Int32? remote_off_activate;
        public Int32? Remote_off_activate
        {
            get { return remote_off_activate; }
            set { remote_off_activate = value; }
        }
        /// <summary>
        /// 排风机间隔启动时间
        /// </summary>
        private Int32? exhaust_fan_interval_start;
        /// <summary>
        /// Whole-number interval. It is independent of the Is_support_exhaust_air flag.
        /// </summary>
        public Int32? Exhaust_fan_interval_start
        {
            get { return exhaust_fan_interval_start; }
            set { exhaust_fan_interval_start = value; }
        }
        /// <summary>
        /// 设定温度上限
        /// </summary>
        private Double? set_temperature_upper_limit;
        /// <summary>
        /// Double? overall limit, separate from the heat and cool lock limits. Nothing checks it
        /// against Set_temperature_lower_limit.
        /// </summary>
        public Double? Set_temperature_upper_limit
        {
            get { return set_temperature_upper_limit; }
            set { set_temperature_upper_limit = value; }
        }
        /// <summary>
        /// 设定温度下限
        /// </summary>
        private Double? set_temperature_lower_limit;
        /// <summary>
        /// Independent lower bound, stored as given, even when it is above the upper limit.
        /// </summary>
        public Double? Set_temperature_lower_limit
        {
            get { return set_temperature_lower_limit; } 
            set { set_temperature_lower_limit = value; }


        }
    }
}
