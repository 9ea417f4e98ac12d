/*
 * Diagnoses insufficient cooling capacity from outdoor-unit, indoor-unit and rated-capacity
 * samples, through one lazily created shared instance whose AppData must be assigned before the
 * indoor-unit check runs. Both checks sum the rated outdoor capacity, sum the rated capacity of
 * indoor units that are on in mode 2 or 6 at each timestamp, and then walk each outdoor unit's
 * samples in list order, adding up how long the system has stayed in mode 2 or 4. Once that run
 * passes 30, a sample whose running indoor load exceeds 80% of the rated total and whose
 * compressor signal is 7 clears the alarm and is logged in oduRunCoolEnoughTimeGroup. If no sample
 * does this, AlarmStatus stays true and the result reports the longest short run, the highest load
 * ratio and, for the indoor check, the chosen indoor units that failed to match.
 */
using diagnosis_analysis.model;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace diagnosis_analysis.service
{
    public partial class InsufficientCoolingCapacityDiagnosisServiceImpl : InsufficientCoolingCapacityDiagnosisService
    {
        /// <summary>
        /// Read only by CheckIfIduDataAvailable, for its ChooseIduList, so it must be set before
        /// that method is called.
        /// </summary>
        private AppData appData;
        private WeatherInformation weatherInformation;

        /// <summary>
        /// Created on first access to Instance and then reused, so the data assigned through the
        /// setters is shared by every caller of Instance.
        /// </summary>
        private static InsufficientCoolingCapacityDiagnosisServiceImpl instance;


        public AppData AppData { set => appData = value; }

        /// <summary>
        /// 气象信息
        ///</summary>
        public WeatherInformation WeatherInformation { set => weatherInformation = value; }

        public static InsufficientCoolingCapacityDiagnosisServiceImpl Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new InsufficientCoolingCapacityDiagnosisServiceImpl();
                }
                return instance;
            }
        }
        /// <summary>
        /// Clears the alarm only when, after a cooling run longer than 30, the indoor load exceeds
        /// 80% of rated capacity, a chosen indoor unit is on at that exact timestamp, and the
        /// compressor signal is 7.
        /// </summary>
        public ResultEntity CheckIfIduDataAvailable(List<OduInformation> oduInformationList, List<IduInformation> iduInformationList, List<SpecialInformation> specialInformationList)
        {
            // The alarm starts raised, and nothing in the method sets it back to true, so one
            // qualifying sample from any outdoor unit clears it for good.
            ResultEntity resultEntity = new ResultEntity
            {
                AlarmStatus = true
            };
            // Selected indoor-unit addresses. A reading with a null address is tested as address
            // 0, and only readings that are on and selected go into matchIdUDic.
            var chooseIduList = appData.ChooseIduList;
            //室内机运行时间小于最小的压缩机运转时间
            var oduRunCoolEnoughTime = new List<double>();
            //室内机运行型号不匹配的室外机
            var iduNotMatchList = new List<int>();
            //符合故障条件的负荷率
            var iduAllocationRatio = new List<double>();

            //分组数据
            var matchIdUDic = iduInformationList.Where(w => w.Idu_onoff.Equals(1) && chooseIduList.Contains(w.IduAddress ?? 0)).GroupBy(item => item.TimeStamp).ToDictionary(item => item.Key, item => item.ToList());
          

            //第一步：找到所有提前备好的odu总额定制冷量并且把总和相加
            var totalCool = specialInformationList.Where(specialInformation => specialInformation.Odu_run_horse > 0).Select(specialInformation => new {specialInformation.OduAddress, specialInformation.Odu_run_horse }).Distinct().Sum(item => item.Odu_run_horse ?? 0);

            //第二步：根据时间分组
            var totalRunCoolIduHorseGroup = iduInformationList
                 .Join(specialInformationList, iduInformation => iduInformation.IduAddress, specialInformation => specialInformation.IduAddress, (iduInformation, specialInformation) => new { iduInformation, specialInformation })
                 .Where(g => (g.iduInformation.Idu_run_mode == 2 || g.iduInformation.Idu_run_mode == 6) && g.iduInformation.Idu_onoff == 1).GroupBy(g => new
                 {
                     g.iduInformation.TimeStamp
                 }
                 ).Select(iduInformationGroup => new
                 {
                     iduInformationGroup.Key.TimeStamp,
                     TotalRunCoolIduHorse = iduInformationGroup.Select(item => new { item.iduInformation.IduAddress, item.specialInformation.Idu_run_horse }).Distinct().Sum(item => item.Idu_run_horse)
                 }).ToDictionary(item => item.TimeStamp, item => item.TotalRunCoolIduHorse);

            //根据室外机分组
            var oduInformationDataGroup = oduInformationList.Where(oduInformation => oduInformation.OduAddress.HasValue).GroupBy(oduInformation => oduInformation.OduAddress);
            // totalCool sums distinct (address, horse) pairs, so rows (1,10), (1,10), (2,8) give
            // 18. The per-timestamp indoor load likewise counts each indoor address and horse pair
            // once, and Sum skips null horses.
            foreach (var group in oduInformationDataGroup)
            {
                var oduAddress = group.Key ?? -1;

                // Holds the previous sample's time. On the first sample its value is not used,
                // because the null previous mode forces a reset.
                DateTime previousCreateTime = new DateTime();
                var coolRunDuration = 0D;
                int? previousSystemRunMode = null;

                // Samples are visited in the order they appear in oduInformationList, since
                // GroupBy keeps source order, so the input must already be in time order for the
                // durations to add up correctly.
                foreach (var item in group)
                {
                    var thisCreateTime = item.TimeStamp ?? DateTime.MinValue;
                    var thisSystemRunMode = item.System_run_mode ?? 0;
                    // A missing signal counts as 0 and never matches the value 7 required below.
                    var compressorStartSignal = item.Compressor_start_signal ?? 0;


                    // Mode is judged from the previous sample, not this one, so the first sample
                    // of each outdoor unit always resets the run because previousSystemRunMode
                    // starts as null.
                    if (previousSystemRunMode == 2 || previousSystemRunMode == 4)
                    {
                        //过滤得出连锁制冷运行时间
                        coolRunDuration += CalculationTimeDisparity(thisCreateTime, previousCreateTime);
                    }
                    else
                    {
                        coolRunDuration = 0;
                    }

                    // Only a sustained run counts. A run of 30 or less goes to the short-run list
                    // instead, and this includes the 0 from every reset.
                    if (coolRunDuration > 30)
                    {
                        //查询当前时间是否有正在运行的室内机
                        var totalRunCoolIduHorse = totalRunCoolIduHorseGroup.ContainsKey(thisCreateTime) ? totalRunCoolIduHorseGroup[thisCreateTime] ?? 0 : 0;
                        //如果运行的室内机大于现在的80%
                        if (totalRunCoolIduHorse > totalCool * 0.8)
                        {
                            //配对Idu信息
                            var currentIduInformation = matchIdUDic.ContainsKey(thisCreateTime) ? matchIdUDic[thisCreateTime] : null;
                            // Example: with totalCool 20, a load of 18 passes the 16 threshold,
                            // and it still clears the alarm only if the compressor signal is also
                            // 7.
                            if (currentIduInformation != null && currentIduInformation.Count > 0 && compressorStartSignal == 7)
                            {
                                resultEntity.AlarmStatus = false;
                                oduRunCoolEnoughTimeGroup.Add(new MatchRequirementDataTime { Address = oduAddress, TimeStamp = thisCreateTime });
                            }
                            else
                            {
                                // Every selected address is added, not only the absent ones.
                                // Duplicates from repeated samples are removed when the result is
                                // built.
                                iduNotMatchList.AddRange(chooseIduList);
                            }
                        }
                        else
                        {
                            // This is reached only when load is at or below 80%. A zero load or
                            // zero rated total is skipped, so the ratio never divides by zero.
                            if (totalRunCoolIduHorse > 0 && totalCool > 0)
                            {
                                iduAllocationRatio.Add((totalRunCoolIduHorse / totalCool));
                            }
                        }
                    }
                    else
                    {
                        // The first sample of every outdoor unit lands here with 0, so while the
                        // alarm stays raised the short-run flag is set whenever any outdoor sample
                        // exists.
                        oduRunCoolEnoughTime.Add(coolRunDuration);
                    }
                    // Saved after the checks, because the next sample judges its mode and adds its
                    // time difference from these values.
                    previousCreateTime = thisCreateTime;
                    previousSystemRunMode = thisSystemRunMode;

                }
            }
            // The diagnostic details are filled in only while the alarm is still raised. After the
            // alarm is cleared they keep their defaults.
            if (resultEntity.AlarmStatus == true && oduRunCoolEnoughTime.Count > 0)
            {
                resultEntity.IsOduNotRunEnoughCoolTime = true;
                resultEntity.OduRunCoolDurationTime = oduRunCoolEnoughTime.Max();
            }
            if (resultEntity.AlarmStatus == true && iduNotMatchList.Count > 0)
            {
                resultEntity.IduNotMatchList = iduNotMatchList.Distinct().ToList();
            }
            if (resultEntity.AlarmStatus == true && iduAllocationRatio.Count > 0)
            {
                // The highest load ratio seen among long runs that did not clear the alarm.
                resultEntity.AllocationRatio = iduAllocationRatio.Max();
            }

            return resultEntity;
        }
        /// <summary>
        /// Same walk as CheckIfIduDataAvailable, but it ignores the indoor selection. The alarm
        /// clears on load above 80% with compressor signal 7, regardless of which indoor units are
        /// on.
        /// </summary>
        public ResultEntity CheckIfSysDataAvailable(List<OduInformation> oduInformationList, List<IduInformation> iduInformationList, List<SpecialInformation> specialInformationList)
        {
            ResultEntity resultEntity = new ResultEntity
            {
                AlarmStatus = true
            };
            //室内机运行时间小于最小的压缩机运转时间
            var oduRunCoolEnoughTime = new List<double>();
            //符合故障条件的负荷率
            var iduAllocationRatio = new List<double>();

            //第一步：找到所有提前备好的odu总额定制冷量并且把总和相加
            var totalCool = specialInformationList.Where(specialInformation => specialInformation.Odu_run_horse > 0).Select(specialInformation => new { specialInformation.OduAddress, specialInformation.Odu_run_horse }).Distinct().Sum(item => item.Odu_run_horse ?? 0);

            //第二步：根据时间分组
            //室内机开机分组
            var totalRunCoolIduHorseGroup = iduInformationList
                  .Join(specialInformationList, iduInformation => iduInformation.IduAddress, specialInformation => specialInformation.IduAddress, (iduInformation, specialInformation) => new { iduInformation, specialInformation })
                  .Where(g => g.iduInformation.Idu_onoff == 1 && (g.iduInformation.Idu_run_mode == 2 || g.iduInformation.Idu_run_mode == 6)).GroupBy(g => new
                  {
                      g.iduInformation.TimeStamp
                  }).Select(iduInformationGroup => new
                  {
                      iduInformationGroup.Key.TimeStamp,
                      TotalRunCoolIduHorse = iduInformationGroup.Select(item => new { item.iduInformation.IduAddress, item.specialInformation.Idu_run_horse }).Distinct().Sum(item => item.Idu_run_horse)
                  }).ToDictionary(item => item.TimeStamp, item => item.TotalRunCoolIduHorse);

            //根据室外机分组
            var oduInformationDataGroup = oduInformationList.Where(oduInformation => oduInformation.OduAddress.HasValue).GroupBy(oduInformation => oduInformation.OduAddress);
            foreach (var group in oduInformationDataGroup)
            {
                var oduAddress = group.Key ?? -1;

                DateTime previousCreateTime = new DateTime();
                var coolRunDuration = 0D;
                int? previousSystemRunMode = null;

                foreach (var item in group)
                {
                    var thisCreateTime = item.TimeStamp ?? DateTime.MinValue;
                    var thisSystemRunMode = item.System_run_mode ?? 0;
                    var thisOduT4 = item.Odu_t4 ?? 0;
                    var compressorStartSignal = item.Compressor_start_signal ?? 0;

                    if (previousSystemRunMode == 2 || previousSystemRunMode == 4)
                    {
                        //过滤得出连锁制冷运行时间
                        coolRunDuration += CalculationTimeDisparity(thisCreateTime, previousCreateTime);
                    }
                    else
                    {
                        coolRunDuration = 0;
                    }

                    if (coolRunDuration > 30)
                    {
                        // Load is looked up by exact timestamp. An outdoor time with no matching
                        // indoor group counts as 0 load.
                        var totalRunCoolIduHorse = totalRunCoolIduHorseGroup.ContainsKey(thisCreateTime) ? totalRunCoolIduHorseGroup[thisCreateTime] ?? 0 : 0;


                        // Load and compressor signal are tested together here. A load above 80%
                        // with a signal other than 7 therefore falls to the ratio branch, so
                        // ratios above 0.8 can be recorded.
                        if (totalRunCoolIduHorse > totalCool * 0.8 && compressorStartSignal == 7)
                        {
                            resultEntity.AlarmStatus = false;
                            oduRunCoolEnoughTimeGroup.Add(new MatchRequirementDataTime { Address = oduAddress, TimeStamp = thisCreateTime });
                        }
                        else
                        {
                            if (totalRunCoolIduHorse > 0 && totalCool > 0)
                            {
                                iduAllocationRatio.Add((totalRunCoolIduHorse / totalCool));
                            }
                        }
                    }
                    else
                    {
                        // As in the indoor check, resets and the first sample of each outdoor unit
                        // add their duration of 0 here.
                        oduRunCoolEnoughTime.Add(coolRunDuration);
                    }
                    previousCreateTime = thisCreateTime;
                    previousSystemRunMode = thisSystemRunMode;
                }
            }
            // Only the short-run and ratio details exist here. There is no list of unmatched
            // indoor units to report.
            if (resultEntity.AlarmStatus == true && oduRunCoolEnoughTime.Count > 0)
            {
                resultEntity.IsOduNotRunEnoughCoolTime = true;
                resultEntity.OduRunCoolDurationTime = oduRunCoolEnoughTime.Max();
            }
            if (resultEntity.AlarmStatus == true && iduAllocationRatio.Count > 0)
            {
                resultEntity.AllocationRatio = iduAllocationRatio.Max();
            }
            return resultEntity;
        }

    }
}
