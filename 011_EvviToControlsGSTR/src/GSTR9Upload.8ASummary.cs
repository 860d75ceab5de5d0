/*
 * Turns the downloaded 8A documents into rows of Table8ASummary and binds that list to
 * sf8ASummary. Each document's fields are read by property name through reflection.
 * LoadTable8ASummary filters every document by GSTR-2B year and note type, then splits it by
 * ItcEligible into the available or the not-available columns. AddToSummary folds each section row
 * into its year's total with a sign, and folds each year's total into the net total. Text and
 * Amount read one named property, so the six differently typed document lists can share a single
 * loop.
 */
using System;
using System.Collections;
using System.Linq;
using System.Threading.Tasks;
using EvviTo.Controls.Common;
using EvviTo.Core;

namespace EvviTo.Controls.GSTR
{
    public partial class GSTR9Upload : ApiUCBase
    {
        /// <summary>
        /// Rebuilds Table8ASummary from the downloaded table 8A documents. Each section (B2B, B2BA,
        /// CDN and CDNA split into credit and debit notes, ECOM, ECOMA) gets one row per GSTR-2B
        /// year, FY and the year after, with the count and amounts of documents whose ITC is
        /// available (ItcEligible "Y") and of the rest. A Total row per year adds the sections with
        /// credit notes subtracted, and one Net Total row adds both years.
        /// </summary>
        private Task LoadTable8ASummary()
        {
            // The list is cleared before the guard, so missing details or an unusable FY leave the
            // grid bound to an empty list.
            Table8ASummary.Clear();
            var details = Table8ADetails;
            if (details != null && !string.IsNullOrEmpty(FY) && FY.Length > 5)
            {
                // The second year starts at the FY's end year. For example, FY 2023-2024 gives
                // 2024-2025. Convert.ToInt32 throws if the text after index 5 is not a whole
                // number.
                string[] years = { FY, FY.Substring(5) + "-" + (Convert.ToInt32(FY.Substring(5)) + 1) };
                // Rows is cast to IEnumerable and NoteType to string so that every entry has the
                // same anonymous type. CDN and CDNA appear twice, once per note type, and both
                // entries read the same list.
                var sections = new[]
                {
                    new { Title = "B2B", Rows = (IEnumerable)details.B2B, NoteType = (string)null, Sign = 1 },
                    new { Title = "B2BA", Rows = (IEnumerable)details.B2BA, NoteType = (string)null, Sign = 1 },
                    new { Title = "CDN - Credit Note (-)", Rows = (IEnumerable)details.CDN, NoteType = "C", Sign = -1 },
                    new { Title = "CDN - Debit Note (+)", Rows = (IEnumerable)details.CDN, NoteType = "D", Sign = 1 },
                    new { Title = "CDNA - Credit Note (-)", Rows = (IEnumerable)details.CDNA, NoteType = "C", Sign = -1 },
                    new { Title = "CDNA - Debit Note (+)", Rows = (IEnumerable)details.CDNA, NoteType = "D", Sign = 1 },
                    new { Title = "ECOM", Rows = (IEnumerable)details.ECOM, NoteType = (string)null, Sign = 1 },
                    new { Title = "ECOMA", Rows = (IEnumerable)details.ECOMA, NoteType = (string)null, Sign = 1 },
                };
                var netTotal = new Gstr9_8ASummaryPanelModel { SectionTitle = "Net Total", GSTR2BFY = "" };
                foreach (var year in years)
                {
                    var total = new Gstr9_8ASummaryPanelModel { SectionTitle = "Total", GSTR2BFY = year };
                    foreach (var section in sections)
                    {
                        var row = new Gstr9_8ASummaryPanelModel { SectionTitle = section.Title, GSTR2BFY = year };
                        // A null list counts as empty, so the section still adds a row, with all
                        // values at zero.
                        foreach (object doc in section.Rows ?? new object[0])
                        {
                            // Text returns null for a missing or non-string property, so such a
                            // document matches neither year and is skipped.
                            if (Text(doc, "FYAsPer2BPeriod") != year)
                                continue;
                            // A CDN or CDNA document whose NoteType is neither C nor D is counted
                            // in neither of its two rows.
                            if (section.NoteType != null && Text(doc, "NoteType") != section.NoteType)
                                continue;
                            // Any other value, including null or a lowercase y, counts as ITC not
                            // available.
                            if (Text(doc, "ItcEligible") == "Y")
                            {
                                row.NoOfItcAvblCount += 1;
                                row.TotalItcAvblTaxableValue += Amount(doc, "TaxableValue");
                                row.TotalItcAvblIGST += Amount(doc, "IgstAmount");
                                row.TotalItcAvblCGST += Amount(doc, "CgstAmount");
                                row.TotalItcAvblSGST += Amount(doc, "SgstAmount");
                                row.TotalItcAvblCess += Amount(doc, "CessAmount");
                            }
                            else
                            {
                                row.NoOfItcNotAvblCount += 1;
                                row.TotalItcNotAvblTaxableValue += Amount(doc, "TaxableValue");
                                row.TotalItcNotAvblIGST += Amount(doc, "IgstAmount");
                                row.TotalItcNotAvblCGST += Amount(doc, "CgstAmount");
                                row.TotalItcNotAvblSGST += Amount(doc, "SgstAmount");
                                row.TotalItcNotAvblCess += Amount(doc, "CessAmount");
                            }
                        }
                        Table8ASummary.Add(row);
                        // Sign -1 subtracts only the amounts; counts are always added. For
                        // example, B2B with 3 documents of taxable value 1000 and a credit note
                        // row with 2 documents of 200 give a Total of 800 from 5 documents.
                        AddToSummary(total, row, section.Sign);
                    }
                    // Each year produces eight section rows followed by its Total. Net Total
                    // closes the list, which gives 19 rows for the two years.
                    Table8ASummary.Add(total);
                    AddToSummary(netTotal, total, 1);
                }
                Table8ASummary.Add(netTotal);
            }
            sf8ASummary.ItemsSource = Table8ASummary;
            return Task.CompletedTask;
        }

