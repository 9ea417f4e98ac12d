/*
 * Detects two indoor-unit cooling faults, a too-high evaporator temperature and too little
 * refrigerant flow, and rolls each up to a system verdict weighted by rated horsepower. Both
 * per-unit checks group samples by IduAddress and turn each sample into condition flags. While a
 * flag stays set, its duration grows by the time from one sample to the next, and an alarm is
 * raised once every required duration passes its limit. Alarm times are appended to class fields
 * and then narrowed to times in oduRunCoolEnoughTimeGroup, so that field must be filled before
 * these calls for the filter to apply. The system checks call the per-unit checks and copy the
 * kept times into the system-level fields.
 */
using diagnosis_analysis.model;
using System;
using System.Collections.Generic;
using System.Linq;

namespace diagnosis_analysis.service
{
    public partial class InsufficientCoolingCapacityDiagnosisServiceImpl : InsufficientCoolingCapacityDiagnosisService
    {
        /// <summary>
        /// Returns one entry per alarming sample, or one per unit after the outdoor-time filter,
        /// for units whose cooling flag, evaporator-temperature flag and temperature-gap flag have
        /// each held long enough. It also appends every alarm time to
        /// iduEvaporationTempHighTimeGroup, which CheckIfSysIduEvaporationTempeHigh reads
        /// afterwards.
        /// </summary>
        public List<ResultEntity> CheckIfIduEvaporationTempHigh(List<IduInformation> iduInformationList, List<SpecialInformation> specialInformationList)
        {
            List<ResultEntity> result = new List<ResultEntity>();
            // Takes the first non-null Protocol_version found in any row. If none exists this is
            // null, neither the 0 nor the 1 branch of the evaporator condition can match, and no
            // alarm can be raised.
            var matchVersion = specialInformationList.Where(specialInformation => specialInformation.Protocol_version != null).Select(specialInformation => specialInformation.Protocol_version).FirstOrDefault();
            //迭代每台 室内机总三个项点，履历号，时间
            var iduGroup = iduInformationList.Where(iduInformation => iduInformation.IduAddress != null).GroupBy(iduInformation => iduInformation.IduAddress);
            // GroupBy keeps input order inside each address, so durations are only meaningful when
            // each unit's samples arrive in time order.
            foreach (var item in iduGroup)
            {
                //制冷运行标志持续时间
                bool match_idu_cool = false;
                //IDU蒸发器温度过高持续时间
                bool match_idu_evaporation_temp_matched = false;
                //IDU温度与设定温度差持续时间
                bool match_idu_electronic_ex = false;
                var key = item.Key;
                // Holds the previous sample's time for this unit only. Its default value is never
                // used, because all flags start false and the first sample only resets the
                // durations.
                DateTime previous_evaporation_temp_high_timestamp = default(DateTime);
                //IDU蒸发器温度过高持续时间
                double idu_sysnum_conditiono_time_evaporation = 0;
                //IDU制冷运行标志持续时间
                double idu_sysnum_conditiono_time_cool = 0;
                //IDU温度与设定温度差持续时间
                double idu_sysnum_conditiono_time_electronic_ex = 0;
                foreach (var idu in item)
                {
                    var timestamp = idu.TimeStamp.GetValueOrDefault();
                    //制冷运行标志持续时间
                    var idu_run_mode = idu.Idu_run_mode.GetValueOrDefault();
                    //供电信号
                    var idu_need_power = idu.Idu_need_power.GetValueOrDefault();
                    //IDU入口制冷剂温度
                    var indoor_temp_t1 = idu.Indoor_temp_t1.GetValueOrDefault();
                    //IDU出口制冷剂温度
                    var indoor_temp_t2 = idu.Indoor_temp_t2.GetValueOrDefault();
                    //IDU管壁气体温度
                    var indoor_temp_t2a = idu.Indoor_temp_t2a.GetValueOrDefault();
                    //IDU管壁液体温度
                    var indoor_temp_t2b = idu.Indoor_temp_t2b.GetValueOrDefault();
                    //IDU 过热度Indoor_Sh
                    var indoor_sh = idu.Indoor_sh.GetValueOrDefault();
                    //IDU设定温度
                    var controller_temp_t1 = idu.Controller_temp_t1.GetValueOrDefault();
                    //IDU的目标温度
                    var idu_set_temp = idu.Idu_set_temp.GetValueOrDefault();
                    //制冷运行标志持续时间
                    if (match_idu_cool)
                    {
                        // A flag set on the previous sample adds the gap from that sample to this
                        // one. A cleared flag resets its duration to zero, so only an unbroken run
                        // of matching samples counts.
                        idu_sysnum_conditiono_time_cool += CalculationTimeDisparity(timestamp, previous_evaporation_temp_high_timestamp);
                    }
                    else
                    {
                        idu_sysnum_conditiono_time_cool = 0;
                    }

                    //IDU蒸发器温度过高持续时间
                    if (match_idu_evaporation_temp_matched)
                    {
                        idu_sysnum_conditiono_time_evaporation += CalculationTimeDisparity(timestamp, previous_evaporation_temp_high_timestamp);
                    }
                    else
                    {
                        idu_sysnum_conditiono_time_evaporation = 0;
                    }

                    if (match_idu_electronic_ex)
                    {
                        idu_sysnum_conditiono_time_electronic_ex += CalculationTimeDisparity(timestamp, previous_evaporation_temp_high_timestamp);
                    }
                    else
                    {
                        idu_sysnum_conditiono_time_electronic_ex = 0;
                    }

                    // Durations are compared against 31, 11 and 21 in the units
                    // CalculationTimeDisparity returns. Example: with samples 10 apart and all
                    // flags set from the first sample on, the fourth sample reaches 30 on each
                    // duration. That passes the 11 and 21 limits but not 31, so the fifth sample,
                    // at 40, is the first to alarm.
                    if (idu_sysnum_conditiono_time_cool >= (30 + 1) && idu_sysnum_conditiono_time_evaporation >= (10 + 1) && idu_sysnum_conditiono_time_electronic_ex >= (20 + 1))
                    {
                        // Every sample past the limits adds its own entry, so a long fault
                        // produces many entries until the filter below collapses them.
                        result.Add(new ResultEntity() { AlarmStatus = true, AlarmTime = timestamp, DeviceAddress = key });
                        //IDU蒸发器温度过高持续时间
                        iduEvaporationTempHighTimeGroup.Add(new MatchRequirementDataTime() { Address = key.Value, TimeStamp = timestamp });
                    }

                    //制冷运行标志持续时间
                    if ((idu_run_mode == 2 || idu_run_mode == 6) && idu_need_power == 1)
                    {
                        // The flags are set after the duration check, so this sample's state only
                        // counts toward the time up to the next sample.
                        match_idu_cool = true;
                    }
                    else
                    {
                        match_idu_cool = false;
                    }

                    //IDU蒸发器温度过高持续时间
                    if ((matchVersion == 0 && indoor_temp_t2b - indoor_sh > 12
                        && indoor_temp_t1 - Math.Min(indoor_temp_t2a, indoor_temp_t2b) >= 6)
                        || matchVersion == 1
                        && Math.Min(indoor_temp_t2, indoor_temp_t2b) > 12
                        && indoor_temp_t1 - Math.Min(indoor_temp_t2, indoor_temp_t2b) >= 6)
                    {
                        // Version 0 needs t2b minus the superheat above 12, and t1 at least 6
                        // above the lower of t2a and t2b. Version 1 needs the lower of t2 and t2b
                        // above 12, and t1 at least 6 above that same minimum.
                        match_idu_evaporation_temp_matched = true;
                    }
                    else
                    {
                        match_idu_evaporation_temp_matched = false;
                    }

                    //IDU温度与设定温度差持续时间
                    if (Math.Min(indoor_temp_t1, controller_temp_t1) - idu_set_temp >= 2)
                    {
                        // Example: t1 26, controller temperature 25 and set temperature 23 give
                        // min 25 minus 23 = 2, which sets the flag.
                        match_idu_electronic_ex = true;
                    }
                    else
                    {
                        match_idu_electronic_ex = false;
                    }

                    // Updated last, so the next sample measures its gap from this one.
                    previous_evaporation_temp_high_timestamp = timestamp;
                }
            }

            // Alarms are kept only when outdoor cooling was adequate, compared by exact timestamp
            // equality. When both lists have entries, alarms at other times are dropped and the
            // rest collapse to one entry per unit with its latest alarm time. Otherwise the result
            // keeps one entry per alarming sample.
            if (oduRunCoolEnoughTimeGroup.Count > 0 && iduEvaporationTempHighTimeGroup.Count > 0)
            {
                // Reassigns the shared field to only those times also present in
                // oduRunCoolEnoughTimeGroup. Entries this method appended are kept only when their
                // timestamp matches exactly.
                iduEvaporationTempHighTimeGroup = iduEvaporationTempHighTimeGroup.Where(item => oduRunCoolEnoughTimeGroup.Select(w => w.TimeStamp).Contains(item.TimeStamp)).ToList();
                result = result.Where(item => oduRunCoolEnoughTimeGroup.Select(w => w.TimeStamp).Contains(item.AlarmTime)).ToList();
                if (iduEvaporationTempHighTimeGroup.Count > 0)
                {
                    // Each remaining unit keeps one entry carrying its latest alarm time.
                    result = result.GroupBy(g => g.DeviceAddress).Select(item => new ResultEntity()
                    {
                        AlarmStatus = true,
                        DeviceAddress = item.Key,
                        AlarmTime = item.Max(m => m.AlarmTime)
                    }).ToList();
                }
            }
            return result;
        }

