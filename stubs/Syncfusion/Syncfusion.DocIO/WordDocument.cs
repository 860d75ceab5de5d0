// Stand-in for Syncfusion.DocIO's Word document model as the code uses it: a .docx opened from a
// template, its section's tables (cells by row and column, rows added as copies of the last one),
// paragraphs and text ranges with their formats, bookmarks to insert text at, and saving to .docx.
// The document is held with the Open XML SDK.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using W = DocumentFormat.OpenXml.Wordprocessing;

namespace Syncfusion.DocIO
{
    public enum FormatType
    {
        Automatic,
        Doc,
        Docx,
        Word,
        /// <summary>A .docx document.</summary>
        Word2013 = Docx
    }
}

namespace Syncfusion.DocIO.DLS
{
    public enum HorizontalAlignment
    {
        Left,
        Center,
        Right,
        Justify
    }

    public class WordDocument : IDisposable
    {
        private readonly MemoryStream stream = new MemoryStream();
        private WordprocessingDocument package;

        /// <summary>Opens the document (a .docx) from the file.</summary>
        public WordDocument(string fileName, FormatType formatType)
        {
            var bytes = File.ReadAllBytes(fileName);
            stream.Write(bytes, 0, bytes.Length);
            stream.Position = 0;
            package = WordprocessingDocument.Open(stream, true);
            Sections = new List<WSection> { new WSection(this) };
        }

        internal W.Body Body => package.MainDocumentPart.Document.Body;

        /// <summary>The document's body as one section.</summary>
        public List<WSection> Sections { get; }

        /// <summary>Writes the document as .docx.</summary>
        public void Save(string fileName, FormatType formatType)
        {
            package.Save();
            File.WriteAllBytes(fileName, stream.ToArray());
        }

        public void Save(string fileName)
        {
            Save(fileName, FormatType.Docx);
        }

        public void Close()
        {
            package?.Dispose();
            package = null;
        }

        public void Dispose()
        {
            Close();
        }
    }

    public class WSection
    {
        private readonly WordDocument document;

        internal WSection(WordDocument document)
        {
            this.document = document;
        }

        /// <summary>The section's tables in document order.</summary>
        public List<IWTable> Tables => document.Body.Elements<W.Table>().Select(t => (IWTable)new WTable(t)).ToList();
    }

    public interface IWTable
    {
        /// <summary>The cell at the row and column (both from 0).</summary>
        WTableCell this[int row, int column] { get; }

        List<WTableRow> Rows { get; }

        /// <summary>Adds a row copied from the last row, its text cleared.</summary>
        WTableRow AddRow(bool isCopyFormat = true, bool autoPopulateCells = true);
    }

    public class WTable : IWTable
    {
        private readonly W.Table table;

        internal WTable(W.Table table)
        {
            this.table = table;
        }

        public WTableCell this[int row, int column] => Rows[row].Cells[column];

        public List<WTableRow> Rows => table.Elements<W.TableRow>().Select(r => new WTableRow(r)).ToList();

        public WTableRow AddRow(bool isCopyFormat = true, bool autoPopulateCells = true)
        {
            var last = table.Elements<W.TableRow>().Last();
            var row = (W.TableRow)last.CloneNode(true);
            foreach (var cell in row.Elements<W.TableCell>())
            {
                var paragraphs = cell.Elements<W.Paragraph>().ToList();
                foreach (var extra in paragraphs.Skip(1))
                    extra.Remove();
                foreach (var run in cell.Descendants<W.Run>().ToList())
                    run.Remove();
            }
            table.AppendChild(row);
            return new WTableRow(row);
        }
    }

    public class WTableRow
    {
        private readonly W.TableRow row;

        internal WTableRow(W.TableRow row)
        {
            this.row = row;
        }

        public List<WTableCell> Cells => row.Elements<W.TableCell>().Select(c => new WTableCell(c)).ToList();
    }

    /// <summary>A body of paragraphs (a table cell).</summary>
    public class WTextBody
    {
        private readonly OpenXmlCompositeElement body;

        internal WTextBody(OpenXmlCompositeElement body)
        {
            this.body = body;
        }

        public IWParagraph AddParagraph()
        {
            var paragraph = new W.Paragraph();
            var last = body.Elements<W.Paragraph>().LastOrDefault();
            if (last?.ParagraphProperties != null)
                paragraph.ParagraphProperties = (W.ParagraphProperties)last.ParagraphProperties.CloneNode(true);
            body.AppendChild(paragraph);
            return new WParagraph(paragraph);
        }
    }

    public class WTableCell : WTextBody
    {
        internal WTableCell(W.TableCell cell)
            : base(cell)
        {
        }
    }

    public interface IWParagraph
    {
        WParagraphFormat ParagraphFormat { get; }

        IWTextRange AppendText(string text);
    }

    public class WParagraph : IWParagraph
    {
        internal WParagraph(W.Paragraph paragraph)
        {
            Paragraph = paragraph;
            ParagraphFormat = new WParagraphFormat(paragraph);
        }

        internal W.Paragraph Paragraph { get; }

        public WParagraphFormat ParagraphFormat { get; }

        public IWTextRange AppendText(string text)
        {
            var run = new W.Run(new W.Text(text ?? string.Empty) { Space = SpaceProcessingModeValues.Preserve });
            Paragraph.AppendChild(run);
            return new WTextRange(run, this);
        }
    }

