namespace SampleLayout.WPF
{
    #region Namespaces

    using System;
    using System.Windows.Controls;
    using System.Windows.Data;
    using System.Globalization;
    using System.Windows.Media;

    #endregion Namespaces

    /// <summary>
    /// Modal to Brush Converter.
    /// </summary>
    public class ModelToBrushConverter : IValueConverter
    {
        #region IValueConverter Members

        /// <summary>
        /// Conerts model to brush.
        /// </summary>
        /// <param name="value">Value to be converted</param>
        /// <param name="targetType">Target type</param>
        /// <param name="parameter">Parameters to be used</param>
        /// <param name="culture">Culture to be used</param>
        /// <returns>Converted value</returns>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Null yields black rather than null, so the target always receives a brush.
            if (value != null)
            {
                // Any non-null value must be a BrushModel; other types make this cast throw.
                BrushModel brush = (BrushModel)value;
                return brush.Brush;
            }
            return Brushes.Black;
        }

        #region Not implemented

        /// <summary>
        /// Not used
        /// </summary>
        /// <param name="value">Value to be converted</param>
        /// <param name="targetType">Target type</param>
        /// <param name="parameter">Parameters to be used</param>
        /// <param name="culture">Culture to be used</param>
        /// <returns>Nothing</returns>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // One-way only: a brush is never mapped back to its model.
            throw new NotSupportedException();
        }

        #endregion Not implemented

        #endregion
    }
}
