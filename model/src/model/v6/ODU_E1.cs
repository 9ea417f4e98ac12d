/*
 * Holds one parsed outdoor-unit status record: the shared address and length header, fault text,
 * temperatures, pressures, compressor and fan values, valve openings, voltages and a block of
 * switch states. Unlike IDU_D2_Other and MS_D8, it does not derive from BaseEntity, and it ends
 * with its own collection time and frame count. Measured quantities are mostly Nullable<double>
 * and counts or positions are mostly Nullable<int>, each null until assigned. The fifteen sv, st
 * and heater states are stored as object, and each one passes through a cast to
 * CommonEnum.CommonOpenEnum on write.
 */
using System;
using model.v6;
using model.enums.v6;
using static model.CommonEnum;

namespace model.v6
{
    // odu状态信息
    public class ODU_E1
    {
        /// <summary>
        /// 地址段低
        /// </summary>
        private Nullable<int> target_low_address;
        public Nullable<int> Target_low_address { get => target_low_address; set => target_low_address = value; }
        /// <summary>
        /// 地址段下高
        /// </summary>
        private Nullable<int> target_high_address;
        public Nullable<int> Target_high_address { get => target_high_address; set => target_high_address = value; }
        /// <summary>
        /// 源高段低
        /// </summary>
        private Nullable<int> original_low_address;
        public Nullable<int> Original_low_address { get => original_low_address; set => original_low_address = value; }
        /// <summary>
        /// 源高段高
        /// </summary>
        private Nullable<int> original_high_address;
        public Nullable<int> Original_high_address { get => original_high_address; set => original_high_address = value; }
        /// <summary>
        /// 长度
        /// </summary>
        private Nullable<int> contentLength = 0;
        public Nullable<int> ContentLength { get => contentLength; set => contentLength = value; }

        /// <summary>
        /// ODU故障
        /// </summary>
        private string odu_fault; //故障
        public string Odu_fault { get => odu_fault; set => odu_fault = value; }

        /// <summary>
        /// ODU HP
        /// </summary>
        private Nullable<int> oduHp;
        public Nullable<int> OduHp { get => oduHp; set => oduHp = value; }

        /// <summary>
        /// T3
        /// </summary>
        private Nullable<double> t3;
        /// <summary>
        /// T3 and T4 are doubles, so fractional readings are kept, and null stays distinct from a
        /// reading of 0.
        /// </summary>
        public Nullable<double> T3 { get => t3; set => t3 = value; }

        /// <summary>
        /// T4
        /// </summary>
        private Nullable<double> t4;
        public Nullable<double> T4 { get => t4; set => t4 = value; }

