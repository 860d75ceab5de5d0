/*
 * Two value converters for chart adornments. Labelconvertor turns an adornment's Y value into
 * Indian-rupee currency text. ColorConverter gives an adornment the series' custom brush at the
 * adornment's own position, scaled to 90% per colour channel. Neither converts back.
 */
#pragma warning disable 1591

namespace EvviTo.Controls
{
    using System;
    using System.Globalization;
    using System.Windows.Data;
    using Syncfusion.UI.Xaml.Charts;
    using System.Windows.Media;


    public class Labelconvertor : IValueConverter
    {
        /// <summary>
        /// Converts the label.
        /// </summary>
        /// <param name="value"></param>
        /// <param name="targetType"></param>
        /// <param name="parameter"></param>
        /// <param name="culture"></param>
        /// <returns></returns>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {

            // value is expected to be a ChartAdornment; anything else gives a null YData, which
            // string.Format writes as an empty string.
            var item = value as ChartAdornment;
            // C0 under en-IN gives the rupee symbol, no decimals and Indian digit grouping, e.g.
            // 150000 becomes 1,50,000.
            return string.Format(new CultureInfo("en-IN"), "{0:C0}", item?.YData);

        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }

    public class ColorConverter : IValueConverter
    {
        /// <summary>
        /// Creates brush for the given color.
        /// </summary>
        /// <param name="color"></param>
        /// <returns></returns>
        SolidColorBrush ApplyLight(Color color)
        {
            // Alpha is kept and each channel is multiplied by 0.9 and truncated by the byte cast,
            // e.g. R 255 becomes 229 and R 200 becomes 180.
            return new SolidColorBrush(Color.FromArgb(color.A, (byte)(color.R * 0.9), (byte)(color.G * 0.9), (byte)(color.B * 0.9)));
        }

        //Dummy converter method.
        public object ConvertBack(object value, Type targetType, object parameter, string language)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Implements the convert to change legend interior color.
        /// </summary>
        /// <param name="value"></param>
        /// <param name="targetType"></param>
        /// <param name="parameter"></param>
        /// <param name="culture"></param>
        /// <returns></returns>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value != null)
            {
                ChartAdornment item = value as ChartAdornment;
                // The adornment's index within its series picks the matching brush, so
                // CustomBrushes needs a SolidColorBrush at every index the series has adornments
                // for.
                int index = item.Series.Adornments.IndexOf(item);
                SolidColorBrush brush = item.Series.ColorModel.CustomBrushes[index] as SolidColorBrush;
                return ApplyLight(brush.Color);
            }
            else
                return value;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
