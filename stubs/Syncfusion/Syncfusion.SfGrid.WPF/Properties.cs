// Stand-in for Syncfusion.SfGrid.WPF: maps the grid namespace to the Syncfusion XAML namespace URI.
using System.Windows.Markup;

[assembly: XmlnsDefinition("http://schemas.syncfusion.com/wpf", "Syncfusion.UI.Xaml.Grid")]
