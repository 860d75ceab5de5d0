/*
 * Fills two tables of the Word document held in `document` with rows taken from `DataSource`, then
 * writes column totals at named bookmarks, using Syncfusion DocIO. PopulateTab6 first writes the
 * capital goods list into the table at index 11 of the first section and fills its totals. It then
 * does the same for the unavailed input tax credit list in the table at index 13. Both `document`
 * and `DataSource` must be set before the call. Any exception stops the work and is logged, and
 * whatever was already written stays in the document.
 */
using System;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media.Animation;
using System.Data.Entity.Infrastructure;

using System.Windows.Threading;
using EvviTo.Core;

using EvviTo.Controls.Common;
using Syncfusion.DocIO.DLS;

namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// Interaction logic for TRAN1Stock.xaml
    /// </summary>
    public partial class TRAN1Stock : ApiUCBase
    {
        /// <summary>
        /// Builds the table 6 part of the printout in two passes, the same way each time: for every
        /// list item it writes one table row of bold 9 point Times New Roman cells, and then it
        /// sums the amount columns into bookmarks. It returns nothing and never throws, because
        /// failures go to the catch block at the end.
        /// </summary>
        void PopulateTab6()
               
        {
            try
            {
                // This single navigator is reused for every bookmark move and text insert below.
                // Each InsertText writes at the bookmark the navigator was last moved to.
                BookmarksNavigator nav = new BookmarksNavigator(document);
                var tempobj = DataSource.CapitalGoods;
                nav.MoveToBookmark("CapitalGoodsDetail");
                // The table is chosen by its position in the first section, so adding or removing
                // a table earlier in the template shifts this index. If the item there is not a
                // WTable, `as` yields null, and the first cell access throws into the catch block.
                WTable tbl7 = document.Sections[0].Tables[11] as WTable;
                // x is the table row being written, starting at row 6, which the template must
                // already contain. i is the one-based serial number printed in the first column.
                int x = 6;
                int i = 1;                
                foreach (TRAN1.CapitalGood itm in tempobj)
                {

                    // Rows are added one ahead, so the table gains one row fewer than there are
                    // items, and the first item uses the row the template already has. With 3
                    // items, rows are added while i is 1 and 2, and the items are written into
                    // rows 6, 7 and 8. With an empty list no row is added and no cell is touched.
                    if (i < tempobj.Count)
                        tbl7.AddRow(true, true);
                    // Each cell gets a new paragraph with the text appended to it, and then the
                    // text range returned by AppendText is styled. The same three font settings
                    // are repeated for every cell of both tables.
                    IWTextRange textRange77create = (tbl7[x, 0].AddParagraph().AppendText(string.IsNullOrEmpty(i.ToString()) ? "" : i.ToString()));
                    textRange77create.CharacterFormat.FontName = "Times New Roman";
                    textRange77create.CharacterFormat.FontSize = 9f;
                    textRange77create.CharacterFormat.Bold = true;
                    IWTextRange textRange7create = (tbl7[x, 1].AddParagraph().AppendText(string.IsNullOrEmpty(itm.InvoiceNo) ? "" : itm.InvoiceNo));
                    textRange7create.CharacterFormat.FontName = "Times New Roman";
                    textRange7create.CharacterFormat.FontSize = 9f;
                    textRange7create.CharacterFormat.Bold = true;
                    // When InvoiceDate has no value its text is empty, so the cell stays blank.
                    // Otherwise the value is converted to a DateTime and written with a two-digit
                    // day and month. For example, day 5 of month 3 prints as 05/03/ followed by
                    // the four-digit year.
                    IWTextRange textRange777create = (tbl7[x, 2].AddParagraph().AppendText(string.IsNullOrEmpty(itm.InvoiceDate.ToString()) ? "" : (itm.InvoiceDate == null ? null : Convert.ToDateTime(itm.InvoiceDate).ToString("dd/MM/yyyy"))));
                    textRange777create.CharacterFormat.FontName = "Times New Roman";
                    textRange777create.CharacterFormat.FontSize = 9f;
                    textRange777create.CharacterFormat.Bold = true;
                    IWTextRange textRange7777create = (tbl7[x, 3].AddParagraph().AppendText(string.IsNullOrEmpty(itm.SupplierRegNo) ? "" : itm.SupplierRegNo));
                    textRange7777create.CharacterFormat.FontName = "Times New Roman";
                    textRange7777create.CharacterFormat.FontSize = 9f;
                    textRange7777create.CharacterFormat.Bold = true;
                    IWTextRange textRange77777create = (tbl7[x, 4].AddParagraph().AppendText(string.IsNullOrEmpty(itm.RecipientRegNo) ? "" : itm.RecipientRegNo));
                    textRange77777create.CharacterFormat.FontName = "Times New Roman";
                    textRange77777create.CharacterFormat.FontSize = 9f;
                    textRange77777create.CharacterFormat.Bold = true;
                    // The amount columns, from index 5 to 10, print the value's default ToString
                    // text. They are right-aligned by setting the alignment on the paragraph that
                    // owns the text range, because a text range has no alignment of its own.
                    IWTextRange textRange777777create = (tbl7[x, 5].AddParagraph().AppendText(string.IsNullOrEmpty(itm.Value.ToString()) ? "" : itm.Value.ToString()));
                    textRange777777create.CharacterFormat.FontName = "Times New Roman";
                    textRange777777create.CharacterFormat.FontSize = 9f;
                    textRange777777create.CharacterFormat.Bold = true;
                    textRange777777create.OwnerParagraph.ParagraphFormat.HorizontalAlignment = Syncfusion.DocIO.DLS.HorizontalAlignment.Right;
                    IWTextRange textRange7777777create = (tbl7[x, 6].AddParagraph().AppendText(string.IsNullOrEmpty(itm.ExciseDuties.ToString()) ? "" : itm.ExciseDuties.ToString()));
                    textRange7777777create.CharacterFormat.FontName = "Times New Roman";
                    textRange7777777create.CharacterFormat.FontSize = 9f;
                    textRange7777777create.CharacterFormat.Bold = true;
                    textRange7777777create.OwnerParagraph.ParagraphFormat.HorizontalAlignment = Syncfusion.DocIO.DLS.HorizontalAlignment.Right;
                    IWTextRange textRange77777777create = (tbl7[x, 7].AddParagraph().AppendText(string.IsNullOrEmpty(itm.SpecialAdditionalDuties.ToString()) ? "" : itm.SpecialAdditionalDuties.ToString()));
                    textRange77777777create.CharacterFormat.FontName = "Times New Roman";
                    textRange77777777create.CharacterFormat.FontSize = 9f;
                    textRange77777777create.CharacterFormat.Bold = true;
                    textRange77777777create.OwnerParagraph.ParagraphFormat.HorizontalAlignment = Syncfusion.DocIO.DLS.HorizontalAlignment.Right;
                    IWTextRange textRange777777777create = (tbl7[x, 8].AddParagraph().AppendText(string.IsNullOrEmpty(itm.TotEligibleCenvatCredit.ToString()) ? "" : itm.TotEligibleCenvatCredit.ToString()));
                    textRange777777777create.CharacterFormat.FontName = "Times New Roman";
                    textRange777777777create.CharacterFormat.FontSize = 9f;
                    textRange777777777create.CharacterFormat.Bold = true;
                    textRange777777777create.OwnerParagraph.ParagraphFormat.HorizontalAlignment = Syncfusion.DocIO.DLS.HorizontalAlignment.Right;
                    IWTextRange textRange7777777777create = (tbl7[x, 9].AddParagraph().AppendText(string.IsNullOrEmpty(itm.TotAvailedCenvatCredit.ToString()) ? "" : itm.TotAvailedCenvatCredit.ToString()));
                    textRange7777777777create.CharacterFormat.FontName = "Times New Roman";
                    textRange7777777777create.CharacterFormat.FontSize = 9f;
                    textRange7777777777create.CharacterFormat.Bold = true;
                    textRange7777777777create.OwnerParagraph.ParagraphFormat.HorizontalAlignment = Syncfusion.DocIO.DLS.HorizontalAlignment.Right;
                    IWTextRange textRange77777777777create = (tbl7[x, 10].AddParagraph().AppendText(string.IsNullOrEmpty(itm.TotUnavailedCenvatCredit.ToString()) ? "" : itm.TotUnavailedCenvatCredit.ToString()));
                    textRange77777777777create.CharacterFormat.FontName = "Times New Roman";
                    textRange77777777777create.CharacterFormat.FontSize = 9f;
                    textRange77777777777create.CharacterFormat.Bold = true;
                    textRange77777777777create.OwnerParagraph.ParagraphFormat.HorizontalAlignment = Syncfusion.DocIO.DLS.HorizontalAlignment.Right;

                    // The serial number and the row index move forward together, so row x always
                    // holds item number i, which sits 5 rows above it. For example, item 1 is in
                    // row 6.
                    i++;
                    x++;
                }
                
                // The totals are computed again from the whole list, not from the table cells, so
                // they match the data even if cell text was left blank. An empty list sums to 0,
                // and each bookmark then receives "0".
                nav.MoveToBookmark("TotValue");
                nav.InsertText(tempobj.Sum(s => s.Value).ToString());
                nav.MoveToBookmark("TotED");
                nav.InsertText(tempobj.Sum(s => s.ExciseDuties).ToString());
                nav.MoveToBookmark("TotSAD");
                nav.InsertText(tempobj.Sum(s => s.SpecialAdditionalDuties).ToString());
                nav.MoveToBookmark("TotAvailableCenvat");
                nav.InsertText(tempobj.Sum(s => s.TotEligibleCenvatCredit).ToString());
                nav.MoveToBookmark("TotAvailedCenvat");
                nav.InsertText(tempobj.Sum(s => s.TotAvailedCenvatCredit).ToString());
                nav.MoveToBookmark("TotUnavailedCenvat");
                nav.InsertText(tempobj.Sum(s => s.TotUnavailedCenvatCredit).ToString());


                // The second list follows the same pattern. It fills a different table and the
                // same navigator is reused for its bookmarks.
                var tempobj1 = DataSource.UnavailedInputTaxCredits;

                nav.MoveToBookmark("UnavailedAmt");
                // The second table is at index 13 of the first section, and its first data row is
                // at index 4. y and j play the roles that x and i play above.
                WTable tbl8 = document.Sections[0].Tables[13] as WTable;
                int y = 4;
                int j = 1;


                foreach (TRAN1.UnavailedInputTaxCredit m in tempobj1)
                {
                    // The same one-ahead rule applies here: a list of n items adds n - 1 rows and
                    // fills rows 4 to n + 3.
                    if (j < tempobj1.Count)
                        tbl8.AddRow(true, true);

                    // The columns match the first table up to the value column. Columns 6 to 9
                    // then hold the VAT paid amount and the eligible, availed and unavailed VAT
                    // amounts.
                    IWTextRange textRange88create = (tbl8[y, 0].AddParagraph().AppendText(string.IsNullOrEmpty(j.ToString()) ? "" : j.ToString()));
                    textRange88create.CharacterFormat.FontName = "Times New Roman";
                    textRange88create.CharacterFormat.FontSize = 9f;
                    textRange88create.CharacterFormat.Bold = true;
                    IWTextRange textRange8create = (tbl8[y, 1].AddParagraph().AppendText(string.IsNullOrEmpty(m.InvoiceNo) ? "" : m.InvoiceNo));
                    textRange8create.CharacterFormat.FontName = "Times New Roman";
                    textRange8create.CharacterFormat.FontSize = 9f;
                    textRange8create.CharacterFormat.Bold = true;
                    // The date is formatted exactly as in the first table, and a missing date
                    // leaves the cell blank.
                    IWTextRange textRange888create = (tbl8[y, 2].AddParagraph().AppendText(string.IsNullOrEmpty(m.InvoiceDate.ToString()) ? "" : (m.InvoiceDate == null ? null : Convert.ToDateTime(m.InvoiceDate).ToString("dd/MM/yyyy"))));
                    textRange888create.CharacterFormat.FontName = "Times New Roman";
                    textRange888create.CharacterFormat.FontSize = 9f;
                    textRange888create.CharacterFormat.Bold = true;
                    IWTextRange textRange8888create = (tbl8[y, 3].AddParagraph().AppendText(string.IsNullOrEmpty(m.SupplierRegNo) ? "" : m.SupplierRegNo));
                    textRange8888create.CharacterFormat.FontName = "Times New Roman";
                    textRange8888create.CharacterFormat.FontSize = 9f;
                    textRange8888create.CharacterFormat.Bold = true;
                    IWTextRange textRange88888create = (tbl8[y, 4].AddParagraph().AppendText(string.IsNullOrEmpty(m.RecipientRegNo) ? "" : m.RecipientRegNo));
                    textRange88888create.CharacterFormat.FontName = "Times New Roman";
                    textRange88888create.CharacterFormat.FontSize = 9f;
                    textRange88888create.CharacterFormat.Bold = true;
                    IWTextRange textRange888888create = (tbl8[y, 5].AddParagraph().AppendText(string.IsNullOrEmpty(m.Value.ToString()) ? "" : m.Value.ToString()));
                    textRange888888create.CharacterFormat.FontName = "Times New Roman";
                    textRange888888create.CharacterFormat.FontSize = 9f;
                    textRange888888create.CharacterFormat.Bold = true;
                    textRange888888create.OwnerParagraph.ParagraphFormat.HorizontalAlignment = Syncfusion.DocIO.DLS.HorizontalAlignment.Right;
                    // The VAT amount columns are right-aligned like the value column, using the
                    // owner paragraph's format.
                    IWTextRange textRange8888888create = (tbl8[y, 6].AddParagraph().AppendText(string.IsNullOrEmpty(m.VATPaid.ToString()) ? "" : m.VATPaid.ToString()));
                    textRange8888888create.CharacterFormat.FontName = "Times New Roman";
                    textRange8888888create.CharacterFormat.FontSize = 9f;
                    textRange8888888create.CharacterFormat.Bold = true;
                    textRange8888888create.OwnerParagraph.ParagraphFormat.HorizontalAlignment = Syncfusion.DocIO.DLS.HorizontalAlignment.Right;
                    IWTextRange textRange88888888create = (tbl8[y, 7].AddParagraph().AppendText(string.IsNullOrEmpty(m.TotEligibleVAT.ToString()) ? "" : m.TotEligibleVAT.ToString()));
                    textRange88888888create.CharacterFormat.FontName = "Times New Roman";
                    textRange88888888create.CharacterFormat.FontSize = 9f;
                    textRange88888888create.CharacterFormat.Bold = true;
                    textRange88888888create.OwnerParagraph.ParagraphFormat.HorizontalAlignment = Syncfusion.DocIO.DLS.HorizontalAlignment.Right;
                    IWTextRange textRange888888888create = (tbl8[y, 8].AddParagraph().AppendText(string.IsNullOrEmpty(m.TotAvailedVAT.ToString()) ? "" : m.TotAvailedVAT.ToString()));
                    textRange888888888create.CharacterFormat.FontName = "Times New Roman";
                    textRange888888888create.CharacterFormat.FontSize = 9f;
                    textRange888888888create.CharacterFormat.Bold = true;
                    textRange888888888create.OwnerParagraph.ParagraphFormat.HorizontalAlignment = Syncfusion.DocIO.DLS.HorizontalAlignment.Right;
                    IWTextRange textRange8888888888create = (tbl8[y, 9].AddParagraph().AppendText(string.IsNullOrEmpty(m.TotUnavailedVAT.ToString()) ? "" : m.TotUnavailedVAT.ToString()));
                    textRange8888888888create.CharacterFormat.FontName = "Times New Roman";
                    textRange8888888888create.CharacterFormat.FontSize = 9f;
                    textRange8888888888create.CharacterFormat.Bold = true;
                    textRange8888888888create.OwnerParagraph.ParagraphFormat.HorizontalAlignment = Syncfusion.DocIO.DLS.HorizontalAlignment.Right;

                    // Advancing both counters keeps row y five rows above? No, item j sits in row
                    // j + 3; for example, item 1 is in row 4.
                    j++;
                    y++;
                }


                // The five totals for the second table are written to their own bookmarks in
                // column order. Each one is summed from the list, so an empty list writes "0" to
                // every bookmark.
                nav.MoveToBookmark("bTotValue");
                nav.InsertText(tempobj1.Sum(p => p.Value).ToString());
                nav.MoveToBookmark("bTotVatPaid");
                nav.InsertText(tempobj1.Sum(p => p.VATPaid).ToString());
                nav.MoveToBookmark("TotEligibleVAT");
                nav.InsertText(tempobj1.Sum(p => p.TotEligibleVAT).ToString());
                nav.MoveToBookmark("TotAvailedVAT");
                nav.InsertText(tempobj1.Sum(p => p.TotAvailedVAT).ToString());
                nav.MoveToBookmark("TotUnavat");
                nav.InsertText(tempobj1.Sum(p => p.TotUnavailedVAT).ToString());
            }
            catch (Exception ex)
            {
                // The exception is logged along with the progress panel and is not rethrown. The
                // caller carries on with a document that may be only partly filled.
                Logger.DBError(ex, this.ProgressPanel);
            }
        }

    }
}
