/*
 * Plays an intro animation on a 3D chart: a storyboard turns Rotation and Tilt from 0 up to the
 * values they held when Animate3D was called, so call it after those values are set. When the
 * storyboard completes, the animations are removed and the end values are written back as plain
 * values.
 */
#pragma warning disable 1591

using System;
using System.Windows;
using System.Windows.Media.Animation;
using Syncfusion.UI.Xaml.Charts;

namespace EvviTo.Controls
{
    public static class Animation
    {
        /// <summary>
        /// Animates 3D chart properties.
        /// </summary>
        /// <param name="chart"></param>
        public static void Animate3D(SfChart3D chart)
        {
            Storyboard sb = new Storyboard();
            DoubleAnimation animation = new DoubleAnimation();
            animation.From = 0;
            animation.To = chart.Rotation;
            Storyboard.SetTarget(animation, chart);
            Storyboard.SetTargetProperty(animation, new PropertyPath(SfChart3D.RotationProperty));
            sb.Children.Add(animation);
            animation = new DoubleAnimation();
            animation.From = 0;
            animation.To = chart.Tilt;
            Storyboard.SetTarget(animation, chart);
            Storyboard.SetTargetProperty(animation, new PropertyPath(SfChart3D.TiltProperty));
            sb.Children.Add(animation);
            // On completion the final values are read, the animations detached and the values
            // reassigned; e.g. a Rotation of 30 stays 30 but can be changed later, where a held
            // animation would keep overriding new sets.
            EventHandler myHandler = delegate (object sender, EventArgs e)
            {
                double r = chart.Rotation;
                double t = chart.Tilt;
                chart.BeginAnimation(SfChart3D.RotationProperty, null);
                chart.BeginAnimation(SfChart3D.TiltProperty, null);
                chart.Rotation = r;
                chart.Tilt = t;
            };
            sb.Completed += myHandler;
            sb.Begin();
        }
    }
}
