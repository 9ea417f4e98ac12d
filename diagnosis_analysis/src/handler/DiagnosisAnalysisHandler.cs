/*
 * Runs capacity diagnosis for an air-conditioning system from indoor, outdoor and special records
 * passed in as JSON, and returns the findings as JSON. GetIndoorInfo has to run first: it stores
 * the application flags, weather data and device shadow map that both diagnosis entry points read,
 * and it caches the indoor, outdoor and system property JSON that the getters return. The cooling
 * entry point runs the history checks and then one of two branches. In test mode it computes only
 * a run-time estimate. In real-time mode it works through staged checks (sensor, system, T4,
 * stability, refrigerant, complex) and stops at the first stage that reports a problem. Each stage
 * writes its findings onto one shared result object, which is serialized at the end. The
 * special-information list parsed from the caller's JSON is replaced by entries built from the
 * shadow map before any check runs.
 */
using diagnosis_analysis.service;
using diagnosis_analysis.util;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Dynamic;
using System.Linq;

namespace diagnosis_analysis.handler
{
    /// <summary>
    /// Instances carry state from GetIndoorInfo into the later diagnosis and getter calls, so one
    /// instance holds the data of the most recent GetIndoorInfo call only.
    /// </summary>
    public class DiagnosisAnalysisHandler
    {
        #region Instance

        /// <summary>
        /// Holds the object returned by the service's Instance property. Both entry points write
        /// AppData and WeatherInformation onto it before any check runs, so any other code holding
        /// that object sees these values too.
        /// </summary>
        private InsufficientCoolingCapacityDiagnosisServiceImplV2 coolingCapacityDiagnosisServiceV2 = InsufficientCoolingCapacityDiagnosisServiceImplV2.Instance;

        /// <summary>
        /// Used only by HandlerHeatSimpleDiagnosis.
        /// </summary>
        private InsufficientHeatCapacityDiagnosisServiceImpl heatingCapacityDiagnosisService = InsufficientHeatCapacityDiagnosisServiceImpl.Instance;

        #endregion

        #region App appData

        /// <summary>
        /// Set by GetIndoorInfo. DirectData replaces PropertiesData when both are present. If
        /// neither is present, the earlier value is kept, which is null on a new instance. Both
        /// entry points dereference this field straight away, so a null here throws.
        /// </summary>
        private model.AppData appData;

        /// <summary>
        /// Weather data from the last GetIndoorInfo call, handed to the cooling service unchanged.
        /// </summary>
        private model.WeatherInformation weatherInformation;

        /// <summary>
        /// JSON array of the flattened Props of every device item typed "indoor". It is built by
        /// GetIndoorInfo and is also that method's return value.
        /// </summary>
        private string indoorInfo;

        /// <summary>
        /// JSON array of the flattened Props of every "outdoor" device item, returned as-is by
        /// GetOutdoorInfo.
        /// </summary>
        private string outdoorInfo;

        /// <summary>
        /// JSON array of the flattened Props of every "vrf" device item, returned as-is by
        /// GetSysInfo.
        /// </summary>
        private string sysInfo;

        /// <summary>
        /// Device list from the last GetIndoorInfo call. This class reads it only through the local
        /// copy inside that method.
        /// </summary>
        private List<model.CommonObject> deviceDataInfo;

        /// <summary>
        /// Shadow data keyed by shadow name. UpdateSpecialInfo decides what each entry describes
        /// from substrings of the key, so the key text matters and not just the value.
        /// </summary>
        private Dictionary<string, model.DeviceShadowInfo> deviceShadowDataInfo;

        #endregion

