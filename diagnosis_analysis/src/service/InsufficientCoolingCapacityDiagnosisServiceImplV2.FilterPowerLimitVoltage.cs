/*
 * Scans time-ordered telemetry for three cooling-capacity faults: an indoor unit whose measured
 * static pressure stays well above its reference, an outdoor unit held in power-limited operation,
 * and an outdoor unit running on abnormally low supply voltage. Each method groups samples by unit
 * address and walks each group in list order, remembering whether the previous sample met its
 * fault condition. While samples keep meeting the condition, it adds up the time gaps between
 * them. Once that total reaches a threshold, it records an alarm built from the previous sample.
 * At the end each unit's alarms are collapsed into one entry, the last one recorded.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using diagnosis_analysis.model;

namespace diagnosis_analysis.service
{
    public partial class InsufficientCoolingCapacityDiagnosisServiceImplV2
    {

        //IDU1 滤网脏堵
        public List<ResultEntity> CheckIfIduFilterDirtyPlugging(List<IduInformation> iduInformationList, List<SpecialInformation> specialInformationList)
        {
            // Collects one candidate alarm per qualifying sample; several per unit are expected
            // and merged at the end.
            List<ResultEntity> resultEntityList = new List<ResultEntity>();

            // Samples without an address are dropped. Within a group, order follows the input
            // list; nothing sorts by timestamp, so the list must already be in time order for the
            // gap sums to mean anything.
            var specialInformationGroup = from iduInformation in iduInformationList
                                           where iduInformation.IduAddress != null
                                           group iduInformation by iduInformation.IduAddress;

            foreach (var item in specialInformationGroup)
            {
                var iduAddress = item.Key;
                // preDatetime, lastResult and accLastTime reset for every unit, so a fault run
                // never carries over from one address to the next.
                var preDatetime = new DateTime();
                var lastResult = false;
                var accLastTime = 0.0;


                // A unit with no matching special record gets type 0 and horse 0, so it gets no
                // reference static pressure.
                var iduType = specialInformationList.Where(special => special.IduAddress.Equals(iduAddress)).FirstOrDefault()?.IduType ?? 0;
                // Holds the unit's Idu_run_horse value, not an address. Like the type, it is read
                // once per unit from the first matching special record.
                double specialIduAddress = specialInformationList.Where(special => special.IduAddress.Equals(iduAddress)).FirstOrDefault()?.Idu_run_horse ?? 0;

                foreach (var myItem in item)
                {

                    var datetime = myItem.TimeStamp ?? default(DateTime);
                    var systemRunMode = myItem.System_run_mode ?? 0;
                    var compressorStartSignal = myItem.Compressor_start_signal ?? 0;
                    var iduRunMode = myItem.Idu_run_mode ?? 0;
                    var iduOnoff = myItem.Idu_onoff ?? 0;
                    var iduT1 = myItem.Indoor_temp_t1 ?? 0;
                    var controT1 = myItem.Controller_temp_t1 ?? 0;
                    var iduSetTemp = myItem.Idu_set_temp ?? 0;
                    var iduStaticPressure = myItem.Idu_static_pressure ?? 0;
                    var iduBlockingSituation = myItem.Idu_blocking_situation ?? 0;
                    var systemSpecialMode = myItem.System_special_mode ?? 0;
                    var defaultStaticPressure = 0;

                    // Picks the reference static pressure from type and horse. Values outside the
                    // listed bands leave it at 0, for example a duct machine at 2.8 or a hidden
                    // duct machine at 6.5. The check below then never passes for that sample.
                    if (iduType == (int)IDUEnum.FOUR_WAY)
                    {
                        defaultStaticPressure = (int)StaticPressureEnum.FOUR_WAY;
                    }
                    else if (iduType == (int)IDUEnum.DUCT_MACHINE)
                    {
                        // The two duct bands leave a gap above 2.5 and below 3, and anything above
                        // 4 gets no reference.
                        if (specialIduAddress <= 2.5)
                            defaultStaticPressure = (int)StaticPressureEnum.DUCT_MACHINE_2P5;
                        if (specialIduAddress >= 3 && specialIduAddress <= 4)
                            defaultStaticPressure = (int)StaticPressureEnum.DUCT_MACHINE_4;
                    }
                    else if (iduType == (int)IDUEnum.HIDDEN_DUCT_MACHINE)
                    {
                        // Hidden duct bands are 2–6 and 7–20 inclusive; values below 2, above 20,
                        // or between 6 and 7 get no reference.
                        if (specialIduAddress >= 2 && specialIduAddress <= 6)
                            defaultStaticPressure = (int)StaticPressureEnum.HIDDEN_2_TO_6;
                        if (specialIduAddress >= 7 && specialIduAddress <= 20)
                            defaultStaticPressure = (int)StaticPressureEnum.HIDDEN_7_TO_20;
                    }

                    // lastResult still holds the previous sample's verdict. The gap since that
                    // sample is added only if the previous sample qualified; otherwise the run
                    // restarts at 0. Example: if samples at t0..t3 all qualify and
                    // CalculationTimeDisparity gives 7 for each gap, the sum reaches 21 at t3.
                    if (lastResult)
                    {
                        accLastTime += CalculationTimeDisparity(datetime, preDatetime);
                    }
                    else
                    {
                        accLastTime = 0;
                    }

                    // The threshold is tested before the current sample is judged, so an alarm
                    // reflects a run that ended at the previous sample. Every later sample that
                    // keeps the sum at or above 21 adds another entry. In the t0..t3 example, the
                    // alarm at t3 carries AlarmTime t2.
                    if (accLastTime >= 21)
                    {
                        // Sensor values come from the first sample in the group whose timestamp
                        // equals the previous sample's time. With duplicate timestamps, the
                        // earliest such record in list order is used.
                        ResultEntity resultEntity = new ResultEntity
                        {
                            AlarmStatus = true,
                            AlarmTime = preDatetime,
                            DeviceAddress = iduAddress,
                            Blocking = item.Where(info => info.TimeStamp.Equals(preDatetime)).FirstOrDefault().Idu_blocking_situation ?? 0,
                            T1 = item.Where(info => info.TimeStamp.Equals(preDatetime)).FirstOrDefault().Indoor_temp_t1 ?? 0,
                            ControlT1 = item.Where(info => info.TimeStamp.Equals(preDatetime)).FirstOrDefault().Controller_temp_t1 ?? 0,
                            T2 = item.Where(info => info.TimeStamp.Equals(preDatetime)).FirstOrDefault().Indoor_temp_t2 ?? 0,
                            Ts = item.Where(info => info.TimeStamp.Equals(preDatetime)).FirstOrDefault().Idu_set_temp ?? 0,
                        };
                        resultEntityList.Add(resultEntity);
                    }

                    //判断逻辑
                    if ((systemRunMode == (int)SystemRunModeEnum.REFRIGERATING || systemRunMode == (int)SystemRunModeEnum.HEAPUMP) &&
                       compressorStartSignal == (int)CompressorStartSignalEnum.NORMAL_OPERATION &&
                       (iduRunMode == (int)IDURunModeEnum.REFRIGERATING || iduRunMode == (int)IDURunModeEnum.HEATING) &&
                       iduOnoff == (int)IDUOnoffEnum.OPEN &&
                       ((Math.Min(iduT1, controT1) - iduSetTemp >= 2 && systemSpecialMode != (int)SystemSpecialModeEnum.CURR_PROTECTION) || systemSpecialMode == (int)SystemSpecialModeEnum.CURR_PROTECTION) &&
                       defaultStaticPressure != 0.0 &&
                       iduStaticPressure != 255)
                    {
                        // The sample counts as a fault only when the measured pressure exceeds the
                        // reference by more than 10. With reference R, a reading of R+11 qualifies
                        // and R+10 does not. The outer condition also needs a cooling or heating
                        // run, a running compressor, and the unit on. It needs either current
                        // protection or min(T1, controller T1) at least 2 above the set point, for
                        // example min(28, 27) − 24 = 3. It also excludes a reading of 255.
                        if (iduStaticPressure - defaultStaticPressure > 10)
                        {
                            lastResult = true;
                        }
                        else
                        {
                            lastResult = false;
                        }
                    }
                    else
                    {
                        lastResult = false;
                    }

                    // Must run last in the loop, because the next iteration uses this time both
                    // for the gap and for looking up the alarm's sensor values.
                    preDatetime = datetime;
                }
            }
            if (resultEntityList.Count > 0)
            {
                // Merges each unit's alarms into one by keeping the values of the last alarm
                // recorded for that address, which is the latest point reached in list order.
                resultEntityList = resultEntityList.GroupBy(item => item.DeviceAddress).Select(item => new ResultEntity()
                {
                    AlarmStatus = true,
                    DeviceAddress = item.Key,
                    Blocking = item.Last().Blocking,
                    AlarmTime = item.Last().AlarmTime,
                    T1 = item.Last().T1,
                    T2 = item.Last().T2,
                    Ts = item.Last().Ts,
                    ControlT1 = item.Last().ControlT1
                }).ToList();
            }
            return resultEntityList;
        }

        //ODU 限功率运行
        public List<ResultEntity> CheckIfOduLimitPowerEnable(List<OduInformation> oduInformationList, List<SpecialInformation> specialInformationList)
        {
            List<ResultEntity> resultEntityList = new List<ResultEntity>();

            // One protocol version for the whole call: the first non-null value in the special
            // list, whatever address it belongs to.
            var protocolVersion = specialInformationList.Where(specialInformation => specialInformation.Protocol_version != null)
                                                        .Select(specialInformation => specialInformation.Protocol_version)
                                                        .FirstOrDefault();

            var specialInformationGroup = from oduInformation in oduInformationList
                                          group oduInformation by oduInformation.OduAddress;

            foreach (var item in specialInformationGroup)
            {
                // A null outdoor address becomes 0. A null group and a real address-0 group
                // therefore both report as 0 and are merged by the final grouping.
                var odu_Address = item.Key ?? 0;
                var preDatetime = new DateTime();
                var lastResult = false;
                var accLastTime = 0.0;

                foreach (var myItem in item)
                {

                    var datetime = myItem.TimeStamp ?? default(DateTime);
                    var systemRunMode = myItem.System_run_mode ?? 0;
                    var compressorStartSignal = myItem.Compressor_start_signal ?? 0;
                    var system_powerLimit = myItem.System_power_limit ?? 0;
                    var odu_frequencyLimitingStatus = myItem.Odu_frequencyLimitingStatus ?? 0;
                    var system_teMin = myItem.System_teMin;
                    var system_teMin_f = system_teMin ?? 0;
                    var system_tes = myItem.System_tes;
                    var system_tes_f = system_tes ?? 0;

                    var enviVaria = true;

                    //判断环境温差
                    if (protocolVersion != null && protocolVersion == 0)
                    {
                        // Only under protocol version 0 must teMin exceed tes by at least 3, for
                        // example 8 − 5 = 3 passes and 8 − 6 = 2 fails. With any other or no
                        // version this gate stays true.
                        enviVaria = system_teMin_f - system_tes_f >= 3;
                    }

                    if (lastResult)
                    {
                        accLastTime += CalculationTimeDisparity(datetime, preDatetime);
                    }
                    else
                    {
                        accLastTime = 0;
                    }

                    // Same run logic as the indoor check with the same threshold of 21. An alarm
                    // fires only after qualifying samples span at least that total and are
                    // followed by a further sample.
                    if (accLastTime >= 21)
                    {
                        // Unlike the indoor alarm, these fields copy the raw nullable values, so a
                        // missing reading stays null in the result.
                        ResultEntity resultEntity = new ResultEntity
                        {
                            AlarmStatus = true,
                            AlarmTime = preDatetime,
                            DeviceAddress = odu_Address,
                            OduFrequencyLimit = item.Where(info => info.TimeStamp.Equals(preDatetime)).FirstOrDefault().Odu_frequencyLimitingStatus,
                            PowerLimit = item.Where(info => info.TimeStamp.Equals(preDatetime)).FirstOrDefault().System_power_limit,
                            TeMin = item.Where(info => info.TimeStamp.Equals(preDatetime)).FirstOrDefault().System_teMin,
                            Tes = item.Where(info => info.TimeStamp.Equals(preDatetime)).FirstOrDefault().System_tes
                        };
                        resultEntityList.Add(resultEntity);
                    }

                    //判断逻辑
                    if ((systemRunMode == (int)SystemRunModeEnum.REFRIGERATING || systemRunMode == (int)SystemRunModeEnum.HEAPUMP) &&
                       compressorStartSignal == (int)CompressorStartSignalEnum.NORMAL_OPERATION &&
                       system_powerLimit >= 40 && system_powerLimit <= 80 &&
                       odu_frequencyLimitingStatus == (int)OduFrequencyLimitingStatusEnum.OPERATION_RESTRICTED &&
                       enviVaria)
                    {
                        // A sample qualifies when the system is cooling or in heat-pump mode, the
                        // compressor is running, the power limit is 40–80 inclusive, the frequency
                        // status is operation-restricted, and the temperature gate holds.
                        lastResult = true;
                    }
                    else
                    {
                        lastResult = false;
                    }

                    // Saved for the next iteration's gap and for the alarm lookup.
                    preDatetime = datetime;
                }
            }
            if (resultEntityList.Count > 0)
            {
                // Keeps the last recorded alarm per address, as in the indoor check.
                resultEntityList = resultEntityList.GroupBy(g => g.DeviceAddress).Select(item => new ResultEntity()
                {
                    AlarmStatus = true,
                    DeviceAddress = item.Key,
                    AlarmTime = item.Last().AlarmTime,
                    OduFrequencyLimit = item.Last().OduFrequencyLimit,
                    PowerLimit = item.Last().PowerLimit,
                    TeMin = item.Last().TeMin,
                    Tes = item.Last().Tes
                }).ToList();
            }
            return resultEntityList;
        }

        //ODU 电压异常低
        public List<ResultEntity> CheckIfOduLowVoltageEnable(List<OduInformation> oduInformationList, List<SpecialInformation> specialInformationList)
        {
            List<ResultEntity> resultEntityList = new List<ResultEntity>();

            // Read the same way as in the power-limit check: the first non-null version across all
            // special records.
            var protocolVersion = specialInformationList.Where(specialInformation => specialInformation.Protocol_version != null)
                                                        .Select(specialInformation => specialInformation.Protocol_version)
                                                        .FirstOrDefault();

            var specialInformationGroup = from oduInformation in oduInformationList
                                          group oduInformation by oduInformation.OduAddress;



            foreach (var item in specialInformationGroup)
            {
                var odu_Address = item.Key ?? 0;
                var preDatetime = new DateTime();
                var lastResult = false;
                var accLastTime = 0.0;
                // Nominal voltage is taken per unit from its first sample that reports one. It
                // then applies to every sample of that unit.
                var nominalVoltage = item.Where(info => info.Odu_nominal_voltage != null).Select(info => info.Odu_nominal_voltage).FirstOrDefault();
                foreach (var myItem in item)
                {

                    var datetime = myItem.TimeStamp ?? default(DateTime);
                    var systemRunMode = myItem.System_run_mode ?? 0;
                    var compressorStartSignal = myItem.Compressor_start_signal ?? 0;
                    var odu_frequencyLimitingStatus = myItem.Odu_frequencyLimitingStatus ?? 0;
                    var system_teMin_f = myItem.System_teMin ?? 0;
                    var system_tes_f = myItem.System_tes ?? 0;
                    var odu_vac = myItem.Odu_vac ?? 0;
                    var enviVaria = true;
                    var voltage = 0.0;


                    // For three-phase supplies the line voltage is divided by √3, so odu_vac is
                    // compared against a per-phase value. Example: 380/√3 ≈ 219.4. A null or
                    // unlisted nominal voltage leaves the reference at 0, and then no sample can
                    // qualify.
                    if (nominalVoltage == (int)OduNominalVoltageEnum.THREE_PHASE_380)
                    {
                        voltage = 380.0 / Math.Sqrt(3);
                    }
                    else if (nominalVoltage != null && nominalVoltage == (int)OduNominalVoltageEnum.THREE_PHASE_220)
                    {
                        voltage = 220.0 / Math.Sqrt(3);
                    }
                    else if (nominalVoltage != null && nominalVoltage == (int)OduNominalVoltageEnum.THREE_PHASE_480)
                    {
                        voltage = 480.0 / Math.Sqrt(3);
                    }
                    else if (nominalVoltage != null && nominalVoltage == (int)OduNominalVoltageEnum.SINGLE_PHASE_220)
                    {
                        // Single-phase 220 is used as is, so the fault band below is 110 to under
                        // 176.
                        voltage = 220.0;
                    }

                    //判断环境温差
                    if (protocolVersion != null && protocolVersion == 0)
                    {
                        enviVaria = system_teMin_f - system_tes_f >= 3;
                    }

                    if (lastResult)
                    {
                        accLastTime += CalculationTimeDisparity(datetime, preDatetime);
                    }
                    else
                    {
                        accLastTime = 0;
                    }

                    // This check uses a shorter run threshold of 11 instead of 21. Otherwise
                    // alarms are timed and repeated exactly as in the other checks.
                    if (accLastTime >= 11)
                    {
                        ResultEntity resultEntity = new ResultEntity
                        {
                            AlarmStatus = true,
                            AlarmTime = preDatetime,
                            DeviceAddress = odu_Address,
                            TeMin = item.Where(info => info.TimeStamp.Equals(preDatetime)).FirstOrDefault().System_teMin,
                            Tes = item.Where(info => info.TimeStamp.Equals(preDatetime)).FirstOrDefault().System_tes
                        };
                        resultEntityList.Add(resultEntity);
                    }

                    // Any system mode other than cooling or heat pump ends the current run.
                    switch (systemRunMode)
                    {
                        //判断逻辑
                        case (int)SystemRunModeEnum.REFRIGERATING:
                        case (int)SystemRunModeEnum.HEAPUMP:
                            // Voltage must be at least half of the reference and below 80 percent
                            // of it. For 380 three-phase that is about 109.7 up to under 175.5.
                            // Protocol version 0 also applies the same teMin − tes ≥ 3 gate.
                            if (compressorStartSignal == (int)CompressorStartSignalEnum.NORMAL_OPERATION &&
                                odu_vac >= voltage * 0.5 &&
                               odu_vac < voltage * 0.8 && enviVaria)
                            {
                                // Any of the three listed frequency-limiting states qualifies;
                                // every other state, including a missing one read as 0 unless 0 is
                                // listed, ends the run.
                                switch (odu_frequencyLimitingStatus)
                                {
                                    case (int)OduFrequencyLimitingStatusEnum.REDUCE_FREQUENCY_POWER:
                                    case (int)OduFrequencyLimitingStatusEnum.OPERATION_RESTRICTED:
                                    case (int)OduFrequencyLimitingStatusEnum.LOW_AMBIENT_TEMPERATURE:
                                        lastResult = true;
                                        break;
                                    default:
                                        lastResult = false;
                                        break;

                                }
                            }
                            else
                            {
                                lastResult = false;
                            }
                            break;
                        default:
                            lastResult = false;
                            break;

                    }
                    // Updated after the verdict so the next sample's gap and alarm lookup refer to
                    // this one.
                    preDatetime = datetime;
                }

            }
            if (resultEntityList.Count > 0)
            {
                // Result entries carry only time, address and the two temperatures, taken from the
                // last alarm recorded for each address.
                resultEntityList = resultEntityList.GroupBy(g => g.DeviceAddress).Select(item => new ResultEntity()
                {
                    AlarmStatus = true,
                    DeviceAddress = item.Key,
                    AlarmTime = item.Last().AlarmTime,
                    TeMin = item.Last().TeMin,
                    Tes = item.Last().Tes
                }).ToList();
            }
            return resultEntityList;
        }
    }
}
