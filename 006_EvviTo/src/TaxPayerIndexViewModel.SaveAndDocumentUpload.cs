/*
 * Saves the taxpayer editing screen's records to the database through Entity Framework, and runs
 * the document upload, status check and download calls against the remote API. Each save method
 * opens its own short-lived MainContext and picks insert or update, by an edit-mode flag for the
 * taxpayer and authorized person or by a zero key for grid rows, then saves asynchronously. Grid
 * handlers take the edited row from RowValidatingEventArgs and stamp new rows with
 * selectedClientID, so a client must be selected before rows are added. The document methods share
 * ProgressPanel: they switch it on, change its text with short delays, and switch it off at the
 * end. Being async void, each method catches its own exceptions and reports them rather than
 * rethrowing.
 */
namespace EvviTo
{
    using Caliburn.Micro;
    using System;
    using System.Data.Entity;
    using System.IO;
    using System.Linq;
    using System.Threading.Tasks;
    using System.Windows;

    using Controls;
    using static Core.SharedModel;
    using API;
    using System.Diagnostics;
    using Syncfusion.UI.Xaml.Grid;
    using System.Data;
    using System.Security.Cryptography.X509Certificates;
    using System.Text;

    public partial class TaxPayerIndexViewModel : Workspace
    {
        /// <summary>
        /// Puts the authorized-person form into edit mode for an existing record, so the next
        /// SaveAuthPersonClick marks the entity Modified instead of inserting it.
        /// </summary>
        public void ModifyAuthPersonClick()
        {
            blnNewAuthPersonRecord = false;
            AuthInfoEnabled = true;
        }
        /// <summary>
        /// Flattens the multi-select lists into comma-separated strings on TPInfo, then inserts or
        /// updates the taxpayer row depending on blnNewRecord. Because the method is async void,
        /// callers cannot await it, and failures surface only through the catch below.
        /// </summary>
        public async void SaveClick()
        {
            // Clears the previous message so an old error is not left showing after a successful
            // save.
            MsgStatusBar = "";
            try
            {
                Logger.Debug("Entered SaveClick");
 
                if (SelectedBusinessActivity != null)
                {
                    StringBuilder builder = new StringBuilder();
                    // Joins the selected codes with commas and no trailing separator; for example,
                    // codes A, B and C give "A,B,C". An empty selection writes an empty string
                    // over the old value, while a null selection leaves TPInfo's value unchanged.
                    foreach (ListCodeItem record in SelectedBusinessActivity)
                    {
                        if (builder.ToString() == "")
                        {
                            builder.Append(record.Code);
                        }
                        else
                        {
                            builder.Append("," + record.Code);
                        }
                    }
                    TPInfo.NatureOfBusinessActivity = builder.ToString();
                }
                if (SelectedApplicableReturn != null)
                {
                    StringBuilder builder = new StringBuilder();
                    // Same joining as above, but the applicable returns are plain strings rather
                    // than ListCodeItem codes.
                    foreach (string record in SelectedApplicableReturn)
                    {
                        if (builder.ToString() == "")
                        {
                            builder.Append(record);
                        }
                        else
                        {
                            builder.Append("," + record);
                        }
                    }

                    TPInfo.ReturnApplicable = builder.ToString();
                }

                using (var db = new MainContext()) 
                {
                    if (blnNewRecord)
                    {
                        // A new taxpayer is rejected when an existing row has both the same
                        // ClientName and the same GSTIN; the same name with a different GSTIN is
                        // accepted.
                        if ((from x in db.dbTaxPayerInfo where ((x.ClientName == TPInfo.ClientName) && (x.GSTIN == TPInfo.GSTIN)) select x).Count() > 0)
                        {
                            MessageBox.Show("TaxPayer with Name :- " + TPInfo.ClientName + " and GSTIN :- " + TPInfo.GSTIN + " already exists in database. Entry can not be added", "EvviTo - Add New TaxPayer", MessageBoxButton.OK, MessageBoxImage.Warning);
                            return;
                        }
                        db.dbTaxPayerInfo.Add(TPInfo);
                        db.Entry(TPInfo).State = EntityState.Added;
                        await db.SaveChangesAsync();
                        // Reloads the taxpayer list so the newly inserted row, with its
                        // database-assigned key, appears in it.
                        await LoadTPList().ConfigureAwait(false);
                    }
                    else
                    {
                        // Attaches TPInfo to the fresh context as Modified, which makes Entity
                        // Framework write every mapped column, not only the ones the user changed.
                        db.Entry(TPInfo).State = EntityState.Modified;
                        await db.SaveChangesAsync();

                        // Instead of reloading the list, patches the matching in-memory entry so
                        // the name, branch, trade name and token expiry shown there follow the
                        // edit. If no entry has selectedClientID, the list is left untouched.
                        var TPCItem = TaxPayerList.Where(x => x.TPClientId == selectedClientID).FirstOrDefault();
                        if (TPCItem != null)
                        {
                            TPCItem.ClientName = TPInfo.ClientName;
                            TPCItem.BranchName = TPInfo.BranchName;
                            TPCItem.TradeName = TPInfo.TradeName;
                            TPCItem.TokenExp = TPInfo.TokenExp;
                        }
                    }
                   
                }
                // Clears the authorized-person form when the saved taxpayer has no authorized
                // persons, whether that collection is null or empty.
                if (TPInfo.AuthPersonDetails == null)
                {
                    AuthPersonInfo = null;
                }
                else if (TPInfo.AuthPersonDetails.Count() == 0)
                {
                    AuthPersonInfo = null;
                }
                // Leaves new-record mode, so a later save of the same TPInfo takes the update
                // path.
                blnNewRecord = false;
                TPInfoEnabled = false;



                Logger.Debug("Exited SaveClick");
            }
            catch (Exception ex)
            {
                MsgStatusBar = Logger.ErrorMsg(ex);
            }

            // Reached after success and after a caught exception, but not after the
            // duplicate-taxpayer return, which exits before this line.
            AutoFillEnable = true;
        }

