/*
 * Detects the A217 case of insufficient cooling in which only one indoor unit shows the fault.
 * Indoor records are grouped by address and walked in their given order, building two running
 * durations from the previous record's conditions. An alarm entry is raised at the previous
 * timestamp when both durations pass their limits and the outdoor, middle-status and
 * refrigerant-alarm checks agree. The result is kept only if every entry belongs to one address.
 */
using diagnosis_analysis.model;
using System;
using System.Collections.Generic;
using System.Linq;

namespace diagnosis_analysis.service
{
    public partial class InsufficientCoolingCapacityDiagnosisServiceImplV2
    {
        #region 制冷能力不足-仅5匹内机故障[同一台内机] A217
        /// <summary>
        /// 制冷能力不足-仅5匹内机故障[同一台内机] A217 
        /// </summary>
        /// <param name="oduInformationList">室外机信息列表</param>
        /// <param name="iduInformationList">内机信息列表</param>
        /// <param name="specialInformationList">系统专属信息列表</param>
        /// <returns></returns>
        public List<ResultEntity> CheckIfSingleIduLossPressure(List<OduInformation> oduInformationList, List<IduInformation> iduInformationList, List<SpecialInformation> specialInformationList)
        {
            Console.WriteLine("Enter CheckIfSingleIduLossPressure diagnosis analysis with end time " + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss:fff"));

            List<ResultEntity> resultList = new List<ResultEntity>();

            // Records without an address are dropped, and each group keeps the input order, which
            // is the order in which durations are summed below.
            var modelData = iduInformationList.Where(iduInformation => iduInformation.IduAddress.HasValue).GroupBy(iduInformation => iduInformation.IduAddress);

            foreach (var item in modelData)
            {
                int? deviceAddress = item.Key;

                // Starts at the default DateTime and is only summed against once a flag is set,
                // which needs an earlier record in the group.
                DateTime preDateTime = new DateTime();

                bool preFit1 = false;
                double activeMatchTime = 0;

                bool preFit5 = false;
                double matchTime8 = 0;

                foreach (IduInformation height in item)
                {
                    // Missing readings become zero or the default DateTime and are then tested
                    // like real values.
                    DateTime currentTime = height.TimeStamp ?? new DateTime();
                    int systemRunMode = height.System_run_mode ?? 0;
                    int compressorStartSignal = height.Compressor_start_signal ?? 0;
                    int iduOnoff = height.Idu_onoff ?? 0;
                    int iduRunMode = height.Idu_run_mode ?? 0;
                    int iduNeedPower = height.Idu_need_power ?? 0;
                    double t1 = height.Indoor_temp_t1 ?? 0.0;
                    double controlT1 = height.Controller_temp_t1 ?? 0.0;
                    double sh = height.Indoor_sh ?? 0.0;
                    double minTe = height.System_teMin ?? 0.0;
                    double t2a = height.Indoor_temp_t2a ?? 0.0;
                    double t2b = height.Indoor_temp_t2b ?? 0.0;
                    double iduSetTemp = height.Idu_set_temp ?? 0.0;

                    int systemBackup = height.System_backup ?? 0;
                    int specialMode = height.System_special_mode ?? 0;
                    double electronicEx = height.Electronic_ex ?? 0.0;


                    // These are outdoor System_teMin values from this record's time to eleven
                    // minutes after it, both ends inclusive. The second list uses the same filter,
                    // so max minus min below checks the spread stays under 3.
                    List<double> matchAvailableMinTeList = oduInformationList.AsParallel().Where(w => w.TimeStamp >= currentTime && w.TimeStamp <= currentTime.AddMinutes(11)).Select(s => s.System_teMin ?? 0.0).ToList();

                    List<double> matchOduAvailableMinTeList = oduInformationList.AsParallel().Where(w => w.TimeStamp >= currentTime && w.TimeStamp <= currentTime.AddMinutes(11)).Select(s => s.System_teMin ?? 0.0).ToList();

                    // These are T2bSH2 values from the shared middle-status list at exactly this
                    // timestamp. Their average is both tested and reported as T2bShC.
                    List<double> matchIduAvailableTscList = iduMiddleDeviceStatus5.AsParallel().Where((MiddleDeviceStatus item) => item.TimeStamp.Equals(currentTime)).Select((MiddleDeviceStatus item) => item.T2bSH2).ToList();

                    #region 耗时统计
                    // A duration grows by the gap to the previous record only if that record met
                    // its condition, and any miss resets it to 0. Example: fitting records with
                    // gaps of 10 give 0, 10, 20, 30, so 21 is first passed at the fourth record.
                    if (preFit1)
                    {
                        activeMatchTime = activeMatchTime + CalculationTimeDisparity(currentTime, preDateTime);
                    }
                    else
                    {
                        activeMatchTime = 0;
                    }
                    if (preFit5)
                    {
                        matchTime8 = matchTime8 + CalculationTimeDisparity(currentTime, preDateTime);
                    }
                    else
                    {
                        matchTime8 = 0;
                    }
                    bool dataContain = deviceDataAvailableTimeGroup.Select(s => s.TimeStamp).Distinct().ToList().Contains(preDateTime);
                    // The alarm concerns the interval ending at the previous record. It needs the
                    // compressor condition held for at least 21 and the indoor condition for at
                    // least 11, and no backup. The multiple-refrigerant status must be true, or
                    // both refrigerant statuses null. Outdoor te must stay steady, and the current
                    // t2b minus sh minus the averaged T2bSH2 must exceed 6.
                    if ((activeMatchTime >= 21) && systemBackup == 0 && (true == systemMultipleRefrigerant.AlarmStatus || (null == systemMultipleRefrigerant.AlarmStatus && null == systemLacksrRefrigerant.AlarmStatus) )
                        && (matchAvailableMinTeList.Count > 0 && matchOduAvailableMinTeList.Count > 0 && ((matchAvailableMinTeList.Max() - matchOduAvailableMinTeList.Min()) < 3) && matchTime8 >= 11 && matchIduAvailableTscList.Count > 0 && matchIduAvailableTscList.Average() > 0 && (t2b - sh - matchIduAvailableTscList.Average()) > 6))
                    {
                        // Readings come from the first group record at the previous timestamp,
                        // while the test above used the current record's t2b and sh.
                        ResultEntity iduResult = new ResultEntity
                        {
                            AlarmStatus = true,
                            AlarmTime = preDateTime,
                            DeviceAddress = deviceAddress,
                            T1 = item.Where(item => item.TimeStamp.Equals(preDateTime)).FirstOrDefault().Indoor_temp_t1,
                            Ts = item.Where(item => item.TimeStamp.Equals(preDateTime)).FirstOrDefault().Idu_set_temp,
                            ControlT1 = item.Where(item => item.TimeStamp.Equals(preDateTime)).FirstOrDefault().Controller_temp_t1,
                            T2a = item.Where(item => item.TimeStamp.Equals(preDateTime)).FirstOrDefault().Indoor_temp_t2a,
                            T2b = item.Where(item => item.TimeStamp.Equals(preDateTime)).FirstOrDefault().Indoor_temp_t2b,
                            TeMin = item.Where(item => item.TimeStamp.Equals(preDateTime)).FirstOrDefault().System_teMin,
                            SH = item.Where(item => item.TimeStamp.Equals(preDateTime)).FirstOrDefault().Indoor_sh,
                            T2bShC = matchIduAvailableTscList.Average()
                        };
                        resultList.Add(iduResult);
                    }
                    // The indoor condition needs run mode 2 or 6, the unit on with power
                    // requested, and the lower of t1 and controller T1 at least 2 above the set
                    // temperature unless special mode 6 waives it. It also needs t2b minus sh
                    // minus minTe above 12, t1 at least 6 above the lower of t2a and t2b, sh below
                    // 6, and Electronic_ex at least 64.
                    if (((iduRunMode == 2 || iduRunMode == 6) && iduOnoff == 1 && iduNeedPower == 1 )
                        && (Math.Min(t1, controlT1) - iduSetTemp >= 2 && specialMode != 6 || specialMode == 6) && ((t2b - sh - minTe) > 12 && (t1 - Math.Min(t2a, t2b)) >= 6 && sh < 6)
                        && electronicEx >= 64)
                    {
                        preFit5 = true;
                    }
                    else
                    {
                        preFit5 = false;
                    }
                    if ((systemRunMode == 2 || systemRunMode == 4) && compressorStartSignal == 7)
                    {
                        preFit1 = true;
                    }
                    else
                    {
                        preFit1 = false;
                    }
                    // This is set last so the next record measures its gap from here; the flags
                    // just set apply to that same gap.
                    preDateTime = currentTime;
                    #endregion
                }
            }

            if (resultList.Count > 0)
            {
                // Alarms from two or more addresses do not fit the single-unit case, so the list
                // is emptied. A single address collapses to its last appended entry.
                int devirceAddressCount = resultList.Select(item => item.DeviceAddress).Distinct().Count();
                if (devirceAddressCount == 1)
                {
                    resultList = resultList.GroupBy(g => g.DeviceAddress).Select(item => new ResultEntity { AlarmStatus = true, DeviceAddress = item.Key, AlarmTime = item.Last().AlarmTime, T1 = item.Last().T1, Ts = item.Last().Ts, T2a = item.Last().T2a, T2b = item.Last().T2b, TeMin = item.Last().TeMin, SH = item.Last().SH, ControlT1 = item.Last().ControlT1, T2bShC = item.Last().T2bShC }).ToList();
                }
                else
                {
                    resultList = new();
                }
            }

            Console.WriteLine("Completed CheckIfSingleIduLossPressure diagnosis analysis with end time " + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss:fff"));

            return resultList;
        }
        #endregion
    }
}
