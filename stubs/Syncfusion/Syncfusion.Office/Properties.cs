// Assembly attributes of the Syncfusion.Office stand-in (the XlsIO workbook and licensing types the
// code calls). Lets the grid stand-in's Excel export (Syncfusion.SfGrid.WPF) style cells with any brush colour.
[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("Syncfusion.SfGrid.WPF")]
