/*
 * WPF multi-binding converter that returns a new array of the bound values and keeps the incoming
 * array in a static field shared by every instance.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Windows.Data;

namespace model
{
    public class MultiObjectConvert : IMultiValueConverter
    {
        public static  object ConverterObject;

        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            ConverterObject = values; 
            return values.ToArray();
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            // Bindings using this converter must be one-way, because converting back always
            // throws.
            throw new NotSupportedException();
        }
    }
}
