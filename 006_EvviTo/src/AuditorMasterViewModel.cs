/*
 * Loads every auditor record into an observable list for a grid, writes a row back when the grid
 * validates it, and deletes the rows chosen through a grid context menu. Each operation opens its
 * own short-lived MainContext, so entities move between contexts and their state is set by hand
 * before saving. Load and save failures appear in MsgStatusBar, while delete failures only go to
 * the log.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Syncfusion.UI.Xaml.Grid;
using EvviTo.Controls;
using static EvviTo.Core.SharedModel;

namespace EvviTo
{
	internal class AuditorMasterViewModel : Workspace, INotifyPropertyChanged
	{
		private static NLogLogger Logger = new NLogLogger(typeof(AuditorMasterViewModel));

		private ObservableCollection<AuditorDetails> _AuditorMasterList;
		public ObservableCollection<AuditorDetails> AuditorMasterList
		{
			get { return _AuditorMasterList; }
			set
			{
				if (Equals(_AuditorMasterList, value)) return;
				_AuditorMasterList = value;
				RaisePropertyChanged("AuditorMasterList");
			}
		}

		private string _MsgStatusBar;
		public string MsgStatusBar
		{
			get { return _MsgStatusBar; }
			set
			{
				if (string.Equals(_MsgStatusBar, value, StringComparison.Ordinal)) return;
				_MsgStatusBar = value;
				RaisePropertyChanged("MsgStatusBar");
			}
		}

		public AuditorMasterViewModel()
		{
			try
			{
				MsgStatusBar = "";
				Logger.Debug("Entered Constructor");
				using (var db = new MainContext())
				{
					// ToList materialises the whole table before the context is disposed at the
					// end of the using block, so the grid binds to plain in-memory objects.
					AuditorMasterList = new ObservableCollection<AuditorDetails>(db.dbAuditorMaster.ToList());
					if (AuditorMasterList == null)
						AuditorMasterList = new ObservableCollection<AuditorDetails>();
				}
				Logger.Debug("Exited Constructor");
				Header = "Auditor Master";
			}
			catch (Exception ex)
			{
				// The text returned by Logger.ErrorMsg goes to the status bar; a load failure
				// leaves AuditorMasterList null and Header unset.
				MsgStatusBar = Logger.ErrorMsg(ex);
			}
		}

		public async void SaveAuditorMaster(object sender, RowValidatingEventArgs args)
		{
			try
			{
				MsgStatusBar = "";
				Logger.Debug("Entered SaveAuditorMaster");
				using (var db = new MainContext())
				{
					var record = args.RowData as AuditorDetails;
					// An Id of 0 marks a row the grid has just added; any other Id is attached to
					// this new context as Modified, so every column is written back.
					if (record.Id == 0)
					{
						db.dbAuditorMaster.Add(record);
						db.Entry(record).State = System.Data.Entity.EntityState.Added;
						await db.SaveChangesAsync();
					}
					else
					{
						db.Entry(record).State = System.Data.Entity.EntityState.Modified;
						await db.SaveChangesAsync();
					}
					MsgStatusBar = "Data Saved Successfully";
				}
				Logger.Debug("Exited SaveAuditorMaster");
			}
			catch (Exception ex)
			{
				MsgStatusBar = Logger.ErrorMsg(ex);
			}
		}

		public async void OnDeleteClick(object sender, RoutedEventArgs e)
		{
			try
			{
				var menuitem = sender as MenuItem;
				var contmenu = menuitem.Parent as ContextMenu;
				var item = contmenu.PlacementTarget as SfDataGrid;
				var itmSource = item.ItemsSource as dynamic; ;
				// In cell selection mode several selected cells can belong to one row, so row
				// objects are collected and de-duplicated; for example, three cells across two
				// rows give two deletes.
				if (item.SelectionUnit == GridSelectionUnit.Cell)
				{
					List<GridCellInfo> ga = item.GetSelectedCells();
					List<Object> gs = new List<object>();
					foreach (GridCellInfo so in ga)
						gs.Add(so.RowData);
					var distinctRows = gs.Distinct().ToList();
					if (distinctRows != null && distinctRows.Count > 0)
					{
						foreach (var RowItem in distinctRows)
						{
							using (var db = new MainContext())
							{
								// Each row is deleted and saved in its own context before it
								// leaves the ItemsSource, so a failed save stops the loop and
								// leaves that row and later ones in the grid.
								db.Entry(RowItem).State = System.Data.Entity.EntityState.Deleted;
								await db.SaveChangesAsync();
								itmSource.Remove(RowItem as dynamic);
							}
						}
					}
				}
				else
				{
					var selectedRows = item.SelectedItems.ToList();
					foreach (var RowItem in selectedRows)
					{
						using (var db = new MainContext())
						{
							db.Entry(RowItem).State = System.Data.Entity.EntityState.Deleted;
							await db.SaveChangesAsync();
							itmSource.Remove(RowItem as dynamic);
						}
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
