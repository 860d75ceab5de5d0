/*
 * Lets the user pick a zipped error report, unpacks it into a Temp folder beside the application,
 * reads the first extracted file as JSON into a return-status model and hands it to
 * MarkErrorInDataSource. Any failure along the way is logged and not rethrown.
 */
using System;
using System.IO;
using System.Windows;
using Newtonsoft.Json;
using OpenFileDialog = System.Windows.Forms.OpenFileDialog;

namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// Interaction logic for GSTR1Upload.xaml
    /// </summary>
    public partial class GSTR1Upload : ApiUCBase
    {

        private void btnImportError_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                OpenFileDialog frmOpnfd = new OpenFileDialog();
                frmOpnfd.Filter = "Error Report File(*.zip) | *.zip";
                frmOpnfd.Title = "Select Error Report file ";
                if (frmOpnfd.ShowDialog() == System.Windows.Forms.DialogResult.Cancel)
                {
                    return; 
                }
                // Temp sits under the application base directory and is reused on every import.
                string strTempDir = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Temp");
                if(!Directory.Exists(strTempDir))
                {
                   Directory.CreateDirectory(strTempDir);
                }
                // Old files are removed first because ExtractToDirectory throws when an entry's
                // target file already exists; subfolders are not cleared.
                Array.ForEach(Directory.GetFiles(strTempDir), path => File.Delete(path));
                System.IO.Compression.ZipFile.ExtractToDirectory(frmOpnfd.FileName, strTempDir);
                string exFile = "";
                // Only the first file returned is used; if the archive had no top-level file,
                // exFile stays empty, ReadAllText throws and the catch below handles it.
                foreach (var file in Directory.GetFiles(strTempDir))
                {
                    exFile = file; 
                    break;
                }
                MessageBox.Show("This will extract the error file and mark the related entry in software for selected filing period in red color.");
                Core.Gstr1 gstr1Error = new Core.Gstr1()
                {
                    ClientId = TaxPayerID,
                    FilingPeriod = FilingPeriod,
                    FormName = "GSTR1",
                    ViewMode = "Error",
                    GSTIN = GSTIN
                };                                    
                var createError = JsonConvert.DeserializeObject<JsonModels.Gstr1ReturnStatusJson>(File.ReadAllText(exFile), API.APITools.jsonSettings3);
                MarkErrorInDataSource(createError);         
            }
            catch (Exception ex)
            {
                // Failures are only logged; the user gets no message.
                Logger.Error(ex);
            }
        }
    }
}
