/*
 * Runs auto set-off when its button is clicked: it rejects the "00" (All) month, may offer to turn
 * on Rule 86B, then picks one set-off routine from the ITC rule flag and the checked radio button.
 * Exceptions are logged.
 */
#region

using System;
using System.Windows;
using System.Windows.Controls;

using EvviTo.Core;

#endregion

namespace EvviTo.Controls.GSTR
{
    /// <summary>
    ///     Interaction logic for GSTR3BUpload.xaml
    /// </summary>
    public partial class GSTR3BUpload
    {
        #region Control Events
        private void btnAutoSetOffWithAPI_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (Month == "00")
                {
                    MessageBox.Show("Select the Return Month other than All");
                    return;
                }

                // The prompt is skipped if either Rule 86B flag is already set.
                if (!Rule86BNotApplicable && !ApplyNewITCRule86B)
                {
                    // A null DataSource makes the comparison false, so no prompt. The year is the
                    // first four characters of FY, e.g. "2021-22" gives 2021.
                    if (DataSource?.OutTaxableValue > 5000000 && Convert.ToInt32(FY.Substring(0, 4).ToString()) >= 2021)
                    {
                        if (MessageBox.Show(
                                @"Your Outward taxable supply other than exempt supply and zero - rated supply is more than 50 Lakh and you have not checked Apply Rule 86B. Do you want to Apply Rule 86B?",
                                "Auto Setoff", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
                        {

                            // Answering Yes sets both the checkbox and the flag.
                            chkRule86B.IsChecked = true;
                            ApplyNewITCRule86B = true;
                        }
                    }
                }

                if (ApplyNewITCRule == true)
                {
                    // A null radio button counts as unchecked. If none is checked, the Optimize
                    // routine runs.
                    if (radCgstFirst?.IsChecked ?? false)
                        AutoSetOffWithNewITCRuleCgstFirst();
                    else if (radSgstFirst?.IsChecked ?? false)
                        AutoSetOffWithNewITCRuleSgstFirst();
                    else if (radEqualProportion?.IsChecked ?? false)
                        AutoSetOffWithNewITCRuleEqualProportion();
                    else
                        AutoSetOffWithNewITCRuleOptimize();
                }
                else
                    AutoSetOffWithOldITCRule();
            }
            catch (Exception ex)
            {
                // Errors are only logged, so the user sees no message.
                Logger.Error(ex);
            }
        }

        #endregion
    }
}