        /// <summary>
        /// 处理制冷能力诊断入口
        /// </summary>
        /// <param name="iduJson">室内机数据JSON</param>
        /// <param name="oduJson">室外机数据JSON</param>
        /// <param name="specialJson">SpecialInfo数据JSON</param>
        public string HandlerCoolingCapacityDiagnosis(string iduJson, string oduJson, string specialJson)
        {
            //Start Step1: Get all params from parameters.
            var iduInformationList = JsonUtil.ToList<model.IduInformation>(iduJson.Replace("NaN", "null"));
            // As with the indoor list, every literal NaN substring is turned into null before
            // parsing, including one inside a string value. This lets the JSON parser accept the
            // input, and the matching nullable fields come out null.
            var oduInformationList = JsonUtil.ToList<model.OduInformation>(oduJson.Replace("NaN", "null"));
            var specialInformationList = JsonUtil.ToList<model.SpecialInformation>(specialJson.Replace("NaN", "null"));
            //Start Step2: Set all params value in memery.
            coolingCapacityDiagnosisServiceV2.AppData = this.appData;
            // The service reads these through properties during its checks, so they must be
            // assigned before the first Check call. They carry whatever the last GetIndoorInfo
            // stored.
            coolingCapacityDiagnosisServiceV2.WeatherInformation = this.weatherInformation;
            // All three flags are nullable, and null is treated exactly like false below.
            bool? isDiagnosisHistory = this.appData.IsDiagnosisHistory;
            bool? isDiagnosisRealTime = this.appData.IsDiagnosisRealTime;
            // Test mode is checked before real-time mode, so when both are set only the test
            // branch runs.
            bool? isOpenTest = this.appData.IsOpenSpecialTestMode;
            //Start Step3: Update specialInformationList.
            UpdateSpecialInfo(specialInformationList);
            // initialise the cooling diagnosis result
            var coolingCapacityDiagnosisResult = new model.CoolingCapacityDiagnosisResult();
            //Start Step4: Do history diagnosis.

            if (isDiagnosisHistory != null && isDiagnosisHistory.Value)
            {
                // History checks run whenever the history flag is set, independent of the other
                // two flags. Their findings stay on the result even if a later branch returns
                // early. The "no exception" marker is set only when none of the history checks
                // reported anything.
                bool isHaveException = HandlerSimpleDiagnosis(coolingCapacityDiagnosisResult, oduInformationList, iduInformationList, specialInformationList);
                if (!isHaveException)
                {
                    coolingCapacityDiagnosisResult.IsHistorySystemNoException = new model.ResultEntity()
                    {
                        AlarmStatus = true
                    };
                }
            }
            //Start Step5: Do real time diagnosis.
            if (isOpenTest != null && isOpenTest.Value)
            {
                // Test mode computes only the run-time estimate and returns at once, skipping
                // every real-time stage. A null estimate is stored as the default value of its
                // type.
                var runCoolingNeedTime = coolingCapacityDiagnosisServiceV2.CheckDeviceRunCoolingNeedTime(oduInformationList, iduInformationList, specialInformationList);
                coolingCapacityDiagnosisResult.RunCoolingTestNeedTime = runCoolingNeedTime.RunCoolingTestNeedTime ?? default;
                return JsonUtil.ToJson(coolingCapacityDiagnosisResult);
            }
            else if (isDiagnosisRealTime != null && isDiagnosisRealTime.Value)
            {
                // Data availability is recorded for the caller but does not stop the flow on its
                // own.
                coolingCapacityDiagnosisResult.IsDeviceDataAvailable = coolingCapacityDiagnosisServiceV2.CheckIfDeviceDataAvailable(oduInformationList, iduInformationList, specialInformationList);
                // A sensor fault ends real-time diagnosis here, so every later stage's field on
                // the result keeps its initial value.
                bool isHaveSensorException = HandlerSensorExceptionDiagnosis(coolingCapacityDiagnosisResult, oduInformationList, iduInformationList, specialInformationList);
                if (isHaveSensorException)
                {
                    return JsonUtil.ToJson(coolingCapacityDiagnosisResult);
                }
                // A system fault (pipeline mismatch or closed stop valve) also ends real-time
                // diagnosis before the T4, stability, refrigerant and complex stages.
                bool isHaveSystemException = HandlerSystemExceptionDiagnosis(coolingCapacityDiagnosisResult, oduInformationList, iduInformationList, specialInformationList);
                if (isHaveSystemException)
                {
                    return JsonUtil.ToJson(coolingCapacityDiagnosisResult);
                }
                // If the T4 status is null or false, the stability and refrigerant stages are
                // skipped, but the complex stage below still runs.
                var isT4Available = coolingCapacityDiagnosisServiceV2.CheckIfT4Available(oduInformationList);
                coolingCapacityDiagnosisResult.T4Available = isT4Available;
                var isHaveRefrigerantException = false;
                if (isT4Available.AlarmStatus ?? false)
                {
                    bool isTimeout = false;
                    // Null counts as 0 for both values. A diagnosis number of 6 or a time of 61
                    // counts as a timeout; exactly 5 and exactly 60 do not. On timeout, stability
                    // and refrigerant checks are skipped and the refrigerant flag stays false.
                    if ((appData.DiagnosisNumber ?? default(int)) > 5 || (appData.DiagnosisTime ?? default(int)) > 60)
                    {
                        isTimeout = true;
                    }
                    // Console output is the only trace of the timeout decision, because the result
                    // does not record it.
                    System.Console.WriteLine("The isTimeout is " + isTimeout.ToString());
                    if (!isTimeout)
                    {
                        // Only an explicit false status returns early here. A null status compares
                        // unequal to false, so diagnosis goes on to the refrigerant stage.
                        coolingCapacityDiagnosisResult.IsSystemStable = coolingCapacityDiagnosisServiceV2.CheckIfSystemStable(oduInformationList, iduInformationList, specialInformationList);
                        if (coolingCapacityDiagnosisResult.IsSystemStable.AlarmStatus == false)
                        {
                            return JsonUtil.ToJson(coolingCapacityDiagnosisResult);
                        }
                        // Its result combines with the complex stage's result below: either one
                        // being true suppresses both "no exception" outcomes.
                        isHaveRefrigerantException = HandlerRefrigerantDiagnosis(coolingCapacityDiagnosisResult, oduInformationList, iduInformationList, specialInformationList);
                        System.Console.WriteLine("The isHaveRefrigerantException is " + isHaveRefrigerantException.ToString());
                    }
                }
                // Runs whenever the sensor and system stages found nothing, whether or not T4,
                // stability or refrigerant checks took place.
                bool isHaveComplexException = HandlerComplexDiagnosis(coolingCapacityDiagnosisResult, oduInformationList, iduInformationList, specialInformationList);
                // The high-return-temperature test is evaluated only when neither the complex nor
                // the refrigerant stage reported a problem.
                if (!isHaveComplexException && !isHaveRefrigerantException)
                {
                    // Only rows with a non-null IduAddress count, and the last such row's
                    // TimeStamp fixes the snapshot; a list with no addressed row also gives
                    // DateTime's default. A null TimeStamp on
                    // that row gives DateTime's default, and then only rows whose TimeStamp equals
                    // that value can match.
                    var lastTime = iduInformationList.Where(item => item.IduAddress != null).LastOrDefault()?.TimeStamp ?? default(DateTime);
                    // A row matches only if its TimeStamp equals the snapshot time, its run mode
                    // is 2 or 6, its on/off and need-power values are 1, and its T1 is at least
                    // 28. Null fields count as 0, so a row with any of these null does not match.
                    // For example, mode 6, on/off 1, need power 1 and T1 28.0 matches, while T1
                    // 27.9 does not.
                    bool isHaveHighReturnTempAndNoException = iduInformationList.Where(item => item.TimeStamp.Equals(lastTime) && ((item.Idu_run_mode ?? default) == 2 || (item.Idu_run_mode ?? default) == 6) && (item.Idu_onoff ?? default) == 1 && (item.Idu_need_power ?? default) == 1 && (item.Indoor_temp_t1 ?? default) >= 28).Count() > 0;
                    // Exactly one of the two outcomes is written, because the second branch tests
                    // the same flag with the opposite sense.
                    if (!isHaveHighReturnTempAndNoException)
                    {
                        coolingCapacityDiagnosisResult.IsRealTimeSystemNoException = new model.ResultEntity()
                        {
                            AlarmStatus = true
                        };
                    }
                    if (isHaveHighReturnTempAndNoException)
                    {
                        // Re-applies the same filter and groups the matching rows by address. Rows
                        // with a null address that happen to share the snapshot TimeStamp fall
                        // into a group keyed by null. Each group's last row supplies the alarm
                        // time, which equals the snapshot time, along with the address and T1.
                        coolingCapacityDiagnosisResult.IsRealTimeReturnTempHighAndSystemNoException = iduInformationList.Where(item =>
                        item.TimeStamp.Equals(lastTime)
                        && ((item.Idu_run_mode ?? default) == 2 || (item.Idu_run_mode ?? default) == 6)
                        && (item.Idu_onoff ?? default) == 1
                        && (item.Idu_need_power ?? default) == 1
                        && (item.Indoor_temp_t1 ?? default) >= 28).
                        GroupBy(g => g.IduAddress).Select(item => new model.ResultEntity()
                        {
                            AlarmStatus = true,
                            AlarmTime = item.Last().TimeStamp,
                            DeviceAddress = item.Last().IduAddress,
                            T1 = item.Last().Indoor_temp_t1
                        }).ToList();
                    }
                }
            }
            // Reached after a full real-time pass, or when neither test nor real-time mode is set.
            // In the second case the result holds only history findings, if any.
            return JsonUtil.ToJson(coolingCapacityDiagnosisResult);
        }