        private static void AddToSummary(Gstr9_8ASummaryPanelModel to, Gstr9_8ASummaryPanelModel from, int sign)
        {
            to.NoOfItcAvblCount += from.NoOfItcAvblCount;
            to.TotalItcAvblTaxableValue += sign * from.TotalItcAvblTaxableValue;
            to.TotalItcAvblIGST += sign * from.TotalItcAvblIGST;
            to.TotalItcAvblCGST += sign * from.TotalItcAvblCGST;
            to.TotalItcAvblSGST += sign * from.TotalItcAvblSGST;
            to.TotalItcAvblCess += sign * from.TotalItcAvblCess;
            to.NoOfItcNotAvblCount += from.NoOfItcNotAvblCount;
            to.TotalItcNotAvblTaxableValue += sign * from.TotalItcNotAvblTaxableValue;
            to.TotalItcNotAvblIGST += sign * from.TotalItcNotAvblIGST;
            to.TotalItcNotAvblCGST += sign * from.TotalItcNotAvblCGST;
            to.TotalItcNotAvblSGST += sign * from.TotalItcNotAvblSGST;
            to.TotalItcNotAvblCess += sign * from.TotalItcNotAvblCess;
        }

        /// <summary>
        /// The property is looked up by exact, case-sensitive name among public instance
        /// properties. A value that is not a string becomes null.
        /// </summary>
        private static string Text(object doc, string property) =>
            doc.GetType().GetProperty(property)?.GetValue(doc) as string;

        private static double Amount(object doc, string property) =>
            Convert.ToDouble(doc.GetType().GetProperty(property)?.GetValue(doc) ?? 0.0);
    }
}
