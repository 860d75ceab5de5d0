// The GSTR-1 error grid's double-click of another version of this screen, split from GSTR1Upload.FileReturn.cs: it opens
// an error detail window (Pages.GSTR1DetailData) from GSTRInvDetailView and DataSourceReturn, which exist nowhere in the
// project; kept out of the build (see README). The screen's handler is GSTR1Upload.ErrorGridDoubleTap.cs's sfError_CellDoubleTapped.
using EvviTo.Controls.Reconciliation;
using Syncfusion.UI.Xaml.Grid;
using Syncfusion.Linq;

namespace EvviTo.Controls.GSTR
{
    public partial class GSTR1Upload : ApiUCBase
    {
        /// <summary>
        /// Opens the error detail dialog only for the row types listed. Any other selected type is
        /// ignored.
        /// </summary>
        private async void sfError_CellDoubleTapped(object sender, Syncfusion.UI.Xaml.Grid.GridCellDoubleTappedEventArgs e)
        {
            if (GSTRInvDetailView.SelectedValue is not null)
            {
                if (GSTRInvDetailView.SelectedValue.GetType().Name == "B2BInv" || GSTRInvDetailView.SelectedValue.GetType().Name == "B2CSInv" || GSTRInvDetailView.SelectedValue.GetType().Name == "HsnSummary" || GSTRInvDetailView.SelectedValue.GetType().Name == "CreditDebitRegistredDealer" || GSTRInvDetailView.SelectedValue.GetType().Name == "HsnB2BSummaryDetail" || GSTRInvDetailView.SelectedValue.GetType().Name == "HsnB2CSummaryDetail")
                {
                    int rowNo = e.RowColumnIndex.RowIndex;
                    var windowPage = new Pages.GSTR1DetailData(this, GSTRInvDetailView.SelectedValue, "Error", rowNo, DataSourceReturn.gstr1.Instance);
                    windowPage.ShowDialog();
                }
            }
        }
    }
}
