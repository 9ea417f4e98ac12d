/*
 * Detects indoor-unit temperature-sensor anomalies during cooling for three sensors, scanning the
 * samples of each indoor-unit address in list order. For every sample, a set of cooling-mode gates
 * and a sensor condition give a verdict. That verdict carries into the next sample, so the gap
 * between two samples counts only when the earlier one was anomalous. Anomalous time is summed
 * with CalculationTimeDisparity and reset by any non-anomalous or ungated sample; once the sum
 * reaches 11, an alarm is recorded with the earlier sample's time and readings. Each check finally
 * keeps one alarm per device, the last one recorded.
 */
using diagnosis_analysis.model;
using System;
using System.Collections.Generic;
using System.Linq;

namespace diagnosis_analysis.service
{
    /// <summary>
    /// 制冷量不足
    /// </summary>
    public partial class InsufficientCoolingCapacityDiagnosisServiceImplV2
    {
        #region 空调室温温度异常
        /// <summary>
        /// OU：室内室外机组
        /// IDU_T1_Excption 室温传感器异常
        /// </summary>
        /// <param name="iduInformationList"></param>
        /// <param name="specialInformationList"></param>
        /// <returns></returns>
        public List<ResultEntity> CheckIfIduT1SensorExcption(List<IduInformation> iduInformationList, List<SpecialInformation> specialInformationList)
        {
            // Holds one alarm per qualifying sample during the scan; at the end it is replaced by
            // one alarm per device.
            List<ResultEntity> result = new List<ResultEntity>();
            // Records without an address are dropped. GroupBy keeps input order inside each group,
            // and the scan below treats that order as time order.
            var iduGroup = iduInformationList.Where(iduInformation =>
                     iduInformation.IduAddress != null)
                .GroupBy(iduInformation => iduInformation.IduAddress);
            foreach (var g in iduGroup)
            {
                // State is kept per device: the previous sample's time, whether that sample was
                // anomalous, and the running length of the current anomalous stretch. All three
                // restart for each address.
                DateTime? preDateTime = null;
                var isExcption = false;
                var maxT2abT2bCoolingTime = 0.0;
                foreach (
                    var iduInformation in g
                        .ToList()
                )
                {
                    // Missing values fall back to defaults: a null time becomes DateTime.MinValue,
                    // null integer flags become 0 and null temperatures become 0.0, so a sample
                    // with absent fields is judged on those zeros.
                    DateTime currentTime = iduInformation.TimeStamp ?? default(DateTime);
                    int systemRunModeStatus = iduInformation.System_run_mode ?? default(int);
                    int compressorStartSignal = iduInformation.Compressor_start_signal ?? default(int);
                    int idu_onoff = iduInformation.Idu_onoff ?? default(int);
                    int iduRunMode = iduInformation.Idu_run_mode ?? default(int);
                    int iduNeedPower = iduInformation.Idu_need_power ?? default(int);
                    double t1 = iduInformation.Indoor_temp_t1 ?? default(double);
                    double t2a = iduInformation.Indoor_temp_t2a ?? default(double);
                    double t2b = iduInformation.Indoor_temp_t2b ?? default(double);

                    // isExcption still holds the previous sample's verdict here, so the gap to the
                    // current sample is added only when the previous one was anomalous.
                    // preDateTime is set whenever the flag is true, because the flag is raised
                    // only in an iteration that ends by storing the time.
                    if (isExcption)
                    {
                        maxT2abT2bCoolingTime += CalculationTimeDisparity(currentTime, (DateTime)preDateTime);
                    }
                    else
                    {
                        // Any non-anomalous sample resets the sum, so only unbroken anomalous
                        // stretches can reach the threshold.
                        maxT2abT2bCoolingTime = 0;
                    }
                    bool isDataUnUseabe = deviceDataAvailableTimeGroup.Select(s => s.TimeStamp).Contains(preDateTime);

                    // Example with gaps of 5 between anomalous samples s0 to s3: s1 sums 5, s2
                    // sums 10 and s3 sums 15, which reaches 11 and raises an alarm at s2's time.
                    // Each further anomalous step, and the first non-anomalous sample after the
                    // run, adds another alarm.
                    if (maxT2abT2bCoolingTime >= 11)
                    {
                        // Readings come from the first record in the group whose timestamp equals
                        // the previous sample's time, not from the current record.
                        ResultEntity info = new ResultEntity()
                        {
                            AlarmStatus = true,
                            AlarmTime = preDateTime,
                            DeviceAddress = iduInformation.IduAddress,
                            T1 = g.Where(item => item.TimeStamp.Equals(preDateTime)).FirstOrDefault().Indoor_temp_t1,
                            T2a = g.Where(item => item.TimeStamp.Equals(preDateTime)).FirstOrDefault().Indoor_temp_t2a,
                            T2b = g.Where(item => item.TimeStamp.Equals(preDateTime)).FirstOrDefault().Indoor_temp_t2b
                        };
                        result.Add(info);
                    }
                    // The verdict is cleared before the gates, so a sample that fails any gate
                    // counts as non-anomalous and ends a stretch.
                    isExcption = false;
                    // All four gates must hold: system cooling or sleep cooling, compressor
                    // started, the indoor unit in cool or dry mode, and the unit both on and
                    // demanding power.
                    if (systemRunModeStatus == (int)SYSTEM_RUN_MODE.SYS_COOLING
                                   || systemRunModeStatus == (int)SYSTEM_RUN_MODE.SYS_SLEEP_COOLING)
                        if (compressorStartSignal == (int)COMPRESSOR_START_SIGNAL.COMPRESSORSTART)
                            if (iduRunMode == (int)IDU_RUN_MODE.RUNMODE_COOL || iduRunMode == (int)IDU_RUN_MODE.RUNMODE_DRY)
                                if (idu_onoff == (int)ON.ON && iduNeedPower == (int)ON.ON)
                                {
                                    //2.4室温传感器异常（室温传感器显示不准，潜在故障）(IDU_T1_Excption)
                                    if ((t1 > 50 || t1 < 0) ||
                                        ((t2a - t1) >= 3 && (t2b - t1) >= 3 && ((t2a - t2b) < 8 && t2a < 20 && t2b < 20)))
                                    {
                                        // Raised when t1 lies outside 0 to 50, or when both coil
                                        // readings sit at least 3 above t1 while differing by less
                                        // than 8 and each staying below 20. For example, t1 15,
                                        // t2a 19 and t2b 18.5 give differences of 4 and 3.5 and a
                                        // spread of 0.5, so the sample is anomalous.
                                        isExcption = true;
                                    }
                                    else
                                    {
                                        isExcption = false;
                                    }
                                }
                    // The previous time advances on every sample, gated or not, so the next gap is
                    // always measured from the immediately preceding record.
                    preDateTime = currentTime;
                }
            }
            // Grouping keeps devices in order of their first alarm, and Last picks the latest
            // alarm recorded for each device, so its time and readings come from that alarm.
            if (result.Count > 0)
            {
                result = result.GroupBy(g => g.DeviceAddress).Select(item => new ResultEntity()
                {
                    AlarmStatus = true,
                    DeviceAddress = item.Key,
                    AlarmTime = item.Last().AlarmTime,
                    T1 = item.Last().T1,
                    T2a = item.Last().T2a,
                    T2b = item.Last().T2b


                }).ToList();
            }
            // Empty when no device built up 11 of anomalous time; otherwise holds one entry per
            // alarming address.
            return result;
        }

