// Stand-in for Syncfusion.Pdf.PdfDocument, PdfPage, the page collection and page settings: a PDF
// document whose pages are PDFsharp pages; Save writes the file.
using System;
using System.Collections;
using System.Collections.Generic;

namespace Syncfusion.Pdf
{
    public enum PdfPageOrientation
    {
        Portrait,
        Landscape
    }

    public class PdfPageSettings
    {
        /// <summary>The orientation of the pages added from now on.</summary>
        public PdfPageOrientation Orientation { get; set; }
    }

    public class PdfPage
    {
        internal PdfPage(PdfDocument document, PdfSharp.Pdf.PdfPage page)
        {
            Document = document;
            Page = page;
        }

        internal PdfDocument Document { get; }

        internal PdfSharp.Pdf.PdfPage Page { get; }
    }

    public class PdfPageCollection : IEnumerable<PdfPage>
    {
        private readonly PdfDocument document;
        private readonly List<PdfPage> pages = new List<PdfPage>();

        internal PdfPageCollection(PdfDocument document)
        {
            this.document = document;
        }

        public int Count => pages.Count;

        public PdfPage this[int index] => pages[index];

        /// <summary>Adds a page in the document's page orientation.</summary>
        public PdfPage Add()
        {
            var page = document.Inner.AddPage();
            page.Size = PdfSharp.PageSize.A4;
            if (document.PageSettings.Orientation == PdfPageOrientation.Landscape)
                page.Orientation = PdfSharp.PageOrientation.Landscape;
            var added = new PdfPage(document, page);
            pages.Add(added);
            return added;
        }

        public IEnumerator<PdfPage> GetEnumerator() => pages.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public class PdfDocument : IDisposable
    {
        public PdfDocument()
        {
            Inner = new PdfSharp.Pdf.PdfDocument();
            PageSettings = new PdfPageSettings();
            Pages = new PdfPageCollection(this);
        }

        internal PdfSharp.Pdf.PdfDocument Inner { get; }

        public PdfPageSettings PageSettings { get; }

        public PdfPageCollection Pages { get; }

        /// <summary>Writes the document to the file (an empty document gets one blank page).</summary>
        public void Save(string fileName)
        {
            if (Pages.Count == 0)
                Pages.Add();
            Inner.Save(fileName);
        }

        public void Close()
        {
            Inner.Close();
        }

        public void Close(bool completely)
        {
            Close();
        }

        public void Dispose()
        {
            Inner.Dispose();
        }
    }
}
