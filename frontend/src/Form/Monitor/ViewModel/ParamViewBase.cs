/*
 * Holds one monitored parameter row for data binding: an identifier, a display name, four value
 * strings, three gauge-fault flags and a highlight flag. Every setter stores the new value and
 * then calls OnPropertyChanged from BaseViewModel with the property's name, so bound views refresh
 * whenever any property is assigned. No validation or conversion happens here.
 */
using backend.ViewModel;

namespace frontend.Form.Monitor.ViewModel
{
    public class ParamViewBase : BaseViewModel
    {
        //扩展双控/三控参数
        private string paramUid;

        /// <summary>
        /// The values are kept as strings, so this class does no number formatting and no
        /// conversion between the torr and Pa readings.
        /// </summary>
        private string paramName;
        private string paramValue0;  // torr
        private string paramValue1;  // Pa
        private bool paramException1;  // 汞齐真空规异常 1
        private string paramValue2;  // Pa
        private bool paramException2;  // 皮拉尼真空规异常 1
        private string paramValue3;  // Pa
        private bool paramException3;  // 薄膜电容真空规 1
        private bool paramHiLight;   //高亮标识



        public string ParamUid
        {
            get { return paramUid; }
            set
            {
                paramUid = value;
                // The name passed to OnPropertyChanged is a literal, so renaming a property
                // without changing this text leaves bindings to the new name without
                // notifications.
                OnPropertyChanged("ParamUid");
            }
        }


        public string ParamName
        {
            get { return paramName; }
            set
            {
                paramName = value;
                OnPropertyChanged("ParamName");
            }
        }

        public string ParamValue0
        {
            get { return paramValue0; }
            set
            {
                paramValue0 = value;
                OnPropertyChanged("ParamValue0");
            }
        }

        public string ParamValue1
        {
            get { return paramValue1; }
            set
            {
                paramValue1 = value;
                OnPropertyChanged("ParamValue1");
            }
        }
        public string ParamValue2
        {
            get { return paramValue2; }
            set
            {
                paramValue2 = value;
                OnPropertyChanged("ParamValue2");
            }
        }
        public string ParamValue3
        {
            get { return paramValue3; }
            set
            {
                paramValue3 = value;
                OnPropertyChanged("ParamValue3");
            }
        }

        public bool ParamHiLight
        {
            get { return paramHiLight; }
            set
            {
                paramHiLight = value;
                // No equality check precedes the notification, so assigning the same value again
                // still raises a change event.
                OnPropertyChanged("ParamHiLight");
            }
        }

        #region 三控协议使用
        /// <summary>
        ///  汞齐真空规异常 1
        /// </summary>
        public bool ParamException1
        {
            get { return paramException1; }
            set
            {
                paramException1 = value;
                OnPropertyChanged("ParamException1");
            }
        }
        /// <summary>
        ///  皮拉尼真空规异常 1
        /// </summary>
        public bool ParamException2
        {
            get { return paramException2; }
            set
            {
                paramException2 = value;
                OnPropertyChanged("ParamException2");
            }
        }

        /// <summary>
        /// 薄膜电容真空规异常 1
        /// </summary>
        public bool ParamException3
        {
            get { return paramException3; }
            set
            {
                paramException3 = value;
                OnPropertyChanged("ParamException3");
            }
        }
        #endregion
    }
}
