/*
 * Bindable notification record with content, source, state and time. Each settable property raises
 * PropertyChanged with its own name, and State and DateTime start at their defaults, 0 and
 * DateTime.MinValue.
 */
using backend.ViewModel;
using System;

namespace backend.model.System
{
    /// <summary>
    /// 通知实体
    /// </summary>
    public class NotifyEntity : BaseViewModel
    {
        private int id;

        /// <summary>
        /// Id has no setter and nothing in this class assigns id, so from here it can only be read.
        /// </summary>
        public int Id
        {
            get { return id; }
        }

        private string content;

        /// <summary>
        /// 内容
        /// </summary>
        public string Content
        {
            get { return content; }
            set { content = value; OnPropertyChanged("Content"); }
        }


        private string source;

        /// <summary>
        /// 	来源（1是初始值2是CS3是A）
        /// </summary>
        public string Source
        {
            get { return source; }
            set { source = value;OnPropertyChanged("Source"); }
        }

        private int state;

        /// <summary>
        /// 	状态（读取未读取。1未读2已读）
        ///显示状态。1.未发送 2.成功 3.失败。IsSended。
        /// </summary>
        public int State
        {
            get { return state; }
            set { state = value; OnPropertyChanged("State"); }
        }

        private DateTime dateTime;

        /// <summary>
        /// 时间
        /// </summary>
        public DateTime DateTime
        {
            get { return dateTime; }
            set { dateTime = value; OnPropertyChanged("DateTime"); }
        }


    }
}