        /// <summary>
        /// Returns alarms for units whose run-mode flag and temperature-gap flag have lasted long
        /// enough, together with either a nearly full expansion valve plus lasting superheat, or a
        /// lasting temperature-spread flag. Alarm times are appended to
        /// iduRefrigerantFlowLessTimeGroup for CheckIfSysIduRefrigerantFlowLess.
        /// </summary>
        public List<ResultEntity> CheckIfIduRefrigerantFlowLess(List<IduInformation> iduInformationList, List<SpecialInformation> specialInformationList)
        {
            List<ResultEntity> result = new List<ResultEntity>();
            // As in the evaporator check, a null version makes every version-dependent flag false.
            var matchVersion = specialInformationList.Where(specialInformation => specialInformation.Protocol_version != null).Select(specialInformation => specialInformation.Protocol_version).FirstOrDefault();
            var iduGroup = iduInformationList.Where(iduInformation => iduInformation.IduAddress != null).GroupBy(iduInformation => iduInformation.IduAddress);
            foreach (var item in iduGroup)
            {
                var iduAddress = item.Key;
                // Valve type and rating come from the first special-information row for this
                // address. Either is null when no row matches, and then every horsepower
                // comparison below is false.
                int? iduExvType = specialInformationList.Where(specialInformation => specialInformation.IduAddress == iduAddress).Select(specialInformation => specialInformation.Idu_exv_type).FirstOrDefault();
                double? iduRunHorse = specialInformationList.Where(specialInformation => specialInformation.IduAddress == iduAddress).Select(specialInformation => specialInformation.Idu_run_horse).FirstOrDefault();
                int bd_exv_value = 0;
                // Picks the valve full-open reference from valve type, protocol version and
                // rating. Example: type 2, version 1 and rating 2.0 give 1600. Type 0, version 0
                // and rating 12 give 438. An unknown or null type leaves 0, so the open-valve test
                // below passes for any non-negative opening.
                if (iduExvType == 0)
                {
                    bd_exv_value = 480;
                    if (matchVersion == 0 && iduRunHorse > 10)
                    {
                        bd_exv_value = 438;
                    }
                    if (matchVersion == 1 && iduRunHorse <= 2.5)
                    {
                        bd_exv_value = 400;
                    }
                }
                else if (iduExvType == 1)
                {
                    bd_exv_value = 3000;
                }
                else if (iduExvType == 2)
                {
                    bd_exv_value = 2000;
                    if (matchVersion == 0)
                    {
                        bd_exv_value = 1920;
                    }
                    if (matchVersion == 1 && iduRunHorse <= 2.5)
                    {
                        bd_exv_value = 1600;
                    }
                }

                //过冷模式标志不匹配
                bool match_mode_not = false;
                //制冷运行标志 持续时间
                bool match_cool = false;
                //空调SysAvg大于6，且电子膨胀阀全开持续时间
                bool match_idu_ex_maxx = false;
                //IDU温度与设定温度差持续时间
                bool match_sh = false;
                //告警延时时间变化的时间点
                DateTime previous_cool_matched_timestamp = default(DateTime);
                //过冷模式标志不匹配 持续时间
                double idu_sysnum_conditiond_time_mode_not = 0;
                //制冷运行标志 持续时间
                double idu_sysnum_conditiond_time_cool = 0;
                //空调SysAvg大于6，且电子膨胀阀全开持续时间
                double idu_sysnum_conditiond_time_ex_maxx = 0;
                //IDU温度与设定温度差持续时间
                double idu_sysnum_conditiond_time_sh = 0;

                // Durations in this loop all measure from previous_cool_matched_timestamp, using
                // the same carry-forward scheme as the evaporator check.
                foreach (var idu in item)
                {
                    var timestamp = idu.TimeStamp.GetValueOrDefault();
                    //过冷模式标志不匹配
                    var indoorRunMode_Conflict = idu.Indoor_runMode_conflict.GetValueOrDefault();
                    //制冷运行标志
                    var idu_run_mode = idu.Idu_run_mode.GetValueOrDefault();
                    //供电信号
                    var idu_need_power = idu.Idu_need_power.GetValueOrDefault();
                    //IDU入口制冷剂温度
                    var indoor_temp_t1 = idu.Indoor_temp_t1.GetValueOrDefault();
                    //IDU出口制冷剂温度
                    var indoor_temp_t2 = idu.Indoor_temp_t2.GetValueOrDefault();
                    //IDU管壁上气体的温度
                    var indoor_temp_t2a = idu.Indoor_temp_t2a.GetValueOrDefault();
                    //IDU管壁液体的温度
                    var indoor_temp_t2b = idu.Indoor_temp_t2b.GetValueOrDefault();
                    //IDU 过热度Indoor_Sh
                    var indoor_sh = idu.Indoor_sh.GetValueOrDefault();
                    //电子膨胀阀 实际开度值
                    var electronic_ex = idu.Electronic_ex.GetValueOrDefault();
                    //IDU设定温度
                    var controller_temp_t1 = idu.Controller_temp_t1.GetValueOrDefault();
                    //IDU的目标温度
                    var idu_set_temp = idu.Idu_set_temp.GetValueOrDefault();

                    //过冷模式标志不匹配
                    if (match_mode_not)
                    {
                        // A flag set on the previous sample extends its duration by the gap to
                        // this sample. A cleared flag resets it to zero.
                        idu_sysnum_conditiond_time_mode_not += CalculationTimeDisparity(timestamp, previous_cool_matched_timestamp);
                    }
                    else
                    {
                        idu_sysnum_conditiond_time_mode_not = 0;
                    }

                    //制冷运行标志
                    if (match_cool)
                    {
                        idu_sysnum_conditiond_time_cool += CalculationTimeDisparity(timestamp, previous_cool_matched_timestamp);
                    }
                    else
                    {
                        idu_sysnum_conditiond_time_cool = 0;
                    }

                    //空调SysAvg大于6，且电子膨胀阀全开持续时间
                    if (match_idu_ex_maxx)
                    {
                        idu_sysnum_conditiond_time_ex_maxx += CalculationTimeDisparity(timestamp, previous_cool_matched_timestamp);
                    }
                    else
                    {
                        idu_sysnum_conditiond_time_ex_maxx = 0;
                    }


                    //IDU温度与设定温度差持续时间
                    if (match_sh)
                    {
                        idu_sysnum_conditiond_time_sh += CalculationTimeDisparity(timestamp, previous_cool_matched_timestamp);
                    }
                    else
                    {
                        idu_sysnum_conditiond_time_sh = 0;
                    }

                    // Because && binds before ||, the valve branch needs both the current opening
                    // at least 95% of the reference and a cool duration of 11. Either that or an
                    // ex_maxx duration of 11 must hold alongside mode_not at least 31 and sh at
                    // least 21. Example: reference 1600 gives an opening threshold of 1520.
                    if (idu_sysnum_conditiond_time_mode_not >= (30 + 1) && idu_sysnum_conditiond_time_sh >= (20 + 1) && (electronic_ex >= bd_exv_value * 0.95 && idu_sysnum_conditiond_time_cool >= (10 + 1) || idu_sysnum_conditiond_time_ex_maxx >= (10 + 1)))
                    {
                        result.Add(new ResultEntity() { AlarmStatus = true, AlarmTime = timestamp, DeviceAddress = iduAddress });
                        iduRefrigerantFlowLessTimeGroup.Add(new MatchRequirementDataTime() { Address = iduAddress.Value, TimeStamp = timestamp });
                    }
                    // Recorded before the flags are recomputed. The flags do not read it, so this
                    // order gives the same result as updating it last.
                    previous_cool_matched_timestamp = timestamp;

                    //过冷模式标志不匹配
                    if ((idu_run_mode == 2 || idu_run_mode == 4) && idu_need_power == 1)
                    {
                        // Run modes 2 or 4 with the power signal at 1 set this flag.
                        match_mode_not = true;
                    }
                    else
                    {
                        match_mode_not = false;
                    }

                    //制冷运行标志
                    if ((matchVersion == 0 && indoor_sh > 6)
                        || (matchVersion == 1 && indoor_temp_t2b - indoor_temp_t2 > 6))
                    {
                        // Version 0 tests the reported superheat. Version 1 tests the spread
                        // between t2b and t2 instead.
                        match_cool = true;
                    }
                    else
                    {
                        match_cool = false;
                    }

                    //空调SysAvg大于6，且电子膨胀阀全开持续时间
                    if ((matchVersion == 0 && indoor_temp_t1 - Math.Min(indoor_temp_t2a, indoor_temp_t2b) < 6)
                        || (matchVersion == 1 && (Math.Max(indoor_temp_t2, indoor_temp_t2b) > 15 || indoor_temp_t1 - Math.Min(indoor_temp_t2, indoor_temp_t2b) < 6)))
                    {
                        // For version 1, a maximum of t2 and t2b above 15 sets the flag on its
                        // own, even when the t1 gap is 6 or more.
                        match_idu_ex_maxx = true;
                    }
                    else
                    {
                        match_idu_ex_maxx = false;
                    }

                    //IDU温度与设定温度差持续时间
                    if (Math.Min(indoor_temp_t1, controller_temp_t1) - idu_set_temp >= 2)
                    {
                        // Uses the same temperature-gap rule as the evaporator check.
                        match_sh = true;
                    }
                    else
                    {
                        match_sh = false;
                    }
                }
            }

            // Uses the same exact-timestamp filter and per-unit collapse as the evaporator check,
            // applied to iduRefrigerantFlowLessTimeGroup.
            if (oduRunCoolEnoughTimeGroup.Count > 0 && iduRefrigerantFlowLessTimeGroup.Count > 0)
            {
                iduRefrigerantFlowLessTimeGroup = iduRefrigerantFlowLessTimeGroup.Where(item => oduRunCoolEnoughTimeGroup.Select(w => w.TimeStamp).Contains(item.TimeStamp)).ToList();
                result = result.Where(item => oduRunCoolEnoughTimeGroup.Select(w => w.TimeStamp).Contains(item.AlarmTime)).ToList();
                if (iduRefrigerantFlowLessTimeGroup.Count > 0)
                {
                    result = result.GroupBy(g => g.DeviceAddress).Select(item => new ResultEntity()
                    {
                        AlarmStatus = true,
                        DeviceAddress = item.Key,
                        AlarmTime = item.Max(m => m.AlarmTime)
                    }).ToList();
                }
            }
            return result;
        }


