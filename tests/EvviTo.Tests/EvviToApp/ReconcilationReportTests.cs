/*
 * Checks ReconcilationReportViewModel's totals and Word preview without running its constructor.
 * The first test feeds one GSTR-1 covering every section and two GSTR-3B rows into
 * CalculateGstr1AndGstr3BTotals. It runs the calculation twice: once as is, and once with SEZ
 * supplies moved to zero-rated. The second test sets just the fields the private
 * GSTR2PopulateDetail reads, fills the template, then saves it and checks the period text in the
 * Word body.
 */
extern alias EvviToApp;
using System;
using System.Collections.ObjectModel;
using System.IO;
using System.IO.Compression;
using System.Reflection;
using System.Runtime.Serialization;
using EvviTo.Core;
using EvviToApp::EvviTo;
using Syncfusion.DocIO;
using Syncfusion.DocIO.DLS;
using Xunit;
using static EvviTo.Core.Gstr1;

namespace EvviTo.Tests.EvviToApp
{
    /// <summary>
    /// The Reconciliation Report's GSTR-1 against GSTR-3B totals (the figures its preview prints).
    /// </summary>
    public class ReconcilationReportTests
    {
        [Fact]
        public void Gstr1Totals_MatchNotesAndAdvancesToTheirSide_AndMoveSezSuppliesToZeroRatedWhenChosen()
        {
            // The screen's constructor reads the taxpayer's registrations from the database; the
            // totals need none of it.
            var report = (ReconcilationReportViewModel)FormatterServices.GetUninitializedObject(typeof(ReconcilationReportViewModel));
            // Expected outward taxable 1630: B2B 1000 + 500, plus debit note 100, minus credit
            // notes 40 and 50, plus advance 200, minus advance adjusted 80.
            var gstr1 = new Gstr1
            {
                B2BInvs = new ObservableCollection<B2BInv>
                {
                    new B2BInv { InvoiceType = "R", TaxableValue = 1000, IGSTAmt = 180 },
                    new B2BInv { InvoiceType = "SEWP", TaxableValue = 500, IGSTAmt = 90 },
                },
                Export = new ObservableCollection<ExportInv> { new ExportInv { TaxableValue = 2000 } },
                CreditDebitsRegDealer = new ObservableCollection<CreditDebitRegistredDealer>
                {
                    new CreditDebitRegistredDealer { NoteNum = "DN1", NoteType = "D", TaxableValue = 100, IGSTAmt = 18 },
                    new CreditDebitRegistredDealer { NoteNum = "CN1", NoteType = "C", TaxableValue = 40, IGSTAmt = 7.2 },
                    new CreditDebitRegistredDealer { NoteNum = "CN2", NoteType = "C", CDNApplicableTo = "Export", TaxableValue = 300 },
                    // A blank row (no party, number, value or rate) is no note at all.
                    new CreditDebitRegistredDealer { NoteType = "D", TaxableValue = 999 },
                },
                CreditDebitsUnRegDealer = new ObservableCollection<CreditDebitUnRegistredDealer>
                {
                    new CreditDebitUnRegistredDealer { NoteNum = "UCN1", NoteType = "C", TaxableValue = 50 },
                },
                TaxLiabilities = new ObservableCollection<TaxLiability>
                {
                    new TaxLiability { POS = "27", AdvanceReceivedAmt = 200 },
                    new TaxLiability { POS = "96", AdvanceReceivedAmt = 70, AdvReceiveApplicableTo = "Export" },
                },
                taxPaid = new ObservableCollection<TaxPaid> { new TaxPaid { POS = "27", AdvanceAdjustedAmount = 80 } },
                Nil = new ObservableCollection<NilSupply> { new NilSupply { NilRatedOutSuppAmount = 10, ExemptedOutSuppAmount = 5, NonGstOutSuppAmount = 7 } },
            };
            var gstr3B = new[] { new GSTR3B { OutTaxableValue = 1500, ZeroTaxableValue = 1700 }, new GSTR3B { OutTaxableValue = 130, NilTaxableValue = 15 } };

            // Nil is 10 nil-rated + 5 exempt = 15 and non-GST is 7; GSTR-3B outward sums both
            // rows, 1500 + 130 = 1630.
            report.CalculateGstr1AndGstr3BTotals(new[] { gstr1 }, gstr3B);
            Assert.Equal(1000 + 500 + 100 - 40 - 50 + 200 - 80, report.GSTR1OutTaxableValue);
            Assert.Equal(180 + 90 + 18 - 7.2, report.GSTR1OutIGSTAmt, 6);
            // Zero-rated: export 2000, minus the export credit note 300, plus the export advance
            // 70 = 1770.
            Assert.Equal(2000 - 300 + 70, report.GSTR1ZeroTaxableValue);
            Assert.Equal(15, report.GSTR1NilTaxableValue);
            Assert.Equal(7, report.GSTR1NonGSTTaxableValue);
            Assert.Equal(1630, report.GSTR3BOutTaxableValue);
            Assert.Equal(1700, report.GSTR3BZeroTaxableValue);

            // With the flag set, the SEWP invoice's 500 leaves outward (1630 → 1130) and joins
            // zero-rated (1770 → 2270), taking its IGST 90 along.
            report.blnShowSezTransactionInZeroRated = true;
            report.CalculateGstr1AndGstr3BTotals(new[] { gstr1 }, gstr3B);
            Assert.Equal(1000 + 100 - 40 - 50 + 200 - 80, report.GSTR1OutTaxableValue);
            Assert.Equal(2000 + 500 - 300 + 70, report.GSTR1ZeroTaxableValue);
            Assert.Equal(90, report.GSTR1ZeroIGSTAmt);
        }

        [Fact]
        public void Gstr2Preview_WholeYearEndsInMarchOfTheFollowingYear()
        {
            // Fields the constructor would set are null here, so FormInfo, year, months and
            // document are assigned before the method reads them.
            var report = (ReconcilationReportViewModel)FormatterServices.GetUninitializedObject(typeof(ReconcilationReportViewModel));
            report.FormInfo = new SharedModel.TPFormInfo();
            report.SelectedFY = "2023-2024";
            // Month and ToMonth "00" together are expected to select the whole financial year.
            report.Month = "00";
            report.ToMonth = "00";
            report.document = new WordDocument(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Templates", "ReconcileGSTR2.docx"), FormatType.Docx);
            // The method is private, so it is found by name through reflection; renaming it breaks
            // this lookup at run time.
            typeof(ReconcilationReportViewModel).GetMethod("GSTR2PopulateDetail", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(report, null);

            string saved = Path.GetTempFileName();
            try
            {
                report.document.Save(saved, FormatType.Docx);
                string body;
                // A .docx file is a zip package, and the body text lives in word/document.xml.
                using (var zip = ZipFile.OpenRead(saved))
                using (var reader = new StreamReader(zip.GetEntry("word/document.xml").Open()))
                    body = reader.ReadToEnd();
                // The matches include the surrounding > and < so the period must stand as a whole
                // text run; the whole year ends in March of the second year.
                Assert.Contains(">Apr-2023<", body);
                Assert.Contains(">Mar-2024<", body);
            }
            finally
            {
                // The temp file is removed even when an assertion fails.
                File.Delete(saved);
            }
        }
    }
}
