// Stand-in for Syncfusion.SfChart.WPF: maps its namespace to the Syncfusion XAML namespace URI.
using System.Windows.Markup;

[assembly: XmlnsDefinition("http://schemas.syncfusion.com/wpf", "Syncfusion.UI.Xaml.Charts")]
