/*
 * Flags indoor units whose T2b reading has stayed abnormal for long enough while the unit is
 * cooling and asked for capacity. Records are grouped by unit address and walked in list order,
 * and the matching time is summed across consecutive matching records. Any record that fails the
 * check starts the sum again. Each flagged unit yields one result, built from its latest alarm.
 */
using diagnosis_analysis.model;
using System;
using System.Collections.Generic;
using System.Linq;

namespace diagnosis_analysis.service
{
    public partial class InsufficientCoolingCapacityDiagnosisServiceImplV2
    {
        /// <summary>
        /// 故障持续时间是否达到阈值，只校验其中满足条件的连续时间段，超过边界点则判定故障结束
        /// </summary>
        /// <param name="iduInformationList"></param>
        /// <param name="specialInformationList"></param>
        /// <returns></returns>
        public List<ResultEntity> CheckIfIduT2bSensorExcption(List<IduInformation> iduInformationList, List<SpecialInformation> specialInformationList)
        {
            var resultList = new List<ResultEntity>();

            // Records with no address are dropped. Each group keeps its input order, which the
            // time sum relies on.
            var groupIdu = iduInformationList
                            .Where(iduInformation => iduInformation.IduAddress != null)
                            .GroupBy(iduInformation => iduInformation.IduAddress);

            foreach (var eachGroupIduInformationList in groupIdu)
            {
                // The previous record's timestamp and match flag are reset for each unit, so time
                // never carries over between units.
                DateTime preDateTime = new DateTime();
                bool ifMatch = false;
                double continusTime = 0;
                foreach (var iduInformation in eachGroupIduInformationList)
                {
                    // Missing values fall back to zero, or to the minimum DateTime for the
                    // timestamp, so a missing field fails the mode checks rather than throwing.
                    DateTime date = iduInformation.TimeStamp ?? default(DateTime);
                    int systemRunMode = iduInformation.System_run_mode ?? default(int);
                    int compressorStartSingal = iduInformation.Compressor_start_signal ?? default(int);
                    int iduOnOff = iduInformation.Idu_onoff ?? default(int);
                    int iduRunMode = iduInformation.Idu_run_mode ?? default(int);
                    int iduNeedPower = iduInformation.Idu_need_power ?? default(int);
                    double controllerTempT1 = iduInformation.Controller_temp_t1 ?? default(double);
                    double indoorTemp_t1 = iduInformation.Indoor_temp_t1 ?? default(double);
                    double indoorTemp_t2 = iduInformation.Indoor_temp_t2 ?? default(double);
                    double indoorTemp_t2a = iduInformation.Indoor_temp_t2a ?? default(double);
                    double indoorTemp_t2b = iduInformation.Indoor_temp_t2b ?? default(double);
                    double systemTemin = iduInformation.System_teMin ?? default(double);
                    // The gap from the previous record is added only if that previous record
                    // matched. After a non-matching record the next record restarts at zero.
                    if (ifMatch)
                    {
                        continusTime += CalculationTimeDisparity(date, preDateTime);
                    }
                    else
                    {
                        continusTime = 0;
                    }

                    var ifNotMatch = deviceDataAvailableTimeGroup
                                .Select(s => s.TimeStamp)
                                .Contains(preDateTime);
                    // Once the sum reaches 11, every later record that keeps the run going adds
                    // another result. The grouping at the end keeps only the last of them.
                    if (continusTime >= 11)
                    {
                        // The alarm time is the previous record's timestamp, which is the last
                        // record known to match. Its temperature readings are copied into the
                        // result.
                        var alarmTime = preDateTime;
                        var result = new ResultEntity()
                        {
                            AlarmStatus = true,
                            AlarmTime = preDateTime,
                            DeviceAddress = eachGroupIduInformationList.Key,
                            T1 = eachGroupIduInformationList
                                    .Where(item => item.TimeStamp
                                    .Equals(alarmTime))
                                    .FirstOrDefault()
                                    .Indoor_temp_t1,
                            T2 = eachGroupIduInformationList
                                    .Where(item => item.TimeStamp.Equals(alarmTime))
                                    .FirstOrDefault()
                                    .Indoor_temp_t2,
                            T2a = eachGroupIduInformationList
                                    .Where(item => item.TimeStamp.Equals(alarmTime))
                                    .FirstOrDefault()
                                    .Indoor_temp_t2a,
                            T2b = eachGroupIduInformationList
                                    .Where(item => item.TimeStamp.Equals(alarmTime))
                                    .FirstOrDefault()
                                    .Indoor_temp_t2b,
                            TeMin = eachGroupIduInformationList
                                    .Where(item => item.TimeStamp.Equals(alarmTime))
                                    .FirstOrDefault()
                                    .System_teMin
                        };
                        resultList.Add(result);
                    }
                    // The unit must be in one of the listed run modes, with the compressor signal
                    // at 7, switched on and demanding power. Then either T2b is at least T1+3
                    // while T2a is below T1+3 and T1 is at least the controller's T1 minus 5, or
                    // T2b is at or below teMin−3 while T2a is above teMin−3. For example, T1=25,
                    // T2b=28 and T2a=27 match when the controller's T1 is 30 or less.
                    if ((systemRunMode == 0x02 || systemRunMode == 0x04) && compressorStartSingal == 0x07 &&
                        (iduRunMode == 0x02 || iduRunMode == 0x06) && iduOnOff == 0x01 && iduNeedPower == 0x01 &&
                        ((indoorTemp_t2b >= indoorTemp_t1 + 3
                        && indoorTemp_t2a < indoorTemp_t1 + 3
                        && indoorTemp_t1 >= controllerTempT1 - 5)
                        || (indoorTemp_t2b <= systemTemin - 3 && indoorTemp_t2a > systemTemin - 3)))
                    {
                        ifMatch = true;
                    }
                    else
                    {
                        ifMatch = false;
                    }

                    
                    // This record becomes the reference for the next record's time gap and alarm
                    // time.
                    preDateTime = date;
                }
            }
            if (resultList.Count > 0)
            {
                // Results are collapsed to one per device, keeping the alarm added last, which is
                // the latest in input order.
                resultList = resultList.GroupBy(g => g.DeviceAddress).Select(item => new ResultEntity()
                {
                    AlarmStatus = true,
                    DeviceAddress = item.Key,
                    AlarmTime = item.Last().AlarmTime,
                    T1 = item.Last().T1,
                    T2 = item.Last().T2,
                    T2a = item.Last().T2a,
                    T2b = item.Last().T2b,
                    TeMin = item.Last().TeMin
                }).ToList();
            }
            // An empty list means no unit reached the threshold.
            return resultList;
        }
    }
}
