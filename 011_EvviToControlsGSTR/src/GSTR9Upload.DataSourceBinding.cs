/*
 * Prepares a loaded Gstr9 data source for binding by making sure each single-row table collection
 * exists and holds at least one row, then pointing the control's matching field at its first row.
 * When a collection is null or empty, a new row stamped with the return's Gstr9Id is created and
 * added to it, so the field and the collection hold the same object. The two HSN summary lists are
 * only made non-null, and each existing row has ActualTax and TotalTax recomputed. The rows of the
 * 8A sections then get a financial year derived from their 2B period and a supplier trade name
 * looked up through the master context, after which LoadTable8ASummary runs. Any exception stops
 * the sequence and is logged through Logger.DBError.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using EvviTo.Core;

namespace EvviTo.Controls.GSTR
{
    public partial class GSTR9Upload : ApiUCBase
    {
        /// <summary>
        /// Takes the Gstr9 loaded for the return and changes it in place: missing collections are
        /// replaced, placeholder rows are inserted, and computed columns on HSN and 8A rows are
        /// overwritten. A null ds throws on the first property access, and the catch at the bottom
        /// handles it.
        /// </summary>
        private void LoadDatasourceDependentObject(Gstr9 ds)
        {
            // One outer try covers every step, so a failure in any table stops all later steps,
            // including the 8A enrichment and the summary load.
            try
            {
                // Each numbered table uses the same rule. A non-empty collection supplies its
                // first row as the bound record, and any later rows stay in ds with no field
                // pointing at them.
                if (ds.Table4_DetailsOfAdvInOutDuringFyTaxPayable != null && ds.Table4_DetailsOfAdvInOutDuringFyTaxPayable.Count > 0)
                {
                    // Because Count is above zero, FirstOrDefault returns the object at position 0
                    // itself, which is null only if that slot holds null.
                    Table4_DetailsOfAdvInOutDuringFyTaxPayable = ds.Table4_DetailsOfAdvInOutDuringFyTaxPayable.FirstOrDefault();
                    // An exception from the indexed read is swallowed by the empty catch, so it
                    // never reaches the outer handler and the remaining tables still load.
                    try
                    {
                        if (Table4_DetailsOfAdvInOutDuringFyTaxPayable == null)
                        {
                            Table4_DetailsOfAdvInOutDuringFyTaxPayable = ds.Table4_DetailsOfAdvInOutDuringFyTaxPayable[0];
                        }
                    }
                    catch
                    {
                    }
                }
                else
                {
                    // An absent or empty collection is replaced by a new ObservableCollection
                    // rather than cleared, so any earlier reference to the old collection does not
                    // see what is added next.
                    ds.Table4_DetailsOfAdvInOutDuringFyTaxPayable = new ObservableCollection<Gstr9.Table4DetailsOfAdvInOutDuringFyTaxPayable>();
                    Table4_DetailsOfAdvInOutDuringFyTaxPayable = new Gstr9.Table4DetailsOfAdvInOutDuringFyTaxPayable();
                    // Only Gstr9Id is set on the placeholder, which ties the new row to this
                    // return. Its other values come from the row type's constructor.
                    Table4_DetailsOfAdvInOutDuringFyTaxPayable.Gstr9Id = ds.Gstr9Id;
                    // The same instance is held in the field and added to ds, so edits made
                    // through the bound field reach the data source with no copy-back step.
                    ds.Table4_DetailsOfAdvInOutDuringFyTaxPayable.Add(Table4_DetailsOfAdvInOutDuringFyTaxPayable);
                }
                // Table5 follows the Table4 rule: bind the first row when rows exist, otherwise
                // add a placeholder stamped with Gstr9Id.
                if (ds.Table5_DetailsOfOutSupplyDuringFyNoTaxPayable != null && ds.Table5_DetailsOfOutSupplyDuringFyNoTaxPayable.Count > 0)
                {
                    Table5_DetailsOfOutSupplyDuringFyNoTaxPayable = ds.Table5_DetailsOfOutSupplyDuringFyNoTaxPayable.FirstOrDefault();
                    try
                    {
                        if (Table5_DetailsOfOutSupplyDuringFyNoTaxPayable == null)
                        {
                            Table5_DetailsOfOutSupplyDuringFyNoTaxPayable = ds.Table5_DetailsOfOutSupplyDuringFyNoTaxPayable[0];
                        }
                    }
                    catch
                    {
                    }
                }
                else
                {
                    ds.Table5_DetailsOfOutSupplyDuringFyNoTaxPayable = new ObservableCollection<Gstr9.Table5DetailsOfOutSupplyDuringFyNoTaxPayable>();
                    Table5_DetailsOfOutSupplyDuringFyNoTaxPayable = new Gstr9.Table5DetailsOfOutSupplyDuringFyNoTaxPayable();
                    Table5_DetailsOfOutSupplyDuringFyNoTaxPayable.Gstr9Id = ds.Gstr9Id;
                    ds.Table5_DetailsOfOutSupplyDuringFyNoTaxPayable.Add(Table5_DetailsOfOutSupplyDuringFyNoTaxPayable);
                }
                // Table6 follows the same create-or-bind rule, with the guarded indexed read as a
                // fallback.
                if (ds.Table6_DetailsOfItcAvailedDuringFY != null && ds.Table6_DetailsOfItcAvailedDuringFY.Count > 0)
                {
                    Table6_DetailsOfItcAvailedDuringFY = ds.Table6_DetailsOfItcAvailedDuringFY.FirstOrDefault();
                    try
                    {
                        if (Table6_DetailsOfItcAvailedDuringFY == null)
                        {
                            Table6_DetailsOfItcAvailedDuringFY = ds.Table6_DetailsOfItcAvailedDuringFY[0];
                        }
                    }
                    catch
                    {
                    }
                }
                else
                {
                    ds.Table6_DetailsOfItcAvailedDuringFY = new ObservableCollection<Gstr9.Table6DetailsOfItcAvailedDuringFY>();
                    Table6_DetailsOfItcAvailedDuringFY = new Gstr9.Table6DetailsOfItcAvailedDuringFY();
                    Table6_DetailsOfItcAvailedDuringFY.Gstr9Id = ds.Gstr9Id;
                    ds.Table6_DetailsOfItcAvailedDuringFY.Add(Table6_DetailsOfItcAvailedDuringFY);
                }
                // Table7 uses the same rule, but its placeholder branch also prepares a nested
                // list.
                if (ds.Table7_DetailsOfItcReversedAndIneligibleItc != null && ds.Table7_DetailsOfItcReversedAndIneligibleItc.Count > 0)
                {
                    Table7_DetailsOfItcReversedAndIneligibleItc = ds.Table7_DetailsOfItcReversedAndIneligibleItc.FirstOrDefault();
                    try
                    {
                        if (Table7_DetailsOfItcReversedAndIneligibleItc == null)
                        {
                            Table7_DetailsOfItcReversedAndIneligibleItc = ds.Table7_DetailsOfItcReversedAndIneligibleItc[0];
                        }
                    }
                    catch
                    {
                    }
                }
                else
                {
                    ds.Table7_DetailsOfItcReversedAndIneligibleItc = new ObservableCollection<Gstr9.Table7DetailsOfItcReversedAndIneligibleItc>();
                    Table7_DetailsOfItcReversedAndIneligibleItc = new Gstr9.Table7DetailsOfItcReversedAndIneligibleItc();
                    Table7_DetailsOfItcReversedAndIneligibleItc.Gstr9Id = ds.Gstr9Id;
                    // Table7 is the only numbered table whose placeholder also gets a nested
                    // collection set, so a new Table7 row starts with an empty OtherReversal list
                    // in place of whatever the constructor leaves.
                    Table7_DetailsOfItcReversedAndIneligibleItc.OtherReversal = new ObservableCollection<Gstr9.Table7OtherReversal>();
                    ds.Table7_DetailsOfItcReversedAndIneligibleItc.Add(Table7_DetailsOfItcReversedAndIneligibleItc);
                }
                // Table8 uses the same create-or-bind rule. This is the numbered table and is
                // separate from the section 8A details handled further down.
                if (ds.Table8_OtherItcRelatedInfo != null && ds.Table8_OtherItcRelatedInfo.Count > 0)
                {
                    Table8_OtherItcRelatedInfo = ds.Table8_OtherItcRelatedInfo.FirstOrDefault();
                    try
                    {
                        if (Table8_OtherItcRelatedInfo == null)
                        {
                            Table8_OtherItcRelatedInfo = ds.Table8_OtherItcRelatedInfo[0];
                        }
                    }
                    catch
                    {
                    }
                }
                else
                {
                    ds.Table8_OtherItcRelatedInfo = new ObservableCollection<Gstr9.Table8OtherItcRelatedInfo>();
                    Table8_OtherItcRelatedInfo = new Gstr9.Table8OtherItcRelatedInfo();
                    Table8_OtherItcRelatedInfo.Gstr9Id = ds.Gstr9Id;
                    ds.Table8_OtherItcRelatedInfo.Add(Table8_OtherItcRelatedInfo);
                }
                // Table9 uses the same rule; its placeholder carries only Gstr9Id.
                if (ds.Table9_DetailsOfTaxPaid != null && ds.Table9_DetailsOfTaxPaid.Count > 0)
                {
                    Table9_DetailsOfTaxPaid = ds.Table9_DetailsOfTaxPaid.FirstOrDefault();
                    try
                    {
                        if (Table9_DetailsOfTaxPaid == null)
                        {
                            Table9_DetailsOfTaxPaid = ds.Table9_DetailsOfTaxPaid[0];
                        }
                    }
                    catch
                    {
                    }
                }
                else
                {
                    ds.Table9_DetailsOfTaxPaid = new ObservableCollection<Gstr9.Table9DetailsOfTaxPaid>();
                    Table9_DetailsOfTaxPaid = new Gstr9.Table9DetailsOfTaxPaid();
                    Table9_DetailsOfTaxPaid.Gstr9Id = ds.Gstr9Id;
                    ds.Table9_DetailsOfTaxPaid.Add(Table9_DetailsOfTaxPaid);
                }
                // Table10 uses the same rule, binding its first row or inserting a stamped
                // placeholder.
                if (ds.Table10_PrevYearTranDeclaredInCurrentFY != null && ds.Table10_PrevYearTranDeclaredInCurrentFY.Count > 0)
                {
                    Table10_PrevYearTranDeclaredInCurrentFY = ds.Table10_PrevYearTranDeclaredInCurrentFY.FirstOrDefault();
                    try
                    {
                        if (Table10_PrevYearTranDeclaredInCurrentFY == null)
                        {
                            Table10_PrevYearTranDeclaredInCurrentFY = ds.Table10_PrevYearTranDeclaredInCurrentFY[0];
                        }
                    }
                    catch
                    {
                    }
                }
                else
                {
                    ds.Table10_PrevYearTranDeclaredInCurrentFY = new ObservableCollection<Gstr9.Table10PrevYearTranDeclaredInCurrentFY>();
                    Table10_PrevYearTranDeclaredInCurrentFY = new Gstr9.Table10PrevYearTranDeclaredInCurrentFY();
                    Table10_PrevYearTranDeclaredInCurrentFY.Gstr9Id = ds.Gstr9Id;
                    ds.Table10_PrevYearTranDeclaredInCurrentFY.Add(Table10_PrevYearTranDeclaredInCurrentFY);
                }
                // Table14 uses the same rule.
                if (ds.Table14_DifferentialTaxPaid != null && ds.Table14_DifferentialTaxPaid.Count > 0)
                {
                    Table14_DifferentialTaxPaid = ds.Table14_DifferentialTaxPaid.FirstOrDefault();
                    try
                    {
                        if (Table14_DifferentialTaxPaid == null)
                        {
                            Table14_DifferentialTaxPaid = ds.Table14_DifferentialTaxPaid[0];
                        }
                    }
                    catch
                    {
                    }
                }
                else
                {
                    ds.Table14_DifferentialTaxPaid = new ObservableCollection<Gstr9.Table14DifferentialTaxPaid>();
                    Table14_DifferentialTaxPaid = new Gstr9.Table14DifferentialTaxPaid();
                    Table14_DifferentialTaxPaid.Gstr9Id = ds.Gstr9Id;
                    ds.Table14_DifferentialTaxPaid.Add(Table14_DifferentialTaxPaid);
                }
                // Table15 uses the same rule.
                if (ds.Table15_OtherInfoDemandsAndRefunds != null && ds.Table15_OtherInfoDemandsAndRefunds.Count > 0)
                {
                    Table15_OtherInfoDemandsAndRefunds = ds.Table15_OtherInfoDemandsAndRefunds.FirstOrDefault();
                    try
                    {
                        if (Table15_OtherInfoDemandsAndRefunds == null)
                        {
                            Table15_OtherInfoDemandsAndRefunds = ds.Table15_OtherInfoDemandsAndRefunds[0];
                        }
                    }
                    catch
                    {
                    }
                }
                else
                {
                    ds.Table15_OtherInfoDemandsAndRefunds = new ObservableCollection<Gstr9.Table15OtherInfoDemandsAndRefunds>();
                    Table15_OtherInfoDemandsAndRefunds = new Gstr9.Table15OtherInfoDemandsAndRefunds();
                    Table15_OtherInfoDemandsAndRefunds.Gstr9Id = ds.Gstr9Id;
                    ds.Table15_OtherInfoDemandsAndRefunds.Add(Table15_OtherInfoDemandsAndRefunds);
                }
                // Table16 is the last numbered table handled with the create-or-bind rule and the
                // guarded fallback read.
                if (ds.Table16_SuppRecFromCompositionTaxPayerDeemedSupplyEtc != null && ds.Table16_SuppRecFromCompositionTaxPayerDeemedSupplyEtc.Count > 0)
                {
                    Table16_SuppRecFromCompositionTaxPayerDeemedSupplyEtc = ds.Table16_SuppRecFromCompositionTaxPayerDeemedSupplyEtc.FirstOrDefault();
                    try
                    {
                        if (Table16_SuppRecFromCompositionTaxPayerDeemedSupplyEtc == null)
                        {
                            Table16_SuppRecFromCompositionTaxPayerDeemedSupplyEtc = ds.Table16_SuppRecFromCompositionTaxPayerDeemedSupplyEtc[0];
                        }
                    }
                    catch
                    {
                    }
                }
                else
                {
                    ds.Table16_SuppRecFromCompositionTaxPayerDeemedSupplyEtc = new ObservableCollection<Gstr9.Table16SuppRecFromCompositionTaxPayerDeemedSupplyEtc>();
                    Table16_SuppRecFromCompositionTaxPayerDeemedSupplyEtc = new Gstr9.Table16SuppRecFromCompositionTaxPayerDeemedSupplyEtc();
                    Table16_SuppRecFromCompositionTaxPayerDeemedSupplyEtc.Gstr9Id = ds.Gstr9Id;
                    ds.Table16_SuppRecFromCompositionTaxPayerDeemedSupplyEtc.Add(Table16_SuppRecFromCompositionTaxPayerDeemedSupplyEtc);
                }
                // ItcCashBalDetails uses the create-or-bind rule without the guarded indexed read.
                // Its placeholder is also stamped with Gstr9Id.
                if (ds.ItcCashBalDetails != null && ds.ItcCashBalDetails.Count > 0)
                {
                    ItcCashBalDetails = ds.ItcCashBalDetails.FirstOrDefault();
                }
                else
                {
                    ds.ItcCashBalDetails = new ObservableCollection<Gstr9.ItcCashBalanceDetails>();
                    ItcCashBalDetails = new Gstr9.ItcCashBalanceDetails();
                    ItcCashBalDetails.Gstr9Id = ds.Gstr9Id;
                    ds.ItcCashBalDetails.Add(ItcCashBalDetails);
                }
                // The HSN summaries hold many rows each, so a null collection becomes an empty one
                // and no placeholder row is inserted.
                if (ds.Table17_HsnOutSupplySummary == null)
                {
                    ds.Table17_HsnOutSupplySummary = new ObservableCollection<Gstr9.Table17HsnOutSupplySummary>();
                }
                else
                {
                    // Existing rows have their derived columns recomputed on every load, which
                    // overwrites any stored ActualTax and TotalTax. An empty collection makes this
                    // loop do nothing.
                    foreach (var row in ds.Table17_HsnOutSupplySummary)
                    {
                        // ActualTax is the expected tax: the taxable value times the rate read as
                        // a percentage (divided by 100), rounded to two places. A null
                        // TaxableValue or Rate counts as 0, so the result is 0 rather than an
                        // exception.
                        row.ActualTax = Math.Round((row.TaxableValue ?? 0) * ((row.Rate ?? 0) / 100), 2);
                        // TotalTax is the sum of the three tax heads as entered, with nulls
                        // counted as 0; for example, Igst null, Cgst 90 and Sgst 90 give 180.
                        // Math.Round without a mode rounds a midpoint to the even digit.
                        row.TotalTax = Math.Round((row.Igst ?? 0) + (row.Cgst ?? 0) + (row.Sgst ?? 0), 2);
                    }
                }
                // The inward summary, Table18, gets the same treatment as Table17. A null list
                // becomes an empty one, and existing rows have ActualTax and TotalTax recomputed
                // with nulls counted as 0.
                if (ds.Table18_HsnInSupplySummary == null)
                {
                    ds.Table18_HsnInSupplySummary = new ObservableCollection<Gstr9.Table18HsnInSupplySummary>();
                }
                else
                {
                    // The per-row formulas are the same as in the Table17 loop, so both summaries
                    // derive their columns the same way.
                    foreach (var s in ds.Table18_HsnInSupplySummary)
                    {
                        s.ActualTax = Math.Round((s.TaxableValue ?? 0) * ((s.Rate ?? 0) / 100), 2);
                        s.TotalTax = Math.Round((s.Igst ?? 0) + (s.Cgst ?? 0) + (s.Sgst ?? 0), 2);
                    }
                }
                // Section 8A is bound like the numbered tables. Its first row, Table8ADetails, is
                // the row every enrichment loop below reads from.
                if (ds.DetailsOfSection8A != null && ds.DetailsOfSection8A.Count > 0)
                {
                    // There is no guarded fallback here, so Table8ADetails is the object at
                    // position 0 as it stands.
                    Table8ADetails = ds.DetailsOfSection8A.FirstOrDefault();
                }
                else
                {
                    // A placeholder 8A row gets no section lists set here. The loops below see
                    // those lists as the row type leaves them and skip any that are null.
                    ds.DetailsOfSection8A = new ObservableCollection<Gstr9.Get8ADetails>();
                    Table8ADetails = new Gstr9.Get8ADetails();
                    Table8ADetails.Gstr9Id = ds.Gstr9Id;
                    ds.DetailsOfSection8A.Add(Table8ADetails);
                }
                // ctx stays null when SearchTaxPayerDBContext is null. In that case the loops
                // still compute FYAsPer2BPeriod but skip every trade-name lookup.
                MasterContext ctx = null;
                if (SearchTaxPayerDBContext != null)
                {
                    ctx = SearchTaxPayerDBContext;
                }
                // The six 8A sections (B2B, B2BA, CDN, CDNA, ECOM and ECOMA) are processed by
                // identical loops, and a null or empty section is skipped. If Table8ADetails
                // itself is null, this line throws into the outer handler and LoadTable8ASummary
                // does not run.
                if (Table8ADetails.B2B != null && Table8ADetails.B2B.Count() > 0)
                {
                    foreach (var item in Table8ADetails.B2B)
                    {
                        // Only rows with a positive Id are enriched. Rows with Id zero or below
                        // keep their FYAsPer2BPeriod and SupplierGstinTradeName unchanged.
                        if (item.Id > 0)
                        {
                            try
                            {
                                // Gstr2bPrd must be a month and a four-digit year with no
                                // separator. Prefixing "01" makes a ddMMyyyy string for the first
                                // day of that month, parsed with the invariant culture so the
                                // user's locale cannot change the result.
                                if (!string.IsNullOrEmpty(item.Gstr2bPrd))
                                {
                                    // Any other shape makes ParseExact throw a FormatException,
                                    // which the empty catch swallows. FYAsPer2BPeriod then stays
                                    // as it was, and the trade-name lookup below still runs. A
                                    // parsed first-of-month date goes to GetFYFromDocDate, and its
                                    // result is stored as is.
                                    item.FYAsPer2BPeriod = EvviTo.Controls.GSTR.Tools.SharedMethod.GetFYFromDocDate(DateTime.ParseExact("01" + item.Gstr2bPrd, "ddMMyyyy", System.Globalization.CultureInfo.InvariantCulture));
                                }
                            }
                            catch { }
                            // The lookup needs both a context and a supplier GSTIN; a null or
                            // empty GSTIN skips it.
                            if (ctx != null && !string.IsNullOrEmpty(item.SupplierGstin))
                            {
                                // The match is limited to master rows for the current TaxPayerID.
                                // The supplier GSTIN is trimmed so spaces around the stored value
                                // do not block a match, while the master GSTIN is compared as
                                // stored. If several rows match, the first one wins.
                                var legal = ctx.dbGSTINMasterList.FirstOrDefault(x => x.TPClientId == TaxPayerID && x.GSTIN == item.SupplierGstin.Trim());
                                // When no master row matches, SupplierGstinTradeName keeps its
                                // earlier value rather than being cleared.
                                if (legal != null)
                                {
                                    // TraderName is preferred when it is non-empty, then
                                    // LegalName, then an empty string. For example, a master row
                                    // with TraderName "" and LegalName "ABC" yields "ABC".
                                    if (!string.IsNullOrEmpty(legal?.TraderName ?? ""))
                                    {
                                        item.SupplierGstinTradeName = legal?.TraderName ?? "";
                                    }
                                    else
                                    {
                                        item.SupplierGstinTradeName = legal?.LegalName ?? "";
                                    }
                                }
                            }
                        }
                    }
                }
                // B2BA rows get the same steps as B2B: an FY from the 2B period, then a trade
                // name, for rows with a positive Id only.
                if (Table8ADetails.B2BA != null && Table8ADetails.B2BA.Count() > 0)
                {
                    foreach (var item in Table8ADetails.B2BA)
                    {
                        if (item.Id > 0)
                        {
                            try
                            {
                                if (!string.IsNullOrEmpty(item.Gstr2bPrd))
                                {
                                    item.FYAsPer2BPeriod = EvviTo.Controls.GSTR.Tools.SharedMethod.GetFYFromDocDate(DateTime.ParseExact("01" + item.Gstr2bPrd, "ddMMyyyy", System.Globalization.CultureInfo.InvariantCulture));
                                }
                            }
                            catch { }
                            if (ctx != null && !string.IsNullOrEmpty(item.SupplierGstin))
                            {
                                var legal = ctx.dbGSTINMasterList.FirstOrDefault(x => x.TPClientId == TaxPayerID && x.GSTIN == item.SupplierGstin.Trim());
                                if (legal != null)
                                {
                                    if (!string.IsNullOrEmpty(legal?.TraderName ?? ""))
                                    {
                                        item.SupplierGstinTradeName = legal?.TraderName ?? "";
                                    }
                                    else
                                    {
                                        item.SupplierGstinTradeName = legal?.LegalName ?? "";
                                    }
                                }
                            }
                        }
                    }
                }
                // CDN rows get the same two steps, each guarded in the same way.
                if (Table8ADetails.CDN != null && Table8ADetails.CDN.Count() > 0)
                {
                    foreach (var item in Table8ADetails.CDN)
                    {
                        if (item.Id > 0)
                        {
                            try
                            {
                                if (!string.IsNullOrEmpty(item.Gstr2bPrd))
                                {
                                    item.FYAsPer2BPeriod = EvviTo.Controls.GSTR.Tools.SharedMethod.GetFYFromDocDate(DateTime.ParseExact("01" + item.Gstr2bPrd, "ddMMyyyy", System.Globalization.CultureInfo.InvariantCulture));
                                }
                            }
                            catch { }
                            if (ctx != null && !string.IsNullOrEmpty(item.SupplierGstin))
                            {
                                var legal = ctx.dbGSTINMasterList.FirstOrDefault(x => x.TPClientId == TaxPayerID && x.GSTIN == item.SupplierGstin.Trim());
                                if (legal != null)
                                {
                                    if (!string.IsNullOrEmpty(legal?.TraderName ?? ""))
                                    {
                                        item.SupplierGstinTradeName = legal?.TraderName ?? "";
                                    }
                                    else
                                    {
                                        item.SupplierGstinTradeName = legal?.LegalName ?? "";
                                    }
                                }
                            }
                        }
                    }
                }
                // CDNA rows get the same two steps, with the same Id filter and swallowed parse
                // failures.
                if (Table8ADetails.CDNA != null && Table8ADetails.CDNA.Count() > 0)
                {
                    foreach (var item in Table8ADetails.CDNA)
                    {
                        if (item.Id > 0)
                        {
                            try
                            {
                                if (!string.IsNullOrEmpty(item.Gstr2bPrd))
                                {
                                    item.FYAsPer2BPeriod = EvviTo.Controls.GSTR.Tools.SharedMethod.GetFYFromDocDate(DateTime.ParseExact("01" + item.Gstr2bPrd, "ddMMyyyy", System.Globalization.CultureInfo.InvariantCulture));
                                }
                            }
                            catch { }
                            if (ctx != null && !string.IsNullOrEmpty(item.SupplierGstin))
                            {
                                var legal = ctx.dbGSTINMasterList.FirstOrDefault(x => x.TPClientId == TaxPayerID && x.GSTIN == item.SupplierGstin.Trim());
                                if (legal != null)
                                {
                                    if (!string.IsNullOrEmpty(legal?.TraderName ?? ""))
                                    {
                                        item.SupplierGstinTradeName = legal?.TraderName ?? "";
                                    }
                                    else
                                    {
                                        item.SupplierGstinTradeName = legal?.LegalName ?? "";
                                    }
                                }
                            }
                        }
                    }
                }
                // ECOM rows get the same two steps.
                if (Table8ADetails.ECOM != null && Table8ADetails.ECOM.Count() > 0)
                {
                    foreach (var item in Table8ADetails.ECOM)
                    {
                        if (item.Id > 0)
                        {
                            try
                            {
                                if (!string.IsNullOrEmpty(item.Gstr2bPrd))
                                {
                                    item.FYAsPer2BPeriod = EvviTo.Controls.GSTR.Tools.SharedMethod.GetFYFromDocDate(DateTime.ParseExact("01" + item.Gstr2bPrd, "ddMMyyyy", System.Globalization.CultureInfo.InvariantCulture));
                                }
                            }
                            catch { }
                            if (ctx != null && !string.IsNullOrEmpty(item.SupplierGstin))
                            {
                                var legal = ctx.dbGSTINMasterList.FirstOrDefault(x => x.TPClientId == TaxPayerID && x.GSTIN == item.SupplierGstin.Trim());
                                if (legal != null)
                                {
                                    if (!string.IsNullOrEmpty(legal?.TraderName ?? ""))
                                    {
                                        item.SupplierGstinTradeName = legal?.TraderName ?? "";
                                    }
                                    else
                                    {
                                        item.SupplierGstinTradeName = legal?.LegalName ?? "";
                                    }
                                }
                            }
                        }
                    }
                }
                // ECOMA is the last section enriched before the summary is loaded.
                if (Table8ADetails.ECOMA != null && Table8ADetails.ECOMA.Count() > 0)
                {
                    foreach (var item in Table8ADetails.ECOMA)
                    {
                        if (item.Id > 0)
                        {
                            try
                            {
                                if (!string.IsNullOrEmpty(item.Gstr2bPrd))
                                {
                                    item.FYAsPer2BPeriod = EvviTo.Controls.GSTR.Tools.SharedMethod.GetFYFromDocDate(DateTime.ParseExact("01" + item.Gstr2bPrd, "ddMMyyyy", System.Globalization.CultureInfo.InvariantCulture));
                                }
                            }
                            catch { }
                            if (ctx != null && !string.IsNullOrEmpty(item.SupplierGstin))
                            {
                                var legal = ctx.dbGSTINMasterList.FirstOrDefault(x => x.TPClientId == TaxPayerID && x.GSTIN == item.SupplierGstin.Trim());
                                if (legal != null)
                                {
                                    if (!string.IsNullOrEmpty(legal?.TraderName ?? ""))
                                    {
                                        item.SupplierGstinTradeName = legal?.TraderName ?? "";
                                    }
                                    else
                                    {
                                        item.SupplierGstinTradeName = legal?.LegalName ?? "";
                                    }
                                }
                            }
                        }
                    }
                }
                // The summary load runs last, after every 8A section has been enriched, and is
                // reached only if none of the earlier steps threw.
                LoadTable8ASummary();
            }
            catch (Exception ex)
            {
                // Any exception from the steps above is reported through Logger.DBError with the
                // control's ProgressPanel. ds may be left partly prepared: tables before the
                // failing step are set up and those after it are untouched.
                Logger.DBError(ex, ProgressPanel);
            }
        }
    }
}
