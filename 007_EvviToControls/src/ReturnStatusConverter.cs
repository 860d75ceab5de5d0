/*
 * WPF value converters that also act as markup extensions, so XAML can use them inline without
 * declaring a resource. Each ProvideValue lazily creates one instance in a static field and hands
 * that same instance back on every later use. Most map status codes or labels from grid rows to
 * color names returned as strings. Others turn one-letter codes into words and back, pick a height
 * from a bool, or look up colors in application resources. Matching uses the exact, case-sensitive
 * text of value.ToString(), except in ReturnStatusConverter, which also tests substrings.
 */
namespace EvviTo.Controls
{
    using System;
    using System.Globalization;
    using System.Windows.Data;
    using System.Windows.Markup;

    /// <summary>
    /// Matching runs in order and the first hit wins; "Return Filed Failed" is kept out of the
    /// green branch so that it reaches its pink branch below.
    /// </summary>
    public class ReturnStatusConverter : MarkupExtension, IValueConverter
    {
        private static ReturnStatusConverter _converter;

        /// <summary>
        /// The first XAML use creates the instance and later uses return it; the converters keep no
        /// per-call state, so sharing one instance changes no result.
        /// </summary>
        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            if (_converter == null)
            {
                _converter = new ReturnStatusConverter();
            }

