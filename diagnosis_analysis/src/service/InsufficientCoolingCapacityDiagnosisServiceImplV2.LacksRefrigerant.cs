/*
 * Diagnoses a refrigerant shortage using indoor-unit, outdoor-unit and per-unit configuration
 * records from the four minutes before the last outdoor record's timestamp. An indoor unit is
 * flagged only when every record it has in that window shows unmet demand together with high
 * superheat or a nearly full-open valve. A superheat weighted by each indoor unit's Idu_run_horse
 * is also built for each timestamp from the indoor records joined with configuration. Each outdoor
 * unit's window averages are then tested, and a unit can only match if at least one indoor unit
 * was flagged. The system alarm is raised when the number of matched outdoor units equals the
 * number of distinct outdoor addresses in the configuration list.
 */
using diagnosis_analysis.model;
using System;
using System.Collections.Generic;
using System.Linq;

namespace diagnosis_analysis.service
{
    // 制冷剂量诊断
    public partial class InsufficientCoolingCapacityDiagnosisServiceImplV2
    {
        /// <summary>
        /// The outdoor list must be non-empty, because its last element in list order (not the
        /// newest timestamp) ends the four-minute window that every filter below uses. Records with
        /// a null timestamp fail the window comparison and are dropped.
        /// </summary>
        public ResultEntity CheckIfSystemLacksrRefrigerant(
            List<OduInformation> oduInformationList,
            List<IduInformation> iduInformationList,
            List<SpecialInformation> specialInformationList)
        {
            ResultEntity result = new ResultEntity();
            // 获取最后时间戳
            DateTime lastTime = oduInformationList.LastOrDefault().TimeStamp.GetValueOrDefault();

            List<ResultEntity> iduMatchList = new List<ResultEntity>();
            // The protocol version comes from the first configuration record that has one, and all
            // indoor units share it when their valve limits are chosen.
            var protocolVersion = specialInformationList.Where(specialInformation => specialInformation.Protocol_version.HasValue).Select(specialInformation => specialInformation.Protocol_version).FirstOrDefault();
            // 按内机地址筛选和分组
            var iduData = iduInformationList.Where(iduInformation => iduInformation.IduAddress != null && iduInformation.TimeStamp >= lastTime.Subtract(TimeSpan.FromMinutes(4)))
                .GroupBy(p => p.IduAddress);
            // 遍历每个IDU
            foreach (var iduGroup in iduData)
            {
                // This is the record count for the unit. The unit is flagged only if
                // conditionCount reaches it, so one record in another mode, or one that fails
                // either test, is enough to rule the unit out.
                int iduItemCount = iduGroup.Count();
                var iduAddress = iduGroup.Key;
                // The valve type and Idu_run_horse come from the first configuration record with
                // this address. FirstOrDefault yields the type's default when no record matches.
                var special = specialInformationList.Where(specialInformation => specialInformation.IduAddress == iduAddress).Select(specialInformation => specialInformation.Idu_exv_type).FirstOrDefault();
                var idu_run_horse = specialInformationList.Where(specialInformation => specialInformation.IduAddress == iduAddress).Select(specialInformation => specialInformation.Idu_run_horse).FirstOrDefault();
                // Full-open step count for the indoor valve. Type 0 is 480, lowered to 438 when
                // Idu_run_horse is above 10 under protocol 0, or to 400 when it is 2.5 or less
                // under protocol 1. Type 1 is 3000. Type 2 is 2000, becoming 1920 under protocol
                // 0, or 1600 when Idu_run_horse is 2.5 or less under protocol 1. Any other type
                // leaves 0, and the 95% opening test then passes for any non-negative opening.
                int exv = 0;
                if (special == 0)
                {
                    exv = 480;
                    if (protocolVersion == 0 && idu_run_horse > 10)
                    {
                        exv = 438;
                    }
                    if (protocolVersion == 1 && idu_run_horse <= 2.5)
                    {
                        exv = 400;
                    }
                }
                else if (special == 1)
                {
                    exv = 3000;
                }
                else if (special == 2)
                {
                    exv = 2000;
                    if (protocolVersion == 0)
                    {
                        exv = 1920;
                    }
                    if (protocolVersion == 1 && idu_run_horse <= 2.5)
                    {
                        exv = 1600;
                    }
                }
                DateTime previousIduTimeStamp = default;
                var conditionCount = 0;
                foreach (var iduInformation in iduGroup)
                {
                    // Missing readings become 0, so a null field takes part in the tests as a zero
                    // value.
                    var iduTimeStamp = iduInformation.TimeStamp.GetValueOrDefault();
                    var system_run_mode  = iduInformation.System_run_mode ?? 0;
                    var compressor_start_signal = iduInformation.Compressor_start_signal ?? 0;
                    var idu_onoff = iduInformation.Idu_onoff ?? 0;
                    var idu_run_mode = iduInformation.Idu_run_mode ?? 0;
                    var idu_need_power = iduInformation.Idu_need_power ?? 0;
                    var indoor_temp_t1 = iduInformation.Indoor_temp_t1 ?? 0;
                    var controller_temp_t1 = iduInformation.Controller_temp_t1 ?? 0;
                    var indoor_sh = iduInformation.Indoor_sh ?? 0;
                    var indoor_temp_t2a = iduInformation.Indoor_temp_t2a ?? 0;
                    var indoor_temp_t2b = iduInformation.Indoor_temp_t2b ?? 0;
                    var idu_set_temp = iduInformation.Idu_set_temp ?? 0;
                    var system_teMin = iduInformation.System_teMin ?? 0;
                    var system_backup = iduInformation.System_backup ?? 0;
                    var electronic_ex = iduInformation.Electronic_ex ?? 0;
                    var system_special_mode = iduInformation.System_special_mode ?? 0;
                    // Only records in run mode 2 or 6, with the unit on and requesting power, can
                    // count. Inside, && binds before ||, so condition1 holds when special mode is
                    // 6, or when the lower of indoor_temp_t1 and controller_temp_t1 is at least 2
                    // above the set temperature.
                    if ((idu_run_mode == 2 || idu_run_mode == 6) && idu_onoff == 1 && idu_need_power == 1)
                    {
                        // 判断室内机需求
                        bool condition1 = Math.Min(indoor_temp_t1, controller_temp_t1) - idu_set_temp >= 2
                            && (system_special_mode != 6) || (system_special_mode == 6);
                        // Again && binds before ||. The first branch needs superheat above 6 with
                        // the valve at 95% of exv or more (for exv 480 that is 456 steps). The
                        // second needs indoor_temp_t1 less than 6 above the lower of t2a and t2b,
                        // while t2b minus superheat minus teMin exceeds 3.
                        bool condition2 = indoor_sh > 6 && electronic_ex >= exv * 0.95 || indoor_temp_t1 - Math.Min(indoor_temp_t2a, indoor_temp_t2b) < 6 && indoor_temp_t2b - indoor_sh - system_teMin > 3;
                        if (condition1 && condition2)
                        {
                            conditionCount++;
                        }
                    }

                    previousIduTimeStamp = iduTimeStamp;
                }

                // conditionCount can never exceed iduItemCount, so equality means every record in
                // the window qualified.
                if (iduItemCount == conditionCount)
                {
                    var iduMatch = new ResultEntity
                    {
                        AlarmStatus = true,
                        DeviceAddress = iduAddress
                    };

                    iduMatchList.Add(iduMatch);
                }
            }
            // For each timestamp, this combines qualifying joined indoor records into a superheat
            // weighted by Idu_run_horse. For example, superheats 4 and 10 at Idu_run_horse 1 and 3
            // give 4×1/4 + 10×3/4 = 8.5. Each configuration record that shares an indoor address
            // produces its own joined row.
            var list = iduInformationList
                .Join(specialInformationList, iduInformation => iduInformation.IduAddress, specialInformation => specialInformation.IduAddress, (iduInformation, specialInformation) => new { iduInformation, specialInformation })
                .Where(g => (g.iduInformation.Idu_run_mode == 2 || g.iduInformation.Idu_run_mode == 6) && g.iduInformation.Idu_onoff == 1 && g.iduInformation.Idu_need_power == 1 && g.iduInformation.TimeStamp >= lastTime.Subtract(TimeSpan.FromMinutes(4)))
                .GroupBy(g => new { g.iduInformation.TimeStamp }, g => new { g.iduInformation.TimeStamp, g.iduInformation.Indoor_sh, g.iduInformation.IduAddress, g.specialInformation.Idu_run_horse })
                .Select(iduInformationGroup => new
                {
                    iduInformationGroup.Key.TimeStamp,
                    iduShAvg = iduInformationGroup.Sum(item => item.Indoor_sh * item.Idu_run_horse / iduInformationGroup
                        .Sum(s => s.Idu_run_horse))
                })
                .ToList();
            List<ResultEntity> oduMatchList = new List<ResultEntity>();
            var oduData = oduInformationList.Where(oduInformation => oduInformation.OduAddress != null && oduInformation.TimeStamp >= lastTime.Subtract(TimeSpan.FromMinutes(4)))
                .GroupBy(p => p.OduAddress);
            foreach (var oduInformationGroup in oduData)
            {
                // The null-address filter above guarantees that Key has a value here.
                var oduAddress = oduInformationGroup.Key.Value;
                // 获取膨胀阀类型
                var odu_exv1_type = specialInformationList.Where(specialInformation => specialInformation.OduAddress == oduAddress).Select(specialInformation => specialInformation.Odu_exv1_type).FirstOrDefault();
                var odu_exv3_type = specialInformationList.Where(specialInformation => specialInformation.OduAddress == oduAddress).Select(specialInformation => specialInformation.Odu_exv3_type).FirstOrDefault();
                // Full-open steps for each outdoor valve are 480, 3000 and 2000 for types 0, 1 and
                // 2, with no protocol adjustment. Any other type leaves 0, so the 95% test only
                // needs a non-negative reading.
                int odu_exv1_max_open = 0;
                if (odu_exv1_type == 0)
                {
                    odu_exv1_max_open = 480;
                }
                else if (odu_exv1_type == 1)
                {
                    odu_exv1_max_open = 3000;
                }
                else if (odu_exv1_type == 2)
                {
                    odu_exv1_max_open = 2000;
                }

                int odu_exv3_max_open = 0;
                if (odu_exv3_type == 0)
                {
                    odu_exv3_max_open = 480;
                }
                else if (odu_exv3_type == 1)
                {
                    odu_exv3_max_open = 3000;
                }
                else if (odu_exv3_type == 2)
                {
                    odu_exv3_max_open = 2000;
                }

                int countNum = 0;

                double odu_compressor1_speed1 = oduInformationGroup.Min(item => item.Odu_compressor1_speed) ?? 0;
                double odu_compressor2_speed1 = oduInformationGroup.Min(item => item.Odu_compressor2_speed) ?? 0;
                // Nullable Average skips nulls and returns null when every value is null, which ??
                // turns into 0.
                double odu_te_avg = oduInformationGroup.Average(item => item.Odu_te) ?? 0;
                double system_tes_avg = oduInformationGroup.Average(item => item.System_tes) ?? 0;
                double odu_pc_avg = oduInformationGroup.Average(item => item.Odu_pc) ?? 0;

                double odu_tc_avg = oduInformationGroup.Average(item => item.Odu_tc) ?? 0;
                double system_tcs_avg = oduInformationGroup.Average(item => item.System_tcs) ?? 0;
                double odu_t4_avg = oduInformationGroup.Average(item => item.Odu_t4) ?? 0;
                double odu_tg_avg = oduInformationGroup.Average(item => item.Odu_tg) ?? 0;
                double temeMin_avg = oduInformationGroup.Average(item => item.System_teMin) ?? 0;
                double odu_t71_avg = oduInformationGroup.Average(item => item.Odu_t71) ?? 0;
                double odu_t72_avg = oduInformationGroup.Average(item => item.Odu_t72) ?? 0;
                double odu_dsh_avg = oduInformationGroup.Average(item => item.Odu_dsh) ?? 0;
                double odu_tl_avg = oduInformationGroup.Average(item => item.Odu_tl) ?? 0;

                double odu_exva_avg = oduInformationGroup.Average(item => item.Odu_exva) ?? 0;
                double odu_exvc_avg = oduInformationGroup.Average(item => item.Odu_exvc) ?? 0;

                // This ratio of (tc − tl) to (tc − t4) is printed as "jyxs". It is only computed
                // when tc is at least 5 above t4; otherwise it stays 0, which already passes the <
                // 0.3 test. For example, tc 45, t4 35 and tl 43 give 2/10 = 0.2.
                double odu_around_te_avg = 0;
                if (odu_tc_avg - odu_t4_avg >= 5)
                {
                    odu_around_te_avg = (odu_tc_avg - odu_tl_avg) / (odu_tc_avg - odu_t4_avg);
                }

                // condition1 (te average more than 5 below the tes average) or condition4 (tc
                // below t4) alone satisfies the first part of the final test. The other six checks
                // each add one to countNum instead, and at least four of them are needed.
                bool condition1 = false;
                if (odu_te_avg - system_tes_avg < -5)
                {
                    condition1 = true;
                }

                if (odu_tc_avg - system_tcs_avg < 5)
                {
                    Console.WriteLine("The condition3 is: " + 3);
                    countNum++;
                }

                bool condition4 = false;
                if (odu_tc_avg - odu_t4_avg < 0)
                {
                    condition4 = true;
                }
                if (odu_tg_avg - temeMin_avg >= 5)
                {
                    Console.WriteLine("The condition5 is: " + 5);
                    countNum++;
                }
                if (Math.Max(odu_t71_avg, odu_t72_avg) - temeMin_avg >= 15)
                {
                    Console.WriteLine("The condition6 is: " + 6);
                    countNum++;
                }
                if (odu_dsh_avg >= 35)
                {
                    Console.WriteLine("The condition7 is: " + 7);
                    countNum++;
                }

                // This average over timestamps is the same for every outdoor unit, because list is
                // not filtered by outdoor address. An empty list averages to null and so becomes
                // 0.
                var iduShAvg = list.Average(item => item.iduShAvg) ?? 0;
                if (iduShAvg >= 4)
                {
                    Console.WriteLine("The condition10 is: " + "10");
                    countNum++;
                }
                // Both valves must be at 95% of their limits or more, for example 456 steps for
                // type 0 and 2850 for type 1.
                if (odu_exva_avg >= odu_exv1_max_open * 0.95 && odu_exvc_avg >= odu_exv3_max_open * 0.95)
                {
                    Console.WriteLine("The condition11 is: " + 11);
                    countNum++;
                }

                // sc is tc − tl when positive and 0 otherwise, so a negative difference still
                // passes the sc < 3 test.
                double sc = 0;
                if (odu_tc_avg - odu_tl_avg > 0)
                {
                    sc = odu_tc_avg - odu_tl_avg;
                }
                // The console output only traces intermediate values and has no effect on the
                // result.
                Console.WriteLine("The sc is: " + sc);
                Console.WriteLine("The jyxs is: " + odu_around_te_avg);
                Console.WriteLine("The condition1 is: " + condition1);
                Console.WriteLine("The condition4 is: " + condition4);
                Console.WriteLine("The conditionNumber is: " + countNum);
                Console.WriteLine("The iduMatchList.Count is: " + iduMatchList.Count);

                // iduMatchList is system-wide, so any one flagged indoor unit satisfies its part
                // for every outdoor unit. Example: condition1 true, sc 2 and ratio 0.2 with one
                // flagged indoor unit gives a match.
                if ((condition1 || condition4 || countNum >= 4) && (sc < 3 && odu_around_te_avg < 0.3) && iduMatchList.Count >= 1)
                {
                    // AlarmTime is the timestamp of the group's last record in list order.
                    var oduMatch = new ResultEntity
                    {
                        DeviceAddress = oduAddress,
                        AlarmStatus = true,
                        AlarmTime = oduInformationGroup.Last().TimeStamp
                    };

                    oduMatchList.Add(oduMatch);
                }
            }

            // The alarm needs the matched count to equal this distinct count. For example, 3
            // configured outdoor addresses with 2 matches leave result as constructed.
            int oduCount = specialInformationList.Where(item => item.OduAddress.HasValue).Select(item => item.OduAddress.Value).Distinct().Count();
            // 是否有冷媒不足,分机
            if (oduMatchList.Count > 0)
            {
                if (oduMatchList.Count == oduCount)
                {
                    result.AlarmStatus = true;
                    result.AlarmTime = oduMatchList.Last().AlarmTime;
                }
            }
            // The result is stored in the systemLacksrRefrigerant field as well as returned.
            systemLacksrRefrigerant = result;
            return result;
        }
    }
}
