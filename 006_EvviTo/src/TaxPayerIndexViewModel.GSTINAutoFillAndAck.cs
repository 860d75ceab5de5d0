/*
 * Fills a taxpayer's profile from a GSTIN lookup, stores or opens return-filing acknowledgement
 * PDFs from a grid, and opens the payment options dialog or a demo video. AutoFillFromGSTIN checks
 * the GSTIN, builds a fresh session, calls the public search API and copies the reply into TPInfo
 * and the business-activity selection. The grid's AckPdf cell is drawn by
 * GridCellTemplateSelectorEXt, and SaveOpenAcknowledgement acts on it; both look at whether AckPdf
 * is set. Errors in the UI handlers are logged, and most are also shown through MsgStatusBar.
 */
using Caliburn.Micro;
using Microsoft.CSharp.RuntimeBinder;
using Syncfusion.UI.Xaml.Grid;
using System;
using System.Collections.ObjectModel;
using System.Data;
using System.Diagnostics;
using System.Dynamic;
using System.IO;
using System.Linq;
using System.Windows;
using EvviTo.API;
using EvviTo.Controls;
using EvviTo.Core;
using static EvviTo.Core.SharedModel;
using EvviTo.JsonModels;

namespace EvviTo
{
    public partial class TaxPayerIndexViewModel : Workspace, System.ComponentModel.INotifyPropertyChanged
    {
        /// <summary>
        /// Chooses the AckPdf cell's look by returning the "OpenAck" or "SaveAck" template from the
        /// main window's resources; a null item gets no template.
        /// </summary>
        public class GridCellTemplateSelectorEXt : System.Windows.Controls.DataTemplateSelector
        {
            public override DataTemplate SelectTemplate(object item, DependencyObject container)
            {
                if (item == null)
                {
                    return null;
                }
                // A row holding a stored PDF shows the open template, otherwise the save template,
                // matching the branches in SaveOpenAcknowledgement.
                if ((item as RetFileStatus).AckPdf != null)
                {
                    return Application.Current.MainWindow.Resources["OpenAck"] as DataTemplate;
                }
                else
                {
                    return Application.Current.MainWindow.Resources["SaveAck"] as DataTemplate;
                }
            }
        }

        private static NLogLogger Logger = new NLogLogger(typeof(TaxPayerIndexViewModel));
        public static bool IsUpdating = false;