        /// <summary>
        /// 散热器温sensor值
        /// </summary>
        private Nullable<double> radiatorTemp;
        public Nullable<double> RadiatorTemp { get => radiatorTemp; set => radiatorTemp = value; }
        /// <summary>
        /// highPressure
        /// </summary>
        private Nullable<double> highPressure;
        /// <summary>
        /// Both pressures are doubles that stay null until assigned, so a missing pressure is never
        /// confused with a pressure of 0.
        /// </summary>
        public Nullable<double> HighPressure { get => highPressure; set => highPressure = value; }
        /// <summary>
        /// lowerPressure
        /// </summary>
        private Nullable<double> lowerPressure;
        public Nullable<double> LowerPressure { get => lowerPressure; set => lowerPressure = value; }
        /// <summary>
        /// 压缩机running need energy
        /// </summary>
        private Nullable<int> runningNeedEnergy;
        public Nullable<int> RunningNeedEnergy { get => runningNeedEnergy; set => runningNeedEnergy = value; }
        /// <summary>
        /// 状态sv1
        /// </summary>
        private object sv1;
        /// <summary>
        /// Every sv, st and heater setter in this class casts the incoming object to
        /// CommonEnum.CommonOpenEnum. An object that cast rejects makes the setter throw and leaves
        /// the old value. An accepted object is stored and read back typed as object, so callers
        /// cast it again before comparing. Until the first write, the field holds null.
        /// </summary>
        public  object Sv1 { get => sv1; set => sv1 = (CommonEnum.CommonOpenEnum)value; }
        /// <summary>
        /// 状态sv2
        /// </summary>
        private object sv2;
        public object Sv2 { get => sv2; set => sv2 = (CommonEnum.CommonOpenEnum)value; }
        /// <summary>
        /// 状态sv3
        /// </summary>
        private object sv3;
        public object Sv3 { get => sv3; set => sv3 = (CommonEnum.CommonOpenEnum)value; }
        /// <summary>
        /// 状态sv4
        /// </summary>
        private object sv4;
        public object Sv4 { get => sv4; set => sv4 = (CommonEnum.CommonOpenEnum)value; }
        /// <summary>
        /// 状态sv5
        /// </summary>
        private object sv5;
        /// <summary>
        /// Sv5 through Sv8 follow the same cast-on-write rule as Sv1.
        /// </summary>
        public object Sv5 { get => sv5; set => sv5 = (CommonEnum.CommonOpenEnum)value; }
        /// <summary>
        /// 状态sv6
        /// </summary>
        private object sv6;
        public object Sv6 { get => sv6; set => sv6 = (CommonEnum.CommonOpenEnum)value; }
        /// <summary>
        /// 状态sv7
        /// </summary>
        private object sv7;
        public object Sv7 { get => sv7; set => sv7 = (CommonEnum.CommonOpenEnum)value; }
        /// <summary>
        /// 状态sv8
        /// </summary>
        private object sv8;
        public object Sv8 { get => sv8; set => sv8 = (CommonEnum.CommonOpenEnum)value; }
        /// <summary>
        /// 状态st1
        /// </summary>
        private object st1;
        /// <summary>
        /// The st states use the same CommonOpenEnum cast as the sv states, so they accept and
        /// reject exactly the same inputs.
        /// </summary>
        public object St1 { get => st1; set => st1 = (CommonEnum.CommonOpenEnum)value; }
        /// <summary>
        /// 状态st2
        /// </summary>
        private object st2;
        public object St2 { get => st2; set => st2 = (CommonEnum.CommonOpenEnum)value; }
        /// <summary>
        /// 状态st3
        /// </summary>
        private object st3;
        public object St3 { get => st3; set => st3 = (CommonEnum.CommonOpenEnum)value; }
        /// <summary>
        /// 状态sv8b
        /// </summary>
        private object sv8b;
        /// <summary>
        /// Sv8b has its own field, separate from Sv8, and it is not updated when Sv8 is.
        /// </summary>
        public object Sv8b { get => sv8b; set => sv8b = (CommonEnum.CommonOpenEnum)value; }
        /// <summary>
        /// 状态sv9
        /// </summary>
        private object sv9;
        public object Sv9{ get => sv9; set => sv9= (CommonEnum.CommonOpenEnum)value; }
        /// <summary>
        /// 电子辅助加热器一
        /// </summary>
        private object electricAuxiliaryHeat1;
        /// <summary>
        /// The two auxiliary heater states go through the same CommonOpenEnum cast as the valve
        /// states, so a heater value that cast rejects throws on assignment.
        /// </summary>
        public object ElectricAuxiliaryHeat1 { get => electricAuxiliaryHeat1; set => electricAuxiliaryHeat1 = (CommonEnum.CommonOpenEnum)value; }
        /// <summary>
        /// 电子辅助加热器二
        /// </summary>
        private object electricAuxiliaryHeat2;
        public object ElectricAuxiliaryHeat2 { get => electricAuxiliaryHeat2; set => electricAuxiliaryHeat2 = (CommonEnum.CommonOpenEnum)value; }
        /// <summary>
        /// 散热制冷剂温度 C
        /// </summary>
        private Nullable<double> refrigerantHeatDissipationTemp;
        /// <summary>
        /// This refrigerant temperature is a double and keeps fractional degrees, unlike the
        /// integer exhaust and radiator/IH temperatures further down.
        /// </summary>
        public Nullable<double> RefrigerantHeatDissipationTemp { get=>refrigerantHeatDissipationTemp;  set=>refrigerantHeatDissipationTemp= value; }
        /// <summary>
        /// 过热度
        /// </summary>
        private Nullable<int> superHeat;
        /// <summary>
        /// Superheat is a whole number here, while SYS_E0 exposes a superheat level as a cast
        /// object. The two are stored independently.
        /// </summary>
        public Nullable<int> SuperHeat { get => superHeat; set => superHeat = value; }
        /// <summary>
        /// Compressor1Frequency
        /// </summary>
        private Nullable<int>  compressor1Frequency;
        /// <summary>
        /// Compressor frequencies, fan profiles, expansion valve openings and exhaust temperatures
        /// are whole numbers, while compressor currents are doubles. Assigning a double to one of
        /// the integer properties needs an explicit conversion, which truncates the fraction toward
        /// zero.
        /// </summary>
        public Nullable<int> Compressor1Frequency { get => compressor1Frequency; set => compressor1Frequency = value; }
        // <summary>
        /// WindProfile1
        /// </summary>
        private  Nullable<int> windProfile1;
        public Nullable<int> WindProfile1 { get => windProfile1; set => windProfile1 = value; }
        /// <summary>
        /// 电子膨胀阀1
        /// </summary>
        private Nullable<int> oduDeviceElectronicExpansion1;
        public Nullable<int> OduDeviceElectronicExpansion1 { get => oduDeviceElectronicExpansion1; set => oduDeviceElectronicExpansion1 = value; }
        /// <summary>
        /// 排气温度
        /// </summary>
        private Nullable<int> oduDeviceExhaustTemp1;
        public Nullable<int> OduDeviceExhaustTemp1 { get => oduDeviceExhaustTemp1; set => oduDeviceExhaustTemp1 = value; }
        /// <summary>
        /// Compressor Current 1
        /// </summary>
        private Nullable<double> compressorCurrent1;
        public Nullable<double> CompressorCurrent1 { get => compressorCurrent1; set => compressorCurrent1 = value; }
        /// <summary>
        /// Compressor2Frequency 
        /// </summary>

