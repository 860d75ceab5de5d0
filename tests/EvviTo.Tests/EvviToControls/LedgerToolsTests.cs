/*
 * Feeds hand-written ledger replies through LedgerTools and checks the grid rows it builds in a
 * caller-supplied list. The cash ledger case checks row order, transaction-type wording and
 * balances. The ITC case checks that rows are grouped by return period, each group with its own
 * closing row.
 */
using System.Collections.Generic;
using System.Linq;
using EvviTo.Core;
using EvviTo.JsonModels;
using Newtonsoft.Json;
using Xunit;

namespace EvviTo.Tests.EvviToControls
{
    /// <summary>
    /// The ledger screens turn the portal's ledger reply into grid rows with LedgerTools.
    /// </summary>
    public class LedgerToolsTests
    {
        [Fact]
        public void CashLedger_OpeningTransactionsRunningBalancesAndClosing()
        {
            // Transaction types come as "Cr", "DR" and "CR" on purpose, to show matching ignores
            // case.
            var reply = JsonConvert.DeserializeObject<CashLedgerDetailJson>(@"{
              ""gstin"":""27AAACB1234C1Z5"",""fr_dt"":""01-04-2024"",""to_dt"":""30-04-2024"",
              ""op_bal"":{""tot_rng_bal"":100,""igst"":{""tot"":100}},
              ""tr"":[
                {""dpt_dt"":""02-04-2024"",""desc"":""Deposit"",""tr_typ"":""Cr"",""tot_tr_amt"":50,""igst"":{""tot"":50},""tot_rng_bal"":150},
                {""dpt_dt"":""10-04-2024"",""desc"":""Set off"",""tr_typ"":""DR"",""tot_tr_amt"":30,""igst"":{""tot"":30},""igstbal"":{""tot"":120},""tot_rng_bal"":120},
                {""dpt_dt"":""20-04-2024"",""desc"":""Deposit"",""tr_typ"":""CR"",""tot_tr_amt"":10,""cgst"":{""tot"":10},""tot_rng_bal"":130}],
              ""cl_bal"":{""tot_rng_bal"":130,""igst"":{""tot"":120},""cgst"":{""tot"":10}}}");
            var rows = new List<LedgerDisplayModel>();

            LedgerTools.ExtractCashLedgerFromJson(reply, rows);

            // The set-off row carries igstbal, and a "Balance" row is expected straight after it,
            // between the transactions.
            Assert.Equal(new[] { "Opening Balance", "Deposit", "Set off", "Balance", "Deposit", "Closing Balance" }, rows.Select(r => r.Desc));
            // Only real transactions have a date, so filtering on Date drops the opening, balance
            // and closing rows.
            Assert.Equal(new[] { "Credit", "Debit", "Credit" }, rows.Where(r => r.Date != null).Select(r => r.TxnType));
            Assert.Equal(100, rows[0].IgstTaxAmt);
            // Row 3 is the inserted Balance row, taking 120 from the set-off's igstbal rather than
            // from the running total.
            Assert.Equal(120, rows[3].IgstTaxAmt);
            // The closing row's total comes from cl_bal.tot_rng_bal, 130.
            Assert.Equal(130, rows.Last().TotalTransactionAmt);
        }

        [Fact]
        public void ItcLedger_OneGroupOfRowsPerReturnPeriod()
        {
            var reply = JsonConvert.DeserializeObject<ITCLedgerDetailJson>(@"{""itcLdgDtls"":{
              ""op_bal"":{""igstTaxBal"":5,""tot_rng_bal"":5},
              ""tr"":[
                {""ret_period"":""042024"",""tr_typ"":""Cr"",""desc"":""GSTR-3B"",""igstTaxAmt"":40,""tot_tr_amt"":40},
                {""ret_period"":""042024"",""tr_typ"":""Dr"",""desc"":""Utilised"",""igstTaxAmt"":20,""tot_tr_amt"":20},
                {""ret_period"":""052024"",""tr_typ"":""CR"",""desc"":""GSTR-3B"",""igstTaxAmt"":7,""tot_tr_amt"":7}],
              ""provCrdBal"":[]}}");
            var rows = new List<LedgerDisplayModel>();

            LedgerTools.ExtractITCLedgerDetailFromJson(reply, rows);

            Assert.Equal("Opening Balance", rows[0].TxnType);
            Assert.Equal(5, rows[0].IgstTaxAmt);
            // "Cr" and "CR" both count as Credit, so both periods' credits are counted.
            Assert.Equal(2, rows.Count(r => r.TxnType == "Credit"));
            Assert.Equal(40, rows.First(r => r.TxnType == "Credit").IgstTaxAmt);
            Assert.Equal(20, rows.First(r => r.TxnType == "Debit").IgstTaxAmt);
            // Two return periods, 042024 and 052024, give two closing-balance rows.
            Assert.Equal(2, rows.Count(r => r.TxnType == "Closing Balance"));
        }
    }
}
