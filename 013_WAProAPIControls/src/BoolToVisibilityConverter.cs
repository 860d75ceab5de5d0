/*
 * Turns a bool into a Visibility, mapping true to Visible and false to Collapsed. As a markup
 * extension it can be used straight in XAML, where it hands out one shared instance.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using System.Windows.Markup;

namespace WAProAPI.Controls
{
    public class BoolToVisibilityConverter : MarkupExtension, IValueConverter
    {

        /// <summary>
        /// Created lazily by ProvideValue on first use; each later XAML use gets this same
        /// instance.
        /// </summary>
        static BoolToVisibilityConverter _converter = null;

        public override object ProvideValue(IServiceProvider serviceProvider)
        {

            if (_converter == null)
            {
                _converter = new BoolToVisibilityConverter();
            }
            return _converter;
        }

        public object Convert(object value,

                              Type targetType,

                              object parameter,

                              System.Globalization.CultureInfo culture)
        {

            // A null or non-bool value makes the unboxing cast throw.
            return ((bool)value) ? Visibility.Visible : Visibility.Collapsed;

        }



        public object ConvertBack(object value,

                                  Type targetType,

                                  object parameter,

                                  System.Globalization.CultureInfo culture)
        {
            // Returns true for any input, whatever the Visibility value.
            return true;
        }

    }
}
