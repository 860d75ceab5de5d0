// Stand-in for the GST portal (see GstPortalServer.cs): what a taxpayer receives from the returns
// other GSTINs filed, and the tracking calls.
//  - GSTR-2A ISD: the ITC the ISDs distributed to the recipient in their filed GSTR-6 (isd rows
//    naming it as cpty); ECOM: the supplies e-commerce operators reported for it in their GSTR-1
//    (ecom b2b rows naming it as rtin), by supplier (also the IMS ECOM list).
//  - GSTR-6: GENITC computes the ITC of the period from the invoices and notes naming the ISD in its
//    suppliers' filed GSTR-1s and keeps it with the return; CROSSITC adds the cross-utilisation, the
//    ITC distributed as IGST / CGST / SGST in the ISD's saved distribution; ITC answers what they
//    kept; LATEFEE Rs 25 CGST and 25 SGST a day from the 14th of the month after the period to the
//    filing (or today), at most Rs 5,000 each.
//  - GSTR-2X TDSTCS: the TDS deductors filed in GSTR-7 and the TCS e-commerce operators filed in
//    GSTR-8 for the period naming the taxpayer, with the action the taxpayer saved on each (flag).
//  - TDSTRACK: those TDS credits, claimed once the taxpayer filed its GSTR-2X accepting them;
//    PITCTRACK: the period's inward invoices with the ITC availed in the filed GSTR-3B set against
//    them in turn and the balance left; RETTRACK: the GSTIN's filings (of the period when asked).
//  - IMS SUPADDBK: the supplier's credit notes (and amendments lowering an invoice's value) its
//    recipients rejected in IMS, whose reduction is added back to its liability, of the periods up
//    to the one asked, all sections in one reply.
//  - RETOFFSET also debits the cash and ITC ledgers held (CASH, ITC) with the amounts paid.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace GstApiServer
{
    public partial class GstPortalServer
    {
        /// <summary>The returns of the form other GSTINs filed for the period, with their data.</summary>
        private List<KeyValuePair<FiledReturn, JObject>> FiledByOthers(string gstin, string form, string period)
        {
            lock (Sync)
                return Filed.Values.Where(f => f.Form == form && f.Period == period && f.Gstin != gstin).OrderBy(f => f.Gstin)
                    .Select(f => new KeyValuePair<FiledReturn, JObject>(f, (JObject)Returns[Key(f.Gstin, f.Form, f.Period)].DeepClone())).ToList();
        }

        private static JObject NoData(JObject reply, string what, string period)
        {
            if (reply.Properties().All(p => !(p.Value is JArray a) || a.Count == 0)) throw new PortalError(200, "RET13509", "No data found for " + what + " for the return period " + period);
            return reply;
        }

        /// <summary>GSTR-2A ISD: {isd:[{ctin: ISD, cfs, doclist}]}.</summary>
        private JObject Gstr2AIsd(string gstin, string period)
        {
            var rows = new JArray();
            foreach (var r6 in FiledByOthers(gstin, "GSTR6", period))
            {
                var docs = new[] { "elglst", "inelglst" }.SelectMany(l => (r6.Value.SelectToken("isd." + l) as JArray ?? new JArray()).Where(e => (string)e["cpty"] == gstin)
                    .SelectMany(e => Docs(e, "doclst").Select(d => new JObject
                    {
                        ["docnum"] = d["docnum"], ["docdt"] = d["docdt"], ["isd_docty"] = d["isd_docty"], ["itc_elg"] = l == "elglst" ? "Y" : "N",
                        ["iamt"] = Num(d["iamti"]) + Num(d["samti"]) + Num(d["camti"]), ["camt"] = Num(d["iamtc"]) + Num(d["camtc"]), ["samt"] = Num(d["iamts"]) + Num(d["samts"]), ["cess"] = Num(d["csamt"])
                    }))).ToList();
                if (docs.Count > 0) rows.Add(new JObject { ["ctin"] = r6.Key.Gstin, ["cfs"] = "Y", ["doclist"] = new JArray(docs) });
            }
            return NoData(new JObject { ["isd"] = rows }, "ISD", period);
        }

        /// <summary>{ecom:[{ctin: supplier, cfs, inv}]}: the ECOs' GSTR-1 ecom b2b rows of the period naming the recipient.</summary>
        private JObject EcomRows(string gstin, string period)
        {
            var rows = new JArray();
            lock (Sync)
            {
                foreach (var ret in Returns.Where(r => r.Key.EndsWith("|GSTR1|" + period)).OrderBy(r => r.Key))
                    foreach (var row in (ret.Value.SelectToken("ecom.b2b") as JArray ?? new JArray()).Where(r => (string)r["rtin"] == gstin && (string)r["flag"] != "D"))
                        rows.Add(new JObject { ["ctin"] = row["stin"], ["cfs"] = Filed.ContainsKey(ret.Key) ? "Y" : "N", ["inv"] = new JArray(Docs(row, "inv").Select(d => d.DeepClone())) });
            }
            return NoData(new JObject { ["ecom"] = rows }, "ECOM", period);
        }

        /// <summary>The ITC of the period from the documents naming the ISD in its suppliers' filed GSTR-1s.</summary>
        private JObject IsdItc(string gstin, string period)
        {
            var total = Amounts(null);
            foreach (var r1 in FiledByOthers(gstin, "GSTR1", period))
            {
                foreach (var inv in (r1.Value["b2b"] as JArray ?? new JArray()).Where(r => (string)r["ctin"] == gstin).SelectMany(r => Docs(r, "inv")))
                    foreach (var h in TaxHeads) total[h] = (double)total[h] + (double)Amounts(inv)[h];
                foreach (var nt in (r1.Value["cdnr"] as JArray ?? new JArray()).Where(r => (string)r["ctin"] == gstin).SelectMany(r => Docs(r, "nt")))
                    foreach (var h in TaxHeads) total[h] = (double)total[h] + ((string)nt["ntty"] == "C" ? -1 : 1) * (double)Amounts(nt)[h];
            }
            var itc = new JObject { ["des"] = "Eligible ITC" };
            foreach (var h in TaxHeads) itc[h] = Math.Round((double)total[h], 2);
            return itc;
        }

        /// <summary>GENITC / CROSSITC: computes and keeps the ITC (or its cross-utilisation) with the saved GSTR-6.</summary>
        private JObject Gstr6Itc(string gstin, string period, string key, string action)
        {
            RequireNotFiled(key);
            lock (Sync)
            {
                if (!Returns.TryGetValue(key, out var saved)) return NewReference(gstin, "GSTR6", period, action, "ER", new JObject { ["error_cd"] = "RET13509", ["error_msg"] = "No data saved for the return period" });
                var details = saved["itcdetails"] as JObject;
                if (action == "GENITC")
                {
                    var elg = IsdItc(gstin, period);
                    var inelg = new JObject { ["des"] = "Ineligible ITC", ["iamt"] = 0.0, ["camt"] = 0.0, ["samt"] = 0.0, ["csamt"] = 0.0 };
                    var tot = (JObject)elg.DeepClone();
                    tot["des"] = "Total ITC";
                    saved["itcdetails"] = details = new JObject { ["elgItc"] = elg, ["inelgItc"] = inelg, ["totalItc"] = tot, ["isdItcCross"] = details?["isdItcCross"] };
                    return NewReference(gstin, "GSTR6", period, action, "P");
                }
                var dist = (saved.SelectToken("isd.elglst") as JArray ?? new JArray()).SelectMany(e => Docs(e, "doclst")).ToList();
                if (details == null || dist.Count == 0) return NewReference(gstin, "GSTR6", period, action, "ER", new JObject { ["error_cd"] = "RET13510", ["error_msg"] = details == null ? "ITC not generated for the period" : "No distribution saved for the period" });
                var cross = new JObject();
                foreach (var f in new[] { "iamti", "iamts", "iamtc", "samts", "samti", "camti", "camtc", "csamt" }) cross[f] = Math.Round(dist.Sum(d => Num(d[f])), 2);
                cross["iamt"] = Math.Round((double)cross["iamti"] + (double)cross["iamts"] + (double)cross["iamtc"], 2);
                cross["camt"] = Math.Round((double)cross["camti"] + (double)cross["camtc"], 2);
                cross["samt"] = Math.Round((double)cross["samts"] + (double)cross["samti"], 2);
                cross["cess"] = cross["csamt"];
                details["isdItcCross"] = cross;
                return NewReference(gstin, "GSTR6", period, action, "P");
            }
        }

        private JObject Gstr6ItcDetails(string gstin, string period)
        {
            lock (Sync) if (Returns.TryGetValue(Key(gstin, "GSTR6", period), out var saved) && saved["itcdetails"] is JObject d) return new JObject { ["gstin"] = gstin, ["fp"] = period, ["itcdetails"] = d.DeepClone() };
            throw new PortalError(200, "RET13509", "ITC not generated for the return period " + period);
        }

        /// <summary>{latefee:{cLamt, sLamt, date}}: Rs 25 a day each from the due date (13th of the next month) to the filing or today.</summary>
        private JObject Gstr6LateFee(string gstin, string period)
        {
            DateTime due = DateTime.ParseExact(period, "MMyyyy", CultureInfo.InvariantCulture).AddMonths(1).AddDays(12);
            DateTime upto;
            lock (Sync) upto = Filed.TryGetValue(Key(gstin, "GSTR6", period), out var f) ? f.FiledOn.Date : DateTime.Today;
            double fee = Math.Min(5000, 25 * Math.Max(0, (upto - due).Days));
            return new JObject { ["gstin"] = gstin, ["fp"] = period, ["latefee"] = new JObject { ["cLamt"] = fee, ["sLamt"] = fee, ["date"] = upto.ToString("dd-MM-yyyy") } };
        }

        /// <summary>GSTR-2X: {tds:[...], tcs:[...]} from the period's filed GSTR-7s and GSTR-8s naming the taxpayer, with its saved actions.</summary>
        private JObject Gstr2XCredits(string gstin, string period)
        {
            JObject own;
            lock (Sync) own = Returns.TryGetValue(Key(gstin, "GSTR2X", period), out var o) ? o : new JObject();
            string Flag(string section, string ctin) => (string)(own[section] as JArray ?? new JArray()).FirstOrDefault(r => (string)r["ctin"] == ctin)?["flag"] ?? "N";
            var tds = FiledByOthers(gstin, "GSTR7", period).SelectMany(r7 => (r7.Value["tds"] as JArray ?? new JArray()).Where(t => (string)t["gstin_ded"] == gstin && (string)t["flag"] != "D")
                .Select(t =>
                {
                    var row = new JObject { ["ctin"] = r7.Key.Gstin, ["month"] = period, ["amt_ded"] = Num(t["amt_ded"]), ["iamt"] = Num(t["iamt"]), ["camt"] = Num(t["camt"]), ["samt"] = Num(t["samt"]), ["flag"] = Flag("tds", r7.Key.Gstin) };
                    if (t.SelectToken("inv[0]") is JObject inv) { row["inum"] = inv["inum"]; row["idt"] = inv["idt"]; row["ival"] = Num(inv["ival"]); }
                    return row;
                }));
            var tcs = FiledByOthers(gstin, "GSTR8", period).SelectMany(r8 => (r8.Value["tcs"] as JArray ?? new JArray()).Where(t => (string)t["stin"] == gstin && (string)t["flag"] != "D")
                .Select(t =>
                {
                    var row = new JObject { ["ctin"] = r8.Key.Gstin, ["month"] = period, ["flag"] = Flag("tcs", r8.Key.Gstin) };
                    foreach (var f in new[] { "supR", "retsupR", "supU", "retsupU", "amt", "iamt", "camt", "samt" }) row[f] = Num(t[f]);
                    return row;
                }));
            return NoData(new JObject { ["gstin"] = gstin, ["fp"] = period, ["tds"] = new JArray(tds), ["tcs"] = new JArray(tcs) }, "TDSTCS", period);
        }

        /// <summary>TDSTRACK: {tds_dtls:[...]} the TDS credits of the period, claimed when accepted in a filed GSTR-2X.</summary>
        private JObject TdsTrack(string gstin, string period)
        {
            var credits = (JArray)Gstr2XCredits(gstin, period)["tds"];
            bool filed;
            lock (Sync) filed = Filed.ContainsKey(Key(gstin, "GSTR2X", period));
            var list = credits.Select(t =>
            {
                bool claimed = filed && (string)t["flag"] == "A";
                FiledReturn f7;
                lock (Sync) Filed.TryGetValue(Key((string)t["ctin"], "GSTR7", period), out f7);
                return new JObject
                {
                    ["gstin"] = t["ctin"], ["inv_num"] = t["inum"], ["inv_dt"] = t["idt"], ["inv_val"] = (long)Num(t["ival"]), ["tds"] = (long)Num(t["amt_ded"]),
                    ["igac"] = (long)Num(t["iamt"]), ["cgac"] = (long)Num(t["camt"]), ["sgac"] = (long)Num(t["samt"]),
                    ["igcl"] = claimed ? (long)Num(t["iamt"]) : 0, ["cgcl"] = claimed ? (long)Num(t["camt"]) : 0, ["sgcl"] = claimed ? (long)Num(t["samt"]) : 0,
                    ["crdt"] = f7?.FiledOn.ToString("dd-MM-yyyy")
                };
            }).ToList();
            if (list.Count == 0) throw new PortalError(200, "RET13509", "No TDS found for the return period " + period);
            return new JObject { ["tds_dtls"] = new JArray(list) };
        }

        /// <summary>PITCTRACK: {partial_itc:[...]} the inward invoices of the period with the filed GSTR-3B's ITC availed against them in turn.</summary>
        private JObject PartialItcTrack(string gstin, string period)
        {
            JObject r3b;
            lock (Sync) r3b = Filed.ContainsKey(Key(gstin, "GSTR3B", period)) ? (JObject)Returns[Key(gstin, "GSTR3B", period)].DeepClone() : null;
            if (r3b == null) throw new PortalError(200, "RET13509", "GSTR-3B not filed for the return period " + period);
            var avail = TaxHeads.Take(3).ToDictionary(h => h, h => (r3b.SelectToken("itc_elg.itc_avl") as JArray ?? new JArray()).Sum(a => Num(a[h])));
            var list = new JArray();
            foreach (var r1 in FiledByOthers(gstin, "GSTR1", period))
                foreach (var inv in (r1.Value["b2b"] as JArray ?? new JArray()).Where(r => (string)r["ctin"] == gstin).SelectMany(r => Docs(r, "inv")))
                {
                    var tax = Amounts(inv);
                    var row = new JObject { ["inv_num"] = inv["inum"], ["rgstin"] = r1.Key.Gstin };
                    foreach (var h in new[] { "iamt:ig", "camt:cg", "samt:sg" }.Select(x => x.Split(':')))
                    {
                        double av = Math.Min(avail[h[0]], (double)tax[h[0]]);
                        avail[h[0]] -= av;
                        row[h[1] + "av"] = (long)Math.Round(av);
                        row[h[1] + "bl"] = (long)Math.Round((double)tax[h[0]] - av);
                    }
                    list.Add(row);
                }
            if (list.Count == 0) throw new PortalError(200, "RET13509", "No inward invoice found for the return period " + period);
            return new JObject { ["partial_itc"] = list };
        }

        /// <summary>{EFiledlist:[...]}: the GSTIN's filings, of the period (or the financial year from fyPeriod) when one is given.</summary>
        private JObject FiledList(string gstin, string period, string fyPeriod = null)
        {
            var list = new JArray();
            lock (Sync)
            {
                foreach (var f in Filed.Values.Where(f => f.Gstin == gstin && (String.IsNullOrEmpty(period) || f.Period == period) && (fyPeriod == null || InFinancialYear(f.Period, fyPeriod))).OrderBy(f => f.FiledOn))
                    list.Add(new JObject { ["valid"] = "Y", ["mof"] = "ONLINE", ["dof"] = f.FiledOn.ToString("dd-MM-yyyy"), ["rtntype"] = f.Form, ["ret_prd"] = f.Period, ["arn"] = f.Ack, ["status"] = "Filed" });
            }
            return new JObject { ["EFiledlist"] = list };
        }

        /// <summary>
        /// SUPADDBK: {gstin, rtnprd, rejInvAddBackLiab:{b2ba, cdnr, cdnra}} the supplier's credit notes and
        /// value-reducing amendments its recipients rejected, of the periods up to the one asked.
        /// </summary>
        private JObject AddedBackLiability(string gstin, string period)
        {
            var reply = new JObject();
            DateTime upto = DateTime.ParseExact(period, "MMyyyy", CultureInfo.InvariantCulture);
            foreach (var sec in new[] { "b2ba:b2ba:inv:inum", "cdnr:b2bcn:nt:nt_num", "cdnra:b2bcna:nt:nt_num" }.Select(x => x.Split(':')))
            {
                var rows = new JArray();
                lock (Sync)
                {
                    foreach (var act in ImsActions.Where(a => (string)a.Value["action"] == "R"))
                    {
                        var k = act.Key.Split('|');
                        if (k.Length != 5 || k[1] != sec[1] || k[2] != gstin || DateTime.ParseExact(k[4], "MMyyyy", CultureInfo.InvariantCulture) > upto) continue;
                        if (!Returns.TryGetValue(Key(gstin, "GSTR1", k[4]), out var r1)) continue;
                        var doc = (r1[sec[0]] as JArray ?? new JArray()).Where(r => (string)r["ctin"] == k[0]).SelectMany(r => Docs(r, sec[2])).FirstOrDefault(n => (string)n[sec[3]] == k[3]);
                        var original = sec[0] == "b2ba" ? Returns.Where(r => r.Key.StartsWith(gstin + "|GSTR1|")).SelectMany(r => Docs(r.Value["b2b"], "inv")).FirstOrDefault(i => (string)i["inum"] == (string)doc?["oinum"]) : null;
                        if (doc == null || sec[0] == "b2ba" && (original == null || (double)Amounts(doc)["txval"] >= (double)Amounts(original)["txval"])) continue;
                        var row = new JObject { ["ctin"] = k[0], ["tradenm"] = TradeName(k[0]), ["inv_typ"] = doc["inv_typ"] ?? "R", ["val"] = Num(doc["val"]), ["remarks"] = act.Value["remarks"], ["supPrd"] = k[4], ["form"] = "R1" };
                        foreach (var p in Amounts(doc).Properties()) row[p.Name] = Math.Round((double)p.Value, 2);
                        foreach (var f in new[] { "inum", "idt", "oinum", "oidt", "nt_num", "nt_dt", "ntty", "ont_num", "ont_dt" }) if (doc[f] != null) row[f] = doc[f];
                        rows.Add(row);
                    }
                }
                reply[sec[0]] = rows;
            }
            return new JObject { ["gstin"] = gstin, ["rtnprd"] = period, ["rejInvAddBackLiab"] = NoData(reply, "SUPADDBK", period) };
        }

        /// <summary>Debits the cash (CASH) and ITC (ITC) ledgers held with a GSTR-3B offset's payments.</summary>
        private void DebitLedgers(string gstin, string period, string refNo, Dictionary<string, double[]> cash, Dictionary<string, double> itc)
        {
            string today = DateTime.Today.ToString("dd-MM-yyyy");
            if (Ledgers.TryGetValue(gstin + "|CASH", out var cl) && cl is JObject cashLedger)
            {
                var close = cashLedger["cl_bal"] as JObject ?? (JObject)(cashLedger["cl_bal"] = new JObject());
                var tr = new JObject { ["dpt_dt"] = today, ["desc"] = "Other than reverse charge - GSTR-3B " + period, ["refNo"] = refNo, ["tr_typ"] = "Dr" };
                double total = 0;
                foreach (var head in new[] { "igst", "cgst", "sgst", "cess" })
                {
                    double[] u = cash[head];
                    var bal = close[head] as JObject ?? (JObject)(close[head] = new JObject());
                    tr[head] = new JObject { ["tx"] = u[0], ["intr"] = u[1], ["fee"] = u[2], ["tot"] = u.Sum() };
                    foreach (var f in new[] { "tx", "intr", "fee" }.Select((f, i) => new { f, i })) bal[f.f] = Num(bal[f.f]) - u[f.i];
                    bal["tot"] = Num(bal["tot"]) - u.Sum();
                    tr[head + "bal"] = bal.DeepClone();
                    total += u.Sum();
                }
                close["tot_rng_bal"] = Num(close["tot_rng_bal"]) - total;
                tr["tot_tr_amt"] = total;
                tr["tot_rng_bal"] = close["tot_rng_bal"];
                if (!(cashLedger["tr"] is JArray list)) cashLedger["tr"] = list = new JArray();
                list.Add(tr);
            }
            if (Ledgers.TryGetValue(gstin + "|ITC", out var il) && il["itcLdgDtls"] is JObject itcLedger)
            {
                var close = itcLedger["cl_bal"] as JObject ?? (JObject)(itcLedger["cl_bal"] = new JObject());
                var tr = new JObject { ["dt"] = today, ["desc"] = "Other than reverse charge - GSTR-3B", ["ref_no"] = refNo, ["ret_period"] = period, ["tr_typ"] = "Dr" };
                foreach (var h in new[] { "igst", "cgst", "sgst", "cess" })
                {
                    double used = itc[h + "_bal"];
                    tr[h + "TaxAmt"] = used;
                    close[h + "TaxBal"] = Num(close[h + "TaxBal"]) - used;
                    tr[h + "TaxBal"] = close[h + "TaxBal"];
                }
                tr["tot_tr_amt"] = itc.Values.Sum();
                close["tot_rng_bal"] = Num(close["tot_rng_bal"]) - itc.Values.Sum();
                tr["tot_rng_bal"] = close["tot_rng_bal"];
                if (!(itcLedger["tr"] is JArray list)) itcLedger["tr"] = list = new JArray();
                list.Add(tr);
            }
        }
    }
}
