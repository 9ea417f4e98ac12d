/*
 * Three checks flag indoor units during an insufficient-cooling diagnosis. Each one scans every
 * unit's records in list order and times how long a condition has held between one record and the
 * next. The two sensor checks keep two sums per indoor address: time with the tested sensor
 * reading out of line with the other temperatures, and time with the unit on in mode 2 or 6 with
 * need-power 1. They raise an alarm at a record once both sums reach 11 and that timestamp is also
 * in oduRunCoolEnoughTimeGroup. The fan check pairs blocking or damper records with records ending
 * a long spell of the room at least 2 above the set point. It then narrows those pairs to outdoor
 * cool-enough times. All three read oduRunCoolEnoughTimeGroup, so it must be filled before they
 * run; the sensor checks clear isIduAbilityNotEnoughNoReason and the fan check appends to
 * iduFanLowTimeGroup.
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
        /// Each record's flags are set from its own readings but only counted on the next record,
        /// so an interval is credited to a condition when the earlier record met it. Example:
        /// records at A, B and C with the sensor condition true at A and B add the A-to-B and
        /// B-to-C gaps before C is tested.
        /// </summary>
        public List<ResultEntity> CheckIfIduT2bSensorExcption(List<IduInformation> iduInformationList, List<SpecialInformation> specialInformationList)
        {
            List<ResultEntity> resultList = new List<ResultEntity>();
            // The first record carrying a protocol version decides the protocol for every unit.
            // First throws InvalidOperationException when no record has one, including when the
            // list is empty.
            int? protocol_version = specialInformationList.Where(specialInformation => specialInformation.Protocol_version != null).Select((specialInformation) => specialInformation.Protocol_version).First();
            // GroupBy keeps each unit's records in their input order, so the summed durations only
            // reflect elapsed time if each unit's records are time-ordered.
            var grouped = from iduInformation in iduInformationList
                          group iduInformation by iduInformation.IduAddress into iduGroup
                          select iduGroup;
            foreach (var iduGroup in grouped)
            {
                var addr = iduGroup.Key;


                // Flags and sums restart for every unit, so a run never carries over from one
                // address to another.
                var flagT2DiffLowMax8Or2Or3Or5Begin = false;
                var flagT2bDiffCNotLess3Begin = false;
                // Holds the previous record's timestamp and is the start of both intervals. Its
                // initial default value is never used, because both flags start false.
                var pTPreT2bDiffCNotLess3 = new DateTime();
                var pTPreT2bDiffCNotLessSumTime = 0.0;
                var pTPreT2bDiffCLessSumTime = 0.0;

                foreach (var iduInfo in iduGroup)
                {
                    var iduRunElasT = iduInfo.TimeStamp.GetValueOrDefault();
                    var iduOnOff = iduInfo.Idu_onoff.GetValueOrDefault();
                    var iduRunModeE = iduInfo.Idu_run_mode.GetValueOrDefault();
                    var iduNeedPowerNE = iduInfo.Idu_need_power.GetValueOrDefault();
                    var indoorTempT1E = iduInfo.Indoor_temp_t1.GetValueOrDefault();
                    var indoorTempT2E = iduInfo.Indoor_temp_t2.GetValueOrDefault();
                    var indoorTempT2aE = iduInfo.Indoor_temp_t2a.GetValueOrDefault();
                    var indoorTempT2bE = iduInfo.Indoor_temp_t2b.GetValueOrDefault();
                    var systemTempE = iduInfo.System_teMin.GetValueOrDefault();


                    // Any record where the sensor condition did not hold resets the sum, so only
                    // an unbroken run counts.
                    if (flagT2bDiffCNotLess3Begin)
                    {
                        pTPreT2bDiffCNotLessSumTime += CalculationTimeDisparity(iduRunElasT, pTPreT2bDiffCNotLess3);
                    }
                    else
                    {
                        pTPreT2bDiffCNotLessSumTime = 0.0;
                    }

                    // Accumulates separately from the sensor sum but over the same interval from
                    // the previous record.
                    if (flagT2DiffLowMax8Or2Or3Or5Begin)
                    {
                        pTPreT2bDiffCLessSumTime += CalculationTimeDisparity(iduRunElasT, pTPreT2bDiffCNotLess3);
                    }
                    else
                    {
                        pTPreT2bDiffCLessSumTime = 0.0;
                    }

                    // An exact timestamp match is required; when oduRunCoolEnoughTimeGroup is
                    // empty no alarm can be raised.
                    Boolean contains = oduRunCoolEnoughTimeGroup.Select(s => s.TimeStamp).Contains(iduRunElasT);

                    // Both runs must reach 11 at the same record. Every later record in the run
                    // adds another alarm until a reset, and these duplicates are collapsed below.
                    if (pTPreT2bDiffCNotLessSumTime >= 11 && pTPreT2bDiffCLessSumTime >= 11 && contains)
                    {
                        ResultEntity result = new ResultEntity();
                        result.AlarmStatus = true;
                        result.AlarmTime = iduRunElasT;
                        result.DeviceAddress = addr;
                        resultList.Add(result);
                    }


                    // A null field counts as 0 through GetValueOrDefault, which clears this flag.
                    if ((iduRunModeE == 2 || iduRunModeE == 6) && iduNeedPowerNE == 1 && iduOnOff == 1)
                    {
                        flagT2DiffLowMax8Or2Or3Or5Begin = true;
                    }
                    else
                    {
                        flagT2DiffLowMax8Or2Or3Or5Begin = false;
                    }

                    // The sensor flag is only ever set inside this branch, so for any other
                    // protocol version it stays false and no unit can alarm.
                    if (protocol_version == 0)
                    {
                        // T2b is out of line if it is at least 8 below the lower of T2a and T2, at
                        // least 5 below System_teMin, or at least 3 above T1. Example: T2a 10, T2
                        // 12 and T2b 2 gives 2 <= 10 - 8, so the flag is set.
                        if (indoorTempT2bE <= Math.Min(indoorTempT2aE, indoorTempT2E) - 8
                        || indoorTempT2bE <= systemTempE - 5
                        || indoorTempT2bE >= indoorTempT1E + 3)
                        {
                            flagT2bDiffCNotLess3Begin = true;
                        }
                        else
                        {
                            flagT2bDiffCNotLess3Begin = false;
                        }
                    }

                    // Updated last, so the next record measures its interval from this one.
                    pTPreT2bDiffCNotLess3 = iduRunElasT;
                }
            }

            if (resultList.Count > 0)
            {
                // Keeps one result per address, taking the alarm time of the last alarm added for
                // it, which is that unit's latest matching record in input order.
                resultList = resultList.GroupBy(g => g.DeviceAddress).Select(item => new ResultEntity()
                {
                    AlarmStatus = true,
                    DeviceAddress = item.Key,
                    AlarmTime = item.Last().AlarmTime
                })
                    .ToList();
                // Any alarm clears the shared isIduAbilityNotEnoughNoReason flag; this method
                // never sets it back to true.
                this.isIduAbilityNotEnoughNoReason = false;
            }

            // In real-time mode, only alarms at the timestamp of the last record of the whole
            // input list are kept, not each unit's own last record. The list can therefore end
            // empty even though the flag was already cleared above.
            if (appData.IsDiagnosisRealTime.GetValueOrDefault() && resultList.Count > 0)
            {
                DateTime lastTime = iduInformationList.Last().TimeStamp.GetValueOrDefault();
                resultList = resultList.Where(item => item.AlarmTime.Equals(lastTime)).ToList();
                this.isIduAbilityNotEnoughNoReason = false;
            }


            return resultList;
        }
        /// <summary>
        /// Follows the T2b check step for step; only the tested reading and the bounds it is
        /// compared with differ.
        /// </summary>
        public List<ResultEntity> CheckIfIduT2aSensorExcption(List<IduInformation> iduInformationList, List<SpecialInformation> specialInformationList)
        {
            List<ResultEntity> resultList = new List<ResultEntity>();
            int? protocol_version = specialInformationList.Where(specialInformation => specialInformation.Protocol_version != null).Select((specialInformation) => specialInformation.Protocol_version).First();
            var grouped = from iduInformation in iduInformationList
                          group iduInformation by iduInformation.IduAddress into iduGroup
                          select iduGroup;
            foreach (var iduGroup in grouped)
            {
                var addr = iduGroup.Key;


                var flagT2DiffLowMax8Or2Or3Or5Begin = false;
                var flagT2aDiffCNotLess3Begin = false;
                var pTPreT2aDiffCNotLess3 = new DateTime();
                var pTPreT2aDiffCNotLessSumTime = 0.0;
                var pTPreT2aDiffCLessSumTime = 0.0;

                foreach (var iduInfo in iduGroup)
                {
                    var iduRunElasT = iduInfo.TimeStamp.GetValueOrDefault();
                    var iduOnOff = iduInfo.Idu_onoff.GetValueOrDefault();
                    var iduRunModeE = iduInfo.Idu_run_mode.GetValueOrDefault();
                    var iduNeedPowerNE = iduInfo.Idu_need_power.GetValueOrDefault();
                    var indoorTempT1E = iduInfo.Indoor_temp_t1.GetValueOrDefault();
                    var indoorTempT2E = iduInfo.Indoor_temp_t2.GetValueOrDefault();
                    var indoorTempT2aE = iduInfo.Indoor_temp_t2a.GetValueOrDefault();
                    var indoorTempT2bE = iduInfo.Indoor_temp_t2b.GetValueOrDefault();
                    var systemTempE = iduInfo.System_teMin.GetValueOrDefault();


                    if (flagT2aDiffCNotLess3Begin)
                    {
                        pTPreT2aDiffCNotLessSumTime += CalculationTimeDisparity(iduRunElasT, pTPreT2aDiffCNotLess3);
                    }
                    else
                    {
                        pTPreT2aDiffCNotLessSumTime = 0.0;
                    }

                    if (flagT2DiffLowMax8Or2Or3Or5Begin)
                    {
                        pTPreT2aDiffCLessSumTime += CalculationTimeDisparity(iduRunElasT, pTPreT2aDiffCNotLess3);
                    }
                    else
                    {
                        pTPreT2aDiffCLessSumTime = 0.0;
                    }


                    Boolean contains = oduRunCoolEnoughTimeGroup.Select(s => s.TimeStamp).Contains(iduRunElasT);

                    if (pTPreT2aDiffCNotLessSumTime >= 11 && pTPreT2aDiffCLessSumTime >= 11 && contains)
                    {
                        ResultEntity result = new ResultEntity();
                        result.AlarmStatus = true;
                        result.AlarmTime = iduRunElasT;
                        result.DeviceAddress = addr;
                        resultList.Add(result);
                    }


                    if ((iduRunModeE == 2 || iduRunModeE == 6) && iduNeedPowerNE == 1 && iduOnOff == 1)
                    {
                        flagT2DiffLowMax8Or2Or3Or5Begin = true;
                    }
                    else
                    {
                        flagT2DiffLowMax8Or2Or3Or5Begin = false;
                    }

                    if (protocol_version == 0)
                    {
                        // T2a is out of line if it is at least 3 above T1, at least 8 above the
                        // lower of T2 and T2b, or at least 5 below System_teMin. Example: T2 10,
                        // T2b 12 and T2a 18 gives 18 >= 10 + 8.
                        if (indoorTempT2aE >= indoorTempT1E + 3 || indoorTempT2aE >= Math.Min(indoorTempT2E, indoorTempT2bE) + 8 || indoorTempT2aE <= systemTempE - 5)
                        {
                            flagT2aDiffCNotLess3Begin = true;
                        }
                        else
                        {
                            flagT2aDiffCNotLess3Begin = false;
                        }
                    }

                    // Updated last, so the next record's intervals start here.
                    pTPreT2aDiffCNotLess3 = iduRunElasT;
                }
            }
            if (resultList.Count > 0)
            {
                resultList = resultList.GroupBy(g => g.DeviceAddress).Select(item => new ResultEntity()
                {
                    AlarmStatus = true,
                    DeviceAddress = item.Key,
                    AlarmTime = item.Last().AlarmTime
                })
                    .ToList();
                this.isIduAbilityNotEnoughNoReason = false;
            }

            if (appData.IsDiagnosisRealTime.GetValueOrDefault() && resultList.Count > 0)
            {
                DateTime lastTime = iduInformationList.Last().TimeStamp.GetValueOrDefault();
                resultList = resultList.Where(item => item.AlarmTime.Equals(lastTime)).ToList();
                this.isIduAbilityNotEnoughNoReason = false;
            }


            return resultList;
        }

        /// <summary>
        /// Returns alarms only where a record both meets the blocking or damper condition and ends
        /// a run, summed to 20, of the room at least 2 above the set point on the same unit. These
        /// alarms are then narrowed against oduRunCoolEnoughTimeGroup.
        /// </summary>
        public List<ResultEntity> CheckIfIduFanLow(List<IduInformation> iduInformationList)
        {
            List<ResultEntity> resultList = new List<ResultEntity>();
            resultList = iduInformationList.Where(w =>
            {
                // These are nullable comparisons, so a null on/off or mode value makes the test
                // false and drops the record.
                if (w.Idu_onoff == 1 && (w.Idu_run_mode == 2 || w.Idu_run_mode == 6))
                {
                    // Mode 6 alone passes this test. Otherwise the record needs a blocking
                    // situation of 3 or more, an air damper strictly between 0 and 6, or
                    // Is_run_high_air_damper positive and not 5. A null in any of these makes its
                    // own test false.
                    if (w.Idu_blocking_situation >= 3 || (w.Idu_air_damper > 0 && w.Idu_air_damper < 6) || (w.Is_run_high_air_damper != 5 && w.Is_run_high_air_damper > 0) || w.Idu_run_mode == 6)
                    {
                        return true;
                    }
                }
                return false;
            }).Select(item => new ResultEntity()
            {
                AlarmStatus = true,
                AlarmTime = item.TimeStamp,
                DeviceAddress = item.IduAddress,
            }).ToList();

            List<ResultEntity> relatedTempDurationTimeList = new List<ResultEntity>();
            // Records with a null address are left out here, so they cannot match in the join
            // below even if they passed the first filter.
            var grouped = from iduInformation in iduInformationList
                          where iduInformation.IduAddress != null
                          group iduInformation by iduInformation.IduAddress into iduGroup
                          select iduGroup;
            foreach (var iduGroup in grouped)
            {
                var addr = iduGroup.Key;
                var pTPreT1BelowSetTempOpBegin = new DateTime();
                var flagT1OpBegin = false;
                var iduTempDiffC1SumTime = 0.0;

                foreach (var iduInfo in iduGroup)
                {
                    var iduRunElasT = iduInfo.TimeStamp.GetValueOrDefault();
                    var indoorTempT1E = iduInfo.Indoor_temp_t1.GetValueOrDefault();
                    var controller_temp_t1E = iduInfo.Controller_temp_t1.GetValueOrDefault();
                    var iduSetTempE = iduInfo.Idu_set_temp.GetValueOrDefault();


                    // The interval since the previous record is added only if the previous record
                    // was at least 2 above the set point; otherwise the run restarts from zero.
                    if (flagT1OpBegin)
                    {
                        iduTempDiffC1SumTime = iduTempDiffC1SumTime + CalculationTimeDisparity(iduRunElasT, pTPreT1BelowSetTempOpBegin);
                    }
                    else
                    {
                        iduTempDiffC1SumTime = 0.0;
                    }
                    // Every record reached once the run sums to 20 or more is recorded, so a long
                    // run yields one entry per record.
                    if (iduTempDiffC1SumTime >= 20)
                    {
                        relatedTempDurationTimeList.Add(new ResultEntity()
                        {
                            AlarmTime = iduInfo.TimeStamp,
                            DeviceAddress = iduInfo.IduAddress,
                        });
                    }

                    // The lower of the two T1 readings is compared, so both must be at least 2
                    // above the set point. Example: T1 27, controller 28 and set 24 gives 27 - 24
                    // = 3, which sets the flag; a null reading counts as 0.
                    if (Math.Min(indoorTempT1E, controller_temp_t1E) - iduSetTempE >= 2)
                    {
                        flagT1OpBegin = true;
                    }
                    else
                    {
                        flagT1OpBegin = false;
                    }

                    // Updated last, so the next record's interval starts from this timestamp.
                    pTPreT1BelowSetTempOpBegin = iduRunElasT;
                }
            }
            // Pairs the first-pass alarms with run entries by address and keeps pairs with equal
            // times. A first-pass alarm therefore survives only where its own record also closed a
            // long run, and the first-pass entry is the one kept.
            resultList = resultList.Join(relatedTempDurationTimeList, iduRunLowWind => iduRunLowWind.DeviceAddress, relatedTempDurationTime => relatedTempDurationTime.DeviceAddress, (iduRunLowWind, relatedTempDurationTime) => new { iduRunLowWind, relatedTempDurationTime }).Where((g) => g.iduRunLowWind.AlarmTime == g.relatedTempDurationTime.AlarmTime).Select(g => g.iduRunLowWind).ToList();

            if (resultList.Count > 0)
            {
                // Appends rather than replaces, so the shared group also keeps entries added by
                // earlier calls on the same instance until it is filtered below.
                this.iduFanLowTimeGroup.AddRange(resultList.Select((item) => new MatchRequirementDataTime()
                {
                    Address = item.DeviceAddress,
                    TimeStamp = item.AlarmTime,
                }).ToList());
            }
            if (this.oduRunCoolEnoughTimeGroup.Count > 0 && this.iduFanLowTimeGroup.Count > 0)
            {
                // Only fan-low times and results that are also times when the outdoor unit cooled
                // enough are kept. Per-device results are then collapsed to their latest alarm, but
                // only if some time survives. If either group is empty, the result list is returned
                // without being filtered or collapsed.
                this.iduFanLowTimeGroup = this.iduFanLowTimeGroup.Where(item => this.oduRunCoolEnoughTimeGroup.Select(w => w.TimeStamp).Contains(item.TimeStamp)).ToList();
                resultList = resultList.Where(item => this.oduRunCoolEnoughTimeGroup.Select(w => w.TimeStamp).Contains(item.AlarmTime)).ToList();
                if (this.iduFanLowTimeGroup.Count > 0)
                {
                    // Collapses the results to one per address at its latest alarm time;
                    // IduRunAirDamper takes the largest of the grouped values.
                    resultList = resultList.GroupBy(g => g.DeviceAddress)
                  .Select(item => new ResultEntity()
                  {
                      AlarmStatus = true,
                      DeviceAddress = item.Key,
                      AlarmTime = item.Max(max => max.AlarmTime),
                      IduRunAirDamper = item.Max(max => max.IduRunAirDamper),
                  }).ToList();
                }
            }
            return resultList;
        }
    }
}
