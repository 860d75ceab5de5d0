// Stand-in for Syncfusion.XlsIO's IWorkbook.Close(bool) (closes, saving to the opened file first when
// asked) and IWorksheet.Name (the sheet's tab name), handing on to the ClosedXML workbook.
namespace Syncfusion.XlsIO
{
    public partial interface IWorkbook
    {
        void Close(bool saveChanges);
    }

    public partial interface IWorksheet
    {
        string Name { get; }
    }

    internal partial class Workbook
    {
        public void Close(bool saveChanges)
        {
            if (saveChanges && xl != null)
                xl.Save();
            Close();
        }
    }

    internal partial class Worksheet
    {
        public string Name
        {
            get { return sheet.Name; }
        }
    }
}