        /// <summary>
        /// Heating entry point, and it returns a cooling result object. Only the history checks
        /// produce findings here, so the real-time and test-mode flags do not change the output.
        /// </summary>
        public string HandlerHeatingCapacityDiagnosis(string iduJson, string oduJson, string specialJson)
        {
            //Start Step1: Get all params from parameters.
            var iduInformationList = JsonUtil.ToList<model.IduInformation>(iduJson.Replace("NaN", "null"));
            var oduInformationList = JsonUtil.ToList<model.OduInformation>(oduJson.Replace("NaN", "null"));
            var specialInformationList = JsonUtil.ToList<model.SpecialInformation>(specialJson.Replace("NaN", "null"));
            //Start Step2: Set all params value in memery.
            coolingCapacityDiagnosisServiceV2.AppData = this.appData;
            // As in the cooling entry point, AppData and weather are written to the cooling
            // service. The heating service used below is not given them by this method.
            coolingCapacityDiagnosisServiceV2.WeatherInformation = this.weatherInformation;
            bool? isDiagnosisHistory = this.appData.IsDiagnosisHistory;
            bool? isDiagnosisRealTime = this.appData.IsDiagnosisRealTime;
            bool? isOpenTest = this.appData.IsOpenSpecialTestMode;
            //Start Step3: Update specialInformationList.
            UpdateSpecialInfo(specialInformationList);
            // initialise the cooling diagnosis result
            var heatingCapacityDiagnosisResult = new model.CoolingCapacityDiagnosisResult();
            //Start Step4: Do history diagnosis.

            if (isDiagnosisHistory != null && isDiagnosisHistory.Value)
            {
                // Runs the heating checks. Any finding leaves the "no exception" marker unset.
                bool isHaveException = HandlerHeatSimpleDiagnosis(heatingCapacityDiagnosisResult, oduInformationList, iduInformationList, specialInformationList);
                if (!isHaveException)
                {
                    heatingCapacityDiagnosisResult.IsHistorySystemNoException = new model.ResultEntity()
                    {
                        AlarmStatus = true
                    };
                }
            }

            // Serializes only what the history branch wrote. When history mode is off, the result
            // holds just its initial values.
            return JsonUtil.ToJson(heatingCapacityDiagnosisResult);
        }

