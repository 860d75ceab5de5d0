/*
 * Checks GSTR9CTools on a Gstr9C reconciliation statement in three ways: writing certificate and
 * document details to GSTR9CJson and reading them back, writing offset-liability rows with their
 * table 17 totals, and filling empty statement tables from a GSTR9ToGSTR9CJson reply. JSON text is
 * produced and read with APITools.jsonSettings, and a JObject is used where the asserts need
 * portal field names such as cash_from_date or doc_id.
 */
using System.Collections.ObjectModel;
using System.Linq;
using EvviTo.API;
using EvviTo.Core;
using EvviTo.JsonModels;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Xunit;

namespace EvviTo.Tests.EvviToCore
{
    public class Gstr9CToolsTests
    {
        [Fact]
        public void Reconciliation_CertificateAndDocuments_ToPortalJsonAndBack()
        {
            // One certificate, one part B1 text row, two qualifications and two uploaded
            // documents; IsAuditor "Y" is the value the test pairs with part B1 being sent and
            // part B2 being absent.
            var gstr9C = new Gstr9C
            {
                GSTIN = "27AAAAA0000A1Z5",
                FilingPeriod = "032020",
                IsAuditor = "Y",
                CertificateDetails = new ObservableCollection<Gstr9C.CertData>
                {
                    new Gstr9C.CertData { Pronoun = "I", TaxPayerName = "Alpha Traders", TaxPayerCity = "Pune", TaxPayerPincode = "411001", CashFlowFromDate = "__/__/____" }
                },
                CertificateTextDetailsPartB1 = new ObservableCollection<Gstr9C.CertTextPartB1>
                {
                    new Gstr9C.CertTextPartB1 { GSTIN = "27AAAAA0000A1Z5", PrincipalAddrPincode = "411001", IsHave = "Y" }
                },
                CertPartB1Qualifications = new ObservableCollection<Gstr9C.QualificationPartB1>
                {
                    new Gstr9C.QualificationPartB1 { Id = 1, QualificationType = "O", QualificationValue = "Stock not verified" },
                    new Gstr9C.QualificationPartB1 { Id = 2, QualificationType = "O" },                    // incomplete: dropped
                },
                DocumentUploadDetails = new ObservableCollection<Gstr9C.DocumentUpload>
                {
                    new Gstr9C.DocumentUpload { Id = 1, DocumentID = "D1", DocumentName = "bs.pdf", DocumentType = "Balance Sheet" },
                    new Gstr9C.DocumentUpload { Id = 2, DocumentID = "D2", DocumentName = "pan.pdf", DocumentType = "PAN" },
                },
            };
            var jGstr9C = new GSTR9CJson();

            GSTR9CTools.AssignDetailstoJson(gstr9C, jGstr9C);
            string text = JsonConvert.SerializeObject(jGstr9C, APITools.jsonSettings);
            var json = JObject.Parse(text);

            var certData = json["gstr9cdata"]["certificate"]["cert_data"];
            Assert.Equal("DD/MM/YYYY", (string)certData["cash_from_date"]);                   // an empty date mask is sent as the placeholder
            // TaxPayerPincode is a string in the model but is cast to int here, so the test
            // expects it written as a JSON number.
            Assert.Equal(411001, (int)certData["addr"]["pin_code"]);
            Assert.Equal("Stock not verified", (string)certData["cert_textpartb1"]["qualifications"].Single()["value"]);
            Assert.Null(certData["cert_textpartb2"]);                                          // only the part IsAuditor selects
            Assert.Equal("D2", (string)json["dcupdtls"]["otherdoc1"].Single()["doc_id"]);      // PAN goes with the first other documents

            // The target starts with the same FilingPeriod as the source and nothing else before
            // the extraction fills it.
            var back = new Gstr9C { FilingPeriod = "032020" };
            GSTR9CTools.ExtractDetailsFromJson(JsonConvert.DeserializeObject<GSTR9CJson>(text, APITools.jsonSettings), back);
            var cert = back.CertificateDetails.Single();
            // The date mask is not restored on the way back: the placeholder is read as an empty
            // string, while the pincode returns as the original string.
            Assert.Equal(("Alpha Traders", "Pune", "411001", ""), (cert.TaxPayerName, cert.TaxPayerCity, cert.TaxPayerPincode, cert.CashFlowFromDate));
            Assert.Equal("Y", back.CertificateTextDetailsPartB1.Single().IsHave);
            // The PAN upload does not keep its type: it returns under the label "Otherdocument
            // Details 1" for the otherdoc1 slot, while Balance Sheet keeps its own.
            Assert.Equal(new[] { ("Balance Sheet", "D1"), ("Otherdocument Details 1", "D2") }, back.DocumentUploadDetails.Select(d => (d.DocumentType, d.DocumentID)));
        }

