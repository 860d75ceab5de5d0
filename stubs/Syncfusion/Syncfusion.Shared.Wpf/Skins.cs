// Stand-in for Syncfusion skinning (Syncfusion.Windows.Shared.SkinStorage and
// Syncfusion.SfSkinManager.SfSkinManager): no themes ship here, so setting a visual style records the
// style name on the element and changes nothing else.
using System.Windows;

namespace Syncfusion.Windows.Shared
{
    public static class SkinStorage
    {
        public static readonly DependencyProperty VisualStyleProperty =
            DependencyProperty.RegisterAttached("VisualStyle", typeof(string), typeof(SkinStorage),
                new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.Inherits));

        public static void SetVisualStyle(DependencyObject element, string style)
        {
            element.SetValue(VisualStyleProperty, style);
        }

        public static string GetVisualStyle(DependencyObject element)
        {
            return (string)element.GetValue(VisualStyleProperty);
        }
    }
}

namespace Syncfusion.SfSkinManager
{
    /// <summary>
    /// Only two styles are defined here. Syncfusion's VisualStyles enum has many more.
    /// </summary>
    public enum VisualStyles
    {
        Default,
        Metro
    }

    public static class SfSkinManager
    {
        public static readonly DependencyProperty VisualStyleProperty =
            DependencyProperty.RegisterAttached("VisualStyle", typeof(VisualStyles), typeof(SfSkinManager),
                new FrameworkPropertyMetadata(VisualStyles.Default, FrameworkPropertyMetadataOptions.Inherits));

        public static void SetVisualStyle(DependencyObject element, VisualStyles style)
        {
            element.SetValue(VisualStyleProperty, style);
        }

        public static VisualStyles GetVisualStyle(DependencyObject element)
        {
            return (VisualStyles)element.GetValue(VisualStyleProperty);
        }
    }
}
