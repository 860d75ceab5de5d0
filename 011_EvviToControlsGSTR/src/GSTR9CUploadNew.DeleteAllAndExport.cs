/*
 * Handles the context-menu and keyboard actions of the GSTR9C schedule grids: clearing a whole
 * schedule, print preview, Excel and PDF export, adding blank rows before a paste, and blanking a
 * cell with Delete. The menu handlers find their SfDataGrid through the MenuItem's parent
 * ContextMenu and its PlacementTarget, so they work only when raised from a menu opened on a grid.
 * Deletion only marks entities as Deleted in the shared DatabaseContext change tracker; nothing
 * here saves those changes. Every handler catches its own exceptions and passes them to Logger
 * instead of letting them reach the UI.
 */
using GenerateUDIN;
using Microsoft.Win32;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Entity;
using System.IO.Compression;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Markup;
using System.Xml.Serialization;
using Syncfusion.Data;
using Syncfusion.Data.Extensions;
using Syncfusion.Pdf.Graphics;
using Syncfusion.UI.Xaml.Grid;
using Syncfusion.UI.Xaml.Grid.Converter;
using Syncfusion.XlsIO;
using EvviTo.Controls.Common;
using EvviTo.Controls.GSTR.Tools;
using EvviTo.Core;
using static EvviTo.Core.Gstr9C;

