/*
 * A user control that registers the Syncfusion license after loading its XAML. A sample data set
 * sits beside it: ViewModel1 fills an observable collection with twelve Model1 entries, labelled
 * by month from APR through MAR, each with a fixed count.
 */
namespace EvviTo.Controls
{
    using System.Windows.Controls;
    using System.Collections.ObjectModel;
    using Syncfusion.UI.Xaml.Charts;
    using Syncfusion.Licensing;
    using System.Windows;

    /// <summary>
    /// Interaction logic for TaxBarChart.xaml
    /// </summary>
    public partial class TaxBarChart : UserControl
    {
        public TaxBarChart()
        {
            InitializeComponent();
            // Registration errors are swallowed so the control still builds.
            try
            {
                SyncfusionLicenseProvider.RegisterLicense(SFLicense.SFLicenseKey);
            }
            catch { }

        }
    }

    /// <summary>
    /// One data point: ItemsCount is the value and Brand holds the label text.
    /// </summary>
    public class Model1
    {
        public double ItemsCount { get; set; }
        public string Brand { get; set; }
    }

    public class ViewModel1
    {
        public ViewModel1()
        {
            // Items added to or removed from the ObservableCollection notify bound views.
            // Assigning a new collection does not notify, because the class has no change
            // notification of its own.
            SneakersDetail = new ObservableCollection<Model1>();

            SneakersDetail.Add(new Model1() { Brand = "APR", ItemsCount = 45 });
            SneakersDetail.Add(new Model1() { Brand = "MAY", ItemsCount = 27 });
            SneakersDetail.Add(new Model1() { Brand = "JUN", ItemsCount = 37 });
            SneakersDetail.Add(new Model1() { Brand = "JUL", ItemsCount = 48 });
            SneakersDetail.Add(new Model1() { Brand = "AUG", ItemsCount = 30 });
            SneakersDetail.Add(new Model1() { Brand = "SEP", ItemsCount = 40 });
            SneakersDetail.Add(new Model1() { Brand = "OCT", ItemsCount = 20 });
            SneakersDetail.Add(new Model1() { Brand = "NOV", ItemsCount = 23 });
            SneakersDetail.Add(new Model1() { Brand = "DEC", ItemsCount = 40 });
            SneakersDetail.Add(new Model1() { Brand = "JAN", ItemsCount = 30 });
            SneakersDetail.Add(new Model1() { Brand = "FEB", ItemsCount = 33 });
            SneakersDetail.Add(new Model1() { Brand = "MAR", ItemsCount = 42 });
        }

        public ObservableCollection<Model1> SneakersDetail { get; set; }
    }

}
