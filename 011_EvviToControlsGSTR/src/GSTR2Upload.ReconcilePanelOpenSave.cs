/*
 * Opens and closes the reconciliation panel of the GSTR-2 upload control. LoadData refuses to open
 * it when the return status shows the return as filed or submitted; otherwise it animates the
 * panel in and awaits the mismatch review. SaveAction awaits the B2B save and then the CDN save,
 * and animates the panel out whether or not a save failed.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media.Animation;
using Microsoft.Win32;
using Newtonsoft.Json;
using Syncfusion.Data;
using Syncfusion.Licensing;
using Syncfusion.UI.Xaml.Grid;
using Syncfusion.XlsIO;
using EvviTo.Controls.Common;
using EvviTo.Core;
using static EvviTo.Core.Gstr1;
using static EvviTo.Core.Gstr2;
using static EvviTo.JsonModels.Gstr2Json;

namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// Interaction logic for   GSTR2Upload.xaml
    /// </summary>
    public partial class GSTR2Upload : ApiUCBase
    {
        async void LoadData()
        {
            try
            {
                // The null-conditional checks compare with true, so a null status passes and the
                // panel opens.
                if (ReturnStatus?.Contains("Return Filed") == true
                    || ReturnStatus?.Contains("Submitted") == true)
                {
                    MessageBox.Show("This action not allowed as your Return Status is " + ReturnStatus);
                    return;
                }

                (Resources["SlideLeftAnimation"] as Storyboard).Begin(GSTR2Main);
                (Resources["AppearAnimation"] as Storyboard).Begin(spReconcilation);

                // Errors from the review are only logged, not shown to the user.
                await ReveiwMismatches();
            }
            catch (Exception ec)
            {
                Logger.Error(ec);
            }
        }

        async void SaveAction()
        {
            MsgStatusBar.Text = "";
            try
            {
                // If the B2B save throws, the CDN save is skipped and the error text goes to the
                // status bar.
                await SaveB2BAction();
                await SaveCDNAction();
            }
            catch (Exception e1)
            {
                // The panel still closes after a failure, so the error is left visible in the
                // status bar.
                MsgStatusBar.Text = Logger.ErrorMsg(e1);
            }

            (Resources["SlideRightAnimation"] as Storyboard).Begin(GSTR2Main);
            (Resources["DisappearAnimation"] as Storyboard).Begin(spReconcilation);
        }
    }
}
