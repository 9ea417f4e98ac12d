/*
 * Supplies time and data-holding helpers for this partial service class, so the members here join
 * those declared in its other parts. A private helper measures the gap between two DateTime values
 * in minutes. Two nested classes are plain property bags. One pairs a nullable device address with
 * a nullable timestamp. The other carries one device reading: a timestamp plus temperature,
 * compressor and mode values. The class also keeps per-instance lists of these objects and two
 * ResultEntity objects, all created empty when the service object is built.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using diagnosis_analysis.model;

namespace diagnosis_analysis.service
{
    public partial class InsufficientCoolingCapacityDiagnosisServiceImplV2
    {
        /// <summary>
        /// Returns the distance between the two instants in minutes, whatever the argument order:
        /// each date becomes a TimeSpan of its tick count, and the two are subtracted.
        /// </summary>
        private double CalculationTimeDisparity(DateTime dateStart, DateTime dateEnd)
        {
            TimeSpan ts1 = new TimeSpan(dateStart.Ticks);
            TimeSpan ts2 = new TimeSpan(dateEnd.Ticks);
            // Duration() drops the sign. For example, start 10:00 and end 09:30 give +30 minutes,
            // and swapping them gives -30, which Duration turns into 30.
            TimeSpan ts3 = ts1.Subtract(ts2).Duration();
            // TotalMinutes is fractional, so a 90-second gap yields 1.5 rather than 1.
            return ts3.TotalMinutes;
        }

        /// <summary>
        /// Both members are nullable and start as null, so an unset address or timestamp can be
        /// told apart from a real value such as address 0.
        /// </summary>
        public class MatchRequirementDataTime
        {

            /** The address. */
            private int? address;

            /** The time stamp. */
            private DateTime? timeStamp;

            /**
             * 获取address
             *
             * @return address address
             */
            public int? Address
            {
                get { return address; }
                set { address = value; }
            }

            /**
             * 获取time stamp
             *
             * @return timeStamp time stamp
             */
            public DateTime? TimeStamp
            {
                get { return timeStamp; }
                set { timeStamp = value; }
            }
        }
        /**
     * 本地用于找最小值存储的对象
     */
        public class MiddleDeviceStatus
        {
            /** The device address. */
            private int deviceAddress;

            /** The time stamp. */
            private DateTime timeStamp;

            /// <summary>
            /// Fields declared without an access modifier, like the ones below, are private by
            /// default. Numeric fields hold 0 until a setter runs.
            /// </summary>
            private Double compressorFrequencyMax;
            Double tesTemin;
            Double t71T72Temin;
            Double t71T72Te;
            Double t7Max;
            Double tgTemin;
            Double t1T2aT2bAvg;
            Double dshMaxAvg;
            Double t1T2bAvg;
            Double dsh;
            Double t2bSH1;
            Double t2bSH2;
            Double odu_compressor1_speed;
            Double odu_compressor2_speed;
            /// <summary>
            /// The int mode and on/off fields also default to 0, so an object whose setters were
            /// never called reads as mode 0 and state 0, the same as a stored 0.
            /// </summary>
            int system_run_mode;
            int idu_run_mode;
            int idu_onoff;
            int idu_need_power;
            double t71Temin;
            double t72Temin;
            /**
             * 获取device address
             *
             * @return deviceAddress device address
             */

            public int DeviceAddress
            {
                get { return deviceAddress; }
                set { deviceAddress = value; }
            }

            /**
             * 获取time stamp
             *
             * @return timeStamp time stamp
             */
            public DateTime TimeStamp
            {
                get { return timeStamp; }
                set { timeStamp = value; }
            }

            /// <summary>
            /// Properties typed double wrap fields typed Double. These are the same System.Double
            /// type, so the accessors pass values through without conversion.
            /// </summary>
            public double CompressorFrequencyMax { get => compressorFrequencyMax; set => compressorFrequencyMax = value; }
            public double TesTemin { get => tesTemin; set => tesTemin = value; }
            public double T71T72Temin { get => t71T72Temin; set => t71T72Temin = value; }
            public double TgTemin { get => tgTemin; set => tgTemin = value; }
            public double T1T2aT2bAvg { get => t1T2aT2bAvg; set => t1T2aT2bAvg = value; }
            public double DshMaxAvg { get => dshMaxAvg; set => dshMaxAvg = value; }
            public double T1T2bAvg { get => t1T2bAvg; set => t1T2bAvg = value; }
            public double Odu_compressor1_speed { get => odu_compressor1_speed; set => odu_compressor1_speed = value; }
            public double Odu_compressor2_speed { get => odu_compressor2_speed; set => odu_compressor2_speed = value; }
            public int System_run_mode { get => system_run_mode; set => system_run_mode = value; }
            public int Idu_run_mode { get => idu_run_mode; set => idu_run_mode = value; }
            public int Idu_onoff { get => idu_onoff; set => idu_onoff = value; }
            public int Idu_need_power { get => idu_need_power; set => idu_need_power = value; }
            public double Dsh { get => dsh; set => dsh = value; }
            public double T71T72Te { get => t71T72Te; set => t71T72Te = value; }
            public double T7Max { get => t7Max; set => t7Max = value; }
            public double T2bSH1 { get => t2bSH1; set => t2bSH1 = value; }
            public double T2bSH2 { get => t2bSH2; set => t2bSH2 = value; }

            public double T71Temin { get => t71Temin; set => t71Temin = value; }
            public double T72Temin { get => t72Temin; set => t72Temin = value; }


        }

        //追溯数据-开始
        private List<MatchRequirementDataTime> deviceDataAvailableTimeGroup = new List<MatchRequirementDataTime>();

        /** The odu middle device status 1. */
        private List<MiddleDeviceStatus> oduMiddleDeviceStatus1 = new List<MiddleDeviceStatus>();

        /** The odu middle device status 2. */
        private List<MiddleDeviceStatus> oduMiddleDeviceStatus2 = new List<MiddleDeviceStatus>();

        /** The idu middle device status 1. */
        private List<MiddleDeviceStatus> iduMiddleDeviceStatus1 = new List<MiddleDeviceStatus>();

        /// <summary>
        /// Both ResultEntity fields are constructed along with the service instance, so they hold a
        /// default-built object before any result is assigned.
        /// </summary>
        private ResultEntity systemMultipleRefrigerant = new ResultEntity();

        private ResultEntity systemLacksrRefrigerant = new ResultEntity();

        /** The idu middle device status 4. */
        private List<MiddleDeviceStatus> iduMiddleDeviceStatus4 = new List<MiddleDeviceStatus>();

        /** The idu middle device status 5. */
        private List<MiddleDeviceStatus> iduMiddleDeviceStatus5 = new List<MiddleDeviceStatus>();
    }
}
