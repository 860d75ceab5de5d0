/*
 * Fills two tables of the loaded Syncfusion DocIO `document` from two `DataSource` collections and
 * writes column totals at named bookmarks. Both methods follow the same path. Each picks a table
 * in the first section by fixed index and grows it to one row per item. It writes each cell in
 * bold 9pt Times New Roman, adds up two numeric columns, and inserts the two sums as text at total
 * bookmarks. `document` and `DataSource` must be set before either method runs. Any exception is
 * logged and not rethrown, so a failure can leave a table partly filled and its totals missing.
 */
using Syncfusion.DocIO;
using Syncfusion.DocIO.DLS;
using System;
using EvviTo.Controls.Common;
using System.Linq;
using EvviTo.Core;

namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// Interaction logic for TRAN1Stock.xaml
    /// </summary>
    public partial class TRAN1Stock : ApiUCBase
    {
        #region Methods
        #region Populate Data
        void PopulateTab11()
        {
            try
            {

                // declarIng vars here

                double aa = 0, bb = 0;

                // Positions a navigator at the section's bookmark; the table itself is reached by
                // index below, and the same navigator is reused for the total bookmarks after the
                // loop.
                BookmarksNavigator bookmarksNavigator2 = new BookmarksNavigator(document);
                bookmarksNavigator2.MoveToBookmark("CreditAvailed");
                // Table 30 is expected to have three heading rows and one blank data row, so
                // writing starts at zero-based row 3.
                IWTable table5 = document.Sections[0].Tables[30];
                var tempSrc = this.DataSource.CreditAvail;
                // `i` is both the printed serial number and the loop counter; `rowID` is the table
                // row being written.
                int i = 1; int rowID = 3;
                foreach (var data in tempSrc)
                {
                    // Adds a row for every item but the last, because the template already
                    // supplies one data row. With 3 items, AddRow runs at i = 1 and i = 2, and
                    // rows 3, 4 and 5 are filled. With an empty collection no row is added and the
                    // template row stays blank.
                    if (i < tempSrc.Count)
                        table5.AddRow(true, true);
                    // AppendText returns the text range, so the font settings that follow apply
                    // only to this cell's new text.
                    IWTextRange txtRange = table5[rowID, 0].AddParagraph().AppendText(string.IsNullOrEmpty(i.ToString()) ? "" : i.ToString());
                    txtRange.CharacterFormat.FontName = "Times New Roman";
                    txtRange.CharacterFormat.FontSize = 9f;
                    txtRange.CharacterFormat.Bold = true;
                    IWTextRange txtRange1 = table5[rowID, 1].AddParagraph().AppendText(string.IsNullOrEmpty(data.VATRegistrationNo) ? "" : data.VATRegistrationNo);
                    txtRange1.CharacterFormat.FontName = "Times New Roman";
                    txtRange1.CharacterFormat.FontSize = 9f;
                    txtRange1.CharacterFormat.Bold = true;
                    IWTextRange txtRange2 = table5[rowID, 2].AddParagraph().AppendText(string.IsNullOrEmpty(data.STRegistrationNo) ? "" : data.STRegistrationNo);
                    txtRange2.CharacterFormat.FontName = "Times New Roman";
                    txtRange2.CharacterFormat.FontSize = 9f;
                    txtRange2.CharacterFormat.Bold = true;
                    IWTextRange txtRange3 = table5[rowID, 3].AddParagraph().AppendText(string.IsNullOrEmpty(data.InvoiceNo) ? "" : data.InvoiceNo);
                    txtRange3.CharacterFormat.FontName = "Times New Roman";
                    txtRange3.CharacterFormat.FontSize = 9f;
                    txtRange3.CharacterFormat.Bold = true;
                    // A null `InvoiceDate` leaves the cell empty; otherwise it is written as
                    // two-digit day, two-digit month and four-digit year, separated by slashes.
                    IWTextRange txtRange4 = table5[rowID, 4].AddParagraph().AppendText(string.IsNullOrEmpty(data.InvoiceDate?.ToString("dd/MM/yyyy")) ? "" : data.InvoiceDate?.ToString("dd/MM/yyyy"));
                    txtRange4.CharacterFormat.FontName = "Times New Roman";
                    txtRange4.CharacterFormat.FontSize = 9f;
                    txtRange4.CharacterFormat.Bold = true;
                    IWTextRange txtRange5 = table5[rowID, 5].AddParagraph().AppendText(string.IsNullOrEmpty(data.TaxPaid.ToString()) ? "" : data.TaxPaid.ToString());
                    txtRange5.CharacterFormat.FontName = "Times New Roman";
                    txtRange5.CharacterFormat.FontSize = 9f;
                    // Amount columns are right-aligned so the figures line up; text columns keep
                    // the template's alignment.
                    txtRange5.OwnerParagraph.ParagraphFormat.HorizontalAlignment = Syncfusion.DocIO.DLS.HorizontalAlignment.Right;
                    txtRange5.CharacterFormat.Bold = true;
                    IWTextRange txtRange6 = table5[rowID, 6].AddParagraph().AppendText(string.IsNullOrEmpty(data.VATPaid.ToString()) ? "" : data.VATPaid.ToString());
                    txtRange6.CharacterFormat.FontName = "Times New Roman";
                    txtRange6.CharacterFormat.FontSize = 9f;
                    txtRange6.OwnerParagraph.ParagraphFormat.HorizontalAlignment = Syncfusion.DocIO.DLS.HorizontalAlignment.Right;
                    txtRange6.CharacterFormat.Bold = true;

                    i++; rowID++;
                    // Running sums of the two amount columns. For TaxPaid values 100.5 and 200,
                    // `aa` ends at 300.5.
                    aa = aa + Convert.ToDouble(data.TaxPaid);
                    bb = bb + Convert.ToDouble(data.VATPaid);


                }
                // Totals are inserted only after every row is written. `ToString` uses the current
                // culture's number format, so 300.5 prints as "300.5" under an English culture.
                bookmarksNavigator2.MoveToBookmark("CreditAvailedTotTaxPaid");
                bookmarksNavigator2.InsertText(aa.ToString());
                bookmarksNavigator2.MoveToBookmark("CreditAvailedTotVAT");
                bookmarksNavigator2.InsertText(bb.ToString());
            }
            catch (Exception ex)
            {
                // Any exception, including a null collection reaching `foreach`, is handed to the
                // logger with the progress panel. The method then returns normally.
                Logger.DBError(ex, ProgressPanel);
            }
        }

        /// <summary>
        /// Same fill pattern as PopulateTab11, applied to goods-sent records across ten columns,
        /// with Quantity and Value as the summed columns.
        /// </summary>
        void PopulateTab12()
        {
            try
            {
                double aa = 0, bb = 0;

                BookmarksNavigator bookmarksNavigator2 = new BookmarksNavigator(document);
                bookmarksNavigator2.MoveToBookmark("GoodsSent");
                // Table 32 has its first data row at zero-based row 4, one row lower than table
                // 30.
                IWTable table5 = document.Sections[0].Tables[32];
                var tempSrc = this.DataSource.ApprovalGoodSents;
                int i = 1; int rowID = 4;
                foreach (var data in tempSrc)
                {
                    // As in the other table, only Count − 1 rows are added, because one data row
                    // already exists in the template.
                    if (i < tempSrc.Count)
                        table5.AddRow(true, true);
                    IWTextRange txtRange = table5[rowID, 0].AddParagraph().AppendText(string.IsNullOrEmpty(i.ToString()) ? "" : i.ToString());
                    txtRange.CharacterFormat.FontName = "Times New Roman";
                    txtRange.CharacterFormat.FontSize = 9f;
                    txtRange.CharacterFormat.Bold = true;
                    IWTextRange txtRange1 = table5[rowID, 1].AddParagraph().AppendText(string.IsNullOrEmpty(data.DocumentNo) ? "" : data.DocumentNo);
                    txtRange1.CharacterFormat.FontName = "Times New Roman";
                    txtRange1.CharacterFormat.FontSize = 9f;
                    txtRange1.CharacterFormat.Bold = true;
                    // A null `DocumentDate` yields an empty cell, since the null-conditional call
                    // makes the formatted string null.
                    IWTextRange txtRange2 = table5[rowID, 2].AddParagraph().AppendText(string.IsNullOrEmpty(data.DocumentDate?.ToString("dd/MM/yyyy")) ? "" : data.DocumentDate?.ToString("dd/MM/yyyy"));
                    txtRange2.CharacterFormat.FontName = "Times New Roman";
                    txtRange2.CharacterFormat.FontSize = 9f;
                    txtRange2.CharacterFormat.Bold = true;

                    IWTextRange txtRange3 = table5[rowID, 3].AddParagraph().AppendText(string.IsNullOrEmpty(data.ReceipientGSTIN) ? "" : data.ReceipientGSTIN);
                    txtRange3.CharacterFormat.FontName = "Times New Roman";
                    txtRange3.CharacterFormat.FontSize = 9f;
                    txtRange3.CharacterFormat.Bold = true;
                    IWTextRange txtRange4 = table5[rowID, 4].AddParagraph().AppendText(string.IsNullOrEmpty(data.RecipientName) ? "" : data.RecipientName);
                    txtRange4.CharacterFormat.FontName = "Times New Roman";
                    txtRange4.CharacterFormat.FontSize = 9f;
                    txtRange4.CharacterFormat.Bold = true;
                    IWTextRange txtRange5 = table5[rowID, 5].AddParagraph().AppendText(string.IsNullOrEmpty(data.HSN) ? "" : data.HSN);
                    txtRange5.CharacterFormat.FontName = "Times New Roman";
                    txtRange5.CharacterFormat.FontSize = 9f;
                    txtRange5.CharacterFormat.Bold = true;
                    IWTextRange txtRange6 = table5[rowID, 6].AddParagraph().AppendText(string.IsNullOrEmpty(data.Description) ? "" : data.Description);
                    txtRange6.CharacterFormat.FontName = "Times New Roman";
                    txtRange6.CharacterFormat.FontSize = 9f;
                    txtRange6.CharacterFormat.Bold = true;
                    IWTextRange txtRange7 = table5[rowID, 7].AddParagraph().AppendText(string.IsNullOrEmpty(data.Unit) ? "" : data.Unit);
                    txtRange7.CharacterFormat.FontName = "Times New Roman";
                    txtRange7.CharacterFormat.FontSize = 9f;
                    txtRange7.CharacterFormat.Bold = true;

                    // Quantity and Value are numeric, so their cells are right-aligned; neither
                    // string check can be empty for a non-null number.
                    IWTextRange txtRange8 = table5[rowID, 8].AddParagraph().AppendText(string.IsNullOrEmpty(data.Quantity.ToString()) ? "" : data.Quantity.ToString());
                    txtRange8.CharacterFormat.FontName = "Times New Roman";
                    txtRange8.CharacterFormat.FontSize = 9f;
                    txtRange8.OwnerParagraph.ParagraphFormat.HorizontalAlignment = Syncfusion.DocIO.DLS.HorizontalAlignment.Right;
                    txtRange8.CharacterFormat.Bold = true;
                    IWTextRange txtRange9 = table5[rowID, 9].AddParagraph().AppendText(string.IsNullOrEmpty(data.Value.ToString()) ? "" : data.Value.ToString());

                    txtRange9.CharacterFormat.FontName = "Times New Roman";
                    txtRange9.CharacterFormat.FontSize = 9f;
                    txtRange9.OwnerParagraph.ParagraphFormat.HorizontalAlignment = Syncfusion.DocIO.DLS.HorizontalAlignment.Right;
                    txtRange9.CharacterFormat.Bold = true;


                    i++; rowID++;
                    // Quantities 2 and 3 with Values 50 and 75 give `aa` = 5 and `bb` = 125, the
                    // two totals inserted below.
                    aa = aa + Convert.ToDouble(data.Quantity);
                    bb = bb + Convert.ToDouble(data.Value);


                }
                // The bookmark names must match the template exactly, including their letter case.
                bookmarksNavigator2.MoveToBookmark("GoodsSenttOTqUTY");
                bookmarksNavigator2.InsertText(aa.ToString());
                bookmarksNavigator2.MoveToBookmark("GoodsSentTotVal");
                bookmarksNavigator2.InsertText(bb.ToString());
            }
            catch (Exception ex)
            {
                Logger.DBError(ex, ProgressPanel);
            }
        }

        #endregion
        #endregion
    }
}
