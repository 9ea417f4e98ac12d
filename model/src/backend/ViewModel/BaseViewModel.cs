/*
 * Gives view models one shared PropertyChanged event. A subclass calls OnPropertyChanged from a
 * property setter, and CallerMemberName fills in that property's name so listeners learn which
 * value changed.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace backend.ViewModel
{
    public abstract class BaseViewModel: INotifyPropertyChanged
    {
        /// <summary>
        /// 属性改变事件
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// 通用属性改变
        /// </summary>
        /// <param name="propertyName"></param>
        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            // The null-conditional call means raising the event with no subscribers does nothing.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

    }
}
