/*
 * Bolds the supplier dashboard's schedule tabs that have data, loads recent download-token records
 * for the current client and filing period, and handles financial-year changes and summary
 * refresh. MarkSchedulesWithData first resets every tab to regular weight, then bolds each
 * schedule tab and its parent tab when the model holds at least one row with an identifying field
 * set. LoadTokenDetailsData queries the return-status context for tokens from the last two days,
 * replaces DataSourceTokenDetails and sets InProgress around the work. Both methods do nothing
 * when Month is "00". FY selection limits demo or unlicensed users to recent years before raising
 * FYChanged.
 */
using System;
using System.Collections.ObjectModel;
using System.Data.Entity;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using EvviTo.Core;

namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// Interaction logic for IMSSupplierDashboard.xaml
    /// </summary>
    public partial class IMSSupplierDashboard : ApiUCBase
    {
        #region "Private/Internal Methods"
        /// <summary>
        /// Expects to run on the UI thread, because it sets FontWeight on named tab and grid
        /// controls directly.
        /// </summary>
        private void MarkSchedulesWithData(IMSSUPModel dsImsSup)
        {
            // A Month of "00" skips all marking, so the tabs keep whatever weights they already
            // had.
            if (Month == "00")
            {
                return;
            }
            try
            {
                // Every tab is reset before any check, so a tab bolded for earlier data goes back
                // to regular when the new model has none. Each block below only ever sets Bold, so
                // a shared parent tab such as TabB2BOrB2BA stays bold if either of its child
                // schedules has rows.
                TabB2BOrB2BA.FontWeight = FontWeights.Regular;
                TabB2BA.FontWeight = FontWeights.Regular;
                TabB2B.FontWeight = FontWeights.Regular;

                TabCDNROrCDNRA.FontWeight = FontWeights.Regular;
                TabCDNR.FontWeight = FontWeights.Regular;
                TabCDNRA.FontWeight = FontWeights.Regular;

                TabEcomOrEcomA.FontWeight = FontWeights.Regular;
                TabEcom.FontWeight = FontWeights.Regular;
                tabEcomB2b.FontWeight = FontWeights.Regular;
                tabEcomUrp2b.FontWeight = FontWeights.Regular;
                TabEcomA.FontWeight = FontWeights.Regular;
                tabEcomB2ba.FontWeight = FontWeights.Regular;
                tabEcomUrp2ba.FontWeight = FontWeights.Regular;
                if (dsImsSup is not null)
                {
                    // A row counts only if CTIN, InvoiceNum or InvoiceValue is present, so
                    // all-empty rows are ignored. A null collection gives 0 through the
                    // null-coalescing operator. Two identical rows project to one distinct item,
                    // giving a count of 1, which is still above 0 and bolds the tab.
                    if ((dsImsSup.SupB2BAInvs?.Where(x => (x.CTIN is not null || x.InvoiceNum is not null || x.InvoiceValue.HasValue == true)).Select(x => new { x.CTIN, x.InvoiceNum, x.InvoiceDate, x.InvoiceValue, x.POS }).Distinct().Count() ?? 0) > 0)
                    {
                        TabB2BOrB2BA.FontWeight = FontWeights.Bold;
                        TabB2BA.FontWeight = FontWeights.Bold;
                        sfb2bainv.FontWeight = FontWeights.Regular;
                    }
                }

                if (dsImsSup is not null)
                {
                    if ((dsImsSup.SupB2BInvs?.Where(x => (x.CTIN is not null || x.InvoiceNum is not null || x.InvoiceValue.HasValue == true)).Select(x => new { x.CTIN, x.InvoiceNum, x.InvoiceDate, x.InvoiceValue, x.POS }).Distinct().Count() ?? 0) > 0)
                    {
                        TabB2BOrB2BA.FontWeight = FontWeights.Bold;
                        TabB2B.FontWeight = FontWeights.Bold;
                        sfb2binv.FontWeight = FontWeights.Regular;
                    }
                }
                if (dsImsSup is not null)
                {
                    // Credit/debit note rows are identified by CTIN, NoteNum or NoteValue, and the
                    // projection uses note fields instead of invoice fields.
                    if ((dsImsSup.SupCDNR?.Where(x => (x.CTIN is not null || x.NoteNum is not null || x.NoteValue.HasValue == true)).Select(x => new { x.CTIN, x.NoteNum, x.NoteDate, x.PreGST, x.InvoiceNum, x.InvoiceDate, x.NoteType, x.NoteValue }).Distinct().Count() ?? 0) > 0)
                    {
                        TabCDNROrCDNRA.FontWeight = FontWeights.Bold;
                        TabCDNR.FontWeight = FontWeights.Bold;
                        sfcdninv.FontWeight = FontWeights.Regular;
                    }
                }
                if (dsImsSup is not null)
                {
                    if ((dsImsSup.SupCDNRA?.Where(x => (x.CTIN is not null || x.NoteNum is not null || x.NoteValue.HasValue == true)).Select(x => new { x.CTIN, x.NoteNum, x.NoteDate, x.PreGST, x.InvoiceNum, x.InvoiceDate, x.NoteType, x.NoteValue }).Distinct().Count() ?? 0) > 0)
                    {
                        TabCDNROrCDNRA.FontWeight = FontWeights.Bold;
                        TabCDNRA.FontWeight = FontWeights.Bold;
                        sfcdnainv.FontWeight = FontWeights.Regular;
                    }
                }


                // The e-commerce checks have their own try with an empty catch. A failure here is
                // swallowed without logging, and the B2B and note tabs marked above keep their
                // weights.
                try
                {
                    if (dsImsSup is not null)
                    {
                        // Unlike the B2B and note checks, these e-commerce checks count rows
                        // without Distinct. An InvoiceNum counts only when it is non-empty, while
                        // RTIN, STIN and the amount fields count when non-null.
                        if ((dsImsSup.SupEcomB2B?.Where(x => (x.RTIN is not null || x.STIN is not null || x.InvoiceValue.HasValue == true || x.TaxableValue.HasValue == true || (string.IsNullOrEmpty(x.InvoiceNum) == false) || x.CGSTAmt.HasValue == true || x.SGSTAmt.HasValue == true || x.IGSTAmt.HasValue == true)).Count() ?? 0) > 0)
                        {
                            TabEcomOrEcomA.FontWeight = FontWeights.Bold;
                            TabEcom.FontWeight = FontWeights.Bold;

                            tabEcomB2b.FontWeight = FontWeights.Bold;
                            sfEcomB2binv.FontWeight = FontWeights.Regular;
                        }
                    }
                    if (dsImsSup is not null)
                    {
                        if ((dsImsSup.SupEcomURP2B?.Where(x => (x.RTIN is not null || x.POS is not null || x.InvoiceNum is not null || x.SupplyType is not null || x.TaxableValue.HasValue == true || x.CGSTAmt.HasValue == true || x.SGSTAmt.HasValue == true || x.IGSTAmt.HasValue == true)).Count() ?? 0) > 0)
                        {
                            TabEcomOrEcomA.FontWeight = FontWeights.Bold;
                            TabEcom.FontWeight = FontWeights.Bold;

                            tabEcomUrp2b.FontWeight = FontWeights.Bold;
                            sfEcomUrp2binv.FontWeight = FontWeights.Regular;
                        }
                    }

                    if (dsImsSup is not null)
                    {
                        if ((dsImsSup.SupEcomaB2BA?.Where(x => (x.RTIN is not null || x.STIN is not null || x.InvoiceValue.HasValue == true || x.TaxableValue.HasValue == true || (string.IsNullOrEmpty(x.InvoiceNum) == false) || x.CGSTAmt.HasValue == true || x.SGSTAmt.HasValue == true || x.IGSTAmt.HasValue == true)).Count() ?? 0) > 0)
                        {
                            TabEcomOrEcomA.FontWeight = FontWeights.Bold;
                            TabEcomA.FontWeight = FontWeights.Bold;

                            tabEcomB2ba.FontWeight = FontWeights.Bold;
                            sfEcomB2bainv.FontWeight = FontWeights.Regular;
                        }
                    }
                    if (dsImsSup is not null)
                    {
                        // This amendment check also counts a row whose only filled field is a
                        // non-empty OriginalInvoiceNum.
                        if ((dsImsSup.SupEcomaURP2BA?.Where(x => (string.IsNullOrEmpty(x.OriginalInvoiceNum) == false || x.RTIN is not null || x.POS is not null || x.InvoiceNum is not null || x.SupplyType is not null || x.TaxableValue.HasValue == true || x.CGSTAmt.HasValue == true || x.SGSTAmt.HasValue == true || x.IGSTAmt.HasValue == true)).Count() ?? 0) > 0)
                        {
                            TabEcomOrEcomA.FontWeight = FontWeights.Bold;
                            TabEcomA.FontWeight = FontWeights.Bold;

                            tabEcomUrp2ba.FontWeight = FontWeights.Bold;
                            sfEcomUrp2bainv.FontWeight = FontWeights.Regular;
                        }
                    }
                }
                catch { }
            }
            catch (Exception e1)
            {
                // Errors outside the e-commerce block are logged to the ProgressPanel instead of
                // being thrown to the caller.
                Logger.DBError(e1, ProgressPanel);
            }
        }
        #endregion
        public async Task LoadTokenDetailsData()
        {
            try
            {
                if (Month != "00")
                {
                    // Without a context, a filing period or a return form, the method returns
                    // before InProgress is set, so that flag is left unchanged.
                    if (DatabaseReturnStatusContext is null || string.IsNullOrEmpty(FilingPeriod) || string.IsNullOrEmpty(ReturnForm))
                    {
                        return;
                    }
                    Logger.Debug("Entered LoadTokenDetailsData");
                    InProgress = true;
                    // Lazy loading is switched on for the shared context before the query, and
                    // this setting stays on for later users of that context.
                    DatabaseReturnStatusContext.Configuration.LazyLoadingEnabled = true;
                    // The collection is replaced before the query, so a failed query leaves an
                    // empty list instead of the previous rows.
                    DataSourceTokenDetails = new ObservableCollection<DownloadTokenDetailModel>();
                    // The window runs from the current time two days back. A run at 10:00 keeps
                    // tokens dated at or after 10:00 two days earlier.
                    DateTime fromDate = DateTime.Now.AddDays(-2);
                    // The stored form name carries an "IMS" prefix, so a ReturnForm of "GSTR1"
                    // matches tokens with FormName "IMSGSTR1".
                    string strReturnForm = string.Format("IMS{0}", ReturnForm);
                    // ConfigureAwait(true) resumes on the captured context, so the bound
                    // collection and ProgressPanel are updated on the UI thread.
                    var ds = await DatabaseReturnStatusContext.dbDownloadTokenDetail.Where(s => s.ClientId == TaxPayerID && s.FilingPeriod == FilingPeriod && ((s.FormName == strReturnForm) && (s.TokenDate >= fromDate))).ToListAsync().ConfigureAwait(true);
                    var ds2 = new ObservableCollection<DownloadTokenDetailModel>(ds);
                    if (ds2 is not null)
                        DataSourceTokenDetails = ds2;
                    ProgressPanel.progressText = "";
                    Logger.Debug("Exited LoadTokenDetailsData");
                }
            }
            catch (Exception ex)
            {
                Logger.DBError(ex, ProgressPanel);
            }
            // InProgress is cleared after both success and a logged failure, but not after the
            // early return or the Month check.
            InProgress = false;
        }

        #region "UI Events"
        private void FYSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                // The year limit applies only when LicenseYear is empty or contains "DEMO" in any
                // letter case.
                if (string.IsNullOrEmpty(FY) == false && (string.IsNullOrEmpty(LicenseYear) == true || LicenseYear?.ToUpper()?.Contains("DEMO") == true))
                {
                    // The first four characters of FY are read as its start year and compared with
                    // the start year of Shared.GetPrevFY(). Any earlier year is rejected.
                    if (string.IsNullOrEmpty(FY) == false && Convert.ToInt32(FY.Substring(0, 4)) < Convert.ToInt32(Shared.GetPrevFY().Substring(0, 4)))
                    {
                        MessageBox.Show("In Demo / Free Version, you can work for Current and Previous FY only. For Other FY support purchase License Version. Contact Sample Vendor Co., Springfield at 555-0100");
                        // FY is forced back to the current financial year and FYChanged is raised,
                        // and the return stops it from being raised a second time below.
                        FY = Shared.GetCurrFY();
                        FYChanged?.Invoke(sender, e);
                        return;
                    }
                }
            }
            catch { }
            // If FY does not begin with four digits, the conversion fails, the empty catch
            // swallows it, and FYChanged is still raised here with the unchecked value.
            FYChanged?.Invoke(sender, e);
        }
        private void btnRefreshSummary_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Any exception from LoadSummary is logged to the ProgressPanel rather than thrown
                // out of the click handler.
                LoadSummary();
            }
            catch (Exception ex)
            {
                Logger.DBError(ex, ProgressPanel);
            }
        }
        #endregion
    }
}
