/*
 * Fills in display names on the rows of a dashboard's data source by looking up each row's
 * counterparty identifier in a master list of GSTIN records. A single private method walks ten row
 * collections in a fixed order. Six of them are matched on STIN and written to STINTradeName, and
 * four import collections are matched on RTIN and written to RTINTradeName. Rows are changed in
 * place, so the caller sees the names on the same DataSource objects. The pass runs only when this
 * control's DatabaseContext is set, and it reads from the passed dashboard's
 * SearchTaxPayerDBContext. Any exception ends the pass and is logged rather than thrown.
 */
using System;
using System.Linq;
using EvviTo.API;
using EvviTo.Controls.Common;
using EvviTo.Core;

namespace EvviTo.Controls.GSTR
{
    public partial class IMSDashboard
    {
        /// <summary>
        /// Works on the dashboard passed in, which need not be this instance; its TaxPayerID,
        /// SearchTaxPayerDBContext and DataSource drive every lookup. A null ims or a null
        /// ims.DataSource raises a NullReferenceException, which the catch below logs, and then
        /// nothing is filled. The method returns nothing, and results appear only as changed name
        /// properties on the rows.
        /// </summary>
        private void LoadTradeNameForDataSource(IMSDashboard ims)
        {
            try
            {
                // This gate tests this control's DatabaseContext, not the one on ims, so the whole
                // pass is skipped when this instance has no context, even if ims could search.
                if (this.DatabaseContext != null)
                {


                    // Stays null when ims has no search context. Every collection is still
                    // iterated, but the null test in each loop skips every row, so no name changes
                    // in that case.
                    MasterContext masterContext = null;
                    if (ims.SearchTaxPayerDBContext != null)
                    {
                        masterContext = ims.SearchTaxPayerDBContext;
                    }
                    // A null collection is skipped, and an empty one simply runs zero iterations;
                    // each collection is handled independently of the others.
                    if (ims.DataSource.B2BInvs != null)
                    {
                        foreach (var detail in ims.DataSource.B2BInvs)
                        {
                            // Only rows with a positive Id are looked up; rows with Id zero or
                            // below keep whatever name they already carry.
                            if (detail.Id > 0)
                            {
                                // A null or empty STIN is skipped so that no lookup runs against a
                                // blank identifier.
                                if (masterContext != null && !String.IsNullOrEmpty(detail.STIN))
                                {
                                    // Matches on both the tax payer and the GSTIN, so an identical
                                    // GSTIN filed under another TPClientId is never used. When
                                    // several records match, FirstOrDefault takes the first one
                                    // the source returns. Each qualifying row runs its own lookup.
                                    var searchData = masterContext.dbGSTINMasterList.Where(x => x.TPClientId == ims.TaxPayerID && x.GSTIN == detail.STIN).FirstOrDefault();
                                    // With no match, the row's existing STINTradeName is left as
                                    // it was rather than cleared.
                                    if (searchData != null)
                                    {
                                        // TraderName wins whenever it is non-empty, and LegalName
                                        // is the fallback. For example, TraderName "T" with
                                        // LegalName "L" gives "T", while TraderName "" with
                                        // LegalName "L" gives "L".
                                        if (!string.IsNullOrEmpty(searchData.TraderName))
                                        {
                                            detail.STINTradeName = searchData?.TraderName ?? "";
                                        }
                                        else
                                        {
                                            // A null LegalName becomes an empty string here, so a
                                            // matched row never ends up with a null name in this
                                            // block.
                                            detail.STINTradeName = searchData?.LegalName ?? "";
                                        }

                                    }
                                }
                            }
                        }
                    }
                    // Same lookup and name choice as the block above, applied to B2BAInvs and
                    // written to STINTradeName.
                    if (ims.DataSource.B2BAInvs != null)
                    {
                        foreach (var detail in ims.DataSource.B2BAInvs)
                        {
                            if (detail.Id > 0)
                            {
                                if (masterContext != null && !String.IsNullOrEmpty(detail.STIN))
                                {
                                    var searchData = masterContext.dbGSTINMasterList.Where(x => x.TPClientId == ims.TaxPayerID && x.GSTIN == detail.STIN).FirstOrDefault();
                                    if (searchData != null)
                                    {
                                        if (!string.IsNullOrEmpty(searchData.TraderName))
                                        {
                                            detail.STINTradeName = searchData?.TraderName ?? "";
                                        }
                                        else
                                        {
                                            detail.STINTradeName = searchData?.LegalName ?? "";
                                        }

                                    }
                                }
                            }
                        }
                    }
                    // Same STIN lookup applied to B2BCDNR rows.
                    if (ims.DataSource.B2BCDNR != null)
                    {
                        foreach (var detail in ims.DataSource.B2BCDNR)
                        {
                            if (detail.Id > 0)
                            {
                                if (masterContext != null && !String.IsNullOrEmpty(detail.STIN))
                                {
                                    var searchData = masterContext.dbGSTINMasterList.Where(x => x.TPClientId == ims.TaxPayerID && x.GSTIN == detail.STIN).FirstOrDefault();
                                    if (searchData != null)
                                    {
                                        if (!string.IsNullOrEmpty(searchData.TraderName))
                                        {
                                            detail.STINTradeName = searchData?.TraderName ?? "";
                                        }
                                        else
                                        {
                                            detail.STINTradeName = searchData?.LegalName ?? "";
                                        }

                                    }
                                }
                            }
                        }
                    }
                    // Same STIN lookup applied to B2BCDNRA rows.
                    if (ims.DataSource.B2BCDNRA != null)
                    {
                        foreach (var detail in ims.DataSource.B2BCDNRA)
                        {
                            if (detail.Id > 0)
                            {
                                if (masterContext != null && !String.IsNullOrEmpty(detail.STIN))
                                {
                                    var searchData = masterContext.dbGSTINMasterList.Where(x => x.TPClientId == ims.TaxPayerID && x.GSTIN == detail.STIN).FirstOrDefault();
                                    if (searchData != null)
                                    {
                                        if (!string.IsNullOrEmpty(searchData.TraderName))
                                        {
                                            detail.STINTradeName = searchData?.TraderName ?? "";
                                        }
                                        else
                                        {
                                            detail.STINTradeName = searchData?.LegalName ?? "";
                                        }

                                    }
                                }
                            }
                        }
                    }
                    // Same STIN lookup for EcomInvs, except that the LegalName fallback below has
                    // no empty-string default.
                    if (ims.DataSource.EcomInvs != null)
                    {
                        foreach (var detail in ims.DataSource.EcomInvs)
                        {
                            if (detail.Id > 0)
                            {
                                if (masterContext != null && !String.IsNullOrEmpty(detail.STIN))
                                {
                                    var searchData = masterContext.dbGSTINMasterList.Where(x => x.TPClientId == ims.TaxPayerID && x.GSTIN == detail.STIN).FirstOrDefault();
                                    if (searchData != null)
                                    {
                                        if (!string.IsNullOrEmpty(searchData.TraderName))
                                        {
                                            detail.STINTradeName = searchData?.TraderName ?? "";
                                        }
                                        else
                                        {
                                            // Unlike the other blocks, this line assigns LegalName
                                            // directly, so a matched record with an empty
                                            // TraderName and a null LegalName sets STINTradeName
                                            // to null.
                                            detail.STINTradeName = searchData.LegalName;
                                        }

                                    }
                                }
                            }

                        }
                    }
                    // Same STIN lookup for EcomaInvs, with the empty-string default restored on
                    // the fallback.
                    if (ims.DataSource.EcomaInvs != null)
                    {
                        foreach (var detail in ims.DataSource.EcomaInvs)
                        {
                            if (detail.Id > 0)
                            {
                                if (masterContext != null && !String.IsNullOrEmpty(detail.STIN))
                                {
                                    var searchData = masterContext.dbGSTINMasterList.Where(x => x.TPClientId == ims.TaxPayerID && x.GSTIN == detail.STIN).FirstOrDefault();
                                    if (searchData != null)
                                    {
                                        if (!string.IsNullOrEmpty(searchData.TraderName))
                                        {
                                            detail.STINTradeName = searchData?.TraderName ?? "";
                                        }
                                        else
                                        {
                                            detail.STINTradeName = searchData?.LegalName ?? "";
                                        }

                                    }
                                }
                            }

                        }
                    }
                    // The import collections from here on carry RTIN instead of STIN. The same
                    // checks apply (positive Id, non-empty identifier, master context present),
                    // and the result goes to RTINTradeName.
                    if (ims.DataSource.ImpgInvs != null)
                    {
                        foreach (var detail in ims.DataSource.ImpgInvs)
                        {
                            if (detail.Id > 0)
                            {
                                if (masterContext != null && !String.IsNullOrEmpty(detail.RTIN))
                                {
                                    // RTIN is compared against the same GSTIN column and scoped to
                                    // the same TaxPayerID, so one master record can name both STIN
                                    // and RTIN rows.
                                    var searchData = masterContext.dbGSTINMasterList.Where(x => x.TPClientId == ims.TaxPayerID && x.GSTIN == detail.RTIN).FirstOrDefault();
                                    if (searchData != null)
                                    {
                                        if (!string.IsNullOrEmpty(searchData.TraderName))
                                        {
                                            detail.RTINTradeName = searchData?.TraderName ?? "";
                                        }
                                        else
                                        {
                                            detail.RTINTradeName = searchData?.LegalName ?? "";
                                        }

                                    }
                                }
                            }
                        }
                    }
                    // Same RTIN lookup applied to ImpgaInvs.
                    if (ims.DataSource.ImpgaInvs != null)
                    {
                        foreach (var detail in ims.DataSource.ImpgaInvs)
                        {
                            if (detail.Id > 0)
                            {
                                if (masterContext != null && !String.IsNullOrEmpty(detail.RTIN))
                                {
                                    var searchData = masterContext.dbGSTINMasterList.Where(x => x.TPClientId == ims.TaxPayerID && x.GSTIN == detail.RTIN).FirstOrDefault();
                                    if (searchData != null)
                                    {
                                        if (!string.IsNullOrEmpty(searchData.TraderName))
                                        {
                                            detail.RTINTradeName = searchData?.TraderName ?? "";
                                        }
                                        else
                                        {
                                            detail.RTINTradeName = searchData?.LegalName ?? "";
                                        }

                                    }
                                }
                            }


                        }
                    }
                    // Same RTIN lookup applied to ImpgSezInvs.
                    if (ims.DataSource.ImpgSezInvs != null)
                    {
                        foreach (var detail in ims.DataSource.ImpgSezInvs)
                        {
                            if (detail.Id > 0)
                            {
                                if (masterContext != null && !String.IsNullOrEmpty(detail.RTIN))
                                {
                                    var searchData = masterContext.dbGSTINMasterList.Where(x => x.TPClientId == ims.TaxPayerID && x.GSTIN == detail.RTIN).FirstOrDefault();
                                    if (searchData != null)
                                    {
                                        if (!string.IsNullOrEmpty(searchData.TraderName))
                                        {
                                            detail.RTINTradeName = searchData?.TraderName ?? "";
                                        }
                                        else
                                        {
                                            detail.RTINTradeName = searchData?.LegalName ?? "";
                                        }

                                    }
                                }
                            }


                        }
                    }
                    // Same RTIN lookup applied to ImpgSezaInvs, the last collection in the pass.
                    if (ims.DataSource.ImpgSezaInvs != null)
                    {
                        foreach (var detail in ims.DataSource.ImpgSezaInvs)
                        {
                            if (detail.Id > 0)
                            {
                                if (masterContext != null && !String.IsNullOrEmpty(detail.RTIN))
                                {
                                    var searchData = masterContext.dbGSTINMasterList.Where(x => x.TPClientId == ims.TaxPayerID && x.GSTIN == detail.RTIN).FirstOrDefault();
                                    if (searchData != null)
                                    {
                                        if (!string.IsNullOrEmpty(searchData.TraderName))
                                        {
                                            detail.RTINTradeName = searchData?.TraderName ?? "";
                                        }
                                        else
                                        {
                                            detail.RTINTradeName = searchData?.LegalName ?? "";
                                        }

                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception exp)
            {
                // The exception is logged and not rethrown, so the caller cannot tell a failed
                // pass from a finished one. Rows filled before the failure keep their new names.
                // For example, if the lookup throws on the third B2BCDNR row, all B2BInvs and
                // B2BAInvs rows and the first two B2BCDNR rows are already named. The remaining
                // rows and collections keep their old values.
                Logger.Error(exp);
            }
        }
    }
}
