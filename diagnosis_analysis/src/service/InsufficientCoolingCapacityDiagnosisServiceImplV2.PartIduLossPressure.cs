/*
 * Looks for indoor units whose coil runs clearly warmer than their peers' while the outdoor system
 * cools steadily, and reports only when two or more units show it. A pre-pass stores, in the
 * instance field iduMiddleDeviceStatus5, the T2b minus superheat reading of every cooling unit
 * whose T2b−SH−TeMin is at most 12. Each unit's samples are then walked in order with two timers,
 * one for the compressor state and one for the unit's abnormal coil state. A sample alarms when
 * both timers and the comparison with the peers' average pass, and results are finally collapsed
 * to the latest per unit. It dereferences systemMultipleRefrigerant and systemLacksrRefrigerant,
 * so those fields must hold objects before this runs.
 */
using diagnosis_analysis.model;
using System;
using System.Collections.Generic;
using System.Linq;

namespace diagnosis_analysis.service
{
    public partial class InsufficientCoolingCapacityDiagnosisServiceImplV2
    {
        ///只有vrv制冷工况查询
        /// <summary>
        /// 部分内机缺失压力检测
        /// </summary>
        /// <param name="oduInformationList"></param>
        /// <param name="iduInformationList"></param>
        /// <param name="specialInformationList"></param>
        /// <returns></returns>
        public List<ResultEntity> CheckIfPartIduLossPressure(List<OduInformation> oduInformationList,
            List<IduInformation> iduInformationList, List<SpecialInformation> specialInformationList)
        {
            // Start and end timestamps bracket the run on the console.
            Console.WriteLine("Enter CheckIfPartIduLossPressure diagnosis analysis with start time " + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss:fff"));
            List<ResultEntity> resultEntityList = new List<ResultEntity>();
            // Overwrites the shared field on every call. Comparisons on nullable values are false
            // when any operand is null, so samples missing mode, on/off, demand, T2b, SH or TeMin
            // are left out rather than read as zero.
            iduMiddleDeviceStatus5 = iduInformationList.AsParallel()
                .Where(item => item.Idu_run_mode == 2 || item.Idu_run_mode == 6)
                .Where(item => item.Idu_onoff == 1)
                .Where(item => item.Idu_need_power == 1)
                .Where(item => (item.Indoor_temp_t2b - item.Indoor_sh - item.System_teMin)<= 12)
                .Select(iduInformation => new MiddleDeviceStatus
                {
                    DeviceAddress = iduInformation.IduAddress.GetValueOrDefault(),
                    TimeStamp = iduInformation.TimeStamp.GetValueOrDefault(),
                    T2bSH2 = (iduInformation.Indoor_temp_t2b.GetValueOrDefault() - iduInformation.Indoor_sh.GetValueOrDefault())
                }
                ).ToList();

            // Samples with no address are skipped. Each group keeps its samples in input order and
            // nothing here sorts them, so the timers assume each unit's samples arrive oldest
            // first.
            var deviceAddressGroup = iduInformationList.Where(iduInformation => iduInformation.IduAddress != null)
               .GroupBy(iduInformation => iduInformation.IduAddress);
            foreach (var g in deviceAddressGroup)
            {
                var deviceAddress = g.Key;
                DateTime preDateTime = default;
                //Transition or lengthening 状态
                bool statusSign_2 = false;
                //总时长
                double totalTime2 = 0;
                //通常状态
                bool statusSign_1 = false;
                //总时长
                double totalTime = 0;
                // The two flags describe the previous sample. Each pass first adds the gap since
                // that sample to a timer if the timer's flag was set, or else zeroes the timer.
                // Only then are the flags re-evaluated from the current sample, so the first
                // sample always leaves both timers at zero.
                foreach (IduInformation iduInformation in g)
                {
                    DateTime currentTime = iduInformation.TimeStamp.GetValueOrDefault();
                    var systemRunMode = iduInformation.System_run_mode.GetValueOrDefault();
                    var compressorStartSignal = iduInformation.Compressor_start_signal.GetValueOrDefault();
                    var iduOnOff = iduInformation.Idu_onoff.GetValueOrDefault();
                    var iduRunMode = iduInformation.Idu_run_mode.GetValueOrDefault();
                    var iduNeedPower = iduInformation.Idu_need_power.GetValueOrDefault();
                    var indoorTempT1 = iduInformation.Indoor_temp_t1.GetValueOrDefault();
                    var controlTempT1 = iduInformation.Controller_temp_t1.GetValueOrDefault();

                    var indoorShT2 = iduInformation.Indoor_sh.GetValueOrDefault();
                    var teMin = iduInformation.System_teMin.GetValueOrDefault();
                    var indoorT2A = iduInformation.Indoor_temp_t2a.GetValueOrDefault();
                    var indoorT2B = iduInformation.Indoor_temp_t2b.GetValueOrDefault();

                    var iduSetTemp = iduInformation.Idu_set_temp.GetValueOrDefault();
                    var systemBackup = iduInformation.System_backup.GetValueOrDefault();
                    var systemSpecialMode = iduInformation.System_special_mode.GetValueOrDefault();
                    var electronicEx = iduInformation.Electronic_ex.GetValueOrDefault();

                    // Both lists take System_teMin from outdoor samples in the closed window from
                    // this sample's time to 11 minutes later. The later check subtracts the
                    // window's lowest TeMin from its highest; for example, values 2, 3.5 and 4
                    // give a spread of 2, which passes the under-3 test.
                    var liquidPipeTMax = oduInformationList.AsParallel().Where(w => w.TimeStamp >= currentTime && w.TimeStamp <= currentTime.AddMinutes(11))
                        .Select(s => s.System_teMin.GetValueOrDefault()).ToList();
                    var liquidPipeTMin = oduInformationList.AsParallel().Where(w => w.TimeStamp >= currentTime && w.TimeStamp <= currentTime.AddMinutes(11))
                        .Select(s => s.System_teMin.GetValueOrDefault()).ToList();

                    // Peer readings from the pre-pass, matched by exact timestamp across every
                    // unit, not just this one.
                    var t2BShs = iduMiddleDeviceStatus5.AsParallel().Where(item => item.TimeStamp.Equals(currentTime)).Select(item => item.T2bSH2).ToList();
                    if (statusSign_1)
                    {
                        totalTime += CalculationTimeDisparity(currentTime, preDateTime);
                    }
                    else
                    {
                        totalTime = 0;
                    }
                    if (statusSign_2)
                    {
                        totalTime2 += CalculationTimeDisparity(currentTime, preDateTime);
                    }
                    else
                    {
                        totalTime2 = 0;
                    }
                    // Alarm needs a compressor timer of at least 21 and a unit timer of at least
                    // 11, both in CalculationTimeDisparity's unit. It also needs no backup mode, a
                    // raised multiple-refrigerant alarm or both refrigerant results absent, a
                    // TeMin spread under 3, and this sample's T2b−SH above the peer average by
                    // more than 6. Example: a peer average of 5 with T2b 14 and SH 2 gives 12−5=7,
                    // so it alarms; an average of 0 or below never alarms.
                    if(totalTime>= 21
                        && systemBackup == 0
                        && (systemMultipleRefrigerant.AlarmStatus.GetValueOrDefault()
                        || (systemMultipleRefrigerant.AlarmStatus == null && systemLacksrRefrigerant.AlarmStatus == null))
                        &&liquidPipeTMax.Count > 0
                        &&liquidPipeTMin.Count > 0
                        &&(liquidPipeTMax.Max()- liquidPipeTMin.Min())<3
                        &&totalTime2>=11
                        && t2BShs.Count >0
                        && t2BShs.Average() >0
                        && (indoorT2B - indoorShT2 - t2BShs.Average()) > 6)
                    {
                        // Readings and AlarmTime come from the previous sample, found as the first
                        // in the group whose timestamp equals preDateTime, while T2bShC is the
                        // peer average for the current sample.
                        ResultEntity resultEntity = new ResultEntity
                        {
                            AlarmStatus = true,
                            AlarmTime = preDateTime,
                            DeviceAddress = deviceAddress,
                            T1 = g.Where(item => item.TimeStamp.Equals(preDateTime)).FirstOrDefault().Indoor_temp_t1,
                            Ts = g.Where(item => item.TimeStamp.Equals(preDateTime)).FirstOrDefault().Idu_set_temp,
                            ControlT1 = g.Where(item => item.TimeStamp.Equals(preDateTime)).FirstOrDefault().Controller_temp_t1,
                            T2a = g.Where(item => item.TimeStamp.Equals(preDateTime)).FirstOrDefault().Indoor_temp_t2a,
                            T2b = g.Where(item => item.TimeStamp.Equals(preDateTime)).FirstOrDefault().Indoor_temp_t2b,
                            TeMin = g.Where(item => item.TimeStamp.Equals(preDateTime)).FirstOrDefault().System_teMin,
                            SH =  g.Where(item => item.TimeStamp.Equals(preDateTime)).FirstOrDefault().Indoor_sh,
                            T2bShC = t2BShs.Average()
                        };
                        resultEntityList.Add(resultEntity);
                    }
                    // Abnormal unit state: cooling mode 2 or 6, on, demanding, room at least 2
                    // above set point (waived in special mode 6), T2b−SH−TeMin over 12, room at
                    // least 6 above the colder coil sensor, SH under 6 and expansion valve value
                    // at least 64. Missing values count as 0 here, unlike in the pre-pass. When
                    // its values are present, a sample in this state falls outside the pre-pass
                    // peer set, which requires 12 or less.
                    if (iduRunMode == 2 || iduRunMode == 6)
                    {
                        if(iduOnOff == 1
                                && iduNeedPower == 1
                                && ((Math.Min(indoorTempT1, controlTempT1) - iduSetTemp) >= 2 && systemSpecialMode != 6 || systemSpecialMode == 6)
                                && ((indoorT2B - indoorShT2 - teMin) > 12 && indoorTempT1 - Math.Min(indoorT2A, indoorT2B) >= 6 && indoorShT2 < 6)
                                && electronicEx >= 64)
                        {
                            statusSign_2 = true;
                        }
                        else
                        {
                            statusSign_2 = false;
                        }
                    }
                    else
                    {
                        statusSign_2 = false;
                    }
                    // System state is run mode 2 or 4 with compressor start signal 7; any other
                    // combination resets the compressor timer on the next sample.
                    if(systemRunMode == 2 || systemRunMode ==4 )
                    {
                        if(compressorStartSignal == 7)
                        {
                            statusSign_1 = true;
                        }
                        else
                        {
                            statusSign_1 = false;
                        }
                    }
                    else
                    {
                        statusSign_1 = false;
                    }
                    // Becomes both the gap origin and the lookup key for reported readings on the
                    // next sample.
                    preDateTime = currentTime;
                }
            }
            
            
            if (resultEntityList.Count > 0)
            {
                var resultDeviceDistinctCount = resultEntityList.Select(item => item.DeviceAddress).Distinct().Count();
                // Alarms confined to one unit are dropped entirely. With two or more units, each
                // unit keeps only its last appended result. Example: three alarms from unit A and
                // one from B give two results, A's taken from its latest alarm; alarms from A
                // alone give an empty list.
                if (resultDeviceDistinctCount > 1)
                {
                    resultEntityList = resultEntityList.GroupBy(g => g.DeviceAddress).Select(item => new ResultEntity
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
                        ControlT1 = item.Last().ControlT1,
                        T2bShC = item.Last().T2bShC
                    }).ToList();
                }
                else
                {
                    resultEntityList = new List<ResultEntity>();
                }
            }
            Console.WriteLine("Completed CheckIfPartIduLossPressure diagnosis analysis with end time " + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss:fff"));
            // The list is empty, never null, when nothing qualifies.
            return resultEntityList;
        }
    }
}
