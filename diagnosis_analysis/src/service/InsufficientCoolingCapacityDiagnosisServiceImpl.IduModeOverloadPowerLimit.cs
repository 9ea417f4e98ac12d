/*
 * Runs five time-series checks that flag reasons for weak cooling from indoor-unit and
 * outdoor-unit records. Each check groups its input by unit address and walks each group in input
 * order. It keeps the previous row's values, so a condition seen on one row makes the gap to the
 * next row count toward a running span, and a row raises an alarm once the span and any other
 * limits are met. Three checks collapse alarms to the latest one per unit, four apply a real-time
 * filter on the newest timestamp, three also require the row's timestamp to appear in a timestamp
 * collection held on the instance, and two clear the shared isSysAbilityNotEnoughNoReason flag
 * when they find alarms.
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
        /// 室内机模式冲突
        /// </summary>
        /// <param name="iduInformationList"></param>
        /// <returns></returns>
        public List<ResultEntity> CheckIfIduModeConflict(List<IduInformation> iduInformationList)
        {
            List<ResultEntity> lists = new List <ResultEntity>();
            // GroupBy keeps groups in order of first appearance and keeps rows within a group in
            // input order, so the loop sees each unit's rows in the order the caller supplied
            // them.
            var groups = iduInformationList.GroupBy(iduInformation => iduInformation.IduAddress);
            foreach (var group in groups)
            {
                // A null IduAddress forms its own group, which is reported as device 0.
                var iduAddress = group.Key ?? 0;

                // These hold the previous row's state. The flag and the timestamp are always
                // assigned together at the end of each iteration, so whenever
                // lastIndoorRunModeConflict has a value, lastTimeStamp does too.
                DateTime? lastTimeStamp = null;
                int? lastIndoorRunModeConflict = null;
                double days = 0;
                int? lastIduOnOrOff = null;
                foreach (var item in group)
                {
                   
                    // TimeStamp.Value throws InvalidOperationException when a row has no
                    // timestamp, so every IDU row passed here must carry one.
                    DateTime timeStamp = item.TimeStamp.Value;
                    int runMode = item.Idu_run_mode ?? default(int);
                    int indoorRunModeConflict = item.Indoor_runMode_conflict ?? default(int);
                    int iduOnOrOff = item.Idu_onoff ?? default(int);
                    // The span grows only when the previous row had Indoor_runMode_conflict equal
                    // to 1; the first row, or any other value, resets it to 0. For example, rows
                    // at t0, t1, t2 flagged 1, 1, 0 give gap(t0,t1)+gap(t1,t2) at t2, and the row
                    // after t2 gets 0.
                    if (lastIndoorRunModeConflict.HasValue && lastIndoorRunModeConflict.Value == 1)
                    {
                        days += CalculationTimeDisparity(timeStamp, lastTimeStamp ?? default(DateTime));
                    }
                    else
                    {
                        days = 0;
                    }
                    // An alarm needs a span of at least 11 and the row's timestamp among the
                    // TimeStamp values of oduRunCoolEnoughTimeGroup. Every qualifying row adds an
                    // entry, so a long conflict yields many entries before they are collapsed.
                    if (days >= 11 & oduRunCoolEnoughTimeGroup.Select(s => s.TimeStamp).Contains(timeStamp))
                    {
                            lists.Add(new ResultEntity
                            {
                                AlarmStatus = true,
                                IduRunMode = runMode,
                                AlarmTime = timeStamp,
                                DeviceAddress = iduAddress
                            });
                        
                    }
                    lastIduOnOrOff = iduOnOrOff;
                    lastIndoorRunModeConflict = indoorRunModeConflict;
                    lastTimeStamp = timeStamp;

                }
            }
            if (lists.Count>0)
            {
                // Each unit's alarms collapse to one entry carrying the time of its last alarm.
                // The collapsed entry sets only status, address and time, so IduRunMode from the
                // per-row entries is not carried over.
                lists = lists.GroupBy(g => g.DeviceAddress).Select(item => new ResultEntity()
                {
                    AlarmStatus = true,
                    DeviceAddress=item.Key,
                    AlarmTime = item.Last().AlarmTime

                }).ToList();
                // Finding any alarm clears the shared isSysAbilityNotEnoughNoReason flag.
                isSysAbilityNotEnoughNoReason = false;
            }
            // In real-time mode, only alarms at the timestamp of the last element of the whole
            // input list survive. A unit whose newest row is older than that element therefore
            // drops out, and the flag stays cleared even if this filter empties the list.
            if (this.appData.IsDiagnosisRealTime.GetValueOrDefault()&&lists.Count>0)
            {
                //实时
                var lastTime = iduInformationList.Last().TimeStamp.GetValueOrDefault();

                lists = lists.Where(item => item.AlarmTime.Equals(lastTime)) .ToList();

                isSysAbilityNotEnoughNoReason = false;
            }
            return lists;
        }
        /// <summary>
        /// 室内机频繁达温
        /// </summary>
        /// <param name="iduInformationList"></param>
        /// <returns></returns>
        public List<ResultEntity> CheckIfIduFrequentlyReachesTemp(List<IduInformation> iduInformationList)
        {
            List<ResultEntity> lists = new List<ResultEntity>();
            var groups = iduInformationList.GroupBy(iduInformation => iduInformation.IduAddress);
            foreach (var group in groups)
            {
                var iduAddress = group.Key ?? 0;

                DateTime? lastTimeStamp = null; //上一个时间戳
                int? lastRunMode = null;//上一个运行模式
                int? lastIduNeedPower = null;//上一个需要能力
                double days = 0; //达温时长

                double? lastIndoorTempTwo = null;//上一个室内温度二
                DateTime? reachesTempTime= null;//回温最近时间点
                double startIndoorTemp = 0;//开始运行时的室内温度
                double reachesSetTemp = 0;//回温时的设定温度
                double? lastIduSetTemp = null;//上一个设定温度
                foreach (var item in group)
                {

                    // Unlike the mode-conflict check, a missing timestamp here becomes
                    // default(DateTime) instead of throwing.
                    DateTime timeStamp = item.TimeStamp ?? default(DateTime);
                    int runMode = item.Idu_run_mode ?? default(int);
                    double indoorTempT1 = item.Indoor_temp_t1 ?? default(double);

                    double iduSetTemp = item.Idu_set_temp ?? default(double);
                    double controllerTempT1 = item.Controller_temp_t1 ?? default(double);
                    int iduNeedPower = item.Idu_need_power ?? default(int);

                    // On a switch from any other mode into mode 2 or 4, the previous row's
                    // Indoor_temp_t1 is kept as the starting indoor temperature.
                    if (lastRunMode.HasValue && lastRunMode.Value!=2 && lastRunMode.Value != 4 && (runMode == 2 || runMode == 4))
                    {
                        startIndoorTemp = lastIndoorTempTwo ?? 0;
                    }
                    // When Idu_need_power falls from 1 to 0, the previous row's set temperature
                    // and the current timestamp are recorded, whatever the run mode.
                    if (lastIduNeedPower.HasValue&& lastIduNeedPower.Value==1 &&iduNeedPower==0)
                    {
                        reachesSetTemp = lastIduSetTemp ?? 0;
                        reachesTempTime = timeStamp;

                    }
                    // The same 1-to-0 fall adds the gap from the previous row only if the previous
                    // mode was 2 or 4. A 0-to-1 rise resets the span, and every other row leaves
                    // it unchanged. With need power only 0 or 1, the span therefore holds the
                    // single gap at the last fall until demand returns.
                    if (lastIduNeedPower.HasValue && lastIduNeedPower.Value == 1 && iduNeedPower == 0 &&lastRunMode.HasValue&& (lastRunMode.Value == 2 || lastRunMode.Value == 4))
                    {
                        days += CalculationTimeDisparity(timeStamp, lastTimeStamp ?? default(DateTime));
                    }
                    else if(lastIduNeedPower.HasValue && lastIduNeedPower.Value == 0 && iduNeedPower==1)
                    {
                        days = 0;
                    }

                    // The test divides the drop from the starting temperature to the recorded set
                    // temperature by the span, and days > 0 keeps the divisor non-zero. For
                    // example, start 30, set 26 and span 0.3 give 13.3, which alarms, while span
                    // 0.5 gives 8, which does not. The test reruns on each row with the held
                    // values, so it keeps alarming while they stay unchanged.
                    if (days <= 20 && days > 0 && (startIndoorTemp - reachesSetTemp)/days>=12)
                    {
                        lists.Add(new ResultEntity
                        {
                            AlarmStatus = true,
                            AlarmTime = timeStamp,
                            DeviceAddress = iduAddress,
                            ReachesTempTime = reachesTempTime
                        });
                    }
                    
                    // Previous-row values are updated last, so every test above compares the
                    // current row with the one before it.
                    lastTimeStamp = timeStamp;
                    lastRunMode = runMode;
                    lastIduSetTemp = iduSetTemp;
                    lastIndoorTempTwo= indoorTempT1;
                    lastIduNeedPower = iduNeedPower;

                }
            }
            if (lists.Count > 0)
            {
                // Collapsing keeps each unit's last alarm time together with the ReachesTempTime
                // recorded for it.
                lists = lists.GroupBy(g => g.DeviceAddress).Select(item => new ResultEntity()
                {
                    AlarmStatus = true,
                    DeviceAddress=item.Key,
                    AlarmTime = item.Last().AlarmTime,
                    ReachesTempTime = item.Last().ReachesTempTime

                }).ToList();
                isSysAbilityNotEnoughNoReason = false;
            }
            // This is the same real-time filter as in the mode-conflict check, applied against the
            // last element of the full input list.
            if (this.appData.IsDiagnosisRealTime.GetValueOrDefault() && lists.Count > 0)
            {
                //实时
                var lastTime = iduInformationList.Last().TimeStamp.GetValueOrDefault();

                lists = lists.Where(item => item.AlarmTime.Equals(lastTime)).ToList();

                isSysAbilityNotEnoughNoReason = false;
            }
            return lists;
        }
        /// <summary>
        /// 室内机过载运行
        /// </summary>
        /// <param name="oduInformationList"></param>
        /// <param name="iduInformationList"></param>
        /// <param name="specialInformationList"></param>
        /// <returns></returns>
        public ResultEntity CheckIfIduRunOverload(List<OduInformation> oduInformationList, List<IduInformation> iduInformationList, List<SpecialInformation> specialInformationList)
        {
            // The result starts as an empty entity and is replaced only by an alarm, so callers
            // receive one entity whether or not anything fired.
            var result = new ResultEntity();
            List<ResultEntity> lists = new List<ResultEntity>();
            var groups = oduInformationList.GroupBy(oduInformation => oduInformation.OduAddress);

            foreach (var group in groups)
            {
                var oduAddress = group.Key ?? 0;

                DateTime? lastTimeStamp = null;

                double days = 0;
                // lastHighPressureSwitch reflects the previous row, because it is set after the
                // check below. The gap to the current row counts only when that previous row ran
                // in mode 2 or 4 with System_super_match equal to 1.
                bool lastHighPressureSwitch= false;
                foreach (var item in group)
                {

                    DateTime timeStamp = item.TimeStamp ?? default(DateTime);
                    int systemRunMode = item.System_run_mode ?? 0;
                    int systemSuperMatch = item.System_super_match ?? 0;
                    if (lastHighPressureSwitch)
                    {
                        days += CalculationTimeDisparity(timeStamp, lastTimeStamp ?? default(DateTime));
                    }
                    else {
                        days = 0;
                    }
                    // No timestamp collection is consulted here, so a span of 11 or more alone
                    // raises an alarm on every qualifying row.
                    if (days >= 11 )
                    {
                        lists.Add(new ResultEntity
                        {
                            AlarmStatus = true,
                            AlarmTime = timeStamp,
                            DeviceAddress = oduAddress
                        });

                    }
                    lastTimeStamp = timeStamp;

                    if ((systemRunMode==2 || systemRunMode==4) && systemSuperMatch==1)
                    {
                        lastHighPressureSwitch = true;
                    }
                    else
                    {
                        lastHighPressureSwitch = false;
                    }

                }
            }
            if (lists.Count>0)
            {
                // Only the final alarm in the list is kept. It belongs to the last outdoor-unit
                // group that had any alarm, so alarms from earlier units are discarded.
                result = lists.LastOrDefault();
            }
           
            // In real-time mode the alarm survives only if its time equals the timestamp of the
            // last element of oduInformationList; otherwise an empty entity is returned.
            if (this.appData.IsDiagnosisRealTime.GetValueOrDefault() && result.AlarmStatus.GetValueOrDefault())
            {
                //实时
                var lastTime = oduInformationList.Last().TimeStamp.GetValueOrDefault();

                if (!result.AlarmTime.Equals(lastTime))
                {
                    result = new ResultEntity();
                }

            }
            return result;
        }
            /// <summary>
            /// 室外机蒸发温度过高
            /// </summary>
            /// <param name="oduInformationList"></param>
            /// <param name="specialInformationList"></param>
            /// <returns></returns>
            public List<ResultEntity> CheckIfOduEvaporationTempHigh(List<OduInformation> oduInformationList, List<SpecialInformation> specialInformationList)
        {
            List<ResultEntity> lists = new List<ResultEntity>();
            var groups = oduInformationList.GroupBy(oduInformation => oduInformation.OduAddress);
            foreach (var group in groups)
            {
                var oduAddress = group.Key ?? 0;

                DateTime? lastTimeStamp = null;
                double days = 0;
                // This flag holds the previous row's result of System_teMin minus System_tes being
                // at least 1.5. For example, 8.0 and 6.3 give 1.7 and set it for the next row.
                bool systemHighTemperatureProtection = false;

                foreach (var item in group)
                {

                    DateTime timeStamp = item.TimeStamp ?? default(DateTime);
                    int systemRunMode = item.System_run_mode ?? 0;
                    double systemTeMin = item.System_teMin ?? 0;
                    double systemTes = item.System_tes ?? 0;


                    if (systemHighTemperatureProtection)
                    {
                        days += CalculationTimeDisparity(timeStamp, lastTimeStamp ?? default(DateTime));

                    }
                    else
                    {
                        days = 0;

                    }
                    // An alarm needs a span of at least 11 and the row's timestamp among the
                    // TimeStamp values of iduAvgEvaporationTempHighTimeGroup.
                    if (days >= 11 & iduAvgEvaporationTempHighTimeGroup.Select(s => s.TimeStamp).Contains(timeStamp))
                    {
                        lists.Add(new ResultEntity
                        {
                            AlarmStatus = true,
                            AlarmTime = timeStamp,
                            DeviceAddress = oduAddress
                        });
                        // break stops scanning this unit at its first alarm, so each outdoor unit
                        // contributes at most one entry, at its earliest qualifying time. The
                        // results are neither collapsed nor filtered for real-time mode.
                        break;
                    }
                    lastTimeStamp = timeStamp;
                    if (systemTeMin - systemTes >= 1.5)
                    {
                        systemHighTemperatureProtection = true;
                    }
                    else
                    {
                        systemHighTemperatureProtection = false;
                    }
                }



            }
            return lists;
        }
        /// <summary>
        /// 室外机限功率
        /// </summary>
        /// <param name="oduInformationList"></param>
        /// <returns></returns>
        public List<ResultEntity> CheckIfOduLimitPowerEnable(List<OduInformation> oduInformationList)
        {
            List<ResultEntity> lists = new List<ResultEntity>();
            var groups = oduInformationList.GroupBy(oduInformation => oduInformation.OduAddress);
            foreach (var group in groups)
            {
                var oduAddress = group.Key ?? 0;

                DateTime? lastTimeStamp = null;
                // systemRunMode holds the previous row's run mode, assigned at the end of each
                // iteration, so the run span grows while the previous row was in mode 2 or 4.
                int? systemRunMode = null;
                int systemLastLimitPower = 0;
                int? lastOduLimitPowerStatus = null;
                double days = 0;
                // This second span grows while the previous row's Odu_frequencyLimitingStatus was
                // 1 and resets otherwise. Both spans measure from the same previous timestamp.
                double maxFrequencyLimitStatusDays = 0;
                foreach (var item in group)
                {

                    DateTime timeStamp = item.TimeStamp ?? default(DateTime);
                    int systemCurrentRunMode = item.System_run_mode ?? 0;
                    int systemLimitPower = item.System_power_limit ?? 0;
                    int oduLimitPowerStatus = item.Odu_frequencyLimitingStatus ?? 0;

                    if (systemRunMode != null && (systemRunMode == 2 || systemRunMode == 4))
                    {
                        days += CalculationTimeDisparity(timeStamp, lastTimeStamp ?? default(DateTime));
                    }
                    else
                    {
                        days = 0;

                    }

                    if (lastOduLimitPowerStatus.HasValue && lastOduLimitPowerStatus.Value == 1)
                    {
                        maxFrequencyLimitStatusDays += CalculationTimeDisparity(timeStamp, lastTimeStamp ?? default(DateTime));
                    }
                    else
                    {
                        maxFrequencyLimitStatusDays = 0;
                    }
                    // All four conditions must hold on the current row: a run span of at least 31,
                    // a limiting span of at least 11, System_power_limit between 40 and 80
                    // inclusive, and the timestamp present in iduAvgEvaporationTempHighTimeGroup.
                    // A row with limit 85 fails even with long spans.
                    if ((days >= 31 && maxFrequencyLimitStatusDays >= 11 && systemLimitPower >= 40 && systemLimitPower <= 80)
                        & iduAvgEvaporationTempHighTimeGroup.Select(s => s.TimeStamp).Contains(timeStamp)
                        )
                    {
                            // OduFrequencyLimit records the limiting span reached at this row.
                            lists.Add(new ResultEntity
                            {
                                AlarmStatus = true,
                                AlarmTime = timeStamp,
                                DeviceAddress = oduAddress,
                                OduFrequencyLimit = maxFrequencyLimitStatusDays
                            });

                    }
                    lastTimeStamp = timeStamp;

                    systemRunMode = systemCurrentRunMode;
                    systemLastLimitPower = systemLimitPower;
                    lastOduLimitPowerStatus = oduLimitPowerStatus;

                }



            }
            if (lists.Count > 0)
            {
                // Each unit collapses to its last alarm, keeping that alarm's time and limiting
                // span.
                lists = lists.GroupBy(g => g.DeviceAddress).Select(item => new ResultEntity()
                {
                    AlarmStatus = true,
                    DeviceAddress = item.Key,
                    AlarmTime = item.Last().AlarmTime,
                    OduFrequencyLimit = item.Last().OduFrequencyLimit,

                }).ToList();
            }
            if (this.appData.IsDiagnosisRealTime.GetValueOrDefault() && lists.Count > 0)
            {
                //实时
                var lastTime = oduInformationList.Last().TimeStamp.GetValueOrDefault();

                // The real-time window here is wider than in the other checks: if the last element
                // of the input list is at T, alarms at T or exactly one minute before T are kept.
                lists = lists.Where(item => item.AlarmTime.Equals(lastTime) || item.AlarmTime.Equals(lastTime.Subtract(TimeSpan.FromMinutes(1)))).ToList();
            }
            return lists;
        }
    }
}
