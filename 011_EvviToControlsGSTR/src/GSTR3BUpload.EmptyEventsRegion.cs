namespace EvviTo.Controls.GSTR
{
    using System.Windows;
    using System.Windows.Controls;


    using System.Windows.Forms;

    using Newtonsoft.Json.Linq;

    using Newtonsoft.Json;
	

    using static EvviTo.Core.GSTR3B;
    using static EvviTo.Core.GSTR3B.Gstr3BAutoPopulationDtls;

    using Application = System.Windows.Application;
    using MessageBox = System.Windows.MessageBox;

    /// <summary>
    /// Interaction logic for GSTR3BUpload.xaml
    /// </summary>
    public partial class GSTR3BUpload : ApiUCBase
	{

        #region Events
        #endregion Events



    }
}
