/*
 * Scans each indoor unit's records in list order and times two states: compressor running, and a
 * set of indoor cooling-shortfall conditions. An alarm record is raised once the compressor state
 * has built up 21 or more minutes and the indoor state 11 or more. The system must also have no
 * backup, the refrigerant alarm fields must allow it, and outdoor TeMin must stay within 3 over
 * the next 11 minutes. Each flag is set at the end of one record and decides whether the interval
 * up to the next record counts, so conditions are judged one record late. Alarms survive only if
 * the count of distinct alarmed addresses equals the count of distinct addresses in the
 * special-mode list; they are then collapsed to the latest per address. The shared fields
 * systemMultipleRefrigerant and systemLacksrRefrigerant are read here.
 */
using diagnosis_analysis.model;
using diagnosis_analysis.util;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;

namespace diagnosis_analysis.service
{
    /// <summary>
    /// 制冷能力不足诊断v2实现类
    /// </summary>
    public partial class InsufficientCoolingCapacityDiagnosisServiceImplV2
    {
        /// <summary>
        /// 1、按IDU地址分组
        /// IduAddress: 室内机地址
        /// 2、查看IDU的运行模式是 制冷（2） 送风（6）
        /// Idu_run_mode: 运行模式
        /// 3、查看IDU的工况是 开机状态（1）  需要冷量（1）
        /// Idu_onoff: 开关机状态、Idu_need_power: 需要冷量
        /// 4、对比室内侧温度Min(T1, 控制T1)和设定温度 Idu_set_temp
        /// Indoor_temp_t1: 回风温度、Controller_temp_t1: 控制T1温度
        /// 5、压缩机运行时间达到21分钟且IDU条件持续达到11分钟，则证明系统制冷能力不足
        /// </summary>
        /// <param name="oduInformationList">室外机数据</param>
        /// <param name="iduInformationList">室内机数据</param>
        /// <param name="specialInformationList">特殊模式数据</param>
        /// <returns>诊断结果</returns>
        public List<ResultEntity> CheckIfAllIduLossPressure(List<OduInformation> oduInformationList, List<IduInformation> iduInformationList, List<SpecialInformation> specialInformationList)
        {
            Console.WriteLine("Enter CheckIfAllIduLossPressure diagnosis analysis.");
            List<ResultEntity> diagnosisData = new List<ResultEntity>();
            Console.WriteLine("systemLacksrRefrigerant is" + JsonUtil.ToJson(systemLacksrRefrigerant));


            #region 计算时间
            // 按照 IDU 地址进行分组
            var groupedIDUs = iduInformationList.Where(iduInformation => iduInformation.IduAddress != null).GroupBy(iduInformation => iduInformation.IduAddress);
            // Records are processed in the order they arrive with no sorting, so timing relies on
            // each address's records being supplied in time order.
            foreach (var idu in groupedIDUs)
            {
                var iduAdress = idu.Key;
                // preDateTime holds the previous record's time; on the first record it is
                // DateTime's default, but both flags start false so nothing accumulates from it.
                var preDateTime = default(DateTime);
                // flag1 and minutes1 track the compressor state, and flag2 and minutes2 track the
                // indoor shortfall state; each flag reflects the previous record, not the current
                // one.
                bool flag1 = false;
                double minutes1 = 0;
                bool flag2 = false;

                double minutes2 = 0;
                foreach (var curIdu in idu)
                {
                    // Missing values become 0, so a missing run mode or on/off signal fails its
                    // check, while a missing System_backup reads as 0 and passes the no-backup
                    // check.
                    var currentTime = curIdu.TimeStamp.GetValueOrDefault();
                    int systemRunMode = curIdu.System_run_mode.GetValueOrDefault();
                    int compressorStartSignal = curIdu.Compressor_start_signal.GetValueOrDefault();

                    int iduStartSignal = curIdu.Idu_onoff.GetValueOrDefault();
                    int iduRunMode = curIdu.Idu_run_mode.GetValueOrDefault();
                    int iduNeedPower = curIdu.Idu_need_power.GetValueOrDefault();
                    double indoorTempT1 = curIdu.Indoor_temp_t1.GetValueOrDefault();
                    double controllerTempT1 = curIdu.Controller_temp_t1.GetValueOrDefault();
                    double indoorSh = curIdu.Indoor_sh.GetValueOrDefault();

                    double systemTeMin = curIdu.System_teMin.GetValueOrDefault();
                    double indoorTempT2a = curIdu.Indoor_temp_t2a.GetValueOrDefault();
                    double indoorTempT2b = curIdu.Indoor_temp_t2b.GetValueOrDefault();
                    int systemBackup = curIdu.System_backup.GetValueOrDefault();
                    double idu_set_temp = curIdu.Idu_set_temp.GetValueOrDefault();
                    int systemSpecialMode = curIdu.System_special_mode.GetValueOrDefault();
                    double electronicEx = curIdu.Electronic_ex.GetValueOrDefault();

                    // 查询11分钟内室外机System_teMin数据
                    var min_TemperaturesList = oduInformationList.AsParallel().Where(w => w.TimeStamp >= currentTime && w.TimeStamp <= currentTime.AddMinutes(11))
                     .Select(s => s.System_teMin.GetValueOrDefault()).ToList();
                    var min_Temperature_TemperaturesList = oduInformationList.AsParallel().Where(w => w.TimeStamp >= currentTime && w.TimeStamp <= currentTime.AddMinutes(11))
                     .Select(s => s.System_teMin.GetValueOrDefault()).ToList();

                    // 压缩机运行条件满足时累计时间
                    if (flag1)
                    {
                        // The interval since the previous record counts only if the compressor
                        // condition held at that previous record; one failing record resets the
                        // total to zero.
                        minutes1 += CalculationTimeDisparity(currentTime, preDateTime);
                    }
                    else
                    {
                        minutes1 = 0;
                    }

                    // IDU条件满足时累计时间
                    if (flag2)
                    {
                        // The indoor conditions use the same lagged accumulation, and any break
                        // resets minutes2 to zero.
                        minutes2 += CalculationTimeDisparity(currentTime, preDateTime);
                    }
                    else
                    {
                        minutes2 = 0;
                    }


                    var timeStampFlag = deviceDataAvailableTimeGroup.Select(s => s.TimeStamp).Contains(preDateTime);

                    // 压缩机运行时间达到21分钟、系统无备份、冷媒状态满足，且11分钟内TeMin变化小于3℃
                    if (minutes1 >= 21 && systemBackup == 0 && (systemMultipleRefrigerant.AlarmStatus.GetValueOrDefault() || !systemMultipleRefrigerant.AlarmStatus.HasValue && !systemLacksrRefrigerant.AlarmStatus.HasValue)
                        && (min_TemperaturesList.Count > 0 && min_Temperature_TemperaturesList.Count > 0 && (min_TemperaturesList.Max() - min_Temperature_TemperaturesList.Min()) < 3))
                    {
                        // The refrigerant test above passes when the multiple-refrigerant alarm is
                        // true, or when neither refrigerant result has an alarm status at all.
                        if (minutes2 >= 11)
                        {
                            // IDU条件持续达到11分钟
                            ResultEntity resultEntity = new ResultEntity();
                            resultEntity.AlarmStatus = true;
                            // The alarm is stamped with the previous record's time, because that
                            // is where the accumulated minutes end.
                            resultEntity.AlarmTime = preDateTime;
                            resultEntity.DeviceAddress = iduAdress;
                            // Sensor values are copied from this address's record whose timestamp
                            // equals preDateTime, i.e. the record before the current one.
                            resultEntity.T1 = idu.Where(item => item.TimeStamp.Equals(preDateTime)).FirstOrDefault().Indoor_temp_t1;
                            resultEntity.Ts = idu.Where((item => item.TimeStamp.Equals(preDateTime))).FirstOrDefault().Idu_set_temp;
                            resultEntity.ControlT1 = idu.Where((item => item.TimeStamp.Equals(preDateTime))).FirstOrDefault().Controller_temp_t1;
                            resultEntity.T2a = idu.Where((item => item.TimeStamp.Equals(preDateTime))).FirstOrDefault().Indoor_temp_t2a;
                            resultEntity.T2b = idu.Where((item => item.TimeStamp.Equals(preDateTime))).FirstOrDefault().Indoor_temp_t2b;
                            resultEntity.TeMin = idu.Where((item => item.TimeStamp.Equals(preDateTime))).FirstOrDefault().System_teMin;
                            resultEntity.SH = idu.Where((item => item.TimeStamp.Equals(preDateTime))).FirstOrDefault().Indoor_sh;

                            diagnosisData.Add(resultEntity);
                        }
                    }

                    // Indoor shortfall holds when all of these are true. The unit must be on in
                    // mode 2 or 6 and need capacity. The lower of T1 and control T1 must be at
                    // least 2 above the set point, a check skipped in special mode 6. T2b minus SH
                    // minus TeMin must exceed 12, T1 must be at least 6 above the lower of T2a and
                    // T2b, SH must be under 6, and Electronic_ex must be at least 64. Example: T1
                    // 28, control T1 27 and set 24 give 27 - 24 = 3, which passes.
                    if (
                        (iduRunMode == 2 || iduRunMode == 6) && (iduStartSignal == 1 && iduNeedPower == 1)
                         && (((Math.Min(indoorTempT1, controllerTempT1) - idu_set_temp >= 2) && systemSpecialMode != 6) ||
                         systemSpecialMode == 6)
                         && (indoorTempT2b - indoorSh - systemTeMin > 12 && indoorTempT1 - Math.Min(indoorTempT2a, indoorTempT2b) >= 6 && indoorSh < 6)
                         && electronicEx >= 64
                       )
                    {
                        flag2 = true;
                    }
                    else
                    {
                        flag2 = false;
                    }

                    // The compressor state holds for system run mode 2 or 4 with start signal 7,
                    // and its result is used from the next record on.
                    if (
                        (systemRunMode == 2 || systemRunMode == 4)
                         && compressorStartSignal == 7)
                    {
                        flag1 = true;
                    }
                    else
                    {
                        flag1 = false;
                    }

                    // Saved last so that the next record's interval and its alarm lookups refer to
                    // this record.
                    preDateTime = currentTime;
                }
            }
            #endregion

            #region 特殊模式判断
            // 特殊模式判断
            var iduAddressCount = specialInformationList.Where(item => item.IduAddress != null).Select(item => item.IduAddress).Distinct().Count();
            // With no alarms the empty list is returned as is, whatever the special-mode list
            // holds.
            if (diagnosisData.Count > 0)
            {
                var diagnosisIduCount = diagnosisData.Select(item => item.DeviceAddress).Distinct().Count();
                // Counts are compared, not address sets; e.g. 3 special-mode addresses with alarms
                // on only 2 addresses clears every result.
                if (iduAddressCount == diagnosisIduCount) // 只有诊断的设备IDU地址数量等于特殊模式设备IDU地址数量才做去重，否则清空结果
                {
                    // Each address keeps one result built from its last alarm, which is the latest
                    // one added during the scan.
                    diagnosisData = diagnosisData.GroupBy(g => g.DeviceAddress).Select(item => new ResultEntity()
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
                else
                {
                    diagnosisData = new List<ResultEntity>();
                }
            }
            #endregion
            return diagnosisData;
        }
    }
}