        [Fact]
        public void OffsetLiability_Table17_SumsEveryPayableRow_PayableFromThePayableFields()
        {
            // Table 17 is expected to sum payable and paid across both rows, taxes and fees
            // together: central payable 100 + 80 = 180, paid 100 + 50 = 150, and the state side
            // the same.
            var gstr9C = new Gstr9C
            {
                TaxPayableAndOffsetLiabilityDetails = new ObservableCollection<Gstr9C.TaxPayableAndOffsetLiability>
                {
                    new Gstr9C.TaxPayableAndOffsetLiability { CgstTaxPayable = 100, CgstTaxPaid = 100, SgstTaxPayable = 100, SgstTaxPaid = 100 },
                    new Gstr9C.TaxPayableAndOffsetLiability { CgstFeesPayable = 80, CgstFeesPaid = 50, SgstFeesPayable = 80, SgstFeesPaid = 50 },   // 30 each left unpaid
                },
            };
            // gstr9cdata.audited_data exists before the call, and offset and table17 are then read
            // from that same object.
            var jGstr9C = new GSTR9CJson { gstr9cdata = new GSTR9CJson.GSTR9CData { audited_data = new GSTR9CJson.GSTR9CData.GSTR9CAuditedData() } };

            GSTR9CTools.AssignOffsetLiability(gstr9C, jGstr9C);

            var data = jGstr9C.gstr9cdata.audited_data;
            // One offset entry is expected per model row.
            Assert.Equal(2, data.offset.Count);
            Assert.Equal((180.0, 150.0), (data.table17.central_tax.txpyble, data.table17.central_tax.txpaid));
            Assert.Equal((180.0, 150.0), (data.table17.state_tax.txpyble, data.table17.state_tax.txpaid));
        }

        [Fact]
        public void Gstr9Records_FillStatementTablesThatHaveNoRows()
        {
            // A statement loaded with its tables present but empty.
            var gstr9C = new Gstr9C
            {
                Gstr9CId = 7,
                Table5_ReconciliationOfGrossTurnover = new ObservableCollection<Gstr9C.Table5ReconciliationOfGrossTurnover>(),
                Table7_ReconciliationOfTaxableTurnover = new ObservableCollection<Gstr9C.Table7ReconciliationOfTaxableTurnover>(),
                Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable = new ObservableCollection<Gstr9C.Table9ReconciliationOfRateWiseLiabilityAndAmtPayable>(),
                Table12_ReconciliationOfNetItc = new ObservableCollection<Gstr9C.Table12ReconciliationOfNetItc>(),
                Table14_ReconciliationOfItcDeclInGstr9WithItcAvail = new ObservableCollection<Gstr9C.Table14ReconciliationOfItcDeclInGstr9WithItcAvail>(),
            };
            // The same ITC object feeds tables 12 and 14; cgst 100 + sgst 100 + igst 50 gives the
            // 250 expected in both.
            var itc = new GSTR9CJson.TaxWithCgstSgstIgstAndCess { cgst = 100, sgst = 100, igst = 50 };
            var reply = new GSTR9ToGSTR9CJson
            {
                gstr9_to_gstr9c = new GSTR9ToGSTR9CJson.GSTR9ToGSTR9
                {
                    table5 = new GSTR9ToGSTR9CJson.GSTR9ToGSTR9.Table5 { annul_turn_decl = 100000 },
                    table7 = new GSTR9ToGSTR9CJson.GSTR9ToGSTR9.Table7 { tax_turn_annul = 90000 },
                    table9 = new GSTR9ToGSTR9CJson.GSTR9ToGSTR9.Table9 { tot_amt_paid = new GSTR9CJson.TaxWithCgstSgstIgstAndCess { cgst = 9000, sgst = 9000 } },
                    table12 = new GSTR9ToGSTR9CJson.GSTR9ToGSTR9.Table12 { itc_claimedfrom9 = itc },
                    table14 = new GSTR9ToGSTR9CJson.GSTR9ToGSTR9.Table14 { itc_claimedfrom9 = itc },
                },
            };

            // Each empty table is expected to receive exactly one row, and the table 5 row is
            // checked to carry the statement's Gstr9CId of 7.
            GSTR9CTools.ExtractGstr9ToGstr9CJsonData(reply, gstr9C);

            Assert.Equal((100000.0, 7), (gstr9C.Table5_ReconciliationOfGrossTurnover.Single().AnnualTurnoverDeclaredInGstr9.Value, gstr9C.Table5_ReconciliationOfGrossTurnover.Single().Gstr9CId));
            Assert.Equal(90000.0, gstr9C.Table7_ReconciliationOfTaxableTurnover.Single().TaxableTurnoverDeclaredInGstr9);
            // Only cgst is set in tot_amt_paid, and its 9000 lands in TotalAmtPaidCgst.
            Assert.Equal(9000.0, gstr9C.Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable.Single().TotalAmtPaidCgst);
            Assert.Equal(250.0, gstr9C.Table12_ReconciliationOfNetItc.Single().ItcClaimInGstr9);
            Assert.Equal(250.0, gstr9C.Table14_ReconciliationOfItcDeclInGstr9WithItcAvail.Single().ItcClaimedInGstr9);
        }
    }
}
