/*
 * Before a grid cell enters edit mode, this cancels the edit so that a row's IGST and CGST/SGST
 * values stay mutually exclusive. On the add-new row it also honours the column's AllowEditing
 * flag.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms;
using EvviTo.Controls.GSTR;
using Syncfusion.XlsIO;
using Syncfusion.UI.Xaml.Grid;
using Syncfusion.Windows.Tools.Controls;
using Syncfusion.UI.Xaml.Grid.Converter;
using Syncfusion.Data;

namespace EvviTo.Controls.GSTR
{
	public partial class GSTR2Upload : ApiUCBase
	{
		public void CurrentCellBeginEditEvent(object sender, CurrentCellBeginEditEventArgs args)
		{
			var dataGrid = args.OriginalSender as SfDataGrid;
			// Later checks only set Cancel to true, so this result is never undone.
			if (dataGrid.IsAddNewIndex(args.RowColumnIndex.RowIndex))
				args.Cancel = !(args.Column as GridColumnBase).AllowEditing;
			dynamic currentItem = dataGrid.CurrentItem;
			// With no current item, only the add-new check applies.
			if (currentItem == null)
				return;

			// Rows are matched by runtime type name, and their amounts are read through dynamic
			// binding.
			if ((dataGrid.CurrentItem.GetType().Name == "B2BInv" || dataGrid.CurrentItem.GetType().Name == "B2BAInv"
					|| dataGrid.CurrentItem.GetType().Name == "B2BUr" || dataGrid.CurrentItem.GetType().Name == "CDNur"
					|| dataGrid.CurrentItem.GetType().Name == "CreditDebit" || dataGrid.CurrentItem.GetType().Name == "IsdDtls"
					|| dataGrid.CurrentItem.GetType().Name == "EcomDetails" || dataGrid.CurrentItem.GetType().Name == "EcomaDetails")
				)
			{
				if (dataGrid.CurrentColumn.MappingName == "IGSTAmt")
				{
					// A null amount counts as zero. For example, CGSTAmt 50 blocks editing
					// IGSTAmt, while 0 or null leaves it editable.
					if ((currentItem?.CGSTAmt ?? 0) > 0 || (currentItem?.SGSTAmt ?? 0) > 0)
						args.Cancel = true;
				}
				else if (dataGrid.CurrentColumn.MappingName == "CGSTAmt" || dataGrid.CurrentColumn.MappingName == "SGSTAmt")
				{
					if ((currentItem?.IGSTAmt ?? 0) > 0)
						args.Cancel = true;
				}
				// The ITC totals follow the same rule, independently of the amount columns.
				if (dataGrid.CurrentColumn.MappingName == "TotalITCAvailableIGST")
				{
					if ((currentItem?.TotalITCAvailableCGST ?? 0) > 0 || (currentItem?.TotalITCAvailableSGST ?? 0) > 0)
						args.Cancel = true;
				}
				else if (dataGrid.CurrentColumn.MappingName == "TotalITCAvailableCGST" || dataGrid.CurrentColumn.MappingName == "TotalITCAvailableSGST")
				{
					if ((currentItem?.TotalITCAvailableIGST ?? 0) > 0)
						args.Cancel = true;
				}
			}
		}
	}
}
