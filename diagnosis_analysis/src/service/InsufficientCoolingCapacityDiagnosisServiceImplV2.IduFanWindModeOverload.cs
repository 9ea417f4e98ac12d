/*
 * Scans time-ordered indoor and outdoor unit readings for four cooling faults: a weak indoor fan,
 * fan-only running, a run-mode conflict and an indoor overload. Each check keeps a running total
 * of time per device address. The total grows only while the previous row met the fault condition,
 * and it resets as soon as a row did not. Once the total reaches 21, the check raises an alarm
 * stamped with the previous row's time. The three indoor checks keep the latest alarm per address.
 * The overload check returns one entity built from outdoor rows, plus a horsepower ratio computed
 * up front from the indoor and equipment lists.
 */
using diagnosis_analysis.model;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;

namespace diagnosis_analysis.service
{
    public partial class InsufficientCoolingCapacityDiagnosisServiceImplV2
    {


        //--------------------------------------------------- 실내기 팬 이상 상단
        /// <summary>
        /// 실내기 팬 이상 진단
        /// </summary>
        /// <param name="iduInformationList">실내기 정보</param>
        /// <param name="specialInformationList">장비 정보</param>
        /// <returns>알람 결과</returns>
        public List<ResultEntity> CheckIfIduFanLow(List<IduInformation> iduInformationList, List<SpecialInformation> specialInformationList)
        {
            // Returns at most one alarm per indoor address; an empty list means no address
            // sustained the fan condition.
            List<ResultEntity> result = new List<ResultEntity>();
            //프로토콜 버전
            int? protocol_version = specialInformationList.Where(specialInformation => specialInformation.Protocol_version != null).Select(specialInformation => specialInformation.Protocol_version).FirstOrDefault();
            // Rows without an address are dropped here. Each group is walked in list order without
            // sorting, so the caller's ordering decides which time gaps are summed.
            var groups = iduInformationList.Where(iduInformation => iduInformation.IduAddress != null).GroupBy(iduInformation => iduInformation.IduAddress);

            foreach (var group in groups)
            {
                var iduAddress = group.Key;
                // These three variables carry state from one row to the next and restart for every
                // address.
                DateTime preDateTime = default(DateTime);
                Boolean isAlarmCondition = false;
                double sumTime = 0.0;
                foreach (var item in group)
                {
                    
                    // A null timestamp becomes DateTime.MinValue, and null numeric fields become
                    // 0, which fails every range test in the condition below.
                    var timeStamp = item.TimeStamp ?? default(DateTime);
                    var systemRunMode = item.System_run_mode ?? 0;
                    var compressorStartSignal = item.Compressor_start_signal ?? 0;
                    var iduOnOff = item.Idu_onoff ?? 0;
                    var iduRunMode = item.Idu_run_mode ?? 0;
                    var indoorTempT1 = item.Indoor_temp_t1 ?? 0;
                    var controllerTempT1 = item.Controller_temp_t1 ?? 0;
                    var iduSetTemp = item.Idu_set_temp ?? 0;
                    var iduAirDamperLock = item.Idu_air_damper_lock ?? 0;
                    var iduAirDamper = item.Idu_air_damper ?? 0;
                    var isRunHighAirDamper = item.Is_run_high_air_damper ?? 0;
                    var systemSpecialMode = item.System_special_mode ?? 0;

                    bool iduStartAlarm = true;

                    // The flag was set by the previous row, so the gap from that row to this one
                    // counts only if the previous row was faulty. One healthy row clears the whole
                    // total.
                    if (isAlarmCondition)
                    {
                        sumTime += CalculationTimeDisparity(timeStamp, preDateTime);
                    }
                    else
                    {
                        sumTime = 0.0;
                    }
                    // Example: the condition holds from row 0 and every gap adds 7. Row 1 gives 7,
                    // row 2 gives 14, and row 3 reaches 21, raising an alarm at row 2's time. Row
                    // 4 adds another alarm if the streak continues.
                    if (sumTime >= 21.0)
                    {
                        // The detail fields come from the first row in this group whose timestamp
                        // equals preDateTime, which is the row that closed the streak.
                        ResultEntity resultEntity = new ResultEntity
                        {
                            AlarmStatus = true,
                            AlarmTime = preDateTime,
                            DeviceAddress = iduAddress,

                            IduAirDamper = group.Where((information) => information.TimeStamp.Equals(preDateTime)).FirstOrDefault().Idu_air_damper,
                            IduAirDamperLock = group.Where((information) => information.TimeStamp.Equals(preDateTime)).FirstOrDefault().Idu_air_damper_lock,
                            T1 = group.Where((information) => information.TimeStamp.Equals(preDateTime)).FirstOrDefault().Indoor_temp_t1,
                            ControlT1 = group.Where((information) => information.TimeStamp.Equals(preDateTime)).FirstOrDefault().Controller_temp_t1,
                            T2 = group.Where((information) => information.TimeStamp.Equals(preDateTime)).FirstOrDefault().Indoor_temp_t2,
                            Ts = group.Where((information) => information.TimeStamp.Equals(preDateTime)).FirstOrDefault().Idu_set_temp

                        };

                        result.Add(resultEntity);
                    }

                    // The temperature test applies only when the first non-null protocol version
                    // is 0; with version null or any other value, iduStartAlarm stays true.
                    // Example: T1 28, controller T1 27, set 24 gives min 27 minus 24 = 3, which is
                    // at least 2, so the test passes.
                    if (protocol_version == 0)
                    {
                        iduStartAlarm = (Math.Min(indoorTempT1, controllerTempT1) - iduSetTemp) >= 2.0;
                    }

                    // && binds tighter than ||, so the damper clause passes when the damper is 1
                    // to 5, or when the high-damper value is positive and not 5. The damper lock
                    // must always be 1 to 5, and special mode 6 replaces the temperature test.
                    if ((systemRunMode == 2 || systemRunMode == 4) && compressorStartSignal == 7 && (iduRunMode == 2 || iduRunMode == 6) && iduOnOff == 1 && (iduStartAlarm || systemSpecialMode == 6)
                        && iduAirDamperLock > 0 && iduAirDamperLock < 6 && (iduAirDamper > 0 && iduAirDamper < 6 || (isRunHighAirDamper > 0 && isRunHighAirDamper != 5)))
                    {
                        isAlarmCondition = true;
                    }
                    else
                    {
                        isAlarmCondition = false;
                    }
                    // This must run after the alarm check so the next row measures its gap from
                    // this row.
                    preDateTime = timeStamp;
                }
            }

            if (result.Count > 0)
            {
                // Alarms for one address were appended in sequence, so Last() is the latest alarm
                // in that address's walk, and only that one is kept.
                result = result.GroupBy(item => item.DeviceAddress).Select(item => new ResultEntity
                {
                    AlarmStatus = true,
                    DeviceAddress = item.Key,
                    AlarmTime = item.Last().AlarmTime,
                    IduAirDamper = item.Last().IduAirDamper,
                    IduAirDamperLock = item.Last().IduAirDamperLock,
                    T1 = item.Last().T1,
                    T2 = item.Last().T2,
                    Ts = item.Last().Ts,
                    ControlT1 = item.Last().ControlT1   
                }).ToList();
            }
            return result;
        }

