/*
 * Decides, for each outdoor unit, whether it shows poor heat dissipation or a dirty-blocking
 * reading, and returns at most one alarm per unit. The heat-dissipation check joins indoor records
 * to special records by indoor address. From indoor units that are on in mode 2 or 6 it builds two
 * maps keyed by timestamp, then tests each outdoor record's T4 against a table of load-ratio
 * thresholds. Both checks keep only timestamps that also appear in the shared
 * iduAvgEvaporationTempHighTimeGroup, so that collection must be filled before either method is
 * called. In real-time mode, only alarms at the latest outdoor timestamp or one minute before it
 * remain.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using diagnosis_analysis.model;
using diagnosis_analysis.util;

namespace diagnosis_analysis.service
{
    public partial class InsufficientCoolingCapacityDiagnosisServiceImpl : InsufficientCoolingCapacityDiagnosisService
    {
        /**
         * 判断室外机是否散热不良
         * @param oduInformationList 室外机数据集
         * @return 视室外机是否散热不良
         */
        public List<ResultEntity> CheckIfOduPoorHeatDissipation(List<OduInformation> oduInformationList,
            List<IduInformation> iduInformationList, List<SpecialInformation> specialInformationList)
        {

            List<ResultEntity> result = new List<ResultEntity>();

            // Pairs are deduplicated so an outdoor unit that repeats across many special records
            // counts its horse only once.
            var distinctList = specialInformationList
                .Select(specialInformation => new { specialInformation.OduAddress, specialInformation.Odu_run_horse })
                .Distinct();

            // Sum skips null horse values, and GetValueOrDefault turns the result into a plain
            // double, which is 0 when there are no records.
            double oduTotalHorse = distinctList.Sum(item => item.Odu_run_horse).GetValueOrDefault();

            // For each timestamp, this is the horse-weighted indoor T1 divided by the total
            // outdoor horse. For example, units at 26 and 28 with 2 and 3 horse, and a total of 5,
            // give (26*2 + 28*3) / 5 = 27.2. Distinct drops identical rows that appear when one
            // indoor address matches several special records.
            Dictionary<DateTime?, double?> iduT1Avg = iduInformationList.Join(specialInformationList,
                iduInformation => iduInformation.IduAddress, specialInformation => specialInformation.IduAddress,
                (iduInformation, specialInformation) => new
                {
                    iduInformation,
                    specialInformation
                }).Where(g => (g.iduInformation.Idu_run_mode == 2 || g.iduInformation.Idu_run_mode == 6) &&
                              g.iduInformation.Idu_onoff == 1)
                .GroupBy(g => new
                {
                    g.iduInformation.TimeStamp
                }, g => new
                {
                    g.iduInformation.TimeStamp,
                    g.iduInformation.Indoor_temp_t1,
                    g.iduInformation.IduAddress,
                    g.specialInformation.Idu_run_horse
                })
                .Select(iduInformationGroup => new
                {
                    iduInformationGroup.Key.TimeStamp,
                    t1Avg = iduInformationGroup.Distinct().Sum(item => new
                    {
                        t1Avg = (item.Indoor_temp_t1 * item.Idu_run_horse) / oduTotalHorse
                    }.t1Avg)
                }).ToDictionary(item => item.TimeStamp, item => item.t1Avg);

            // For each timestamp, this is the share of outdoor capacity in use: the summed horse
            // of distinct running indoor units over the total outdoor horse. For example, 4 of 5
            // horse gives 0.8.
            Dictionary<DateTime?, double?> allocationRationTimeMap = iduInformationList.Join(specialInformationList,
                    iduInformation => iduInformation.IduAddress, specialInformation => specialInformation.IduAddress,
                    (iduInformation, specialInformation) => new
                    {
                        iduInformation,
                        specialInformation
                    }).Where(g => (g.iduInformation.Idu_run_mode == 2 || g.iduInformation.Idu_run_mode == 6) &&
                                  g.iduInformation.Idu_onoff == 1)
                .GroupBy(g => new { g.iduInformation.TimeStamp }, g => new { g.iduInformation.TimeStamp, g.iduInformation.IduAddress, g.specialInformation.Idu_run_horse })
                .Select(iduInformationGroup =>
                {
                    DateTime? timeStamp = iduInformationGroup.Key.TimeStamp;

                    // Distinct on address and horse stops an indoor unit that joins several
                    // identical special records from being counted twice.
                    double? idu_run_horse_total = iduInformationGroup.Select(item => new
                    {
                    item.IduAddress,
                    item.Idu_run_horse
                    }).Distinct().Sum(item => item.Idu_run_horse);

                    double? allocationRation = idu_run_horse_total / oduTotalHorse;

                    return new
                    {
                        timeStamp,
                        allocationRation
                    };
                }).ToDictionary(item => item.timeStamp, item => item.allocationRation);

            var oduGroup = oduInformationList.GroupBy(oduInformation => oduInformation.OduAddress);

            // Any heat-island result blocks every alarm in this method, because the condition
            // below requires this list to be empty.
            List<ResultEntity> iduHeatislandEffectOduList = CheckIfOduheatIslandeffect(oduInformationList);

        foreach (var oduGroupItem in oduGroup)
        {

            int oduAddress = oduGroupItem.Key.GetValueOrDefault();

            foreach (var oduInformation in oduGroupItem)
            {

                // A null timestamp becomes DateTime.MinValue, which is then used for both map
                // lookups like any other time.
                DateTime timeStamp = oduInformation.TimeStamp.GetValueOrDefault();

                // A null T4 reads as 0, which is below every band in the threshold table, so such
                // a record never alarms.
                double oduTemp = oduInformation.Odu_t4.GetValueOrDefault();

                // The ratio stays null when no qualifying indoor unit ran at this time, and a null
                // ratio blocks the alarm.
                double? allocationRation = null;
                if (allocationRationTimeMap.ContainsKey(timeStamp))
                {
                    allocationRation = allocationRationTimeMap[timeStamp];
                }

                // This holds the weighted indoor T1 for this time from iduT1Avg, or null when none
                // was computed. It must exceed 24 below.
                double? indoorOutdoorTempDiff = null;
                if (iduT1Avg.ContainsKey(timeStamp))
                {
                    indoorOutdoorTempDiff = iduT1Avg[timeStamp];
                }

                // The time must also appear in the shared iduAvgEvaporationTempHighTimeGroup,
                // which this method reads but does not fill.
                bool indoorOutdoorTempDiffMacthFlag = iduAvgEvaporationTempHighTimeGroup.Select(s => s.TimeStamp).Contains(timeStamp);

                // A hotter T4 needs a lower load ratio: 52 and up needs 0.6, 50 to 52 needs 0.7,
                // 48 to 50 needs 0.8, 43 to 48 needs 0.9, and 41 to 43 needs 1. For example, T4 49
                // with ratio 0.85 falls in the 48 to 50 band and passes, while T4 40 never passes.
                if (indoorOutdoorTempDiff != null && indoorOutdoorTempDiff > 24
                    && iduHeatislandEffectOduList.Count == 0
                    && allocationRation != null
                    && ((oduTemp >= 52 && allocationRation >= 0.6) || (oduTemp >= 50 && oduTemp < 52 && allocationRation >= 0.7) || (oduTemp >= 48 && oduTemp < 50 && allocationRation >= 0.8)
                    || (oduTemp >= 43 && oduTemp < 48 && allocationRation >= 0.9) || (oduTemp >= 41 && oduTemp < 43 && allocationRation >= 1)) 
                    && indoorOutdoorTempDiffMacthFlag) 
                {
                    ResultEntity item = new ResultEntity();
                    item.AlarmStatus = true;
                    item.AlarmTime = timeStamp;
                    item.DeviceAddress = oduAddress;
                    item.T4 = oduTemp;
                    result.Add(item);
                }
            }
        }

            if (result.Count > 0)
            {
                // This collapses the alarms to one per outdoor address, keeping the time and T4 of
                // that address's last match in input order.
                result = result.GroupBy(item => item.DeviceAddress)
            .Select(item => new ResultEntity()
            {
                AlarmStatus = true,
                DeviceAddress = item.Key,
                AlarmTime = item.Last().AlarmTime,
                T4 = item.Last().T4
            }).ToList();
                // Finding any alarm clears the shared isSysAbilityNotEnoughNoReason flag; nothing
                // here sets it back to true.
                isSysAbilityNotEnoughNoReason = false;
            }

            if (appData.IsDiagnosisRealTime == true && result.Count > 0)
            {
                // Last() cannot meet an empty list here, because alarms only come from outdoor
                // records. The reference time is whatever the final element holds, not the latest
                // time in the list.
                DateTime lastTime = oduInformationList.Last().TimeStamp.GetValueOrDefault();
                // This keeps alarms at exactly that time or exactly one minute earlier. For
                // example, a last time of 10:05 keeps 10:05 and 10:04 only.
                result = result.Where(item => item.AlarmTime.Equals(lastTime) || item.AlarmTime.Equals(lastTime.Subtract(TimeSpan.FromMinutes(1)))).ToList();
            }

            return result;
        }
        /**
         * 室外机脏堵(适合为单系统(多对或者一对一)时候使用)
         * @param oduInformationList
         * @return
         */
        public List<ResultEntity> CheckIfOduDirtyBlocking(List<OduInformation> oduInformationList)
        {
            List<ResultEntity> result = new List<ResultEntity>();
            // A null blocking or T4 value makes these comparisons false, so that record is
            // dropped. Blocking must be 1 to 10 and T4 must be above 30.
            List<ResultEntity> originResult = oduInformationList
              .Where(item => (item.Odu_blocking_situation >= 1 && item.Odu_blocking_situation <= 10) && item.Odu_t4 > 30)
               .Select(item => new ResultEntity()
               {
                AlarmStatus = true,
                DeviceAddress = item.OduAddress,
                Blocking = item.Odu_blocking_situation,
                AlarmTime = item.TimeStamp
               }).ToList();
            // Only candidates whose time is in iduAvgEvaporationTempHighTimeGroup are kept, which
            // ties this alarm to the same indoor times the heat-dissipation check uses.
            result = originResult.Where(item => iduAvgEvaporationTempHighTimeGroup.Select(w => w.TimeStamp).Contains(item.AlarmTime)).ToList();
            if (result.Count > 0)
            {
                // This gives one alarm per address, carrying the blocking level and time of that
                // address's last match.
                result = result
                   .GroupBy(g => g.DeviceAddress)
                   .Select(item => new ResultEntity()
                   {
                    AlarmStatus = true,
                    DeviceAddress = item.Key,
                    Blocking = item.Last().Blocking,
                    AlarmTime = item.Last().AlarmTime
                   }).ToList();
            }
            // These lines write the shared time groups and the collapsed result as JSON to the
            // console, before the real-time filter runs.
            Console.WriteLine(">>>>>>>>>>>>>> the oduRunCoolEnoughTimeGroup : " + JsonUtil.ToJson(oduRunCoolEnoughTimeGroup));
            Console.WriteLine(">>>>>>>>>>>>>> the iduAvgEvaporationTempHighTimeGroup : " + JsonUtil.ToJson(iduAvgEvaporationTempHighTimeGroup));
            Console.WriteLine(">>>>>>>>>>>>>> the oduDirtyBlocking : " + JsonUtil.ToJson(result));
            // This applies the same real-time window as the heat-dissipation check: the last
            // outdoor time and one minute before it.
            if (appData.IsDiagnosisRealTime == true && result.Count > 0)
            {
                DateTime lastTime = oduInformationList.Last().TimeStamp.GetValueOrDefault();
                Console.WriteLine(">>>>>>>>>>>>>> the lastTime : " + lastTime.ToString("yyyy-MM-dd HH:mm:ss"));
                result = result.Where(item => item.AlarmTime.Equals(lastTime) || item.AlarmTime.Equals(lastTime.Subtract(TimeSpan.FromMinutes(1)))).ToList();
            }
            return result;
        }
    }
}
