/*
 * Picks the popup template by item type. Strings get DefaultPopupStringTemplate,
 * AuthOTPPopupContent gets AuthOTPPopupTemplate, and anything else goes to the base selector.
 */
using System.Windows;
using System.Windows.Controls;

namespace EvviTo.Controls
{
    public class WpfPopupTemplateSelector : DataTemplateSelector
    {

        private DataTemplate DefaultStringTemplate;
        private DataTemplate AuthOTPPopupTemplate;

        /// <summary>
        /// FindResource searches from the container up through its ancestors and the application
        /// resources, and throws if a key is not found. With a null container, both fields stay
        /// null.
        /// </summary>
        private void GetTemplatesFromResources(FrameworkElement container)
        {
            DefaultStringTemplate = container?.FindResource("DefaultPopupStringTemplate") as DataTemplate;
            AuthOTPPopupTemplate = container?.FindResource("AuthOTPPopupTemplate") as DataTemplate;
        }

        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            // Templates are looked up once, on the first call. If both are still null, as after a
            // null container, the lookup runs again on the next call.
            if (DefaultStringTemplate == null && AuthOTPPopupTemplate == null)
            {
                GetTemplatesFromResources((FrameworkElement)container);
            }

            if (item is string)
            {
                return DefaultStringTemplate;
            }
            else if(item is AuthOTPPopupContent)
            {
                return AuthOTPPopupTemplate;
            }
            else
            {
                // Neither type matched, so the base DataTemplateSelector decides.
                return base.SelectTemplate(item, container);
            }
        }
    }
}
