/*
 * Converts GSTR2X credit rows between the in-memory Gstr2x model and the JsonModels.GSTR2XJson
 * shape for the four sections TDS, TDSA, TCS and TCSA. The Assign methods go from model to JSON.
 * They drop rows whose ctlUploadFlag is "U", sort the rest by Ctin, and fill only some fields,
 * leaving optional ones unset when empty. The Extract methods go from JSON to model. They copy
 * every listed field, turning null text into "" and null numbers into 0, and replace the model's
 * section collection outright. Each method touches only its own section, so callers can run
 * whichever ones they need in any order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections.ObjectModel;
using System.IO.Compression;
using System.Runtime.CompilerServices;
using EvviTo.API;
using System.IO.Pipes;

namespace EvviTo.Core
{
    public class GSTR2XTool
    {
        /// <summary>
        /// Fills jGstr2X.tds from dsGstr2X.TDS. The list is created only when at least one row
        /// passes the filter, so with no pending rows jGstr2X.tds keeps whatever it held before,
        /// for example null on a fresh object.
        /// </summary>
        public static void AssignTDStoJson(Gstr2x dsGstr2X, JsonModels.GSTR2XJson jGstr2X)
        {
            if (dsGstr2X.TDS?.Count > 0)
            {
                // ToList runs the filter once before sorting. For example, rows with Ctin C, A
                // (flag "U") and B produce the JSON order B, C.
                var oGstr2x = dsGstr2X.TDS.Where(x => x.ctlUploadFlag != "U").ToList().OrderBy(x => x.Ctin);
                if (oGstr2x != null && oGstr2x.Count() > 0)
                {
                    jGstr2X.tds = new List<JsonModels.GSTR2XJson.TdsJson>();
                    foreach (var itm in oGstr2x)
                    {
                        var i = new JsonModels.GSTR2XJson.TdsJson();

                        // Unlike the other three Assign methods, Ctin is copied without coalescing
                        // here, so a null Ctin stays null in the JSON.
                        i.ctin = itm.Ctin;
                        i.month = itm?.ReturnMonth ?? "";

                        // Any exception while reading the invoice fields is swallowed. Fields set
                        // before the failure keep their values, the rest stay at their defaults,
                        // and the row is still added.
                        try
                        {
                            // idt is written only when a date exists; otherwise it keeps the
                            // TdsJson default.
                            if (itm.InvoiceDate != null)
                                i.idt = itm.InvoiceDate.Value;

                            i.inum = itm?.InvoiceNum?.ToString().Trim() ?? "";
                            i.ival = itm?.InvoiceValue ?? 0;
                        }
                        catch { }

                        // Only identifiers, invoice details, checksum and flag are filled. The
                        // amounts that ExtractTDSFromJSon reads (amt_ded, iamt, camt, samt) are
                        // not set in this direction.
                        i.chksum = itm?.Checksum ?? "";

                        // flag is written only when ActionFlag has text, so an empty action leaves
                        // the JSON default rather than an empty string.
                        if (!string.IsNullOrEmpty(itm.ActionFlag))
                        {
                            i.flag = itm.ActionFlag;
                        }

                        jGstr2X.tds.Add(i);
                    }
                }
            }
        }

        /// <summary>
        /// Same flow as AssignTDStoJson for amended TDS rows. It writes omonth instead of month,
        /// and here ctin is coalesced to "".
        /// </summary>
        public static void AssignTDSAtoJson(Gstr2x dsGstr2X, JsonModels.GSTR2XJson jGstr2X)
        {
            if (dsGstr2X.TDSA?.Count > 0)
            {
                var oGstr2x = dsGstr2X.TDSA.Where(x => x.ctlUploadFlag != "U").ToList().OrderBy(x => x.Ctin);
                if (oGstr2x != null && oGstr2x.Count() > 0)
                {
                    jGstr2X.tdsa = new List<JsonModels.GSTR2XJson.TdsaJson>();
                    foreach (var itm in oGstr2x)
                    {
                        var i = new JsonModels.GSTR2XJson.TdsaJson();
                        i.ctin = itm?.Ctin ?? "";
                        i.chksum = itm?.Checksum ?? "";
                        i.omonth = itm?.OriginalReturnMonth ?? "";

                        if (!string.IsNullOrEmpty(itm.ActionFlag))
                        {
                            i.flag = itm.ActionFlag;
                        }

                        // As in AssignTDStoJson, a failure while reading the invoice fields is
                        // ignored and the row is kept.
                        try
                        {
                            if (itm.InvoiceDate != null)
                                i.idt = itm.InvoiceDate.Value;

                            i.inum = itm?.InvoiceNum?.ToString().Trim() ?? "";
                            i.ival = itm?.InvoiceValue ?? 0;
                        }
                        catch { }

                        jGstr2X.tdsa.Add(i);
                    }
                }
            }
        }

        /// <summary>
        /// Fills jGstr2X.tcs from TCS rows not flagged "U". No invoice fields and none of the
        /// supply or tax amounts are written; pos, flag, remarks and comment are set only when
        /// non-empty.
        /// </summary>
        public static void AssignTCStoJson(Gstr2x dsGstr2X, JsonModels.GSTR2XJson jGstr2X)
        {
            if (dsGstr2X.TCS?.Count > 0)
            {
                var oGstr2x = dsGstr2X.TCS.Where(x => x.ctlUploadFlag != "U").ToList().OrderBy(x => x.Ctin);

                if (oGstr2x != null && oGstr2x.Count() > 0)
                {
                    jGstr2X.tcs = new List<JsonModels.GSTR2XJson.TcsJson>();
                    foreach (var itm in oGstr2x)
                    {
                        var i = new JsonModels.GSTR2XJson.TcsJson();

                        i.chksum = itm?.Checksum ?? "";
                        i.ctin = itm?.Ctin ?? "";
                        i.month = itm?.ReturnMonth ?? "";

                        if (!string.IsNullOrEmpty(itm.POS))
                        {
                            i.pos = itm.POS;
                        }
                        if (!string.IsNullOrEmpty(itm.ActionFlag))
                        {
                            i.flag = itm.ActionFlag;
                        }
                        if (!string.IsNullOrEmpty(itm.Remark))
                        {
                            i.remarks = itm.Remark;
                        }
                        if (!string.IsNullOrEmpty(itm.Comment))
                        {
                            i.comment = itm.Comment;
                        }

                        jGstr2X.tcs.Add(i);
                    }
                }
            }
        }

        /// <summary>
        /// Amended counterpart of AssignTCStoJson. It writes omonth in place of month and sets the
        /// same optional fields under the same non-empty rule.
        /// </summary>
        public static void AssignTCSAtoJson(Gstr2x dsGstr2X, JsonModels.GSTR2XJson jGstr2X)
        {
            if (dsGstr2X.TCSA?.Count > 0)
            {
                var oGstr2x = dsGstr2X.TCSA.Where(x => x.ctlUploadFlag != "U").ToList().OrderBy(x => x.Ctin);

                if (oGstr2x != null && oGstr2x.Count() > 0)
                {
                    jGstr2X.tcsa = new List<JsonModels.GSTR2XJson.TcsaJson>();
                    foreach (var itm in oGstr2x)
                    {
                        var i = new JsonModels.GSTR2XJson.TcsaJson();

                        i.chksum = itm?.Checksum ?? "";
                        i.ctin = itm?.Ctin ?? "";
                        i.omonth = itm?.OriginalReturnMonth ?? "";
                        if (!string.IsNullOrEmpty(itm.ActionFlag))
                        {
                            i.flag = itm.ActionFlag;
                        }
                        if (!string.IsNullOrEmpty(itm.POS))
                        {
                            i.pos = itm.POS;
                        }
                        if (!string.IsNullOrEmpty(itm.Remark))
                        {
                            i.remarks = itm.Remark;
                        }
                        if (!string.IsNullOrEmpty(itm.Comment))
                        {
                            i.comment = itm.Comment;
                        }

                        jGstr2X.tcsa.Add(i);
                    }
                }
            }
        }


        /// <summary>
        /// Rebuilds dsGstr2x.TDS from jGSTR2X.tds. A new collection is assigned even when the JSON
        /// has no rows, so earlier model rows are dropped and TDS ends up empty, not null.
        /// </summary>
        public static void ExtractTDSFromJSon(JsonModels.GSTR2XJson jGSTR2X, Gstr2x dsGstr2x)
        {
            ObservableCollection<Gstr2x.TdsCreditReceived> tds = new ObservableCollection<Gstr2x.TdsCreditReceived>();

            if (jGSTR2X.tds?.Count > 0)
            {
                foreach (var itm in jGSTR2X.tds)
                {
                    Gstr2x.TdsCreditReceived tdsRow = new Gstr2x.TdsCreditReceived();

                    tdsRow.Ctin = itm?.ctin ?? "";
                    tdsRow.ReturnMonth = itm?.month ?? "";
                    // A missing flag becomes "", whereas the Assign direction leaves flag unset
                    // when ActionFlag is empty.
                    tdsRow.ActionFlag = itm?.flag ?? "";
                    tdsRow.Checksum = itm?.chksum ?? "";
                    tdsRow.AmountDedctedByDeductor = itm?.amt_ded ?? 0;
                    tdsRow.IgstAmount = itm?.iamt ?? 0;
                    tdsRow.CgstAmount = itm?.camt ?? 0;
                    tdsRow.SgstAmount = itm?.samt ?? 0;

                    // A failure here is swallowed and the row is still added with the fields set
                    // so far.
                    try
                    {
                        tdsRow.InvoiceNum = itm?.inum ?? "";
                        // DateTime.MinValue is treated as no date: a JSON idt equal to MinValue
                        // leaves InvoiceDate at the row's default.
                        if (itm.idt != null && itm.idt != DateTime.MinValue)
                            tdsRow.InvoiceDate = itm.idt;

                        tdsRow.InvoiceValue = itm?.ival ?? 0;
                    }
                    catch { }

                    tds.Add(tdsRow);
                }
            }

            dsGstr2x.TDS = tds;
        }

        /// <summary>
        /// Same as ExtractTDSFromJSon for the tdsa section, additionally copying omonth into
        /// OriginalReturnMonth.
        /// </summary>
        public static void ExtractTDSAFromJSon(JsonModels.GSTR2XJson jGSTR2X, Gstr2x dsGstr2x)
        {
            ObservableCollection<Gstr2x.TdsaCreditReceived> tdsa = new ObservableCollection<Gstr2x.TdsaCreditReceived>();

            if (jGSTR2X.tdsa?.Count > 0)
            {
                foreach (var itm in jGSTR2X.tdsa)
                {
                    Gstr2x.TdsaCreditReceived tdsaRow = new Gstr2x.TdsaCreditReceived();

                    tdsaRow.Ctin = itm?.ctin ?? "";
                    tdsaRow.ActionFlag = itm?.flag ?? "";
                    tdsaRow.ReturnMonth = itm?.month ?? "";
                    tdsaRow.OriginalReturnMonth = itm?.omonth ?? "";
                    tdsaRow.Checksum = itm?.chksum ?? "";
                    tdsaRow.AmountDeductedByDeductor = itm?.amt_ded ?? 0;
                    tdsaRow.IgstAmount = itm?.iamt ?? 0;
                    tdsaRow.CgstAmount = itm?.camt ?? 0;
                    tdsaRow.SgstAmount = itm?.samt ?? 0;

                    try
                    {
                        tdsaRow.InvoiceNum = itm?.inum ?? "";
                        if (itm.idt != null && itm.idt != DateTime.MinValue)
                            tdsaRow.InvoiceDate = itm.idt;

                        tdsaRow.InvoiceValue = itm?.ival ?? 0;
                    }
                    catch { }

                    tdsa.Add(tdsaRow);
                }
            }

            dsGstr2x.TDSA = tdsa;
        }

        /// <summary>
        /// Rebuilds dsGstr2x.TCS from jGSTR2X.tcs, replacing any existing rows. There is no try
        /// block here, so an exception inside the loop ends the method before TCS is assigned, and
        /// the model keeps its previous rows.
        /// </summary>
        public static void ExtractTCSFromJSon(JsonModels.GSTR2XJson jGSTR2X, Gstr2x dsGstr2x)
        {
            ObservableCollection<Gstr2x.TcsCreditReceived> tcs = new ObservableCollection<Gstr2x.TcsCreditReceived>();

            if (jGSTR2X.tcs?.Count > 0)
            {
                foreach (var itm in jGSTR2X.tcs)
                {
                    Gstr2x.TcsCreditReceived tcsRow = new Gstr2x.TcsCreditReceived();
                    tcsRow.Ctin = itm?.ctin ?? "";
                    tcsRow.POS = itm?.pos ?? "";
                    tcsRow.ActionFlag = itm?.flag ?? "";
                    tcsRow.ReturnMonth = itm?.month ?? "";
                    tcsRow.Checksum = itm?.chksum ?? "";
                    // supR and retsupR map to the gross supplies made and returned, supU and
                    // retsupU to the unregistered-receiver values, and amt feeds
                    // NetAmountLiableForTCS.
                    tcsRow.GrossValueOfSuppliesMade = itm?.supR ?? 0;
                    tcsRow.GrossValueOfSuppliesReturn = itm?.retsupR ?? 0;
                    tcsRow.GrossValueofSuppliesMadeToUnRegisterReceiver = itm?.supU ?? 0;
                    tcsRow.GrossValueSuppliesReturnedByUnRegisterReceiver = itm?.retsupU ?? 0;
                    tcsRow.NetAmountLiableForTCS = itm?.amt ?? 0;
                    tcsRow.IgstAmount = itm?.iamt ?? 0;
                    tcsRow.CgstAmount = itm?.camt ?? 0;
                    tcsRow.SgstAmount = itm?.samt ?? 0;
                    tcsRow.Remark = itm?.remarks ?? "";
                    tcsRow.Comment = itm?.comment ?? "";

                    tcs.Add(tcsRow);
                }
            }

            dsGstr2x.TCS = tcs;
        }

        /// <summary>
        /// Amended counterpart of ExtractTCSFromJSon that also fills OriginalReturnMonth. It
        /// replaces dsGstr2x.TCSA the same way, and an exception in the loop likewise leaves the
        /// old collection in place.
        /// </summary>
        public static void ExtractTCSAFromJSon(JsonModels.GSTR2XJson jGSTR2X, Gstr2x dsGstr2x)
        {
            ObservableCollection<Gstr2x.TcsaCreditReceived> tcsa = new ObservableCollection<Gstr2x.TcsaCreditReceived>();

            if (jGSTR2X.tcsa?.Count > 0)
            {
                foreach (var itm in jGSTR2X.tcsa)
                {
                    Gstr2x.TcsaCreditReceived tcsaRow = new Gstr2x.TcsaCreditReceived();
                    tcsaRow.Ctin = itm?.ctin ?? "";
                    tcsaRow.POS = itm?.pos ?? "";
                    tcsaRow.ActionFlag = itm?.flag ?? "";
                    tcsaRow.ReturnMonth = itm?.month ?? "";
                    tcsaRow.OriginalReturnMonth = itm?.omonth ?? "";
                    tcsaRow.Checksum = itm?.chksum ?? "";
                    tcsaRow.GrossValueOfSuppliesMade = itm?.supR ?? 0;
                    tcsaRow.GrossValueSuppliesReturn = itm?.retsupR ?? 0;
                    tcsaRow.GrossValueOfSuppliesMadeToUnRegisterReceiver = itm?.supU ?? 0;
                    tcsaRow.GrossValueOfSuppliesReturnedFromUnRegisterReceiver = itm?.retsupU ?? 0;
                    tcsaRow.NetAmountLiableForTCS = itm?.amt ?? 0;
                    tcsaRow.IgstAmount = itm?.iamt ?? 0;
                    tcsaRow.CgstAmount = itm?.camt ?? 0;
                    tcsaRow.SgstAmount = itm?.samt ?? 0;
                    tcsaRow.Remark = itm?.remarks ?? "";
                    tcsaRow.Comment = itm?.comment ?? "";

                    tcsa.Add(tcsaRow);
                }
            }

            dsGstr2x.TCSA = tcsa;
        }
    }
}
