/*
 * Holds one current weather observation together with a list of WeatherData history entries. Each
 * property simply reads or writes its backing field, with no validation or conversion. The
 * current-observation fields mirror WeatherData, but ObsTime here is nullable, so a missing
 * observation time stays distinct from DateTime.MinValue.
 */
using System;
using System.Collections.Generic;

namespace diagnosis_analysis.model
{
    public class WeatherInformation
    {
        private string adCode;
        private string areaName;
        private Double? humidity;
        private Double? icon;
        /// <summary>
        /// Nullable, unlike WeatherData.ObsTime, so copying this value into a WeatherData entry
        /// needs a HasValue check or a default.
        /// </summary>
        private DateTime? obsTime;
        private string precip;
        /// <summary>
        /// Pressure, precipitation and wind speed are kept as text, so numeric comparisons must
        /// parse them first.
        /// </summary>
        private string pressure;
        private Double? temp;
        private string weather;
        private string windDir;
        private string windSpeed;
        /// <summary>
        /// Not initialized, so it is null rather than empty until a caller assigns a list, and it
        /// should be iterated only after a null check.
        /// </summary>
        private List<WeatherData> weatherHistoryList;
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
        public DateTime? ObsTime { get => obsTime; set => obsTime = value; }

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
        /// <summary>
        /// 检查项数据源
        /// </summary>
        public List<WeatherData> WeatherHistoryList { get => weatherHistoryList; set => weatherHistoryList = value; }
    }
}
