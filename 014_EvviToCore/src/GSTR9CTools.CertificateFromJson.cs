/*
 * Copies the certificate and document-upload parts of a parsed GSTR9C JSON model into a Gstr9C
 * object as flat records held in ObservableCollection properties. ExtractCertificateDetails passes
 * cert_data to ExtractCertificateData and then cert_text to ExtractCertificateText, and the two
 * write to differently named collections. Every record created here is stamped with the parent's
 * Gstr9CId. A missing JSON string becomes an empty string. A null JSON block leaves its target
 * collections as they were rather than clearing them. ExtractDocumentUploadData flattens four
 * document lists into one collection with a running number.
 */
using static EvviTo.JsonModels.GSTR9CJson;

using System.Collections.ObjectModel;

namespace EvviTo.Core
{
    public static partial class GSTR9CTools
    {

        /// <summary>
        /// Runs the data extractor before the text extractor. The certificate argument is
        /// dereferenced without a check, so it must not be null. A null cert_data or cert_text is
        /// handled inside the callee, which then returns without changing gstr9C.
        /// </summary>
        public static void ExtractCertificateDetails(EvviTo.JsonModels.GSTR9CJson.GSTR9CData.GSTR9CCertificate jGSTR9CCertificateDetails, Gstr9C gstr9C)
        {

            ExtractCertificateData(jGSTR9CCertificateDetails.cert_data, gstr9C);
            ExtractCertificateText(jGSTR9CCertificateDetails.cert_text, gstr9C);

        }