        /// <summary>
        /// Discards the caller's parsed special records and rebuilds the list from the shadow map,
        /// one entry per matching key. Keys containing "gateway" add nothing. A key containing
        /// neither "outdoor", "indoor" nor "gateway" adds a system entry carrying only the protocol
        /// version. The substring tests are case-sensitive, and a key containing both "outdoor" and
        /// "indoor" adds two entries. A null shadow map throws on the loop.
        /// </summary>
        private void UpdateSpecialInfo(List<model.SpecialInformation> specialInformationList)
        {
            Dictionary<string, model.DeviceShadowInfo> shadowDataInfo = this.deviceShadowDataInfo;
            // Clearing in place means the caller's list variable sees the rebuilt contents, which
            // the later checks depend on.
            specialInformationList.Clear();
            foreach (string deviceShadowName in shadowDataInfo.Keys)
            {
                // Matches when none of the three substrings appears, so only these keys produce
                // the system-level entry.
                if (deviceShadowName.Contains("outdoor") == false && deviceShadowName.Contains("indoor") == false && deviceShadowName.Contains("gateway") == false)
                {
                    var systemInfo = shadowDataInfo[deviceShadowName];
                    specialInformationList.Add(new model.SpecialInformation()
                    {
                        Protocol_version = systemInfo.SystemProtocolType
                    });
                }

                if (deviceShadowName.Contains("outdoor"))
                {
                    var outdoorInfo = shadowDataInfo[deviceShadowName];
                    double? outdoorHorsePower = default(double?);
                    // Raw outdoor horse values from 0 to 100 are divided by 10, so 80 gives 8.
                    // Values from 101 to 240 have 90 subtracted, so 120 gives 30. Values outside
                    // both ranges leave the horse power null.
                    if (outdoorInfo.OutdoorHorses <= 100 && outdoorInfo.OutdoorHorses >= 0)
                    {
                        outdoorHorsePower = (outdoorInfo.OutdoorHorses / 10);
                    }
                    else if (outdoorInfo.OutdoorHorses <= 240 && outdoorInfo.OutdoorHorses >= 101)
                    {
                        outdoorHorsePower = (outdoorInfo.OutdoorHorses - 90);
                    }
                    specialInformationList.Add(new model.SpecialInformation()
                    {
                        OduAddress = outdoorInfo.Idx,
                        OduType = outdoorInfo.OduType,
                        Odu_exv1_type = outdoorInfo.Exv1Type,
                        Odu_exv3_type = outdoorInfo.Exv3Type,
                        Odu_run_horse = outdoorHorsePower
                    });
                }

                if (deviceShadowName.Contains("indoor"))
                {
                    var indoorInfo = shadowDataInfo[deviceShadowName];
                    double? indoorHorsePower = default(double?);
                    // Raw indoor horse values below 200 are divided by 10, so 50 gives 5. Values
                    // from 201 to 220 have 180 subtracted, so 210 gives 30. A value of exactly
                    // 200, or anything above 220, leaves it null.
                    if (indoorInfo.IndoorHorses < 200)
                    {
                        indoorHorsePower = (indoorInfo.IndoorHorses / 10);
                    }
                    else if (indoorInfo.IndoorHorses <= 220 && indoorInfo.IndoorHorses >= 201)
                    {
                        indoorHorsePower = (indoorInfo.IndoorHorses - 180);
                    }
                    var exvType = indoorInfo.IndoorType;
                    int indoorExType = 0;
                    // Indoor types 2 and 16 map to EXV type 2, and every other type maps to 0.
                    if (exvType == 2 || exvType == 16)
                    {
                        indoorExType = 2;
                    }
                    specialInformationList.Add(new model.SpecialInformation()
                    {
                        IduAddress = indoorInfo.Idx,
                        IduType = indoorInfo.IndoorType,
                        Idu_exv_type = indoorExType,
                        Idu_run_horse = indoorHorsePower
                    });
                }
            }
            // Logs the rebuilt list so the derived horse-power and EXV values can be checked
            // against the shadow input.
            Console.WriteLine("After update the SpecialInfo is: " + JsonUtil.ToJson(specialInformationList));
        }