        /// <summary>
        /// OU：室内室外机组
        /// IDU_T2a_Excption 内风盘管传感器T2aT传感器异常
        /// </summary>
        /// <param name="iduInformationList"></param>
        /// <param name="specialInformationList"></param>
        /// <returns></returns>
        public List<ResultEntity> CheckIfIduT2aSensorExcption(List<OduInformation> oduInformationList, List<IduInformation> iduInformationList, List<SpecialInformation> specialInformationList)
        {
            // Runs the same per-device scan as the T1 check, with its own condition and an extra
            // TeMin reading in each alarm.
            List<ResultEntity> result = new List<ResultEntity>();
            var iduGroup = iduInformationList.Where(iduInformation =>
                     iduInformation.IduAddress != null)
                .GroupBy(iduInformation => iduInformation.IduAddress);
            foreach (var g in iduGroup)
            {
                DateTime? preDateTime = null;
                var isExcption = false;
                var maxT2abT2bCoolingTime = 0.0;
                foreach (
                    var iduInformation in g
                        .ToList()
                )
                {
                    DateTime currentTime = iduInformation.TimeStamp ?? default(DateTime);
                    int systemRunModeStatus = iduInformation.System_run_mode ?? default(int);
                    int compressorStartSignal = iduInformation.Compressor_start_signal ?? default(int);
                    int idu_onoff = iduInformation.Idu_onoff ?? default(int);
                    int iduRunMode = iduInformation.Idu_run_mode ?? default(int);
                    int iduNeedPower = iduInformation.Idu_need_power ?? default(int);
                    double t1 = iduInformation.Indoor_temp_t1 ?? default(double);
                    double controller_temp_t1 = iduInformation.Controller_temp_t1 ?? default(double);
                    double t2a = iduInformation.Indoor_temp_t2a ?? default(double);
                    double t2b = iduInformation.Indoor_temp_t2b ?? default(double);
                    // TeMin and TcMax come from the indoor record's System_ fields; only T4 is
                    // read from the outdoor list.
                    double system_teMin = iduInformation.System_teMin ?? default(double);
                    double odu_tcMax = iduInformation.System_tcMax ?? default(double);
                    // The outdoor T4 is matched by exact timestamp, and the last of several
                    // matching records wins. With no match or a null T4 it is 0, which makes the
                    // TcMax minus T4 test pass whenever TcMax is at least 5.
                    var odu_t4 = oduInformationList.Where(item => item.TimeStamp.Equals(currentTime)).Select(item => item.Odu_t4).LastOrDefault() ?? default(double);
                    // Stretch bookkeeping matches the T1 check: the previous verdict decides
                    // whether this gap is added or the sum is reset.
                    if (isExcption)
                    {
                        maxT2abT2bCoolingTime += CalculationTimeDisparity(currentTime, (DateTime)preDateTime);
                    }
                    else
                    {
                        maxT2abT2bCoolingTime = 0;
                    }
                    bool isDataUnUseabe = deviceDataAvailableTimeGroup.Select(s => s.TimeStamp).Contains(preDateTime);

                    // Uses the same threshold of 11 as the T1 check; the alarm also carries TeMin
                    // from the previous sample's record.
                    if (maxT2abT2bCoolingTime >= 11)
                    {
                        ResultEntity info = new ResultEntity()
                        {
                            AlarmStatus = true,
                            AlarmTime = preDateTime,
                            DeviceAddress = iduInformation.IduAddress,
                            T1 = g.Where(item => item.TimeStamp.Equals(preDateTime)).FirstOrDefault().Indoor_temp_t1,
                            T2a = g.Where(item => item.TimeStamp.Equals(preDateTime)).FirstOrDefault().Indoor_temp_t2a,
                            T2b = g.Where(item => item.TimeStamp.Equals(preDateTime)).FirstOrDefault().Indoor_temp_t2b,
                            TeMin = g.Where(item => item.TimeStamp.Equals(preDateTime)).FirstOrDefault().System_teMin
                        };
                        result.Add(info);
                    }
                    //3.2 T2a传感器异常(IDU_T2a_Excption)
                    isExcption = false;
                    // Applies the same four cooling gates as the T1 check.
                    if (systemRunModeStatus == (int)SYSTEM_RUN_MODE.SYS_COOLING
                               || systemRunModeStatus == (int)SYSTEM_RUN_MODE.SYS_SLEEP_COOLING)
                        if (compressorStartSignal == (int)COMPRESSOR_START_SIGNAL.COMPRESSORSTART)
                            if (iduRunMode == (int)IDU_RUN_MODE.RUNMODE_COOL || iduRunMode == (int)IDU_RUN_MODE.RUNMODE_DRY)
                                if (idu_onoff == (int)ON.ON && iduNeedPower == (int)ON.ON)
                                {
                                    // Anomalous in either of two cases. In the first, t2a sits at
                                    // least 3 above t1 while t2b does not, t1 is no more than 5
                                    // below Controller_temp_t1, and TcMax exceeds T4 by at least
                                    // 5. In the second, t2a sits at least 3 below TeMin while t2b
                                    // does not.
                                    if (((t2a >= t1 + 3) && (t2b < t1 + 3) && (t1 >= controller_temp_t1 - 5) && (odu_tcMax - odu_t4 >= 5))
                                        || (t2a <= system_teMin - 3 && t2b > system_teMin - 3))
                                    {
                                        // Example: t1 26, t2a 30, t2b 12, controller 25, TcMax 45
                                        // and T4 35 meet the first branch (30 ≥ 29, 12 < 29, 26 ≥
                                        // 20, 10 ≥ 5). TeMin 5, t2a 1 and t2b 6 meet the second (1
                                        // ≤ 2, 6 > 2).
                                        isExcption = true;
                                    }
                                    else
                                    {
                                        isExcption = false;
                                    }
                                }
                    // Advances on every sample so the next gap is measured from this record.
                    preDateTime = currentTime;
                }
            }
            // Collapses to one alarm per device as in the T1 check, keeping TeMin from the latest
            // alarm too.
            if (result.Count > 0)
            {
                result = result.GroupBy(g => g.DeviceAddress).Select(item => new ResultEntity()
                {
                    AlarmStatus = true,
                    DeviceAddress = item.Key,
                    AlarmTime = item.Last().AlarmTime,
                    T1 = item.Last().T1,
                    T2a = item.Last().T2a,
                    T2b = item.Last().T2b,
                    TeMin = item.Last().TeMin
                }).ToList();
            }
            return result;
        }

