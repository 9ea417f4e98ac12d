/*
 * Detects four outdoor- and indoor-unit conditions from telemetry lists and reduces each to at
 * most one ResultEntity per device address. The silent and dirty-blocking checks group outdoor
 * records by address and walk them in list order. While the earlier record of each pair meets the
 * condition, they add up CalculationTimeDisparity between consecutive records, and they raise an
 * alarm once the sum reaches 21. The two fault checks only filter records by fault-code string
 * rules. Every method collapses its results to the last one per address, and nothing here sorts
 * the input, so record order decides the outcome.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using diagnosis_analysis.model;

namespace diagnosis_analysis.service
{
    /// <summary>
    /// Asymptomatic Insufficient Cooling Capacity的断定服务
    /// 这类型的判定 不会有故障记录，发现故障的同时记录发现故障的时间，和当时的数据
    /// </summary>
    public partial class InsufficientCoolingCapacityDiagnosisServiceImplV2
    {
        
        /// <summary>
        /// 判断室外机是否静音 crt
        /// </summary>
        /// <param name="oduInformationList"></param>
        /// <param name="iduInformationList"></param>
        /// <param name="specialInformationList"></param>
        /// <returns></returns>
        public  List<ResultEntity> CheckIfOduSilent(List<OduInformation> oduInformationList,
            List<IduInformation> iduInformationList, List<SpecialInformation> specialInformationList)
        {
            List<ResultEntity> resultList = new List<ResultEntity>();
           // The version is the first non-null Protocol_version. If no entry has one, it stays
           // null, and the version-0 temperature rule below is then not applied.
           var modbusVersion =specialInformationList.Where(specialInformation => specialInformation.Protocol_version!=null)
                .Select(specialInformation => specialInformation.Protocol_version).FirstOrDefault();
            // GroupBy keeps each address's records in their original order, which the time summing
            // relies on. Records with a null OduAddress form one group that is reported as address
            // 0.
            var oduGroupList = oduInformationList.GroupBy(oduInformation => oduInformation.OduAddress);
            foreach (var eachOdu in oduGroupList)
            {
                int address = eachOdu.Key.GetValueOrDefault();
                DateTime preDateTime = new DateTime();
                // flag holds whether the previous record met the silent condition, and preDateTime
                // holds that record's timestamp.
                bool flag = false;
                double timeTotal = 0;
                foreach (var odu in eachOdu)
                {
                    DateTime dateTime = odu.TimeStamp.GetValueOrDefault();
                    int runMode = odu.System_run_mode.GetValueOrDefault();
                    int startSignal = odu.Compressor_start_signal.GetValueOrDefault();
                    double teMin = odu.System_teMin.GetValueOrDefault();
                    double tes = odu.System_tes.GetValueOrDefault();
                    int oduSilent = odu.Odu_silent.GetValueOrDefault();
                    var isHaveControlByUser = true;
                    if (flag)
                    {
                        // Time is added only for an interval that starts at a qualifying record.
                        // Example: qualifying records at offsets 0, 10 and 21 give sums 0, 10 and
                        // 21, so the third record raises an alarm.
                        timeTotal = timeTotal + CalculationTimeDisparity(dateTime, preDateTime);
                    }
                    else
                    {
                        // This covers the first record of each address, where flag is still false,
                        // and any record that follows a non-qualifying one; either way the streak
                        // restarts from 0.
                        timeTotal = 0;
                    }

                    // Once the sum reaches 21, every later record in the same streak adds another
                    // result. The alarm time is the previous record's timestamp, and its silent
                    // level and temperatures are read back from the first record in the group with
                    // that timestamp.
                    if (timeTotal >= 21)
                    {
                        //情况B
                        ResultEntity resultEntity = new ResultEntity()
                        {
                            AlarmStatus = true,
                            AlarmTime = preDateTime,
                            DeviceAddress = address,
                            OduSilent = eachOdu.Where(item => item.TimeStamp.Equals(preDateTime))
                                .FirstOrDefault().Odu_silent,
                            TeMin = eachOdu.Where(item => item.TimeStamp.Equals(preDateTime))
                                .FirstOrDefault().System_teMin,
                            Tes = eachOdu.Where(item => item.TimeStamp.Equals(preDateTime))
                                .FirstOrDefault().System_tes
                        };
                        resultList.Add(resultEntity);
                    }

                    if (modbusVersion == 0)
                    {
                        // Under protocol version 0, silence also requires teMin to be at least 3.0
                        // above tes. For example, teMin 8 with tes 5 passes, but teMin 7.5 with
                        // tes 5 fails.
                        isHaveControlByUser = teMin - tes >= 3.0;
                    }
                    //jude odu is silent
                    if ((runMode == 2 || runMode == 4) && (startSignal==7 && oduSilent>=2)&&oduSilent<=14 && isHaveControlByUser==true)
                    {
                        // Silent means run mode 2 or 4, start signal 7, a silent level from 2 to
                        // 14, and the temperature rule when it applies. The result is used by the
                        // next iteration.
                        flag = true;
                    }
                    else
                    {
                        flag = false;
                    }
                    // This is updated last, so the summing and lookups above always refer to the
                    // previous record.
                    preDateTime = dateTime;
                }
            }
            if (resultList.Count > 0)
            {
                // Collapses repeated alarms to one per address, keeping the last one added, which
                // is the latest record of that address's final streak.
                resultList = resultList.GroupBy(item => item.DeviceAddress).Select(item => new ResultEntity()
                {
                    AlarmStatus=true,
                    DeviceAddress=item.Key,
                    AlarmTime = item.Last().AlarmTime,
                    OduSilent = item.Last().OduSilent,
                    TeMin = item.Last().TeMin,
                    Tes = item.Last().Tes
                }).ToList();
            }
            return resultList;
        }
        
        /// <summary>
        /// 判断机组空气是否脏堵 crt
        /// </summary>
        /// <param name="oduInformationList"></param>
        /// <param name="specialInformationList"></param>
        /// <returns></returns>
        public List<ResultEntity> CheckIfOduDirtyBlocking(List<OduInformation> oduInformationList,
         List<SpecialInformation>specialInformationList)
        {
            List<ResultEntity> resultList = new List<ResultEntity>();
            var modbusVersion = specialInformationList.Where(specialInformation => specialInformation.Protocol_version != null)
                .Select(specialInformation => specialInformation.Protocol_version).FirstOrDefault();
            //判断协议版本
            if (modbusVersion == 1)
            {
                // Under protocol version 1 the blocking check is skipped and an empty list is
                // returned.
                return resultList;
            }
            else
            {
                //按照室外机分组
                var oduGroupList = oduInformationList.GroupBy(oduInformation => oduInformation.OduAddress);
                foreach (var eachOdu in oduGroupList)
                {
                    int address = eachOdu.Key.GetValueOrDefault();
                    DateTime preDateTime = new DateTime();
                    // These hold the previous record's values and start as null. Lifted
                    // comparisons against null are false, so the first record of each address
                    // always resets both sums.
                    int? prerunMode = null, preSignal = null, backup = null, preBlocking = null;
                    double? preTeMin = null;
                    double? preTes = null;
                    var timeTotal = 0.0;
                    // The two sums are independent: timeTotal tracks the run and blocking
                    // condition, and timeTotalTem tracks the temperature gap. Each one resets on
                    // its own.
                    var timeTotalTem = 0.0;
                    foreach (var odu in eachOdu)
                    {
                        var dateTime = odu.TimeStamp.GetValueOrDefault();
                        int runMode = odu.System_run_mode.GetValueOrDefault();
                        int startSignal = odu.Compressor_start_signal.GetValueOrDefault();
                        int standby = odu.System_backup.GetValueOrDefault();
                        double teMin = odu.System_teMin.GetValueOrDefault();
                        double tes = odu.System_tes.GetValueOrDefault();
                        int bloking = odu.Odu_blocking_situation.GetValueOrDefault();
                        // Tests the previous record for run mode 2 or 4, start signal 7, backup 0,
                        // and a blocking level above 1 and up to 10. For example, a blocking level
                        // of 1 resets the sum, while 10 still adds to it.
                        if ((prerunMode == 2 || prerunMode == 4) && (preSignal == 7 && backup == 0 && preBlocking > 1 && preBlocking <= 10))
                        {
                            timeTotal = timeTotal + CalculationTimeDisparity(dateTime, preDateTime);
                        }
                        else
                        {
                            timeTotal = 0.0;
                        }

                        // Under version 0 both streaks must reach 21. Any other version, including
                        // none found, needs only the run and blocking streak.
                        if (modbusVersion == 0)
                        {
                            // If either previous temperature is null, the difference is null, the
                            // comparison is false, and the temperature sum resets.
                            if (preTeMin - preTes >= 3.0)
                            {
                                timeTotalTem = timeTotalTem + CalculationTimeDisparity(dateTime, preDateTime);
                            }
                            else
                            {
                                timeTotalTem = 0;
                            }

                            // Example: the condition sum is at 25, but the temperature sum reset
                            // recently and stands at 5. No alarm is raised until the temperature
                            // sum also reaches 21.
                            if (timeTotal >= 21 && timeTotalTem >= 21)
                            {
                                // The result carries the previous record's values, since that
                                // record opened the last interval that was counted.
                                ResultEntity resultEntity= new ResultEntity()
                                {
                                    AlarmStatus = true,
                                    DeviceAddress = address,
                                    Blocking = preBlocking.GetValueOrDefault(),
                                    AlarmTime = preDateTime,
                                    TeMin = preTeMin,
                                    Tes = preTes
                                };
                                resultList.Add(resultEntity);
                            }
                        }
                        else
                        {
                            if (timeTotal >= 21)
                            {
                                ResultEntity resultEntity = new ResultEntity() { 
                                    AlarmStatus = true,
                                    DeviceAddress = address,
                                    Blocking = preBlocking.GetValueOrDefault(),
                                    AlarmTime = preDateTime,
                                    TeMin = preTeMin,
                                    Tes = preTes 
                                };
                                resultList.Add(resultEntity);
                            }
                        }
                        // Snapshots the current record so the next iteration tests and reports it
                        // as the previous one.
                        prerunMode = runMode;
                        preSignal = startSignal;
                        preTeMin = teMin;
                        preTes = tes;
                        backup = standby;
                        preBlocking = bloking;
                        preDateTime = dateTime;
                    }
                }

                if (resultList.Count > 0)
                {
                    // Keeps one result per outdoor address, taken from the last alarm that address
                    // produced.
                    resultList = resultList.GroupBy(item => item.DeviceAddress).Select(item => new ResultEntity()
                    {
                        AlarmStatus=true,
                        DeviceAddress=item.Key,
                        Blocking = item.Last().Blocking,
                        AlarmTime = item.Last().AlarmTime,
                        TeMin = item.Last().TeMin,
                        Tes = item.Last().Tes
                    }).ToList();
                }
                return resultList;
            }
        }
        
        /// <summary>
        /// 判断机组故障信息 crt
        /// </summary>
        /// <param name="oduInformationList"></param>
        /// <param name="iduInformationList"></param>
        /// <param name="specialInformationList"></param>
        /// <returns></returns>
        public List<ResultEntity> CheckIfOduHaveFault(List<OduInformation> oduInformationList,
            List<IduInformation> iduInformationList, List<SpecialInformation> specialInformationList)
        {
            // Only records with both compressor speeds exactly 0 qualify, and null speeds fail the
            // comparison. The fault text must be non-null, longer than one character, contain
            // neither "U" nor "d" (case-sensitive), and not equal "0.0". For example, "E1" is
            // kept, while "U4" and "0.0" are dropped.
            List<ResultEntity> resultList = new List<ResultEntity>();
            //故障信息提取
            //机组故障
            resultList = oduInformationList.Where(item =>
                item.Odu_compressor1_speed == 0 && item.Odu_compressor2_speed == 0 && item.Odu_fault != null && item.Odu_fault.Length > 1 &&
                !item.Odu_fault.Contains("U") && !item.Odu_fault.Contains("d") && !item.Odu_fault.Equals("0.0")).Select(
                item => new ResultEntity()
                {
                  AlarmStatus = true,
                    AlarmTime = item.TimeStamp,
                    DeviceAddress = item.OduAddress,
                    OduFault = item.Odu_fault
                }).ToList();
            
            if (resultList.Count > 0)
            {
                // Keeps, for each outdoor address, the fault code of its last matching record in
                // list order.
                resultList = resultList.GroupBy(item=>item.DeviceAddress).Select(item=>new ResultEntity()
                {
                    AlarmStatus=true,
                    DeviceAddress=item.Key,
                    AlarmTime =  item.Last().AlarmTime,
                    OduFault =  item.Last().OduFault
                }).ToList();
            }
            return resultList;
        }


        /// <summary>
        /// 判断室内机是否故障
        /// </summary>
        /// <param name="oduInformationList"></param>
        /// <param name="iduInformationList"></param>
        /// <param name="specialInformationList"></param>
        /// <returns></returns>
        public List<ResultEntity> CheckIfIduHaveFault(List<OduInformation> oduInformationList,
            List<IduInformation> iduInformationList, List<SpecialInformation> specialInformationList)
        {
            List<ResultEntity> resultList = new List<ResultEntity>();
            // Same version lookup as the other checks. The version only chooses which set of fault
            // codes to exclude.
            int? version = specialInformationList.Where(specialInformation => specialInformation.Protocol_version != null)
                .Select(specialInformation => specialInformation.Protocol_version).FirstOrDefault();
            if (version == 1)
            {
                // Version 1 requires a set IduAddress and a fault code longer than one character
                // that is not "--" and contains neither "ED" nor "E0". For example, "E1" is kept,
                // and "E0x" is dropped.
                resultList = iduInformationList
                    .Where(item => item.IduAddress != null && item.Idu_fault.Length>1 && !item.Idu_fault.Equals("--") &&
                                   !item.Idu_fault.Contains("ED") && !item.Idu_fault.Contains("E0")).Select(item =>
                        new ResultEntity()
                        {
                            AlarmStatus = true,
                            AlarmTime = item.TimeStamp,
                            DeviceAddress = item.IduAddress,
                            IduFault = item.Idu_fault
                        }).ToList();
            }
            else
            {
                // For any other version, including none found, codes equal to "--" or "A91", or
                // containing "U" or "d", are dropped.
                resultList = iduInformationList
                    .Where(item => item.IduAddress != null && item.Idu_fault.Length>1 && !item.Idu_fault.Equals("--") &&
                                   !item.Idu_fault.Contains("U") && !item.Idu_fault.Contains("d")&&!item.Idu_fault.Equals("A91")).Select(item =>
                        new ResultEntity()
                        {
                            AlarmStatus = true,
                            AlarmTime = item.TimeStamp,
                            DeviceAddress = item.IduAddress,
                            IduFault = item.Idu_fault
                        }).ToList();
            }
            //按照室内机编号分段输出结果
            if (resultList.Count > 0)
            {
                // One result per indoor address, holding the fault code of that address's last
                // matching record.
                resultList = resultList.GroupBy(item=>item.DeviceAddress).Select(item=>new ResultEntity()
                {
                    AlarmStatus=true,
                    DeviceAddress=item.Key,
                    AlarmTime = item.Last().AlarmTime,
                    IduFault = item.Last().IduFault
                }).ToList();
            }

            return resultList;
        }
    }
}
