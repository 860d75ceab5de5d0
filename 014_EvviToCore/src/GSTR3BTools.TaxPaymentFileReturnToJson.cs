/*
 * Copies each offset-liability entry of a GSTR3B return into the JSON model used for filing. Each
 * entry always yields one payable row, split into IGST, CGST, SGST and cess tax, interest and fee.
 * It may also yield a cash-paid row and an ITC-paid record, but only when at least one of the
 * amounts they carry is positive. The two methods read the same source in the same way and differ
 * only in where they write: one writes under tx_pmt, the other writes straight onto the top-level
 * tx_py, pdcash and pditc members.
 */
using System.Collections.Generic;
using EvviTo.JsonModels;
using static EvviTo.Core.GSTR3B;

namespace EvviTo.Core
{
    public partial class GSTR3BTools
    {
        /// <summary>
        /// Fills jGSTR3b.tx_pmt from gstr3b.OffsetLiability. A null return leaves jGSTR3b
        /// unchanged. A null OffsetLiability also leaves any existing tx_pmt as it was.
        /// </summary>
        public static void AssignTaxPaymentToFileReturntoJson(GSTR3B gstr3b, GSTR3BJson jGSTR3b)
        {
            if (gstr3b is null)
                return;

            if(gstr3b.OffsetLiability!=null)
            {

                // A fresh TxPmt is built on every call, so whatever tx_pmt held before is
                // discarded, not merged. With an empty OffsetLiability the result is a TxPmt with
                // two empty lists and no pdItc.
                jGSTR3b.tx_pmt = new GSTR3BJson.TxPmt();
                jGSTR3b.tx_pmt.tx_py= new List<GSTR3BJson.TxPmt.Tx_Py>();
                // The lists must exist before the loop because the loop only appends to them.
                jGSTR3b.tx_pmt.pdCash = new List<GSTR3BJson.pdCash>();

                foreach (var item in gstr3b.OffsetLiability)
                {
                    // Every source item produces exactly one payable row, even when all its
                    // amounts are null. Such an item gives a row of zeros.
                    GSTR3BJson.TxPmt.Tx_Py tx_Py = new GSTR3BJson.TxPmt.Tx_Py();
                    tx_Py.Cess = new GSTR3BJson.TxPmt.Tx_Py.GST();
                    // Each null amount on the source becomes 0 through ?? 0, so every GST block in
                    // the row is fully populated.
                    tx_Py.Cess.tx = item?.CessPayable ?? 0;
                    tx_Py.Cess.intr = item?.CessPayableInterest ?? 0;
                    tx_Py.Cess.fee= item?.CessPayableFee ?? 0;
                    tx_Py.Cgst = new GSTR3BJson.TxPmt.Tx_Py.GST();
                    tx_Py.Cgst.fee = item?.CgstPayableFee ?? 0;
                    tx_Py.Cgst.intr = item?.CgstPayableInterest ?? 0;
                    tx_Py.Cgst.tx = item?.CgstPayable ?? 0;
                    tx_Py.Igst = new GSTR3BJson.TxPmt.Tx_Py.GST();
                    tx_Py.Igst.tx = item.IgstPayable ?? 0;
                    tx_Py.Igst.intr = item?.IgstPayableInterest ?? 0;
                    tx_Py.Igst.fee = item?.IgstPayableFee ?? 0;
                    tx_Py.liab_ldg_id = item.LiabilityId;
                    tx_Py.Sgst = new GSTR3BJson.TxPmt.Tx_Py.GST();
                    tx_Py.Sgst.fee = item?.SgstPayableFee??0;
                    tx_Py.Sgst.intr = item?.SgstPayableInterest ?? 0;
                    tx_Py.Sgst.tx = item?.SgstPayable ?? 0;
                    // The description is copied as is and may stay null. The transaction type
                    // falls back to 0 when it is missing.
                    tx_Py.tran_desc = item?.Description;
                    tx_Py.trans_typ = item?.TransactionType??0;
                    jGSTR3b.tx_pmt.tx_py.Add(tx_Py);

                    // The ten amounts tested here are exactly the ten copied below, so a cash row
                    // is added only when it would carry at least one positive value. For example,
                    // an item with CgstUtilizeCashCgst = 500 and every other cash field null gives
                    // one row with cpd = 500 and the other nine set to 0. An item whose cash
                    // values are all zero, null or negative adds no row.
                    if ((item?.IgstUtilizeCashIgst ?? 0) > 0 ||
                        (item?.CgstUtilizeCashCgst ?? 0) > 0 ||
                        (item?.SgstUtilizeCashSgst ?? 0) > 0 ||
                        (item?.CessUtilizeCashCess ?? 0) > 0 ||
                        (item?.IgstUtilizeCashInterest ?? 0) > 0 ||
                        (item?.CgstUtilizeCashInterest ?? 0) > 0 ||
                        (item?.SgstUtilizeCashInterest ?? 0) > 0 ||
                        (item?.CessUtilizeCashInterest ?? 0) > 0 ||
                        (item?.CgstUtilizeCashFee ?? 0) > 0 ||
                        (item?.SgstUtilizeCashFee ?? 0) > 0)
                    {
                        // The cash row carries the same ledger id and transaction type as its
                        // payable row, which links the two.
                        GSTR3BJson.pdCash pdCh = new GSTR3BJson.pdCash();
                        pdCh.liab_ldg_id =item.LiabilityId;
                        pdCh.trans_typ = item?.TransactionType ?? 0;

                        pdCh.ipd = item?.IgstUtilizeCashIgst ?? 0;
                        pdCh.cpd = item?.CgstUtilizeCashCgst ?? 0;
                        pdCh.spd = item?.SgstUtilizeCashSgst ?? 0;
                        pdCh.cspd = item?.CessUtilizeCashCess ?? 0;
                        pdCh.i_intrpd = item?.IgstUtilizeCashInterest ?? 0;
                        pdCh.c_intrpd = item?.CgstUtilizeCashInterest ?? 0;
                        pdCh.s_intrpd = item?.SgstUtilizeCashInterest ?? 0;
                        pdCh.cs_intrpd = item?.CessUtilizeCashInterest ?? 0;
                        pdCh.c_lfeepd = item?.CgstUtilizeCashFee ?? 0;
                        pdCh.s_lfeepd = item?.SgstUtilizeCashFee ?? 0;
                        jGSTR3b.tx_pmt.pdCash.Add(pdCh);
                    }

                    
                    // The same gate is applied to ITC utilisation: the eight amounts tested are
                    // exactly the eight copied. The first letter of each target name is the
                    // liability head and the last is the credit head, so i_pdc is IGST paid from
                    // CGST credit.
                    if ((item?.IgstUtilizeItcIgst ?? 0) > 0 ||
                        (item?.IgstUtilizeItcCgst ?? 0) > 0 ||
                        (item?.IgstUtilizeItcSgst ?? 0) > 0 ||
                        (item?.CgstUtilizeItcIgst ?? 0) > 0 ||
                        (item?.CgstUtilizeItcCgst ?? 0) > 0 ||
                        (item?.SgstUtilizeItcIgst ?? 0) > 0 ||
                        (item?.SgstUtilizeItcSgst ?? 0) > 0 ||
                        (item?.CessUtilizeItcCess ?? 0) > 0)
                    {
                        // pdItc is a single object rather than a list, and a new one is assigned
                        // for each item that passes the test above.
                        jGSTR3b.tx_pmt.pdItc = new GSTR3BJson.pdItc();
                        jGSTR3b.tx_pmt.pdItc.liab_ldg_id = item.LiabilityId;
                        jGSTR3b.tx_pmt.pdItc.trans_typ = item?.TransactionType ?? 0;

                        jGSTR3b.tx_pmt.pdItc.i_pdi =item?.IgstUtilizeItcIgst ?? 0;
                        jGSTR3b.tx_pmt.pdItc.i_pdc = item?.IgstUtilizeItcCgst ?? 0;
                        jGSTR3b.tx_pmt.pdItc.i_pds = item?.IgstUtilizeItcSgst ?? 0;
                        jGSTR3b.tx_pmt.pdItc.c_pdi = item?.CgstUtilizeItcIgst ?? 0;
                        jGSTR3b.tx_pmt.pdItc.c_pdc = item?.CgstUtilizeItcCgst ?? 0;
                        jGSTR3b.tx_pmt.pdItc.s_pdi= item?.SgstUtilizeItcIgst ?? 0;
                        jGSTR3b.tx_pmt.pdItc.s_pds=item?.SgstUtilizeItcSgst ?? 0;
                        jGSTR3b.tx_pmt.pdItc.cs_pdcs= item?.CessUtilizeItcCess??0;
                    }


                }
            }
        }
        /// <summary>
        /// Writes the same three kinds of output as the method above, but onto jGSTR3b.tx_py,
        /// pdcash and pditc directly instead of inside a TxPmt. The null checks and the
        /// field-by-field mapping are identical, so a change to one mapping usually needs the same
        /// change in the other.
        /// </summary>
        public static void AssignPartBToFileReturntoJson(GSTR3B gstr3b, GSTR3BJson jGSTR3b)
        {
            if (gstr3b is null)
                return;

            if (gstr3b.OffsetLiability != null)
            {
                // Both lists are replaced on each call. With an empty OffsetLiability they end up
                // empty and pditc is left as it was.
                jGSTR3b.tx_py = new List<GSTR3BJson.TxPmt.Tx_Py>();
                jGSTR3b.pdcash = new List<GSTR3BJson.pdCash>();

                // Items are handled in source order, so the rows in tx_py and pdcash follow the
                // order of OffsetLiability.
                foreach (var item in gstr3b.OffsetLiability)
                {
                    GSTR3BJson.TxPmt.Tx_Py tx_Py = new GSTR3BJson.TxPmt.Tx_Py();
                    tx_Py.Cess = new GSTR3BJson.TxPmt.Tx_Py.GST();
                    tx_Py.Cess.tx = item?.CessPayable ?? 0;
                    tx_Py.Cess.intr = item?.CessPayableInterest ?? 0;
                    tx_Py.Cess.fee = item?.CessPayableFee ?? 0;
                    tx_Py.Cgst = new GSTR3BJson.TxPmt.Tx_Py.GST();
                    tx_Py.Cgst.fee = item?.CgstPayableFee ?? 0;
                    tx_Py.Cgst.intr = item?.CgstPayableInterest ?? 0;
                    tx_Py.Cgst.tx = item?.CgstPayable ?? 0;
                    tx_Py.Igst = new GSTR3BJson.TxPmt.Tx_Py.GST();
                    tx_Py.Igst.tx = item.IgstPayable ?? 0;
                    tx_Py.Igst.intr = item?.IgstPayableInterest ?? 0;
                    tx_Py.Igst.fee = item?.IgstPayableFee ?? 0;
                    tx_Py.liab_ldg_id = item.LiabilityId;
                    tx_Py.Sgst = new GSTR3BJson.TxPmt.Tx_Py.GST();
                    tx_Py.Sgst.fee = item?.SgstPayableFee ?? 0;
                    tx_Py.Sgst.intr = item?.SgstPayableInterest ?? 0;
                    tx_Py.Sgst.tx = item?.SgstPayable ?? 0;
                    tx_Py.tran_desc = item?.Description;
                    tx_Py.trans_typ = item?.TransactionType ?? 0;
                    jGSTR3b.tx_py.Add(tx_Py);

                    // The cash row is added under the same rule as above: at least one of the ten
                    // cash amounts must be above 0.
                    if ((item?.IgstUtilizeCashIgst ?? 0) > 0 ||
                        (item?.CgstUtilizeCashCgst ?? 0) > 0 ||
                        (item?.SgstUtilizeCashSgst ?? 0) > 0 ||
                        (item?.CessUtilizeCashCess ?? 0) > 0 ||
                        (item?.IgstUtilizeCashInterest ?? 0) > 0 ||
                        (item?.CgstUtilizeCashInterest ?? 0) > 0 ||
                        (item?.SgstUtilizeCashInterest ?? 0) > 0 ||
                        (item?.CessUtilizeCashInterest ?? 0) > 0 ||
                        (item?.CgstUtilizeCashFee ?? 0) > 0 ||
                        (item?.SgstUtilizeCashFee ?? 0) > 0)
                    {
                        GSTR3BJson.pdCash pdCh = new GSTR3BJson.pdCash();
                        pdCh.liab_ldg_id = item.LiabilityId;
                        pdCh.trans_typ = item?.TransactionType ?? 0;

                        pdCh.ipd = item?.IgstUtilizeCashIgst ?? 0;
                        pdCh.cpd = item?.CgstUtilizeCashCgst ?? 0;
                        pdCh.spd = item?.SgstUtilizeCashSgst ?? 0;
                        pdCh.cspd = item?.CessUtilizeCashCess ?? 0;
                        pdCh.i_intrpd = item?.IgstUtilizeCashInterest ?? 0;
                        pdCh.c_intrpd = item?.CgstUtilizeCashInterest ?? 0;
                        pdCh.s_intrpd = item?.SgstUtilizeCashInterest ?? 0;
                        pdCh.cs_intrpd = item?.CessUtilizeCashInterest ?? 0;
                        pdCh.c_lfeepd = item?.CgstUtilizeCashFee ?? 0;
                        pdCh.s_lfeepd = item?.SgstUtilizeCashFee ?? 0;
                        jGSTR3b.pdcash.Add(pdCh);
                    }


                    // ITC utilisation follows the same rule: at least one of the eight amounts
                    // must be above 0.
                    if ((item?.IgstUtilizeItcIgst ?? 0) > 0 ||
                        (item?.IgstUtilizeItcCgst ?? 0) > 0 ||
                        (item?.IgstUtilizeItcSgst ?? 0) > 0 ||
                        (item?.CgstUtilizeItcIgst ?? 0) > 0 ||
                        (item?.CgstUtilizeItcCgst ?? 0) > 0 ||
                        (item?.SgstUtilizeItcIgst ?? 0) > 0 ||
                        (item?.SgstUtilizeItcSgst ?? 0) > 0 ||
                        (item?.CessUtilizeItcCess ?? 0) > 0)
                    {
                        // As with tx_pmt.pdItc, this is one object, assigned anew for each item
                        // that qualifies.
                        jGSTR3b.pditc = new GSTR3BJson.pdItc();
                        jGSTR3b.pditc.liab_ldg_id = item.LiabilityId;
                        jGSTR3b.pditc.trans_typ = item?.TransactionType ?? 0;

                        jGSTR3b.pditc.i_pdi = item?.IgstUtilizeItcIgst ?? 0;
                        jGSTR3b.pditc.i_pdc = item?.IgstUtilizeItcCgst ?? 0;
                        jGSTR3b.pditc.i_pds = item?.IgstUtilizeItcSgst ?? 0;
                        jGSTR3b.pditc.c_pdi = item?.CgstUtilizeItcIgst ?? 0;
                        jGSTR3b.pditc.c_pdc = item?.CgstUtilizeItcCgst ?? 0;
                        jGSTR3b.pditc.s_pdi = item?.SgstUtilizeItcIgst ?? 0;
                        jGSTR3b.pditc.s_pds = item?.SgstUtilizeItcSgst ?? 0;
                        jGSTR3b.pditc.cs_pdcs = item?.CessUtilizeItcCess ?? 0;
                    }


                }
            }
        }
    }
}
