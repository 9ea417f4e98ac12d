/*
 * Tests the capacity diagnosis checks in two ways: directly through the shared V2 service
 * instance, and through DiagnosisAnalysisHandler's JSON entry points. Idus and Odus build one row
 * per minute from T0, with defaults describing a cooling system. Each test changes a few fields
 * through a callback to push one check over or under its limit. Results come back as ResultEntity
 * objects or parsed JObjects, and alarm lists are reduced to device addresses for comparison.
 * Because the services keep state between calls, some tests move their rows by whole days to keep
 * them apart from rows other tests leave.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using diagnosis_analysis.handler;
using diagnosis_analysis.model;
using diagnosis_analysis.service;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Xunit;

namespace MDT.Tests.Diagnosis
{
    /// <summary>004's diagnosis jobs on per-minute rows with equal timestamps. One class: the services are stateful singletons.</summary>
    public class DiagnosisTests
    {
        /// <summary>
        /// Minute m of every generated series is stamped T0 plus m minutes. Tests that add days
        /// shift whole series away from this base.
        /// </summary>
        private static readonly DateTime T0 = new DateTime(2024, 7, 1, 10, 0, 0);
        /// <summary>
        /// One instance shared by every test here. The class summary calls the services stateful
        /// singletons, so rows from one call can still be present in later calls.
        /// </summary>
        private static readonly InsufficientCoolingCapacityDiagnosisServiceImplV2 V2 = InsufficientCoolingCapacityDiagnosisServiceImplV2.Instance;

        /// <summary>An indoor unit cooling for the given minutes: T1 29 against set point 24, damper 3 locked at 3.</summary>
        private static List<IduInformation> Idus(int address, int minutes, Action<IduInformation> set = null)
        {
            // One row per minute from 0 to minutes-1, so 30 minutes gives stamps T0 through T0+29.
            return Enumerable.Range(0, minutes).Select(m =>
            {
                // By default the system and the unit run in mode 2, and T1 29 is 5 above the set
                // point 24. T2 12 sits 7 under Te 5, and the fault code is the string "0".
                var i = new IduInformation
                {
                    IduAddress = address, TimeStamp = T0.AddMinutes(m), System_run_mode = 2, Compressor_start_signal = 7,
                    Idu_run_mode = 2, Idu_onoff = 1, Idu_need_power = 1, Indoor_temp_t1 = 29, Controller_temp_t1 = 29, Idu_set_temp = 24,
                    Indoor_temp_t2 = 12, Indoor_temp_t2a = 12, Indoor_temp_t2b = 14, Indoor_sh = 2, System_teMin = 5, System_tes = 5,
                    Idu_air_damper = 3, Idu_air_damper_lock = 3, Idu_static_pressure = 255, System_backup = 0, IsEco = 0, Idu_fault = "0"
                };
                // The callback runs after the defaults, so any field it sets wins. Without a
                // callback the rows keep the defaults.
                set?.Invoke(i);
                return i;
            }).ToList();
        }

        /// <summary>Outdoor unit 0 cooling for the given minutes; set gets the minute.</summary>
        private static List<OduInformation> Odus(int minutes, Action<int, OduInformation> set = null)
        {
            // Same minute-per-row shape as Idus, always for outdoor address 0 unless the callback
            // changes OduAddress.
            return Enumerable.Range(0, minutes).Select(m =>
            {
                // Defaults: compressor 1 at 40 and compressor 2 at 0, T4 30, Te equal to Temin at
                // 5, Tc 45, Tl 35 (subcooling 10), T71, T72 and Tg all at 5, silent mode off.
                var o = new OduInformation
                {
                    OduAddress = 0, TimeStamp = T0.AddMinutes(m), System_run_mode = 2, Compressor_start_signal = 7,
                    Odu_compressor1_speed = 40, Odu_compressor2_speed = 0, Odu_t4 = 30, Odu_te = 5, Odu_tc = 45, Odu_tl = 35,
                    System_teMin = 5, System_tes = 5, System_tcs = 45, Odu_t71 = 5, Odu_t72 = 5, Odu_tg = 5, Odu_dsh = 20,
                    System_backup = 0, Odu_silent = 0, Odu_nominal_voltage = 0, Odu_vac = 220, Odu_fault = "0"
                };
                // The callback also gets the minute, so a field can change partway through. For
                // example, PoorHeatDissipation raises T4 from minute 31.
                set?.Invoke(m, o);
                return o;
            }).ToList();
        }

        /// <summary>
        /// Keeps the order of the results, so expected arrays must list units in the order the
        /// check reports them.
        /// </summary>
        private static int?[] Addresses(IEnumerable<ResultEntity> results) => results.Select(r => r.DeviceAddress).ToArray();

        /// <summary>
        /// Reads DeviceAddress from each element of a JSON result array. A missing or null value
        /// becomes a null entry.
        /// </summary>
        private static int?[] Addresses(JToken results) => results.Select(r => (int?)r["DeviceAddress"]).ToArray();

        /// <summary>
        /// Unit 1 keeps damper 3 with its room 5 above set, so it is flagged. T4 30 passes the
        /// availability check, and T4 60 fails it.
        /// </summary>
        [Fact]
        public void CoolingChecksAsTheFaultScreenCallsThem()
        {
            // Unit 2's room is only 1 above its set point, so its low fan is no cause.
            var idu = Idus(1, 30).Concat(Idus(2, 30, i => i.Indoor_temp_t1 = i.Controller_temp_t1 = 25)).ToList();
            // One special row per indoor unit, both at protocol version 0.
            var sp = new List<SpecialInformation> { new SpecialInformation { Protocol_version = 0, IduAddress = 1 }, new SpecialInformation { Protocol_version = 0, IduAddress = 2 } };

            Assert.Equal(new int?[] { 1 }, Addresses(V2.CheckIfIduFanLow(idu, sp)));
            Assert.True(V2.CheckIfT4Available(Odus(30)).AlarmStatus);
            Assert.False(V2.CheckIfT4Available(Odus(30, (m, o) => o.Odu_t4 = 60)).AlarmStatus);
        }

        /// <summary>
        /// Every handler-based test gets a fresh handler built from this extend JSON: indoor unit 1
        /// in the device list, and outdoor 0 plus indoor 1 and 2 in the shadow.
        /// </summary>
        private static DiagnosisAnalysisHandler Handler()
        {
            var handler = new DiagnosisAnalysisHandler();
            var extend = new
            {
                DeviceData = new[] { new { Type = "indoor", Props = new object[] { new { Idx = 1 } } }, new { Type = "outdoor", Props = new object[0] } },
                PropertiesData = new { IsDiagnosisHistory = true, IsDiagnosisRealTime = true, IsOpenSpecialTestMode = false, DiagnosisNumber = 1, DiagnosisTime = 10 },
                DeviceShadowData = new Dictionary<string, object>
                {
                    ["vrf"] = new { SystemProtocolType = 0 },
                    ["outdoor_0"] = new { Idx = 0, OutdoorHorses = 100 },
                    ["indoor_1"] = new { Idx = 1, IndoorType = 3, IndoorHorses = 25 },
                    ["indoor_2"] = new { Idx = 2, IndoorType = 3, IndoorHorses = 25 }
                }
            };
            // Checks that the handler took the extend data, returning only the indoor Props entry
            // serialized as a one-element array.
            Assert.Equal("[{\"Idx\":1}]", handler.GetIndoorInfo(JsonConvert.SerializeObject(extend)));
            return handler;
        }

        [Fact]
        public void HandlerCoolingDiagnosisFromJson()
        {
            // Unit 2 runs at damper 6, which is no low fan.
            var idu = Idus(1, 30).Concat(Idus(2, 30, i => i.Idu_air_damper = i.Idu_air_damper_lock = 6)).ToList();
            // Rows go in as JSON strings, as the handler receives them. The third argument is an
            // empty JSON array.
            var result = JObject.Parse(Handler().HandlerCoolingCapacityDiagnosis(JsonConvert.SerializeObject(idu), JsonConvert.SerializeObject(Odus(30)), "[]"));

            // Only unit 1, still at damper 3, is reported as running on low wind.
            Assert.Equal(new int?[] { 1 }, Addresses(result["IduRunLowWindLevel"]));
            // Odu_silent stays 0 in every row, so no silent-mode entry appears.
            Assert.Empty(result["OduSilent"]);
            Assert.True((bool)result["T4Available"]["AlarmStatus"]);
            Assert.True((bool)result["IsSystemStable"]["AlarmStatus"]);
        }

        /// <summary>
        /// Mode 3 on both system and unit makes these heating rows. Unit 1 is 4 below set and has
        /// IsEco 1, while unit 2 is only 1 below set.
        /// </summary>
        [Fact]
        public void HandlerHeatingDiagnosisFromJson()
        {
            // Heating with the room at 20 against 24; unit 2 is at 23 (too close to its set point) and not in eco.
            Action<IduInformation> heating = i => { i.System_run_mode = 3; i.Idu_run_mode = 3; i.Indoor_temp_t1 = i.Controller_temp_t1 = 20; };
            var idu = Idus(1, 30, i => { heating(i); i.IsEco = 1; })
                .Concat(Idus(2, 30, i => { heating(i); i.Indoor_temp_t1 = i.Controller_temp_t1 = 23; })).ToList();
            // The outdoor rows switch to mode 3 as well and keep all other cooling defaults.
            var odu = Odus(30, (m, o) => o.System_run_mode = 3);
            var result = JObject.Parse(Handler().HandlerHeatingCapacityDiagnosis(JsonConvert.SerializeObject(idu), JsonConvert.SerializeObject(odu), "[]"));

            // Both units keep damper 3, but only unit 1 is listed. Unit 2, 1 below set, is not.
            Assert.Equal(new int?[] { 1 }, Addresses(result["IduRunLowWindLevel"]));
            Assert.Equal(new int?[] { 1 }, Addresses(result["IduRunEco"]));
            // Every indoor row carries fault code "0", so no indoor fault is reported.
            Assert.Empty(result["IduHadFault"]);
        }

        [Fact]
        public void FilterCheckTakesTheReferencePressureFromTheUnitsHorsepower()
        {
            // Duct units at 65 Pa: unit 5 of 2.5 HP (reference 50) is clogged, unit 1 of 4 HP (reference 70) is not.
            var idu = Idus(5, 30, i => i.Idu_static_pressure = 65).Concat(Idus(1, 30, i => i.Idu_static_pressure = 65)).ToList();
            // IduType 4 marks both as duct units. Unit 5 at 2.5 HP gets reference 50, which 65 Pa
            // exceeds, and unit 1 at 4 HP gets reference 70, which 65 Pa does not reach.
            var sp = new List<SpecialInformation> { new SpecialInformation { IduAddress = 5, IduType = 4, Idu_run_horse = 2.5 }, new SpecialInformation { IduAddress = 1, IduType = 4, Idu_run_horse = 4 } };

            Assert.Equal(new int?[] { 5 }, Addresses(V2.CheckIfIduFilterDirtyPlugging(idu, sp)));
        }

        /// <summary>Off at minute 0 with T4 30, cooling from minute 1, T4 36 from minute 31.</summary>
        private static ResultEntity PoorHeatDissipation()
        {
            // 36 rows: mode 0 at minute 0 and mode 2 afterwards, with T4 30 up to minute 30 and 36
            // from minute 31 to 35.
            var odu = Odus(36, (m, o) => { o.System_run_mode = m == 0 ? 0 : 2; o.Odu_t4 = m < 31 ? 30 : 36; });
            // Assert.Single fails unless exactly one alarm is returned, and hands that alarm to
            // both tests below.
            return Assert.Single(V2.CheckIfOduPoorHeatDissipation(odu));
        }

        [Fact]
        public void PoorHeatDissipationHistoryKeepsEachRowsT4()
        {
            // EnvironmentTempInfos runs from the first row (T4 30) to the last (T4 36), so each
            // entry keeps its own row's T4.
            var history = PoorHeatDissipation().EnvironmentTempInfos;
            Assert.Equal(30, history.First().T4);
            Assert.Equal(36, history.Last().T4);
        }

        [Fact]
        public void PoorHeatDissipationGivesT4BeforeAndAfter()
        {
            var alarm = PoorHeatDissipation();
            Assert.Equal(30, alarm.T4a);
            Assert.Equal(36, alarm.T4b);
        }

        /// <summary>
        /// Room 13 against coil 12 alone gives a null status, meaning no alarm. A room of 20 with
        /// T2a and T2b at 45, 25 above it, raises the alarm.
        /// </summary>
        [Fact]
        public void PipelinesInconsistentCountsEachConditionsOwnDuration()
        {
            // Coil close to the room (the long condition) alone needs the early warning, which is absent here.
            Assert.Null(V2.CheckIfSystemPipelinesInconsistent(Odus(30), Idus(1, 30, i => i.Indoor_temp_t1 = 13), new List<SpecialInformation>()).AlarmStatus);
            // T2b over 20 above the room (the short condition) raises it by itself.
            var idu = Idus(1, 30, i => { i.Indoor_temp_t1 = 20; i.Indoor_temp_t2a = i.Indoor_temp_t2b = 45; });
            Assert.True(V2.CheckIfSystemPipelinesInconsistent(Odus(30), idu, new List<SpecialInformation>()).AlarmStatus);
        }

        [Fact]
        public void PipelineAndStopValveChecksLookAtEveryIndoorUnit()
        {
            // Unit 1 stops reporting after 5 minutes, unit 2 reports the whole half hour; rows come in time order.
            Func<Action<IduInformation>, List<IduInformation>> both = set => Idus(1, 5, set).Concat(Idus(2, 30, set)).OrderBy(i => i.TimeStamp).ToList();
            var none = new List<SpecialInformation>();
            Assert.True(V2.CheckIfSystemPipelinesInconsistent(Odus(30), both(i => { i.Indoor_temp_t1 = 20; i.Indoor_temp_t2a = i.Indoor_temp_t2b = 45; }), none).AlarmStatus);

            // Coil close to the room, suction 20 above Temin, discharge superheat 35; a day later, apart from the rows other tests leave.
            var odu = Odus(30, (m, o) => { o.Odu_t71 = 25; o.Odu_dsh = 35; o.TimeStamp = o.TimeStamp.Value.AddDays(1); });
            var idu = both(i => { i.Indoor_temp_t1 = 13; i.TimeStamp = i.TimeStamp.Value.AddDays(1); });
            // With the room at 13 the pipeline check stays null, while the stop-valve check alarms
            // on the same rows. Unit 2's half hour is enough even though unit 1 stops after minute
            // 4.
            Assert.Null(V2.CheckIfSystemPipelinesInconsistent(odu, idu, none).AlarmStatus);
            Assert.True(V2.CheckIfOduStopValveNotOpen(odu, idu, none).AlarmStatus);
        }

        [Fact]
        public void PipelineAndStopValveAlarmWithoutAnOutdoorRowAtTheAlarmTime()
        {
            // The outdoor unit has no row at minute 28, the time each alarm carries; days 3 and 4, apart from the rows other tests leave.
            Func<int, Action<int, OduInformation>, List<OduInformation>> odu = (day, set) =>
                Odus(30, (m, o) => { set(m, o); o.TimeStamp = o.TimeStamp.Value.AddDays(day); }).Where(o => o.TimeStamp != T0.AddDays(day).AddMinutes(28)).ToList();
            Func<int, Action<IduInformation>, List<IduInformation>> idu = (day, set) => Idus(1, 30, i => { set(i); i.TimeStamp = i.TimeStamp.Value.AddDays(day); });
            var none = new List<SpecialInformation>();

            var pipelines = V2.CheckIfSystemPipelinesInconsistent(odu(3, (m, o) => { }), idu(3, i => { i.Indoor_temp_t1 = 20; i.Indoor_temp_t2a = i.Indoor_temp_t2b = 45; }), none);
            var stopOdu = odu(4, (m, o) => { o.Odu_t71 = 25; o.Odu_dsh = 35; });
            var stopIdu = idu(4, i => i.Indoor_temp_t1 = 13);
            // Run before the stop-valve check on the same rows, in the same order the earlier test
            // used.
            V2.CheckIfSystemPipelinesInconsistent(stopOdu, stopIdu, none);
            var stopValve = V2.CheckIfOduStopValveNotOpen(stopOdu, stopIdu, none);

            // The alarm time comes from the indoor rows. With no outdoor row at that minute, T71
            // is left null and no error is raised.
            Assert.Equal(T0.AddDays(3).AddMinutes(28), pipelines.AlarmTime);
            Assert.Null(pipelines.T71);
            Assert.Equal(T0.AddDays(4).AddMinutes(28), stopValve.AlarmTime);
            Assert.Null(stopValve.T71);
        }

        [Fact]
        public void RealTimeCoolingWithoutAddressedIndoorRowsGivesAResult()
        {
            // Empty indoor JSON: stability and real-time status still come out true from the
            // outdoor rows alone.
            var result = JObject.Parse(Handler().HandlerCoolingCapacityDiagnosis("[]", JsonConvert.SerializeObject(Odus(30)), "[]"));

            Assert.True((bool)result["IsSystemStable"]["AlarmStatus"]);
            Assert.True((bool)result["IsRealTimeSystemNoException"]["AlarmStatus"]);
        }

        [Fact]
        public void NoOutdoorRowsGiveAnUnstableSystemInsteadOfAnError()
        {
            // With no outdoor rows, T4 counts as available and the system as unstable, and neither
            // call throws.
            var none = new List<OduInformation>();
            Assert.True(V2.CheckIfT4Available(none).AlarmStatus);
            Assert.False(V2.CheckIfSystemStable(none, Idus(1, 10), new List<SpecialInformation>()).AlarmStatus);
        }

        [Fact]
        public void StabilityLooksAtTheLastFourMinutesOnly()
        {
            // Compressor 1 moves by 7 in the window, so the deltas decide; Tg is at Temin only before the window.
            var odu = Odus(10, (m, o) => { o.Odu_compressor1_speed = m == 9 ? 47 : 40; o.Odu_tg = m < 5 ? 5 : 10; o.Odu_t71 = o.Odu_t72 = 25; });
            Assert.True(V2.CheckIfSystemStable(odu, Idus(1, 10), new List<SpecialInformation>()).AlarmStatus);
        }

        [Fact]
        public void StabilityNeedsEveryOutdoorUnitStable()
        {
            // Unit 0 stands still, unit 1 runs steadily; rows in time order, unit 0 first each minute.
            var odu = Odus(10, (m, o) => o.Odu_compressor1_speed = 0).Concat(Odus(10, (m, o) => o.OduAddress = 1)).OrderBy(o => o.TimeStamp).ToList();
            Assert.False(V2.CheckIfSystemStable(odu, Idus(1, 10), new List<SpecialInformation>()).AlarmStatus);
        }

        [Fact]
        public void HistoryTakesUnitsWithoutFaultCodeOrSpecialRow()
        {
            // Unit 3 is not in the device shadow; the outdoor unit stands still without a fault code.
            Action<IduInformation> heating = i => { i.System_run_mode = 3; i.Idu_run_mode = 3; i.Indoor_temp_t1 = i.Controller_temp_t1 = 20; };
            // Unit 3 has no shadow entry and there are no special rows.
            var idu = Idus(3, 30, heating);
            // A null fault code together with a stopped compressor still produces no outdoor fault
            // entry.
            var odu = Odus(30, (m, o) => { o.System_run_mode = 3; o.Odu_compressor1_speed = 0; o.Odu_fault = null; });
            var result = JObject.Parse(Handler().HandlerHeatingCapacityDiagnosis(JsonConvert.SerializeObject(idu), JsonConvert.SerializeObject(odu), "[]"));

            Assert.Empty(result["OduHadFault"]);
            Assert.Empty(result["IduFilterDirtyPlugging"]);
            Assert.Empty(V2.CheckIfOduHaveFault(odu, Idus(3, 30), new List<SpecialInformation>()));
            Assert.Empty(V2.CheckIfIduFilterDirtyPlugging(Idus(3, 30), new List<SpecialInformation>()));
        }

        [Fact]
        public void DirtyBlockingAlarmGivesTheBlockingOfItsOwnSample()
        {
            // Blocked at level 5 for 22 minutes, clear at minute 22: the last alarm is stamped minute 21.
            Action<int, OduInformation> blocked = (m, o) => o.Odu_blocking_situation = m < 22 ? 5 : 0;
            var cooling = Assert.Single(V2.CheckIfOduDirtyBlocking(Odus(23, blocked), new List<SpecialInformation>()));
            // The heating service is a separate singleton. Here it gets mode 3 rows and one
            // protocol 0 special row.
            var heating = Assert.Single(InsufficientHeatCapacityDiagnosisServiceImpl.Instance.CheckIfOduDirtyBlocking(
                Odus(23, (m, o) => { blocked(m, o); o.System_run_mode = 3; }), new List<SpecialInformation> { new SpecialInformation { Protocol_version = 0 } }));

            // Both services report the last blocked minute, 21, with that row's own blocking level
            // of 5.
            Assert.Equal(T0.AddMinutes(21), cooling.AlarmTime);
            Assert.Equal(5, cooling.Blocking);
            Assert.Equal(T0.AddMinutes(21), heating.AlarmTime);
            Assert.Equal(5, heating.Blocking);
        }

        [Fact]
        public void LackOfRefrigerantKeepsTheTypeTwoValveLimitOf2000()
        {
            // Protocol 1, a 5 HP unit with valve type 2: wide open means at least 95 % of 2000.
            var sp = new List<SpecialInformation> { new SpecialInformation { Protocol_version = 1, IduAddress = 1, Idu_exv_type = 2, Idu_run_horse = 5 }, new SpecialInformation { OduAddress = 0 } };
            // Te -1, Tc 40 and Tl 39 give subcooling 1. Indoor superheat 8 is set on every row.
            var odu = Odus(10, (m, o) => { o.Odu_te = -1; o.Odu_tc = 40; o.Odu_tl = 39; });
            Func<double, bool?> lacks = exv => V2.CheckIfSystemLacksrRefrigerant(odu, Idus(1, 10, i => { i.Indoor_sh = 8; i.Electronic_ex = exv; }), sp).AlarmStatus;

            // 95% of 2000 is 1900, so 1950 alarms. At 1850 the check returns null.
            Assert.True(lacks(1950));
            Assert.Null(lacks(1850));
        }

        [Fact]
        public void RefrigerantAlarmsCarryTheLastReadingTime()
        {
            var sp = new List<SpecialInformation> { new SpecialInformation { Protocol_version = 1, IduAddress = 1, Idu_exv_type = 2, Idu_run_horse = 5 }, new SpecialInformation { OduAddress = 0 } };
            // Same rows as the test above, with the valve at 1950.
            var lacks = V2.CheckIfSystemLacksrRefrigerant(Odus(10, (m, o) => { o.Odu_te = -1; o.Odu_tc = 40; o.Odu_tl = 39; }), Idus(1, 10, i => { i.Indoor_sh = 8; i.Electronic_ex = 1950; }), sp);
            // Te 9 above its target, Tc 20 above T4, Tg at Temin, subcooling 15.
            var multiple = V2.CheckIfSystemMultipleRefrigerant(Odus(10, (m, o) => { o.Odu_te = 14; o.Odu_tc = 50; }), Idus(1, 10), sp);

            Assert.True(lacks.AlarmStatus);
            // Ten rows from minute 0 to 9, so both alarms carry minute 9, the last row's time.
            Assert.Equal(T0.AddMinutes(9), lacks.AlarmTime);
            Assert.True(multiple.AlarmStatus);
            Assert.Equal(T0.AddMinutes(9), multiple.AlarmTime);
        }
    }
}
