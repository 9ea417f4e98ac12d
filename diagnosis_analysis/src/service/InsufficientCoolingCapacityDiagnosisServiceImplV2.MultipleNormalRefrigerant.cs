/*
 * Decides from recent readings whether the system-wide alarm held in systemMultipleRefrigerant is
 * raised, and separately reports the status in appData. The first method takes a window ending at
 * the last ODU record's time and starting four minutes earlier. In that window it first checks
 * every IDU address, and any IDU that matches its rule on all of its records blocks the ODU stage.
 * Each ODU address is then judged on averaged readings, and the system alarm is set only when the
 * flagged ODU count equals the number of distinct ODU addresses in the special information. The
 * second method copies appData values into its result when their status is 7.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using diagnosis_analysis.model;

namespace diagnosis_analysis.service
{
    public partial class InsufficientCoolingCapacityDiagnosisServiceImplV2
    {
        public ResultEntity CheckIfSystemMultipleRefrigerant(List<OduInformation> oduInformationList, List<IduInformation> iduInformationList, List<SpecialInformation> specialInformationList)
        {
            ResultEntity resultEntity = new ResultEntity();
            // The window's end comes from the last ODU record in list order, not the latest
            // timestamp; a null TimeStamp gives DateTime's default value. The IDU and ODU filters
            // below both use this four-minute window.
            DateTime lastTime = oduInformationList.LastOrDefault().TimeStamp.GetValueOrDefault();
            List<ResultEntity> alarmResult = new List<ResultEntity>();
            // A single protocol version, the first non-null one across all special records, is
            // applied to every IDU address below.
            int? protocolVersion = specialInformationList
                .Where(specialInformation => specialInformation.Protocol_version != null)
                .Select(specialInformation => specialInformation.Protocol_version)
                .FirstOrDefault();

            // A record with a null TimeStamp fails the lifted >= comparison, so it is dropped
            // along with records that have no address.
            var iduGroupByIduAddress = iduInformationList
                .Where(iduInformation =>
                    iduInformation.IduAddress != null &&
                    iduInformation.TimeStamp >= lastTime.Subtract(TimeSpan.FromMinutes(4)))
                .GroupBy(iduInformation => iduInformation.IduAddress);

            foreach (var group in iduGroupByIduAddress)
            {
                var iduAddress = group.Key;
                var num = group.Count();
                // Both values come from the first special record for this address; if there is
                // none, they fall to their defaults.
                var idu_exv_type = specialInformationList
                    .Where(specialInformation => specialInformation.IduAddress == iduAddress)
                    .Select(specialInformation => specialInformation.Idu_exv_type)
                    .FirstOrDefault();

                var idu_run_horse = specialInformationList
                    .Where(specialInformation => specialInformation.IduAddress == iduAddress)
                    .Select(specialInformation => specialInformation.Idu_run_horse)
                    .FirstOrDefault();

                // The limit depends on idu_exv_type and is then narrowed by protocol and
                // idu_run_horse. For example, type 0 with protocol 0 and idu_run_horse 12 gives
                // 438. If idu_exv_type matches none of the three types, the limit stays 0, and the
                // 95% test then needs only electronic_ex >= 0.
                int exvRefrigerantFlowLimitedValue = 0;
                if (idu_exv_type == 0)
                {
                    exvRefrigerantFlowLimitedValue = 480;
                    if (protocolVersion == 0 && idu_run_horse > 10)
                    {
                        exvRefrigerantFlowLimitedValue = 438;
                    }
                    if (protocolVersion == 1 && idu_run_horse <= 2.5)
                    {
                        exvRefrigerantFlowLimitedValue = 400;
                    }
                }
                else if (idu_exv_type == 1)
                {
                    exvRefrigerantFlowLimitedValue = 3000;
                }
                else if (idu_exv_type == 2)
                {
                    exvRefrigerantFlowLimitedValue = 2000;
                    // Protocol 0 lowers the limit for any idu_run_horse. With protocol 1 and
                    // idu_run_horse 2.0, the limit becomes 1600, so the opening test needs
                    // electronic_ex >= 1520.
                    if (protocolVersion == 0)
                    {
                        exvRefrigerantFlowLimitedValue = 1920;
                    }
                    if (protocolVersion == 1 && idu_run_horse <= 2.5)
                    {
                        exvRefrigerantFlowLimitedValue = 1600;
                    }
                }

                DateTime preTimeStamp = new DateTime();
                int count = 0;
                foreach (var iduInformation in group)
                {
                    var timeStamp = iduInformation.TimeStamp.GetValueOrDefault();
                    var system_run_mode = iduInformation.System_run_mode.GetValueOrDefault();
                    var compressor_start_signal = iduInformation.Compressor_start_signal.GetValueOrDefault();
                    var idu_onoff = iduInformation.Idu_onoff.GetValueOrDefault();
                    var idu_run_mode = iduInformation.Idu_run_mode.GetValueOrDefault();
                    var idu_need_power = iduInformation.Idu_need_power.GetValueOrDefault();
                    var indoor_temp_tl = iduInformation.Indoor_temp_t1.GetValueOrDefault();
                    var controller_temp_t1 = iduInformation.Controller_temp_t1.GetValueOrDefault();
                    var indoor_sh = iduInformation.Indoor_sh.GetValueOrDefault();
                    var indoor_temp_t2a = iduInformation.Indoor_temp_t2a.GetValueOrDefault();
                    var indoor_temp_t2b = iduInformation.Indoor_temp_t2b.GetValueOrDefault();
                    var idu_set_temp = iduInformation.Idu_set_temp.GetValueOrDefault();
                    var system_teMin = iduInformation.System_teMin.GetValueOrDefault();
                    var system_backup = iduInformation.System_backup.GetValueOrDefault();
                    var electronic_ex = iduInformation.Electronic_ex.GetValueOrDefault();
                    var system_special_mode = iduInformation.System_special_mode.GetValueOrDefault();
                    // A record counts when run mode is 2 or 6, the unit is on and needs power, and
                    // one of two opening tests holds. The first test is indoor_sh above 6 with the
                    // opening at 95% of the limit or more. The second is T1 within 6 of the lower
                    // of T2A/T2B plus a T2B - indoor_sh - teMin margin above 3. Special mode 6
                    // skips the test that needs the lower of the two T1 readings to be at least 2
                    // above the set temperature.
                    if ((idu_run_mode == 2 || idu_run_mode == 6) && idu_onoff == 1 && idu_need_power == 1 &&
                        (Math.Min(indoor_temp_tl, controller_temp_t1) - idu_set_temp >= 2 && system_special_mode != 6 || system_special_mode == 6) &&
                        ((indoor_sh > 6 && electronic_ex >= exvRefrigerantFlowLimitedValue * 0.95) ||
                         (indoor_temp_tl - Math.Min(indoor_temp_t2a, indoor_temp_t2b) < 6 &&
                          indoor_temp_t2b - indoor_sh - system_teMin > 3)))
                    {
                        count++;
                    }
                    preTimeStamp = timeStamp;
                }

                // An IDU alarms only if every record in its window matched. GroupBy never yields
                // an empty group, so at least one match is needed.
                if (num == count)
                {
                    ResultEntity res = new ResultEntity
                    {
                        AlarmStatus = true,
                        DeviceAddress = iduAddress
                    };
                    alarmResult.Add(res);
                }
            }

            List<ResultEntity> andMultipleRefrigerantResult = new List<ResultEntity>();
            var oduGroupByOduAddress = oduInformationList
                .Where(oduInformation =>
                    oduInformation.OduAddress != null &&
                    oduInformation.TimeStamp >= lastTime.Subtract(TimeSpan.FromMinutes(4)))
                .GroupBy(oduInformation => oduInformation.OduAddress);

            foreach (var oduG in oduGroupByOduAddress)
            {
                // The filter already removed null addresses, so the ?? 0 fallback only converts
                // the nullable key.
                var oduAddress = oduG.Key ?? 0;
                int count1 = 0;
                var minOdu_compressor1_speed =
                    oduG.Select(item => item.Odu_compressor1_speed).Min().GetValueOrDefault();
                var minOdu_compressor2_speed =
                    oduG.Select(item => item.Odu_compressor2_speed).Min().GetValueOrDefault();
                // Min and Average skip null readings. If a field is null in every record of the
                // group, the value becomes 0 through GetValueOrDefault.
                var avgOdu_te = oduG.Select(item => item.Odu_te).Average().GetValueOrDefault();
                var avgSystem_tes = oduG.Select(item => item.System_tes).Average().GetValueOrDefault();
                var avgOdu_pc = oduG.Select(item => item.Odu_pc).Average().GetValueOrDefault();
                var avgOdu_tc = oduG.Select(item => item.Odu_tc).Average().GetValueOrDefault();
                var avgSystem_tcs = oduG.Select(item => item.System_tcs).Average().GetValueOrDefault();
                var avgOdu_t4 = oduG.Select(item => item.Odu_t4).Average().GetValueOrDefault();
                var avgOdu_tg = oduG.Select(item => item.Odu_tg).Average().GetValueOrDefault();
                var avgSystem_teMin = oduG.Select(item => item.System_teMin).Average().GetValueOrDefault();
                var avgOdu_t71 = oduG.Select(item => item.Odu_t71).Average().GetValueOrDefault();
                var avgOdu_t72 = oduG.Select(item => item.Odu_t72).Average().GetValueOrDefault();
                var avgOdu_dsh = oduG.Select(item => item.Odu_dsh).Average().GetValueOrDefault();
                var avgOdu_tl = oduG.Select(item => item.Odu_tl).Average().GetValueOrDefault();
                var avgOdu_exva = oduG.Select(item => item.Odu_exva).Average().GetValueOrDefault();
                var avgOdu_exvc = oduG.Select(item => item.Odu_exvc).Average().GetValueOrDefault();
                double condensingSubCoolingRatio = 0;
                // The ratio is computed only when tc - t4 is at least 5, which keeps the divisor
                // away from zero; otherwise it stays 0 and the ODU cannot be flagged. Example: tc
                // 45, t4 30, tl 33 gives 12 / 15 = 0.8.
                if (avgOdu_tc - avgOdu_t4 >= 5)
                {
                    condensingSubCoolingRatio = (avgOdu_tc - avgOdu_tl) / (avgOdu_tc - avgOdu_t4);
                }

                // Each of the six tests below adds one to count1, and at least three must hold for
                // the ODU to be flagged.
                if (avgOdu_te - avgSystem_tes >= 8)
                {
                    count1++;
                }

                if (avgOdu_pc >= 2.98)
                {
                    count1++;
                }

                if (avgOdu_tc - avgOdu_t4 >= 20)
                {
                    count1++;
                }

                if (avgOdu_tg - avgSystem_teMin < 3)
                {
                    count1++;
                }

                if (Math.Max(avgOdu_t71, avgOdu_t72) - avgSystem_teMin < 3)
                {
                    count1++;
                }

                if (avgOdu_dsh < 20)
                {
                    count1++;
                }

                // tmpNum is tc - tl clamped at 0, so a negative difference never meets the 10
                // threshold.
                var tmpNum = 0.0;
                if (avgOdu_tc - avgOdu_tl > 0)
                {
                    tmpNum = avgOdu_tc - avgOdu_tl;
                }

                // An ODU is flagged only when none of the IDU addresses above raised an alarm, so
                // a single IDU alarm suppresses every ODU flag.
                if (count1 >= 3 && tmpNum >= 10 && condensingSubCoolingRatio > 0.7 && alarmResult.Count <= 0)
                {
                    andMultipleRefrigerantResult.Add(new ResultEntity
                    {
                        DeviceAddress = oduAddress,
                        AlarmStatus = true,
                        AlarmTime = oduG.Last().TimeStamp
                    });
                }
            }

            // The denominator counts distinct non-null ODU addresses in the special information,
            // not the ODU groups that had readings in the window.
            int sum = specialInformationList
                .Where(item => item.OduAddress != null)
                .Select(item => item.OduAddress).Distinct().Count();
            // Requiring at least one flagged ODU stops a zero count from matching a sum of zero.
            // Example: with two ODU addresses in the special information, both must be flagged.
            if (andMultipleRefrigerantResult.Count > 0)
            {
                if (andMultipleRefrigerantResult.Count == sum)
                {
                    resultEntity.AlarmStatus = true;
                    // Each entry above carries its unit's last reading time in the window, so
                    // this is the last flagged unit's time.
                    resultEntity.AlarmTime = andMultipleRefrigerantResult.Last().AlarmTime;
                }
            }

            // The result is stored in the shared field as well as returned, even when AlarmStatus
            // is not set.
            systemMultipleRefrigerant = resultEntity;
            return resultEntity;
        }

        public ResultEntity CheckIfSystemNormalRefrigerantResult(List<OduInformation> oduInformationList, 
            List<IduInformation> iduInformationList, List<SpecialInformation> specialInformationList)
        {
            ResultEntity resultEntity = new ResultEntity();
            // Each threshold is the last non-null value in list order, or null if none is set.
            double? highPressureRefrigerantThreshold = oduInformationList
                .Where(item => item.RefrigerantThreshold1 != null)
                .Select(item => item.RefrigerantThreshold1)
                .LastOrDefault();
            
            double? lowPressureRefrigerantThreshold = oduInformationList
                .Where(item => item.RefrigerantThreshold2 != null)
                .Select(item => item.RefrigerantThreshold2)
                .LastOrDefault();

            // Only status 7 fills the result. If either appData value is missing or the status
            // differs, the returned entity keeps its defaults.
            if (appData.TrrRefrigerant != null && appData.TrrRefrigerantStatus != null)
            {
                double trrRefrigerant = appData.TrrRefrigerant.GetValueOrDefault();
                int trrRefrigerantStatus = appData.TrrRefrigerantStatus.GetValueOrDefault();
                if (trrRefrigerantStatus == 7)
                {
                    resultEntity.AlarmStatus = true;
                    resultEntity.SystemRefrigerantResult = trrRefrigerant;
                    resultEntity.SystemRefrigerantStatus = trrRefrigerantStatus;
                }
            }
            
            return resultEntity;
        }
    }
}
