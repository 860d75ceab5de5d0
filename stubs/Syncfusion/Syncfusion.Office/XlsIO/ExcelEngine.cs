// Stand-in for Syncfusion.XlsIO.ExcelEngine and its application object: the entry point that holds
// the open workbooks. Workbooks are ClosedXML workbooks underneath, so files are really read and written.
using System;
using System.Collections.Generic;
using System.IO;
using ClosedXML.Excel;

namespace Syncfusion.XlsIO
{
    public interface IApplication
    {
        IWorkbooks Workbooks { get; }

        /// <summary>The file format workbooks are saved in by default.</summary>
        ExcelVersion DefaultVersion { get; set; }
    }

    public interface IWorkbooks
    {
        IWorkbook this[int index] { get; }

        /// <summary>Opens the workbook file at the path.</summary>
        IWorkbook Open(string fileName);

        /// <summary>Opens the workbook file at the path for reading; the file is not locked or changed.</summary>
        IWorkbook OpenReadOnly(string fileName);

        /// <summary>Creates a new workbook with the given number of empty worksheets.</summary>
        IWorkbook Create(int worksheetCount);
    }

    public class ExcelEngine : IDisposable
    {
        private readonly ExcelApplication excel = new ExcelApplication();

        public IApplication Excel
        {
            get { return excel; }
        }

        public void Dispose()
        {
            excel.CloseAll();
        }
    }

    internal class ExcelApplication : IApplication, IWorkbooks
    {
        private readonly List<Workbook> books = new List<Workbook>();

        public ExcelVersion DefaultVersion { get; set; } = ExcelVersion.Excel2007;

        public IWorkbooks Workbooks
        {
            get { return this; }
        }

        public IWorkbook this[int index]
        {
            get { return books[index]; }
        }

        public IWorkbook Open(string fileName)
        {
            // Through a stream, so a file saved under an .xls name opens as well.
            var book = new Workbook(new XLWorkbook(new MemoryStream(File.ReadAllBytes(fileName))), ExcelVersion.Excel2007);
            books.Add(book);
            return book;
        }

        public IWorkbook OpenReadOnly(string fileName)
        {
            return Open(fileName);
        }

        public IWorkbook Create(int worksheetCount)
        {
            var xl = new XLWorkbook();
            for (int i = 1; i <= worksheetCount; i++)
                xl.Worksheets.Add("Sheet" + i);
            var book = new Workbook(xl, ExcelVersion.Excel2007);
            books.Add(book);
            return book;
        }

        internal void CloseAll()
        {
            foreach (var book in books)
                book.Close();
            books.Clear();
        }
    }
}
