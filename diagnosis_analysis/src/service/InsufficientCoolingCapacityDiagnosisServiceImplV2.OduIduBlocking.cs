/*
 * Flags indoor units whose cooling looks blocked between the outdoor and indoor side. Samples are
 * grouped by indoor address, and each unit gets an expansion-valve ceiling from its special
 * information and the protocol version. The samples are then walked in list order, building two
 * run timers: one for outdoor cooling with the compressor signal, one for indoor cooling-shortfall
 * symptoms. When both timers pass their limits and the refrigerant reading or status from appData
 * qualifies, an alarm is stamped at the previous sample's time. The alarms are then cut to one per
 * address.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using diagnosis_analysis.model;
using System.Runtime.ConstrainedExecution;

namespace diagnosis_analysis.service
{
    public partial class InsufficientCoolingCapacityDiagnosisServiceImplV2
    {
        public List<ResultEntity> CheckIfBetweenOduAndIduBlocking(List<OduInformation> oduInformationList, List<IduInformation> iduInformationList, List<SpecialInformation> specialInformationList)
        {
            Console.WriteLine("Enter CheckIfBetweenOduAndIduBlocking diagnosis analysis start time " + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss:fff"));
            List<ResultEntity> iduAlmarms = new List<ResultEntity>();
            // Takes the first non-null protocol version across all special rows; if none exists it
            // stays null, so every protocol comparison below is false.
            int? protocolVersion = specialInformationList.Where(specialInformation => specialInformation.Protocol_version != null).Select(specialInformation => specialInformation.Protocol_version).FirstOrDefault();
            // Takes the last non-null threshold and falls back to 0, in which case any
            // non-negative refrigerant reading meets the five-times test below.
            double refrigerantThreshold = oduInformationList.Where(item => item.RefrigerantThreshold1 != null).Select(item => item.RefrigerantThreshold1).LastOrDefault() ?? 0;
            double? trrRefrigerant = null;
            if (appData.TrrRefrigerant != null)
            {
                trrRefrigerant = appData.TrrRefrigerant;
            }
            int? trrRefrigerantStatus = null;
            if (appData.TrrRefrigerantStatus != null)
            {
                trrRefrigerantStatus = appData.TrrRefrigerantStatus;
            }
            // Rows without an address are dropped; each group keeps the input order, and the
            // timers treat that order as time order.
            var iduGrps = iduInformationList.Where(iduInformation => iduInformation.IduAddress != null).GroupBy(iduInformation => iduInformation.IduAddress);
            foreach (var group in iduGrps)
            {
                var iduAddress = group.Key;
                // Type and horsepower come from the first special row with the same address.
                var idu_exv_type = specialInformationList.Where(specialInformation => specialInformation.IduAddress == iduAddress).Select(specialInformation => specialInformation.Idu_exv_type).FirstOrDefault();
                var idu_run_horse = specialInformationList.Where(specialInformation => specialInformation.IduAddress == iduAddress).Select(specialInformation => specialInformation.Idu_run_horse).FirstOrDefault();
                // If the valve type is none of 0, 1 or 2, the ceiling stays 0, so the valve test
                // below passes whenever superheat exceeds 6.
                int electronic_exMax = 0;
                // Example: type 0 with protocol 1 and horsepower 2.5 gives 400; with protocol 0
                // and horsepower 12 it gives 438; otherwise 480.
                if (idu_exv_type == 0)
                {
                    electronic_exMax = 480;
                    if (protocolVersion == 0 && idu_run_horse > 10)
                    {
                        electronic_exMax = 438;
                    }
                    if (protocolVersion == 1 && idu_run_horse <= 2.5)
                    {
                        electronic_exMax = 400;
                    }
                }
                else if (idu_exv_type == 1)
                {
                    electronic_exMax = 3000;
                }
                else if (idu_exv_type == 2)
                {
                    electronic_exMax = 2000;
                    // With protocol 0 the ceiling is 1920 regardless of horsepower.
                    if (protocolVersion == 0)
                    {
                        electronic_exMax = 1920;
                    }
                    if (protocolVersion == 1 && idu_run_horse <= 2.5)
                    {
                        electronic_exMax = 1600;
                    }
                }

                // Both flags start false, so the first sample adds nothing to either timer and the
                // default start time is never used as an interval.
                DateTime preDateTime = new DateTime();
                bool flag = false;
                double fuzzyTimer = 0;
                bool coolingFlag = false;
                double fuzzyTimerTwo = 0;
                foreach (var iduInformation in group)
                {
                    var timeStamp = iduInformation.TimeStamp.GetValueOrDefault();
                    var system_run_mode = iduInformation.System_run_mode ?? 0;
                    var compressor_start_signal = iduInformation.Compressor_start_signal ?? 0;
                    var idu_onoff = iduInformation.Idu_onoff ?? 0;
                    var idu_run_mode = iduInformation.Idu_run_mode ?? 0;
                    var idu_need_power = iduInformation.Idu_need_power ?? 0;
                    var indoor_temp_t1 = iduInformation.Indoor_temp_t1 ?? 0;
                    var controller_temp_t1 = iduInformation.Controller_temp_t1 ?? 0;
                    var indoor_sh = iduInformation.Indoor_sh ?? 0;
                    var indoor_temp_t2a = iduInformation.Indoor_temp_t2a ?? 0;
                    var indoor_temp_t2b = iduInformation.Indoor_temp_t2b ?? 0;
                    var idu_set_temp = iduInformation.Idu_set_temp ?? 0;
                    var system_backup = iduInformation.System_backup ?? 0;
                    var electronic_ex = iduInformation.Electronic_ex ?? 0;
                    var system_special_mode = iduInformation.System_special_mode ?? 0;
                    var system_teMin = iduInformation.System_teMin ?? 0;
                    // The gap since the previous sample is credited only if that previous sample
                    // met the outdoor condition; any sample that misses it resets the timer to 0.
                    if (flag == true)
                    {
                        double localInterval = CalculationTimeDisparity(timeStamp, preDateTime);
                        fuzzyTimer += localInterval;
                    }
                    else
                    {
                        fuzzyTimer = 0;
                    }

                    if (coolingFlag == true)
                    {
                        double localInterval = CalculationTimeDisparity(timeStamp, preDateTime);
                        fuzzyTimerTwo += localInterval;
                    }
                    else
                    {
                        fuzzyTimerTwo = 0;
                    }

                    var isContain = deviceDataAvailableTimeGroup.Select(s => s.TimeStamp).Contains(preDateTime);
                    // Both run times must reach their limits (21 and 11, in the units
                    // CalculationTimeDisparity returns), backup must be off, and both refrigerant
                    // values must be present.
                    if (fuzzyTimer >= 21 && system_backup == 0 && fuzzyTimerTwo >= 11 && trrRefrigerant != null && trrRefrigerantStatus != null) {
                        // Example: with a threshold of 2, a reading of 10 qualifies; alternatively
                        // a status from 7 to 13 inclusive is enough.
                        if (trrRefrigerant >= refrigerantThreshold * 5 ||
                            ((int)trrRefrigerantStatus >= 7 && (int)trrRefrigerantStatus <= 13))
                        {
                            // The alarm carries the previous sample's time and readings, since
                            // that is the last sample whose conditions were credited. An alarm is
                            // added on every later sample while the conditions hold.
                            ResultEntity resultEntity = new ResultEntity()
                            {
                                AlarmStatus = true,
                                AlarmTime = preDateTime,
                                DeviceAddress = iduAddress,
                                T1 = group.Where(item => item.TimeStamp.Equals(preDateTime)).FirstOrDefault().Indoor_temp_t1,
                                Ts = group.Where(item => item.TimeStamp.Equals(preDateTime)).FirstOrDefault().Idu_set_temp,
                                ControlT1 = group.Where(item => item.TimeStamp.Equals(preDateTime)).FirstOrDefault().Controller_temp_t1,
                                T2a = group.Where(item => item.TimeStamp.Equals(preDateTime)).FirstOrDefault().Indoor_temp_t2a,
                                T2b = group.Where(item => item.TimeStamp.Equals(preDateTime)).FirstOrDefault().Indoor_temp_t2b,
                                TeMin = group.Where(item => item.TimeStamp.Equals(preDateTime)).FirstOrDefault().System_teMin,
                                SH = group.Where(item => item.TimeStamp.Equals(preDateTime)).FirstOrDefault().Indoor_sh
                            };
                            iduAlmarms.Add(resultEntity);
                        }
                    } 

                    // Flags are set after the alarm check, so this sample's state only decides
                    // whether the next interval is credited.
                    if ((system_run_mode == 2 || system_run_mode == 4) && compressor_start_signal == 7)
                    {
                        flag = true;
                    }
                    else
                    {
                        flag = false;

                    }

                    // The unit must be in mode 2 or 6, switched on and demanding. Either the lower
                    // of the two T1 readings is at least 2 above setpoint, or special mode 6
                    // waives that. Then either superheat exceeds 6 with the valve at 95% of its
                    // ceiling or more (for example 456 of 480), or the coil gap is under 6 while
                    // T2b minus superheat minus TeMin exceeds 3.
                    if ((idu_run_mode == 2 || idu_run_mode == 6) && idu_onoff == 1 && idu_need_power == 1
                     && (Math.Min(indoor_temp_t1, controller_temp_t1) - idu_set_temp >= 2 && system_special_mode != 6 || system_special_mode == 6)
                     && ((indoor_sh > 6 && electronic_ex >= electronic_exMax * 0.95) ||
                     indoor_temp_t1 - Math.Min(indoor_temp_t2a, indoor_temp_t2b) < 6 && indoor_temp_t2b - indoor_sh - system_teMin > 3)
                      )
                    {
                        coolingFlag = true;
                    }
                    else
                    {
                        coolingFlag = false;
                    }
                    // Updated last so the next sample's interval is measured from this one.
                    preDateTime = timeStamp;
                }
            }

            if (iduAlmarms.Count > 0) {
                // GroupBy keeps the order in which alarms were added, so Last() is the latest
                // alarm for each address. Its values replace the earlier ones.
                iduAlmarms = iduAlmarms.GroupBy(g => g.DeviceAddress).Select(item => new ResultEntity() {
                    AlarmStatus=true,
                    DeviceAddress=item.Key,
                    AlarmTime=item.Last().AlarmTime,
                    T1=item.Last().T1,
                    Ts=item.Last().Ts,
                    T2a=item.Last().T2a,
                    T2b=item.Last().T2b,
                    TeMin=item.Last().TeMin,
                    SH=item.Last().SH,
                    ControlT1=item.Last().ControlT1
                }).ToList();
            }

            Console.WriteLine("Completed CheckIfBetweenOduAndIduBlocking diagnosis analysis end time " + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss:fff"));

            // The list is empty when no unit triggered.
            return iduAlmarms;
        }
    }
}