        //--------------------------------------------------- 실내기 팬 이상 하단

        //--------------------------------------------------- 바람측면 문제 상단
        public List<ResultEntity> CheckIfIduWindOnly(List<IduInformation> iduInformationList)
        {
            // Same streak logic as the fan check, with the condition reduced to fan-only running
            // while the compressor signal is 7.
            List<ResultEntity> result = new List<ResultEntity>();
            // Unlike the fan check, rows with a null address are not filtered out; they form their
            // own group keyed by null.
            var groups = iduInformationList.GroupBy(iduInformation => iduInformation.IduAddress);
            foreach (var group in groups)
            {
                var iduAddress = group.Key;
                DateTime preDateTime = default(DateTime);
                Boolean isAlarmCondition = false;
                double sumTime = 0.0;
                // Holds the previous row's run mode, so the reported mode belongs to the same row
                // as AlarmTime.
                int? iduRunMode = null;

                foreach (var item in group)
                {

                    var timeStamp = item.TimeStamp ?? default(DateTime);
                    var systemRunMode = item.System_run_mode ?? 0;
                    var compressorStartSignal = item.Compressor_start_signal ?? 0;
                    var iduOnOff = item.Idu_onoff ?? 0;
                    var iduRunModeCheck = item.Idu_run_mode ?? 0;

                    if (isAlarmCondition)
                    {
                        sumTime += CalculationTimeDisparity(timeStamp, preDateTime);
                    }
                    else
                    {
                        sumTime = 0.0;
                    }
                    // Every row that extends a streak past 21 adds another alarm; the grouping at
                    // the end keeps only the latest.
                    if (sumTime >= 21.0)
                    {
                        ResultEntity resultEntity = new ResultEntity
                        {
                            AlarmStatus = true,
                            AlarmTime = preDateTime,
                            DeviceAddress = iduAddress,
                            IduRunMode = iduRunMode
                        };
                        result.Add(resultEntity);
                    }

                    // Run mode 1 together with unit on and compressor signal 7 under system mode 2
                    // or 4 counts as fan-only running.
                    if ((systemRunMode == 2 || systemRunMode == 4) && (compressorStartSignal == 7 && iduRunModeCheck == 1) && iduOnOff == 1)
                    {
                        isAlarmCondition = true;
                    }
                    else
                    {
                        isAlarmCondition = false;
                    }
                    preDateTime = timeStamp;
                    // Updated after the alarm check, so an alarm raised at the next row reports
                    // this row's mode.
                    iduRunMode = iduRunModeCheck;
                }
            }

            if (result.Count > 0)
            {
                // Only the address, run mode and time of the latest alarm per address are kept.
                result = result.GroupBy(g => g.DeviceAddress).Select(item => new ResultEntity
                {
                    AlarmStatus = true,
                    DeviceAddress = item.Key,
                    IduRunMode = item.Last().IduRunMode,
                    AlarmTime = item.Last().AlarmTime,            
                }).ToList();
            }
            return result;
        }
        //--------------------------------------------------- 바람측면 문제 하단

