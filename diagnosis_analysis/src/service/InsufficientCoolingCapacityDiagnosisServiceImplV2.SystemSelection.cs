/*
 * Flags outdoor units whose recorded operation suggests the system is too small for its cooling
 * load. Indoor records are first reduced to two per-timestamp tables: a horsepower-weighted mean
 * indoor T1, and the share of outdoor horsepower used by cooling indoor units. Each outdoor unit's
 * records are then walked in list order, timing how long the compressor and protection states from
 * the previous record have lasted. A record alarms only when both timers pass their limits, backup
 * is off, no heat-dissipation result exists, and T4 with the allocation ratio falls in a
 * qualifying band. Alarms are then collapsed to one per unit.
 */
using diagnosis_analysis.model;
using System;
using System.Collections.Generic;
using System.Linq;

namespace diagnosis_analysis.service
{
  /// <summary>
  /// 制冷能力不足诊断
  /// </summary>
  public partial class InsufficientCoolingCapacityDiagnosisServiceImplV2
  {
    /// <summary>
    /// 判断系统选型不当--修改后的算法
    /// </summary>
    /// <returns></returns>
    public List<ResultEntity> CheckIfSystemSelectionIsInappropriate(List<OduInformation> oduInformationList, List<IduInformation> iduInformationList, List<SpecialInformation> specialInformationList)
    {
      Console.WriteLine("Enter CheckIfSystemSelectionIsInappropriate diagnosis analysis.");

      List<ResultEntity> result = new List<ResultEntity>();

      Dictionary<DateTime?, double?> iduT1AvgDict;
      Dictionary<DateTime?, double?> allocationRationDict;

      List<ResultEntity> oduHeatDissipationList;

      // Each outdoor unit's horsepower repeats on every indoor row, so distinct (address,
      // horsepower) pairs are summed to count it once.
      double? _oduTotalHorse = specialInformationList.Select(specialInformation => new { specialInformation.OduAddress, specialInformation.Odu_run_horse }).Distinct().Select(item => item.Odu_run_horse).Sum();
      double oduTotalHorse = _oduTotalHorse ?? 0;

      // Cooling indoor units (mode 2 or 6) that are on and requesting power each add T1 times
      // their horsepower over the group's summed horsepower; e.g. T1 26 at 2 hp and T1 20 at 1 hp
      // give 26*2/3 + 20*1/3 = 24, which fails the later strict > 24 test.
      iduT1AvgDict = (from iduInformation in iduInformationList
                      join specialInformation in specialInformationList on iduInformation.IduAddress equals specialInformation.IduAddress
                      where (iduInformation.Idu_run_mode == 2 || iduInformation.Idu_run_mode == 6) && iduInformation.Idu_onoff == 1 && iduInformation.Idu_need_power == 1
                      group new
                      {
                        TimeStamp = iduInformation.TimeStamp,
                        Indoor_temp_t1 = iduInformation.Indoor_temp_t1,
                        IduAddress = iduInformation.IduAddress,
                        Idu_run_horse = specialInformation.Idu_run_horse

                      } by new { iduInformation.TimeStamp } into iduInformationGroup
                      select new
                      {
                        TimeStamp = iduInformationGroup.Key.TimeStamp,
                        iduT1Avg = iduInformationGroup.Select(item => new { t1Avg = item.Indoor_temp_t1 * item.Idu_run_horse / iduInformationGroup.Select(w => new { w.IduAddress, w.Idu_run_horse }).Sum(w => w.Idu_run_horse) })
                        .Sum(item => item.t1Avg)
                      }).ToDictionary(item => item.TimeStamp, item => item.iduT1Avg);

      // No power request is required here, so units that are on but idle still count; e.g. 6 hp of
      // indoor units over a 10 hp outdoor total gives 0.6.
      allocationRationDict = (from iduInformation in iduInformationList
                              join specialInformation in specialInformationList on iduInformation.IduAddress equals specialInformation.IduAddress
                              where (iduInformation.Idu_run_mode == 2 || iduInformation.Idu_run_mode == 6) && iduInformation.Idu_onoff == 1
                              group new
                              {
                                TimeStamp = iduInformation.TimeStamp,
                                IduAddress = iduInformation.IduAddress,
                                Idu_run_horse = specialInformation.Idu_run_horse

                              } by new { iduInformation.TimeStamp } into iduInformationGroup
                              select new
                              {
                                TimeStamp = iduInformationGroup.Key.TimeStamp,
                                // 室内机分配率(总运行马力/室外机总运行马力)
                                allocationRation = iduInformationGroup.Select(item => new { item.IduAddress, item.Idu_run_horse })
                                    .Distinct().Select(item => item.Idu_run_horse).Sum() / oduTotalHorse
                              }).ToDictionary(item => item.TimeStamp, item => item.allocationRation);


      // A result for any outdoor unit suppresses every alarm below, because only this list's
      // emptiness is tested.
      oduHeatDissipationList = CheckIfOduPoorHeatDissipation(oduInformationList);

      var temOoduInformationList = oduInformationList.GroupBy(oduInformation => oduInformation.OduAddress);

      foreach (var item in temOoduInformationList)
      {
        int deviceAddress = item.Key ?? 0;
        // alarmTime and the last_ values carry the previous record's state forward, so alarmTime
        // starts the interval being timed and is the time reported on an alarm.
        DateTime alarmTime = new DateTime();
        double last_T4 = 0;
        int? last_System_run_mode = null;
        int? last_Compressor_start_signal = null;
        // TeMin 引用值
        double? last_System_teMin = null;
        // Tes 引用值
        double? last_System_tes = null;
        // 压机非正常状态-关状态持续时间
        double compressorNotNormalDuration = 0;

        // 机组保护中
        double systemProtectedDuration = 0;

        foreach (var oduInformation in item)
        {
          DateTime timestamp = oduInformation.TimeStamp ?? new DateTime();
          double T4 = oduInformation.Odu_t4 ?? 0;
          int Compressor_start_signal = oduInformation.Compressor_start_signal ?? 0;
          // 室外机多个压机运行时的频率限制状态
          int odu_frequencyLimitingStatus = oduInformation.Odu_frequencyLimitingStatus ?? 0;
          int System_run_mode = oduInformation.System_run_mode ?? 0;
          int System_backup = oduInformation.System_backup ?? 0;
          double System_teMin = oduInformation.System_teMin ?? 0;
          double System_tes = oduInformation.System_tes ?? 0;

          // 监测数据无异常时累计的时间
          if (last_System_run_mode != null && (last_System_run_mode == 2 || last_System_run_mode == 4)
            && last_Compressor_start_signal != null && last_Compressor_start_signal == 7)
          {
            // The interval up to this record counts only when the previous record had run mode 2
            // or 4 and start signal 7; any other state resets the total, so it measures an
            // unbroken run. The first record always resets because the last_ values are still
            // null.
            compressorNotNormalDuration += CalculationTimeDisparity(timestamp, alarmTime);
          }
          else
          {
            compressorNotNormalDuration = 0;
          }

          if (last_System_teMin != null && last_System_tes != null && ((last_System_teMin - last_System_tes) >= 3))
          {
            // Timed the same way, while the previous TeMin exceeded Tes by at least 3.
            systemProtectedDuration += CalculationTimeDisparity(timestamp, alarmTime);
          }
          else
          {
            systemProtectedDuration = 0;
          }

          double? iduT1Avg = null;
          // Needs an exact timestamp match with the indoor records; a null here rules out an alarm
          // for this record.
          if (iduT1AvgDict.ContainsKey(timestamp))
          {
            iduT1Avg = iduT1AvgDict[timestamp];
          }

          double? allocationRation = null;
          if (allocationRationDict.ContainsKey(timestamp))
          {
            allocationRation = allocationRationDict[timestamp];
          }

          bool deviceDataAvailableStatus = deviceDataAvailableTimeGroup.Select(s => s.TimeStamp).Contains(alarmTime); 
          // Higher T4 needs a lower ratio: 1 for 41 to 43, then 0.9, 0.8, 0.7, and 0.6 from 52;
          // e.g. T4 49 with ratio 0.85 passes the 0.8 band. T4 below 41 never alarms. T4 is the
          // current reading, TeMin and Tes the previous one.
          if (compressorNotNormalDuration >= 21 && System_backup == 0 && systemProtectedDuration >= 11
            && oduHeatDissipationList.Count <= 0 && iduT1Avg != null
            && iduT1Avg > 24 && allocationRation != null && (
            (T4 >= 52 && allocationRation >= 0.6) ||
            (T4 >= 50 && T4 < 52 && allocationRation >= 0.7) ||
            (T4 >= 48 && T4 < 50 && allocationRation >= 0.8) ||
            (T4 >= 43 && T4 < 48 && allocationRation >= 0.9) ||
            (T4 >= 41 && T4 < 43 && allocationRation >= 1)
            ))
          {
            ResultEntity resultEntity = new ResultEntity
            {
              AlarmStatus = true,
              AlarmTime = alarmTime,
              DeviceAddress = deviceAddress,
              T4 = T4,
              TeMin = last_System_teMin,
              Tes = last_System_tes,
            };
            result.Add(resultEntity);
          }

          // Saved after the check so the next record's timers use this record's state.
          last_System_run_mode = System_run_mode;
          last_Compressor_start_signal = Compressor_start_signal;
          last_T4 = T4;
          last_System_teMin = System_teMin;
          last_System_tes = System_tes;
          alarmTime = timestamp;
        }
      }

      if (result.Count > 0)
      {
        // GroupBy keeps insertion order, so Last() takes each unit's latest alarm and its
        // readings.
        result = result.GroupBy(item => item.DeviceAddress).Select(item => new ResultEntity
        {
          AlarmStatus = true,
          DeviceAddress = item.Key,
          AlarmTime = item.Last().AlarmTime,
          T4 = item.Last().T4,
          TeMin = item.Last().TeMin,
          Tes = item.Last().Tes,
        }).ToList();
      }

      return result;
    }
  }
}
