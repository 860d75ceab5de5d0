/*
 * Handles the grid interactions of the GSTR-2 upload control: context-menu preview and export,
 * adding rows, clearing cells with the Delete key, and saving. Preview and export pass their
 * sender on to SharedMethod, and preview also passes report header details built from this
 * control's filing period, GSTIN and names. The row-adding handlers create new instances of a grid
 * item's type by reflection, set Gstr2Id to Gstr2ID, and append them to the grid's ItemsSource.
 * The Delete handler clears a numeric cell and then calls the section's end-edit handler, chosen
 * by the item's type name. Saving removes blank rows before committing the shared DatabaseContext.
 */
using System;
using System.Collections.ObjectModel;
using System.Data.Entity;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Syncfusion.Data.Extensions;
using Syncfusion.UI.Xaml.Grid;
using EvviTo.Controls.GSTR.Tools;
using EvviTo.Core;

namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// Interaction logic for GSTR2Upload.xaml
    /// </summary>
    public partial class GSTR2Upload : ApiUCBase
    {
        public async void OnPreviewSheetClick(object sender, RoutedEventArgs e)
        {
            try
            {
                await Task.Delay(10);
                // The grid is reached by going from the clicked MenuItem to its ContextMenu parent
                // and then to the control that menu was opened on; a menu item that is not
                // directly under a ContextMenu makes a cast throw, and the error is logged.
                var sfDataGrid = (SfDataGrid)((ContextMenu)((MenuItem)sender).Parent).PlacementTarget;

                SharedMethod.OnPreviewSheetClick(sender, new ReportHeaderDetailsEventArgs()
                {
                    ReportHeading = string.Format("GSTR-2A - {0} - {1}", FilingPeriod, sfDataGrid?.Tag ?? ""),
                    GSTIN = GSTIN,
                    TaxpayerName = TaxPayerName,
                    TradeName = TradeName
                });
            }
            catch (Exception exception)
            {
                // The exception is logged and not rethrown, so it does not leave this async void
                // handler.
                Logger.Error(exception);
            }
        }

        private void OnExportToExcelClick(object sender, RoutedEventArgs e)
        {
            try
            {
                SharedMethod.ExportToExcel(sender, e);
            }
            catch (Exception exception)
            {
                Logger.Error(exception);
            }
        }

        private void OnExportToPDFClick(object sender, RoutedEventArgs e)
        {
            try
            {
                SharedMethod.ExportToPDF(sender, e);
            }
            catch (Exception exception)
            {
                Logger.Error(exception);
            }
        }

        private void AddNewRowInChildGrid(object sender, AddNewRowInitiatingEventArgs e)
        {
            try
            {
                var collections = e.NewObject.GetType().GetProperties();
                foreach (var property in collections)
                {
                    // Each property whose ToString text contains "ObservableCollection" gets a
                    // new, empty collection, so a newly added parent row starts with non-null
                    // child collections.
                    if (property.ToString().Contains("ObservableCollection"))
                    {
                        var prop = e.NewObject.GetType().GetProperty(property.Name);
                        var generic = typeof(ObservableCollection<>);
                        // For ObservableCollection<T> this returns T, and MakeGenericType then
                        // builds ObservableCollection<T> again to be instantiated.
                        var arguments = prop.PropertyType.GetGenericArguments();
                        var child = Activator.CreateInstance(generic.MakeGenericType(arguments));
                        prop.SetValue(e.NewObject, child);
                    }
                }
            }
            catch (Exception exception)
            {
                Logger.Error(exception);
            }
        }

        private void SfGrid_GridPasteContent(object sender, GridCopyPasteEventArgs e)
        {
            try
            {
                // The clipboard text is split on newlines. Example: "a\nb\n" gives three pieces,
                // so y1 is 2 and two rows are added; the trailing empty piece is not counted.
                var textStr = Regex.Split(Clipboard.GetText(), "\\n");
                var y1 = textStr.Count() - 1;
                SfDataGrid girdCtrl = (SfDataGrid)sender;
                var items = girdCtrl.ItemsSource;
                // New rows take the type of the current item, so a null CurrentItem throws here
                // and the error is logged.
                var type = girdCtrl.CurrentItem.GetType();
                for (var i = 0; i < y1; ++i)
                {
                    // Each added row is a blank instance with only Gstr2Id set; this loop copies
                    // no pasted cell values into it.
                    var item = Activator.CreateInstance(type);

                    dynamic obj1 = item;
                    // Binding is resolved at run time, so a type without a settable Gstr2Id throws
                    // here; the catch logs it.
                    obj1.Gstr2Id = Gstr2ID;
                    dynamic collection = items;
                    collection.Add(item);
                }
            }
            catch (Exception exception)
            {
                Logger.Error(exception);
            }
        }

        private void GridKeyDownEvent(object sender, KeyEventArgs e)
        {
            try
            {
                if (e.Key == Key.Delete)
                {
                    var grid = (SfDataGrid)sender;
                    // The record is the grid's current item, the row of the current cell, so the
                    // selection does not change which record is cleared.
                    object record = grid.CurrentItem;

                    // A cell is cleared only if its current value is a Double. An already-null
                    // value fails the is test, and non-numeric columns are left unchanged.
                    if (grid.View.GetPropertyAccessProvider().GetValue(record, grid.CurrentColumn.MappingName) is Double)
                    {

                        var name = grid.CurrentColumn.MappingName;
                        //erasing values
                        grid.View.GetItemProperties().SetValue(record, null, name);
                    }

                    // After the Delete key, the end-edit handler for the row's section is called
                    // with null event args, so each handler listed below is reached with null args
                    // from here. Types not listed fall to default and do nothing.
                    switch (grid?.CurrentItem?.GetType().Name ?? "")
                    {
                        case "B2bInv":
                            CurrentCellEndEditB2BEvent(sender, null);
                            break;
                        case "B2baInv":
                            CurrentCellEndEditB2BEvent(sender, null);
                            break;
                        case "B2bUr":
                            CurrentCellEndEditB2BUREvent(sender, null);
                            break;
                        case "ImportGoods":
                            CurrentCellEndEditImpgEvent(sender, null);
                            break;
                        case "ImportService":
                            CurrentCellEndEditImpsEvent(sender, null);
                            break;
                        case "CreditDebit":
                            CurrentCellEndEditCDNEvent(sender, null);
                            break;
                        case "CreditDebitAmendment":
                            CurrentCellEndEditCDNAEvent(sender, null);
                            break;
                        case "CDNur":
                            CurrentCellEndEditCDNUREvent(sender, null);
                            break;
                        case "Txi":
                            CurrentCellEndEditAdvTaxPaidEvent(sender, null);
                            break;
                        case "TaxPaid":
                            CurrentCellEndEditAdvTaxAdjustedEvent(sender, null);
                            break;
                        case "HsnSum":
                            CurrentCellEndEditHSNSummaryEvent(sender, null);
                            break;
                        case "ITCReversal":
                            CurrentCellEndEditItcEvent(sender, null);
                            break;
                        // ITCReversal and NilData rows share the same ITC end-edit handler.
                        case "NilData":
                            CurrentCellEndEditItcEvent(sender, null);
                            break;
                        case "EcomDetails":
                            CurrentCellEndEditECOMEvent(sender, null);
                            break;
                        case "EcomaDetails":
                            CurrentCellEndEditECOMAEvent(sender, null);
                            break;
                        default:
                            break;
                    }

                }
            }
            catch (Exception exception)
            {
                Logger.Error(exception);
            }
        }

        private void AddRowOnKeyDown(object sender, CurrentCellActivatedEventArgs args)
        {
            try
            {
                // A row is added only while the Down arrow key is held at the moment a cell is
                // activated.
                if (Keyboard.IsKeyDown(Key.Down))
                {
                    var girdCtrl = (SfDataGrid)sender;
                    dynamic items = girdCtrl.ItemsSource;
                    // Example: with 10 items, a selected index of 8 or 9 (the last two rows)
                    // appends one new row.
                    if (girdCtrl.SelectedIndex >= items.Count - 2)
                    {
                        // The new row takes the selected item's type; with no selection this
                        // throws and is logged.
                        var item = Activator.CreateInstance(girdCtrl.SelectedItem.GetType());
                        dynamic obj1 = item;
                        obj1.Gstr2Id = Gstr2ID;
                        dynamic collection = items;
                        collection.Add(item);
                    }
                }
            }
            catch (Exception exception)
            {
                Logger.Error(exception);
            }
        }

        public async Task SaveGSTR2Data()
        {
            try
            {
                Logger.Debug($"Entered {nameof(SaveGSTR2Data)}");
                ProgressPanel.progressText = "Saving...";
                InProgress = true;
                // Blank rows are removed first so that SaveChangesAsync does not store them.
                await RemoveBlankRows();
                await DatabaseContext.SaveChangesAsync();
                // IsFormDataChanged is cleared only after a successful save. On failure it stays
                // set, and the "Saving..." text is not cleared here.
                IsFormDataChanged = false;
                ProgressPanel.dbLastAction = "Local: GSTR2 Saved to Database.";
                ProgressPanel.progressText = "";
                Logger.Debug($"Exited {nameof(SaveGSTR2Data)}");
            }
            catch (Exception exception)
            {
                Logger.DBError(exception, ProgressPanel);
            }
            // InProgress is reset on both paths because the catch block does not rethrow.
            InProgress = false;
        }

    }
}
