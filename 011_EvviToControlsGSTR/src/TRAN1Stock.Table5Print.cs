/*
 * Fills a Word template already loaded into the shared document field with TRAN-1 data from
 * DataSource, using Syncfusion DocIO. PopulateTab5 fills five fixed tables in section 0, in this
 * order: CENVAT credit rows, then C-Form, F-Form and H/I-Form statutory rows, then tax credit
 * rows. It then writes the totals into named bookmarks. Tables are found by their position in the
 * section and bookmarks by name, so reordering the template's tables or renaming its bookmarks
 * moves or breaks the output. The document must be opened before this runs, and saving or
 * converting it is left to the caller.
 */
using Syncfusion.DocIO.DLS;
using Syncfusion.DocToPDFConverter;
using System.Linq;
using System.Windows.Input;
using System.Windows.Shapes;
using EvviTo.Controls.Common;
using EvviTo.Core;
using Path = System.IO.Path;
using System;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using EvviTo.API;
using System.IO;
using System.Security.AccessControl;
using System.Windows.Threading;

namespace EvviTo.Controls.GSTR
{
	public partial class TRAN1Stock : ApiUCBase
    {
        #region Populate Tab5
        /// <summary>
        /// Writes every cell as a new bold 9 pt Times New Roman paragraph, with numeric columns
        /// right-aligned. Each table block keeps its own serial counter starting at 1 and its own
        /// row cursor starting at the template's first data row, and both move forward together for
        /// each item written. Only the three statutory blocks keep running totals in local doubles;
        /// the CENVAT totals come from LINQ sums and the tax credit table gets no totals.
        /// </summary>
        private void PopulateTab5()
        {
            // Any exception, such as an index outside the template's tables or rows or a null
            // collection, ends the fill early. Cells already written stay in the document, so the
            // result can be partly filled.
            try
            {
                // Running totals for the C-Form table, summed only over rows whose form type
                // matches. They stay 0 when none match, so the bookmarks then show "0".
                double statutoryDetailCFormAmtTot = 0;
                double statutoryDetailCFormVATRateTot = 0;

                // Same running totals for the F-Form table, filled in its own pass over the
                // statutory details.
                double statutoryDetailFFormAmtTot = 0;
                double statutoryDetailFFormVATRateTot = 0;

                // Same running totals for the H/I-Form table, filled in the third pass over the
                // statutory details.
                double statutoryDetailHIFormAmtTot = 0;
                double statutoryDetailHIFormVATRateTot = 0;

                // One navigator serves every bookmark in this method. Each MoveToBookmark only
                // repositions it, and only the InsertText calls write at that position.
                BookmarksNavigator bookmarksNavigator = new BookmarksNavigator(document);
                // Taken by reference from DataSource and only read here. The Count read inside the
                // loop assumes the collection does not change while the document is filled.
                ObservableCollection<EvviTo.Core.TRAN1.CenvatCredit> tempcenvatcredit = DataSource.CenvatCredits;


                // The cells of this table are reached by table index, not through this bookmark,
                // so the move does not change where rows are written.
                bookmarksNavigator.MoveToBookmark("CenvatAmount");
                // The index is zero-based within section 0, so this is the third table in the
                // template.
                IWTable tableCenvatCredit = document.Sections[0].Tables[2];
                // Row index 4 is where the first CENVAT item is written. This depends on the
                // template's header layout and on that row already existing.
                int rowCenvatCredit = 4;
                var countsCenvatCredit = 1;
                // Each item fills one row, and serial numbers start at 1 in item order. With no
                // items the loop does nothing, and the template's empty row and the zero totals
                // remain.
                foreach (EvviTo.Core.TRAN1.CenvatCredit item in tempcenvatcredit)
                {
                    // Appends a row only while more items follow the current one, so N items add
                    // N-1 rows. For example, with 3 items, rows are added on counts 1 and 2 but
                    // not 3, and rows 4, 5 and 6 are filled. DocIO's AddRow(true, true) appends at
                    // the end and copies the last row's format and cells.
                    if (countsCenvatCredit < tempcenvatcredit.Count)
                    {
                        tableCenvatCredit.AddRow(true, true);
                    }
                    // AddParagraph adds a new paragraph to the cell rather than replacing its
                    // text, so any text the template already holds in the cell stays above the new
                    // value.
                    IWTextRange rangeSerial = tableCenvatCredit[rowCenvatCredit, 0].AddParagraph().AppendText(String.IsNullOrEmpty(countsCenvatCredit.ToString()) ? "" : countsCenvatCredit.ToString());
                    rangeSerial.CharacterFormat.FontName = "Times New Roman";
                    rangeSerial.CharacterFormat.FontSize = 9;
                    rangeSerial.CharacterFormat.Bold = true;

                    // Null or empty strings are written as an empty paragraph, so the row keeps
                    // its shape.
                    IWTextRange rangeRegistrationNumber = tableCenvatCredit[rowCenvatCredit, 1].AddParagraph().AppendText(String.IsNullOrEmpty(item.RegistrationNo) ? "" : item.RegistrationNo);
                    rangeRegistrationNumber.CharacterFormat.FontName = "Times New Roman";
                    rangeRegistrationNumber.CharacterFormat.FontSize = 9;
                    rangeRegistrationNumber.CharacterFormat.Bold = true;

                    IWTextRange rangePeriod = tableCenvatCredit[rowCenvatCredit, 2].AddParagraph().AppendText(String.IsNullOrEmpty(item.TaxPeriod) ? "" : item.TaxPeriod);
                    rangePeriod.CharacterFormat.FontName = "Times New Roman";
                    rangePeriod.CharacterFormat.FontSize = 9;
                    rangePeriod.CharacterFormat.Bold = true;

                    // The date is formatted day/month/year. When FilingDate is null, the ?. gives
                    // null, IsNullOrEmpty is true, and an empty cell is written.
                    IWTextRange rangeFillingdate = tableCenvatCredit[rowCenvatCredit, 3].AddParagraph().AppendText(String.IsNullOrEmpty(item.FilingDate?.ToString("dd/MM/yyyy")) ? "" : item.FilingDate?.ToString("dd/MM/yyyy"));
                    rangeFillingdate.CharacterFormat.FontName = "Times New Roman";
                    rangeFillingdate.CharacterFormat.FontSize = 9;
                    rangeFillingdate.CharacterFormat.Bold = true;

                    // Numbers use their current-culture ToString with no fixed decimal places, so
                    // a value of 1500.5 shows as "1500.5" rather than a padded amount.
                    IWTextRange rangeballance = tableCenvatCredit[rowCenvatCredit, 4].AddParagraph().AppendText(String.IsNullOrEmpty(item.Balance.ToString()) ? "" : item.Balance.ToString());
                    rangeballance.CharacterFormat.FontName = "Times New Roman";
                    rangeballance.CharacterFormat.FontSize = 9;
                    rangeballance.CharacterFormat.Bold = true;
                    // Amount columns are right-aligned through the paragraph that owns the text
                    // range, so they line up with the total under them.
                    rangeballance.OwnerParagraph.ParagraphFormat.HorizontalAlignment = Syncfusion.DocIO.DLS.HorizontalAlignment.Right;

                    IWTextRange rangeCreditAtBeg = tableCenvatCredit[rowCenvatCredit, 5].AddParagraph().AppendText(String.IsNullOrEmpty(item.ITCCenvatCredit.ToString()) ? "" : item.ITCCenvatCredit.ToString());
                    rangeCreditAtBeg.CharacterFormat.FontName = "Times New Roman";
                    rangeCreditAtBeg.CharacterFormat.FontSize = 9;
                    rangeCreditAtBeg.CharacterFormat.Bold = true;
                    rangeCreditAtBeg.OwnerParagraph.ParagraphFormat.HorizontalAlignment = Syncfusion.DocIO.DLS.HorizontalAlignment.Right;

                    // The serial and the row cursor advance together, so serial k always sits on
                    // row 3 + k of this table.
                    countsCenvatCredit++;
                    rowCenvatCredit++;

                }

                // The totals are recomputed with LINQ over the whole collection rather than
                // accumulated in the loop. An empty collection gives 0.
                bookmarksNavigator.MoveToBookmark("BalTot");
                bookmarksNavigator.InsertText(tempcenvatcredit.Sum(s => s.Balance).ToString());

                bookmarksNavigator.MoveToBookmark("CreditTot");
                bookmarksNavigator.InsertText(tempcenvatcredit.Sum(s => s.ITCCenvatCredit).ToString());

                // The same collection is scanned three times, once per form type, and an item
                // whose type contains more than one of the searched texts appears in each matching
                // table.
                var tempstatutoryDetails = DataSource.StatutoryDetails;
                bookmarksNavigator.MoveToBookmark("StatutoryDetailCForm");
                // The fifth table of section 0, filled only with C-Form rows.
                IWTable tableSDCForm = document.Sections[0].Tables[4];
                // Rows are written from index 3 onward in this table.
                int rowSDCForm = 3;
                var countsSDCForm = 1;
                // Items that fail the form check are skipped without using a serial or a row, so
                // the numbering stays continuous. For example, with types C, F, C, the C-Form
                // serials are 1 and 2.
                foreach (EvviTo.Core.TRAN1.StatutoryDetail item in tempstatutoryDetails)
                {
                    // A null item or a null CSTFormType counts as no match through the ?. chain
                    // and ?? false. The match is a case-sensitive substring test, so any type text
                    // containing "C-Form" qualifies.
                    if (item?.CSTFormType?.Contains("C-Form") ?? false)
                    {
                        // Unlike the CENVAT table, a row is appended for every matching item
                        // before its cells are written, so N matches add N rows.
                        tableSDCForm.AddRow(true, true);
                        IWTextRange rangeSerial = tableSDCForm[rowSDCForm, 0].AddParagraph().AppendText(String.IsNullOrEmpty(countsSDCForm.ToString()) ? "" : countsSDCForm.ToString());
                        rangeSerial.CharacterFormat.FontName = "Times New Roman";
                        rangeSerial.CharacterFormat.FontSize = 9;
                        rangeSerial.CharacterFormat.Bold = true;

                        IWTextRange rangeRegistrationNumber = tableSDCForm[rowSDCForm, 1].AddParagraph().AppendText(String.IsNullOrEmpty(item.TIN) ? "" : item.TIN);
                        rangeRegistrationNumber.CharacterFormat.FontName = "Times New Roman";
                        rangeRegistrationNumber.CharacterFormat.FontSize = 9;
                        rangeRegistrationNumber.CharacterFormat.Bold = true;

                        IWTextRange rangeIssuersName = tableSDCForm[rowSDCForm, 2].AddParagraph().AppendText(String.IsNullOrEmpty(item.IssuerName) ? "" : item.IssuerName);
                        rangeIssuersName.CharacterFormat.FontName = "Times New Roman";
                        rangeIssuersName.CharacterFormat.FontSize = 9;
                        rangeIssuersName.CharacterFormat.Bold = true;

                        IWTextRange rangeFormSerialNo = tableSDCForm[rowSDCForm, 3].AddParagraph().AppendText(String.IsNullOrEmpty(item.FormSerialNo) ? "" : item.FormSerialNo);
                        rangeFormSerialNo.CharacterFormat.FontName = "Times New Roman";
                        rangeFormSerialNo.CharacterFormat.FontSize = 9;
                        rangeFormSerialNo.CharacterFormat.Bold = true;

                        IWTextRange rangeAmount = tableSDCForm[rowSDCForm, 4].AddParagraph().AppendText(String.IsNullOrEmpty(item.Amount.ToString()) ? "" : item.Amount.ToString());
                        rangeAmount.CharacterFormat.FontName = "Times New Roman";
                        rangeAmount.CharacterFormat.FontSize = 9;
                        rangeAmount.CharacterFormat.Bold = true;
                        rangeAmount.OwnerParagraph.ParagraphFormat.HorizontalAlignment = Syncfusion.DocIO.DLS.HorizontalAlignment.Right;

                        IWTextRange rangeVATRate = tableSDCForm[rowSDCForm, 5].AddParagraph().AppendText(String.IsNullOrEmpty(item.VATRate.ToString()) ? "" : item.VATRate.ToString());
                        rangeVATRate.CharacterFormat.FontName = "Times New Roman";
                        rangeVATRate.CharacterFormat.FontSize = 9;
                        rangeVATRate.CharacterFormat.Bold = true;
                        rangeVATRate.OwnerParagraph.ParagraphFormat.HorizontalAlignment = Syncfusion.DocIO.DLS.HorizontalAlignment.Right;

                        countsSDCForm++;
                        rowSDCForm++;

                        statutoryDetailCFormAmtTot += Convert.ToDouble(item.Amount);
                        statutoryDetailCFormVATRateTot += Convert.ToDouble(item.VATRate);
                    }
                    
                }
                // The totals are written only after all C-Form rows are done, and as plain double
                // text: for example, 1000 and 250.5 give "1250.5".
                bookmarksNavigator.MoveToBookmark("StatutoryDetailCFormAmtTot");
                bookmarksNavigator.InsertText(statutoryDetailCFormAmtTot.ToString());

                bookmarksNavigator.MoveToBookmark("StatutoryDetailCFormVATRateTot");
                bookmarksNavigator.InsertText(statutoryDetailCFormVATRateTot.ToString());

                // This bookmark move is followed by no InsertText, so the next write depends only
                // on the later moves.
                bookmarksNavigator.MoveToBookmark("StatutoryDetailFForm");
                // The seventh table of section 0, filled only with F-Form rows.
                IWTable tableSDFForm = document.Sections[0].Tables[6];
                // F-Form rows start at index 2, one lower than the C-Form table, which matches a
                // shorter header in that template table.
                int rowStaSDFForm = 2;
                var countsSDFForm = 1;
                foreach (EvviTo.Core.TRAN1.StatutoryDetail item in tempstatutoryDetails)
                {
                    // Same null-safe, case-sensitive substring match as the C-Form pass, against
                    // "F-Form".
                    if (item?.CSTFormType?.Contains("F-Form") ?? false)
                    {
                        tableSDFForm.AddRow(true, true);
                        IWTextRange rangeSerial = tableSDFForm[rowStaSDFForm, 0].AddParagraph().AppendText(String.IsNullOrEmpty(countsSDFForm.ToString()) ? "" : countsSDFForm.ToString());
                        rangeSerial.CharacterFormat.FontName = "Times New Roman";
                        rangeSerial.CharacterFormat.FontSize = 9;
                        rangeSerial.CharacterFormat.Bold = true;

                        IWTextRange rangeRegistrationNumber = tableSDFForm[rowStaSDFForm, 1].AddParagraph().AppendText(String.IsNullOrEmpty(item.TIN) ? "" : item.TIN);
                        rangeRegistrationNumber.CharacterFormat.FontName = "Times New Roman";
                        rangeRegistrationNumber.CharacterFormat.FontSize = 9;
                        rangeRegistrationNumber.CharacterFormat.Bold = true;

                        IWTextRange rangeIssuersName = tableSDFForm[rowStaSDFForm, 2].AddParagraph().AppendText(String.IsNullOrEmpty(item.IssuerName) ? "" : item.IssuerName);
                        rangeIssuersName.CharacterFormat.FontName = "Times New Roman";
                        rangeIssuersName.CharacterFormat.FontSize = 9;
                        rangeIssuersName.CharacterFormat.Bold = true;

                        IWTextRange rangeFormSerialNo = tableSDFForm[rowStaSDFForm, 3].AddParagraph().AppendText(String.IsNullOrEmpty(item.FormSerialNo) ? "" : item.FormSerialNo);
                        rangeFormSerialNo.CharacterFormat.FontName = "Times New Roman";
                        rangeFormSerialNo.CharacterFormat.FontSize = 9;
                        rangeFormSerialNo.CharacterFormat.Bold = true;

                        IWTextRange rangeAmount = tableSDFForm[rowStaSDFForm, 4].AddParagraph().AppendText(String.IsNullOrEmpty(item.Amount.ToString()) ? "" : item.Amount.ToString());
                        rangeAmount.CharacterFormat.FontName = "Times New Roman";
                        rangeAmount.CharacterFormat.FontSize = 9;
                        rangeAmount.CharacterFormat.Bold = true;
                        rangeAmount.OwnerParagraph.ParagraphFormat.HorizontalAlignment = Syncfusion.DocIO.DLS.HorizontalAlignment.Right;

                        IWTextRange rangeVATRate = tableSDFForm[rowStaSDFForm, 5].AddParagraph().AppendText(String.IsNullOrEmpty(item.VATRate.ToString()) ? "" : item.VATRate.ToString());
                        rangeVATRate.CharacterFormat.FontName = "Times New Roman";
                        rangeVATRate.CharacterFormat.FontSize = 9;
                        rangeVATRate.CharacterFormat.Bold = true;
                        rangeVATRate.OwnerParagraph.ParagraphFormat.HorizontalAlignment = Syncfusion.DocIO.DLS.HorizontalAlignment.Right;

                        countsSDFForm++;
                        rowStaSDFForm++;

                        statutoryDetailFFormAmtTot += Convert.ToDouble(item.Amount);
                        statutoryDetailFFormVATRateTot += Convert.ToDouble(item.VATRate);

                    }

                }
                // The F-Form totals go into their own pair of bookmarks, and with no matches both
                // read "0".
                bookmarksNavigator.MoveToBookmark("FFormTotAmt");
                bookmarksNavigator.InsertText(statutoryDetailFFormAmtTot.ToString());
                bookmarksNavigator.MoveToBookmark("FFormTotVatRate");
                bookmarksNavigator.InsertText(statutoryDetailFFormVATRateTot.ToString());

                // As with the F-Form table, the cells below are reached by table index.
                bookmarksNavigator.MoveToBookmark("StatutoryDetailHIForm");
                // The ninth table of section 0, filled only with H/I-Form rows.
                IWTable tableSDHIForm = document.Sections[0].Tables[8];
                int rowStaSDHIForm = 2;
                var countsSDHIForm = 1;
                foreach (EvviTo.Core.TRAN1.StatutoryDetail item in tempstatutoryDetails)
                {
                    // The match text includes the slash, so the form type must contain "H/I-Form"
                    // exactly to be placed here.
                    if (item?.CSTFormType?.Contains("H/I-Form") ?? false)
                    {
                        tableSDHIForm.AddRow(true, true);
                        IWTextRange rangeSerial = tableSDHIForm[rowStaSDHIForm, 0].AddParagraph().AppendText(String.IsNullOrEmpty(countsSDHIForm.ToString()) ? "" : countsSDHIForm.ToString());
                        rangeSerial.CharacterFormat.FontName = "Times New Roman";
                        rangeSerial.CharacterFormat.FontSize = 9;
                        rangeSerial.CharacterFormat.Bold = true;

                        IWTextRange rangeRegistrationNumber = tableSDHIForm[rowStaSDHIForm, 1].AddParagraph().AppendText(String.IsNullOrEmpty(item.TIN) ? "" : item.TIN);
                        rangeRegistrationNumber.CharacterFormat.FontName = "Times New Roman";
                        rangeRegistrationNumber.CharacterFormat.FontSize = 9;
                        rangeRegistrationNumber.CharacterFormat.Bold = true;

                        IWTextRange rangeIssuersName = tableSDHIForm[rowStaSDHIForm, 2].AddParagraph().AppendText(String.IsNullOrEmpty(item.IssuerName) ? "" : item.IssuerName);
                        rangeIssuersName.CharacterFormat.FontName = "Times New Roman";
                        rangeIssuersName.CharacterFormat.FontSize = 9;
                        rangeIssuersName.CharacterFormat.Bold = true;

                        IWTextRange rangeFormSerialNo = tableSDHIForm[rowStaSDHIForm, 3].AddParagraph().AppendText(String.IsNullOrEmpty(item.FormSerialNo) ? "" : item.FormSerialNo);
                        rangeFormSerialNo.CharacterFormat.FontName = "Times New Roman";
                        rangeFormSerialNo.CharacterFormat.FontSize = 9;
                        rangeFormSerialNo.CharacterFormat.Bold = true;

                        IWTextRange rangeAmount = tableSDHIForm[rowStaSDHIForm, 4].AddParagraph().AppendText(String.IsNullOrEmpty(item.Amount.ToString()) ? "" : item.Amount.ToString());
                        rangeAmount.CharacterFormat.FontName = "Times New Roman";
                        rangeAmount.CharacterFormat.FontSize = 9;
                        rangeAmount.CharacterFormat.Bold = true;
                        rangeAmount.OwnerParagraph.ParagraphFormat.HorizontalAlignment = Syncfusion.DocIO.DLS.HorizontalAlignment.Right;

                        IWTextRange rangeVATRate = tableSDHIForm[rowStaSDHIForm, 5].AddParagraph().AppendText(String.IsNullOrEmpty(item.VATRate.ToString()) ? "" : item.VATRate.ToString());
                        rangeVATRate.CharacterFormat.FontName = "Times New Roman";
                        rangeVATRate.CharacterFormat.FontSize = 9;
                        rangeVATRate.CharacterFormat.Bold = true;
                        rangeVATRate.OwnerParagraph.ParagraphFormat.HorizontalAlignment = Syncfusion.DocIO.DLS.HorizontalAlignment.Right;

                        countsSDHIForm++;
                        rowStaSDHIForm++;
                        // The H/I-Form totals are accumulated after the row cursor moves, which
                        // changes nothing because they use only the item's values.
                        statutoryDetailHIFormAmtTot += Convert.ToDouble(item.Amount);
                        statutoryDetailHIFormVATRateTot += Convert.ToDouble(item.VATRate);

                    }
                }
                // These are the last totals written; the tax credit table below gets no totals.
                bookmarksNavigator.MoveToBookmark("HIFormTotAmt");
                bookmarksNavigator.InsertText(statutoryDetailHIFormAmtTot.ToString());
                bookmarksNavigator.MoveToBookmark("HIFormTotVatRate");
                bookmarksNavigator.InsertText(statutoryDetailHIFormVATRateTot.ToString());

                // Tax credit rows come from a separate collection, and each item fills one row of
                // eleven columns.
                ObservableCollection<EvviTo.Core.TRAN1.TaxCredit> temptaxcredit = DataSource.TaxCredits;
                bookmarksNavigator.MoveToBookmark("TaxCredit");
                // The eleventh table of section 0.
                IWTable tableTaxCredit = document.Sections[0].Tables[10];
                // Like the CENVAT table, data rows start at index 4 and the first item fills a row
                // the template must already hold.
                int rowTaxCredit = 4;
                var countsTaxCredit = 1;
                foreach (EvviTo.Core.TRAN1.TaxCredit item in temptaxcredit)
                {

                    // The same N-1 rule as the CENVAT loop: for example, 2 items add 1 row and
                    // fill rows 4 and 5.
                    if (countsTaxCredit < temptaxcredit.Count)
                    {
                        tableTaxCredit.AddRow(true, true);
                    }
                    // Column 0 holds the running serial and column 1 the registration number.
                    // Columns 2 to 10 are all numeric and right-aligned.
                    IWTextRange rangeSerial = tableTaxCredit[rowTaxCredit, 0].AddParagraph().AppendText(String.IsNullOrEmpty(countsTaxCredit.ToString()) ? "" : countsTaxCredit.ToString());
                    rangeSerial.CharacterFormat.FontName = "Times New Roman";
                    rangeSerial.CharacterFormat.FontSize = 9;
                    rangeSerial.CharacterFormat.Bold = true;

                    IWTextRange rangeRegistrationNumber = tableTaxCredit[rowTaxCredit, 1].AddParagraph().AppendText(String.IsNullOrEmpty(item.RegistrationNo) ? "" : item.RegistrationNo);
                    rangeRegistrationNumber.CharacterFormat.FontName = "Times New Roman";
                    rangeRegistrationNumber.CharacterFormat.FontSize = 9;
                    rangeRegistrationNumber.CharacterFormat.Bold = true;

                    // Each numeric column below writes its value's ToString text with the same
                    // bold 9 pt right-aligned format; only the source property and the column
                    // index change.
                    IWTextRange rangeVATBal = tableTaxCredit[rowTaxCredit, 2].AddParagraph().AppendText(String.IsNullOrEmpty(item.VATBalance.ToString()) ? "" : item.VATBalance.ToString());
                    rangeVATBal.CharacterFormat.FontName = "Times New Roman";
                    rangeVATBal.CharacterFormat.FontSize = 9;
                    rangeVATBal.CharacterFormat.Bold = true;
                    rangeVATBal.OwnerParagraph.ParagraphFormat.HorizontalAlignment = Syncfusion.DocIO.DLS.HorizontalAlignment.Right;

                    IWTextRange rangeCFormPendingOver = tableTaxCredit[rowTaxCredit, 3].AddParagraph().AppendText(String.IsNullOrEmpty(item.CFormPendingTurnOver.ToString()) ? "" : item.CFormPendingTurnOver.ToString());
                    rangeCFormPendingOver.CharacterFormat.FontName = "Times New Roman";
                    rangeCFormPendingOver.CharacterFormat.FontSize = 9;
                    rangeCFormPendingOver.CharacterFormat.Bold = true;
                    rangeCFormPendingOver.OwnerParagraph.ParagraphFormat.HorizontalAlignment = Syncfusion.DocIO.DLS.HorizontalAlignment.Right;

                    IWTextRange rangeCFormDifference = tableTaxCredit[rowTaxCredit, 4].AddParagraph().AppendText(String.IsNullOrEmpty(item.CFormDifference.ToString()) ? "" : item.CFormDifference.ToString());
                    rangeCFormDifference.CharacterFormat.FontName = "Times New Roman";
                    rangeCFormDifference.CharacterFormat.FontSize = 9;
                    rangeCFormDifference.CharacterFormat.Bold = true;
                    rangeCFormDifference.OwnerParagraph.ParagraphFormat.HorizontalAlignment = Syncfusion.DocIO.DLS.HorizontalAlignment.Right;

                    IWTextRange rangeFFormPendingOver = tableTaxCredit[rowTaxCredit, 5].AddParagraph().AppendText(String.IsNullOrEmpty(item.FFormPendingTurnOver.ToString()) ? "" : item.FFormPendingTurnOver.ToString());
                    rangeFFormPendingOver.CharacterFormat.FontName = "Times New Roman";
                    rangeFFormPendingOver.CharacterFormat.FontSize = 9;
                    rangeFFormPendingOver.CharacterFormat.Bold = true;
                    rangeFFormPendingOver.OwnerParagraph.ParagraphFormat.HorizontalAlignment = Syncfusion.DocIO.DLS.HorizontalAlignment.Right;

                    IWTextRange rangeFFormTaxPayable = tableTaxCredit[rowTaxCredit, 6].AddParagraph().AppendText(String.IsNullOrEmpty(item.FFormTaxPayable.ToString()) ? "" : item.FFormTaxPayable.ToString());
                    rangeFFormTaxPayable.CharacterFormat.FontName = "Times New Roman";
                    rangeFFormTaxPayable.CharacterFormat.FontSize = 9;
                    rangeFFormTaxPayable.CharacterFormat.Bold = true;
                    rangeFFormTaxPayable.OwnerParagraph.ParagraphFormat.HorizontalAlignment = Syncfusion.DocIO.DLS.HorizontalAlignment.Right;

                    IWTextRange rangeITCReversal = tableTaxCredit[rowTaxCredit, 7].AddParagraph().AppendText(String.IsNullOrEmpty(item.ITCReversal.ToString()) ? "" : item.ITCReversal.ToString());
                    rangeITCReversal.CharacterFormat.FontName = "Times New Roman";
                    rangeITCReversal.CharacterFormat.FontSize = 9;
                    rangeITCReversal.CharacterFormat.Bold = true;
                    rangeITCReversal.OwnerParagraph.ParagraphFormat.HorizontalAlignment = Syncfusion.DocIO.DLS.HorizontalAlignment.Right;

                    IWTextRange rangeHFormPendingOver = tableTaxCredit[rowTaxCredit, 8].AddParagraph().AppendText(String.IsNullOrEmpty(item.HFormPendingTurnOver.ToString()) ? "" : item.HFormPendingTurnOver.ToString());
                    rangeHFormPendingOver.CharacterFormat.FontName = "Times New Roman";
                    rangeHFormPendingOver.CharacterFormat.FontSize = 9;
                    rangeHFormPendingOver.CharacterFormat.Bold = true;
                    rangeHFormPendingOver.OwnerParagraph.ParagraphFormat.HorizontalAlignment = Syncfusion.DocIO.DLS.HorizontalAlignment.Right;

                    IWTextRange rangeHFormTaxPayable = tableTaxCredit[rowTaxCredit, 9].AddParagraph().AppendText(String.IsNullOrEmpty(item.HFormTaxPayable.ToString()) ? "" : item.HFormTaxPayable.ToString());
                    rangeHFormTaxPayable.CharacterFormat.FontName = "Times New Roman";
                    rangeHFormTaxPayable.CharacterFormat.FontSize = 9;
                    rangeHFormTaxPayable.CharacterFormat.Bold = true;
                    rangeHFormTaxPayable.OwnerParagraph.ParagraphFormat.HorizontalAlignment = Syncfusion.DocIO.DLS.HorizontalAlignment.Right;

                    // Column 10 is the last column written, so the template table must have at
                    // least eleven cells in each data row.
                    IWTextRange rangeITCTransition = tableTaxCredit[rowTaxCredit, 10].AddParagraph().AppendText(String.IsNullOrEmpty(item.ITCTransition.ToString()) ? "" : item.ITCTransition.ToString());
                    rangeITCTransition.CharacterFormat.FontName = "Times New Roman";
                    rangeITCTransition.CharacterFormat.FontSize = 9;
                    rangeITCTransition.CharacterFormat.Bold = true;
                    rangeITCTransition.OwnerParagraph.ParagraphFormat.HorizontalAlignment = Syncfusion.DocIO.DLS.HorizontalAlignment.Right;

                    // Both counters advance only after all eleven cells of the current row are
                    // written.
                    countsTaxCredit++;
                    rowTaxCredit++;

                }


            }
            catch (Exception ex)
            {
                // The error is passed to the logger together with ProgressPanel, and the method
                // then returns normally. Callers get no exception and may save a partly filled
                // document.
                Logger.DBError(ex, ProgressPanel);
            }
        }
		#endregion
	}
}
