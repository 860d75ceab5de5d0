// Stand-in for the Syncfusion.XlsIO enumerations the code sets: file version, colour and alignment.
namespace Syncfusion.XlsIO
{
    /// <summary>The file version a workbook is saved as.</summary>
    public enum ExcelVersion
    {
        Excel97to2003,
        Excel2007,
        Excel2010,
        Excel2013
    }

    /// <summary>Colours by their index in Excel's standard 56-colour palette.</summary>
    public enum ExcelKnownColors
    {
        Black = 8,
        White = 9,
        Yellow = 13,
        Sky_blue = 40,
        Blue_grey = 54,
        Grey_80_percent = 63
    }

    /// <summary>Horizontal alignment of cell content.</summary>
    public enum ExcelHAlign
    {
        HAlignGeneral,
        HAlignLeft,
        HAlignCenter,
        HAlignRight
    }
}
