/*
 * Deletes the user's selected rows from a grid after a Yes/No confirmation, leaving rows in "Auto
 * Filled Data" mode untouched. Each stored row is marked Deleted in one of two database contexts,
 * and every removed row is taken out of the grid's source.
 */
using Syncfusion.UI.Xaml.Grid;
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;

namespace EvviTo.Controls.GSTR
{
	public partial class GSTR4AAnnualReconciliation : ApiUCBase
	{
		private void OnDeleteClick(object sender, RoutedEventArgs e)
		{
			try
			{
				// The grid is found through the context menu's placement target, so the sender
				// must be a MenuItem inside a ContextMenu opened on an SfDataGrid.
				SfDataGrid dataGrid = (SfDataGrid)((ContextMenu)((MenuItem)sender).Parent).PlacementTarget;
				dynamic itemsSource = dataGrid.ItemsSource;
				List<object> list = new List<object>();
				if (MessageBox.Show("Do you want to Delete Selected Rows?", "GalreRen GST - Delete Row", MessageBoxButton.YesNo, MessageBoxImage.Question) != MessageBoxResult.Yes)
				{
					return;
				}
				for (int i = 0; i < Enumerable.Count<object>(dataGrid.SelectedItems); i++)
				{
					dynamic selectedItem = dataGrid.SelectedItems[i];
					if (selectedItem.ViewMode != "Auto Filled Data")
					{
						list.Add(selectedItem);
					}
				}
				// The selection is read in full before any row is removed from the source.
				foreach (dynamic item in list)
				{
					// Rows with Id zero or below have no stored entry and are only removed from
					// the grid.
					if (item.Id > 0)
					{
						if (item.ViewMode == "Purchase Register Data")
						{
							DatabaseContextSavedData.Entry(item).State = EntityState.Deleted;
						}
						else
						{
							DatabaseContextAutoFill.Entry(item).State = EntityState.Deleted;
						}
					}
					itemsSource.Remove(item);
				}
			}
			catch (Exception exception)
			{
				// Any failure, including a failed cast, is logged and not rethrown.
				Logger.Error(exception);
			}
		}
	}
}
