/*
 * Records one timestamped pair of temperature readings for a device address.
 */
using System;
using Newtonsoft.Json;

namespace diagnosis_analysis.model
{
    public class EnvironmentTempInfo
    {
        //设备地址
        private Int32? deviceAddress;
        public Int32? DeviceAddress
        {
            get { return deviceAddress; }
            set { deviceAddress = value; }
        }

        //实际发生时间
        private DateTime timeStamp;
        /// <summary>
        /// Unlike the nullable TimeStamp on IduInformation and OduInformation, this DateTime cannot
        /// be null. An unassigned sample reads as DateTime.MinValue, so a missing time shows up as
        /// that default date rather than as null.
        /// </summary>
        public DateTime TimeStamp
        {
            get { return timeStamp; }
            set { timeStamp = value; }
        }

        //瞬时有风环境温度
        private Double? t4;
        public Double? T4
        {
            get { return t4; }
            set { t4 = value; }
        }

        //天气温度
        private Double? weatherT4;
        public Double? WeatherT4
        {
            get { return weatherT4; }
            set { weatherT4 = value; }
        }
    }
}
