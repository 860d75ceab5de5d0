// Lets the grid stand-in's Excel export (Syncfusion.SfGrid.WPF) style cells with any brush colour.
[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("Syncfusion.SfGrid.WPF")]
