using System;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Animation;

namespace EvviTo.Controls.GSTR
{
    public partial class GSTR2Upload : ApiUCBase
    {
        /// <summary>
        /// The storyboards the control begins by resource key: the review panel appears over the
        /// main view (AppearAnimation, made visible and faded in) and goes again (DisappearAnimation,
        /// faded out and collapsed); the main view slides back into place from the right or the
        /// left (SlideLeftAnimation, SlideRightAnimation), as do the invoice and note pages when
        /// paging (PageNextAnimation, PagePrevAnimation).
        /// </summary>
        private void AddAnimationResources()
        {
            foreach (var view in new FrameworkElement[] { GSTR2Main, InvoiceView, CdnView })
                view.RenderTransform = new TranslateTransform();

            Resources["SlideLeftAnimation"] = SlideAnimation(40);
            Resources["SlideRightAnimation"] = SlideAnimation(-40);
            Resources["PageNextAnimation"] = SlideAnimation(40);
            Resources["PagePrevAnimation"] = SlideAnimation(-40);

            var appear = new Storyboard();
            var show = new ObjectAnimationUsingKeyFrames();
            show.KeyFrames.Add(new DiscreteObjectKeyFrame(Visibility.Visible, KeyTime.FromTimeSpan(TimeSpan.Zero)));
            Storyboard.SetTargetProperty(show, new PropertyPath(UIElement.VisibilityProperty));
            appear.Children.Add(show);
            var fadeIn = new DoubleAnimation(0, 1, TimeSpan.FromSeconds(0.3));
            Storyboard.SetTargetProperty(fadeIn, new PropertyPath(UIElement.OpacityProperty));
            appear.Children.Add(fadeIn);
            Resources["AppearAnimation"] = appear;

            var disappear = new Storyboard();
            var fadeOut = new DoubleAnimation(1, 0, TimeSpan.FromSeconds(0.3));
            Storyboard.SetTargetProperty(fadeOut, new PropertyPath(UIElement.OpacityProperty));
            disappear.Children.Add(fadeOut);
            var hide = new ObjectAnimationUsingKeyFrames();
            hide.KeyFrames.Add(new DiscreteObjectKeyFrame(Visibility.Collapsed, KeyTime.FromTimeSpan(TimeSpan.FromSeconds(0.3))));
            Storyboard.SetTargetProperty(hide, new PropertyPath(UIElement.VisibilityProperty));
            disappear.Children.Add(hide);
            Resources["DisappearAnimation"] = disappear;
        }

        private static Storyboard SlideAnimation(double from)
        {
            var slide = new DoubleAnimation(from, 0, TimeSpan.FromSeconds(0.3));
            Storyboard.SetTargetProperty(slide, new PropertyPath("(UIElement.RenderTransform).(TranslateTransform.X)"));
            var storyboard = new Storyboard();
            storyboard.Children.Add(slide);
            return storyboard;
        }
    }
}