namespace EvviTo.Controls.GSTR
{
	/// <summary>
	/// Interaction logic for GSTR9CUploadNew.xaml
	/// </summary>
	public partial class GSTR9CUploadNew : ApiUCBase
	{
		/// <summary>
		/// Clears every stored row of the schedule behind the grid, not just the selected rows; the
		/// selection is used only to tell which schedule the grid shows.
		/// </summary>
		private async void OnDeleteAllRowsClick(object sender, RoutedEventArgs e)
		{
			try
			{
				// Filed or submitted returns are locked, so the check runs before anything else; a
				// null status passes through as not locked.
				if ((this.ReturnStatus?.Contains("Return Filed") ?? false) || (this.ReturnStatus?.Contains("Submitted") ?? false))
				{
					MessageBox.Show("This Action not allowed as your Return Status is '" + this.ReturnStatus + "'");
					return;
				}

				// If the sender is not a MenuItem or the menu was not opened on an SfDataGrid, a
				// NullReferenceException follows and is only logged.
				ContextMenu contextMenu = (sender as MenuItem).Parent as ContextMenu;
				SfDataGrid sfGrid = contextMenu.PlacementTarget as SfDataGrid;
				// Baseline taken before anything is staged, so deletions already pending in the
				// context from earlier actions do not count toward the success message below.
				int deletedBefore = DatabaseContext.ChangeTracker.Entries().Count(x => x.State == EntityState.Deleted);
				if (MessageBox.Show("Do you want to delete All Rows (Records) for selected schedule?",
					"EvviTo - Delete Rows",
					MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
				{
					#region 
					// In cell selection mode SelectedItems is not used, so the rows are gathered
					// from the selected cells instead.
					if (sfGrid.SelectionUnit == GridSelectionUnit.Cell)
					{
						List<GridCellInfo> selectedCells = sfGrid.GetSelectedCells();
						List<object> lRowsSelected = new List<object>();
						foreach (GridCellInfo cellInfo in selectedCells)
						{
							lRowsSelected.Add(cellInfo.RowData);
						}

						// Several selected cells in one row share the same RowData, so Distinct
						// collapses them to one object per row; only the first row's type matters
						// afterward.
						List<object> lsingle = lRowsSelected.Distinct().ToList();
						if (lsingle != null && lsingle.Count() > 0)
						{
							// The schedule is matched on the short type name, so the case labels
							// must stay nameof the row classes; a row type not listed here falls
							// through and nothing is staged, so no success message shows.
							String sType = lsingle[0].GetType().Name;
							switch (sType)
							{
								case nameof(Table6ReasonsForReconcile):
									{
										// Only rows with Id greater than zero are staged; for Ids
										// 3, 7 and 0, rows 3 and 7 are marked Deleted and row 0 is
										// left as it is.
										List<Table6ReasonsForReconcile> itemToDeleteminus = DataSource.Table6_ReasonsForReconciled.Where(x => x.Id > 0).ToList();
										if (itemToDeleteminus != null)
										{
											// Removing from the local list ends the loop; the
											// schedule's own collection in DataSource is not
											// changed by this loop.
											while (itemToDeleteminus.Count() > 0)
											{
												DatabaseContext.Entry(itemToDeleteminus[0]).State = EntityState.Deleted;
												itemToDeleteminus.Remove(itemToDeleteminus[0]);
											}
										}
									}
									break;
								case nameof(Table8ReasonsForReconcile):
									{
										List<Table8ReasonsForReconcile> itemToDeleteminus = DataSource.Table8_ReasonsForReconciled.Where(x => x.Id > 0).ToList();
										if (itemToDeleteminus != null)
										{
											while (itemToDeleteminus.Count() > 0)
											{
												DatabaseContext.Entry(itemToDeleteminus[0]).State = EntityState.Deleted;
												itemToDeleteminus.Remove(itemToDeleteminus[0]);
											}
										}
									}
									break;
								case nameof(Table10ReasonsForReconcile):
									{
										List<Table10ReasonsForReconcile> itemToDeleteminus = DataSource.Table10_ReasonsForReconciled.Where(x => x.Id > 0).ToList();
										if (itemToDeleteminus != null)
										{
											while (itemToDeleteminus.Count() > 0)
											{
												DatabaseContext.Entry(itemToDeleteminus[0]).State = EntityState.Deleted;
												itemToDeleteminus.Remove(itemToDeleteminus[0]);
											}
										}
									}
									break;
								case nameof(Table13ReasonsForReconcile):
									{
										List<Table13ReasonsForReconcile> itemToDeleteminus = DataSource.Table13_ReasonsForReconciled.Where(x => x.Id > 0).ToList();
										if (itemToDeleteminus != null)
										{
											while (itemToDeleteminus.Count() > 0)
											{
												DatabaseContext.Entry(itemToDeleteminus[0]).State = EntityState.Deleted;
												itemToDeleteminus.Remove(itemToDeleteminus[0]);
											}
										}
									}
									break;
								case nameof(Table15ReasonsForReconcile):
									{
										List<Table15ReasonsForReconcile> itemToDeleteminus = DataSource.Table15_ReasonsForReconciled.Where(x => x.Id > 0).ToList();
										if (itemToDeleteminus != null)
										{
											while (itemToDeleteminus.Count() > 0)
											{
												DatabaseContext.Entry(itemToDeleteminus[0]).State = EntityState.Deleted;
												itemToDeleteminus.Remove(itemToDeleteminus[0]);
											}
										}
									}
									break;
								case nameof(DocumentUpload):
									{
										List<DocumentUpload> itemToDeleteminus = DataSource.DocumentUploadDetails.Where(x => x.Id > 0).ToList();
										if (itemToDeleteminus != null)
										{
											while (itemToDeleteminus.Count() > 0)
											{
												DatabaseContext.Entry(itemToDeleteminus[0]).State = EntityState.Deleted;
												itemToDeleteminus.Remove(itemToDeleteminus[0]);
											}
										}
									}
									break;
							}
							// Awaiting this short delay returns control to the dispatcher once
							// before the deleted-entry count is taken again.
							await Task.Delay(10);
						}
					}
					else if (sfGrid.SelectedItems.Count() > 0)
					{
						#region 
						// Row selection mode: the schedule is chosen from the first selected
						// item's type; with nothing selected this branch is skipped and no message
						// shows.
						String sType = sfGrid.SelectedItems[0].GetType().Name;
						switch (sType)
						{
							case nameof(Table6ReasonsForReconcile):
								{
									List<Table6ReasonsForReconcile> itemToDeleteminus = DataSource.Table6_ReasonsForReconciled.Where(x => x.Id > 0).ToList();
									if (itemToDeleteminus != null)
									{
										while (itemToDeleteminus.Count() > 0)
										{
											DatabaseContext.Entry(itemToDeleteminus[0]).State = EntityState.Deleted;
											itemToDeleteminus.Remove(itemToDeleteminus[0]);
										}
									}
								}
								break;
							case nameof(Table8ReasonsForReconcile):
								{
									List<Table8ReasonsForReconcile> itemToDeleteminus = DataSource.Table8_ReasonsForReconciled.Where(x => x.Id > 0).ToList();
									if (itemToDeleteminus != null)
									{
										while (itemToDeleteminus.Count() > 0)
										{
											DatabaseContext.Entry(itemToDeleteminus[0]).State = EntityState.Deleted;
											itemToDeleteminus.Remove(itemToDeleteminus[0]);
										}
									}
								}
								break;
							case nameof(Table10ReasonsForReconcile):
								{
									List<Table10ReasonsForReconcile> itemToDeleteminus = DataSource.Table10_ReasonsForReconciled.Where(x => x.Id > 0).ToList();
									if (itemToDeleteminus != null)
									{
										while (itemToDeleteminus.Count() > 0)
										{
											DatabaseContext.Entry(itemToDeleteminus[0]).State = EntityState.Deleted;
											itemToDeleteminus.Remove(itemToDeleteminus[0]);
										}
									}
								}
								break;
							case nameof(Table13ReasonsForReconcile):
								{
									List<Table13ReasonsForReconcile> itemToDeleteminus = DataSource.Table13_ReasonsForReconciled.Where(x => x.Id > 0).ToList();
									if (itemToDeleteminus != null)
									{
										while (itemToDeleteminus.Count() > 0)
										{
											DatabaseContext.Entry(itemToDeleteminus[0]).State = EntityState.Deleted;
											itemToDeleteminus.Remove(itemToDeleteminus[0]);
										}
									}
								}
								break;
							case nameof(Table15ReasonsForReconcile):
								{
									List<Table15ReasonsForReconcile> itemToDeleteminus = DataSource.Table15_ReasonsForReconciled.Where(x => x.Id > 0).ToList();
									if (itemToDeleteminus != null)
									{
										while (itemToDeleteminus.Count() > 0)
										{
											DatabaseContext.Entry(itemToDeleteminus[0]).State = EntityState.Deleted;
											itemToDeleteminus.Remove(itemToDeleteminus[0]);
										}
									}
								}
								break;
							case nameof(DocumentUpload):
								{
									List<DocumentUpload> itemToDeleteminus = DataSource.DocumentUploadDetails.Where(x => x.Id > 0).ToList();
									if (itemToDeleteminus != null)
									{
										while (itemToDeleteminus.Count() > 0)
										{
											DatabaseContext.Entry(itemToDeleteminus[0]).State = EntityState.Deleted;
											itemToDeleteminus.Remove(itemToDeleteminus[0]);
										}
									}
								}
								break;
						}
						#endregion
						await Task.Delay(10);
					}
					#endregion
					// The message depends on the tracker count going up; with 2 deletions pending
					// before and 5 after, it shows, but if the schedule held no rows with positive
					// Ids the count stays at 2 and it stays silent.
					if (DatabaseContext.ChangeTracker.Entries().Count(x => x.State == EntityState.Deleted) > deletedBefore)
						MessageBox.Show("All Rows Deleted Successfully.");
				}
			}
			catch (Exception ex)
			{
				Logger.Error(ex);
			}
		}

		/// <summary>
		/// Prepares the grid behind the context menu for printing and opens its preview; the
		/// settings are written to the grid's own PrintSettings, so they are still in place for any
		/// later print from that grid.
		/// </summary>
		public void OnPreviewSheetClick(Object sender, RoutedEventArgs e)
		{
			try
			{
				ContextMenu contextMenu = (sender as MenuItem).Parent as ContextMenu;
				SfDataGrid gridToPreview = contextMenu.PlacementTarget as SfDataGrid;
				gridToPreview.PrintSettings.AllowColumnWidthFitToPrintPage = true;
				gridToPreview.PrintSettings.AllowPrintByDrawing = true;
				gridToPreview.PrintSettings.AllowPrintStyles = true;
				gridToPreview.PrintSettings.CanPrintStackedHeaders = true;
				gridToPreview.PrintSettings.PrintPageOrientation = PrintOrientation.Landscape;
				// Fitting all columns on one page shrinks wide schedules instead of splitting them
				// across pages; landscape orientation gives them more width first.
				gridToPreview.PrintSettings.PrintScaleOption = PrintScaleOptions.FitAllColumnsonOnePage;
				gridToPreview.PrintSettings.PrintPageFooterHeight = 0.5;
				gridToPreview.PrintSettings.PrintPageMargin = new Thickness(0.25);
				gridToPreview.PrintSettings.PrintPageHeaderHeight = 30;
				gridToPreview.ShowPrintPreview();
			}
			catch (Exception ex)
			{
				// Unlike the other handlers, failures here are reported through DBError along with
				// ProgressPanel.
				Logger.DBError(ex, ProgressPanel);
			}
		}

		private void OnExportToExcelClick(object sender, RoutedEventArgs e)
		{
			try
			{
				// All of the work, including finding the grid from the sender, is done in
				// SharedMethod.
				SharedMethod.ExportToExcel(sender, e);
			}
			catch (Exception ex)
			{
				Logger.Error(ex);
			}
		}

		private void OnExportToPDFClick(object sender, RoutedEventArgs e)
		{
			try
			{
				SharedMethod.ExportToPDF(sender, e);
			}
			catch (Exception ex)
			{
				Logger.Error(ex);
			}
		}

		/// <summary>
		/// Adds one blank row per clipboard line so the pasted data has rows to fill; splitting
		/// "a\r\nb\r\n" on "\n" gives three pieces, so two rows are added, while "a\nb" with no
		/// trailing newline adds only one.
		/// </summary>
		private void SfGrid_GridPasteContent(Object sender, Syncfusion.UI.Xaml.Grid.GridCopyPasteEventArgs e)
		{
			try
			{
				//Get no of lines to add inside grid
				dynamic distinctLines = Regex.Split(Clipboard.GetText(), "\n").Count() - 1;

				SfDataGrid sfGrid = sender as SfDataGrid;
				dynamic list = sfGrid.ItemsSource;
				// With no current item, GetType throws on null, no rows are added, and the error
				// is only logged.
				var itemtype = sfGrid.CurrentItem.GetType();
				for (int i = 0; i < distinctLines; i++)
				{
					// The new row uses the current item's type, so that type needs a parameterless
					// constructor Activator can call.
					dynamic emptyItem = Activator.CreateInstance(itemtype);
					// Binding is dynamic, so a row type without a Gstr9CId member throws at run
					// time and is caught below; the new row is tied to this return's Gstr9CID
					// before it joins the list.
					emptyItem.Gstr9CId = Gstr9CID;
					// The rows are appended at the end of ItemsSource, whatever position the paste
					// targets.
					list.Add(emptyItem);
				}
			}
			catch (Exception ex)
			{
				Logger.Error(ex);
			}
		}

		private void GridKeyDownEvent(object sender, KeyEventArgs e)
		{
			try
			{
				// Only the Delete key is handled; other keys pass through unchanged.
				if (e.Key == Key.Delete)
				{
					var Sender = sender as SfDataGrid;
					// The row is the grid's current item, the row of the current cell, so
					// grouping, filtering and selection do not change which record is cleared.
					var rowData = Sender.CurrentItem;
					// The value is read through the view's property accessor using the column's
					// MappingName, so nested or mapped properties resolve the same way the grid
					// shows them.
					var value = Sender.View.GetPropertyAccessProvider().GetValue(rowData, Sender.CurrentColumn.MappingName);
					// A cell that is already null is left alone, so pressing Delete on an empty
					// cell writes nothing.
					if (value != null)
					{
						string mappingName = Sender.CurrentColumn.MappingName;
						// Writes null into the bound property of the row object itself; with no
						// current column, the MappingName lookup throws and the error is logged.
						Sender.View.GetItemProperties().SetValue(rowData, null, mappingName);
					}
				}
			}
			catch (Exception ex)
			{
				Logger.Error(ex);
			}
		}
	}
}