        //--------------------------------------------------- 실내기 운전모드 충돌 상단

        /// <summary>
        ///  실내기 운전모드 충돌 진단
        /// </summary>
        /// <param name="iduInformationList">실내기 정보</param>
        /// <returns>실내기 운전모드 충돌 알람 결과</returns>
        public List<ResultEntity> CheckIfIduModeConflict(List<IduInformation> iduInformationList)
        {
            // Uses the same streak and collapse steps as the other indoor checks, but fills only
            // the address and time.
            List<ResultEntity> result = new List<ResultEntity>();
            var groups = iduInformationList.GroupBy(iduInformation => iduInformation.IduAddress);
            foreach (var group in groups)
            {
                var iduAddress = group.Key;
                DateTime preDateTime = default(DateTime);
                Boolean isAlarmCondition = false;
                double sumTime = 0.0;
                foreach (var item in group)
                {

                    var timeStamp = item.TimeStamp ?? default(DateTime);
                    var systemRunMode = item.System_run_mode ?? 0;
                    var compressorStartSignal = item.Compressor_start_signal ?? 0;

                    var indoorRunModeConflict = item.Indoor_runMode_conflict ?? 0;

                    if (isAlarmCondition)
                    {
                        sumTime += CalculationTimeDisparity(timeStamp, preDateTime);
                    }
                    else
                    {
                        sumTime = 0.0;
                    }
                    if (sumTime >= 21.0)
                    {
                        ResultEntity resultEntity = new ResultEntity
                        {
                            AlarmStatus = true,
                            AlarmTime = preDateTime,
                            DeviceAddress = iduAddress,
                        };
                        result.Add(resultEntity);
                    }

                    // The conflict flag must equal exactly 1; a null flag becomes 0 and ends any
                    // running streak.
                    if ((systemRunMode == 2 || systemRunMode == 4) && compressorStartSignal == 7 && (indoorRunModeConflict == 1))
                    {
                        isAlarmCondition = true;
                    }
                    else
                    {
                        isAlarmCondition = false;
                    }
                    preDateTime = timeStamp;
                }
            }

            if (result.Count > 0)
            {
                // Reduces the alarms to the last one per address.
                result = result.GroupBy(g => g.DeviceAddress).Select(item => new ResultEntity
                {
                    AlarmStatus = true,
                    DeviceAddress = item.Key,
                    AlarmTime = item.Last().AlarmTime,
                }).ToList();
            }

            return result;
        }
        //--------------------------------------------------- 실내기 운전모드 충돌 하단


