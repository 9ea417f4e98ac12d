/*
 * Runs a cooling-capacity check over ODU and IDU telemetry. ODU and IDU records are first
 * projected into derived status rows held in the class fields oduMiddleDeviceStatus1,
 * oduMiddleDeviceStatus2 and iduMiddleDeviceStatus1, and the later loop reads these fields, so the
 * projections must run first. IDU records are then walked per address, and rows sharing each
 * record's exact timestamp decide three conditions: a sustained cooling run, a long small-gap
 * trace and a short large-gap trace. Each condition accumulates a running length between
 * consecutive records, and the returned ResultEntity is filled when the lengths and ODU readings
 * reach their thresholds.
 */
using diagnosis_analysis.model;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;

namespace diagnosis_analysis.service
{
    public partial class InsufficientCoolingCapacityDiagnosisServiceImplV2
    {
        /// <summary>
        /// 判断系统管路是否堵塞
        /// </summary>
        public ResultEntity CheckIfSystemPipelinesInconsistent(List<OduInformation> oduInformationList, List<IduInformation> iduInformationList, List<SpecialInformation> specialInformationList)
        {
            // 定义返回实体
            ResultEntity resultEntity = new ResultEntity();
            Console.WriteLine($"Enter CheckIfSystemPipelinesInconsistent diagnosis analysis with start time {DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss:fff")}");
            // Keeps ODU rows in run mode 2 or 4 where at least one compressor turns; a null mode
            // or speed compares false under lifted operators, so such rows drop out. For example
            // t71=12, t72=9, teMin=8 gives T7Max 12 and T71T72Temin |12-8| = 4. The result
            // replaces the field's previous contents.
            oduMiddleDeviceStatus1 = oduInformationList.AsParallel().Where(item => (item.System_run_mode == 2 || item.System_run_mode == 4)
                && ((item.Odu_compressor1_speed > 0) || (item.Odu_compressor2_speed > 0))).Select(oduInformation => new MiddleDeviceStatus()
                {
                    DeviceAddress = oduInformation.OduAddress.GetValueOrDefault(),
                    TimeStamp = oduInformation.TimeStamp.GetValueOrDefault(),
                    Odu_compressor1_speed = oduInformation.Odu_compressor1_speed.GetValueOrDefault(),
                    Odu_compressor2_speed = oduInformation.Odu_compressor2_speed.GetValueOrDefault(),
                    System_run_mode = oduInformation.System_run_mode.GetValueOrDefault(),
                    Dsh = oduInformation.Odu_dsh.GetValueOrDefault(),
                    CompressorFrequencyMax = Math.Max(oduInformation.Odu_compressor1_speed.GetValueOrDefault(), oduInformation.Odu_compressor2_speed.GetValueOrDefault()),
                    TesTemin = Math.Abs(oduInformation.System_tes.GetValueOrDefault() - oduInformation.System_teMin.GetValueOrDefault()),
                    T71T72Temin = Math.Abs(Math.Max(oduInformation.Odu_t71.GetValueOrDefault(), oduInformation.Odu_t72.GetValueOrDefault()) - oduInformation.System_teMin.GetValueOrDefault()),
                    TgTemin = Math.Abs(oduInformation.Odu_tg.GetValueOrDefault() - oduInformation.System_teMin.GetValueOrDefault()),
                    T7Max = Math.Max(oduInformation.Odu_t71.GetValueOrDefault(), oduInformation.Odu_t72.GetValueOrDefault())
                }).ToList();
            // When both compressors run, the colder of t71 and t72 is used and the gap stays
            // signed: t71=12, t72=9, teMin=8 gives T71T72Te 1.
            var resultMiddleDeviceStatusListA = oduInformationList.AsParallel().Where(item => (item.System_run_mode == 2 || item.System_run_mode == 4) && ((item.Odu_compressor1_speed > 0) && (item.Odu_compressor2_speed > 0))).Select(oduInformation => new MiddleDeviceStatus()
            {
                DeviceAddress = oduInformation.OduAddress.GetValueOrDefault(),
                TimeStamp = oduInformation.TimeStamp.GetValueOrDefault(),
                T71T72Te = Math.Min(oduInformation.Odu_t71.GetValueOrDefault(), oduInformation.Odu_t72.GetValueOrDefault()) - oduInformation.System_teMin.GetValueOrDefault()
            }).ToList();
            // AddRange appends to what the field already holds, unlike the assignments to the
            // other two status fields.
            oduMiddleDeviceStatus2.AddRange(resultMiddleDeviceStatusListA);
            // With only compressor 1 running, only t71 counts; rows where compressor 1 is stopped
            // land in neither this list nor list A.
            var resultMiddleDeviceStatusListB = oduInformationList.AsParallel().Where(item => (item.System_run_mode == 2 || item.System_run_mode == 4) && ((item.Odu_compressor1_speed > 0) && (item.Odu_compressor2_speed == 0))).Select(oduInformation => new MiddleDeviceStatus()
            {
                DeviceAddress = oduInformation.OduAddress.GetValueOrDefault(),
                TimeStamp = oduInformation.TimeStamp.GetValueOrDefault(),
                T71T72Te = oduInformation.Odu_t71.GetValueOrDefault() - oduInformation.System_teMin.GetValueOrDefault()
            }).ToList();
            oduMiddleDeviceStatus2.AddRange(resultMiddleDeviceStatusListB);
            // IDU rows must be in mode 2 or 6, switched on and requesting power. T1T2aT2bAvg is
            // the absolute gap from t1 to the lower of t2a and t2b, and T1T2bAvg is the signed t2b
            // minus t1; t1=26, t2a=14, t2b=16 gives 12 and -10.
            iduMiddleDeviceStatus1 = iduInformationList.AsParallel().Where(item => (item.Idu_run_mode == 2 || item.Idu_run_mode == 6 )&& item.Idu_onoff == 1 && item.Idu_need_power == 1).Select(iduInformation => new MiddleDeviceStatus()
            {
                DeviceAddress = iduInformation.IduAddress.GetValueOrDefault(),
                TimeStamp = iduInformation.TimeStamp.GetValueOrDefault(),
                T1T2aT2bAvg = Math.Abs(iduInformation.Indoor_temp_t1.GetValueOrDefault() - Math.Min(iduInformation.Indoor_temp_t2a.GetValueOrDefault(), iduInformation.Indoor_temp_t2b.GetValueOrDefault())),
                T1T2bAvg = iduInformation.Indoor_temp_t2b.GetValueOrDefault() - iduInformation.Indoor_temp_t1.GetValueOrDefault(),
                Idu_run_mode = iduInformation.Idu_run_mode.GetValueOrDefault(),
                Idu_onoff = iduInformation.Idu_onoff.GetValueOrDefault(),
                Idu_need_power = iduInformation.Idu_need_power.GetValueOrDefault()
            }).ToList();
            // Records without an address are excluded; GroupBy keeps source order inside each
            // group, so the loop treats list order as time order.
            var iduInfortmationGroup = iduInformationList.Where(iduInformation => iduInformation.IduAddress != null).GroupBy(iduInformation => iduInformation.IduAddress);
            foreach (var iduInfortmation in iduInfortmationGroup)
            {
                var deviceAddress = iduInfortmation.Key;
                // Starts at DateTime's default, which is never used for a gap on the first record
                // because all three flags start false.
                DateTime preDateTime = new DateTime();
                // 前一个时刻制冷开启
                var preRunContinuity = false;
                // Each length sums the gaps after records that met its condition and drops to zero
                // as soon as the previous record did not.
                var preRunContinuityMinLength = 0.0;
                // 前一个时刻满足判断条件轨迹的短
                var preConditionFallShort = false;
                var preConditionFallShortMinLength = 0.0;
                // 前一个时刻满足判断条件轨迹的长
                var preConditionLong = false;
                var preConditionLongMinLength = 0.0;

                foreach (var iduInfortmationItem in iduInfortmation)
                {
                    DateTime currentTime = iduInfortmationItem.TimeStamp.GetValueOrDefault();
                    var currentRunMode = iduInfortmationItem.System_run_mode??-1;
                    var compressorStartSignal = iduInfortmationItem.Compressor_start_signal??-1;
                    // A missing backup value defaults to 0, which is the value the alarm requires.
                    var systemBackup = iduInfortmationItem.System_backup??0;
                    // These lookups match on exact timestamp across all ODU and IDU addresses, not
                    // only this IDU's own.
                    var maxCompressor1Speeds = oduMiddleDeviceStatus1.AsParallel().Where(w => w.TimeStamp.Equals(currentTime)).Select(s => s.CompressorFrequencyMax).ToList();
                    var tesTemins = oduMiddleDeviceStatus1.AsParallel().Where(w => w.TimeStamp.Equals(currentTime)).Select(s => s.TesTemin).ToList();
                    var t71T72Temins = oduMiddleDeviceStatus1.AsParallel().Where(w => w.TimeStamp.Equals(currentTime)).Select(s => s.T71T72Temin).ToList();
                    var tgTemins = oduMiddleDeviceStatus1.AsParallel().Where(w => w.TimeStamp.Equals(currentTime)).Select(s => s.TgTemin).ToList();
                    // The early-warning window takes ODU rows from the current timestamp up to
                    // eleven minutes later, both ends inclusive.
                    var earlyWarning = oduMiddleDeviceStatus1.AsParallel().Where(w => w.TimeStamp >= currentTime && w.TimeStamp <= currentTime.AddMinutes(11)).Select(s => s.T71T72Temin).ToList();
                    var earlyWarningDsh = oduMiddleDeviceStatus1.AsParallel().Where(w => w.TimeStamp >= currentTime && w.TimeStamp <= currentTime.AddMinutes(11)).Select(s => s.Dsh).ToList();
                    var iduT1T2aT2bAvgs = iduMiddleDeviceStatus1.AsParallel().Where(w => w.TimeStamp.Equals(currentTime)).Select(s => s.T1T2aT2bAvg).ToList();
                    var iduT1T2bAvgs = iduMiddleDeviceStatus1.AsParallel().Where(w => w.TimeStamp.Equals(currentTime)).Select(s => s.T1T2bAvg).ToList();
                    // The flags were set on the previous iteration, so a gap is added only when
                    // the previous record met the condition. With a gap of 5 per record, a length
                    // reaches 15 after three consecutive qualifying records and 25 after five.
                    if (preRunContinuity)
                    {
                        preRunContinuityMinLength += this.CalculationTimeDisparity(currentTime, preDateTime);
                    }
                    else
                    {
                        preRunContinuityMinLength = 0;
                    }
                    if (preConditionFallShort)
                    {
                        preConditionFallShortMinLength += this.CalculationTimeDisparity(currentTime, preDateTime);
                    }
                    else
                    {
                        preConditionFallShortMinLength = 0;
                    }
                    if (preConditionLong)
                    {
                        preConditionLongMinLength += this.CalculationTimeDisparity(currentTime, preDateTime);
                    }
                    else
                    {
                        preConditionLongMinLength = 0;
                    }
                    // 报警条件
                    var isAlarm = deviceDataAvailableTimeGroup.Select(s => s.TimeStamp).Contains(preDateTime);
                    // The alarm needs a continuity length of at least 21, no backup, and ODU rows
                    // at this time whose highest compressor speed is below 60. It also needs
                    // either a short-trace length of at least 11, or a long-trace length of at
                    // least 11 with early-window averages of T71T72Temin above 15 and Dsh above
                    // 30. Count is tested before each Max or Average, so an empty list fails its
                    // check instead of throwing.
                    if (preRunContinuityMinLength >= 21 && systemBackup == 0 && maxCompressor1Speeds.Count > 0 && maxCompressor1Speeds.Max() < 60 &&
                        (preConditionFallShortMinLength >= 11 ||(
                        preConditionLongMinLength >= 11 && earlyWarning.Count > 0 && earlyWarning.Average() > 15 &&
                        earlyWarningDsh.Count>0 && earlyWarningDsh.Average() > 30)))
                    {
                        // Values come from the previous record at preDateTime, not the current
                        // one; a later match in any group overwrites them, so the entity reports
                        // the last match in iteration order.
                        resultEntity.AlarmStatus = true;
                        resultEntity.AlarmTime = preDateTime;
                        resultEntity.T1 = iduInfortmation.Where(item => item.TimeStamp.Equals(preDateTime)).FirstOrDefault().Indoor_temp_t1;
                        resultEntity.Ts = iduInfortmation.Where(item => item.TimeStamp.Equals(preDateTime)).FirstOrDefault().Idu_set_temp;
                        resultEntity.ControlT1 = iduInfortmation.Where(item => item.TimeStamp.Equals(preDateTime)).FirstOrDefault().Controller_temp_t1;
                        resultEntity.T2a = iduInfortmation.Where(item => item.TimeStamp.Equals(preDateTime)).FirstOrDefault().Indoor_temp_t2a;
                        resultEntity.T2b = iduInfortmation.Where(item => item.TimeStamp.Equals(preDateTime)).FirstOrDefault().Indoor_temp_t2b;
                        resultEntity.TeMin = iduInfortmation.Where(item => item.TimeStamp.Equals(preDateTime)).FirstOrDefault().System_teMin;
                        resultEntity.SH = iduInfortmation.Where(item => item.TimeStamp.Equals(preDateTime)).FirstOrDefault().Indoor_sh;
                        // ODU readings come from the first ODU record of any address carrying that
                        // timestamp, and ?. leaves them null when there is none.
                        resultEntity.T71 = oduInformationList.Where(item => item.TimeStamp.Equals(preDateTime)).FirstOrDefault()?.Odu_t71;
                        resultEntity.T72 = oduInformationList.Where(item => item.TimeStamp.Equals(preDateTime)).FirstOrDefault()?.Odu_t72;
                        resultEntity.Tg = oduInformationList.Where(item => item.TimeStamp.Equals(preDateTime)).FirstOrDefault()?.Odu_tg;
                        resultEntity.Dsh = oduInformationList.Where(item => item.TimeStamp.Equals(preDateTime)).FirstOrDefault()?.Odu_dsh;
                    }
                    // Continuity uses the IDU record's own run mode and start signal; missing
                    // values default to -1 and so never qualify.
                    if ((currentRunMode == 2 || currentRunMode == 4) && compressorStartSignal == 7)
                    {
                        preRunContinuity = true;
                    }
                    else
                    {
                        preRunContinuity = false;
                    }

                    // The long trace needs the maxima of TesTemin, T71T72Temin and TgTemin all
                    // below 3 and the average IDU T1T2aT2bAvg below 3, with every list non-empty.
                    if (tesTemins.Count > 0 && tesTemins.Max() < 3 && t71T72Temins.Count > 0 && t71T72Temins.Max() < 3 && tgTemins.Count > 0 && tgTemins.Max() < 3 && iduT1T2aT2bAvgs.Count>0 && iduT1T2aT2bAvgs.Average() < 3)
                    {
                        preConditionLong = true;
                    }
                    else
                    {
                        preConditionLong = false;
                    }

                    // The short trace needs t2b minus t1 to average above 20 across IDU rows at
                    // this timestamp.
                    if (iduT1T2bAvgs.Count > 0 && iduT1T2bAvgs.Average() > 20)
                    {
                        preConditionFallShort = true;
                    }
                    else
                    {
                        preConditionFallShort = false;
                    }
                    // Must come last so that the next record's gap and the alarm lookups refer to
                    // this record.
                    preDateTime = currentTime;
                }
            }

            Console.WriteLine($"Completed CheckIfSystemPipelinesInconsistent diagnosis analysis with end time {DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss:fff")}");
            // If no record met the alarm condition, the entity comes back with none of its fields
            // set here.
            return resultEntity;
        }
    }
}
