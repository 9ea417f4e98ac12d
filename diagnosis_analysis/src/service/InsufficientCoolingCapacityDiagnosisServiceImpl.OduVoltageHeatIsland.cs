/*
 * Two outdoor-unit diagnoses run over per-second records: low voltage while frequency limiting is
 * active, and a heat-island effect where outdoor ambient temperature climbs above its starting or
 * weather-station level. Each method groups records by OduAddress and walks each group in input
 * order, keeping per-device run timers that depend on the previous record's state. A record can
 * raise an alarm only if its timestamp also appears in iduAvgEvaporationTempHighTimeGroup. Alarms
 * are then reduced to the last one per device. In real-time mode, only alarms at the final
 * timestamp or one minute before it are returned.
 */
using diagnosis_analysis.model;
using System;
using System.Collections.Generic;
using System.Linq;

namespace diagnosis_analysis.service
{
    public partial class InsufficientCoolingCapacityDiagnosisServiceImpl : InsufficientCoolingCapacityDiagnosisService
    {
        /// <summary>
        /// Raises an alarm when both the low-voltage timer and the compressor timer run long enough
        /// and Odu_vac is under 80% of the reference value chosen from the nominal voltage code.
        /// </summary>
        public List<ResultEntity> CheckIfOduLowVoltageEnable(List<OduInformation> oduInformationList)
        {
            List<ResultEntity> resultEntities = new List<ResultEntity>();

            // GroupBy keeps input order inside each group, so the timers below rely on each
            // device's records already being sorted by time.
            IEnumerable<IGrouping<int?, OduInformation>> OduAddressGroup = oduInformationList.GroupBy(oduInformation => oduInformation.OduAddress);
            foreach (var group in OduAddressGroup)
            {
                // The same device address
                int deviceAddress = group.Key.GetValueOrDefault();
                DateTime lastTime = new DateTime();
                int? lastSystemRunMode = null;
                int? lastCompressorSignal = null;
                double lowVoltageTime = 0;
                double compressorSignalTime = 0;
                // The first non-null nominal voltage code in the group applies to every record of
                // that device.
                int? NominalVoltage = group.Select(item => item.Odu_nominal_voltage).Where(item => item.HasValue).FirstOrDefault();
                foreach (OduInformation oduInformation in group)
                {
                    // We will deal with record of every second by time filed in db
                    DateTime currentDateTime = oduInformation.TimeStamp.GetValueOrDefault();

                    int systemRunMode = oduInformation.System_run_mode.GetValueOrDefault();
                    int emergencyStoppage = oduInformation.System_power_limit.GetValueOrDefault();

                    int OduFrequencyLimitingStatus = oduInformation.Odu_frequencyLimitingStatus.GetValueOrDefault();

                    double NominalCurrent = 0;
                    // Codes 0 to 2 divide the line voltage by √3, and code 3 uses 220 directly.
                    // For code 0, 380/1.732 ≈ 219.4 gives an alarm limit of about 175.5. Any other
                    // code or null leaves the value at 0, so the Odu_vac test then needs a value
                    // below 0.
                    if (NominalVoltage != null && NominalVoltage == 0)
                    { NominalCurrent = 380 / Math.Sqrt(3); }
                    else if (NominalVoltage != null && NominalVoltage == 1)
                    { NominalCurrent = 220 / Math.Sqrt(3); }
                    else if (NominalVoltage != null && NominalVoltage == 2)
                    { NominalCurrent = 480 / Math.Sqrt(3); }
                    else if (NominalVoltage != null && NominalVoltage == 3)
                    { NominalCurrent = 220; }

                    int odu_lac = oduInformation.Odu_vac.GetValueOrDefault();


                    // Times have passed for different states of the machine in succession
                    if (lastCompressorSignal != null && (lastCompressorSignal == 2 || lastCompressorSignal == 4))//Compressor is running time
                    {
                        compressorSignalTime += CalculationTimeDisparity(currentDateTime, lastTime);
                    }
                    else
                    {
                        compressorSignalTime = 0;
                    }


                    // lastSystemRunMode holds the previous record's Odu_frequencyLimitingStatus,
                    // not a run mode. Status 1 builds up the low-voltage time, and any other
                    // status resets it.
                    if (lastSystemRunMode != null && lastSystemRunMode == 1)
                    {
                        lowVoltageTime += CalculationTimeDisparity(currentDateTime, lastTime);
                    }
                    else
                    {
                        lowVoltageTime = 0;
                    };
                    bool isBetween_high_lower = iduAvgEvaporationTempHighTimeGroup.Select(s=>s.TimeStamp).Contains(currentDateTime);

                    if (isBetween_high_lower && (lowVoltageTime >= 11 && compressorSignalTime >= 31 && odu_lac < (NominalCurrent * 0.8)))
                    {
                        ResultEntity resultEntity = new ResultEntity();
                        resultEntity.AlarmStatus = true;
                        resultEntity.AlarmTime = currentDateTime;
                        resultEntity.DeviceAddress = deviceAddress;
                        resultEntities.Add(resultEntity);
                    }

                    // These are saved after the alarm test, so each record is judged by its own
                    // timestamp but by the previous record's states.
                    lastCompressorSignal = systemRunMode;
                    lastSystemRunMode = OduFrequencyLimitingStatus;
                    lastTime = currentDateTime;
                }
            }

            //Per device, takes the last
            if (resultEntities.Count > 0) {
                // Every alarm for a device is replaced by one entry carrying the time of the last
                // qualifying record in input order.
                resultEntities = resultEntities.GroupBy(g=>g.DeviceAddress).Select(item=>new ResultEntity(){
                    AlarmStatus=true,
                    DeviceAddress=item.Key,
                    AlarmTime=item.Last().AlarmTime
                }).ToList();
            }

            //Return to real-time diagnostic logic
            if (appData.IsDiagnosisRealTime.GetValueOrDefault() && resultEntities.Count > 0)
            {
                // The reference time is the last record of the whole input list, not of each
                // device, and a match must be exact.
                DateTime lastTime = oduInformationList.Last().TimeStamp.GetValueOrDefault();
                resultEntities = resultEntities.Where(item => item.AlarmTime.Equals(lastTime) || item.AlarmTime.Equals(lastTime.Subtract(TimeSpan.FromMinutes(1)))).ToList();
            }
            return resultEntities;
        }