        /// <summary>
        /// Builds one CertData record from cert_data and, when present, one Part B1 record and one
        /// Part B2 record, each with its qualification list. Each collection it reaches is replaced
        /// by a new instance rather than cleared. A second call therefore leaves only that call's
        /// records in the collections it reaches, and earlier records in the ones it skips.
        /// </summary>
        public static void ExtractCertificateData(EvviTo.JsonModels.GSTR9CJson.GSTR9CData.GSTR9CCertificate.CertData jGSTR9CCertData, Gstr9C gstr9C)
        {
            // With null input the method does nothing, so any certificate data already on gstr9C
            // survives.
            if (jGSTR9CCertData != null)
            {

                gstr9C.CertificateDetails = new ObservableCollection<Gstr9C.CertData>();
                Gstr9C.CertData tempCertData = new Gstr9C.CertData();

                // The id is read from gstr9C once, at this point, and stored. The parent id must
                // already be set before calling, because changing it afterwards does not reach
                // records already built.
                tempCertData.Gstr9CId = gstr9C.Gstr9CId;
                // Every field assigned in this method goes through ?? "", so a missing JSON string
                // arrives as an empty string and never as null.
                tempCertData.Pronoun = jGSTR9CCertData?.pronoun ?? "";
                tempCertData.BalSheetDate = jGSTR9CCertData?.bal_sheet_date ?? "";
                tempCertData.AccountType = jGSTR9CCertData?.acc_typ ?? "";
                tempCertData.BegDate = jGSTR9CCertData?.beg_date ?? "";
                tempCertData.EndDate = jGSTR9CCertData?.end_date ?? "";
                // The exact literal "DD/MM/YYYY" is treated as an unfilled placeholder and stored
                // as an empty string. Any other text is copied unchanged, and the comparison is
                // case-sensitive, so "dd/mm/yyyy" is kept. A null cash_from_date becomes ""
                // through the ?? and then goes down the else branch, also giving "".
                if ((jGSTR9CCertData?.cash_from_date ?? "") == "DD/MM/YYYY")
                {

                    tempCertData.CashFlowFromDate = "";
                }
                else
                {
                    tempCertData.CashFlowFromDate = jGSTR9CCertData?.cash_from_date ?? "";
                }
                // Same placeholder rule as the from-date: "DD/MM/YYYY" gives "", null gives "",
                // and anything else is copied as is.
                if ((jGSTR9CCertData?.cash_to_date ?? "") == "DD/MM/YYYY")
                {

                    tempCertData.CashFlowToDate = "";
                }
                else
                {
                    tempCertData.CashFlowToDate = jGSTR9CCertData?.cash_to_date ?? "";
                }
                tempCertData.TaxPayerName = jGSTR9CCertData?.taxpayer_name ?? "";
                // When addr is null, none of the eight taxpayer address fields is assigned here.
                // They keep whatever value a new CertData starts with.
                if (jGSTR9CCertData.addr != null)
                {
                    tempCertData.TaxPayerBuildingNo = jGSTR9CCertData?.addr?.bno ?? "";
                    tempCertData.TaxPayerFlatNo = jGSTR9CCertData?.addr?.fno ?? "";
                    tempCertData.TaxPayerBuildingName = jGSTR9CCertData?.addr?.building ?? "";
                    tempCertData.TaxPayerRoadStreet = jGSTR9CCertData?.addr?.road ?? "";
                    tempCertData.TaxPayerCity = jGSTR9CCertData?.addr?.city ?? "";
                    tempCertData.TaxPayerDistrict = jGSTR9CCertData?.addr?.district ?? "";
                    tempCertData.TaxPayerState = jGSTR9CCertData?.addr?.state ?? "";
                    // The stored pincode is the text form produced by pin_code.ToString(). The ??
                    // "" applies only if the null-conditional chain short-circuits.
                    tempCertData.TaxPayerPincode = jGSTR9CCertData?.addr?.pin_code.ToString() ?? "";
                }
                tempCertData.DocumentStatus = jGSTR9CCertData?.doc_stat ?? "";
                tempCertData.Place = jGSTR9CCertData?.place ?? "";
                tempCertData.Signatory = jGSTR9CCertData?.signatory ?? "";
                tempCertData.MembershipNo = jGSTR9CCertData?.mem_no ?? "";
                tempCertData.CertDate = jGSTR9CCertData?.date ?? "";
                // Auditor address follows the same rule as the taxpayer address: all eight fields
                // are set together, or none are when audit_addr is null.
                if (jGSTR9CCertData.audit_addr != null)
                {
                    tempCertData.AuditorBuildingNo = jGSTR9CCertData?.audit_addr?.bno ?? "";
                    tempCertData.AuditorFlatNo = jGSTR9CCertData?.audit_addr?.fno ?? "";
                    tempCertData.AuditorBuildingName = jGSTR9CCertData?.audit_addr?.building ?? "";
                    tempCertData.AuditorRoadStreet = jGSTR9CCertData?.audit_addr?.road ?? "";
                    tempCertData.AuditorCity = jGSTR9CCertData?.audit_addr?.city ?? "";
                    tempCertData.AuditorDistrict = jGSTR9CCertData?.audit_addr?.district ?? "";
                    tempCertData.AuditorState = jGSTR9CCertData?.audit_addr?.state ?? "";
                    tempCertData.AuditorPincode = jGSTR9CCertData?.audit_addr?.pin_code.ToString() ?? "";
                }


                // After non-null input, CertificateDetails holds exactly one record.
                gstr9C.CertificateDetails.Add(tempCertData);

                // Part B1 is optional. When cert_textpartb1 is null, CertificateTextDetailsPartB1
                // and CertPartB1Qualifications are not touched at all.
                if (jGSTR9CCertData.cert_textpartb1 != null)
                {
                    gstr9C.CertificateTextDetailsPartB1 = new ObservableCollection<Gstr9C.CertTextPartB1>();
                    Gstr9C.CertTextPartB1 tempCertSpecificsPartB1 = new Gstr9C.CertTextPartB1();

                    tempCertSpecificsPartB1.Gstr9CId = gstr9C.Gstr9CId;
                    tempCertSpecificsPartB1.GSTIN = jGSTR9CCertData.cert_textpartb1?.gstin ?? "";
                    // The principal and additional addresses are checked separately, so one can be
                    // copied while the other's fields stay unassigned.
                    if (jGSTR9CCertData.cert_textpartb1.principal_addr != null)
                    {
                        tempCertSpecificsPartB1.PrincipalAddrBuildingNo = jGSTR9CCertData.cert_textpartb1?.principal_addr?.bno ?? "";
                        tempCertSpecificsPartB1.PrincipalAddrFlatNo = jGSTR9CCertData.cert_textpartb1?.principal_addr?.fno ?? "";
                        tempCertSpecificsPartB1.PrincipalAddrBuildingName = jGSTR9CCertData.cert_textpartb1?.principal_addr?.building ?? "";
                        tempCertSpecificsPartB1.PrincipalAddrRoadStreet = jGSTR9CCertData.cert_textpartb1?.principal_addr?.road ?? "";
                        tempCertSpecificsPartB1.PrincipalAddrCity = jGSTR9CCertData.cert_textpartb1?.principal_addr?.city ?? "";
                        tempCertSpecificsPartB1.PrincipalAddrDistrict = jGSTR9CCertData.cert_textpartb1?.principal_addr?.district ?? "";
                        tempCertSpecificsPartB1.PrincipalAddrState = jGSTR9CCertData.cert_textpartb1?.principal_addr?.state ?? "";
                        tempCertSpecificsPartB1.PrincipalAddrPincode = jGSTR9CCertData.cert_textpartb1?.principal_addr?.pin_code.ToString() ?? "";
                    }
                    if (jGSTR9CCertData.cert_textpartb1.add_addr != null)
                    {
                        tempCertSpecificsPartB1.AdditionalAddrBuildingNo = jGSTR9CCertData.cert_textpartb1?.add_addr?.bno ?? "";
                        tempCertSpecificsPartB1.AdditionalAddrFlatNo = jGSTR9CCertData.cert_textpartb1?.add_addr?.fno ?? "";
                        tempCertSpecificsPartB1.AdditionalAddrBuildingName = jGSTR9CCertData.cert_textpartb1?.add_addr?.building ?? "";
                        tempCertSpecificsPartB1.AdditionalAddrRoadStreet = jGSTR9CCertData.cert_textpartb1?.add_addr?.road ?? "";
                        tempCertSpecificsPartB1.AdditionalAddrCity = jGSTR9CCertData.cert_textpartb1?.add_addr?.city ?? "";
                        tempCertSpecificsPartB1.AdditionalAddrDistrict = jGSTR9CCertData.cert_textpartb1?.add_addr?.district ?? "";
                        tempCertSpecificsPartB1.AdditionalAddrState = jGSTR9CCertData.cert_textpartb1?.add_addr?.state ?? "";
                        tempCertSpecificsPartB1.AdditionalAddrPincode = jGSTR9CCertData.cert_textpartb1?.add_addr?.pin_code.ToString() ?? "";
                    }
                    // These three values are copied as raw strings with no check of their content.
                    tempCertSpecificsPartB1.IsHave = jGSTR9CCertData.cert_textpartb1?.ishave ?? "";
                    tempCertSpecificsPartB1.IsInAgreement = jGSTR9CCertData.cert_textpartb1?.isagree ?? "";
                    tempCertSpecificsPartB1.InfoState = jGSTR9CCertData.cert_textpartb1?.info_stat ?? "";

                    gstr9C.CertificateTextDetailsPartB1.Add(tempCertSpecificsPartB1);

                    // The qualification collection is replaced only when the JSON list exists. A
                    // Part B1 block without a list leaves any earlier CertPartB1Qualifications in
                    // place. Records follow the JSON order, and a null entry still yields a record
                    // with an empty type and an empty value.
                    if (jGSTR9CCertData.cert_textpartb1.qualifications != null)
                    {
                        gstr9C.CertPartB1Qualifications = new ObservableCollection<Gstr9C.QualificationPartB1>();

                        foreach (var qua in jGSTR9CCertData.cert_textpartb1.qualifications)
                        {
                            Gstr9C.QualificationPartB1 tempClassQualification = new Gstr9C.QualificationPartB1();

                            tempClassQualification.Gstr9CId = gstr9C.Gstr9CId;
                            tempClassQualification.QualificationType = qua?.qual_type ?? "";
                            tempClassQualification.QualificationValue = qua?.value ?? "";

                            gstr9C.CertPartB1Qualifications.Add(tempClassQualification);

                        }
                    }

                }




                // Part B2 follows the same pattern as Part B1: one record, plus a qualification
                // list only when one is present. Its collections are untouched when
                // cert_textpartb2 is null.
                if (jGSTR9CCertData.cert_textpartb2 != null)
                {
                    gstr9C.CertificateTextDetailsPartB2 = new ObservableCollection<Gstr9C.CertTextPartB2>();
                    Gstr9C.CertTextPartB2 tempCertSpecificsPartB2 = new Gstr9C.CertTextPartB2();

                    tempCertSpecificsPartB2.Gstr9CId = gstr9C.Gstr9CId;
                    // The addr check below dereferences conducted_by directly, so it sits inside
                    // this block. When conducted_by is null, the name and all address fields are
                    // left unassigned.
                    if (jGSTR9CCertData.cert_textpartb2.conducted_by != null)
                    {
                        tempCertSpecificsPartB2.ConductedByName = jGSTR9CCertData.cert_textpartb2.conducted_by?.name ?? "";
                        if (jGSTR9CCertData.cert_textpartb2.conducted_by.addr != null)
                        {
                            tempCertSpecificsPartB2.ConductedByAddrBuildingNo = jGSTR9CCertData.cert_textpartb2.conducted_by?.addr?.bno ?? "";
                            tempCertSpecificsPartB2.ConductedByAddrFlatNo = jGSTR9CCertData.cert_textpartb2.conducted_by?.addr?.fno ?? "";
                            tempCertSpecificsPartB2.ConductedByAddrBuildingName = jGSTR9CCertData.cert_textpartb2.conducted_by?.addr?.building ?? "";
                            tempCertSpecificsPartB2.ConductedByAddrRoadStreet = jGSTR9CCertData.cert_textpartb2.conducted_by?.addr?.road ?? "";
                            tempCertSpecificsPartB2.ConductedByAddrCity = jGSTR9CCertData.cert_textpartb2.conducted_by?.addr?.city ?? "";
                            tempCertSpecificsPartB2.ConductedByAddrDistrict = jGSTR9CCertData.cert_textpartb2.conducted_by?.addr?.district ?? "";
                            tempCertSpecificsPartB2.ConductedByAddrState = jGSTR9CCertData.cert_textpartb2.conducted_by?.addr?.state ?? "";
                            tempCertSpecificsPartB2.ConductedByAddrPincode = jGSTR9CCertData.cert_textpartb2.conducted_by?.addr?.pin_code.ToString() ?? "";
                        }

                    }
                    // These read cert_textpartb2 without ?. because it was checked above. A null
                    // value still becomes "".
                    tempCertSpecificsPartB2.AuditType = jGSTR9CCertData.cert_textpartb2.audit_typ ?? "";
                    tempCertSpecificsPartB2.AuditDate = jGSTR9CCertData.cert_textpartb2.audit_date ?? "";
                    tempCertSpecificsPartB2.MembershipNumber = jGSTR9CCertData.cert_textpartb2.member_no ?? "";

                    gstr9C.CertificateTextDetailsPartB2.Add(tempCertSpecificsPartB2);

                    // Same rule as Part B1: the collection is replaced only when a list is
                    // present, and each entry, null or not, becomes one record in list order.
                    if (jGSTR9CCertData.cert_textpartb2.qualifications != null)
                    {
                        gstr9C.CertPartB2Qualifications = new ObservableCollection<Gstr9C.QualificationPartB2>();

                        foreach (var qua in jGSTR9CCertData.cert_textpartb2.qualifications)
                        {
                            Gstr9C.QualificationPartB2 tempClassQualification = new Gstr9C.QualificationPartB2();

                            tempClassQualification.Gstr9CId = gstr9C.Gstr9CId;
                            tempClassQualification.QualificationType = qua?.qual_type ?? "";
                            tempClassQualification.QualificationValue = qua?.value ?? "";

                            gstr9C.CertPartB2Qualifications.Add(tempClassQualification);


                        }
                    }

                }
            }
        }