        /// <summary>
        /// Runs all eleven cooling history checks without stopping early and stores each finding on
        /// the result. It returns true if any list is non-empty or the overload status is true. A
        /// null overload status counts as no finding, and a check returning a null list would throw
        /// on Count.
        /// </summary>
        private bool HandlerSimpleDiagnosis(model.CoolingCapacityDiagnosisResult coolingCapacityDiagnosisResult, List<model.OduInformation> oduInformationList, List<model.IduInformation> iduInformationList, List<model.SpecialInformation> specialInformationList)
        {
            Console.WriteLine("Enter simple diagnosis analysis.");
            bool isException = false;
            coolingCapacityDiagnosisResult.IduRunLowWindLevel = coolingCapacityDiagnosisServiceV2.CheckIfIduFanLow(iduInformationList, specialInformationList);
            if (coolingCapacityDiagnosisResult.IduRunLowWindLevel.Count > 0)
            {
                isException = true;
            }
            coolingCapacityDiagnosisResult.IduWindOnly = coolingCapacityDiagnosisServiceV2.CheckIfIduWindOnly(iduInformationList);
            if (coolingCapacityDiagnosisResult.IduWindOnly.Count > 0)
            {
                isException = true;
            }
            coolingCapacityDiagnosisResult.IduModeConflict = coolingCapacityDiagnosisServiceV2.CheckIfIduModeConflict(iduInformationList);
            if (coolingCapacityDiagnosisResult.IduModeConflict.Count > 0)
            {
                isException = true;
            }
            coolingCapacityDiagnosisResult.IsRunIduOverload = coolingCapacityDiagnosisServiceV2.CheckIfIduRunOverload(oduInformationList, iduInformationList, specialInformationList);
            if (coolingCapacityDiagnosisResult.IsRunIduOverload.AlarmStatus ?? default(bool))
            {
                isException = true;
            }
            coolingCapacityDiagnosisResult.IduFilterDirtyPlugging = coolingCapacityDiagnosisServiceV2.CheckIfIduFilterDirtyPlugging(iduInformationList, specialInformationList);
            if (coolingCapacityDiagnosisResult.IduFilterDirtyPlugging.Count > 0)
            {
                isException = true;
            }
            coolingCapacityDiagnosisResult.OduLimitPowerEnable = coolingCapacityDiagnosisServiceV2.CheckIfOduLimitPowerEnable(oduInformationList, specialInformationList);
            if (coolingCapacityDiagnosisResult.OduLimitPowerEnable.Count > 0)
            {
                isException = true;
            }
            coolingCapacityDiagnosisResult.OduLowVoltageEnable = coolingCapacityDiagnosisServiceV2.CheckIfOduLowVoltageEnable(oduInformationList, specialInformationList);
            if (coolingCapacityDiagnosisResult.OduLowVoltageEnable.Count > 0)
            {
                isException = true;
            }
            coolingCapacityDiagnosisResult.OduSilent = coolingCapacityDiagnosisServiceV2.CheckIfOduSilent(oduInformationList, iduInformationList, specialInformationList);
            if (coolingCapacityDiagnosisResult.OduSilent.Count > 0)
            {
                isException = true;
            }
            coolingCapacityDiagnosisResult.OduDirtyBlocking = coolingCapacityDiagnosisServiceV2.CheckIfOduDirtyBlocking(oduInformationList, specialInformationList);
            if (coolingCapacityDiagnosisResult.OduDirtyBlocking.Count > 0)
            {
                isException = true;
            }
            coolingCapacityDiagnosisResult.OduHadFault = coolingCapacityDiagnosisServiceV2.CheckIfOduHaveFault(oduInformationList, iduInformationList, specialInformationList);
            if (coolingCapacityDiagnosisResult.OduHadFault.Count > 0)
            {
                isException = true;
            }
            coolingCapacityDiagnosisResult.IduHadFault = coolingCapacityDiagnosisServiceV2.CheckIfIduHaveFault(oduInformationList, iduInformationList, specialInformationList);
            if (coolingCapacityDiagnosisResult.IduHadFault.Count > 0)
            {
                isException = true;
            }
            return isException;
        }

