/*
 * Runs three checks for an insufficient-cooling diagnosis over outdoor-unit, indoor-unit and
 * special rows, all through one lazily created shared instance. Two of the checks build the same
 * two figures: the total running horse of the outdoor units, and a per-timestamp sum of the horse
 * of indoor units that are cooling. Each compares the two as a ratio. One check accumulates time
 * gaps while the outdoor unit is cooling at a high enough ratio. Another checks that recent T4
 * readings lie within range. The last picks a cooling test time of 30, 15, 20 or 25.
 */
using diagnosis_analysis.model;
using diagnosis_analysis.util;
using System;
using System.Collections.Generic;
using System.Linq;

namespace diagnosis_analysis.service
{
    public partial class InsufficientCoolingCapacityDiagnosisServiceImplV2
    {
        private AppData appData;
        /// <summary>
        /// Write-only; the value stays on the shared instance until it is replaced.
        /// </summary>
        public AppData AppData
        {
            set { appData = value; }
        }

        private WeatherInformation weatherInformation;
        public WeatherInformation WeatherInformation
        {
            set { weatherInformation = value; }
        }

        private static InsufficientCoolingCapacityDiagnosisServiceImplV2 instance;
        /// <summary>
        /// Created on first access and reused after that, so every caller shares this object and
        /// any values set through its properties.
        /// </summary>
        public static InsufficientCoolingCapacityDiagnosisServiceImplV2 Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new InsufficientCoolingCapacityDiagnosisServiceImplV2();
                }