        /// <summary>
        /// Maps the generated certificate wording into flat fields, one field per numbered line of
        /// each section. Part B1's section1 has four lines (line0 to line3) and Part B2's has five
        /// (line0 to line4). Part B1's section3 is split into sec_3a with one line and sec_3b with
        /// four, while Part B2's section3 is a single line.
        /// </summary>
        public static void ExtractCertificateText(EvviTo.JsonModels.GSTR9CJson.GSTR9CData.GSTR9CCertificate.CertText jGSTR9CCertText, Gstr9C gstr9C)
        {


            // With a null cert_text, none of the generated-text collections on gstr9C is changed.
            if (jGSTR9CCertText != null)
            {
                // When Part B1 text is present, GeneratedCertificateTextPartB1 is replaced by a
                // collection holding just the one record built here.
                if (jGSTR9CCertText.cert_text_partb1 != null)
                {
                    gstr9C.GeneratedCertificateTextPartB1 = new ObservableCollection<Gstr9C.GeneratedCertTextPartB1>();

                    Gstr9C.GeneratedCertTextPartB1 tempCertText_PartB1 = new Gstr9C.GeneratedCertTextPartB1();

                    tempCertText_PartB1.Gstr9CId = gstr9C.Gstr9CId;
                    // Each section is checked on its own. A missing section leaves only its own
                    // fields unassigned, and the remaining sections are still copied into the same
                    // record.
                    if (jGSTR9CCertText.cert_text_partb1.section1 != null)
                    {
                        tempCertText_PartB1.Section1Line0 = jGSTR9CCertText.cert_text_partb1.section1?.line0 ?? "";
                        tempCertText_PartB1.Section1Line1 = jGSTR9CCertText.cert_text_partb1.section1?.line1 ?? "";
                        tempCertText_PartB1.Section1Line2 = jGSTR9CCertText.cert_text_partb1.section1?.line2 ?? "";
                        tempCertText_PartB1.Section1Line3 = jGSTR9CCertText.cert_text_partb1.section1?.line3 ?? "";
                    }

                    if (jGSTR9CCertText.cert_text_partb1.section2 != null)
                    {
                        tempCertText_PartB1.Section2Line0 = jGSTR9CCertText.cert_text_partb1.section2?.line0 ?? "";
                        tempCertText_PartB1.Section2Line1 = jGSTR9CCertText.cert_text_partb1.section2?.line1 ?? "";
                    }
                    if (jGSTR9CCertText.cert_text_partb1.section3 != null)
                    {
                        // sec_3a and sec_3b are independent. Either can be absent without
                        // affecting the other, and both are skipped when section3 itself is null.
                        if (jGSTR9CCertText.cert_text_partb1.section3.sec_3a != null)
                        {

                            tempCertText_PartB1.Section3aLine0 = jGSTR9CCertText.cert_text_partb1.section3?.sec_3a?.line0 ?? "";

                        }

                        if (jGSTR9CCertText.cert_text_partb1.section3.sec_3b != null)
                        {
                            tempCertText_PartB1.Section3bLine0 = jGSTR9CCertText.cert_text_partb1.section3?.sec_3b?.line0 ?? "";
                            tempCertText_PartB1.Section3bLine1 = jGSTR9CCertText.cert_text_partb1.section3?.sec_3b?.line1 ?? "";
                            tempCertText_PartB1.Section3bLine2 = jGSTR9CCertText.cert_text_partb1.section3?.sec_3b?.line2 ?? "";
                            tempCertText_PartB1.Section3bLine3 = jGSTR9CCertText.cert_text_partb1.section3?.sec_3b?.line3 ?? "";
                        }
                    }

                    if (jGSTR9CCertText.cert_text_partb1.section4 != null)
                    {

                        tempCertText_PartB1.Section4Line0 = jGSTR9CCertText.cert_text_partb1.section4?.line0 ?? "";



                    }
                    if (jGSTR9CCertText.cert_text_partb1.section5 != null)
                    {

                        tempCertText_PartB1.Section5Line0 = jGSTR9CCertText.cert_text_partb1.section5?.line0 ?? "";



                    }
                    // The signature block carries place, signatory name, membership number, date
                    // and a single full-address string. It does not use the structured address
                    // fields of cert_data.
                    if (jGSTR9CCertText.cert_text_partb1.signature != null)
                    {
                        tempCertText_PartB1.SignatureLine0 = jGSTR9CCertText.cert_text_partb1.signature?.line0 ?? "";
                        tempCertText_PartB1.SignaturePlace = jGSTR9CCertText.cert_text_partb1.signature?.place ?? "";
                        tempCertText_PartB1.SignatureNameOfSignatory = jGSTR9CCertText.cert_text_partb1.signature?.nameOfTheSignatory ?? "";
                        tempCertText_PartB1.MembershipNo = jGSTR9CCertText.cert_text_partb1.signature?.membershipNo ?? "";
                        tempCertText_PartB1.SignDate = jGSTR9CCertText.cert_text_partb1.signature?.date ?? "";
                        tempCertText_PartB1.FullAddress = jGSTR9CCertText.cert_text_partb1.signature?.fullAddress ?? "";
                    }
                    // The record is added even if every section was null. In that case it carries
                    // only Gstr9CId and whatever defaults the type has.
                    gstr9C.GeneratedCertificateTextPartB1.Add(tempCertText_PartB1);

                    // Qualifications are copied only when the list exists. Without it,
                    // GeneratedCertificatePartB1Qualifications keeps its earlier value. Null
                    // entries still produce records with empty strings.
                    if (jGSTR9CCertText.cert_text_partb1.qualifications != null)
                    {
                        gstr9C.GeneratedCertificatePartB1Qualifications = new ObservableCollection<Gstr9C.GeneratedCertTextPartB1Qualification>();

                        foreach (var qua in jGSTR9CCertText.cert_text_partb1.qualifications)
                        {
                            Gstr9C.GeneratedCertTextPartB1Qualification tempCertText_Qualification = new Gstr9C.GeneratedCertTextPartB1Qualification();

                            tempCertText_Qualification.Gstr9CId = gstr9C.Gstr9CId;
                            tempCertText_Qualification.QualificationType = qua?.qual_type ?? "";
                            tempCertText_Qualification.QualificationValue = qua?.value ?? "";

                            gstr9C.GeneratedCertificatePartB1Qualifications.Add(tempCertText_Qualification);


                        }

                    }
                }

                // Part B2 text mirrors Part B1. It is skipped entirely when cert_text_partb2 is
                // null, and then its two collections keep their earlier values.
                if (jGSTR9CCertText.cert_text_partb2 != null)
                {
                    gstr9C.GeneratedCertificateTextPartB2 = new ObservableCollection<Gstr9C.GeneratedCertTextPartB2>();

                    Gstr9C.GeneratedCertTextPartB2 tempCertText_PartB2 = new Gstr9C.GeneratedCertTextPartB2();

                    tempCertText_PartB2.Gstr9CId = gstr9C.Gstr9CId;

                    // Part B2's section1 has one more line (line4) than Part B1's.
                    if (jGSTR9CCertText.cert_text_partb2.section1 != null)
                    {
                        tempCertText_PartB2.Section1Line0 = jGSTR9CCertText.cert_text_partb2.section1?.line0 ?? "";
                        tempCertText_PartB2.Section1Line1 = jGSTR9CCertText.cert_text_partb2.section1?.line1 ?? "";
                        tempCertText_PartB2.Section1Line2 = jGSTR9CCertText.cert_text_partb2.section1?.line2 ?? "";
                        tempCertText_PartB2.Section1Line3 = jGSTR9CCertText.cert_text_partb2.section1?.line3 ?? "";
                        tempCertText_PartB2.Section1Line4 = jGSTR9CCertText.cert_text_partb2.section1?.line4 ?? "";
                    }

                    if (jGSTR9CCertText.cert_text_partb2.section2 != null)
                    {
                        tempCertText_PartB2.Section2Line0 = jGSTR9CCertText.cert_text_partb2.section2?.line0 ?? "";
                        tempCertText_PartB2.Section2Line1 = jGSTR9CCertText.cert_text_partb2.section2?.line1 ?? "";
                    }
                    if (jGSTR9CCertText.cert_text_partb2.section3 != null)
                    {

                        tempCertText_PartB2.Section3Line0 = jGSTR9CCertText.cert_text_partb2.section3?.line0 ?? "";

                    }

                    if (jGSTR9CCertText.cert_text_partb2.section4 != null)
                    {

                        tempCertText_PartB2.Section4Line0 = jGSTR9CCertText.cert_text_partb2.section4?.line0 ?? "";





                    }

                    // The signatory name goes to NameOfSignatory here, whereas Part B1 uses
                    // SignatureNameOfSignatory. Keep the two straight when mapping these types
                    // elsewhere.
                    if (jGSTR9CCertText.cert_text_partb2.signature != null)
                    {
                        tempCertText_PartB2.SignatureLine0 = jGSTR9CCertText.cert_text_partb2.signature?.line0 ?? "";
                        tempCertText_PartB2.SignaturePlace = jGSTR9CCertText.cert_text_partb2.signature?.place ?? "";
                        tempCertText_PartB2.NameOfSignatory = jGSTR9CCertText.cert_text_partb2.signature?.nameOfTheSignatory ?? "";
                        tempCertText_PartB2.MembershipNo = jGSTR9CCertText.cert_text_partb2.signature?.membershipNo ?? "";
                        tempCertText_PartB2.SignDate = jGSTR9CCertText.cert_text_partb2.signature?.date ?? "";
                        tempCertText_PartB2.FullAddress = jGSTR9CCertText.cert_text_partb2.signature?.fullAddress ?? "";
                    }


                    // Added unconditionally once cert_text_partb2 is present, regardless of which
                    // sections were filled.
                    gstr9C.GeneratedCertificateTextPartB2.Add(tempCertText_PartB2);

                    // The list is replaced only when present. Each JSON entry, null or not,
                    // becomes one record in order.
                    if (jGSTR9CCertText.cert_text_partb2.qualifications != null)
                    {
                        gstr9C.GeneratedCertificatePartB2Qualifications = new ObservableCollection<Gstr9C.GeneratedCertTextPartB2Qualification>();

                        foreach (var qua in jGSTR9CCertText.cert_text_partb2.qualifications)
                        {
                            Gstr9C.GeneratedCertTextPartB2Qualification tempCertText_Qualification = new Gstr9C.GeneratedCertTextPartB2Qualification();

                            tempCertText_Qualification.Gstr9CId = gstr9C.Gstr9CId;
                            tempCertText_Qualification.QualificationType = qua?.qual_type ?? "";
                            tempCertText_Qualification.QualificationValue = qua?.value ?? "";


                            gstr9C.GeneratedCertificatePartB2Qualifications.Add(tempCertText_Qualification);
                        }
                    }

                }
            }
        }

