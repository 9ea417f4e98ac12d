/*
 * Computes simple statistics over lists of DevicePointData values: transition counts in time
 * order, maximum, minimum and average, plus guarded logarithms and a power helper. Empty or
 * invalid input yields 0 instead of an exception or NaN.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using model;
using Ms.Common.DBHelper;
using log4net;

namespace handler
{
    public class DataStatisticsHandler
    {
        #region private fields

        private static ILog log = LogManager.GetLogger("DataStatisticsHandler");

        #endregion

        #region singleton

        private static DataStatisticsHandler instance = null;
        /// <summary>
        /// Created on first access and shared by every caller.
        /// </summary>
        public static DataStatisticsHandler Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new DataStatisticsHandler();
                }

                return instance;
            }
        }

        #endregion

        #region public method

        /// <summary>
        /// get data count
        /// </summary>
        public int CountStatusChanged(List<DevicePointData> devicePointDatas, int? from = null, int? to = null)
        {
            // Counts adjacent transitions from one value to another in timestamp order, by default
            // from 0 to 1; for example, values 0,1,1,0,1 give 2. Sorting builds a new list, so the
            // caller's order is untouched, and equal timestamps keep their input order.
            var fromValue = 0; if (from != null) { fromValue = (int)from; }
            var toValue = 1; if (to != null) { toValue = (int)to; }
            var countNumber = 0;
            if (devicePointDatas != null && devicePointDatas.Count > 0)
            {
                devicePointDatas = devicePointDatas.OrderBy(item => item.TimeStamp).ToList();
                double? valuePre = null;
                foreach(var d in devicePointDatas)
                {
                    var value = d.Value;
                    if (valuePre != null) { if (valuePre == fromValue && value == toValue) { countNumber = countNumber + 1; } }
                    valuePre = value;
                }
            }
            log.InfoFormat("The count number is {0}", countNumber);
            return countNumber;
        }

        /// <summary>
        /// get the max
        /// </summary>
        public double Max(List<DevicePointData> devicePointDatas)
        {
            // Max, Min and Avg return 0.0 for a null or empty list, which cannot be told apart
            // from a real zero.
            var max = 0.0;

            if (devicePointDatas != null && devicePointDatas.Count > 0)
            {
                max = devicePointDatas.Select(item => item.Value).Max();
            }

            return max;
        }

        /// <summary>
        /// get the min
        /// </summary>
        public double Min(List<DevicePointData> devicePointDatas)
        {
            var min = 0.0;

            if (devicePointDatas != null && devicePointDatas.Count > 0)
            {
                min = devicePointDatas.Select(item => item.Value).Min();
            }

            return min;
        }

        /// <summary>
        /// get the average
        /// </summary>
        public double Avg(List<DevicePointData> devicePointDatas)
        {
            var average = 0.0;

            if (devicePointDatas != null && devicePointDatas.Count > 0)
            {
                average = devicePointDatas.Select(item => item.Value).Average();
            }

            return average;
        }

        /// <summary>
        /// log N
        /// </summary>
        public double Log(double value)
        {
            // Non-positive input returns 0.0 instead of the NaN or negative infinity that Math.Log
            // gives.
            if (value <= 0.0) { return 0.0; }

            return Math.Log(value);
        }

        public double Log(double x, double y)
        {
            // Returns 0.0 for non-positive x or any base below 2, so base 1.5 gives 0.0, while
            // Log(8, 2) gives 3.
            if (x <= 0.0) { return 0.0; }
            else if (y<2.0) {  return 0.0; }

            return Math.Log(x, y);
        }

        /// <summary>
        /// x to the power y
        /// </summary>
        public double Pow(double x, double y)
        {
            // Passes straight through to Math.Pow without any guards.
            return Math.Pow(x, y);
        }

        #endregion
    }
}
