/*
 * Extends the result entity with a sample timestamp and nullable per-sensor status flags, which
 * stay null unless code assigns them.
 */
using System;

namespace diagnosis_analysis.model
{
    public partial class ResultEntity
    {
        //匹配需求数据时间
        public DateTime TimeStamp { get; set; }
        public bool? TeMinStatus { get; set; }
        public bool? T1Status { get; set; }
        public bool? T2Status { get; set; }
        public bool? T2aStatus { get; set; }
        public bool? T2bStatus { get; set; }
    }
}