    public class WParagraphFormat
    {
        private readonly W.Paragraph paragraph;

        internal WParagraphFormat(W.Paragraph paragraph)
        {
            this.paragraph = paragraph;
        }

        private W.ParagraphProperties Properties => paragraph.ParagraphProperties ?? (paragraph.ParagraphProperties = new W.ParagraphProperties());

        public HorizontalAlignment HorizontalAlignment
        {
            get
            {
                var value = paragraph.ParagraphProperties?.Justification?.Val?.Value;
                if (value == W.JustificationValues.Right) return HorizontalAlignment.Right;
                if (value == W.JustificationValues.Center) return HorizontalAlignment.Center;
                if (value == W.JustificationValues.Both) return HorizontalAlignment.Justify;
                return HorizontalAlignment.Left;
            }
            set
            {
                var justification = value == HorizontalAlignment.Right ? W.JustificationValues.Right
                    : value == HorizontalAlignment.Center ? W.JustificationValues.Center
                    : value == HorizontalAlignment.Justify ? W.JustificationValues.Both
                    : W.JustificationValues.Left;
                Properties.Justification = new W.Justification { Val = justification };
            }
        }

        /// <summary>Space before the paragraph, in points.</summary>
        public float BeforeSpacing
        {
            get
            {
                var before = paragraph.ParagraphProperties?.SpacingBetweenLines?.Before?.Value;
                return before == null ? 0 : float.Parse(before) / 20;
            }
            set
            {
                var spacing = Properties.SpacingBetweenLines ?? (Properties.SpacingBetweenLines = new W.SpacingBetweenLines());
                spacing.Before = ((int)Math.Round(value * 20)).ToString();
            }
        }
    }

    public interface IWTextRange
    {
        string Text { get; set; }

        WCharacterFormat CharacterFormat { get; }

        WParagraph OwnerParagraph { get; }
    }

    public class WTextRange : IWTextRange
    {
        private readonly W.Run run;

        internal WTextRange(W.Run run, WParagraph owner)
        {
            this.run = run;
            OwnerParagraph = owner;
            CharacterFormat = new WCharacterFormat(run);
        }

        public string Text
        {
            get { return string.Concat(run.Elements<W.Text>().Select(t => t.Text)); }
            set
            {
                run.RemoveAllChildren<W.Text>();
                run.AppendChild(new W.Text(value ?? string.Empty) { Space = SpaceProcessingModeValues.Preserve });
            }
        }

        public WCharacterFormat CharacterFormat { get; }

        public WParagraph OwnerParagraph { get; }
    }

    public class WCharacterFormat
    {
        private readonly W.Run run;

        internal WCharacterFormat(W.Run run)
        {
            this.run = run;
        }

        private W.RunProperties Properties => run.RunProperties ?? (run.RunProperties = new W.RunProperties());

        public bool Bold
        {
            get { return run.RunProperties?.Bold != null; }
            set { Properties.Bold = value ? new W.Bold() : null; }
        }

        /// <summary>The font size in points.</summary>
        public float FontSize
        {
            get
            {
                var size = run.RunProperties?.FontSize?.Val?.Value;
                return size == null ? 0 : float.Parse(size) / 2;
            }
            set { Properties.FontSize = new W.FontSize { Val = ((int)Math.Round(value * 2)).ToString() }; }
        }

        public string FontName
        {
            get { return run.RunProperties?.RunFonts?.Ascii?.Value; }
            set { Properties.RunFonts = new W.RunFonts { Ascii = value, HighAnsi = value, ComplexScript = value }; }
        }
    }

    /// <summary>Moves to a bookmark of the document and inserts text there.</summary>
    public class BookmarksNavigator
    {
        private readonly WordDocument document;
        private OpenXmlElement insertAfter;

        public BookmarksNavigator(WordDocument document)
        {
            this.document = document;
        }

        /// <summary>Moves to the named bookmark; text is inserted at its start. An unknown name throws.</summary>
        public void MoveToBookmark(string bookmarkName)
        {
            var start = document.Body.Descendants<W.BookmarkStart>().FirstOrDefault(b => b.Name == bookmarkName);
            if (start == null)
                throw new ArgumentException("No bookmark named " + bookmarkName + " in the document.", nameof(bookmarkName));
            insertAfter = start;
        }

        /// <summary>Inserts the text at the current bookmark, after text inserted there before.</summary>
        public IWTextRange InsertText(string text)
        {
            if (insertAfter == null)
                throw new InvalidOperationException("Move to a bookmark first.");
            var run = new W.Run(new W.Text(text ?? string.Empty) { Space = SpaceProcessingModeValues.Preserve });
            if (insertAfter.Parent is W.Paragraph || insertAfter is W.Run)
            {
                insertAfter.InsertAfterSelf(run);
            }
            else
            {
                // A bookmark outside a paragraph: the text goes into the paragraph that follows it.
                var paragraph = insertAfter.ElementsAfter().OfType<W.Paragraph>().FirstOrDefault()
                    ?? insertAfter.InsertAfterSelf(new W.Paragraph());
                paragraph.AppendChild(run);
            }
            insertAfter = run;
            var owner = run.Ancestors<W.Paragraph>().First();
            return new WTextRange(run, new WParagraph(owner));
        }
    }
}
