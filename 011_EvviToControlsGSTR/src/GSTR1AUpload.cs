/*
 * Pads every GSTR-1A schedule collection on the control's data source with empty rows, so each
 * schedule ends with at least one unfilled entry. The static helper takes the control instance and
 * works entirely through its DataSource. It first asks the control to mark which schedules already
 * hold data, and only then appends blank rows. For each schedule it applies the same rule: a
 * missing collection is created and gets ten blank rows, an empty one gets ten, and a populated
 * one gets a single trailing blank row. The HSN schedules chosen depend on the financial year, the
 * filing period and the API setting, and the e-commerce schedules are padded only when two control
 * flags allow it.
 */
using GenerateUDIN;
using Microsoft.Win32;
using Newtonsoft.Json;
using System;
using System.Collections.ObjectModel;
using System.Diagnostics.CodeAnalysis;
using System.Dynamic;
using System.IO.Compression;
using System.Linq;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Resources;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;
using System.Timers;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Windows.Threading;
using Syncfusion.Windows.Tools.Controls;
using System.Data.OleDb;
using System.Xml.Serialization;
using Syncfusion.Data.Extensions;
using EvviTo.Core;
using MessageBox = System.Windows.MessageBox;
using Button = System.Windows.Controls.Button;
using Syncfusion.XlsIO;
using System.Data.SqlClient;
using EvviTo.Controls.Common;
using System.Windows.Forms.VisualStyles;

namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// Interaction logic for GSTR1AUpload.xaml
    /// </summary>
    public partial class GSTR1AUpload : ApiUCBase
    {
        /// <summary>
        /// Static helper that mutates the given control's DataSource in place and returns nothing.
        /// It assumes DataSource is already loaded with the real schedule data. Each schedule block
        /// below assigns `count` afresh from its own collection, so the blocks can be reordered or
        /// removed independently. If DataSource were null, the marking step would throw and be
        /// logged, and the padding step would throw on its first access and end silently.
        /// </summary>
        private static void AddBlankRows(GSTR1AUpload gstr1aupload)
        {
            try
            {
                // Runs before any blank row is appended, so the marking sees only the rows already
                // loaded from the source data and not the padding added below.
                gstr1aupload.MarkSchedulesWithData(gstr1aupload.DataSource);
            }
            catch (Exception ex)
            {
                // A failure while marking is logged and padding still goes ahead, because the two
                // steps sit in separate try blocks.
                Logger.Error(ex);
            }

            // Any exception inside this block stops padding at the schedule where it occurred.
            // Schedules handled earlier keep the rows already added to them. The empty catch at
            // the end swallows the exception without logging it.
            try
            {
                // Reused by every schedule block. Each block sets it on both branches before its
                // loop reads it, so no value carries over from the previous schedule.
                int count;
                // Number of rows given to a schedule that starts out null or empty. A populated
                // schedule gets one row instead.
                int blankRows = 10;
                // A null B2B collection is replaced by a new ObservableCollection, so the property
                // is non-null after this method for every schedule it reaches.
                if (gstr1aupload.DataSource.B2BInvs == null)
                {
                    gstr1aupload.DataSource.B2BInvs = new ObservableCollection<Gstr1.B2BInv>();
                    count = blankRows;
                }
                else
                {
                    // Worked example: an existing list of 3 invoices gets 1 row and ends at 4,
                    // while an empty list gets 10 and ends at 10. A non-empty list therefore
                    // always grows by exactly one row each time this method runs.
                    count = gstr1aupload.DataSource.B2BInvs.Count > 0 ? 1 : blankRows;
                }
                // The loop runs from 1 to `count` inclusive, so it appends exactly `count` rows
                // and no more.
                for (int i = 1; i <= count; i++)
                {
                    Gstr1.B2BInv objInvoiceDetail = new Gstr1.B2BInv();
                    // Each blank row takes the data source's Gstr1Id, so every padded row carries
                    // the same id as the return it sits in. Its ctlUploadFlag is set to an empty
                    // string.
                    objInvoiceDetail.Gstr1Id = gstr1aupload.DataSource.Gstr1Id; ;
                    objInvoiceDetail.ctlUploadFlag = "";
                    // Rows are appended at the end, after any existing entries, so real data keeps
                    // its position ahead of the padding. ObservableCollection raises a change
                    // notification for each Add.
                    gstr1aupload.DataSource.B2BInvs.Add(objInvoiceDetail);
                }

                #region Add blank rows for B2BA
                // B2BA amendment rows follow the same null, empty and populated rule as B2B, using
                // their own collection's count.
                if (gstr1aupload.DataSource.B2BAInvs == null)
                {
                    gstr1aupload.DataSource.B2BAInvs = new ObservableCollection<Gstr1.B2BAInv>();
                    count = blankRows;
                }
                else
                {
                    count = gstr1aupload.DataSource.B2BAInvs.Count > 0 ? 1 : blankRows;
                }
                for (int i = 1; i <= count; i++)
                {
                    Gstr1.B2BAInv objInvoiceDetail = new Gstr1.B2BAInv();
                    objInvoiceDetail.Gstr1Id = gstr1aupload.DataSource.Gstr1Id; ;
                    objInvoiceDetail.ctlUploadFlag = "";
                    gstr1aupload.DataSource.B2BAInvs.Add(objInvoiceDetail);
                }

                #endregion Add blank rows for B2BA

                // B2CL rows are padded by the same rule. Their count is read only from this
                // collection and is independent of the B2B results above.
                if (gstr1aupload.DataSource.B2CLInvs == null)
                {
                    gstr1aupload.DataSource.B2CLInvs = new ObservableCollection<Gstr1.B2CLInv>();
                    count = blankRows;
                }
                else
                {
                    count = gstr1aupload.DataSource.B2CLInvs.Count > 0 ? 1 : blankRows;
                }
                for (int i = 1; i <= count; i++)
                {
                    Gstr1.B2CLInv objInvoiceDetail = new Gstr1.B2CLInv();
                    objInvoiceDetail.Gstr1Id = gstr1aupload.DataSource.Gstr1Id;
                    objInvoiceDetail.ctlUploadFlag = "";
                    gstr1aupload.DataSource.B2CLInvs.Add(objInvoiceDetail);
                }

                // Amendments to B2CL are padded by the same rule, creating the collection when it
                // is null.
                if (gstr1aupload.DataSource.B2CLAInvs == null)
                {
                    gstr1aupload.DataSource.B2CLAInvs = new ObservableCollection<Gstr1.B2CLAInv>();
                    count = blankRows;
                }
                else
                {
                    count = gstr1aupload.DataSource.B2CLAInvs.Count > 0 ? 1 : blankRows;
                }
                for (int i = 1; i <= count; i++)
                {
                    Gstr1.B2CLAInv objInvoiceDetail = new Gstr1.B2CLAInv();
                    objInvoiceDetail.Gstr1Id = gstr1aupload.DataSource.Gstr1Id;
                    objInvoiceDetail.ctlUploadFlag = "";
                    gstr1aupload.DataSource.B2CLAInvs.Add(objInvoiceDetail);
                }

                // B2CS and B2CSA are held in properties without the "Invs" suffix, but they are
                // padded exactly like the invoice schedules.
                if (gstr1aupload.DataSource.B2CS == null)
                {
                    gstr1aupload.DataSource.B2CS = new ObservableCollection<Gstr1.B2CSInv>();
                    count = blankRows;
                }
                else
                {
                    count = gstr1aupload.DataSource.B2CS.Count > 0 ? 1 : blankRows;
                }
                for (int i = 1; i <= count; i++)
                {
                    Gstr1.B2CSInv objInvoiceDetail = new Gstr1.B2CSInv();
                    objInvoiceDetail.Gstr1Id = gstr1aupload.DataSource.Gstr1Id;
                    objInvoiceDetail.ctlUploadFlag = "";
                    gstr1aupload.DataSource.B2CS.Add(objInvoiceDetail);
                }
                // A null B2CSA collection is created and filled with ten rows, like every other
                // schedule.
                if (gstr1aupload.DataSource.B2CSA == null)
                {
                    gstr1aupload.DataSource.B2CSA = new ObservableCollection<Gstr1.B2CSAInv>();
                    count = blankRows;
                }
                else
                {
                    count = gstr1aupload.DataSource.B2CSA.Count > 0 ? 1 : blankRows;
                }
                for (int i = 1; i <= count; i++)
                {
                    Gstr1.B2CSAInv objInvoiceDetail = new Gstr1.B2CSAInv();
                    objInvoiceDetail.Gstr1Id = gstr1aupload.DataSource.Gstr1Id;
                    objInvoiceDetail.ctlUploadFlag = "";
                    gstr1aupload.DataSource.B2CSA.Add(objInvoiceDetail);
                }
                // Nil supply rows are padded the same way, and each new row carries the return's
                // Gstr1Id.
                if (gstr1aupload.DataSource.Nil == null)
                {
                    gstr1aupload.DataSource.Nil = new ObservableCollection<Gstr1.NilSupply>();
                    count = blankRows;
                }
                else
                {
                    count = gstr1aupload.DataSource.Nil.Count > 0 ? 1 : blankRows;
                }
                for (int i = 1; i <= count; i++)
                {
                    Gstr1.NilSupply objInvoiceDetail = new Gstr1.NilSupply();
                    objInvoiceDetail.Gstr1Id = gstr1aupload.DataSource.Gstr1Id;
                    objInvoiceDetail.ctlUploadFlag = "";
                    gstr1aupload.DataSource.Nil.Add(objInvoiceDetail);
                }
                // Export rows: a populated list gains one trailing blank row, while a null or
                // empty list gains ten.
                if (gstr1aupload.DataSource.Export == null)
                {
                    gstr1aupload.DataSource.Export = new ObservableCollection<Gstr1.ExportInv>();
                    count = blankRows;
                }
                else
                {
                    count = gstr1aupload.DataSource.Export.Count > 0 ? 1 : blankRows;
                }
                for (int i = 1; i <= count; i++)
                {
                    Gstr1.ExportInv objInvoiceDetail = new Gstr1.ExportInv();
                    objInvoiceDetail.Gstr1Id = gstr1aupload.DataSource.Gstr1Id;
                    objInvoiceDetail.ctlUploadFlag = "";
                    gstr1aupload.DataSource.Export.Add(objInvoiceDetail);
                }

                // Export amendment rows use the ExportAmedment property and the ExportInvAmedment
                // type, and are padded by the same rule.
                if (gstr1aupload.DataSource.ExportAmedment == null)
                {
                    gstr1aupload.DataSource.ExportAmedment = new ObservableCollection<Gstr1.ExportInvAmedment>();
                    count = blankRows;
                }
                else
                {
                    count = gstr1aupload.DataSource.ExportAmedment.Count > 0 ? 1 : blankRows;
                }
                for (int i = 1; i <= count; i++)
                {
                    Gstr1.ExportInvAmedment objInvoiceDetail = new Gstr1.ExportInvAmedment();
                    objInvoiceDetail.Gstr1Id = gstr1aupload.DataSource.Gstr1Id;
                    objInvoiceDetail.ctlUploadFlag = "";
                    gstr1aupload.DataSource.ExportAmedment.Add(objInvoiceDetail);
                }

                // Tax liability rows are padded by the same rule.
                if (gstr1aupload.DataSource.TaxLiabilities == null)
                {
                    gstr1aupload.DataSource.TaxLiabilities = new ObservableCollection<Gstr1.TaxLiability>();
                    count = blankRows;
                }
                else
                {
                    count = gstr1aupload.DataSource.TaxLiabilities.Count > 0 ? 1 : blankRows;
                }
                for (int i = 1; i <= count; i++)
                {
                    Gstr1.TaxLiability objInvoiceDetail = new Gstr1.TaxLiability();
                    objInvoiceDetail.Gstr1Id = gstr1aupload.DataSource.Gstr1Id;
                    objInvoiceDetail.ctlUploadFlag = "";
                    gstr1aupload.DataSource.TaxLiabilities.Add(objInvoiceDetail);
                }

                // Tax liability amendment rows are padded by the same rule.
                if (gstr1aupload.DataSource.TaxLiabilitiesAmedment == null)
                {
                    gstr1aupload.DataSource.TaxLiabilitiesAmedment = new ObservableCollection<Gstr1.TaxLiabilityAmedment>();
                    count = blankRows;
                }
                else
                {
                    count = gstr1aupload.DataSource.TaxLiabilitiesAmedment.Count > 0 ? 1 : blankRows;
                }
                for (int i = 1; i <= count; i++)
                {
                    Gstr1.TaxLiabilityAmedment objInvoiceDetail = new Gstr1.TaxLiabilityAmedment();
                    objInvoiceDetail.Gstr1Id = gstr1aupload.DataSource.Gstr1Id;
                    objInvoiceDetail.ctlUploadFlag = "";
                    gstr1aupload.DataSource.TaxLiabilitiesAmedment.Add(objInvoiceDetail);
                }
                // Tax paid rows live in the lowercase `taxPaid` property and are padded by the
                // same rule.
                if (gstr1aupload.DataSource.taxPaid == null)
                {
                    gstr1aupload.DataSource.taxPaid = new ObservableCollection<Gstr1.TaxPaid>();
                    count = blankRows;
                }
                else
                {
                    count = gstr1aupload.DataSource.taxPaid.Count > 0 ? 1 : blankRows;
                }
                for (int i = 1; i <= count; i++)
                {
                    Gstr1.TaxPaid objInvoiceDetail = new Gstr1.TaxPaid();
                    objInvoiceDetail.Gstr1Id = gstr1aupload.DataSource.Gstr1Id;
                    objInvoiceDetail.ctlUploadFlag = "";
                    gstr1aupload.DataSource.taxPaid.Add(objInvoiceDetail);
                }

                // Tax paid amendment rows are padded by the same rule, which completes the
                // schedules that are always handled before the HSN choice.
                if (gstr1aupload.DataSource.taxPaidAmedment == null)
                {
                    gstr1aupload.DataSource.taxPaidAmedment = new ObservableCollection<Gstr1.TaxPaidAmedment>();
                    count = blankRows;
                }
                else
                {
                    count = gstr1aupload.DataSource.taxPaidAmedment.Count > 0 ? 1 : blankRows;
                }
                for (int i = 1; i <= count; i++)
                {
                    Gstr1.TaxPaidAmedment objInvoiceDetail = new Gstr1.TaxPaidAmedment();
                    objInvoiceDetail.Gstr1Id = gstr1aupload.DataSource.Gstr1Id;
                    objInvoiceDetail.ctlUploadFlag = "";
                    gstr1aupload.DataSource.taxPaidAmedment.Add(objInvoiceDetail);
                }

                // Selects the split HSN schedules (B2B and B2C summaries) or the single HsnSac
                // schedule. Worked example: with FY "2025-2026", the first four characters parse
                // to 2025, which is greater than 2024. With FilingPeriod "052025" and the
                // production flag true, the split schedules are chosen. For FY "2024-2025" on a
                // non-sandbox ASP, 2024 is not greater than 2024, so HsnSac is used. On an ASP
                // whose name contains "SANDBOX", FY "2023-2024" with month "07" chooses the split
                // schedules, while months 04 to 06 fall through to HsnSac. An FY shorter than four
                // characters makes Substring throw, which ends padding here.
                if ((Convert.ToInt16(gstr1aupload.FY.Substring(0, 4)) > 2024 && gstr1aupload.FilingPeriod != "042025" && gstr1aupload.IsHSNBifurcationInR1andR1AImplementedInProduction)
                    || (gstr1aupload.GstSession != null
                        && gstr1aupload?.GstSession?.ApiSetting?.ASPName?.ToUpper()?.Contains("SANDBOX") == true
                        && ((gstr1aupload?.FY == "2023-2024" && gstr1aupload?.Month != "04" && gstr1aupload?.Month != "05" && gstr1aupload?.Month != "06") || Convert.ToInt16(gstr1aupload?.FY.Substring(0, 4)) > 2023)))
                {
                    // B2B HSN summary rows are padded only in the split-HSN branch, so outside
                    // that branch this collection is neither created nor padded.
                    if (gstr1aupload.DataSource.HsnB2BSummary == null)
                    {
                        gstr1aupload.DataSource.HsnB2BSummary = new ObservableCollection<Gstr1.HsnB2BSummaryDetail>();
                        count = blankRows;
                    }
                    else
                    {
                        count = gstr1aupload.DataSource.HsnB2BSummary.Count > 0 ? 1 : blankRows;
                    }
                    for (int i = 1; i <= count; i++)
                    {
                        Gstr1.HsnB2BSummaryDetail objInvoiceDetail = new Gstr1.HsnB2BSummaryDetail();
                        objInvoiceDetail.Gstr1Id = gstr1aupload.DataSource.Gstr1Id;
                        objInvoiceDetail.ctlUploadFlag = "";
                        gstr1aupload.DataSource.HsnB2BSummary.Add(objInvoiceDetail);
                    }


                    // B2C HSN summary rows are padded alongside the B2B summary in the same
                    // branch, by the same rule.
                    if (gstr1aupload.DataSource.HsnB2CSummary == null)
                    {
                        gstr1aupload.DataSource.HsnB2CSummary = new ObservableCollection<Gstr1.HsnB2CSummaryDetail>();
                        count = blankRows;
                    }
                    else
                    {
                        count = gstr1aupload.DataSource.HsnB2CSummary.Count > 0 ? 1 : blankRows;
                    }
                    for (int i = 1; i <= count; i++)
                    {
                        Gstr1.HsnB2CSummaryDetail objInvoiceDetail = new Gstr1.HsnB2CSummaryDetail();
                        objInvoiceDetail.Gstr1Id = gstr1aupload.DataSource.Gstr1Id;
                        objInvoiceDetail.ctlUploadFlag = "";
                        gstr1aupload.DataSource.HsnB2CSummary.Add(objInvoiceDetail);
                    }
                }
                else
                {
                    // Only the combined HSN schedule is padded on this path. HsnB2BSummary and
                    // HsnB2CSummary keep whatever state they had, including null.
                    if (gstr1aupload.DataSource.HsnSac == null)
                    {
                        gstr1aupload.DataSource.HsnSac = new ObservableCollection<Gstr1.HsnSummary>();
                        count = blankRows;
                    }
                    else
                    {
                        count = gstr1aupload.DataSource.HsnSac.Count > 0 ? 1 : blankRows;
                    }
                    for (int i = 1; i <= count; i++)
                    {
                        Gstr1.HsnSummary objInvoiceDetail = new Gstr1.HsnSummary();
                        objInvoiceDetail.Gstr1Id = gstr1aupload.DataSource.Gstr1Id;
                        objInvoiceDetail.ctlUploadFlag = "";
                        gstr1aupload.DataSource.HsnSac.Add(objInvoiceDetail);
                    }
                }

                // From this point on, the schedules are padded on both HSN paths again. Credit and
                // debit notes for registered dealers come first.
                if (gstr1aupload.DataSource.CreditDebitsRegDealer == null)
                {
                    gstr1aupload.DataSource.CreditDebitsRegDealer = new ObservableCollection<Gstr1.CreditDebitRegistredDealer>();
                    count = blankRows;
                }
                else
                {
                    count = gstr1aupload.DataSource.CreditDebitsRegDealer.Count > 0 ? 1 : blankRows;
                }
                for (int i = 1; i <= count; i++)
                {
                    Gstr1.CreditDebitRegistredDealer objInvoiceDetail = new Gstr1.CreditDebitRegistredDealer();
                    objInvoiceDetail.Gstr1Id = gstr1aupload.DataSource.Gstr1Id;
                    objInvoiceDetail.ctlUploadFlag = "";
                    gstr1aupload.DataSource.CreditDebitsRegDealer.Add(objInvoiceDetail);
                }

                // Amendments to registered-dealer credit and debit notes are padded by the same
                // rule.
                if (gstr1aupload.DataSource.CreditDebitsRegDealerAmedment == null)
                {
                    gstr1aupload.DataSource.CreditDebitsRegDealerAmedment = new ObservableCollection<Gstr1.CreditDebitRegistredDealerAmendment>();
                    count = blankRows;
                }
                else
                {
                    count = gstr1aupload.DataSource.CreditDebitsRegDealerAmedment.Count > 0 ? 1 : blankRows;
                }
                for (int i = 1; i <= count; i++)
                {
                    Gstr1.CreditDebitRegistredDealerAmendment objInvoiceDetail = new Gstr1.CreditDebitRegistredDealerAmendment();
                    objInvoiceDetail.Gstr1Id = gstr1aupload.DataSource.Gstr1Id;
                    objInvoiceDetail.ctlUploadFlag = "";
                    gstr1aupload.DataSource.CreditDebitsRegDealerAmedment.Add(objInvoiceDetail);
                }

                // Credit and debit notes for unregistered dealers are padded by the same rule.
                if (gstr1aupload.DataSource.CreditDebitsUnRegDealer == null)
                {
                    gstr1aupload.DataSource.CreditDebitsUnRegDealer = new ObservableCollection<Gstr1.CreditDebitUnRegistredDealer>();
                    count = blankRows;
                }
                else
                {
                    count = gstr1aupload.DataSource.CreditDebitsUnRegDealer.Count > 0 ? 1 : blankRows;
                }
                for (int i = 1; i <= count; i++)
                {
                    Gstr1.CreditDebitUnRegistredDealer objInvoiceDetail = new Gstr1.CreditDebitUnRegistredDealer();
                    objInvoiceDetail.Gstr1Id = gstr1aupload.DataSource.Gstr1Id;
                    objInvoiceDetail.ctlUploadFlag = "";
                    gstr1aupload.DataSource.CreditDebitsUnRegDealer.Add(objInvoiceDetail);
                }

                // Amendments to unregistered-dealer credit and debit notes are padded by the same
                // rule.
                if (gstr1aupload.DataSource.CreditDebitsUnRegDealerAmedment == null)
                {
                    gstr1aupload.DataSource.CreditDebitsUnRegDealerAmedment = new ObservableCollection<Gstr1.CreditDebitUnRegistredDealerAmedment>();
                    count = blankRows;
                }
                else
                {
                    count = gstr1aupload.DataSource.CreditDebitsUnRegDealerAmedment.Count > 0 ? 1 : blankRows;
                }
                for (int i = 1; i <= count; i++)
                {
                    Gstr1.CreditDebitUnRegistredDealerAmedment objInvoiceDetail = new Gstr1.CreditDebitUnRegistredDealerAmedment();
                    objInvoiceDetail.Gstr1Id = gstr1aupload.DataSource.Gstr1Id;
                    objInvoiceDetail.ctlUploadFlag = "";
                    gstr1aupload.DataSource.CreditDebitsUnRegDealerAmedment.Add(objInvoiceDetail);
                }

                // The documents-issued schedule is the last one padded regardless of edition.
                // Anything after it depends on the e-commerce condition.
                if (gstr1aupload.DataSource.DocIssued == null)
                {
                    gstr1aupload.DataSource.DocIssued = new ObservableCollection<Gstr1.DocumentIssued>();
                    count = blankRows;
                }
                else
                {
                    count = gstr1aupload.DataSource.DocIssued.Count > 0 ? 1 : blankRows;
                }
                for (int i = 1; i <= count; i++)
                {
                    Gstr1.DocumentIssued objInvoiceDetail = new Gstr1.DocumentIssued();
                    objInvoiceDetail.Gstr1Id = gstr1aupload.DataSource.Gstr1Id;
                    objInvoiceDetail.ctlUploadFlag = "";
                    gstr1aupload.DataSource.DocIssued.Add(objInvoiceDetail);
                }

                // The e-commerce schedules are padded only when both flags are true. Otherwise
                // these collections are left as they are and may stay null.
                if (gstr1aupload.IsCorporateVersion && gstr1aupload.IsEcomScheduleVisible)
                {
                    #region ECOMMERCE SECTION

                    #region ECOMMERCE SECTION
                    // Section 52 supplier rows are padded by the same rule. These blocks name the
                    // row variable `obj`, but each one builds and adds exactly the same kind of
                    // blank row as the earlier blocks.
                    if (gstr1aupload.DataSource.SupEcoSec52Detail == null)
                    {
                        gstr1aupload.DataSource.SupEcoSec52Detail = new ObservableCollection<Gstr1.DBSupEcoSec52Detail>();
                        count = blankRows;
                    }
                    else
                    {
                        count = gstr1aupload.DataSource.SupEcoSec52Detail.Count > 0 ? 1 : blankRows;
                    }
                    for (int i = 1; i <= count; i++)
                    {
                        Gstr1.DBSupEcoSec52Detail obj = new Gstr1.DBSupEcoSec52Detail();
                        obj.Gstr1Id = gstr1aupload.DataSource.Gstr1Id;
                        obj.ctlUploadFlag = "";
                        gstr1aupload.DataSource.SupEcoSec52Detail.Add(obj);
                    }

                    // Section 9(5) supplier rows are padded by the same rule.
                    if (gstr1aupload.DataSource.SupEcoSec9Of5Detail == null)
                    {
                        gstr1aupload.DataSource.SupEcoSec9Of5Detail = new ObservableCollection<Gstr1.DBSupEcoSec9Of5Detail>();
                        count = blankRows;
                    }
                    else
                    {
                        count = gstr1aupload.DataSource.SupEcoSec9Of5Detail.Count > 0 ? 1 : blankRows;
                    }
                    for (int i = 1; i <= count; i++)
                    {
                        Gstr1.DBSupEcoSec9Of5Detail obj = new Gstr1.DBSupEcoSec9Of5Detail();
                        obj.Gstr1Id = gstr1aupload.DataSource.Gstr1Id;
                        obj.ctlUploadFlag = "";
                        gstr1aupload.DataSource.SupEcoSec9Of5Detail.Add(obj);
                    }

                    // Amendments to the section 52 supplier rows are padded by the same rule.
                    if (gstr1aupload.DataSource.SupEcoASec52Detail == null)
                    {
                        gstr1aupload.DataSource.SupEcoASec52Detail = new ObservableCollection<Gstr1.DBSupEcoASec52Detail>();
                        count = blankRows;
                    }
                    else
                    {
                        count = gstr1aupload.DataSource.SupEcoASec52Detail.Count > 0 ? 1 : blankRows;
                    }
                    for (int i = 1; i <= count; i++)
                    {
                        Gstr1.DBSupEcoASec52Detail obj = new Gstr1.DBSupEcoASec52Detail();
                        obj.Gstr1Id = gstr1aupload.DataSource.Gstr1Id;
                        obj.ctlUploadFlag = "";
                        gstr1aupload.DataSource.SupEcoASec52Detail.Add(obj);
                    }

                    // Amendments to the section 9(5) supplier rows are padded by the same rule.
                    if (gstr1aupload.DataSource.SupEcoASec9Of5Detail == null)
                    {
                        gstr1aupload.DataSource.SupEcoASec9Of5Detail = new ObservableCollection<Gstr1.DBSupEcoASec9Of5Detail>();
                        count = blankRows;
                    }
                    else
                    {
                        count = gstr1aupload.DataSource.SupEcoASec9Of5Detail.Count > 0 ? 1 : blankRows;
                    }
                    for (int i = 1; i <= count; i++)
                    {
                        Gstr1.DBSupEcoASec9Of5Detail obj = new Gstr1.DBSupEcoASec9Of5Detail();
                        obj.Gstr1Id = gstr1aupload.DataSource.Gstr1Id;
                        obj.ctlUploadFlag = "";
                        gstr1aupload.DataSource.SupEcoASec9Of5Detail.Add(obj);
                    }
                    // E-commerce B2B rows are padded by the same rule.
                    if (gstr1aupload.DataSource.EcomB2bDetail == null)
                    {
                        gstr1aupload.DataSource.EcomB2bDetail = new ObservableCollection<Gstr1.DBEcomB2bDetail>();
                        count = blankRows;
                    }
                    else
                    {
                        count = gstr1aupload.DataSource.EcomB2bDetail.Count > 0 ? 1 : blankRows;
                    }
                    for (int i = 1; i <= count; i++)
                    {
                        Gstr1.DBEcomB2bDetail obj = new Gstr1.DBEcomB2bDetail();
                        obj.Gstr1Id = gstr1aupload.DataSource.Gstr1Id;
                        obj.ctlUploadFlag = "";
                        gstr1aupload.DataSource.EcomB2bDetail.Add(obj);
                    }

                    // E-commerce B2C rows are padded by the same rule.
                    if (gstr1aupload.DataSource.EcomB2cDetail == null)
                    {
                        gstr1aupload.DataSource.EcomB2cDetail = new ObservableCollection<Gstr1.DBEcomB2cDetail>();
                        count = blankRows;
                    }
                    else
                    {
                        count = gstr1aupload.DataSource.EcomB2cDetail.Count > 0 ? 1 : blankRows;
                    }
                    for (int i = 1; i <= count; i++)
                    {
                        Gstr1.DBEcomB2cDetail obj = new Gstr1.DBEcomB2cDetail();
                        obj.Gstr1Id = gstr1aupload.DataSource.Gstr1Id;
                        obj.ctlUploadFlag = "";
                        gstr1aupload.DataSource.EcomB2cDetail.Add(obj);
                    }

                    // E-commerce UrpToB rows are padded by the same rule.
                    if (gstr1aupload.DataSource.EcomUrpToBDetail == null)
                    {
                        gstr1aupload.DataSource.EcomUrpToBDetail = new ObservableCollection<Gstr1.DBEcomUrpToBDetail>();
                        count = blankRows;
                    }
                    else
                    {
                        count = gstr1aupload.DataSource.EcomUrpToBDetail.Count > 0 ? 1 : blankRows;
                    }
                    for (int i = 1; i <= count; i++)
                    {
                        Gstr1.DBEcomUrpToBDetail obj = new Gstr1.DBEcomUrpToBDetail();
                        obj.Gstr1Id = gstr1aupload.DataSource.Gstr1Id;
                        obj.ctlUploadFlag = "";
                        gstr1aupload.DataSource.EcomUrpToBDetail.Add(obj);
                    }

                    // E-commerce UrpToC rows are padded by the same rule.
                    if (gstr1aupload.DataSource.EcomUrpToCDetail == null)
                    {
                        gstr1aupload.DataSource.EcomUrpToCDetail = new ObservableCollection<Gstr1.DBEcomUrpToCDetail>();
                        count = blankRows;
                    }
                    else
                    {
                        count = gstr1aupload.DataSource.EcomUrpToCDetail.Count > 0 ? 1 : blankRows;
                    }
                    for (int i = 1; i <= count; i++)
                    {
                        Gstr1.DBEcomUrpToCDetail obj = new Gstr1.DBEcomUrpToCDetail();
                        obj.Gstr1Id = gstr1aupload.DataSource.Gstr1Id;
                        obj.ctlUploadFlag = "";
                        gstr1aupload.DataSource.EcomUrpToCDetail.Add(obj);
                    }

                    // Amendments to the e-commerce B2B rows are padded by the same rule.
                    if (gstr1aupload.DataSource.EcomB2baDetail == null)
                    {
                        gstr1aupload.DataSource.EcomB2baDetail = new ObservableCollection<Gstr1.DBEcomB2baDetail>();
                        count = blankRows;
                    }
                    else
                    {
                        count = gstr1aupload.DataSource.EcomB2baDetail.Count > 0 ? 1 : blankRows;
                    }
                    for (int i = 1; i <= count; i++)
                    {
                        Gstr1.DBEcomB2baDetail obj = new Gstr1.DBEcomB2baDetail();
                        obj.Gstr1Id = gstr1aupload.DataSource.Gstr1Id;
                        obj.ctlUploadFlag = "";
                        gstr1aupload.DataSource.EcomB2baDetail.Add(obj);
                    }

                    // Amendments to the e-commerce B2C rows are padded by the same rule.
                    if (gstr1aupload.DataSource.EcomB2caDetail == null)
                    {
                        gstr1aupload.DataSource.EcomB2caDetail = new ObservableCollection<Gstr1.DBEcomB2caDetail>();
                        count = blankRows;
                    }
                    else
                    {
                        count = gstr1aupload.DataSource.EcomB2caDetail.Count > 0 ? 1 : blankRows;
                    }
                    for (int i = 1; i <= count; i++)
                    {
                        Gstr1.DBEcomB2caDetail obj = new Gstr1.DBEcomB2caDetail();
                        obj.Gstr1Id = gstr1aupload.DataSource.Gstr1Id;
                        obj.ctlUploadFlag = "";
                        gstr1aupload.DataSource.EcomB2caDetail.Add(obj);
                    }

                    // Amendments to the UrpToB rows are padded by the same rule.
                    if (gstr1aupload.DataSource.EcomUrpToBaDetail == null)
                    {
                        gstr1aupload.DataSource.EcomUrpToBaDetail = new ObservableCollection<Gstr1.DBEcomUrpToBaDetail>();
                        count = blankRows;
                    }
                    else
                    {
                        count = gstr1aupload.DataSource.EcomUrpToBaDetail.Count > 0 ? 1 : blankRows;
                    }
                    for (int i = 1; i <= count; i++)
                    {
                        Gstr1.DBEcomUrpToBaDetail obj = new Gstr1.DBEcomUrpToBaDetail();
                        obj.Gstr1Id = gstr1aupload.DataSource.Gstr1Id;
                        obj.ctlUploadFlag = "";
                        gstr1aupload.DataSource.EcomUrpToBaDetail.Add(obj);
                    }

                    // Amendments to the UrpToC rows are the last schedule padded. An exception in
                    // any earlier block would stop the method before it reaches this one.
                    if (gstr1aupload.DataSource.EcomUrpToCaDetail == null)
                    {
                        gstr1aupload.DataSource.EcomUrpToCaDetail = new ObservableCollection<Gstr1.DBEcomUrpToCaDetail>();
                        count = blankRows;
                    }
                    else
                    {
                        count = gstr1aupload.DataSource.EcomUrpToCaDetail.Count > 0 ? 1 : blankRows;
                    }
                    for (int i = 1; i <= count; i++)
                    {
                        Gstr1.DBEcomUrpToCaDetail obj = new Gstr1.DBEcomUrpToCaDetail();
                        obj.Gstr1Id = gstr1aupload.DataSource.Gstr1Id;
                        obj.ctlUploadFlag = "";
                        gstr1aupload.DataSource.EcomUrpToCaDetail.Add(obj);
                    }
                    #endregion
                    #endregion


                }

            }
            catch (Exception)
            {
            }
        }

    }
}
