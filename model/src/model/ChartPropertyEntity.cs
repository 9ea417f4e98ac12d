using System.Windows.Media;

namespace model
{
    /// <summary>
    /// This class handles the Chart Property Data
    /// </summary>
    public class ChartPropertyEntity
    {
        #region Properties

        /// <summary>
        /// Gets or sets the Name.
        /// </summary>
        /// <value>
        /// The Name.
        /// </value>
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the Value.
        /// </summary>
        /// <value>
        /// The Value.
        /// </value>
        public string Value { get; set; }

        /// <summary>
        /// Gets or sets the Unit.
        /// </summary>
        /// <value>
        /// The Unit.
        /// </value>
        public string Unit { get; set; }

        /// <summary>
        /// Gets or sets the MinValue.
        /// </summary>
        /// <value>
        /// The MinValue.
        /// </value>
        public double MinValue { get; set; }

        /// <summary>
        /// Gets or sets the MaxValue.
        /// </summary>
        /// <value>
        /// The MaxValue.
        /// </value>
        public double MaxValue { get; set; }

        /// <summary>
        /// Gets or sets the Colors.
        /// </summary>
        /// <value>
        /// The Colors.
        /// </value>
        public SolidColorBrush Colors { get; set; }


        /// <summary>
        /// Gets or sets the device type.
        /// </summary>
        /// <value>The type of the device.</value>
        public DeviceTypeEnum DeviceType { get; set; }

        /// <summary>
        /// Gets or sets the y axis.
        /// </summary>
        /// <value>The y axis.</value>
        public int YAxis { get; set; }

        /// <summary>
        /// Gets or sets the parameters page.
        /// </summary>
        /// <value>The parameters page.</value>
        public int ParametersPage { get; set; }

        #endregion Properties
    }
}