        /// <summary>
        /// Flattens the balance sheet, profit and loss, and two other-document lists into one
        /// DocumentUploadDetails collection. Each entry gets a fixed type label and a running
        /// number. ExtractCertificateDetails does not call this method.
        /// </summary>
        public static void ExtractDocumentUploadData(GSTR9CDocumentUploadDetails jGSTR9CDocUpload, Gstr9C gstr9C)
        {

            // A null argument leaves DocumentUploadDetails untouched. Any non-null argument
            // replaces it, so when all four lists are null the result is an empty collection.
            if (jGSTR9CDocUpload != null)
            {
                // One counter is shared by all four loops, so numbers run on across lists in a
                // fixed order: balance sheet, profit and loss, otherdoc1, otherdoc2. Example: two
                // balance sheets, one profit and loss, no otherdoc1 and three otherdoc2 give DocNo
                // 1 and 2, then 3, then 4, 5 and 6.
                int docNo = 0;
                gstr9C.DocumentUploadDetails = new ObservableCollection<Gstr9C.DocumentUpload>();

                if (jGSTR9CDocUpload.balance_sheet != null)
                {
                    foreach (var doc in jGSTR9CDocUpload.balance_sheet)
                    {
                        // The counter is incremented before use, so numbering starts at 1. A null
                        // entry still takes a number and gets an empty ID and name, while a null
                        // list takes none.
                        docNo++;
                        Gstr9C.DocumentUpload tempDocumentUpload = new Gstr9C.DocumentUpload();
                        tempDocumentUpload.Gstr9CId = gstr9C.Gstr9CId;
                        tempDocumentUpload.DocNo = docNo;
                        tempDocumentUpload.DocumentID = doc?.doc_id ?? "";
                        tempDocumentUpload.DocumentName = doc?.doc_nam ?? "";
                        // The type comes from which list the entry was in, not from the JSON entry
                        // itself.
                        tempDocumentUpload.DocumentType = "Balance Sheet";

                        gstr9C.DocumentUploadDetails.Add(tempDocumentUpload);
                    }
                }

                // Profit and loss entries continue the count after the balance sheet entries.
                if (jGSTR9CDocUpload.profitloss != null)
                {
                    foreach (var doc in jGSTR9CDocUpload.profitloss)
                    {
                        docNo++;
                        Gstr9C.DocumentUpload tempDocumentUpload = new Gstr9C.DocumentUpload();
                        tempDocumentUpload.Gstr9CId = gstr9C.Gstr9CId;
                        tempDocumentUpload.DocNo = docNo;
                        tempDocumentUpload.DocumentID = doc?.doc_id ?? "";
                        tempDocumentUpload.DocumentName = doc?.doc_nam ?? "";
                        tempDocumentUpload.DocumentType = "Profit and Loss Statements";

                        gstr9C.DocumentUploadDetails.Add(tempDocumentUpload);
                    }
                }
                // The first other-document list continues the same count.
                if (jGSTR9CDocUpload.otherdoc1 != null)
                {
                    foreach (var doc in jGSTR9CDocUpload.otherdoc1)
                    {
                        docNo++;
                        Gstr9C.DocumentUpload tempDocumentUpload = new Gstr9C.DocumentUpload();
                        tempDocumentUpload.Gstr9CId = gstr9C.Gstr9CId;
                        tempDocumentUpload.DocNo = docNo;
                        tempDocumentUpload.DocumentID = doc?.doc_id ?? "";
                        tempDocumentUpload.DocumentName = doc?.doc_nam ?? "";
                        tempDocumentUpload.DocumentType = "Otherdocument Details 1";

                        gstr9C.DocumentUploadDetails.Add(tempDocumentUpload);
                    }
                }
                // The second other-document list is numbered last, after every earlier list.
                if (jGSTR9CDocUpload.otherdoc2 != null)
                {
                    foreach (var doc in jGSTR9CDocUpload.otherdoc2)
                    {
                        docNo++;
                        Gstr9C.DocumentUpload tempDocumentUpload = new Gstr9C.DocumentUpload();
                        tempDocumentUpload.Gstr9CId = gstr9C.Gstr9CId;
                        tempDocumentUpload.DocNo = docNo;
                        tempDocumentUpload.DocumentID = doc?.doc_id ?? "";
                        tempDocumentUpload.DocumentName = doc?.doc_nam ?? "";
                        tempDocumentUpload.DocumentType = "Otherdocument Details 2";

                        gstr9C.DocumentUploadDetails.Add(tempDocumentUpload);
                    }
                }
            }
        }
    }
}
