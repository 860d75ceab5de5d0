/*
 * Fills a Word template for the GSTR-9 annual return and then either saves it as a .docx file or
 * turns it into a PDF preview. The control's own state feeds the document: header strings such as
 * FY, GSTIN and TaxPayerName, one object per form table (Table4_ through Table16_), and DataSource
 * for the HSN lists and liability rows. The work runs in a fixed order. A licence check comes
 * first, then the busy flag is set, then the scalar values are written at named bookmarks. After
 * that, two template tables grow row by row for the HSN summaries, the Table 19 figures go in, and
 * the output branch runs. Every value is written into the in-memory WordDocument, so the template
 * file on disk is only read. The PDF branch can also hand the file to any subscriber of
 * SendWhatsApp as base64 text.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using EvviTo.Core;
using EvviTo.Controls;
using System.Data;
using Newtonsoft.Json;
using EvviTo.API;
using Syncfusion.UI.Xaml.Grid;
using System.IO.Compression;
using System.Globalization;
using Syncfusion.DocIO;
using Syncfusion.DocIO.DLS;
using Syncfusion.DocToPDFConverter;
using Syncfusion.Pdf;
using Syncfusion.Windows.Shared;
using System.Windows.Forms;
using System.Net.Http;
using Microsoft.Win32;
using MessageBox = System.Windows.MessageBox;
using SaveFileDialog = System.Windows.Forms.SaveFileDialog;
using HorizontalAlignment = Syncfusion.DocIO.DLS.HorizontalAlignment;

namespace EvviTo.Controls.GSTR
{
    public partial class GSTR9Upload : ApiUCBase
    {
        /// <summary>
        /// Because the method is async void, the caller cannot await it, and it returns at the
        /// first await. Everything after that point runs later as a continuation. ExportToWord
        /// defaults to false, which selects the PDF preview. Passing true selects the Word save
        /// dialog instead. The method writes only ProgressPanel's inProgress and apiLastAction
        /// members, and it may raise SendWhatsApp. Every other member it touches is only read.
        /// </summary>
        private async void PreviewPrintForm(bool ExportToWord = false)
        {
            // A single try block covers the licence check, the database queries, all bookmark
            // inserts and both outputs. An exception at any step skips every later step. For
            // example, a failure while filling Table 6 means no .docx is saved and no PDF is
            // created or opened. The catch then logs the exception, and the trailing reset clears
            // the busy flag.
            try
            {
                // Licence gate. A licensed user whose licence does not cover this FY is stopped
                // before any work starts. ProgressPanel has not been set yet at this point, so the
                // early return leaves it untouched.
                if ((GstSession?.AlreadyLicenseUser ?? false) && !LicenseVersion)
                {
                    // FY fills the {0} placeholder exactly as the property holds it, with no
                    // parsing or reformatting. The message box blocks the method until the user
                    // closes it, so the return below runs only after that.
                    MessageBox.Show(string.Format("Your Renewal is due for F.Y.{0}. Contact Sample Software Support Desk - 000-0000000", FY));
                    return;
                }
                // The busy indicator is cleared again at the end of the method on every path that
                // gets past the licence gate, including the catch.
                ProgressPanel.inProgress = true;
                // The gstr9 lookup matches on client, filing period and view mode. Only its GSTIN
                // is used, and that happens in the next lines.
                var gstr9 = DatabaseContext.dbGstr9.FirstOrDefault(s => s.ClientId == TaxPayerID && s.FilingPeriod == FilingPeriod && s.ViewMode == ViewMode);
                // The path has no drive or leading slash, so it is resolved against the process's
                // current directory. The PDF written later goes to
                // AppDomain.CurrentDomain.BaseDirectory instead. When the two folders differ, the
                // template is looked up in one place and the output is written in another.
                string templatePath = "Templates\\GSTR9.docx";
                // The template is loaded from a path relative to the working directory. Every
                // bookmark name used below must exist in it.
                WordDocument document = new WordDocument(templatePath, FormatType.Docx);
                // The navigator keeps a single current position. Each MoveToBookmark call sets
                // that position, and the InsertText call right after it writes there. Each value
                // must therefore stay paired with the move that comes just before it. Moving an
                // InsertText away from its MoveToBookmark would put the value under a different
                // bookmark.
                BookmarksNavigator bookmarkNavigator = new BookmarksNavigator(document);
                // FY goes in as raw text. The same value is used again in both output file names
                // and in the WhatsApp message, so changing how FY is formatted changes all of
                // these together.
                bookmarkNavigator.MoveToBookmark("FY1"); bookmarkNavigator.InsertText(FY);
                // This GSTIN is read from the gstr9 record found by the query above. The output
                // file names and the WhatsApp text use the control's own GSTIN member instead, so
                // the two values come from different sources. If no record matched, gstr9 is null.
                // This line then throws a NullReferenceException, nothing further is filled in,
                // and the catch logs the error.
                bookmarkNavigator.MoveToBookmark("GSTIN"); bookmarkNavigator.InsertText(gstr9.GSTIN);
                // The legal name is inserted without an emptiness check, unlike trade name, ARN
                // and designation. TaxPayerName also appears in the WhatsApp message built near
                // the end of the method.
                bookmarkNavigator.MoveToBookmark("legalname"); bookmarkNavigator.InsertText(TaxPayerName);
                // Optional party details are inserted only when non-empty, so their bookmarks stay
                // blank rather than showing an empty string.
                bookmarkNavigator.MoveToBookmark("tradename"); if (!string.IsNullOrEmpty(TradeName)) bookmarkNavigator.InsertText(TradeName);
                // When ReturnAckNo is null or empty, the navigator still moves to the arn bookmark
                // but inserts nothing. The move on its own changes only the navigator's position,
                // so the bookmark stays as it was in the template.
                bookmarkNavigator.MoveToBookmark("arn"); if (!string.IsNullOrEmpty(ReturnAckNo)) bookmarkNavigator.InsertText(ReturnAckNo);
                // ReturnDate is written as the stored text, with no date parsing. It feeds this
                // bookmark and FormDate just below it. An empty ReturnDate therefore leaves
                // FilingPeriod blank while FormDate shows today's date.
                bookmarkNavigator.MoveToBookmark("FilingPeriod"); if (!string.IsNullOrEmpty(ReturnDate)) bookmarkNavigator.InsertText(ReturnDate);
                // The form date falls back to today, formatted dd/MM/yyyy, when no return date is
                // known. The FilingPeriod bookmark above has no such fallback and stays blank
                // instead.
                bookmarkNavigator.MoveToBookmark("FormDate"); if (!string.IsNullOrEmpty(ReturnDate))bookmarkNavigator.InsertText(ReturnDate); else bookmarkNavigator.InsertText(DateTime.Now.ToString("dd/MM/yyyy"));
                // The signatory name is taken from cboSignName.Text at the moment of the call, so
                // it reflects whatever the combo box shows, whether selected or typed. It is
                // inserted even when it is empty.
                bookmarkNavigator.MoveToBookmark("AuthPersonName"); bookmarkNavigator.InsertText(cboSignName.Text);
                // An empty or null designation leaves the bookmark blank. This follows the same
                // guard pattern as trade name and ARN.
                bookmarkNavigator.MoveToBookmark("AuthPersonDesignation"); if (!string.IsNullOrEmpty(AuthDesignation))bookmarkNavigator.InsertText(AuthDesignation);
                // The place comes from AuthCityDistrict first, then from the taxpayer's city or
                // district, and is finally left blank.
                bookmarkNavigator.MoveToBookmark("FormPlace");if (!string.IsNullOrEmpty(AuthCityDistrict))bookmarkNavigator.InsertText(AuthCityDistrict); else bookmarkNavigator.InsertText(this.TPInformation?.CityDist ?? "");
                // From here to the end of Table 16, every line follows one pattern. It moves to a
                // bookmark named after a field and reads that field with ?. so that a null table
                // object yields null. It then replaces null with 0 through ?? and formats the
                // result with "N2" in a new en-IN CultureInfo. A fresh CultureInfo is built for
                // every value, and nothing carries over from one line to the next.
                bookmarkNavigator.MoveToBookmark("B2cTaxableValue"); bookmarkNavigator.InsertText((Table4_DetailsOfAdvInOutDuringFyTaxPayable?.B2cTaxableValue ?? 0).ToString("N2", new CultureInfo("en-IN")));
                bookmarkNavigator.MoveToBookmark("B2cCgst"); bookmarkNavigator.InsertText((Table4_DetailsOfAdvInOutDuringFyTaxPayable?.B2cCgst ?? 0).ToString("N2", new CultureInfo("en-IN")));
                bookmarkNavigator.MoveToBookmark("B2cSgst"); bookmarkNavigator.InsertText((Table4_DetailsOfAdvInOutDuringFyTaxPayable?.B2cSgst ?? 0).ToString("N2", new CultureInfo("en-IN")));
                bookmarkNavigator.MoveToBookmark("B2cIgst"); bookmarkNavigator.InsertText((Table4_DetailsOfAdvInOutDuringFyTaxPayable?.B2cIgst ?? 0).ToString("N2", new CultureInfo("en-IN")));
                bookmarkNavigator.MoveToBookmark("B2cCess"); bookmarkNavigator.InsertText((Table4_DetailsOfAdvInOutDuringFyTaxPayable?.B2cCess ?? 0).ToString("N2", new CultureInfo("en-IN")));
                // B2B has the same five columns as B2C: taxable value, CGST, SGST, IGST and cess.
                // Each column is read from the Table4_ property whose name matches its bookmark.
                bookmarkNavigator.MoveToBookmark("B2bTaxableValue"); bookmarkNavigator.InsertText((Table4_DetailsOfAdvInOutDuringFyTaxPayable?.B2bTaxableValue ?? 0).ToString("N2", new CultureInfo("en-IN")));
                bookmarkNavigator.MoveToBookmark("B2bCgst"); bookmarkNavigator.InsertText((Table4_DetailsOfAdvInOutDuringFyTaxPayable?.B2bCgst ?? 0).ToString("N2", new CultureInfo("en-IN")));
                bookmarkNavigator.MoveToBookmark("B2bSgst"); bookmarkNavigator.InsertText((Table4_DetailsOfAdvInOutDuringFyTaxPayable?.B2bSgst ?? 0).ToString("N2", new CultureInfo("en-IN")));
                bookmarkNavigator.MoveToBookmark("B2bIgst"); bookmarkNavigator.InsertText((Table4_DetailsOfAdvInOutDuringFyTaxPayable?.B2bIgst ?? 0).ToString("N2", new CultureInfo("en-IN")));
                bookmarkNavigator.MoveToBookmark("B2bCess"); bookmarkNavigator.InsertText((Table4_DetailsOfAdvInOutDuringFyTaxPayable?.B2bCess ?? 0).ToString("N2", new CultureInfo("en-IN")));
                // Exports have only taxable value, IGST and cess bookmarks, with no CGST or SGST
                // placeholders. A new column here would need both a new bookmark in the template
                // and a new line in this method.
                bookmarkNavigator.MoveToBookmark("ExportTaxableValue"); bookmarkNavigator.InsertText((Table4_DetailsOfAdvInOutDuringFyTaxPayable?.ExportTaxableValue ?? 0).ToString("N2", new CultureInfo("en-IN")));
                bookmarkNavigator.MoveToBookmark("ExportIgst"); bookmarkNavigator.InsertText((Table4_DetailsOfAdvInOutDuringFyTaxPayable?.ExportIgst ?? 0).ToString("N2", new CultureInfo("en-IN")));
                bookmarkNavigator.MoveToBookmark("ExportCess"); bookmarkNavigator.InsertText((Table4_DetailsOfAdvInOutDuringFyTaxPayable?.ExportCess ?? 0).ToString("N2", new CultureInfo("en-IN")));
                // Culture names are case-insensitive, so "en-In" here and below gives the same
                // output as "en-IN".
                bookmarkNavigator.MoveToBookmark("SezTaxableValue"); bookmarkNavigator.InsertText((Table4_DetailsOfAdvInOutDuringFyTaxPayable?.SezTaxableValue ?? 0).ToString("N2", new CultureInfo("en-In")));
                bookmarkNavigator.MoveToBookmark("SezIgst"); bookmarkNavigator.InsertText((Table4_DetailsOfAdvInOutDuringFyTaxPayable?.SezIgst ?? 0).ToString("N2", new CultureInfo("en-In")));
                bookmarkNavigator.MoveToBookmark("SezCess"); bookmarkNavigator.InsertText((Table4_DetailsOfAdvInOutDuringFyTaxPayable?.SezCess ?? 0).ToString("N2", new CultureInfo("en-In")));
                // Deemed exports return to the full five-column layout, with taxable value plus
                // all four tax heads.
                bookmarkNavigator.MoveToBookmark("DeemedExportTaxableValue"); bookmarkNavigator.InsertText((Table4_DetailsOfAdvInOutDuringFyTaxPayable?.DeemedExportTaxableValue ?? 0).ToString("N2", new CultureInfo("en-In")));
                bookmarkNavigator.MoveToBookmark("DeemedExportCgst"); bookmarkNavigator.InsertText((Table4_DetailsOfAdvInOutDuringFyTaxPayable?.DeemedExportCgst ?? 0).ToString("N2", new CultureInfo("en-In")));
                bookmarkNavigator.MoveToBookmark("DeemedExportSgst"); bookmarkNavigator.InsertText((Table4_DetailsOfAdvInOutDuringFyTaxPayable?.DeemedExportSgst ?? 0).ToString("N2", new CultureInfo("en-In")));
                bookmarkNavigator.MoveToBookmark("DeemedExportIgst"); bookmarkNavigator.InsertText((Table4_DetailsOfAdvInOutDuringFyTaxPayable?.DeemedExportIgst ?? 0).ToString("N2", new CultureInfo("en-In")));
                bookmarkNavigator.MoveToBookmark("DeemedExportCess"); bookmarkNavigator.InsertText((Table4_DetailsOfAdvInOutDuringFyTaxPayable?.DeemedExportCess ?? 0).ToString("N2", new CultureInfo("en-In")));
                // The AdvTax rows also use five columns. Their values come straight from the
                // Table4_ object's AdvTax properties, and nothing is calculated here.
                bookmarkNavigator.MoveToBookmark("AdvTaxTaxableValue"); bookmarkNavigator.InsertText((Table4_DetailsOfAdvInOutDuringFyTaxPayable?.AdvTaxTaxableValue ?? 0).ToString("N2", new CultureInfo("en-In")));
                bookmarkNavigator.MoveToBookmark("AdvTaxCgst"); bookmarkNavigator.InsertText((Table4_DetailsOfAdvInOutDuringFyTaxPayable?.AdvTaxCgst ?? 0).ToString("N2", new CultureInfo("en-In")));
                bookmarkNavigator.MoveToBookmark("AdvTaxSgst"); bookmarkNavigator.InsertText((Table4_DetailsOfAdvInOutDuringFyTaxPayable?.AdvTaxSgst ?? 0).ToString("N2", new CultureInfo("en-In")));
                bookmarkNavigator.MoveToBookmark("AdvTaxIgst"); bookmarkNavigator.InsertText((Table4_DetailsOfAdvInOutDuringFyTaxPayable?.AdvTaxIgst ?? 0).ToString("N2", new CultureInfo("en-In")));
                bookmarkNavigator.MoveToBookmark("AdvTaxCess"); bookmarkNavigator.InsertText((Table4_DetailsOfAdvInOutDuringFyTaxPayable?.AdvTaxCess ?? 0).ToString("N2", new CultureInfo("en-IN")));
                // The Table 4 bookmarks are spelled ReverseCharg, without a final e, while Table 5
                // uses ReverseChargeTaxableValue. Bookmark names are looked up exactly as written,
                // so these spellings must match the template rather than each other.
                bookmarkNavigator.MoveToBookmark("ReverseChargTaxableValue"); bookmarkNavigator.InsertText((Table4_DetailsOfAdvInOutDuringFyTaxPayable?.ReverseChargTaxableValue ?? 0).ToString("N2", new CultureInfo("en-IN")));
                bookmarkNavigator.MoveToBookmark("ReverseChargCgst"); bookmarkNavigator.InsertText((Table4_DetailsOfAdvInOutDuringFyTaxPayable?.ReverseChargCgst ?? 0).ToString("N2", new CultureInfo("en-IN")));
                bookmarkNavigator.MoveToBookmark("ReverseChargSgst"); bookmarkNavigator.InsertText((Table4_DetailsOfAdvInOutDuringFyTaxPayable?.ReverseChargSgst ?? 0).ToString("N2", new CultureInfo("en-IN")));
                bookmarkNavigator.MoveToBookmark("ReverseChargIgst"); bookmarkNavigator.InsertText((Table4_DetailsOfAdvInOutDuringFyTaxPayable?.ReverseChargIgst ?? 0).ToString("N2", new CultureInfo("en-IN")));
                bookmarkNavigator.MoveToBookmark("ReverseChargCess"); bookmarkNavigator.InsertText((Table4_DetailsOfAdvInOutDuringFyTaxPayable?.ReverseChargCess ?? 0).ToString("N2", new CultureInfo("en-IN")));
                // Subtotals are read from precomputed properties such as SubTotalAtoGTaxableValue.
                // This method adds nothing up itself, so a printed subtotal agrees with the rows
                // above it only to the extent that the source object's values agree.
                bookmarkNavigator.MoveToBookmark("SubTotalAtoGTaxableValue"); bookmarkNavigator.InsertText((Table4_DetailsOfAdvInOutDuringFyTaxPayable?.SubTotalAtoGTaxableValue ?? 0).ToString("N2", new CultureInfo("en-IN")));
                bookmarkNavigator.MoveToBookmark("SubTotalAtoGCgst"); bookmarkNavigator.InsertText((Table4_DetailsOfAdvInOutDuringFyTaxPayable?.SubTotalAtoGCgst ?? 0).ToString("N2", new CultureInfo("en-IN")));
                bookmarkNavigator.MoveToBookmark("SubTotalAtoGSgst"); bookmarkNavigator.InsertText((Table4_DetailsOfAdvInOutDuringFyTaxPayable?.SubTotalAtoGSgst ?? 0).ToString("N2", new CultureInfo("en-IN")));
                bookmarkNavigator.MoveToBookmark("SubTotalAtoGIgst"); bookmarkNavigator.InsertText((Table4_DetailsOfAdvInOutDuringFyTaxPayable?.SubTotalAtoGIgst ?? 0).ToString("N2", new CultureInfo("en-IN")));
                bookmarkNavigator.MoveToBookmark("SubTotalAtoGCess"); bookmarkNavigator.InsertText((Table4_DetailsOfAdvInOutDuringFyTaxPayable?.SubTotalAtoGCess ?? 0).ToString("N2", new CultureInfo("en-IN")));
                // The Table 4 credit note, debit note and amendment bookmarks have no prefix.
                // Their Table 5 counterparts further down are prefixed with table5, because one
                // name cannot mark two places in the same document.
                bookmarkNavigator.MoveToBookmark("CreditNoteTaxableValue"); bookmarkNavigator.InsertText((Table4_DetailsOfAdvInOutDuringFyTaxPayable?.CreditNoteTaxableValue ?? 0).ToString("N2", new CultureInfo("en-IN")));
                bookmarkNavigator.MoveToBookmark("CreditNoteCgst"); bookmarkNavigator.InsertText((Table4_DetailsOfAdvInOutDuringFyTaxPayable?.CreditNoteCgst ?? 0).ToString("N2", new CultureInfo("en-IN")));
                bookmarkNavigator.MoveToBookmark("CreditNoteSgst"); bookmarkNavigator.InsertText((Table4_DetailsOfAdvInOutDuringFyTaxPayable?.CreditNoteSgst ?? 0).ToString("N2", new CultureInfo("en-IN")));
                bookmarkNavigator.MoveToBookmark("CreditNoteIgst"); bookmarkNavigator.InsertText((Table4_DetailsOfAdvInOutDuringFyTaxPayable?.CreditNoteIgst ?? 0).ToString("N2", new CultureInfo("en-IN")));
                bookmarkNavigator.MoveToBookmark("CreditNoteCess"); bookmarkNavigator.InsertText((Table4_DetailsOfAdvInOutDuringFyTaxPayable?.CreditNoteCess ?? 0).ToString("N2", new CultureInfo("en-IN")));
                bookmarkNavigator.MoveToBookmark("DebitNoteTaxableValue"); bookmarkNavigator.InsertText((Table4_DetailsOfAdvInOutDuringFyTaxPayable?.DebitNoteTaxableValue ?? 0).ToString("N2", new CultureInfo("en-IN")));
                bookmarkNavigator.MoveToBookmark("DebitNoteCgst"); bookmarkNavigator.InsertText((Table4_DetailsOfAdvInOutDuringFyTaxPayable?.DebitNoteCgst ?? 0).ToString("N2", new CultureInfo("en-IN")));
                bookmarkNavigator.MoveToBookmark("DebitNoteSgst"); bookmarkNavigator.InsertText((Table4_DetailsOfAdvInOutDuringFyTaxPayable?.DebitNoteSgst ?? 0).ToString("N2", new CultureInfo("en-IN")));
                bookmarkNavigator.MoveToBookmark("DebitNoteIgst"); bookmarkNavigator.InsertText((Table4_DetailsOfAdvInOutDuringFyTaxPayable?.DebitNoteIgst ?? 0).ToString("N2", new CultureInfo("en-IN")));
                bookmarkNavigator.MoveToBookmark("DebitNoteCess"); bookmarkNavigator.InsertText((Table4_DetailsOfAdvInOutDuringFyTaxPayable?.DebitNoteCess ?? 0).ToString("N2", new CultureInfo("en-IN")));
                bookmarkNavigator.MoveToBookmark("PositiveAmendmentTaxableValue"); bookmarkNavigator.InsertText((Table4_DetailsOfAdvInOutDuringFyTaxPayable?.PositiveAmendmentTaxableValue ?? 0).ToString("N2", new CultureInfo("en-IN")));
                bookmarkNavigator.MoveToBookmark("PositiveAmendmentCgst"); bookmarkNavigator.InsertText((Table4_DetailsOfAdvInOutDuringFyTaxPayable?.PositiveAmendmentCgst ?? 0).ToString("N2", new CultureInfo("en-IN")));
                bookmarkNavigator.MoveToBookmark("PositiveAmendmentSgst"); bookmarkNavigator.InsertText((Table4_DetailsOfAdvInOutDuringFyTaxPayable?.PositiveAmendmentSgst ?? 0).ToString("N2", new CultureInfo("en-IN")));
                bookmarkNavigator.MoveToBookmark("PositiveAmendmentIgst"); bookmarkNavigator.InsertText((Table4_DetailsOfAdvInOutDuringFyTaxPayable?.PositiveAmendmentIgst ?? 0).ToString("N2", new CultureInfo("en-IN")));
                bookmarkNavigator.MoveToBookmark("PositiveAmendmentCess"); bookmarkNavigator.InsertText((Table4_DetailsOfAdvInOutDuringFyTaxPayable?.PositiveAmendmentCess ?? 0).ToString("N2", new CultureInfo("en-IN")));
                // Negative amendments are printed as the stored values, with no sign change or
                // absolute value applied. Whatever sign the property holds shows up in the cell.
                bookmarkNavigator.MoveToBookmark("NegativeAmendmentTaxableValue"); bookmarkNavigator.InsertText((Table4_DetailsOfAdvInOutDuringFyTaxPayable?.NegativeAmendmentTaxableValue ?? 0).ToString("N2", new CultureInfo("en-IN")));
                bookmarkNavigator.MoveToBookmark("NegativeAmendmentCgst"); bookmarkNavigator.InsertText((Table4_DetailsOfAdvInOutDuringFyTaxPayable?.NegativeAmendmentCgst ?? 0).ToString("N2", new CultureInfo("en-IN")));
                bookmarkNavigator.MoveToBookmark("NegativeAmendmentSgst"); bookmarkNavigator.InsertText((Table4_DetailsOfAdvInOutDuringFyTaxPayable?.NegativeAmendmentSgst ?? 0).ToString("N2", new CultureInfo("en-IN")));
                bookmarkNavigator.MoveToBookmark("NegativeAmendmentIgst"); bookmarkNavigator.InsertText((Table4_DetailsOfAdvInOutDuringFyTaxPayable?.NegativeAmendmentIgst ?? 0).ToString("N2", new CultureInfo("en-IN")));
                bookmarkNavigator.MoveToBookmark("NegativeAmendmentCess"); bookmarkNavigator.InsertText((Table4_DetailsOfAdvInOutDuringFyTaxPayable?.NegativeAmendmentCess ?? 0).ToString("N2", new CultureInfo("en-IN")));
                // The I-to-L subtotal follows the same rule as the A-to-G subtotal. It is a stored
                // property and is printed as it is.
                bookmarkNavigator.MoveToBookmark("SubTotalItoLTaxableValue"); bookmarkNavigator.InsertText((Table4_DetailsOfAdvInOutDuringFyTaxPayable?.SubTotalItoLTaxableValue ?? 0).ToString("N2", new CultureInfo("en-IN")));
                bookmarkNavigator.MoveToBookmark("SubTotalItoLCgst"); bookmarkNavigator.InsertText((Table4_DetailsOfAdvInOutDuringFyTaxPayable?.SubTotalItoLCgst ?? 0).ToString("N2", new CultureInfo("en-IN")));
                bookmarkNavigator.MoveToBookmark("SubTotalItoLSgst"); bookmarkNavigator.InsertText((Table4_DetailsOfAdvInOutDuringFyTaxPayable?.SubTotalItoLSgst ?? 0).ToString("N2", new CultureInfo("en-IN")));
                bookmarkNavigator.MoveToBookmark("SubTotalItoLIgst"); bookmarkNavigator.InsertText((Table4_DetailsOfAdvInOutDuringFyTaxPayable?.SubTotalItoLIgst ?? 0).ToString("N2", new CultureInfo("en-IN")));
                bookmarkNavigator.MoveToBookmark("SubTotalItoLCess"); bookmarkNavigator.InsertText((Table4_DetailsOfAdvInOutDuringFyTaxPayable?.SubTotalItoLCess ?? 0).ToString("N2", new CultureInfo("en-IN")));
                // TotalSuppliesAndAdvance is the last Table 4 row, and after it the lines switch
                // to reading from the Table5_ object.
                bookmarkNavigator.MoveToBookmark("TotalSuppliesAndAdvanceTaxableValue"); bookmarkNavigator.InsertText((Table4_DetailsOfAdvInOutDuringFyTaxPayable?.TotalSuppliesAndAdvanceTaxableValue ?? 0).ToString("N2", new CultureInfo("en-IN")));
                bookmarkNavigator.MoveToBookmark("TotalSuppliesAndAdvanceCgst"); bookmarkNavigator.InsertText((Table4_DetailsOfAdvInOutDuringFyTaxPayable?.TotalSuppliesAndAdvanceCgst ?? 0).ToString("N2", new CultureInfo("en-IN")));
                bookmarkNavigator.MoveToBookmark("TotalSuppliesAndAdvanceSgst"); bookmarkNavigator.InsertText((Table4_DetailsOfAdvInOutDuringFyTaxPayable?.TotalSuppliesAndAdvanceSgst ?? 0).ToString("N2", new CultureInfo("en-IN")));
                bookmarkNavigator.MoveToBookmark("TotalSuppliesAndAdvanceIgst"); bookmarkNavigator.InsertText((Table4_DetailsOfAdvInOutDuringFyTaxPayable?.TotalSuppliesAndAdvanceIgst ?? 0).ToString("N2", new CultureInfo("en-IN")));
                bookmarkNavigator.MoveToBookmark("TotalSuppliesAndAdvanceCess"); bookmarkNavigator.InsertText((Table4_DetailsOfAdvInOutDuringFyTaxPayable?.TotalSuppliesAndAdvanceCess ?? 0).ToString("N2", new CultureInfo("en-IN")));
                // Table 5 starts here. Most of its rows carry only a taxable value. The
                // TotalTurnover row is the exception and also has CGST, SGST, IGST and cess
                // bookmarks further down. Whenever a property name matches a Table 4 bookmark, the
                // bookmark takes a table5 prefix.
                bookmarkNavigator.MoveToBookmark("ZeroRatedSupplyTaxableValue"); bookmarkNavigator.InsertText((Table5_DetailsOfOutSupplyDuringFyNoTaxPayable?.ZeroRatedSupplyTaxableValue ?? 0).ToString("N2", new CultureInfo("en-IN")));
                bookmarkNavigator.MoveToBookmark("table5SezTaxableValue"); bookmarkNavigator.InsertText((Table5_DetailsOfOutSupplyDuringFyNoTaxPayable?.SezTaxableValue ?? 0).ToString("N2", new CultureInfo("en-IN")));
                bookmarkNavigator.MoveToBookmark("ReverseChargeTaxableValue"); bookmarkNavigator.InsertText((Table5_DetailsOfOutSupplyDuringFyNoTaxPayable?.ReverseChargeTaxableValue ?? 0).ToString("N2", new CultureInfo("en-IN")));
                bookmarkNavigator.MoveToBookmark("ExemptedTaxableValue"); bookmarkNavigator.InsertText((Table5_DetailsOfOutSupplyDuringFyNoTaxPayable?.ExemptedTaxableValue ?? 0).ToString("N2", new CultureInfo("en-IN")));
                bookmarkNavigator.MoveToBookmark("NilRatedTaxableValue"); bookmarkNavigator.InsertText((Table5_DetailsOfOutSupplyDuringFyNoTaxPayable?.NilRatedTaxableValue ?? 0).ToString("N2", new CultureInfo("en-IN")));
                bookmarkNavigator.MoveToBookmark("NonGstSupplyTaxableValue"); bookmarkNavigator.InsertText((Table5_DetailsOfOutSupplyDuringFyNoTaxPayable?.NonGstSupplyTaxableValue ?? 0).ToString("N2", new CultureInfo("en-IN")));
                // The Table 5 subtotals, A-to-F here and H-to-K below, are stored properties, just
                // like the Table 4 subtotals.
                bookmarkNavigator.MoveToBookmark("SubTotalAtoFTaxableValue"); bookmarkNavigator.InsertText((Table5_DetailsOfOutSupplyDuringFyNoTaxPayable?.SubTotalAtoFTaxableValue ?? 0).ToString("N2", new CultureInfo("en-IN")));
                bookmarkNavigator.MoveToBookmark("table5CreditNoteTaxableValue"); bookmarkNavigator.InsertText((Table5_DetailsOfOutSupplyDuringFyNoTaxPayable?.CreditNoteTaxableValue ?? 0).ToString("N2", new CultureInfo("en-IN")));
                bookmarkNavigator.MoveToBookmark("table5DebitNoteTaxableValue"); bookmarkNavigator.InsertText((Table5_DetailsOfOutSupplyDuringFyNoTaxPayable?.DebitNoteTaxableValue ?? 0).ToString("N2", new CultureInfo("en-IN")));
                bookmarkNavigator.MoveToBookmark("table5PositiveAmendmentTaxableValue"); bookmarkNavigator.InsertText((Table5_DetailsOfOutSupplyDuringFyNoTaxPayable?.PositiveAmendmentTaxableValue ?? 0).ToString("N2", new CultureInfo("en-IN")));
                bookmarkNavigator.MoveToBookmark("table5NegativeAmendmentTaxableValue"); bookmarkNavigator.InsertText((Table5_DetailsOfOutSupplyDuringFyNoTaxPayable?.NegativeAmendmentTaxableValue ?? 0).ToString("N2", new CultureInfo("en-IN")));
                bookmarkNavigator.MoveToBookmark("SubTotalHtoKTaxableValue"); bookmarkNavigator.InsertText((Table5_DetailsOfOutSupplyDuringFyNoTaxPayable?.SubTotalHtoKTaxableValue ?? 0).ToString("N2", new CultureInfo("en-IN")));
                // TurnoverTaxNotPaid and TotalTurnover are the last two Table 5 rows.
                // TotalTurnover is written with all five columns.
                bookmarkNavigator.MoveToBookmark("TurnoverTaxNotPaidTaxableValue"); bookmarkNavigator.InsertText((Table5_DetailsOfOutSupplyDuringFyNoTaxPayable?.TurnoverTaxNotPaidTaxableValue ?? 0).ToString("N2", new CultureInfo("en-IN")));
                bookmarkNavigator.MoveToBookmark("TotalTurnoverTaxableValue"); bookmarkNavigator.InsertText((Table5_DetailsOfOutSupplyDuringFyNoTaxPayable?.TotalTurnoverTaxableValue ?? 0).ToString("N2", new CultureInfo("en-IN")));
                bookmarkNavigator.MoveToBookmark("TotalTurnoverCgst"); bookmarkNavigator.InsertText((Table5_DetailsOfOutSupplyDuringFyNoTaxPayable?.TotalTurnoverCgst ?? 0).ToString("N2", new CultureInfo("en-IN")));
                bookmarkNavigator.MoveToBookmark("TotalTurnoverSgst"); bookmarkNavigator.InsertText((Table5_DetailsOfOutSupplyDuringFyNoTaxPayable?.TotalTurnoverSgst ?? 0).ToString("N2", new CultureInfo("en-IN")));
                bookmarkNavigator.MoveToBookmark("TotalTurnoverIgst"); bookmarkNavigator.InsertText((Table5_DetailsOfOutSupplyDuringFyNoTaxPayable?.TotalTurnoverIgst ?? 0).ToString("N2", new CultureInfo("en-IN")));
                bookmarkNavigator.MoveToBookmark("TotalTurnoverCess"); bookmarkNavigator.InsertText((Table5_DetailsOfOutSupplyDuringFyNoTaxPayable?.TotalTurnoverCess ?? 0).ToString("N2", new CultureInfo("en-IN")));
                // Table 6 starts here. Its rows hold only tax heads (CGST, SGST, IGST, cess) and
                // no taxable value, so every bookmark name ends in one of those four suffixes.
                bookmarkNavigator.MoveToBookmark("Itc3BCgst"); bookmarkNavigator.InsertText((Table6_DetailsOfItcAvailedDuringFY?.Itc3BCgst ?? 0).ToString("N2", new CultureInfo("en-IN")));
                bookmarkNavigator.MoveToBookmark("Itc3BSgst"); bookmarkNavigator.InsertText((Table6_DetailsOfItcAvailedDuringFY?.Itc3BSgst ?? 0).ToString("N2", new CultureInfo("en-IN")));
                bookmarkNavigator.MoveToBookmark("Itc3BIgst"); bookmarkNavigator.InsertText((Table6_DetailsOfItcAvailedDuringFY?.Itc3BIgst ?? 0).ToString("N2", new CultureInfo("en-IN")));
                bookmarkNavigator.MoveToBookmark("Itc3BCess"); bookmarkNavigator.InsertText((Table6_DetailsOfItcAvailedDuringFY?.Itc3BCess ?? 0).ToString("N2", new CultureInfo("en-IN")));
                // Three supplier groups follow: SuppNonRchrg, SuppRchrgUnreg and SuppRchrgReg.
                // Each group splits into Inputs, CapitalGoods and InputServices, and each of those
                // has four tax columns, which gives 36 bookmarks in a row. Every one of them reads
                // from Table6_DetailsOfItcAvailedDuringFY.
                bookmarkNavigator.MoveToBookmark("SuppNonRchrgInputsCgst"); bookmarkNavigator.InsertText((Table6_DetailsOfItcAvailedDuringFY?.SuppNonRchrgInputsCgst ?? 0).ToString("N2", new CultureInfo("en-IN")));
                bookmarkNavigator.MoveToBookmark("SuppNonRchrgInputsSgst"); bookmarkNavigator.InsertText((Table6_DetailsOfItcAvailedDuringFY?.SuppNonRchrgInputsSgst ?? 0).ToString("N2", new CultureInfo("en-IN")));
                bookmarkNavigator.MoveToBookmark("SuppNonRchrgInputsIgst"); bookmarkNavigator.InsertText((Table6_DetailsOfItcAvailedDuringFY?.SuppNonRchrgInputsIgst ?? 0).ToString("N2", new CultureInfo("en-IN")));
                bookmarkNavigator.MoveToBookmark("SuppNonRchrgInputsCess");bookmarkNavigator.InsertText((Table6_DetailsOfItcAvailedDuringFY?.SuppNonRchrgInputsCess ?? 0).ToString("N2", new CultureInfo("en-IN")));
                bookmarkNavigator.MoveToBookmark("SuppNonRchrgCapitalGoodsCgst");bookmarkNavigator.InsertText((Table6_DetailsOfItcAvailedDuringFY?.SuppNonRchrgCapitalGoodsCgst ?? 0).ToString("N2", new CultureInfo("en-IN")));
                bookmarkNavigator.MoveToBookmark("SuppNonRchrgCapitalGoodsSgst");bookmarkNavigator.InsertText((Table6_DetailsOfItcAvailedDuringFY?.SuppNonRchrgCapitalGoodsSgst ?? 0).ToString("N2", new CultureInfo("en-IN")));
                bookmarkNavigator.MoveToBookmark("SuppNonRchrgCapitalGoodsIgst");bookmarkNavigator.InsertText((Table6_DetailsOfItcAvailedDuringFY?.SuppNonRchrgCapitalGoodsIgst ?? 0).ToString("N2", new CultureInfo("en-IN")));
                bookmarkNavigator.MoveToBookmark("SuppNonRchrgCapitalGoodsCess");bookmarkNavigator.InsertText((Table6_DetailsOfItcAvailedDuringFY?.SuppNonRchrgCapitalGoodsCess ?? 0).ToString("N2", new CultureInfo("en-IN")));
                bookmarkNavigator.MoveToBookmark("SuppNonRchrgInputServicesCgst");bookmarkNavigator.InsertText((Table6_DetailsOfItcAvailedDuringFY?.SuppNonRchrgInputServicesCgst ?? 0).ToString("N2", new CultureInfo("en-IN")));
                bookmarkNavigator.MoveToBookmark("SuppNonRchrgInputServicesSgst");bookmarkNavigator.InsertText((Table6_DetailsOfItcAvailedDuringFY?.SuppNonRchrgInputServicesSgst ?? 0).ToString("N2", new CultureInfo("en-IN")));
                bookmarkNavigator.MoveToBookmark("SuppNonRchrgInputServicesIgst");bookmarkNavigator.InsertText((Table6_DetailsOfItcAvailedDuringFY?.SuppNonRchrgInputServicesIgst ?? 0).ToString("N2", new CultureInfo("en-IN")));
                bookmarkNavigator.MoveToBookmark("SuppNonRchrgInputServicesCess");bookmarkNavigator.InsertText((Table6_DetailsOfItcAvailedDuringFY?.SuppNonRchrgInputServicesCess ?? 0).ToString("N2", new CultureInfo("en-IN")));
                // The unregistered reverse-charge block uses the same three-by-four layout as the
                // block above, with bookmark names built as SuppRchrgUnreg + kind + tax head.
                bookmarkNavigator.MoveToBookmark("SuppRchrgUnregInputsCgst");bookmarkNavigator.InsertText((Table6_DetailsOfItcAvailedDuringFY?.SuppRchrgUnregInputsCgst ?? 0).ToString("N2", new CultureInfo("en-IN")));
                bookmarkNavigator.MoveToBookmark("SuppRchrgUnregInputsSgst");bookmarkNavigator.InsertText((Table6_DetailsOfItcAvailedDuringFY?.SuppRchrgUnregInputsSgst ?? 0).ToString("N2", new CultureInfo("en-IN")));
                bookmarkNavigator.MoveToBookmark("SuppRchrgUnregInputsIgst");bookmarkNavigator.InsertText((Table6_DetailsOfItcAvailedDuringFY?.SuppRchrgUnregInputsIgst ?? 0).ToString("N2", new CultureInfo("en-IN")));
                bookmarkNavigator.MoveToBookmark("SuppRchrgUnregInputsCess");bookmarkNavigator.InsertText((Table6_DetailsOfItcAvailedDuringFY?.SuppRchrgUnregInputsCess ?? 0).ToString("N2", new CultureInfo("en-IN")));
                bookmarkNavigator.MoveToBookmark("SuppRchrgUnregCapitalGoodsCgst");bookmarkNavigator.InsertText((Table6_DetailsOfItcAvailedDuringFY?.SuppRchrgUnregCapitalGoodsCgst ?? 0).ToString("N2", new CultureInfo("en-IN")));
                bookmarkNavigator.MoveToBookmark("SuppRchrgUnregCapitalGoodsSgst");bookmarkNavigator.InsertText((Table6_DetailsOfItcAvailedDuringFY?.SuppRchrgUnregCapitalGoodsSgst ?? 0).ToString("N2", new CultureInfo("en-IN")));
                bookmarkNavigator.MoveToBookmark("SuppRchrgUnregCapitalGoodsIgst");bookmarkNavigator.InsertText((Table6_DetailsOfItcAvailedDuringFY?.SuppRchrgUnregCapitalGoodsIgst ?? 0).ToString("N2", new CultureInfo("en-IN")));
                bookmarkNavigator.MoveToBookmark("SuppRchrgUnregCapitalGoodsCess");bookmarkNavigator.InsertText((Table6_DetailsOfItcAvailedDuringFY?.SuppRchrgUnregCapitalGoodsCess ?? 0).ToString("N2", new CultureInfo("en-IN")));
                bookmarkNavigator.MoveToBookmark("SuppRchrgUnregInputServicesCgst");bookmarkNavigator.InsertText((Table6_DetailsOfItcAvailedDuringFY?.SuppRchrgUnregInputServicesCgst ?? 0).ToString("N2", new CultureInfo("en-IN")));
                bookmarkNavigator.MoveToBookmark("SuppRchrgUnregInputServicesSgst");bookmarkNavigator.InsertText((Table6_DetailsOfItcAvailedDuringFY?.SuppRchrgUnregInputServicesSgst ?? 0).ToString("N2", new CultureInfo("en-IN")));
                bookmarkNavigator.MoveToBookmark("SuppRchrgUnregInputServicesIgst");bookmarkNavigator.InsertText((Table6_DetailsOfItcAvailedDuringFY?.SuppRchrgUnregInputServicesIgst ?? 0).ToString("N2", new CultureInfo("en-IN")));
                bookmarkNavigator.MoveToBookmark("SuppRchrgUnregInputServicesCess");bookmarkNavigator.InsertText((Table6_DetailsOfItcAvailedDuringFY?.SuppRchrgUnregInputServicesCess ?? 0).ToString("N2", new CultureInfo("en-IN")));
                // The registered reverse-charge block completes the 36 entries, using the same
                // name pattern with the Reg infix.
                bookmarkNavigator.MoveToBookmark("SuppRchrgRegInputsCgst");bookmarkNavigator.InsertText((Table6_DetailsOfItcAvailedDuringFY?.SuppRchrgRegInputsCgst ?? 0).ToString("N2", new CultureInfo("en-IN")));
                bookmarkNavigator.MoveToBookmark("SuppRchrgRegInputsSgst");bookmarkNavigator.InsertText((Table6_DetailsOfItcAvailedDuringFY?.SuppRchrgRegInputsSgst ?? 0).ToString("N2", new CultureInfo("en-IN")));
                bookmarkNavigator.MoveToBookmark("SuppRchrgRegInputsIgst");bookmarkNavigator.InsertText((Table6_DetailsOfItcAvailedDuringFY?.SuppRchrgRegInputsIgst ?? 0).ToString("N2", new CultureInfo("en-IN")));
                bookmarkNavigator.MoveToBookmark("SuppRchrgRegInputsCess");bookmarkNavigator.InsertText((Table6_DetailsOfItcAvailedDuringFY?.SuppRchrgRegInputsCess ?? 0).ToString("N2", new CultureInfo("en-IN")));
                bookmarkNavigator.MoveToBookmark("SuppRchrgRegCapitalGoodsCgst");bookmarkNavigator.InsertText((Table6_DetailsOfItcAvailedDuringFY?.SuppRchrgRegCapitalGoodsCgst ?? 0).ToString("N2", new CultureInfo("en-IN")));
                bookmarkNavigator.MoveToBookmark("SuppRchrgRegCapitalGoodsSgst");bookmarkNavigator.InsertText((Table6_DetailsOfItcAvailedDuringFY?.SuppRchrgRegCapitalGoodsSgst ?? 0).ToString("N2", new CultureInfo("en-IN")));
                bookmarkNavigator.MoveToBookmark("SuppRchrgRegCapitalGoodsIgst");bookmarkNavigator.InsertText((Table6_DetailsOfItcAvailedDuringFY?.SuppRchrgRegCapitalGoodsIgst ?? 0).ToString("N2", new CultureInfo("en-IN")));
                bookmarkNavigator.MoveToBookmark("SuppRchrgRegCapitalGoodsCess");bookmarkNavigator.InsertText((Table6_DetailsOfItcAvailedDuringFY?.SuppRchrgRegCapitalGoodsCess ?? 0).ToString("N2", new CultureInfo("en-IN")));
                bookmarkNavigator.MoveToBookmark("SuppRchrgRegInputServicesCgst");bookmarkNavigator.InsertText((Table6_DetailsOfItcAvailedDuringFY?.SuppRchrgRegInputServicesCgst ?? 0).ToString("N2", new CultureInfo("en-IN")));
                bookmarkNavigator.MoveToBookmark("SuppRchrgRegInputServicesSgst");bookmarkNavigator.InsertText((Table6_DetailsOfItcAvailedDuringFY?.SuppRchrgRegInputServicesSgst ?? 0).ToString("N2", new CultureInfo("en-IN")));
                bookmarkNavigator.MoveToBookmark("SuppRchrgRegInputServicesIgst");bookmarkNavigator.InsertText((Table6_DetailsOfItcAvailedDuringFY?.SuppRchrgRegInputServicesIgst ?? 0).ToString("N2", new CultureInfo("en-IN")));
                bookmarkNavigator.MoveToBookmark("SuppRchrgRegInputServicesCess");bookmarkNavigator.InsertText((Table6_DetailsOfItcAvailedDuringFY?.SuppRchrgRegInputServicesCess ?? 0).ToString("N2", new CultureInfo("en-IN")));
                // Import rows carry only IGST and cess, with no CGST or SGST bookmarks. Goods are
                // split into inputs and capital goods, while services have a single pair.
                bookmarkNavigator.MoveToBookmark("ImportOfGoodsInputsIgst");bookmarkNavigator.InsertText((Table6_DetailsOfItcAvailedDuringFY?.ImportOfGoodsInputsIgst ?? 0).ToString("N2", new CultureInfo("en-IN")));
                bookmarkNavigator.MoveToBookmark("ImportOfGoodsInputsCess");bookmarkNavigator.InsertText((Table6_DetailsOfItcAvailedDuringFY?.ImportOfGoodsInputsCess ?? 0).ToString("N2", new CultureInfo("en-IN")));
                bookmarkNavigator.MoveToBookmark("ImportOfGoodsCapitalGoodsIgst");bookmarkNavigator.InsertText((Table6_DetailsOfItcAvailedDuringFY?.ImportOfGoodsCapitalGoodsIgst ?? 0).ToString("N2", new CultureInfo("en-IN")));
                bookmarkNavigator.MoveToBookmark("ImportOfGoodsCapitalGoodsCess");bookmarkNavigator.InsertText((Table6_DetailsOfItcAvailedDuringFY?.ImportOfGoodsCapitalGoodsCess ?? 0).ToString("N2", new CultureInfo("en-IN")));
                bookmarkNavigator.MoveToBookmark("ImportOfServicesIgst");bookmarkNavigator.InsertText((Table6_DetailsOfItcAvailedDuringFY?.ImportOfServicesIgst ?? 0).ToString("N2", new CultureInfo("en-IN")));
                bookmarkNavigator.MoveToBookmark("ImportOfServicesCess");bookmarkNavigator.InsertText((Table6_DetailsOfItcAvailedDuringFY?.ImportOfServicesCess ?? 0).ToString("N2", new CultureInfo("en-IN")));
                // The ISD row returns to all four tax heads.
                bookmarkNavigator.MoveToBookmark("IsdCgst");bookmarkNavigator.InsertText((Table6_DetailsOfItcAvailedDuringFY?.IsdCgst ?? 0).ToString("N2", new CultureInfo("en-IN")));
                bookmarkNavigator.MoveToBookmark("IsdSgst");bookmarkNavigator.InsertText((Table6_DetailsOfItcAvailedDuringFY?.IsdSgst ?? 0).ToString("N2", new CultureInfo("en-IN")));
                bookmarkNavigator.MoveToBookmark("IsdIgst");bookmarkNavigator.InsertText((Table6_DetailsOfItcAvailedDuringFY?.IsdIgst ?? 0).ToString("N2", new CultureInfo("en-IN")));
                bookmarkNavigator.MoveToBookmark("IsdCess");bookmarkNavigator.InsertText((Table6_DetailsOfItcAvailedDuringFY?.IsdCess ?? 0).ToString("N2", new CultureInfo("en-IN")));
                // ItcClaimed is a plain row read like the others. The B-to-H subtotal that follows
                // is also a stored property, not a sum made here.
                bookmarkNavigator.MoveToBookmark("ItcClaimedCgst");bookmarkNavigator.InsertText((Table6_DetailsOfItcAvailedDuringFY?.ItcClaimedCgst ?? 0).ToString("N2", new CultureInfo("en-IN")));
                bookmarkNavigator.MoveToBookmark("ItcClaimedSgst");bookmarkNavigator.InsertText((Table6_DetailsOfItcAvailedDuringFY?.ItcClaimedSgst ?? 0).ToString("N2", new CultureInfo("en-IN")));
                bookmarkNavigator.MoveToBookmark("ItcClaimedIgst");bookmarkNavigator.InsertText((Table6_DetailsOfItcAvailedDuringFY?.ItcClaimedIgst ?? 0).ToString("N2", new CultureInfo("en-IN")));
                bookmarkNavigator.MoveToBookmark("ItcClaimedCess");bookmarkNavigator.InsertText((Table6_DetailsOfItcAvailedDuringFY?.ItcClaimedCess ?? 0).ToString("N2", new CultureInfo("en-IN")));
                bookmarkNavigator.MoveToBookmark("SubTotalBtoHCgst");bookmarkNavigator.InsertText((Table6_DetailsOfItcAvailedDuringFY?.SubTotalBtoHCgst ?? 0).ToString("N2", new CultureInfo("en-IN")));
                bookmarkNavigator.MoveToBookmark("SubTotalBtoHSgst");bookmarkNavigator.InsertText((Table6_DetailsOfItcAvailedDuringFY?.SubTotalBtoHSgst ?? 0).ToString("N2", new CultureInfo("en-IN")));
                bookmarkNavigator.MoveToBookmark("SubTotalBtoHIgst");bookmarkNavigator.InsertText((Table6_DetailsOfItcAvailedDuringFY?.SubTotalBtoHIgst ?? 0).ToString("N2", new CultureInfo("en-IN")));
                bookmarkNavigator.MoveToBookmark("SubTotalBtoHCess");bookmarkNavigator.InsertText((Table6_DetailsOfItcAvailedDuringFY?.SubTotalBtoHCess ?? 0).ToString("N2", new CultureInfo("en-IN")));
                // Difference values are printed as stored, whatever sign the property holds.
                bookmarkNavigator.MoveToBookmark("DifferenceCgst");bookmarkNavigator.InsertText((Table6_DetailsOfItcAvailedDuringFY?.DifferenceCgst ?? 0).ToString("N2", new CultureInfo("en-IN")));
                bookmarkNavigator.MoveToBookmark("DifferenceSgst");bookmarkNavigator.InsertText((Table6_DetailsOfItcAvailedDuringFY?.DifferenceSgst ?? 0).ToString("N2", new CultureInfo("en-IN")));
                bookmarkNavigator.MoveToBookmark("DifferenceIgst");bookmarkNavigator.InsertText((Table6_DetailsOfItcAvailedDuringFY?.DifferenceIgst ?? 0).ToString("N2", new CultureInfo("en-IN")));
                bookmarkNavigator.MoveToBookmark("DifferenceCess");bookmarkNavigator.InsertText((Table6_DetailsOfItcAvailedDuringFY?.DifferenceCess ?? 0).ToString("N2", new CultureInfo("en-IN")));
                // Tran1 and Tran2 have only CGST and SGST bookmarks, so each has two lines instead
                // of four.
                bookmarkNavigator.MoveToBookmark("Tran1Cgst");bookmarkNavigator.InsertText((Table6_DetailsOfItcAvailedDuringFY?.Tran1Cgst ?? 0).ToString("N2", new CultureInfo("en-IN")));
                bookmarkNavigator.MoveToBookmark("Tran1Sgst");bookmarkNavigator.InsertText((Table6_DetailsOfItcAvailedDuringFY?.Tran1Sgst ?? 0).ToString("N2", new CultureInfo("en-IN")));
                bookmarkNavigator.MoveToBookmark("Tran2Cgst");bookmarkNavigator.InsertText((Table6_DetailsOfItcAvailedDuringFY?.Tran2Cgst ?? 0).ToString("N2", new CultureInfo("en-IN")));
                bookmarkNavigator.MoveToBookmark("Tran2Sgst");bookmarkNavigator.InsertText((Table6_DetailsOfItcAvailedDuringFY?.Tran2Sgst ?? 0).ToString("N2", new CultureInfo("en-IN")));
                // OtherItc returns to four columns and is followed by the K-to-M subtotal and the
                // TotalItcAvailed row, all read from stored properties.
                bookmarkNavigator.MoveToBookmark("OtherItcCgst");bookmarkNavigator.InsertText((Table6_DetailsOfItcAvailedDuringFY?.OtherItcCgst ?? 0).ToString("N2", new CultureInfo("en-IN")));
                bookmarkNavigator.MoveToBookmark("OtherItcSgst");bookmarkNavigator.InsertText((Table6_DetailsOfItcAvailedDuringFY?.OtherItcSgst ?? 0).ToString("N2", new CultureInfo("en-IN")));
                bookmarkNavigator.MoveToBookmark("OtherItcIgst");bookmarkNavigator.InsertText((Table6_DetailsOfItcAvailedDuringFY?.OtherItcIgst ?? 0).ToString("N2", new CultureInfo("en-IN")));
                bookmarkNavigator.MoveToBookmark("OtherItcCess");bookmarkNavigator.InsertText((Table6_DetailsOfItcAvailedDuringFY?.OtherItcCess ?? 0).ToString("N2", new CultureInfo("en-IN")));
                bookmarkNavigator.MoveToBookmark("SubTotalKtoMCgst");bookmarkNavigator.InsertText((Table6_DetailsOfItcAvailedDuringFY?.SubTotalKtoMCgst ?? 0).ToString("N2", new CultureInfo("en-IN")));
                bookmarkNavigator.MoveToBookmark("SubTotalKtoMSgst");bookmarkNavigator.InsertText((Table6_DetailsOfItcAvailedDuringFY?.SubTotalKtoMSgst ?? 0).ToString("N2", new CultureInfo("en-IN")));
                bookmarkNavigator.MoveToBookmark("SubTotalKtoMIgst");bookmarkNavigator.InsertText((Table6_DetailsOfItcAvailedDuringFY?.SubTotalKtoMIgst ?? 0).ToString("N2", new CultureInfo("en-IN")));
                bookmarkNavigator.MoveToBookmark("SubTotalKtoMCess");bookmarkNavigator.InsertText((Table6_DetailsOfItcAvailedDuringFY?.SubTotalKtoMCess ?? 0).ToString("N2", new CultureInfo("en-IN")));
                bookmarkNavigator.MoveToBookmark("TotalItcAvailedCgst");bookmarkNavigator.InsertText((Table6_DetailsOfItcAvailedDuringFY?.TotalItcAvailedCgst ?? 0).ToString("N2", new CultureInfo("en-IN")));
                bookmarkNavigator.MoveToBookmark("TotalItcAvailedSgst");bookmarkNavigator.InsertText((Table6_DetailsOfItcAvailedDuringFY?.TotalItcAvailedSgst ?? 0).ToString("N2", new CultureInfo("en-IN")));
                bookmarkNavigator.MoveToBookmark("TotalItcAvailedIgst");bookmarkNavigator.InsertText((Table6_DetailsOfItcAvailedDuringFY?.TotalItcAvailedIgst ?? 0).ToString("N2", new CultureInfo("en-IN")));
                bookmarkNavigator.MoveToBookmark("TotalItcAvailedCess");bookmarkNavigator.InsertText((Table6_DetailsOfItcAvailedDuringFY?.TotalItcAvailedCess ?? 0).ToString("N2", new CultureInfo("en-IN")));
                // Table 7 starts here. Each rule or section row (Rule37, Rule39, Rule42, Rule43,
                // Sec17) has four tax columns and reads from
                // Table7_DetailsOfItcReversedAndIneligibleItc.
                bookmarkNavigator.MoveToBookmark("Rule37Cgst");bookmarkNavigator.InsertText((Table7_DetailsOfItcReversedAndIneligibleItc?.Rule37Cgst ?? 0).ToString("N2", new CultureInfo("en-IN")));
                bookmarkNavigator.MoveToBookmark("Rule37Sgst");bookmarkNavigator.InsertText((Table7_DetailsOfItcReversedAndIneligibleItc?.Rule37Sgst ?? 0).ToString("N2", new CultureInfo("en-IN")));
                bookmarkNavigator.MoveToBookmark("Rule37Igst");bookmarkNavigator.InsertText((Table7_DetailsOfItcReversedAndIneligibleItc?.Rule37Igst ?? 0).ToString("N2", new CultureInfo("en-IN")));
                bookmarkNavigator.MoveToBookmark("Rule37Cess");bookmarkNavigator.InsertText((Table7_DetailsOfItcReversedAndIneligibleItc?.Rule37Cess ?? 0).ToString("N2", new CultureInfo("en-IN")));
                bookmarkNavigator.MoveToBookmark("Rule39Cgst");bookmarkNavigator.InsertText((Table7_DetailsOfItcReversedAndIneligibleItc?.Rule39Cgst ?? 0).ToString("N2", new CultureInfo("en-IN")));
                bookmarkNavigator.MoveToBookmark("Rule39Sgst");bookmarkNavigator.InsertText((Table7_DetailsOfItcReversedAndIneligibleItc?.Rule39Sgst ?? 0).ToString("N2", new CultureInfo("en-IN")));
                bookmarkNavigator.MoveToBookmark("Rule39Igst");bookmarkNavigator.InsertText((Table7_DetailsOfItcReversedAndIneligibleItc?.Rule39Igst ?? 0).ToString("N2", new CultureInfo("en-IN")));
                bookmarkNavigator.MoveToBookmark("Rule39Cess");bookmarkNavigator.InsertText((Table7_DetailsOfItcReversedAndIneligibleItc?.Rule39Cess ?? 0).ToString("N2", new CultureInfo("en-IN")));
                bookmarkNavigator.MoveToBookmark("Rule42Cgst");bookmarkNavigator.InsertText((Table7_DetailsOfItcReversedAndIneligibleItc?.Rule42Cgst ?? 0).ToString("N2", new CultureInfo("en-IN")));
                bookmarkNavigator.MoveToBookmark("Rule42Sgst");bookmarkNavigator.InsertText((Table7_DetailsOfItcReversedAndIneligibleItc?.Rule42Sgst ?? 0).ToString("N2", new CultureInfo("en-IN")));
                bookmarkNavigator.MoveToBookmark("Rule42Igst");bookmarkNavigator.InsertText((Table7_DetailsOfItcReversedAndIneligibleItc?.Rule42Igst ?? 0).ToString("N2", new CultureInfo("en-IN")));
                bookmarkNavigator.MoveToBookmark("Rule42Cess");bookmarkNavigator.InsertText((Table7_DetailsOfItcReversedAndIneligibleItc?.Rule42Cess ?? 0).ToString("N2", new CultureInfo("en-IN")));
                bookmarkNavigator.MoveToBookmark("Rule43Cgst");bookmarkNavigator.InsertText((Table7_DetailsOfItcReversedAndIneligibleItc?.Rule43Cgst ?? 0).ToString("N2", new CultureInfo("en-IN")));
                bookmarkNavigator.MoveToBookmark("Rule43Sgst");bookmarkNavigator.InsertText((Table7_DetailsOfItcReversedAndIneligibleItc?.Rule43Sgst ?? 0).ToString("N2", new CultureInfo("en-IN")));
                bookmarkNavigator.MoveToBookmark("Rule43Igst");bookmarkNavigator.InsertText((Table7_DetailsOfItcReversedAndIneligibleItc?.Rule43Igst ?? 0).ToString("N2", new CultureInfo("en-IN")));
                bookmarkNavigator.MoveToBookmark("Rule43Cess");bookmarkNavigator.InsertText((Table7_DetailsOfItcReversedAndIneligibleItc?.Rule43Cess ?? 0).ToString("N2", new CultureInfo("en-IN")));
                bookmarkNavigator.MoveToBookmark("Sec17Cgst");bookmarkNavigator.InsertText((Table7_DetailsOfItcReversedAndIneligibleItc?.Sec17Cgst ?? 0).ToString("N2", new CultureInfo("en-IN")));
                bookmarkNavigator.MoveToBookmark("Sec17Sgst");bookmarkNavigator.InsertText((Table7_DetailsOfItcReversedAndIneligibleItc?.Sec17Sgst ?? 0).ToString("N2", new CultureInfo("en-IN")));
                bookmarkNavigator.MoveToBookmark("Sec17Igst");bookmarkNavigator.InsertText((Table7_DetailsOfItcReversedAndIneligibleItc?.Sec17Igst ?? 0).ToString("N2", new CultureInfo("en-IN")));
                bookmarkNavigator.MoveToBookmark("Sec17Cess");bookmarkNavigator.InsertText((Table7_DetailsOfItcReversedAndIneligibleItc?.Sec17Cess ?? 0).ToString("N2", new CultureInfo("en-IN")));
                // The Tran1 and Tran2 reversal rows mirror Table 6 and carry only CGST and SGST.
                bookmarkNavigator.MoveToBookmark("ReversalTran1CreditCgst");bookmarkNavigator.InsertText((Table7_DetailsOfItcReversedAndIneligibleItc?.ReversalTran1CreditCgst ?? 0).ToString("N2", new CultureInfo("en-IN")));
                bookmarkNavigator.MoveToBookmark("ReversalTran1CreditSgst");bookmarkNavigator.InsertText((Table7_DetailsOfItcReversedAndIneligibleItc?.ReversalTran1CreditSgst ?? 0).ToString("N2", new CultureInfo("en-IN")));
                bookmarkNavigator.MoveToBookmark("ReversalTran2CreditCgst");bookmarkNavigator.InsertText((Table7_DetailsOfItcReversedAndIneligibleItc?.ReversalTran2CreditCgst ?? 0).ToString("N2", new CultureInfo("en-IN")));
                bookmarkNavigator.MoveToBookmark("ReversalTran2CreditSgst");bookmarkNavigator.InsertText((Table7_DetailsOfItcReversedAndIneligibleItc?.ReversalTran2CreditSgst ?? 0).ToString("N2", new CultureInfo("en-IN")));
                // "Other reversal" has no single field. Each column is the sum over all
                // OtherReversal entries. A null table or a null list prints 0, and an empty list
                // sums to 0 as well.
                bookmarkNavigator.MoveToBookmark("otherCgst");bookmarkNavigator.InsertText((Table7_DetailsOfItcReversedAndIneligibleItc?.OtherReversal?.Sum(x => x.OtherReversalCgst) ?? 0).ToString("N2", new CultureInfo("en-IN")));
                // The bookmark names in this group use mixed casing: otherCgst and otherSgst here,
                // otherigst and othercess below. They are written exactly as the template holds
                // them and must stay that way when edited.
                bookmarkNavigator.MoveToBookmark("otherSgst");bookmarkNavigator.InsertText((Table7_DetailsOfItcReversedAndIneligibleItc?.OtherReversal?.Sum(x => x.OtherReversalSgst) ?? 0).ToString("N2", new CultureInfo("en-IN")));
                bookmarkNavigator.MoveToBookmark("otherigst");bookmarkNavigator.InsertText((Table7_DetailsOfItcReversedAndIneligibleItc?.OtherReversal?.Sum(x => x.OtherReversalIgst) ?? 0).ToString("N2", new CultureInfo("en-IN")));
                bookmarkNavigator.MoveToBookmark("othercess");bookmarkNavigator.InsertText((Table7_DetailsOfItcReversedAndIneligibleItc?.OtherReversal?.Sum(x => x.OtherReversalCess) ?? 0).ToString("N2", new CultureInfo("en-IN")));
                // TotalItcReversed and NetItcAvailable are stored properties. They are not
                // recalculated from the rule rows or from the OtherReversal sums printed just
                // above.
                bookmarkNavigator.MoveToBookmark("TotalItcReversedCgst");bookmarkNavigator.InsertText((Table7_DetailsOfItcReversedAndIneligibleItc?.TotalItcReversedCgst ?? 0).ToString("N2", new CultureInfo("en-IN")));
                bookmarkNavigator.MoveToBookmark("TotalItcReversedSgst");bookmarkNavigator.InsertText((Table7_DetailsOfItcReversedAndIneligibleItc?.TotalItcReversedSgst ?? 0).ToString("N2", new CultureInfo("en-IN")));
                bookmarkNavigator.MoveToBookmark("TotalItcReversedIgst");bookmarkNavigator.InsertText((Table7_DetailsOfItcReversedAndIneligibleItc?.TotalItcReversedIgst ?? 0).ToString("N2", new CultureInfo("en-IN")));
                bookmarkNavigator.MoveToBookmark("TotalItcReversedCess");bookmarkNavigator.InsertText((Table7_DetailsOfItcReversedAndIneligibleItc?.TotalItcReversedCess ?? 0).ToString("N2", new CultureInfo("en-IN")));
                bookmarkNavigator.MoveToBookmark("NetItcAvailableCgst");bookmarkNavigator.InsertText((Table7_DetailsOfItcReversedAndIneligibleItc?.NetItcAvailableCgst ?? 0).ToString("N2", new CultureInfo("en-IN")));
                bookmarkNavigator.MoveToBookmark("NetItcAvailableSgst");bookmarkNavigator.InsertText((Table7_DetailsOfItcReversedAndIneligibleItc?.NetItcAvailableSgst ?? 0).ToString("N2", new CultureInfo("en-IN")));
                bookmarkNavigator.MoveToBookmark("NetItcAvailableIgst");bookmarkNavigator.InsertText((Table7_DetailsOfItcReversedAndIneligibleItc?.NetItcAvailableIgst ?? 0).ToString("N2", new CultureInfo("en-IN")));
                bookmarkNavigator.MoveToBookmark("NetItcAvailableCess");bookmarkNavigator.InsertText((Table7_DetailsOfItcReversedAndIneligibleItc?.NetItcAvailableCess ?? 0).ToString("N2", new CultureInfo("en-IN")));
                // Table 8 starts here and reads from Table8_OtherItcRelatedInfo. Each row has four
                // tax columns.
                bookmarkNavigator.MoveToBookmark("Itc2aCgst");bookmarkNavigator.InsertText((Table8_OtherItcRelatedInfo?.Itc2aCgst ?? 0).ToString("N2", new CultureInfo("en-IN")));
                bookmarkNavigator.MoveToBookmark("Itc2aSgst");bookmarkNavigator.InsertText((Table8_OtherItcRelatedInfo?.Itc2aSgst ?? 0).ToString("N2", new CultureInfo("en-IN")));
                bookmarkNavigator.MoveToBookmark("Itc2aIgst");bookmarkNavigator.InsertText((Table8_OtherItcRelatedInfo?.Itc2aIgst ?? 0).ToString("N2", new CultureInfo("en-IN")));
                bookmarkNavigator.MoveToBookmark("Itc2aCess");bookmarkNavigator.InsertText((Table8_OtherItcRelatedInfo?.Itc2aCess ?? 0).ToString("N2", new CultureInfo("en-IN")));
                bookmarkNavigator.MoveToBookmark("ItcTotalCgst");bookmarkNavigator.InsertText((Table8_OtherItcRelatedInfo?.ItcTotalCgst ?? 0).ToString("N2", new CultureInfo("en-IN")));
                bookmarkNavigator.MoveToBookmark("ItcTotalSgst");bookmarkNavigator.InsertText((Table8_OtherItcRelatedInfo?.ItcTotalSgst ?? 0).ToString("N2", new CultureInfo("en-IN")));
                bookmarkNavigator.MoveToBookmark("ItcTotalIgst");bookmarkNavigator.InsertText((Table8_OtherItcRelatedInfo?.ItcTotalIgst ?? 0).ToString("N2", new CultureInfo("en-IN")));
                bookmarkNavigator.MoveToBookmark("ItcTotalCess");bookmarkNavigator.InsertText((Table8_OtherItcRelatedInfo?.ItcTotalCess ?? 0).ToString("N2", new CultureInfo("en-IN")));
                bookmarkNavigator.MoveToBookmark("ItcInwardSupplyCgst");bookmarkNavigator.InsertText((Table8_OtherItcRelatedInfo?.ItcInwardSupplyCgst ?? 0).ToString("N2", new CultureInfo("en-IN")));
                bookmarkNavigator.MoveToBookmark("ItcInwardSupplySgst");bookmarkNavigator.InsertText((Table8_OtherItcRelatedInfo?.ItcInwardSupplySgst ?? 0).ToString("N2", new CultureInfo("en-IN")));
                bookmarkNavigator.MoveToBookmark("ItcInwardSupplyIgst");bookmarkNavigator.InsertText((Table8_OtherItcRelatedInfo?.ItcInwardSupplyIgst ?? 0).ToString("N2", new CultureInfo("en-IN")));
                bookmarkNavigator.MoveToBookmark("ItcInwardSupplyCess");bookmarkNavigator.InsertText((Table8_OtherItcRelatedInfo?.ItcInwardSupplyCess ?? 0).ToString("N2", new CultureInfo("en-IN")));
                // The DifferenceABC row is printed as stored, with no sign handling.
                bookmarkNavigator.MoveToBookmark("DifferenceABCCgst");bookmarkNavigator.InsertText((Table8_OtherItcRelatedInfo?.DifferenceABCCgst ?? 0).ToString("N2", new CultureInfo("en-IN")));
                bookmarkNavigator.MoveToBookmark("DifferenceABCSgst");bookmarkNavigator.InsertText((Table8_OtherItcRelatedInfo?.DifferenceABCSgst ?? 0).ToString("N2", new CultureInfo("en-IN")));
                bookmarkNavigator.MoveToBookmark("DifferenceABCIgst");bookmarkNavigator.InsertText((Table8_OtherItcRelatedInfo?.DifferenceABCIgst ?? 0).ToString("N2", new CultureInfo("en-IN")));
                bookmarkNavigator.MoveToBookmark("DifferenceABCCess");bookmarkNavigator.InsertText((Table8_OtherItcRelatedInfo?.DifferenceABCCess ?? 0).ToString("N2", new CultureInfo("en-IN")));
                bookmarkNavigator.MoveToBookmark("ItcNotAvailedCgst");bookmarkNavigator.InsertText((Table8_OtherItcRelatedInfo?.ItcNotAvailedCgst ?? 0).ToString("N2", new CultureInfo("en-IN")));
                bookmarkNavigator.MoveToBookmark("ItcNotAvailedSgst");bookmarkNavigator.InsertText((Table8_OtherItcRelatedInfo?.ItcNotAvailedSgst ?? 0).ToString("N2", new CultureInfo("en-IN")));
                bookmarkNavigator.MoveToBookmark("ItcNotAvailedIgst");bookmarkNavigator.InsertText((Table8_OtherItcRelatedInfo?.ItcNotAvailedIgst ?? 0).ToString("N2", new CultureInfo("en-IN")));
                bookmarkNavigator.MoveToBookmark("ItcNotAvailedCess");bookmarkNavigator.InsertText((Table8_OtherItcRelatedInfo?.ItcNotAvailedCess ?? 0).ToString("N2", new CultureInfo("en-IN")));
                bookmarkNavigator.MoveToBookmark("ItcNotEligibleCgst");bookmarkNavigator.InsertText((Table8_OtherItcRelatedInfo?.ItcNotEligibleCgst ?? 0).ToString("N2", new CultureInfo("en-IN")));
                bookmarkNavigator.MoveToBookmark("ItcNotEligibleSgst");bookmarkNavigator.InsertText((Table8_OtherItcRelatedInfo?.ItcNotEligibleSgst ?? 0).ToString("N2", new CultureInfo("en-IN")));
                bookmarkNavigator.MoveToBookmark("ItcNotEligibleIgst");bookmarkNavigator.InsertText((Table8_OtherItcRelatedInfo?.ItcNotEligibleIgst ?? 0).ToString("N2", new CultureInfo("en-IN")));
                bookmarkNavigator.MoveToBookmark("ItcNotEligibleCess");bookmarkNavigator.InsertText((Table8_OtherItcRelatedInfo?.ItcNotEligibleCess ?? 0).ToString("N2", new CultureInfo("en-IN")));
                // The import-of-goods rows for tax paid, ITC availed, difference and not availed
                // each have four columns, covering CGST and SGST as well. This differs from the
                // Table 6 import rows, which have IGST and cess only.
                bookmarkNavigator.MoveToBookmark("ImportOfGoodsTaxPaidCgst");bookmarkNavigator.InsertText((Table8_OtherItcRelatedInfo?.ImportOfGoodsTaxPaidCgst ?? 0).ToString("N2", new CultureInfo("en-IN")));
                bookmarkNavigator.MoveToBookmark("ImportOfGoodsTaxPaidSgst");bookmarkNavigator.InsertText((Table8_OtherItcRelatedInfo?.ImportOfGoodsTaxPaidSgst ?? 0).ToString("N2", new CultureInfo("en-IN")));
                bookmarkNavigator.MoveToBookmark("ImportOfGoodsTaxPaidIgst");bookmarkNavigator.InsertText((Table8_OtherItcRelatedInfo?.ImportOfGoodsTaxPaidIgst ?? 0).ToString("N2", new CultureInfo("en-IN")));
                bookmarkNavigator.MoveToBookmark("ImportOfGoodsTaxPaidCess");bookmarkNavigator.InsertText((Table8_OtherItcRelatedInfo?.ImportOfGoodsTaxPaidCess ?? 0).ToString("N2", new CultureInfo("en-IN")));
                bookmarkNavigator.MoveToBookmark("ImportOfGoodsItcAvailedCgst");bookmarkNavigator.InsertText((Table8_OtherItcRelatedInfo?.ImportOfGoodsItcAvailedCgst ?? 0).ToString("N2", new CultureInfo("en-IN")));
                bookmarkNavigator.MoveToBookmark("ImportOfGoodsItcAvailedSgst");bookmarkNavigator.InsertText((Table8_OtherItcRelatedInfo?.ImportOfGoodsItcAvailedSgst ?? 0).ToString("N2", new CultureInfo("en-IN")));
                bookmarkNavigator.MoveToBookmark("ImportOfGoodsItcAvailedIgst");bookmarkNavigator.InsertText((Table8_OtherItcRelatedInfo?.ImportOfGoodsItcAvailedIgst ?? 0).ToString("N2", new CultureInfo("en-IN")));
                bookmarkNavigator.MoveToBookmark("ImportOfGoodsItcAvailedCess");bookmarkNavigator.InsertText((Table8_OtherItcRelatedInfo?.ImportOfGoodsItcAvailedCess ?? 0).ToString("N2", new CultureInfo("en-IN")));
                bookmarkNavigator.MoveToBookmark("DifferenceGHCgst");bookmarkNavigator.InsertText((Table8_OtherItcRelatedInfo?.DifferenceGHCgst ?? 0).ToString("N2", new CultureInfo("en-IN")));
                bookmarkNavigator.MoveToBookmark("DifferenceGHSgst");bookmarkNavigator.InsertText((Table8_OtherItcRelatedInfo?.DifferenceGHSgst ?? 0).ToString("N2", new CultureInfo("en-IN")));
                bookmarkNavigator.MoveToBookmark("DifferenceGHIgst");bookmarkNavigator.InsertText((Table8_OtherItcRelatedInfo?.DifferenceGHIgst ?? 0).ToString("N2", new CultureInfo("en-IN")));
                bookmarkNavigator.MoveToBookmark("DifferenceGHCess");bookmarkNavigator.InsertText((Table8_OtherItcRelatedInfo?.DifferenceGHCess ?? 0).ToString("N2", new CultureInfo("en-IN")));
                bookmarkNavigator.MoveToBookmark("ImportOfGoodsItcNotAvailedCgst");bookmarkNavigator.InsertText((Table8_OtherItcRelatedInfo?.ImportOfGoodsItcNotAvailedCgst ?? 0).ToString("N2", new CultureInfo("en-IN")));
                bookmarkNavigator.MoveToBookmark("ImportOfGoodsItcNotAvailedSgst");bookmarkNavigator.InsertText((Table8_OtherItcRelatedInfo?.ImportOfGoodsItcNotAvailedSgst ?? 0).ToString("N2", new CultureInfo("en-IN")));
                bookmarkNavigator.MoveToBookmark("ImportOfGoodsItcNotAvailedIgst");bookmarkNavigator.InsertText((Table8_OtherItcRelatedInfo?.ImportOfGoodsItcNotAvailedIgst ?? 0).ToString("N2", new CultureInfo("en-IN")));
                bookmarkNavigator.MoveToBookmark("ImportOfGoodsItcNotAvailedCess");bookmarkNavigator.InsertText((Table8_OtherItcRelatedInfo?.ImportOfGoodsItcNotAvailedCess ?? 0).ToString("N2", new CultureInfo("en-IN")));
                // TotalItcLapsed is the last Table 8 row.
                bookmarkNavigator.MoveToBookmark("TotalItcLapsedCgst");bookmarkNavigator.InsertText((Table8_OtherItcRelatedInfo?.TotalItcLapsedCgst ?? 0).ToString("N2", new CultureInfo("en-IN")));
                bookmarkNavigator.MoveToBookmark("TotalItcLapsedSgst");bookmarkNavigator.InsertText((Table8_OtherItcRelatedInfo?.TotalItcLapsedSgst ?? 0).ToString("N2", new CultureInfo("en-IN")));
                bookmarkNavigator.MoveToBookmark("TotalItcLapsedIgst");bookmarkNavigator.InsertText((Table8_OtherItcRelatedInfo?.TotalItcLapsedIgst ?? 0).ToString("N2", new CultureInfo("en-IN")));
                bookmarkNavigator.MoveToBookmark("TotalItcLapsedCess");bookmarkNavigator.InsertText((Table8_OtherItcRelatedInfo?.TotalItcLapsedCess ?? 0).ToString("N2", new CultureInfo("en-IN")));
                // Table 9 starts here and reads from Table9_DetailsOfTaxPaid. For each tax head
                // there is a payable figure, a paid-in-cash figure and one or more
                // paid-through-ITC figures. IGST has ITC columns for CGST, SGST and IGST.
                bookmarkNavigator.MoveToBookmark("IgstTaxPayable");bookmarkNavigator.InsertText((Table9_DetailsOfTaxPaid?.IgstTaxPayable ?? 0).ToString("N2", new CultureInfo("en-IN")));
                bookmarkNavigator.MoveToBookmark("IgstTaxPaidByCash");bookmarkNavigator.InsertText((Table9_DetailsOfTaxPaid?.IgstTaxPaidByCash ?? 0).ToString("N2", new CultureInfo("en-IN")));
                bookmarkNavigator.MoveToBookmark("IgstTaxPaidByItcCgst");bookmarkNavigator.InsertText((Table9_DetailsOfTaxPaid?.IgstTaxPaidByItcCgst ?? 0).ToString("N2", new CultureInfo("en-IN")));
                bookmarkNavigator.MoveToBookmark("IgstTaxPaidByItcSgst");bookmarkNavigator.InsertText((Table9_DetailsOfTaxPaid?.IgstTaxPaidByItcSgst ?? 0).ToString("N2", new CultureInfo("en-IN")));
                bookmarkNavigator.MoveToBookmark("IgstTaxPaidByItcIgst");bookmarkNavigator.InsertText((Table9_DetailsOfTaxPaid?.IgstTaxPaidByItcIgst ?? 0).ToString("N2", new CultureInfo("en-IN")));
                // CGST can be paid through CGST or IGST ITC only, so it has exactly those two ITC
                // bookmarks. SGST below follows the same pattern with SGST and IGST.
                bookmarkNavigator.MoveToBookmark("CgstTaxPayable");bookmarkNavigator.InsertText((Table9_DetailsOfTaxPaid?.CgstTaxPayable ?? 0).ToString("N2", new CultureInfo("en-In")));
                bookmarkNavigator.MoveToBookmark("CgstTaxPaidByCash");bookmarkNavigator.InsertText((Table9_DetailsOfTaxPaid?.CgstTaxPaidByCash ?? 0).ToString("N2", new CultureInfo("en-In")));
                bookmarkNavigator.MoveToBookmark("CgstTaxPaidByItcCgst");bookmarkNavigator.InsertText((Table9_DetailsOfTaxPaid?.CgstTaxPaidByItcCgst ?? 0).ToString("N2", new CultureInfo("en-In")));
                bookmarkNavigator.MoveToBookmark("CgstTaxPaidByItcIgst");bookmarkNavigator.InsertText((Table9_DetailsOfTaxPaid?.CgstTaxPaidByItcIgst ?? 0).ToString("N2", new CultureInfo("en-In")));
                bookmarkNavigator.MoveToBookmark("SgstTaxPayable");bookmarkNavigator.InsertText((Table9_DetailsOfTaxPaid?.SgstTaxPayable ?? 0).ToString("N2", new CultureInfo("en-In")));
                bookmarkNavigator.MoveToBookmark("SgstTaxPaidByCash");bookmarkNavigator.InsertText((Table9_DetailsOfTaxPaid?.SgstTaxPaidByCash ?? 0).ToString("N2", new CultureInfo("en-In")));
                bookmarkNavigator.MoveToBookmark("SgstTaxPaidByItcSgst");bookmarkNavigator.InsertText((Table9_DetailsOfTaxPaid?.SgstTaxPaidByItcSgst ?? 0).ToString("N2", new CultureInfo("en-In")));
                bookmarkNavigator.MoveToBookmark("SgstTaxPaidByItcIgst");bookmarkNavigator.InsertText((Table9_DetailsOfTaxPaid?.SgstTaxPaidByItcIgst ?? 0).ToString("N2", new CultureInfo("en-In")));
                // Cess has a single ITC column, CessTaxPaidByItcCess.
                bookmarkNavigator.MoveToBookmark("CessTaxPayable");bookmarkNavigator.InsertText((Table9_DetailsOfTaxPaid?.CessTaxPayable ?? 0).ToString("N2", new CultureInfo("en-In")));
                bookmarkNavigator.MoveToBookmark("CessTaxPaidByCash");bookmarkNavigator.InsertText((Table9_DetailsOfTaxPaid?.CessTaxPaidByCash ?? 0).ToString("N2", new CultureInfo("en-In")));
                bookmarkNavigator.MoveToBookmark("CessTaxPaidByItcCess");bookmarkNavigator.InsertText((Table9_DetailsOfTaxPaid?.CessTaxPaidByItcCess ?? 0).ToString("N2", new CultureInfo("en-In")));
                // Interest, late fees, penalty and other have only payable and paid-by-cash
                // bookmarks, with no ITC columns.
                bookmarkNavigator.MoveToBookmark("InterestPayable");bookmarkNavigator.InsertText((Table9_DetailsOfTaxPaid?.InterestPayable ?? 0).ToString("N2", new CultureInfo("en-In")));
                bookmarkNavigator.MoveToBookmark("InterestPaidByCash");bookmarkNavigator.InsertText((Table9_DetailsOfTaxPaid?.InterestPaidByCash ?? 0).ToString("N2", new CultureInfo("en-In")));
                bookmarkNavigator.MoveToBookmark("LateFeesPayable");bookmarkNavigator.InsertText((Table9_DetailsOfTaxPaid?.LateFeesPayable ?? 0).ToString("N2", new CultureInfo("en-In")));
                bookmarkNavigator.MoveToBookmark("LateFeesPaidByCash");bookmarkNavigator.InsertText((Table9_DetailsOfTaxPaid?.LateFeesPaidByCash ?? 0).ToString("N2", new CultureInfo("en-In")));
                bookmarkNavigator.MoveToBookmark("PenaltyPayable");bookmarkNavigator.InsertText((Table9_DetailsOfTaxPaid?.PenaltyPayable ?? 0).ToString("N2", new CultureInfo("en-In")));
                bookmarkNavigator.MoveToBookmark("PenaltyPaidByCash");bookmarkNavigator.InsertText((Table9_DetailsOfTaxPaid?.PenaltyPaidByCash ?? 0).ToString("N2", new CultureInfo("en-In")));
                bookmarkNavigator.MoveToBookmark("OtherPayable");bookmarkNavigator.InsertText((Table9_DetailsOfTaxPaid?.OtherPayable ?? 0).ToString("N2", new CultureInfo("en-In")));
                bookmarkNavigator.MoveToBookmark("OtherPaidByCash");bookmarkNavigator.InsertText((Table9_DetailsOfTaxPaid?.OtherPaidByCash ?? 0).ToString("N2", new CultureInfo("en-In")));
                // Table 10 starts here and reads from Table10_PrevYearTranDeclaredInCurrentFY.
                // Debit note and credit note amendments carry taxable value plus four tax heads.
                bookmarkNavigator.MoveToBookmark("DebitNoteAmendmentTaxableValue");bookmarkNavigator.InsertText((Table10_PrevYearTranDeclaredInCurrentFY?.DebitNoteAmendmentTaxableValue ?? 0).ToString("N2", new CultureInfo("en-In")));
                bookmarkNavigator.MoveToBookmark("DebitNoteAmendmentCgst");bookmarkNavigator.InsertText((Table10_PrevYearTranDeclaredInCurrentFY?.DebitNoteAmendmentCgst ?? 0).ToString("N2", new CultureInfo("en-In")));
                bookmarkNavigator.MoveToBookmark("DebitNoteAmendmentSgst");bookmarkNavigator.InsertText((Table10_PrevYearTranDeclaredInCurrentFY?.DebitNoteAmendmentSgst ?? 0).ToString("N2", new CultureInfo("en-In")));
                bookmarkNavigator.MoveToBookmark("DebitNoteAmendmentIgst");bookmarkNavigator.InsertText((Table10_PrevYearTranDeclaredInCurrentFY?.DebitNoteAmendmentIgst ?? 0).ToString("N2", new CultureInfo("en-In")));
                bookmarkNavigator.MoveToBookmark("DebitNoteAmendmentCess");bookmarkNavigator.InsertText((Table10_PrevYearTranDeclaredInCurrentFY?.DebitNoteAmendmentCess ?? 0).ToString("N2", new CultureInfo("en-In")));
                bookmarkNavigator.MoveToBookmark("CreditNoteAmendmentTaxableValue");bookmarkNavigator.InsertText((Table10_PrevYearTranDeclaredInCurrentFY?.CreditNoteAmendmentTaxableValue ?? 0).ToString("N2", new CultureInfo("en-In")));
                bookmarkNavigator.MoveToBookmark("CreditNoteAmendmentCgst");bookmarkNavigator.InsertText((Table10_PrevYearTranDeclaredInCurrentFY?.CreditNoteAmendmentCgst ?? 0).ToString("N2", new CultureInfo("en-In")));
                bookmarkNavigator.MoveToBookmark("CreditNoteAmendmentSgst");bookmarkNavigator.InsertText((Table10_PrevYearTranDeclaredInCurrentFY?.CreditNoteAmendmentSgst ?? 0).ToString("N2", new CultureInfo("en-In")));
                bookmarkNavigator.MoveToBookmark("CreditNoteAmendmentIgst");bookmarkNavigator.InsertText((Table10_PrevYearTranDeclaredInCurrentFY?.CreditNoteAmendmentIgst ?? 0).ToString("N2", new CultureInfo("en-In")));
                bookmarkNavigator.MoveToBookmark("CreditNoteAmendmentCess");bookmarkNavigator.InsertText((Table10_PrevYearTranDeclaredInCurrentFY?.CreditNoteAmendmentCess ?? 0).ToString("N2", new CultureInfo("en-In")));
                // The ItcReversal and ItcAvailed rows have four tax columns each and no taxable
                // value.
                bookmarkNavigator.MoveToBookmark("ItcReversalCgst");bookmarkNavigator.InsertText((Table10_PrevYearTranDeclaredInCurrentFY?.ItcReversalCgst ?? 0).ToString("N2", new CultureInfo("en-In")));
                bookmarkNavigator.MoveToBookmark("ItcReversalSgst");bookmarkNavigator.InsertText((Table10_PrevYearTranDeclaredInCurrentFY?.ItcReversalSgst ?? 0).ToString("N2", new CultureInfo("en-In")));
                bookmarkNavigator.MoveToBookmark("ItcReversalIgst");bookmarkNavigator.InsertText((Table10_PrevYearTranDeclaredInCurrentFY?.ItcReversalIgst ?? 0).ToString("N2", new CultureInfo("en-In")));
                bookmarkNavigator.MoveToBookmark("ItcReversalCess");bookmarkNavigator.InsertText((Table10_PrevYearTranDeclaredInCurrentFY?.ItcReversalCess ?? 0).ToString("N2", new CultureInfo("en-In")));
                bookmarkNavigator.MoveToBookmark("ItcAvailedCgst");bookmarkNavigator.InsertText((Table10_PrevYearTranDeclaredInCurrentFY?.ItcAvailedCgst ?? 0).ToString("N2", new CultureInfo("en-In")));
                bookmarkNavigator.MoveToBookmark("ItcAvailedSgst");bookmarkNavigator.InsertText((Table10_PrevYearTranDeclaredInCurrentFY?.ItcAvailedSgst ?? 0).ToString("N2", new CultureInfo("en-In")));
                bookmarkNavigator.MoveToBookmark("ItcAvailedIgst");bookmarkNavigator.InsertText((Table10_PrevYearTranDeclaredInCurrentFY?.ItcAvailedIgst ?? 0).ToString("N2", new CultureInfo("en-In")));
                bookmarkNavigator.MoveToBookmark("ItcAvailedCess");bookmarkNavigator.InsertText((Table10_PrevYearTranDeclaredInCurrentFY?.ItcAvailedCess ?? 0).ToString("N2", new CultureInfo("en-In")));
                // The table10 prefix separates these TotalTurnover bookmarks from the Table 5 ones
                // of the same base name.
                bookmarkNavigator.MoveToBookmark("table10TotalTurnoverTaxableValue");bookmarkNavigator.InsertText((Table10_PrevYearTranDeclaredInCurrentFY?.TotalTurnoverTaxableValue ?? 0).ToString("N2", new CultureInfo("en-In")));
                bookmarkNavigator.MoveToBookmark("table10TotalTurnoverCgst");bookmarkNavigator.InsertText((Table10_PrevYearTranDeclaredInCurrentFY?.TotalTurnoverCgst ?? 0).ToString("N2", new CultureInfo("en-In")));
                bookmarkNavigator.MoveToBookmark("table10TotalTurnoverSgst");bookmarkNavigator.InsertText((Table10_PrevYearTranDeclaredInCurrentFY?.TotalTurnoverSgst ?? 0).ToString("N2", new CultureInfo("en-In")));
                bookmarkNavigator.MoveToBookmark("table10TotalTurnoverIgst");bookmarkNavigator.InsertText((Table10_PrevYearTranDeclaredInCurrentFY?.TotalTurnoverIgst ?? 0).ToString("N2", new CultureInfo("en-In")));
                bookmarkNavigator.MoveToBookmark("table10TotalTurnoverCess");bookmarkNavigator.InsertText((Table10_PrevYearTranDeclaredInCurrentFY?.TotalTurnoverCess ?? 0).ToString("N2", new CultureInfo("en-In")));
                // Table 14 uses a table14 prefix on every bookmark, because its property names
                // repeat Table 9 names. Each head has a payable and a paid value.
                bookmarkNavigator.MoveToBookmark("table14IgstTaxPayable");bookmarkNavigator.InsertText((Table14_DifferentialTaxPaid?.IgstTaxPayable ?? 0).ToString("N2", new CultureInfo("en-In")));
                bookmarkNavigator.MoveToBookmark("table14IgstTaxPaid");bookmarkNavigator.InsertText((Table14_DifferentialTaxPaid?.IgstTaxPaid ?? 0).ToString("N2", new CultureInfo("en-In")));
                bookmarkNavigator.MoveToBookmark("table14CgstTaxPayable");bookmarkNavigator.InsertText((Table14_DifferentialTaxPaid?.CgstTaxPayable ?? 0).ToString("N2", new CultureInfo("en-In")));
                bookmarkNavigator.MoveToBookmark("table14CgstTaxPaid");bookmarkNavigator.InsertText((Table14_DifferentialTaxPaid?.CgstTaxPaid ?? 0).ToString("N2", new CultureInfo("en-In")));
                bookmarkNavigator.MoveToBookmark("table14SgstTaxPayable");bookmarkNavigator.InsertText((Table14_DifferentialTaxPaid?.SgstTaxPayable ?? 0).ToString("N2", new CultureInfo("en-In")));
                bookmarkNavigator.MoveToBookmark("table14SgstTaxPaid");bookmarkNavigator.InsertText((Table14_DifferentialTaxPaid?.SgstTaxPaid ?? 0).ToString("N2", new CultureInfo("en-In")));
                bookmarkNavigator.MoveToBookmark("table14CessTaxPayable");bookmarkNavigator.InsertText((Table14_DifferentialTaxPaid?.CessTaxPayable ?? 0).ToString("N2", new CultureInfo("en-In")));
                bookmarkNavigator.MoveToBookmark("table14CessTaxPaid");bookmarkNavigator.InsertText((Table14_DifferentialTaxPaid?.CessTaxPaid ?? 0).ToString("N2", new CultureInfo("en-In")));
                bookmarkNavigator.MoveToBookmark("table14InterestPayable");bookmarkNavigator.InsertText((Table14_DifferentialTaxPaid?.InterestPayable ?? 0).ToString("N2", new CultureInfo("en-In")));
                bookmarkNavigator.MoveToBookmark("table14InterestPaid");bookmarkNavigator.InsertText((Table14_DifferentialTaxPaid?.InterestPaid ?? 0).ToString("N2", new CultureInfo("en-In")));
                // Table 15 starts here, with refunds claimed, sanctioned, rejected and pending,
                // four tax heads each.
                bookmarkNavigator.MoveToBookmark("RefundClaimedCgst");bookmarkNavigator.InsertText((Table15_OtherInfoDemandsAndRefunds?.RefundClaimedCgst ?? 0).ToString("N2", new CultureInfo("en-IN")));
                bookmarkNavigator.MoveToBookmark("RefundClaimedSgst");bookmarkNavigator.InsertText((Table15_OtherInfoDemandsAndRefunds?.RefundClaimedSgst ?? 0).ToString("N2", new CultureInfo("en-IN")));
                bookmarkNavigator.MoveToBookmark("RefundClaimedIgst");bookmarkNavigator.InsertText((Table15_OtherInfoDemandsAndRefunds?.RefundClaimedIgst ?? 0).ToString("N2", new CultureInfo("en-IN")));
                bookmarkNavigator.MoveToBookmark("RefundClaimedCess");bookmarkNavigator.InsertText((Table15_OtherInfoDemandsAndRefunds?.RefundClaimedCess ?? 0).ToString("N2", new CultureInfo("en-IN")));
                bookmarkNavigator.MoveToBookmark("RefundSanctionedCgst");bookmarkNavigator.InsertText((Table15_OtherInfoDemandsAndRefunds?.RefundSanctionedCgst ?? 0).ToString("N2", new CultureInfo("en-IN")));
                bookmarkNavigator.MoveToBookmark("RefundSanctionedSgst");bookmarkNavigator.InsertText((Table15_OtherInfoDemandsAndRefunds?.RefundSanctionedSgst ?? 0).ToString("N2", new CultureInfo("en-IN")));
                bookmarkNavigator.MoveToBookmark("RefundSanctionedIgst");bookmarkNavigator.InsertText((Table15_OtherInfoDemandsAndRefunds?.RefundSanctionedIgst ?? 0).ToString("N2", new CultureInfo("en-IN")));
                bookmarkNavigator.MoveToBookmark("RefundSanctionedCess");bookmarkNavigator.InsertText((Table15_OtherInfoDemandsAndRefunds?.RefundSanctionedCess ?? 0).ToString("N2", new CultureInfo("en-IN")));
                bookmarkNavigator.MoveToBookmark("RefundRejectedCgst");bookmarkNavigator.InsertText((Table15_OtherInfoDemandsAndRefunds?.RefundRejectedCgst ?? 0).ToString("N2", new CultureInfo("en-IN")));
                bookmarkNavigator.MoveToBookmark("RefundRejectedSgst");bookmarkNavigator.InsertText((Table15_OtherInfoDemandsAndRefunds?.RefundRejectedSgst ?? 0).ToString("N2", new CultureInfo("en-IN")));
                bookmarkNavigator.MoveToBookmark("RefundRejectedIgst");bookmarkNavigator.InsertText((Table15_OtherInfoDemandsAndRefunds?.RefundRejectedIgst ?? 0).ToString("N2", new CultureInfo("en-IN")));
                bookmarkNavigator.MoveToBookmark("RefundRejectedCess");bookmarkNavigator.InsertText((Table15_OtherInfoDemandsAndRefunds?.RefundRejectedCess ?? 0).ToString("N2", new CultureInfo("en-IN")));
                bookmarkNavigator.MoveToBookmark("RefundPendingCgst");bookmarkNavigator.InsertText((Table15_OtherInfoDemandsAndRefunds?.RefundPendingCgst ?? 0).ToString("N2", new CultureInfo("en-IN")));
                bookmarkNavigator.MoveToBookmark("RefundPendingSgst");bookmarkNavigator.InsertText((Table15_OtherInfoDemandsAndRefunds?.RefundPendingSgst ?? 0).ToString("N2", new CultureInfo("en-IN")));
                bookmarkNavigator.MoveToBookmark("RefundPendingIgst");bookmarkNavigator.InsertText((Table15_OtherInfoDemandsAndRefunds?.RefundPendingIgst ?? 0).ToString("N2", new CultureInfo("en-IN")));
                bookmarkNavigator.MoveToBookmark("RefundPendingCess");bookmarkNavigator.InsertText((Table15_OtherInfoDemandsAndRefunds?.RefundPendingCess ?? 0).ToString("N2", new CultureInfo("en-IN")));
                // Tax demand rows add interest, penalty and late fee columns to the four tax
                // heads, and the paid and pending rows below repeat the same seven-column layout.
                bookmarkNavigator.MoveToBookmark("TaxDemandCgst");bookmarkNavigator.InsertText((Table15_OtherInfoDemandsAndRefunds?.TaxDemandCgst ?? 0).ToString("N2", new CultureInfo("en-IN")));
                bookmarkNavigator.MoveToBookmark("TaxDemandSgst");bookmarkNavigator.InsertText((Table15_OtherInfoDemandsAndRefunds?.TaxDemandSgst ?? 0).ToString("N2", new CultureInfo("en-IN")));
                bookmarkNavigator.MoveToBookmark("TaxDemandIgst");bookmarkNavigator.InsertText((Table15_OtherInfoDemandsAndRefunds?.TaxDemandIgst ?? 0).ToString("N2", new CultureInfo("en-IN")));
                bookmarkNavigator.MoveToBookmark("TaxDemandCess");bookmarkNavigator.InsertText((Table15_OtherInfoDemandsAndRefunds?.TaxDemandCess ?? 0).ToString("N2", new CultureInfo("en-IN")));
                bookmarkNavigator.MoveToBookmark("TaxDemandInterest");bookmarkNavigator.InsertText((Table15_OtherInfoDemandsAndRefunds?.TaxDemandInterest ?? 0).ToString("N2", new CultureInfo("en-IN")));
                bookmarkNavigator.MoveToBookmark("TaxDemandPenalty");bookmarkNavigator.InsertText((Table15_OtherInfoDemandsAndRefunds?.TaxDemandPenalty ?? 0).ToString("N2", new CultureInfo("en-IN")));
                bookmarkNavigator.MoveToBookmark("TaxDemandLateFee");bookmarkNavigator.InsertText((Table15_OtherInfoDemandsAndRefunds?.TaxDemandLateFee ?? 0).ToString("N2", new CultureInfo("en-IN")));
                bookmarkNavigator.MoveToBookmark("TaxDemandPaidCgst");bookmarkNavigator.InsertText((Table15_OtherInfoDemandsAndRefunds?.TaxDemandPaidCgst ?? 0).ToString("N2", new CultureInfo("en-IN")));
                bookmarkNavigator.MoveToBookmark("TaxDemandPaidSgst");bookmarkNavigator.InsertText((Table15_OtherInfoDemandsAndRefunds?.TaxDemandPaidSgst ?? 0).ToString("N2", new CultureInfo("en-IN")));
                bookmarkNavigator.MoveToBookmark("TaxDemandPaidIgst");bookmarkNavigator.InsertText((Table15_OtherInfoDemandsAndRefunds?.TaxDemandPaidIgst ?? 0).ToString("N2", new CultureInfo("en-IN")));
                bookmarkNavigator.MoveToBookmark("TaxDemandPaidCess");bookmarkNavigator.InsertText((Table15_OtherInfoDemandsAndRefunds?.TaxDemandPaidCess ?? 0).ToString("N2", new CultureInfo("en-IN")));
                bookmarkNavigator.MoveToBookmark("TaxDemandPaidInterest");bookmarkNavigator.InsertText((Table15_OtherInfoDemandsAndRefunds?.TaxDemandPaidInterest ?? 0).ToString("N2", new CultureInfo("en-IN")));
                bookmarkNavigator.MoveToBookmark("TaxDemandPaidPenalty");bookmarkNavigator.InsertText((Table15_OtherInfoDemandsAndRefunds?.TaxDemandPaidPenalty ?? 0).ToString("N2", new CultureInfo("en-IN")));
                bookmarkNavigator.MoveToBookmark("TaxDemandPaidLateFee");bookmarkNavigator.InsertText((Table15_OtherInfoDemandsAndRefunds?.TaxDemandPaidLateFee ?? 0).ToString("N2", new CultureInfo("en-IN")));
                bookmarkNavigator.MoveToBookmark("TaxDemandPendingCgst");bookmarkNavigator.InsertText((Table15_OtherInfoDemandsAndRefunds?.TaxDemandPendingCgst ?? 0).ToString("N2", new CultureInfo("en-IN")));
                bookmarkNavigator.MoveToBookmark("TaxDemandPendingSgst");bookmarkNavigator.InsertText((Table15_OtherInfoDemandsAndRefunds?.TaxDemandPendingSgst ?? 0).ToString("N2", new CultureInfo("en-IN")));
                bookmarkNavigator.MoveToBookmark("TaxDemandPendingIgst");bookmarkNavigator.InsertText((Table15_OtherInfoDemandsAndRefunds?.TaxDemandPendingIgst ?? 0).ToString("N2", new CultureInfo("en-IN")));
                bookmarkNavigator.MoveToBookmark("TaxDemandPendingCess");bookmarkNavigator.InsertText((Table15_OtherInfoDemandsAndRefunds?.TaxDemandPendingCess ?? 0).ToString("N2", new CultureInfo("en-IN")));
                bookmarkNavigator.MoveToBookmark("TaxDemandPendingInterest");bookmarkNavigator.InsertText((Table15_OtherInfoDemandsAndRefunds?.TaxDemandPendingInterest ?? 0).ToString("N2", new CultureInfo("en-IN")));
                bookmarkNavigator.MoveToBookmark("TaxDemandPendingPenalty");bookmarkNavigator.InsertText((Table15_OtherInfoDemandsAndRefunds?.TaxDemandPendingPenalty ?? 0).ToString("N2", new CultureInfo("en-IN")));
                bookmarkNavigator.MoveToBookmark("TaxDemandPendingLateFee");bookmarkNavigator.InsertText((Table15_OtherInfoDemandsAndRefunds?.TaxDemandPendingLateFee ?? 0).ToString("N2", new CultureInfo("en-IN")));
                // Table 16 starts here. The composition supply row has only a taxable value. The
                // deemed supply and goods-sent-not-returned rows carry taxable value plus four tax
                // heads.
                bookmarkNavigator.MoveToBookmark("CompositionSupplyTaxableValue");bookmarkNavigator.InsertText((Table16_SuppRecFromCompositionTaxPayerDeemedSupplyEtc?.CompositionSupplyTaxableValue ?? 0).ToString("N2", new CultureInfo("en-IN")));
                bookmarkNavigator.MoveToBookmark("DeemedSupplyTaxableValue");bookmarkNavigator.InsertText((Table16_SuppRecFromCompositionTaxPayerDeemedSupplyEtc?.DeemedSupplyTaxableValue ?? 0).ToString("N2", new CultureInfo("en-IN")));
                bookmarkNavigator.MoveToBookmark("DeemedSupplyCgst");bookmarkNavigator.InsertText((Table16_SuppRecFromCompositionTaxPayerDeemedSupplyEtc?.DeemedSupplyCgst ?? 0).ToString("N2", new CultureInfo("en-IN")));
                bookmarkNavigator.MoveToBookmark("DeemedSupplySgst");bookmarkNavigator.InsertText((Table16_SuppRecFromCompositionTaxPayerDeemedSupplyEtc?.DeemedSupplySgst ?? 0).ToString("N2", new CultureInfo("en-IN")));
                bookmarkNavigator.MoveToBookmark("DeemedSupplyIgst");bookmarkNavigator.InsertText((Table16_SuppRecFromCompositionTaxPayerDeemedSupplyEtc?.DeemedSupplyIgst ?? 0).ToString("N2", new CultureInfo("en-IN")));
                bookmarkNavigator.MoveToBookmark("DeemedSupplyCess");bookmarkNavigator.InsertText((Table16_SuppRecFromCompositionTaxPayerDeemedSupplyEtc?.DeemedSupplyCess ?? 0).ToString("N2", new CultureInfo("en-IN")));
                bookmarkNavigator.MoveToBookmark("GoodsSentNotReturnedTaxableValue");bookmarkNavigator.InsertText((Table16_SuppRecFromCompositionTaxPayerDeemedSupplyEtc?.GoodsSentNotReturnedTaxableValue ?? 0).ToString("N2", new CultureInfo("en-IN")));
                bookmarkNavigator.MoveToBookmark("GoodsSentNotReturnedCgst");bookmarkNavigator.InsertText((Table16_SuppRecFromCompositionTaxPayerDeemedSupplyEtc?.GoodsSentNotReturnedCgst ?? 0).ToString("N2", new CultureInfo("en-IN")));
                bookmarkNavigator.MoveToBookmark("GoodsSentNotReturnedSgst");bookmarkNavigator.InsertText((Table16_SuppRecFromCompositionTaxPayerDeemedSupplyEtc?.GoodsSentNotReturnedSgst ?? 0).ToString("N2", new CultureInfo("en-IN")));
                bookmarkNavigator.MoveToBookmark("GoodsSentNotReturnedIgst");bookmarkNavigator.InsertText((Table16_SuppRecFromCompositionTaxPayerDeemedSupplyEtc?.GoodsSentNotReturnedIgst ?? 0).ToString("N2", new CultureInfo("en-IN")));
                // Every figure above is written as "N2" in the en-IN culture, which uses Indian
                // digit grouping. For example, 1234567.5 becomes "12,34,567.50". A missing table
                // object or null field prints as "0.00", never as an empty cell.
                bookmarkNavigator.MoveToBookmark("GoodsSentNotReturnedCess");bookmarkNavigator.InsertText((Table16_SuppRecFromCompositionTaxPayerDeemedSupplyEtc?.GoodsSentNotReturnedCess ?? 0).ToString("N2", new CultureInfo("en-IN")));
                // Table 17 rows come from DataSource, not from lstGSTR9. The query result is used
                // only to decide whether a row must be added.
                List<Gstr9.Table17HsnOutSupplySummary> lstGSTR9 = new List<Gstr9.Table17HsnOutSupplySummary>();
                // The await hands control back to the caller while the query runs. Because the
                // method was started on the UI thread, the rest of it continues on that thread
                // afterwards. The save dialog, the message box and Process.Start all run in that
                // continuation. If DataSource is null, reading Gstr9Id throws, and the catch logs
                // it.
                lstGSTR9 = await DatabaseContext.dbGstr9Table17.Where(s => s.Gstr9Id == DataSource.Gstr9Id).ToListAsync();
                // Table 17 is found by its index, not through this bookmark, and nothing is
                // inserted at this position. The move only changes where the navigator points.
                bookmarkNavigator.MoveToBookmark("HSNWiseSummaryofoutwardsupplies");
                // The outward HSN summary is the twelfth table (zero-based index 11) of the first
                // section. Inserting or removing a table earlier in the template shifts this
                // index.
                IWTable table17 = document.Sections[0].Tables[11];
                // Data starts at row index 3, so the first three rows of the template table are
                // left as they are.
                int index = 3;
                // Worked example: DataSource holds items A, B and C, found at positions 0, 1 and 2
                // in lstGSTR9. A fills the existing row 3 with no AddRow. B triggers AddRow and is
                // written at row 4. C triggers AddRow and is written at row 5. If DataSource is
                // empty, row 3 stays blank and the table keeps its template size.
                foreach (var i in DataSource.Table17_HsnOutSupplySummary)
                {
                    // Null entries in the source list are skipped, with no row added and no
                    // counter change.
                    if (i != null)
                    {
                        // The template already holds one empty data row. A new row is appended
                        // only for an item whose position in lstGSTR9 is greater than 0. The first
                        // item fills the existing row, and each later item gets a fresh one before
                        // it is written at index.
                        if (lstGSTR9.IndexOf(i) > 0)
                        {
                            // AddRow appends at the end of the table while index moves up by one
                            // per item. The two stay in step only while the data rows are the last
                            // rows of the template table.
                            table17.AddRow(true, true);
                        }
                        // Cells are addressed as [row, column]. Columns 0 to 8 hold, in order,
                        // HSN/SAC, unit of measure, quantity, taxable value, rate, CGST, SGST,
                        // IGST and cess. Every cell gets its own new paragraph before text is
                        // appended.
                        IWParagraph paragraph = table17[index, 0].AddParagraph();
                        // Text fields fall back to an empty string while numeric fields fall back
                        // to 0. A missing HSN code therefore shows as a blank cell, whereas a
                        // missing quantity shows 0.
                        paragraph.AppendText(i?.HsnSac ?? "");
                        IWParagraph parag = table17[index, 1].AddParagraph();
                        parag.AppendText(i?.UnitOfMeasure ?? "");
                        IWParagraph text = table17[index, 2].AddParagraph();
                        // Quantity and taxable value use plain ToString, without grouping or fixed
                        // decimals. Rate and the tax amounts in this table use the en-IN "N2"
                        // format instead.
                        text.AppendText((i.Quantity ?? 0).ToString()).OwnerParagraph.ParagraphFormat.HorizontalAlignment = Syncfusion.DocIO.DLS.HorizontalAlignment.Right;
                        IWParagraph paragraph1 = table17[index, 3].AddParagraph();
                        // As an example, a taxable value of 123456.75 prints here as 123456.75,
                        // with the decimal separator taken from the machine's current culture. The
                        // same amount in the bookmarked tables prints as 1,23,456.75.
                        paragraph1.AppendText((i.TaxableValue ?? 0).ToString()).OwnerParagraph.ParagraphFormat.HorizontalAlignment = Syncfusion.DocIO.DLS.HorizontalAlignment.Right;
                        IWParagraph text1 = table17[index, 4].AddParagraph();
                        // Rate uses "N2" in en-IN, so a stored 18 prints as 18.00 and a stored
                        // 0.25 as 0.25.
                        text1.AppendText((i.Rate ?? 0).ToString("N2", new CultureInfo("en-IN"))).OwnerParagraph.ParagraphFormat.HorizontalAlignment = Syncfusion.DocIO.DLS.HorizontalAlignment.Right;
                        IWParagraph text2 = table17[index, 5].AddParagraph();
                        // AppendText returns the inserted text range, and OwnerParagraph leads
                        // back to its paragraph. The right alignment set through that chain
                        // applies to the whole cell paragraph, not only to the appended text.
                        // Every numeric column repeats this chain.
                        text2.AppendText((i.Cgst ?? 0).ToString("N2", new CultureInfo("en-IN"))).OwnerParagraph.ParagraphFormat.HorizontalAlignment = Syncfusion.DocIO.DLS.HorizontalAlignment.Right;
                        IWParagraph text3 = table17[index, 6].AddParagraph();
                        text3.AppendText((i.Sgst ?? 0).ToString("N2", new CultureInfo("en-IN"))).OwnerParagraph.ParagraphFormat.HorizontalAlignment = Syncfusion.DocIO.DLS.HorizontalAlignment.Right;
                        IWParagraph text4 = table17[index, 7].AddParagraph();
                        text4.AppendText((i.Igst ?? 0).ToString("N2", new CultureInfo("en-IN"))).OwnerParagraph.ParagraphFormat.HorizontalAlignment = Syncfusion.DocIO.DLS.HorizontalAlignment.Right;
                        IWParagraph text5 = table17[index, 8].AddParagraph();
                        text5.AppendText((i.Cess ?? 0).ToString("N2", new CultureInfo("en-IN"))).OwnerParagraph.ParagraphFormat.HorizontalAlignment = Syncfusion.DocIO.DLS.HorizontalAlignment.Right;
                        // index only advances for non-null items, so null entries leave no gap in
                        // the table.
                        index++;
                    }
                }

                List<Gstr9.Table18HsnInSupplySummary> listGSTR9 = new List<Gstr9.Table18HsnInSupplySummary>();
                // The second query uses the same Gstr9Id as the Table 17 query and also awaits, so
                // the method gives up control once more before Table 18 is filled.
                listGSTR9 = await DatabaseContext.dbGstr9Table18.Where(s => s.Gstr9Id == DataSource.Gstr9Id).ToListAsync();

                // As with Table 17, the table is chosen by its index, and this bookmark move only
                // repositions the navigator.
                bookmarkNavigator.MoveToBookmark("HSNWiseSummaryofInwardsupplies");
                // The inward HSN summary is the thirteenth table (zero-based index 12). It has the
                // same layout as Table 17 and also starts at row 3.
                IWTable table18 = document.Sections[0].Tables[12];
                // Table 18 has its own row counter, independent of index, so the two tables never
                // affect each other's row positions.
                int indexs = 3;
                // Rows are taken from DataSource.Table18_HsnInSupplySummary. The queried list is
                // used only for the position check.
                foreach (var i in DataSource.Table18_HsnInSupplySummary)
                {
                    if (i != null)
                    {
                        // This uses the same row-adding rule as Table 17, applied against
                        // listGSTR9. Here AddRow is called with a single argument.
                        if (listGSTR9.IndexOf(i) > 0)
                        {
                            table18.AddRow(true);
                        }
                        // The columns follow the same nine-column order as Table 17, from HSN/SAC
                        // through cess.
                        IWParagraph paragraph = table18[indexs, 0].AddParagraph();
                        paragraph.AppendText(i?.HsnSac ?? "");
                        IWParagraph parag = table18[indexs, 1].AddParagraph();
                        parag.AppendText(i?.UnitOfMeasure ?? "");
                        IWParagraph text = table18[indexs, 2].AddParagraph();
                        // Every numeric cell in Table 18 uses plain ToString in the current
                        // culture, so its figures are not grouped like those in the rest of the
                        // form.
                        text.AppendText((i.Quantity ?? 0).ToString()).OwnerParagraph.ParagraphFormat.HorizontalAlignment = Syncfusion.DocIO.DLS.HorizontalAlignment.Right;
                        IWParagraph paragraph1 = table18[indexs, 3].AddParagraph();
                        paragraph1.AppendText((i.TaxableValue ?? 0).ToString()).OwnerParagraph.ParagraphFormat.HorizontalAlignment = Syncfusion.DocIO.DLS.HorizontalAlignment.Right;
                        IWParagraph text1 = table18[indexs, 4].AddParagraph();
                        // With plain ToString, a rate of 18 prints as 18 here but as 18.00 in
                        // Table 17, so the same value can look different in the two HSN tables.
                        text1.AppendText((i.Rate ?? 0).ToString()).OwnerParagraph.ParagraphFormat.HorizontalAlignment = Syncfusion.DocIO.DLS.HorizontalAlignment.Right;
                        IWParagraph text2 = table18[indexs, 5].AddParagraph();
                        text2.AppendText((i.Cgst ?? 0).ToString()).OwnerParagraph.ParagraphFormat.HorizontalAlignment = Syncfusion.DocIO.DLS.HorizontalAlignment.Right;
                        IWParagraph text3 = table18[indexs, 6].AddParagraph();
                        text3.AppendText((i.Sgst ?? 0).ToString()).OwnerParagraph.ParagraphFormat.HorizontalAlignment = Syncfusion.DocIO.DLS.HorizontalAlignment.Right;
                        IWParagraph text4 = table18[indexs, 7].AddParagraph();
                        text4.AppendText((i.Igst ?? 0).ToString()).OwnerParagraph.ParagraphFormat.HorizontalAlignment = Syncfusion.DocIO.DLS.HorizontalAlignment.Right;
                        IWParagraph text5 = table18[indexs, 8].AddParagraph();
                        text5.AppendText((i.Cess ?? 0).ToString()).OwnerParagraph.ParagraphFormat.HorizontalAlignment = Syncfusion.DocIO.DLS.HorizontalAlignment.Right;
                        // The counter grows only for non-null items, which keeps it aligned with
                        // the row appended for the same item.
                        indexs++;
                    }
                }

                // Only the first liability entry feeds Table 19. Any further entries are not
                // printed, and a missing entry prints 0 in all four cells.
                var payment = DataSource?.TaxPayableAndOffsetLiabilityDetails?.FirstOrDefault();
                // These four values use plain ToString, without the en-IN "N2" format used
                // elsewhere.
                bookmarkNavigator.MoveToBookmark("table19centaltaxpayable"); bookmarkNavigator.InsertText((payment?.CgstFeesPayable ?? 0).ToString());
                bookmarkNavigator.MoveToBookmark("table19statetaxpayable"); bookmarkNavigator.InsertText((payment?.SgstFeesPayable ?? 0).ToString());
                bookmarkNavigator.MoveToBookmark("table19centraltaxpaid"); bookmarkNavigator.InsertText((payment?.CgstFeesPaid ?? 0).ToString());
                bookmarkNavigator.MoveToBookmark("table19statetaxpaid"); bookmarkNavigator.InsertText((payment?.SgstFeesPaid ?? 0).ToString());
                // There are two outputs. Word export saves the filled template directly. The other
                // path converts it to PDF, opens it, and may send it.
                if (ExportToWord)
                {
                    // This is the Windows Forms SaveFileDialog, aliased at the top of the file so
                    // that it does not clash with the WPF namespaces. It is shown without an owner
                    // window.
                    SaveFileDialog SaveDialog = new SaveFileDialog();
                    // The filter string uses the Windows Forms description|pattern format. It
                    // lists only .docx, so FilterIndex 1 selects that single entry.
                    SaveDialog.Filter = "Export File Name (*.docx)|*.docx";
                    SaveDialog.FilterIndex = 1;
                    SaveDialog.RestoreDirectory = true;
                    // The suggested file name is GSTIN-FY-GSTR9.docx. If the user cancels, nothing
                    // is saved and the last-action text is not updated.
                    SaveDialog.FileName = $"{GSTIN}-{FY}-GSTR9.docx";
                    // The check compares only against Cancel, so any other dialog result counts as
                    // confirmation and triggers the save.
                    if (SaveDialog.ShowDialog() != DialogResult.Cancel)
                    {
                        // The saved file is the filled in-memory document. The template file read
                        // at the start is left unchanged.
                        document.Save(SaveDialog.FileName, FormatType.Docx);
                        // The last-action text is set only after Save returns. If the save throws,
                        // the catch runs instead and this text is not updated.
                        ProgressPanel.apiLastAction = "GSTR-9 Exported to Word.";
                    }
                }
                else
                {
                    // The converter works from the same filled WordDocument, so the PDF shows
                    // every bookmark value and table row written above.
                    DocToPDFConverter converter = new DocToPDFConverter();
                    // ConvertToPDF returns a new PdfDocument. The Word document stays open in
                    // memory, and only the PDF is written to disk.
                    PdfDocument pdfDocument = converter.ConvertToPDF(document);
                    // The PDF is written next to the executable under a fixed name per GSTIN and
                    // FY. A later preview overwrites it, and saving fails if the file is still
                    // open elsewhere.
                    string pdfFileName = $"{AppDomain.CurrentDomain.BaseDirectory.ToString()}\\{GSTIN}-{FY}-GSTR9.pdf";
                    // BaseDirectory usually ends with a path separator already, so the built path
                    // may hold a doubled backslash, which Windows accepts. The name follows the
                    // same GSTIN-FY-GSTR9 pattern as the .docx suggestion.
                    pdfDocument.Save(pdfFileName);
                    // The PDF is closed before the converter is disposed, and both happen before
                    // the file is opened and read back later, so the saved file on disk is
                    // complete by then.
                    pdfDocument.Close();
                    converter.Dispose();
                    // The PDF is opened with the program associated with PDF files by the shell.
                    Process.Start(new ProcessStartInfo(pdfFileName));

                    // The busy indicator is cleared before the pause, so the UI is not shown as
                    // busy while waiting for the WhatsApp prompt.
                    ProgressPanel.inProgress = false;
                    // The WhatsApp prompt appears only five seconds after the PDF has been
                    // launched.
                    await Task.Delay(5000);
                    // The && operator stops at IsWhatsAppEnabled, so when sending is turned off
                    // the question is never shown. The prompt runs after the five-second delay,
                    // whether or not the PDF viewer has opened by then.
                    if (IsWhatsAppEnabled && MessageBox.Show("Do you want to WhatsApp this PDF to TaxPayer", "Send WhatsApp With DataSource", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
                    {
                        // The message is built from the control's TaxPayerName, GSTIN and FY. The
                        // GSTIN here is the control's own, not the one read from the gstr9 record
                        // for the document header.
                        string Msg = $"Dear {TaxPayerName} ({GSTIN}) , Your GSTR-9 for F.Y. {FY} is as attach";
                        // The whole PDF is read back from disk and sent as base64. This happens
                        // only when WhatsApp is enabled and the user answers Yes.
                        string Attachment = Convert.ToBase64String(File.ReadAllBytes(pdfFileName));
                        // Only the file name, without its folder, goes into the event arguments,
                        // while the content travels in base64data.
                        string AttachmentFileName = Path.GetFileName(pdfFileName);
                        // Nothing is sent if no handler is subscribed to SendWhatsApp. The sender
                        // argument is null.
                        SendWhatsApp?.Invoke(null, new CiEntitySendWhatsAppMsgEventArgs() { base64data = Attachment, WhatsAppMsgText = Msg, FileName = AttachmentFileName });
                    }
                }
            }
            catch (Exception ex) { Logger.DBError(ex, ProgressPanel); }
            // This runs after the try on every path except the licence early return, so the busy
            // indicator is always cleared.
            ProgressPanel.inProgress = false;
        }
    }
}
