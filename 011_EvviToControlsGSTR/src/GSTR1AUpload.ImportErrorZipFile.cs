/*
 * Imports a zipped error report the user picks and flags the matching entries in the software. The
 * zip is unpacked into a Temp folder under the application directory, the first file found there
 * is read as return-status JSON, and the result is handed to MarkErrorInDataSource.
 */
using Newtonsoft.Json;
using Syncfusion.Data.Extensions;
using Syncfusion.XlsIO;
using System;
using System.IO;
using System.Windows;
using System.Windows.Markup;
using System.Windows.Threading;
using EvviTo.Controls;
using EvviTo.Core;
using EvviTo.JsonModels;

namespace EvviTo.Controls.GSTR
{
    public partial class GSTR1AUpload : ApiUCBase
    {
        private void btnImportError_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                System.Windows.Forms.OpenFileDialog objOpenFile = new System.Windows.Forms.OpenFileDialog();
                objOpenFile.Filter = "Error Report File(*.zip) | *.zip";
                objOpenFile.Title = "Select Error Report file ";
                // Cancelling returns before the Temp folder is touched.
                if (objOpenFile.ShowDialog() == System.Windows.Forms.DialogResult.Cancel) { return; }
                // "Temp" is resolved against the application's base directory, so an open-file
                // dialog changing the current working directory does not move it.
                string strTempDir = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Temp");
                if (!Directory.Exists(strTempDir))
                {
                    Directory.CreateDirectory(strTempDir);
                }
                // Top-level files from an earlier import are deleted so that extraction does not
                // fail on existing names and the first file picked comes from this zip.
                Array.ForEach(Directory.GetFiles(strTempDir), path => File.Delete(path));
                System.IO.Compression.ZipFile.ExtractToDirectory(objOpenFile.FileName, strTempDir);
                string strfile = "";
                // Only the first file returned is used; if there is none, strfile stays empty and
                // reading it throws.
                var strFldr = Directory.GetFiles(strTempDir);
                foreach (string fle in strFldr)
                {
                    strfile = fle;
                    break;
                }
                MessageBox.Show("This will extract the error file and mark the related entry in software for selected filing period in red color.");
                Gstr1 GSTModal = new Gstr1();
                GSTModal.ClientId = TaxPayerID;
                GSTModal.FilingPeriod = FilingPeriod;
                GSTModal.ViewMode = "Error";
                GSTModal.GSTIN = GSTIN;
                var objUploadData = JsonConvert.DeserializeObject<Gstr1AReturnStatusJson>(File.ReadAllText(strfile), API.APITools.jsonSettings);

                MarkErrorInDataSource(objUploadData);
            }
            catch (Exception ex)
            {
                // Any failure, including a bad zip or unreadable JSON, is only logged, and the
                // user sees no message.
                Logger.Error(ex);
            }
        }
    }
}
