/*
 * Decides whether a refrigeration system is short of refrigerant, using outdoor, indoor and
 * combined sample rows, and returns a map from condition to a result entry. It first totals the
 * rated outdoor horse, then totals the indoor cooling horse for each timestamp. It then walks each
 * outdoor unit's samples and tracks how long the preceding samples stayed in run mode 2 or 4. Once
 * that run passes 30, it takes a ten-minute forward window and requires stable speeds and
 * temperatures plus a high indoor load. It then applies five temperature or pressure checks and a
 * match in iduAvgRefrigerantFlowLessTimeGroup. The final entry depends on whether every outdoor
 * address reached the high-load stage and whether any unit met all checks, and the method also
 * sets isSysAbilityNotEnoughNoReason.
 */
using diagnosis_analysis.enums;
using diagnosis_analysis.model;
using System;
using System.Collections.Generic;
using System.Linq;

namespace diagnosis_analysis.service
{
    /// <summary>
    /// 供冷能力不足检测实现类
    /// </summary>
    public partial class InsufficientCoolingCapacityDiagnosisServiceImpl : InsufficientCoolingCapacityDiagnosisService
    {
        /// <summary>
        /// 供冷能力不足检测诊断
        /// </summary>
        /// <param name="oduInformationList">外机数据</param>
        /// <param name="iduInformationList">室内机数据</param>
        /// <param name="specialInformationList">机组综合判断使用数据</param>
        /// <returns>供冷能力不足诊断结果</returns>
        public Dictionary<RefrigerantConditionEnum, ResultEntity> CheckIfSystemLessRefrigerant(List<OduInformation> oduInformationList, List<IduInformation> iduInformationList, List<SpecialInformation> specialInformationList)
        {
            // Always holds Normal, and at most one of Nothing or Less is added at the end: Nothing
            // needs some outdoor unit to miss the high-load stage and Less needs every unit to
            // reach it, so Add never meets a duplicate key.
            Dictionary<RefrigerantConditionEnum, ResultEntity> lastResultDataRefrigerant = new Dictionary<RefrigerantConditionEnum, ResultEntity>();
            // Stays at default DateTime unless some unit passes every check; if several units do,
            // the last one processed sets it.
            DateTime alarmTime = new DateTime();
            ResultEntity resultEntity = new ResultEntity();
            resultEntity.AlarmStatus = true;
            resultEntity.AlarmTime = alarmTime;
            lastResultDataRefrigerant.Add(RefrigerantConditionEnum.Normal, resultEntity);
            // allOduOperate becomes true only when each distinct outdoor address reached the
            // high-load stage; iSLess becomes true when any unit passed all five checks together
            // with the timestamp match.
            bool allOduOperate = false;
            bool iSLess = false;
            //保存至约设定判断时间的最大制冷运行室外机的地址集合 
            List<int> eERRList = new List<int>();

            // Sums Odu_run_horse over distinct (OduAddress, horse) pairs with horse above zero, so
            // repeated rows for one unit count once: rows (1,10), (1,10), (2,8) give 18. A unit
            // listed with two different horse values contributes both.
            double totalCoolIduHorse = specialInformationList.Where(specialInformation => specialInformation.Odu_run_horse > 0).Select(specialInformation => (address: specialInformation.OduAddress, Odu_run_horse: specialInformation.Odu_run_horse)).Distinct().Sum(item => item.Odu_run_horse) ?? 0;

            //满足条件的室内机数据
            Dictionary<DateTime?, double?> refrigerantDictionaryList = (from iduInformation in iduInformationList
                                                                        join specialInformation in specialInformationList
                                                                        on iduInformation.IduAddress equals specialInformation.IduAddress
                                                                        select new { iduInformation, specialInformation }).Where(g => (g.iduInformation.Idu_run_mode == 2 || g.iduInformation.Idu_run_mode == 6) && g.iduInformation.Idu_need_power == 1 && g.iduInformation.Idu_onoff == 1)
                                                                        .Select(g => (currentTimeStamp: g.iduInformation.TimeStamp, address: g.iduInformation.IduAddress, Idu_run_horse: g.specialInformation.Idu_run_horse)).GroupBy(item => item.currentTimeStamp).Select(iduInformationGroup => (TimeStamp: iduInformationGroup.Key, TotalRunCoolIduHorse: iduInformationGroup.Select(item => (address: item.address, Idu_run_horse: item.Idu_run_horse)).Distinct().Sum(item => item.Idu_run_horse))).ToDictionary(item => item.TimeStamp, item => item.TotalRunCoolIduHorse);

            //外机分组
            IEnumerable<IGrouping<int?, OduInformation>> oduInformationGroupList = oduInformationList.GroupBy(oduInformation => oduInformation.OduAddress);
            // Each outdoor address is examined on its own, and its samples are visited in the
            // order they appear in oduInformationList; the run durations below come from
            // consecutive entries in that order.
            foreach (IGrouping<int?, OduInformation> oduInformationGroup in oduInformationGroupList)
            {
                // A null address is recorded in eERRList as 0.
                int oduAddress = oduInformationGroup.Key ?? 0;
                // Per-unit tracking, reset for every group: the previous sample's time and mode,
                // and the accumulated time spent in mode 2 or 4.
                DateTime lastTimeStamp = new DateTime();
                double durationNotModef = 0d;
                int? lastSystemRunMode = null;
                foreach (OduInformation oduInformation in oduInformationGroup)
                {
                    // sys_tesAvg and sys_t2bAvg come from the current sample rather than from the
                    // window, and a missing value becomes 0.
                    double sys_tesAvg = oduInformation.System_tes ?? 0;
                    double sys_t2bAvg = oduInformation.System_t2bAvg ?? 0;
                    double odu_tc = oduInformation.Odu_tc ?? 0;
                    double odu_t4 = oduInformation.Odu_t4 ?? 0;
                    double odu_tl = oduInformation.Odu_tl ?? 0;
                    double odu_pc = oduInformation.Odu_pc ?? 0;
                    double odu_dsh = oduInformation.Odu_dsh ?? 0;

                    DateTime currentDateTime = oduInformation.TimeStamp ?? new DateTime();
                    // A missing run mode becomes 0, which ends the 2-or-4 run when the next sample
                    // is checked.
                    int System_run_mode = oduInformation.System_run_mode ?? 0;

                    // The duration grows only while the previous sample was in mode 2 or 4, by the
                    // gap CalculationTimeDisparity reports between the two samples. Any other
                    // previous mode resets it to 0, including on the first sample, where
                    // lastSystemRunMode is null. Example: modes 2, 2, 2 with gaps of 20 give 0,
                    // then 20, then 40, so the third sample passes the check below.
                    if (lastSystemRunMode == 2 || lastSystemRunMode == 4)
                    {
                        durationNotModef += CalculationTimeDisparity(currentDateTime, lastTimeStamp);
                    }
                    else
                    {
                        durationNotModef = 0;
                    }
                    // Once the run exceeds 30, each list below gathers this unit's values from the
                    // current timestamp to ten minutes after it, both ends inclusive. A sample
                    // with a timestamp lies in its own window, so those lists have at least one
                    // entry, and missing readings become 0.
                    if (durationNotModef > 30)
                    {

                        //外机压缩机01当前转速
                        List<double> compressor1SpeedList = oduInformationGroup.Where(w => w.TimeStamp >= currentDateTime && w.TimeStamp <= currentDateTime.AddMinutes(10)).Select(s => s.Odu_compressor1_speed ?? 0).ToList();

                        //外机压缩机02当前转速
                        List<double> compressor2SpeedList = oduInformationGroup.Where(w => w.TimeStamp >= currentDateTime && w.TimeStamp <= currentDateTime.AddMinutes(10)).Select(s => s.Odu_compressor2_speed ?? 0).ToList();

                        //外机风扇01
                        List<double> fanSpeed1List = oduInformationGroup.Where(w => w.TimeStamp >= currentDateTime && w.TimeStamp <= currentDateTime.AddMinutes(10)).Select(s => s.Odu_fan_speed_1 ?? 0).ToList();

                        //外机风扇02
                        List<double> fanSpeed2List = oduInformationGroup.Where(w => w.TimeStamp >= currentDateTime && w.TimeStamp <= currentDateTime.AddMinutes(10)).Select(s => s.Odu_fan_speed_2 ?? 0).ToList();

                        //外机冷凝温度实测值
                        List<double> oduTcList = oduInformationGroup.Where(w => w.TimeStamp >= currentDateTime && w.TimeStamp <= currentDateTime.AddMinutes(10)).Select(s => s.Odu_tc ?? 0).ToList();

                        //外机冷媒液温度实测值
                        List<double> oduTeList = oduInformationGroup.Where(w => w.TimeStamp >= currentDateTime && w.TimeStamp <= currentDateTime.AddMinutes(10)).Select(s => s.Odu_te ?? 0).ToList();

                        //外机冷媒气管最大温度
                        List<double> oduT7CMaxList = oduInformationGroup.Where(w => w.TimeStamp >= currentDateTime && w.TimeStamp <= currentDateTime.AddMinutes(10)).Select(s => s.Odu_t7c_max ?? 0).ToList();

                        //外机冷媒气管1温度传感器检测温度 
                        List<double> oduTlAvgList = oduInformationGroup.Where(w => w.TimeStamp >= currentDateTime && w.TimeStamp <= currentDateTime.AddMinutes(10)).Select(s => s.Odu_tl ?? 0).ToList();

                        //室内机冷媒气体温度平均值
                        List<double> sysT2BAvgList = oduInformationGroup.Where(w => w.TimeStamp >= currentDateTime && w.TimeStamp <= currentDateTime.AddMinutes(10)).Select(s => s.System_t2bAvg ?? 0).ToList();

                        // refrigerantDictionaryList maps each timestamp to indoor horse, taken
                        // from rows joined to the combined data by IduAddress with Idu_run_mode 2
                        // or 6, Idu_need_power 1 and Idu_onoff 1, and summed over distinct
                        // (address, horse) pairs. A timestamp without such rows leaves this value
                        // null, which fails the load test below.
                        double? totalRunCoolIduHorse = null;
                        //当前时间制冷运行的室内机总匹数
                        if (refrigerantDictionaryList.ContainsKey(currentDateTime))
                        {
                            totalRunCoolIduHorse = refrigerantDictionaryList[currentDateTime];
                        }

                        //制冷运行时，在约设定时间的压缩机转速相较最大转速达到80%以上、风机达到90%以上，判断为转速是最大的
                        if ((compressor1SpeedList.Count > 0 && compressor1SpeedList.Max() > 0 && compressor1SpeedList.Min() / compressor1SpeedList.Max() > 0.8 || compressor1SpeedList.Min() == 0 && compressor1SpeedList.Max() == 0) && (compressor2SpeedList.Count > 0 && compressor2SpeedList.Max() > 0 && compressor2SpeedList.Min() / compressor2SpeedList.Max() > 0.8 || compressor2SpeedList.Min() == 0 && compressor2SpeedList.Max() == 0) && (fanSpeed1List.Count > 0 && fanSpeed1List.Max() > 0 && fanSpeed1List.Min() / fanSpeed1List.Max() > 0.9 || fanSpeed1List.Min() == 0 && fanSpeed1List.Max() == 0) && (fanSpeed2List.Count > 0 && fanSpeed2List.Max() > 0 && fanSpeed2List.Min() / fanSpeed2List.Max() > 0.9 || fanSpeed2List.Min() == 0 && fanSpeed2List.Max() == 0) && oduTcList.Count > 0 && oduTcList.Max() - oduTcList.Min() < 5 && oduTeList.Count > 0 && oduTeList.Max() - oduTeList.Min() < 5 && oduT7CMaxList.Count > 0 && oduT7CMaxList.Max() - oduT7CMaxList.Min() < 10 && oduTlAvgList.Count > 0 && oduTlAvgList.Max() - oduTlAvgList.Min() < 5 && sysT2BAvgList.Count > 0 && sysT2BAvgList.Max() - sysT2BAvgList.Min() < 3)
                        {
                            //正常运转判断标准最大值：系数0.8 
                            double NormalOperationJudgmentMax = totalCoolIduHorse * 0.8;

                            // Reaching here requires a stable window. Each compressor's min/max
                            // speed ratio must be above 0.8 and each fan's above 0.9, unless that
                            // device stays at 0 throughout. The spreads must be under 5 for
                            // Odu_tc, Odu_te and Odu_tl, under 10 for Odu_t7c_max, and under 3 for
                            // System_t2bAvg. Example: compressor speeds 50, 55, 60 give 50/60 ≈
                            // 0.83 and pass.
                            if (totalRunCoolIduHorse != null && totalRunCoolIduHorse > NormalOperationJudgmentMax)
                            {
                                // The indoor cooling load must exceed 80% of totalCoolIduHorse:
                                // with 18 the limit is 14.4, so 16 passes and 14 does not. A unit
                                // is recorded at most once, and before the five checks, so it
                                // counts toward allOduOperate even if those checks fail.
                                if (!eERRList.Contains(oduAddress))
                                {
                                    eERRList.Add(oduAddress);
                                }
                                //当前时间供冷不足判断时间组 以10分钟为单位 
                                List<double> odu_t4List = oduInformationGroup.Where(w => w.TimeStamp >= currentDateTime && w.TimeStamp <= currentDateTime.AddMinutes(10)).Select(s => s.Odu_t4 ?? 0).ToList();

                                //当前时间外机冷媒液温度实测值的代表温度组 以10分钟为单位 
                                List<double> odu_pcList = oduInformationGroup.Where(w => w.TimeStamp >= currentDateTime && w.TimeStamp <= currentDateTime.AddMinutes(10)).Select(s => s.Odu_pc ?? 0).ToList();

                                //当前时间外机冷媒液温度实测值组 以10分钟为单位 
                                List<double> odu_teList = oduInformationGroup.Where(w => w.TimeStamp >= currentDateTime && w.TimeStamp <= currentDateTime.AddMinutes(10)).Select(s => s.Odu_te ?? 0).ToList();

                                //当前时间压缩机01吸气温度实测值 以10分钟为单位 
                                List<double> odu_t71List = oduInformationGroup.Where(w => w.TimeStamp >= currentDateTime && w.TimeStamp <= currentDateTime.AddMinutes(10)).Select(s => s.Odu_t71 ?? 0).ToList();

                                //当前时间 压缩机02吸气温度实测值 以10分钟为单位 
                                List<double> odu_t72List = oduInformationGroup.Where(w => w.TimeStamp >= currentDateTime && w.TimeStamp <= currentDateTime.AddMinutes(10)).Select(s => s.Odu_t72 ?? 0).ToList();

                                //当前时间外机冷媒过热度实测值 以10分钟为单位 
                                List<double> odu_dshList = oduInformationGroup.Where(w => w.TimeStamp >= currentDateTime && w.TimeStamp <= currentDateTime.AddMinutes(10)).Select(s => s.Odu_dsh ?? 0).ToList();

                                // Each flag starts false and is set by its own test over the same
                                // window; all five must hold at once for the alarm.
                                bool isSystemAbilityLess = false;
                                bool isIduHeatExchangerDiffLow = false;
                                bool isOtherHeatExchangerDiffLow = false;
                                bool isOduSuperheatHigh = false;
                                bool isReturnLoopDetected = false;

                                // The pressure limit depends on the band of the window's lowest
                                // Odu_t4: 3.1 at 41 and above, 2.6 from 26 to below 41, 2.3 from
                                // 10 to below 26, and 2.1 below 10. Example: a lowest Odu_t4 of 28
                                // and a highest Odu_pc of 2.5 set the flag.
                                if (odu_pcList.Max() <= 3.1 && odu_t4List.Min() >= 41) { isSystemAbilityLess = true; }
                                else if (odu_pcList.Max() <= 2.6 && odu_t4List.Min() >= 31 && odu_t4List.Min() < 41) { isSystemAbilityLess = true; }
                                else if (odu_pcList.Max() <= 2.6 && odu_t4List.Min() >= 26 && odu_t4List.Min() < 31) { isSystemAbilityLess = true; }
                                else if (odu_pcList.Max() <= 2.3 && odu_t4List.Min() >= 10 && odu_t4List.Min() < 26) { isSystemAbilityLess = true; }
                                else if (odu_pcList.Max() <= 2.1 && odu_t4List.Min() < 10) { isSystemAbilityLess = true; }

                                //室内机换热器温差未升检出
                                if (odu_teList.Min() - sys_tesAvg <= 2 && odu_t4List.Min() >= 41) { isIduHeatExchangerDiffLow = true; }
                                else if (odu_teList.Min() - sys_tesAvg <= 2 && odu_t4List.Min() >= 31 && odu_t4List.Min() < 41) { isIduHeatExchangerDiffLow = true; }
                                else if (odu_teList.Min() - sys_tesAvg <= 2 && odu_t4List.Min() >= 26 && odu_t4List.Min() < 31) { isIduHeatExchangerDiffLow = true; }
                                else if (odu_teList.Min() - sys_tesAvg <= 2 && odu_t4List.Min() >= 10 && odu_t4List.Min() < 26) { isIduHeatExchangerDiffLow = true; }
                                else if (odu_teList.Min() - sys_tesAvg <= 2 && odu_t4List.Min() < 10) { isIduHeatExchangerDiffLow = true; }

                                //其他换热器温差未升检出
                                if (Math.Min(odu_t71List.Min(), odu_t72List.Min()) - odu_teList.Min() >= 15 && odu_t4List.Min() >= 41) { isOtherHeatExchangerDiffLow = true; }
                                else if (Math.Min(odu_t71List.Min(), odu_t72List.Min()) - odu_teList.Min() >= 15 && odu_t4List.Min() >= 31 && odu_t4List.Min() < 41) { isOtherHeatExchangerDiffLow = true; }
                                else if (Math.Min(odu_t71List.Min(), odu_t72List.Min()) - odu_teList.Min() >= 15 && odu_t4List.Min() >= 26 && odu_t4List.Min() < 31) { isOtherHeatExchangerDiffLow = true; }
                                else if (Math.Min(odu_t71List.Min(), odu_t72List.Min()) - odu_teList.Min() >= 15 && odu_t4List.Min() >= 10 && odu_t4List.Min() < 26) { isOtherHeatExchangerDiffLow = true; }
                                else if (Math.Min(odu_t71List.Min(), odu_t72List.Min()) - odu_teList.Min() >= 10 && odu_t4List.Min() < 10) { isOtherHeatExchangerDiffLow = true; }

                                //外机过热度偏大检出
                                if (odu_dshList.Min() >= 30 && odu_t4List.Min() >= 41) { isOduSuperheatHigh = true; }
                                else if (odu_dshList.Min() >= 30 && odu_t4List.Min() >= 31 && odu_t4List.Min() < 41) { isOduSuperheatHigh = true; }
                                else if (odu_dshList.Min() >= 30 && odu_t4List.Min() >= 26 && odu_t4List.Min() < 31) { isOduSuperheatHigh = true; }
                                else if (odu_dshList.Min() >= 30 && odu_t4List.Min() >= 10 && odu_t4List.Min() < 26) { isOduSuperheatHigh = true; }
                                else if (odu_dshList.Min() >= 30 && odu_t4List.Min() < 10) { isOduSuperheatHigh = true; }

                                //外机制冷状态下回环传检出
                                if (sys_t2bAvg - odu_teList.Min() >= 10 && odu_t4List.Min() >= 41 || sys_t2bAvg - odu_teList.Min() >= 10 && odu_t4List.Min() >= 31 && odu_t4List.Min() < 41 || sys_t2bAvg - odu_teList.Min() >= 10 && odu_t4List.Min() >= 26 && odu_t4List.Min() < 31 || sys_t2bAvg - odu_teList.Min() >= 10 && odu_t4List.Min() >= 10 && odu_t4List.Min() < 26 || sys_t2bAvg - odu_teList.Min() >= 10 && odu_t4List.Min() < 10)
                                {
                                    // The other checks repeat the Odu_t4 bands, but for any real
                                    // Odu_t4 three of them use one limit in every band. Lowest
                                    // Odu_te minus sys_tesAvg must be at most 2, lowest Odu_dsh at
                                    // least 30, and sys_t2bAvg minus lowest Odu_te at least 10.
                                    // The suction check alone varies: the smaller of the lowest
                                    // Odu_t71 and Odu_t72, minus the lowest Odu_te, must reach 15,
                                    // or 10 when Odu_t4 is below 10.
                                    isReturnLoopDetected = true;
                                }

                                // The current timestamp must also appear in
                                // iduAvgRefrigerantFlowLessTimeGroup; if that collection is empty
                                // when this method runs, no unit can raise the alarm.
                                bool isSyncALarm = iduAvgRefrigerantFlowLessTimeGroup.Select(item => item.TimeStamp).Contains(currentDateTime);
                                if (isSystemAbilityLess && isIduHeatExchangerDiffLow && isOtherHeatExchangerDiffLow && isOduSuperheatHigh && isReturnLoopDetected && isSyncALarm)
                                {
                                    iSLess = true;
                                    alarmTime = currentDateTime;
                                    // break ends only this unit's sample loop; the outer loop
                                    // still checks the remaining units, so a later match can
                                    // replace alarmTime.
                                    break;
                                }
                            }
                        }
                    }
                    // Updated after the checks so the next sample measures its gap and mode
                    // against this one; a break skips this, which does no harm because each unit
                    // starts with fresh tracking.
                    lastTimeStamp = currentDateTime;
                    lastSystemRunMode = System_run_mode;
                }


            }

            // 存在全系统室内机连接此室外机系统，  并且都存在供冷能力不足情况的室内机 
            int oduCount = oduInformationList.Select(item => item.OduAddress).Distinct().Count();
            // Compares the number of units that reached the high-load stage with the number of
            // distinct outdoor addresses. With empty outdoor data both are 0, so allOduOperate
            // becomes true while iSLess stays false.
            if (eERRList.Count == oduCount)
            {
                allOduOperate = true;
            }

            // Nothing is added when some unit never reached the high-load stage; it carries
            // alarmTime, which is default DateTime unless another unit met all checks.
            if (!allOduOperate)
            {

                resultEntity.AlarmTime = alarmTime;
                lastResultDataRefrigerant.Add(RefrigerantConditionEnum.Nothing, resultEntity);
            }
            // Less needs every unit at high load and at least one full match;
            // isSysAbilityNotEnoughNoReason ends up true exactly when Less is not added.
            if (allOduOperate && iSLess)
            {
                resultEntity.AlarmTime = alarmTime;
                isSysAbilityNotEnoughNoReason = false;
                lastResultDataRefrigerant.Add(RefrigerantConditionEnum.Less, resultEntity);
            }
            else
            {
                isSysAbilityNotEnoughNoReason = true;
            }
            // The returned map always contains Normal, so the outcome shows in whether Nothing or
            // Less is also present.
            return lastResultDataRefrigerant;
        }
    }
}