        /// <summary>
        /// Inserts or updates AuthPersonInfo depending on blnNewAuthPersonRecord, following the
        /// same pattern as SaveClick.
        /// </summary>
        public async void SaveAuthPersonClick()
        {
            MsgStatusBar = "";
            try
            {
                Logger.Debug("Entered SaveAuthPersonClick");
 
                using (var db = new MainContext())
                {
                    if (blnNewAuthPersonRecord)
                    {
                        // The duplicate check matches all three name parts, the PAN and the owning
                        // client. The same person and PAN under a different TPClientId is
                        // therefore accepted.
                        if ((from x in db.dbAuthorizedPersons
                             where x.FirstName == AuthPersonInfo.FirstName
                                 && x.MiddleName == AuthPersonInfo.MiddleName
                                 && x.LastName == AuthPersonInfo.LastName
                                 && x.PAN == AuthPersonInfo.PAN
                                 && x.TPClientId == AuthPersonInfo.TPClientId
                             select x).Count() > 0)
                        {
                            MessageBox.Show("Authorize Person with Same Name and PAN already exists in database. Entry not saved", "EvviTo - Add New Authorize Person", MessageBoxButton.OK, MessageBoxImage.Warning);
                            return;
                        }
                        db.dbAuthorizedPersons.Add(AuthPersonInfo);
                        db.Entry(AuthPersonInfo).State = EntityState.Added;
                        await db.SaveChangesAsync();
                        // After the insert, the person is appended to TPInfo.AuthPersonDetails so
                        // the in-memory taxpayer matches the stored rows without a reload.
                        RaisePropertyChanged("TPInfo");
                        TPInfo.AuthPersonDetails.Add(AuthPersonInfo);
                    }
                    else
                    {
                        db.Entry(AuthPersonInfo).State = EntityState.Modified;
                        await db.SaveChangesAsync();
                    }
                }

                // Locks the form only after a save; the duplicate return above keeps it editable
                // so the user can correct the entry.
                blnNewAuthPersonRecord = false;
                AuthInfoEnabled = false;

                Logger.Debug("Exited SaveAuthPersonClick");
            }
            catch (Exception ex)
            {
                MsgStatusBar = Logger.ErrorMsg(ex);
            }
        }

        /// <summary>
        /// Grid row-validating handler that stores the edited BankDetails row when the row is
        /// committed. A zero Id marks a row not yet stored. The insert lets the database assign the
        /// key, so the next edit of the same row takes the update path. New rows are tied to the
        /// currently selected client.
        /// </summary>
        public async void SaveBankDetails(object sender, RowValidatingEventArgs args)
        {
            MsgStatusBar = "";
            try
            {
                Logger.Debug("Entered SaveBankDetails");

                using (var db = new MainContext())
                {
                    // The as cast gives null for a row of another type; the record.Id access then
                    // throws, and the catch reports it.
                    var record = (args.RowData as BankDetails);
                    if (record.Id == 0)
                    {
                        record.TPClientId = selectedClientID;
                        db.dbBankDetails.Add(record);
                        await db.SaveChangesAsync();
                    }
                    else
                    {
                        db.Entry(record).State = EntityState.Modified;
                        await db.SaveChangesAsync();
                    }
                }

                Logger.Debug("Exited SaveBankDetails");
            }
            catch (Exception ex)
            {
                MsgStatusBar = Logger.ErrorMsg(ex);
            }
        }