        /// <summary>
        /// Runs as async void from the UI, so every failure is caught here rather than passed to
        /// the caller.
        /// </summary>
        public async void AutoFillFromGSTIN()
        {
            try
            {
                if (string.IsNullOrEmpty(TPInfo.GSTIN))
                {
                    MessageBox.Show("GSTIN of TaxPayer not Provided. First provide GSTIN and then try.");
                    return;
                }
                // Only short values are rejected; for example, a 14-character GSTIN stops here,
                // while longer values go on to the API.
                if (TPInfo.GSTIN.Length < 15)
                {
                    MessageBox.Show("GSTIN of TaxPayer is not valid. First provide proper GSTIN and then try.");
                    return;
                }
                // Each call replaces the shared tpSession, and its login details carry only the
                // GSTIN.
                tpSession = new TPSession(TPInfo.TPClientId);
                tpSession.ApiLoginDetails = new APILoginDetails() { GSTIN = TPInfo.GSTIN };

                TxnRespWithObj<SearchTaxpayerJson> _TxnResp = new TxnRespWithObj<SearchTaxpayerJson>();
                // When public API access is off, a failed response is built from the session's
                // message, so control goes to the failure branch below.
                if (tpSession.IsPublicAPIAccessEnabled)
                {
                    _TxnResp = await PublicAPI.SearchTaxPayerAsync(tpSession, TPInfo.GSTIN);
                }
                else
                {
                    _TxnResp.IsSuccess = false;
                    _TxnResp.TxnOutcome = tpSession.PublicAPIMsg;
                    MsgStatusBar = tpSession.PublicAPIMsg;
                }
                if (_TxnResp.IsSuccess)
                {
                    SearchTaxpayerJson sTP = _TxnResp.RespObj;
                    // The legal name fills both ClientName and LegalNameByTax; missing fields
                    // become empty strings rather than null.
                    TPInfo.ClientName = sTP.lgnm ?? "";
                    TPInfo.LegalNameByTax = sTP.lgnm ?? "";
                    TPInfo.TradeName = sTP.tradeNam ?? "";
                    // Slashes become hyphens, so a date given as dd/mm/yyyy is stored as
                    // dd-mm-yyyy.
                    TPInfo.GSTRegDate = (sTP.rgdt ?? "").Replace("/", "-");
                    TPInfo.Constitution = sTP.ctb ?? "";
                    TPInfo.Constitution = sTP.ctb ?? "";
                    // Address fields are overwritten only when the reply has a principal address;
                    // otherwise the earlier values stay.
                    if (sTP.pradr != null && sTP.pradr.addr != null)
                    {
                        TPInfo.Flat = sTP.pradr.addr.bno ?? "";
                        TPInfo.FloorNo = sTP.pradr.addr.flno ?? "";

                        TPInfo.Premises = sTP.pradr.addr.bnm ?? "";
                        TPInfo.Street = sTP.pradr.addr.st ?? "";
                        TPInfo.Locality = sTP.pradr.addr.loc ?? "";
                        // City "X" with district "Y" gives "X, Y"; a city with no district gives
                        // "X, "; no city gives the district alone.
                        if (!string.IsNullOrEmpty(sTP.pradr.addr.city))
                        {
                            TPInfo.CityDist = string.Format("{0}, {1}", sTP.pradr.addr.city, sTP.pradr.addr.dst ?? "");
                        }
                        else
                        {
                            TPInfo.CityDist = sTP.pradr.addr.dst ?? "";
                        }
                        TPInfo.State = sTP.pradr.addr.stcd ?? "";
                        // This one state name is rewritten to the spelling "Chattisgarh".
                        if (TPInfo.State == "Chhattisgarh")
                        {
                            TPInfo.State = "Chattisgarh";
                        }
                        TPInfo.PIN = sTP.pradr.addr.pncd ?? "";
                    }

                    if (sTP != null && sTP.nba != null)
                    {
                        NatureOfBussItems = new ObservableCollection<object>();
                        // Each activity name is matched by Name against NatureBusinessList; names
                        // with no match are dropped.
                        foreach (string strNatureOfBusiness in sTP.nba)
                        {
                            if (SharedLists.NatureBusinessList.Where(x => x.Name == strNatureOfBusiness).Count() > 0)
                            {
                                NatureOfBussItems.Add(SharedLists.NatureBusinessList.Where(x => x.Name == strNatureOfBusiness).FirstOrDefault());
                            }
                        }

                        // Cleared first, then set to a new collection copied from
                        // NatureOfBussItems, so the selection is not the same object as the item
                        // list.
                        SelectedBusinessActivity = null;
                        SelectedBusinessActivity = new ObservableCollection<object>(NatureOfBussItems);
                    }
                    else
                    {
                        SelectedBusinessActivity = null;
                        SelectedBusinessActivity = new ObservableCollection<object>();
                    }
                }
                else
                {
                    // Only an outcome containing "Invalid" is shown, by writing it into
                    // ClientName; other failures leave the fields unchanged.
                    if (_TxnResp.TxnOutcome.Contains("Invalid"))
                    {
                        TPInfo.ClientName = _TxnResp.TxnOutcome;
                    }
                }
            }
            catch (Exception ex)
            {
                MsgStatusBar = Logger.ErrorMsg(ex);
            }
        }

