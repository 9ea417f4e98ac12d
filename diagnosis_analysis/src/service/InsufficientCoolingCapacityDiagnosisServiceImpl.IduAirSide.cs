/*
 * Runs five indoor-unit checks that each turn a list of samples into at most one alarm per device
 * address. Four of them walk each address's samples in list order. Whenever the earlier of two
 * samples met a condition, they add the time between them to a running total, and reset it to zero
 * otherwise. A candidate is raised once the total reaches 11 and the current timestamp also
 * appears in a time group held in a class field; the filter check instead tests each sample alone.
 * Candidates collapse to the latest per address, a shared "no reason" flag is cleared when any
 * survive, and in real-time diagnosis only alarms at the input's final timestamp are kept.
 */
using diagnosis_analysis.model;
using System;
using System.Collections.Generic;
using System.Linq;

namespace diagnosis_analysis.service
{
    public partial class InsufficientCoolingCapacityDiagnosisServiceImpl : diagnosis_analysis.service.InsufficientCoolingCapacityDiagnosisService
    {
        /// <summary>
        /// Alarms an address once it has stayed in run mode 6 while switched on for an accumulated
        /// 11 or more, in the units CalculationTimeDisparity returns, and the same address and
        /// timestamp appear in iduFanLowTimeGroup.
        /// </summary>
        public List<ResultEntity> CheckIfIduInDehumidificationMode(List<IduInformation> iduInformationList)
        {
            List<ResultEntity> iduCheckIfInDehumidificationMode = new List<ResultEntity>();

            //分组
            var iduAddressGroup = iduInformationList
                .GroupBy(iduInformation => iduInformation.IduAddress);


            // GroupBy keeps first-seen key order and the original order inside each group, so the
            // running total is only meaningful if the input is already sorted by time; a null
            // address forms its own group.
            foreach (var iduItem in iduAddressGroup)
            {
                var iduAddress = iduItem.Key;
                // The default start time never enters a difference, because the null last-state
                // values force a reset on each address's first sample.
                DateTime lastTime = new DateTime();
                double sumTime = 0.0;
                int? lastIduRunMode = null;
                int? lastIduOnOff = null;

                foreach (var item in iduItem)
                {
                    DateTime currentTime = item.TimeStamp.GetValueOrDefault();
                    int iduRunMode = item.Idu_run_mode.GetValueOrDefault();
                    int iduOnOff = item.Idu_onoff.GetValueOrDefault();

                    // The interval ending at the current sample counts only if the previous sample
                    // qualified; the current sample's state decides the next interval. Example:
                    // with 5 per interval and samples A, B, C qualifying, the total is 5 at B, 10
                    // at C and 15 at the sample after C, where the alarm fires. A null mode or
                    // switch reads as 0 and breaks the run.
                    if (lastIduRunMode != null && lastIduRunMode.GetValueOrDefault()==6 && lastIduOnOff != null && lastIduOnOff.GetValueOrDefault()==1)
                    {
                        sumTime = sumTime + CalculationTimeDisparity(currentTime, lastTime);
                    }

                    else
                    {
                        // Any non-qualifying previous sample restarts the count, so the 11 must be
                        // reached without interruption.
                        sumTime = 0;
                    }

                    // Once reached, each further qualifying sample adds another candidate; the
                    // collapse below keeps only the latest.
                    if (sumTime >= 11)
                    {

                        ResultEntity iduCheckResult;
                        iduCheckResult = new ResultEntity();
                        iduCheckResult.AlarmStatus = true;
                        iduCheckResult.AlarmTime = currentTime;
                        iduCheckResult.DeviceAddress = iduAddress;
                        // Needs an exact match on both address and timestamp in the class-level
                        // fan-low group, which this method reads but does not fill; with that
                        // group empty nothing is reported.
                        if (iduFanLowTimeGroup.Where(w => w.Address.Equals(iduAddress) && w.TimeStamp.Equals(currentTime)).Count() > 0)
                        {
                            iduCheckIfInDehumidificationMode.Add(iduCheckResult);
                        }

                    }

                    lastTime = currentTime;
                    lastIduRunMode = iduRunMode;
                    lastIduOnOff = iduOnOff;


                }
            }

            if (iduCheckIfInDehumidificationMode.Count > 0)
            {
                // Reduces to one result per address; Last() is the latest candidate in iteration
                // order, so its time is the most recent alarm.
                iduCheckIfInDehumidificationMode = iduCheckIfInDehumidificationMode
                    .GroupBy(item => item.DeviceAddress)
                    .Select(item => new ResultEntity
                    {
                        AlarmStatus = true,
                        DeviceAddress = item.Key,
                        AlarmTime = item.Last().AlarmTime
                    })
                    .ToList();
                // Clears the shared IDU "no reason" flag; these checks only ever set it to false,
                // never back to true.
                isIduAbilityNotEnoughNoReason = false;
            }

            if (appData.IsDiagnosisRealTime == true)
            {
                if (iduCheckIfInDehumidificationMode.Count > 0)
                {
                    // Compared against the final record of the whole input rather than of each
                    // address, so in real-time mode an address whose samples end earlier is
                    // dropped. Last() cannot fail here because a candidate exists only if the list
                    // had records.
                    DateTime lastTime = iduInformationList.Last().TimeStamp.GetValueOrDefault();
                    iduCheckIfInDehumidificationMode = iduCheckIfInDehumidificationMode
                        .Where(item => item.AlarmTime.Equals(lastTime))
                        .ToList();
                    isIduAbilityNotEnoughNoReason = false;
                }
            }
            return iduCheckIfInDehumidificationMode;
        }

