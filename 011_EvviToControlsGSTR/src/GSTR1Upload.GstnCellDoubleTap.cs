/*
 * Handles a double-tap on a grid cell. It first applies authorization to the shared client from
 * the tapped record. Then, for the GSTN column only, it reads the cell's value by reflection,
 * formats it and shows it in a warning dialog.
 */
using GenerateUDIN;
using Microsoft.Win32;
using Newtonsoft.Json;
using Syncfusion.Data;
using Syncfusion.UI.Xaml.Grid;
using Syncfusion.Windows.Tools.Controls;
using System;
using System.Data;
using System.IO.Compression;
using System.Windows;
using System.Windows.Controls;
using EvviTo.ApiService;
using EvviTo.ApiService.Master;
using EvviTo.Controls.Common;
using EvviTo.Controls.Common.NewControl;
using EvviTo.JsonModels;
using static EvviTo.JsonModels.Gstr1Json;
using EvviTo.JsonModels.Gstr1Json.B2BDetail.Res;
using EvviTo.JsonModels.Gstr1Json.B2csDetail;
using EvviTo.JsonModels.Gstr1Json.B2CSxDetail;
using EvviTo.JsonModels.Gstr1Json.CDNDetail;
using EvviTo.JsonModels.Gstr1Json.CdnaDetail;
using static EvviTo.JsonModels.Gstr1Json.EcomaDetail;
using static EvviTo.JsonModels.Gstr1Json.EcomDetail;
using EvviTo.JsonModels.Gstr1Json.EcomDetail.response;
using EvviTo.JsonModels.Gstr1Json.ExpaDetail;
using EvviTo.JsonModels.Gstr1Json.ExpDetail;
using EvviTo.JsonModels.Gstr1Json.Hsn_b2bDetail;
using EvviTo.JsonModels.Gstr1Json.HSN_B2CDetail;
using EvviTo.JsonModels.LoginDetails;
using EvviTo.SharedModels;
using static EvviTo.Controls.GSTR.JsonHelper;
using static EvviTo.JsonModels.Gstr1Json.B2BDetail.Res.AtobDetail;
using static EvviTo.JsonModels.Gstr1Json.CDNDetail.CdnDetail;
using static EvviTo.JsonModels.Gstr1Json.hsn.Res.RHSN;
using static EvviTo.SharedModels.CommonEnum;

namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// Interaction logic for GSTR1Upload.xaml
    /// </summary>
    public partial class GSTR1Upload : ApiUCBase
    {

        private async void sampleDataGrid_CellDoubleTapped(object sender, Syncfusion.UI.Xaml.Grid.GridCellDoubleTappedEventArgs e)
        {
            try
            {
                // Runs before the column check, so every double-tap, on any column, sets
                // authorization from the tapped record.
                ApiServicesCall.SetAuthorization(client, e.Record);
                int maxCharactersPerLine = 25;
                if (e.Column.MappingName == dtcGSTN.MappingName)
                {
                    // The record property is looked up by the column's MappingName, so that name
                    // must match a property on the record type. A missing property or a null value
                    // throws here and ends in the catch block. The value 25 is passed as
                    // FormatTextToColumn's second argument.
                    string result = CommonHelper.FormatTextToColumn(e.Record.GetType().GetProperty(e.Column.MappingName).GetValue(e.Record, null).ToString(), maxCharactersPerLine);
                    CommonHelper.ShowCustomWarningDailog(result);
                    return;

                }
            }
            catch (Exception ex)
            {
                // Any exception is logged and shown with the tapped record attached, so the
                // handler does not rethrow.
                CommonHelper.SaveExceptionLogAndShowMessage(ex, "Validation while double click the grid cell", CommonEnum.LogType.Error, CommonEnum.RequestType.ApplicationException, null, null, null, e.Record);
            }
        }
    }
}
