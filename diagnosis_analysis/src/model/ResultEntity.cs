using System;
using System.Collections.Generic;

namespace diagnosis_analysis.model
{
    /// <summary>
    /// Every member but TimeStamp starts null, so null means "not computed or not available" rather than zero or
    /// false; callers must check HasValue before using any field, and a zero reading stays distinct
    /// from a missing one.
    /// </summary>
    public partial class ResultEntity
    {

        /// <summary>
        /// 错误状态
        /// </summary>
        public bool? AlarmStatus { get; set; } = null;

        /// <summary>
        /// 生产数据唯一标识
        /// </summary>
        public int? DeviceAddress { get; set; } = null;

        /// <summary>
        /// 数据产生时间
        /// </summary>
        public DateTime? AlarmTime { get; set; } = null;

        /// <summary>
        /// 室内机故障代码
        /// </summary>
        public string IduFault { get; set; } = null;

        /// <summary>
        /// 室外机故障代码
        /// </summary>
        public string OduFault { get; set; } = null;
        /// <summary>
        /// 室内机运行模式
        /// 获取字段： IduFlagHotMode
        /// 字段类型：布尔类型 0：制冷 1：制热
        /// 取值范围： true false
        /// 名称：室内机开机标志制冷制热
        /// </summary>
        public int? IduRunMode { get; set; } = null;
        /// <summary>
        /// 室内风阀1信息 false为关 true为开
        /// 获取字段： IduLowSetFanSpeedAirDamperStatus
        /// 字段类型：布尔类型 状态1为开启 状态0为关闭
        /// 取值范围： true false
        /// 名称： 室内风阀1状态 低设是否低风
        /// </summary>
        public int? IduAirDamper { get; set; } = null;
        /// <summary>
        /// 室内机运行-风阀状态 true为开 false为关
        /// 获取字段：IduCurrentSetFwatAirDamperOpenOrClose
        /// 字段类型：布尔类型
        /// 取值范围： true false
        /// 名称：运行-风阀状态 true为开 false关
        /// </summary>
        public int? IduAirDamperLock { get; set; } = null;
        /// <summary>
        /// 风阀的开启状态
        /// 状态0： 开
        /// 状态1：关
        /// </summary>
        public int? IduRunAirDamper { get; set; } = null;

        /// <summary>
        /// 室外机关机总时间AO51
        /// 字段/属性： OduTotalOperationTime / AO51、46
        /// 字段类型：小数类型
        /// </summary>
        public double? TotalOduHourse { get; set; } = null;

        /// <summary>
        /// 室内机关机总时间EO51
        /// 字段/属性： IduTotalOperationTime / EO51、46
        /// 字段类型：小数类型
        /// </summary>
        public double? TotalIduRunHourse { get; set; } = null;

        /// <summary>
        /// 室内外工作时间占比
        /// 获取：总关机M1 / 总运行M2
        /// 如果M1为空，则取比值为0
        /// 字段类型：小数类型
        /// </summary>
        public double? AllocationRatio { get; set; } = null;

        /// <summary>
        ///达到最低设定温度时间
        /// </summary>
        public DateTime? ReachesTempTime { get; set; } = null;


        /// <summary>
        /// 旁通阀卡组
        /// 当值为0 判断能力不匹配 >2  制冷卡阀 >4 制热卡阀
        /// </summary>
        public int? Blocking { get; set; } = null;

        /// <summary>
        ///室外机关机冷却时间不足
        ///字段/属性： OduEnforcedCoolPreventStatus
        ///字段类型：布尔类型 true:Enforced cool prevention true
        /// </summary>
        public bool? IsOduNotRunEnoughCoolTime { get; set; } = null;

