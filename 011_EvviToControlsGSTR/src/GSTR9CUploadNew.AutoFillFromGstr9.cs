// The GSTR-9 auto-fill of the GSTR-9C upload written against another program's data layer (PrintReportWithData,
// Utilities, a saved-return document with HSN and refund tables): moved here from GSTR9CUploadNew.BlankRowsAndCashBalance.cs, kept out
// of the build (see README). The screen's GSTR-9 auto-fill from the database is Autofill_button_Click (UCMain_GSTR9C_New).
using Syncfusion.UI.Xaml.Grid;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data.Entity;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using EvviTo.API;
using EvviTo.Controls.Common;
using EvviTo.Core;
using static EvviTo.Core.Gstr9C;
using static EvviTo.Core.SharedModel;

namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// Interaction logic for GSTR9CUploadNew.xaml
    /// </summary>
    public partial class GSTR9CUploadNew : ApiUCBase
    {
        /// <summary>
        /// Copies tables from the saved GSTR-9 return into this statement. It only works in the
        /// licensed version. A table is filled only when the saved return has data for it and the
        /// matching local collection is null or empty, so rows the user already entered are never
        /// overwritten.
        /// </summary>
        private async void btnAutoFillFromGstr9_Click(object sender, RoutedEventArgs e)
        {
            if (!LicenseVersion)
            {
                MessageBox.Show("Facility available only in License Version of Software.");
                // Returning here happens before any await, so an unlicensed run never contacts the
                // saved return store and never reaches the balance-file reload at the end of the
                // handler.
                return;
            }
            // The saved GSTR-9 is fetched for the current FY with no extra filter argument.
            PrintReportWithData PrintRp = new PrintReportWithData();
                // The lookup is keyed by the current GstSession and FY, with "GSTR-9" as the
                // return type. Because this is a WPF event handler, the code after the await
                // resumes on the UI thread's context, so the grid-bound collections below are
                // replaced and filled on that thread.
                var retval = await PrintRp.FetchSavedReturnDetailsAsync(GstSession, FY, "GSTR-9", null);
                // AutoPopDt is a local alias for the returned header document; every table copy
                // below reads its source list from it.
                var AutoPopDt = retval.Document_Pheader;

                // Both the response status and a non-null header are required. If either fails, no
                // table is touched, but control still falls through to the balance-file reload
                // after the region.
                if ((retval.ResponseStatus) && (retval.Document_Pheader != null))
                {
                    // The header is read back as a JSON string; the result is not used further
                    // below.
                    var msg = Utilities.ReadJsonString(retval.Document_Pheader.ToString());
                    // AutoPopDt is the same reference already tested on the outer condition, so
                    // this branch is entered whenever the outer one is.
                    if (AutoPopDt != null)
                    {
                    #region Gstr9 Auto Population

                    // Guard pattern used for every table: the source must be non-null and the
                    // target null or empty. Otherwise the target is left exactly as it is.
                    if (AutoPopDt.GetItemGstr9Table4HsnOutwardSupplyDetails != null && (DataSource.Table4_HsnOutwardSupplyDetails  == null || DataSource.Table4_HsnOutwardSupplyDetails .Count == 0))
                        {
                            // A fresh collection replaces the old one, so the grid bound to this
                            // property sees a new instance.
                            DataSource.Table4_HsnOutwardSupplyDetails = new ObservableCollection<Core.Gstr9C.Table4HsnOutwarsSupplyDetail>();
                            // Rows are copied in source order. An empty source list leaves an
                            // empty but non-null collection, which still passes the guard on a
                            // later run, so a second click can fill it.
                            foreach (var table4 in AutoPopDt.GetItemGstr9Table4HsnOutwardSupplyDetails)
                            {
                                // Each source row produces a new object, so no object is shared
                                // between the imported rows and the source document.
                                Core.Gstr9C.Table4HsnOutwarsSupplyDetail table4HsnOutwarsSupplyDetail = new Core.Gstr9C.Table4HsnOutwarsSupplyDetail();
                                // Every row is stamped with DataSource.Gstr9CId as it stands at
                                // this moment, linking the row to the statement being edited.
                                table4HsnOutwarsSupplyDetail.Gstr9CId = DataSource.Gstr9CId;
                                // code and description map to HsnNumber and HsnDescription. The
                                // amounts below are assigned one to one with no conversion or
                                // rounding.
                                table4HsnOutwarsSupplyDetail.HsnNumber = table4.code;
                                table4HsnOutwarsSupplyDetail.HsnDescription = table4.description;
                                // assable_val is copied unchanged into AssableValue; the four tax
                                // amounts follow the same direct mapping.
                                table4HsnOutwarsSupplyDetail.AssableValue = table4.assable_val;
                                table4HsnOutwarsSupplyDetail.IgstAmount = table4.igst;
                                table4HsnOutwarsSupplyDetail.CgstAmount = table4.cgst;
                                table4HsnOutwarsSupplyDetail.SgstAmount = table4.sgst;
                                table4HsnOutwarsSupplyDetail.CessAmount = table4.cess;
                                // Each Add raises a collection-changed notification on the new
                                // ObservableCollection, so a bound grid gains the rows one at a
                                // time.
                                DataSource.Table4_HsnOutwardSupplyDetails.Add(table4HsnOutwarsSupplyDetail);
                            }

                            // Totals are recomputed after the rows are added, so the summary
                            // reflects the imported values.
                            CalculateTotalForTable5(null, null);
                        }
                        // The guard is the same as for Table 4. If the source has rows but none is
                        // tagged 5A, 5B or 5C, the result is an empty, non-null collection.
                        if (AutoPopDt.GetItemGstr9Table5_5A_5B_5C != null && (DataSource.Table5_5A_5B_5C == null || DataSource.Table5_5A_5B_5C.Count == 0))
                        {
                            DataSource.Table5_5A_5B_5C = new ObservableCollection<Core.Gstr9C.Table5SuppliesReturned>();
                            // TableItem is declared once outside the loop but given a new instance
                            // in each matched branch, so every Add stores a distinct object.
                            Core.Gstr9C.Table5SuppliesReturned TableItem = null;
                            // Only rows tagged 5A, 5B or 5C are copied; any other table_no is
                            // skipped. The exports amount goes to EXPORTS5A, EXPORTS5B or
                            // EXPORTS5C according to the tag.
                            foreach (var table in AutoPopDt.GetItemGstr9Table5_5A_5B_5C)
                            {
                                // Each tag also sets a fixed Table5NoteValue and Description on
                                // the row.
                                if (table.table_no == "5A")
                                {
                                    // A new row object is created only once the tag has matched,
                                    // so a skipped tag allocates nothing.
                                    TableItem = new Core.Gstr9C.Table5SuppliesReturned();
                                    TableItem.Gstr9CId = DataSource.Gstr9CId;
                                    // Table5NoteValue stores the same tag that selected this
                                    // branch.
                                    TableItem.Table5NoteValue = "5A";
                                    TableItem.Description = "Supplies on which tax is not payable as declared in returns filed during the Financial year";
                                    // The taxable value and the four tax amounts are copied the
                                    // same way in all three branches. Only the exports target
                                    // field differs between them.
                                    TableItem.TaxableValue = table.txval;
                                    TableItem.IgstAmount = table.iamt;
                                    TableItem.CgstAmount = table.camt;
                                    TableItem.SgstAmount = table.samt;
                                    TableItem.CessAmount = table.csamt;
                                    // Example: a source row tagged 5B with EXPORTS of 1000 yields
                                    // a row whose EXPORTS5B is 1000, while EXPORTS5A and EXPORTS5C
                                    // keep the defaults of a new object.
                                    TableItem.EXPORTS5A = table.EXPORTS;
                                    // NILEXEMPT and NONGST are copied for every tag, unlike the
                                    // exports amount.
                                    TableItem.NilRatedExemptSupply = table.NILEXEMPT;
                                    TableItem.NonGSTSupply = table.NONGST;
                                    DataSource.Table5_5A_5B_5C.Add(TableItem);
                                }
                                else if (table.table_no == "5B")
                                {
                                    // The 5B branch differs from 5A only in the tag, the
                                    // description and the exports field it writes.
                                    TableItem = new Core.Gstr9C.Table5SuppliesReturned();
                                    TableItem.Gstr9CId = DataSource.Gstr9CId;
                                    TableItem.Table5NoteValue = "5B";
                                    TableItem.Description = "Supplies declared through amendments(+)";
                                    TableItem.TaxableValue = table.txval;
                                    TableItem.IgstAmount = table.iamt;
                                    TableItem.CgstAmount = table.camt;
                                    TableItem.SgstAmount = table.samt;
                                    TableItem.CessAmount = table.csamt;
                                    TableItem.EXPORTS5B = table.EXPORTS;
                                    TableItem.NilRatedExemptSupply = table.NILEXEMPT;
                                    TableItem.NonGSTSupply = table.NONGST;
                                    DataSource.Table5_5A_5B_5C.Add(TableItem);
                                }
                                else if (table.table_no == "5C")
                                {
                                    // The 5C branch follows the same pattern, writing its exports
                                    // amount to EXPORTS5C.
                                    TableItem = new Core.Gstr9C.Table5SuppliesReturned();
                                    TableItem.Gstr9CId = DataSource.Gstr9CId;
                                    TableItem.Table5NoteValue = "5C";
                                    TableItem.Description = "Supplies declared through amendments(-)";
                                    TableItem.TaxableValue = table.txval;
                                    TableItem.IgstAmount = table.iamt;
                                    TableItem.CgstAmount = table.camt;
                                    TableItem.SgstAmount = table.samt;
                                    TableItem.CessAmount = table.csamt;
                                    TableItem.EXPORTS5C = table.EXPORTS;
                                    TableItem.NilRatedExemptSupply = table.NILEXEMPT;
                                    TableItem.NonGSTSupply = table.NONGST;
                                    DataSource.Table5_5A_5B_5C.Add(TableItem);
                                }
                            }
                            // CalculateTotalForTable5 runs once, after all matched rows are in the
                            // collection.
                            CalculateTotalForTable5(null, null);
                        }
                        // This table is filled only when it is null or empty. Once AddBlankRows
                        // has padded it with blank rows, it is no longer empty and this import
                        // skips it.
                        if (AutoPopDt.GetItemGstr9Table6_6A_6C_6B_6D != null && (DataSource.Table6_ReasonsForReconciled == null || DataSource.Table6_ReasonsForReconciled.Count == 0))
                        {
                            // A fresh collection replaces the null or empty one, so a bound grid
                            // sees a new instance.
                            DataSource.Table6_ReasonsForReconciled = new ObservableCollection<Core.Gstr9C.Table6ReasonsForReconcile>();
                            // Every source row is copied, but a description is set only for 6A to
                            // 6D. Any other table_no keeps a null ReasonsDescription.
                            foreach (var table in AutoPopDt.GetItemGstr9Table6_6A_6C_6B_6D)
                            {
                                Core.Gstr9C.Table6ReasonsForReconcile table6Item = new Core.Gstr9C.Table6ReasonsForReconcile();
                                // The row is tied to the current statement through Gstr9CId before
                                // its reason and amounts are set.
                                table6Item.Gstr9CId = DataSource.Gstr9CId;
                                // Because ReasonNo comes from the source, an imported row with a
                                // table_no never counts as blank in RemoveBlankRows.
                                table6Item.ReasonNo = table.table_no;
                                // String == in C# is an ordinal, case-sensitive comparison, so a
                                // tag such as "6a" or " 6A" matches no branch and leaves the
                                // description null.
                                if (table6Item.ReasonNo == "6A")
                                {
                                    // The description text is stored exactly as written, including
                                    // its trailing space.
                                    table6Item.ReasonsDescription = "Pertains to any earlier financial year ";
                                }
                                else if (table6Item.ReasonNo == "6B")
                                {
                                    table6Item.ReasonsDescription = "Reversal of ITC booked in current financial year but availed in next financial year";
                                }
                                else if (table6Item.ReasonNo == "6C")
                                {
                                    table6Item.ReasonsDescription = "Accrual of ITC on account of reasons specified in 12(4)/13(4)";
                                }
                                else if (table6Item.ReasonNo == "6D")
                                {
                                    table6Item.ReasonsDescription = "Net ITC availed but not included in Annual returns u/s 16(4)";
                                }
                                // The assignments are listed in a different order from the other
                                // tables, but each field still takes its matching source amount.
                                table6Item.Cgst = table.camt;
                                table6Item.Igst = table.iamt;
                                table6Item.Cess = table.csamt;
                                table6Item.Sgst = table.samt;
                                // No total method is called after Table 6 is filled. Totals are
                                // recalculated only for Tables 5, 7, 9, 12 and 14.
                                DataSource.Table6_ReasonsForReconciled.Add(table6Item);
                            }
                       
                        }
                        // The source list is the saved return's reduction-in-output-tax table, and
                        // the target is Table7_SadFyDuringTheFinancialYear. Unlike the reason
                        // tables, no table_no or description is carried.
                        if (AutoPopDt.GetItemGstr9Table7_ReductionInOutputTax != null && (DataSource.Table7_SadFyDuringTheFinancialYear  == null || DataSource.Table7_SadFyDuringTheFinancialYear.Count == 0))
                        {
                            // A fresh collection replaces the null or empty one before rows are
                            // added.
                            DataSource.Table7_SadFyDuringTheFinancialYear = new ObservableCollection<Core.Gstr9C.Table7SupplierDueToBadDebts>();
                            foreach (var table in AutoPopDt.GetItemGstr9Table7_ReductionInOutputTax)
                            {
                                // Only Gstr9CId and the four tax heads are set on each row; any
                                // other property keeps the default of a new object.
                                Core.Gstr9C.Table7SupplierDueToBadDebts SupplierDueToBadDebts = new Core.Gstr9C.Table7SupplierDueToBadDebts();
                                SupplierDueToBadDebts.Gstr9CId = DataSource.Gstr9CId;
                                SupplierDueToBadDebts.Igst = table.iamt;
                                SupplierDueToBadDebts.Cgst = table.camt;
                                SupplierDueToBadDebts.Sgst = table.samt;
                                SupplierDueToBadDebts.Cess = table.csamt;
                                DataSource.Table7_SadFyDuringTheFinancialYear.Add(SupplierDueToBadDebts);
                            }
                            // CalculateTotalForTable7 runs once, after all rows are added.
                            CalculateTotalForTable7(null,null);
                        }
                        // The guard is the same one used for every table: the source must be
                        // non-null and the target null or empty.
                        if (AutoPopDt.GetItemGstr9Table8_8A_8B_8C_8D != null && (DataSource.Table8_ReasonsForReconciled == null ||DataSource.Table8_ReasonsForReconciled.Count == 0))
                        {
                            // A fresh collection replaces the null or empty one.
                            DataSource.Table8_ReasonsForReconciled = new ObservableCollection<Core.Gstr9C.Table8ReasonsForReconcile>();
                            // Descriptions are set only for 8A to 8D; other tags keep a null
                            // description.
                            foreach (var table in AutoPopDt.GetItemGstr9Table8_8A_8B_8C_8D)
                            {
                                Core.Gstr9C.Table8ReasonsForReconcile Table8ReasonsForReconcile = new Core.Gstr9C.Table8ReasonsForReconcile();
                                Table8ReasonsForReconcile.Gstr9CId = DataSource.Gstr9CId;
                            
                                // ReasonNo is copied from the source tag as it stands, so any tag,
                                // known or not, appears on the row.
                                Table8ReasonsForReconcile.ReasonNo = table.table_no;
                                // The tag match is ordinal and case-sensitive, as for Table 6.
                                if (Table8ReasonsForReconcile.ReasonNo == "8A")
                                {
                                    Table8ReasonsForReconcile.ReasonsDescription = "ITC booked in earlier FY and availed in current F.Y";
                                }
                                else if (Table8ReasonsForReconcile.ReasonNo == "8B")
                                {
                                    Table8ReasonsForReconcile.ReasonsDescription = "ITC booked in earlier F.Y and reversed in current F.Y";
                                }
                                else if (Table8ReasonsForReconcile.ReasonNo == "8C")
                                {
                                    Table8ReasonsForReconcile.ReasonsDescription = "Demand adjusted towards earlier F.Ys availment of ITC";
                                }
                                else if (Table8ReasonsForReconcile.ReasonNo == "8D")
                                {
                                    Table8ReasonsForReconcile.ReasonsDescription = "ITC claimed on inward supply but restricted as per section 17(5)";
                                }
                                // Only the four tax heads are copied. No total method is called
                                // for Table 8.
                                Table8ReasonsForReconcile.Cgst = table.camt;
                                Table8ReasonsForReconcile.Igst = table.iamt;
                                Table8ReasonsForReconcile.Cess = table.csamt;
                                Table8ReasonsForReconcile.Sgst = table.samt;
                                DataSource.Table8_ReasonsForReconciled.Add(Table8ReasonsForReconcile);
                            }
                        }
                        // Table 9 takes its rows from the saved return's refund-claimed and
                        // transfer-receivables list. The source tag is not copied to the row.
                        if (AutoPopDt.GetItemGstr9Table9_9A_9B_9C_9D != null && (DataSource.Table9_RefundClaimed_TransferReceivables == null || DataSource.Table9_RefundClaimed_TransferReceivables.Count == 0))
                        {
                            // A fresh collection replaces the null or empty one.
                            DataSource.Table9_RefundClaimed_TransferReceivables = new ObservableCollection<Core.Gstr9C.Table9RefundClaimedTransferReceivable>();
                            foreach (var table in AutoPopDt.GetItemGstr9Table9_9A_9B_9C_9D)
                            {
                                Core.Gstr9C.Table9RefundClaimedTransferReceivable RefundClaimedTransferReceivable = new Core.Gstr9C.Table9RefundClaimedTransferReceivable();
                                RefundClaimedTransferReceivable.Gstr9CId = DataSource.Gstr9CId;
                                // The four tax heads map to Igst, Cgst, Sgst and Cess as in the
                                // other tables.
                                RefundClaimedTransferReceivable.Igst = table.iamt;
                                RefundClaimedTransferReceivable.Cgst = table.camt;
                                RefundClaimedTransferReceivable.Sgst = table.samt;
                                RefundClaimedTransferReceivable.Cess = table.csamt;
                                // The remaining source fields map by position in the record rather
                                // than by spelling: PENALTY to Penality, TAXREFUNDSANCTIONED to
                                // TaxRefundClaimedSanctioned, TAXREFUNDREJECTED to
                                // TaxRefundRejected, INTEREST to InterestAmount, DEMANDCONF to
                                // DemandConfirmed and OTHERREC to OtherRecoverie.
                                RefundClaimedTransferReceivable.Penality = table.PENALTY;
                                RefundClaimedTransferReceivable.TaxRefundClaimedSanctioned = table.TAXREFUNDSANCTIONED;
                                RefundClaimedTransferReceivable.TaxRefundRejected = table.TAXREFUNDREJECTED;
                                RefundClaimedTransferReceivable.InterestAmount = table.INTEREST;
                                RefundClaimedTransferReceivable.DemandConfirmed = table.DEMANDCONF;
                                RefundClaimedTransferReceivable.OtherRecoverie = table.OTHERREC;
                                DataSource.Table9_RefundClaimed_TransferReceivables.Add(RefundClaimedTransferReceivable);
                            }
                            // CalculateTotalForTable9 runs once, after the loop, so the totals
                            // cover every copied row.
                            CalculateTotalForTable9(null, null);
                        }
                        // The guard is the same as for the other tables; existing rows in Table 10
                        // block the import entirely.
                        if (AutoPopDt.GetItemGstr9Table10_10A_10B_10C_10D != null && (DataSource.Table10_ReasonsForReconciled == null || DataSource.Table10_ReasonsForReconciled.Count == 0))
                        {
                            // A fresh collection replaces the null or empty one.
                            DataSource.Table10_ReasonsForReconciled = new ObservableCollection<Core.Gstr9C.Table10ReasonsForReconcile>();
                            // Descriptions are set only for 10A to 10D; other tags keep a null
                            // description.
                            foreach (var table in AutoPopDt.GetItemGstr9Table10_10A_10B_10C_10D)
                            {
                                Core.Gstr9C.Table10ReasonsForReconcile table10Item = new Core.Gstr9C.Table10ReasonsForReconcile();
                                table10Item.Gstr9CId = DataSource.Gstr9CId;
                        
                                // The source tag becomes ReasonNo unchanged, and the branches
                                // below pick a fixed description from it.
                                table10Item.ReasonNo = table.table_no;
                                // Only the exact tags 10A to 10D match; the comparison is
                                // case-sensitive.
                                if (table10Item.ReasonNo == "10A")
                                {
                                    table10Item.ReasonsDescription = "output tax pointed out in FY for which credit availed after proper scrutiny";
                                }
                                else if (table10Item.ReasonNo == "10B")
                                {
                                    table10Item.ReasonsDescription = "Accrual of liability on account of reasons specified in 12(4)/13(4)";
                                }
                                else if (table10Item.ReasonNo == "10C")
                                {
                                    table10Item.ReasonsDescription = "During the F.Y but availing of ITC disputed";
                                }
                                else if (table10Item.ReasonNo == "10D")
                                {
                                    table10Item.ReasonsDescription = "Net output tax received and but not declared in return U/s 37(3)";
                                }
                                // Only the four tax heads are copied, and no total method follows
                                // for Table 10.
                                table10Item.Cgst = table.camt;
                                table10Item.Igst = table.iamt;
                                table10Item.Cess = table.csamt;
                                table10Item.Sgst = table.samt;
                                DataSource.Table10_ReasonsForReconciled.Add(table10Item);
                            }
                        }
                        // Table 12 copies the saved return's inward HSN rows, mirroring the Table
                        // 4 outward HSN copy.
                        if (AutoPopDt.GetItemGstr9Table12_HsnReceivedSupplyDetails != null && (DataSource.Table12_HsnReceivedSupplyDetails == null || DataSource.Table12_HsnReceivedSupplyDetails.Count == 0))
                        {
                            // A fresh collection replaces the null or empty one.
                            DataSource.Table12_HsnReceivedSupplyDetails = new ObservableCollection<Core.Gstr9C.Table12HsnReceivedSupplyDetail>();
                            foreach (var table in AutoPopDt.GetItemGstr9Table12_HsnReceivedSupplyDetails)
                            {
                                Core.Gstr9C.Table12HsnReceivedSupplyDetail Table12HsnReceivedSupplyDetail = new Core.Gstr9C.Table12HsnReceivedSupplyDetail();
                                Table12HsnReceivedSupplyDetail.Gstr9CId = DataSource.Gstr9CId;
                                // code and description map to HsnNumber and HsnDescription. Unlike
                                // Table 4, no assessable value is copied here.
                                Table12HsnReceivedSupplyDetail.HsnNumber = table.code;
                                Table12HsnReceivedSupplyDetail.HsnDescription = table.description;
                                // The amounts come from iamt, camt, samt and csamt, not from the
                                // igst, cgst, sgst and cess names used by the Table 4 source.
                                Table12HsnReceivedSupplyDetail.IgstAmount = table.iamt;
                                Table12HsnReceivedSupplyDetail.CgstAmount = table.camt;
                                Table12HsnReceivedSupplyDetail.SgstAmount = table.samt;
                                Table12HsnReceivedSupplyDetail.CessAmount = table.csamt;
                                DataSource.Table12_HsnReceivedSupplyDetails.Add(Table12HsnReceivedSupplyDetail);
                            }
                            // CalculateTotalForTable12 runs once, after all rows are added.
                            CalculateTotalForTable12(null, null);
                        }
                        // Table 13 has five known tags, 13A to 13E, one more than Tables 6, 8 and
                        // 10.
                        if (AutoPopDt.GetItemGstr9Table13_13A_13B_13C_13D_13E != null && (DataSource.Table13_ReasonsForReconciled == null || DataSource.Table13_ReasonsForReconciled.Count == 0))
                        {
                            // A fresh collection replaces the null or empty one.
                            DataSource.Table13_ReasonsForReconciled = new ObservableCollection<Core.Gstr9C.Table13ReasonsForReconcile>();
                            // Descriptions are set only for 13A to 13E; other tags keep a null
                            // description.
                            foreach (var table in AutoPopDt.GetItemGstr9Table13_13A_13B_13C_13D_13E)
                            {
                                Core.Gstr9C.Table13ReasonsForReconcile table13Item = new Core.Gstr9C.Table13ReasonsForReconcile();
                                table13Item.Gstr9CId = DataSource.Gstr9CId;
                    
                                // ReasonNo keeps the source tag as it stands, whether or not a
                                // branch below matches it.
                                table13Item.ReasonNo = table.table_no;
                                // Matching is ordinal and case-sensitive; an unmatched tag leaves
                                // ReasonsDescription null.
                                if (table13Item.ReasonNo == "13A")
                                {
                                    table13Item.ReasonsDescription = "Inwards supplies liable to reverse charge";
                                }
                                else if (table13Item.ReasonNo == "13B")
                                {
                                    table13Item.ReasonsDescription = "Exempt (including NIL rated)";
                                }
                                else if (table13Item.ReasonNo == "13C")
                                {
                                    table13Item.ReasonsDescription = "Pertains to SEZ units";
                                }
                                else if (table13Item.ReasonNo == "13D")
                                {
                                    table13Item.ReasonsDescription = "Pertains to deemed exports";
                                }
                                else if (table13Item.ReasonNo == "13E")
                                {
                                    table13Item.ReasonsDescription = "Others";
                                }
                                // Only the four tax heads are copied, and no total method follows
                                // for Table 13.
                                table13Item.Cgst = table.camt;
                                table13Item.Igst = table.iamt;
                                table13Item.Cess = table.csamt;
                                table13Item.Sgst = table.samt;
                                DataSource.Table13_ReasonsForReconciled.Add(table13Item);
                            }
                        }
                        // Table 14 rows carry only Gstr9CId and the four tax heads; no tag or
                        // description is copied.
                        if (AutoPopDt.GetItemGstr9Table14_14A_14B_14C_14D_14E != null && (DataSource.Table14_ItcReversalAndReclaim == null || DataSource.Table14_ItcReversalAndReclaim.Count == 0))
                        {
                            // A fresh collection replaces the null or empty one.
                            DataSource.Table14_ItcReversalAndReclaim = new ObservableCollection<Core.Gstr9C.Table14ItcReversalAndReclaim>();
                            // Here the Table 14 totals are recalculated after each added row, not
                            // once after the loop.
                            foreach (var table in AutoPopDt.GetItemGstr9Table14_14A_14B_14C_14D_14E)
                            {
                                // Each source row gets its own new object.
                                Core.Gstr9C.Table14ItcReversalAndReclaim Table14ItcReversalAndReclaim = new Core.Gstr9C.Table14ItcReversalAndReclaim();
                                Table14ItcReversalAndReclaim.Gstr9CId = DataSource.Gstr9CId;
                                // The four tax heads are copied with no conversion or rounding.
                                Table14ItcReversalAndReclaim.Igst = table.iamt;
                                Table14ItcReversalAndReclaim.Cgst = table.camt;
                                Table14ItcReversalAndReclaim.Sgst = table.samt;
                                Table14ItcReversalAndReclaim.Cess = table.csamt;
                                DataSource.Table14_ItcReversalAndReclaim.Add(Table14ItcReversalAndReclaim);
                                // Example: three source rows lead to three calls. After the first
                                // call the totals cover one row, and after the third they cover
                                // all three, which is the state left behind.
                                CalculateTotalForTable14(null, null);
                            }
                        }
                        // Table 15 also has five known tags, 15A to 15E, and is the last table in
                        // the import.
                        if (AutoPopDt.GetItemGstr9Table15_15A_15B_15C_15D_15E != null && (DataSource.Table15_ReasonsForReconciled == null || DataSource.Table15_ReasonsForReconciled.Count == 0))
                        {
                            // A fresh collection replaces the null or empty one.
                            DataSource.Table15_ReasonsForReconciled = new ObservableCollection<Core.Gstr9C.Table15ReasonsForReconcile>();
                            // Descriptions are set only for 15A to 15E; other tags keep a null
                            // description.
                            foreach (var table in AutoPopDt.GetItemGstr9Table15_15A_15B_15C_15D_15E)
                            {
                                Core.Gstr9C.Table15ReasonsForReconcile table15Item = new Core.Gstr9C.Table15ReasonsForReconcile();
                                table15Item.Gstr9CId = DataSource.Gstr9CId;
    
                                // ReasonNo keeps the source tag unchanged.
                                table15Item.ReasonNo = table.table_no;
                                // Matching is ordinal and case-sensitive, so only the exact tags
                                // 15A to 15E get a description.
                                if (table15Item.ReasonNo == "15A")
                                {
                                    table15Item.ReasonsDescription = "ITC Availed as per 3B Minus ITC availed as per annual return";
                                }
                                else if (table15Item.ReasonNo == "15B")
                                {
                                    table15Item.ReasonsDescription = "Difference of GSTR-9 and GSTR-3B of tax payable but not paid";
                                }
                                else if (table15Item.ReasonNo == "15C")
                                {
                                    table15Item.ReasonsDescription = "Difference of GSTR-9 and GSTR-3B of tax and interest paid in cash";
                                }
                                else if (table15Item.ReasonNo == "15D")
                                {
                                    table15Item.ReasonsDescription = "Difference of GSTR-9 and GSTR-3B of late fee paid in cash";
                                }
                                else if (table15Item.ReasonNo == "15E")
                                {
                                    table15Item.ReasonsDescription = "Difference of GSTR-9 and GSTR-3B of other penalty paid";
                                }
                                // Only the four tax heads are copied, and no total method is
                                // called for Table 15.
                                table15Item.Cgst = table.camt;
                                table15Item.Igst = table.iamt;
                                table15Item.Cess = table.csamt;
                                table15Item.Sgst = table.samt;
                                DataSource.Table15_ReasonsForReconciled.Add(table15Item);
                            }
                        }
                    #endregion
                }
                }
            // After the import, the ITC and cash balance file is loaded again, but only when a
            // file name is set. Both null and "" skip this step.
            if (ItcCashBalanceDetailsFileName!=""&& ItcCashBalanceDetailsFileName!=null)
            {
                // BrowseITCBlanceFile receives the stored file name. It runs after every table
                // copy, and also when the fetch returned no usable data, as long as the licence
                // check passed.
                BrowseITCBlanceFile(ItcCashBalanceDetailsFileName);
            }
            
        }
    }
}