        /// <summary>
        /// Returns true only when CheckIfIduRunOverload reports an AlarmStatus of true. A null or
        /// false status gives false.
        /// </summary>
        public bool CheckIfSysIduAvgFanLow(List<OduInformation> oduInformationList, List<IduInformation> iduInformationList, List<SpecialInformation> specialInformationList)
        {
            bool result = false;
            var oduResult = CheckIfIduRunOverload(oduInformationList, iduInformationList, specialInformationList);
            if (oduResult.AlarmStatus.GetValueOrDefault())
            {
                result = true;
            }
            return result;
        }

        /// <summary>
        /// Alarms when the indoor units flagged by CheckIfIduEvaporationTempHigh carry at least
        /// half the summed outdoor rating. The outdoor total is built by summing Odu_run_horse over
        /// distinct address-and-rating pairs, so repeated rows for one outdoor unit count once.
        /// </summary>
        public bool CheckIfSysIduEvaporationTempeHigh(List<IduInformation> iduInformationList, List<SpecialInformation> specialInformationList)
        {
            bool result = false;
            //所有室外机累加额定功率
            double idu_run_horse_cool_total_horse = specialInformationList.Where(specialInformation => specialInformation.Odu_run_horse > 0).Select(specialInformation => new { specialInformation.OduAddress, specialInformation.Odu_run_horse }).Distinct().Sum(item => item.Odu_run_horse).GetValueOrDefault();

            // This call also refreshes iduEvaporationTempHighTimeGroup, which is copied below.
            var iduEvaporationTempHighResult = CheckIfIduEvaporationTempHigh(iduInformationList, specialInformationList);

            if (iduEvaporationTempHighResult.Count > 0)
            {
                // Sums Idu_run_horse over every special-information row whose IduAddress appears
                // among the alarms. Rows are not de-duplicated here, and null ratings add nothing.
                double idu_all_air_pressure_low_total_horse = specialInformationList.Where(item => iduEvaporationTempHighResult.Select(w => w.DeviceAddress).Contains(item.IduAddress)).Sum(item => item.Idu_run_horse).GetValueOrDefault();

                // Example: alarmed units rated 4 and 6 against an outdoor total of 20 give 0.5,
                // which alarms. With an outdoor total of 0, a positive sum divides to infinity and
                // alarms, while a zero sum gives NaN and does not.
                if (idu_all_air_pressure_low_total_horse / idu_run_horse_cool_total_horse >= 0.5)
                {
                    // Appends the per-unit alarm times already narrowed by the outdoor filter.
                    // Nothing in this method clears the target first.
                    iduAvgEvaporationTempHighTimeGroup.AddRange(iduEvaporationTempHighTimeGroup);
                    result = true;
                }
            }
            return result;
        }