                return instance;
            }
        }

        /* Check if the running mode has been locked long enough. */
        public ResultEntity CheckIfDeviceDataAvailable(List<OduInformation> oduInformationList, List<IduInformation> iduInformationList, List<SpecialInformation> specialInformationList)
        {
            // Starts false and turns true only when a qualifying run reaches the threshold.
            ResultEntity resultEntity = new ResultEntity()
            {
                AlarmStatus = false
            };

            // Each distinct (OduAddress, Odu_run_horse) pair counts once, so rows (1,10), (1,10)
            // and (2,8) give 18. Rows with null or nonpositive horse are skipped, and an empty
            // input gives 0.
            var totalRunCoolOduHorse = specialInformationList
                .Where(specialInformation => specialInformation.Odu_run_horse > 0)
                .Select(specialInformation => new { specialInformation.OduAddress, specialInformation.Odu_run_horse })
                .Distinct().Sum(item => item.Odu_run_horse).GetValueOrDefault();

            // Maps each indoor timestamp to the horse of indoor units that are on, need power and
            // run in mode 2 or 6. A unit joined to several special rows counts once per distinct
            // horse, so A(5) twice plus B(3) gives 8.
            var iduRunRatio = (from iduInformation in iduInformationList
                               join specialInformation in specialInformationList on iduInformation.IduAddress equals specialInformation.IduAddress
                               where (iduInformation.Idu_run_mode == 2 || iduInformation.Idu_run_mode == 6)
                               && iduInformation.Idu_onoff == 1
                               && iduInformation.Idu_need_power == 1
                               select new { iduInformation, specialInformation }
                                ).GroupBy(g => new
                                {
                                    g.iduInformation.TimeStamp
                                }, (k, v) => new
                                {
                                    k.TimeStamp,
                                    TotalRunCoolIduHorse = v.Select(item => new { item.iduInformation.IduAddress, item.specialInformation.Idu_run_horse }).Distinct().Sum(item => item.Idu_run_horse)
                                }).ToDictionary(item => item.TimeStamp, item => item.TotalRunCoolIduHorse);

            // Rows without an address are dropped; each group keeps the rows in list order.
            var odus = oduInformationList.Where(oduInformation => oduInformation.OduAddress.HasValue).GroupBy(oduInformation => oduInformation.OduAddress);
            foreach (var odu in odus)
            {
                var oduAddress = odu.Key.GetValueOrDefault();
                // These hold the previous sample. Because the modes start null, the first row of
                // each unit never qualifies.
                DateTime teleTime = default(DateTime);
                double duration10 = 0;
                int? systemRunMode = null;
                int? compressorStartSignal = null;
                foreach (var oduInformation in odu)
                {
                    var currentDateTime = oduInformation.TimeStamp.GetValueOrDefault();
                    var currentSysRunMode = oduInformation.System_run_mode.GetValueOrDefault();
                    var currCompressStartSignal = oduInformation.Compressor_start_signal.GetValueOrDefault();

                    double ratio = 0;
                    // The ratio is looked up at the previous sample's timestamp, which matches the
                    // mode and signal being tested. A timestamp that is not in the map gives 0 and
                    // fails the test.
                    if (iduRunRatio.ContainsKey(teleTime))
                    {
                        ratio = iduRunRatio[teleTime].GetValueOrDefault();
                    }

                    /* 2 and 4 mean cooling, 7 means under the run cooling process. */
                    if ((systemRunMode == 2 || systemRunMode == 4) && compressorStartSignal == 7 && (ratio / totalRunCoolOduHorse >= 0.6))
                    {
                        // Adds the CalculationTimeDisparity between the current and previous
                        // timestamps. Gaps of 7, 7 and 7 give 7, 14 and 21, so the third sample
                        // reaches the threshold. With a zero outdoor total, a positive ratio
                        // divides to infinity and passes, while a zero ratio gives NaN and fails.
                        duration10 = duration10 + CalculationTimeDisparity(currentDateTime, teleTime);
                    }
                    else
                    {
                        // Any sample that does not qualify resets the sum, so only a continuous
                        // stretch counts.
                        duration10 = 0;
                    }

                    // Once the sum reaches 21, each further qualifying sample also records the
                    // previous sample's timestamp into deviceDataAvailableTimeGroup.
                    if (duration10 >= 21)
                    {
                        resultEntity.AlarmStatus = true;
                        deviceDataAvailableTimeGroup.Add(new MatchRequirementDataTime()
                        {
                            TimeStamp = teleTime
                        });
                    }

                    // Shifting the state after the test makes the next row compare against this
                    // one.
                    teleTime = currentDateTime;
                    systemRunMode = currentSysRunMode;
                    compressorStartSignal = currCompressStartSignal;
                }

            }

            return resultEntity;
        }

        /* Check if the T4 is in the normal range. */
        public ResultEntity CheckIfT4Available(List<OduInformation> oduInformationList)
        {
            // Starts true; the first out-of-range reading turns it false.
            ResultEntity resultEntity = new ResultEntity()
            {
                AlarmStatus = true
            };

            // With no addressed row, lastTime is DateTime's default and the window holds no row.
            // The window is 6 minutes back from the last addressed row.
            DateTime lastTime = oduInformationList.Where(item => item.OduAddress.HasValue).LastOrDefault()?.TimeStamp ?? default(DateTime);
            // Rows with a null TimeStamp fail the lifted comparison and are left out. The window
            // covers every outdoor unit, not only the one in the last row.
            var lastFiveMinList = oduInformationList.Where(w => w.OduAddress.HasValue && w.TimeStamp >= lastTime.Subtract(TimeSpan.FromMinutes(6)));
            foreach (var odu in lastFiveMinList)
            {
                var currentDateTime = odu.TimeStamp.GetValueOrDefault();
                var t4 = odu.Odu_t4.GetValueOrDefault();
                // Valid range is 15 < T4 <= 52: 15 and 53 fail, while 16 and 52 pass. A null T4
                // becomes 0 and fails. Breaking keeps the first offending value.
                if (t4 > 52 || t4 <= 15)
                {
                    resultEntity.AlarmStatus = false;
                    resultEntity.T4 = t4;
                    break;
                }

            }

            return resultEntity;
        }

        /*  Use the ratio between the running indoor capacity and the running outdoor
         *  capacity to detect how long the device needs to run.
         */
        public ResultEntity CheckDeviceRunCoolingNeedTime(List<OduInformation> oduInformationList, List<IduInformation> iduInformationList, List<SpecialInformation> specialInformationList)
        {
            ResultEntity resultEntity = new ResultEntity();
            // lastOdu is dereferenced directly, so the list must contain an addressed row; "last"
            // means last in list order.
            OduInformation lastOdu = oduInformationList.Where(item => item.OduAddress.HasValue).LastOrDefault();
            var modeType = lastOdu.System_run_mode.GetValueOrDefault();
            var systemSpecialMode = lastOdu.System_special_mode.GetValueOrDefault();
            var compressStartSignal = lastOdu.Compressor_start_signal.GetValueOrDefault();
            /*
             * 2 means system under cooling.
             * 4 means cooling maching under defrost
             * 6 means cooling end of charge.
             */
            if (!((modeType == 2 || modeType == 4 || systemSpecialMode == 6) && compressStartSignal == 7))
            {
                // Setting this first takes precedence. Every later branch requires AlarmStatus to
                // be unset, so the result stays 30 even though the rest of the method still runs.
                resultEntity.AlarmStatus = true;
                resultEntity.RunCoolingTestNeedTime = 30;
            }

            // Same distinct-pair total as in CheckIfDeviceDataAvailable.
            var totalRunCoolOduHorse = specialInformationList
                .Where(specialInformation => specialInformation.Odu_run_horse > 0)
                .Select(specialInformation => new { specialInformation.OduAddress, specialInformation.Odu_run_horse })
                .Distinct().Sum(item => item.Odu_run_horse).GetValueOrDefault();

            var iduRunRatio = (from iduInformation in iduInformationList
                               join specialInformation in specialInformationList on iduInformation.IduAddress equals specialInformation.IduAddress
                               where (iduInformation.Idu_run_mode == 2 || iduInformation.Idu_run_mode == 6)
                               && iduInformation.Idu_onoff == 1
                               && iduInformation.Idu_need_power == 1
                               select new { iduInformation, specialInformation }
                                ).GroupBy(g => new
                                {
                                    g.iduInformation.TimeStamp
                                }, (k, v) => new
                                {
                                    k.TimeStamp,
                                    TotalRunCoolIduHorse = v.Select(item => new { item.iduInformation.IduAddress, item.specialInformation.Idu_run_horse }).Distinct().Sum(item => item.Idu_run_horse)
                                }).ToDictionary(item => item.TimeStamp, item => item.TotalRunCoolIduHorse);

            Console.WriteLine("The iduRunRatio is: " + JsonUtil.ToJson(iduRunRatio));

            // The number of distinct indoor addresses in the special rows, used below as an "every
            // indoor unit is running" test.
            var iduCountInSpecial = specialInformationList.Where(item => item.IduAddress.HasValue).Select(item => item.IduAddress).Distinct().Count();
            // The default window start is the last row's timestamp. It is replaced below when an
            // outdoor unit accumulates 11.
            DateTime lastTime = lastOdu.TimeStamp.GetValueOrDefault();
            // Newest first; GroupBy keeps that order within each address.
            var odus = oduInformationList.Where(oduInformation => oduInformation.OduAddress.HasValue)
                .OrderByDescending(oduInformation => oduInformation.TimeStamp)
                .GroupBy(oduInformation => oduInformation.OduAddress);
            foreach (var odu in odus)
            {
                DateTime teleTime = default(DateTime);
                double duration10 = 0;
                foreach (var oduInformation in odu)
                {
                    var currentDateTime = oduInformation.TimeStamp.GetValueOrDefault();
                    // Skips the first row, whose teleTime is still the default DateTime and
                    // formats to that text.
                    if (teleTime.ToString("yyyy-MM-dd HH:mm:ss") != "0001-01-01 00:00:00")
                    {
                        // The newer timestamp is passed first, so the gaps are summed walking
                        // backward in time.
                        duration10 = duration10 + CalculationTimeDisparity(teleTime, currentDateTime);
                    }

                    // Gaps of 4, 4 and 4 give 4, 8 and 12, so the fourth row's timestamp becomes
                    // the start. Each unit that reaches 11 overwrites lastTime, so the last such
                    // group processed wins.
                    if (duration10 >= 11)
                    {
                        lastTime = currentDateTime;
                        break;
                    }

                    teleTime = currentDateTime;
                }
            }

            Console.WriteLine("The lastTime is: " + lastTime.ToString("yyyy-MM-dd HH:mm:ss"));

            /* Check when the time is 15, 20, 25 */
            var oduGroup = oduInformationList
                .Where(oduInformation => oduInformation.OduAddress.HasValue && (oduInformation.TimeStamp >= lastTime))
                .GroupBy(oduInformation => oduInformation.OduAddress);

            List<int> list15 = new List<int>();
            List<int> list20 = new List<int>();
            foreach (var odu in oduGroup)
            {
                var oduAddress = odu.Key.GetValueOrDefault();
                DateTime teleTime = default(DateTime);
                foreach (var oduInformation in odu)
                {
                    var currentDateTime = oduInformation.TimeStamp.GetValueOrDefault();
                    var currentSysRunMode = oduInformation.System_run_mode.GetValueOrDefault();
                    var currCompressStartSignal = oduInformation.Compressor_start_signal.GetValueOrDefault();
                    var currentSpecialMode = oduInformation.System_special_mode.GetValueOrDefault();

                    double ratio = 0;
                    // Unlike CheckIfDeviceDataAvailable, the ratio here is taken at the current
                    // timestamp.
                    if (iduRunRatio.ContainsKey(currentDateTime))
                    {
                        ratio = iduRunRatio[currentDateTime].GetValueOrDefault();
                    }

                    // Counts distinct indoor units that are cooling and need power at this
                    // timestamp, without checking Idu_onoff.
                    var iduCount = iduInformationList.Where(item => (item.TimeStamp.Equals(currentDateTime) &&
                            (item.Idu_run_mode == 2 || item.Idu_run_mode == 6) && item.Idu_need_power == 1))
                            .Select(item => item.IduAddress).Distinct().Count();
                    // A sample passes the 15 test at a ratio of 0.8 or more, or when the counts
                    // match. With no indoor addresses in the special rows and none running, both
                    // counts are 0 and the sample passes.
                    if ((currentSysRunMode == 2 || currentSysRunMode == 4 || currentSpecialMode == 6) && currCompressStartSignal == 7 &&
                        ((ratio / totalRunCoolOduHorse >= 0.8) || (iduCountInSpecial == iduCount)))
                    {
                        list15.Add(1);
                    }
                    else
                    {
                        list15.Add(0);
                    }

                    // The 20 test uses the lower 0.5 threshold and has no count alternative.
                    if ((currentSysRunMode == 2 || currentSysRunMode == 4 || currentSpecialMode == 6) && currCompressStartSignal == 7 &&
                        (ratio / totalRunCoolOduHorse >= 0.5))
                    {
                        list20.Add(1);
                    }
                    else
                    {
                        list20.Add(0);
                    }

                    teleTime = currentDateTime;
                }
            }

            Console.WriteLine("The duration15 is: " + JsonUtil.ToJson(list15));
            // Any zero disqualifies a list, while an empty list has no zeros and passes. Checking
            // 15, then 20, then 25 picks the shortest time met: list15 [1,0] with list20 [1,1]
            // gives 20.
            if (!(list15.Where(item => item.Equals(0)).Count() > 0) && !resultEntity.AlarmStatus.HasValue)
            {
                resultEntity.AlarmStatus = true;
                resultEntity.RunCoolingTestNeedTime = 15;
            }

            Console.WriteLine("The duration20 is: " + JsonUtil.ToJson(list20));
            if (!(list20.Where(item => item.Equals(0)).Count() > 0) && !resultEntity.AlarmStatus.HasValue)
            {
                resultEntity.AlarmStatus = true;
                resultEntity.RunCoolingTestNeedTime = 20;
            }

            // Fallback, so AlarmStatus is always true on return and only RunCoolingTestNeedTime
            // varies.
            if (!resultEntity.AlarmStatus.HasValue)
            {
                resultEntity.AlarmStatus = true;
                resultEntity.RunCoolingTestNeedTime = 25;
            }

            return resultEntity;
        }
    }
}
