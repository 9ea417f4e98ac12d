/*
 * Shows one chart series as a check image, a colour swatch and a label, and keeps a
 * ChartPropertyEntity in step with them. The property setters write straight into that entity, so
 * a caller sets Text, Value, Color and the limits once and later reads the entity back. Clicking
 * the check image or calling AllSelect flips the selection state, refreshes the icon and raises
 * CheckedChange. Picking a colour in the Windows Forms dialog raises ColorChange. Both events pass
 * the current check state together with the entity, so handlers need no reference to the control.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using model;
using WinForm = System.Windows.Forms;


namespace frontend.Controll
{
    /// <summary>
    /// ChartPropertyItem.xaml 的交互逻辑
    /// </summary>
    public partial class ChartPropertyItem : UserControl
    {
        /// <summary>
        /// Created here so the setters work before any entity is assigned; replacing it through
        /// ChartPropertyEntity drops values already written to the old object, and the label is not
        /// refreshed.
        /// </summary>
        private ChartPropertyEntity chartPropertyEntity = new ChartPropertyEntity();
        private bool isCheck = false;

        public delegate void ChartPropertyItemEvent(bool isCheck, model.ChartPropertyEntity propertyEntity);
        public event ChartPropertyItemEvent CheckedChange;
        public event ChartPropertyItemEvent ColorChange;

        public ChartPropertyItem()
        {
            InitializeComponent();
            colors.MouseUp += Colors_MouseUp;
            check.MouseUp += Check_MouseUp;
        }

        private void SetImage()
        {
            if (isCheck)
            {
                check.Source = ImageTransition.BitmapToBitmapSource(Properties.Resources.icon_Select_1);
            }
            else
            {
                check.Source = ImageTransition.BitmapToBitmapSource(Properties.Resources.icon_Select_0);
            }
        }

        /// <summary>
        /// Raises CheckedChange before the icon is redrawn, and handlers already see the new state
        /// in isCheck.
        /// </summary>
        public void Check_MouseUp(object sender, MouseButtonEventArgs e)
        {
            isCheck = !isCheck;
            CheckedChange?.Invoke(isCheck, ChartPropertyEntity);
            SetImage();
        }

        public void AllSelect(bool check)
        {
            // Only a real change raises CheckedChange, so a select-all over items already in the
            // wanted state fires nothing.
            if (isCheck != check)
            {
                isCheck = check;
                SetImage();
                CheckedChange?.Invoke(isCheck, ChartPropertyEntity);
            }
        }

        private void Colors_MouseUp(object sender, MouseButtonEventArgs e)
        {
            WinForm.ColorDialog colorDialog = new WinForm.ColorDialog();
            // Cancelling the dialog leaves the swatch, the entity and listeners untouched.
            if (colorDialog.ShowDialog() == WinForm.DialogResult.OK)
            {
                System.Drawing.Brush brush = new System.Drawing.SolidBrush(colorDialog.Color);
                System.Drawing.Color systemcolor = ((System.Drawing.SolidBrush)brush).Color;
                // System.Drawing and WPF use different Color types, so the channels are copied one
                // by one, alpha included.
                SolidColorBrush colorBrush = new SolidColorBrush(System.Windows.Media.Color.FromArgb(
                    systemcolor.A, systemcolor.R, systemcolor.G, systemcolor.B));

                colors.Background = colorBrush;
                Color = colorBrush;
                ColorChange?.Invoke(isCheck, ChartPropertyEntity);
            }
        }

        public DeviceTypeEnum DeviceType
        {
            get
            {
                return ChartPropertyEntity.DeviceType;
            }

            set
            {
                ChartPropertyEntity.DeviceType = value;

            }
        }

        public string Text
        {
            set
            {
                text.Text = value;
                ChartPropertyEntity.Name = value;
            }
        }

        public string Value
        {

            get
            {
                return ChartPropertyEntity.Value;
            }

            set
            {
                ChartPropertyEntity.Value = value;
            }
        }

        public SolidColorBrush Color
        {
            set
            {
                colors.Background = value;
                ChartPropertyEntity.Colors = value;
            }
        }

        public double MinValue
        {
            set
            {
                ChartPropertyEntity.MinValue = value;
            }
        }

        public double MaxValue
        {
            set
            {
                ChartPropertyEntity.MaxValue = value;
            }
        }

        public string Unit
        {
            set
            {
                ChartPropertyEntity.Unit = value;
            }
        }

        public int YAxis
        {
            set
            {
                ChartPropertyEntity.YAxis = value;
            }
        }

        public int ParametersPage
        {
            set
            {
                ChartPropertyEntity.ParametersPage = value;
            }
        }

        public bool IsCheckStatus
        {
            get { return isCheck; }
            // Unlike AllSelect, setting this only redraws the icon and raises no CheckedChange,
            // which suits restoring saved state.
            set
            {
                isCheck = value;
                SetImage();
            }
        }

        public ChartPropertyEntity ChartPropertyEntity
        {
            get => chartPropertyEntity;
            set => chartPropertyEntity = value;
        }
    }
}
