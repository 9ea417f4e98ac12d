/*
 * Holds one parsed record of outdoor-unit settings: the shared address and length header, a detail
 * type, a mode preference, and power, silence, static pressure, snow and ECO settings. It also has
 * its own collection time and frame count. It does not derive from BaseEntity. Every setting
 * except the mode preference is a nullable integer that stays null until assigned.
 */
using model.v6;
using System;

namespace model.v6
{
    // 室外机其他
    public class SYS_E3
    {

        /// <summary>
        /// 地址段低
        /// </summary>
        private Nullable<int> target_low_address;
        public Nullable<int> Target_low_address { get => target_low_address; set => target_low_address = value; }
        /// <summary>
        /// 地址段下高
        /// </summary>
        private Nullable<int> target_high_address;
        public Nullable<int> Target_high_address { get => target_high_address; set => target_high_address = value; }
        /// <summary>
        /// 源高段低
        /// </summary>
        private Nullable<int> original_low_address;
        public Nullable<int> Original_low_address {get=>original_low_address;   set=>original_low_address=value; }
        /// <summary>
        /// 源高段高
        /// </summary>
        private Nullable<int> original_high_address;
        public Nullable<int> Original_high_address {get=>original_high_address;   set=>original_high_address=value; }
        /// <summary>
        /// 长度
        /// </summary>
        private Nullable<int> contentLength;
        public Nullable<int> ContentLength { get => contentLength; set => contentLength = value; }
        /// <summary>
        /// odu_detail_type
        /// </summary>
        private  Nullable<int> odu_detail_type;
        public Nullable<int> Odu_detail_type { get=>odu_detail_type;   set=>odu_detail_type= value; }
        /// <summary>
        /// preferred_of_mode 模式偏好设置
        /// </summary>
        private object preferredOfMode;
        /// <summary>
        /// Unlike the same-named property in SYS_E0, this setter does no cast: any object,
        /// including null or a value of an unrelated type, is stored and returned unchanged.
        /// </summary>
        public object PreferredOfMode { get=>preferredOfMode;  set=>preferredOfMode = value; }
        //// <summary>
        /// 功率限制设定
        /// </summary>
        private Nullable<int> powerLimitingSettings;
        /// <summary>
        /// The power limit, silence, static pressure and ECO settings are stored as given, with no
        /// range check.
        /// </summary>
        public Nullable<int> PowerLimitingSettings { get => powerLimitingSettings; set => powerLimitingSettings = value; }
        /// <summary>
        /// 静音设定
        /// </summary>
        private Nullable<int> silenceSettings;
        public Nullable<int> SilenceSettings { get => silenceSettings; set => silenceSettings = value; }
        /// <summary>
        /// 静压设定
        /// </summary>
        private Nullable<int> staticPressureSettings;
        public Nullable<int> StaticPressureSettings { get => staticPressureSettings; set => staticPressureSettings = value; }
        /// <summary>
        /// 积雪控制开关
        /// </summary>
        private Nullable<int> isSnows;
        /// <summary>
        /// Despite the Is prefix, the snow control switch is a nullable integer, so it is not
        /// limited to two states.
        /// </summary>
        public Nullable<int> IsSnows{ get=>isSnows;  set=>isSnows= value; }
        /// <summary>
        /// ECO设定
        /// </summary>
        private Nullable<int> ecoSettings;
        public Nullable<int> EcoSettings { get=>ecoSettings;  set=>ecoSettings= value; }
        /// <summary>
        ///采集数据时间
        /// </summary>
        private DateTime createDateTime;
        /// <summary>
        /// Reads DateTime.MinValue until assigned, because this field is not nullable.
        /// </summary>
        public DateTime CreateDateTime { get => createDateTime; set => createDateTime = value; }

        /// <summary>
        /// Null until assigned.
        /// </summary>
        private Nullable<int> dataFrames;
        public Nullable<int> DataFrames { get => dataFrames; set => dataFrames = value; }
    }
}
