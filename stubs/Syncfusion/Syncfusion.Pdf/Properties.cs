// Stand-in for Syncfusion.Pdf: the Word converter stand-in draws on the PDFsharp pages.
using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("Syncfusion.DocIO")]