            return _converter;
        }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Null is handled first, so the ToString calls in the later branches never meet a null
            // value.
            if (value == null)
            {
                return "Transparent";
            }
            else if (value.ToString().Contains("Success") || (value.ToString().Contains("Return Filed") && value.ToString() != "Return Filed Failed"))
            {
                return "LightGreen";
            }
            else if (value.ToString().Contains("Submitted"))
            {
                return "Orange";
            }
            else if (value.ToString() == "Data Uploaded")
            {
                return "Yellow";
            }
            else if (value.ToString() == "Failed" || value.ToString() == "Return Filed Failed")
            {
                return "LightPink";
            }
            else
            {
                return "Transparent";
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return "Transparent";
        }
    }
    public class SummaryRowStyleConverter : MarkupExtension, IValueConverter
    {
        private static SummaryRowStyleConverter _converter;

        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            if (_converter == null)
            {
                _converter = new SummaryRowStyleConverter();
            }

            return _converter;
        }

        /// <summary>
        /// Compares the text form, so a bound int 1 and the string "1" both give #FFC3E1FF, and 2
        /// gives PaleTurquoise; null and every other value give AliceBlue.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null)
            {
                return "AliceBlue";
            }
            else if (value.ToString() == "1")
            {
                return "#FFC3E1FF";
            }
            else if (value.ToString() == "2")
            {
                return "PaleTurquoise";
            }
            else
            {
                return "AliceBlue";
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return "AliceBlue";
        }
    }

    public class DownloadLogRowStyleConverter : MarkupExtension, IValueConverter
    {
        private static DownloadLogRowStyleConverter _converter;

        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            if (_converter == null)
            {
                _converter = new DownloadLogRowStyleConverter();
            }

            return _converter;
        }

        /// <summary>
        /// Maps three exact log outcomes to pink, green and yellow; a case difference such as
        /// "success" is not matched and keeps AliceBlue.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null)
            {
                return "AliceBlue";
            }
            else if (value.ToString() == "GSP-GSTN-Error")
            {
                return "LightPink";
            }
            else if (value.ToString() == "Success")
            {
                return "LightGreen";
            }
            else if (value.ToString() == "Other-Error")
            {
                return "Yellow";
            }
            else
            {
                return "AliceBlue";
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return "AliceBlue";
        }
    }

    public class ITCSummaryRowStyleConverter : MarkupExtension, IValueConverter
    {
        private static ITCSummaryRowStyleConverter _converter;

        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            if (_converter == null)
            {
                _converter = new ITCSummaryRowStyleConverter();
            }

            return _converter;
        }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null)
            {
                return "AliceBlue";
            }
            else if ((value.ToString() == "I" || value.ToString() == "II" || value.ToString() == "III"
                || value.ToString() == "IV"))
            {
                return "#FFC3E1FF";
            }
            else if (value.ToString() == "Part A" || value.ToString() == "Part B")
            {
                return "#FFFFAA6E";
            }
            else if (value.ToString() == "Credit which may be availed under FORM GSTR-3B"
                || value.ToString() == "Credit which may not be availed under FORM GSTR-3B")
            {
                return "#FFDC965A";
            }
            else
            {
                return "AliceBlue";
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return "AliceBlue";
        }
    }

    public class UploadFlagConverter : MarkupExtension, IValueConverter
    {
        private static UploadFlagConverter _converter;

        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            if (_converter == null)
            {
                _converter = new UploadFlagConverter();
            }

            return _converter;
        }

        /// <summary>
        /// Expands an upload flag code into a descriptive label; null and the empty string share
        /// the Blank label.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null || value.ToString() == "")
            {
                return "Software Upload Flag (Blank)";
            }
            else if (value.ToString() == "U")
            {
                return "Software Upload Flag (U - Uploaded Record)";
            }
            else if (value.ToString() == "E")
            {
                return "Software Upload Flag (E - Error in Record as per Error File Imported)";
            }
            else if (value.ToString() == "V")
            {
                return "Software Upload Flag (V - Validated Record with Error in Validation)";
            }
            else
            {
                // An unknown code comes back as the original object, not converted to text.
                return value;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Whatever label is passed in, the result is the Blank label text, not a flag code.
            return "Software Upload Flag (Blank)";
        }
    }

    public class ConvertTaxPayerAction : MarkupExtension, IValueConverter
    {
        private static ConvertTaxPayerAction _converter;

        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            if (_converter == null)
            {
                _converter = new ConvertTaxPayerAction();
            }

            return _converter;
        }

        /// <summary>
        /// Turns one-letter action codes into words; for example, "R" becomes "Reject".
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null)
            {
                return value as string;
            }
            else if (value.ToString() == "N")
            {
                return "New";
            }
            else if (value.ToString() == "A")
            {
                return "Accept";
            }
            else if (value.ToString() == "R")
            {
                return "Reject";
            }
            else if (value.ToString() == "M")
            {
                return "Modify";
            }
            else if (value.ToString() == "D")
            {
                return "Delete";
            }
            else
            {
                // Unmatched values go through value as string, so a string such as "X" comes back
                // unchanged, but a non-string such as the int 5 becomes null.
                return value as string;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null)
            {
                return value as string;
            }
            // Rebuilds the code from the first character, so "Accept" gives "A" and "New" gives
            // "N"; the value must be a string of at least one character, because an empty string
            // makes Substring throw and a non-string turns into null before the call.
            return (value as string).Substring(0, 1);
        }
    }

    public class ConvertStatus : MarkupExtension, IValueConverter
    {
        private static ConvertStatus _converter;

        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            if (_converter == null)
            {
                _converter = new ConvertStatus();
            }

            return _converter;
        }

        /// <summary>
        /// Handles only A, M and D; unlike ConvertTaxPayerAction, "N" and "R" are not expanded and
        /// come back as the bare letters.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null)
            {
                return value as string;
            }
            else if (value.ToString() == "A")
            {
                return "Accept";
            }
            else if (value.ToString() == "M")
            {
                return "Modify";
            }
            else if (value.ToString() == "D")
            {
                return "Delete";
            }
            else
            {
                return value as string;
            }

        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null)
            {
                return value as string;
            }
            // Same first-character rule as ConvertTaxPayerAction: "Modify" gives "M".
            return (value as string).Substring(0, 1);
        }
    }

    public class ConvertNoteType : MarkupExtension, IValueConverter
    {
        private static ConvertNoteType _converter;

        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            if (_converter == null)
            {
                _converter = new ConvertNoteType();
            }

            return _converter;
        }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null)
            {
                return value as string;
            }
            else if (value.ToString() == "C" || value.ToString() == "CR")
            {
                return "Credit";
            }
            else if (value.ToString() == "D" || value.ToString() == "DB")
            {
                return "Debit";
            }
            else
            {
                return value as string;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null)
            {
                return value as string;
            }
            // Only the first character is written back, so "CR" shown as "Credit" returns as "C"
            // and "DB" returns as "D"; a two-letter source value does not survive a round trip.
            return (value as string).Substring(0, 1);
        }
    }

    public class ConvertVisibleHeight : MarkupExtension, IValueConverter
    {
        private static ConvertVisibleHeight _converter;

        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            if (_converter == null)
            {
                _converter = new ConvertVisibleHeight();
            }

            return _converter;
        }

        /// <summary>
        /// The value must be a boxed bool, because null or any other type makes the cast throw;
        /// false gives the text "0" and true gives "Auto".
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if ((bool)value == false)
            {
                return "0";
            }
            else
            {
                return "Auto";
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return true;
        }
    }

    public class ValidationConverter : MarkupExtension, IValueConverter
    {
        private static ValidationConverter _converter;

        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            if (_converter == null)
            {
                _converter = new ValidationConverter();
            }

            return _converter;
        }

        /// <summary>
        /// Codes "1" and "2" look up ValidColor and ErrorColor through
        /// Application.Current.FindResource, which throws if the key is missing from the resources;
        /// every other value gets the string Transparent, so the return type depends on the branch.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null)
            {
                return "Transparent";
            }
            else if (value.ToString() == "1")
            {
                return System.Windows.Application.Current.FindResource("ValidColor");
            }
            else if (value.ToString() == "2")
            {
                return System.Windows.Application.Current.FindResource("ErrorColor");
            }
            else
            {
                return "Transparent";
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return "Transparent";
        }
    }
}
