namespace SampleLayout.WPF
{
    using System;
    using System.Windows.Data;
    using System.Windows.Controls;
    using System.Globalization;

    /// <summary>
    /// This class is used to change culture according to the value of the 
    /// combobox on DateEditSample.
    /// </summary>
    public class StringToCultureConverter : IValueConverter
    {
        /// <summary>
        /// Modifies the source data before passing it to the target for display in the UI.
        /// </summary>
        /// <param name="value">The source data being passed to the target.</param>
        /// <param name="targetType">The <see cref="T:System.Type"/> of data expected by the target dependency property.</param>
        /// <param name="parameter">An optional parameter to be used in the converter logic.</param>
        /// <param name="culture">The culture of the conversion.</param>
        /// <returns>
        /// The value to be passed to the target dependency property.
        /// </returns>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // The bound value must be a ComboBoxItem; null or any other type makes this cast throw
            // before a culture is built.
            ComboBoxItem item = (ComboBoxItem)value;
            // The item's Content text is used as a culture name such as "en-US"; a name the system
            // does not recognise makes the CultureInfo constructor throw.
            return new CultureInfo(item.Content.ToString());
        }

        /// <summary>
        /// Modifies the target data before passing it to the source object. This method is called only in <see cref="F:System.Windows.Data.BindingMode.TwoWay"/> bindings.
        /// </summary>
        /// <param name="value">The target data being passed to the source.</param>
        /// <param name="targetType">The <see cref="T:System.Type"/> of data expected by the source object.</param>
        /// <param name="parameter">An optional parameter to be used in the converter logic.</param>
        /// <param name="culture">The culture of the conversion.</param>
        /// <returns>
        /// The value to be passed to the source object.
        /// </returns>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // One-way only: a culture is never turned back into a combo box item.
            throw new NotSupportedException();
        }
    }
}
