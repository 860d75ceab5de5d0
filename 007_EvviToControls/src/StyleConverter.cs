/*
 * Converters that color grid rows from status codes and choose a cell style from a lock flag; each
 * is also a markup extension that lazily creates one static instance and reuses it. The row
 * converters compare value.ToString() exactly and fall back to White for null or unmatched codes.
 * The lock converter returns styles looked up in the application resources.
 */
namespace EvviTo.Controls
{
    using System;
    using System.Globalization;
    using System.Windows.Data;
    using System.Windows.Markup;

    public class UploadRowStyleConverter : MarkupExtension, IValueConverter
    {
        private static UploadRowStyleConverter _converter;

        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            if (_converter == null)
            {
                _converter = new UploadRowStyleConverter();
            }

            return _converter;
        }

        /// <summary>
        /// Only the upload codes U and E are colored, green and pink; other codes such as V, and
        /// the blank flag, stay White.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null)
            {
                return "White";
            }
            else if (value.ToString() == "U")
            {
                return "LightGreen";
            }
            else if (value.ToString() == "E")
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

    public class ComplianceStatusRowStyleConverter : MarkupExtension, IValueConverter
    {
        private static ComplianceStatusRowStyleConverter _converter;

        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            if (_converter == null)
            {
                _converter = new ComplianceStatusRowStyleConverter();
            }

            return _converter;
        }

        /// <summary>
        /// Only the exact codes CMPLT and PEN are colored; lower-case or padded codes stay White.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null)
            {
                return "White";
            }
            else if (value.ToString() == "CMPLT")
            {
                return "LightGreen";
            }
            else if (value.ToString() == "PEN")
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

    public class IsVerifiedRowStyleConverter : MarkupExtension, IValueConverter
    {
        private static IsVerifiedRowStyleConverter _converter;

        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            if (_converter == null)
            {
                _converter = new IsVerifiedRowStyleConverter();
            }

            return _converter;
        }

        /// <summary>
        /// Only the text "Y" tints the row; "N", "y" and a bool true, whose text is "True", all
        /// stay White.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null)
            {
                return "White";
            }
            else if (value.ToString() == "Y")
            {
                return "LightGreen";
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
    public class LockCellStyleConverter : MarkupExtension, IValueConverter
    {
        private static LockCellStyleConverter _converter;

        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            if (_converter == null)
            {
                _converter = new LockCellStyleConverter();
            }

            return _converter;
        }

        /// <summary>
        /// Null gives DefaultCellStyle, and any other value must be a boxed bool or the cast
        /// throws; both style keys are found through Application.Current.FindResource, so each must
        /// exist in the resources or the lookup throws.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null)
            {
                return System.Windows.Application.Current.FindResource("DefaultCellStyle");
            }
            else
            {
                bool isLocked = (bool)value;
                if (isLocked)
                {
                    return System.Windows.Application.Current.FindResource("LockCellStyle");
                }
                else
                {
                    return System.Windows.Application.Current.FindResource("DefaultCellStyle");
                }
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Whatever is passed in, the result is the default style object, not a bool.
            return System.Windows.Application.Current.FindResource("DefaultCellStyle");
        }
    }
}
