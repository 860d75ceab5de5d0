// Stand-in for the Syncfusion charts (SfChart with its axes, SfChart3D): WPF controls that draw their
// series plainly - columns for a column series, rings for a doughnut series. Rotation and Tilt of the
// 3D chart are kept as properties (they can be animated) but the drawing is flat.
using System;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Windows.Media;

namespace Syncfusion.UI.Xaml.Charts
{
    public class ChartAxis : FrameworkElement
    {
    }

    public class CategoryAxis : ChartAxis
    {
    }

    public class NumericalAxis : ChartAxis
    {
    }

    public class ChartSeriesCollection : ObservableCollection<ChartSeriesBase>
    {
    }

    /// <summary>Holds the series as logical children, so their bindings see the chart's DataContext.</summary>
    [ContentProperty("Series")]
    public abstract class ChartBase : Control
    {
        protected ChartBase()
        {
            Series = new ChartSeriesCollection();
            Series.CollectionChanged += OnSeriesChanged;
        }

        public ChartSeriesCollection Series { get; }

        protected override System.Collections.IEnumerator LogicalChildren
        {
            get { return Series.GetEnumerator(); }
        }

        private void OnSeriesChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.OldItems != null)
                foreach (ChartSeriesBase series in e.OldItems)
                {
                    series.DataChanged -= OnDataChanged;
                    RemoveLogicalChild(series);
                }
            if (e.NewItems != null)
                foreach (ChartSeriesBase series in e.NewItems)
                {
                    series.DataChanged += OnDataChanged;
                    AddLogicalChild(series);
                }
            InvalidateVisual();
        }

        private void OnDataChanged(object sender, EventArgs e)
        {
            InvalidateVisual();
        }
    }

    public class SfChart : ChartBase
    {
        /// <summary>
        /// PrimaryAxis and SecondaryAxis are only stored. This stub never draws either axis, and it
        /// scales each series from zero up to its own largest value, whereas SfChart draws both
        /// axes.
        /// </summary>
        public ChartAxis PrimaryAxis { get; set; }

        public ChartAxis SecondaryAxis { get; set; }

        /// <summary>Columns side by side, one slot per point, scaled to the largest value.</summary>
        protected override void OnRender(DrawingContext dc)
        {
            double width = ActualWidth, height = ActualHeight - 16;
            // Each column series is scaled and laid out across the full width on its own, so
            // several series are drawn over one another in the same slots. SfChart sets the
            // columns of different series side by side within a category.
            foreach (var series in Series.OfType<ColumnSeries>())
            {
                var points = series.Adornments;
                double max = points.Count == 0 ? 0 : points.Max(p => p.YData);
                if (points.Count == 0 || max <= 0 || height <= 0)
                    continue;
                double slot = width / points.Count;
                for (int i = 0; i < points.Count; i++)
                {
                    // A negative value is drawn with zero height here, whereas SfChart draws such
                    // a column below the zero line.
                    double h = Math.Max(0, points[i].YData) / max * height;
                    dc.DrawRectangle(series.PointBrush(0), null, new Rect(i * slot + slot * 0.15, height - h, slot * 0.7, h));
                    var label = new FormattedText(Convert.ToString(points[i].XData, CultureInfo.CurrentCulture), CultureInfo.CurrentCulture,
                        FlowDirection.LeftToRight, new Typeface("Segoe UI"), 10, Brushes.Black, 1.0);
                    dc.DrawText(label, new Point(i * slot + (slot - label.Width) / 2, height + 2));
                }
            }
        }
    }

    public class SfChart3D : ChartBase
    {
        public static readonly DependencyProperty RotationProperty =
            DependencyProperty.Register("Rotation", typeof(double), typeof(SfChart3D), new FrameworkPropertyMetadata(0d, FrameworkPropertyMetadataOptions.AffectsRender));

        public static readonly DependencyProperty TiltProperty =
            DependencyProperty.Register("Tilt", typeof(double), typeof(SfChart3D), new FrameworkPropertyMetadata(0d, FrameworkPropertyMetadataOptions.AffectsRender));

        public double Rotation
        {
            get { return (double)GetValue(RotationProperty); }
            set { SetValue(RotationProperty, value); }
        }

        public double Tilt
        {
            get { return (double)GetValue(TiltProperty); }
            set { SetValue(TiltProperty, value); }
        }

        /// <summary>A ring, one segment per point, sized by its share of the total, starting at Rotation degrees.</summary>
        protected override void OnRender(DrawingContext dc)
        {
            double radius = Math.Min(ActualWidth, ActualHeight) / 2 * 0.9;
            var centre = new Point(ActualWidth / 2, ActualHeight / 2);
            foreach (var series in Series.OfType<DoughnutSeries3D>())
            {
                var points = series.Adornments;
                double total = points.Sum(p => Math.Max(0, p.YData));
                if (total <= 0 || radius <= 0)
                    continue;
                double start = Rotation;
                for (int i = 0; i < points.Count; i++)
                {
                    double sweep = Math.Max(0, points[i].YData) / total * 360;
                    if (sweep <= 0)
                        continue;
                    dc.DrawGeometry(series.PointBrush(i), null, Segment(centre, radius, radius * 0.5, start, Math.Min(sweep, 359.99)));
                    start += sweep;
                }
            }
        }

        private static Geometry Segment(Point c, double outer, double inner, double startDeg, double sweepDeg)
        {
            Func<double, double, Point> at = (r, deg) => new Point(c.X + r * Math.Cos(deg * Math.PI / 180), c.Y + r * Math.Sin(deg * Math.PI / 180));
            bool large = sweepDeg > 180;
            var figure = new PathFigure { StartPoint = at(outer, startDeg), IsClosed = true };
            figure.Segments.Add(new ArcSegment(at(outer, startDeg + sweepDeg), new Size(outer, outer), 0, large, SweepDirection.Clockwise, true));
            figure.Segments.Add(new LineSegment(at(inner, startDeg + sweepDeg), true));
            figure.Segments.Add(new ArcSegment(at(inner, startDeg), new Size(inner, inner), 0, large, SweepDirection.Counterclockwise, true));
            var geometry = new PathGeometry();
            geometry.Figures.Add(figure);
            return geometry;
        }
    }
}
