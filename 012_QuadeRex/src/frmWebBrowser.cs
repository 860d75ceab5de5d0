using System;
using System.Windows.Forms;

namespace QuadeRex
{
    /// <summary>
    /// Opens the GST portal page for the chosen task: strNewUser "NewUser" (new registration),
    /// "NewTaxPayerUser" (first login of a taxpayer), "NewGstPractionerUser" (new GST
    /// practitioner); left empty, the portal's login page for uploading the taxpayer's details.
    /// </summary>
    public partial class frmWebBrowser : Form
    {
        private readonly frmTaxPayerIndex taxPayerIndex;
        public string strNewUser = "";

        public frmWebBrowser(frmTaxPayerIndex parent)
        {
            InitializeComponent();
            taxPayerIndex = parent;
        }

        private string GetStartUrl()
        {
            switch (strNewUser)
            {
                case "NewUser":
                    return "https://reg.gst.gov.in/registration/";
                case "NewTaxPayerUser":
                    return "https://www.gst.gov.in/help/video/firstlogin";
                case "NewGstPractionerUser":
                    return "https://reg.gst.gov.in/registration/";
                default:
                    return "https://services.gst.gov.in/services/login";
            }
        }

        private void frmWebBrowser_Load(object sender, EventArgs e)
        {
            Text = "GST Portal - " + taxPayerIndex.txt_bd_TradeName.Text;
            webBrowser1.Navigate(GetStartUrl());
        }
    }
}
