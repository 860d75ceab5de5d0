/*
 * Picks a grid row background color from a bound value, treating any value with non-empty text as
 * an error row.
 */
namespace EvviTo.Controls
{
    using System;
    using System.Globalization;
    using System.Windows.Data;
    using System.Windows.Markup;

    public class ErrorRowStyleConverter : MarkupExtension, IValueConverter
    {
        private static ErrorRowStyleConverter _converter;

        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            if (_converter == null)
            {
                _converter = new ErrorRowStyleConverter();
            }

            return _converter;
        }

        /// <summary>
        /// Returns a color name as a string: null, or a value whose ToString is empty, gives White,
        /// and anything else gives LightPink, so an error message such as "Invalid GSTIN" tints the
        /// row.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null)
            {
                return "White";
            }
            else if (!String.IsNullOrEmpty(value.ToString()))
            {
                return "LightPink";
            }
            else
            {
                return "White";
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return "White";
        }
    }
}
