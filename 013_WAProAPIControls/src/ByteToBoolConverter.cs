using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Markup;

namespace WAProAPI.Controls
{
    /// <summary>
    /// Shows a byte flag (1 ticked, 0 not), such as ChatDetails.IsSelected, in a CheckBox and
    /// writes the tick back as 1 or 0.
    /// </summary>
    public class ByteToBoolConverter : MarkupExtension, IValueConverter
    {

        static ByteToBoolConverter _converter = null;

        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            if (_converter == null)
            {
                _converter = new ByteToBoolConverter();
            }
            return _converter;
        }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return (byte)value == 1;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return (value as bool?) == true ? (byte)1 : (byte)0;
        }

    }
}
