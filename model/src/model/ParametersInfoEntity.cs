/*
 * Describes one parameter as shown in lists and on a chart: its name, visibility, colour, value
 * range, units, sort order, area, operation and flags. Most setters raise OnPropertyChanged with
 * their own property name so bindings update. Fields, Colors, Format, ViewVisible,
 * ProtocolVersion, Command and IsModify are auto-properties that notify nothing. ShallowCopy gives
 * a separate instance whose later property changes don't alter the original.
 */
using backend.ViewModel;
using System.Windows;

namespace model
{
    /// <summary>
    /// 参数信息实体
    /// </summary>
    public class ParametersInfoEntity : BaseViewModel
    {
        public string Fields { get; set; }

        private string parametersName;

        public string ParametersName { get { return parametersName; } set { parametersName = value; OnPropertyChanged("ParametersName"); } }

        /// <summary>
        /// IsVisible and ChartVisible are long values rather than bool, so a binding sees a number.
        /// </summary>
        private long isVisible;//当前页面是否显示

        public long IsVisible { get { return isVisible; } set { isVisible = value; OnPropertyChanged("IsVisible"); } }

        private long chartVisible;//当前曲线是否显示

        public long ChartVisible { get { return chartVisible; } set { chartVisible = value; OnPropertyChanged("ChartVisible"); } }

        public string Colors { get; set; }



        /// <summary>
        /// MinValue and MaxValue are set independently, and nothing keeps MinValue at or below
        /// MaxValue.
        /// </summary>
        private double minValue;

        public double MinValue { get { return minValue; } set { minValue = value; OnPropertyChanged("MinValue"); } }


        private double maxValue;

        public double MaxValue { get { return maxValue; } set { maxValue = value; OnPropertyChanged("MaxValue"); } }

        /// <summary>
        /// Imperial and Metric start as empty strings, not null, so they can be bound or
        /// concatenated before anything assigns them.
        /// </summary>
        string imperial=string.Empty;

        public string Imperial { get { return imperial; } set { imperial = value; OnPropertyChanged("Imperial"); } }

        string metric=string.Empty;

        public string Metric { get { return metric; } set { metric = value; OnPropertyChanged("Metric"); } }

        public int Format { get; set; }

        public int ViewVisible { get; set; }

        public int ProtocolVersion { get; set; }

        public string Command { get; set; }



        private int sort;

        public int Sort { get { return sort; } set { sort = value; OnPropertyChanged("Sort"); } }


        private int area;
        /// <summary>
        ///'0' 参数列表 ，‘1’ 状态显示列表，‘2’ 单板指示灯 
        /// </summary>
        public int Area { get { return area; } set { area = value; OnPropertyChanged("Area"); } }


        private int yAxisArea;
        /// <summary>
        /// 曲线Y轴显示区域 '0'左轴那条线，1右边那条线 
        /// </summary>
        public int YAxisArea { get { return yAxisArea; } set { yAxisArea = value; OnPropertyChanged("YAxisArea"); } }

        /// <summary>
        /// The @ prefix only lets the identifier be written as alias. Like the unit strings, it
        /// starts empty rather than null.
        /// </summary>
        private string @alias = string.Empty;

        public string Alias { get { return @alias; } set { @alias = value; OnPropertyChanged("Alias"); } }

        private int operate;

        /// <summary>
        /// 0 DATA_AND_COMMAND, 1 DATA_AND_FIELDS, 2 DATA_ONLY, 3 COMMAND_ONLY
        /// </summary>
        public int Operate { get { return operate; } set { operate = value; OnPropertyChanged("Operate"); } }

        private long isPushMX;

        /// <summary>
        /// 是否推送MX 1推送 0不推送
        /// </summary>
        public long IsPushMX { get => isPushMX; set { isPushMX = value; OnPropertyChanged("IsPushMX"); } }


        private long isPopup;

        public long IsPopup { get => isPopup; set { isPopup = value; OnPropertyChanged("IsPopup"); } }


        private int dataType;

        /// <summary>
        /// 字段类型，区分normal参数还是错误日志参数
        /// </summary>
        public int DataType { get { return dataType; } set { dataType = value; OnPropertyChanged("DataType"); } }



        /// <summary>
        /// 是否需要修改
        /// </summary>
        public bool IsModify { get; set; } = false;


        /// <summary>
        /// 是否闪烁标记
        /// </summary>
        private int hiLightTag;

        /// <summary>
        /// 是否闪烁标记
        /// </summary>
        public int HiLightTag { get => hiLightTag; set { hiLightTag = value; OnPropertyChanged("HiLightTag"); } }

        /// <summary>
        /// This is a member-wise clone, so value fields such as Sort or Area can then differ
        /// between copy and original. Strings are shared, but they are immutable.
        /// </summary>
        public ParametersInfoEntity ShallowCopy()
        {
            return (ParametersInfoEntity)this.MemberwiseClone();
        }
    }
}
