/*
 * Decodes a 2F/00 response frame from an indoor unit into a model.FullHeat_IDU_2f_0 object. The
 * frame is accepted only if its tail byte sits where the length byte at index 6 says it should,
 * and if byte 1 is 0x2F and byte 7 is 0x00. Fields are then read from fixed byte offsets, each one
 * only when its offset is within the valid page, so a short page leaves the later fields at their
 * defaults. Most bytes hold several bit fields, some are scaled by piecewise formulas, and the
 * mode from byte 12 changes how byte 21 is read. Any rejected frame or thrown exception yields
 * null.
 */
using System;
using System.Text;
using System.Linq;
using System.Runtime.ConstrainedExecution;
using System.Windows;
using System.Windows.Controls;
using NPOI;
using NPOI.HSSF.UserModel;
using NPOI.Util;
using SixLabors.ImageSharp;
using SixLabors.ImageSharp.Formats.Bmp;
using util;

namespace helper
{
    /// <summary>
    /// 通信协议解析相关代码
    /// </summary>
    public partial class Decoder
    {

        /// <summary>
        /// Returns a filled model for a valid 2F/00 frame and null for anything else, so callers
        /// must check the result for null before using it.
        /// </summary>
        public static model.FullHeat_IDU_2f_0 Decoder_FullHeat_IDU_2f_0(byte[] response_2f_0)
        {
            // The catch below turns every exception into a null result, including an index past
            // the end of a buffer whose length passes the checks but is shorter than the fields it
            // describes.
            try
            {

                model.FullHeat_IDU_2f_0 data = null;
                // This check allows a 6-byte buffer, but the next line reads index 6, which then
                // throws and is caught, so such a buffer still gives null.
                if (response_2f_0 == null || response_2f_0.Length < 6)
                {
                    return null;
                }
                // Total frame size is the page length at index 6 plus 10 framing bytes; for
                // example a page length of 40 means a 50-byte frame whose tail code must be at
                // index 49.
                int frameLength = response_2f_0[6] + 10;//总长度
                // Extra bytes after the frame are allowed, because only the frame's own tail
                // position is checked.
                if (response_2f_0.Length >= frameLength && response_2f_0[frameLength - 1] == constant.CommandConstants.TailCode)
                {
                    int major_cmd = response_2f_0[1];
                    int subcmd = response_2f_0[7];
                    // Any other command or sub-command pair leaves data null, and that null is
                    // what the method returns.
                    if (major_cmd == 0x2f && subcmd == 0x00)
                    {
                        data = new model.FullHeat_IDU_2f_0();

                        // Highest byte index that may be parsed: page length + 6. With a page
                        // length of 40 this is 46, so every field up to index 44 is read; with a
                        // page length of 10 it is 16, and everything from byte 17 on keeps its
                        // default.
                        int effetive_len = response_2f_0[6] + 6;
                        //目标设备地址
                        data.Target_device_address = response_2f_0[2];
                        //目标系统地址
                        data.Target_system_address = response_2f_0[3] & 15;
                        //目标设备类型
                        data.Target_device_type = response_2f_0[3] >> 4;
                        //原始设备地址
                        data.Original_device_address = response_2f_0[4];
                        //原始系统地址
                        data.Original_system_address = response_2f_0[5] & 15;
                        //原始设备类型
                        data.Original_device_type = response_2f_0[5] >> 4;
                        //页长度
                        data.Page_length = response_2f_0[6];
                        //参数页
                        data.Parameter_page = response_2f_0[7];
                        // Each guard has the form !(n > effetive_len), meaning byte n is read only
                        // when n <= effetive_len.
                        if (!(8 > effetive_len))
                        {
                            //IDU主版本号
                            data.Idu_major_version = response_2f_0[8];
                        }
                        if (!(9 > effetive_len))
                        {
                            //IDU副版本号
                            data.Idu_minor_version = response_2f_0[9];
                        }
                        if (!(10 > effetive_len))
                        {
                            //机型类型
                            data.Idu_machine_type = response_2f_0[10].ToInt();
                        }
                        // Byte 11: bit 7 is the power high bit and the low 6 bits (0-63) go to
                        // Set_Idu_machine_mode; bit 6 is not read.
                        if (!(11 > effetive_len))
                        {
                            //设备运行模式高位比特
                            data.Idu_power_higher_bit = (response_2f_0[11] & 128) >> 7;
                            //设置机器运行模式
                            data.Set_Idu_machine_mode(response_2f_0[11] & 63);
                        }
                        // Byte 12: the low nibble is the mode (0-15) and the high four bits are
                        // separate enable flags. The mode is also copied into ccm_machin_type,
                        // which later decides how byte 21 is split.
                        if (!(12 > effetive_len))
                        {
                            //设备运行模式

                            data.Idu_mode = response_2f_0[12] & 15;
                            //旁通模式使能比特
                            data.Bypass_mode_enabled = (response_2f_0[12] & 16) >> 4;
                            //电磁锁使能
                            data.Is_elec_lock_mode = (response_2f_0[12] & 32) >> 5;
                            //my_home使能
                            data.Is_my_home = (response_2f_0[12] & 64) >> 6;
                            //是否使能电加热 [0 关闭， 1 开启]
                            data.Is_elec_heat = (response_2f_0[12] & 128) >> 7;
                        }
                        //CCM机型类型,用于判断协议解析
                        int ccm_machin_type = Convert.ToInt32(data.Idu_mode);
                        // Byte 13: bit 0 is the protocol version, (b & 3) >> 1 leaves only bit 1
                        // for the software platform, and bits 3-6 are the control board platform;
                        // bits 2 and 7 are not read.
                        if (!(13 > effetive_len))
                        {
                            //IDU-通信-使用的协议版本
                            data.Idu_protocol_version = response_2f_0[13] & 1;
                            //软件平台
                            data.Software_platform = (response_2f_0[13] & 3) >> 1;
                            //电子控制板平台
                            data.Electronic_control_platform = (response_2f_0[13] & 120) >> 3;
                        }
                        if (!(14 > effetive_len))
                        {
                            //风量，实际风量/50, (最大为50),  范围[0 - 2550]， 0表示风量未知；

                            int i = response_2f_0[14] & 127;
                            // The low 7 bits hold an airflow code that is decoded in two linear
                            // ranges: codes 1-50 are steps of 50 (50-2500), and codes 51-100 are
                            // steps of 500 starting at 3000.
                            if (i >= 1 && i <= 50)
                            {

                                data.Wind_amount = i * 50;
                            }
                            else if (i >= 51 && i <= 100)
                            {
                                // Example: code 60 gives 60 * 500 - 22500 = 7500; code 51 gives
                                // 3000 and code 100 gives 27500.
                                data.Wind_amount = i * 500 - 22500;
                            }
                            else
                            {
                                // Code 0 and codes 101-127 are not scaled, so the raw code is
                                // stored.
                                data.Wind_amount = i;
                            }
                            //单双导向
                            data.Double_sigle_director = (response_2f_0[14] & 128) >> 7;
                        }
                        //铭牌风量,直接来自于机型设置板中的额定风量设置，增量为50，即1对应50，范围[0-2550]
                        if (!(15 > effetive_len))
                        {
                            //风量，实际风量/50, (最大为50),  范围[0 - 2550]， 0表示风量未知；
                            int i = response_2f_0[15] & 127;
                            // The nameplate airflow in byte 15 uses the same code ranges and
                            // formulas as byte 14, and its bit 7 is the nameplate single/double
                            // flag.
                            if (i >= 1 && i <= 50)
                            {

                                data.Idu_nameplate_wind_amount = i * 50;
                            }
                            else if (i >= 51 && i <= 100)
                            {
                                data.Idu_nameplate_wind_amount = i * 500 - 22500;
                            }
                            else
                            {
                                data.Idu_nameplate_wind_amount = i;
                            }


                            //下载额定风量后就固定了可设置和上报的值
                            data.Idu_nameplate_double_sigle_director = (response_2f_0[15] & 128) >> 7;
                        }

                        // Byte 16 capability flags come from bits 0-4 and bit 7; bits 5 and 6 are
                        // not read.
                        if (!(16 > effetive_len))
                        {
                            //从控制版本支持排风
                            data.Is_support_exhaust_air = response_2f_0[16] & 1;
                            //支持旁通
                            data.Is_support_bypass = (response_2f_0[16] & 2) >> 1;
                            //支持换热
                            data.Is_support_heat_transfer = (response_2f_0[16] & 4) >> 2;
                            //支持送风
                            data.Is_support_supply_air = (response_2f_0[16] & 8) >> 3;
                            //支持自然冷
                            data.Is_support_free_cool = (response_2f_0[16] & 16) >> 4;
                            //支持自动模式
                            data.Is_support_auto = (response_2f_0[16] & 128) >> 7;
                        }
                        // Zero stays 0, and any other raw value has 1 added, so a raw 3 is stored
                        // as 4.
                        if (!(17 > effetive_len))
                        {
                            //IDU所带室内机台数(0:0台;1:1台;其它[2-15]:相应的台数)
                            data.Idu_unit_number = response_2f_0[17] == 0 ? 0 : response_2f_0[17] + 1;
                        }
                        // This needs effetive_len >= 21. The raw byte first goes to Set_idu_serial
                        // together with ccm_machin_type, the low nibble of byte 12, and mode 1 is
                        // then handled in the block below.
                        if (!(21 > effetive_len))
                        {
                            //设置IDU单双头
                            data.Set_idu_serial(ccm_machin_type, response_2f_0[21]);

                            // For Idu_mode 1, only the low nibble of byte 21 is the serial
                            // value, and the high nibble holds the return-air tunnel count. This
                            // second call replaces the value set by the call just above it.
                            if (ccm_machin_type == 1)
                            {
                                data.Set_idu_serial(ccm_machin_type, response_2f_0[21] & 15);
                                //独立风部分
                                //独立风回风口数目
                                data.Tunnel_count = response_2f_0[21] >> 4;
                            }
                        }
                        //无风感部分
                        if (!(22 > effetive_len))
                        {
                            // 0xFF in byte 22 marks the whole group as absent: the EXV type, the
                            // power unit and the three fan powers in bytes 18-20 are all left
                            // unset. Those fan bytes are read only through this guard, never on
                            // their own.
                            if (!(response_2f_0[22] == 0XFF))
                            {
                                //EXV类型；0表示步进式电子膨胀阀；1表示开关量电子膨胀阀；
                                data.Idu_EXV_type = response_2f_0[22] & 15;
                                //无风感外风机功率单位  0：默认单位（1W），1：2W，2：5W；3：10W；4：20W；5：50W；
                                switch (response_2f_0[22] >> 4)
                                {
                                    // Unit codes 0-5 map to 1, 2, 5, 10, 20 and 50 W per step, and
                                    // codes 6-15 match no case, so the unit is not assigned here.
                                    case 0:
                                        data.Idu_fan_power_unit = 1;
                                        break;
                                    case 1:
                                        data.Idu_fan_power_unit = 2;
                                        break;
                                    case 2:
                                        data.Idu_fan_power_unit = 5;
                                        break;
                                    case 3:
                                        data.Idu_fan_power_unit = 10;
                                        break;
                                    case 4:
                                        data.Idu_fan_power_unit = 20;
                                        break;
                                    case 5:
                                        data.Idu_fan_power_unit = 50;
                                        break;
                                }
                                //无风感风机1功率 功率单位：按照单位计算值

                                if (data.Idu_fan_power_unit != null)
                                {
                                    // Each fan power is its raw byte times the unit, so with unit
                                    // code 2 (5 W) a raw 40 gives 200 W. A raw 0xFF is kept as
                                    // 0xFF and is not scaled, so it marks an unknown power.
                                    data.Idu_fan_power1 = response_2f_0[18] == 0xff ? 0xff : response_2f_0[18] * data.Idu_fan_power_unit;
                                    //无风感风机2功率 功率单位：按照单位计算值
                                    data.Idu_fan_power2 = response_2f_0[19] == 0xff ? 0xff : response_2f_0[19] * data.Idu_fan_power_unit;
                                    //无风感风机3功率 功率单位：按照单位计算值
                                    data.Idu_fan_power3 = response_2f_0[20] == 0xff ? 0xff : response_2f_0[20] * data.Idu_fan_power_unit;
                                }
                            }



                        }
                        // Byte 23: bit 0 is humidify, bit 1 self-cleaning, bits 2-3 the windshield
                        // setting (0-3), bit 4 the fan type, bit 5 test support, bit 6 V8
                        // auto-clean and bit 7 hot water.
                        if (!(23 > effetive_len))
                        {
                            //机型设置：加湿使能选择(0：无加湿；1：有加湿)
                            data.Idu_humidify = response_2f_0[23] & 1;
                            //机型设置：分体自清洁使能选择(0：无分体自清洁；1：分体自清洁)
                            data.Idu_self_cleaning = (response_2f_0[23] & 2) >> 1;
                            //机型设置：挡风板配置(0：无挡风板(默认);1：顶出风挡风板；2：底出风挡风板)
                            data.Idu_windshield = (response_2f_0[23] & 12) >> 2;
                            //机型设置：风机类型(0：交流风机；1：直流风机)
                            data.Idu_fan_type = (response_2f_0[23] & 16) >> 4;
                            //机型设置：是否支持测试(0：不支持；1：支持)
                            data.Idu_support_test = (response_2f_0[23] & 32) >> 5;

                            //机型设置：12/15品牌V8项目是否支持自动清洁(0: 默认不支持 1:支持)
                            //(客户提协议仅会有自动清洁协议，版本间没有兼容性关系，产测端记录此比特位) 
                            data.V8_support_auto_clean = (response_2f_0[23] & 64) >> 6;
                            //机型设置: 是否支持热水
                            data.Is_support_heat_water = (response_2f_0[23] & 128) >> 7;
                        }
                        //风向板角度 57-66
                        if (!(24 > effetive_len))
                        {
                            //左右风叶插片数（0：无插片；1~13：左1～左13；15：右13插片～右1插片）；设置值=左右风叶插片数+1
                            //状态值：前7bit表示左右扇叶插片状态，最高bit表示左右风叶面向的方向
                            data.Idu_left_right_wind_bar = response_2f_0[24] >> 4;
                            //上下风叶插片数（0：无插片；1～13：上1～上13；15：下13插片～下1插片）
                            //设置值=上下风叶插片数+1
                            //状态值：前7bit表示上下扇叶插片状态，最高bit表示上下风叶面向的方向
                            data.Idu_up_down_wind_bar = response_2f_0[24] & 15;
                        }

                        // Byte 25 is eight single-bit assembly flags, with bit 0 first, in the
                        // order of the assignments below.
                        if (!(25 > effetive_len))
                        {
                            //测试项，人体感知传感器是否装配
                            data.Idu_human_enable = response_2f_0[25] & 1;
                            //测试项，智能家控芯片是否装配
                            data.Idu_wifi_enable = (response_2f_0[25] & 2) >> 1;
                            //测试项，舒适风使能是否装配
                            data.Idu_comfortable_wind_enable = (response_2f_0[25] & 4) >> 2;
                            //测试项，追风使能是否装配
                            data.Idu_wind_chasing_enable = (response_2f_0[25] & 8) >> 3;
                            //测试项，避风使能是否装配
                            data.Idu_wind_shelter_enable = (response_2f_0[25] & 16) >> 4;
                            //测试项，无风感使能是否装配
                            data.Idu_no_wind_feel_enable = (response_2f_0[25] & 32) >> 5;
                            //测试项，强劲风使能是否装配
                            data.Idu_wind_strong_feel_enable = (response_2f_0[25] & 64) >> 6;
                            //测试项，全向风（3D立体风）使能是否装配
                            data.Idu_wind_3d_enable = (response_2f_0[25] & 128) >> 7;
                        }

                        // Byte 26: the low nibble is the display content code (0-15), and bits 4-7
                        // are single flags.
                        if (!(26 > effetive_len))
                        {
                            //数码管显示内容： 0：显示温度（1:C  2：F）
                            data.Idu_digital_num = response_2f_0[26] & 15;
                            //显示板接入：（0：IDU 1：MCU，无显示板，且有参数可以显示）
                            data.Idu_display_board = (response_2f_0[26] & 16) >> 4;
                            //智眸接入：（0：IDU 1：无智眸，且有参数可以显示）
                            data.Idu_smart_eye = (response_2f_0[26] & 32) >> 5;
                            //远程面板的光感装配，（0：默认  1：有光感）  物理面板则是 0：没有光感 1：有光感
                            data.Idu_light_sensitive = (response_2f_0[26] & 64) >> 6;
                            //参数掉电存储机制：0：默认  1：不掉电存储需求
                            data.Idu_parameter_memory = (response_2f_0[26] & 128) >> 7;
                        }
                        // Electric heating power is decoded in two ranges, and raw values 201-255
                        // match neither range, so the field is left unset.
                        if (!(27 > effetive_len))
                        {
                            //电加热额定功率  电加热功率（0~100：0~5000W）
                            if (response_2f_0[27] >= 0 && response_2f_0[27] <= 100)
                            {
                                // 0-100 are steps of 50 W: a raw 60 gives 3000 W. The >= 0 test is
                                // always true for a byte.
                                data.Electric_heating_power = response_2f_0[27] * 50;
                            }
                            //电加热功率（101~200：5100~15000W；）
                            if (response_2f_0[27] >= 101 && response_2f_0[27] <= 200)
                            {
                                // 101-200 are steps of 100 W above 5000: a raw 150 gives 150 * 100
                                // - 5000 = 10000 W, and 101 gives 5100 W.
                                data.Electric_heating_power = response_2f_0[27] * 100 - 5000;
                            }
                        }
                        // Byte 28 is eight assembly flags: bit 0 electric heating through bit 7
                        // humidity sensor.
                        if (!(28 > effetive_len))
                        {
                            //电加热装配
                            data.Electric_heating_valid = (response_2f_0[28] & 1);
                            // TVOC的装配
                            data.TVOC_sensor_valid = (response_2f_0[28] & 2) >> 1;
                            // CO2浓度的装配
                            data.CO2_sensor_valid = (response_2f_0[28] & 4) >> 2;
                            // CH2O的装配（单位：ug/m3）
                            data.Formaldehyde_sensor_valid = (response_2f_0[28] & 8) >> 3;
                            // 电除尘的装配
                            data.Ele_pro_valid = (response_2f_0[28] & 16) >> 4;
                            // 加湿器的装配
                            data.Humidify_valid = (response_2f_0[28] & 32) >> 5;
                            // PM传感器 (切换CO2)
                            //0：无PM传感器或切换CO2；1：有PM传感器
                            data.PM_sensor_valid1 = (response_2f_0[28] & 64) >> 6;
                            // 湿度传感器1
                            data.Humidity_sensor_valid = (response_2f_0[28] & 128) >> 7;
                        }

                        // The whole byte is stored without masking, so codes outside the listed
                        // 0-5 pass through as they are.
                        if (!(29 > effetive_len))
                        {
                            //模块1类型
                            //0：使能所在位没有配置传感器模块；
                            //1：使能所在位配置压差开关传感器模块(须校正方向)；2：使能所在位配置压差传感器模块(须校正方向)；
                            //3：使能所在位配置新冷媒传感器模块(R32)；4：使能所在位配置甲醛传感器模块；5：复位脉冲还未上报（与模块不相关）
                            data.Module1_type = response_2f_0[29];
                        }

                        if (!(30 > effetive_len))
                        {
                            //模块2类型
                            data.Module2_type = response_2f_0[30];
                        }
                        // Byte 31 is stored whole in Driver_version.
                        if (!(31 > effetive_len))
                        {
                            //模块3类型
                            data.Driver_version = response_2f_0[31];
                        }
                        //from matrix v2.01
                        if (!(32 > effetive_len))
                        {
                            //机型设置： 
                            //0-自发电的电除尘机（IDU双插拔位设置1表示发低压，发电加热接口PIN脚可以输出相应的值），
                            //1-由PCB控制的电除尘机（设置1表示发低压，发电加热接口PIN脚不能输出相应值）， 
                            //2-有段显吹扫的风机， 3-有段显外风机，4-有段显影响噪音的部件， 5-支持自适应风机控制（无风感）， 
                            //6-无段显外风机(控制外风机开关，但不用于主板处理外风机逻辑)， 7-有段显外风机(控制外风机开关，用于主板处理外风机逻辑)
                            data.Extented_num = response_2f_0[32] & 7;
                            //自动模式时风速设定使能
                            data.AutoModeWindSpeelCanSet = (response_2f_0[32] & 8) >> 3;
                            //是否启用双热源引出
                            data.Is_dual_heat_source_control = (response_2f_0[32] & 16) >> 4;
                            //是否溶液制热水阀控制
                            data.Is_heating_water_valve_control = (response_2f_0[32] & 32) >> 5;
                            //是否支持制冷剂传感器
                            data.Is_support_refrigerant_sensor = (response_2f_0[32] & 64) >> 6;
                            //是否支持分体燃气
                            data.Is_supports_gas_control = (response_2f_0[32] & 128) >> 7;
                        }
                        // Byte 33 is parsed only when it is not 0xFF; otherwise chip model and
                        // voltage version keep their defaults.
                        if (!(33 > effetive_len))
                        {
                            //bit0-原版沿用23488FF贴片；
                            //bit1-支持23499BD-296XC方案
                            if (response_2f_0[33] != 0XFF)
                            {
                                // Bits 0-2 give the chip model (0-7), and the next line takes bits
                                // 3-4 as the voltage version (0-3); bits 5-7 are not read.
                                data.Chip_model = response_2f_0[33] & 7;
                                data.Voltage_version = (response_2f_0[33] & 24) >> 3;
                            }
                        }
                        if (!(34 > effetive_len))
                        {
                            //程序版本号
                            if (response_2f_0[34] != 0XFF)
                            {
                                // The low nibble is the main version and the high nibble the sub
                                // version, so 0x21 gives main 1 and sub 2; 0xFF leaves both unset.
                                data.Program_main_version = response_2f_0[34] & 15;
                                data.Program_sub_version = (response_2f_0[34] & 240) >> 4;
                            }
                        }
                        if (!(35 > effetive_len))
                        {
                            //程序修正版本号
                            data.Software_version = response_2f_0[35];
                        }
                        // The guard uses index 37 because this field spans two bytes; bytes 36-37
                        // form a big-endian 16-bit value, so 0x01, 0x02 gives 258.
                        if (!(37 > effetive_len))
                        {
                            //厂家代码
                            data.Refrigerant_sensor_manufacturer = response_2f_0[36] * 256 + response_2f_0[37];
                        }
                        if (!(38 > effetive_len))
                        {
                            //通信主版本
                            data.Communication_board_main_version = response_2f_0[38];
                        }
                        if (!(39 > effetive_len))
                        {
                            //通信副版本
                            data.Communication_board_sub_version = response_2f_0[39];
                        }

                        if (!(40 > effetive_len))
                        {
                            //主版本
                            data.Refrigerant_sensor_main_version = response_2f_0[40];
                        }
                        if (!(41 > effetive_len))
                        {
                            //副版本
                            data.Refrigerant_sensor_sub_version = response_2f_0[41];
                        }

                        if (!(42 > effetive_len))
                        {
                            //水泵软件版本
                            data.Pump_software_version = response_2f_0[42];
                        }
                        // Bytes 43-44 are combined big-endian like bytes 36-37, which is why the
                        // guard checks index 44.
                        if (!(44 > effetive_len))
                        {
                            //芯片型号
                            data.Water_pump_chip_ID = response_2f_0[43] * 256 + response_2f_0[44];
                        }
                    }
                }

                // Null here means the length, tail or command checks rejected the frame.
                return data;
            }
            catch (Exception)
            {
                // Any exception during decoding is reported to the caller only as null, with no
                // details.
                return null;
            }
        }

    }
}