        /// <summary>
        /// Heating counterpart with twelve checks: the same eleven as the cooling version, with
        /// wind-only and mode-conflict also receiving the special list, plus an eco-mode check. All
        /// of them run, and any finding makes it return true.
        /// </summary>
        private bool HandlerHeatSimpleDiagnosis(model.CoolingCapacityDiagnosisResult heatingCapacityDiagnosisResult, List<model.OduInformation> oduInformationList, List<model.IduInformation> iduInformationList, List<model.SpecialInformation> specialInformationList)
        {
            Console.WriteLine("Enter simple diagnosis analysis.");
            bool isException = false;
            heatingCapacityDiagnosisResult.IduRunLowWindLevel = heatingCapacityDiagnosisService.CheckIfIduFanLow(iduInformationList, specialInformationList);
            if (heatingCapacityDiagnosisResult.IduRunLowWindLevel.Count > 0)
            {
                isException = true;
            }
            heatingCapacityDiagnosisResult.IduWindOnly = heatingCapacityDiagnosisService.CheckIfIduWindOnly(iduInformationList, specialInformationList);
            if (heatingCapacityDiagnosisResult.IduWindOnly.Count > 0)
            {
                isException = true;
            }
            heatingCapacityDiagnosisResult.IduModeConflict = heatingCapacityDiagnosisService.CheckIfIduModeConflict(iduInformationList, specialInformationList);
            if (heatingCapacityDiagnosisResult.IduModeConflict.Count > 0)
            {
                isException = true;
            }
            heatingCapacityDiagnosisResult.IsRunIduOverload = heatingCapacityDiagnosisService.CheckIfIduRunOverload(oduInformationList, iduInformationList, specialInformationList);
            if (heatingCapacityDiagnosisResult.IsRunIduOverload.AlarmStatus ?? default(bool))
            {
                isException = true;
            }
            heatingCapacityDiagnosisResult.IduFilterDirtyPlugging = heatingCapacityDiagnosisService.CheckIfIduFilterDirtyPlugging(iduInformationList, specialInformationList);
            if (heatingCapacityDiagnosisResult.IduFilterDirtyPlugging.Count > 0)
            {
                isException = true;
            }
            heatingCapacityDiagnosisResult.OduLimitPowerEnable = heatingCapacityDiagnosisService.CheckIfOduLimitPowerEnable(oduInformationList, specialInformationList);
            if (heatingCapacityDiagnosisResult.OduLimitPowerEnable.Count > 0)
            {
                isException = true;
            }
            heatingCapacityDiagnosisResult.OduLowVoltageEnable = heatingCapacityDiagnosisService.CheckIfOduLowVoltageEnable(oduInformationList, specialInformationList);
            if (heatingCapacityDiagnosisResult.OduLowVoltageEnable.Count > 0)
            {
                isException = true;
            }
            heatingCapacityDiagnosisResult.OduSilent = heatingCapacityDiagnosisService.CheckIfOduSilent(oduInformationList, iduInformationList, specialInformationList);
            if (heatingCapacityDiagnosisResult.OduSilent.Count > 0)
            {
                isException = true;
            }
            heatingCapacityDiagnosisResult.OduDirtyBlocking = heatingCapacityDiagnosisService.CheckIfOduDirtyBlocking(oduInformationList, specialInformationList);
            if (heatingCapacityDiagnosisResult.OduDirtyBlocking.Count > 0)
            {
                isException = true;
            }
            heatingCapacityDiagnosisResult.OduHadFault = heatingCapacityDiagnosisService.CheckIfOduHaveFault(oduInformationList, iduInformationList, specialInformationList);
            if (heatingCapacityDiagnosisResult.OduHadFault.Count > 0)
            {
                isException = true;
            }
            heatingCapacityDiagnosisResult.IduHadFault = heatingCapacityDiagnosisService.CheckIfIduHaveFault(oduInformationList, iduInformationList, specialInformationList);
            if (heatingCapacityDiagnosisResult.IduHadFault.Count > 0)
            {
                isException = true;
            }
            heatingCapacityDiagnosisResult.IduRunEco = heatingCapacityDiagnosisService.CheckIfIduRunEco(iduInformationList, specialInformationList);
            if (heatingCapacityDiagnosisResult.IduRunEco.Count > 0)
            {
                isException = true;
            }
            return isException;
        }

