/*
 * Handles the error-review, record-filtering and EVC OTP parts of the ITC04 upload screen.
 * Double-tapping an error row picks one of five data grids by its section name, filters that grid
 * down to the reported record, and switches to its tab. Per-grid buttons switch a grid between
 * rows flagged "V" and all rows, and cell-edit handlers for tables 5A to 5C clear a row's upload
 * flag. Requesting an EVC OTP can start timOTP, whose ticks count SecondsElapsed down and every 15
 * counts dispatch a poll for the OTP forwarded by email. The tick and the poll coordinate through
 * OTPFetchInProgress, EVCOTP, EvcOTPTxnID and _Session, and each poll either stops the timer or
 * reopens it for the next one.
 */
using Newtonsoft.Json;
using Syncfusion.UI.Xaml.Grid;
using System;
using System.Threading.Tasks;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using EvviTo.Controls.Common;
using static EvviTo.Core.Shared;
using EvviTo.API;
using System.Threading;
using System.Timers;
using Syncfusion.Data;
using static EvviTo.Core.Itc04;

namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// Interaction logic for ITC04Upload.xaml
    /// </summary>
    public partial class ITC04Upload : ApiUCBase
    {
        /// <summary>
        /// Double-tapping a row of the error grid jumps to the record it reports. The row's
        /// SectionName picks one of five data grids, that grid is filtered on the record's GSTIN,
        /// document number and place of supply, and selectedTabIndex moves to that grid's tab. A
        /// SectionName that matches no case leaves every grid and the tab as they were.
        /// </summary>
        private async void sfError_CellDoubleTapped(object sender, Syncfusion.UI.Xaml.Grid.GridCellDoubleTappedEventArgs e)
        {
            // If the tapped record is not an ErrorModel, err is null and reading SectionName below
            // throws, which the catch logs through Logger.DBError. The later err?. checks do not
            // guard that first read.
            EvviTo.Core.SharedModel.ErrorModel err = e.Record as EvviTo.Core.SharedModel.ErrorModel;

            try
            {
                switch (err.SectionName)
                {
                    case "Mfg_to_JW":
                        // Grouping and earlier filters are removed first, so the new predicates
                        // are the only ones on the grid. Without this, a filter left on another
                        // column by a previous jump could hide the target row.
                        sfMfgtojw.GroupColumnDescriptions.Clear();
                        sfMfgtojw.ClearFilters();
                        // Through the ?. and ?? chain, each missing field on the error record
                        // becomes an empty-string filter value, not null.
                        sfMfgtojw.Columns["CTIN"].FilterPredicates.Add(new FilterPredicate()
                        {
                            FilterType = FilterType.Equals,
                            FilterValue = err?.GSTIN?.ToString() ?? ""
                        });

                        sfMfgtojw.Columns["ChallanNum"].FilterPredicates.Add(new FilterPredicate()
                        {
                            FilterType = FilterType.Equals,
                            FilterValue = err?.InvNoteNo?.ToString() ?? ""
                        });

                        sfMfgtojw.Columns["JobWorkerStateCode"].FilterPredicates.Add(new FilterPredicate()
                        {
                            FilterType = FilterType.Equals,
                            FilterValue = err?.POS?.ToString() ?? ""
                        });

                        // The predicates take effect only when the view refreshes its filter. The
                        // tab switch then waits 100 ms before selectedTabIndex changes.
                        sfMfgtojw.View.RefreshFilter();
                        await Task.Delay(100);
                        selectedTabIndex = 2;
                        break;
                    // JW_to_Mfg follows the same steps on sfjwtomfd. The document number is
                    // matched against OriginalChallanNum instead of ChallanNum, the place of
                    // supply goes to StateCode, and the tab is 3.
                    case "JW_to_Mfg":
                        sfjwtomfd.GroupColumnDescriptions.Clear();
                        sfjwtomfd.ClearFilters();
                        sfjwtomfd.Columns["CTIN"].FilterPredicates.Add(new FilterPredicate()
                        {
                            FilterType = FilterType.Equals,
                            FilterValue = err?.GSTIN?.ToString() ?? ""
                        });

                        sfjwtomfd.Columns["OriginalChallanNum"].FilterPredicates.Add(new FilterPredicate()
                        {
                            FilterType = FilterType.Equals,
                            FilterValue = err?.InvNoteNo?.ToString() ?? ""
                        });

                        sfjwtomfd.Columns["StateCode"].FilterPredicates.Add(new FilterPredicate()
                        {
                            FilterType = FilterType.Equals,
                            FilterValue = err?.POS?.ToString() ?? ""
                        });

                        sfjwtomfd.View.RefreshFilter();
                        await Task.Delay(100);
                        selectedTabIndex = 3;
                        break;
                    // Tables 5A, 5B and 5C split the document-number filter by prefix, so one
                    // error code path can point at either an original challan or a job-worker
                    // document.
                    case "5A_Rec_JW":
                        sfTable5A.GroupColumnDescriptions.Clear();
                        sfTable5A.ClearFilters();
                        sfTable5A.Columns["CTIN"].FilterPredicates.Add(new FilterPredicate()
                        {
                            FilterType = FilterType.Equals,
                            FilterValue = err?.GSTIN?.ToString() ?? ""
                        });

                        // The prefix test is case-sensitive and the value is matched whole. For
                        // example, "Org-45" is compared, prefix included, against
                        // OriginalChallanNum, while "45" or "org-45" go to JobWorkerChallanNum.
                        if ((err?.InvNoteNo?.ToString() ?? "").StartsWith("Org-"))
                        {
                            sfTable5A.Columns["OriginalChallanNum"].FilterPredicates.Add(new FilterPredicate()
                            {
                                FilterType = FilterType.Equals,
                                FilterValue = err?.InvNoteNo?.ToString() ?? ""
                            });
                        }
                        else
                        {
                            sfTable5A.Columns["JobWorkerChallanNum"].FilterPredicates.Add(new FilterPredicate()
                            {
                                FilterType = FilterType.Equals,
                                FilterValue = err?.InvNoteNo?.ToString() ?? ""
                            });
                        }

                        sfTable5A.Columns["StateCode"].FilterPredicates.Add(new FilterPredicate()
                        {
                            FilterType = FilterType.Equals,
                            FilterValue = err?.POS?.ToString() ?? ""
                        });

                        sfTable5A.View.RefreshFilter();
                        await Task.Delay(100);
                        selectedTabIndex = 4;
                        break;
                    // Table 5B repeats the 5A steps on sfTable5B, with the same Org- split, and
                    // then moves to tab 5.
                    case "5B_Sent_JW_To_JW":
                        sfTable5B.GroupColumnDescriptions.Clear();
                        sfTable5B.ClearFilters();
                        sfTable5B.Columns["CTIN"].FilterPredicates.Add(new FilterPredicate()
                        {
                            FilterType = FilterType.Equals,
                            FilterValue = err?.GSTIN?.ToString() ?? ""
                        });

                        if ((err?.InvNoteNo?.ToString() ?? "").StartsWith("Org-"))
                        {
                            sfTable5B.Columns["OriginalChallanNum"].FilterPredicates.Add(new FilterPredicate()
                            {
                                FilterType = FilterType.Equals,
                                FilterValue = err?.InvNoteNo?.ToString() ?? ""
                            });
                        }
                        else
                        {
                            sfTable5B.Columns["JobWorkerChallanNum"].FilterPredicates.Add(new FilterPredicate()
                            {
                                FilterType = FilterType.Equals,
                                FilterValue = err?.InvNoteNo?.ToString() ?? ""
                            });
                        }

                        sfTable5B.Columns["StateCode"].FilterPredicates.Add(new FilterPredicate()
                        {
                            FilterType = FilterType.Equals,
                            FilterValue = err?.POS?.ToString() ?? ""
                        });

                        sfTable5B.View.RefreshFilter();
                        await Task.Delay(100);
                        selectedTabIndex = 5;
                        break;
                    case "5C_Sold_From_JW":
                        sfTable5C.GroupColumnDescriptions.Clear();
                        sfTable5C.ClearFilters();
                        sfTable5C.Columns["CTIN"].FilterPredicates.Add(new FilterPredicate()
                        {
                            FilterType = FilterType.Equals,
                            FilterValue = err?.GSTIN?.ToString() ?? ""
                        });

                        if ((err?.InvNoteNo?.ToString() ?? "").StartsWith("Org-"))
                        {
                            sfTable5C.Columns["OriginalChallanNum"].FilterPredicates.Add(new FilterPredicate()
                            {
                                FilterType = FilterType.Equals,
                                FilterValue = err?.InvNoteNo?.ToString() ?? ""
                            });
                        }
                        else
                        {
                            // For 5C, a document number without the "Org-" prefix is matched
                            // against InvoiceNo rather than a job-worker challan column.
                            sfTable5C.Columns["InvoiceNo"].FilterPredicates.Add(new FilterPredicate()
                            {
                                FilterType = FilterType.Equals,
                                FilterValue = err?.InvNoteNo?.ToString() ?? ""
                            });
                        }

                        sfTable5C.Columns["StateCode"].FilterPredicates.Add(new FilterPredicate()
                        {
                            FilterType = FilterType.Equals,
                            FilterValue = err?.POS?.ToString() ?? ""
                        });

                        sfTable5C.View.RefreshFilter();
                        await Task.Delay(100);
                        selectedTabIndex = 6;
                        break;
                }
            }
            catch (Exception ex)
            {
                // A failure at any step is logged through Logger.DBError. Predicates already added
                // stay on the grid, and since selectedTabIndex is assigned last, the tab does not
                // switch.
                Logger.DBError(ex, ProgressPanel);
            }
        }

        /// <summary>
        /// Narrows sfMfgtojw to rows whose ctlUploadFlag equals "V". The other error-record buttons
        /// do the same on their own grids.
        /// </summary>
        private async void btnMfgtoJwErrorRecord_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // The message does not return. When validation has not finished, the user is told
                // so, and the "V" filter is still applied to whatever flags the rows hold at that
                // moment.
                if (!blnDataValidationCompleted)
                {
                    MessageBox.Show("First Validated the data using Validate Data button then use this button to view all errors.");
                }

                sfMfgtojw.GroupColumnDescriptions.Clear();
                sfMfgtojw.ClearFilters();
                sfMfgtojw.Columns["ctlUploadFlag"].FilterPredicates.Add(new FilterPredicate()
                {
                    FilterType = FilterType.Equals,
                    FilterValue = "V"
                });

                sfMfgtojw.View.RefreshFilter();
                await Task.Delay(100);
            }
            catch (Exception ex)
            {
                Logger.DBError(ex, ProgressPanel);
            }
        }

        /// <summary>
        /// Undoes the error filter, or a double-tap jump, by removing every grouping and filter and
        /// refreshing, so all rows of the grid show again.
        /// </summary>
        private async void btnMfgtoJwAllRecord_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                sfMfgtojw.GroupColumnDescriptions.Clear();
                sfMfgtojw.ClearFilters();
                sfMfgtojw.View.RefreshFilter();
                await Task.Delay(100);
            }
            catch (Exception ex)
            {
                Logger.DBError(ex, ProgressPanel);
            }
        }

        /// <summary>
        /// Counterpart of btnMfgtoJwErrorRecord_Click for the sfjwtomfd grid, with the same
        /// message-then-filter order.
        /// </summary>
        private async void btnJwtoMfgErrorRecord_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (!blnDataValidationCompleted)
                {
                    MessageBox.Show("First Validated the data using Validate Data button then use this button to view all errors.");
                }

                sfjwtomfd.GroupColumnDescriptions.Clear();
                sfjwtomfd.ClearFilters();
                sfjwtomfd.Columns["ctlUploadFlag"].FilterPredicates.Add(new FilterPredicate()
                {
                    FilterType = FilterType.Equals,
                    FilterValue = "V"
                });

                sfjwtomfd.View.RefreshFilter();
                await Task.Delay(100);
            }
            catch (Exception ex)
            {
                Logger.DBError(ex, ProgressPanel);
            }
        }

        /// <summary>
        /// Counterpart of btnMfgtoJwAllRecord_Click for the sfjwtomfd grid.
        /// </summary>
        private async void btnJwtoMfgAllRecord_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                sfjwtomfd.GroupColumnDescriptions.Clear();
                sfjwtomfd.ClearFilters();
                sfjwtomfd.View.RefreshFilter();
                await Task.Delay(100);
            }
            catch (Exception ex)
            {
                Logger.DBError(ex, ProgressPanel);
            }
        }

        /// <summary>
        /// Requests an EVC OTP for the signatory chosen in cboSignName, whose code is held in
        /// SignID. When the session allows automatic OTP pickup from forwarded email, it also
        /// starts the countdown whose ticks poll for that OTP.
        /// </summary>
        private async void btnGetEVCOTP_Click(object sender, RoutedEventArgs e)
        {
            ProgressPanel.apiLastAction = "";
            InProgress = true;
            TxnRespWithRefAck response;
            try
            {
                // If the call throws, the exception is logged and the method ends here, so no
                // timer is started and the status text stays empty.
                response = await AuthAPI.GetEVCOTPAsync(GstSession, GSTIN, "", SignID);
            }
            catch (Exception ex)
            {
                Logger.APIError(ex, ProgressPanel);
                InProgress = false;
                return;
            }
            // A reply that comes back but reports failure only sets the status text to "Failed",
            // and no polling starts.
            if (response.IsSuccess)
            {
                ProgressPanel.apiLastAction = "EVC OTP Send Succesfully on Registered Mobile of Authorize Person";
                _Session = GstSession;
                // With a step of 15 and the count of 300 set below, OTPTimerTick polls on counts
                // 285, 270 and so on down to 0. That gives at most twenty polls.
                _Session.TryFetchOTPEverySeconds = 15;
                if (_Session.EnableAutoOTPAuth && _Session.IsOTPEmailForwarded)
                {
                    // EvcOTPTxnID keeps the session's TxnID from its eleventh character on.
                    // CheckForOTPonCloud shows this ID in its progress text and sends it with each
                    // poll.
                    EvcOTPTxnID = GstSession.TxnID.Substring(10);
                    // The handler is detached before it is attached and the countdown restarts, so a
                    // repeated request leaves one subscription and a full five-minute window. The
                    // fetch flag and the OTP of an earlier request are cleared, so the polls fetch
                    // the new OTP.
                    timOTP.Elapsed -= OTPTimerTick;
                    SecondsElapsed = 300;
                    OTPFetchInProgress = false;
                    EVCOTP = "";
                    timOTP.Elapsed += OTPTimerTick;
                    timOTP.Start();
                }
            }
            else
            {
                ProgressPanel.apiLastAction = "Failed";
            }

            // InProgress is reset here when the request returns; if the call throws, it is reset
            // where the exception is logged.
            InProgress = false;
        }
        /// <summary>
        /// Runs on each Elapsed event of timOTP. Each tick takes one from SecondsElapsed and, on
        /// every count divisible by TryFetchOTPEverySeconds, queues one poll onto the control's
        /// dispatcher.
        /// </summary>
        private void OTPTimerTick(Object sender, EventArgs e)
        {
            SecondsElapsed--;
            // At zero the timer stops, but the check below still runs for this tick. Because 0 %
            // 15 is 0, this gives one last poll.
            if (SecondsElapsed == 0)
            {
                ProgressPanel.apiLastAction = "Timer completed of 5 min. for Fetching forwarded OTP.";
                timOTP.Stop();
            }
            // tSpan carries the remaining count as a TimeSpan, so a count of 300 becomes 00:05:00.
            tSpan = TimeSpan.FromSeconds(SecondsElapsed);
            // A step of 0 or less turns polling off, and since the step is tested first, the
            // remainder is never taken with 0. While a poll is queued or waiting for its reply,
            // the multiples of 15 that arrive are skipped rather than stacked.
            if (_Session.TryFetchOTPEverySeconds > 0 && !OTPFetchInProgress && (SecondsElapsed % _Session.TryFetchOTPEverySeconds == 0))
            {
                //Timer is running in a different thread than the control,
                //so it is necessary to dispath this action after this thread get free.
                OTPFetchInProgress = true;
                Dispatcher.BeginInvoke(new Action(() => { CheckForOTPonCloud(); }));
            }
        }

        /// <summary>
        /// Runs on the UI thread through the dispatcher. It asks the OTP service for the forwarded
        /// OTP of EvcOTPTxnID, then either stops polling or reopens it for the next tick whose
        /// count divides by 15.
        /// </summary>
        private async void CheckForOTPonCloud()
        {
            ProgressPanel.progressText = string.Format("Querying for Forwarded OTP for TxnID {0}...", EvcOTPTxnID);
            ProgressPanel.inProgress = true;
            InProgress = true;
            // Neither this method nor btnGetEVCOTP resets FetchOTPAttempt, so the attempt number
            // in the status text keeps counting across OTP requests.
            FetchOTPAttempt++;
            string EmailResponce;
            // A failed call counts as an empty reply, so the busy flags below are still cleared.
            try
            {
                EmailResponce = await GspAPI.GetEmailFwdOTPAsync(_Session, EvcOTPTxnID);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                EmailResponce = null;
            }
            // Success needs exactly six characters, either in the reply or already in EVCOTP. A
            // longer reply, such as an error JSON body, falls to the else branch.
            if ((!string.IsNullOrEmpty(EmailResponce) && EmailResponce.Length == 6) || (!string.IsNullOrEmpty(EVCOTP) && EVCOTP.Length == 6))
            {
                ProgressPanel.apiLastAction = "OTP Fetched Successfully";
                // OTPFetchInProgress stays true on this path, so even if the timer ran again, no
                // further poll would be queued.
                timOTP.Stop();
                // An OTP already in EVCOTP also stops the timer; it is replaced only by a
                // six-character response.
                if (!string.IsNullOrEmpty(EmailResponce) && EmailResponce.Length == 6)
                    EVCOTP = EmailResponce;
            }
            else
            {
                // Clearing the flag lets the next tick whose count divides by 15 queue another
                // poll.
                OTPFetchInProgress = false;
                if (!string.IsNullOrEmpty(EmailResponce))
                {
                    RespErrPl err = null;
                    try
                    {
                        // A reply that is not six characters is read as an error payload. If it is
                        // not valid JSON, the exception is logged and err stays null.
                        err = JsonConvert.DeserializeObject<RespErrPl>(EmailResponce);
                    }
                    catch (JsonException ex)
                    {
                        Logger.Error(ex);
                    }
                    // With err null, the text ends in a bare colon: for example, "Fetch OTP from
                    // eMail attempt: 3" followed by ":" on the next line.
                    ProgressPanel.apiLastAction = "Fetch OTP from eMail attempt: " + this.FetchOTPAttempt.ToString() +
                        Environment.NewLine + err?.error?.error_cd + ":" + err?.error?.message;
                }
                else
                {
                    ProgressPanel.apiLastAction = "Failed to Get OTP Response from OTP Server";
                }
            }
            // The progress panel and InProgress go false on every path, including the success path
            // where the timer was stopped.
            ProgressPanel.inProgress = false;
            InProgress = false;
        }

        /// <summary>
        /// Counterpart of the Mfg-to-JW error-record button for sfTable5A. It also shows the
        /// message and still filters.
        /// </summary>
        private async void btnTable5AErrorRecord_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (!blnDataValidationCompleted)
                {
                    MessageBox.Show("First Validated the data using Validate Data button then use this button to view all errors.");
                }

                sfTable5A.GroupColumnDescriptions.Clear();
                sfTable5A.ClearFilters();
                sfTable5A.Columns["ctlUploadFlag"].FilterPredicates.Add(new FilterPredicate()
                {
                    FilterType = FilterType.Equals,
                    FilterValue = "V"
                });

                sfTable5A.View.RefreshFilter();
                await Task.Delay(100);
            }
            catch (Exception ex)
            {
                Logger.DBError(ex, ProgressPanel);
            }
        }

        /// <summary>
        /// Clears grouping and filters on sfTable5A so all its rows show again.
        /// </summary>
        private async void btnTable5AAllRecord_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                sfTable5A.GroupColumnDescriptions.Clear();
                sfTable5A.ClearFilters();
                sfTable5A.View.RefreshFilter();
                await Task.Delay(100);
            }
            catch (Exception ex)
            {
                Logger.DBError(ex, ProgressPanel);
            }
        }

        /// <summary>
        /// When a Table 5A cell edit ends, the edited row's ctlUploadFlag is cleared unless it is
        /// "U", and the tab's text colour goes back to black. A non-empty ActionFlag other than "U"
        /// or "N" then clears the flag even when it was "U".
        /// </summary>
        private void CurrentCellEndEditTable5AEvent(object sender, Syncfusion.UI.Xaml.Grid.CurrentCellEndEditEventArgs e)
        {
            try
            {
                var grid = sender as SfDataGrid;

                // The edited row is read from the current cell, whatever rows are selected.
                JobWorkertoManufacturingTable5A selectedRow = grid.CurrentCellInfo?.RowData as JobWorkertoManufacturingTable5A;

                if (selectedRow == null)
                    return;

                if ((selectedRow?.ctlUploadFlag ?? "") != "U")
                {
                    selectedRow.ctlUploadFlag = "";
                    tabTable5A.Foreground = Brushes.Black;
                }

                var ActionStatus = selectedRow?.ActionFlag ?? "";

                // Example: a row with ctlUploadFlag "U" and ActionFlag "D" keeps "U" at the first
                // check but ends with "" here. With ActionFlag "N" or empty, it stays "U".
                if (!string.IsNullOrEmpty(ActionStatus) && ActionStatus != "U" && ActionStatus != "N")
                {
                    selectedRow.ctlUploadFlag = "";
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        /// <summary>
        /// Counterpart of the error-record button for sfTable5B, with the same message-then-filter
        /// order.
        /// </summary>
        private async void btnTable5BErrorRecord_Click(object sender, RoutedEventArgs e)
        {
            try
            {

                if (!blnDataValidationCompleted)
                {
                    MessageBox.Show("First Validated the data using Validate Data button then use this button to view all errors.");
                }
                sfTable5B.GroupColumnDescriptions.Clear();
                sfTable5B.ClearFilters();
                sfTable5B.Columns["ctlUploadFlag"].FilterPredicates.Add(new FilterPredicate()
                {
                    FilterType = FilterType.Equals,
                    FilterValue = "V"
                });

                sfTable5B.View.RefreshFilter();
                await Task.Delay(100);
            }
            catch (Exception ex)
            {
                Logger.DBError(ex, ProgressPanel);
            }
        }

        /// <summary>
        /// Clears grouping and filters on sfTable5B so all its rows show again.
        /// </summary>
        private async void btnTable5BAllRecord_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                sfTable5B.GroupColumnDescriptions.Clear();
                sfTable5B.ClearFilters();
                sfTable5B.View.RefreshFilter();
                await Task.Delay(100);
            }
            catch (Exception ex)
            {
                Logger.DBError(ex, ProgressPanel);
            }
        }

        /// <summary>
        /// Same steps as the Table 5A handler, for sfTable5B rows and tabTable5B.
        /// </summary>
        private void CurrentCellEndEditTable5BEvent(object sender, Syncfusion.UI.Xaml.Grid.CurrentCellEndEditEventArgs e)
        {
            try
            {
                var grid = sender as SfDataGrid;

                JobWorkertoManufacturingTable5B selectedRow = grid.CurrentCellInfo?.RowData as JobWorkertoManufacturingTable5B;

                if (selectedRow == null)
                    return;

                if ((selectedRow?.ctlUploadFlag ?? "") != "U")
                {
                    selectedRow.ctlUploadFlag = "";
                    tabTable5B.Foreground = Brushes.Black;
                }

                var ActionStatus = selectedRow?.ActionFlag ?? "";

                if (!string.IsNullOrEmpty(ActionStatus) && ActionStatus != "U" && ActionStatus != "N")
                {
                    selectedRow.ctlUploadFlag = "";
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        /// <summary>
        /// Same steps again for Table 5C rows, resetting the colour of tabTable5C.
        /// </summary>
        private void CurrentCellEndEditTable5CEvent(object sender, Syncfusion.UI.Xaml.Grid.CurrentCellEndEditEventArgs e)
        {
            try
            {
                var grid = sender as SfDataGrid;

                JobWorkertoManufacturingTable5C selectedRow = grid.CurrentCellInfo?.RowData as JobWorkertoManufacturingTable5C;

                if (selectedRow == null)
                    return;

                if ((selectedRow?.ctlUploadFlag ?? "") != "U")
                {
                    selectedRow.ctlUploadFlag = "";
                    tabTable5C.Foreground = Brushes.Black;
                }

                var ActionStatus = selectedRow?.ActionFlag ?? "";

                if (!string.IsNullOrEmpty(ActionStatus) && ActionStatus != "U" && ActionStatus != "N")
                {
                    selectedRow.ctlUploadFlag = "";
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        /// <summary>
        /// Switches between the two layouts. Checked shows the single JW-to-Mfg tab and hides
        /// tables 5A, 5B and 5C; unchecked does the reverse. The Mfg-to-JW tab is not touched.
        /// </summary>
        private void chkOldForm_Click(object sender, RoutedEventArgs e)
        {
            // An indeterminate (null) IsChecked counts as unchecked.
            if ((chkOldForm.IsChecked ?? false) == true)
            {
                tabjwtomfg.Visibility = Visibility.Visible;
                tabTable5A.Visibility = Visibility.Collapsed;
                tabTable5B.Visibility = Visibility.Collapsed;
                tabTable5C.Visibility = Visibility.Collapsed;
            }
            else
            {
                tabjwtomfg.Visibility = Visibility.Collapsed;
                tabTable5A.Visibility = Visibility.Visible;
                tabTable5B.Visibility = Visibility.Visible;
                tabTable5C.Visibility = Visibility.Visible;
            }
        }

        /// <summary>
        /// Keeps SignID in step with the signatory picked in cboSignName, and btnGetEVCOTP sends it
        /// with the OTP request. A cleared selection leaves the previous SignID in place.
        /// </summary>
        private void PANFromName_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (cboSignName.SelectedItem == null) return;
            // The pick is matched to AuthSignatory by Name. With duplicate names the first entry's
            // Code wins, and no match sets SignID to the default of Code's type.
            SignID = AuthSignatory.Where(x => x.Name == ((ListCodeItem)cboSignName.SelectedItem).Name).Select(x => x.Code).FirstOrDefault();
        }

        /// <summary>
        /// Table 5C counterpart of the error-record button. Like the others, it shows the message
        /// yet still applies the "V" filter.
        /// </summary>
        private async void btnTable5CErrorRecord_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (!blnDataValidationCompleted)
                {
                    MessageBox.Show("First Validated the data using Validate Data button then use this button to view all errors.");
                }
                sfTable5C.GroupColumnDescriptions.Clear();
                sfTable5C.ClearFilters();
                sfTable5C.Columns["ctlUploadFlag"].FilterPredicates.Add(new FilterPredicate()
                {
                    FilterType = FilterType.Equals,
                    FilterValue = "V"
                });

                sfTable5C.View.RefreshFilter();
                await Task.Delay(100);
            }
            catch (Exception ex)
            {
                Logger.DBError(ex, ProgressPanel);
            }
        }

        /// <summary>
        /// Clears grouping and filters on sfTable5C so all its rows show again.
        /// </summary>
        private async void btnTable5CAllRecord_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                sfTable5C.GroupColumnDescriptions.Clear();
                sfTable5C.ClearFilters();
                sfTable5C.View.RefreshFilter();
                await Task.Delay(100);
            }
            catch (Exception ex)
            {
                Logger.DBError(ex, ProgressPanel);
            }
        }
    }
}
