/*
 * Binds a loaded Gstr9C record to this control, then files the return and polls its filing status.
 * LoadDatasourceDependentObject makes sure every single-row table in the record holds a row, and
 * it makes each control property point at that same row. It also creates any missing multi-row
 * collections, colours the certificate and signing buttons to show progress, and fills the auditor
 * FRN and password fields. Filing checks licence, signing and status preconditions, asks for
 * confirmation, fetches the RETSUM summary payload and submits it unchanged through GSTR9CAPI. It
 * then writes the acknowledgement and date back to DataSource. The status check polls each pending
 * status row in turn, then raises events and saves.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using EvviTo.API;
using EvviTo.Controls.Common;
using EvviTo.Core;

namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// Interaction logic for GSTR9CUpload.xaml
    /// </summary>
    public partial class GSTR9CUpload : ApiUCBase
    {
        /// <summary>
        /// Expects a non-null ds. A null ds makes the first property access throw, and
        /// Logger.DBError logs the exception, so nothing is bound. Each single-row table follows
        /// the same pattern. If its collection has rows, the first row becomes the control's
        /// property. Otherwise a fresh collection is created with one new row stamped with
        /// ds.Gstr9CId. Either way the property and ds hold the same instance, so edits made
        /// through the property land in ds. For example, when Table5 has three rows, only the first
        /// is bound and the other two stay in ds unchanged.
        /// </summary>
        void LoadDatasourceDependentObject(EvviTo.Core.Gstr9C ds)
        {
            try
            {
                if (ds.Table5_ReconciliationOfGrossTurnover != null && ds.Table5_ReconciliationOfGrossTurnover.Count > 0)
                {
                    Table5_ReconciliationOfGrossTurnover = ds.Table5_ReconciliationOfGrossTurnover.FirstOrDefault();
                }
                else
                {
                    // This branch covers both a null and an empty collection. An empty collection
                    // is replaced rather than reused, so any outside reference to the old
                    // collection will not see the new row.
                    ds.Table5_ReconciliationOfGrossTurnover = new System.Collections.ObjectModel.ObservableCollection<EvviTo.Core.Gstr9C.Table5ReconciliationOfGrossTurnover>();
                    Table5_ReconciliationOfGrossTurnover = new EvviTo.Core.Gstr9C.Table5ReconciliationOfGrossTurnover();
                    Table5_ReconciliationOfGrossTurnover.Gstr9CId = ds.Gstr9CId;
                    // The row is added after the property is assigned, so the collection and the
                    // property share one object and not two copies.
                    ds.Table5_ReconciliationOfGrossTurnover.Add(Table5_ReconciliationOfGrossTurnover);
                }
                if (ds.Table7_ReconciliationOfTaxableTurnover != null && ds.Table7_ReconciliationOfTaxableTurnover.Count > 0)
                {
                    Table7_ReconciliationOfTaxableTurnover = ds.Table7_ReconciliationOfTaxableTurnover.FirstOrDefault();
                }
                else
                {
                    ds.Table7_ReconciliationOfTaxableTurnover = new System.Collections.ObjectModel.ObservableCollection<EvviTo.Core.Gstr9C.Table7ReconciliationOfTaxableTurnover>();
                    Table7_ReconciliationOfTaxableTurnover = new EvviTo.Core.Gstr9C.Table7ReconciliationOfTaxableTurnover();
                    Table7_ReconciliationOfTaxableTurnover.Gstr9CId = ds.Gstr9CId;
                    ds.Table7_ReconciliationOfTaxableTurnover.Add(Table7_ReconciliationOfTaxableTurnover);
                }
                if (ds.Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable != null && ds.Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable.Count > 0)
                {
                    Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable = ds.Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable.FirstOrDefault();
                }
                else
                {
                    ds.Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable = new System.Collections.ObjectModel.ObservableCollection<EvviTo.Core.Gstr9C.Table9ReconciliationOfRateWiseLiabilityAndAmtPayable>();
                    Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable = new EvviTo.Core.Gstr9C.Table9ReconciliationOfRateWiseLiabilityAndAmtPayable();
                    Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable.Gstr9CId = ds.Gstr9CId;
                    ds.Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable.Add(Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable);
                }
                if (ds.Table11_AdditionalAmtPayableButNotPaid != null && ds.Table11_AdditionalAmtPayableButNotPaid.Count > 0)
                {
                    Table11_AdditionalAmtPayableButNotPaid = ds.Table11_AdditionalAmtPayableButNotPaid.FirstOrDefault();
                }
                else
                {
                    ds.Table11_AdditionalAmtPayableButNotPaid = new System.Collections.ObjectModel.ObservableCollection<EvviTo.Core.Gstr9C.Table11AdditionalAmtPayableButNotPaid>();
                    Table11_AdditionalAmtPayableButNotPaid = new EvviTo.Core.Gstr9C.Table11AdditionalAmtPayableButNotPaid();
                    Table11_AdditionalAmtPayableButNotPaid.Gstr9CId = ds.Gstr9CId;
                    ds.Table11_AdditionalAmtPayableButNotPaid.Add(Table11_AdditionalAmtPayableButNotPaid);
                }
                if (ds.Table12_ReconciliationOfNetItc != null && ds.Table12_ReconciliationOfNetItc.Count > 0)
                {
                    Table12_ReconciliationOfNetItc = ds.Table12_ReconciliationOfNetItc.FirstOrDefault();
                }
                else
                {
                    ds.Table12_ReconciliationOfNetItc = new System.Collections.ObjectModel.ObservableCollection<EvviTo.Core.Gstr9C.Table12ReconciliationOfNetItc>();
                    Table12_ReconciliationOfNetItc = new EvviTo.Core.Gstr9C.Table12ReconciliationOfNetItc();
                    Table12_ReconciliationOfNetItc.Gstr9CId = ds.Gstr9CId;
                    ds.Table12_ReconciliationOfNetItc.Add(Table12_ReconciliationOfNetItc);
                }
                if (ds.Table14_ReconciliationOfItcDeclInGstr9WithItcAvail != null && ds.Table14_ReconciliationOfItcDeclInGstr9WithItcAvail.Count > 0)
                {
                    Table14_ReconciliationOfItcDeclInGstr9WithItcAvail = ds.Table14_ReconciliationOfItcDeclInGstr9WithItcAvail.FirstOrDefault();
                }
                else
                {
                    ds.Table14_ReconciliationOfItcDeclInGstr9WithItcAvail = new System.Collections.ObjectModel.ObservableCollection<EvviTo.Core.Gstr9C.Table14ReconciliationOfItcDeclInGstr9WithItcAvail>();
                    Table14_ReconciliationOfItcDeclInGstr9WithItcAvail = new EvviTo.Core.Gstr9C.Table14ReconciliationOfItcDeclInGstr9WithItcAvail();
                    Table14_ReconciliationOfItcDeclInGstr9WithItcAvail.Gstr9CId = ds.Gstr9CId;
                    ds.Table14_ReconciliationOfItcDeclInGstr9WithItcAvail.Add(Table14_ReconciliationOfItcDeclInGstr9WithItcAvail);
                }
                if (ds.Table16_TaxPayableOnUnReconciledDifferenceInItc != null && ds.Table16_TaxPayableOnUnReconciledDifferenceInItc.Count > 0)
                {
                    Table16_TaxPayableOnUnReconciledDifferenceInItc = ds.Table16_TaxPayableOnUnReconciledDifferenceInItc.FirstOrDefault();
                }
                else
                {
                    ds.Table16_TaxPayableOnUnReconciledDifferenceInItc = new System.Collections.ObjectModel.ObservableCollection<EvviTo.Core.Gstr9C.Table16TaxPayableOnUnReconciledDifferenceInItc>();
                    Table16_TaxPayableOnUnReconciledDifferenceInItc = new EvviTo.Core.Gstr9C.Table16TaxPayableOnUnReconciledDifferenceInItc();
                    Table16_TaxPayableOnUnReconciledDifferenceInItc.Gstr9CId = ds.Gstr9CId;
                    ds.Table16_TaxPayableOnUnReconciledDifferenceInItc.Add(Table16_TaxPayableOnUnReconciledDifferenceInItc);
                }
                if (ds.AuditorRecomOnAdditionalLiability != null && ds.AuditorRecomOnAdditionalLiability.Count > 0)
                {
                    AuditorRecomOnAdditionalLiability = ds.AuditorRecomOnAdditionalLiability.FirstOrDefault();
                }
                else
                {
                    ds.AuditorRecomOnAdditionalLiability = new System.Collections.ObjectModel.ObservableCollection<EvviTo.Core.Gstr9C.AuditorRecommendationOnAdditionalLiability>();
                    AuditorRecomOnAdditionalLiability = new EvviTo.Core.Gstr9C.AuditorRecommendationOnAdditionalLiability();
                    AuditorRecomOnAdditionalLiability.Gstr9CId = ds.Gstr9CId;
                    ds.AuditorRecomOnAdditionalLiability.Add(AuditorRecomOnAdditionalLiability);
                }
                // A new certificate row starts with the taxpayer name and the address parts from
                // TPInformation. Each address part becomes an empty string when TPInformation or
                // that field is null. An existing row keeps its saved values and is not refreshed.
                if (ds.CertificateDetails != null && ds.CertificateDetails.Count > 0)
                {
                    CertificateDetails = ds.CertificateDetails.FirstOrDefault();
                }
                else
                {
                    ds.CertificateDetails = new System.Collections.ObjectModel.ObservableCollection<EvviTo.Core.Gstr9C.CertData>();
                    CertificateDetails = new EvviTo.Core.Gstr9C.CertData();
                    CertificateDetails.Gstr9CId = ds.Gstr9CId;
                    CertificateDetails.TaxPayerName = TaxPayerName;
                    CertificateDetails.TaxPayerBuildingNo = TPInformation?.Flat ?? "";
                    CertificateDetails.TaxPayerFlatNo = TPInformation?.FloorNo ?? "";
                    CertificateDetails.TaxPayerBuildingName = TPInformation?.Premises ?? "";
                    CertificateDetails.TaxPayerRoadStreet = TPInformation?.Street ?? "";
                    CertificateDetails.TaxPayerCity = TPInformation?.Locality ?? "";
                    CertificateDetails.TaxPayerDistrict = TPInformation?.CityDist ?? "";
                    CertificateDetails.TaxPayerState = TPInformation?.State ?? "";
                    CertificateDetails.TaxPayerPincode = TPInformation?.PIN ?? "";
                    ds.CertificateDetails.Add(CertificateDetails);
                }
                if (ds.CertificateTextDetailsPartB1 != null && ds.CertificateTextDetailsPartB1.Count > 0)
                {
                    CertificateTextDetailsPartB1 = ds.CertificateTextDetailsPartB1.FirstOrDefault();
                    // Unlike the other existing rows, a stored Part B1 row has its GSTIN
                    // overwritten with the control's current GSTIN on every load.
                    CertificateTextDetailsPartB1.GSTIN = GSTIN;
                }
                else
                {
                    ds.CertificateTextDetailsPartB1 = new System.Collections.ObjectModel.ObservableCollection<EvviTo.Core.Gstr9C.CertTextPartB1>();
                    CertificateTextDetailsPartB1 = new EvviTo.Core.Gstr9C.CertTextPartB1();
                    CertificateTextDetailsPartB1.Gstr9CId = ds.Gstr9CId;
                    CertificateTextDetailsPartB1.GSTIN = GSTIN;
                    CertificateTextDetailsPartB1.PrincipalAddrBuildingNo = TPInformation?.Flat ?? "";
                    CertificateTextDetailsPartB1.PrincipalAddrFlatNo = TPInformation?.FloorNo ?? "";
                    CertificateTextDetailsPartB1.PrincipalAddrBuildingName = TPInformation?.Premises ?? "";
                    CertificateTextDetailsPartB1.PrincipalAddrRoadStreet = TPInformation?.Street ?? "";
                    CertificateTextDetailsPartB1.PrincipalAddrCity = TPInformation?.Locality ?? "";
                    CertificateTextDetailsPartB1.PrincipalAddrDistrict = TPInformation?.CityDist ?? "";
                    CertificateTextDetailsPartB1.PrincipalAddrState = TPInformation?.State ?? "";
                    CertificateTextDetailsPartB1.PrincipalAddrPincode = TPInformation?.PIN ?? "";
                    // The additional address comes only from the first entry of
                    // AddPlaceOfBusinessList. When the list is null or empty, or the first entry
                    // is not an AddlPlaceOfBuss, the pattern match fails and the additional
                    // address fields keep their defaults.
                    if (AddPlaceOfBusinessList?.FirstOrDefault() is EvviTo.Core.SharedModel.AddlPlaceOfBuss d)
                    {
                        CertificateTextDetailsPartB1.AdditionalAddrBuildingNo = d?.BuildingNo ?? "";
                        CertificateTextDetailsPartB1.AdditionalAddrFlatNo = d?.FloorNo ?? "";
                        CertificateTextDetailsPartB1.AdditionalAddrBuildingName = d?.NameOfPremises ?? "";
                        CertificateTextDetailsPartB1.AdditionalAddrRoadStreet = d?.RoadStreet ?? "";
                        CertificateTextDetailsPartB1.AdditionalAddrCity = d?.LocalityVillage ?? "";
                        CertificateTextDetailsPartB1.AdditionalAddrDistrict = d?.District ?? "";
                        CertificateTextDetailsPartB1.AdditionalAddrState = d?.State ?? "";
                        CertificateTextDetailsPartB1.AdditionalAddrPincode = d?.PinCode ?? "";
                    }
                    ds.CertificateTextDetailsPartB1.Add(CertificateTextDetailsPartB1);
                }
                if (ds.CertificateTextDetailsPartB2 != null && ds.CertificateTextDetailsPartB2.Count > 0)
                {
                    CertificateTextDetailsPartB2 = ds.CertificateTextDetailsPartB2.FirstOrDefault();
                }
                else
                {
                    ds.CertificateTextDetailsPartB2 = new System.Collections.ObjectModel.ObservableCollection<EvviTo.Core.Gstr9C.CertTextPartB2>();
                    CertificateTextDetailsPartB2 = new EvviTo.Core.Gstr9C.CertTextPartB2();
                    CertificateTextDetailsPartB2.Gstr9CId = ds.Gstr9CId;
                    ds.CertificateTextDetailsPartB2.Add(CertificateTextDetailsPartB2);
                }

                // These collections hold zero or more rows, so they are only created when null. No
                // placeholder row is added, and an existing empty collection is kept as it is.
                if (ds.CertPartB1Qualifications == null)
                {
                    ds.CertPartB1Qualifications = new System.Collections.ObjectModel.ObservableCollection<EvviTo.Core.Gstr9C.QualificationPartB1>();
                }
                if (ds.CertPartB2Qualifications == null)
                {
                    ds.CertPartB2Qualifications = new System.Collections.ObjectModel.ObservableCollection<EvviTo.Core.Gstr9C.QualificationPartB2>();
                }
                if (ds.Table6_ReasonsForReconciled == null)
                {
                    ds.Table6_ReasonsForReconciled = new System.Collections.ObjectModel.ObservableCollection<EvviTo.Core.Gstr9C.Table6ReasonsForReconcile>();
                }
                if (ds.Table8_ReasonsForReconciled == null)
                {
                    ds.Table8_ReasonsForReconciled = new System.Collections.ObjectModel.ObservableCollection<EvviTo.Core.Gstr9C.Table8ReasonsForReconcile>();
                }
                if (ds.Table10_ReasonsForReconciled == null)
                {
                    ds.Table10_ReasonsForReconciled = new System.Collections.ObjectModel.ObservableCollection<EvviTo.Core.Gstr9C.Table10ReasonsForReconcile>();
                }
                if (ds.Table13_ReasonsForReconciled == null)
                {
                    ds.Table13_ReasonsForReconciled = new System.Collections.ObjectModel.ObservableCollection<EvviTo.Core.Gstr9C.Table13ReasonsForReconcile>();
                }
                if (ds.Table15_ReasonsForReconciled == null)
                {
                    ds.Table15_ReasonsForReconciled = new System.Collections.ObjectModel.ObservableCollection<EvviTo.Core.Gstr9C.Table15ReasonsForReconcile>();
                }
                if (ds.DocumentUploadDetails == null)
                {
                    ds.DocumentUploadDetails = new System.Collections.ObjectModel.ObservableCollection<EvviTo.Core.Gstr9C.DocumentUpload>();
                }

                // The certificate button turns green only when the generated text for the matching
                // mode has a first row with a non-empty Section1Line1. IsAuditor "Y" checks Part
                // B1 and "N" checks Part B2. Any other value, including null, leaves the button
                // black.
                if (ds.IsAuditor == "Y")
                {
                    if (ds.GeneratedCertificateTextPartB1.Count > 0 && !string.IsNullOrEmpty(ds.GeneratedCertificateTextPartB1.FirstOrDefault().Section1Line1))
                    {
                        btnGenerateCertificate.Foreground = System.Windows.Media.Brushes.Green;
                    }
                    else
                    {
                        btnGenerateCertificate.Foreground = System.Windows.Media.Brushes.Black;
                    }
                }
                else if (ds.IsAuditor == "N")
                {
                    if (ds.GeneratedCertificateTextPartB2.Count > 0 && !string.IsNullOrEmpty(ds.GeneratedCertificateTextPartB2.FirstOrDefault().Section1Line1))
                    {
                        btnGenerateCertificate.Foreground = System.Windows.Media.Brushes.Green;
                    }
                    else
                    {
                        btnGenerateCertificate.Foreground = System.Windows.Media.Brushes.Black;
                    }
                }
                else
                {
                    btnGenerateCertificate.Foreground = System.Windows.Media.Brushes.Black;
                }

                // The three signing buttons turn green together only when AuditedSignature is
                // non-empty and does not start with "HASH". In every other case all three are
                // first reset to black.
                if (!string.IsNullOrEmpty(ds.AuditedSignature) && !ds.AuditedSignature.StartsWith("HASH"))
                {
                    btnGenerateAndSignHash.Foreground = System.Windows.Media.Brushes.Green;
                    btnGenerateHashFile.Foreground = System.Windows.Media.Brushes.Green;
                    btnImportSignedHash.Foreground = System.Windows.Media.Brushes.Green;
                }
                else
                {
                    btnGenerateAndSignHash.Foreground = System.Windows.Media.Brushes.Black;
                    btnGenerateHashFile.Foreground = System.Windows.Media.Brushes.Black;
                    btnImportSignedHash.Foreground = System.Windows.Media.Brushes.Black;
                }
                // This check has to follow the reset above. A signature starting with "HASH" turns
                // only the hash-file button back to green. For example, "HASH…" leaves
                // generate-and-sign and import black but shows the hash-file button green.
                if (!string.IsNullOrEmpty(ds.AuditedSignature) && ds.AuditedSignature.StartsWith("HASH"))
                {
                    btnGenerateHashFile.Foreground = System.Windows.Media.Brushes.Green;
                }

                // CertificateDetails was set by the steps above, so these lookups must stay after
                // the certificate block. The auditor is matched on its membership number, and each
                // field gets an empty string when the list is null or nothing matches. The two
                // fields use separate searches over the same list.
                txtFRN.Text = AuditorMasterList?.FirstOrDefault(x => x.MembershipNo == CertificateDetails.MembershipNo)?.FRN ?? "";
                txtMemberPassword.Password = AuditorMasterList?.FirstOrDefault(x => x.MembershipNo == CertificateDetails.MembershipNo)?.LoginPasssword ?? "";
            }
            catch (Exception Ex)
            {
                Logger.DBError(Ex, ProgressPanel);
            }
        }

        /// <summary>
        /// Passes the selection change on to whoever subscribed to FYChanged. Nothing happens when
        /// there are no subscribers.
        /// </summary>
        private void FYSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            FYChanged?.Invoke(sender, e);
        }

        /// <summary>
        /// Passes the selection change on to ViewModeChanged subscribers in the same way, and does
        /// nothing when there are none.
        /// </summary>
        private void ViewModeSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ViewModeChanged?.Invoke(sender, e);
        }

        /// <summary>
        /// The checks run in order: licence version, an EVC OTP when SignType is "EVC", a signer
        /// PAN in SignID, and a status that does not already contain "Return Filed". A failed check
        /// shows a message and returns before InProgress is set, so no busy state needs undoing.
        /// </summary>
        private async void btnGSTR9CReturn_Click(object sender, RoutedEventArgs e)
        {
            if (!LicenseVersion)
            {
                MessageBox.Show("Facility available only in License Version of Software.");
                return;
            }

            if (SignType == "EVC" && string.IsNullOrEmpty(EVCOTP))
            {
                MessageBox.Show("EVC OTP Not provided. Please click on Get EVC OTP and enter EVC OTP and then click on File Return");
                return;
            }

            if (string.IsNullOrEmpty(SignID))
            {
                MessageBox.Show("PAN of Authorize Person Not given. Please provide the PAN and then try");
                return;
            }
      
            if (ReturnStatus?.Contains("Return Filed") ?? false)
            {
                MessageBox.Show("You can not File Return as it is already Filed for the selected period.");
                return;
            }

            try
            {
                // continue only if license avilable for this FY
                bool LicenseAvailable = Shared.CheckFYLicenseAvailable(LicenseYear, FY, LicenseVersion);

                // A return here leaves from inside the try. InProgress is still false at this
                // point, so skipping the reset at the end of the method leaves nothing busy.
                if (!LicenseAvailable)
                {
                    return;
                }
             
                MessageBoxResult messageBoxResult = MessageBox.Show("It is recommended to check the Download and check Final Data before Filing the Return using DSC / EVC. Do you want to File Return?", "File Return with DSC", MessageBoxButton.YesNo, MessageBoxImage.Question);
                if (messageBoxResult == MessageBoxResult.Yes)
                {
                    // The busy flag is raised before the await so the UI shows the operation
                    // running while the summary is fetched and filed.
                    InProgress = true;
                    ProgressPanel.progressText = "Compiling Data...";
                    TxnRespWithRefAck txnResp = await FileGSTR9CDetailsWithPayloadAsync(GstSession, FilingPeriod);
                    // Subscribers get the response whether or not filing succeeded, so they must
                    // check IsSuccess themselves.
                    FileGstr9CCompleted?.Invoke(this, txnResp);
                    ReturnAckNo = txnResp.RefOrAckNo;
                    // The acknowledgement and today's date are written even when filing failed.
                    // For example, a failed summary fetch stores an empty Arn alongside today's
                    // ArnDate.
                    DataSource.Arn = txnResp.RefOrAckNo;
                    this.ReturnDate = DateTime.Now.ToString("dd/MM/yyyy");
                    DataSource.ArnDate = DateTime.Now.ToString("dd/MM/yyyy");

                    // The status only changes to read-only once a non-empty acknowledgement came
                    // back. A failed attempt leaves the return open for a retry.
                    if (!string.IsNullOrEmpty(ReturnAckNo))
                    {
                        ReturnStatus = "Return Filed (Read Only)";
                    }
                    ProgressPanel.apiLastAction = txnResp.TxnOutcome;
                }
            }
            catch (Exception Ex)
            {
                // API or network exceptions are logged to the progress panel. The following line
                // still clears InProgress, as it also does when the user answers No.
                Logger.APIError(Ex, ProgressPanel);
            }
            InProgress = false;
        }

        /// <summary>
        /// Works in two steps. First it fetches the RETSUM summary for GSTIN and the period, then
        /// it submits that payload as is, with the signing details. Filing is attempted only when
        /// the fetch succeeds. When the fetch fails, the method returns the fetch's success flag
        /// and outcome with an empty RefOrAckNo. Exceptions from either API call propagate to the
        /// caller.
        /// </summary>
        public async Task<TxnRespWithRefAck> FileGSTR9CDetailsWithPayloadAsync(APISession ApiSession, string ReturnPeriod)
        {
            string gstr9CJSONPayload = "";
            ProgressPanel.progressText = "Communicating with server...";
            TxnRespWithPayload txnResp = await GSTR9CAPI.GetGstr9CDataSchedulePayloadAsync(ApiSession, "RETSUM", " Get GSTR9C Summary", GSTIN, ReturnPeriod, LogUploadDownloadJson);

            if (txnResp.IsSuccess)
            {
                gstr9CJSONPayload = txnResp.ResponsePayload;

                ProgressPanel.progressText = "Communicating with server...";

                // EVCOTP is passed for every sign type. The click handler only requires a value
                // when SignType is "EVC".
                TxnRespWithRefAck fileResp = await GSTR9CAPI.FileGstr9CWithPayloadAsync(ApiSession, ReturnPeriod, gstr9CJSONPayload, SignType, SignID, LogUploadDownloadJson, EVCOTP);

                return fileResp;
            }
            else
            {
                // The failure result is built from the fetch response, so callers read the same
                // TxnOutcome text they would see after a failed filing.
                return new TxnRespWithRefAck()
                {
                    IsSuccess = txnResp.IsSuccess,
                    RefOrAckNo = "",
                    TxnOutcome = txnResp.TxnOutcome
                };
            }
        }

        /// <summary>
        /// Polls every status row whose CheckedFlag is not 1, one request after another, and
        /// records each outcome in the progress panel. When the source is null, the loop is skipped
        /// but the events and the save below still run.
        /// </summary>
        private async void btnCheckReturnStatus_Click(object sender, RoutedEventArgs e)
        {
            ProgressPanel.apiLastAction = "";

            InProgress = true;
            try
            {
                EvviTo.API.TxnRespWithObj<EvviTo.Core.ReturnStatusModel> txnRespWithObj;
                if (DataSourceReturnStatus != null)
                {
                    // Changing CheckedFlag on the current row alters only the row and not the
                    // collection. This keeps the lazy Where enumeration valid while the loop runs.
                    foreach (var RetStatus in DataSourceReturnStatus?.Where(x => x.CheckedFlag != 1))
                    {
                        txnRespWithObj = await GetReturnStatusDataAsync(GstSession, GSTIN, FilingPeriod, RetStatus);
                        ProgressPanel.apiLastAction = txnRespWithObj.TxnOutcome;
                        if (txnRespWithObj.IsSuccess)
                        {
                            // A successful call with a null response object leaves the row
                            // unchanged, so the row is polled again on the next click.
                            if (txnRespWithObj.RespObj != null)
                            {
                                // A status code starting with "P" marks the row as done, so later
                                // clicks skip it. Rows with any other code stay pending but still
                                // receive the latest code, remark, acknowledgement and error
                                // details.
                                if (txnRespWithObj.RespObj.StatusCode.ToString().StartsWith("P"))
                                {
                                    RetStatus.CheckedFlag = 1;
                                }
                                RetStatus.StatusCode = txnRespWithObj?.RespObj?.StatusCode ?? "";
                                RetStatus.Remark = txnRespWithObj?.RespObj?.Remark ?? "";
                                RetStatus.AcknowledgementNo = txnRespWithObj?.RespObj?.AcknowledgementNo ?? "";
                                RetStatus.ReturnStatusErrorDetails = txnRespWithObj.RespObj.ReturnStatusErrorDetails;
                            }
                        }
                        else
                        {
                            // A failed call resets the flag to 0, which keeps the row in the next
                            // poll.
                            RetStatus.CheckedFlag = 0;
                        }
                    }
                }

                // The order is fixed: check completed, save begins, the save is awaited, save
                // completed. An exception at any point skips the remaining events, is logged, and
                // InProgress is still cleared.
                CheckReturnStatusCompleted?.Invoke(this, null);
                SaveReturnStatusDataBegin?.Invoke(null, null);
                await SaveReturnStatusData();
                SaveReturnStatusDataCompleted?.Invoke(null, null);
            }
            catch (Exception Ex)
            {
                Logger.Error(Ex);
            }
            InProgress = false;
        }
    }
}
