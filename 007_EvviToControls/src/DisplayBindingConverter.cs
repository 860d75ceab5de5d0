using System;
using System.Windows.Data;
using System.Windows.Markup;

namespace EvviTo.Controls
{
    /// <summary>
    /// DisplayBindingConverter
    /// </summary>
    public class DisplayBindingConverter : MarkupExtension, IValueConverter
    {
        /// <summary>
        /// The converter
        /// </summary>
        private static DisplayBindingConverter _converter;
        /// <summary>
        /// Gets the converter.
        /// </summary>
        /// <param name="serviceProvider">The _. Service provider.</param>
        /// <returns></returns>
        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            // One shared instance serves every XAML use of this markup extension.
            if (_converter == null)
                _converter = new DisplayBindingConverter();

            return _converter;
        }

        /// <summary>
        /// Converts the specified value.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <param name="targetType">Type of the target.</param>
        /// <param name="parameter">The parameter.</param>
        /// <param name="culture">The culture.</param>
        /// <returns></returns>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Shows at most the first five characters of the value's text.
            int length = 5;
            string str = System.Convert.ToString(value);
            // Text shorter than the limit is returned whole; null becomes an empty string through
            // Convert.ToString, so Substring is never reached with a short string.
            if (str.Length < length)
            {
                return str;
            }

            return str.Substring(0, length);
        }

        /// <summary>
        /// Converts the back.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <param name="targetType">Type of the target.</param>
        /// <param name="parameter">The parameter.</param>
        /// <param name="culture">The culture.</param>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Passes the edited value through unchanged, so nothing is restored from the cut
            // display text.
            return value;
        }
    }
}
