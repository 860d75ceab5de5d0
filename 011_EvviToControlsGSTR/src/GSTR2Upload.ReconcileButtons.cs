/*
 * Handles the GSTR2 upload control's list and button events: reconciling against a saved purchase
 * register, accepting reconciliation, and check-list items that check or uncheck their whole list.
 * Both async handlers clear the progress panel's last-action texts first, set InProgress around
 * the work, and raise events around saves and on completion.
 */
using System;
using System.Data;
using System.Data.Entity;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using Syncfusion.UI.Xaml.Grid;
using Syncfusion.Windows.Tools.Controls;

namespace EvviTo.Controls.GSTR
{
	public partial class GSTR2Upload : ApiUCBase
	{
		private void btnValidate_Click(object sender, RoutedEventArgs e)
		{
		}

		private void CheckListBoxItem_Selected(object sender, RoutedEventArgs e)
		{
			try
			{
				var item = sender as CheckListBoxItem;
				var parent = item.Parent as CheckListBox;
				// When a wired item becomes selected, every item in its parent list whose content
				// isn't "Select All" is selected too; the next handler does the reverse on
				// unselect.
				if (item.IsSelected == true)
				{
					foreach (CheckListBoxItem childItem in parent.Items)
					{
						if (childItem.Content.ToString() != "Select All")
						{
							childItem.IsSelected = true;
						}
					}
				}
			}
			catch (Exception ex)
			{
				Logger.DBError(ex, ProgressPanel);
			}
		}

		private void CheckListBoxItem_Unselected(object sender, RoutedEventArgs e)
		{
			try
			{
				var item = sender as CheckListBoxItem;
				var parent = item.Parent as CheckListBox;
				if (item.IsSelected == false)
				{
					foreach (CheckListBoxItem childItem in parent.Items)
					{
						if (childItem.Content.ToString() != "Select All")
						{
							childItem.IsSelected = false;
						}
					}
				}
			}
			catch (Exception ex)
			{
				Logger.DBError(ex, ProgressPanel);
			}
		}

		private async void btnReconcileData_Click(object sender, RoutedEventArgs e)
		{
			ProgressPanel.apiLastAction = "";
			ProgressPanel.dbLastAction = "";
			try
			{
				// Filed or submitted returns block reconciliation; a null ReturnStatus falls
				// through via ?? false and is allowed.
				if ((ReturnStatus?.Contains("Return Filed") ?? false) || (ReturnStatus?.Contains("Submitted") ?? false))
				{
					MessageBox.Show("This action not allowed as your Return Status is " + (ReturnStatus ?? ""));
					return;
				}
				ProgressPanel.apiLastAction = "";
				InProgress = true;
				StartingReconciliation?.Invoke(this, null);
				// Takes the first "Saved Data" record for this taxpayer and filing period as the
				// purchase register; if none exists, reconciliation is skipped but completion is
				// still reported below.
				var Data = await DatabaseContext.dbGstr2.Where(s => s.ClientId == TaxPayerID && s.FilingPeriod == FilingPeriod && s.ViewMode == "Saved Data").FirstOrDefaultAsync();
				DataSourcePurchaseRegister = Data;
				if (DataSourcePurchaseRegister != null)
				{
					// Current data is saved, reconciled against the purchase register, then saved
					// again so the reconciled result is stored.
					await SaveGSTR2Data();
					await ReconcileWithPurchaseRegister(DataSourcePurchaseRegister, DataSource);
					await SaveGSTR2Data();
				}
				InProgress = false;
				ProgressPanel.apiLastAction = "Reconcilation Completed";
				ReconciliationCompleted?.Invoke(this, new EventArgs());
			}
			catch (Exception ex)
			{
				// If an exception occurs, InProgress is cleared, the user is told, and no completion event is raised.
				Logger.Error(ex);
				InProgress = false;
				MessageBox.Show("Reconciliation could not be completed: " + ex.Message);
			}
		}

		private async void btnAcceptReconcilation_Click(object sender, RoutedEventArgs e)
		{
			ProgressPanel.apiLastAction = "";
			ProgressPanel.dbLastAction = "";
			try
			{
				// Pending form edits are saved first, wrapped in the save events, before
				// acceptance runs.
				if (IsFormDataChanged)
				{
					SaveDataBegin?.Invoke(this, null);
					await SaveGSTR2Data();
					SaveDataCompleted?.Invoke(this, null);
				}
				ProgressPanel.apiLastAction = "";
				InProgress = true;
				await AcceptReconciliationData();
				InProgress = false;
				ProgressPanel.apiLastAction = "Accept Reconciliation Completed";
				AcceptReconciliationCompleted?.Invoke(this, new EventArgs());
				// The accepted result is saved afterwards with the same begin and completed event
				// pair.
				SaveDataBegin?.Invoke(this, null);
				await SaveGSTR2Data();
				SaveDataCompleted?.Invoke(this, null);
			}
			catch (Exception ex)
			{
				Logger.Error(ex);
				InProgress = false;
				MessageBox.Show("Accept Reconciliation could not be completed: " + ex.Message);
			}
		}
	}
}
