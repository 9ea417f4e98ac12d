/*
 * Sorts a system's outdoor units into RefrigerantConditionEnum results and also reports a
 * refrigerant result read from appData. CheckIfSystemManyRefrigerant first totals the running
 * outdoor horse power, and the horse power of cooling indoor units for each timestamp. It then
 * walks each outdoor unit's records in list order and waits for an unbroken run in mode 2 or 4.
 * Next it checks that the following ten minutes of readings are steady and that the indoor load is
 * high, and only then applies the Tc/T4/Tl ratio tests. Flags gathered across all units decide
 * both the returned dictionary and the isSysAbilityNotEnoughNoReason field, while
 * CheckIfSystemNonRefrigerantResult reads only appData.
 */
using diagnosis_analysis.enums;
using diagnosis_analysis.model;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;

namespace diagnosis_analysis.service
{
    public partial class InsufficientCoolingCapacityDiagnosisServiceImpl : InsufficientCoolingCapacityDiagnosisService
    {
        /// <summary>
        /// The returned dictionary always holds a Normal entry. Nothing is added when some outdoor
        /// address never passed the steady-load gate. Many is added when every address passed it
        /// and at least one record also met a ratio diagnosis. Nothing and Many are never added
        /// together, and every entry points to the same ResultEntity, so they all share one
        /// AlarmTime.
        /// </summary>
        public Dictionary<RefrigerantConditionEnum, ResultEntity> CheckIfSystemManyRefrigerant(List<OduInformation> oduInformationList, List<IduInformation> iduInformationList, List<SpecialInformation> specialInformationList)
        {
            Dictionary<RefrigerantConditionEnum, ResultEntity> diagnosisResultDictionary = new Dictionary<RefrigerantConditionEnum, ResultEntity>();
            // Stays DateTime.MinValue unless a record passes every test; with several outdoor
            // units the last unit to match sets it, because the outer loop keeps running after a
            // match.
            DateTime alarmTime = new DateTime();
            ResultEntity resultEntity = new ResultEntity();
            resultEntity.AlarmStatus = true;
            resultEntity.AlarmTime = alarmTime;
            diagnosisResultDictionary.Add(RefrigerantConditionEnum.Normal, resultEntity);
            // Set only after the loop, when the count of gated addresses equals the count of
            // distinct outdoor addresses.
            bool isRefrigerantNormalAll = false;
            // System-wide flag: any single outdoor unit reaching a diagnosis sets it, and nothing
            // resets it.
            bool isRefrigerantNormal = false;
            // Addresses of outdoor units that passed the stability and load gate at least once; a
            // null address is stored as 0.
            List<int> hasAlarmVIList = new List<int>();
            // 運轉中室外機 odu_run_horse 的加總
            double totalRunOduHorse = specialInformationList.Where(specialInformation => specialInformation.Odu_run_horse > 0)
                                                            .Select(specialInformation => new
                                                            {
                                                                OduAddress = specialInformation.OduAddress,
                                                                Odu_run_horse = specialInformation.Odu_run_horse
                                                            }).Distinct().Sum(item => item.Odu_run_horse).GetValueOrDefault();
            // 取得室內機 idu_onoff = 1 && idu_need_power = 1 && (idu_run_mode = 2 || idu_run_mode = 6) 之時間與室內機特殊資訊 idu_run_horse 的資料集合
            var matchIduTimeRunHorseCollection = from iduInformation in iduInformationList
                                                 join specialInformation in specialInformationList on iduInformation.IduAddress equals specialInformation.IduAddress
                                                 where (iduInformation.Idu_run_mode == 2 || iduInformation.Idu_run_mode == 6) && iduInformation.Idu_need_power == 1 && iduInformation.Idu_onoff == 1
                                                 group new
                                                 {
                                                     TimeStamp = iduInformation.TimeStamp,
                                                     IduAddress = iduInformation.IduAddress,
                                                     Idu_run_horse = specialInformation.Idu_run_horse
                                                 } by new { TimeStamp = iduInformation.TimeStamp } into iduInformationGroup
                                                 select new
                                                 {
                                                     // Distinct on the (address, horse) pairs counts an
                                                     // indoor unit once per timestamp even if it joins
                                                     // several special-information rows with the same
                                                     // value, e.g. two rows for one unit with horse 2 add
                                                     // 2, not 4.
                                                     TimeStamp = iduInformationGroup.Key.TimeStamp,
                                                     TotalRunCoolIduHorse = iduInformationGroup.Select(item => new
                                                     {
                                                         IduAddress = item.IduAddress,
                                                         Idu_run_horse = item.Idu_run_horse
                                                     }).Distinct().Sum(item => item.Idu_run_horse)
                                                 };
            // Grouping by timestamp makes each key unique, so ToDictionary cannot meet a
            // duplicate; lookups below use the outdoor record's timestamp, so indoor and outdoor
            // samples are compared only when their timestamps are exactly equal.
            var idus = matchIduTimeRunHorseCollection.ToDictionary(t => t.TimeStamp, t => t.TotalRunCoolIduHorse);
            // 以裝置（兩個或兩個以上的變頻壓縮機並聯設計者）做分群
            var oduGroup = oduInformationList.GroupBy(oduInformation => oduInformation.OduAddress);
            // totalRunOduHorse, used in the load test below, spans every outdoor unit with
            // positive horse power in specialInformationList (each address/value pair once), not
            // just the unit being examined.
            foreach (var item in oduGroup)
            {
                // A null OduAddress becomes 0 here, and 0 is what goes into hasAlarmVIList.
                var currentOduAddress = item.Key.GetValueOrDefault();
                var preTimeStamp = new DateTime();
                // Running time accumulated over consecutive records whose predecessor was in mode
                // 2 or 4; it restarts for each outdoor unit.
                double totalDuringTime = 0;
                // Starts at 0, so the first record of each unit always clears the running time.
                var prePowerMode = 0;
                // Records are taken in list order, so the accumulated span measures elapsed time
                // only if each unit's records are in time order.
                foreach (var oduInformation in item)
                {
                    var system_tes = oduInformation.System_tes.GetValueOrDefault();
                    var system_t2bAvg = oduInformation.System_t2bAvg.GetValueOrDefault();
                    var odu_tc = oduInformation.Odu_tc.GetValueOrDefault();
                    // Missing readings become 0 from here on, so a record with no T4 lands in the
                    // below-15 band of the diagnoses.
                    var odu_t4 = oduInformation.Odu_t4.GetValueOrDefault();
                    var odu_tl = oduInformation.Odu_tl.GetValueOrDefault();
                    var odu_pc = oduInformation.Odu_pc.GetValueOrDefault();
                    var odu_dsh = oduInformation.Odu_dsh.GetValueOrDefault();
                    var currentDateTime = oduInformation.TimeStamp.GetValueOrDefault();
                    var systemRunMode = oduInformation.System_run_mode.GetValueOrDefault();
                    // Stays 0 unless Tc exceeds T4 by at least 5, and 0 fails every ratio band
                    // below, so such records never reach a diagnosis.
                    double ratioH = 0;
                    //  目前狀態（空調）
                    if (prePowerMode == 2 || prePowerMode == 4)
                    {
                        // The interval is added only when the previous record was in mode 2 or 4;
                        // any other previous mode clears the total. Example: three records all in
                        // mode 2 add two intervals, while a record in mode 0 between them restarts
                        // the total from zero.
                        totalDuringTime += CalculationTimeDisparity(currentDateTime, preTimeStamp);
                    }
                    else { totalDuringTime = 0; }
                    // Once the unbroken span passes 30, each later record in that span is
                    // examined, each with its own look-ahead window.
                    if (totalDuringTime > 30)
                    {
                        //  判斷壓縮機轉速（odu_compressor1_speed、odu_compressor2_speed）趨勢平緩
                        var odu_compressor1_speed = item.Where(w => w.TimeStamp >= currentDateTime && w.TimeStamp <= currentDateTime.AddMinutes(10)).Select(s => s.Odu_compressor1_speed.GetValueOrDefault()).ToList();
                        // Each window takes this unit's records from the current timestamp to ten
                        // minutes later, the current record included; records without a timestamp
                        // never fall inside, because the lifted comparison is false.
                        var odu_compressor2_speed = item.Where(w => w.TimeStamp >= currentDateTime && w.TimeStamp <= currentDateTime.AddMinutes(10)).Select(s => s.Odu_compressor2_speed.GetValueOrDefault()).ToList();
                        //  判斷風扇馬達轉速（odu_fan_speed_1、odu_fan_speed_2）平緩
                        var odu_fan_speed_1 = item.Where(w => w.TimeStamp >= currentDateTime && w.TimeStamp <= currentDateTime.AddMinutes(10)).Select(s => s.Odu_fan_speed_1.GetValueOrDefault()).ToList();
                        var odu_fan_speed_2 = item.Where(w => w.TimeStamp >= currentDateTime && w.TimeStamp <= currentDateTime.AddMinutes(10)).Select(s => s.Odu_fan_speed_2.GetValueOrDefault()).ToList();
                        //  判斷Tc(（odu_tc）趨勢平緩
                        var odu_tcList = item.Where(w => w.TimeStamp >= currentDateTime && w.TimeStamp <= currentDateTime.AddMinutes(10)).Select(s => s.Odu_tc.GetValueOrDefault()).ToList();
                        //  判斷Te(（odu_te）系統沒有在除霜中）趨勢平緩
                        var odu_te = item.Where(w => w.TimeStamp >= currentDateTime && w.TimeStamp <= currentDateTime.AddMinutes(10)).Select(s => s.Odu_te.GetValueOrDefault()).ToList();
                        //  判斷過熱度（odu_t7c_max - odu_tl）平緩
                        var odu_t7c_max = item.Where(w => w.TimeStamp >= currentDateTime && w.TimeStamp <= currentDateTime.AddMinutes(10)).Select(s => s.Odu_t7c_max.GetValueOrDefault()).ToList();
                        var odu_tlList = item.Where(w => w.TimeStamp >= currentDateTime && w.TimeStamp <= currentDateTime.AddMinutes(10)).Select(s => s.Odu_tl.GetValueOrDefault()).ToList();
                        //  判斷 system_t2bAvg 平緩
                        var system_t2bAvgList = item.Where(w => w.TimeStamp >= currentDateTime && w.TimeStamp <= currentDateTime.AddMinutes(10)).Select(s => s.System_t2bAvg.GetValueOrDefault()).ToList();
                        // Stays null when no cooling indoor unit was active at exactly this
                        // timestamp, and null fails the load test below.
                        double? matchIduRunHorse = null;
                        if (idus.ContainsKey(currentDateTime))
                        {
                            matchIduRunHorse = idus[currentDateTime];
                        }
                        //  上述都滿足，該時間點之運轉室內機（以 idu_onoff = 1 && idu_need_power = 1 && (idu_run_mode = 2 || idu_run_mode = 6)），idu_run_horse 的加總 > 室外機 odu_run_horse 加總 * 0.8
                        if ((odu_compressor1_speed.Count > 0 && odu_compressor1_speed.Max() > 0 && (odu_compressor1_speed.Min() / odu_compressor1_speed.Max()) > 0.8) || (odu_compressor1_speed.Min() == 0 && odu_compressor1_speed.Max() == 0))
                            if ((odu_compressor2_speed.Count > 0 && odu_compressor2_speed.Max() > 0 && (odu_compressor2_speed.Min() / odu_compressor2_speed.Max()) > 0.8) || (odu_compressor2_speed.Min() == 0 && odu_compressor2_speed.Max() == 0))
                                if ((odu_fan_speed_1.Count > 0 && odu_fan_speed_1.Max() > 0 && (odu_fan_speed_1.Min() / odu_fan_speed_1.Max()) > 0.9) || ((odu_fan_speed_1.Min() == 0 && odu_fan_speed_1.Max() == 0)))
                                    if ((odu_fan_speed_2.Count > 0 && odu_fan_speed_2.Max() > 0 && (odu_fan_speed_2.Min() / odu_fan_speed_2.Max()) > 0.9) || ((odu_fan_speed_2.Min() == 0 && odu_fan_speed_2.Max() == 0)))
                                        if ((odu_tcList.Count > 0 && (odu_tcList.Max() - odu_tcList.Min()) < 5) && (odu_te.Count > 0 && (odu_te.Max() - odu_te.Min()) < 5) && (odu_t7c_max.Count > 0 && (odu_t7c_max.Max() - odu_t7c_max.Min()) < 10) && (odu_tlList.Count > 0 && (odu_tlList.Max() - odu_tlList.Min()) < 5) && (system_t2bAvgList.Count > 0 && (system_t2bAvgList.Max() - system_t2bAvgList.Min()) < 3))
                                            if (matchIduRunHorse.HasValue && matchIduRunHorse > totalRunOduHorse * 0.8)
                                            {
                                                // Reached only when, over the window, both
                                                // compressor speeds have min/max above 0.8 or are
                                                // all zero, and both fan speeds have min/max above
                                                // 0.9 or are all zero. Tc, Te and Tl must also vary
                                                // by under 5, T7c max by under 10 and t2bAvg by
                                                // under 3. Indoor horse power must exceed 80% of
                                                // totalRunOduHorse (e.g. 17 > 20 × 0.8 = 16).
                                                if (!hasAlarmVIList.Contains(currentOduAddress))
                                                {
                                                    hasAlarmVIList.Add(currentOduAddress);
                                                }
                                                // Both diagnoses need odu_pc ≥ 2.98 and pick their
                                                // ratioH lower bound by T4 band.
                                                bool isDiagnosis1 = false;
                                                bool isDiagnosis2 = false;

                                                //diagnosis1
                                                if ((odu_tc - odu_t4) >= 5)
                                                {
                                                    // The guard keeps the divisor at least 5, so no
                                                    // division by zero; example: Tc 50, T4 30, Tl 31.2
                                                    // gives (50 − 31.2) / (50 − 30) = 0.94.
                                                    ratioH = (odu_tc - odu_tl) / (odu_tc - odu_t4);
                                                }
                                                // Diagnosis 1 needs ratioH in [lower, 0.95), with
                                                // lower 0.92 for T4 ≥ 31, 0.9 for 15 ≤ T4 < 31 and
                                                // 0.86 below 15. It also needs odu_dsh ≤ 35 when T4
                                                // ≥ 31 and ≤ 30 otherwise; the 0.94 example with T4
                                                // 30 passes only if odu_dsh ≤ 30.
                                                if (((odu_t4 >= 41 && odu_pc >= 2.98
                                                    && ratioH < 0.95
                                                    && ratioH >= 0.92
                                                    && odu_dsh <= 35)
                                                || (odu_t4 >= 31 && odu_t4 < 41 && odu_pc >= 2.98
                                                    && ratioH < 0.95
                                                    && ratioH >= 0.92
                                                    && odu_dsh <= 35)
                                                || (odu_t4 >= 26 && odu_t4 < 31 && odu_pc >= 2.98
                                                    && ratioH < 0.95
                                                    && ratioH >= 0.9
                                                    && odu_dsh <= 30)
                                                || (odu_t4 >= 15 && odu_t4 < 26 && odu_pc >= 2.98
                                                    && ratioH < 0.95
                                                    && ratioH >= 0.9
                                                    && odu_dsh <= 30)
                                                || (odu_t4 < 15 && odu_pc >= 2.98
                                                    && ratioH < 0.95
                                                    && ratioH >= 0.86
                                                    && odu_dsh <= 30)))
                                                {
                                                    isDiagnosis1 = true;
                                                }

                                                //diagnosis2
                                                if (((odu_t4 >= 41 && odu_pc >= 2.98
                                                    && ratioH >= 0.95)
                                                || (odu_t4 >= 31 && odu_t4 < 41 && odu_pc >= 2.98
                                                    && ratioH >= 0.95)
                                                || (odu_t4 >= 26 && odu_t4 < 31 && odu_pc >= 2.98
                                                    && ratioH >= 0.95)
                                                || (odu_t4 >= 15 && odu_t4 < 26 && odu_pc >= 2.98
                                                    && ratioH >= 0.95)
                                                || (odu_t4 < 15 && odu_pc >= 2.98
                                                    && ratioH >= 0.95)))
                                                {
                                                    // All five T4 bands of diagnosis 2 run the same
                                                    // test, so it reduces to odu_pc ≥ 2.98 and ratioH ≥
                                                    // 0.95. With diagnosis 1, a record qualifies when pc
                                                    // reaches 2.98 and ratioH reaches its band's lower
                                                    // bound; the odu_dsh limit applies only below 0.95.
                                                    isDiagnosis2 = true;
                                                }
                                                // A diagnosis counts only if the same timestamp also
                                                // appears in iduAvgEvaporationTempHighTimeGroup,
                                                // which is scanned again for each qualifying record.
                                                if ((isDiagnosis1 || isDiagnosis2) && iduAvgEvaporationTempHighTimeGroup.Select(highTime => highTime.TimeStamp).Contains(currentDateTime))
                                                {
                                                    isRefrigerantNormal = true;
                                                    alarmTime = currentDateTime;
                                                    // Leaves only this unit's record loop at its first
                                                    // match; the remaining outdoor units are still
                                                    // examined.
                                                    break;
                                                }
                                            }
                    }

                    // Updated after the checks, so the next record measures its interval from this
                    // one and uses this record's mode to decide whether to keep accumulating.
                    preTimeStamp = currentDateTime;
                    prePowerMode = systemRunMode;
                }
            }
            //  是否為該系統所有V皆成立
            var hasAlarmV = oduInformationList.Select(item => item.OduAddress).Distinct().Count();
            // hasAlarmV counts distinct addresses, null included, while the list stores null as 0.
            // With no outdoor records both counts are 0, so the flag is set, but
            // isRefrigerantNormal stays false and Many is not added.
            if (hasAlarmVIList.Count == hasAlarmV)
            {
                isRefrigerantNormalAll = true;
            }

            if (!isRefrigerantNormalAll)//  No.4判斷冷媒正常)
            {
                //添加結果
                resultEntity.AlarmTime = alarmTime;
                // Added when at least one outdoor address never passed the gate; it shares the
                // ResultEntity already stored under Normal.
                diagnosisResultDictionary.Add(RefrigerantConditionEnum.Nothing, resultEntity);
            }
            // Many needs every address gated and some unit diagnosed. In every other case,
            // including all gated but none diagnosed, isSysAbilityNotEnoughNoReason is set true.
            if (isRefrigerantNormalAll && isRefrigerantNormal)
            {
                //  此為正常系統可能有各裝置有差異造成設備不足
                //  添加結果
                resultEntity.AlarmTime = alarmTime;

                //  系統多元冷媒 + 排除其他原因 = 製冷能力不足
                this.isSysAbilityNotEnoughNoReason = false;
                diagnosisResultDictionary.Add(RefrigerantConditionEnum.Many, resultEntity);
            }
            else
            {
                //  系統多元冷媒 + 排除其他原因 = 製冷能力不足
                this.isSysAbilityNotEnoughNoReason = true;
            }

            return diagnosisResultDictionary;
        }
        /// <summary>
        /// Fills AlarmStatus and the two refrigerant fields only when appData reports
        /// TrrRefrigerant 255 together with TrrRefrigerantStatus 14; otherwise the newly
        /// constructed ResultEntity is returned unchanged.
        /// </summary>
        public ResultEntity CheckIfSystemNonRefrigerantResult(List<OduInformation> oduInformationList, List<IduInformation> iduInformationList, List<SpecialInformation> specialInformationList)
        {
            var result = new ResultEntity();
            var inputThresholdValue_Refrigerant_1 = oduInformationList.Where(item => item.RefrigerantThreshold1.HasValue).Select(item => item.RefrigerantThreshold1).LastOrDefault().GetValueOrDefault();
            var inputThresholdValue_Refrigerant_2 = oduInformationList.Where(item => item.RefrigerantThreshold2.HasValue).Select(item => item.RefrigerantThreshold2).LastOrDefault().GetValueOrDefault();
            // Missing appData values become 0, which cannot match the pair checked below.
            var newrefrigerant = appData.TrrRefrigerant.GetValueOrDefault();
            var newrefrigerantstatus = appData.TrrRefrigerantStatus.GetValueOrDefault();
            if (newrefrigerant == 255 && newrefrigerantstatus == 14)
            {
                result.AlarmStatus = true;
                result.SystemRefrigerantResult = newrefrigerant;
                result.SystemRefrigerantStatus = newrefrigerantstatus;
            }
            return result;
        }
    }
}
