/*
 * Checks sample histories of indoor and outdoor units for conditions that each count as a cause of
 * weak heating, and returns alarm records keyed by device address. Most checks read the protocol
 * version from the special-information rows and group samples by address. Each group is walked in
 * list order, adding the minutes between neighbouring rows while the previous row met the check's
 * condition. Once that sum reaches a threshold, an alarm dated at the previous row is recorded,
 * and afterwards only the last record per address is kept. The two fault checks filter rows
 * directly, and the overload check returns a single record.
 */
using diagnosis_analysis.model;
using System;
using System.Collections.Generic;
using System.Linq;

namespace diagnosis_analysis.service
{
    /// <summary>
    /// 制热不足诊断类服务实现
    /// </summary>
    public class InsufficientHeatCapacityDiagnosisServiceImpl
    {
        /// <summary>
        /// 单例
        /// </summary>
        private static InsufficientHeatCapacityDiagnosisServiceImpl instance;

        /// <summary>
        /// 获取实例
        /// </summary>
        public static InsufficientHeatCapacityDiagnosisServiceImpl Instance
        {
            get
            {
                // Created on the first read of this property and returned unchanged on every later
                // read.
                if (instance == null)
                {
                    instance = new InsufficientHeatCapacityDiagnosisServiceImpl();
                }
                return instance;
            }
        }