        /// <summary>
        /// Same insert-or-update pattern as SaveBankDetails, applied to document list rows. Only
        /// the row's fields are stored; no file is sent.
        /// </summary>
        public async void SaveDocumentUploadMaster(object sender, RowValidatingEventArgs args)
        {
            MsgStatusBar = "";
            try
            {
                Logger.Debug("Entered SaveDocumentUploadMaster");

                using (var db = new MainContext())
                {
                    var record = (args.RowData as DocumentUpload);
                    if (record.Id == 0)
                    {
                        record.TPClientId = selectedClientID;
                        db.dbDocumentUploadMaster.Add(record);
                        await db.SaveChangesAsync();
                    }
                    else
                    {
                        db.Entry(record).State = EntityState.Modified;
                        await db.SaveChangesAsync();
                    }
                }

                Logger.Debug("Exited SaveDocumentUploadMaster");
            }
            catch (Exception ex)
            {
                MsgStatusBar = Logger.ErrorMsg(ex);
            }
        }
        
        /// <summary>
        /// Asks for confirmation, lets the user pick a PDF, JPEG or PNG, sends it base64-encoded
        /// through DocumentUploadAsync and, on success, stores the returned document ID on the row
        /// and saves it. A null row returns at once without touching the progress panel.
        /// </summary>
        public async void UploadDocument(DocumentUpload sender)
        {
            DocumentUpload docUpload = sender;
            if (docUpload == null) return;
            try
            {                
                if (MessageBox.Show("Do you want to upload the document", "Upload Document", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
                {
                    ProgressPanel.apiLastAction = "";
                    ProgressPanel.dbLastAction = "";
                    ProgressPanel.inProgress = true;
                    // The short delays hand control back to the UI thread so the progress panel
                    // and its text repaint before the next step; the same pattern recurs below.
                    await Task.Delay(20);
                    var Browser = new System.Windows.Forms.OpenFileDialog();
                    // With this filter order, FilterIndex 1 is the PDF entry, so PDF is
                    // preselected in the dialog.
                    Browser.Filter = "Pdf File (*.pdf)|*.pdf|Jpeg File(*.jpeg)|*.jpeg|Png File (*.png)|*.png";
                    Browser.FilterIndex = 1;
                    Browser.Title = "Select Document to Upload";
                    // Cancelling returns before the final inProgress reset at the end of the
                    // method, so the panel is switched off here instead.
                    if (Browser.ShowDialog() == System.Windows.Forms.DialogResult.Cancel)
                    {
                        ProgressPanel.inProgress = false;
                        return;
                    }
                    MsgStatusBar = "";
                    UploadDocumentJson UploadDoc = new UploadDocumentJson();
                    string ct = "";
                    // The content type comes from the lower-cased file ending, so "Scan.PDF" gives
                    // "application/pdf". Any other ending, such as ".jpg", leaves ct as an empty
                    // string.
                    if (Browser.FileName.ToLower().EndsWith("pdf")) ct = "application/pdf";                    
                    else if (Browser.FileName.ToLower().EndsWith("png")) ct = "image/png";
                    else if (Browser.FileName.ToLower().EndsWith("jpeg")) ct = "image/jpeg";
                    UploadDoc.ct = ct;
                    // The whole file is read into memory and base64-encoded, which grows it by
                    // about a third; for example, 300 KB becomes about 400 KB of text.
                    UploadDoc.data = Convert.ToBase64String(File.ReadAllBytes(Browser.FileName));
                    UploadDoc.doc_nam = docUpload.DocumentName;
                    // Creates a session for the taxpayer being edited and stores it in the shared
                    // tpSession field, which the other API methods also overwrite.
                    tpSession = new TPSession(TPInfo.TPClientId);
                    ProgressPanel.progressText = "Uploading Document at GSTN...";
                    await Task.Delay(20);
                    var txnResp = await DocumentUploadAsync(tpSession, UploadDoc);
                    // The API outcome text is shown on the panel whether or not the upload
                    // succeeded.
                    ProgressPanel.apiLastAction = txnResp.TxnOutcome;
                    ProgressPanel.progressText = "Assigning Document ID and Saving...";
                    await Task.Delay(20);
                    // On failure nothing is saved, and the row keeps its previous DocumentID.
                    if (txnResp.IsSuccess)
                    {
                        docUpload.DocumentID = txnResp.DocumentId;
                        using (var db = new MainContext())
                        {
                            // Same zero-key rule as the grid handlers: a row not yet stored is
                            // inserted together with the returned document ID.
                            if (docUpload.Id == 0)
                            {
                                docUpload.TPClientId = selectedClientID;
                                db.dbDocumentUploadMaster.Add(docUpload);
                                await db.SaveChangesAsync();
                            }
                            else
                            {
                                db.Entry(docUpload).State = EntityState.Modified;
                                await db.SaveChangesAsync();
                            }
                        }
                    }
                    ProgressPanel.progressText = "";
                    await Task.Delay(20);
                }

            }
            catch (Exception ex)
            {
                // Exceptions here go to Logger.DBError with the panel, not to MsgStatusBar as in
                // the save methods.
                Logger.DBError(ex, ProgressPanel);
            }

            // Runs after success, after a "No" answer and after a caught exception; only the
            // cancel path returns before it.
            ProgressPanel.inProgress = false;
        }
        /// <summary>
        /// Passes the upload to DocumentAPI with the app's LogUploadDownloadJson setting and an
        /// empty last argument. Because the method is virtual, a derived class can replace the call
        /// without changing UploadDocument.
        /// </summary>
        public virtual async Task<TxnRespWithDocumentId> DocumentUploadAsync(APISession ApiSesssion, UploadDocumentJson jUploadDoc)
        {
            return await DocumentAPI.UploadDocumentAsync(ApiSesssion, jUploadDoc, App.AppSetting.LogUploadDownloadJson, "");
        }

        /// <summary>
        /// Needs the DocumentID from an earlier upload. It asks the API for the document's status,
        /// writes either the status or the error text onto the row, and saves the row whatever the
        /// result.
        /// </summary>
        public async void CheckDocumentStatus(DocumentUpload sender)
        {
            DocumentUpload docUpload = sender;
            if (docUpload == null) return;
            try
            {           
                if (string.IsNullOrEmpty(docUpload.DocumentID))
                {
                    MessageBox.Show("Document ID not present for checking status.");
                }
                else if (MessageBox.Show("Do you want to check Document Status (API Applicable)", "Check Document Status", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
                {
                    ProgressPanel.progressText = "";
                    ProgressPanel.apiLastAction = "";
                    ProgressPanel.dbLastAction = "";
                    ProgressPanel.inProgress = true;
                    await Task.Delay(20);
                    tpSession = new TPSession(TPInfo.TPClientId);
                    ProgressPanel.progressText = "Checking Document Status from GSTN...";
                    await Task.Delay(20);
                    var txnResp = await CheckDocStatusAsync(tpSession, docUpload.DocumentID);
                    if (txnResp.IsSuccess)
                    {
                        // Looks up a readable name for the returned code. If code C is listed with
                        // name N, DocStatus becomes "C-N"; an unlisted code is stored on its own.
                        var tpStatus = SharedLists.StatusCodeList.Where(x => x.Code == txnResp.DocumentStatus).Select(x => x.Name).FirstOrDefault();
                        if (tpStatus != null)
                            docUpload.DocStatus = txnResp.DocumentStatus + "-" + tpStatus;
                        else
                            docUpload.DocStatus = txnResp.DocumentStatus;
                    }
                    else
                    {
                        // On failure only ErrorMessage is set, and DocStatus keeps its earlier
                        // value.
                        docUpload.ErrorMessage = txnResp.TxnOutcome;
                    }
                    ProgressPanel.apiLastAction = txnResp.TxnOutcome;
                    ProgressPanel.progressText = "Saving to Database...";
                    await Task.Delay(20);

                    // The save runs for both outcomes, so an error message is stored with the row
                    // as well.
                    using (var db = new MainContext())
                    {
                        if (docUpload.Id == 0)
                        {
                            docUpload.TPClientId = selectedClientID;
                            db.dbDocumentUploadMaster.Add(docUpload);
                            await db.SaveChangesAsync();
                        }
                        else
                        {
                            db.Entry(docUpload).State = EntityState.Modified;
                            await db.SaveChangesAsync();
                        }
                    }
                    ProgressPanel.progressText = "";
                    await Task.Delay(20);
                }
            }
            catch (Exception ex)
            {
                Logger.DBError(ex, ProgressPanel);
            }

            ProgressPanel.inProgress = false;
        }
        /// <summary>
        /// Passes the status query to DocumentAPI with the same logging setting; it is virtual for
        /// the same reason as DocumentUploadAsync.
        /// </summary>
        public virtual async Task<TxnRespWithDocumentStatus> CheckDocStatusAsync(APISession ApiSesssion, string DocumentId)
        {
            return await DocumentAPI.GetDocumentStatusAsync(ApiSesssion, DocumentId, App.AppSetting.LogUploadDownloadJson, "");
        }

        /// <summary>
        /// Downloads the stored document by its ID, writes it to a "Downloaded Document" folder
        /// under the application's base directory, and asks the operating system to open it.
        /// </summary>
        public async void ViewDocument(DocumentUpload sender)
        {
            DocumentUpload docUpload = sender;
            if (docUpload == null) return;
            try
            {
                if (string.IsNullOrEmpty(docUpload.DocumentID))
                {
                    MessageBox.Show("Document ID not present for checking status.");
                }
                else if (MessageBox.Show("Do you want to check Document Status (API Applicable)", "Check Document Status", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
                {
                    ProgressPanel.progressText = "";
                    ProgressPanel.apiLastAction = "";
                    ProgressPanel.dbLastAction = "";
                    ProgressPanel.inProgress = true;
                    await Task.Delay(20);
                    tpSession = new TPSession(TPInfo.TPClientId);
                    ProgressPanel.progressText = "Downloading Document from GSTN...";
                    await Task.Delay(20);
                    var txnResp = await DownloadDocAsync(tpSession, docUpload.DocumentID);
                    ProgressPanel.apiLastAction = txnResp.TxnOutcome;
                    ProgressPanel.progressText = "Opening Document...";
                    await Task.Delay(20);
                    if (txnResp.IsSuccess && txnResp.RespObj != null)
                    {
                        // Creates the download folder the first time it is needed.
                        if (!Directory.Exists(AppDomain.CurrentDomain.BaseDirectory + @"Downloaded Document"))
                        {
                            Directory.CreateDirectory(AppDomain.CurrentDomain.BaseDirectory + @"Downloaded Document");
                        }
                        // The file name is built from the session's GSTIN and the returned
                        // document name. For example, GSTIN G, name "Lease" and ct
                        // "application/pdf" give "G-Lease.pdf". An existing file with that name is
                        // overwritten by WriteAllBytes, and an unrecognised content type gets no
                        // extension.
                        string filepath = AppDomain.CurrentDomain.BaseDirectory + @"Downloaded Document\" + tpSession.ApiLoginDetails.GSTIN + "-" + txnResp.RespObj.doc_nam;
                        if (txnResp.RespObj.ct.Contains("pdf")) filepath += ".pdf";
                        if (txnResp.RespObj.ct.Contains("jpeg")) filepath += ".jpeg";
                        if (txnResp.RespObj.ct.Contains("png")) filepath += ".png";

                        File.WriteAllBytes(filepath, Convert.FromBase64String(txnResp.RespObj.data));
                        // Starts the file by its path, so the program associated with its
                        // extension opens it.
                        Process.Start(new ProcessStartInfo(filepath));
                    }
                    ProgressPanel.progressText = "";
                    await Task.Delay(20);
                }
            }
            catch (Exception ex)
            {
                Logger.DBError(ex, ProgressPanel);
            }

            ProgressPanel.inProgress = false;
        }

        /// <summary>
        /// Requests the download typed as UploadDocumentJson, so the response carries the same ct,
        /// data and doc_nam fields that the upload sends.
        /// </summary>
        public virtual async Task<TxnRespWithObj<UploadDocumentJson>> DownloadDocAsync(APISession ApiSesssion, string DocumentId)
        {
            return await DocumentAPI.DownloadDocumentAsync<UploadDocumentJson>(ApiSesssion, DocumentId, App.AppSetting.LogUploadDownloadJson, "");
        }
       
        /// <summary>
        /// Same row pattern for return filing status rows, except the key is ID and new rows also
        /// take the currently selected financial year.
        /// </summary>
        public async void SaveReturnDetails(object sender, RowValidatingEventArgs args)
        {
            MsgStatusBar = "";
            try
            {
                Logger.Debug("Entered SaveReturnDetails");

                using (var db = new MainContext())
                {
                    var record = (args.RowData as RetFileStatus);
                    if (record.ID == 0)
                    {
                        record.FY = SelectedFY;
                        record.TPClientId = selectedClientID;
                        db.dbRetFileStatus.Add(record);
                        await db.SaveChangesAsync();
                    }
                    else
                    {
                        db.Entry(record).State = EntityState.Modified;
                        await db.SaveChangesAsync();
                    }
                }

                Logger.Debug("Exited SaveReturnDetails");
            }
            catch (Exception ex)
            {
                MsgStatusBar = Logger.ErrorMsg(ex);
            }
        }

        /// <summary>
        /// Same insert-or-update row handler, applied to OtherRegDetails rows.
        /// </summary>
        public async void SaveRegDetails(object sender, RowValidatingEventArgs args)
        {
            MsgStatusBar = "";
            try
            {
                Logger.Debug("Entered SaveRegDetails");

                using (var db = new MainContext())
                {
                    var record = (args.RowData as OtherRegDetails);
                    if (record.Id == 0)
                    {
                        record.TPClientId = selectedClientID;
                        db.dbOtherRegDetails.Add(record);
                        await db.SaveChangesAsync();
                    }
                    else
                    {
                        db.Entry(record).State = EntityState.Modified;
                        await db.SaveChangesAsync();
                    }
                }

                Logger.Debug("Exited SaveRegDetails");
            }
            catch (Exception ex)
            {
                MsgStatusBar = Logger.ErrorMsg(ex);
            }
        }

        /// <summary>
        /// Same insert-or-update row handler, applied to TPHsnSac rows.
        /// </summary>
        public async void SaveHsnDetails(object sender, RowValidatingEventArgs args)
        {
            MsgStatusBar = "";
            try
            {
                Logger.Debug("Entered SaveHsnDetails");

                using (var db = new MainContext())
                {
                    var record = (args.RowData as TPHsnSac);
                    if (record.Id == 0)
                    {
                        record.TPClientId = selectedClientID;
                        db.dbTPHsnSac.Add(record);
                        await db.SaveChangesAsync();
                    }
                    else
                    {
                        db.Entry(record).State = EntityState.Modified;
                        await db.SaveChangesAsync();
                    }
                }

                Logger.Debug("Exited SaveHsnDetails");
            }
            catch (Exception ex)
            {
                MsgStatusBar = Logger.ErrorMsg(ex);
            }
        }

        /// <summary>
        /// For a new record, discards the unsaved TPInfo by reloading the taxpayer stored under
        /// selectedClientID. FirstOrDefaultAsync returns null when no row matches, leaving TPInfo
        /// null. For an existing record nothing is reloaded; the form is only locked.
        /// </summary>
        public async void CancelClick()
        {
            MsgStatusBar = "";
            try
            {
                Logger.Debug("Entered CancelClick");

                if (blnNewRecord)
                {
                    using (var db = new MainContext())
                    {
                        TPInfo = await (from x in db.dbTaxPayerInfo
                                        where x.TPClientId == selectedClientID
                                        select x).Select(p => p).FirstOrDefaultAsync();
                        // Tells bindings that TPInfo now refers to the reloaded object.
                        RaisePropertyChanged("TPInfo");
                    }
                }

                blnNewRecord = false;
                TPInfoEnabled = false;

                Logger.Debug("Exited CancelClick");
            }
            catch (Exception ex)
            {
                MsgStatusBar = Logger.ErrorMsg(ex);
            }

            AutoFillEnable = true;
        }

        /// <summary>
        /// Creates a session for the current taxpayer, calls RegisterDSCAsync with a fixed string
        /// argument, and shows the outcome text in the status bar.
        /// </summary>
        public async void RegisterDSC()
        {
            MsgStatusBar = "";
            try
            {
                Logger.Debug("Entered RegisterDSC");

                TxnResp txnResp = null;
                tpSession = new TPSession(TPInfo.TPClientId);
                txnResp= await RegisterDSCAsync(tpSession, "072017");
                MsgStatusBar = txnResp.TxnOutcome;

                Logger.Debug("Exited RegisterDSC");
            }
            catch (Exception ex)
            {
                MsgStatusBar = Logger.ErrorMsg(ex);
            }
        }
    }
}