        /// <summary>
        /// Tests each sample on its own with no duration: a blocking level from 3 to 10 inclusive.
        /// A null level fails both lifted comparisons and is skipped.
        /// </summary>
        public List<ResultEntity> CheckIfIduFilterDirtyPlugging(List<IduInformation> iduInformationList, List<SpecialInformation> specialInformationList)
        {
            List<ResultEntity> iduFilterDirtyPlugging = new List<ResultEntity>();

            var iduFilterDirtyPluggingOriginal = from item in iduInformationList
                                                 where item.Idu_blocking_situation >= 3 && item.Idu_blocking_situation <= 10
                                                 select new ResultEntity
                                                 {
                                                     AlarmStatus = true,
                                                     DeviceAddress = item.IduAddress,
                                                     Blocking = item.Idu_blocking_situation,
                                                     AlarmTime = item.TimeStamp
                                                 };
            // Materialised so ForEach can run; each qualifying record is kept only when
            // iduFanLowTimeGroup holds the same address and timestamp, giving one candidate per
            // matching record.
            var iduFilterDirtyPluggingOriginalList = iduFilterDirtyPluggingOriginal.ToList();
            iduFilterDirtyPluggingOriginalList.ForEach(item =>
            {
                if (iduFanLowTimeGroup.Where(w => w.Address.Equals(item.DeviceAddress) && w.TimeStamp.Equals(item.AlarmTime)).Count() > 0)
                {
                    iduFilterDirtyPlugging.Add(item);
                }
            });

            if (iduFilterDirtyPlugging.Count > 0)
            {
                // The reported Blocking is that of the latest matching sample for the address.
                iduFilterDirtyPlugging = iduFilterDirtyPlugging
                    .GroupBy(item => item.DeviceAddress)
                    .Select(item => new ResultEntity
                    {
                        AlarmStatus = true,
                        DeviceAddress = item.Key,
                        Blocking = item.Last().Blocking,
                        AlarmTime = item.Last().AlarmTime
                    })
                    .ToList();
                isIduAbilityNotEnoughNoReason = false;
            }

            if (appData.IsDiagnosisRealTime == true)
            {
                if (iduFilterDirtyPlugging.Count > 0)
                {
                    DateTime lastTime = iduInformationList.Last().TimeStamp.GetValueOrDefault();
                    iduFilterDirtyPlugging = iduFilterDirtyPlugging
                        .Where(item => item.AlarmTime.Equals(lastTime))
                        .ToList();
                    isIduAbilityNotEnoughNoReason = false;
                }
            }
            return iduFilterDirtyPlugging;
        }
        /// <summary>
        /// Accumulates time while the previous sample had an air damper lock from 1 to 5 and was
        /// switched on. It alarms when the total reaches 11 and the current sample either has an
        /// air damper from 1 to 5 or a high-damper value above 0 other than 5.
        /// </summary>
        public List<ResultEntity> CheckIfIduRunLowWindLevel(List<IduInformation> iduInformationList)
        {
            List<ResultEntity> iduCheckIfRunLowWindLevel = new List<ResultEntity>();

            //分组
            var iduAddressGroup = iduInformationList
                .GroupBy(iduInformation => iduInformation.IduAddress);


            foreach (var iduItem in iduAddressGroup)//进行自迭代
            {
                var iduAddress = iduItem.Key;

                DateTime lastTime = new DateTime();
                int? lastIduAirDamperLock = null;
                int? lastIduOnOff = null;
                double sumTime = 0.0;
                foreach (var item in iduItem)
                {
                    DateTime currentTime = item.TimeStamp.GetValueOrDefault();
                    // Missing values read as 0, which lies outside every range tested below.
                    int iduAirDamperLock = item.Idu_air_damper_lock ?? 0;
                    int iduAirDamper = item.Idu_air_damper ?? 0;
                    int iduOnOff = item.Idu_onoff ?? 0;

                    int isRunHighAirDamper = item.Is_run_high_air_damper ?? 0;

                    if (lastIduAirDamperLock != null && lastIduAirDamperLock < 6 && lastIduAirDamperLock > 0 && lastIduOnOff != null && lastIduOnOff.Value == 1)
                    {
                        sumTime = sumTime + CalculationTimeDisparity(currentTime, lastTime);
                    }
                    else
                    {
                        sumTime = 0;
                    }


                    // && binds tighter than ||, so this is sumTime >= 11 together with (damper in
                    // 1..5, or high-damper above 0 and not 5). Example: damper 3 passes; damper 0
                    // with high-damper 2 passes; damper 0 with high-damper 5 fails.
                    if (sumTime >= 11 && (!(iduAirDamper >= 6 || iduAirDamper <= 0) || isRunHighAirDamper > 0 && isRunHighAirDamper != 5))
                    {
                        ResultEntity iduCheckResult;
                        iduCheckResult = new ResultEntity();
                        iduCheckResult.AlarmStatus = true;
                        iduCheckResult.AlarmTime = currentTime;
                        iduCheckResult.DeviceAddress = iduAddress;
                        iduCheckResult.IduAirDamper = iduAirDamper;
                        // Both values come from the alarm sample itself, not from the sample whose
                        // lock started the run.
                        iduCheckResult.IduAirDamperLock = iduAirDamperLock;
                        if (iduFanLowTimeGroup.Where(w => w.Address.Equals(iduAddress) && w.TimeStamp.Equals(currentTime)).Count() > 0)
                        {
                            iduCheckIfRunLowWindLevel.Add(iduCheckResult);
                        }

                    }

                    lastTime = currentTime;
                    lastIduAirDamperLock = iduAirDamperLock;
                    lastIduOnOff = iduOnOff;
                }

            }

            if (iduCheckIfRunLowWindLevel.Count > 0)
            {
                iduCheckIfRunLowWindLevel = iduCheckIfRunLowWindLevel
                    .GroupBy(item => item.DeviceAddress)
                    .Select(item => new ResultEntity
                    {
                        AlarmStatus = true,
                        DeviceAddress = item.Key,
                        AlarmTime = item.Last().AlarmTime,
                        IduAirDamper = item.Last().IduAirDamper,
                        IduAirDamperLock = item.Last().IduAirDamperLock
                    })
                    .ToList();
                isIduAbilityNotEnoughNoReason = false;
            }

            if (appData.IsDiagnosisRealTime == true)
            {
                if (iduCheckIfRunLowWindLevel.Count > 0)
                {
                    DateTime lastTime = iduInformationList.Last().TimeStamp.GetValueOrDefault();
                    iduCheckIfRunLowWindLevel = iduCheckIfRunLowWindLevel
                        .Where(item => item.AlarmTime.Equals(lastTime))
                        .ToList();
                    isIduAbilityNotEnoughNoReason = false;
                }
            }
            return iduCheckIfRunLowWindLevel;

        }

