/*
 * Imports a GSTR-2A JSON file that the user picks into the detail rows of the current annual
 * purchase register. The file is read into a JSON model and checked against the taxpayer's GSTIN
 * and the register's financial year. GSTR2Tools then unpacks its B2B invoices and credit/debit
 * notes into a Core.Gstr2 object. Unless append mode is ticked, every existing detail row of the
 * register is first copied into a snapshot and deleted. Each distinct document is then summed into
 * one AnnualPurchaseRegisterInfo row. That row keeps the reconciliation fields of an identical
 * deleted row, is saved, and the register view is reloaded.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Forms;
using Newtonsoft.Json;
using EvviTo.API;
using EvviTo.Core;
using static EvviTo.Core.AnnualPurchaseRegisterModel;
using EvviTo.Controls.GSTR.Tools;

namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// Interaction logic for AnnualPurchaseReg.xaml
    /// </summary>
    public partial class AnnualPurchaseReg : ApiUCBase
    {

        /// <summary>
        /// Runs as async void, so a caller cannot await it or see its exceptions; every failure
        /// inside the try is caught at the end and passed to Logger.DBError with the progress
        /// panel.
        /// </summary>
        public async void ImportGSTR2ATallyJson()
        {
            try
            {
                var dialog = new OpenFileDialog();
                // The filter string lists only .json files; the dialog still returns whatever file
                // name the user selects.
                dialog.Filter = "Json File(*.json) | *.json";
                dialog.Title = "Select Tally Json File of GSTR-2A [Purchase Register]";
                // Only Cancel stops the import here; any other dialog result carries on with the
                // selected file name.
                if (dialog.ShowDialog() == System.Windows.Forms.DialogResult.Cancel) return;
                // Reads the whole file as text and deserializes it with the shared
                // APITools.jsonSettings.
                var objJson = JsonConvert.DeserializeObject<JsonModels.Gstr2Json>(System.IO.File.ReadAllText(dialog.FileName), APITools.jsonSettings);
                // A null model or a missing gstin becomes an empty string, which cannot equal
                // GSTIN, so the import stops with a message and nothing in the register is
                // changed.
                if ((objJson?.gstin ?? "") != GSTIN)
                {
                    System.Windows.MessageBox.Show("GSTIN present in Json file not match with TaxPayer GSTIN.");
                    return;
                }
                // The filing period is prefixed with "01" and parsed as ddMMyyyy, so fp "042019"
                // becomes 1 April 2019; that date is mapped to a financial year and compared with
                // the register's FY.
                if (SharedMethod.GetFYFromDocDate(DateTime.ParseExact("01" + objJson.fp, "ddMMyyyy", CultureInfo.InvariantCulture)) != FY)
                {
                    System.Windows.MessageBox.Show("Period Present in Json file does not belongs to selected FY of Annual Purchase Register.");
                    return;
                }
                // Holds the rows removed in replace mode so their user-entered fields can be
                // copied onto matching new rows; in append mode it stays empty and no fields are
                // carried over.
                List<AnnualPurchaseRegisterInfo> OrgAnnualPurchaseDataBeforeImport = new List<AnnualPurchaseRegisterInfo>();
                // Collects the parsed invoices and notes for the one filing period in the file,
                // tagged with this taxpayer's GSTIN and client id.
                Core.Gstr2 dsGetGstr2 = new Core.Gstr2();
                dsGetGstr2.FilingPeriod = objJson.fp;
                dsGetGstr2.GSTIN = GSTIN;
                dsGetGstr2.ViewMode = "Saved Data";
                dsGetGstr2.ClientId = TaxPayerID;
                if (objJson != null)
                {
                    // Fills B2BInvs from the file's B2B section and CreditDebits from its
                    // credit/debit note section.
                    GSTR2Tools.ExtractB2BFromJSon(objJson, dsGetGstr2);
                    GSTR2Tools.ExtractCDNFromJSon(objJson, dsGetGstr2);
                }
                // The register is only touched when at least one invoice or note was extracted;
                // otherwise control drops to the "no records" message below.
                if ((dsGetGstr2.B2BInvs != null && dsGetGstr2.B2BInvs.Count() > 0) || (dsGetGstr2.CreditDebits != null && dsGetGstr2.CreditDebits.Count() > 0))
                {
                    // With append unticked, the import replaces data: the query filters only on
                    // the register id, so rows of every filing period in this register are
                    // removed, not just the period in the file.
                    if (!chkAppendData.IsChecked.Value)
                    {
                        // ToList loads the rows before removal, so the snapshot built from them
                        // stays usable after they are deleted.
                        var ExistingRec = DatabaseContext.dbAnnualPurchaseRegisterDetails.Where(x => x.PurchaseRegisterId == AnnualPurchaseRegId).ToList();
                        if (ExistingRec != null)
                        {
                            foreach (var item1 in ExistingRec)
                            {
                                OrgAnnualPurchaseDataBeforeImport.Add(item1);
                            }
                        }
                        // One row goes through Remove, several through RemoveRange, and an empty
                        // list deletes nothing; each branch commits the deletion at once, before
                        // any new row is written.
                        if (ExistingRec != null && ExistingRec.Count == 1)
                        {
                            DatabaseContext.dbAnnualPurchaseRegisterDetails.Remove(ExistingRec.FirstOrDefault());
                            await DatabaseContext.SaveChangesAsync();
                        }
                        else if (ExistingRec.Count > 1)
                        {
                            DatabaseContext.dbAnnualPurchaseRegisterDetails.RemoveRange(ExistingRec);
                            await DatabaseContext.SaveChangesAsync();
                        }
                    }
                    if (dsGetGstr2.B2BInvs != null && dsGetGstr2.B2BInvs.Count() > 0)
                    {
                        // Anonymous types compare by value, so Distinct folds all lines with the
                        // same supplier, invoice type, number and date into one key. For example,
                        // an invoice with a 12% line and an 18% line gives a single register row.
                        var lstb2b = dsGetGstr2.B2BInvs.Select(x => new
                        {
                            CTIN = x.CTIN,
                            InvoiceType = x.InvoiceType,
                            InvoiceNum = x.InvoiceNum,
                            InvoiceDate = x.InvoiceDate
                        }).Distinct().ToList();
                        if (lstb2b != null && lstb2b.Count > 0)
                        {
                            foreach (var itemB2BInv in lstb2b)
                            {
                                AnnualPurchaseRegisterInfo rec = new AnnualPurchaseRegisterInfo();
                                rec.PurchaseRegisterId = AnnualPurchaseRegId;
                                rec.SupplierGstin = itemB2BInv.CTIN;
                                rec.FilingPeriod = dsGetGstr2.FilingPeriod;
                                // The invoice number is converted to text and trimmed so that
                                // stored document numbers carry no surrounding spaces.
                                rec.DocumentNumber = itemB2BInv.InvoiceNum.ToString().Trim();
                                // Invoice type "R" is stored as "B2B"; every other type code is
                                // copied unchanged into TypeOfInwardSupply.
                                if (itemB2BInv.InvoiceType == "R")
                                {
                                    rec.TypeOfInwardSupply = "B2B";
                                }
                                else
                                {
                                    rec.TypeOfInwardSupply = itemB2BInv.InvoiceType;
                                }
                                // All rows from the B2B section are stored with document type "I".
                                rec.DocumentType = "I";
                                rec.DocumentDate = itemB2BInv.InvoiceDate;
                                // Each amount is the sum over every line sharing this key. For
                                // example, lines of taxable value 1000 and 500 give 1500, and IGST
                                // lines of 180 and 90 give 270.
                                rec.TaxableValue = dsGetGstr2?.B2BInvs?
                                                    .Where(x => itemB2BInv.CTIN == x.CTIN
                                                    && itemB2BInv.InvoiceType == x.InvoiceType
                                                    && itemB2BInv.InvoiceNum == x.InvoiceNum
                                                    && itemB2BInv.InvoiceDate == x.InvoiceDate)?
                                                    .Sum(x => x.TaxableValue) ?? 0;
                                rec.Igst = dsGetGstr2?.B2BInvs?
                                                    .Where(x => itemB2BInv.CTIN == x.CTIN
                                                    && itemB2BInv.InvoiceType == x.InvoiceType
                                                    && itemB2BInv.InvoiceNum == x.InvoiceNum
                                                    && itemB2BInv.InvoiceDate == x.InvoiceDate)?
                                                    .Sum(x => x.IGSTAmt) ?? 0;
                                rec.Cgst = dsGetGstr2?.B2BInvs?
                                                    .Where(x => itemB2BInv.CTIN == x.CTIN
                                                    && itemB2BInv.InvoiceType == x.InvoiceType
                                                    && itemB2BInv.InvoiceNum == x.InvoiceNum
                                                    && itemB2BInv.InvoiceDate == x.InvoiceDate)?
                                                    .Sum(x => x.CGSTAmt) ?? 0;
                                rec.Sgst = dsGetGstr2?.B2BInvs?
                                                    .Where(x => itemB2BInv.CTIN == x.CTIN
                                                    && itemB2BInv.InvoiceType == x.InvoiceType
                                                    && itemB2BInv.InvoiceNum == x.InvoiceNum
                                                    && itemB2BInv.InvoiceDate == x.InvoiceDate)?
                                                    .Sum(x => x.SGSTAmt) ?? 0;
                                rec.Cess = dsGetGstr2?.B2BInvs?
                                                    .Where(x => itemB2BInv.CTIN == x.CTIN
                                                    && itemB2BInv.InvoiceType == x.InvoiceType
                                                    && itemB2BInv.InvoiceNum == x.InvoiceNum
                                                    && itemB2BInv.InvoiceDate == x.InvoiceDate)?
                                                    .Sum(x => x.InvCessAmt) ?? 0;
                                // TotalTax adds only the four tax heads and leaves out the taxable
                                // value: IGST 270 with zero CGST, SGST and cess gives 270.
                                rec.TotalTax = rec.Igst + rec.Cgst + rec.Sgst + rec.Cess;
                                // A deleted row counts as the same document only if every key
                                // field and every amount matches exactly; any change in a sum
                                // means no match, and the new row starts with empty reconciliation
                                // fields.
                                var OldRecord = OrgAnnualPurchaseDataBeforeImport.FirstOrDefault(
                                                            x => rec.PurchaseRegisterId == x.PurchaseRegisterId
                                                            && rec.SupplierGstin == x.SupplierGstin
                                                            && rec.FilingPeriod == x.FilingPeriod
                                                            && rec.DocumentNumber == x.DocumentNumber
                                                            && rec.TypeOfInwardSupply == x.TypeOfInwardSupply
                                                            && rec.DocumentType == x.DocumentType
                                                            && rec.DocumentDate == x.DocumentDate
                                                            && rec.TaxableValue == x.TaxableValue
                                                            && rec.Igst == x.Igst
                                                            && rec.Cgst == x.Cgst
                                                            && rec.Sgst == x.Sgst
                                                            && rec.Cess == x.Cess
                                                            && rec.TotalTax == x.TotalTax);
                                // Copies the Annexure-2 period, reconciliation and action flags
                                // and the remark, so re-importing unchanged data keeps the work
                                // already done on those rows.
                                if (OldRecord != null)
                                {
                                    rec.FilingPeriodInAnx2 = OldRecord.FilingPeriodInAnx2;
                                    rec.ReconcilationFlag = OldRecord.ReconcilationFlag;
                                    rec.ActionFlag = OldRecord.ActionFlag;
                                    rec.Remark = OldRecord.Remark;
                                }
                                DatabaseContext.dbAnnualPurchaseRegisterDetails.Add(rec);
                                // Each row is committed on its own, so rows saved before a later
                                // failure stay in the database.
                                await DatabaseContext.SaveChangesAsync();
                            }

                        }
                    }
                    if (dsGetGstr2.CreditDebits != null && dsGetGstr2.CreditDebits.Count() > 0)
                    {
                        // The note key also includes NoteType, but the sums below match only on
                        // supplier, invoice type, number and date. Two notes that differ only in
                        // NoteType therefore become two rows that each carry the combined totals.
                        var lstcdnr = dsGetGstr2.CreditDebits.Select(x => new
                        {
                            CTIN = x.CTIN,
                            InvoiceType = x.InvoiceType,
                            NoteNum = x.NoteNum,
                            NoteDate = x.NoteDate,
                            NoteType = x.NoteType
                        }).Distinct().ToList();
                        if (lstcdnr != null && lstcdnr.Count > 0)
                        {
                            foreach (var itemCDNR in lstcdnr)
                            {
                                AnnualPurchaseRegisterInfo rec = new AnnualPurchaseRegisterInfo();
                                rec.PurchaseRegisterId = AnnualPurchaseRegId;
                                rec.SupplierGstin = itemCDNR.CTIN;
                                rec.FilingPeriod = dsGetGstr2.FilingPeriod;
                                // The note number is stored as the document number, converted to
                                // text and trimmed as for invoices.
                                rec.DocumentNumber = itemCDNR.NoteNum.ToString().Trim();
                                // The same mapping as for invoices applies: "R" becomes "B2B" and
                                // other codes are kept as they are.
                                if (itemCDNR.InvoiceType == "R")
                                {
                                    rec.TypeOfInwardSupply = "B2B";
                                }
                                else
                                {
                                    rec.TypeOfInwardSupply = itemCDNR.InvoiceType;
                                }
                                // Unlike invoices, the document type comes from the note's own
                                // type in the file rather than the fixed "I".
                                rec.DocumentType = itemCDNR.NoteType;
                                rec.DocumentDate = itemCDNR.NoteDate;
                                // As for invoices, each amount totals every note line that shares
                                // the same supplier, invoice type, number and date.
                                rec.TaxableValue = dsGetGstr2?.CreditDebits?
                                                    .Where(x => itemCDNR.CTIN == x.CTIN
                                                    && itemCDNR.InvoiceType == x.InvoiceType
                                                    && itemCDNR.NoteNum == x.NoteNum
                                                    && itemCDNR.NoteDate == x.NoteDate)?
                                                    .Sum(x => x.TaxableValue) ?? 0;
                                rec.Igst = dsGetGstr2?.CreditDebits?
                                                    .Where(x => itemCDNR.CTIN == x.CTIN
                                                    && itemCDNR.InvoiceType == x.InvoiceType
                                                    && itemCDNR.NoteNum == x.NoteNum
                                                    && itemCDNR.NoteDate == x.NoteDate)?
                                                    .Sum(x => x.IGSTAmt) ?? 0;
                                rec.Cgst = dsGetGstr2?.CreditDebits?
                                                    .Where(x => itemCDNR.CTIN == x.CTIN
                                                    && itemCDNR.InvoiceType == x.InvoiceType
                                                    && itemCDNR.NoteNum == x.NoteNum
                                                    && itemCDNR.NoteDate == x.NoteDate)?
                                                    .Sum(x => x.CGSTAmt) ?? 0;
                                rec.Sgst = dsGetGstr2?.CreditDebits?
                                                    .Where(x => itemCDNR.CTIN == x.CTIN
                                                    && itemCDNR.InvoiceType == x.InvoiceType
                                                    && itemCDNR.NoteNum == x.NoteNum
                                                    && itemCDNR.NoteDate == x.NoteDate)?
                                                    .Sum(x => x.SGSTAmt) ?? 0;
                                rec.Cess = dsGetGstr2?.CreditDebits?
                                                    .Where(x => itemCDNR.CTIN == x.CTIN
                                                    && itemCDNR.InvoiceType == x.InvoiceType
                                                    && itemCDNR.NoteNum == x.NoteNum
                                                    && itemCDNR.NoteDate == x.NoteDate)?
                                                    .Sum(x => x.InvCessAmt) ?? 0;
                                rec.TotalTax = rec.Igst + rec.Cgst + rec.Sgst + rec.Cess;
                                // Uses the same all-fields match against the snapshot as for
                                // invoices, with the note's type as DocumentType.
                                var OldRecord = OrgAnnualPurchaseDataBeforeImport.FirstOrDefault(
                                                            x => rec.PurchaseRegisterId == x.PurchaseRegisterId
                                                            && rec.SupplierGstin == x.SupplierGstin
                                                            && rec.FilingPeriod == x.FilingPeriod
                                                            && rec.DocumentNumber == x.DocumentNumber
                                                            && rec.TypeOfInwardSupply == x.TypeOfInwardSupply
                                                            && rec.DocumentType == x.DocumentType
                                                            && rec.DocumentDate == x.DocumentDate
                                                            && rec.TaxableValue == x.TaxableValue
                                                            && rec.Igst == x.Igst
                                                            && rec.Cgst == x.Cgst
                                                            && rec.Sgst == x.Sgst
                                                            && rec.Cess == x.Cess
                                                            && rec.TotalTax == x.TotalTax);
                                if (OldRecord != null)
                                {
                                    rec.FilingPeriodInAnx2 = OldRecord.FilingPeriodInAnx2;
                                    rec.ReconcilationFlag = OldRecord.ReconcilationFlag;
                                    rec.ActionFlag = OldRecord.ActionFlag;
                                    rec.Remark = OldRecord.Remark;
                                }
                                DatabaseContext.dbAnnualPurchaseRegisterDetails.Add(rec);
                                // Each note row is also committed one at a time, right after it is
                                // added.
                                await DatabaseContext.SaveChangesAsync();
                            }
                        }
                    }
                    // Reloads the register so that the view shows the rows just written.
                    LoadAnnualPurchaseRegister();
                    // The status text makes clear that only B2B and credit/debit note records come
                    // from the file, since no other section is read.
                    ProgressPanel.dbLastAction = "Json file of GSTR-2A [Purchase Data] imported in Annual Purchase Register Successfuly. Note: Only B2B and CDNR Records imported for Reconciliation purpose.";
                    await Task.Delay(20);
                    return;
                }
                // Reached when neither list holds any record after extraction; the register is
                // left untouched on this path.
                ProgressPanel.dbLastAction = "Either Json is Invalid or No Rrecords found in Json file.";
                await Task.Delay(20);
            }
            catch (Exception ex)
            {
                // Logs any failure from reading, parsing or saving. Deletions and rows already
                // committed are not rolled back, so the register can end up partly imported.
                Logger.DBError(ex, ProgressPanel);
            }
        }

    }
}