        /// <summary>
        /// Raises an alarm when, after 30 or more of compressor running, T4 is above 30, a listed
        /// frequency-limiting status is active, and T4 has risen at least 5 since compressor start
        /// or is at least 10 above the weather temperature.
        /// </summary>
        public List<ResultEntity> CheckIfOduheatIslandeffect(List<OduInformation> oduInformationList)
        {
            List<ResultEntity> resultEntities = new List<ResultEntity>();
            // Collects the T4 readings behind each device's alarms. A null address and address 0
            // both become key 0, and Dictionary.Add requires each key to be new.
            Dictionary<int, List<EnvironmentTempInfo>> environmentTempInfosMap = new Dictionary<int, List<EnvironmentTempInfo>>();
            IEnumerable<IGrouping<int?, OduInformation>> OduAddressGroup = oduInformationList.GroupBy(oduInformation => oduInformation.OduAddress);
            foreach (var group in OduAddressGroup)
            {
                List<EnvironmentTempInfo> environmentTempInfos = new List<EnvironmentTempInfo>();
                int deviceAddress = group.Key.GetValueOrDefault();
                environmentTempInfosMap.Add(deviceAddress, environmentTempInfos);
                DateTime lastTime = new DateTime();
                int? lastSystemRunMode = null;
                double cTimeOfCompressorsRunning = 0;
                double coolingOutdoorUnitAmbientTemperatureMaximum = 0;
                bool anyDefrostOrliquid_return_control_modeExisted = false;
                // Set once per device, the first time the running timer reaches 30, and never
                // cleared, even after the compressor stops.
                double? t4FirstReachArroundSpecifiedThreshold = null;
                // Holds the T4 of the record just before the most recent change into run mode 2 or
                // 4, which is the baseline for the 5-degree rise.
                double? tmp_cTimeOfCompressorsRunning_5 = null;

                // The same device address
                foreach (OduInformation oduInformation in group)
                {

                    // We will deal with record of every second by time filed in db
                    DateTime currentDateTime = oduInformation.TimeStamp.GetValueOrDefault();

                    int compressorSignal = oduInformation.Compressor_start_signal.GetValueOrDefault();

                    int OduFrequencyLimitingStatus = oduInformation.Odu_frequencyLimitingStatus.GetValueOrDefault();

                    int currentSystem_run_mode = oduInformation.System_run_mode.GetValueOrDefault();

                    // Environment Ambient Temperature
                    double environmentTemperatureOfOduAmbientT4 = oduInformation.Odu_t4.GetValueOrDefault();
                    double? weatherT4 = null;
                    WeatherData weatherData = null;
                    if (weatherInformation != null) {
                         // Takes the first weather observation whose hour matches the record's
                         // hour or the hour before it. With none found, weatherT4 stays null.
                         weatherData = weatherInformation.WeatherHistoryList.Where(item => item.ObsTime.ToString("yyyy-MM-dd HH").Equals(currentDateTime.ToString("yyyy-MM-dd HH")) || item.ObsTime.AddHours(1).ToString("yyyy-MM-dd HH").Equals(currentDateTime.ToString("yyyy-MM-dd HH"))).FirstOrDefault();
                    }
                    if (weatherData != null) {
                        weatherT4 = weatherData.Temp;
                    }


                    // Times have passed for different states of the machine in succession
                    if (lastSystemRunMode != null && (lastSystemRunMode == 2 || lastSystemRunMode == 4))//Compressor is running time
                    {
                        cTimeOfCompressorsRunning += CalculationTimeDisparity(currentDateTime, lastTime);
                    }
                    else
                    {
                        cTimeOfCompressorsRunning = 0;
                    }


                    // A change is detected only when the previous mode was known and not running
                    // and the current mode is 2 or 4. coolingOutdoorUnitAmbientTemperatureMaximum
                    // still holds the previous record's T4 here.
                    if (lastSystemRunMode != null && lastSystemRunMode != 2 && lastSystemRunMode != 4)
                    {
                        if (currentSystem_run_mode == 2 || currentSystem_run_mode == 4)
                        {
                            tmp_cTimeOfCompressorsRunning_5 = coolingOutdoorUnitAmbientTemperatureMaximum;
                        }
                    }

                    // Recording whether defrost or refrigerant return is active

                    if (OduFrequencyLimitingStatus == 1 || OduFrequencyLimitingStatus == 3 || OduFrequencyLimitingStatus == 4 ||
                            OduFrequencyLimitingStatus == 5 || OduFrequencyLimitingStatus == 6 ||
                            OduFrequencyLimitingStatus == 7 || OduFrequencyLimitingStatus == 8 || OduFrequencyLimitingStatus == 9)
                    { anyDefrostOrliquid_return_control_modeExisted = true; }
                    else { anyDefrostOrliquid_return_control_modeExisted = false; }


                    // Because of this ordering, T4 is captured on the same record whose timer
                    // first reaches 30, before the alarm test uses it.
                    if (cTimeOfCompressorsRunning >= 30 && t4FirstReachArroundSpecifiedThreshold == null)
                    {
                        t4FirstReachArroundSpecifiedThreshold = environmentTemperatureOfOduAmbientT4;
                    }


                    //Check if it is truly abnormal

                    if (cTimeOfCompressorsRunning >= 30 && environmentTemperatureOfOduAmbientT4 > 30 &&
                            anyDefrostOrliquid_return_control_modeExisted &&
                          iduAvgEvaporationTempHighTimeGroup.Select(s => s.TimeStamp).Contains(currentDateTime) &&
                            ((t4FirstReachArroundSpecifiedThreshold - tmp_cTimeOfCompressorsRunning_5 >= 5)||
                               (environmentTemperatureOfOduAmbientT4-weatherT4 >= 10))
                     )
                    {
                        ResultEntity resultEntity = new ResultEntity();
                        resultEntity.AlarmStatus = true;
                        resultEntity.AlarmTime = currentDateTime;
                        resultEntity.DeviceAddress = deviceAddress;
                        resultEntities.Add(resultEntity);
                        environmentTempInfos.Add(new EnvironmentTempInfo() { TimeStamp = currentDateTime, T4 = environmentTemperatureOfOduAmbientT4,WeatherT4=weatherT4 });
                    }

                    lastSystemRunMode = currentSystem_run_mode;
                    // Despite its name, this keeps only the latest T4, so the next record sees the
                    // previous reading as its pre-start value.
                    coolingOutdoorUnitAmbientTemperatureMaximum = environmentTemperatureOfOduAmbientT4;
                    lastTime = currentDateTime;
                }
            }
            if (resultEntities.Count > 0) {
                // Each device keeps the time of its last alarm plus the full list of T4 readings
                // gathered for it in the map.
                resultEntities = resultEntities.GroupBy(g => g.DeviceAddress).Select(item => new ResultEntity()
                {
                    AlarmStatus = true,
                    DeviceAddress = item.Key,
                    AlarmTime = item.Last().AlarmTime,
                    EnvironmentTempInfos = environmentTempInfosMap[item.Key.Value]
                }).ToList();
            }
            //Return to real-time diagnostic logic
            if (appData.IsDiagnosisRealTime.GetValueOrDefault() && resultEntities.Count > 0)
            {
                // As in the low-voltage check, only devices whose last alarm falls exactly on the
                // list's final timestamp, or one minute earlier, are kept.
                DateTime lastTime = oduInformationList.Last().TimeStamp.GetValueOrDefault();
                resultEntities = resultEntities.Where(item => item.AlarmTime.Equals(lastTime) || item.AlarmTime.Equals(lastTime.Subtract(TimeSpan.FromMinutes(1)))).ToList();
            }
            return resultEntities;
        }



    }



}
