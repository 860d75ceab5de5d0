namespace EvviTo.Controls.GSTR
{
    using System.Windows;
    using System.Windows.Controls;


    using System.Windows.Forms;

    using Newtonsoft.Json.Linq;

    using Newtonsoft.Json;
	

    using EvviTo.Core.GSTR3B.GSTR3BUploadJson;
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


        /// <summary>
        /// Creates the upload screen. The base ApiUCBase is constructed first, before the XAML
        /// content exists.
        /// </summary>
        public GSTR3BUpload()
        {
            // Loads the XAML layout; named controls stay null until this call returns, so any
            // setup that touches them must come after it.
            this.InitializeComponent();
        }
        #endregion Events



    }
}
