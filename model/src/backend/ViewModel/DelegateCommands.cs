/*
 * Adapts delegates assigned to public fields into an ICommand. Execute(object) runs
 * ExecuteparameterCommand, the parameterless Execute runs ExecuteCommand, and CanExecute defers to
 * CanExecuteCommand. When a delegate is unassigned, the matching call does nothing, and CanExecute
 * returns true, so the command counts as enabled.
 */
using System;
using System.Windows.Input;

namespace backend.ViewModel
{
    /// <summary>
    /// 委托命令
    /// </summary>
    public class DelegateCommands : ICommand
    {
        public event EventHandler CanExecuteChanged;

        public bool CanExecute(object parameter)
        {
            if (CanExecuteCommand != null)
            {
                return this.CanExecuteCommand(parameter);
            }
            return true;
        }

        public void Execute(object parameter)
        {
            if (ExecuteparameterCommand != null)
            {
                this.ExecuteparameterCommand(parameter);
            }
        }

        /// <summary>
        /// 无参执行
        /// </summary>
        public void Execute()
        {
            // This overload is not part of ICommand, so only code holding a DelegateCommands
            // reference can reach it, and it ignores ExecuteparameterCommand.
            if (ExecuteCommand != null)
            {
                this.ExecuteCommand();
            }
        }
        /// <summary>
        /// 执行函数
        /// </summary>
        public Action<object> ExecuteparameterCommand = null;
        /// <summary>
        /// 无参数的执行函数
        /// </summary>
        public Action ExecuteCommand = null;
        /// <summary>
        /// 判定是否可执行函数
        /// </summary>
        public Func<object, bool> CanExecuteCommand = null;
    }
}
