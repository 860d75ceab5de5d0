/*
 * Fills a Word template with the system-generated GSTR-3B figures stored for the current client,
 * filing period and view mode, then shows the result as a PDF. Each Populated method opens a
 * template through OpenSystemGenerated3BTemplate and stops when that returns null. Otherwise it
 * builds one BookmarksNavigator and passes it, with the same details object, through a fixed run
 * of Insert steps, and ends with SaveSystemGenerated3BPreview, which converts, saves, closes and
 * opens the file. Summary cells take the first row their predicate matches, while breakup cells
 * add up every matching row. Every figure goes through InsertBookmarkAmount and then
 * InsertBookmarkText, which skips bookmarks a template lacks, so one set of routines serves
 * templates with different bookmarks.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using Syncfusion.DocIO.DLS;
using Syncfusion.DocToPDFConverter;
using Syncfusion.Pdf;
using EvviTo.Controls.Common;
using EvviTo.Core;
using static EvviTo.Core.GSTR3B;

namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// Interaction logic for GSTR3BUpload.xaml
    /// </summary>
    public partial class GSTR3BUpload : ApiUCBase
    {
        // The six previews of the system-generated GSTR-3B that btnPreviewSystemGenerated3B_Click
        // chooses between. Each fills a Word template from the auto-population details saved by
        // "Auto Fill From GSTN" (GSTR3BAPI) the way btnPrintForm_Click fills the GSTR-3B print:
        // figures go to bookmarks, the 3.2 place-of-supply rows to the template's fifth table.
        // The summary bookmarks carry the print's names (OutTaxableValue, IMPGIGSTAmt ...), the
        // table-wise breakup bookmarks are named <table><point>_<TaxableValue|Igst|Cgst|Sgst|Cess>.

        /// <summary>Returns before January 2023 (and 2022-23 April to December).</summary>
        private async Task PopulatedSystemGenerated3B()
        {
            // The template path is relative, unlike the PDF path, which is built from the
            // application base directory. When no details exist the method has already shown the
            // message, and nothing has been opened.
            var document = OpenSystemGenerated3BTemplate("Templates\\GSTR3B-System-Generated.docx", out var details);
            if (document == null)
                return;
            // One navigator serves every insert step. Each write moves to its own bookmark first,
            // so the steps do not depend on where the previous one left the cursor.
            BookmarksNavigator bookmarkNavigator = new BookmarksNavigator(document);
            InsertSystemGenerated3BSummary(document, bookmarkNavigator, details);
            // Saving must come last because it closes the document; nothing can be written after
            // it.
            await SaveSystemGenerated3BPreview(document);
        }

        /// <summary>Monthly returns from January 2023: adds 4D2, the e-commerce rows of 3.1.1 and the
        /// breakup of the tables behind 3.1 and 4.</summary>
        private async Task PopulatedSystemGenerated3BJan2023Onwards()
        {
            // Same opening step as the older layout; only the template file differs.
            var document = OpenSystemGenerated3BTemplate("Templates\\GSTR3B-System-Generated-Jan-2023.docx", out var details);
            if (document == null)
                return;
            BookmarksNavigator bookmarkNavigator = new BookmarksNavigator(document);
            // The common summary is written first, then the January 2023 additions and the monthly
            // breakup. They write to different bookmark names, so none overwrites another.
            InsertSystemGenerated3BSummary(document, bookmarkNavigator, details);
            InsertSystemGenerated3BSummaryJan2023(bookmarkNavigator, details);
            InsertSystemGenerated3BBreakup(bookmarkNavigator, details);
            await SaveSystemGenerated3BPreview(document);
        }

        /// <summary>Monthly returns from January 2024: adds the e-commerce tables 14 and 15 of GSTR-1;
        /// from F.Y. 2025-2026 with that year's template.</summary>
        private async Task PopulatedSystemGenerated3BJan2024Onwards(string templateFile = "Templates\\GSTR3B-System-Generated-Jan-2024.docx")
        {
            // Callers may pass another template (the F.Y. 2025-2026 one). The fill steps stay the
            // same, so that template must use the same bookmark names, or its cells are silently
            // left unfilled.
            var document = OpenSystemGenerated3BTemplate(templateFile, out var details);
            if (document == null)
                return;
            BookmarksNavigator bookmarkNavigator = new BookmarksNavigator(document);
            InsertSystemGenerated3BSummary(document, bookmarkNavigator, details);
            InsertSystemGenerated3BSummaryJan2023(bookmarkNavigator, details);
            InsertSystemGenerated3BBreakup(bookmarkNavigator, details);
            // Only this layout adds the e-commerce breakup of GSTR-1 tables 14 and 15.
            InsertSystemGenerated3BEcommerceBreakup(bookmarkNavigator, details);
            await SaveSystemGenerated3BPreview(document);
        }

        /// <summary>Quarterly returns from January 2023 (from F.Y. 2025-2026 with that year's template):
        /// the breakup rows carry the form after a dash ("4A-IFF", "4A-GSTR1"), so each table's rows
        /// are added up over the forms.</summary>
        private async Task PopulatedSystemGenerated3BQuarterlyJan2023Onwards(string templateFile = "Templates\\GSTR3B-System-Generated-Quarterly-Jan-2023.docx")
        {
            // The default template can be replaced by the F.Y. 2025-2026 quarterly template, and
            // the fill steps do not change.
            var document = OpenSystemGenerated3BTemplate(templateFile, out var details);
            if (document == null)
                return;
            BookmarksNavigator bookmarkNavigator = new BookmarksNavigator(document);
            InsertSystemGenerated3BSummary(document, bookmarkNavigator, details);
            InsertSystemGenerated3BSummaryJan2023(bookmarkNavigator, details);
            // The quarterly breakup replaces the monthly one; it also fills the Zero9C, Nil8,
            // NonGst8 and similar bookmarks, but with filters that take in rows from every form.
            InsertSystemGenerated3BQuarterlyBreakup(bookmarkNavigator, details);
            await SaveSystemGenerated3BPreview(document);
        }

        /// <summary>
        /// Reads the saved auto-population details of this client, period and view mode and opens
        /// the template; without details the user is told to fetch them first and null comes back.
        /// </summary>
        private WordDocument OpenSystemGenerated3BTemplate(string templateFile, out Gstr3BAutoPopulationDtls details)
        {
            // Include eagerly loads the auto-population child collection in the same Entity
            // Framework query. The header row must match client, filing period and view mode, and
            // the first match is taken.
            var Gstr3B = DatabaseContext.dbGstr3B.Include(s => s.Gstr3BAutoPopulationDetails).Where(s => s.ClientId == TaxPayerID && s.FilingPeriod == FilingPeriod && s.ViewMode == ViewMode).FirstOrDefault();
            // Two cases give null details: a missing header record, and a missing or empty child
            // collection. When several child records exist, only the first is used.
            details = Gstr3B?.Gstr3BAutoPopulationDetails?.FirstOrDefault();
            if (details == null)
            {
                // The message names the "Auto Fill From GSTN" step because that is what stores
                // these details. Returning null tells every caller to stop before touching a
                // template.
                MessageBox.Show("System Generated GSTR-3B not found. Use Auto Fill From GSTN first.");
                return null;
            }
            // The out parameter is assigned on both paths, as C# requires. The caller owns the
            // returned document, and SaveSystemGenerated3BPreview closes it.
            return new WordDocument(templateFile, Syncfusion.DocIO.FormatType.Docx);
        }

        /// <summary>
        /// Header, table 3.1 (a) to (e), the 3.2 rows and table 4 (4A1, 4A3, 4A4, 4A5, 4B2): what
        /// every layout has.
        /// </summary>
        private void InsertSystemGenerated3BSummary(WordDocument document, BookmarksNavigator bookmarkNavigator, Gstr3BAutoPopulationDtls details)
        {
            // SummaryPointFilters supplies one predicate per cell. A cell with no matching row
            // gets a null amount, which is written as 0.00.
            var f = new SummaryPointFilters();
            // Drops the first two characters of FilingPeriod. A FilingPeriod shorter than two
            // characters would throw ArgumentOutOfRangeException here.
            InsertBookmarkText(bookmarkNavigator, "Year", FilingPeriod.Substring(2));
            // Looks up the month code in MonthListWithAll. An unknown code finds no name, and the
            // bookmark gets empty text.
            InsertBookmarkText(bookmarkNavigator, "Month", SharedLists.MonthListWithAll.Where(x => x.Code == Month).FirstOrDefault()?.Name);
            InsertBookmarkText(bookmarkNavigator, "GSTIN", GSTIN);
            InsertBookmarkText(bookmarkNavigator, "LegalName", TaxPayerName);
            // Dates print as day-month-year with two-digit day and month. A date that was never
            // stored prints as empty text.
            InsertBookmarkText(bookmarkNavigator, "Gstr1FilingDate", details.Gstr1FilingDate?.ToString("dd-MM-yyyy"));
            InsertBookmarkText(bookmarkNavigator, "Gstr2BGenerationDate", details.Gstr2BGenerationDate?.ToString("dd-MM-yyyy"));
            InsertBookmarkText(bookmarkNavigator, "Gstr3BGenerationDate", details.Gstr3BGenerationDate?.ToString("dd-MM-yyyy"));

            // A missing collection becomes an empty one, so every FirstOrDefault below returns
            // null and its cell reads 0.00 instead of throwing.
            var supplies = details.OutwardAndInwardSupplyLiableToRevercharge ?? new System.Collections.ObjectModel.ObservableCollection<Gstr3BAutoPopulationDtls.Gstr3BAutoOutSupplyAndInSupplyLiableToRevCharge>();
            // Each head has its own predicate (Row1 to Row5), so the taxable value and the taxes
            // of 3.1(a) may come from different rows. Each cell takes only the first row its
            // predicate accepts; rows are never added up here.
            InsertBookmarkAmount(bookmarkNavigator, "OutTaxableValue", supplies.FirstOrDefault(f.IsOutwardTaxableRow1)?.TaxableValue);
            InsertBookmarkAmount(bookmarkNavigator, "OutIGSTAmt", supplies.FirstOrDefault(f.IsOutwardTaxableRow2)?.Igst);
            InsertBookmarkAmount(bookmarkNavigator, "OutCGSTAmt", supplies.FirstOrDefault(f.IsOutwardTaxableRow3)?.Cgst);
            InsertBookmarkAmount(bookmarkNavigator, "OutSGSTAmt", supplies.FirstOrDefault(f.IsOutwardTaxableRow4)?.Sgst);
            InsertBookmarkAmount(bookmarkNavigator, "OutInvCessAmt", supplies.FirstOrDefault(f.IsOutwardTaxableRow5)?.Cess);
            // Zero-rated supplies carry only IGST and cess, so there are no CGST or SGST bookmarks
            // for them.
            InsertBookmarkAmount(bookmarkNavigator, "ZeroTaxableValue", supplies.FirstOrDefault(f.IsZeroRatedRow1)?.TaxableValue);
            InsertBookmarkAmount(bookmarkNavigator, "ZeroIGSTAmt", supplies.FirstOrDefault(f.IsZeroRatedRow2)?.Igst);
            InsertBookmarkAmount(bookmarkNavigator, "ZeroInvCessAmt", supplies.FirstOrDefault(f.IsZeroRatedRow3)?.Cess);
            // Nil-rated/exempt and non-GST supplies fill only a taxable value.
            InsertBookmarkAmount(bookmarkNavigator, "NilTaxableValue", supplies.FirstOrDefault(f.IsNilRatedExemptedRow)?.TaxableValue);
            InsertBookmarkAmount(bookmarkNavigator, "InTaxableValue", supplies.FirstOrDefault(f.IsInwardRevChargeRow1)?.TaxableValue);
            InsertBookmarkAmount(bookmarkNavigator, "InIGSTAmt", supplies.FirstOrDefault(f.IsInwardRevChargeRow2)?.Igst);
            InsertBookmarkAmount(bookmarkNavigator, "InCGSTAmt", supplies.FirstOrDefault(f.IsInwardRevChargeRow3)?.Cgst);
            InsertBookmarkAmount(bookmarkNavigator, "InSGSTAmt", supplies.FirstOrDefault(f.IsInwardRevChargeRow4)?.Sgst);
            InsertBookmarkAmount(bookmarkNavigator, "InInvCessAmt", supplies.FirstOrDefault(f.IsInwardRevChargeRow5)?.Cess);
            InsertBookmarkAmount(bookmarkNavigator, "NonGstOutTaxableValue", supplies.FirstOrDefault(f.IsNonGstOutwardRow)?.TaxableValue);

            // Table 4 reads the eligible ITC rows, with the same empty-collection guard as 3.1.
            var itc = details.EligibleItcDetails ?? new System.Collections.ObjectModel.ObservableCollection<Gstr3BAutoPopulationDtls.Gstr3BAutoEligibleITC>();
            // ITC cells have tax heads only, with no taxable value.
            InsertBookmarkAmount(bookmarkNavigator, "IMPGIGSTAmt", itc.FirstOrDefault(f.Is4A1ItcRow1)?.Igst);
            InsertBookmarkAmount(bookmarkNavigator, "IMPGCGSTAmt", itc.FirstOrDefault(f.Is4A1ItcRow2)?.Cgst);
            InsertBookmarkAmount(bookmarkNavigator, "IMPGSGSTAmt", itc.FirstOrDefault(f.Is4A1ItcRow3)?.Sgst);
            InsertBookmarkAmount(bookmarkNavigator, "IMPGInvCessAmt", itc.FirstOrDefault(f.Is4A1ItcRow4)?.Cess);
            InsertBookmarkAmount(bookmarkNavigator, "ISRCIGSTAmt", itc.FirstOrDefault(f.Is4A3ItcRow1)?.Igst);
            InsertBookmarkAmount(bookmarkNavigator, "ISRCCGSTAmt", itc.FirstOrDefault(f.Is4A3ItcRow2)?.Cgst);
            InsertBookmarkAmount(bookmarkNavigator, "ISRCSGSTAmt", itc.FirstOrDefault(f.Is4A3ItcRow3)?.Sgst);
            InsertBookmarkAmount(bookmarkNavigator, "ISRCInvCessAmt", itc.FirstOrDefault(f.Is4A3ItcRow4)?.Cess);
            InsertBookmarkAmount(bookmarkNavigator, "ISDIGSTAmt", itc.FirstOrDefault(f.Is4A4ItcRow1)?.Igst);
            InsertBookmarkAmount(bookmarkNavigator, "ISDCGSTAmt", itc.FirstOrDefault(f.Is4A4ItcRow2)?.Cgst);
            InsertBookmarkAmount(bookmarkNavigator, "ISDSGSTAmt", itc.FirstOrDefault(f.Is4A4ItcRow3)?.Sgst);
            InsertBookmarkAmount(bookmarkNavigator, "ISDInvCessAmt", itc.FirstOrDefault(f.Is4A4ItcRow4)?.Cess);
            InsertBookmarkAmount(bookmarkNavigator, "OtherIGSTAmt", itc.FirstOrDefault(f.Is4A5ItcRow1)?.Igst);
            InsertBookmarkAmount(bookmarkNavigator, "OtherCGSTAmt", itc.FirstOrDefault(f.Is4A5ItcRow2)?.Cgst);
            InsertBookmarkAmount(bookmarkNavigator, "OtherSGSTAmt", itc.FirstOrDefault(f.Is4A5ItcRow3)?.Sgst);
            InsertBookmarkAmount(bookmarkNavigator, "OtherInvCessAmt", itc.FirstOrDefault(f.Is4A5ItcRow4)?.Cess);
            // The 4B2 reversal figures go to the OtherRev bookmarks, filled from the same ITC
            // collection.
            InsertBookmarkAmount(bookmarkNavigator, "OtherRevIGSTAmt", itc.FirstOrDefault(f.Is4B2ItcRow1)?.Igst);
            InsertBookmarkAmount(bookmarkNavigator, "OtherRevCGSTAmt", itc.FirstOrDefault(f.Is4B2ItcRow2)?.Cgst);
            InsertBookmarkAmount(bookmarkNavigator, "OtherRevSGSTAmt", itc.FirstOrDefault(f.Is4B2ItcRow3)?.Sgst);
            InsertBookmarkAmount(bookmarkNavigator, "OtherRevInvCessAmt", itc.FirstOrDefault(f.Is4B2ItcRow4)?.Cess);

            // 3.2: unregistered, composition and UIN holder rows by place of supply, written from
            // row 3 of the template's fifth table as the print writes them.
            var rec = new List<(string Type, string POS, double? TaxableValue, double? Igst)>();
            // Rows without a place of supply are dropped, and a missing collection adds nothing.
            // Each row is tagged by source, and the sources are appended in a fixed order
            // (unregistered, then composition, then UIN holders), which sets the serial numbers.
            rec.AddRange(details.InterStateSupplyToUnRegisteredPerson?.Where(x => !string.IsNullOrEmpty(x.PlaceOfSupply)).Select(x => ("UR", x.PlaceOfSupply, x.TaxableValue, x.Igst)) ?? Enumerable.Empty<(string, string, double?, double?)>());
            rec.AddRange(details.InterStateSupplyToComposition?.Where(x => !string.IsNullOrEmpty(x.PlaceOfSupply)).Select(x => ("COM", x.PlaceOfSupply, x.TaxableValue, x.Igst)) ?? Enumerable.Empty<(string, string, double?, double?)>());
            rec.AddRange(details.InterStateSupplyToUinHolder?.Where(x => !string.IsNullOrEmpty(x.PlaceOfSupply)).Select(x => ("P", x.PlaceOfSupply, x.TaxableValue, x.Igst)) ?? Enumerable.Empty<(string, string, double?, double?)>());
            // The code expects the fifth table of the first section to be the 3.2 table. A
            // template with fewer tables throws here.
            var table = document.Sections[0].Tables[4];
            // Row index 3 is the template's first data row, below the header rows.
            int i = 3;
            for (int n = 0; n < rec.Count; n++)
            {
                // A row is added for every record but the last. The template's blank data row
                // takes the first record, so no empty row is left at the end. With three records,
                // rows 4 and 5 are appended and rows 3, 4 and 5 are filled. This relies on row 3
                // being the table's last row. With no records, nothing is written and the blank
                // row stays.
                if (n != rec.Count - 1)
                    table.AddRow(true, true);
                // The serial number starts at 1 and follows the order in which rec was built.
                table[i, 0].AddParagraph().AppendText((n + 1).ToString());
                // Any tag other than UR or COM falls through to the UIN holder text, and "P" is
                // the only other tag added.
                if (rec[n].Type == "UR")
                    table[i, 1].AddParagraph().AppendText("Supply made to Unregistered Persons");
                else if (rec[n].Type == "COM")
                    table[i, 1].AddParagraph().AppendText("Supply made to Composition Taxable Persons");
                else
                    table[i, 1].AddParagraph().AppendText("Supply made to UIN Holders");
                // The place-of-supply code is turned into a state name through StateCodeList. An
                // unmatched code finds no name.
                table[i, 2].AddParagraph().AppendText(SharedLists.StateCodeList.Where(x => x.Code == rec[n].POS).Select(x => x.Name).FirstOrDefault());
                // A null amount prints as 0.00. The "0.00" format has no thousands separator and
                // uses the current culture's decimal mark, so 1234.5 prints as 1234.50.
                table[i, 3].AddParagraph().AppendText((rec[n].TaxableValue ?? 0).ToString("0.00"));
                table[i, 4].AddParagraph().AppendText((rec[n].Igst ?? 0).ToString("0.00"));
                i++;
            }
        }

        /// <summary>From January 2023: the e-commerce rows of 3.1.1 and the ineligible ITC of 4D2.</summary>
        private void InsertSystemGenerated3BSummaryJan2023(BookmarksNavigator bookmarkNavigator, Gstr3BAutoPopulationDtls details)
        {
            // Two filter sets are used: AutoPopulationFilters picks the e-commerce rows of 3.1.1,
            // and SummaryPointFilters picks the 4D2 rows.
            var f = new AutoPopulationFilters();
            var summaryFilters = new SummaryPointFilters();
            var supplies = details.OutwardAndInwardSupplyLiableToRevercharge ?? new System.Collections.ObjectModel.ObservableCollection<Gstr3BAutoPopulationDtls.Gstr3BAutoOutSupplyAndInSupplyLiableToRevCharge>();
            // For 3.1.1(i), each of the five heads takes the first row its own predicate accepts.
            InsertBookmarkAmount(bookmarkNavigator, "EcomSuppliesTaxableValue", supplies.FirstOrDefault(f.IsEcoPaysTaxSupply1)?.TaxableValue);
            InsertBookmarkAmount(bookmarkNavigator, "EcomSuppliesIgstAmt", supplies.FirstOrDefault(f.IsEcoPaysTaxSupply2)?.Igst);
            InsertBookmarkAmount(bookmarkNavigator, "EcomSuppliesCgstAmt", supplies.FirstOrDefault(f.IsEcoPaysTaxSupply3)?.Cgst);
            InsertBookmarkAmount(bookmarkNavigator, "EcomSuppliesSgstAmt", supplies.FirstOrDefault(f.IsEcoPaysTaxSupply4)?.Sgst);
            InsertBookmarkAmount(bookmarkNavigator, "EcomSuppliesCessAmt", supplies.FirstOrDefault(f.IsEcoPaysTaxSupply5)?.Cess);
            // For 3.1.1(ii), only a taxable value is written.
            InsertBookmarkAmount(bookmarkNavigator, "EcomSuppliesMadeByRegPersonTaxableValue", supplies.FirstOrDefault(f.IsRegisteredThroughEcoSupply1)?.TaxableValue);

            // Same empty-collection guard as the summary, so a missing ITC list writes 0.00 to all
            // four 4D2 cells.
            var itc = details.EligibleItcDetails ?? new System.Collections.ObjectModel.ObservableCollection<Gstr3BAutoPopulationDtls.Gstr3BAutoEligibleITC>();
            InsertBookmarkAmount(bookmarkNavigator, "InelgOthIGSTAmt", itc.FirstOrDefault(summaryFilters.Is4D2ItcRow1)?.Igst);
            InsertBookmarkAmount(bookmarkNavigator, "InelgOthCGSTAmt", itc.FirstOrDefault(summaryFilters.Is4D2ItcRow2)?.Cgst);
            InsertBookmarkAmount(bookmarkNavigator, "InelgOthSGSTAmt", itc.FirstOrDefault(summaryFilters.Is4D2ItcRow3)?.Sgst);
            InsertBookmarkAmount(bookmarkNavigator, "InelgOthInvCessAmt", itc.FirstOrDefault(summaryFilters.Is4D2ItcRow4)?.Cess);
        }

        /// <summary>Monthly breakup of 3.1 and 4 by the table the figures come from.</summary>
        private void InsertSystemGenerated3BBreakup(BookmarksNavigator bookmarkNavigator, Gstr3BAutoPopulationDtls details)
        {
            // Each call sums every row its filter picks from one detail collection into
            // <prefix>_<head> bookmarks. A null selector leaves that head unwritten, so zero-rated
            // 9C gets no CGST or SGST.
            var f = new AutoPopulationFilters();
            InsertBreakupAmounts(bookmarkNavigator, "Zero9C", details.DetailsOfZeroRated, f.IsZeroRated9C, x => x.TaxableValue, x => x.Igst, null, null, x => x.Cess);
            InsertBreakupAmounts(bookmarkNavigator, "Nil8", details.DetailsOfNilRatedExempted, f.IsNilRatedPoint8, x => x.TaxableValue, null, null, null, null);
            InsertBreakupAmounts(bookmarkNavigator, "NonGst8", details.DetailsOfNonGstOutSupply, f.IsNonGstPoint8, x => x.TaxableValue, null, null, null, null);
            // One collection feeds three breakups (3 Part A III, 3 Part B I, 4 Part A III), and
            // each breakup has its own filter and prefix.
            InsertBreakupAmounts(bookmarkNavigator, "InRc3PartAIII", details.DetailsOfInwardSupplyLiableToRevCharge, f.IsInwardRevChargeSection3PartA1, x => x.TaxableValue, x => x.Igst, x => x.Cgst, x => x.Sgst, x => x.Cess);
            InsertBreakupAmounts(bookmarkNavigator, "InRc3PartBI", details.DetailsOfInwardSupplyLiableToRevCharge, f.IsInwardRevChargeSection3PartB1, x => x.TaxableValue, x => x.Igst, x => x.Cgst, x => x.Sgst, x => x.Cess);
            InsertBreakupAmounts(bookmarkNavigator, "InRc4PartAIII", details.DetailsOfInwardSupplyLiableToRevCharge, f.IsInwardRevChargeSection4PartA1, x => x.TaxableValue, x => x.Igst, x => x.Cgst, x => x.Sgst, x => x.Cess);
            // ITC breakups pass null for the taxable value because those rows carry only tax
            // heads.
            InsertBreakupAmounts(bookmarkNavigator, "Impg3PartAIV", details.DetailsEligibleItcImportOfGoods, f.IsImportOfGoodsSection3PartA1, null, x => x.Igst, null, null, x => x.Cess);
            InsertBreakupAmounts(bookmarkNavigator, "ItcRc3PartAIII", details.DetailsEligibleItcInSupplyLiableToRevCharge, f.IsItcRevChargeSection3PartA1, null, x => x.Igst, x => x.Cgst, x => x.Sgst, x => x.Cess);
            InsertBreakupAmounts(bookmarkNavigator, "ItcRc3PartBI", details.DetailsEligibleItcInSupplyLiableToRevCharge, f.IsItcRevChargeSection3PartB1, null, x => x.Igst, x => x.Cgst, x => x.Sgst, x => x.Cess);
            InsertBreakupAmounts(bookmarkNavigator, "ItcRc4PartBI", details.DetailsEligibleItcInSupplyLiableToRevCharge, f.IsItcRevChargeSection4PartB1, null, x => x.Igst, x => x.Cgst, x => x.Sgst, x => x.Cess);
        }

        /// <summary>From January 2024: supplies through e-commerce operators, GSTR-1 tables 14 and 15
        /// (and their amendments).</summary>
        private void InsertSystemGenerated3BEcommerceBreakup(BookmarksNavigator bookmarkNavigator, Gstr3BAutoPopulationDtls details)
        {
            var f = new AutoPopulationFilters();
            // All ten GSTR-1 table 14 and 15 rows come from this one collection. If it is null,
            // InsertBreakupAmounts writes 0.00 for every head.
            var outSupply = details.DetailsOfOutSupplyOtherThanZeroNilExempt;
            // 14(b) and its amendment use separate filters and prefixes, so original and amended
            // figures are never added together.
            InsertBreakupAmounts(bookmarkNavigator, "Out14b", outSupply, f.IsOutSupply14b, x => x.TaxableValue, x => x.Igst, x => x.Cgst, x => x.Sgst, x => x.Cess);
            InsertBreakupAmounts(bookmarkNavigator, "Out14bA", outSupply, f.IsOutSupply14bAmended, x => x.TaxableValue, x => x.Igst, x => x.Cgst, x => x.Sgst, x => x.Cess);
            // Table 15 is split into registered and unregistered recipients, B2B and B2C, and each
            // split has an amended twin further down.
            InsertBreakupAmounts(bookmarkNavigator, "Out15B2B", outSupply, f.IsOutSupplyB2B1, x => x.TaxableValue, x => x.Igst, x => x.Cgst, x => x.Sgst, x => x.Cess);
            InsertBreakupAmounts(bookmarkNavigator, "Out15B2C", outSupply, f.IsOutSupplyB2C1, x => x.TaxableValue, x => x.Igst, x => x.Cgst, x => x.Sgst, x => x.Cess);
            InsertBreakupAmounts(bookmarkNavigator, "Out15URP2B", outSupply, f.IsOutSupplyUrpB2B1, x => x.TaxableValue, x => x.Igst, x => x.Cgst, x => x.Sgst, x => x.Cess);
            InsertBreakupAmounts(bookmarkNavigator, "Out15URP2C", outSupply, f.IsOutSupplyUrpB2C1, x => x.TaxableValue, x => x.Igst, x => x.Cgst, x => x.Sgst, x => x.Cess);
            InsertBreakupAmounts(bookmarkNavigator, "Out15B2BA", outSupply, f.IsOutSupplyB2BA1, x => x.TaxableValue, x => x.Igst, x => x.Cgst, x => x.Sgst, x => x.Cess);
            InsertBreakupAmounts(bookmarkNavigator, "Out15B2CA", outSupply, f.IsOutSupplyB2CA1, x => x.TaxableValue, x => x.Igst, x => x.Cgst, x => x.Sgst, x => x.Cess);
            InsertBreakupAmounts(bookmarkNavigator, "Out15URP2BA", outSupply, f.IsOutSupplyUrpB2BA1, x => x.TaxableValue, x => x.Igst, x => x.Cgst, x => x.Sgst, x => x.Cess);
            InsertBreakupAmounts(bookmarkNavigator, "Out15URP2CA", outSupply, f.IsOutSupplyUrpB2CA1, x => x.TaxableValue, x => x.Igst, x => x.Cgst, x => x.Sgst, x => x.Cess);
            // The zero-rated e-commerce rows write only taxable value, IGST and cess.
            InsertBreakupAmounts(bookmarkNavigator, "Zero15B2B", details.DetailsOfZeroRated, f.IsZeroRatedB2B1, x => x.TaxableValue, x => x.Igst, null, null, x => x.Cess);
            InsertBreakupAmounts(bookmarkNavigator, "Zero15URP2B", details.DetailsOfZeroRated, f.IsZeroRatedUrpB2B1, x => x.TaxableValue, x => x.Igst, null, null, x => x.Cess);
            InsertBreakupAmounts(bookmarkNavigator, "Zero15B2BA", details.DetailsOfZeroRated, f.IsZeroRatedB2BA1, x => x.TaxableValue, x => x.Igst, null, null, x => x.Cess);
            InsertBreakupAmounts(bookmarkNavigator, "Zero15URP2BA", details.DetailsOfZeroRated, f.IsZeroRatedUrpB2BA1, x => x.TaxableValue, x => x.Igst, null, null, x => x.Cess);
        }

        /// <summary>Quarterly breakup: every form's rows of a table ("4A-IFF", "4A-GSTR1" ...) added up.</summary>
        private void InsertSystemGenerated3BQuarterlyBreakup(BookmarksNavigator bookmarkNavigator, Gstr3BAutoPopulationDtls details)
        {
            // These SummaryPointFilters predicates select rows by table rather than by form.
            // Because InsertBreakupAmounts adds up what they pick, the rows of one table from
            // different forms land in one cell. With rows of 100 and 250 both accepted by
            // OutSupplyIn4A, Out4A_TaxableValue reads 350.00.
            var f = new SummaryPointFilters();
            var outSupply = details.DetailsOfOutSupplyOtherThanZeroNilExempt;
            // Every outward table gets all five heads, including zero or empty ones, so the
            // quarterly template shows a figure in each cell.
            InsertBreakupAmounts(bookmarkNavigator, "Out4A", outSupply, f.OutSupplyIn4A, x => x.TaxableValue, x => x.Igst, x => x.Cgst, x => x.Sgst, x => x.Cess);
            InsertBreakupAmounts(bookmarkNavigator, "Out4B", outSupply, f.OutSupplyIn4B, x => x.TaxableValue, x => x.Igst, x => x.Cgst, x => x.Sgst, x => x.Cess);
            InsertBreakupAmounts(bookmarkNavigator, "Out4C", outSupply, f.OutSupplyIn4C, x => x.TaxableValue, x => x.Igst, x => x.Cgst, x => x.Sgst, x => x.Cess);
            InsertBreakupAmounts(bookmarkNavigator, "Out5A", outSupply, f.OutSupplyIn5A, x => x.TaxableValue, x => x.Igst, x => x.Cgst, x => x.Sgst, x => x.Cess);
            InsertBreakupAmounts(bookmarkNavigator, "Out5B", outSupply, f.OutSupplyIn5B, x => x.TaxableValue, x => x.Igst, x => x.Cgst, x => x.Sgst, x => x.Cess);
            InsertBreakupAmounts(bookmarkNavigator, "Out5C", outSupply, f.OutSupplyIn5C, x => x.TaxableValue, x => x.Igst, x => x.Cgst, x => x.Sgst, x => x.Cess);
            InsertBreakupAmounts(bookmarkNavigator, "Out7A1", outSupply, f.OutSupplyIn7A1, x => x.TaxableValue, x => x.Igst, x => x.Cgst, x => x.Sgst, x => x.Cess);
            InsertBreakupAmounts(bookmarkNavigator, "Out7B1", outSupply, f.OutSupplyIn7B1, x => x.TaxableValue, x => x.Igst, x => x.Cgst, x => x.Sgst, x => x.Cess);
            InsertBreakupAmounts(bookmarkNavigator, "Out9A", outSupply, f.OutSupplyIn9A, x => x.TaxableValue, x => x.Igst, x => x.Cgst, x => x.Sgst, x => x.Cess);
            InsertBreakupAmounts(bookmarkNavigator, "Out9B", outSupply, f.OutSupplyIn9B, x => x.TaxableValue, x => x.Igst, x => x.Cgst, x => x.Sgst, x => x.Cess);
            InsertBreakupAmounts(bookmarkNavigator, "Out9C", outSupply, f.OutSupplyIn9C, x => x.TaxableValue, x => x.Igst, x => x.Cgst, x => x.Sgst, x => x.Cess);
            InsertBreakupAmounts(bookmarkNavigator, "Out10A", outSupply, f.OutSupplyIn10A, x => x.TaxableValue, x => x.Igst, x => x.Cgst, x => x.Sgst, x => x.Cess);
            InsertBreakupAmounts(bookmarkNavigator, "Out10B", outSupply, f.OutSupplyIn10B, x => x.TaxableValue, x => x.Igst, x => x.Cgst, x => x.Sgst, x => x.Cess);
            InsertBreakupAmounts(bookmarkNavigator, "Out11IA1", outSupply, f.OutSupplyIn11IA1, x => x.TaxableValue, x => x.Igst, x => x.Cgst, x => x.Sgst, x => x.Cess);
            InsertBreakupAmounts(bookmarkNavigator, "Out11IA2", outSupply, f.OutSupplyIn11IA2, x => x.TaxableValue, x => x.Igst, x => x.Cgst, x => x.Sgst, x => x.Cess);
            InsertBreakupAmounts(bookmarkNavigator, "Out11IB1", outSupply, f.OutSupplyIn11IB1, x => x.TaxableValue, x => x.Igst, x => x.Cgst, x => x.Sgst, x => x.Cess);
            InsertBreakupAmounts(bookmarkNavigator, "Out11IB2", outSupply, f.OutSupplyIn11IB2, x => x.TaxableValue, x => x.Igst, x => x.Cgst, x => x.Sgst, x => x.Cess);
            InsertBreakupAmounts(bookmarkNavigator, "Out11II", outSupply, f.OutSupplyIn11II, x => x.TaxableValue, x => x.Igst, x => x.Cgst, x => x.Sgst, x => x.Cess);

            // These zero-rated prefixes share bookmark names with the monthly breakup (Zero9C, for
            // one). Only the filter differs, so the quarterly template must keep those names.
            InsertBreakupAmounts(bookmarkNavigator, "Zero6A", details.DetailsOfZeroRated, f.ZeroRatedIn6A, x => x.TaxableValue, x => x.Igst, null, null, x => x.Cess);
            InsertBreakupAmounts(bookmarkNavigator, "Zero6B", details.DetailsOfZeroRated, f.ZeroRatedIn6B, x => x.TaxableValue, x => x.Igst, null, null, x => x.Cess);
            InsertBreakupAmounts(bookmarkNavigator, "Zero9A", details.DetailsOfZeroRated, f.ZeroRatedIn9A, x => x.TaxableValue, x => x.Igst, null, null, x => x.Cess);
            InsertBreakupAmounts(bookmarkNavigator, "Zero9B", details.DetailsOfZeroRated, f.ZeroRatedIn9B, x => x.TaxableValue, x => x.Igst, null, null, x => x.Cess);
            InsertBreakupAmounts(bookmarkNavigator, "Zero9C", details.DetailsOfZeroRated, f.ZeroRatedIn9C, x => x.TaxableValue, x => x.Igst, null, null, x => x.Cess);
            // Nil-rated and non-GST rows fill only a taxable value, as in the monthly layout.
            InsertBreakupAmounts(bookmarkNavigator, "Nil8", details.DetailsOfNilRatedExempted, f.NilRatedExemptedIn8, x => x.TaxableValue, null, null, null, null);
            InsertBreakupAmounts(bookmarkNavigator, "NonGst8", details.DetailsOfNonGstOutSupply, f.NonGstOutSupplyIn8, x => x.TaxableValue, null, null, null, null);
            InsertBreakupAmounts(bookmarkNavigator, "InRc3PartAIII", details.DetailsOfInwardSupplyLiableToRevCharge, f.InwardRevChargeIn3PartAIII, x => x.TaxableValue, x => x.Igst, x => x.Cgst, x => x.Sgst, x => x.Cess);
            InsertBreakupAmounts(bookmarkNavigator, "InRc4PartAIII", details.DetailsOfInwardSupplyLiableToRevCharge, f.InwardRevChargeIn4PartAIII, x => x.TaxableValue, x => x.Igst, x => x.Cgst, x => x.Sgst, x => x.Cess);

            // Supplies to unregistered persons, composition dealers and UIN holders are
            // inter-state, so only taxable value and IGST are written.
            InsertBreakupAmounts(bookmarkNavigator, "Unreg5A", details.DetailsOfInterStateSupplyToUnRegisteredPerson, f.UnRegIn5A, x => x.TaxableValue, x => x.Igst, null, null, null);
            InsertBreakupAmounts(bookmarkNavigator, "Unreg7B1", details.DetailsOfInterStateSupplyToUnRegisteredPerson, f.UnRegIn7B1, x => x.TaxableValue, x => x.Igst, null, null, null);
            InsertBreakupAmounts(bookmarkNavigator, "Unreg9A", details.DetailsOfInterStateSupplyToUnRegisteredPerson, f.UnRegIn9A, x => x.TaxableValue, x => x.Igst, null, null, null);
            InsertBreakupAmounts(bookmarkNavigator, "Unreg9B", details.DetailsOfInterStateSupplyToUnRegisteredPerson, f.UnRegIn9B, x => x.TaxableValue, x => x.Igst, null, null, null);
            InsertBreakupAmounts(bookmarkNavigator, "Unreg9C", details.DetailsOfInterStateSupplyToUnRegisteredPerson, f.UnRegIn9C, x => x.TaxableValue, x => x.Igst, null, null, null);
            InsertBreakupAmounts(bookmarkNavigator, "Unreg10B", details.DetailsOfInterStateSupplyToUnRegisteredPerson, f.UnRegIn10B, x => x.TaxableValue, x => x.Igst, null, null, null);
            InsertBreakupAmounts(bookmarkNavigator, "Unreg11IA2", details.DetailsOfInterStateSupplyToUnRegisteredPerson, f.UnRegIn11IA2, x => x.TaxableValue, x => x.Igst, null, null, null);
            InsertBreakupAmounts(bookmarkNavigator, "Unreg11IB2", details.DetailsOfInterStateSupplyToUnRegisteredPerson, f.UnRegIn11IB2, x => x.TaxableValue, x => x.Igst, null, null, null);
            InsertBreakupAmounts(bookmarkNavigator, "Unreg11II", details.DetailsOfInterStateSupplyToUnRegisteredPerson, f.UnRegIn11II, x => x.TaxableValue, x => x.Igst, null, null, null);
            // The composition and UIN holder breakups cover fewer tables than the unregistered
            // one. Each prefix gets only the filters listed here.
            InsertBreakupAmounts(bookmarkNavigator, "Comp4A", details.DetailsOfInterStateSupplyToComposition, f.CompositionIn4A, x => x.TaxableValue, x => x.Igst, null, null, null);
            InsertBreakupAmounts(bookmarkNavigator, "Comp4C", details.DetailsOfInterStateSupplyToComposition, f.CompositionIn4C, x => x.TaxableValue, x => x.Igst, null, null, null);
            InsertBreakupAmounts(bookmarkNavigator, "Comp9A", details.DetailsOfInterStateSupplyToComposition, f.CompositionIn9A, x => x.TaxableValue, x => x.Igst, null, null, null);
            InsertBreakupAmounts(bookmarkNavigator, "Comp9B", details.DetailsOfInterStateSupplyToComposition, f.CompositionIn9B, x => x.TaxableValue, x => x.Igst, null, null, null);
            InsertBreakupAmounts(bookmarkNavigator, "Comp9C", details.DetailsOfInterStateSupplyToComposition, f.CompositionIn9C, x => x.TaxableValue, x => x.Igst, null, null, null);
            InsertBreakupAmounts(bookmarkNavigator, "Uin4A", details.DetailsOfInterStateSupplyToUinHolder, f.UinIn4A, x => x.TaxableValue, x => x.Igst, null, null, null);
            InsertBreakupAmounts(bookmarkNavigator, "Uin4C", details.DetailsOfInterStateSupplyToUinHolder, f.UinIn4C, x => x.TaxableValue, x => x.Igst, null, null, null);
            InsertBreakupAmounts(bookmarkNavigator, "Uin9A", details.DetailsOfInterStateSupplyToUinHolder, f.UinIn9A, x => x.TaxableValue, x => x.Igst, null, null, null);
            InsertBreakupAmounts(bookmarkNavigator, "Uin9B", details.DetailsOfInterStateSupplyToUinHolder, f.UinIn9B, x => x.TaxableValue, x => x.Igst, null, null, null);
            InsertBreakupAmounts(bookmarkNavigator, "Uin9C", details.DetailsOfInterStateSupplyToUinHolder, f.UinIn9C, x => x.TaxableValue, x => x.Igst, null, null, null);

            // The ITC side writes no taxable values. Import of goods has only IGST and cess.
            InsertBreakupAmounts(bookmarkNavigator, "Impg3PartAIV", details.DetailsEligibleItcImportOfGoods, f.ImportOfGoodsIn3PartAIV, null, x => x.Igst, null, null, x => x.Cess);
            InsertBreakupAmounts(bookmarkNavigator, "ItcRc3PartAIII", details.DetailsEligibleItcInSupplyLiableToRevCharge, f.ItcRevChargeIn3PartAIII, null, x => x.Igst, x => x.Cgst, x => x.Sgst, x => x.Cess);
            InsertBreakupAmounts(bookmarkNavigator, "ItcRc3PartBI", details.DetailsEligibleItcInSupplyLiableToRevCharge, f.ItcRevChargeIn3PartBI, null, x => x.Igst, x => x.Cgst, x => x.Sgst, x => x.Cess);
            InsertBreakupAmounts(bookmarkNavigator, "ItcRc4PartBI", details.DetailsEligibleItcInSupplyLiableToRevCharge, f.ItcRevChargeIn4PartBI, null, x => x.Igst, x => x.Cgst, x => x.Sgst, x => x.Cess);
            // ISD and all-other ITC follow the same three-way split (3 Part A, 3 Part B I, 4 Part
            // B I) as reverse-charge ITC.
            InsertBreakupAmounts(bookmarkNavigator, "Isd3PartAII", details.DetailsEligibleItcInSupplyISD, f.ItcIsdIn3PartAII, null, x => x.Igst, x => x.Cgst, x => x.Sgst, x => x.Cess);
            InsertBreakupAmounts(bookmarkNavigator, "Isd3PartBI", details.DetailsEligibleItcInSupplyISD, f.ItcIsdIn3PartBI, null, x => x.Igst, x => x.Cgst, x => x.Sgst, x => x.Cess);
            InsertBreakupAmounts(bookmarkNavigator, "Isd4PartBI", details.DetailsEligibleItcInSupplyISD, f.ItcIsdIn4PartBI, null, x => x.Igst, x => x.Cgst, x => x.Sgst, x => x.Cess);
            InsertBreakupAmounts(bookmarkNavigator, "Oth3PartAI", details.DetailsEligibleItcAllOtherItc, f.AllOtherItcIn3PartAI, null, x => x.Igst, x => x.Cgst, x => x.Sgst, x => x.Cess);
            InsertBreakupAmounts(bookmarkNavigator, "Oth3PartBI", details.DetailsEligibleItcAllOtherItc, f.AllOtherItcIn3PartBI, null, x => x.Igst, x => x.Cgst, x => x.Sgst, x => x.Cess);
            InsertBreakupAmounts(bookmarkNavigator, "Oth4PartBI", details.DetailsEligibleItcAllOtherItc, f.AllOtherItcIn4PartBI, null, x => x.Igst, x => x.Cgst, x => x.Sgst, x => x.Cess);
            // Reversed ITC has four cells: 3 and 4 Part A, then 3 and 4 Part B I.
            InsertBreakupAmounts(bookmarkNavigator, "Rev3PartA", details.DetailsEligibleItcReversedOther, f.ReversedOtherIn3PartA, null, x => x.Igst, x => x.Cgst, x => x.Sgst, x => x.Cess);
            InsertBreakupAmounts(bookmarkNavigator, "Rev4PartA", details.DetailsEligibleItcReversedOther, f.ReversedOtherIn4PartA, null, x => x.Igst, x => x.Cgst, x => x.Sgst, x => x.Cess);
            InsertBreakupAmounts(bookmarkNavigator, "Rev3PartBI", details.DetailsEligibleItcReversedOther, f.ReversedOtherIn3PartBI, null, x => x.Igst, x => x.Cgst, x => x.Sgst, x => x.Cess);
            InsertBreakupAmounts(bookmarkNavigator, "Rev4PartBI", details.DetailsEligibleItcReversedOther, f.ReversedOtherIn4PartBI, null, x => x.Igst, x => x.Cgst, x => x.Sgst, x => x.Cess);
        }

        /// <summary>
        /// Writes the rows the filter picks, added up, to the bookmarks prefix + "_TaxableValue",
        /// "_Igst", "_Cgst", "_Sgst" and "_Cess"; a column given as null is not written.
        /// </summary>
        private static void InsertBreakupAmounts<T>(BookmarksNavigator bookmarkNavigator, string prefix, IEnumerable<T> rows, Func<T, bool> filter,
            Func<T, double?> taxableValue, Func<T, double?> igst, Func<T, double?> cgst, Func<T, double?> sgst, Func<T, double?> cess)
        {
            // The filter runs once, and the list is reused for all five sums. A null collection
            // gives an empty list, so every written head reads 0.00. Sum over double? skips nulls
            // and returns 0 for an empty list, so rows of 10.5, null and 2 write 12.50.
            var picked = rows?.Where(filter).ToList() ?? new List<T>();
            // A null selector means no write at all, so that bookmark keeps whatever the template
            // has there.
            if (taxableValue != null)
                InsertBookmarkAmount(bookmarkNavigator, prefix + "_TaxableValue", picked.Sum(taxableValue));
            if (igst != null)
                InsertBookmarkAmount(bookmarkNavigator, prefix + "_Igst", picked.Sum(igst));
            if (cgst != null)
                InsertBookmarkAmount(bookmarkNavigator, prefix + "_Cgst", picked.Sum(cgst));
            if (sgst != null)
                InsertBookmarkAmount(bookmarkNavigator, prefix + "_Sgst", picked.Sum(sgst));
            if (cess != null)
                InsertBookmarkAmount(bookmarkNavigator, prefix + "_Cess", picked.Sum(cess));
        }

        /// <summary>
        /// Turns a missing amount into 0 and formats it with two decimals in the current culture,
        /// so every cell uses the same number form.
        /// </summary>
        private static void InsertBookmarkAmount(BookmarksNavigator bookmarkNavigator, string bookmark, double? amount)
        {
            InsertBookmarkText(bookmarkNavigator, bookmark, (amount ?? 0).ToString("0.00"));
        }

        /// <summary>
        /// A layout without the bookmark skips it, as the print skips the rows older templates lack.
        /// </summary>
        private static void InsertBookmarkText(BookmarksNavigator bookmarkNavigator, string bookmark, string text)
        {
            // Only ArgumentException is caught, and the existing summary treats it as a missing
            // bookmark. Any other failure from the navigator still reaches the caller.
            try
            {
                bookmarkNavigator.MoveToBookmark(bookmark);
                // Null text is replaced by an empty string, so a missing name or date leaves the
                // bookmark blank.
                bookmarkNavigator.InsertText(text ?? "");
            }
            catch (ArgumentException) { }
        }

        /// <summary>
        /// Converts the filled preview to PDF under "PDF Files" beside the program and opens it.
        /// </summary>
        private async Task SaveSystemGenerated3BPreview(WordDocument document)
        {
            // The whole filled document is converted. Any bookmark not written keeps its template
            // content in the PDF.
            PdfDocument pdfDocument = new DocToPDFConverter().ConvertToPDF(document);
            // The folder sits under the application base directory, not the working directory, and
            // it is created on first use.
            if (!Directory.Exists(AppDomain.CurrentDomain.BaseDirectory.ToString() + "\\PDF Files"))
                Directory.CreateDirectory(AppDomain.CurrentDomain.BaseDirectory.ToString() + "\\PDF Files");
            // The name uses only GSTIN and filing period, so a later preview for the same client
            // and period replaces the earlier file, whichever layout made it.
            string pdfFileName = $"{AppDomain.CurrentDomain.BaseDirectory.ToString()}\\PDF Files\\{GSTIN}-{FilingPeriod}-System Generated GSTR3B.pdf";
            pdfDocument.Save(pdfFileName);
            // Both documents are closed once the file is written. The Word document cannot be
            // filled again after this.
            pdfDocument.Close();
            document.Close();
            // This is the only await in these methods, so everything before it, from the database
            // query through the save, runs on the caller's thread before the 10 ms delay.
            await Task.Delay(10);
            // UseShellExecute true lets the shell open the .pdf with its default handler; without
            // it, Process.Start would try to run the file as an executable.
            Process.Start(new ProcessStartInfo(pdfFileName)
            {
                UseShellExecute = true
            });
        }
    }
}