        /// <summary>
        /// Handles cell activation in the acknowledgement grid and acts only on the AckPdf column.
        /// A row not yet saved (ID 0) is inserted with the selected FY and client, with no file on
        /// that click. A saved row without a PDF asks for one, and a saved row with a PDF writes it
        /// to disk and opens it.
        /// </summary>
        public async void SaveOpenAcknowledgement(object sender, CurrentCellActivatedEventArgs e)
        {
            try
            {
                SfDataGrid sfGrid = e.OriginalSender as SfDataGrid;
                RetFileStatus record = sfGrid.CurrentItem as RetFileStatus;

                if (record == null)
                {
                    return;
                }

                if (sfGrid.CurrentColumn.MappingName == "AckPdf")
                {
                    using (MainContext db = new MainContext())
                    {
                        if (record.ID == 0)
                        {
                            // The year and client come from the view model's current selection,
                            // not from the row.
                            record.FY = SelectedFY;
                            record.TPClientId = selectedClientID;
                            db.dbRetFileStatus.Add(record);
                            await db.SaveChangesAsync();
                        }
                        else
                        {
                            if (record.AckPdf == null)
                            {
                                // Attach PDF File.
                                System.Windows.Forms.OpenFileDialog openFileDialog = new System.Windows.Forms.OpenFileDialog();
                                openFileDialog.Filter = "Acknowledgement PDF File (*.pdf) | *.pdf";
                                openFileDialog.Title = "Select Acknowledgement. PDF File";

                                if (openFileDialog.ShowDialog() == System.Windows.Forms.DialogResult.Cancel)
                                {
                                    return;
                                }
                                // The whole PDF is kept in the row as a base64 string.
                                record.AckPdf = Convert.ToBase64String(System.IO.File.ReadAllBytes(openFileDialog.FileName));
                                // Marking the entry Modified makes the new context update the
                                // existing row instead of inserting it.
                                db.Entry(record).State = System.Data.Entity.EntityState.Modified;
                                await db.SaveChangesAsync();

                                // Rebinding the same source redraws the rows, so the selector now
                                // returns the open template for this cell.
                                var viewsourcehere = sfGrid.ItemsSource;
                                sfGrid.ItemsSource = null;
                                sfGrid.ItemsSource = viewsourcehere;
                            }
                            else
                            {
                                byte[] ackPdf = Convert.FromBase64String(record.AckPdf);

                                string tempDir = Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, "Temp");
                                if (!Directory.Exists(tempDir))
                                {
                                    Directory.CreateDirectory(tempDir);
                                }

                                // The name is built from GSTIN, FY, form number, return period and
                                // ack number under the Temp folder, so opening the same
                                // acknowledgement again overwrites the same file.
                                string FileName = string.Format(@"{0}Temp\{1}_{2}_{3}_{4}_{5}.pdf", System.AppDomain.CurrentDomain.BaseDirectory, TPInfo.GSTIN, record.FY, record.FormNo, record.RetPeriod,
                                    record.AckNo);

                                File.WriteAllBytes(FileName, ackPdf);

                                await System.Threading.Tasks.Task.Delay(100);

                                // Starting a process with a file path opens it in the program that
                                // handles PDF files.
                                Process.Start(FileName);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                MsgStatusBar = Logger.ErrorMsg(ex);
            }
        }

        /// <summary>
        /// Failures here are only logged and not shown in the status bar.
        /// </summary>
        public void PaymentOption()
        {
            try
            {
                OpenPaymentOptionForm();
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        /// <summary>
        /// Opens the demo video in the default browser; failures are only logged.
        /// </summary>
        public void ViewDemoVideo()
        {
            try
            {
                Process.Start(new ProcessStartInfo("https://www.youtube.com/watch?v=Gs3Aiqo7Qx0"));
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }
        /// <summary>
        /// Shows ProductPurchaseViewModel as a modal, centred, borderless window that cannot be
        /// resized. Caliburn applies the ExpandoObject's members to the window properties of the
        /// same names, and ShowDialog returns only after the window closes.
        /// </summary>
        public void OpenPaymentOptionForm()
        {
            dynamic settings = new ExpandoObject();
            settings.WindowStartupLocation = WindowStartupLocation.CenterScreen;
            settings.ResizeMode = ResizeMode.NoResize;
            settings.WindowStyle = WindowStyle.None;
            settings.Title = "EvviTo Payment Options for Renewal / Purchase";


            IWindowManager manager = new WindowManager();
            manager.ShowDialog(new ProductPurchaseViewModel(), null, settings);
        }
        private async System.Threading.Tasks.Task ShowDueDateReminder()
        {
        }
    }
}