        /// <summary>
        /// 室外机运行冷却持续时长(分钟)
        /// 获取：row5  row6  制冷持续时间  aoOduCoolForcedMode1Timer   aoOduCoolForcedMode2Timer中最小值
        /// </summary>
        public double? OduRunCoolDurationTime { get; set; } = null;
        /// <summary>
        /// 室内机匹配工作出问题的索引
        /// 字段类型为集合entity List
        /// 属性： IduFmainDiagCode /EO13
        /// 属性： IduFmainDiagCode /EO14
        /// </summary>
        public List<int> IduNotMatchList { get; set; } = null;

        /// <summary>
        /// 冷媒系统状态
        /// </summary>
        public double? T4 { get; set; } = null;

        /// <summary>
        /// 冷媒系统状态
        /// </summary>
        public double? SystemRefrigerantResult { get; set; } = null;

        /// <summary>
        /// 冷媒系统状态
        /// </summary>
        public int? SystemRefrigerantStatus { get; set; } = null;


        /// <summary>
        /// 环境温度综合情况
        /// 属性：T4 / AO2、34
        /// </summary>
        public List<EnvironmentTempInfo> EnvironmentTempInfos { get; set; } = null;


        /// <summary>
        /// 室外机频率限制原因
        /// 字段类型：数值类型
        /// 字段获取： OduFrequencyLimit / AO3、25
        /// </summary>
        public double? OduFrequencyLimit { get; set; } = null;


        /// <summary>
        /// 功率限制原因ao6
        /// </summary>
		public double? PowerLimit { get; set; } = null;


        /// <summary>
        /// 室外静音
        /// ou_silent 0-5模式   ao24
        /// </summary>
        public int? OduSilent { get; set; } = null;

        /// <summary>
        /// 室外冷媒温度（华氏度）
        /// 名称：环境温度T1
        /// </summary>
        public double? T1 { get; set; } = null;

        /// <summary>
        /// 室外冷媒温度（华氏度）
        /// 名称：冷媒A温度
        /// </summary>
        public double? T2 { get; set; } = null;

        /// <summary>
        /// 室外前端冷媒温度
        /// </summary>
        public double? T2b { get; set; } = null;

        /// <summary>
        /// 制冷数值：21.2-0.45T1+0.025T4
        /// 制热数值：68.0-1.2T1+1.2T4
        /// </summary>
        public double? T2a { get; set; } = null;

        /// <summary>
        /// 判断室内温度控制参数（0.3-制热 0.4-制冷）
        /// </summary>
        public double? ControlT1 { get; set; } = null;

        /// <summary>
        /// ETO与室内温度差大于2带入项为55
        /// </summary>
        public double? Ts { get; set; } = null;

        /// <summary>
        /// 最低蒸发温度
        /// </summary>
        public double? TeMin { get; set; } = null;

        /// <summary>
        /// 过热度
        /// </summary>
        public double? SH { get; set; } = null;

        /// <summary>
        /// 蒸发温度
        /// </summary>
        public double? Tes { get; set; } = null;

        /// <summary>
        /// 冷凝温度
        /// </summary>
        public double? Tg { get; set; } = null;

        /// <summary>
        /// 排气管温度
        /// </summary>
        public double? T71 { get; set; } = null;

        /// <summary>
        /// 冷媒管温度
        /// </summary>
        public double? T72 { get; set; } = null;

        /// <summary>
        /// 排气变化
        /// </summary>
        public double? Dsh { get; set; } = null;

        /// <summary>
        ///重启时间至今  时间差
        /// </summary>
        public int? RunCoolingTestNeedTime { get; set; } = null;

        /// <summary>
        /// 失压保护
        /// </summary>
        public double? T2bShC { get; set; } = null;

        /// <summary>
        /// 天气温度原因
        /// </summary>
        public double? WeatherT4 { get; set; } = null;

        /// <summary>
        /// 数据生成时间前10分钟的环境温度T4
        /// </summary>
        public double? T4a { get; set; } = null;

        /// <summary>
        /// 数据生成时间后10分钟的环境温度T4
        /// </summary>
        public double? T4b { get; set; } = null;
    }
}
