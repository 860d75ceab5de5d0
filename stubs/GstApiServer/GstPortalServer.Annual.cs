// Stand-in for the GST portal (see GstPortalServer.cs): the compliance and annual figures it
// computes from the returns it holds.
//  - DRC-01B (returns/v1.0/rtncomp): RTNCOMPLIST lists a reference for each period whose GSTR-3B
//    (filed) declares less tax than the period's GSTR-1 / 1A (as AUTOLIAB totals them), status
//    COMPLT once the reply is filed; RTNCOMP gives the two liabilities, their difference and the
//    reply saved; SAVERTNCOMP keeps the reply (reasons, DRC-03 ARNs less those to delete) of a
//    reference the GSTIN has; the reply is filed as a return (RETFILE, form RTNCOMP).
//  - CALRCDS (GSTR-9): tables 4, 5 from the GSTR-1 / 1A filed for the financial year, 4G (inward
//    supplies on reverse charge), 6A (itc_3b) and 9 (payable and paid) from the GSTR-3Bs filed for it.
//  - CALRCDS (GSTR-9A): tables 6 (turnover and tax by rate) and 7 (inward supplies: B2B, from
//    unregistered suppliers, import of services) from the GSTR-4s filed for the financial year.
//  - FILEDETL8A (GSTR-9): table 8A, the B2B invoices and notes naming the taxpayer in the GSTR-1s its
//    suppliers filed for the year; GEN8AJSN computes it again and answers a token, FILEDETL8A with
//    that token answers what it computed.
//  - RECDS (GSTR-9C): the filed GSTR-9's turnover (5N), taxable turnover (5N less 5M), tax paid
//    (table 9, the payable where the paid is not sent) and ITC availed (7J).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace GstApiServer
{
    public partial class GstPortalServer
    {
        private static readonly string[] TaxHeads = { "iamt", "camt", "samt", "csamt" };

        /// <summary>The tax of a JSON holding iamt / camt / samt / csamt, as igst / cgst / sgst / cess and their total.</summary>
        private static JObject TaxTotal(params JToken[] parts)
        {
            var t = new JObject();
            foreach (var h in new[] { "igst", "cgst", "sgst", "cess" }.Zip(TaxHeads, (a, b) => new[] { a, b }))
                t[h[0]] = Math.Round(parts.Sum(p => Num(p?[h[1]])), 2);
            t["ttl"] = Math.Round(t.Properties().Sum(p => (double)p.Value), 2);
            return t;
        }

        /// <summary>DRC-01B references of the GSTIN: period, GSTR-1 / 1A liability, GSTR-3B liability.</summary>
        private List<JObject> LiabilityGaps(string gstin)
        {
            List<string> periods;
            lock (Sync) periods = Filed.Values.Where(f => f.Gstin == gstin && f.Form == "GSTR3B").Select(f => f.Period).OrderBy(p => p).ToList();
            var gaps = new List<JObject>();
            foreach (var period in periods)
            {
                JToken sup;
                try { sup = AutoLiability(gstin, period).SelectToken("r3bautopop.liabitc.sup_details"); }
                catch (PortalError) { continue; }
                var r1 = TaxTotal(sup.SelectToken("osup_3_1a.subtotal"), sup.SelectToken("osup_3_1b.subtotal"));
                JObject r3b;
                lock (Sync) r3b = (JObject)Returns[Key(gstin, "GSTR3B", period)].DeepClone();
                var r3 = TaxTotal(r3b.SelectToken("sup_details.osup_det"), r3b.SelectToken("sup_details.osup_zero"));
                if ((double)r1["ttl"] - (double)r3["ttl"] < 0.01) continue;
                string refid = "DRC01B" + gstin.Substring(2, 10) + period;
                bool filed;
                lock (Sync) filed = Filed.ContainsKey(Key(gstin, "RTNCOMP", period));
                gaps.Add(new JObject { ["refid"] = refid, ["rtnprd"] = period, ["profile"] = "M", ["status"] = filed ? "COMPLT" : "PENDING", ["r1"] = r1, ["r3b"] = r3 });
            }
            return gaps;
        }

        private JObject ComplianceList(string gstin, System.Collections.Specialized.NameValueCollection q)
        {
            var list = LiabilityGaps(gstin).Where(g => (String.IsNullOrEmpty(q["rtnprd"]) || (string)g["rtnprd"] == q["rtnprd"]) && (String.IsNullOrEmpty(q["status"]) || (string)g["status"] == q["status"]) && (String.IsNullOrEmpty(q["refid"]) || (string)g["refid"] == q["refid"]))
                .Select(g => new JObject { ["profile"] = g["profile"], ["rtnprd"] = g["rtnprd"], ["refid"] = g["refid"], ["status"] = g["status"] }).ToList();
            if (list.Count == 0) throw new PortalError(200, "RET13509", "No DRC-01B reference found");
            return new JObject { ["gstin"] = gstin, ["frmtyp"] = q["frmtyp"] ?? "DRC01B", ["refidlist"] = new JArray(list) };
        }

        private JObject ComplianceSummary(string gstin, string refid)
        {
            var gap = LiabilityGaps(gstin).FirstOrDefault(g => (string)g["refid"] == refid);
            if (gap == null) throw new PortalError(200, "RET13509", "No DRC-01B reference " + refid);
            string period = (string)gap["rtnprd"];
            JObject r1 = (JObject)gap["r1"], r3 = (JObject)gap["r3b"];
            var diff = new JObject(r1.Properties().Select(p => new JProperty(p.Name, Math.Round((double)p.Value - (double)r3[p.Name], 2))));
            var reply = new JObject { ["refid"] = refid, ["gstin"] = gstin, ["rtnprd"] = period, ["status"] = gap["status"], ["profile"] = gap["profile"], ["diff"] = diff };
            var m1 = (JObject)r1.DeepClone(); m1["rtnprd"] = period; m1["rtntyp"] = "GSTR1";
            var m3 = (JObject)r3.DeepClone(); m3["rtnprd"] = period; m3["rtntyp"] = "GSTR3B";
            reply["mismatch"] = new JArray(m1, m3);
            lock (Sync)
            {
                if (Returns.TryGetValue(Key(gstin, "RTNCOMP", period), out var saved))
                {
                    reply["reasons"] = saved["reasons"]?.DeepClone();
                    reply["drc03arn"] = new JArray((saved["drc03arn"] as JArray ?? new JArray()).Select(a => new JObject { ["drc03arn"] = a, ["rtnprd"] = period }));
                }
            }
            return reply;
        }

        /// <summary>Keeps the DRC-01B reply of a reference the GSTIN has; answers a reference.</summary>
        private JObject SaveComplianceReply(string gstin, JObject jPayload)
        {
            string period = (string)jPayload["rtnprd"];
            if ((string)jPayload["gstin"] != gstin || !LiabilityGaps(gstin).Any(g => (string)g["refid"] == (string)jPayload["refid"] && (string)g["rtnprd"] == period))
                return NewReference(gstin, "RTNCOMP", period, "SAVERTNCOMP", "ER", new JObject { ["error_cd"] = "RET191101", ["error_msg"] = "No DRC-01B reference " + jPayload["refid"] + " of the GSTIN for the period" });
            string key = Key(gstin, "RTNCOMP", period);
            RequireNotFiled(key);
            lock (Sync)
            {
                var old = Returns.TryGetValue(key, out var s) ? (s["drc03arn"] as JArray ?? new JArray()).Select(a => (string)a) : Enumerable.Empty<string>();
                var del = (jPayload["deldrc03arn"] as JArray ?? new JArray()).Select(a => (string)a).ToList();
                var arns = old.Concat((jPayload["drc03arn"] as JArray ?? new JArray()).Select(a => (string)a)).Distinct().Where(a => !del.Contains(a));
                Returns[key] = new JObject { ["refid"] = jPayload["refid"], ["reasons"] = jPayload["reasons"] ?? new JArray(), ["drc03arn"] = new JArray(arns) };
            }
            return NewReference(gstin, "RTNCOMP", period, "SAVERTNCOMP", "P");
        }

        /// <summary>The returns of the form the GSTIN filed for the financial year of the period, with their data.</summary>
        private List<JObject> FiledInYear(string gstin, string form, string fyPeriod)
        {
            lock (Sync)
                return Filed.Values.Where(f => f.Gstin == gstin && f.Form == form && InFinancialYear(f.Period, fyPeriod)).Select(f => (JObject)Returns[Key(gstin, form, f.Period)].DeepClone()).ToList();
        }

        /// <summary>GSTR-9 tables 4, 5, 6A and 9 computed from the year's filed GSTR-1 / 1A and GSTR-3B.</summary>
        private JObject Gstr9AutoCalculated(string gstin, string period)
        {
            var r1s = FiledInYear(gstin, "GSTR1", period).Concat(FiledInYear(gstin, "GSTR1A", period)).ToList();
            var r3bs = FiledInYear(gstin, "GSTR3B", period);
            if (r1s.Count + r3bs.Count == 0) throw new PortalError(200, "RET13509", "No GSTR-1 or GSTR-3B filed for the financial year of " + period);
            var t4 = new JObject();
            var t5 = new JObject();
            void Add(JObject table, string row, JToken doc, int sign = 1, bool valueOnly = false)
            {
                var total = (JObject)(table[row] ?? (table[row] = valueOnly ? new JObject { ["txval"] = 0.0 } : Amounts(null)));
                var a = Amounts(doc);
                foreach (var p in total.Properties().ToList()) total[p.Name] = Math.Round((double)p.Value + sign * (double)a[p.Name], 2);
            }
            foreach (var r1 in r1s)
            {
                foreach (var inv in Docs(r1["b2b"], "inv"))
                {
                    string typ = (string)inv["inv_typ"] ?? "R";
                    if ((string)inv["rchrg"] == "Y") Add(t5, "rchrg", inv, 1, true);
                    else if (typ == "SEWOP") Add(t5, "sez", inv, 1, true);
                    else Add(t4, typ == "SEWP" ? "sez" : typ == "DE" ? "deemed" : "b2b", inv);
                }
                foreach (var inv in Docs(r1["b2cl"], "inv").Concat(Docs(r1["b2cs"], null))) Add(t4, "b2c", inv);
                foreach (var row in Docs(r1["exp"], null))
                    foreach (var inv in Docs(row, "inv")) { if ((string)row["exp_typ"] == "WOPAY") Add(t5, "zero_rtd", inv, 1, true); else Add(t4, "exp", inv); }
                foreach (var adv in Docs(r1["at"], null)) Add(t4, "at", adv);
                foreach (var adj in Docs(r1["txpd"], null)) Add(t4, "at", adj, -1);
                foreach (var nt in Docs(r1["cdnr"], "nt").Concat(Docs(r1["cdnur"], null))) Add(t4, (string)nt["ntty"] == "C" ? "cr_nt" : "dr_nt", nt);
                foreach (var nil in Docs(r1["nil"], "inv"))
                {
                    Add(t5, "nil", new JObject { ["txval"] = Num(nil["nil_amt"]) }, 1, true);
                    Add(t5, "exmt", new JObject { ["txval"] = Num(nil["expt_amt"]) }, 1, true);
                    Add(t5, "non_gst", new JObject { ["txval"] = Num(nil["ngsup_amt"]) }, 1, true);
                }
            }
            foreach (var r3 in r3bs) Add(t4, "rchrg", r3.SelectToken("sup_details.isup_rev"));
            foreach (var row in new[] { "b2c", "b2b", "exp", "sez", "deemed", "at", "rchrg" }) Add(t4, "sub_totalAG", t4[row]);
            t4["sub_totalAG1"] = t4["sub_totalAG"].DeepClone();
            Add(t4, "sup_adv", t4["sub_totalAG"]);
            Add(t4, "sup_adv", t4["cr_nt"], -1);
            Add(t4, "sup_adv", t4["dr_nt"]);
            foreach (var row in new[] { "zero_rtd", "sez", "rchrg", "exmt", "nil", "non_gst" }) Add(t5, "sub_totalHK", t5[row], 1, true);
            t5["tover_tax_np"] = t5["sub_totalHK"].DeepClone();
            Add(t5, "total_tover", t4["sup_adv"]);
            Add(t5, "total_tover", t5["sub_totalHK"]);

            var itc = Amounts(null);
            itc.Remove("txval");
            var t9 = new JObject();
            foreach (var h in TaxHeads) t9[h] = new JObject { ["txpyble"] = 0.0, ["txpaid_cash"] = 0.0 };
            foreach (var r3 in r3bs)
            {
                foreach (var h in TaxHeads) itc[h] = Math.Round((double)itc[h] + Num(r3.SelectToken("itc_elg.itc_net")?[h]), 2);
                foreach (var h in TaxHeads)
                    t9[h]["txpyble"] = Math.Round((double)t9[h]["txpyble"] + Num(r3.SelectToken("sup_details.osup_det")?[h]) + Num(r3.SelectToken("sup_details.osup_zero")?[h]) + Num(r3.SelectToken("sup_details.isup_rev")?[h]), 2);
                var cash = r3.SelectToken("tx_pmt.pdcash") as JArray ?? new JArray();
                var pditc = r3.SelectToken("tx_pmt.pditc") ?? new JObject();
                var paid = new Dictionary<string, string[]>
                {
                    ["iamt"] = new[] { "ipd", "tax_paid_itc_iamt:i_pdi", "tax_paid_itc_camt:c_pdi", "tax_paid_itc_samt:s_pdi" },
                    ["camt"] = new[] { "cpd", "tax_paid_itc_iamt:i_pdc", "tax_paid_itc_camt:c_pdc" },
                    ["samt"] = new[] { "spd", "tax_paid_itc_iamt:i_pds", "tax_paid_itc_samt:s_pds" },
                    ["csamt"] = new[] { "cspd", "tax_paid_itc_csamt:cs_pdcs" }
                };
                foreach (var h in paid)
                {
                    t9[h.Key]["txpaid_cash"] = Math.Round((double)t9[h.Key]["txpaid_cash"] + cash.Sum(c => Num(c[h.Value[0]])), 2);
                    foreach (var f in h.Value.Skip(1).Select(v => v.Split(':')))
                        t9[h.Key][f[0]] = Math.Round(Num(t9[h.Key][f[0]]) + Num(pditc[f[1]]), 2);
                }
            }
            foreach (var h in TaxHeads)
                t9[h]["total_tax_paid"] = Math.Round(((JObject)t9[h]).Properties().Where(p => p.Name != "txpyble").Sum(p => (double)p.Value), 2);
            return new JObject { ["gstin"] = gstin, ["fp"] = period, ["table4"] = t4, ["table5"] = t5, ["table6"] = new JObject { ["itc_3b"] = itc }, ["table9"] = t9 };
        }

        /// <summary>GSTR-9A tables 6 (outward supplies by rate) and 7 (inward supplies) from the year's filed GSTR-4s.</summary>
        private JObject Gstr9AAutoCalculated(string gstin, string period)
        {
            var r4s = FiledInYear(gstin, "GSTR4", period);
            if (r4s.Count == 0) throw new PortalError(200, "RET13509", "No GSTR-4 filed for the financial year of " + period);
            var rates = r4s.SelectMany(r => Docs(r["txos"], "itms")).GroupBy(i => Num(i["rt"]))
                .Select(g => new JObject { ["rt"] = g.Key, ["trnovr"] = Math.Round(g.Sum(i => Num(i["trnovr"])), 2), ["camt"] = Math.Round(g.Sum(i => Num(i["camt"])), 2), ["samt"] = Math.Round(g.Sum(i => Num(i["samt"])), 2) }).ToList();
            var tot = new JObject { ["trnovr"] = rates.Sum(r => (double)r["trnovr"]), ["camt"] = rates.Sum(r => (double)r["camt"]), ["samt"] = rates.Sum(r => (double)r["samt"]) };
            var t7 = new JObject();
            foreach (var sec in new[] { "b2b", "b2bur", "imp_s" })
            {
                var sum = Amounts(null);
                foreach (var doc in r4s.SelectMany(r => sec == "imp_s" ? Docs(r[sec], null) : Docs(r[sec], "inv")))
                    foreach (var p in Amounts(doc).Properties()) sum[p.Name] = Math.Round((double)sum[p.Name] + (double)p.Value, 2);
                t7[sec == "imp_s" ? "imps" : sec] = sum;
            }
            t7["tot"] = Amounts(null);
            foreach (var p in ((JObject)t7["tot"]).Properties().ToList()) p.Value = Math.Round(new[] { "b2b", "b2bur", "imps" }.Sum(x => (double)t7[x][p.Name]), 2);
            return new JObject { ["gstin"] = gstin, ["fp"] = period, ["table6"] = new JObject { ["tx_trnovr"] = new JArray(rates), ["tot"] = tot }, ["table7"] = t7 };
        }

        /// <summary>GSTR-9 table 8A: {gstin, fy, b2b:[{stin, rtnPrd, filingdt, documents}], cdn:[...]} from suppliers' filed GSTR-1s.</summary>
        private JObject Gstr9Table8A(string gstin, string period, string fy)
        {
            var b2b = new JArray();
            var cdn = new JArray();
            lock (Sync)
            {
                foreach (var f in Filed.Values.Where(f => f.Form == "GSTR1" && f.Gstin != gstin && InFinancialYear(f.Period, period)).OrderBy(f => f.Gstin).ThenBy(f => f.Period))
                {
                    var r1 = Returns[Key(f.Gstin, f.Form, f.Period)];
                    JObject Doc(JToken d, bool note)
                    {
                        var doc = new JObject();
                        foreach (var p in new[] { note ? "nt_num" : "inum", note ? "nt_dt" : "idt", "ntty", "pos", "rchrg", "inv_typ" }) if (d[p] != null) doc[p] = d[p];
                        doc["val"] = Num(d["val"]);
                        var a = Amounts(d);
                        foreach (var p in a.Properties()) doc[p.Name] = p.Value;
                        doc["iseligible"] = (string)d["rchrg"] == "Y" ? "N" : "Y";
                        doc["itcDtls"] = new JObject { ["igst"] = a["iamt"], ["cgst"] = a["camt"], ["sgst"] = a["samt"], ["cess"] = a["csamt"] };
                        return doc;
                    }
                    var invs = (r1["b2b"] as JArray ?? new JArray()).Where(r => (string)r["ctin"] == gstin).SelectMany(r => Docs(r, "inv")).Select(d => Doc(d, false)).ToList();
                    var nts = (r1["cdnr"] as JArray ?? new JArray()).Where(r => (string)r["ctin"] == gstin).SelectMany(r => Docs(r, "nt")).Select(d => Doc(d, true)).ToList();
                    var head = new JObject { ["stin"] = f.Gstin, ["rtnPrd"] = f.Period, ["filingdt"] = f.FiledOn.ToString("dd-MM-yyyy") };
                    if (invs.Count > 0) { var r = (JObject)head.DeepClone(); r["documents"] = new JArray(invs); b2b.Add(r); }
                    if (nts.Count > 0) { var r = (JObject)head.DeepClone(); r["documents"] = new JArray(nts); cdn.Add(r); }
                }
            }
            if (b2b.Count + cdn.Count == 0) throw new PortalError(200, "RET13509", "No 8A data found for the financial year " + fy);
            return new JObject { ["gstin"] = gstin, ["fy"] = fy, ["b2b"] = b2b, ["cdn"] = cdn };
        }

        /// <summary>GEN8AJSN: computes table 8A and keeps it under a token FILEDETL8A answers.</summary>
        private JObject Generate8A(string gstin, JObject jPayload)
        {
            string fy = (string)jPayload["fy"] ?? "";
            var data = Gstr9Table8A(gstin, "03" + (fy.Length >= 7 ? "20" + fy.Substring(5) : ""), fy);
            string token = Guid.NewGuid().ToString("N").Substring(0, 20);
            lock (Sync) Tokens[token] = new LargeDownload { Gstin = gstin, Data = data, Count = Documents(data["b2b"]).Count() + Documents(data["cdn"]).Count() };
            return new JObject { ["token"] = token, ["est"] = "1" };
        }

        private JObject Gstr9Table8AOf(string gstin, System.Collections.Specialized.NameValueCollection q)
        {
            if (String.IsNullOrEmpty(q["token"])) return Gstr9Table8A(gstin, q["ret_period"], q["fy"]);
            lock (Sync) if (Tokens.TryGetValue(q["token"], out var dl) && dl.Gstin == gstin) return (JObject)dl.Data.DeepClone();
            throw new PortalError(200, "RET11430", "Invalid token " + q["token"]);
        }

        /// <summary>{gstr9_to_gstr9c:{table5, table7, table9, table12, table14}} from the filed GSTR-9 of the period.</summary>
        private JObject Gstr9ForGstr9C(string gstin, string period)
        {
            JObject r9;
            lock (Sync) r9 = Filed.ContainsKey(Key(gstin, "GSTR9", period)) ? (JObject)Returns[Key(gstin, "GSTR9", period)].DeepClone() : null;
            if (r9 == null) throw new PortalError(200, "RET13509", "GSTR-9 not filed for the return period " + period);
            double turnover = Num(r9.SelectToken("table5.total_tover.txval"));
            var t9 = r9["table9"] ?? new JObject();
            var paid = new JObject();
            foreach (var h in new[] { "igst:iamt", "cgst:camt", "sgst:samt", "cess:csamt" }.Select(x => x.Split(':')))
                paid[h[0]] = Math.Round(Num(t9[h[1]]?["total_tax_paid"] ?? t9[h[1]]?["txpyble"]), 2);
            var itc = r9.SelectToken("table7.net_itc_aval") ?? new JObject();
            var itc9 = new JObject { ["igst"] = Num(itc["iamt"]), ["cgst"] = Num(itc["camt"]), ["sgst"] = Num(itc["samt"]), ["cess"] = Num(itc["csamt"]) };
            return new JObject
            {
                ["gstr9_to_gstr9c"] = new JObject
                {
                    ["gstin"] = gstin, ["fp"] = period,
                    ["table5"] = new JObject { ["annul_turn_decl"] = turnover },
                    ["table7"] = new JObject { ["tax_turn_annul"] = Math.Round(turnover - Num(r9.SelectToken("table5.tover_tax_np.txval")), 2) },
                    ["table9"] = new JObject { ["tot_amt_paid"] = paid },
                    ["table12"] = new JObject { ["itc_claimedfrom9"] = itc9 },
                    ["table14"] = new JObject { ["itc_claimedfrom9"] = itc9.DeepClone() }
                }
            };
        }
    }
}
