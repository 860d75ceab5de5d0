/*
 * Provides two handlers for a GSTR6 upload screen that work on grid rows and on an error report.
 * The first handler clears the upload flag on the selected invoice, ISD and credit/debit note rows
 * that have a positive id, and marks them Modified in DatabaseContext without saving. It refuses
 * to run once ReturnStatus shows the return as filed or submitted. The second handler extracts a
 * chosen zip into a Temp folder, reads its first file as JSON and passes the parsed report to
 * MarkErrorInDataSource.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Entity;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using EvviTo.API;
using EvviTo.Controls.Common;
using EvviTo.Core;
using EvviTo.JsonModels;
using Syncfusion.UI.Xaml.Grid;


namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// Interaction logic for GSTR6Upload.xaml
    /// </summary>
    public partial class GSTR6Upload : ApiUCBase
    {
        private void OnUnmarkRecordUploadedClick(object sender, RoutedEventArgs e)
        {
            try
            {
                // The check is a case-sensitive substring match; a null ReturnStatus becomes false
                // through ?? and so lets the action go ahead.
                if((ReturnStatus?.Contains("Return Filed")??false) || (ReturnStatus?.Contains("Submitted") ?? false))
                {
                    MessageBox.Show("This Action Not Allowed as your Return Status is '" + ReturnStatus + "'");
                    return;
                }
                // The menu item must sit directly in a ContextMenu whose PlacementTarget is an
                // SfDataGrid; otherwise a null reference or failed cast is thrown and only logged
                // below.
                var menuItem = sender as MenuItem;
                var contextMenu = menuItem.Parent as ContextMenu;
                var dataGrid = (SfDataGrid)(contextMenu).PlacementTarget;
                var collection = dataGrid.ItemsSource;



                // In cell selection, several cells can share one row, so their rows are gathered
                // and Distinct keeps one of each; three selected cells on one invoice give one
                // record.
                if (dataGrid.SelectionUnit == GridSelectionUnit.Cell)
                {
                    var list = dataGrid.GetSelectedCells();
                    var rcd = new List<object>();
                    foreach (var ll in list)
                    {
                        rcd.Add(ll.RowData);
                    }
                    var s = rcd.Distinct().ToList();
                    if (s != null && s.Count > 0)
                    {
                        foreach (var k in s)
                        {
                            bool b = false;
                            // Rows are matched by runtime type name, and any other type is
                            // skipped. Invoice and ISD types need InvId > 0 and note types need
                            // CdnId > 0, so a row with id 0 is left unchanged.
                            switch (k.GetType().Name)
                            {
                                case "B2BInv":
                                case "B2BAInv":
                                case "ISD":
                                case "ISDA":
                                    if (((dynamic)k).InvId > 0)
                                        b = true;
                                    break;
                                case "CDN":
                                case "CDNA":
                                    if (((dynamic)k).CdnId > 0)
                                        b = true;
                                    break;
                                default:
                                    b = false;
                                    break;
                            }
                            if (b)
                            {

                                ((dynamic)k).ctlUploadFlag = "";
                                // Marking the entry Modified only queues the cleared flag in the
                                // context; nothing here calls SaveChanges.
                                DatabaseContext.Entry((dynamic)k).State = EntityState.Modified;
                            }

                        }
                    }
                }
                else
                {
                    // In row selection, each selected item is one record, so no de-duplication is
                    // needed before the same type and id checks.
                    for (int j = 0; j < dataGrid.SelectedItems.Count; j++)
                    {
                        dynamic rec = dataGrid.SelectedItems[j];
                        bool b = false;
                        switch (dataGrid.SelectedItems[j].GetType().Name)
                        {
                            case "B2BInv":
                            case "B2BAInv":
                            case "ISD":
                            case "ISDA":
                                if (rec.InvId > 0)
                                 b = true;
                                break;
                            case "CDN":
                                case "CDNA":
                                if (rec.CdnId > 0)
                                    b = true;
                                break;
                            default:
                                b = false;
                                break;
                        }
                        if (b)
                        {
                            
                            dynamic k = dataGrid.SelectedItems[j];
                            k.ctlUploadFlag = "";
                            DatabaseContext.Entry(k).State = EntityState.Modified;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Failures are only logged and the user sees no message; rows already changed
                // before the exception stay modified in the context.
                Logger.Error(ex);
            }
        }
        private void btnImportError_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                System.Windows.Forms.OpenFileDialog sfd = new System.Windows.Forms.OpenFileDialog();
                sfd.Filter = "Error Report File(*.zip) | *.zip";
                sfd.Title = "Select Error Report file ";
                // Only Cancel stops here; any other dialog result goes on to the extraction.
                if (sfd.ShowDialog() == System.Windows.Forms.DialogResult.Cancel)
                {
                    return;
                }
                // "Temp" is under the application's base directory, and every file in it is
                // deleted first so extraction does not fail on existing names and no earlier
                // report is read.
                string strTempDir = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Temp");
                if (!Directory.Exists(strTempDir))
                {
                    Directory.CreateDirectory(strTempDir);
                }
                Array.ForEach(Directory.GetFiles(strTempDir), path => { File.Delete(path); });
                ZipFile.ExtractToDirectory(sfd.FileName, strTempDir);
                var strData = "";
                // Only the first top-level file returned by GetFiles is used, and that order is
                // not specified. If the zip holds no files, strData stays empty and ReadAllText
                // throws into the catch.
                foreach (var file in Directory.GetFiles(strTempDir))
                {
                    strData = file;
                    break;
                }
                // The notice is shown before the report is read and gives no way to cancel.
                MessageBox.Show("This will extract the error file and mark the related entry in software for selected filing period in red color.");
                Gstr6 obj = new Gstr6();
                obj.ClientId = TaxPayerID;
                obj.FilingPeriod = FilingPeriod;
                obj.ViewMode = "Error";
                obj.GSTIN = GSTIN;

                // Parsing uses the shared APITools.jsonSettings; malformed JSON throws and is only
                // logged by the catch below.
                var errResponse = JsonConvert.DeserializeObject<Gstr6ReturnStatusJson>(File.ReadAllText(strData), APITools.jsonSettings);
                MarkErrorInDataSource(errResponse);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }
    }
}