        /// <summary>
        /// Applies the same half-of-outdoor-capacity test to the units flagged by
        /// CheckIfIduRefrigerantFlowLess.
        /// </summary>
        public bool CheckIfSysIduRefrigerantFlowLess(List<IduInformation> iduInformationList, List<SpecialInformation> specialInformationList)
        {
            bool result = false;
            //所有室外机累加额定功率
            double idu_run_horse_cool_total_horse = specialInformationList.Where(specialInformation => specialInformation.Odu_run_horse > 0).Select(specialInformation => new { specialInformation.OduAddress, specialInformation.Odu_run_horse }).Distinct().Sum(item => item.Odu_run_horse).GetValueOrDefault();

            // This call also refreshes iduRefrigerantFlowLessTimeGroup, which is copied below.
            var iduRefrigerantFlowLessResult = CheckIfIduRefrigerantFlowLess(iduInformationList, specialInformationList);

            if (iduRefrigerantFlowLessResult.Count > 0)
            {
                // Each matching special-information row adds its Idu_run_horse, so duplicate rows
                // for one unit count more than once.
                double idu_all_air_pressure_low_total_horse = specialInformationList.Where(item => iduRefrigerantFlowLessResult.Select(w => w.DeviceAddress).Contains(item.IduAddress)).Sum(item => item.Idu_run_horse).GetValueOrDefault();

                // Division behaves as in the evaporator rollup: a zero outdoor total with any
                // alarmed rating yields infinity and passes.
                if (idu_all_air_pressure_low_total_horse / idu_run_horse_cool_total_horse >= 0.5)
                {
                    iduAvgRefrigerantFlowLessTimeGroup.AddRange(iduRefrigerantFlowLessTimeGroup);
                    result = true;
                }
            }
            return result;
        }
    }
}
