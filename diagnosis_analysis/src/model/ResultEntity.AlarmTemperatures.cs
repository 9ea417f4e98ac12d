using System;

namespace diagnosis_analysis.model
{
    /// <summary>
    /// One alarm row per unit address; the checks fill only the temperature fields their rule
    /// reads, so the others stay null.
    /// </summary>
    public class ResultEntity
    {
        //匹配需求数据时间
        public DateTime TimeStamp { get; set; }
        //是否满足告警条件
        public Boolean? AlarmStatus { get; set; }
        //告警时间
        public DateTime? AlarmTime { get; set; }
        public int? DeviceAddress { get; set; }
        public double? TeMin { get; set; }
        public double? T1 { get; set; }
        public double? T2 { get; set; }
        public double? T2a { get; set; }
        public double? T2b { get; set; }
        public bool? TeMinStatus { get; set; }
        public bool? T1Status { get; set; }
        public bool? T2Status { get; set; }
        public bool? T2aStatus { get; set; }
        public bool? T2bStatus { get; set; }
    }
}
