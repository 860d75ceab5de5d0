// Stand-in for the Syncfusion chart series (ChartSeriesBase, ColumnSeries, DoughnutSeries3D), their
// data labels (ChartAdornment) and palette (ChartColorModel): a series reads one point per item of
// ItemsSource, X from XBindingPath and Y from YBindingPath.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Syncfusion.UI.Xaml.Charts
{
    public class ChartColorModel
    {
        public ChartColorModel()
        {
            CustomBrushes = new List<Brush>
            {
                new SolidColorBrush(Color.FromRgb(0x1B, 0xA1, 0xE2)),
                new SolidColorBrush(Color.FromRgb(0xA0, 0x50, 0x00)),
                new SolidColorBrush(Color.FromRgb(0x33, 0x99, 0x33)),
                new SolidColorBrush(Color.FromRgb(0xA2, 0xC1, 0x39)),
                new SolidColorBrush(Color.FromRgb(0xD8, 0x00, 0x73)),
                new SolidColorBrush(Color.FromRgb(0xF0, 0x96, 0x09)),
                new SolidColorBrush(Color.FromRgb(0xE6, 0x71, 0xB8)),
                new SolidColorBrush(Color.FromRgb(0xA2, 0x00, 0xFF)),
                new SolidColorBrush(Color.FromRgb(0xE5, 0x14, 0x00)),
                new SolidColorBrush(Color.FromRgb(0x00, 0xAB, 0xA9)),
                new SolidColorBrush(Color.FromRgb(0x6A, 0x00, 0xFF)),
                new SolidColorBrush(Color.FromRgb(0x64, 0x76, 0x87)),
            };
        }

        /// <summary>Point colours, used in turn.</summary>
        public List<Brush> CustomBrushes { get; set; }
    }

    /// <summary>The data label of one point.</summary>
    public class ChartAdornment
    {
        internal ChartAdornment(ChartSeriesBase series, object xData, double yData)
        {
            Series = series;
            XData = xData;
            YData = yData;
        }

        public ChartSeriesBase Series { get; }

        public object XData { get; }

        public double YData { get; }
    }

    public abstract class ChartSeriesBase : Control
    {
        public static readonly DependencyProperty ItemsSourceProperty =
            DependencyProperty.Register("ItemsSource", typeof(IEnumerable), typeof(ChartSeriesBase),
                new PropertyMetadata(null, OnItemsSourceChanged));

        public ChartSeriesBase()
        {
            Adornments = new ObservableCollection<ChartAdornment>();
            ColorModel = new ChartColorModel();
        }

        public IEnumerable ItemsSource
        {
            get { return (IEnumerable)GetValue(ItemsSourceProperty); }
            set { SetValue(ItemsSourceProperty, value); }
        }

        /// <summary>
        /// XBindingPath and YBindingPath are plain properties in this stub, so they cannot be
        /// bound, and changing one does not read the points again. In Syncfusion they are
        /// dependency properties.
        /// </summary>
        public string XBindingPath { get; set; }

        public string YBindingPath { get; set; }

        /// <summary>One per point, in ItemsSource order.</summary>
        public ObservableCollection<ChartAdornment> Adornments { get; }

        public ChartColorModel ColorModel { get; set; }

        internal event EventHandler DataChanged;

        /// <summary>Brush of the point at the index, from the colour model in turn.</summary>
        internal Brush PointBrush(int index)
        {
            var brushes = ColorModel?.CustomBrushes;
            return brushes == null || brushes.Count == 0 ? Brushes.SteelBlue : brushes[index % brushes.Count];
        }

        private static void OnItemsSourceChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var series = (ChartSeriesBase)d;
            if (e.OldValue is INotifyCollectionChanged oldItems)
                oldItems.CollectionChanged -= series.OnItemsChanged;
            if (e.NewValue is INotifyCollectionChanged newItems)
                newItems.CollectionChanged += series.OnItemsChanged;
            series.ReadPoints();
        }

        private void OnItemsChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            ReadPoints();
        }

        private void ReadPoints()
        {
            Adornments.Clear();
            if (ItemsSource != null)
            {
                foreach (object item in ItemsSource)
                    Adornments.Add(new ChartAdornment(this, Read(item, XBindingPath), Convert.ToDouble(Read(item, YBindingPath) ?? 0d)));
            }
            DataChanged?.Invoke(this, EventArgs.Empty);
        }

        private static object Read(object item, string path)
        {
            if (item == null || string.IsNullOrEmpty(path))
                return null;
            PropertyDescriptor property = TypeDescriptor.GetProperties(item)[path];
            return property?.GetValue(item);
        }
    }

    public class ColumnSeries : ChartSeriesBase
    {
    }

    public class DoughnutSeries3D : ChartSeriesBase
    {
    }
}
