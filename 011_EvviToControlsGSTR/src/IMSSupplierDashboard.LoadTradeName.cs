/*
 * Fills in display names for the GSTINs on the supplier dashboard's invoice lists, and handles a
 * button that opens an advisory web page. LoadTradeNameForDataSource walks eight lists on the
 * given dashboard's DataSource. For each row with an Id above zero, it looks up every non-empty
 * GSTIN field in the dashboard's SearchTaxPayerDBContext master list, limited to its TaxPayerID. A
 * match writes the trader name, or the legal name when the trader name is empty, into the row's
 * matching TradeName property; unmatched fields keep whatever name they had. Both handlers catch
 * and log any exception instead of letting it reach the caller.
 */
using GenerateUDIN;
using Newtonsoft.Json;
using Syncfusion.Data.Extensions;
using Syncfusion.Pdf;
using Syncfusion.UI.Xaml.Grid;
using Syncfusion.UI.Xaml.Grid.Converter;
using Syncfusion.Windows.Tools.Controls;
using Syncfusion.XlsIO;
using EvviTo.API;
using EvviTo.Core;
using static EvviTo.Core.IMSSUPModel;
using static EvviTo.Core.SharedModel;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Effects;

namespace EvviTo.Controls.GSTR
{
    public partial class IMSSupplierDashboard : ApiUCBase
    {
        /// <summary>
        /// Opens a fixed advisory web page by starting explorer.exe with the page address as its
        /// argument. The debug lines bracket the call, so a launch that throws leaves an entry log
        /// line without the matching exit line.
        /// </summary>
        private void btnAdvisoryNotes_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                Logger.Debug("Entered btnAdvisoryNotes_Click");
                System.Diagnostics.Process.Start("explorer.exe", "https://services.gst.gov.in/services/advisoryandreleases/read/548");
                Logger.Debug("Exited btnAdvisoryNotes_Click");
            }
            catch (Exception ex)
            {
                // A failure to start the process is only logged, so the click has no visible
                // effect for the user.
                Logger.Error(ex);
            }
        }
        /// <summary>
        /// Mutates the row objects in ims.DataSource in place and returns nothing; the name
        /// properties it sets are its only effect.
        /// </summary>
        private void LoadTradeNameForDataSource(IMSSupplierDashboard ims)
        {
            try
            {
                // The early exit tests this control's own DatabaseContext, while every lookup
                // below uses ims.SearchTaxPayerDBContext. When the former is null, no row is
                // touched even if ims has a context.
                if (DatabaseContext == null)
                {
                    return;
                }
                // _dbContext stays null when ims has no search context. Every section still loops
                // over its rows, but each lookup is skipped by its own null check, so no names
                // change.
                EvviTo.Core.MasterContext _dbContext = null;
                if (ims.SearchTaxPayerDBContext != null)
                {
                    _dbContext = ims.SearchTaxPayerDBContext;
                }
                //B2B
                if (ims.DataSource.SupB2BInvs != null)
                {
                    // B2B rows carry two GSTINs, CTIN and ETIN, and each is resolved
                    // independently, so one can get a name while the other stays as it was.
                    foreach (var item in ims.DataSource.SupB2BInvs)
                    {
                        // Rows with an Id of zero or below are skipped entirely, so their names
                        // are never filled in here.
                        if (item.Id > 0)
                        {
                            // A null or empty CTIN is not looked up, which leaves CTINTradeName
                            // unchanged rather than cleared.
                            if (_dbContext != null && !string.IsNullOrEmpty(item.CTIN))
                            {
                                // Matches on both TPClientId and GSTIN, so the same GSTIN stored
                                // under a different taxpayer is ignored. If several entries match,
                                // only the first is used. Each row does its own lookup, with
                                // nothing cached between rows.
                                var _taxpayerObj = _dbContext.dbGSTINMasterList.Where(x => x.TPClientId == ims.TaxPayerID && x.GSTIN == item.CTIN)?.FirstOrDefault();
                                // No match leaves the row's existing CTINTradeName in place, so a
                                // name set earlier is not wiped out when the master list lacks the
                                // GSTIN.
                                if (_taxpayerObj != null)
                                {
                                    // Picks the name: TraderName "XYZ" gives "XYZ" whatever
                                    // LegalName holds, while TraderName "" with LegalName "ABC"
                                    // gives "ABC".
                                    if (!string.IsNullOrEmpty(_taxpayerObj.TraderName))
                                    {
                                        item.CTINTradeName = _taxpayerObj?.TraderName ?? "";
                                    }
                                    else
                                    {
                                        // The ?? "" turns a null LegalName into an empty string,
                                        // so after a match CTINTradeName is never null.
                                        item.CTINTradeName = _taxpayerObj?.LegalName ?? "";
                                    }
                                }
                            }

                            // Same lookup as for CTIN but keyed on ETIN; a row whose CTIN and ETIN
                            // are equal performs two identical lookups.
                            if (_dbContext != null && !string.IsNullOrEmpty(item.ETIN))
                            {
                                var _taxpayerObj = _dbContext.dbGSTINMasterList.Where(x => x.TPClientId == ims.TaxPayerID && x.GSTIN == item.ETIN)?.FirstOrDefault();
                                if (_taxpayerObj != null)
                                {
                                    if (!string.IsNullOrEmpty(_taxpayerObj.TraderName))
                                    {
                                        item.ETINTradeName = _taxpayerObj.TraderName;
                                    }
                                    else
                                    {
                                        // Unlike the CTIN branch, the ETIN assignments here have
                                        // no ?? "" fallback, so a null LegalName leaves
                                        // ETINTradeName null after a match.
                                        item.ETINTradeName = _taxpayerObj.LegalName;
                                    }
                                }
                            }
                        }
                    }
                }

                //B2BA
                if (ims.DataSource.SupB2BAInvs != null)
                {
                    // B2BA rows are handled like B2B rows, resolving CTIN and ETIN, except that
                    // both names here fall back to an empty string when the chosen master value is
                    // null.
                    foreach (var item in ims.DataSource.SupB2BAInvs)
                    {
                        if (item.Id > 0)
                        {
                            if (_dbContext != null && !string.IsNullOrEmpty(item.CTIN))
                            {
                                var _taxpayerObj = _dbContext.dbGSTINMasterList.Where(x => x.TPClientId == ims.TaxPayerID && x.GSTIN == item.CTIN)?.FirstOrDefault();
                                if (_taxpayerObj != null)
                                {
                                    if (!string.IsNullOrEmpty(_taxpayerObj.TraderName))
                                    {
                                        item.CTINTradeName = _taxpayerObj?.TraderName ?? "";
                                    }
                                    else
                                    {
                                        item.CTINTradeName = _taxpayerObj?.LegalName ?? "";
                                    }
                                }
                            }
                            if (_dbContext != null && !string.IsNullOrEmpty(item.ETIN))
                            {
                                var _taxpayerObj = _dbContext.dbGSTINMasterList.Where(x => x.TPClientId == ims.TaxPayerID && x.GSTIN == item.ETIN)?.FirstOrDefault();
                                if (_taxpayerObj != null && _taxpayerObj != null)
                                {
                                    if (!string.IsNullOrEmpty(_taxpayerObj.TraderName))
                                    {
                                        item.ETINTradeName = _taxpayerObj?.TraderName ?? "";
                                    }
                                    else
                                    {
                                        item.ETINTradeName = _taxpayerObj?.LegalName ?? "";
                                    }
                                }
                            }
                        }
                    }
                }

                //CDNR
                if (ims.DataSource.SupCDNR != null)
                {
                    // CDNR rows resolve only CTIN; no ETIN lookup is made for this list or for
                    // CDNRA below.
                    foreach (var item in ims.DataSource.SupCDNR)
                    {
                        if (item.Id > 0)
                        {
                            if (_dbContext != null && !string.IsNullOrEmpty(item.CTIN))
                            {
                                var _taxpayerObj = _dbContext.dbGSTINMasterList.Where(x => x.TPClientId == ims.TaxPayerID && x.GSTIN == item.CTIN)?.FirstOrDefault();
                                if (_dbContext != null && _taxpayerObj != null)
                                {
                                    if (!string.IsNullOrEmpty(_taxpayerObj.TraderName))
                                    {
                                        item.CTINTradeName = _taxpayerObj?.TraderName ?? "";
                                    }
                                    else
                                    {
                                        item.CTINTradeName = _taxpayerObj?.LegalName ?? "";
                                    }
                                }
                            }
                        }
                    }
                }

                //CDNRA
                if (ims.DataSource.SupCDNRA != null)
                {
                    // CDNRA follows the same single-CTIN pattern as CDNR, with the empty-string
                    // fallback.
                    foreach (var item in ims.DataSource.SupCDNRA)
                    {
                        if (item.Id > 0)
                        {
                            if (_dbContext != null && !string.IsNullOrEmpty(item.CTIN))
                            {
                                var _taxpayerObj = _dbContext.dbGSTINMasterList.Where(x => x.TPClientId == ims.TaxPayerID && x.GSTIN == item.CTIN)?.FirstOrDefault();
                                if (_taxpayerObj != null)
                                {
                                    if (!string.IsNullOrEmpty(_taxpayerObj.TraderName))
                                    {
                                        item.CTINTradeName = _taxpayerObj?.TraderName ?? "";
                                    }
                                    else
                                    {
                                        item.CTINTradeName = _taxpayerObj?.LegalName ?? "";
                                    }
                                }
                            }
                        }
                    }
                }

                //ECOM B2B
                if (ims.DataSource.SupEcomB2B != null)
                {
                    // The e-commerce lists use RTIN and STIN in place of CTIN and ETIN, writing to
                    // RTINTradeName and STINTradeName. The loop variable names differ per list,
                    // but the per-row steps are the same.
                    foreach (var itemEcomB2b in ims.DataSource.SupEcomB2B)
                    {
                        if (itemEcomB2b.Id > 0)
                        {
                            // RTIN follows the CTIN pattern: skipped when empty, and filled with
                            // an empty string rather than null when the chosen master value is
                            // null.
                            if (_dbContext != null && !string.IsNullOrEmpty(itemEcomB2b.RTIN))
                            {
                                var _taxpayerObj = _dbContext.dbGSTINMasterList.Where(x => x.TPClientId == ims.TaxPayerID && x.GSTIN == itemEcomB2b.RTIN)?.FirstOrDefault();
                                if (_taxpayerObj != null)
                                {
                                    if (!string.IsNullOrEmpty(_taxpayerObj.TraderName))
                                    {
                                        itemEcomB2b.RTINTradeName = _taxpayerObj?.TraderName ?? "";
                                    }
                                    else
                                    {
                                        itemEcomB2b.RTINTradeName = _taxpayerObj?.LegalName ?? "";
                                    }
                                }
                            }

                            // STIN is resolved only when non-empty, independently of whether the
                            // RTIN lookup found a match.
                            if (_dbContext != null && !string.IsNullOrEmpty(itemEcomB2b.STIN))
                            {
                                var _taxpayerObj = _dbContext.dbGSTINMasterList.Where(x => x.TPClientId == ims.TaxPayerID && x.GSTIN == itemEcomB2b.STIN)?.FirstOrDefault();
                                if (_taxpayerObj != null)
                                {
                                    if (!string.IsNullOrEmpty(_taxpayerObj.TraderName))
                                    {
                                        itemEcomB2b.STINTradeName = _taxpayerObj.TraderName;
                                    }
                                    else
                                    {
                                        // As with ETIN in the B2B list, STIN names are assigned
                                        // without an empty-string fallback, so a null LegalName
                                        // stays null.
                                        itemEcomB2b.STINTradeName = _taxpayerObj.LegalName;
                                    }
                                }
                            }
                        }
                    }
                }

                //ECOM URP2B
                if (ims.DataSource.SupEcomURP2B != null)
                {
                    // SupEcomURP2B rows resolve only RTIN; no STIN lookup is made for this list.
                    foreach (var itemEcomUrpToB in ims.DataSource.SupEcomURP2B)
                    {
                        if (itemEcomUrpToB.Id > 0)
                        {
                            if (_dbContext != null && !string.IsNullOrEmpty(itemEcomUrpToB.RTIN))
                            {
                                var _taxpayerObj = _dbContext.dbGSTINMasterList.Where(x => x.TPClientId == ims.TaxPayerID && x.GSTIN == itemEcomUrpToB.RTIN)?.FirstOrDefault();
                                if (_taxpayerObj != null)
                                {
                                    if (!string.IsNullOrEmpty(_taxpayerObj.TraderName))
                                    {
                                        itemEcomUrpToB.RTINTradeName = _taxpayerObj?.TraderName ?? "";
                                    }
                                    else
                                    {
                                        itemEcomUrpToB.RTINTradeName = _taxpayerObj?.LegalName ?? "";
                                    }
                                }
                            }
                        }
                    }
                }

                //ECOM B2BA
                if (ims.DataSource.SupEcomaB2BA != null)
                {
                    // SupEcomaB2BA mirrors SupEcomB2B: RTIN is resolved with an empty-string
                    // fallback and STIN without one.
                    foreach (var itemEcomB2ba in ims.DataSource.SupEcomaB2BA)
                    {
                        if (itemEcomB2ba.Id > 0)
                        {
                            if (_dbContext != null && !string.IsNullOrEmpty(itemEcomB2ba.RTIN))
                            {
                                var _taxpayerObj = _dbContext.dbGSTINMasterList.Where(x => x.TPClientId == ims.TaxPayerID && x.GSTIN == itemEcomB2ba.RTIN)?.FirstOrDefault();
                                if (_taxpayerObj != null)
                                {
                                    if (!string.IsNullOrEmpty(_taxpayerObj.TraderName))
                                    {
                                        itemEcomB2ba.RTINTradeName = _taxpayerObj?.TraderName ?? "";
                                    }
                                    else
                                    {
                                        itemEcomB2ba.RTINTradeName = _taxpayerObj?.LegalName ?? "";
                                    }
                                }
                            }
                            if (_dbContext != null && !string.IsNullOrEmpty(itemEcomB2ba.STIN))
                            {
                                var _taxpayerObj = _dbContext.dbGSTINMasterList.Where(x => x.TPClientId == ims.TaxPayerID && x.GSTIN == itemEcomB2ba.STIN)?.FirstOrDefault();
                                if (_taxpayerObj != null)
                                {
                                    if (!string.IsNullOrEmpty(_taxpayerObj.TraderName))
                                    {
                                        itemEcomB2ba.STINTradeName = _taxpayerObj.TraderName;
                                    }
                                    else
                                    {
                                        itemEcomB2ba.STINTradeName = _taxpayerObj.LegalName;
                                    }
                                }
                            }
                        }
                    }
                }

                //ECOM URP2BA
                if (ims.DataSource.SupEcomaURP2BA != null)
                {
                    // SupEcomaURP2BA mirrors SupEcomURP2B and resolves only RTIN, the last list
                    // this method visits.
                    foreach (var itemEcomUrpToBa in ims.DataSource.SupEcomaURP2BA)
                    {
                        if (itemEcomUrpToBa.Id > 0)
                        {
                            if (_dbContext != null && !string.IsNullOrEmpty(itemEcomUrpToBa.RTIN))
                            {
                                var _taxpayerObj = _dbContext.dbGSTINMasterList.Where(x => x.TPClientId == ims.TaxPayerID && x.GSTIN == itemEcomUrpToBa.RTIN)?.FirstOrDefault();
                                if (_taxpayerObj != null)
                                {
                                    if (!string.IsNullOrEmpty(_taxpayerObj.TraderName))
                                    {
                                        itemEcomUrpToBa.RTINTradeName = _taxpayerObj?.TraderName ?? "";
                                    }
                                    else
                                    {
                                        itemEcomUrpToBa.RTINTradeName = _taxpayerObj?.LegalName ?? "";
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // An exception anywhere, such as from a master list query, stops the remaining
                // rows and lists. Names written before the failure are kept, and nothing is
                // reported beyond the log entry.
                Logger.Error(ex);
            }
        }
    }
}