        private Nullable<int> compressor2Frequency;
        /// <summary>
        /// The second compressor's fields mirror the first set one for one. None of them is derived
        /// from the first set.
        /// </summary>
        public Nullable<int> Compressor2Frequency { get => compressor2Frequency; set => compressor2Frequency = value; }
        // <summary>
        /// WindProfile2
        /// </summary>
        private Nullable<int> windProfile2;
        public Nullable<int> WindProfile2 { get => windProfile2; set => windProfile2 = value; }
        /// <summary>
        /// 电子膨胀阀2
        /// </summary>
        private Nullable<int> oduDeviceElectronicExpansion2;
        public Nullable<int> OduDeviceElectronicExpansion2 { get => oduDeviceElectronicExpansion2; set => oduDeviceElectronicExpansion2 = value; }
        /// <summary>
        /// 排气温度2
        /// </summary>
        private Nullable<int> oduDeviceExhaustTemp2;
        public Nullable<int> OduDeviceExhaustTemp2 { get => oduDeviceExhaustTemp2; set => oduDeviceExhaustTemp2 = value; }
        /// <summary>
        /// compressorCurrent2
        /// </summary>
        private Nullable<double> compressorCurrent2;
        public Nullable<double> CompressorCurrent2 { get => compressorCurrent2; set => compressorCurrent2 = value; }

        /// <summary>
        /// T6b
        /// </summary>
        private Nullable<double> t6b;
        public Nullable<double> T6b { get => t6b; set => t6b = value; }

        /// <summary>
        /// T6a
        /// </summary>
        private Nullable<double> t6a;
        public Nullable<double> T6a { get => t6a; set => t6a = value; }
        /// <summary>
        /// 电子膨胀阀3
        /// </summary>
        private Nullable<int> oduDeviceElectronicExpansion3;
        public Nullable<int> OduDeviceElectronicExpansion3 { get => oduDeviceElectronicExpansion3; set => oduDeviceElectronicExpansion3 = value; }
        /// <summary>
        /// ODU软件版本
        /// </summary>
        private Nullable<int> oduDeviceSoftVersion;
        public Nullable<int> OduDeviceSoftVersion { get=>oduDeviceSoftVersion;  set=>oduDeviceSoftVersion= value; }
        /// <summary>
        /// 散热器/IH温度
        /// </summary>
        private Nullable<int> radiatorOrIHTemp;
        /// <summary>
        /// RadiatorOrIHTemp is an integer, unlike the double RadiatorTemp above, so the two
        /// readings are separate values with different precision.
        /// </summary>
        public Nullable<int> RadiatorOrIHTemp { get => radiatorOrIHTemp; set => radiatorOrIHTemp = value; }
        /// <summary>
        /// T3b
        /// </summary>
        private Nullable<double> t3b;
        /// <summary>
        /// T3b is a separate double from T3 and is not computed from it.
        /// </summary>
        public Nullable<double> T3b { get => t3b; set => t3b = value; }
        /// <summary>
        /// 主控器交流输入电压
        /// </summary>
        private Nullable<int> acVoltage;
        /// <summary>
        /// The AC input voltage is a whole number, while the two DC bus voltages below are doubles.
        /// </summary>
        public Nullable<int> AcVoltage { get => acVoltage; set => acVoltage = value; }
        /// <summary>
        /// DC母线电压检测1
        /// </summary>
        private Nullable<double> dcVoltage1;
        public Nullable<double> DcVoltage1 { get => dcVoltage1; set => dcVoltage1 = value; }
        /// <summary>
        /// DC母线电压检测 2//
        /// </summary>
        private Nullable<double> dcVoltage2;
        public Nullable<double> DcVoltage2 { get => dcVoltage2; set => dcVoltage2 = value; }

        /// <summary>
        /// 板温
        /// </summary>
        private Nullable<double> t8;
        public Nullable<double> T8 { get=>t8;  set=>t8= value; }
        /// <summary>
        /// 压缩机顶温
        /// </summary>
        private Nullable<double> tl;
        public Nullable<double> Tl { get=>tl;  set=>tl= value; }
        /// <summary>
        /// 压缩机底温
        /// </summary>
        private Nullable<double> t9;
        public Nullable<double> T9 { get => t9; set => t9 = value; }
        /// <summary>
        /// 压缩机饱和蒸发温度
        /// </summary>
        private Nullable<double> tg;
        public Nullable<double> Tg { get => tg; set => tg = value; }
        /// <summary>
        /// 地热换热器
        /// </summary>
        private Nullable<double> t5;
        public Nullable<double> T5 { get => t5; set => t5 = value; }

        /// <summary>
        ///采集数据时间
        /// </summary>
        private DateTime createDateTime;
        /// <summary>
        /// DateTime is a value type, so CreateDateTime reads DateTime.MinValue, not null, until it
        /// is assigned. A record whose time was never set still carries a date.
        /// </summary>
        public DateTime CreateDateTime { get =>createDateTime; set => createDateTime = value; }

        /// <summary>
        /// Null until assigned, and not derived from any other property in this class.
        /// </summary>
        private Nullable<int> dataFrames;
        public Nullable<int> DataFrames { get => dataFrames; set => dataFrames = value; }
    }
}
