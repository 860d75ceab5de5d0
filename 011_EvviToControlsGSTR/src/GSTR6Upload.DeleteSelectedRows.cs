/*
 * Deletes the rows a user has picked in the grid that opened a context menu, after a yes/no
 * prompt. The handler finds the grid through the menu's placement target. It gathers row objects
 * either from the selected cells, with duplicates dropped, or from the selected items. Each row
 * whose type is one of the listed invoice or note kinds and has a positive id is marked deleted in
 * the shared DatabaseContext, and rows with a positive Gstr6Id are removed from the grid's items.
 * No save call is made here, and exceptions are logged.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data.Entity;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using Syncfusion.UI.Xaml.Grid;
using EvviTo.Core;
using static EvviTo.Core.Gstr6;

namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// Interaction logic for GSTR6Upload.xaml
    /// </summary>
    public partial class GSTR6Upload : ApiUCBase
    {

        #region Button Events


        public async void OnDeleteClick(object sender, System.Windows.RoutedEventArgs e)
        {
            try
            {
                // The sender must be a MenuItem whose Parent is a ContextMenu placed on an
                // SfDataGrid; otherwise a cast throws and the catch below logs it.
                ContextMenu parent = (ContextMenu)(((MenuItem)sender).Parent);
                SfDataGrid Grids = (SfDataGrid)parent.PlacementTarget;
                // Declared dynamic so Remove binds at runtime to whatever collection type
                // ItemsSource holds.
                dynamic _itmSource = Grids.ItemsSource;

                if (MessageBox.Show("Do you want to Delete Selected Rows?", "EvviTo - Delete Row", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
                {
                    // In cell selection mode several selected cells can belong to one row, so row
                    // objects are collected from the cells first.
                    if (Grids.SelectionUnit == GridSelectionUnit.Cell)
                    {
                      
                        var cells = Grids.GetSelectedCells();
                        var trans = new List<dynamic>();
                        List<object> transLst;
                        foreach (var cell in cells)
                        {
                            trans.Add(cell.RowData);
                        }
                        // For example, three selected cells in the same row yield a single entry
                        // here, so that row is processed once.
                        transLst = trans.Distinct().ToList();
                        if (transLst != null && transLst.Count > 0)
                        {
                            foreach (var transTemp in transLst)
                            {
                                dynamic _tempvar = transTemp;
                                bool IsValid = false;
                                // The type name decides which key counts as a stored id: InvId for
                                // B2BInv, B2BAInv, ISD and ISDA, and CdnId for CDN and CDNA. Any
                                // other type leaves IsValid false.
                                switch (transTemp.GetType().Name)
                                {
                                    case nameof(B2BInv):
                                    case nameof(B2BAInv):
                                    case nameof(ISD):
                                    case nameof(ISDA):
                                        if (_tempvar.InvId > 0)
                                        {
                                            IsValid = true;
                                        }
                                        break;
                                    case nameof(CDN):
                                    case nameof(CDNA):
                                        if (_tempvar.CdnId > 0)
                                        {
                                            IsValid = true;
                                        }
                                        break;
                                }
                                if (IsValid)
                                {
                                    dynamic _db = transTemp;
                                    // This only changes the entity's tracked state; the database
                                    // row goes away when the context is saved elsewhere.
                                    DatabaseContext.Entry(_db).State = EntityState.Deleted;
                                }
                                // Grid removal depends only on Gstr6Id, not on IsValid. A row with
                                // InvId 0 and Gstr6Id 5 leaves the grid without being marked
                                // deleted.
                                if (_tempvar.Gstr6Id > 0)
                                {
                                    _itmSource.Remove(_tempvar);
                                }
                                // Yields between rows so the UI thread can process pending
                                // updates.
                                await Task.Delay(10);
                            }

                        }
                    }
                    else
                    {
                        // Copied to a list so the loop works on a fixed set while items are
                        // removed from the source.
                        var selectedRows = Grids.SelectedItems.ToList();
                        for (var index = 0; index < selectedRows.Count; index++)
                        {
                            dynamic _tempvar = selectedRows[index];
                            bool IsValid = false;
                            // Same type-to-id rule as the cell branch above.
                            switch (selectedRows[index].GetType().Name)
                            {
                                case nameof(B2BInv):
                                case nameof(B2BAInv):
                                case nameof(ISD):
                                case nameof(ISDA):                                
                                    if (_tempvar.InvId > 0)
                                    {
                                        IsValid = true;
                                    }
                                    break;
                                case nameof(CDN):
                                case nameof(CDNA):                                    
                                    if (_tempvar.CdnId > 0)
                                    {
                                        IsValid = true;
                                    }
                                    break;
                            }
                            if (IsValid)
                            {
                                dynamic _db = selectedRows[index];
                                DatabaseContext.Entry(_db).State = EntityState.Deleted;
                            }
                            if (_tempvar.Gstr6Id > 0)
                            {
                                _itmSource.Remove(_tempvar);
                            }
                            await Task.Delay(10);
                        }
                    }
                }

            }
            catch (Exception Ex) { Logger.Error(Ex); }
        }

        #endregion Button Events
    }
}
