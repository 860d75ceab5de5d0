namespace SampleLayout.WPF
{
    #region Namesapces

    using System;
    using System.Windows.Data;
    using System.Globalization;
    using System.Windows.Media;
    using System.Windows;

    #endregion Namesapces
    
    /// <summary>
    /// Color To Brush Converter
    /// </summary>
    public class ColorToBrushConverter : IValueConverter
    {
        /// <summary>
        /// Not used
        /// </summary>
        /// <param name="value">Value to be converted</param>
        /// <param name="targetType">Target type</param>
        /// <param name="parameter">Parameters to be used</param>
        /// <param name="culture">Culture to be used</param>
        /// <returns>Nothing</returns>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Only ConvertBack works, so this fits bindings that push a Color from the target into
            // a Brush source.
            throw new NotSupportedException();
        }

        /// <summary>
        /// Conversion back
        /// </summary>
        /// <param name="value">Value to be converted</param>
        /// <param name="targetType">Target type</param>
        /// <param name="parameter">Parameters to be used</param>
        /// <param name="culture">Culture to be used</param>
        /// <returns>Converted value</returns>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Unboxing needs an actual Color; null or another type throws. Each call creates a new
            // SolidColorBrush.
            Color brush = (Color)value;
            return new SolidColorBrush(brush);
        }
    }
}