        /// <summary>
        /// 诊断室内风速度小
        /// </summary>
        /// <param name="iduInformationList">室内机信息列表</param>
        /// <param name="specialInformationList">特殊表信息列表</param>
        /// <returns>返回诊断结果</returns>
        public List<ResultEntity> CheckIfIduFanLow(List<IduInformation> iduInformationList, List<SpecialInformation> specialInformationList)
        {
            // Builds one alarm record per indoor address that heated for at least 21 minutes while
            // switched on, below its set temperature (protocol 0 only), with the damper lock and
            // damper (or high-damper) settings in the ranges tested below.
            List<ResultEntity> resultEntityList = new List<ResultEntity>();
            // The protocol version is the last non-null Protocol_version among the special rows.
            // With none it stays null, which fails both the protocol 0 branch and the protocol 1
            // branch of the run condition, so no alarm can be raised.
            int? cfVersion = specialInformationList.Where(specialInformation => specialInformation.Protocol_version.HasValue).Select(specialInformation => specialInformation.Protocol_version).LastOrDefault();
            // Rows without an indoor address are dropped here, which lets the group key be
            // unwrapped with .Value below. GroupBy keeps each address's rows in input order, so
            // the gaps summed later are between neighbouring rows in that order.
            IEnumerable<IGrouping<int?, IduInformation>> iduInformationGroupByIduInformationList = iduInformationList.Where(iduInformation => iduInformation.IduAddress.HasValue).GroupBy(iduInformation => iduInformation.IduAddress);
            foreach (IGrouping<int?, IduInformation> iduInformationGroup in iduInformationGroupByIduInformationList)
            {
                // Starts at DateTime's default. It is never used for a gap on the first row,
                // because flag starts false.
                DateTime preDateTime = new DateTime();
                // flag records whether the previous row met the run condition. interval holds the
                // minutes gathered since the current run began.
                bool flag = false;
                double interval = 0;
                int deviceAddress = iduInformationGroup.Key.Value;
                foreach (IduInformation iduInformation in iduInformationGroup)
                {
                    // A missing timestamp becomes DateTime's default, so its gap to a real
                    // neighbouring row is the whole span back to year 1. Missing status codes
                    // become 0, which fails the run-mode, on/off and damper tests. A missing
                    // temperature also reads as 0, and Math.Min then picks it whenever the other
                    // temperature is positive.
                    DateTime time = iduInformation.TimeStamp ?? default(DateTime);
                    int runMode = iduInformation.System_run_mode ?? default(int);
                    int acStatus = iduInformation.Compressor_start_signal ?? default(int);
                    int onoff = iduInformation.Idu_onoff ?? default(int);
                    int  indoorRunMode = iduInformation.Idu_run_mode ?? default(int);
                    double indoorTemp = iduInformation.Indoor_temp_t1 ?? default(double);
                    double controlTemp = iduInformation.Controller_temp_t1 ?? default(double);
                    double set_temp = iduInformation.Idu_set_temp ?? default(double);
                    int damperlock = iduInformation.Idu_air_damper_lock ?? default(int);
                    int damper = iduInformation.Idu_air_damper ?? default(int);
                    int sysmode = iduInformation.Is_run_high_air_damper ?? default(int);
                    int speical = iduInformation.System_special_mode ?? default(int);
                    bool tempCondition = true;
                    // The gap to the previous row is added only when that row met the condition,
                    // so the sum covers the time since the first qualifying row of the current
                    // run. A failing row resets it to 0 on the next step. Example: qualifying rows
                    // at 10:00, 10:10 and 10:20 followed by any row at 10:30 give sums of 10, 20
                    // and then 30.
                    if (flag)
                    {
                        interval += CalculationTimeDisparity(time, preDateTime);
                    }
                    else
                    {
                        interval = 0;
                    }
                    // This test runs before the current row's own condition is checked, so the
                    // alarm is dated at the previous row, the last one known to be inside the run.
                    // In the example, the 10:30 step raises an alarm carrying 10:20. Every later
                    // step of the same run adds another record, and these are reduced after the
                    // loop.
                    if (interval >= 21)
                    {
                        // Detail values are read from the first row in this group whose timestamp
                        // equals preDateTime. If two rows share that timestamp, the first one's
                        // values are used.
                        ResultEntity resultEntity = new ResultEntity
                        {
                            AlarmStatus = true,
                            AlarmTime = preDateTime,
                            DeviceAddress = deviceAddress,
                            IduAirDamper = iduInformationGroup.Where(item => item.TimeStamp.Equals(preDateTime)).FirstOrDefault().Idu_air_damper,
                            IduAirDamperLock = iduInformationGroup.Where(item => item.TimeStamp.Equals(preDateTime)).FirstOrDefault().Idu_air_damper_lock,
                            T1 = iduInformationGroup.Where(item => item.TimeStamp.Equals(preDateTime)).FirstOrDefault().Indoor_temp_t1,
                            ControlT1 = iduInformationGroup.Where(item => item.TimeStamp.Equals(preDateTime)).FirstOrDefault().Controller_temp_t1,
                            T2 = iduInformationGroup.Where(item => item.TimeStamp.Equals(preDateTime)).FirstOrDefault().Indoor_temp_t2,
                            Ts = iduInformationGroup.Where(item => item.TimeStamp.Equals(preDateTime)).FirstOrDefault().Idu_set_temp
                        };
                        resultEntityList.Add(resultEntity);
                    }
                    // The temperature-gap test applies only to protocol 0; for protocol 1,
                    // tempCondition stays true. Example: set point 24 with indoor 21.5 and
                    // controller 22 gives 24 − 21.5 = 2.5, which passes. A set point of 23 gives
                    // 1.5, which fails.
                    if (cfVersion == 0)
                    {
                        tempCondition = set_temp - Math.Min(indoorTemp, controlTemp) >= 2;
                    }
                    // && binds tighter than ||, so the version part means (protocol 0 and
                    // compressor signal 7) or protocol 1. The row also needs system mode 3, indoor
                    // mode 3 and power on. It needs the temperature test or special mode 7, and a
                    // damper lock from 1 to 5. Finally it needs either a damper from 1 to 5 or an
                    // Is_run_high_air_damper value above 0 other than 5.
                    if (runMode == 3 && (cfVersion == 0 && acStatus == 7 || cfVersion == 1) && indoorRunMode == 3 && onoff == 1 && (tempCondition || speical == 7) && damperlock > 0 && damperlock < 6 && ((damper > 0 && damper < 6) || (sysmode > 0 && sysmode != 5)))
                    {
                        flag = true;
                    }
                    else
                    {
                        flag = false;
                    }
                    // Saved after the test, so the next row can measure its gap from this one and
                    // date an alarm at it.
                    preDateTime = time;
                }
            }
            if (resultEntityList.Count > 0)
            {
                // Alarms were appended in row order for each address, so Last() in an address
                // group is the record from the latest step of that address's latest qualifying
                // run. Earlier records for the same address are discarded.
                resultEntityList = resultEntityList.GroupBy(item => item.DeviceAddress).Select(item => new ResultEntity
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
            // Empty when no address reached the threshold.
            return resultEntityList;
        }

        /// <summary>
        /// 诊断室内机单风
        /// </summary>
        /// <param name="iduInformationList">室内机信息列表</param>
        /// <param name="specialInformationList">特殊表信息列表</param>
        /// <returns>返回诊断结果</returns>
        public List<ResultEntity> CheckIfIduWindOnly(List<IduInformation> iduInformationList, List<SpecialInformation> specialInformationList)
        {
            // Flags indoor units that stay in indoor run mode 1 with power on for at least 21
            // minutes, while the system is in mode 3 and the version-specific compressor test
            // holds. The record keeps the indoor mode seen at the alarm row.
            List<ResultEntity> resultEntityList = new List<ResultEntity>();
            int? cfVersion = specialInformationList.Where(specialInformation => specialInformation.Protocol_version.HasValue).Select(specialInformation => specialInformation.Protocol_version).LastOrDefault();
            // Unlike the fan check, rows without an indoor address are kept. They are grouped
            // under a null key, which becomes a null DeviceAddress in the records.
            IEnumerable<IGrouping<int?, IduInformation>> iduInformationGroupByIduInformationList = iduInformationList.GroupBy(iduInformation => iduInformation.IduAddress);
            foreach (IGrouping<int?, IduInformation> iduInformationGroup in iduInformationGroupByIduInformationList)
            {
                int? deviceAddress = iduInformationGroup.Key;
                DateTime preDateTime = new DateTime();
                bool flag = false;
                double interval = 0;
                // Trails the loop by one row, so an alarm gets the indoor mode of the row it is
                // dated at.
                int? preRunMode = null;
                foreach (IduInformation iduInformation in iduInformationGroup)
                {
                    DateTime time = iduInformation.TimeStamp ?? default(DateTime);
                    int runMode = iduInformation.System_run_mode ?? default(int);
                    int acStatus = iduInformation.Compressor_start_signal ?? default(int);
                    int onoff = iduInformation.Idu_onoff ?? default(int);
                    int nowRunMode = iduInformation.Idu_run_mode ?? default(int);
                    if (flag)
                    {
                        interval += CalculationTimeDisparity(time, preDateTime);
                    }
                    else
                    {
                        interval = 0;
                    }
                    // Same timing rule as the fan check: the run must have lasted at least 21
                    // minutes, measured up to the current row.
                    if (interval >= 21)
                    {
                        ResultEntity resultEntity = new ResultEntity
                        {
                            AlarmStatus = true,
                            AlarmTime = preDateTime,
                            DeviceAddress = deviceAddress,
                            IduRunMode = preRunMode
                        };
                        resultEntityList.Add(resultEntity);
                    }
                    // There is no temperature test here, so protocols 0 and 1 differ only in
                    // whether compressor signal 7 is required.
                    if (runMode == 3 && (cfVersion == 0 && acStatus == 7 || cfVersion == 1) && nowRunMode == 1 && onoff == 1)
                    {
                        flag = true;
                    }
                    else
                    {
                        flag = false;
                    }
                    preDateTime = time;
                    // Stored together with preDateTime, so both describe the same row when the
                    // next step raises an alarm.
                    preRunMode = nowRunMode;
                }
            }
            if (resultEntityList.Count > 0)
            {
                // One record per address, including a null address, carrying the mode and time of
                // its last appended alarm.
                resultEntityList = resultEntityList.GroupBy(item => item.DeviceAddress).Select(item => new ResultEntity
                {
                    AlarmStatus = true,
                    DeviceAddress = item.Key,
                    IduRunMode = item.Last().IduRunMode,
                    AlarmTime = item.Last().AlarmTime
                }).ToList();
            }
            return resultEntityList;
        }

        /// <summary>
        /// 诊断室内机模式冲突
        /// </summary>
        /// <param name="iduInformationList">室内机信息列表</param>
        /// <param name="specialInformationList">特殊表信息列表</param>
        /// <returns>返回诊断结果</returns>
        public List<ResultEntity> CheckIfIduModeConflict(List<IduInformation> iduInformationList, List<SpecialInformation> specialInformationList)
        {
            // Reports indoor addresses whose Indoor_runMode_conflict stayed 1 for at least 21
            // minutes while the system ran mode 3 with the compressor test met. Only the address
            // and the alarm time are kept.
            List<ResultEntity> resultEntityList = new List<ResultEntity>();
            int? cfVersion = specialInformationList.Where(specialInformation => specialInformation.Protocol_version.HasValue).Select(specialInformation => specialInformation.Protocol_version).LastOrDefault();
            // There is no address filter, so rows without an address form their own group with a
            // null key.
            IEnumerable<IGrouping<int?, IduInformation>> iduInformationGroupByIduInformationList = iduInformationList.GroupBy(iduInformation => iduInformation.IduAddress);
            foreach (IGrouping<int?, IduInformation> iduInformationGroup in iduInformationGroupByIduInformationList)
            {
                int? deviceAddress = iduInformationGroup.Key;
                DateTime preDateTime = new DateTime();
                bool flag = false;
                double interval = 0;
                foreach (IduInformation iduInformation in iduInformationGroup)
                {
                    DateTime time = iduInformation.TimeStamp ?? default(DateTime);
                    int runMode = iduInformation.System_run_mode ?? default(int);
                    int acStatus = iduInformation.Compressor_start_signal ?? default(int);
                    // A missing conflict value reads as 0, which fails the test below and ends the
                    // run.
                    int indoorConflict = iduInformation.Indoor_runMode_conflict ?? default(int);
                    if (flag)
                    {
                        interval += CalculationTimeDisparity(time, preDateTime);
                    }
                    else
                    {
                        interval = 0;
                    }
                    if (interval >= 21)
                    {
                        ResultEntity resultEntity = new ResultEntity
                        {
                            AlarmStatus = true,
                            AlarmTime = preDateTime,
                            DeviceAddress = deviceAddress
                        };
                        resultEntityList.Add(resultEntity);
                    }
                    // There is no temperature or indoor on/off test: the conflict value and the
                    // system-level tests decide on their own.
                    if (runMode == 3 && (cfVersion == 0 && acStatus == 7 || cfVersion == 1) && indoorConflict == 1)
                    {
                        flag = true;
                    }
                    else
                    {
                        flag = false;
                    }
                    preDateTime = time;
                }
            }
            if (resultEntityList.Count > 0)
            {
                // Reduced to the last alarm time per address.
                resultEntityList = resultEntityList.GroupBy(item => item.DeviceAddress).Select(item => new ResultEntity
                {
                    AlarmStatus = true,
                    DeviceAddress = item.Key,
                    AlarmTime = item.Last().AlarmTime
                }).ToList();
            }
            return resultEntityList;
        }

        /// <summary>
        /// 诊断室内机运行超负荷
        /// </summary>
        /// <param name="oduInformationList">室外机信息列表</param>
        /// <param name="iduInformationList">室内机信息列表</param>
        /// <param name="specialInformationList">特殊表信息列表</param>
        /// <returns>返回诊断结果</returns>
        public ResultEntity CheckIfIduRunOverload(List<OduInformation> oduInformationList, List<IduInformation> iduInformationList, List<SpecialInformation> specialInformationList)
        {
            // Returns a single record rather than a list. It is an empty ResultEntity when
            // protocol 1 applies or when no outdoor unit reaches 21 minutes. Otherwise it is the
            // last alarm appended across all outdoor addresses, carrying both capacity totals and,
            // when indoor data exists at that time, the share of outdoor capacity used by heating
            // indoor units.
            ResultEntity result = new ResultEntity();
            List<ResultEntity> resultEntityList = new List<ResultEntity>();
            int? cfVersion = specialInformationList.Where(specialInformation => specialInformation.Protocol_version.HasValue).Select(specialInformation => specialInformation.Protocol_version).LastOrDefault();
            // Protocol 1 leaves at once, so past this point only the protocol 0 branch of the run
            // condition can pass.
            if (cfVersion == 1)
            {
                return result;
            }
            // Distinct on the anonymous (address, horse) pair counts each outdoor unit once,
            // however many special rows repeat it. One address listed with two different values is
            // counted twice. Example: rows (1, 10), (1, 10) and (2, 8) sum to 18.
            double oduTotalHorse = specialInformationList.Select(specialInformation => new { specialInformation.OduAddress, specialInformation.Odu_run_horse }).Distinct().Select(item => item.Odu_run_horse).Sum() ?? default(double);
            // The indoor total is built the same way from Idu_run_horse, keyed on the outdoor
            // and indoor address.
            double iduTotalHorse = specialInformationList.Select(specialInformation => new { specialInformation.OduAddress, specialInformation.IduAddress, specialInformation.Idu_run_horse }).Distinct().Select(item => item.Idu_run_horse).Sum() ?? default(double);
            // Maps each indoor timestamp to the ratio of heating indoor capacity to oduTotalHorse.
            // Indoor rows are joined to special rows by indoor address and kept only in indoor
            // mode 3, switched on, with Idu_need_power 1. Each timestamp group then sums its
            // distinct (address, horse) pairs. Example: units of 2.5 and 3 qualifying at 08:00,
            // against a total of 18, give 5.5 / 18 ≈ 0.31.
            Dictionary<DateTime?, double?> iduResultDictionary = iduInformationList.Join(specialInformationList,
                    iduInformation => iduInformation.IduAddress,
                    specialInformation => specialInformation.IduAddress,
                    (iduInformation, specialInformation) => new { iduInformation, specialInformation })
                .Where(g => g.iduInformation.Idu_run_mode == 3 && g.iduInformation.Idu_onoff == 1 && g.iduInformation.Idu_need_power == 1)
                .GroupBy(g => new { g.iduInformation.TimeStamp },
                    g => new { g.iduInformation.TimeStamp, g.iduInformation.IduAddress, g.specialInformation.Idu_run_horse })
                .Select((iduInformationGroup) => 
                {
                    DateTime? time = iduInformationGroup.Key.TimeStamp;
                    // Distinct removes the repeated pairs the join produces when one indoor
                    // address appears in several special rows with the same horse value.
                    double? indoorTotalHorse = iduInformationGroup.Select(item =>  new { item.IduAddress, item.Idu_run_horse }).Distinct().Select(item => item.Idu_run_horse).Sum();
                    // With oduTotalHorse at 0, double division gives infinity, or NaN when the
                    // indoor sum is also 0; no exception is thrown.
                    double? allocationRatio = indoorTotalHorse / oduTotalHorse;
                    return new { TimeStamp = time, allocationRation = allocationRatio };
                }).ToDictionary(item => item.TimeStamp, item => item.allocationRation);
            // Outdoor rows without an address are dropped, so the key can be unwrapped with .Value
            // below.
            IEnumerable<IGrouping<int?, OduInformation>> oduInformationGroundByOduInformationList = oduInformationList.Where(oduInformation => oduInformation.OduAddress.HasValue).GroupBy(oduInformation => oduInformation.OduAddress);
            foreach (IGrouping<int?, OduInformation> oduInformationGroup in oduInformationGroundByOduInformationList)
            {
                int deviceAddress = oduInformationGroup.Key.Value;
                DateTime preDateTime = new DateTime();
                bool flag = false;
                double interval = 0;
                foreach(OduInformation oduInformation in oduInformationGroup)
                {
                    DateTime time = oduInformation.TimeStamp ?? default(DateTime);
                    int acStatus = oduInformation.Compressor_start_signal ?? default(int);
                    int runMode = oduInformation.System_run_mode ?? default(int);
                    int superMatch = oduInformation.System_super_match ?? default(int);
                    // Same run timer as the indoor checks, but kept per outdoor address.
                    if (flag)
                    {
                        interval += CalculationTimeDisparity(time, preDateTime);
                    }
                    else
                    {
                        interval = 0;
                    }
                    if (interval >= 21)
                    {
                        // The ratio is found only by the exact alarm timestamp. When no qualifying
                        // indoor row has that time, it stays null in the record.
                        double? allocationRation = null;
                        if (iduResultDictionary.ContainsKey(preDateTime))
                        {
                            allocationRation = iduResultDictionary[preDateTime];
                        }
                        ResultEntity resultEntity = new ResultEntity
                        {
                            AlarmStatus = true,
                            AlarmTime = preDateTime,
                            DeviceAddress = deviceAddress,
                            TotalOduHourse = oduTotalHorse,
                            TotalIduRunHourse = iduTotalHorse,
                            AllocationRatio = allocationRation
                        };
                        resultEntityList.Add(resultEntity);
                    }
                    // The run needs system mode 3, the compressor test and a System_super_match of
                    // 1.
                    if (runMode == 3 && (cfVersion == 0 && acStatus == 7 || cfVersion == 1) && superMatch == 1)
                    {
                        flag = true;
                    }
                    else
                    {
                        flag = false;
                    }
                    preDateTime = time;
                }
            }
            if (resultEntityList.Count > 0)
            {
                // LastOrDefault takes the final record appended. That comes from the last outdoor
                // address, in order of first appearance, that raised any alarm; alarms for other
                // addresses are discarded.
                result = resultEntityList.LastOrDefault();
            }
            return result;
        }

        /// <summary>
        /// 诊断室内机滤网脏堵
        /// </summary>
        /// <param name="iduInformationList">室内机信息列表</param>
        /// <param name="specialInformationList">特殊表信息列表</param>
        /// <returns>返回诊断结果</returns>
        public List<ResultEntity> CheckIfIduFilterDirtyPlugging(List<IduInformation> iduInformationList, List<SpecialInformation> specialInformationList)
        {
            // Flags indoor units heating for at least 21 minutes below their set temperature while
            // their measured static pressure exceeds a reference pressure by more than 10. The
            // reference is chosen from the unit type and horse rating.
            List<ResultEntity> resultEntityList = new List<ResultEntity>();
            int? cfVersion = specialInformationList.Where(specialInformation => specialInformation.Protocol_version.HasValue).Select(specialInformation => specialInformation.Protocol_version).LastOrDefault();
            // Rows without an address are dropped before grouping.
            IEnumerable<IGrouping<int?, IduInformation>> iduInformationGroupByIduInformationList = iduInformationList.Where(iduInformation => iduInformation.IduAddress.HasValue).GroupBy(iduInformation => iduInformation.IduAddress);
            foreach (IGrouping<int?, IduInformation> iduInformationGroup in iduInformationGroupByIduInformationList)
            {
                int? iduAddress = iduInformationGroup.Key;
                DateTime preDateTime = new DateTime();
                bool flag = false;
                double interval = 0;
                // The type and horse rating come from the first special row with this indoor
                // address. With no such row both become 0, which selects no reference pressure, so
                // the run condition can never pass for that address.
                int iduType = specialInformationList.Where(item => item.IduAddress.Equals(iduAddress)).FirstOrDefault()?.IduType ?? default(int);
                double hp = specialInformationList.Where(item => item.IduAddress.Equals(iduAddress)).FirstOrDefault()?.Idu_run_horse ?? default(double);
                foreach (IduInformation iduInformation in iduInformationGroup)
                {
                    DateTime time = iduInformation.TimeStamp ?? default(DateTime);
                    int runMode = iduInformation.System_run_mode ?? default(int);
                    int acStatus = iduInformation.Compressor_start_signal ?? default(int);
                    int indoorRunMode = iduInformation.Idu_run_mode ?? default(int);
                    int onoff = iduInformation.Idu_onoff ?? default(int);
                    double indoorTemp = iduInformation.Indoor_temp_t1 ?? default(double);
                    double controlTemp = iduInformation.Controller_temp_t1 ?? default(double);
                    double setTemp = iduInformation.Idu_set_temp ?? default(double);
                    int staticPressure = iduInformation.Idu_static_pressure ?? default(int);
                    int blockingSituation = iduInformation.Idu_blocking_situation ?? default(int);
                    int sysmode = iduInformation.System_special_mode ?? default(int);
                    bool tempCondition = true;
                    int? specPressure = null;
                    // Reference pressure by type. Type 3 always gives 160. Type 4 gives 50 up to
                    // 2.5 and 70 from 3 to 4. Type 6 gives 250 from 2 to 6 and 400 from 7 to 20.
                    // Values between or beyond these bands, such as type 4 at 2.8 or 5, and all
                    // other types, leave it null. The inputs are per address, so every row of a
                    // group gets the same value.
                    if (iduType == 3)
                    {
                        specPressure = 160;
                    }
                    else if (iduType == 4)
                    {
                        if (hp  <= 2.5)
                        {
                            specPressure = 50;
                        }
                        if(hp >= 3 && hp <= 4)
                        {
                            specPressure = 70;
                        }
                    }
                    else if (iduType == 6)
                    {
                        if (hp >= 2 && hp <= 6)
                        {
                            specPressure = 250;
                        }
                        if (hp >= 7 && hp <= 20)
                        {
                            specPressure = 400;
                        }
                    }
                    // The run timer works as in the fan check, and the alarm is dated at the
                    // previous row.
                    if (flag)
                    {
                        interval += CalculationTimeDisparity(time, preDateTime);
                    }
                    else
                    {
                        interval = 0;
                    }
                    if (interval >= 21)
                    {
                        // Detail fields use GetValueOrDefault, so a missing value is stored as 0
                        // here rather than null.
                        ResultEntity resultEntity = new ResultEntity
                        {
                            AlarmStatus = true,
                            AlarmTime = preDateTime,
                            DeviceAddress = iduAddress,
                            Blocking = iduInformationGroup.Where(item => item.TimeStamp.Equals(preDateTime)).FirstOrDefault().Idu_blocking_situation.GetValueOrDefault(),
                            T1 = iduInformationGroup.Where(item => item.TimeStamp.Equals(preDateTime)).FirstOrDefault().Indoor_temp_t1.GetValueOrDefault(),
                            ControlT1 = iduInformationGroup.Where(item => item.TimeStamp.Equals(preDateTime)).FirstOrDefault().Controller_temp_t1.GetValueOrDefault(),
                            T2 = iduInformationGroup.Where(item => item.TimeStamp.Equals(preDateTime)).FirstOrDefault().Indoor_temp_t2.GetValueOrDefault(),
                            Ts = iduInformationGroup.Where(item => item.TimeStamp.Equals(preDateTime)).FirstOrDefault().Idu_set_temp.GetValueOrDefault()
                        };
                        resultEntityList.Add(resultEntity);
                    }
                    // Same set-point gap test as the fan check, applied to protocol 0 only.
                    if (cfVersion == 0)
                    {
                        tempCondition = (setTemp - Math.Min(indoorTemp, controlTemp) >= 2); 
                    }
                    // Besides the mode, power and temperature tests, the row needs a known
                    // reference pressure, a static pressure other than 255, and a margin over 10.
                    // Example: type 4 at 3.5 gives 70, so a reading of 85 passes (margin 15) and
                    // 80 fails (margin 10, not over 10). A missing pressure reads as 0 and fails
                    // the margin.
                    if (runMode == 3 && (cfVersion == 0 && acStatus == 7 || cfVersion == 1) && indoorRunMode == 3 && onoff == 1 && (tempCondition || sysmode == 7 || sysmode == 7 ) && specPressure != null && staticPressure != 255 && ((staticPressure -  specPressure) > 10 ))
                    {
                        flag = true;
                    }
                    else
                    {
                        flag = false;
                    }
                    preDateTime = time;
                }
            }
            if (resultEntityList.Count > 0)
            {
                // Per address, keeps the blocking value, time and temperatures of the last alarm.
                resultEntityList = resultEntityList.GroupBy(item => item.DeviceAddress).Select(item => new ResultEntity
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

        /// <summary>
        /// 诊断室外机限电启用
        /// </summary>
        /// <param name="oduInformationList">室外机信息列表</param>
        /// <param name="specialInformationList">特殊表信息列表</param>
        /// <returns>返回诊断结果</returns>
        public List<ResultEntity> CheckIfOduLimitPowerEnable(List<OduInformation> oduInformationList, List<SpecialInformation> specialInformationList)
        {
            // Flags outdoor units heating for at least 21 minutes with a power limit from 40 to 80
            // inclusive and Odu_frequencyLimitingStatus 1. For protocol 0 it also needs
            // System_teMin to be no more than 3 above System_tes.
            List<ResultEntity> resultEntityList = new List<ResultEntity>();
            int? cfVersion = specialInformationList.Where(specialInformation => specialInformation.Protocol_version.HasValue).Select(specialInformation => specialInformation.Protocol_version).LastOrDefault();
            IEnumerable<IGrouping<int?, OduInformation>> oduInformationGroupByOduInformationList = oduInformationList.GroupBy(oduInformation => oduInformation.OduAddress);
            foreach (IGrouping<int?, OduInformation> oduInformationGroup in oduInformationGroupByOduInformationList)
            {
                // A null address key becomes 0, so rows without an address and rows with address 0
                // merge into one DeviceAddress in the final grouping. There, the later-appended
                // alarm wins.
                int deviceAddress = oduInformationGroup.Key ?? default(int);
                DateTime preDateTime = new DateTime();
                bool flag = false;
                double interval = 0;
                foreach (OduInformation oduInformation in oduInformationGroup)
                {
                    DateTime time = oduInformation.TimeStamp ?? default(DateTime);
                    int runMode = oduInformation.System_run_mode ?? default(int);
                    int acStatus = oduInformation.Compressor_start_signal ?? default(int);
                    int powerLimit = oduInformation.System_power_limit ?? default(int);
                    int limit = oduInformation.Odu_frequencyLimitingStatus ?? default(int);
                    double teMin = oduInformation.System_teMin ?? default(double);
                    double tes = oduInformation.System_tes ?? default(double);
                    bool tempCondition = true;
                    if (flag)
                    {
                        interval += CalculationTimeDisparity(time, preDateTime);
                    }
                    else
                    {
                        interval = 0;
                    }
                    // Detail values are read back from the first row whose timestamp equals the
                    // alarm time.
                    if (interval >= 21)
                    {
                        ResultEntity resultEntity = new ResultEntity
                        {
                            AlarmStatus = true,
                            AlarmTime = preDateTime,
                            DeviceAddress = deviceAddress,
                            OduFrequencyLimit = oduInformationGroup.Where(item => item.TimeStamp.Equals(preDateTime)).FirstOrDefault().Odu_frequencyLimitingStatus,
                            PowerLimit = oduInformationGroup.Where(item => item.TimeStamp.Equals(preDateTime)).FirstOrDefault().System_power_limit,
                            TeMin = oduInformationGroup.Where(item => item.TimeStamp.Equals(preDateTime)).FirstOrDefault().System_teMin,
                            Tes = oduInformationGroup.Where(item => item.TimeStamp.Equals(preDateTime)).FirstOrDefault().System_tes
                        };
                        resultEntityList.Add(resultEntity);
                    }
                    // Example: teMin 2 and tes 0 give 2, which passes. teMin 5 and tes 1 give 4,
                    // which fails. A tes above teMin gives a negative difference, which always
                    // passes.
                    if (cfVersion == 0)
                    {
                        tempCondition = (teMin - tes <= 3);
                    }
                    // Power limits of 40 and 80 pass; 39 or 81 break the run, as does any
                    // frequency status other than 1.
                    if (runMode == 3 && (cfVersion == 0 && acStatus == 7 || cfVersion == 1) &&  powerLimit >= 40 && powerLimit <= 80 && limit == 1 && tempCondition)
                    {
                        flag = true;
                    }
                    else
                    {
                        flag = false; 
                    }
                    preDateTime = time;
                }
            }
            if (resultEntityList.Count > 0)
            {
                // Per address, keeps the limit values and temperatures of the last alarm.
                resultEntityList = resultEntityList.GroupBy(item => item.DeviceAddress).Select(item => new ResultEntity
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

        /// <summary>
        /// 诊断室外机低电压启用
        /// </summary>
        /// <param name="oduInformationList">室外机信息列表</param>
        /// <param name="specialInformationList">特殊表信息列表</param>
        /// <returns>返回诊断结果</returns>
        public List<ResultEntity> CheckIfOduLowVoltageEnable(List<OduInformation> oduInformationList, List<SpecialInformation> specialInformationList)
        {
            // Flags outdoor units heating for at least 11 minutes while the measured Odu_vac is at
            // least half of a reference voltage and below 80% of it, with frequency limiting
            // status 1, 4 or 5. For protocol 0 it also applies the teMin/tes test.
            List<ResultEntity> resultEntityList = new List<ResultEntity>();
            int? cfVersion = specialInformationList.Where(specialInformation => specialInformation.Protocol_version.HasValue).Select(specialInformation => specialInformation.Protocol_version).LastOrDefault();
            IEnumerable<IGrouping<int?, OduInformation>> oduInformationGroupByOduInformationList = oduInformationList.GroupBy(oduInformation => oduInformation.OduAddress);
            foreach (IGrouping<int?, OduInformation> oduInformationGroup in oduInformationGroupByOduInformationList)
            {
                int deviceAddress = oduInformationGroup.Key ?? default(int);
                DateTime preDateTime = new DateTime();
                bool flag = false;
                double interval = 0;
                // The nominal-voltage code is the first non-null one among this address's rows,
                // and it is used for every row of the group.
                int? oduVoltage = oduInformationGroup.Where(item => item.Odu_nominal_voltage.HasValue).Select(item => item.Odu_nominal_voltage).FirstOrDefault();
                foreach (OduInformation oduInformation in oduInformationGroup)
                {
                    DateTime time = oduInformation.TimeStamp ?? default(DateTime);
                    int runMode = oduInformation.System_run_mode ?? default(int);
                    int acStatus = oduInformation.Compressor_start_signal ?? default(int);
                    int frequencyLimit = oduInformation.Odu_frequencyLimitingStatus ?? default(int);
                    double teMin = oduInformation.System_teMin ?? default(double);
                    double tes = oduInformation.System_tes ?? default(double);
                    double vac = oduInformation.Odu_vac ?? default(double);
                    bool tempCondition = true;
                    double voltageCondition = 0;
                    // Codes 0, 1 and 2 give 380, 220 and 480 divided by √3, about 219.4, 127.0 and
                    // 277.1. Code 3 gives 220. Any other or missing code leaves 0, and then vac ≥
                    // 0 and vac < 0 cannot both hold, so the unit is never flagged.
                    if (oduVoltage != null && oduVoltage == 0)
                    {
                        voltageCondition = 380 / Math.Sqrt(3);
                    }
                    else if (oduVoltage != null && oduVoltage == 1)
                    {
                        voltageCondition = 220 / Math.Sqrt(3);
                    }
                    else if (oduVoltage != null && oduVoltage == 2)
                    {
                        voltageCondition = 480 / Math.Sqrt(3);
                    }
                    else if (oduVoltage != null && oduVoltage == 3)
                    {
                        voltageCondition = 220;
                    }
                    if (flag)
                    {
                        interval += CalculationTimeDisparity(time, preDateTime);
                    }
                    else
                    {
                        interval = 0;
                    }
                    // The threshold here is 11 minutes, not the 21 used by the other duration
                    // checks.
                    if (interval >= 11)
                    {
                        ResultEntity resultEntity = new ResultEntity
                        {
                            AlarmStatus = true,
                            AlarmTime = preDateTime,
                            DeviceAddress = deviceAddress,
                            TeMin = oduInformationGroup.Where(item => item.TimeStamp.Equals(preDateTime)).FirstOrDefault().System_teMin,
                            Tes = oduInformationGroup.Where(item => item.TimeStamp.Equals(preDateTime)).FirstOrDefault().System_tes,
                        };
                        resultEntityList.Add(resultEntity);
                    }
                    if (cfVersion == 0)
                    {
                        tempCondition = (teMin - tes <= 3);
                    }
                    // Example: code 0 gives a window from about 109.7 up to but not including
                    // 175.5, so a reading of 160 passes and 180 fails. A missing reading counts as
                    // 0 and is below any non-zero window.
                    if (runMode == 3 && (cfVersion == 0 && acStatus == 7 || cfVersion == 1) && vac >= voltageCondition * 0.5 && vac < voltageCondition * 0.8 && tempCondition)
                    {
                        // The frequency status is tested only once the voltage, mode and
                        // temperature tests pass. Any status other than 1, 4 or 5 ends the run
                        // just as a failed outer test does.
                        if (frequencyLimit == 1 || frequencyLimit == 4 || frequencyLimit == 5)
                        {
                            flag = true;
                        }
                        else
                        {
                            flag = false;
                        }
                    }
                    else
                    {
                        flag = false;
                    }
                    preDateTime = time;
                }
            }
            if (resultEntityList.Count > 0)
            {
                // Per address, keeps the time and temperatures of the last alarm.
                resultEntityList = resultEntityList.GroupBy(item => item.DeviceAddress).Select(item => new ResultEntity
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

        /// <summary>
        /// 诊断室外机静音
        /// </summary>
        /// <param name="oduInformationList">室外机信息列表</param>
        /// <param name="iduInformationList">室内机信息列表</param>
        /// <param name="specialInformationList">特殊表信息列表</param>
        /// <returns>返回诊断结果</returns>
        public List<ResultEntity> CheckIfOduSilent(List<OduInformation> oduInformationList, List<IduInformation> iduInformationList, List<SpecialInformation> specialInformationList)
        {
            // Flags outdoor units heating for at least 21 minutes with an Odu_silent level from 2
            // to 14 inclusive, plus the protocol 0 temperature test. The silent level and
            // temperatures at the alarm row are recorded.
            List<ResultEntity> resultEntityList = new List<ResultEntity>();
            int? cfVersion = specialInformationList.Where(specialInformation => specialInformation.Protocol_version.HasValue).Select(specialInformation => specialInformation.Protocol_version).LastOrDefault();
            IEnumerable<IGrouping<int?, OduInformation>> oduInformationGroupByOduInformationList = oduInformationList.GroupBy(oduInformation => oduInformation.OduAddress);
            foreach (IGrouping<int?, OduInformation> oduInformationGroup in oduInformationGroupByOduInformationList)
            {
                // A null address becomes 0, as in the power-limit check.
                int deviceAddress = oduInformationGroup.Key ?? default(int);
                DateTime preDateTime = new DateTime();
                bool flag = false;
                double interval = 0;
                foreach (OduInformation oduInformation in oduInformationGroup)
                {
                    DateTime time = oduInformation.TimeStamp ?? default(DateTime);
                    int runMode = oduInformation.System_run_mode ?? default(int);
                    int acStatus = oduInformation.Compressor_start_signal ?? default(int);
                    double teMin = oduInformation.System_teMin ?? default(double);
                    double tes = oduInformation.System_tes ?? default(double);
                    int silent = oduInformation.Odu_silent ?? default(int);
                    bool tempCondition = true;
                    if (flag)
                    {
                        interval += CalculationTimeDisparity(time, preDateTime);
                    }
                    else
                    {
                        interval = 0;
                    }
                    // Detail values are taken from the first row whose timestamp equals the alarm
                    // time.
                    if (interval >= 21)
                    {
                        ResultEntity resultEntity = new ResultEntity
                        {
                            AlarmStatus = true,
                            AlarmTime = preDateTime,
                            DeviceAddress = deviceAddress,
                            OduSilent = oduInformationGroup.Where(item => item.TimeStamp.Equals(preDateTime)).FirstOrDefault().Odu_silent,
                            TeMin = oduInformationGroup.Where(item => item.TimeStamp.Equals(preDateTime)).FirstOrDefault().System_teMin,
                            Tes = oduInformationGroup.Where(item => item.TimeStamp.Equals(preDateTime)).FirstOrDefault().System_tes
                        };
                        resultEntityList.Add(resultEntity);
                    }
                    if (cfVersion == 0)
                    {
                        tempCondition = (teMin - tes <= 3);
                    }
                    // A silent level of 0, 1 or above 14, or a missing one read as 0, ends the
                    // run.
                    if (runMode == 3 && (cfVersion == 0 && acStatus == 7 || cfVersion == 1) && (silent >= 2  && silent <= 14) && tempCondition)
                    {
                        flag = true;
                    }
                    else
                    {
                        flag = false;
                    }
                    preDateTime = time;
                }
            }
            if (resultEntityList.Count > 0)
            {
                resultEntityList = resultEntityList.GroupBy(item => item.DeviceAddress).Select(item => new ResultEntity
                {
                    AlarmStatus = true,
                    DeviceAddress = item.Key,
                    AlarmTime = item.Last().AlarmTime,
                    OduSilent = item.Last().OduSilent,
                    TeMin = item.Last().TeMin,
                    Tes = item.Last().Tes
                }).ToList();
            }
            return resultEntityList;
        }

        /// <summary>
        /// 诊断室外机脏堵
        /// </summary>
        /// <param name="oduInformationList">室外机信息列表</param>
        /// <param name="specialInformationList">特殊表信息列表</param>
        /// <returns>返回诊断结果</returns>
        public List<ResultEntity> CheckIfOduDirtyBlocking(List<OduInformation> oduInformationList, List<SpecialInformation> specialInformationList)
        {
            // Uses two run timers instead of a single flag, both judged on the previous row. One
            // covers the state and blocking condition, the other the temperature gap. An alarm
            // needs both to reach 21 minutes at the same step, so the two conditions may start at
            // different times but must overlap for long enough.
            List<ResultEntity> resultEntityList = new List<ResultEntity>();
            int? cfVersion = specialInformationList.Where(specialInformation => specialInformation.Protocol_version.HasValue).Select(specialInformation => specialInformation.Protocol_version).LastOrDefault();
            // Protocol 1 returns an empty list straight away.
            if (cfVersion == 1)
            {
                return resultEntityList;
            }
            IEnumerable<IGrouping<int?, OduInformation>> oduInformationGroupByOduInformationList = oduInformationList.GroupBy(oduInformation => oduInformation.OduAddress);
            foreach (IGrouping<int?, OduInformation> oduInformationGroup in oduInformationGroupByOduInformationList)
            {
                int deviceAddress = oduInformationGroup.Key ?? default(int);
                DateTime preDateTime = new DateTime();
                // The pre fields hold the previous row's values. They start null, so the first row
                // of each address adds no time to either timer.
                int? preRunMode = null;
                int? preAcStatus = null;
                double? preTeMin = null;
                double? preTes = null;
                int? preBackup = null;
                int? preBlocking = null;
                double firstInterval = 0;
                double secondInterval = 0;
                foreach (OduInformation oduInformation in oduInformationGroup)
                {
                    DateTime time = oduInformation.TimeStamp ?? default(DateTime);
                    int runMode = oduInformation.System_run_mode ?? default(int);
                    int acStatus = oduInformation.Compressor_start_signal ?? default(int);
                    int backup = oduInformation.System_backup ?? default(int);
                    double teMin = oduInformation.System_teMin ?? default(double);
                    double tes = oduInformation.System_tes ?? default(double);
                    int blocking = oduInformation.Odu_blocking_situation ?? default(int);
                    // The previous row must show system mode 3, the compressor test, System_backup
                    // 0 and an Odu_blocking_situation from 2 to 10. Example: a blocking value of 1
                    // or 11 resets this timer, while 2 or 10 keeps it running.
                    if (preRunMode != null && preRunMode == 3 && (cfVersion == 0 && preAcStatus != null && preAcStatus == 7 || cfVersion == 1) && preBackup != null && preBackup == 0 && preBlocking != null && preBlocking > 1 && preBlocking <= 10)
                    {
                        firstInterval += CalculationTimeDisparity(time, preDateTime);
                    }
                    else
                    {
                        firstInterval = 0;
                    }
                    if (cfVersion == 0)
                    {
                        // Temperature timer: the previous row's System_teMin must be no more than
                        // 3 above System_tes. Missing temperatures were turned into 0 before being
                        // stored, so the null checks only matter on the first row.
                        if (preTeMin != null && preTes != null && (preTeMin - preTes) <= 3)
                        {
                            secondInterval += CalculationTimeDisparity(time, preDateTime);
                        }
                        else
                        {
                            secondInterval = 0;
                        }
                        // Example: rows every 10 minutes, with blocking holding from 10:00 and
                        // temperature from 10:10. The timers reach 30 and 20 at 10:30, then 40 and
                        // 30 at 10:40. That step raises the first alarm, dated 10:30.
                        if (firstInterval >= 21 && secondInterval >= 21)
                        {
                            ResultEntity resultEntity = new ResultEntity
                            {
                                AlarmStatus = true,
                                DeviceAddress = deviceAddress,
                                Blocking = preBlocking,
                                AlarmTime = preDateTime,
                                TeMin = preTeMin,
                                Tes = preTes,
                            };
                            // Alarm fields come from the stored previous-row values, so no lookup
                            // by timestamp is needed here.
                            resultEntityList.Add(resultEntity);
                        }
                    }
                    else
                    {
                        if (firstInterval >= 21)
                        {
                            ResultEntity resultEntity = new ResultEntity
                            {
                                AlarmStatus = true,
                                DeviceAddress = deviceAddress,
                                Blocking = preBlocking,
                                AlarmTime = preDateTime,
                                TeMin = preTeMin,
                                Tes = preTes,
                            };
                            resultEntityList.Add(resultEntity);
                        }
                    }
                    // The current values are stored only after both timers and the alarm test, so
                    // those always see the previous row.
                    preRunMode = runMode;
                    preAcStatus = acStatus;
                    preTeMin = teMin;
                    preTes = tes;
                    preBackup = backup;
                    preBlocking = blocking;
                    preDateTime = time;
                }
            }
            if (resultEntityList.Count > 0)
            {
                // Per address, keeps the blocking value, time and temperatures of the last alarm.
                resultEntityList = resultEntityList.GroupBy(item => item.DeviceAddress).Select(item => new ResultEntity
                {
                    AlarmStatus = true,
                    DeviceAddress = item.Key,
                    Blocking = item.Last().Blocking,
                    AlarmTime = item.Last().AlarmTime,
                    TeMin = item.Last().TeMin,
                    Tes = item.Last().Tes
                }).ToList();
            }
            return resultEntityList;
        }

        /// <summary>
        /// 诊断室外机故障
        /// </summary>
        /// <param name="oduInformationList">室外机信息列表</param>
        /// <param name="iduInformationList">室内机信息列表</param>
        /// <param name="specialInformationList">特殊表信息列表</param>
        /// <returns>返回诊断结果</returns>
        public List<ResultEntity> CheckIfOduHaveFault(List<OduInformation> oduInformationList, List<IduInformation> iduInformationList, List<SpecialInformation> specialInformationList)
        {
            List<ResultEntity> resultEntityList = new List<ResultEntity>();
            // There is no duration test here: every matching row becomes a record. A row needs
            // both compressor speeds equal to 0 and a fault text of two or more characters. The
            // text must not contain U or d (case-sensitive) and must not be exactly 0.0, C26 or
            // C21. A null speed compares unequal to 0, so that row is skipped. Example: C21 is
            // dropped but C210 is kept, because those three texts are matched whole.
            resultEntityList = oduInformationList.Where(item => item.Odu_compressor1_speed == 0 && item.Odu_compressor2_speed == 0 && item.Odu_fault != null && item.Odu_fault.Length > 1 && !item.Odu_fault.Contains("U") && !item.Odu_fault.Contains("d") && !item.Odu_fault.Equals("0.0") && !item.Odu_fault.Equals("C26") && !item.Odu_fault.Equals("C21")).Select(item => new ResultEntity { AlarmStatus = true, AlarmTime = item.TimeStamp, DeviceAddress = item.OduAddress, OduFault = item.Odu_fault }).ToList();
            if (resultEntityList.Count > 0)
            {
                // Reduced to the last matching row per outdoor address, including a null address.
                resultEntityList = resultEntityList.GroupBy(item => item.DeviceAddress).Select(item => new ResultEntity
                {
                    AlarmStatus = true,
                    DeviceAddress = item.Key,
                    AlarmTime = item.Last().AlarmTime,
                    OduFault = item.Last().OduFault,
                }).ToList();
            }
            return resultEntityList;
        }

        /// <summary>
        /// 诊断室内机故障
        /// </summary>
        /// <param name="oduInformationList">室外机信息列表</param>
        /// <param name="iduInformationList">室内机信息列表</param>
        /// <param name="specialInformationList">特殊表信息列表</param>
        /// <returns>返回诊断结果</returns>
        public List<ResultEntity> CheckIfIduHaveFault(List<OduInformation> oduInformationList, List<IduInformation> iduInformationList, List<SpecialInformation> specialInformationList)
        {
            List<ResultEntity> resultEntityList = new List<ResultEntity>();
            int? cfVersion = specialInformationList.Where(specialInformation => specialInformation.Protocol_version.HasValue).Select(specialInformation => specialInformation.Protocol_version).LastOrDefault();
            if (cfVersion == 0)
            {
                // Protocol 0 keeps rows with an address and a fault text longer than one
                // character. It drops texts that are exactly 0.0 or A91, or that contain U or d.
                resultEntityList = iduInformationList.Where(item => item.IduAddress != null && item.Idu_fault.Length > 1 && !item.Idu_fault.Equals("0.0") && !item.Idu_fault.Contains("U") && !item.Idu_fault.Contains("d") && !item.Idu_fault.Equals("A91")).Select(item => new ResultEntity { AlarmStatus = true, AlarmTime = item.TimeStamp, DeviceAddress = item.IduAddress, IduFault = item.Idu_fault }).ToList();
            }
            if (cfVersion == 1)
            {
                // Protocol 1 instead drops texts containing ED or E0, and keeps the A91, U and d
                // codes. With no protocol version neither branch runs, and the list stays empty.
                resultEntityList = iduInformationList.Where(item => item.IduAddress != null && item.Idu_fault.Length > 1 && !item.Idu_fault.Equals("0.0") && !item.Idu_fault.Contains("ED") && !item.Idu_fault.Contains("E0")).Select(item => new ResultEntity { AlarmStatus = true, AlarmTime = item.TimeStamp, DeviceAddress = item.IduAddress, IduFault = item.Idu_fault }).ToList();
            }
            if (resultEntityList.Count > 0)
            {
                // Reduced to the last matching row per indoor address.
                resultEntityList = resultEntityList.GroupBy(item => item.DeviceAddress).Select(item => new ResultEntity
                {
                    AlarmStatus = true,
                    DeviceAddress = item.Key,
                    AlarmTime = item.Last().AlarmTime,
                    IduFault = item.Last().IduFault,
                }).ToList();
            }
            return resultEntityList;
        }

        /// <summary>
        /// 诊断室内机运行经济
        /// </summary>
        /// <param name="iduInformationList">室内机信息列表</param>
        /// <param name="specialInformationList">特殊表信息列表</param>
        /// <returns>返回诊断结果</returns>
        public List<ResultEntity> CheckIfIduRunEco(List<IduInformation> iduInformationList, List<SpecialInformation> specialInformationList)
        {
            // Flags indoor addresses reporting IsEco 1 for at least 21 minutes while the system
            // heats in mode 3 with the compressor test met. Rows without an address are grouped
            // under null.
            List<ResultEntity> resultEntityList = new List<ResultEntity>();
            int? cfVersion = specialInformationList.Where(specialInformation => specialInformation.Protocol_version.HasValue).Select(specialInformation => specialInformation.Protocol_version).LastOrDefault();
            IEnumerable<IGrouping<int?, IduInformation>> iduInformationGroupByIduInformationList = iduInformationList.GroupBy(iduInformation => iduInformation.IduAddress);
            foreach (IGrouping<int?, IduInformation> iduInformationGroup in iduInformationGroupByIduInformationList)
            {
                int? deviceAddress = iduInformationGroup.Key;
                DateTime preDateTime = new DateTime();
                bool flag = false;
                double interval = 0;
                foreach (IduInformation iduInformation in iduInformationGroup)
                {
                    DateTime time = iduInformation.TimeStamp ?? default(DateTime);
                    int runMode = iduInformation.System_run_mode ?? default(int);
                    int acStatus = iduInformation.Compressor_start_signal ?? default(int);
                    int eco = iduInformation.IsEco ?? default(int);
                    if (flag)
                    {
                        interval += CalculationTimeDisparity(time, preDateTime);
                    }
                    else
                    {
                        interval = 0;
                    }
                    // Dated at the previous row, as in the other duration checks.
                    if (interval >= 21)
                    {
                        ResultEntity resultEntity = new ResultEntity
                        {
                            AlarmStatus = true,
                            AlarmTime = preDateTime,
                            DeviceAddress = deviceAddress
                        };
                        resultEntityList.Add(resultEntity);
                    }
                    // A missing IsEco reads as 0, which ends the run.
                    if (runMode == 3 && (cfVersion == 0 && acStatus == 7 || cfVersion == 1) && eco == 1)
                    {
                        flag = true;
                    }
                    else
                    {
                        flag = false;
                    }
                    preDateTime = time;
                }
            }
            if (resultEntityList.Count > 0)
            {
                // Reduced to the last alarm time per address.
                resultEntityList = resultEntityList.GroupBy(item => item.DeviceAddress).Select(item => new ResultEntity
                {
                    AlarmStatus = true,
                    DeviceAddress = item.Key,
                    AlarmTime = item.Last().AlarmTime,
                }).ToList();
            }
            return resultEntityList;
        }

        private double CalculationTimeDisparity(DateTime dateStart, DateTime dateEnd)
        {
            // Returns the absolute gap between the two times in minutes, so the argument order
            // does not matter. Example: 10:00 and 10:07:30 give 7.5 either way. Only the ticks are
            // compared, so DateTimeKind is ignored.
            TimeSpan start = new TimeSpan(dateStart.Ticks);
            TimeSpan end = new TimeSpan(dateEnd.Ticks);
            // Duration() makes the gap non-negative, so rows out of time order still add a
            // positive amount to a run.
            TimeSpan gap = start.Subtract(end).Duration();
            return gap.TotalMinutes;
        }
    }
}
