/*
 * Copies auditor and taxpayer details into the certificate models behind the GSTR-9C upload
 * screen, and starts certificate output. The two combo-box handlers copy the chosen AuditorDetails
 * into AuditorRecomOnAdditionalLiability and CertificateDetails. They also push the auditor's FRN
 * and login password straight into the txtFRN and txtMemberPassword controls. The two fill buttons
 * copy the taxpayer's address from TPInformation, plus the first additional place of business,
 * into CertificateDetails and CertificateTextDetailsPartB1. The print and export handlers both
 * call PreviewPrintGstr9cCertificate, differing only in the flag they pass. The selection and fill
 * handlers catch any exception and hand it to Logger.DBError with ProgressPanel rather than
 * letting it propagate.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using EvviTo.Core;
using static EvviTo.Core.Gstr9C;
using static EvviTo.Core.SharedModel;
using Newtonsoft.Json;
using Syncfusion.XlsIO;
using Syncfusion.Data.Extensions;

namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// Interaction logic for GSTR9CUpload.xaml
    /// </summary>
    public partial class GSTR9CUpload : ApiUCBase
    {
        /// <summary>
        /// Always fills the additional-liability recommendation block from the chosen auditor, but
        /// fills CertificateDetails only while its Signatory is empty. For example, if auditor A
        /// was picked in the certification combo and auditor B is then picked here, the certificate
        /// keeps A and the recommendation gets B. The FRN and password boxes show B, because they
        /// are overwritten unconditionally.
        /// </summary>
        private void cboAuditorVerification_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                // The as-casts give null when the selection is cleared or the item is not
                // AuditorDetails, and the null check then skips all copying. A sender that is not
                // a ComboBox throws NullReferenceException, which the catch below logs.
                AuditorDetails AuditorSelected = (sender as ComboBox).SelectedItem as AuditorDetails;
                if (AuditorSelected != null)
                {
                    // Every value falls back to an empty string, so a missing auditor field clears
                    // the target rather than leaving null in it.
                    AuditorRecomOnAdditionalLiability.Signatory = AuditorSelected?.AuditorName ?? "";
                    // Place is taken from the auditor's city, the same source as AuditorCity two
                    // lines down.
                    AuditorRecomOnAdditionalLiability.Place = AuditorSelected?.AuditorCity ?? "";
                    AuditorRecomOnAdditionalLiability.MembershipNo = AuditorSelected?.MembershipNo ?? "";
                    AuditorRecomOnAdditionalLiability.AuditorBuildingNo = AuditorSelected?.AuditorBuildingNo ?? "";
                    AuditorRecomOnAdditionalLiability.AuditorFlatNo = AuditorSelected?.AuditorFlatNo ?? "";
                    AuditorRecomOnAdditionalLiability.AuditorBuildingName = AuditorSelected?.AuditorBuildingName ?? "";
                    AuditorRecomOnAdditionalLiability.AuditorRoadStreet = AuditorSelected?.AuditorRoadStreet ?? "";
                    AuditorRecomOnAdditionalLiability.AuditorCity = AuditorSelected?.AuditorCity ?? "";
                    AuditorRecomOnAdditionalLiability.AuditorDistrict = AuditorSelected?.AuditorDistrict ?? "";
                    AuditorRecomOnAdditionalLiability.AuditorState = AuditorSelected?.AuditorState ?? "";
                    AuditorRecomOnAdditionalLiability.AuditorPincode = AuditorSelected?.AuditorPincode ?? "";
                    AuditorRecomOnAdditionalLiability.AuditorPAN = AuditorSelected?.AuditorPAN ?? "";
                    // Signatory serves as the marker that the certificate already has an auditor;
                    // an empty or null name counts as not yet chosen.
                    if (string.IsNullOrEmpty(CertificateDetails.Signatory))
                    {
                        CertificateDetails.Signatory = AuditorSelected?.AuditorName ?? "";
                        CertificateDetails.MembershipNo = AuditorSelected?.MembershipNo ?? "";
                        CertificateDetails.AuditorBuildingNo = AuditorSelected?.AuditorBuildingNo ?? "";
                        CertificateDetails.AuditorFlatNo = AuditorSelected?.AuditorFlatNo ?? "";
                        CertificateDetails.AuditorBuildingName = AuditorSelected?.AuditorBuildingName ?? "";
                        CertificateDetails.AuditorRoadStreet = AuditorSelected?.AuditorRoadStreet ?? "";
                        CertificateDetails.AuditorCity = AuditorSelected?.AuditorCity ?? "";
                        CertificateDetails.AuditorDistrict = AuditorSelected?.AuditorDistrict ?? "";
                        CertificateDetails.AuditorState = AuditorSelected?.AuditorState ?? "";
                        CertificateDetails.AuditorPincode = AuditorSelected?.AuditorPincode ?? "";
                        CertificateDetails.Place = AuditorSelected?.AuditorCity ?? "";
                    }
                    // FRN and password are written to the controls, not to either model, so they
                    // follow whichever combo changed last.
                    txtFRN.Text = AuditorSelected?.FRN ?? "";
                    txtMemberPassword.Password = AuditorSelected?.LoginPasssword ?? "";
                }
            }
            catch (Exception ex)
            {
                // Assignments made before a failure are not rolled back; the models keep whatever
                // was already copied.
                Logger.DBError(ex, ProgressPanel);
            }
        }
        /// <summary>
        /// Unlike the verification handler, this one overwrites CertificateDetails unconditionally.
        /// It leaves the recommendation block untouched and copies no PAN.
        /// </summary>
        private void cboAuditorCertification_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                AuditorDetails AuditorSelected = (sender as ComboBox).SelectedItem as AuditorDetails;
                if (AuditorSelected != null)
                {
                    CertificateDetails.Signatory = AuditorSelected?.AuditorName ?? "";
                    CertificateDetails.MembershipNo = AuditorSelected?.MembershipNo ?? "";
                    CertificateDetails.AuditorBuildingNo = AuditorSelected?.AuditorBuildingNo ?? "";
                    CertificateDetails.AuditorFlatNo = AuditorSelected?.AuditorFlatNo ?? "";
                    CertificateDetails.AuditorBuildingName = AuditorSelected?.AuditorBuildingName ?? "";
                    CertificateDetails.AuditorRoadStreet = AuditorSelected?.AuditorRoadStreet ?? "";
                    CertificateDetails.AuditorCity = AuditorSelected?.AuditorCity ?? "";
                    CertificateDetails.AuditorDistrict = AuditorSelected?.AuditorDistrict ?? "";
                    CertificateDetails.AuditorState = AuditorSelected?.AuditorState ?? "";
                    CertificateDetails.AuditorPincode = AuditorSelected?.AuditorPincode ?? "";
                    CertificateDetails.Place = AuditorSelected?.AuditorCity ?? "";
                    // These are the same two controls the verification handler sets, so the last
                    // selection in either combo wins.
                    txtFRN.Text = AuditorSelected?.FRN ?? "";
                    txtMemberPassword.Password = AuditorSelected?.LoginPasssword ?? "";
                }
            }
            catch (Exception ex)
            {
                Logger.DBError(ex, ProgressPanel);
            }
        }
        /// <summary>
        /// Fills the taxpayer block of CertificateDetails and the principal and additional address
        /// blocks of CertificateTextDetailsPartB1. Each block is written only when its model and
        /// TPInformation are both non-null.
        /// </summary>
        private void btnFillFromMasterPartB1_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (CertificateDetails != null && TPInformation != null)
                {
                    // TaxPayerName and, below, GSTIN come from this class's own members rather
                    // than from TPInformation.
                    CertificateDetails.TaxPayerName = TaxPayerName;
                    // TPInformation maps to the certificate fields as follows: Flat to BuildingNo,
                    // FloorNo to FlatNo, Premises to BuildingName, Locality to City, and CityDist
                    // to District. Keep this mapping in step with the Part B1 block below and the
                    // Part B2 handler.
                    CertificateDetails.TaxPayerBuildingNo = TPInformation?.Flat ?? "";
                    CertificateDetails.TaxPayerFlatNo = TPInformation?.FloorNo ?? "";
                    CertificateDetails.TaxPayerBuildingName = TPInformation?.Premises ?? "";
                    CertificateDetails.TaxPayerRoadStreet = TPInformation?.Street ?? "";
                    CertificateDetails.TaxPayerCity = TPInformation?.Locality ?? "";
                    CertificateDetails.TaxPayerDistrict = TPInformation?.CityDist ?? "";
                    CertificateDetails.TaxPayerState = TPInformation?.State ?? "";
                    CertificateDetails.TaxPayerPincode = TPInformation?.PIN ?? "";
                }
                if (CertificateTextDetailsPartB1 != null && TPInformation != null)
                {
                    CertificateTextDetailsPartB1.GSTIN = GSTIN;
                    CertificateTextDetailsPartB1.PrincipalAddrBuildingNo = TPInformation?.Flat ?? "";
                    CertificateTextDetailsPartB1.PrincipalAddrFlatNo = TPInformation?.FloorNo ?? "";
                    CertificateTextDetailsPartB1.PrincipalAddrBuildingName = TPInformation?.Premises ?? "";
                    CertificateTextDetailsPartB1.PrincipalAddrRoadStreet = TPInformation?.Street ?? "";
                    CertificateTextDetailsPartB1.PrincipalAddrCity = TPInformation?.Locality ?? "";
                    CertificateTextDetailsPartB1.PrincipalAddrDistrict = TPInformation?.CityDist ?? "";
                    CertificateTextDetailsPartB1.PrincipalAddrState = TPInformation?.State ?? "";
                    CertificateTextDetailsPartB1.PrincipalAddrPincode = TPInformation?.PIN ?? "";
                    // Only the first additional place of business is used. When the list is empty,
                    // FirstOrDefault returns null and the existing additional-address fields are
                    // left as they were.
                    if (AddPlaceOfBusinessList != null)
                    {
                        AddlPlaceOfBuss AdditionalAddressSelected = AddPlaceOfBusinessList?.FirstOrDefault();
                        if (AdditionalAddressSelected != null)
                        {
                            CertificateTextDetailsPartB1.AdditionalAddrBuildingNo = AdditionalAddressSelected?.BuildingNo ?? "";
                            CertificateTextDetailsPartB1.AdditionalAddrFlatNo = AdditionalAddressSelected?.FloorNo ?? "";
                            CertificateTextDetailsPartB1.AdditionalAddrBuildingName = AdditionalAddressSelected?.NameOfPremises ?? "";
                            CertificateTextDetailsPartB1.AdditionalAddrRoadStreet = AdditionalAddressSelected?.RoadStreet ?? "";
                            CertificateTextDetailsPartB1.AdditionalAddrCity = AdditionalAddressSelected?.LocalityVillage ?? "";
                            CertificateTextDetailsPartB1.AdditionalAddrDistrict = AdditionalAddressSelected?.District ?? "";
                            CertificateTextDetailsPartB1.AdditionalAddrState = AdditionalAddressSelected?.State ?? "";
                            CertificateTextDetailsPartB1.AdditionalAddrPincode = AdditionalAddressSelected?.PinCode ?? "";
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.DBError(ex, ProgressPanel);
            }
        }
        /// <summary>
        /// Same taxpayer mapping as the Part B1 handler, but CertificateTextDetailsPartB1 and the
        /// additional address are not touched.
        /// </summary>
        private void btnFillFromMasterPartB2_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (CertificateDetails != null && TPInformation != null)
                {
                    CertificateDetails.TaxPayerName = TaxPayerName;
                    CertificateDetails.TaxPayerBuildingNo = TPInformation?.Flat ?? "";
                    CertificateDetails.TaxPayerFlatNo = TPInformation?.FloorNo ?? "";
                    CertificateDetails.TaxPayerBuildingName = TPInformation?.Premises ?? "";
                    CertificateDetails.TaxPayerRoadStreet = TPInformation?.Street ?? "";
                    CertificateDetails.TaxPayerCity = TPInformation?.Locality ?? "";
                    CertificateDetails.TaxPayerDistrict = TPInformation?.CityDist ?? "";
                    CertificateDetails.TaxPayerState = TPInformation?.State ?? "";
                    CertificateDetails.TaxPayerPincode = TPInformation?.PIN ?? "";
                }
            }
            catch (Exception ex)
            {
                Logger.DBError(ex, ProgressPanel);
            }
        }
        private void btnPrintCert_Click(object sender, RoutedEventArgs e)
        {
            // Passes false, while the Word-export handler below passes true, so this flag is the
            // only thing that chooses between the two outputs.
            PreviewPrintGstr9cCertificate(false);
        }
        private void btnExportCertificateToWord_Click(object sender, RoutedEventArgs e)
        {
            PreviewPrintGstr9cCertificate(true);
        }
    }
}
