/*
 * Produces the GSTR-9C certificate as a Word or PDF file and runs the generate-hash and
 * import-signed-hash steps for the auditor's signature. PreviewPrintGstr9cCertificate reads the
 * first generated certificate entry from DataSource: Part B1 when IsAuditor is "Y", Part B2 when
 * it is "N". It builds the certificate text, fills bookmarks in a Word template, and then either
 * saves a .docx or converts to PDF, opens it and offers to send it by WhatsApp.
 * btnGenerateHashFile_Click stores a server hash in DataSource.AuditedSignature with a "Hash:"
 * prefix. btnImportSignedHash_Click requires that prefix, so it must run after generation. It then
 * swaps the prefixed hash for the signature line from the signed file.
 */
using GenerateUDIN;
using Newtonsoft.Json;
using Syncfusion.DocIO;
using Syncfusion.DocIO.DLS;
using Syncfusion.DocToPDFConverter;
using Syncfusion.Pdf;
using Syncfusion.Pdf.Graphics;
using Syncfusion.UI.Xaml.Grid;
using System;
using System.Collections.ObjectModel;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using EvviTo.API;
using EvviTo.Core;
using static EvviTo.Core.Gstr9C;
using static EvviTo.Core.SharedModel;

namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// GSTR-9C Certificate 
    /// Interaction logic for Gstr9CUpload.xaml
    /// </summary>
    public partial class GSTR9CUpload : ApiUCBase
    {
        /// <summary>
        /// Builds the certificate from DataSource and, depending on ExportToWord, either lets the
        /// user save a .docx or writes and opens a PDF. Because the method is async void, every
        /// failure is caught and logged inside it rather than passed to the caller. If IsAuditor is
        /// neither "Y" nor "N", nothing is produced and only the progress flag is reset at the end.
        /// </summary>
        private async void PreviewPrintGstr9cCertificate(bool ExportToWord = false)
        {
            // Every early return below clears inProgress itself, and the final line after the
            // catch clears it for exceptions and for the fall-through case.
            ProgressPanel.inProgress = true;
            try
            {
                // "Y" selects the Part B1 data and heading I, for when the auditor prepares the
                // reconciliation. "N" selects the Part B2 data and heading II. The two branches
                // differ only in which sections, qualification types and signatory field they use.
                if (this.DataSource.IsAuditor == "Y")
                {
                    // This guard makes sure the list has at least one entry, so FirstOrDefault
                    // below returns a real object and the unconditional CertInfo.Section... reads
                    // cannot hit null.
                    if (DataSource.GeneratedCertificateTextPartB1 == null || DataSource.GeneratedCertificateTextPartB1.Count() == 0)
                    {
                        MessageBox.Show("Certificate Not Generated. Make sure you have Generateed Certificate using Generate Certificate Button.");
                        ProgressPanel.inProgress = false;
                        return;
                    }
                    // The template path is relative, so it resolves against the process's current
                    // directory. The template must contain the bookmarks CertificateHeading,
                    // CertificateText, SignaturePlace, SignatureNameOfSignatory, MembershipNo,
                    // UDIN, SignDate and FullAddress.
                    WordDocument wordDocument = new WordDocument("Templates\\GSTR9CCertificate.docx", FormatType.Docx);

                    BookmarksNavigator navigator = new BookmarksNavigator(wordDocument);
                    navigator.MoveToBookmark("CertificateHeading");
                    navigator.InsertText("I. Certification in cases where the reconciliation statement (FORM GSTR-9C) is drawn up by the person who had conducted the audit:");

                    //SB
                    StringBuilder sb = new StringBuilder();

                    // Only the first generated entry is used, and any further entries in the list
                    // are ignored.
                    var CertInfo = DataSource.GeneratedCertificateTextPartB1.FirstOrDefault();
                    // Each section line is followed by two newlines, which leaves a blank line
                    // between paragraphs inside the single text block inserted at CertificateText.
                    sb.Append(CertInfo.Section1Line0).Append(Environment.NewLine).Append(Environment.NewLine);
                    sb.Append(CertInfo.Section1Line1).Append(Environment.NewLine).Append(Environment.NewLine);
                    sb.Append(CertInfo.Section1Line2).Append(Environment.NewLine).Append(Environment.NewLine);
                    // This fills in the period end date. For example, "for the period 01/04/2017
                    // to DD/MM/YYYY" becomes "... to 31/03/2018". The replacement is written back
                    // into the DataSource entry, so on a later print the placeholder is already
                    // gone and the condition is false.
                    if (CertInfo.Section1Line3.Contains("01/04/2017") && CertInfo.Section1Line3.Contains("DD/MM/YYYY"))
                    {
                        CertInfo.Section1Line3 = CertInfo.Section1Line3.Replace("DD/MM/YYYY", "31/03/2018");
                    }
                    sb.Append(CertInfo.Section1Line3).Append(Environment.NewLine).Append(Environment.NewLine);

                    sb.Append(CertInfo.Section2Line0).Append(Environment.NewLine).Append(Environment.NewLine);
                    // Only one newline follows here, so the numbered qualification list starts on
                    // the very next line.
                    sb.Append(CertInfo.Section2Line1).Append(Environment.NewLine);
                    // Qualifications of type "2" are listed under section 2 and numbered from 1.
                    // For example, two entries give "1. first" and "2. second". A null or empty
                    // list, or no type "2" rows, appends nothing.
                    if (this.DataSource.GeneratedCertificatePartB1Qualifications != null && this.DataSource.GeneratedCertificatePartB1Qualifications.Count() > 0)
                    {
                        var Qualifications = this.DataSource.GeneratedCertificatePartB1Qualifications.Where(x => x.QualificationType == "2").ToList();
                        if (Qualifications != null && Qualifications.Count() > 0)
                        {
                            //Prepare table for qualifications
                            int cnt = 0;
                            foreach (var qualification in Qualifications)
                            {
                                cnt = cnt + 1;
                                sb.Append(cnt.ToString() + ". ").Append(qualification.QualificationValue).Append(Environment.NewLine);
                            }
                        }
                    }
                    // This blank line closes section 2, whether or not any qualifications were
                    // listed.
                    sb.Append(Environment.NewLine);

                    sb.Append(CertInfo.Section3aLine0).Append(Environment.NewLine);
                    if (this.DataSource.GeneratedCertificatePartB1Qualifications != null && this.DataSource.GeneratedCertificatePartB1Qualifications.Count() > 0)
                    {
                        // Same numbering as section 2, but it takes rows of type "3(a)" and places
                        // them under Section3aLine0.
                        var Qualifications = this.DataSource.GeneratedCertificatePartB1Qualifications.Where(x => x.QualificationType == "3(a)").ToList();
                        if (Qualifications != null && Qualifications.Count() > 0)
                        {
                            //Prepare table for qualifications
                            int cnt = 0;
                            foreach (var qualification in Qualifications)
                            {
                                cnt = cnt + 1;
                                sb.Append(cnt.ToString() + ". ").Append(qualification.QualificationValue).Append(Environment.NewLine);
                            }
                        }
                    }
                    sb.Append(Environment.NewLine);

                    // Sections 3(b), 4 and 5 are written as plain paragraphs. Section 5 gets a
                    // single newline so its lettered list follows directly.
                    sb.Append(CertInfo.Section3bLine0).Append(Environment.NewLine).Append(Environment.NewLine);
                    sb.Append(CertInfo.Section3bLine1).Append(Environment.NewLine).Append(Environment.NewLine);
                    sb.Append(CertInfo.Section3bLine2).Append(Environment.NewLine).Append(Environment.NewLine);
                    sb.Append(CertInfo.Section3bLine3).Append(Environment.NewLine).Append(Environment.NewLine);
                    sb.Append(CertInfo.Section4Line0).Append(Environment.NewLine).Append(Environment.NewLine);
                    sb.Append(CertInfo.Section5Line0).Append(Environment.NewLine);
                    if (this.DataSource.GeneratedCertificatePartB1Qualifications != null && this.DataSource.GeneratedCertificatePartB1Qualifications.Count() > 0)
                    {
                        // Type "5" qualifications are lettered rather than numbered. The counter
                        // starts at 96, so the first increment gives 97, which converts to 'a'.
                        // The output is "(a) ", "(b) " and so on. A 27th entry would get the
                        // character after 'z'.
                        var Qualifications = this.DataSource.GeneratedCertificatePartB1Qualifications.Where(x => x.QualificationType == "5").ToList();
                        if (Qualifications != null && Qualifications.Count() > 0)
                        {
                            //Prepare table for qualifications
                            int cnt = 96;
                            foreach (var qualification in Qualifications)
                            {
                                cnt = cnt + 1;
                                sb.Append(string.Format("({0}) ", Convert.ToChar(cnt))).Append(qualification.QualificationValue).Append(Environment.NewLine);
                            }
                        }
                    }

                    // The whole assembled text goes in at one bookmark. The returned item is cast
                    // so its owning paragraph can be set to justified alignment.
                    navigator.MoveToBookmark("CertificateText");
                    var Para = (IParagraphItem)navigator.InsertText(sb.ToString());
                    Para.OwnerParagraph.ParagraphFormat.HorizontalAlignment = Syncfusion.DocIO.DLS.HorizontalAlignment.Justify;

                    // The signature fields fall back to empty strings. UDIN comes from
                    // CertificateDetails rather than from the certificate entry.
                    navigator.MoveToBookmark("SignaturePlace");
                    navigator.InsertText(CertInfo?.SignaturePlace ?? "");
                    navigator.MoveToBookmark("SignatureNameOfSignatory");
                    navigator.InsertText(CertInfo?.SignatureNameOfSignatory ?? "");
                    navigator.MoveToBookmark("MembershipNo");
                    navigator.InsertText(CertInfo?.MembershipNo ?? "");
                    navigator.MoveToBookmark("UDIN");
                    navigator.InsertText(CertificateDetails?.UDIN ?? "");
                    navigator.MoveToBookmark("SignDate");
                    navigator.InsertText(CertInfo?.SignDate ?? "");
                    navigator.MoveToBookmark("FullAddress");
                    navigator.InsertText(CertInfo?.FullAddress ?? "");

                    // Word export ends here. Cancelling the dialog saves nothing but still
                    // returns, so no PDF is made in this mode.
                    if (ExportToWord)
                    {
                        //Show Save DialogBox
                        System.Windows.Forms.SaveFileDialog saveFile1 = new System.Windows.Forms.SaveFileDialog();
                        saveFile1.Filter = "Export File Name (*.docx)|*.docx";
                        saveFile1.FilterIndex = 1;
                        saveFile1.RestoreDirectory = true;
                        // The suggested name is "<GSTIN>-<FY>-GSTR9C Certificate.docx".
                        saveFile1.FileName = string.Format("{0}-{1}-GSTR9C Certificate.docx", GSTIN, FY);
                        // Any result other than Cancel saves the document to the chosen path and
                        // records the action on the progress panel.
                        if (saveFile1.ShowDialog() != System.Windows.Forms.DialogResult.Cancel)
                        {
                            this.ProgressPanel.apiLastAction = "GSTR-9C Certificate Exported to Word.";
                            wordDocument.Save(saveFile1.FileName, FormatType.Docx);
                        }

                        ProgressPanel.inProgress = false;
                        return;
                    }
                    //Save as PDF

                    //Converting Word document to PDF
                    DocToPDFConverter convert = new DocToPDFConverter();
                    // The filled document is rendered to PDF in memory. It is written to disk
                    // below.
                    PdfDocument document = convert.ConvertToPDF(wordDocument);
                    //Save the resultant PDF doument to disk.

                    if (!System.IO.Directory.Exists(AppDomain.CurrentDomain.BaseDirectory.ToString() + "\\PDF Files")) System.IO.Directory.CreateDirectory(AppDomain.CurrentDomain.BaseDirectory.ToString() + "\\PDF Files");
                    // PDFs go into a "PDF Files" folder under the application base directory,
                    // created above if it is missing. The name depends only on GSTIN and FY, so
                    // every print for the same return targets the same path.
                    var pdfFileName = string.Format(@"{0}\PDF Files\{1}-{2}-GSTR9C Certificate.pdf", AppDomain.CurrentDomain.BaseDirectory.ToString(), GSTIN, FY);
                    document.Save(pdfFileName);

                    //Release the openining of word document and PDF both.
                    document.Close();
                    convert.Dispose();

                    //Launched the appropriate PDF application which associated with .pdf file extension
                    Process.Start(new ProcessStartInfo(pdfFileName));
                    // The busy flag is cleared before the wait. During the five-second delay the
                    // UI thread is free, and the WhatsApp prompt only appears after the viewer has
                    // been launched.
                    ProgressPanel.inProgress = false;
                    //SendMessage
                    await Task.Delay(5000);
                    // This step runs only when WhatsApp is enabled and the user answers Yes. The
                    // event is raised with a null sender, and its handlers do the actual sending.
                    if (IsWhatsAppEnabled && MessageBox.Show("Do you want to WhatsApp this PDF to TaxPayer", "Send WhatsApp", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
                    {
                        string WhatsAppMsg = string.Format("Dear {0} ({1}) , Your GSTR-9C Certificate for F.Y. {2} is as attach", TaxPayerName, GSTIN, FY);
                        // The saved PDF is read back from disk and passed as base64 along with its
                        // bare file name and the message text.
                        string base64data = Convert.ToBase64String(File.ReadAllBytes(pdfFileName));
                        string FileName = Path.GetFileName(pdfFileName);
                        //Call Event
                        SendWhatsApp?.Invoke(null, new CiEntitySendWhatsAppMsgEventArgs { base64data = base64data, WhatsAppMsgText = WhatsAppMsg, FileName = FileName });
                    }

                }
                else if (this.DataSource.IsAuditor == "N")
                {
                    // The Part B2 branch follows the same flow as B1. The differences are an extra
                    // Section1Line4, a plain Section3Line0 with no list, the type "4" lettered
                    // list, and the NameOfSignatory field for the signatory bookmark.
                    if (DataSource.GeneratedCertificateTextPartB2 == null || DataSource.GeneratedCertificateTextPartB2.Count() == 0)
                    {
                        MessageBox.Show("Certificate Not Generated. Make sure you have Generateed Certificate using Generate Certificate Button.");
                        ProgressPanel.inProgress = false;
                        return;
                    }
                    WordDocument wordDocument = new WordDocument("Templates\\GSTR9CCertificate.docx", FormatType.Docx);

                    BookmarksNavigator navigator = new BookmarksNavigator(wordDocument);
                    navigator.MoveToBookmark("CertificateHeading");
                    navigator.InsertText("II. Certification in cases where the reconciliation statement (FORM GSTR-9C) is drawn up by a person other than the person who had conducted the audit of the accounts:");

                    //SB
                    StringBuilder sb = new StringBuilder();

                    // Only the first B2 entry is used. The guard above makes sure it exists.
                    var CertInfo = DataSource.GeneratedCertificateTextPartB2.FirstOrDefault();
                    sb.Append(CertInfo.Section1Line0).Append(Environment.NewLine).Append(Environment.NewLine);
                    sb.Append(CertInfo.Section1Line1).Append(Environment.NewLine).Append(Environment.NewLine);
                    sb.Append(CertInfo.Section1Line2).Append(Environment.NewLine).Append(Environment.NewLine);
                    // The same DD/MM/YYYY substitution as in the B1 branch, also written back into
                    // the DataSource entry.
                    if (CertInfo.Section1Line3.Contains("01/04/2017") && CertInfo.Section1Line3.Contains("DD/MM/YYYY"))
                    {
                        CertInfo.Section1Line3 = CertInfo.Section1Line3.Replace("DD/MM/YYYY", "31/03/2018");
                    }
                    sb.Append(CertInfo.Section1Line3).Append(Environment.NewLine).Append(Environment.NewLine);
                    sb.Append(CertInfo.Section1Line4).Append(Environment.NewLine).Append(Environment.NewLine);

                    sb.Append(CertInfo.Section2Line0).Append(Environment.NewLine).Append(Environment.NewLine);
                    sb.Append(CertInfo.Section2Line1).Append(Environment.NewLine);
                    // Type "2" qualifications from the B2 list, numbered 1., 2., ... after
                    // Section2Line1.
                    if (this.DataSource.GeneratedCertificatePartB2Qualifications != null && this.DataSource.GeneratedCertificatePartB2Qualifications.Count() > 0)
                    {
                        var Qualifications = this.DataSource.GeneratedCertificatePartB2Qualifications.Where(x => x.QualificationType == "2").ToList();
                        if (Qualifications != null && Qualifications.Count() > 0)
                        {
                            //Prepare table for qualifications
                            int cnt = 0;
                            foreach (var qualification in Qualifications)
                            {
                                cnt = cnt + 1;
                                sb.Append(cnt.ToString() + ". ").Append(qualification.QualificationValue).Append(Environment.NewLine);
                            }
                        }
                    }
                    sb.Append(Environment.NewLine);

                    // Here Section4Line0 ends with a blank line, so any lettered list is separated
                    // from it by an empty line, unlike section 5 in the B1 branch.
                    sb.Append(CertInfo.Section3Line0).Append(Environment.NewLine).Append(Environment.NewLine);
                    sb.Append(CertInfo.Section4Line0).Append(Environment.NewLine).Append(Environment.NewLine);
                    if (this.DataSource.GeneratedCertificatePartB2Qualifications != null && this.DataSource.GeneratedCertificatePartB2Qualifications.Count() > 0)
                    {
                        // Type "4" qualifications are lettered (a), (b), ... using the same
                        // counter that starts at 96.
                        var Qualifications = this.DataSource.GeneratedCertificatePartB2Qualifications.Where(x => x.QualificationType == "4").ToList();
                        if (Qualifications != null && Qualifications.Count() > 0)
                        {
                            //Prepare table for qualifications
                            int cnt = 96;
                            foreach (var qualification in Qualifications)
                            {
                                cnt = cnt + 1;
                                sb.Append(string.Format("({0}) ", Convert.ToChar(cnt))).Append(qualification.QualificationValue).Append(Environment.NewLine);
                            }
                        }
                    }

                    navigator.MoveToBookmark("CertificateText");
                    var Para = (IParagraphItem)navigator.InsertText(sb.ToString());
                    Para.OwnerParagraph.ParagraphFormat.HorizontalAlignment = Syncfusion.DocIO.DLS.HorizontalAlignment.Justify;

                    navigator.MoveToBookmark("SignaturePlace");
                    navigator.InsertText(CertInfo?.SignaturePlace ?? "");
                    navigator.MoveToBookmark("SignatureNameOfSignatory");
                    // B2 entries supply the signatory through NameOfSignatory, which goes into the
                    // same template bookmark as B1's SignatureNameOfSignatory.
                    navigator.InsertText(CertInfo?.NameOfSignatory ?? "");
                    navigator.MoveToBookmark("MembershipNo");
                    navigator.InsertText(CertInfo?.MembershipNo ?? "");
                    navigator.MoveToBookmark("UDIN");
                    navigator.InsertText(CertificateDetails?.UDIN ?? "");
                    navigator.MoveToBookmark("SignDate");
                    navigator.InsertText(CertInfo?.SignDate ?? "");
                    navigator.MoveToBookmark("FullAddress");
                    navigator.InsertText(CertInfo?.FullAddress ?? "");

                    // This is the same Word export path as in the B1 branch: a save dialog, and a
                    // return without producing a PDF.
                    if (ExportToWord)
                    {
                        //Show Save DialogBox
                        System.Windows.Forms.SaveFileDialog saveFile1 = new System.Windows.Forms.SaveFileDialog();
                        saveFile1.Filter = "Export File Name (*.docx)|*.docx";
                        saveFile1.FilterIndex = 1;
                        saveFile1.RestoreDirectory = true;
                        saveFile1.FileName = string.Format("{0}-{1}-GSTR9C Certificate.docx", GSTIN, FY);
                        if (saveFile1.ShowDialog() != System.Windows.Forms.DialogResult.Cancel)
                        {
                            this.ProgressPanel.apiLastAction = "GSTR-9C Certificate Exported to Word.";
                            wordDocument.Save(saveFile1.FileName, FormatType.Docx);
                        }

                        ProgressPanel.inProgress = false;
                        return;
                    }
                    //Save as PDF

                    //Converting Word document to PDF
                    DocToPDFConverter convert = new DocToPDFConverter();
                    PdfDocument document = convert.ConvertToPDF(wordDocument);
                    //Save the resultant PDF doument to disk.

                    if (!System.IO.Directory.Exists(AppDomain.CurrentDomain.BaseDirectory.ToString() + "\\PDF Files")) System.IO.Directory.CreateDirectory(AppDomain.CurrentDomain.BaseDirectory.ToString() + "\\PDF Files");
                    // This writes to the same folder and uses the same GSTIN/FY naming as the B1
                    // branch, so both certificate kinds for one return share one PDF path.
                    var pdfFileName = string.Format(@"{0}\PDF Files\{1}-{2}-GSTR9C Certificate.pdf", AppDomain.CurrentDomain.BaseDirectory.ToString(), GSTIN, FY);
                    document.Save(pdfFileName);

                    //Release the openining of word document and PDF both.
                    document.Close();
                    convert.Dispose();

                    //Launched the appropriate PDF application which associated with .pdf file extension
                    Process.Start(new ProcessStartInfo(pdfFileName));
                    ProgressPanel.inProgress = false;
                    //SendMessage
                    await Task.Delay(5000);
                    // The same optional WhatsApp step as in B1 runs after the five-second wait.
                    if (IsWhatsAppEnabled && MessageBox.Show("Do you want to WhatsApp this PDF to TaxPayer", "Send WhatsApp", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
                    {
                        string WhatsAppMsg = string.Format("Dear {0} ({1}) , Your GSTR-9C Certificate for F.Y. {2} is as attach", TaxPayerName, GSTIN, FY);
                        string base64data = Convert.ToBase64String(File.ReadAllBytes(pdfFileName));
                        string FileName = Path.GetFileName(pdfFileName);
                        //Call Event
                        SendWhatsApp?.Invoke(null, new CiEntitySendWhatsAppMsgEventArgs { base64data = base64data, WhatsAppMsgText = WhatsAppMsg, FileName = FileName });
                    }
                }
            }
            catch (Exception exc)
            {
                // Any failure while building, saving, converting or launching is logged to the
                // progress panel through Logger.DBError.
                Logger.DBError(exc, ProgressPanel);
            }
            // This also covers the exception path and the case where IsAuditor matched neither
            // branch.
            ProgressPanel.inProgress = false;
        }
        /// <summary>
        /// Copies the selected auditor's name and address parts into the ConductedBy fields of
        /// CertificateTextDetailsPartB2. Nothing changes when no AuditorDetails item is selected or
        /// the Part B2 details are null, and missing fields become empty strings. A sender that is
        /// not a ComboBox raises an exception, which is caught and logged.
        /// </summary>
        private void cboConductedBy_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                AuditorDetails Result = (sender as System.Windows.Controls.ComboBox).SelectedItem as AuditorDetails;
                if (Result != null && CertificateTextDetailsPartB2 != null)
                {
                    CertificateTextDetailsPartB2.ConductedByName = Result?.AuditorName ?? "";
                    CertificateTextDetailsPartB2.ConductedByAddrBuildingNo = Result?.AuditorBuildingNo ?? "";
                    CertificateTextDetailsPartB2.ConductedByAddrFlatNo = Result?.AuditorFlatNo ?? "";
                    CertificateTextDetailsPartB2.ConductedByAddrBuildingName = Result?.AuditorBuildingName ?? "";
                    CertificateTextDetailsPartB2.ConductedByAddrRoadStreet = Result?.AuditorRoadStreet ?? "";
                    CertificateTextDetailsPartB2.ConductedByAddrCity = Result?.AuditorCity ?? "";
                    CertificateTextDetailsPartB2.ConductedByAddrDistrict = Result?.AuditorDistrict ?? "";
                    CertificateTextDetailsPartB2.ConductedByAddrState = Result?.AuditorState ?? "";
                    CertificateTextDetailsPartB2.ConductedByAddrPincode = Result?.AuditorPincode ?? "";
                }
            }
            catch (Exception exc) { Logger.DBError(exc, ProgressPanel); }
        }
        /// <summary>
        /// Reloads the document-upload list for the current taxpayer from the master database as a
        /// new collection. If the list was never loaded (null), the click does nothing.
        /// </summary>
        private void btnUpdateDocumentUploadMaster_Click(object sender, RoutedEventArgs e)
        {
            if (DocUploadMasterList == null)
            {
                return;
            }

            try
            {
                // A fresh ObservableCollection replaces the old one instead of updating it in
                // place, so the property holds a new instance after each refresh.
                DocUploadMasterList = new ObservableCollection<SharedModel.DocumentUpload>(MasterDBContext.dbDocumentUploadMaster.Where(x => x.TPClientId == TaxPayerID).ToList());
            }
            catch (Exception exc) { Logger.DBError(exc, ProgressPanel); }
        }

        /// <summary>
        /// Any validated row in the schedule grid marks the form as changed.
        /// </summary>
        private void Schedule_RowValidated(object sender, RowValidatedEventArgs e)
        {
            IsFormDataChanged = true;
        }
        private void AddNewRowInChildGrid(object sender, AddNewRowInitiatingEventArgs e)
        {
        }
        /// <summary>
        /// Requests a GSTR-9C hash from the GST server for the auditor to sign. The order is:
        /// license check, then save the form data (raising the begin and completed events around
        /// it), then refuse if the return is filed or submitted. That means the data is saved even
        /// when the status check then stops the action.
        /// </summary>
        private async void btnGenerateHashFile_Click(object sender, RoutedEventArgs e)
        {
            if (!LicenseVersion)
            {
                MessageBox.Show("Facility available only in License Version of Software.");
                return;
            }
            ProgressPanel.apiLastAction = "";
            ProgressPanel.dbLastAction = "";
            SaveDataBegin?.Invoke(sender, e);
            await SaveGSTR9CData();
            SaveDataCompleted?.Invoke(sender, e);
            //Validation
            if ((ReturnStatus?.Contains("Return Filed") ?? false) ||
                (ReturnStatus?.Contains("Submitted") ?? false))
            {
                // ReturnStatus cannot be null here, because one of the Contains checks above
                // matched.
                MessageBox.Show("This action not allowed as your Return Status is " + ReturnStatus ?? "");
                return;
            }
            try
            {
                // Answering No leaves before any progress state is set, so nothing needs to be
                // reset.
                MessageBoxResult MBRes = MessageBox.Show("Continue with GSTR-9C Generate Certificate from GST Server? (API Charges will be applicable)", "Generate Certificate for GSTR-9C", MessageBoxButton.YesNo);
                if (MBRes == MessageBoxResult.No) { return; }
                ProgressPanel.apiLastAction = "";
                InProgress = true;
                ProgressPanel.progressText = "Requesting Generate Hash API Request";
                // The request uses the current GST session, GSTIN and FilingPeriod. The result
                // carries IsSuccess, the Hash and a TxnOutcome message.
                TxnRespWithHash Res = await GenerateHashForGstr9CAsync(GstSession, GSTIN, FilingPeriod);
                if (Res.IsSuccess)
                {
                    // The "Hash:" prefix marks AuditedSignature as holding an unsigned hash.
                    // btnImportSignedHash_Click checks this prefix and splits on ':' to recover
                    // the hash. For example, hash "abc" is stored as "Hash:abc".
                    DataSource.AuditedSignature = "Hash:" + Res.Hash;
                    Res.TxnOutcome = Res.TxnOutcome + " Generate Hash Successfully.";

                    //Highlight Button
                    btnGenerateHashFile.Foreground = System.Windows.Media.Brushes.Green;
                    // The saved file contains only the raw hash text without the prefix, under the
                    // default name "<GSTIN>_<FilingPeriod>_GSTR9C_Hash". If the dialog is
                    // cancelled, the hash is kept only in AuditedSignature.
                    System.Windows.Forms.SaveFileDialog save = new System.Windows.Forms.SaveFileDialog
                    { Filter = "GSTR-9C Hash File to be Sign by Auditor (*.txt)|*.txt", FilterIndex = 1, FileName = GSTIN + "_" + FilingPeriod + "_GSTR9C_Hash" };
                    save.RestoreDirectory = true;
                    if (save.ShowDialog() != System.Windows.Forms.DialogResult.Cancel)
                    {
                        File.WriteAllText(save.FileName, Res.Hash);
                    }
                }
                else
                {
                    // A failed request sets the button back to black, so green always reflects the
                    // last successful generation.
                    btnGenerateHashFile.Foreground = System.Windows.Media.Brushes.Black;
                }

                // The outcome is shown on both success and failure. On success it carries the
                // appended confirmation text.
                ProgressPanel.apiLastAction = Res.TxnOutcome;
            }
            catch (Exception ex)
            {
                Logger.APIError(ex, ProgressPanel);
            }
            // These resets run after a normal finish and after a logged exception. They do not run
            // after the early returns above.
            InProgress = false;
            blnFormLoad = false;
        }

        /// <summary>
        /// Imports the auditor-signed hash file. The file's first line must equal the hash
        /// generated earlier, and its second line becomes the new AuditedSignature. Lines are split
        /// on Environment.NewLine exactly. For example, "abc\r\nSIG" gives ["abc","SIG"] and stores
        /// "SIG". A file separated only by "\n" stays one line and is rejected. Lines after the
        /// second are ignored.
        /// </summary>
        private void btnImportSignedHash_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // A null DataSource or signature counts as "no hash", which leads to the message
                // in the else branch.
                if ((DataSource?.AuditedSignature ?? "").StartsWith("Hash:"))
                {
                    this.ProgressPanel.apiLastAction = "";
                    this.ProgressPanel.dbLastAction = "";
                    this.InProgress = true;
                    this.ProgressPanel.progressText = "";


                    System.Windows.Forms.OpenFileDialog openFileDialog = new System.Windows.Forms.OpenFileDialog()
                    {
                        Filter = "Hash File Signed with Auditor DSC (*.txt) | *.txt",
                        Title = "Import Hash File Signed with Auditor DSC"
                    };
                    openFileDialog.RestoreDirectory = true;

                    // Returning here clears InProgress first, so the panel is released after a
                    // cancel; the same holds for the three error returns
                    // below.
                    if (openFileDialog.ShowDialog() == System.Windows.Forms.DialogResult.Cancel)
                    {
                        this.InProgress = false;
                        return;
                    }

                    var signedHash = File.ReadAllText(openFileDialog.FileName);
                    // An empty file is rejected before splitting.
                    if (string.IsNullOrEmpty(signedHash))
                    {
                        this.ProgressPanel.dbLastAction = "Error ImportSignedHash: Invalid File. Please import proper file";
                        this.InProgress = false;
                        return;
                    }

                    string[] signedHashArray = signedHash.Split(new string[] { Environment.NewLine }, StringSplitOptions.None);
                    // At least two lines are needed: the hash and the signature.
                    if (signedHashArray.Count() <= 1)
                    {
                        this.ProgressPanel.dbLastAction = "Error ImportSignedHash: Invalid File. Please import proper file";
                        this.InProgress = false;
                        return;
                    }
                    // Index 1 is the text between the first and second colons of "Hash:<value>",
                    // which is the stored hash as long as it contains no colon.
                    var Hash = DataSource.AuditedSignature.Split(new char[] { ':' })[1];
                    var SignHash = signedHashArray[0];
                    // This is an exact, case-sensitive string comparison, so stray spaces or a
                    // different case on the first line cause a mismatch.
                    if (Hash != SignHash)
                    {
                        this.ProgressPanel.dbLastAction = "Error ImportSignedHash: Generated Hash not match with Imported Signed Hash File Hash.";
                        this.InProgress = false;
                        return;
                    }

                    // Overwriting the value removes the "Hash:" prefix, so a second import is
                    // refused until a new hash is generated.
                    DataSource.AuditedSignature = signedHashArray[1];
                    //Highlight Button
                    btnGenerateAndSignHash.Foreground = System.Windows.Media.Brushes.Green;
                    btnImportSignedHash.Foreground = System.Windows.Media.Brushes.Green;


                    this.ProgressPanel.apiLastAction = "Hash with Aiditor Signature imported Successfully.";
                }
                else
                {
                    // Shown when no generated hash is pending. Generation must run first, and its
                    // file must be signed before importing.
                    MessageBox.Show("Hash not found. First Generate Certificate Hash File and then Sign with Auditor DSC and then Import Signed File.");
                }
            }
            catch (Exception ex)
            {
                Logger.APIError(ex, ProgressPanel);
            }
            // This reset runs after success, after the no-hash message and after a logged
            // exception. The early returns above clear InProgress themselves.
            this.InProgress = false;
            blnFormLoad = false;
        }
    }
}
