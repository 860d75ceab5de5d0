/*
 * These are the GSTR-3B screen's event handlers for balances, JSON import and export, and the EVC
 * OTP request. The TextChanged handlers fill empty input boxes with zero and write the parsed sum
 * of a group of boxes into a total box. Import reads a GSTR-3B JSON file, checks that its GSTIN
 * and return period match the screen, and swaps the stored record for one built from the file.
 * Export saves the current data, then serializes DataSource through the _DataSource field into a
 * file and validates it against the GSTR-3B schema. The OTP handler can start a countdown timer
 * whose ticks schedule CheckForOTPonCloud on the dispatcher.
 */
using GenerateUDIN;
using Newtonsoft.Json;
using Syncfusion.XlsIO;
using System;
using System.IO;
using System.Linq;
using System.Data;
using System.Text;
using System.Windows;
using EvviTo.API;
using EvviTo.Core;
using System.Threading.Tasks;
using System.Collections.Generic;
using System.Windows.Controls;
using System.Data.SqlClient;
using System.Windows.Documents;
using System.Timers;
using System.Windows.Threading;
using ComboBox = System.Windows.Controls.ComboBox;
using System.Windows.Controls.Primitives;
using System.Windows.Media.Media3D;
using System.Threading;
using System.Data.Entity;
using JsonK = EvviTo.JsonModels;
using static EvviTo.API.APITools;
using EvviTo.JsonModels;

namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// Interaction logic for GSTR3BUpload.xaml
    /// </summary>
    public partial class GSTR3BUpload : ApiUCBase
    {
        #region Event Handler

        private void txtAvailITCCGSTBalance_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                if (string.IsNullOrEmpty(txtLedgerCGSTITC.Text))
                {
                    txtLedgerCGSTITC.Text = "0";
                }
                if (string.IsNullOrEmpty(txtProvisionalCGSTITC.Text))
                {
                    txtProvisionalCGSTITC.Text = "0";
                }
                if (string.IsNullOrEmpty(txtAvailITCCGSTBalance.Text))
                {
                    txtAvailITCCGSTBalance.Text = "0";
                }

                txtITCCGSTBalance.Text = (Convert.ToDouble(txtLedgerCGSTITC.Text) + Convert.ToDouble(txtAvailITCCGSTBalance.Text) + Convert.ToDouble(txtProvisionalCGSTITC.Text)).ToString();
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        /// <summary>
        /// Same sum as the CGST handler, for the SGST ledger, available and provisional boxes,
        /// written into txtITCSGSTBalance.
        /// </summary>
        private void txtLedgerSGSTITC_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                if (string.IsNullOrEmpty(txtLedgerSGSTITC.Text))
                {
                    txtLedgerSGSTITC.Text = "0";
                }
                if (string.IsNullOrEmpty(txtProvisionalSGSTITC.Text))
                {
                    txtProvisionalSGSTITC.Text = "0";
                }
                if (string.IsNullOrEmpty(txtAvailITCSGSTBalance.Text))
                {
                    txtAvailITCSGSTBalance.Text = "0";
                }

                txtITCSGSTBalance.Text = (Convert.ToDouble(txtLedgerSGSTITC.Text) + Convert.ToDouble(txtAvailITCSGSTBalance.Text) + Convert.ToDouble(txtProvisionalSGSTITC.Text)).ToString();
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        /// <summary>
        /// Repeats the SGST sum when the available-credit box changes, so the total stays current
        /// whichever of its boxes is edited.
        /// </summary>
        private void txtAvailITCSGSTBalance_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                if (string.IsNullOrEmpty(txtLedgerSGSTITC.Text))
                {
                    txtLedgerSGSTITC.Text = "0";
                }
                if (string.IsNullOrEmpty(txtProvisionalSGSTITC.Text))
                {
                    txtProvisionalSGSTITC.Text = "0";
                }
                if (string.IsNullOrEmpty(txtAvailITCSGSTBalance.Text))
                {
                    txtAvailITCSGSTBalance.Text = "0";
                }
                txtITCSGSTBalance.Text = (Convert.ToDouble(txtLedgerSGSTITC.Text) + Convert.ToDouble(txtAvailITCSGSTBalance.Text) + Convert.ToDouble(txtProvisionalSGSTITC.Text)).ToString();
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        /// <summary>
        /// Cess version of the three-box input-credit sum, written into txtITCCessBalance. Empty
        /// boxes are filled with "0" first.
        /// </summary>
        private void txtLedgerCessITC_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                if (string.IsNullOrEmpty(txtLedgerCessITC.Text))
                {
                    txtLedgerCessITC.Text = "0";
                }
                if (string.IsNullOrEmpty(txtProvisionalCessITC.Text))
                {
                    txtProvisionalCessITC.Text = "0";
                }
                if (string.IsNullOrEmpty(txtAvailITCCessBalance.Text))
                {
                    txtAvailITCCessBalance.Text = "0";
                }

                txtITCCessBalance.Text = (Convert.ToDouble(txtLedgerCessITC.Text) + Convert.ToDouble(txtAvailITCCessBalance.Text) + Convert.ToDouble(txtProvisionalCessITC.Text)).ToString();
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        /// <summary>
        /// Repeats the cess sum when the available-credit box changes.
        /// </summary>
        private void txtAvailITCCessBalance_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                if (string.IsNullOrEmpty(txtLedgerCessITC.Text))
                {
                    txtLedgerCessITC.Text = "0";
                }
                if (string.IsNullOrEmpty(txtProvisionalCessITC.Text))
                {
                    txtProvisionalCessITC.Text = "0";
                }
                if (string.IsNullOrEmpty(txtAvailITCCessBalance.Text))
                {
                    txtAvailITCCessBalance.Text = "0";
                }

                txtITCCessBalance.Text = (Convert.ToDouble(txtLedgerCessITC.Text) + Convert.ToDouble(txtAvailITCCessBalance.Text) + Convert.ToDouble(txtProvisionalCessITC.Text)).ToString();
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        /// <summary>
        /// IGST version of the three-box sum, run when the provisional box changes. It writes to
        /// txtITCIGSTBalance with plain ToString, so no rounding or grouping is applied.
        /// </summary>
        private void txtProvisionalIGSTITC_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                if (string.IsNullOrEmpty(txtLedgerIGSTITC.Text))
                {
                    txtLedgerIGSTITC.Text = "0";
                }
                if (string.IsNullOrEmpty(txtProvisionalIGSTITC.Text))
                {
                    txtProvisionalIGSTITC.Text = "0";
                }
                if (string.IsNullOrEmpty(txtAvailITCIGSTBalance.Text))
                {
                    txtAvailITCIGSTBalance.Text = "0";
                }

                txtITCIGSTBalance.Text = (Convert.ToDouble(txtLedgerIGSTITC.Text) + Convert.ToDouble(txtAvailITCIGSTBalance.Text) + Convert.ToDouble(txtProvisionalIGSTITC.Text)).ToString();
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        /// <summary>
        /// Provisional-box trigger for the CGST sum. The empty checks run in a different order
        /// here, but the result is the same.
        /// </summary>
        private void txtProvisionalCGSTITC_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                if (string.IsNullOrEmpty(txtLedgerCGSTITC.Text))
                {
                    txtLedgerCGSTITC.Text = "0";
                }
                if (string.IsNullOrEmpty(txtAvailITCCGSTBalance.Text))
                {
                    txtAvailITCCGSTBalance.Text = "0";
                }
                if (string.IsNullOrEmpty(txtProvisionalCGSTITC.Text))
                {
                    txtProvisionalCGSTITC.Text = "0";
                }

                txtITCCGSTBalance.Text = (Convert.ToDouble(txtLedgerCGSTITC.Text) + Convert.ToDouble(txtAvailITCCGSTBalance.Text) + Convert.ToDouble(txtProvisionalCGSTITC.Text)).ToString();
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        /// <summary>
        /// Provisional-box trigger for the SGST sum.
        /// </summary>
        private void txtProvisionalSGSTITC_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                if (string.IsNullOrEmpty(txtLedgerSGSTITC.Text))
                {
                    txtLedgerSGSTITC.Text = "0";
                }
                if (string.IsNullOrEmpty(txtAvailITCSGSTBalance.Text))
                {
                    txtAvailITCSGSTBalance.Text = "0";
                }
                if (string.IsNullOrEmpty(txtProvisionalSGSTITC.Text))
                {
                    txtProvisionalSGSTITC.Text = "0";
                }

                txtITCSGSTBalance.Text = (Convert.ToDouble(txtLedgerSGSTITC.Text) + Convert.ToDouble(txtAvailITCSGSTBalance.Text) + Convert.ToDouble(txtProvisionalSGSTITC.Text)).ToString();
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        /// <summary>
        /// Provisional-box trigger for the cess sum.
        /// </summary>
        private void txtProvisionalCessITC_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                if (string.IsNullOrEmpty(txtLedgerCessITC.Text))
                {
                    txtLedgerCessITC.Text = "0";
                }
                if (string.IsNullOrEmpty(txtAvailITCCessBalance.Text))
                {
                    txtAvailITCCessBalance.Text = "0";
                }
                if (string.IsNullOrEmpty(txtProvisionalCessITC.Text))
                {
                    txtProvisionalCessITC.Text = "0";
                }

                txtITCCessBalance.Text = (Convert.ToDouble(txtLedgerCessITC.Text) + Convert.ToDouble(txtAvailITCCessBalance.Text) + Convert.ToDouble(txtProvisionalCessITC.Text)).ToString();
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        /// <summary>
        /// Replaces the stored GSTR-3B record for this client, filing period and view mode with one
        /// built from a user-chosen JSON file. Any failed check shows a message and returns before
        /// anything is changed.
        /// </summary>
        private async void btnImportJson_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // This license check appears again in the generate and OTP handlers.
                if (GstSession?.AlreadyLicenseUser==true && !LicenseVersion)
                {
                    MessageBox.Show($"Your Renewal is due for F.Y.{FY}. Contact Sample Vendor Co. - 0000-0000000");
                    return;
                }
                // A return whose status contains "Return Filed" cannot be overwritten by an
                // import.
                if (ReturnStatus?.Contains("Return Filed") == true)
                {
                    MessageBox.Show("This action not allowed as your Return Status is " + ReturnStatus ?? "");
                    return;
                }

                System.Windows.Forms.OpenFileDialog ofd = new System.Windows.Forms.OpenFileDialog();
                ofd.Filter = "Json File(*.json) | *.json";
                ofd.Title = "Select GSTR-3B Json File For Import";
                if (ofd.ShowDialog() == System.Windows.Forms.DialogResult.Cancel)
                {
                    return;

                }
                // Deserializes with the shared jsonSettings from APITools. A malformed file
                // throws, and the outer catch logs it through DBError.
                JsonModels.GSTR3BJson jt = JsonConvert.DeserializeObject<JsonModels.GSTR3BJson>(File.ReadAllText(ofd.FileName), jsonSettings);
                // A null result is compared as empty text, so it fails this match for any GSTIN
                // that has been set.
                if ((jt?.gstin ?? "") != GSTIN)
                {
                    MessageBox.Show("GSTIN present in Json file not match with TaxPayer GSTIN.");
                    return;
                }
                if ((jt?.ret_period ?? "") != FilingPeriod)
                {
                    MessageBox.Show("Filing Period present in Json file not match with TaxPayer Filing Period.");
                    return;
                }
                // The dialog's default button is No, so dismissing it with the default choice
                // cancels the import.
                if (MessageBox.Show("This will delete the current data and import the data from json file that you want to import. Do you want to continue?", "Import Json File", MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.No) == MessageBoxResult.No)
                {
                    return;
                }


                // A new entity is built with the same key fields as the record being replaced.
                // Only the sections extracted below are filled from the file.
                GSTR3B dsGetGstr3B = new GSTR3B();
                dsGetGstr3B.FilingPeriod = FilingPeriod;
                dsGetGstr3B.GSTIN = GSTIN;
                dsGetGstr3B.ViewMode = ViewMode;
                dsGetGstr3B.ClientId = TaxPayerID;

                if (jt != null)
                {
                    // Three extraction steps copy the outward supplies, the inter-state
                    // unregistered details and the liability section from the JSON into
                    // dsGetGstr3B.
                    GSTR3BTools.ExtractOutSupFromJSon(jt, dsGetGstr3B);
                    GSTR3BTools.ExtractInterUnregisteredDetailFromJSon(jt, dsGetGstr3B);
                    GSTR3BTools.ExtractFormLiabilityFromJSon(jt, dsGetGstr3B);

                    // Looks up the existing row for the same client, period and view mode.
                    // Removing it and adding the new entity leave both as pending changes on
                    // DatabaseContext for the save below.
                    var dr = await DatabaseContext.dbGstr3B.Where(s => s.ClientId == TaxPayerID && s.FilingPeriod == FilingPeriod && s.ViewMode == ViewMode).FirstOrDefaultAsync();
                    if (dr != null)
                    {
                        DatabaseContext.dbGstr3B.Remove(dr);
                    }

                    // DataSource is switched to the new entity before the save, so the screen and
                    // the save both work on the imported data.
                    this.DataSource = dsGetGstr3B;
                    this.DatabaseContext.Entry(DataSource).State = EntityState.Added;
                    // SaveDataBegin is raised before the awaited save and SaveDataCompleted after
                    // it. SaveGSTR3BData only logs a failed save, which leaves the record Added,
                    // so no success message is shown then.
                    SaveDataBegin?.Invoke(this, null);
                    await SaveGSTR3BData();
                    SaveDataCompleted?.Invoke(this, null);
                    // A record still marked Added means the save did not go through, so the
                    // handler returns without a message.
                    if (this.DatabaseContext.Entry(DataSource).State == EntityState.Added)
                        return;
                    MessageBox.Show("Imported Successfully");
                }
            }
            catch (Exception ex)
            {
                Logger.DBError(ex, base.ProgressPanel);
            }
        }
        /// <summary>
        /// Runs GetBalance, which is not awaited here, and logs any exception thrown synchronously
        /// through DBError.
        /// </summary>
        private void btnGetBalance_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                GetBalance();
            }
            catch (Exception ex)
            {
                Logger.DBError(ex, base.ProgressPanel);
            }
        }
        /// <summary>
        /// Adds the tax balance and its reverse-charge counterpart for IGST and writes the sum,
        /// rounded to two places, into txtTotalIGSTBalance.
        /// </summary>
        private void txtTotalBalIGST_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                // The total is reset to "0.00" before parsing. If either box holds bad text, the
                // catch leaves 0.00 showing rather than an old sum.
                txtTotalIGSTBalance.Text = "0.00";
                if (string.IsNullOrEmpty(txtTotalBalIGST.Text))
                {
                    txtTotalBalIGST.Text = "0.00";
                }
                if (string.IsNullOrEmpty(txtTotalBalRevIGST.Text))
                {
                    txtTotalBalRevIGST.Text = "0.00";
                }

                // Rounds half away from zero and formats with N2, which adds culture group
                // separators. For example, 1000.1 plus 200.25 gives "1,200.35" in a culture that
                // groups with commas.
                txtTotalIGSTBalance.Text = Math.Round((Convert.ToDouble(txtTotalBalIGST.Text) + Convert.ToDouble(txtTotalBalRevIGST.Text)), 2, MidpointRounding.AwayFromZero).ToString("N2");
            }
            catch (Exception ex)
            {
                Logger.DBError(ex, base.ProgressPanel);
            }

        }
        /// <summary>
        /// Reverse-charge trigger for the IGST total. The steps and reset are the same as in the
        /// handler above.
        /// </summary>
        private void txtTotalBalRevIGST_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                txtTotalIGSTBalance.Text = "0.00";
                if (string.IsNullOrEmpty(txtTotalBalIGST.Text))
                {
                    txtTotalBalIGST.Text = "0.00";
                }
                if (string.IsNullOrEmpty(txtTotalBalRevIGST.Text))
                {
                    txtTotalBalRevIGST.Text = "0.00";
                }

                txtTotalIGSTBalance.Text = Math.Round((Convert.ToDouble(txtTotalBalIGST.Text) + Convert.ToDouble(txtTotalBalRevIGST.Text)), 2, MidpointRounding.AwayFromZero).ToString("N2");
            }
            catch (Exception ex)
            {
                Logger.DBError(ex, base.ProgressPanel);
            }

        }
        /// <summary>
        /// CGST version of the balance plus reverse-charge total, rounded to two places, written
        /// into txtTotalCGSTBalance.
        /// </summary>
        private void txtTotalBalCGST_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                txtTotalCGSTBalance.Text = "0.00";
                if (string.IsNullOrEmpty(txtTotalBalCGST.Text))
                {
                    txtTotalBalCGST.Text = "0.00";
                }
                if (string.IsNullOrEmpty(txtTotalBalRevCGST.Text))
                {
                    txtTotalBalRevCGST.Text = "0.00";
                }

                txtTotalCGSTBalance.Text = Math.Round((Convert.ToDouble(txtTotalBalCGST.Text) + Convert.ToDouble(txtTotalBalRevCGST.Text)), 2, MidpointRounding.AwayFromZero).ToString("N2");
            }
            catch (Exception ex)
            {
                Logger.DBError(ex, base.ProgressPanel);
            }

        }

        /// <summary>
        /// Reverse-charge trigger for the CGST total.
        /// </summary>
        private void txtTotalBalRevCGST_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                txtTotalCGSTBalance.Text = "0.00";
                if (string.IsNullOrEmpty(txtTotalBalCGST.Text))
                {
                    txtTotalBalCGST.Text = "0.00";
                }
                if (string.IsNullOrEmpty(txtTotalBalRevCGST.Text))
                {
                    txtTotalBalRevCGST.Text = "0.00";
                }

                txtTotalCGSTBalance.Text = Math.Round((Convert.ToDouble(txtTotalBalCGST.Text) + Convert.ToDouble(txtTotalBalRevCGST.Text)), 2, MidpointRounding.AwayFromZero).ToString("N2");
            }
            catch (Exception ex)
            {
                Logger.DBError(ex, base.ProgressPanel);
            }
        }

        /// <summary>
        /// SGST version of the two-box total, written into txtTotalSGSTBalance.
        /// </summary>
        private void txtTotalBalSGST_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                txtTotalSGSTBalance.Text = "0.00";
                if (string.IsNullOrEmpty(txtTotalBalSGST.Text))
                {
                    txtTotalBalSGST.Text = "0.00";
                }
                if (string.IsNullOrEmpty(txtTotalBalRevSGST.Text))
                {
                    txtTotalBalRevSGST.Text = "0.00";
                }

                txtTotalSGSTBalance.Text = Math.Round((Convert.ToDouble(txtTotalBalSGST.Text) + Convert.ToDouble(txtTotalBalRevSGST.Text)), 2, MidpointRounding.AwayFromZero).ToString("N2");
            }
            catch (Exception ex)
            {
                Logger.DBError(ex, base.ProgressPanel);
            }

        }

        /// <summary>
        /// Reverse-charge trigger for the SGST total.
        /// </summary>
        private void txtTotalBalRevSGST_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                txtTotalSGSTBalance.Text = "0.00";
                if (string.IsNullOrEmpty(txtTotalBalSGST.Text))
                {
                    txtTotalBalSGST.Text = "0.00";
                }
                if (string.IsNullOrEmpty(txtTotalBalRevSGST.Text))
                {
                    txtTotalBalRevSGST.Text = "0.00";
                }

                txtTotalSGSTBalance.Text = Math.Round((Convert.ToDouble(txtTotalBalSGST.Text) + Convert.ToDouble(txtTotalBalRevSGST.Text)), 2, MidpointRounding.AwayFromZero).ToString("N2");
            }
            catch (Exception ex)
            {
                Logger.DBError(ex, base.ProgressPanel);
            }

        }
        /// <summary>
        /// Cess version of the two-box total, written into txtTotalCessBalance.
        /// </summary>
        private void txtTotalBalCess_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                txtTotalCessBalance.Text = "0.00";
                if (string.IsNullOrEmpty(txtTotalBalCess.Text))
                {
                    txtTotalBalCess.Text = "0.00";
                }
                if (string.IsNullOrEmpty(txtTotalBalRevCess.Text))
                {
                    txtTotalBalRevCess.Text = "0.00";
                }

                txtTotalCessBalance.Text = Math.Round((Convert.ToDouble(txtTotalBalCess.Text) + Convert.ToDouble(txtTotalBalRevCess.Text)), 2, MidpointRounding.AwayFromZero).ToString("N2");
            }
            catch (Exception ex)
            {
                Logger.DBError(ex, base.ProgressPanel);
            }

        }
        /// <summary>
        /// Reverse-charge trigger for the cess total.
        /// </summary>
        private void txtTotalBalRevCess_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                txtTotalCessBalance.Text = "0.00";
                if (string.IsNullOrEmpty(txtTotalBalCess.Text))
                {
                    txtTotalBalCess.Text = "0.00";
                }
                if (string.IsNullOrEmpty(txtTotalBalRevCess.Text))
                {
                    txtTotalBalRevCess.Text = "0.00";
                }

                txtTotalCessBalance.Text = Math.Round((Convert.ToDouble(txtTotalBalCess.Text) + Convert.ToDouble(txtTotalBalRevCess.Text)), 2, MidpointRounding.AwayFromZero).ToString("N2");
            }
            catch (Exception ex)
            {
                Logger.DBError(ex, base.ProgressPanel);
            }

        }

        /// <summary>
        /// Interest version of the two-box total, written into txtTotalInterestBalance.
        /// </summary>
        private void txtTotalBalInterest_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                txtTotalInterestBalance.Text = "0.00";
                if (string.IsNullOrEmpty(txtTotalBalInterest.Text))
                {
                    txtTotalBalInterest.Text = "0.00";
                }
                if (string.IsNullOrEmpty(txtTotalBalRevInterest.Text))
                {
                    txtTotalBalRevInterest.Text = "0.00";
                }

                txtTotalInterestBalance.Text = Math.Round((Convert.ToDouble(txtTotalBalInterest.Text) + Convert.ToDouble(txtTotalBalRevInterest.Text)), 2, MidpointRounding.AwayFromZero).ToString("N2");
            }
            catch (Exception ex)
            {
                Logger.DBError(ex, base.ProgressPanel);
            }

        }

        /// <summary>
        /// Reverse-charge trigger for the interest total.
        /// </summary>
        private void txtTotalBalRevInterest_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                txtTotalInterestBalance.Text = "0.00";
                if (string.IsNullOrEmpty(txtTotalBalInterest.Text))
                {
                    txtTotalBalInterest.Text = "0.00";
                }
                if (string.IsNullOrEmpty(txtTotalBalRevInterest.Text))
                {
                    txtTotalBalRevInterest.Text = "0.00";
                }

                txtTotalInterestBalance.Text = Math.Round((Convert.ToDouble(txtTotalBalInterest.Text) + Convert.ToDouble(txtTotalBalRevInterest.Text)), 2, MidpointRounding.AwayFromZero).ToString("N2");
            }
            catch (Exception ex)
            {
                Logger.DBError(ex, base.ProgressPanel);
            }

        }
        /// <summary>
        /// Late-fee version of the two-box total, written into txtTotalLateFeesBalance.
        /// </summary>
        private void txtTotalBalLateFees_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                txtTotalLateFeesBalance.Text = "0.00";
                if (string.IsNullOrEmpty(txtTotalBalLateFees.Text))
                {
                    txtTotalBalLateFees.Text = "0.00";
                }
                if (string.IsNullOrEmpty(txtTotalBalRevLateFees.Text))
                {
                    txtTotalBalRevLateFees.Text = "0.00";
                }

                txtTotalLateFeesBalance.Text = Math.Round((Convert.ToDouble(txtTotalBalLateFees.Text) + Convert.ToDouble(txtTotalBalRevLateFees.Text)), 2, MidpointRounding.AwayFromZero).ToString("N2");
            }
            catch (Exception ex)
            {
                Logger.DBError(ex, base.ProgressPanel);
            }

        }

        /// <summary>
        /// Reverse-charge trigger for the late-fee total.
        /// </summary>
        private void txtTotalBalRevLateFees_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                txtTotalLateFeesBalance.Text = "0.00";
                if (string.IsNullOrEmpty(txtTotalBalLateFees.Text))
                {
                    txtTotalBalLateFees.Text = "0.00";
                }
                if (string.IsNullOrEmpty(txtTotalBalRevLateFees.Text))
                {
                    txtTotalBalRevLateFees.Text = "0.00";
                }

                txtTotalLateFeesBalance.Text = Math.Round((Convert.ToDouble(txtTotalBalLateFees.Text) + Convert.ToDouble(txtTotalBalRevLateFees.Text)), 2, MidpointRounding.AwayFromZero).ToString("N2");
            }
            catch (Exception ex)
            {
                Logger.DBError(ex, base.ProgressPanel);
            }

        }
        /// <summary>
        /// Saves the current data and then exports it as a GSTR-3B JSON file. The save runs first
        /// so the exported file matches what is stored.
        /// </summary>
        private async void btnGenerateJson_Click(object sender, RoutedEventArgs e)
        {
            // Month "00" is the all-months choice. This check sits outside the try, so it returns
            // before InProgress is changed.
            if (Month == "00")
            {
                MessageBox.Show("Select the Return Month other than All");
                return;
            }
            try
            {
                if (GstSession?.AlreadyLicenseUser==true && !LicenseVersion)
                {
                    MessageBox.Show($"Your Renewal is due for F.Y.{FY}. Contact Sample Vendor Co. - 0000-0000000");
                    return;
                }
                // Shared.CheckFYLicenseAvailable must approve the selected financial year against
                // LicenseYear and LicenseVersion.
                if (!Shared.CheckFYLicenseAvailable(LicenseYear, FY, LicenseVersion))
                {
                    MessageBox.Show($"Your Renewal is due for F.Y.{FY}. Contact Sample Vendor Co. - 0000-0000000");
                    return;
                }


                if (!LicenseVersion)
                {
                    // Without a licensed version, an empty LicenseYear or one containing "Demo"
                    // blocks generation.
                    if (string.IsNullOrEmpty(LicenseYear) || LicenseYear.Contains("Demo"))
                    {
                        MessageBox.Show("Your Free License Version Expired. Contact Sample Vendor Co. 0000-0000000");
                        return;
                    }
                }

                if (MessageBox.Show($"Do you want to Generate Json file for GSTR-3B for the selected schedule? Note: File will be generate only for those records for which Software Upload Flag is Blank.", $"Generate GSTR-3B Json File for Upload", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
                {
                    // SaveDataBegin and SaveDataCompleted are raised around the save, as in the
                    // import path.
                    SaveDataBegin?.Invoke(sender, e);
                    await SaveGSTR3BData();
                    SaveDataCompleted?.Invoke(sender, e);
                    base.ProgressPanel.apiLastAction = "";
                    this.InProgress = true;
                    // GenerateGstr3BJson reads _DataSource rather than DataSource, so it must be
                    // assigned before that call.
                    this._DataSource = DataSource;
                    await GenerateGstr3BJson();
                }

            }
            catch (Exception ex)
            {
                Logger.DBError(ex, base.ProgressPanel);
            }
            // This runs after the catch, so InProgress is cleared whether generation succeeded,
            // failed or returned early inside the try.
            this.InProgress = false;
        }

        /// <summary>
        /// Writes _DataSource to a user-chosen JSON file and then checks it against the GSTR-3B
        /// schema. Callers must set _DataSource first. Outcomes are reported through
        /// ProgressPanel.apiLastAction and message boxes.
        /// </summary>
        public async Task GenerateGstr3BJson()
        {
            try
            {
                System.Windows.Forms.SaveFileDialog SaveDialog = new System.Windows.Forms.SaveFileDialog();
                SaveDialog.Filter = "GSTR-3B JSon Files (*.json)|*.json";
                SaveDialog.FilterIndex = 1;
                // The suggested file name is the GSTIN and filing period joined by an underscore.
                SaveDialog.FileName = _DataSource.GSTIN + "_" + _DataSource.FilingPeriod;

                if (SaveDialog.ShowDialog() == System.Windows.Forms.DialogResult.Cancel)
                {
                    base.ProgressPanel.apiLastAction = "File Generation Cancel";
                    return;
                }

                JsonModels.GSTR3BJson gstr3BJson = new JsonModels.GSTR3BJson();
                StringBuilder strError = new StringBuilder();

                string CurJson = "";

                gstr3BJson.gstin = _DataSource.GSTIN;
                gstr3BJson.ret_period = _DataSource.FilingPeriod;
                base.ProgressPanel.progressText = "Checking and Generating for GSTR-3B...";

                // The two assignment steps run one after the other off the UI thread. The second
                // starts only after the first has finished filling gstr3BJson.
                await Task.Run(() => GSTR3BTools.AssignDetailstoJson(_DataSource, gstr3BJson));
                await Task.Run(() => GSTR3BTools.AssignInterUnregisteredDetailstoJson(_DataSource, gstr3BJson));

                // Serializes with indentation and the shared APITools.jsonSettings. The same text
                // is written to disk and passed to the validator.
                CurJson = JsonConvert.SerializeObject(gstr3BJson, Formatting.Indented, APITools.jsonSettings);

                int s = 1;

                // Creates a GSTR_3B_Json folder under the application base directory if it is
                // missing. The file itself goes to the path chosen in the dialog.
                if (!Directory.Exists(AppDomain.CurrentDomain.BaseDirectory + "GSTR_3B_Json"))
                {
                    Directory.CreateDirectory(AppDomain.CurrentDomain.BaseDirectory + "GSTR_3B_Json");
                }
                // The file is written before validation, so a file that fails the schema still
                // exists on disk. The messages below say so.
                File.WriteAllText(SaveDialog.FileName, CurJson);

                if (s > 0 && strError.ToString() == "")
                {
                    base.ProgressPanel.apiLastAction = "GSTR-3B Json Generated Successfully";
                }
                else
                {
                    base.ProgressPanel.apiLastAction = "GSTR-3B Json Generated Successfully except for schedule " + strError.ToString();
                }

                // Shared.ValidateJson checks CurJson against the "GSTR3B" schema and returns a
                // validity flag and an error list.
                JSonValidatorResponse jSonValidatorResponse = Shared.ValidateJson("GSTR3B", CurJson);
                // Errors from an earlier run are cleared so they do not stay in the error tab
                // after a new generation.
                if (this.SchemaErrorList != null)
                {
                    this.SchemaErrorList.Clear();
                }
                if (!jSonValidatorResponse.Valid)
                {
                    MessageBox.Show($"File Generated Successfully. But it is not valid as per Json Schema of GSTR-3B. Please Check all details are given properly. Check Schema Validation Error Tab");
                    // The validator's list becomes SchemaErrorList and is bound to the ErrorList
                    // control so the user can review it.
                    if (jSonValidatorResponse.ErrorList != null)
                    {
                        this.SchemaErrorList = jSonValidatorResponse.ErrorList;
                        this.ErrorList.ItemsSource = this.SchemaErrorList;
                        return;
                    }
                }
                else
                {
                    MessageBox.Show($"File Generated Successfully. You can upload it on GST Portal by using IE,Chrome...etc");
                    return;
                }
            }
            catch (Exception ex)
            {
                Logger.DBError(ex, base.ProgressPanel);
            }
        }

        /// <summary>
        /// Asks for an EVC OTP for the "R3B" return, for the authorized person identified by
        /// SignID. When the session allows automatic OTP fetching from forwarded email, it also
        /// starts a countdown that polls for the OTP.
        /// </summary>
        private async void btnGetEVCOTP_Click(object sender, RoutedEventArgs e)
        {
            if (GstSession?.AlreadyLicenseUser==true && !LicenseVersion)
            {
                MessageBox.Show($"Your Renewal is due for F.Y.{FY}. Contact Sample Vendor Co. - 0000-0000000");
                return;
            }
            if (Month == "00")
            {
                MessageBox.Show("Select the Return Month other than All");
                return;
            }
            // SignID must be set because it is passed to GetEVCOTPAsync.
            if (string.IsNullOrEmpty(SignID))
            {
                MessageBox.Show("PAN of Auth. Person Not Given. Please provide PAN of Auth. Person and then try.");
                return;
            }
            base.ProgressPanel.apiLastAction = "";
            this.InProgress = true;
            try
            {

                // Any exception from this call is logged through Logger.Error. InProgress is still
                // reset afterwards.
                TxnRespWithRefAck txnRespWithRefAck = await AuthAPI.GetEVCOTPAsync(GstSession, GSTIN, "R3B", SignID);
                if (txnRespWithRefAck.IsSuccess)
                {
                    base.ProgressPanel.apiLastAction = "EVC OTP Send Succesfully on Registered Mobile of Authorize Person";
                    // The session is kept in _Session because OTPTimerTick reads its fetch
                    // interval. A 15-second interval is set before the timer starts.
                    _Session = GstSession;
                    this._Session.TryFetchOTPEverySeconds = 15;
                    if (this._Session.EnableAutoOTPAuth && this._Session.IsOTPEmailForwarded)
                    {
                        // Keeps the transaction ID from its eleventh character onward. An ID
                        // shorter than ten characters throws, and the catch logs it.
                        this.EvcOTPTxnID = GstSession.TxnID.Substring(10);
                        // The handler is removed before it is added again, so repeated OTP
                        // requests leave only one subscription and each tick counts down once.
                        this.timOTP.Elapsed -= new ElapsedEventHandler(this.OTPTimerTick);
                        // SecondsElapsed counts down from 300, and OTPTimerTick stops the timer
                        // when it reaches zero. The in-progress flag and EVCOTP are reset so a new
                        // wait starts clean.
                        this.SecondsElapsed = 300;
                        this.OTPFetchInProgress = false;
                        this.EVCOTP = "";
                        this.timOTP.Elapsed += new ElapsedEventHandler(this.OTPTimerTick);
                        this.timOTP.Start();
                    }
                }
                else
                {
                    base.ProgressPanel.apiLastAction = "Failed";
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
            this.InProgress = false;
        }

        /// <summary>
        /// Timer callback that counts SecondsElapsed down and sometimes schedules an OTP fetch. It
        /// uses the TryFetchOTPEverySeconds value on _Session.
        /// </summary>
        private void OTPTimerTick(object sender, EventArgs e)
        {
            try
            {
                this.SecondsElapsed--;
                // When the count reaches zero, the timer is stopped and a timeout message is
                // posted. The rest of the method still runs for that tick.
                if (this.SecondsElapsed == 0)
                {
                    base.ProgressPanel.apiLastAction = "Timer completed of 5 min. for Fetching forwarded OTP.";
                    this.timOTP.Stop();
                }
                // tSpan holds the remaining seconds as a TimeSpan.
                this.tSpan = TimeSpan.FromSeconds(this.SecondsElapsed);
                // No fetch is scheduled while an earlier one is still marked in progress, or when
                // the interval is zero, which would fail the modulo below.
                if (this._Session.TryFetchOTPEverySeconds > 0 && !this.OTPFetchInProgress)
                {
                    // With an interval of 15 and a start of 300, fetches are due at 285, 270 and
                    // every 15 after that down to 0. The final one falls on the tick that stops
                    // the timer.
                    if (this.SecondsElapsed % this._Session.TryFetchOTPEverySeconds == 0)
                    {
                        this.OTPFetchInProgress = true;
                        // OTPFetchInProgress is set before BeginInvoke queues CheckForOTPonCloud
                        // on the control's dispatcher, so ticks that arrive before the fetch runs
                        // do not queue another one.
                        base.Dispatcher.BeginInvoke(() => CheckForOTPonCloud());
                    }
                }
            }
            catch { }
        }
        #endregion
    }
}
