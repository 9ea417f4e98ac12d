/*
 * Input dialog whose title and text are bound to an InputBoxViewModel. The constructor fills the
 * view model before setting it as DataContext. The confirm command closes the window that is
 * passed to it as the parameter. Callers read the entered text from the public inputBoxViewModel
 * field.
 */
using System.Windows;

namespace backend.util.msgBox
{
    /// <summary>
    /// InputBox.xaml 的交互逻辑
    /// </summary>
    public partial class InputBox : Window
    {
        /// <summary>
        /// This field is public so that code which opened the dialog can read ValueStr after it
        /// closes.
        /// </summary>
        public InputBoxViewModel inputBoxViewModel = new InputBoxViewModel();
        public InputBox(string titileStr, string text)
        {
            InitializeComponent();
            inputBoxViewModel.TitleStr = titileStr;
            inputBoxViewModel.ValueStr = text;
            this.DataContext = inputBoxViewModel;
            // Focus is requested after InitializeComponent, once the named txt_value control
            // exists.
            this.txt_value.Focus();
        }
    }
    public class InputBoxViewModel : ViewModel.BaseViewModel
    {
        private static log4net.ILog log = log4net.LogManager.GetLogger("InputBoxViewModel");

        private string title;

        public string TitleStr { 
            get => title;
            set {
                title = value;
                OnPropertyChanged("TitleStr");
            }
        }

        private string valueStr;
        public string ValueStr { 
            get => valueStr;
            set {
                valueStr = value;
                OnPropertyChanged("ValueStr");
            }
        }

        public ViewModel.DelegateCommands ConfirmCommand { get; set; } = new ViewModel.DelegateCommands();

        public InputBoxViewModel()
        {
            // ConfirmClick is assigned as the command's parameter handler, so the command's
            // parameter is passed straight to it.
            ConfirmCommand.ExecuteparameterCommand = ConfirmClick;
        }

        private void ConfirmClick(object parameter)
        {
            // The parameter must be the InputBox itself. Any other type throws
            // InvalidCastException, and null leaves the window open.
            InputBox inputBox = (InputBox)parameter;
            if (inputBox != null)
            {
                inputBox.Close();
            }
        }
    }
}
