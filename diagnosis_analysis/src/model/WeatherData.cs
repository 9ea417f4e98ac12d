using System;

namespace diagnosis_analysis.model
{
    /// <summary>
    /// One weather observation in a history list; it matches the scalar fields of
    /// WeatherInformation, but there is no shared base type, so a field added to one class has to
    /// be added to the other by hand.
    /// </summary>
    public class WeatherData
    {
        private string adCode;
        private string areaName;
        private Double? humidity;
        private Double? icon;
        /// <summary>
        /// ObsTime is a non-nullable DateTime, so a record built without a time holds
        /// DateTime.MinValue instead of null, and ordering or range filters on history will treat
        /// such a record as the earliest reading.
        /// </summary>
        private DateTime obsTime;
        private string precip;
        private string pressure;
        /// <summary>
        /// Temp and Humidity stay nullable, so an observation can have a time but no reading, and
        /// averages or comparisons must skip null values.
        /// </summary>
        private Double? temp;
        private string weather;
        private string windDir;
        private string windSpeed;
        /// <summary>
        /// 城市编码*
        /// </summary>
        public string AdCode { get => adCode; set => adCode = value; }
        /// <summary>
        /// 城市名称
        /// </summary>
        public string AreaName { get => areaName; set => areaName = value; }

        /// <summary>
        /// 湿度
        /// </summary>
        public double? Humidity { get => humidity; set => humidity = value; }

        /// <summary>
        /// 状态编码对应 styles 目录中的天气图标
        /// </summary>
        public double? Icon { get => icon; set => icon = value; }

        /// <summary>
        /// 发布时间
        /// </summary>
        public DateTime ObsTime { get => obsTime; set => obsTime = value; }

        /// <summary>
        /// 降水类型*
        /// </summary>
        public string Precip { get => precip; set => precip = value; }

        /// <summary>
        /// 气压 :hpa
        /// </summary>
        public string Pressure { get => pressure; set => pressure = value; }
        /// <summary>
        /// 当前温度
        /// </summary>
        public double? Temp { get => temp; set => temp = value; }
        /// <summary>
        /// 天气状态
        /// </summary>
        public string Weather { get => weather; set => weather = value; }

        /// <summary>
        /// 风向
        /// </summary>
        public string WindDir { get => windDir; set => windDir = value; }

        /// <summary>
        /// 风速 :千米/小时
        /// </summary>
        public string WindSpeed { get => windSpeed; set => windSpeed = value; }
    }
}
