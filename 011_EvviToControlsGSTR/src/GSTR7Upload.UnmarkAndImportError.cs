/*
 * Two handlers on the GSTR7 upload control act on its data. The first runs from a grid's context
 * menu. It clears the upload flag on the selected rows, and for TDS or TDSA rows with a positive
 * InvId it also marks them modified in DatabaseContext. It refuses to run once ReturnStatus
 * mentions a filed or submitted return. The second lets the user pick a zipped error report,
 * unpacks it into a Temp folder under the base directory, deserializes the first extracted file
 * and passes the result to MarkErrorInDataSource. Both log exceptions through Logger instead of
 * letting them propagate.
 */
using Syncfusion.UI.Xaml.Grid;
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// Interaction logic for GSTR7Upload.xaml
    /// </summary>
    public partial class GSTR7Upload : ApiUCBase
    {
        /// <summary>
        /// Clears ctlUploadFlag on every selected row, in either the cell or the row selection
        /// mode. Nothing is saved here; tracked rows are only flagged for a later save of the
        /// context.
        /// </summary>
        private void OnUnmarkRecordUploadedClick(object sender, RoutedEventArgs e)
        {
            try
            {
                // A null ReturnStatus counts as neither filed nor submitted, so the action goes
                // ahead.
                if ((ReturnStatus?.Contains("Return Filed") ?? false) || (ReturnStatus?.Contains("Submitted") ?? false))
                {
                    MessageBox.Show("This Action Not Allowed as your Return Status is '"+ReturnStatus+"'");
                    return;
                }
                // The grid is found through the context menu's PlacementTarget, so the menu item
                // must sit directly in a ContextMenu attached to an SfDataGrid.
                SfDataGrid DataGrid = (SfDataGrid)(((ContextMenu)((MenuItem)sender).Parent).PlacementTarget);
                dynamic DataSource = DataGrid.ItemsSource;
                List<dynamic> selectedrows, distSelectedrows;
                // In cell mode the rows come from the selected cells; otherwise they come from
                // SelectedItems.
                if (DataGrid.SelectionUnit == GridSelectionUnit.Cell)
                {
                    var DataItems = DataGrid.GetSelectedCells();
                    selectedrows = new List<dynamic>();
                    foreach (var dataItem in DataItems)
                    {
                        selectedrows.Add(dataItem.RowData);
                    }
                    // Several selected cells can share one row. For example, three cells in the
                    // same row give one entry, so that row is handled once.
                    distSelectedrows = selectedrows.Distinct().ToList();

                    if (distSelectedrows != null && distSelectedrows.Count > 0)
                    {
                        foreach (var item in distSelectedrows)
                        {
                            dynamic data = item;
                            var flag = false;
                            // The runtime class name is compared exactly, so a type with any other
                            // name falls to the branch that only clears the flag.
                            if (item.GetType().Name == "TDS" || item.GetType().Name == "TDSA")
                            {
                                if (data.InvId > 0)
                                {
                                    flag = true;
                                }
                                else
                                {
                                    flag = false;
                                }
                            }
                            else
                            {
                                flag = false;
                            }
                            if (flag)
                            {
                                item.ctlUploadFlag = "";
                                // Setting the state to Modified makes Entity Framework include the
                                // whole entity in the context's next SaveChanges.
                                this.DatabaseContext.Entry(item).State = EntityState.Modified;
                            }
                            else
                            {
                                item.ctlUploadFlag = "";
                            }
                        }
                    }
                }
                else
                {
                    // The selection is copied first, so the loop below works over a fixed list.
                    List<dynamic> selItemarr = new List<dynamic>();
                    for (int i = 0; i < DataGrid.SelectedItems.Count(); i++)
                    {
                        var item = DataGrid.SelectedItems[i];
                        selItemarr.Add(item);
                    }
                    foreach (var data in selItemarr)
                    {
                        bool flag = false;
                        // The type test reads the first selected item rather than the current one,
                        // so one check decides the branch for every row.
                        dynamic Values = DataGrid.SelectedItems[0];
                        if (Values.GetType().Name == "TDS" || Values.GetType().Name == "TDSA")
                        {
                            if (data.InvId > 0)
                            {
                                flag = true;
                            }
                            else
                            {
                                flag = false;
                            }
                        }
                        else
                        {
                            flag = false;
                        }
                        if (flag)
                        {
                            data.ctlUploadFlag ="";
                            this.DatabaseContext.Entry(data).State = EntityState.Modified;
                        }
                        else
                        {
                            data.ctlUploadFlag = "";
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors are logged only; rows already changed before the failure keep their
                // cleared flag.
                Logger.Error(ex);
            }
        }

        private void btnImportError_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                System.Windows.Forms.OpenFileDialog fd = new System.Windows.Forms.OpenFileDialog();
                fd.Filter = "Error Report File(*.zip) | *.zip";
                fd.Title = "Select Error Report file ";
                // Only Cancel ends the handler here; any other dialog result goes on to extract.
                if (fd.ShowDialog() == System.Windows.Forms.DialogResult.Cancel)
                {
                    return;
                }
                // "Temp" is resolved against the application's base directory, so an open-file
                // dialog changing the current working directory does not move it.
                string strTempDir = System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Temp");
                if (!System.IO.Directory.Exists(strTempDir))
                {
                    System.IO.Directory.CreateDirectory(strTempDir);
                }
                // Leftover files are deleted because ExtractToDirectory throws when a destination
                // file already exists. Only top-level files are removed, not subfolders.
                Array.ForEach(System.IO.Directory.GetFiles(strTempDir), delegate (string path) { System.IO.File.Delete(path); });
                System.IO.Compression.ZipFile.ExtractToDirectory(fd.FileName, strTempDir);
                string FilePath = "";
                // The first file GetFiles returns is used. If the archive held no top-level file,
                // FilePath stays empty, ReadAllText throws, and the catch below logs it.
                foreach (string selectedfile in System.IO.Directory.GetFiles(strTempDir))
                {
                    FilePath = selectedfile;
                    break;
                }
                MessageBox.Show( "This will extract the error file and mark the related entry in software for selected filing period in red color.");
                // The JSON is read with the shared APITools.jsonSettings, so its converters and
                // options match the API code.
                var errorReport = Newtonsoft.Json.JsonConvert.DeserializeObject<EvviTo.JsonModels.Gstr7ReturnStatusJson>(System.IO.File.ReadAllText(FilePath), EvviTo.API.APITools.jsonSettings);
                MarkErrorInDataSource(errorReport);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }
    }

    
}