        /// <summary>
        /// Accumulates time while the previous sample was on, in run mode 2 or 6, requesting power
        /// and showing a temperature gap above 12. It alarms at 11 or more when the timestamp is in
        /// iduEvaporationTempHighTimeGroup.
        /// </summary>
        public List<ResultEntity> CheckIfIduHighPressureLoss(List<OduInformation> oduInformationList, List<IduInformation> iduInformationList, List<SpecialInformation> specialInformationList)
        {
            List<ResultEntity> iduCheckHighPressrueLoss = new List<ResultEntity>();

            //分组
            var iduAddressGroup = iduInformationList
                .GroupBy(iduInformation => iduInformation.IduAddress);

            // Takes the first protocol version present; First() throws InvalidOperationException
            // if no entry has one. Versions other than 0 and 1 never satisfy the gap test, so they
            // raise no alarm.
            int protocolVersion = specialInformationList
                .Where(specialInformation => specialInformation.Protocol_version.HasValue)
                .Select(specialInformation => specialInformation.Protocol_version)
                .First().GetValueOrDefault();


            foreach (var iduItem in iduAddressGroup)//进行自迭代
            {
                // A null address becomes 0 here, so its results merge with those of address 0 in
                // the collapse below.
                var iduAddress = iduItem.Key.GetValueOrDefault();

                DateTime lastTime = new DateTime();
                bool lastRange35To45 = false;

                double sumTime = 0.0;
                foreach (var item in iduItem)
                {
                    DateTime currentTime = item.TimeStamp.GetValueOrDefault();
                    int iduRunMode = item.Idu_run_mode.GetValueOrDefault();
                    int iduOnOff = item.Idu_onoff.GetValueOrDefault();
                    int iduNeedPower = item.Idu_need_power.GetValueOrDefault();
                    double indoorTempT2b = item.Indoor_temp_t2b.GetValueOrDefault();
                    double indoorTempT2 = item.Indoor_temp_t2.GetValueOrDefault();
                    double systemTeMin = item.System_teMin.GetValueOrDefault();
                    double indoorSh = item.Indoor_sh.GetValueOrDefault(); 

                    // lastRange35To45 holds the previous sample's verdict, set at the bottom of
                    // the loop, so the same one-sample lag as in the other checks applies.
                    if (lastRange35To45)
                    {
                        sumTime = sumTime + CalculationTimeDisparity(currentTime, lastTime);
                    }

                    else
                    {
                        sumTime = 0;
                    }
                    // The time group is matched on timestamp only, not address, and the
                    // non-short-circuit & runs the Contains scan on every sample.
                    if ((sumTime >= 11) & (iduEvaporationTempHighTimeGroup.Select(s => s.TimeStamp).Contains(currentTime)))
                    {
                        ResultEntity iduCheckResult;
                        iduCheckResult = new ResultEntity();
                        iduCheckResult.AlarmStatus = true;
                        iduCheckResult.AlarmTime = currentTime;
                        iduCheckResult.DeviceAddress = iduAddress;
                        iduCheckHighPressrueLoss.Add(iduCheckResult);
                    }

                    // Protocol 0 uses Indoor_temp_t2b minus Indoor_sh minus System_teMin: 27 - 5 -
                    // 8 = 14 qualifies. Protocol 1 uses the lower of T2 and T2b minus
                    // System_teMin: min(26, 24) - 10 = 14 qualifies, while min(26, 21) - 10 = 11
                    // does not. Null readings become 0.
                    if ((iduOnOff == 1) &&
                        ((iduRunMode == 2) || (iduRunMode == 6)) &&
                        (iduNeedPower == 1) && ((((protocolVersion == 0) && ((((indoorTempT2b - indoorSh) - systemTeMin) > 12)))
                         || ((protocolVersion == 1) && (Math.Min(indoorTempT2, indoorTempT2b) - systemTeMin > 12)))))
                    {
                        lastRange35To45 = true;
                    }

                    else
                    {
                        lastRange35To45 = false;
                    }

                    // Updated after the verdict so the next sample's interval is measured from
                    // this one.
                    lastTime = currentTime;

                }
            }




            if (iduCheckHighPressrueLoss.Count > 0)
            {
                iduCheckHighPressrueLoss = iduCheckHighPressrueLoss
                .GroupBy(g => g.DeviceAddress)
                .Select(item => new ResultEntity
                {
                    AlarmStatus = true,
                    DeviceAddress = item.Key,
                    AlarmTime = item.Last().AlarmTime
                })
                .ToList();
                isIduAbilityNotEnoughNoReason = false;
            }

            if (appData.IsDiagnosisRealTime == true)
            {
                if (iduCheckHighPressrueLoss.Count > 0)
                {
                    DateTime lastTime = iduInformationList.Last().TimeStamp.GetValueOrDefault();
                    iduCheckHighPressrueLoss = iduCheckHighPressrueLoss
                        .Where(item => item.AlarmTime.Equals(lastTime))
                        .ToList();
                    isIduAbilityNotEnoughNoReason = false;
                }
            }
            return iduCheckHighPressrueLoss;
        }
        /// <summary>
        /// Accumulates time while the previous sample was in run mode 1 and switched on, and alarms
        /// at 11 or more when the timestamp is in oduRunCoolEnoughTimeGroup, matched on time alone.
        /// </summary>
        public List<ResultEntity> CheckIfIduWindOnly(List<IduInformation> iduInformationList)
        {
            List<ResultEntity> sysCheckIfIduRunWindOnly = new List<ResultEntity>();

            //分组
            var iduAddressGroup = iduInformationList
                .GroupBy(iduInformation => iduInformation.IduAddress);


            foreach (var iduItem in iduAddressGroup)//进行自迭代
            {
                int iduAddress = iduItem.Key.GetValueOrDefault();

                DateTime lastTime = new DateTime();
                int? lastIduRunMode = null;
                int? lastIduOnOff = null;

                double sumTime = 0.0;
                foreach (var item in iduItem)
                {
                    // The explicit cast throws InvalidOperationException on a null timestamp,
                    // where the other checks fall back to the default DateTime.
                    DateTime currentTime = (DateTime)item.TimeStamp;
                    int iduRunMode = item.Idu_run_mode ?? 0;
                    int iduRunModeConflict = item.Indoor_runMode_conflict ?? 0;
                    int iduOnOff = item.Idu_onoff ?? 0;

                    if (lastIduRunMode != null && lastIduRunMode.Value == 1 && lastIduOnOff != null && lastIduOnOff.Value == 1)
                    {
                        sumTime = sumTime + CalculationTimeDisparity(currentTime, lastTime);
                    }

                    else
                    {
                        sumTime = 0;
                    }



                    if ((sumTime >= 11) & (oduRunCoolEnoughTimeGroup.Select(s => s.TimeStamp).Contains(currentTime)))
                    {
                        ResultEntity iduCheckLowRunMode;
                        iduCheckLowRunMode = new ResultEntity();
                        iduCheckLowRunMode.AlarmStatus = true;
                        // Records the current sample's mode, which need not be 1 because only the
                        // previous sample's mode is tested.
                        iduCheckLowRunMode.IduRunMode = iduRunMode;
                        iduCheckLowRunMode.AlarmTime = currentTime;
                        iduCheckLowRunMode.DeviceAddress = iduAddress;
                        sysCheckIfIduRunWindOnly.Add(iduCheckLowRunMode);
                    }
                    lastIduRunMode = iduRunMode;
                    lastIduOnOff = iduOnOff;
                    lastTime = currentTime;
                }
            }

            if (sysCheckIfIduRunWindOnly.Count > 0)
            {
                sysCheckIfIduRunWindOnly = sysCheckIfIduRunWindOnly
                    .GroupBy(g => g.DeviceAddress)
                    .Select(item => new ResultEntity
                    {
                        AlarmStatus = true,
                        DeviceAddress = item.Key,
                        IduRunMode = item.Last().IduRunMode,
                        AlarmTime = item.Last().AlarmTime
                    })
                .ToList();
                // Clears the system-level "no reason" flag rather than the IDU one used by the
                // four checks above.
                isSysAbilityNotEnoughNoReason = false;
            }

            if (appData.IsDiagnosisRealTime == true)
            {
                if (sysCheckIfIduRunWindOnly.Count > 0)
                {
                    // The same real-time filter applies: only alarms at the final timestamp of the
                    // whole input remain.
                    DateTime lastTime = iduInformationList.Last().TimeStamp.GetValueOrDefault();
                    sysCheckIfIduRunWindOnly = sysCheckIfIduRunWindOnly
                        .Where(item => item.AlarmTime.Equals(lastTime))
                        .ToList();
                    isSysAbilityNotEnoughNoReason = false;
                }
            }

            return sysCheckIfIduRunWindOnly;
        }
    }
}
