/*
 * Raises alarms for indoor units from their time-ordered samples, grouped by indoor address. A
 * first pass picks a pulse limit for each unit from its special information and the protocol
 * version. It records every sample that reports fault b12 or b14, and it collects set A alarms
 * wherever the system-running condition and a unit condition have both held for at least 11 units
 * of CalculationTimeDisparity time. A second pass collects set B alarms the same way, using a
 * low-opening condition. A set B alarm is kept only when another unit has a set A alarm at the
 * same time, and the kept entries are reduced to one per unit.
 */
using diagnosis_analysis.model;
using diagnosis_analysis.util;
using Newtonsoft.Json.Linq;
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;

namespace diagnosis_analysis.service
{
    public partial class InsufficientCoolingCapacityDiagnosisServiceImplV2
    {
       
        public List<ResultEntity> CheckIfIduExvLeaks(List<OduInformation> oduInformationList, List<IduInformation> iduInformationList, List<SpecialInformation> specialInformationList)
        {
            Console.WriteLine("Enter CheckIfIduExvLeaks diagnosis analysis start time " + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss:fff"));
            // Only iduExvLeak is returned. Fault samples go into it directly; A and B hold the two
            // passes' timed alarms until they are matched after both loops.
            List<ResultEntity> iduExvLeak = new List<ResultEntity>();
            List<ResultEntity> iduExvLeakA = new List<ResultEntity>();
            List<ResultEntity> iduExvLeakB = new List<ResultEntity>();

            // The first non-null Protocol_version across all special records applies to every
            // unit. It stays null when there is none, and then every protocol comparison below is
            // false.
            int? specialInformationProtocol = specialInformationList.Where(specialInformation => specialInformation.Protocol_version.HasValue)
                .Select(specialInformation => specialInformation.Protocol_version).FirstOrDefault();

            //按照内机地址进行分组，对每个内机分别进行漏开诊断
            IEnumerable<IGrouping<int?, IduInformation>> iduInformationGroup = iduInformationList.Where(iduInformation => iduInformation.IduAddress.HasValue)
                                                    .GroupBy(iduInformation => iduInformation.IduAddress);

            // GroupBy is lazy, so each pass enumerates the query again. Records keep their input
            // order inside a group, which the timing logic relies on.
            foreach (IGrouping<int?, IduInformation> iduInformationItemGroup in iduInformationGroup)
            {

                int? iduAddress = iduInformationItemGroup.Key;
                // Valve type and run horse come from the first special record with this address.
                // With no match they are null, and lifted comparisons on null are false, so the
                // defaults below apply.
                int? iduExvType = specialInformationList.Where(specialInformation => specialInformation.IduAddress == iduAddress)
                    .Select(specialInformation => specialInformation.Idu_exv_type).FirstOrDefault();

                double? iduRunHorse = specialInformationList.Where(specialInformation => specialInformation.IduAddress == iduAddress)
                    .Select(specialInformation => specialInformation.Idu_run_horse).FirstOrDefault();

                // Stays 0 for an unknown or null type. The 95% test below then becomes
                // electronicEx >= 0, which passes for any non-negative opening.
                int maxElectronicExPulse = 0;

                // Example: type 0, protocol 0, horse 12 gives 438; protocol 1, horse 2 gives 400;
                // protocol 1, horse 3 keeps 480.
                if (iduExvType == 0)    // 0:lin exv
                {
                    maxElectronicExPulse = 480;
                    if (specialInformationProtocol == 0 && iduRunHorse > 10)
                    {
                        maxElectronicExPulse = 438;
                    }
                    if (specialInformationProtocol == 1 && iduRunHorse <= 2.5)
                    {
                        maxElectronicExPulse = 400;
                    }
                }
                else if (iduExvType == 1)  // 1:step exv
                {
                    maxElectronicExPulse = 3000;
                }
                else if (iduExvType == 2)
                {
                    maxElectronicExPulse = 2000;
                    // Under protocol 0 a type 2 valve uses 1920 regardless of horse. Under
                    // protocol 1 it drops to 1600 only at 2.5 horse or less.
                    if (specialInformationProtocol == 0)
                    {
                        maxElectronicExPulse = 1920;
                    }
                    if (specialInformationProtocol == 1 && iduRunHorse <= 2.5)
                    {
                        maxElectronicExPulse = 1600;
                    }
                }

                // The default time is never used in a difference, because both flags start false
                // and the first sample only resets d and c.
                DateTime preDateTime = new DateTime();
                bool isContinue = false;
                bool isB21 = false;
                // d and c are the spans for which the system condition (isContinue) and the unit
                // condition (isB21) have held without a break, each measured from the sample that
                // first met it up to the current one.
                double d = 0;
                double c = 0;

                foreach (IduInformation iduInformation in iduInformationItemGroup)
                {
                    DateTime currentTime = iduInformation.TimeStamp.GetValueOrDefault();
                    // A null field reads as 0, so a missing value takes part in the comparisons as
                    // zero instead of skipping the sample.
                    int systemRunMode = iduInformation.System_run_mode ?? default(int);
                    int compressorStartSignal = iduInformation.Compressor_start_signal ?? default(int);
                    int iduOnOff = iduInformation.Idu_onoff ?? default(int);
                    int iduRunMode = iduInformation.Idu_run_mode ?? default(int);
                    int iduNeedPower = iduInformation.Idu_need_power ?? default(int);
                    double indoorTemp_t1 = iduInformation.Indoor_temp_t1 ?? default(int);
                    double controller_temp_t1 = iduInformation.Controller_temp_t1 ?? default(int);
                    double indoor_sh = iduInformation.Indoor_sh ?? default(int);
                    double indoor_temp_t2a = iduInformation.Indoor_temp_t2a ?? default(int);
                    double indoor_temp_t2b = iduInformation.Indoor_temp_t2b ?? default(int);
                    double idu_set_temp = iduInformation.Idu_set_temp ?? default(int);
                    int systemBackup = iduInformation.System_backup ?? default(int);
                    double system_teMin = iduInformation.System_teMin ?? default(int);
                    double electronicEx = iduInformation.Electronic_ex ?? default(int);
                    string iduFault = iduInformation.Idu_fault;
                    int systemSpecialMode = iduInformation.System_special_mode ?? default(int);
                    // These are the oduMiddleDeviceStatus1 entries whose timestamp matches this
                    // sample's time exactly; at other times the list is empty.
                    List<double> compressorFrequencyMaxList = oduMiddleDeviceStatus1.AsParallel().Where(w => w.TimeStamp.Equals(currentTime)).Select(s => s.CompressorFrequencyMax).ToList();

                    // The flags still hold the previous sample's verdict, so the gap to this
                    // sample is added only if the condition held at the previous sample. One
                    // failing sample resets the span to 0.
                    if (isContinue)
                    {
                        d += CalculationTimeDisparity(currentTime, preDateTime);
                    }
                    else
                    {
                        d = 0;
                    }

                    if (isB21)
                    {
                        c += CalculationTimeDisparity(currentTime, preDateTime);
                    }
                    else
                    {
                        c = 0;
                    }

                    // A b12 or b14 fault raises an alarm for that sample at once, without the
                    // timing rules.
                    if (iduFault == "b12" || iduFault == "b14")
                    {
                      ResultEntity result = new ResultEntity()
                        {
                            AlarmStatus = true,
                            AlarmTime = currentTime,
                            DeviceAddress = iduAddress,
                            IduFault = iduFault
                        };
                        iduExvLeak.Add(result);
                    }

                    bool isContinueOneSecond = deviceDataAvailableTimeGroup.Select(s => s.TimeStamp).Contains(preDateTime);
                    // Example: if the conditions hold from a sample at 0 with gaps of 5, d and c
                    // reach 15 at the sample at 15. The alarm is stamped with the previous
                    // sample's time, 10. Once both spans pass 11, every later sample in the run
                    // adds another alarm.
                    if (d >= 11 && c >= 11)
                    {
                        // The readings come from the first record in the group stamped at
                        // preDateTime, which is normally the sample processed on the previous
                        // iteration.
                        ResultEntity resultEntity = new ResultEntity()
                        {
                            AlarmStatus = true,
                            AlarmTime = preDateTime,
                            DeviceAddress = iduAddress,
                            T1 = iduInformationItemGroup.Where(item => item.TimeStamp.Equals(preDateTime)).FirstOrDefault().Indoor_temp_t1,
                            Ts = iduInformationItemGroup.Where(item => item.TimeStamp.Equals(preDateTime)).FirstOrDefault().Idu_set_temp,
                            ControlT1 = iduInformationItemGroup.Where(item => item.TimeStamp.Equals(preDateTime)).FirstOrDefault().Controller_temp_t1,
                            T2a = iduInformationItemGroup.Where(item => item.TimeStamp.Equals(preDateTime)).FirstOrDefault().Indoor_temp_t2a,
                            T2b = iduInformationItemGroup.Where(item => item.TimeStamp.Equals(preDateTime)).FirstOrDefault().Indoor_temp_t2b,
                            TeMin = iduInformationItemGroup.Where(item => item.TimeStamp.Equals(preDateTime)).FirstOrDefault().System_teMin,
                            SH = iduInformationItemGroup.Where(item => item.TimeStamp.Equals(preDateTime)).FirstOrDefault().Indoor_sh
                        };

                        iduExvLeakA.Add(resultEntity);
                    }
                   
                   
                    // Checking Count first keeps Max from throwing on an empty list when no entry
                    // shares this timestamp.
                    if (((systemRunMode == 2 || systemRunMode == 4) && (compressorStartSignal == 7 && systemBackup == 0 && compressorFrequencyMaxList.Count > 0 && compressorFrequencyMaxList.Max() > 0))
                                                                  )
                    {
                        isContinue = true;
                    }
                    else
                    {
                        isContinue = false;
                    }

                    // With special mode 6 the temperature-above-setpoint test is skipped.
                    // Otherwise the lower of T1 and controller T1 must be at least 2 above the set
                    // temperature. Beyond that, either SH must exceed 6 with the opening at 95% of
                    // the limit or more (416.1 for a limit of 438), or T1 must be within 6 of the
                    // lower T2 reading while T2b minus SH minus TeMin exceeds 3.
                    if ((iduRunMode == 2 || iduRunMode == 6)
                        && iduOnOff == 1
                        && iduNeedPower == 1
                        && ((Math.Min(indoorTemp_t1, controller_temp_t1) - idu_set_temp >= 2 && (systemSpecialMode != 6)) || systemSpecialMode == 6)
                        && ((indoor_sh > 6 && electronicEx >= maxElectronicExPulse * 0.95) || ((indoorTemp_t1 - Math.Min(indoor_temp_t2a, indoor_temp_t2b)) < 6 && (indoor_temp_t2b - indoor_sh - system_teMin) > 3))) // detect B12
                    {
                        isB21 = true;
                    }
                    else
                    {
                        isB21 = false;
                    }

                    // This must run last, so the next iteration measures its gap from this sample
                    // and reads the alarm values at this time.
                    preDateTime = currentTime;
                }
            }

            //----------------------------".s检测".---------------------------

            foreach (IGrouping<int?, IduInformation> iduInformationItemGroup in iduInformationGroup)
            {

                int? iduAddress = iduInformationItemGroup.Key;
                int? iduExvType = specialInformationList.Where(specialInformation => specialInformation.IduAddress == iduAddress)
                    .Select(specialInformation => specialInformation.Idu_exv_type).FirstOrDefault();

                double? iduRunHorse = specialInformationList.Where(specialInformation => specialInformation.IduAddress == iduAddress)
                    .Select(specialInformation => specialInformation.Idu_run_horse).FirstOrDefault();

                //表4
                int iDUElectronicExPulse = 0;
                // The reference opening depends on run horse. Example: 8 horse gives 66, which
                // allows up to 69.3 in the 105% test below. A null horse or one of 0.1 or less
                // leaves 0, so only a zero opening can pass there.
                if (iduRunHorse > 0.1 && iduRunHorse <= 6)
                {
                    iDUElectronicExPulse = 54;
                }
                else if (iduRunHorse > 6 && iduRunHorse <= 12)
                {
                    iDUElectronicExPulse = 66;
                }else if (iduRunHorse > 12)
                {
                    iDUElectronicExPulse = 59;
                }

                DateTime preDateTime = new DateTime();
                bool isContinue = false;
                double d = 0;
                bool isB21 = false;
                double c = 0;

                foreach (IduInformation iduInformation in iduInformationItemGroup)
                {
                    DateTime currentTime = iduInformation.TimeStamp.GetValueOrDefault();
                    int systemRunMode = iduInformation.System_run_mode ?? default(int);
                    int compressorStartSignal = iduInformation.Compressor_start_signal ?? default(int);
                    int iduOnOff = iduInformation.Idu_onoff ?? default(int);
                    int iduRunMode = iduInformation.Idu_run_mode ?? default(int);
                    int iduNeedPower = iduInformation.Idu_need_power ?? default(int);
                    double indoorTemp_t1 = iduInformation.Indoor_temp_t1 ?? default(int);
                    double indoorTemp_t2 = iduInformation.Indoor_temp_t2 ?? default(int);
                    double controller_temp_t1 = iduInformation.Controller_temp_t1 ?? default(int);
                    double indoor_sh = iduInformation.Indoor_sh ?? default(int);
                    double indoor_temp_t2a = iduInformation.Indoor_temp_t2a ?? default(int);
                    double indoor_temp_t2b = iduInformation.Indoor_temp_t2b ?? default(int);
                    double idu_set_temp = iduInformation.Idu_set_temp ?? default(int);
                    int systemBackup = iduInformation.System_backup ?? default(int);
                    double system_teMin = iduInformation.System_teMin ?? default(int);
                    double electronicEx = iduInformation.Electronic_ex ?? default(int);
                    string iduFault = iduInformation.Idu_fault;

                    // Both the outdoor superheat and the T7Max reading are taken from records with
                    // exactly this timestamp. A null Odu_dsh counts as 0, which passes the
                    // below-20 test.
                    List<double> compressorFrequencyMaxList = oduMiddleDeviceStatus1.AsParallel().Where(w => w.TimeStamp.Equals(currentTime)).Select(s => s.CompressorFrequencyMax).ToList();
                    List<double> oduDSHList = oduInformationList.AsParallel().Where(w => w.TimeStamp.Equals(currentTime)).Select(s => s.Odu_dsh ?? default(int)).ToList();
                    List<double> t7MaxList = oduMiddleDeviceStatus1.AsParallel().Where(w => w.TimeStamp.Equals(currentTime)).Select(s => s.T7Max).ToList();

                    // The span accounting is the same as in the first pass, so set B alarms follow
                    // the same 11-unit rule.
                    if (isContinue)
                    {
                        d += CalculationTimeDisparity(currentTime, preDateTime);
                    }
                    else
                    {
                        d = 0;
                    }

                    if (isB21)
                    {
                        c += CalculationTimeDisparity(currentTime, preDateTime);
                    }
                    else
                    {
                        c = 0;
                    }

                    bool isContinueOneSecond = deviceDataAvailableTimeGroup.Select(s => s.TimeStamp).Contains(preDateTime);
                    if (d >= 11 && c >= 11)
                    {
                        ResultEntity resultEntity = new ResultEntity()
                        {
                            AlarmStatus = true,
                            AlarmTime = preDateTime,
                            DeviceAddress = iduAddress,
                            T1 = iduInformationItemGroup.Where(item => item.TimeStamp.Equals(preDateTime)).FirstOrDefault().Indoor_temp_t1,
                            Ts = iduInformationItemGroup.Where(item => item.TimeStamp.Equals(preDateTime)).FirstOrDefault().Idu_set_temp,
                            ControlT1 = iduInformationItemGroup.Where(item => item.TimeStamp.Equals(preDateTime)).FirstOrDefault().Controller_temp_t1,
                            T2a = iduInformationItemGroup.Where(item => item.TimeStamp.Equals(preDateTime)).FirstOrDefault().Indoor_temp_t2a,
                            T2b = iduInformationItemGroup.Where(item => item.TimeStamp.Equals(preDateTime)).FirstOrDefault().Indoor_temp_t2b,
                            TeMin = iduInformationItemGroup.Where(item => item.TimeStamp.Equals(preDateTime)).FirstOrDefault().System_teMin,
                            SH = iduInformationItemGroup.Where(item => item.TimeStamp.Equals(preDateTime)).FirstOrDefault().Indoor_sh
                        };

                        iduExvLeakB.Add(resultEntity);
                    }

                    if (((systemRunMode == 2 || systemRunMode == 4) && (compressorStartSignal == 7 && systemBackup == 0 && compressorFrequencyMaxList.Count > 0 && compressorFrequencyMaxList.Max() > 0))
                                                                    )
                    {
                        isContinue = true;
                    }
                    else
                    {
                        isContinue = false;
                    }

                    // The unit condition needs T1 at least 10 above the lowest of T2, T2a and T2b.
                    // It also needs low outdoor superheat or T7Max within 5 of TeMin. Finally, the
                    // valve must be fully closed outside run mode 3, or barely open in run mode 2
                    // with SH below 1.5.
                    if (  (indoorTemp_t1 - Math.Min(Math.Min(indoor_temp_t2a, indoor_temp_t2b), indoorTemp_t2)) >= 10 
                        && ((oduDSHList.Count > 0 && oduDSHList.Max() < 20) || (t7MaxList.Count > 0 && t7MaxList.Max() - system_teMin < 5)) 
                        && ((electronicEx == 0 && iduRunMode != 3) || (electronicEx <= iDUElectronicExPulse * 1.05 && iduRunMode == 2 && indoor_sh < 1.5)))
                    {
                        isB21 = true;
                    }
                    else
                    {
                        isB21 = false;
                    }

                    preDateTime = currentTime;
                }
            }
            //----------------------------"检测".---------------------------

            Console.WriteLine("The iduExvLeakB is: " + JsonUtil.ToJson(iduExvLeakB));
            // Set B is logged before matching, while iduExvLeak holds only the fault entries at
            // this point.
            Console.WriteLine("The iduExvLeak is: " + JsonUtil.ToJson(iduExvLeak));

            if (iduExvLeakB.Count > 0)
            {
                foreach (var item in iduExvLeakB)
                {
                    DateTime currentTime = item.AlarmTime.GetValueOrDefault();
                    int iduAddress = item.DeviceAddress.GetValueOrDefault();
                    // This counts set A alarms at the same time on a different address. A set B
                    // alarm is kept only when another unit met its first-pass condition at that
                    // moment, and a set A alarm on the same unit does not count.
                    int resultCount = iduExvLeakA.Where(leak => leak.AlarmTime.Equals(currentTime) && !leak.DeviceAddress.Equals(iduAddress)).Count();
                    if (resultCount > 0)
                    {
                        iduExvLeak.Add(item);
                    }
                }
            }

            // Entries were added first as faults and then as matched set B alarms. Last()
            // therefore takes a unit's latest matched set B alarm if it has one, and otherwise its
            // latest fault sample.
            if (iduExvLeak.Count > 0)
            {
                iduExvLeak = iduExvLeak.GroupBy(g => g.DeviceAddress).Select(item => new ResultEntity()
                {
                    AlarmStatus = true,
                    DeviceAddress = item.Key,
                    AlarmTime = item.Last().AlarmTime,
                    T1 = item.Last().T1,
                    Ts = item.Last().Ts,
                    T2a = item.Last().T2a,
                    T2b = item.Last().T2b,
                    TeMin = item.Last().TeMin,
                    SH = item.Last().SH,
                    ControlT1 = item.Last().ControlT1
                }).ToList();
            }
            Console.WriteLine("Enter CheckIfIduExvLeaks diagnosis analysis end time " + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss:fff"));
            // Without faults or matches this is an empty list, and otherwise it has one entry per
            // indoor address.
            return iduExvLeak;
        }
    }
}
