/*
 * Handles two context actions for the GSTR4 upload control. One clears the upload flag on the
 * selected grid rows. The other reads a zipped error report and passes its contents to
 * MarkErrorInDataSource. Unmarking only sets the affected rows to the Modified state in
 * DatabaseContext, and nothing in these methods saves them. Both handlers log any exception
 * through Logger instead of rethrowing it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Newtonsoft.Json;
using Syncfusion.UI.Xaml.Grid;

namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// Interaction logic for GSTR4Upload.xaml
    /// </summary>
    public partial class GSTR4Upload : ApiUCBase
    {
        /// <summary>
        /// Unmarks the selected rows as uploaded by emptying ctlUploadFlag. It is refused when
        /// ReturnStatus contains "Return Filed" or "Submitted".
        /// </summary>
        private void OnUnmarkRecordUploadedClick(object sender, RoutedEventArgs e)
        {
            try
            {
                if (ReturnStatus?.Contains("Return Filed") == true || ReturnStatus?.Contains("Submitted") == true)
                {
                    MessageBox.Show("This action not allowed as your return status is  " + ReturnStatus ?? "");
                    return;
                }
                // The grid is reached through the menu item's ContextMenu placement target, so
                // this works only when raised from a MenuItem placed directly in the grid's
                // context menu. Any other sender causes an exception, which is logged.
                SfDataGrid grid = ((sender as MenuItem).Parent as ContextMenu).PlacementTarget as SfDataGrid;
                var collection = grid.ItemsSource;
                // In cell selection, several selected cells can share a row. For example, three
                // cells spread over two rows give three RowData entries, and Distinct reduces them
                // to two.
                if (grid.SelectionUnit == GridSelectionUnit.Cell)
                {
                    List<GridCellInfo> selectinList = grid.GetSelectedCells();
                    List<object> array = new List<object>();
                    foreach (var item in selectinList)
                    {
                        array.Add(item.RowData);
                    }
                    var distinctValues = array.Distinct().ToList();
                    

                    if (distinctValues != null && distinctValues.Count > 0)
                    {
                        foreach (dynamic item in distinctValues)
                        {
                            // Only rows whose Id is greater than zero are changed and attached as
                            // Modified. Rows with an Id of zero or less are skipped.
                            if (item.Id > 0)
                            {
                                item.ctlUploadFlag = "";
                                DatabaseContext.Entry(item).State = System.Data.Entity.EntityState.Modified;

                            }
                        }
                    }

                }
                else
                {
                    // In row selection, each selected item is checked against the same Id rule.
                    for (int i = 0; i < grid.SelectedItems.Count(); i++)
                    {
                        var x = (dynamic)grid.SelectedItems[i];
                        if ((x.Id) > 0)
                        {
                            var list = (dynamic)grid.SelectedItems[i];
                            list.ctlUploadFlag = "";
                            DatabaseContext.Entry(list).State = System.Data.Entity.EntityState.Modified;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        private void btnImportError_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                System.Windows.Forms.OpenFileDialog dlg = new System.Windows.Forms.OpenFileDialog();
                dlg.Filter = "Error Report File(*.zip) | *.zip";
                dlg.Title = "Select Error Report file ";
                if (dlg.ShowDialog() == System.Windows.Forms.DialogResult.Cancel)
                {
                    return;
                }
                // Every top-level file in Temp is deleted first. This lets ExtractToDirectory run
                // without clashing with existing names, and ensures the file picked next comes
                // from this archive.
                string strTempDir = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Temp");
                if (!System.IO.Directory.Exists(strTempDir))
                {
                    System.IO.Directory.CreateDirectory(strTempDir);
                }
                Array.ForEach(Directory.GetFiles(strTempDir), path => File.Delete(path));
                ZipFile.ExtractToDirectory(dlg.FileName, strTempDir);

                string errorfilepath = "";
                // Only the first file that GetFiles returns is used. If the archive held no
                // top-level file, the path stays empty, ReadAllText throws, and the error is
                // logged.
                foreach (string file in System.IO.Directory.GetFiles(strTempDir))
                {
                    errorfilepath = file;
                    break;
                }

                MessageBox.Show("This will extract the error file and mark the related entry in software for selected filing period in red color.");
                EvviTo.Core.Gstr4 gstr4 = new EvviTo.Core.Gstr4();
                gstr4.ClientId = TaxPayerID;
                gstr4.FilingPeriod = FilingPeriod;
                gstr4.ViewMode = "Error";
                gstr4.GSTIN = GSTIN;
                // The report is deserialized with the shared API JSON settings before the matching
                // entries are marked.
                var retStat = JsonConvert.DeserializeObject<EvviTo.JsonModels.Gstr4ReturnStatusJson>(File.ReadAllText(errorfilepath), EvviTo.API.APITools.jsonSettings);
                MarkErrorInDataSource(retStat);

            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

    }
}