        /// <summary>
        /// Runs the T1, T2a, T2 and T2b sensor checks in turn. All four run even after one reports,
        /// so every sensor finding reaches the result. The timestamps logged before and after give
        /// the stage's duration.
        /// </summary>
        private bool HandlerSensorExceptionDiagnosis(model.CoolingCapacityDiagnosisResult coolingCapacityDiagnosisResult, List<model.OduInformation> oduInformationList, List<model.IduInformation> iduInformationList, List<model.SpecialInformation> specialInformationList)
        {
            Console.WriteLine("Enter sensor exception diagnosis analysis with start time " + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss:fff"));
            bool isException = false;
            coolingCapacityDiagnosisResult.IduT1SensorExcption = coolingCapacityDiagnosisServiceV2.CheckIfIduT1SensorExcption(iduInformationList, specialInformationList);
            if (coolingCapacityDiagnosisResult.IduT1SensorExcption.Count > 0)
            {
                isException = true;
            }
            coolingCapacityDiagnosisResult.IduT2aSensorExcption = coolingCapacityDiagnosisServiceV2.CheckIfIduT2aSensorExcption(oduInformationList, iduInformationList, specialInformationList);
            if (coolingCapacityDiagnosisResult.IduT2aSensorExcption.Count > 0)
            {
                isException = true;
            }
            coolingCapacityDiagnosisResult.IduT2SensorExcption = coolingCapacityDiagnosisServiceV2.CheckIfIduT2SensorExcption(iduInformationList, specialInformationList);
            if (coolingCapacityDiagnosisResult.IduT2SensorExcption.Count > 0)
            {
                isException = true;
            }
            coolingCapacityDiagnosisResult.IduT2bSensorExcption = coolingCapacityDiagnosisServiceV2.CheckIfIduT2bSensorExcption(iduInformationList, specialInformationList);
            if (coolingCapacityDiagnosisResult.IduT2bSensorExcption.Count > 0)
            {
                isException = true;
            }
            Console.WriteLine("Completed sensor exception diagnosis analysis with end time " + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss:fff"));
            return isException;
        }

        /// <summary>
        /// The stop-valve check runs only when the pipeline status is null or false. When pipelines
        /// are reported inconsistent, the stop-valve field on the result keeps its initial value.
        /// </summary>
        private bool HandlerSystemExceptionDiagnosis(model.CoolingCapacityDiagnosisResult coolingCapacityDiagnosisResult, List<model.OduInformation> oduInformationList, List<model.IduInformation> iduInformationList, List<model.SpecialInformation> specialInformationList)
        {
            Console.WriteLine("Enter system exception diagnosis analysis with start time " + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss:fff"));
            bool isException = false;
            coolingCapacityDiagnosisResult.SystemPipelinesInconsistent = coolingCapacityDiagnosisServiceV2.CheckIfSystemPipelinesInconsistent(oduInformationList, iduInformationList, specialInformationList);
            if (coolingCapacityDiagnosisResult.SystemPipelinesInconsistent.AlarmStatus ?? default(bool))
            {
                isException = true;
            }
            if (coolingCapacityDiagnosisResult.SystemPipelinesInconsistent.AlarmStatus == null || coolingCapacityDiagnosisResult.SystemPipelinesInconsistent.AlarmStatus == false)
            {
                coolingCapacityDiagnosisResult.OduStopValveNotOpen = coolingCapacityDiagnosisServiceV2.CheckIfOduStopValveNotOpen(oduInformationList, iduInformationList, specialInformationList);
                if (coolingCapacityDiagnosisResult.OduStopValveNotOpen.AlarmStatus ?? default(bool))
                {
                    isException = true;
                }
            }
            Console.WriteLine("Completed system exception diagnosis analysis with end time " + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss:fff"));
            return isException;
        }

        /// <summary>
        /// The lack-of-refrigerant check runs only when the multiple-refrigerant status is null. A
        /// false status stops it just as true does. Normal refrigerant is marked only when both
        /// checks returned null status. The stage reports a problem if either status is true.
        /// </summary>
        private bool HandlerRefrigerantDiagnosis(model.CoolingCapacityDiagnosisResult coolingCapacityDiagnosisResult, List<model.OduInformation> oduInformationList, List<model.IduInformation> iduInformationList, List<model.SpecialInformation> specialInformationList)
        {
            Console.WriteLine("Enter refrigerant exception diagnosis analysis with start time " + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss:fff"));
            bool isException = false;
            // if is muti and is lack of refrigerant, can't be all.
            coolingCapacityDiagnosisResult.IsSystemMultipleRefrigerant = coolingCapacityDiagnosisServiceV2.CheckIfSystemMultipleRefrigerant(oduInformationList, iduInformationList, specialInformationList);
            if (coolingCapacityDiagnosisResult.IsSystemMultipleRefrigerant.AlarmStatus == null)
            {
                coolingCapacityDiagnosisResult.IsSystemLacksrRefrigerant = coolingCapacityDiagnosisServiceV2.CheckIfSystemLacksrRefrigerant(oduInformationList, iduInformationList, specialInformationList);
                if (coolingCapacityDiagnosisResult.IsSystemLacksrRefrigerant.AlarmStatus == null)
                {
                    coolingCapacityDiagnosisResult.IsSystemNormalRefrigerantResult = new model.ResultEntity
                    {
                        AlarmStatus = true
                    };
                }
            }
            if ((coolingCapacityDiagnosisResult.IsSystemMultipleRefrigerant.AlarmStatus ?? default(bool)) || (coolingCapacityDiagnosisResult.IsSystemLacksrRefrigerant.AlarmStatus ?? default(bool)))
            {
                isException = true;
            }
            Console.WriteLine("Completed refrigerant exception diagnosis analysis with end time " + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss:fff"));
            return isException;
        }

        /// <summary>
        /// Covers four groups of checks. Poor heat dissipation is checked first, and only if it
        /// finds nothing is system selection checked. Pressure loss is tried as all units, then
        /// part, then single, stopping at the first that finds something. The EXV leak check runs
        /// regardless. Any finding returns true.
        /// </summary>
        private bool HandlerComplexDiagnosis(model.CoolingCapacityDiagnosisResult coolingCapacityDiagnosisResult, List<model.OduInformation> oduInformationList, List<model.IduInformation> iduInformationList, List<model.SpecialInformation> specialInformationList)
        {
            Console.WriteLine("Enter complex diagnosis analysis with start time " + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss:fff"));
            bool isException = false;

            coolingCapacityDiagnosisResult.OduPoorHeatDissipation = coolingCapacityDiagnosisServiceV2.CheckIfOduPoorHeatDissipation(oduInformationList);
            if (coolingCapacityDiagnosisResult.OduPoorHeatDissipation.Count > 0)
            {
                isException = true;
            }
            // Selection is judged only when no heat-dissipation finding exists, so at most one of
            // the two has entries.
            if (!(coolingCapacityDiagnosisResult.OduPoorHeatDissipation.Count > 0))
            {
                coolingCapacityDiagnosisResult.SystemSelectionIsInappropriate = coolingCapacityDiagnosisServiceV2.CheckIfSystemSelectionIsInappropriate(oduInformationList, iduInformationList, specialInformationList);
                if (coolingCapacityDiagnosisResult.SystemSelectionIsInappropriate.Count > 0)
                {
                    isException = true;
                }
            }
            coolingCapacityDiagnosisResult.AllIduLossPressure = coolingCapacityDiagnosisServiceV2.CheckIfAllIduLossPressure(oduInformationList, iduInformationList, specialInformationList);
            if (coolingCapacityDiagnosisResult.AllIduLossPressure.Count > 0)
            {
                isException = true;
            }
            // if any of the three loss don't happen, switch next diagnosis level.
            if (!(coolingCapacityDiagnosisResult.AllIduLossPressure.Count > 0))
            {
                coolingCapacityDiagnosisResult.PartIduLossPressure = coolingCapacityDiagnosisServiceV2.CheckIfPartIduLossPressure(oduInformationList, iduInformationList, specialInformationList);
                if (coolingCapacityDiagnosisResult.PartIduLossPressure.Count > 0)
                {
                    isException = true;
                }
                if (!(coolingCapacityDiagnosisResult.PartIduLossPressure.Count > 0))
                {
                    coolingCapacityDiagnosisResult.SingleIduLossPressure = coolingCapacityDiagnosisServiceV2.CheckIfSingleIduLossPressure(oduInformationList, iduInformationList, specialInformationList);
                    if (coolingCapacityDiagnosisResult.SingleIduLossPressure.Count > 0)
                    {
                        isException = true;
                    }
                }
            }
            // Runs regardless of the pressure-loss outcome, so leak findings can appear together
            // with any of them.
            coolingCapacityDiagnosisResult.IduExvLeaks = coolingCapacityDiagnosisServiceV2.CheckIfIduExvLeaks(oduInformationList, iduInformationList, specialInformationList);
            if (coolingCapacityDiagnosisResult.IduExvLeaks.Count > 0)
            {
                isException = true;
            }
            Console.WriteLine("Completed complex diagnosis analysis with end time " + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss:fff"));
            return isException;
        }

        /// <summary>
        /// Entry point that must run before either diagnosis method. It parses the combined
        /// payload, stores device, shadow, application and weather data on the instance, and caches
        /// the flattened properties for the getters. Items are grouped by exact, case-sensitive
        /// Type values ("indoor", "outdoor", "vrf"). A null device list throws at the first Where.
        /// </summary>
        public string GetIndoorInfo(string para)
        {
            model.ExtendObject extendObject = JsonUtil.ToObject<model.ExtendObject>(para);
            List<model.CommonObject> deviceDataInfo = extendObject.DeviceData;
            this.deviceDataInfo = deviceDataInfo;
            deviceShadowDataInfo = extendObject.DeviceShadowData;
            Console.WriteLine("The PropertiesData is: " + JsonUtil.ToJson(extendObject.PropertiesData));
            Console.WriteLine("The DirectData is: " + JsonUtil.ToJson(extendObject.DirectData));
            // DirectData is assigned after PropertiesData, so it wins when both are present.
            if (extendObject.PropertiesData != null)
            {
                appData = extendObject.PropertiesData;
            }
            if (extendObject.DirectData != null)
            {
                appData = extendObject.DirectData;
            }
            Console.WriteLine("The appData is: " + JsonUtil.ToJson(appData));
            weatherInformation = extendObject.WeatherData;
            // Flattens each matching item's Props into one sequence in device-list order. Items
            // with other Type values are left out of all three caches.
            var indoorInfo = deviceDataInfo.Where(commonObjectItem => commonObjectItem.Type == "indoor").Select(commonObjectItem => commonObjectItem.Props).SelectMany(item => item);
            var outdoorInfo = deviceDataInfo.Where(commonObjectItem => commonObjectItem.Type == "outdoor").Select(commonObjectItem => commonObjectItem.Props).SelectMany(item => item);
            var sysInfo = deviceDataInfo.Where(commonObjectItem => commonObjectItem.Type == "vrf").Select(commonObjectItem => commonObjectItem.Props).SelectMany(item => item);
            this.indoorInfo = JsonUtil.ToJson(indoorInfo);
            this.outdoorInfo = JsonUtil.ToJson(outdoorInfo);
            this.sysInfo = JsonUtil.ToJson(sysInfo);
            // Returns the same indoor JSON that was just cached, so callers get it without a
            // separate getter.
            return this.indoorInfo;
        }

        /// <summary>
        /// The argument is ignored. The value comes from the last GetIndoorInfo call and is null
        /// before the first one.
        /// </summary>
        public string GetOutdoorInfo(string para)
        {
            return this.outdoorInfo;
        }

        /// <summary>
        /// The argument is ignored. This returns the "vrf" properties cached by the last
        /// GetIndoorInfo call, or null before the first one.
        /// </summary>
        public string GetSysInfo(string para)
        {
            return this.sysInfo;
        }

    }
}