        /// <summary>
        /// OU：室内室外机组
        /// IDU_T2_Excption 内风盘管传感器T2T传感器异常
        /// </summary>
        /// <param name="iduInformationList"></param>
        /// <param name="specialInformationList"></param>
        /// <returns></returns>
        public List<ResultEntity> CheckIfIduT2SensorExcption(List<IduInformation> iduInformationList, List<SpecialInformation> specialInformationList)
        {
            // Runs the same per-device scan again, testing t2 against t1 and TeMin with t2a as the
            // comparison coil.
            List<ResultEntity> result = new List<ResultEntity>();
            var iduGroup = iduInformationList.Where(iduInformation =>
                     iduInformation.IduAddress != null)
                .GroupBy(iduInformation => iduInformation.IduAddress);
            foreach (var g in iduGroup)
            {
                DateTime? preDateTime = null;
                var isExcption = false;
                var maxT2abT2bCoolingTime = 0.0;
                foreach (
                    var iduInformation in g
                        .ToList()
                )
                {
                    DateTime currentTime = iduInformation.TimeStamp ?? default(DateTime);
                    int systemRunModeStatus = iduInformation.System_run_mode ?? default(int);
                    int compressorStartSignal = iduInformation.Compressor_start_signal ?? default(int);
                    int idu_onoff = iduInformation.Idu_onoff ?? default(int);
                    int iduRunMode = iduInformation.Idu_run_mode ?? default(int);
                    int iduNeedPower = iduInformation.Idu_need_power ?? default(int);
                    double controller_temp_t1 = iduInformation.Controller_temp_t1 ?? default(double);
                    double t1 = iduInformation.Indoor_temp_t1 ?? default(double);
                    double t2 = iduInformation.Indoor_temp_t2 ?? default(double);
                    double t2a = iduInformation.Indoor_temp_t2a ?? default(double);
                    // t2b feeds only the alarm readings; the condition below compares t2 with t2a.
                    double t2b = iduInformation.Indoor_temp_t2b ?? default(double);
                    double system_teMin = iduInformation.System_teMin ?? default(double);
                    // The previous verdict decides whether this gap extends the stretch or resets
                    // it, as in the other checks.
                    if (isExcption)
                    {
                        maxT2abT2bCoolingTime += CalculationTimeDisparity(currentTime, (DateTime)preDateTime);
                    }
                    else
                    {
                        maxT2abT2bCoolingTime = 0;
                    }
                    bool isDataUnUseabe = deviceDataAvailableTimeGroup.Select(s => s.TimeStamp).Contains(preDateTime);

                    // The alarm carries T2 as well as T1, T2a, T2b and TeMin, all taken from the
                    // previous sample's record.
                    if (maxT2abT2bCoolingTime >= 11)
                    {
                        ResultEntity info = new ResultEntity()
                        {
                            AlarmStatus = true,
                            AlarmTime = preDateTime,
                            DeviceAddress = iduInformation.IduAddress,
                            T1 = g.Where(item => item.TimeStamp.Equals(preDateTime)).FirstOrDefault().Indoor_temp_t1,
                            T2 = g.Where(item => item.TimeStamp.Equals(preDateTime)).FirstOrDefault().Indoor_temp_t2,
                            T2a = g.Where(item => item.TimeStamp.Equals(preDateTime)).FirstOrDefault().Indoor_temp_t2a,
                            T2b = g.Where(item => item.TimeStamp.Equals(preDateTime)).FirstOrDefault().Indoor_temp_t2b,
                            TeMin = g.Where(item => item.TimeStamp.Equals(preDateTime)).FirstOrDefault().System_teMin
                        };
                        result.Add(info);
                    }
                    //3.2 T2传感器异常(IDU_T2_Excption)
                    isExcption = false;
                    if (systemRunModeStatus == (int)SYSTEM_RUN_MODE.SYS_COOLING
                               || systemRunModeStatus == (int)SYSTEM_RUN_MODE.SYS_SLEEP_COOLING)
                        if (compressorStartSignal == (int)COMPRESSOR_START_SIGNAL.COMPRESSORSTART)
                            if (iduRunMode == (int)IDU_RUN_MODE.RUNMODE_COOL || iduRunMode == (int)IDU_RUN_MODE.RUNMODE_DRY)
                                if (idu_onoff== (int)ON.ON && iduNeedPower == (int)ON.ON)
                                {
                                    // Anomalous when t2 is at least 3 above t1 while t2a is not
                                    // and t1 is no more than 5 below Controller_temp_t1, or when
                                    // t2 is at least 3 below TeMin while t2a is not. Unlike the
                                    // T2a check, there is no outdoor T4 test. For example, t1 24,
                                    // t2 28, t2a 10 and controller 22 give 28 ≥ 27, 10 < 27 and 24
                                    // ≥ 17, so the sample is anomalous.
                                    if (((t2 >= t1 + 3) && (t2a < t1 + 3) && (t1 >= controller_temp_t1 - 5))
                                        || (t2 <= system_teMin - 3 && t2a > system_teMin - 3))
                                    {
                                        isExcption = true;
                                    }
                                    else
                                    {
                                        isExcption = false;
                                    }
                                }
                    // Advances on every sample, gated or not.
                    preDateTime = currentTime;
                }
            }
            if (result.Count > 0)
            {
                // Keeps one alarm per device, the latest recorded, now including T2.
                result = result.GroupBy(g => g.DeviceAddress).Select(item => new ResultEntity()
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
            // Empty when no device built up 11 of anomalous time.
            return result;
        }  
        #endregion
        
    }
}
