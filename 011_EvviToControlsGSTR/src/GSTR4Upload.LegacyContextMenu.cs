// The GSTR-4 context menu's handlers of another version of this screen, split from GSTR4Upload.ControlsAndLayout.cs: OnDeleteClick
// and OnPreviewSheetClick read BALGSTN, ReturnEntity, RecordStatus, DBFunction, LoadMasters and ucm, which exist nowhere in
// the project (nor do the namespaces used below but System.Windows), and all six clash with the screen's own; kept out of
// the build (see README). The screen's handlers are GSTR4Upload.DeleteAndExport.cs's OnDeleteClick, OnPreviewSheetClick and
// OnExportToExcelClick, GSTR4Upload.GridEditAndSave.cs's OnExportToPDFClick, GSTR4Upload.MarkRecordUploaded.cs's OnMarkRecordUploadedClick and GSTR4Upload.UnmarkAndErrorImport.cs's OnUnmarkRecordUploadedClick.
namespace EvviTo.Controls.GSTR
{
    using System.Windows;
    using EvviTo.API.Objects;
    using Core.Common;
    using Core.Globals;
    using Core.Logger;
    using GUControls.Common;
    using LivePreview;

    public partial class GSTR4Upload : ApiUCBase
    {
        /// <summary>
        /// Context menu Delete
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">Arguments</param>
        private void OnDeleteClick(object sender, RoutedEventArgs e)
        {
            if (MessageBox.Show("Are you sure you want to delete?", "EvviTo", MessageBoxButton.YesNo) == MessageBoxResult.No)
            {
                return;
            }

            // Reloads the return before deleting, so a return removed or deactivated elsewhere is
            // never passed to RemoveReturn; the screen is refreshed instead.
            this.ReturnEntity = BALGSTN.GetReturn(this.ReturnEntity.UID);
            // A null or inactive return means the on-screen copy is stale, so the first tab is
            // selected and the masters are reloaded without deleting anything.
            if ((this.ReturnEntity == null) || (this.ReturnEntity.RecordStatus != RecordStatus.Active))
            {
                this.MainTab.SelectedIndex = 0;
                this.LoadMasters();
                // ucm is only refreshed on the stale path; after a successful delete only this
                // control's masters are reloaded.
                if (this.ucm != null)
                {
                    this.ucm.LoadMasters();
                }

                return;
            }

            // DBFunction runs the removal and shows the given message; the screen is reset only
            // when it reports success, so a failed delete leaves the return loaded.
            if (this.DBFunction(() => BALGSTN.RemoveReturn(this.ReturnEntity), "Data deleted successfully."))
            {
                this.MainTab.SelectedIndex = 0;
                // Clears the return before LoadMasters so nothing on the reset screen refers to
                // the deleted record.
                this.ReturnEntity = null;
                this.LoadMasters();
            }
        }
        private void OnPreviewSheetClick(object sender, RoutedEventArgs e)
        {
            // Assumes a month is selected and that its value parses as an integer; a null
            // selection or a non-numeric value throws here.
            var returnID = int.Parse(cboMonth.SelectedValue.ToString());
            var returnData = BALGSTN.GetReturns(returnID);
        }

        void OnExportToPDFClick(object sender, RoutedEventArgs e)
        {
        }

        void OnExportToExcelClick(object sender, RoutedEventArgs e)
        {
        }

        void OnMarkRecordUploadedClick(object sender, RoutedEventArgs e)
        {
        }

        void OnUnmarkRecordUploadedClick(object sender, RoutedEventArgs e)
        {
        }
    }
}
