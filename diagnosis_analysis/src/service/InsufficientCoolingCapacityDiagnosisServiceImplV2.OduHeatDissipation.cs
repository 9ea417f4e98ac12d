/*
 * Checks outdoor-unit records, address by address, for signs of poor heat dissipation, and raises
 * at most one alarm per address. Records are grouped by address and walked in input order. The
 * previous record's values are kept in local variables, so each step compares the prior sample
 * with the current one. Running timers come from CalculationTimeDisparity, and the
 * weatherInformation field supplies the ambient temperature. When an alarm fires, that unit's T4
 * readings since startup are stored in a map and attached to the merged results.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using diagnosis_analysis.model;

namespace diagnosis_analysis.service
{
    public partial class InsufficientCoolingCapacityDiagnosisServiceImplV2
    {

        /// <summary>
        /// Records with a null OduAddress are skipped, and an address that never meets the alarm
        /// rule adds nothing to the result.
        /// </summary>
        public List<ResultEntity> CheckIfOduPoorHeatDissipation(List<OduInformation> oduInformationList)
        {
            Console.WriteLine("Enter CheckIfOduPoorHeatDissipation diagnosis analysis.");
            var resultEntityList = new List<ResultEntity>();

            // Holds one temperature list per address. A list is filled only if its address alarms,
            // and it is read back when the results are merged.
            Dictionary<int, List<EnvironmentTempInfo>> environmentTempInfosMap = new Dictionary<int, List<EnvironmentTempInfo>>();

            var oduInformationListGroup = oduInformationList.Where(oduInformation => oduInformation.OduAddress.HasValue).GroupBy(oduInformation => oduInformation.OduAddress);

            foreach (var items in oduInformationListGroup)
            {
                List<EnvironmentTempInfo> environmentTempInfos = new List<EnvironmentTempInfo>();
                // The key is never null because null addresses were filtered out, and grouping
                // makes each key unique, so Add cannot collide.
                int oduAddress = items.Key.GetValueOrDefault();
                environmentTempInfosMap.Add(oduAddress, environmentTempInfos);
                // These hold the previous record's state. On the first record lastModeStatus and
                // lastTeMin are null, so both accumulating timers start at zero. A default
                // oduOpenDateTime means no startup has been seen yet.
                DateTime lastDateTime = new DateTime();
                int lastFrequencyLimitingStatus = 0;
                int? lastModeStatus = null;
                int? lastStatusSwitch = null;
                double? lastTeMin = null;
                double? lastTes = null;
                double lastOduT4 = 0;
                double keepHighPressureTime = 0;
                double keepLowPressureTime = 0;
                bool pressureLimitingProtectionSwitch = false;
                double? T4b = null;
                int? lastBackupMode = null;
                double frequencyLimitingProtectionDuration = 0;
                DateTime oduOpenDateTime = new DateTime();
                bool isFirstSettingT4 = false;

                foreach (OduInformation oduInformation in items)
                {
                    DateTime currentDateTime = oduInformation.TimeStamp.GetValueOrDefault();
                    int? cSs = oduInformation.Compressor_start_signal;
                    int currentStatusSwitch = cSs.GetValueOrDefault();
                    int? frequencyLimitingStatus = oduInformation.Odu_frequencyLimitingStatus;
                    int currentFrequencyLimitingStatus = frequencyLimitingStatus.GetValueOrDefault();
                    int? oduRunMode = oduInformation.System_run_mode;
                    int currentOduRunMode = oduRunMode.GetValueOrDefault();
                    int? oduBackfunction = oduInformation.System_backup;
                    int currentOduBackfunction = oduBackfunction.GetValueOrDefault();
                    double? systemTeMin = oduInformation.System_teMin;
                    double currentSystemTeMin = systemTeMin.GetValueOrDefault();
                    double? systemTes = oduInformation.System_tes;
                    double currentSystemTes = systemTes.GetValueOrDefault();
                    double? oduT4 = oduInformation.Odu_t4;
                    double currentOduT4 = oduT4.GetValueOrDefault();
                    double? weatherT4 = null;


                    WeatherData weatherData = null;
                    if (this.weatherInformation != null)
                    {
                        var weatherDataList = this.weatherInformation.WeatherHistoryList;
                        if (weatherDataList != null && weatherDataList.Count > 0)
                        {
                            // Takes the first history entry whose observation hour is the record's
                            // hour or the hour before. For example, a 13:40 observation matches a
                            // 14:20 record through AddHours(1).
                            weatherData = this.weatherInformation.WeatherHistoryList
                                .Where(item => item.ObsTime.ToString("yyyy-MM-dd HH").Equals(currentDateTime.ToString("yyyy-MM-dd HH")) || item.ObsTime.AddHours(1).ToString("yyyy-MM-dd HH").Equals(currentDateTime.ToString("yyyy-MM-dd HH")))
                                .FirstOrDefault();
                            if (weatherData != null)
                            {
                                weatherT4 = weatherData.Temp;
                            }
                        }
                        else
                        {
                            // With no history list, the single current observation is used under
                            // the same rule of same hour or previous hour.
                            DateTime weatherObsTime = this.weatherInformation.ObsTime.GetValueOrDefault();
                            if (weatherObsTime.ToString("yyyy-MM-dd HH").Equals(currentDateTime.ToString("yyyy-MM-dd HH")) || weatherObsTime.AddHours(1).ToString("yyyy-MM-dd HH").Equals(currentDateTime.ToString("yyyy-MM-dd HH")))
                            {
                                weatherT4 = this.weatherInformation.Temp;
                            }
                        }

                    }

                    // Protection counts as active when the previous record's limiting status is 1
                    // or any value from 3 to 9.
                    if (lastFrequencyLimitingStatus == 1 || lastFrequencyLimitingStatus == 3 || lastFrequencyLimitingStatus == 4 || lastFrequencyLimitingStatus == 5 || lastFrequencyLimitingStatus == 6 || lastFrequencyLimitingStatus == 7 || lastFrequencyLimitingStatus == 8 || lastFrequencyLimitingStatus == 9)
                    {
                        pressureLimitingProtectionSwitch = true;
                    }
                    else
                    {
                        pressureLimitingProtectionSwitch = false;
                    }

                    // Adds elapsed time only while the previous record was in mode 2 or 4 with
                    // start signal 7. Any other previous state resets it to zero, so only an
                    // unbroken stretch counts.
                    if (lastModeStatus != null && (lastModeStatus == 2 || lastModeStatus == 4) && lastStatusSwitch != null && lastStatusSwitch == 7)
                    {
                        keepLowPressureTime = keepLowPressureTime + CalculationTimeDisparity(currentDateTime, lastDateTime);
                    }
                    else
                    {
                        keepLowPressureTime = 0;
                    }

                    // Counts unbroken time while the previous TeMin is at least 3 above Tes,
                    // protection is active, and the previous T4 is at least 7 above the weather
                    // temperature. For example, TeMin 5, Tes 1, T4 40 and weather 32 qualify. With
                    // no weather match the timer resets.
                    if (lastTeMin != null && lastTes != null && (lastTeMin - lastTes) >= 3 && pressureLimitingProtectionSwitch == true && weatherT4 != null && (lastOduT4 - weatherT4) >= 7)
                    {
                        frequencyLimitingProtectionDuration = frequencyLimitingProtectionDuration + CalculationTimeDisparity(currentDateTime, lastDateTime);
                    }
                    else
                    {
                        frequencyLimitingProtectionDuration = 0;
                    }

                    // A change from mode 0 to mode 2 or 4 marks a startup. The T4 just before it
                    // becomes the baseline, and the start time is recorded.
                    if (lastModeStatus != null && lastModeStatus == 0 && (currentOduRunMode == 2 || currentOduRunMode == 4))
                    {
                        T4b = lastOduT4;
                        oduOpenDateTime = currentDateTime;
                        isFirstSettingT4 = true;
                    }

                    // Time since startup is measured only in mode 2 or 4 and only after a startup
                    // has been seen. Otherwise the value from the last update stays.
                    if ((currentOduRunMode == 2 || currentOduRunMode == 4) && oduOpenDateTime.ToString("yyyy-MM-dd HH:mm:ss") != "0001-01-01 00:00:00")
                    {
                        keepHighPressureTime = CalculationTimeDisparity(currentDateTime, oduOpenDateTime);
                    }

                    var isCalculated = deviceDataAvailableTimeGroup.Select(s => s.TimeStamp).Contains(lastDateTime);

                    // Alarms when low-pressure running has reached 21 with backup mode 0, and one
                    // more condition holds. Either T4 has risen at least 5 above the startup
                    // baseline once 30 has passed, or limiting protection has lasted 11. The
                    // thresholds are in the units CalculationTimeDisparity returns.
                    if (keepLowPressureTime >= 21 && lastBackupMode == 0 && ((keepHighPressureTime >= 30 && isFirstSettingT4 && (currentOduT4 - T4b) >= 5) || (frequencyLimitingProtectionDuration >= 11)))
                    {
                        // T4a carries the startup baseline and T4b the current T4. AlarmTime and
                        // the other readings come from the previous record.
                        var resultEntity = new ResultEntity()
                        {
                            AlarmStatus = true,
                            AlarmTime = lastDateTime,
                            DeviceAddress = oduAddress,
                            TeMin = lastTeMin,
                            Tes = lastTes,
                            T4 = lastOduT4,
                            WeatherT4 = weatherT4,
                            T4a = T4b,
                            T4b = currentOduT4
                        };
                        resultEntityList.Add(resultEntity);

                        // Gathers this address's records from startup onward, each tagged with the
                        // current weather temperature. If no startup was seen, the default start
                        // time lets every timestamped record through.
                        List<EnvironmentTempInfo> etInfos = oduInformationList.Where(item => item.OduAddress.Equals(oduAddress) && item.TimeStamp >= oduOpenDateTime).Select(item => new EnvironmentTempInfo() { TimeStamp = item.TimeStamp.GetValueOrDefault(), T4 = item.Odu_t4, WeatherT4 = weatherT4 }).ToList();
                        environmentTempInfos.AddRange(etInfos);
                        // Ends the scan of this address after its first alarm.
                        break;
                    }

                    // Closes the T4-rise check once more than 31 has passed since startup. That
                    // branch therefore applies only in a short window after a startup.
                    if (keepHighPressureTime > 31 && isFirstSettingT4)
                    {
                        isFirstSettingT4 = false;
                    }

                    // Shifting current values into the last values must come after all the
                    // comparisons above.
                    lastFrequencyLimitingStatus = currentFrequencyLimitingStatus;
                    lastModeStatus = currentOduRunMode;
                    lastStatusSwitch = currentStatusSwitch;
                    lastOduT4 = currentOduT4;
                    lastTeMin = currentSystemTeMin;
                    lastTes = currentSystemTes;
                    lastBackupMode = currentOduBackfunction;
                    lastDateTime = currentDateTime;
                }
            }


            if (resultEntityList.Count > 0)
            {
                // Rebuilds one entry per address from its last result and attaches that address's
                // temperature list. The map lookup cannot miss, because every alarming address was
                // added to the map.
                resultEntityList = resultEntityList.GroupBy(g => g.DeviceAddress).Select(item => new ResultEntity()
                {
                    AlarmStatus = true,
                    DeviceAddress = item.Key,
                    AlarmTime = item.Last().AlarmTime,
                    TeMin = item.Last().TeMin,
                    Tes = item.Last().Tes,
                    T4 = item.Last().T4,
                    T4a = item.Last().T4a,
                    T4b = item.Last().T4b,
                    EnvironmentTempInfos = environmentTempInfosMap[item.Key.Value]
                }).ToList();
            }
            return resultEntityList;

        }



    }
}
