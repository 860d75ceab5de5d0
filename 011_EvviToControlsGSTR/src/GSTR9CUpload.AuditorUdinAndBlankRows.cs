/*
 * Handles the auditor section of the GSTR-9C upload control and keeps its editable grids padded
 * with empty rows. Two checkbox handlers switch which set of auditor-signing panels is visible,
 * one button launches an external utility, and another reloads the auditor master list to fill FRN
 * and password for the certificate's membership number. GenerateUDIN builds a request from
 * CertificateDetails, Table 5 turnover, FY, FRN and GSTIN and passes it to
 * clsUdinGeraration.Generate. AddBlankRows and RemoveBlankRows work on the same eight DataSource
 * collections: the first appends empty rows tagged with Gstr9CId so the grids have space for
 * entry, and the second hands rows whose two key text fields are empty to the matching
 * DatabaseContext sets for removal. btnSendWhatsApp_Click composes a filing message only once
 * ReturnAckNo is set.
 */
using GenerateUDIN;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Data.OleDb;
using System.Diagnostics;
using System.Linq;
using System.Runtime.Remoting.Contexts;
using System.Security.Policy;
using System.Timers;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using EvviTo.Controls.GSTR;
using EvviTo.Core;
using static EvviTo.Core.Gstr9C;
using static EvviTo.Core.SharedModel;

namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// Interaction logic for GSTR9CUpload.xaml
    /// </summary>
    public partial class GSTR9CUpload : ApiUCBase
    {
        /// <summary>
        /// Shows docAuditorDscNotAvbl1 to 3 and btnShowDSCUtility and collapses docAuditorDscAvbl,
        /// so only one of the two panel sets is visible at a time; the Unchecked handler below
        /// reverses exactly these five changes.
        /// </summary>
        private void chkAuditorDscNotAvailable_Checked(object sender, RoutedEventArgs e)
        {
            // IsChecked is a nullable bool and .Value throws InvalidOperationException when it is
            // null, which a checkbox reaches only in three-state mode; inside the Checked event it
            // is true, so the guard passes.
            if (chkAuditorDscNotAvailable.IsChecked.Value)
            {
                docAuditorDscNotAvbl1.Visibility = Visibility.Visible;
                docAuditorDscNotAvbl2.Visibility = Visibility.Visible;
                docAuditorDscNotAvbl3.Visibility = Visibility.Visible;
                btnShowDSCUtility.Visibility = Visibility.Visible;
                docAuditorDscAvbl.Visibility = Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Restores the default layout: the three not-available panels and the utility button
        /// collapse, and docAuditorDscAvbl becomes visible again.
        /// </summary>
        private void chkAuditorDscNotAvailable_Unchecked(object sender, RoutedEventArgs e)
        {
            if (!chkAuditorDscNotAvailable.IsChecked.Value)
            {
                docAuditorDscNotAvbl1.Visibility = Visibility.Collapsed;
                docAuditorDscNotAvbl2.Visibility = Visibility.Collapsed;
                docAuditorDscNotAvbl3.Visibility = Visibility.Collapsed;
                btnShowDSCUtility.Visibility = Visibility.Collapsed;
                docAuditorDscAvbl.Visibility = Visibility.Visible;
            }
        }

        /// <summary>
        /// Starts a process by the bare name GstDscUtility, so it has to be resolvable from where
        /// the application runs; if the start fails, the exception is only logged and the user sees
        /// no message.
        /// </summary>
        private void btnShowDSCUtility_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                Process.Start("GstDscUtility");
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        /// <summary>
        /// Collects the certificate signatory's details and a list of report facts, then calls
        /// clsUdinGeraration.Generate with them; the method returns nothing itself, so any outcome
        /// comes from what Generate does.
        /// </summary>
        private void GenerateUDIN(object sender, RoutedEventArgs e)
        {
            // The null-conditional fallbacks turn a missing CertificateDetails or
            // AuditorRecomOnAdditionalLiability into empty strings instead of an exception; the
            // password is read directly from the PasswordBox at click time.
            var udinModel = new UDINModel()
            {
                MembershipNo = CertificateDetails?.MembershipNo ?? "",
                MemberPassword = txtMemberPassword.Password,
                MemberName = CertificateDetails?.Signatory ?? "",
                MemberPAN = AuditorRecomOnAdditionalLiability?.AuditorPAN ?? "",
                MemberEmail = "",
                DocumentType = "GST and Tax Audit",
                ParticularOfSection = "Section 35(5) of CGST, 2017 - Form GST 9C",
                DateOfSigningReport = CertificateDetails?.CertDate ?? "",
                DocumentDescription = "UdinDocDescription",
                InternalRemark = "UdinDocRemark"
            };

            // lst holds caption and value pairs in alternating order, with each caption at an even
            // index and its value right after it; any entry added or removed must keep the pairs
            // together.
            var lst = new List<string>();

            lst.Add("Turnover (incl. exports) as per Audited Financial Statements under Clause 5 (A) of Form 9C");
            // A missing Table 5 or a null turnover becomes 0; the figure is rounded to two places
            // and converted with the current culture, so 1234.5678 gives "1234.57" and a missing
            // value gives "0".
            lst.Add((Math.Round(Table5_ReconciliationOfGrossTurnover?.Turnover ?? 0, 2)).ToString());
            lst.Add("Turnover as declared in Annual Return (GSTR9) under Clause 5 (Q) of Form 9C");
            lst.Add((Math.Round(Table5_ReconciliationOfGrossTurnover?.AnnualTurnoverDeclaredInGstr9 ?? 0, 2)).ToString());
            lst.Add("Financial Year");
            // FY must be at least five characters long: its first four characters form the start
            // year and everything from index 5 on forms the end year, so an FY shaped "AAAA-BB"
            // yields "01/04/AAAA-31/03/BB".
            lst.Add($"01/04/{FY.Substring(0, 4)}-31/03/{FY.Substring(5)}");
            lst.Add("FRN");
            // FRN is taken from the text box as typed or as filled by btnRefreshAuditorList_Click,
            // not from CertificateDetails.
            lst.Add(txtFRN.Text);
            lst.Add("GSTIN of the Assessee");
            lst.Add(GSTIN);

            var res = new clsUdinGeraration();

            // Generate receives the model's fields one by one, so only membership number,
            // password, document type, section, signing date, description and remark are passed,
            // with an empty string as the fifth argument; lst goes by ref, so Generate can modify
            // or replace it.
            res.Generate(udinModel.MembershipNo, udinModel.MemberPassword, udinModel.DocumentType, udinModel.ParticularOfSection, "", udinModel.DateOfSigningReport, udinModel.DocumentDescription, udinModel.InternalRemark, ref lst);
        }

        private async void btnAutoFillFromGstr9_Click(object sender, RoutedEventArgs e)
        {
        }

        /// <summary>
        /// Reloads the auditor master table and fills FRN and password for the auditor whose
        /// MembershipNo matches CertificateDetails.MembershipNo.
        /// </summary>
        private void btnRefreshAuditorList_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // ToList reads the whole dbAuditorMaster table at once, and the result replaces
                // AuditorMasterList with a new collection instead of updating the old one.
                AuditorMasterList = new ObservableCollection<AuditorDetails>(MasterDBContext.dbAuditorMaster.ToList());
                if (AuditorMasterList != null)
                {
                    // Both lookups match on the same membership number; with no match or an empty
                    // table each box is set to "" and any earlier text is cleared, while a null
                    // CertificateDetails with a non-empty table throws inside the lambda and ends
                    // in the catch.
                    txtFRN.Text = AuditorMasterList?.FirstOrDefault(x => x.MembershipNo == CertificateDetails.MembershipNo)?.FRN ?? "";
                    txtMemberPassword.Password = AuditorMasterList?.FirstOrDefault(x => x.MembershipNo == CertificateDetails.MembershipNo)?.LoginPasssword ?? "";
                }
            }
            catch (Exception ex)
            {
                // Failures here are reported through Logger.DBError together with ProgressPanel
                // rather than Logger.Error.
                Logger.DBError(ex, ProgressPanel);
            }
        }

        /// <summary>
        /// Pads each of the eight DataSource grids: a null collection is created and gets 10 rows,
        /// an empty one gets 10, and a non-empty one gets 5 more (1 more for Part B1 and B2); Table
        /// 6 holding 3 rows ends with 8, Part B1 holding 3 ends with 4. Each call appends again, so
        /// a null Table 6 reaches 10 and then 15 after a second call.
        /// </summary>
        private static void AddBlankRows(GSTR9CUpload gstr9cUpload)
        {
            // Any exception is swallowed without logging, and the regions after the failing one
            // get no rows; rows already added stay.
            try
            {
                // count is reused by every region and set again before each loop, so no value
                // carries over between tables.
                int count;

                #region 6: Reasons For Reconciled

                if (gstr9cUpload.DataSource.Table6_ReasonsForReconciled == null)
                {
                    gstr9cUpload.DataSource.Table6_ReasonsForReconciled = new ObservableCollection<Table6ReasonsForReconcile>();
                    count = 10;
                }
                else
                {
                    // Existing data gets 5 spare rows and an empty collection gets 10, the same
                    // count a null collection gets above.
                    count = gstr9cUpload.DataSource.Table6_ReasonsForReconciled.Count > 0 ? 5 : 10;
                }
                for (int i = 0; i < count; i++)
                {
                    var obj = new Table6ReasonsForReconcile();
                    // Each new row carries the current DataSource.Gstr9CId so it belongs to the
                    // return being edited.
                    obj.Gstr9CId = gstr9cUpload.DataSource.Gstr9CId;
                    gstr9cUpload.DataSource.Table6_ReasonsForReconciled.Add(obj);
                }

                #endregion

                #region 8: Other Reasons For Reconciled

                if (gstr9cUpload.DataSource.Table8_ReasonsForReconciled == null)
                {
                    gstr9cUpload.DataSource.Table8_ReasonsForReconciled = new ObservableCollection<Table8ReasonsForReconcile>();
                    count = 10;
                }
                else
                {
                    count = gstr9cUpload.DataSource.Table8_ReasonsForReconciled.Count > 0 ? 5 : 10;
                }
                for (int i = 0; i < count; i++)
                {
                    var obj = new Table8ReasonsForReconcile();
                    obj.Gstr9CId = gstr9cUpload.DataSource.Gstr9CId;
                    gstr9cUpload.DataSource.Table8_ReasonsForReconciled.Add(obj);
                }

                #endregion

                #region 10: Reasons For Reconciled

                if (gstr9cUpload.DataSource.Table10_ReasonsForReconciled == null)
                {
                    gstr9cUpload.DataSource.Table10_ReasonsForReconciled = new ObservableCollection<Table10ReasonsForReconcile>();
                    count = 10;
                }
                else
                {
                    count = gstr9cUpload.DataSource.Table10_ReasonsForReconciled.Count > 0 ? 5 : 10;
                }
                for (int i = 0; i < count; i++)
                {
                    var obj = new Table10ReasonsForReconcile();
                    obj.Gstr9CId = gstr9cUpload.DataSource.Gstr9CId;
                    gstr9cUpload.DataSource.Table10_ReasonsForReconciled.Add(obj);
                }

                #endregion

                #region 13: Reasons For Reconciled

                if (gstr9cUpload.DataSource.Table13_ReasonsForReconciled == null)
                {
                    gstr9cUpload.DataSource.Table13_ReasonsForReconciled = new ObservableCollection<Table13ReasonsForReconcile>();
                    count = 10;
                }
                else
                {
                    count = gstr9cUpload.DataSource.Table13_ReasonsForReconciled.Count > 0 ? 5 : 10;
                }
                for (int i = 0; i < count; i++)
                {
                    var obj = new Table13ReasonsForReconcile();
                    obj.Gstr9CId = gstr9cUpload.DataSource.Gstr9CId;
                    gstr9cUpload.DataSource.Table13_ReasonsForReconciled.Add(obj);
                }

                #endregion

                #region 15: Reasons For Reconciled

                if (gstr9cUpload.DataSource.Table15_ReasonsForReconciled == null)
                {
                    gstr9cUpload.DataSource.Table15_ReasonsForReconciled = new ObservableCollection<Table15ReasonsForReconcile>();
                    count = 10;
                }
                else
                {
                    count = gstr9cUpload.DataSource.Table15_ReasonsForReconciled.Count > 0 ? 5 : 10;
                }
                for (int i = 0; i < count; i++)
                {
                    var obj = new Table15ReasonsForReconcile();
                    obj.Gstr9CId = gstr9cUpload.DataSource.Gstr9CId;
                    gstr9cUpload.DataSource.Table15_ReasonsForReconciled.Add(obj);
                }

                #endregion

                #region Document Upload: Reasons For Reconciled

                // Document upload rows follow the same 10 or 5 rule as the reason tables.
                if (gstr9cUpload.DataSource.DocumentUploadDetails == null)
                {
                    gstr9cUpload.DataSource.DocumentUploadDetails = new ObservableCollection<Gstr9C.DocumentUpload>();
                    count = 10;
                }
                else
                {
                    count = gstr9cUpload.DataSource.DocumentUploadDetails.Count > 0 ? 5 : 10;
                }
                for (int i = 0; i < count; i++)
                {
                    var obj = new Gstr9C.DocumentUpload();
                    obj.Gstr9CId = gstr9cUpload.DataSource.Gstr9CId;
                    gstr9cUpload.DataSource.DocumentUploadDetails.Add(obj);
                }

                #endregion

                #region Part B1: Qualifications

                if (gstr9cUpload.DataSource.CertPartB1Qualifications == null)
                {
                    gstr9cUpload.DataSource.CertPartB1Qualifications = new ObservableCollection<QualificationPartB1>();
                    count = 10;
                }
                else
                {
                    // The qualification grids get only one extra row once they hold data, but
                    // still 10 when empty or null.
                    count = gstr9cUpload.DataSource.CertPartB1Qualifications.Count > 0 ? 1 : 10;
                }
                for (int i = 0; i < count; i++)
                {
                    var obj = new QualificationPartB1();
                    obj.Gstr9CId = gstr9cUpload.DataSource.Gstr9CId;
                    gstr9cUpload.DataSource.CertPartB1Qualifications.Add(obj);
                }

                #endregion

                #region Part B2: Qualifications

                if (gstr9cUpload.DataSource.CertPartB2Qualifications == null)
                {
                    gstr9cUpload.DataSource.CertPartB2Qualifications = new ObservableCollection<QualificationPartB2>();
                    count = 10;
                }
                else
                {
                    count = gstr9cUpload.DataSource.CertPartB2Qualifications.Count > 0 ? 1 : 10;
                }
                for (int i = 0; i < count; i++)
                {
                    var obj = new QualificationPartB2();
                    obj.Gstr9CId = gstr9cUpload.DataSource.Gstr9CId;
                    gstr9cUpload.DataSource.CertPartB2Qualifications.Add(obj);
                }

                #endregion
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Finds rows in the eight DataSource collections whose two key text fields are both null
        /// or empty and passes them to the matching DatabaseContext set; the rows stay in the
        /// DataSource collections and this method saves nothing.
        /// </summary>
        private void RemoveBlankRows()
        {
            try
            {
                #region 6

                // Only Table 6 has a null check; in the later regions a null collection throws
                // into the catch below and every region after it is skipped.
                if (DataSource.Table6_ReasonsForReconciled != null)
                {
                    List<Table6ReasonsForReconcile> first = new List<Table6ReasonsForReconcile>();
                    // Select Records And Convert To List
                    first = DataSource.Table6_ReasonsForReconciled.Where(x => (x.ReasonNo == "" || x.ReasonNo == null) && (x.ReasonsDescription == "" || x.ReasonsDescription == null)).ToList();
                    // Zero matches take neither branch, so nothing is removed for that table.
                    if (first != null)
                    {
                        // Any Record Found
                        if (first.Count == 1)
                        {
                            // One match goes through Remove and several through RemoveRange; in
                            // both cases the objects passed are exactly the blank rows selected
                            // from the grid.
                            DatabaseContext.dbGstr9cTable6ReasonsForReconcile.Remove(first.FirstOrDefault());
                        }
                        else if (first.Count > 0)
                        {
                            DatabaseContext.dbGstr9cTable6ReasonsForReconcile.RemoveRange(first);
                        }
                    }
                }
                #endregion
                #region 8
                // Table 8 uses the same blank test: ReasonNo and ReasonsDescription both null or
                // empty, so a row with only one of them filled is kept.
                List<Table8ReasonsForReconcile> list8sFound = new List<Table8ReasonsForReconcile>();
                // Select Records And Convert To List
                list8sFound = DataSource.Table8_ReasonsForReconciled.Where(x => (x.ReasonNo == "" || x.ReasonNo == null) && (x.ReasonsDescription == "" || x.ReasonsDescription == null)).ToList();
                if (list8sFound != null)
                {
                    // Any Record Found
                    if (list8sFound.Count == 1)
                    {
                        DatabaseContext.dbGstr9cTable8ReasonsForReconcile.Remove(list8sFound.FirstOrDefault());
                    }
                    else if (list8sFound.Count > 0)
                    {
                        DatabaseContext.dbGstr9cTable8ReasonsForReconcile.RemoveRange(list8sFound);
                    }
                }
                #endregion
                #region 10
                // Table 10 repeats the Table 8 steps against dbGstr9cTable10ReasonsForReconcile.
                List<Table10ReasonsForReconcile> list10sFound = new List<Table10ReasonsForReconcile>();
                // Select Records And Convert To List
                list10sFound = DataSource.Table10_ReasonsForReconciled.Where(x => (x.ReasonNo == "" || x.ReasonNo == null) && (x.ReasonsDescription == "" || x.ReasonsDescription == null)).ToList();
                if (list10sFound != null)
                {
                    // Any Record Found
                    if (list10sFound.Count == 1)
                    {
                        DatabaseContext.dbGstr9cTable10ReasonsForReconcile.Remove(list10sFound.FirstOrDefault());
                    }
                    else if (list10sFound.Count > 0)
                    {
                        DatabaseContext.dbGstr9cTable10ReasonsForReconcile.RemoveRange(list10sFound);
                    }
                }
                #endregion
                #region 13
                // Table 13 repeats the same steps against dbGstr9cTable13ReasonsForReconcile.
                List<Table13ReasonsForReconcile> list13sFound = new List<Table13ReasonsForReconcile>();
                // Select Records And Convert To List
                list13sFound = DataSource.Table13_ReasonsForReconciled.Where(x => (x.ReasonNo == "" || x.ReasonNo == null) && (x.ReasonsDescription == "" || x.ReasonsDescription == null)).ToList();
                if (list13sFound != null)
                {
                    // Any Record Found
                    if (list13sFound.Count == 1)
                    {
                        DatabaseContext.dbGstr9cTable13ReasonsForReconcile.Remove(list13sFound.FirstOrDefault());
                    }
                    else if (list13sFound.Count > 0)
                    {
                        DatabaseContext.dbGstr9cTable13ReasonsForReconcile.RemoveRange(list13sFound);
                    }
                }
                #endregion
                #region 15
                // Table 15 repeats the same steps against dbGstr9cTable15ReasonsForReconcile.
                List<Table15ReasonsForReconcile> list15sFound = new List<Table15ReasonsForReconcile>();
                // Select Records And Convert To List
                list15sFound = DataSource.Table15_ReasonsForReconciled.Where(x => (x.ReasonNo == "" || x.ReasonNo == null) && (x.ReasonsDescription == "" || x.ReasonsDescription == null)).ToList();
                if (list15sFound != null)
                {
                    // Any Record Found
                    if (list15sFound.Count == 1)
                    {
                        DatabaseContext.dbGstr9cTable15ReasonsForReconcile.Remove(list15sFound.FirstOrDefault());
                    }
                    else if (list15sFound.Count > 0)
                    {
                        DatabaseContext.dbGstr9cTable15ReasonsForReconcile.RemoveRange(list15sFound);
                    }
                }
                #endregion
                #region DocumentUpload
                // Document rows count as blank when DocumentName and DocumentType are both null or
                // empty.
                List<Gstr9C.DocumentUpload> listDocumentUploadFound = new List<Gstr9C.DocumentUpload>();
                // Select Records And Convert To List
                listDocumentUploadFound = DataSource.DocumentUploadDetails.Where(x => (x.DocumentName == "" || x.DocumentName == null) && (x.DocumentType == "" || x.DocumentType == null)).ToList();
                if (listDocumentUploadFound != null)
                {
                    // Any Record Found
                    if (listDocumentUploadFound.Count == 1)
                    {
                        DatabaseContext.dbGstr9cDocumentUploadDetails.Remove(listDocumentUploadFound.FirstOrDefault());
                    }
                    else if (listDocumentUploadFound.Count > 0)
                    {
                        DatabaseContext.dbGstr9cDocumentUploadDetails.RemoveRange(listDocumentUploadFound);
                    }
                }
                #endregion
                #region PartB1
                // Qualification rows count as blank when QualificationType and QualificationValue
                // are both null or empty; Part B2 below uses the same test.
                List<QualificationPartB1> listPartB1QualificationFound = new List<QualificationPartB1>();
                // Select Records And Convert To List
                listPartB1QualificationFound = DataSource.CertPartB1Qualifications.Where(x => (x.QualificationType == "" || x.QualificationType == null) && (x.QualificationValue == "" || x.QualificationValue == null)).ToList();
                if (listPartB1QualificationFound != null)
                {
                    // Any Record Found
                    if (listPartB1QualificationFound.Count == 1)
                    {
                        DatabaseContext.dbGstr9cQualificationPartB1.Remove(listPartB1QualificationFound.FirstOrDefault());
                    }
                    else if (listPartB1QualificationFound.Count > 0)
                    {
                        DatabaseContext.dbGstr9cQualificationPartB1.RemoveRange(listPartB1QualificationFound);
                    }
                }
                #endregion
                #region PartB2
                List<QualificationPartB2> listPartB2QualificationFound = new List<QualificationPartB2>();
                // Select Records And Convert To List
                listPartB2QualificationFound = DataSource.CertPartB2Qualifications.Where(x => (x.QualificationType == "" || x.QualificationType == null) && (x.QualificationValue == "" || x.QualificationValue == null)).ToList();
                if (listPartB2QualificationFound != null)
                {
                    // Any Record Found
                    if (listPartB2QualificationFound.Count == 1)
                    {
                        DatabaseContext.dbGstr9cQualificationPartB2.Remove(listPartB2QualificationFound.FirstOrDefault());
                    }
                    else if (listPartB2QualificationFound.Count > 0)
                    {
                        DatabaseContext.dbGstr9cQualificationPartB2.RemoveRange(listPartB2QualificationFound);
                    }
                }
                #endregion
            }
            catch (Exception ex)
            {
                // The error is logged and the regions after the failing one are not processed.
                Logger.Error(ex);
            }
        }

        /// <summary>
        /// Builds a filing confirmation text and passes it to whatever handler is attached to
        /// SendWhatsApp.
        /// </summary>
        private void btnSendWhatsApp_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // A null or empty ReturnAckNo is treated as not filed: the user sees a message box
                // and no event is raised.
                if (string.IsNullOrEmpty(ReturnAckNo))
                {
                    MessageBox.Show("Return Not Filed");
                    return;
                }

                // Placeholders are filled in order with TaxPayerName, GSTIN, FY, ReturnDate and
                // ReturnAckNo; string.Format writes a null argument as an empty string.
                var msg = string.Format("Dear {0} ({1}) , Your GSTR-9C for F.Y.{2} has been filed on {3} with ARN {4} ", TaxPayerName, GSTIN, FY, ReturnDate, ReturnAckNo);
                // The null-conditional Invoke raises nothing when no handler is attached, and
                // base64data is left empty so only the text is sent.
                SendWhatsApp?.Invoke(sender, new CiEntitySendWhatsAppMsgEventArgs() { base64data = "", WhatsAppMsgText = msg });
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }


    }
}
