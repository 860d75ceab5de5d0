/*
 * Converts a loaded Gstr9C record into the JSON model objects used for the certificate form data,
 * the generated certificate text, the uploaded document lists and the certificate generation
 * request. Each method writes into a target object supplied by its caller and returns nothing, so
 * the caller only sees results in an object it passed in; AssignCertificateDetails and
 * AssignDataForGenerateCertificate create the nested cert_data first and then hand it to
 * AssignCertificateData. An IsAuditor value of exactly "Y" routes both the form data and the text
 * to the part B1 shapes, and any other value routes them to part B2. Only the first row of each
 * detail collection is read, null strings become empty strings, and qualification lists follow
 * ascending Id.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using EvviTo.JsonModels;
using static EvviTo.JsonModels.GSTR9CJson;
using static EvviTo.JsonModels.GSTR9CJson.GSTR9CData.GSTR9CCertificate;
using static EvviTo.JsonModels.GSTR9CGenerateCertificateJson;

namespace EvviTo.Core
{
    public static partial class GSTR9CTools
    {
        #region cert data
        /// <summary>
        /// Builds both halves of the certificate JSON. Each child object is created and attached to
        /// the parent before its filler runs, because the fillers write into the object they
        /// receive. A null jGSTR9CCertificateDetails throws NullReferenceException at the first
        /// assignment. The two fillers read separate parts of gstr9C and do not depend on each
        /// other's output, so their order does not matter.
        /// </summary>
        public static void AssignCertificateDetails(Gstr9C gstr9C, GSTR9CData.GSTR9CCertificate jGSTR9CCertificateDetails)
        {
            //certificate data
            jGSTR9CCertificateDetails.cert_data = new GSTR9CData.GSTR9CCertificate.CertData();
            AssignCertificateData(gstr9C, jGSTR9CCertificateDetails.cert_data);

            //certificate text
            jGSTR9CCertificateDetails.cert_text = new GSTR9CData.GSTR9CCertificate.CertText();
            AssignCertificateText(gstr9C, jGSTR9CCertificateDetails.cert_text);
        }

        /// <summary>
        /// Copies the first CertificateDetails row and the matching part B1 or part B2 detail row
        /// into jGSTR9CCertData. If gstr9C is null or has no certificate rows, nothing is written
        /// and the target keeps whatever it already held. Every string field uses the pattern "row
        /// != null ? value ?? "" : """, so a missing row or a null column is written as an empty
        /// string and never as null.
        /// </summary>
        public static void AssignCertificateData(Gstr9C gstr9C, GSTR9CData.GSTR9CCertificate.CertData jGSTR9CCertData)
        {
            if (gstr9C != null)
            {
                // Count() on the navigation collection makes sure there is at least one row before
                // FirstOrDefault, so certData can only be null here if the collection contains a
                // null element.
                if (gstr9C.CertificateDetails != null && gstr9C.CertificateDetails.Count() > 0)
                {
                    var certData = gstr9C.CertificateDetails.FirstOrDefault();

                    // Replacing a null parameter creates a new object only inside this method and
                    // does not change the caller's reference, so callers that want the output pass
                    // an object they already hold.
                    if (jGSTR9CCertData == null)
                    {
                        jGSTR9CCertData = new GSTR9CData.GSTR9CCertificate.CertData();
                    }

                    jGSTR9CCertData.pronoun = certData != null ? certData.Pronoun ?? "" : "";
                    jGSTR9CCertData.bal_sheet_date = certData != null ? certData.BalSheetDate ?? "" : "";
                    jGSTR9CCertData.acc_typ = certData != null ? certData.AccountType ?? "" : "";
                    jGSTR9CCertData.beg_date = certData != null ? certData.BegDate ?? "" : "";
                    jGSTR9CCertData.end_date = certData != null ? certData.EndDate ?? "" : "";

                    // An empty value and the two blank input-mask patterns all count as "no date",
                    // and in each of those cases the literal placeholder "DD/MM/YYYY" is written
                    // in place of a date. Any other value, even a partly filled mask, is copied
                    // unchanged.
                    if ((certData?.CashFlowFromDate ?? "") == "" || ((certData?.CashFlowFromDate ?? "") == "  /  /    " || (certData?.CashFlowFromDate ?? "") == "__/__/____"))
                    {
                        jGSTR9CCertData.cash_from_date = "DD/MM/YYYY";
                    }
                    else
                    {
                        jGSTR9CCertData.cash_from_date = certData != null ? certData.CashFlowFromDate ?? "" : "";
                    }
                    // Uses the same placeholder rule as the from-date above, checked separately,
                    // so one of the two dates can be a placeholder while the other holds a real
                    // value.
                    if ((certData?.CashFlowToDate ?? "") == "" || ((certData?.CashFlowToDate ?? "") == "  /  /    " || (certData?.CashFlowToDate ?? "") == "__/__/____"))
                    {
                        jGSTR9CCertData.cash_to_date = "DD/MM/YYYY";
                    }
                    else
                    {
                        jGSTR9CCertData.cash_to_date = certData != null ? certData.CashFlowToDate ?? "" : "";
                    }
                    jGSTR9CCertData.taxpayer_name = certData != null ? certData.TaxPayerName ?? "" : "";
                    // A new AddressDetails is created on every call, so any address the target
                    // already held is replaced and is not merged.
                    jGSTR9CCertData.addr = new AddressDetails();
                    jGSTR9CCertData.addr.bno = certData != null ? certData.TaxPayerBuildingNo ?? "" : "";
                    jGSTR9CCertData.addr.fno = certData != null ? certData.TaxPayerFlatNo ?? "" : "";
                    jGSTR9CCertData.addr.building = certData != null ? certData.TaxPayerBuildingName ?? "" : "";
                    jGSTR9CCertData.addr.road = certData != null ? certData.TaxPayerRoadStreet ?? "" : "";
                    jGSTR9CCertData.addr.city = certData != null ? certData.TaxPayerCity ?? "" : "";
                    jGSTR9CCertData.addr.district = certData != null ? certData.TaxPayerDistrict ?? "" : "";
                    jGSTR9CCertData.addr.state = certData != null ? certData.TaxPayerState ?? "" : "";
                    // pin_code is set only for a non-empty pincode string; otherwise it keeps the
                    // default of its type. Convert.ToInt32 parses the text, so "560001" becomes
                    // 560001, while a value with spaces or letters throws FormatException and
                    // stops the whole mapping partway through.
                    if (!string.IsNullOrEmpty(certData != null ? certData.TaxPayerPincode : ""))
                    {
                        jGSTR9CCertData.addr.pin_code = Convert.ToInt32(certData != null ? certData.TaxPayerPincode ?? "" : "");
                    }
                    jGSTR9CCertData.doc_stat = certData != null ? certData.DocumentStatus ?? "" : "";
                    jGSTR9CCertData.place = certData != null ? certData.Place ?? "" : "";
                    jGSTR9CCertData.signatory = certData != null ? certData.Signatory ?? "" : "";
                    jGSTR9CCertData.mem_no = certData != null ? certData.MembershipNo ?? "" : "";
                    jGSTR9CCertData.date = certData != null ? certData.CertDate ?? "" : "";

                    #region auditor address
                    // The auditor address follows the same rules as the taxpayer address: each
                    // field defaults to an empty string, and the pin code is parsed only when it
                    // is present.
                    jGSTR9CCertData.audit_addr = new AddressDetails();
                    jGSTR9CCertData.audit_addr.bno = certData != null ? certData.AuditorBuildingNo ?? "" : "";
                    jGSTR9CCertData.audit_addr.fno = certData != null ? certData.AuditorFlatNo ?? "" : "";
                    jGSTR9CCertData.audit_addr.building = certData != null ? certData.AuditorBuildingName ?? "" : "";
                    jGSTR9CCertData.audit_addr.road = certData != null ? certData.AuditorRoadStreet ?? "" : "";
                    jGSTR9CCertData.audit_addr.city = certData != null ? certData.AuditorCity ?? "" : "";
                    jGSTR9CCertData.audit_addr.district = certData != null ? certData.AuditorDistrict ?? "" : "";
                    jGSTR9CCertData.audit_addr.state = certData != null ? certData.AuditorState ?? "" : "";
                    if (!string.IsNullOrEmpty(certData != null ? certData.AuditorPincode : ""))
                    {
                        jGSTR9CCertData.audit_addr.pin_code = Convert.ToInt32(certData != null ? certData.AuditorPincode ?? "" : "");
                    }
                    #endregion
                    // The comparison is exact and case-sensitive: only "Y" selects part B1, while
                    // "y", "N", an empty string or null all fall through to part B2. Only one of
                    // cert_textpartb1 or cert_textpartb2 is created on each call.
                    if (gstr9C.IsAuditor == "Y")
                    {
                        // The part B1 object is created even when no part B1 detail rows exist, so
                        // the output still carries an empty part B1 section in that case.
                        jGSTR9CCertData.cert_textpartb1 = new CertData.CertTextPartB1();

                        if (gstr9C.CertificateTextDetailsPartB1 != null)
                        {
                            // If the collection is empty, certDataPartB1 is null and every field
                            // below falls back to an empty string, while principal_addr is still
                            // created with empty fields.
                            var certDataPartB1 = gstr9C.CertificateTextDetailsPartB1.FirstOrDefault();
                            jGSTR9CCertData.cert_textpartb1.gstin = certDataPartB1 != null ? certDataPartB1.GSTIN ?? "" : "";

                            jGSTR9CCertData.cert_textpartb1.principal_addr = new AddressDetails();
                            jGSTR9CCertData.cert_textpartb1.principal_addr.bno = certDataPartB1 != null ? certDataPartB1.PrincipalAddrBuildingNo ?? "" : "";
                            jGSTR9CCertData.cert_textpartb1.principal_addr.fno = certDataPartB1 != null ? certDataPartB1.PrincipalAddrFlatNo ?? "" : "";
                            jGSTR9CCertData.cert_textpartb1.principal_addr.building = certDataPartB1 != null ? certDataPartB1.PrincipalAddrBuildingName ?? "" : "";
                            jGSTR9CCertData.cert_textpartb1.principal_addr.road = certDataPartB1 != null ? certDataPartB1.PrincipalAddrRoadStreet ?? "" : "";
                            jGSTR9CCertData.cert_textpartb1.principal_addr.city = certDataPartB1 != null ? certDataPartB1.PrincipalAddrCity ?? "" : "";
                            jGSTR9CCertData.cert_textpartb1.principal_addr.district = certDataPartB1 != null ? certDataPartB1.PrincipalAddrDistrict ?? "" : "";
                            jGSTR9CCertData.cert_textpartb1.principal_addr.state = certDataPartB1 != null ? certDataPartB1.PrincipalAddrState ?? "" : "";
                            // The principal pin code follows the same parse rule as the other
                            // addresses, so a non-numeric value throws FormatException here.
                            if (!string.IsNullOrEmpty(certDataPartB1 != null ? certDataPartB1.PrincipalAddrPincode : ""))
                            {
                                jGSTR9CCertData.cert_textpartb1.principal_addr.pin_code = Convert.ToInt32(certDataPartB1 != null ? certDataPartB1.PrincipalAddrPincode ?? "" : "");
                            }
                            #region add_addr
                            // The additional address is emitted only when at least one of its
                            // eight columns holds text. When all of them are null or empty,
                            // add_addr is never assigned, which leaves it null on a freshly
                            // created part B1 object.
                            if (!string.IsNullOrEmpty(certDataPartB1?.AdditionalAddrBuildingNo) ||
                                !string.IsNullOrEmpty(certDataPartB1?.AdditionalAddrFlatNo) ||
                                !string.IsNullOrEmpty(certDataPartB1?.AdditionalAddrBuildingName) ||
                                !string.IsNullOrEmpty(certDataPartB1?.AdditionalAddrRoadStreet) ||
                                !string.IsNullOrEmpty(certDataPartB1?.AdditionalAddrCity) ||
                                !string.IsNullOrEmpty(certDataPartB1?.AdditionalAddrDistrict) ||
                                !string.IsNullOrEmpty(certDataPartB1?.AdditionalAddrState) ||
                                !string.IsNullOrEmpty(certDataPartB1?.AdditionalAddrPincode))
                            {
                                jGSTR9CCertData.cert_textpartb1.add_addr = new AddressDetails();
                                jGSTR9CCertData.cert_textpartb1.add_addr.bno = certDataPartB1 != null ? certDataPartB1.AdditionalAddrBuildingNo ?? "" : "";
                                jGSTR9CCertData.cert_textpartb1.add_addr.fno = certDataPartB1 != null ? certDataPartB1.AdditionalAddrFlatNo ?? "" : "";
                                jGSTR9CCertData.cert_textpartb1.add_addr.building = certDataPartB1 != null ? certDataPartB1.AdditionalAddrBuildingName ?? "" : "";
                                jGSTR9CCertData.cert_textpartb1.add_addr.road = certDataPartB1 != null ? certDataPartB1.AdditionalAddrRoadStreet ?? "" : "";
                                jGSTR9CCertData.cert_textpartb1.add_addr.city = certDataPartB1 != null ? certDataPartB1.AdditionalAddrCity ?? "" : "";
                                jGSTR9CCertData.cert_textpartb1.add_addr.district = certDataPartB1 != null ? certDataPartB1.AdditionalAddrDistrict ?? "" : "";
                                jGSTR9CCertData.cert_textpartb1.add_addr.state = certDataPartB1 != null ? certDataPartB1.AdditionalAddrState ?? "" : "";

                                if (!string.IsNullOrEmpty(certDataPartB1 != null ? certDataPartB1.AdditionalAddrPincode : ""))
                                {
                                    jGSTR9CCertData.cert_textpartb1.add_addr.pin_code = Convert.ToInt32(certDataPartB1 != null ? certDataPartB1.AdditionalAddrPincode ?? "" : "");
                                }
                            }
                            #endregion

                            // These three flags are copied as raw strings with no validation, so
                            // whatever text is stored passes straight into the JSON.
                            jGSTR9CCertData.cert_textpartb1.ishave = certDataPartB1 != null ? certDataPartB1.IsHave ?? "" : "";
                            jGSTR9CCertData.cert_textpartb1.info_stat = certDataPartB1 != null ? certDataPartB1.InfoState ?? "" : "";
                            jGSTR9CCertData.cert_textpartb1.isagree = certDataPartB1 != null ? certDataPartB1.IsInAgreement ?? "" : "";

                            // The qualifications list is created whenever the source has any rows,
                            // so it can end up empty if every row is skipped by the filter below.
                            if (gstr9C.CertPartB1Qualifications != null && gstr9C.CertPartB1Qualifications.Count() > 0)
                            {
                                jGSTR9CCertData.cert_textpartb1.qualifications = new List<CertData.CertTextPartB1.Qualification>();

                                // Qualifications are emitted in ascending Id order, so the JSON
                                // order follows the order in which the rows were inserted by Id
                                // rather than the collection's own order.
                                foreach (var item in gstr9C.CertPartB1Qualifications.OrderBy(x => x.Id))
                                {
                                    // A qualification is added only when both its type and its
                                    // value are non-empty. For example, rows with Id 3 ("A","x"),
                                    // Id 1 ("B",""), and Id 2 ("C","y") produce the list C/y
                                    // followed by A/x.
                                    if (!string.IsNullOrEmpty(item.QualificationType) && !string.IsNullOrEmpty(item.QualificationValue))
                                    {
                                        var qualification = new CertData.CertTextPartB1.Qualification();
                                        qualification.qual_type = item != null ? item.QualificationType ?? "" : "";
                                        qualification.value = item != null ? item.QualificationValue ?? "" : "";
                                        jGSTR9CCertData.cert_textpartb1.qualifications.Add(qualification);
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        // This is the non-auditor path. cert_textpartb2 is created even when there
                        // are no part B2 detail rows, and the part B1 object is left untouched.
                        jGSTR9CCertData.cert_textpartb2 = new CertData.CertTextPartB2();

                        if (gstr9C.CertificateTextDetailsPartB2 != null)
                        {
                            // Only the first part B2 row is used, and the conducted-by block is
                            // built with the same empty-string and pin-code rules as the part B1
                            // block.
                            var certDataPartB2 = gstr9C.CertificateTextDetailsPartB2.FirstOrDefault();

                            jGSTR9CCertData.cert_textpartb2.conducted_by = new CertData.CertTextPartB2.ConductedBy();
                            jGSTR9CCertData.cert_textpartb2.conducted_by.name = certDataPartB2 != null ? certDataPartB2.ConductedByName ?? "" : "";
                            jGSTR9CCertData.cert_textpartb2.conducted_by.addr = new AddressDetails();
                            jGSTR9CCertData.cert_textpartb2.conducted_by.addr.bno = certDataPartB2 != null ? certDataPartB2.ConductedByAddrBuildingNo ?? "" : "";
                            jGSTR9CCertData.cert_textpartb2.conducted_by.addr.fno = certDataPartB2 != null ? certDataPartB2.ConductedByAddrFlatNo ?? "" : "";
                            jGSTR9CCertData.cert_textpartb2.conducted_by.addr.building = certDataPartB2 != null ? certDataPartB2.ConductedByAddrBuildingName ?? "" : "";
                            jGSTR9CCertData.cert_textpartb2.conducted_by.addr.road = certDataPartB2 != null ? certDataPartB2.ConductedByAddrRoadStreet ?? "" : "";
                            jGSTR9CCertData.cert_textpartb2.conducted_by.addr.city = certDataPartB2 != null ? certDataPartB2.ConductedByAddrCity ?? "" : "";
                            jGSTR9CCertData.cert_textpartb2.conducted_by.addr.district = certDataPartB2 != null ? certDataPartB2.ConductedByAddrDistrict ?? "" : "";
                            jGSTR9CCertData.cert_textpartb2.conducted_by.addr.state = certDataPartB2 != null ? certDataPartB2.ConductedByAddrState ?? "" : "";
                            // An empty pincode leaves pin_code at its default value, while a
                            // non-numeric pincode throws FormatException from Convert.ToInt32.
                            if (!string.IsNullOrEmpty(certDataPartB2 != null ? certDataPartB2.ConductedByAddrPincode : ""))
                            {
                                jGSTR9CCertData.cert_textpartb2.conducted_by.addr.pin_code = Convert.ToInt32(certDataPartB2 != null ? certDataPartB2.ConductedByAddrPincode ?? "" : "");
                            }
                            jGSTR9CCertData.cert_textpartb2.audit_typ = certDataPartB2 != null ? certDataPartB2.AuditType ?? "" : "";
                            jGSTR9CCertData.cert_textpartb2.audit_date = certDataPartB2 != null ? certDataPartB2.AuditDate ?? "" : "";
                            jGSTR9CCertData.cert_textpartb2.member_no = certDataPartB2 != null ? certDataPartB2.MembershipNumber ?? "" : "";

                            // Part B2 qualifications use the same Id ordering and the same
                            // skip-if-either-field-is-empty filter as part B1.
                            if (gstr9C.CertPartB2Qualifications != null && gstr9C.CertPartB2Qualifications.Count() > 0)
                            {
                                jGSTR9CCertData.cert_textpartb2.qualifications = new List<CertData.CertTextPartB2.Qualification>();

                                foreach (var item in gstr9C.CertPartB2Qualifications.OrderBy(x => x.Id))
                                {
                                    if (!string.IsNullOrEmpty(item.QualificationType) && !string.IsNullOrEmpty(item.QualificationValue))
                                    {
                                        var qualification = new CertData.CertTextPartB2.Qualification();
                                        qualification.qual_type = item != null ? item.QualificationType ?? "" : "";
                                        qualification.value = item != null ? item.QualificationValue ?? "" : "";
                                        jGSTR9CCertData.cert_textpartb2.qualifications.Add(qualification);
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Copies the stored generated certificate wording into jGSTR9CCertText, choosing part B1
        /// or part B2 by the same exact "Y" test used in AssignCertificateData. A part object is
        /// created only when its generated-text collection has rows, so with no rows the
        /// corresponding text section stays as the caller left it.
        /// </summary>
        public static void AssignCertificateText(Gstr9C gstr9C, GSTR9CData.GSTR9CCertificate.CertText jGSTR9CCertText)
        {
            if (gstr9C != null)
            {
                // As in AssignCertificateData, a new object assigned here is not seen by the
                // caller, so the caller's own object is what actually receives the text.
                if (jGSTR9CCertText == null)
                {
                    jGSTR9CCertText = new GSTR9CData.GSTR9CCertificate.CertText();
                }

                if (gstr9C.IsAuditor == "Y")
                {
                    if (gstr9C.GeneratedCertificateTextPartB1 != null && gstr9C.GeneratedCertificateTextPartB1.Count() > 0)
                    {
                        // Only the first generated-text row is read. Each line is mapped to a
                        // fixed named slot, so section1 takes four lines, section2 takes two,
                        // section3 is split into sec_3a with one line and sec_3b with four, and
                        // sections 4 and 5 take one line each.
                        var certTextPartB1 = gstr9C.GeneratedCertificateTextPartB1.FirstOrDefault();
                        jGSTR9CCertText.cert_text_partb1 = new CertText.PartB1();

                        jGSTR9CCertText.cert_text_partb1.section1 = new CertText.PartB1.Section1();
                        jGSTR9CCertText.cert_text_partb1.section1.line0 = certTextPartB1 !=null ? certTextPartB1.Section1Line0 ?? "" : "";
                        jGSTR9CCertText.cert_text_partb1.section1.line1 = certTextPartB1 !=null ? certTextPartB1.Section1Line1 ?? "" : "";
                        jGSTR9CCertText.cert_text_partb1.section1.line2 = certTextPartB1 !=null ? certTextPartB1.Section1Line2 ?? "" : "";
                        jGSTR9CCertText.cert_text_partb1.section1.line3 = certTextPartB1 !=null ? certTextPartB1.Section1Line3 ?? "" : "";

                        jGSTR9CCertText.cert_text_partb1.section2 = new CertText.PartB1.Section2();
                        jGSTR9CCertText.cert_text_partb1.section2.line0 = certTextPartB1 !=null ? certTextPartB1.Section2Line0 ?? "" : "";
                        jGSTR9CCertText.cert_text_partb1.section2.line1 = certTextPartB1 !=null ? certTextPartB1.Section2Line1 ?? "" : "";

                        jGSTR9CCertText.cert_text_partb1.section3 = new CertText.PartB1.Section3();
                        jGSTR9CCertText.cert_text_partb1.section3.sec_3a = new CertText.PartB1.Section3.Sec3A();
                        jGSTR9CCertText.cert_text_partb1.section3.sec_3a.line0 = certTextPartB1 !=null ? certTextPartB1.Section3aLine0 ?? "" : "";

                        jGSTR9CCertText.cert_text_partb1.section3.sec_3b = new CertText.PartB1.Section3.Sec3B();
                        jGSTR9CCertText.cert_text_partb1.section3.sec_3b.line0 = certTextPartB1 !=null ? certTextPartB1.Section3bLine0 ?? "" : "";
                        jGSTR9CCertText.cert_text_partb1.section3.sec_3b.line1 = certTextPartB1 !=null ? certTextPartB1.Section3bLine1 ?? "" : "";
                        jGSTR9CCertText.cert_text_partb1.section3.sec_3b.line2 = certTextPartB1 !=null ? certTextPartB1.Section3bLine2 ?? "" : "";
                        jGSTR9CCertText.cert_text_partb1.section3.sec_3b.line3 = certTextPartB1 !=null ? certTextPartB1.Section3bLine3 ?? "" : "";

                        jGSTR9CCertText.cert_text_partb1.section4 = new CertText.PartB1.Section4();
                        jGSTR9CCertText.cert_text_partb1.section4.line0 = certTextPartB1 !=null ? certTextPartB1.Section4Line0 ?? "" : "";

                        jGSTR9CCertText.cert_text_partb1.section5 = new CertText.PartB1.Section5();
                        jGSTR9CCertText.cert_text_partb1.section5.line0 = certTextPartB1 !=null ? certTextPartB1.Section5Line0 ?? "" : "";

                        // The signature block mixes the signatory's details with a preformatted
                        // fullAddress string, which is copied whole and not built from any address
                        // parts.
                        jGSTR9CCertText.cert_text_partb1.signature = new CertText.PartB1.Signature();
                        jGSTR9CCertText.cert_text_partb1.signature.line0 = certTextPartB1 !=null ? certTextPartB1.SignatureLine0 ?? "" : "";
                        jGSTR9CCertText.cert_text_partb1.signature.place = certTextPartB1 !=null ? certTextPartB1.SignaturePlace ?? "" : "";
                        jGSTR9CCertText.cert_text_partb1.signature.nameOfTheSignatory = certTextPartB1 !=null ? certTextPartB1.SignatureNameOfSignatory ?? "" : "";
                        jGSTR9CCertText.cert_text_partb1.signature.membershipNo = certTextPartB1 !=null ? certTextPartB1.MembershipNo ?? "" : "";
                        jGSTR9CCertText.cert_text_partb1.signature.date = certTextPartB1 !=null ? certTextPartB1.SignDate ?? "" : "";
                        jGSTR9CCertText.cert_text_partb1.signature.fullAddress = certTextPartB1 !=null ? certTextPartB1.FullAddress ?? "" : "";

                        // Unlike the form-data path, generated qualifications are not filtered, so
                        // a row whose type or value is empty is still emitted, with null converted
                        // to an empty string. The rows are ordered by Id.
                        if (gstr9C.GeneratedCertificatePartB1Qualifications != null && gstr9C.GeneratedCertificatePartB1Qualifications.Count() > 0)
                        {
                            jGSTR9CCertText.cert_text_partb1.qualifications = new List<CertText.PartB1.Qualification>();
                            foreach (var item in gstr9C.GeneratedCertificatePartB1Qualifications.OrderBy(x => x.Id))
                            {
                                var qualification = new CertText.PartB1.Qualification();
                                qualification.qual_type = item != null ? item.QualificationType ?? "" : "";
                                qualification.value = item != null ? item.QualificationValue ?? "" : "";
                                jGSTR9CCertText.cert_text_partb1.qualifications.Add(qualification);
                            }
                        }
                    }
                }
                else
                {
                    // The part B2 text has a different layout from part B1: section1 holds five
                    // lines, section2 two, and sections 3 and 4 one each, and there is no split of
                    // section 3.
                    if (gstr9C.GeneratedCertificateTextPartB2 != null && gstr9C.GeneratedCertificateTextPartB2.Count() > 0)
                    {
                        var certTextPartB2 = gstr9C.GeneratedCertificateTextPartB2.FirstOrDefault();
                        jGSTR9CCertText.cert_text_partb2 = new CertText.PartB2();

                        jGSTR9CCertText.cert_text_partb2.section1 = new CertText.PartB2.Section1();
                        jGSTR9CCertText.cert_text_partb2.section1.line0 = certTextPartB2 !=null ? certTextPartB2.Section1Line0 ?? "" : "";
                        jGSTR9CCertText.cert_text_partb2.section1.line1 = certTextPartB2 !=null ? certTextPartB2.Section1Line1 ?? "" : "";
                        jGSTR9CCertText.cert_text_partb2.section1.line2 = certTextPartB2 !=null ? certTextPartB2.Section1Line2 ?? "" : "";
                        jGSTR9CCertText.cert_text_partb2.section1.line3 = certTextPartB2 !=null ? certTextPartB2.Section1Line3 ?? "" : "";
                        jGSTR9CCertText.cert_text_partb2.section1.line4 = certTextPartB2 !=null ? certTextPartB2.Section1Line4 ?? "" : "";
                        jGSTR9CCertText.cert_text_partb2.section2 = new CertText.PartB2.Section2();
                        jGSTR9CCertText.cert_text_partb2.section2.line0 = certTextPartB2 !=null ? certTextPartB2.Section2Line0 ?? "" : "";
                        jGSTR9CCertText.cert_text_partb2.section2.line1 = certTextPartB2 !=null ? certTextPartB2.Section2Line1 ?? "" : "";

                        jGSTR9CCertText.cert_text_partb2.section3 = new CertText.PartB2.Section3();
                        jGSTR9CCertText.cert_text_partb2.section3.line0 = certTextPartB2 !=null ? certTextPartB2.Section3Line0 ?? "" : "";

                        jGSTR9CCertText.cert_text_partb2.section4 = new CertText.PartB2.Section4();
                        jGSTR9CCertText.cert_text_partb2.section4.line0 = certTextPartB2 !=null ? certTextPartB2.Section4Line0 ?? "" : "";

                        jGSTR9CCertText.cert_text_partb2.signature = new CertText.PartB2.Signature();
                        jGSTR9CCertText.cert_text_partb2.signature.line0 = certTextPartB2 !=null ? certTextPartB2.SignatureLine0 ?? "" : "";
                        jGSTR9CCertText.cert_text_partb2.signature.place = certTextPartB2 !=null ? certTextPartB2.SignaturePlace ?? "" : "";
                        // The part B2 signatory name is read from NameOfSignatory, which is a
                        // different column name from the SignatureNameOfSignatory used by part B1.
                        jGSTR9CCertText.cert_text_partb2.signature.nameOfTheSignatory = certTextPartB2 !=null ? certTextPartB2.NameOfSignatory ?? "" : "";
                        jGSTR9CCertText.cert_text_partb2.signature.membershipNo = certTextPartB2 !=null ? certTextPartB2.MembershipNo ?? "" : "";
                        jGSTR9CCertText.cert_text_partb2.signature.date = certTextPartB2 !=null ? certTextPartB2.SignDate ?? "" : "";
                        jGSTR9CCertText.cert_text_partb2.signature.fullAddress = certTextPartB2 !=null ? certTextPartB2.FullAddress ?? "" : "";

                        // Part B2 generated qualifications follow the same rules as part B1: they
                        // are ordered by Id and every row is kept, with any null value converted
                        // to an empty string.
                        if (gstr9C.GeneratedCertificatePartB2Qualifications != null && gstr9C.GeneratedCertificatePartB2Qualifications.Count() > 0)
                        {
                            jGSTR9CCertText.cert_text_partb2.qualifications = new List<CertText.PartB2.Qualification>();
                            foreach (var item in gstr9C.GeneratedCertificatePartB2Qualifications.OrderBy(x => x.Id))
                            {
                                var qualification = new CertText.PartB2.Qualification();
                                qualification.qual_type = item != null ? item.QualificationType ?? "" : "";
                                qualification.value = item != null ? item.QualificationValue ?? "" : "";
                                jGSTR9CCertText.cert_text_partb2.qualifications.Add(qualification);
                            }
                        }
                    }
                }
            }
        }
        #endregion


        #region Document upload
        /// <summary>
        /// Sorts the uploaded documents into category lists on jGSTR9CDocUpload according to each
        /// document's DocumentType. Each list is created lazily on its first match, so a category
        /// with no documents stays null instead of becoming an empty list. Calling the method twice
        /// on the same target appends the documents again rather than replacing the earlier ones.
        /// </summary>
        public static void AssignDocumentUploadData(Gstr9C gstr9C, GSTR9CDocumentUploadDetails jGSTR9CDocUpload)
        {
            
            if (gstr9C != null)
            {
                if (gstr9C.DocumentUploadDetails != null && gstr9C.DocumentUploadDetails.Count()>0)
                {
                    if (jGSTR9CDocUpload == null)
                    {
                        jGSTR9CDocUpload = new GSTR9CDocumentUploadDetails();
                    }

                    if (gstr9C.DocumentUploadDetails.Where(x => !string.IsNullOrEmpty(x.DocumentID)).ToList() != null)
                    {
                        // Documents are visited in ascending Id order, so every category list
                        // keeps that order.
                        foreach (var item in gstr9C.DocumentUploadDetails.OrderBy(x => x.Id))
                        {
                            // Only the id and the name are copied into the document entry; the
                            // DocumentType is used only to choose the list that the entry goes
                            // into.
                            var documentDetail = new DocumentDetail();
                            documentDetail.doc_id = item.DocumentID;
                            documentDetail.doc_nam = item.DocumentName;

                            // The switch matches exact, case-sensitive strings. "PAN" shares
                            // otherdoc1 with "Otherdocument Details 1", and "AADHAR" shares
                            // otherdoc2 with "Otherdocument Details 2". Any type that is not
                            // listed, including a null type, reaches the default case and also
                            // goes to otherdoc2. For example, the types "Balance Sheet", "PAN" and
                            // "Invoice" give one entry each in balance_sheet, otherdoc1 and
                            // otherdoc2, and profitloss stays null.
                            switch (item.DocumentType)
                            {
                                case "Balance Sheet":
                                    {
                                        if (jGSTR9CDocUpload.balance_sheet == null)
                                        {
                                            jGSTR9CDocUpload.balance_sheet = new List<DocumentDetail>();
                                        }

                                        jGSTR9CDocUpload.balance_sheet.Add(documentDetail);
                                    }
                                    break;
                                case "Profit and Loss Statements":
                                    {
                                        if (jGSTR9CDocUpload.profitloss == null)
                                        {
                                            jGSTR9CDocUpload.profitloss = new List<DocumentDetail>();
                                        }

                                        jGSTR9CDocUpload.profitloss.Add(documentDetail);
                                    }
                                    break;
                                case "Otherdocument Details 1":
                                case "PAN":
                                    {
                                        if (jGSTR9CDocUpload.otherdoc1 == null)
                                        {
                                            jGSTR9CDocUpload.otherdoc1 = new List<DocumentDetail>();
                                        }

                                        jGSTR9CDocUpload.otherdoc1.Add(documentDetail);
                                    }
                                    break;
                                case "Otherdocument Details 2":
                                case "AADHAR":
                                    {
                                        if (jGSTR9CDocUpload.otherdoc2 == null)
                                        {
                                            jGSTR9CDocUpload.otherdoc2 = new List<DocumentDetail>();
                                        }

                                        jGSTR9CDocUpload.otherdoc2.Add(documentDetail);
                                    }
                                    break;
                                // The default case gathers every unrecognised type into otherdoc2,
                                // so a misspelled type such as "balance sheet" ends up there
                                // instead of in balance_sheet.
                                default:
                                    {
                                        if (jGSTR9CDocUpload.otherdoc2 == null)
                                        {
                                            jGSTR9CDocUpload.otherdoc2 = new List<DocumentDetail>();
                                        }

                                        jGSTR9CDocUpload.otherdoc2.Add(documentDetail);
                                    }
                                    break;
                            }
                        }
                    }
                }
            }
        }
        #endregion

        /// <summary>
        /// Builds the request for generating a certificate: it sets the filing period, the GSTIN
        /// and the auditor flag, then fills cert_data through AssignCertificateData. Null header
        /// values become empty strings, so a Gstr9C with no GSTIN still produces gstin = "".
        /// </summary>
        public static void AssignDataForGenerateCertificate(Gstr9C gstr9C, GSTR9CGenerateCertificateJson jGSTR9CCertificate)
        {
            if (gstr9C != null)
            {
                if (jGSTR9CCertificate == null)
                {
                    jGSTR9CCertificate = new GSTR9CGenerateCertificateJson();
                }
                jGSTR9CCertificate.fp = gstr9C != null ? gstr9C.FilingPeriod ?? "" : "";
                jGSTR9CCertificate.gstin = gstr9C != null ? gstr9C.GSTIN ?? "" : "";
                jGSTR9CCertificate.isauditor = gstr9C != null ? gstr9C.IsAuditor ?? "" : "";

                // cert_data is created only when certificate rows exist. When there are none, the
                // call below receives a null cert_data, but AssignCertificateData makes the same
                // CertificateDetails check and returns without writing anything, so cert_data
                // stays null in the output.
                if (gstr9C.CertificateDetails != null && gstr9C.CertificateDetails.Count() > 0)
                {
                    jGSTR9CCertificate.cert_data = new GSTR9CData.GSTR9CCertificate.CertData();
                }

                // Because cert_data is attached to the parent before this call, the values that
                // AssignCertificateData writes into it show up in jGSTR9CCertificate without any
                // further assignment.
                AssignCertificateData(gstr9C, jGSTR9CCertificate?.cert_data);
            }
        }
    }
}
