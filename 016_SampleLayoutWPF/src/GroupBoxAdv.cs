#region NameSpaces

using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

#endregion

namespace SampleLayout.WPF
{    
    /// <summary>
    /// Represents content with a header control that can be used as a header.
    /// </summary>
    public class GroupBoxAdv : HeaderedContentControl
    {
        /// <summary>
        /// Identifies the <see cref="HeaderBackground"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty HeaderBackgroundProperty =
            DependencyProperty.Register("HeaderBackground", typeof(Brush), typeof(GroupBoxAdv),
            new UIPropertyMetadata(Brushes.Transparent));

        /// <summary>
        /// Identifies the <see cref="HeaderForeground"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty HeaderForegroundProperty =
            DependencyProperty.Register("HeaderForeground", typeof(Brush), typeof(GroupBoxAdv),
            new UIPropertyMetadata(Brushes.Black));

        /// <summary>
        /// Identifies the <see cref="Icon"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty IconProperty =
            DependencyProperty.Register("Icon", typeof(ImageSource), typeof(GroupBoxAdv),
            new UIPropertyMetadata(null));

        /// <summary>
        /// Initializes static members of the <see cref="GroupBoxAdv"/> class.
        /// </summary>
        static GroupBoxAdv()
        {
            // Points the default style key at this type, so WPF looks for a GroupBoxAdv style in
            // the theme resources; without it the control would keep the plain
            // HeaderedContentControl look.
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(GroupBoxAdv),
                new FrameworkPropertyMetadata(typeof(GroupBoxAdv)));
        }

        /// <summary>
        /// Gets or sets a brush that describes the background of a <see cref="GroupBoxAdv"/>.
        /// </summary>
        public Brush HeaderBackground
        {
            // Defaults to Transparent, so the header shows whatever lies behind it until a brush
            // is set.
            get { return (Brush)this.GetValue(HeaderBackgroundProperty); }
            set { this.SetValue(HeaderBackgroundProperty, value); }
        }

        /// <summary>
        /// Gets or sets a brush that describes the foreground of a <see cref="GroupBoxAdv"/>.
        /// </summary>
        public Brush HeaderForeground
        {
            // Defaults to Black; a template has to bind to it for the header text to use it.
            get { return (Brush)this.GetValue(HeaderForegroundProperty); }
            set { this.SetValue(HeaderForegroundProperty, value); }
        }

        /// <summary>
        /// Gets or sets the icon to display in the header.
        /// </summary>
        public ImageSource Icon
        {
            // Null by default, so no icon is shown unless one is assigned.
            get { return (ImageSource)this.GetValue(IconProperty); }
            set { this.SetValue(IconProperty, value); }
        }
    }
}
