/*
 * Scans indoor-unit records for a run where two time counters both reach their limits while the
 * window's compressor, temperature and discharge-superheat readings are in range, and reports the
 * last match as an alarm. Records are grouped by address and walked in list order. Each record
 * sets two flags from its run mode, start signal and per-timestamp average. The next record uses
 * those flags to grow or reset the counters by the time gap between the two records. Device-status
 * collections held on the class supply the per-timestamp and windowed readings.
 */
using diagnosis_analysis.model;
using Newtonsoft.Json;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;

namespace diagnosis_analysis.service
{
    public partial class InsufficientCoolingCapacityDiagnosisServiceImplV2
    {
        public ResultEntity CheckIfOduStopValveNotOpen(
            List<OduInformation> oduInformationList, List<IduInformation> iduInformationList, List<SpecialInformation> specialInformationList)
        {
            Console.WriteLine("Enter CheckIfOduStopValveNotOpen diagnosis analysis with start time " + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss:fff"));

            ResultEntity resultEntity = new ResultEntity();

            // Records with a null address are dropped. GroupBy keeps each group's records in their
            // original list order, so consecutive records in a group form the intervals that are
            // timed.
            var groupIduInformation = iduInformationList.Where(iduInformation => iduInformation.IduAddress != null).GroupBy(iduInformation => iduInformation.IduAddress);
            foreach (var keyValue in groupIduInformation)
            {
                int? address = keyValue.Key;
                // Each group starts with both flags false, so the first record resets both
                // counters to 0 and this default time is never passed to CalculationTimeDisparity.
                DateTime preDateTime = new DateTime();
                bool flagSubcoolDegreeLess3 = false;
                double subcoolDegreeTimeCount = 0;
                bool oduFirstSealValvePressureLess0 = false;
                double oduFirstSealValveLess0TimeCase = 0;
                foreach (var oduInformation in keyValue)
                {
                    DateTime currentTime = oduInformation.TimeStamp.GetValueOrDefault();

                    // A null field reads as 0, so a record with no System_backup value still
                    // passes the systemBackup == 0 test.
                    int systemRunMode = oduInformation.System_run_mode.GetValueOrDefault();
                    int compressorStartSignal = oduInformation.Compressor_start_signal.GetValueOrDefault();
                    int systemBackup = oduInformation.System_backup.GetValueOrDefault();

                    // The parallel query does not keep row order, but only the average of this
                    // list is used.
                    List<double> iduSpecialControlSignalList = (from w in iduMiddleDeviceStatus1.AsParallel()
                                                                where w.TimeStamp.Equals(currentTime)
                                                                select w.T1T2aT2bAvg).ToList();

                    // The flags checked here were set by the previous record, so an interval
                    // counts only if the record at its start met the condition. Any interval whose
                    // starting record fails resets the counter to 0.
                    if (oduFirstSealValvePressureLess0)
                    {
                        oduFirstSealValveLess0TimeCase += CalculationTimeDisparity(currentTime, preDateTime);
                    }
                    else
                    {
                        oduFirstSealValveLess0TimeCase = 0;
                    }

                    if (flagSubcoolDegreeLess3)
                    {
                        subcoolDegreeTimeCount += CalculationTimeDisparity(currentTime, preDateTime);
                    }
                    else
                    {
                        subcoolDegreeTimeCount = 0;
                    }

                    // For example, if each call returns 5, the counter goes 5, 10, 15 over three
                    // intervals with the flag held true, and this block first runs on the third.
                    if (subcoolDegreeTimeCount >= 11)
                    {
                        List<double> oduMiddlecompressorFrequencyMax = (from w in oduMiddleDeviceStatus1.AsParallel()
                                                                        where w.TimeStamp.Equals(currentTime)
                                                                        select w.CompressorFrequencyMax).ToList();
                        // Both window queries cover readings from the current time through 11
                        // minutes later. They need at least one row each, or the check below
                        // fails.
                        List<double> oduMiddleT71T72tList = (from w in oduMiddleDeviceStatus2.AsParallel()
                                                             where w.TimeStamp >= currentTime && w.TimeStamp <= currentTime.AddMinutes(11)
                                                             select w.T71T72Te).ToList();
                        List<double> oduMiddleDSHList = (from w in oduMiddleDeviceStatus1.AsParallel()
                                                         where w.TimeStamp >= currentTime && w.TimeStamp <= currentTime.AddMinutes(11)
                                                         select w.Dsh).ToList();

                        bool iduTimeCheck = deviceDataAvailableTimeGroup.Select(s => s.TimeStamp).Contains(preDateTime);
                        // Every test must hold. The valve counter must be at least 21, backup must
                        // be 0, the highest compressor frequency must be under 60, the window's
                        // average T71T72Te must be above 15, and its average Dsh must be above 30.
                        if (oduFirstSealValveLess0TimeCase >= 21 && systemBackup == 0 && oduMiddlecompressorFrequencyMax.Count > 0 && oduMiddlecompressorFrequencyMax.Max() < 60
                            && oduMiddleT71T72tList.Count > 0 && oduMiddleT71T72tList.Average() > 15
                            && oduMiddleDSHList.Count > 0 && oduMiddleDSHList.Average() > 30)
                        {

                            // The alarm fields are overwritten on each later match, in this group
                            // or a later one, so the result holds the last match found.
                            resultEntity.AlarmStatus = true;
                            // The reported time is the previous record's, not the current one, and
                            // the reading fields below are looked up at that same time.
                            resultEntity.AlarmTime = preDateTime;
                            // Each lookup takes the first record in this group whose time equals
                            // the previous record's time.
                            resultEntity.T1 = keyValue.Where(item => item.TimeStamp.Equals(preDateTime)).FirstOrDefault().Indoor_temp_t1;
                            resultEntity.Ts = keyValue.Where(item => item.TimeStamp.Equals(preDateTime)).FirstOrDefault().Idu_set_temp;
                            resultEntity.ControlT1 = keyValue.Where(item => item.TimeStamp.Equals(preDateTime)).FirstOrDefault().Controller_temp_t1;
                            resultEntity.T2a = keyValue.Where(item => item.TimeStamp.Equals(preDateTime)).FirstOrDefault().Indoor_temp_t2a;
                            resultEntity.T2b = keyValue.Where(item => item.TimeStamp.Equals(preDateTime)).FirstOrDefault().Indoor_temp_t2b;
                            resultEntity.TeMin = keyValue.Where(item => item.TimeStamp.Equals(preDateTime)).FirstOrDefault().System_teMin;
                            resultEntity.SH = keyValue.Where(item => item.TimeStamp.Equals(preDateTime)).FirstOrDefault().Indoor_sh;

                            // These fields come from the whole record list, not just this group.
                            // The null-conditional leaves them null when no record has that time.
                            resultEntity.T71 = oduInformationList.Where(item => item.TimeStamp.Equals(preDateTime)).FirstOrDefault()?.Odu_t71;
                            resultEntity.T72 = oduInformationList.Where(item => item.TimeStamp.Equals(preDateTime)).FirstOrDefault()?.Odu_t72;
                            resultEntity.Tg = oduInformationList.Where(item => item.TimeStamp.Equals(preDateTime)).FirstOrDefault()?.Odu_tg;
                            resultEntity.Dsh = oduInformationList.Where(item => item.TimeStamp.Equals(preDateTime)).FirstOrDefault()?.Odu_dsh;
                        }
                    }

                    // Only run modes 2 or 4 together with start signal 7 keep the valve flag set
                    // for the next interval.
                    if ((systemRunMode == 2 || systemRunMode == 4) && compressorStartSignal == 7)
                    {
                        oduFirstSealValvePressureLess0 = true;
                    }
                    else
                    {
                        oduFirstSealValvePressureLess0 = false;
                    }

                    // The flag stays false when no row matches this time, which resets the counter
                    // on the next record.
                    if (iduSpecialControlSignalList.Count > 0 && iduSpecialControlSignalList.Average() < 3)
                    {
                        flagSubcoolDegreeLess3 = true;
                    }
                    else
                    {
                        flagSubcoolDegreeLess3 = false;
                    }

                    // Saved so the next record can measure its gap from this one and so a match
                    // can report the time of the record before it.
                    preDateTime = currentTime;
                }
            }
            Console.WriteLine("Completed CheckIfSystemPipelinesInconsistent diagnosis analysis with end time " + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss:fff"));

            // If no group ever matches, the result comes back as newly constructed, with no alarm
            // fields set.
            return resultEntity;
        }
    }
}