        //--------------------------------------------------- IDU 용량 부족 (실내기 과부하) 상단

        /// <summary>
        /// 실내기 용량 부족 (실내기 과부하) 진단
        /// </summary>
        /// <param name="iduInformationList">실내기 정보</param>
        /// <param name="specialInformationList">장비 정보</param>
        /// <returns>실내기 용량 부족 (실내기 과부하) 진단 알람 결과</returns>
        public ResultEntity CheckIfIduRunOverload(List<OduInformation> oduInformationList, List<IduInformation> iduInformationList, List<SpecialInformation> specialInformationList)
        {
            // Returns a single entity. When no outdoor streak reaches 21, it stays newly
            // constructed with no field set by this method.
            ResultEntity result = new ResultEntity();
            List<ResultEntity> resultList = new List<ResultEntity>();

            // Protocol version 1 skips the check and returns the empty entity. If no entry carries
            // a version, GetValueOrDefault yields 0 and the check proceeds.
            if (specialInformationList.Where(specialInformation => specialInformation.Protocol_version != null).Select(specialInformation => specialInformation.Protocol_version).FirstOrDefault().GetValueOrDefault() == 1)
            {
                return result;
            }

            // Distinct on (address, horsepower) pairs keeps repeated rows for one outdoor unit
            // from being summed twice, though two outdoor units of equal horsepower at the same address
            // still count once; indoor horsepower is also keyed by indoor address. If the sum is zero, the ratios below divide by zero.
            double oduTotalHorse =  specialInformationList.Select(specialInformation => new { OduAddress = specialInformation.OduAddress, Odu_run_horse = specialInformation.Odu_run_horse }).Distinct().Sum(item => item.Odu_run_horse).GetValueOrDefault();
            double totalIduRunHourse = specialInformationList.Select(specialInformation => new { OduAddress = specialInformation.OduAddress, IduAddress = specialInformation.IduAddress, Idu_run_horse = specialInformation.Idu_run_horse }).Distinct().Sum(item => item.Idu_run_horse).GetValueOrDefault();

            // For each timestamp, sums the horsepower of indoor units cooling in normal or turbo
            // mode, switched on and with real demand, then divides by the outdoor total. Distinct
            // stops repeated join matches for one address from being added twice. Example: running
            // units of 2.5 and 1.5 against an outdoor total of 8 give 4 / 8 = 0.5. Grouping by
            // timestamp keeps ToDictionary from meeting a duplicate key.
            Dictionary<DateTime?, double?> iduTotalHoursePerTimeByRunning = iduInformationList.Join(specialInformationList, iduInformation => iduInformation.IduAddress,
                specialInformation => specialInformation.IduAddress, (iduInformation, specialInformation) => new { iduInformation, specialInformation}).Where(g => (g.iduInformation.Idu_run_mode == (int)IDU_RUN_MODE.NORMAL_COOLING || g.iduInformation.Idu_run_mode == (int)IDU_RUN_MODE.TURBO_COOLING ) && g.iduInformation.Idu_onoff == (int)IDU_ON_OFF.ON && g.iduInformation.Idu_need_power == (int)IDU_NEED_POWER.REAL).GroupBy(g => new { TimeStamp = g.iduInformation.TimeStamp }, g => new { TimeStamp = g.iduInformation.TimeStamp, IduAddress = g.iduInformation.IduAddress, Idu_run_horse = g.specialInformation.Idu_run_horse }).Select((iduInformationGroup) => new { TimeStamp = iduInformationGroup.Key.TimeStamp, allocationRation = iduInformationGroup.Select(item => new { IduAddress = item.IduAddress, Idu_run_horse = item.Idu_run_horse}).Distinct().Sum(item => item.Idu_run_horse) / oduTotalHorse }).ToDictionary(item => item.TimeStamp, item => item.allocationRation);

            // Outdoor rows without an address are dropped; each remaining address is scanned as
            // its own streak.
            IEnumerable<IGrouping<int?, OduInformation>> odugroups = oduInformationList.Where((oduInformation) => oduInformation.OduAddress != null).GroupBy(oduInformation => oduInformation.OduAddress);

            foreach (var odugroup in odugroups)
            {
                // The key is never null after the filter above, so the default is not reached.
                int oduAddress = odugroup.Key ?? default(int);
                DateTime preDateTime = default(DateTime);
                Boolean isAlarmCondition = false;
                double sumTime = 0.0;


                foreach (var item in odugroup)
                {

                    var timeStamp = item.TimeStamp ?? default(DateTime);
                    var compressorStartSignal = item.Compressor_start_signal ?? 0;
                    var systemRunMode = item.System_run_mode ?? 0;
                    var superMatch = item.System_super_match ?? 0;

                    if (isAlarmCondition)
                    {
                        sumTime += CalculationTimeDisparity(timeStamp, preDateTime);
                    }
                    else
                    {
                        sumTime = 0.0;
                    }
                    // The ratio is looked up at the previous row's time. If no indoor unit met the
                    // running filter at that instant, AllocationRatio stays null.
                    if (sumTime >= 21.0)
                    {
                        double? allocationRation = null;
                        if (iduTotalHoursePerTimeByRunning.ContainsKey(preDateTime))
                        {
                            allocationRation = iduTotalHoursePerTimeByRunning[preDateTime];
                        }
                        ResultEntity resultEntity = new ResultEntity
                        {
                            AlarmStatus = true,
                            AlarmTime = preDateTime,
                            DeviceAddress = oduAddress,
                            TotalOduHourse = oduTotalHorse,
                            TotalIduRunHourse = totalIduRunHourse,
                            AllocationRatio = allocationRation,
                        };
                        resultList.Add(resultEntity);
                    }

                    // Super-match equal to 1 during system mode 2 or 4 with compressor signal 7
                    // marks the overload condition.
                    if ((systemRunMode == 2|| systemRunMode == 4)
                        && compressorStartSignal == 7
                        && superMatch == 1)
                    {

                        isAlarmCondition = true;
                    }
                    else
                    {

                        isAlarmCondition = false;
                    }
                    // Must follow the alarm check so the next gap is measured from this row.
                    preDateTime = timeStamp;
                }

                // resultList is shared by all outdoor addresses, so after the final group result
                // is the last alarm of the last address that raised one. Alarms at other addresses
                // are not returned.
                if (resultList.Count > 0)
                {
                    result = resultList.LastOrDefault();
                }
            }
            // Each entity repeats the same whole-system horsepower totals, whichever outdoor
            // address raised the alarm.
            return result;
        }
        //--------------------------------------------------- IDU 용량 부족 (실내기 과부하) 하단

    }
}
