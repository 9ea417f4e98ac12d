/*
 * Holds one parsed record of indoor-unit values as plain properties, with no logic beyond storage
 * and a few casting setters. It derives from BaseEntity. It begins with the same five nullable
 * integers as the other record classes here: target low and high address, original low and high
 * address, and content length. Numeric fields are Nullable<int>, so each reads null until
 * something assigns it, and the fault code is the only string. Three values are held as object and
 * pass through a cast on every write.
 */
using model.enums.v6;
using model.v6;
using System;
using static model.CommonEnum;

namespace model.v6
{
    public class IDU_D2_Other : BaseEntity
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
        public Nullable<int> Original_low_address { get => original_low_address; set => original_low_address = value; }
        /// <summary>
        /// 源高段高
        /// </summary>
        private Nullable<int> original_high_address;
        public Nullable<int> Original_high_address { get=>original_high_address;  set =>original_high_address= value; }
        /// <summary>
        /// 长度
        /// </summary>
        private Nullable<int> contentLength;
        public Nullable<int> ContentLength { get => contentLength; set => contentLength = value; }

        /// <summary>
        /// 室内机类型
        /// </summary>
        private Nullable<int> iduDeviceType;
        public Nullable<int> IduDeviceType { get=>iduDeviceType;  set=>iduDeviceType= value; }
        /// <summary>
        /// 室内机故障代码
        /// </summary>
        private string iduFaultCode;
        /// <summary>
        /// The fault code is kept as a string rather than a number, so it is stored exactly as
        /// assigned, including null or an empty string.
        /// </summary>
        public string IduFaultCode { get => iduFaultCode; set => iduFaultCode = value; }
        /// <summary>
        /// 液管增湿目的高段高地址
        /// </summary>
        private Nullable<int> lineHumidityAddress;
        public Nullable<int> LineHumidityAddress { get => lineHumidityAddress; set => lineHumidityAddress = value; }
        /// <summary>
        /// 液管增湿贮存罐管道号
        /// </summary>
        private Nullable<int> lineHumidityPipeNo;
        public Nullable<int> LineHumidityPipeNo { get => lineHumidityPipeNo; set => lineHumidityPipeNo = value; }
        /// <summary>
        /// 设置湿度值
        /// </summary>
        private Nullable<int> humidityValue;
        public Nullable<int> SetHumidity { get=>humidityValue;  set=>humidityValue= value; }
        /// <summary>
        /// 是否开启加湿
        /// </summary>
        
        
        private object isOpenHumidification;
        /// <summary>
        /// Each write casts the incoming object to CommonEnum.CommonOpenEnum. A value that cast
        /// rejects makes the setter throw and leaves the previous value in place. Reads return the
        /// stored result typed as object, which is null until the first write, so callers must cast
        /// it back before comparing.
        /// </summary>
        public object IsOpenHumidification { get => isOpenHumidification; set => isOpenHumidification = (CommonEnum.CommonOpenEnum)value; }

        /// <summary>
        /// 感人时间
        /// </summary>
        private Nullable<int> humanSenseTime;
        public Nullable<int> HumidityValue { get=>humanSenseTime;  set=>humanSenseTime= value; }
        /// <summary>
        /// 送风时间
        /// </summary>
        private Nullable<int> windAndHuman;
        public Nullable<int> WindAndHuman { get => windAndHuman; set => windAndHuman = value; }
        /// <summary>
        /// 是否开启休眠启动通讯指令
        /// </summary>
        private object isEnableSleep;
        /// <summary>
        /// Uses the same casting setter as IsOpenHumidification, so it stores only values accepted
        /// by the CommonOpenEnum cast.
        /// </summary>
        public object IsEnableSleep { get => isEnableSleep; set => isEnableSleep = (CommonEnum.CommonOpenEnum)value; }
        /// <summary>
        /// 是否救嗔辞狗枷
        /// </summary>
        private Nullable<int> adoptHumidity;
        public Nullable<int> AdoptHumidity { get => adoptHumidity; set => adoptHumidity = value; }
        /// <summary>
        /// 是否救嗔辞狗行
        /// </summary>
        private object isHumidityPipe;
        /// <summary>
        /// Stored through the same CommonOpenEnum cast, unlike the neighbouring AdoptHumidity,
        /// which is a plain nullable integer that takes any int.
        /// </summary>
        public object IsHumidityPipe { get => isHumidityPipe; set => isHumidityPipe = (CommonEnum.CommonOpenEnum)value; }
        /// <summary>
        /// 是否有效地址
        /// </summary>
        private Nullable<int> isValidForHumidityValue;
        /// <summary>
        /// This is a plain nullable integer, not a bool or a cast value, so any int, including a
        /// negative one, is stored unchanged, and null means it has not been assigned yet.
        /// </summary>
        public Nullable<int> IsValidForHumidityValue { get=>isValidForHumidityValue;  set =>isValidForHumidityValue= value; }
    }
}
