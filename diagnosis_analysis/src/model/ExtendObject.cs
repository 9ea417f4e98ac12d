/*
 * Bundles a device list, output strings, two AppData instances, weather data and a dictionary of
 * DeviceShadowInfo. Every member starts as null and is exposed by reference, so whoever builds the
 * object must assign each collection before others read from it or add to it.
 */
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;

namespace diagnosis_analysis.model
{
    public class ExtendObject
    {
        private List<String> algorithmOutputData;
        //设备信息列表
        private List<CommonObject> deviceData;
        public List<CommonObject> DeviceData
        {
            get { return deviceData; }
            set { deviceData = value; }
        }
        //诊断数据列表
        
        public List<String> AlgorithmOutputData
        {
            get { return algorithmOutputData; }
            set { algorithmOutputData = value; }
        }

        //直接输入
        private AppData directData;
        public AppData DirectData
        {
            get { return directData; }
            set { directData = value; }
        }

        //天气信息
        private WeatherInformation weatherData;
        public WeatherInformation WeatherData
        {
            get { return weatherData; }
            set { weatherData = value; }
        }
        
        //设备属性信息
        private AppData propertiesData;
        /// <summary>
        /// DirectData and PropertiesData share the AppData type but are separate references unless
        /// the same object is assigned to both.
        /// </summary>
        public AppData PropertiesData
        {
            get { return propertiesData; }
            set { propertiesData = value; }
        }
        //存储设备影子信息
        private Dictionary<String, DeviceShadowInfo> deviceShadowData;

        /// <summary>
        /// Keys are compared with the default case-sensitive string comparer. Calling Add twice
        /// with the same key throws ArgumentException, while the indexer silently overwrites the
        /// earlier value.
        /// </summary>
        public Dictionary<string, DeviceShadowInfo> DeviceShadowData { get => deviceShadowData; set => deviceShadowData = value; }
    }
}
