// Stand-in for the GST portal (see GstPortalServer.cs): the GSTR-3B liability breakup and interest
// recompute, and the GSTR-4 annual downloads the annual screen asks besides TXIOS.
//  - RETLIABBRKUP (GSTR-3B): the breakup of past periods' liability sent is kept with the saved
//    return (liab_breakup), so it comes back with the return (RETSUM); answers a reference.
//  - RECOMPINTR (GSTR-3B): the interest of the period is computed again from the returns held
//    (as SYSINTR answers it) and kept as the saved return's interest (intr_ltfee.intr_details);
//    answers a reference whose status is asked later.
//  - AUTOPOP (GSTR-4 annual): tables 4A / 4B, the supplies the taxpayer received from registered
//    suppliers in the financial year, from the B2B invoices naming it in the GSTR-1s its suppliers
//    filed: by supplier and place of supply, the items by rate; reverse charge (4B, b2br) apart
//    from the others (4A, b2bor).
//  - CMPTDS (GSTR-4 annual): the CMP-08s the taxpayer filed for the year's quarters added up
//    (outward supplies, inward supplies under reverse charge, the tax payable as their sum, the
//    interest) and the TDS its deductors filed in GSTR-7 for the year, by deductor.
//  - RECORDS (GSTR-9, GSTR-9A, CMP-08 whose calls name the path returns/cmp): the saved return whole.
//  - GSTR-1 (TXP / TXPA also GSTR-2, GSTR-4) downloads whose action is not the section's name: HSNSUM (hsn), DOCISS
//    (doc_issue), TXP / TXPA (txpd / txpda), as the GSTR-1A ones.
//  - GSTR-2 downloads named otherwise than their section: IMPS (imp_s), NIL (nil_supplies),
//    TXLI (txi), ITCRVSL (itc_rvsl); GSTR-4 IMPS / IMPSA (imp_s / imp_sa).
//  - GEN2B: the GSTR-2B of the period asked (itcprd) is built again; answers a reference.
//  - GSTR-1A GETCNFDTL: the liability to declare, the totals of the period's saved GSTR-1 and
//    GSTR-1A (as their summaries count them), with the time it was declared; RETLIABCNF keeps that
//    time (the declaration sent) and answers a reference.
//  - VALIDATEHSNSUM (GSTR-1): answers the HSN summary saved for the period, refused when none is.
//  - GSTR-6A B2B: the ISD's inward invoices, from its suppliers' GSTR-1s (as GSTR-2A B2B); the
//    credit / debit notes of GSTR-2A and GSTR-6A (CDN) and GSTR-4A (CDNR), and the amendments
//    (B2BA; CDNA / CDNRA) of the three likewise, from the GSTR-1 sections b2ba, cdnr and cdnra
//    naming the recipient in its suppliers' GSTR-1s, cfs "Y" once the supplier has filed.
//  - GSTR-4A TDS: the TDS naming the taxpayer in the GSTR-7s its deductors filed for the period.
//  - RCLMOPNBAL (ledger): the opening balance of the credit reversal and re-claimed statement,
//    signed by EVC as a filing is, is kept as that statement's balance (RCLMBAL answers it).
//  - GETHSN (GSTR-9): the HSN summaries of the GSTR-1s and GSTR-1As the taxpayer filed for the
//    financial year, month by month per form, and added up by HSN, unit and rate (hsn_summ).
//  - ARNTRACK: the status of the filing whose acknowledgement (ARN) is asked.
//  - documents (taxpayerapi/v1.1/document): DOCUPLOAD keeps the document sent and answers its id;
//    DOCSTATUS and DOCDOWNLOAD: see GstPortalServer.Records.cs.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net;
using Newtonsoft.Json.Linq;

namespace GstApiServer
{
    public partial class GstPortalServer
    {
        /// <summary>Keeps the breakup sent with the saved GSTR-3B of the period.</summary>
        private JObject SaveLiabilityBreakup(string gstin, string form, string period, string key, JObject jPayload)
        {
            RequireNotFiled(key);
            lock (Sync)
            {
                if (!Returns.ContainsKey(key)) throw new PortalError(400, "RET13509", "No data saved for the return period");
                Returns[key]["liab_breakup"] = jPayload["breakup"] ?? new JArray();
            }
            return NewReference(gstin, form, period, "RETLIABBRKUP", "P");
        }

        /// <summary>Computes the interest of the period again; answers the reference of the request.</summary>
        private JObject RecomputeInterest(string gstin, string form, string period)
        {
            if (!DateTime.TryParseExact(period ?? "", "MMyyyy", CultureInfo.InvariantCulture, DateTimeStyles.None, out _))
                throw new PortalError(400, "RET11405", "Invalid return period " + period);
            var interest = SystemInterest(gstin, period)["interest"];
            lock (Sync)
            {
                if (!Returns.TryGetValue(Key(gstin, form, period), out var saved)) throw new PortalError(400, "RET13509", "No data saved for the return period");
                var intr = saved["intr_ltfee"] as JObject ?? (JObject)(saved["intr_ltfee"] = new JObject());
                intr["intr_details"] = interest.DeepClone();
            }
            return NewReference(gstin, form, period, "RECOMPINTR", "P");
        }

        /// <summary>Whether the period (MMyyyy) falls in the financial year (April to March) of fyPeriod.</summary>
        private static bool InFinancialYear(string period, string fyPeriod)
        {
            DateTime p, end = DateTime.ParseExact(fyPeriod, "MMyyyy", CultureInfo.InvariantCulture);
            if (!DateTime.TryParseExact(period ?? "", "MMyyyy", CultureInfo.InvariantCulture, DateTimeStyles.None, out p)) return false;
            var start = new DateTime(end.Month <= 3 ? end.Year - 1 : end.Year, 4, 1);
            return p >= start && p < start.AddYears(1);
        }

        /// <summary>{"b2bor":[...], "b2br":[...]}: the year's B2B invoices to the taxpayer from its suppliers' filed GSTR-1s.</summary>
        private JObject Gstr4AutoPop(string gstin, string period)
        {
            var rows = new JArray();
            lock (Sync)
            {
                foreach (var f in Filed.Values.Where(f => f.Form == "GSTR1" && f.Gstin != gstin && InFinancialYear(f.Period, period)))
                {
                    if (!Returns.TryGetValue(Key(f.Gstin, f.Form, f.Period), out var r1)) continue;
                    foreach (var inv in (r1["b2b"] as JArray ?? new JArray()).Where(b => (string)b["ctin"] == gstin).SelectMany(b => Docs(b, "inv")))
                        rows.Add(new JObject { ["ctin"] = f.Gstin, ["pos"] = inv["pos"], ["rchrg"] = inv["rchrg"], ["inv"] = inv });
                }
            }
            if (rows.Count == 0) throw new PortalError(200, "RET13509", "No data found for AUTOPOP for the return period " + period);
            JArray Table(bool reverse) => new JArray(rows.Where(r => ((string)r["rchrg"] == "Y") == reverse)
                .GroupBy(r => new { Ctin = (string)r["ctin"], Pos = (string)r["pos"] })
                .Select(g => new JObject
                {
                    ["ctin"] = g.Key.Ctin,
                    ["trdnm"] = TradeName(g.Key.Ctin),
                    ["pos"] = g.Key.Pos,
                    ["itms"] = new JArray(g.SelectMany(r => r["inv"]["itms"] as JArray ?? new JArray()).Select(i => i["itm_det"] ?? i)
                        .GroupBy(d => Num(d["rt"]))
                        .Select(d => new JObject
                        {
                            ["rt"] = d.Key,
                            ["txval"] = Math.Round(d.Sum(x => Num(x["txval"])), 2),
                            ["iamt"] = Math.Round(d.Sum(x => Num(x["iamt"])), 2),
                            ["camt"] = Math.Round(d.Sum(x => Num(x["camt"])), 2),
                            ["samt"] = Math.Round(d.Sum(x => Num(x["samt"])), 2),
                            ["csamt"] = Math.Round(d.Sum(x => Num(x["csamt"])), 2)
                        }))
                }));
            return new JObject { ["gstin"] = gstin, ["fp"] = period, ["b2bor"] = Table(false), ["b2br"] = Table(true) };
        }

        /// <summary>{"cmpsmry":{out_sup, in_sup, tax_pay, intr_pay}, "tdstcs":[{ctin, gross_val, camt, samt}]} of the year.</summary>
        private JObject Gstr4CmpTds(string gstin, string period)
        {
            var reply = new JObject { ["gstin"] = gstin, ["fp"] = period };
            lock (Sync)
            {
                var cmp08 = Filed.Values.Where(f => f.Form == "CMP08" && f.Gstin == gstin && InFinancialYear(f.Period, period))
                    .Select(f => Returns[Key(f.Gstin, f.Form, f.Period)]).ToList();
                if (cmp08.Count > 0)
                {
                    JObject Sum(Func<JObject, JToken[]> parts, bool withValue)
                    {
                        var t = new JObject();
                        foreach (var head in (withValue ? new[] { "tax_val" } : new string[0]).Concat(new[] { "iamt", "camt", "samt", "csamt" }))
                            t[head] = Math.Round(cmp08.SelectMany(parts).Sum(p => Num(p?[head])), 2);
                        return t;
                    }
                    Func<JObject, JToken[]> outward = r => new[] { r.SelectToken("table3.out_sup"), r.SelectToken("table3.out_ser"), r.SelectToken("table3.out_ecom") };
                    Func<JObject, JToken[]> inward = r => new[] { r.SelectToken("table3.in_sup") };
                    reply["cmpsmry"] = new JObject
                    {
                        ["out_sup"] = Sum(outward, true),
                        ["in_sup"] = Sum(inward, true),
                        ["tax_pay"] = Sum(r => outward(r).Concat(inward(r)).ToArray(), true),
                        ["intr_pay"] = Sum(r => new[] { r.SelectToken("table4.intr_pay") }, false)
                    };
                }
                var tds = Filed.Values.Where(f => f.Form == "GSTR7" && f.Gstin != gstin && InFinancialYear(f.Period, period))
                    .SelectMany(f => (Returns[Key(f.Gstin, f.Form, f.Period)]["tds"] as JArray ?? new JArray()).Where(t => (string)t["gstin_ded"] == gstin && (string)t["flag"] != "D").Select(t => new { Ctin = f.Gstin, Row = t }))
                    .GroupBy(t => t.Ctin)
                    .Select(g => new JObject
                    {
                        ["ctin"] = g.Key,
                        ["gross_val"] = Math.Round(g.Sum(t => Num(t.Row["amt_ded"])), 2),
                        ["camt"] = Math.Round(g.Sum(t => Num(t.Row["camt"])), 2),
                        ["samt"] = Math.Round(g.Sum(t => Num(t.Row["samt"])), 2)
                    }).ToList();
                if (tds.Count > 0) reply["tdstcs"] = new JArray(tds);
            }
            if (reply["cmpsmry"] == null && reply["tdstcs"] == null)
                throw new PortalError(200, "RET13509", "No CMP-08 or TDS data found for the financial year of " + period);
            return reply;
        }
        /// <summary>GSTR-1A liability declarations: GSTIN|period -> the time declared.</summary>
        private readonly Dictionary<string, string> Declared = new Dictionary<string, string>();

        /// <summary>Builds the GSTR-2B of the period asked again; answers the reference of the request.</summary>
        private JObject Generate2B(string gstin, string form, JObject jPayload)
        {
            string period = (string)jPayload["itcprd"];
            Gstr2BStatement(gstin, period);
            return NewReference(gstin, form, period, "GEN2B", "P");
        }

        /// <summary>{gstin, ret_period, chksum, declared_tmstmp, liab:{gstr1Liab, gstr1aLiab}} of the period.</summary>
        private JObject Gstr1ADeclaration(string gstin, string period)
        {
            var liab = new JObject();
            var all = new JArray();
            lock (Sync)
            {
                foreach (var form in new[] { "GSTR1", "GSTR1A" })
                {
                    if (!Returns.TryGetValue(Key(gstin, form, period), out var saved)) continue;
                    var docs = new JArray(saved.Properties().Where(p => !p.Name.StartsWith("__") && p.Value is JArray).SelectMany(p => (JArray)p.Value).Select(r => r.DeepClone()));
                    var totals = Totals(docs);
                    totals.Remove("ttl_rec");
                    totals["chksum"] = Hash(saved.ToString(Newtonsoft.Json.Formatting.None));
                    liab[form == "GSTR1" ? "gstr1Liab" : "gstr1aLiab"] = totals;
                    all.Add(saved);
                }
                if (liab.Count == 0) throw new PortalError(200, "RET13509", "No GSTR-1 or GSTR-1A data found for the return period " + period);
                var reply = new JObject { ["gstin"] = gstin, ["ret_period"] = period, ["chksum"] = Hash(all.ToString(Newtonsoft.Json.Formatting.None)), ["liab"] = liab };
                if (Declared.TryGetValue(gstin + "|" + period, out var at)) reply["declared_tmstmp"] = at;
                return reply;
            }
        }

        /// <summary>Keeps the time the liability of the period was declared; answers a reference.</summary>
        private JObject DeclareGstr1ALiability(string gstin, string form, string period, string key)
        {
            RequireNotFiled(key);
            lock (Sync) Declared[gstin + "|" + period] = DateTime.Now.ToString("dd-MM-yyyy HH:mm:ss");
            return NewReference(gstin, form, period, "RETLIABCNF", "P");
        }
        /// <summary>
        /// Keeps the declared opening balance (opnbal) as the GSTIN's credit reversal and re-claimed
        /// balance (ledger RCLMBAL, clsbal); signed as a filing (EVC, or a DSC the GSTIN registered).
        /// </summary>
        private Reply SaveReclaimOpeningBalance(HttpListenerRequest req, JObject jBody)
        {
            var s = SessionOf(req.Headers["username"], req.Headers["auth-token"]);
            string gstin = req.QueryString["gstin"] ?? req.Headers["gstin"] ?? s.Gstin;
            if (gstin != s.Gstin) throw new PortalError(403, "LG9001", "GSTIN does not belong to the user");
            string payload = DecryptPayload(s, jBody);
            bool dsc = ((string)jBody["st"] ?? "").ToUpper() != "EVC";
            if (dsc && !DscSignatureValid(gstin, System.Text.Encoding.UTF8.GetBytes(payload), (string)jBody["sign"] ?? ""))
                throw new PortalError(400, "RET11452", "Signature does not match the payload");
            string otp;
            lock (Sync) EvcOtps.TryGetValue(gstin, out otp);
            var sid = ((string)jBody["sid"] ?? "").Split('|');
            if (!dsc && (otp == null || sid.Length != 2 || sid[1] != otp)) throw new PortalError(400, "RET11451", "Invalid EVC OTP");
            if (!dsc) using (var h = new System.Security.Cryptography.HMACSHA256(System.Text.Encoding.UTF8.GetBytes(otp)))
            {
                string encoded = Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(payload));
                if (Convert.ToBase64String(h.ComputeHash(System.Text.Encoding.UTF8.GetBytes(encoded))) != (string)jBody["sign"])
                    throw new PortalError(400, "RET11452", "Signature does not match the payload");
            }
            var j = JObject.Parse(payload);
            lock (Sync)
            {
                EvcOtps.Remove(gstin);
                Ledgers[gstin + "|RCLMBAL"] = new JObject { ["gstin"] = gstin, ["clsbal"] = j["opnbal"] ?? new JObject() };
            }
            return EncryptedOk(s, NewReference(gstin, "LEDGER", "", "RCLMOPNBAL", "P"));
        }
        /// <summary>
        /// {reply:[{ctin: supplier, cfs, docName:[...]}]}: the documents of section r1Section (b2b, b2ba, cdnr,
        /// cdnra) naming the recipient in its suppliers' GSTR-1s of the period.
        /// </summary>
        private JObject CounterpartyRows(string gstin, string period, string r1Section, string docName, string reply, string form = "GSTR1")
        {
            var rows = new JArray();
            lock (Sync)
            {
                foreach (var ret in Returns.Where(r => r.Key.EndsWith("|" + form + "|" + period) && !r.Key.StartsWith(gstin + "|")).OrderBy(r => r.Key))
                {
                    var docs = (ret.Value[r1Section] as JArray ?? new JArray()).Where(r => (string)r["ctin"] == gstin).SelectMany(r => r[docName] as JArray ?? new JArray()).ToList();
                    if (docs.Count > 0)
                        rows.Add(new JObject { ["ctin"] = ret.Key.Split('|')[0], ["cfs"] = Filed.ContainsKey(ret.Key) ? "Y" : "N", [docName] = new JArray(docs.Select(n => n.DeepClone())) });
                }
            }
            if (rows.Count == 0) throw new PortalError(200, "RET13509", "No data found for " + reply.ToUpper() + " for the return period " + period);
            return new JObject { [reply] = rows };
        }

        /// <summary>{tds:[{gstin_ded: deductor, amt_ded, camt, samt}]}: the TDS naming the taxpayer in the GSTR-7s filed for the period.</summary>
        private JObject Gstr4ATds(string gstin, string period)
        {
            var tds = new JArray();
            lock (Sync)
            {
                foreach (var f in Filed.Values.Where(f => f.Form == "GSTR7" && f.Period == period && f.Gstin != gstin).OrderBy(f => f.Gstin))
                    foreach (var t in (Returns[Key(f.Gstin, f.Form, f.Period)]["tds"] as JArray ?? new JArray()).Where(t => (string)t["gstin_ded"] == gstin && (string)t["flag"] != "D"))
                        tds.Add(new JObject { ["gstin_ded"] = f.Gstin, ["amt_ded"] = t["amt_ded"], ["camt"] = t["camt"], ["samt"] = t["samt"] });
            }
            if (tds.Count == 0) throw new PortalError(200, "RET13509", "No data found for TDS for the return period " + period);
            return new JObject { ["tds"] = tds };
        }
        /// <summary>{hsn_summ:[...], hsn:[{form, hsn_monthly_data:[{rtn_prd, hsn_data}]}]} of the financial year.</summary>
        private JObject R1R1AHsn(string gstin, string period)
        {
            var hsn = new JArray();
            var rows = new List<JToken>();
            lock (Sync)
            {
                foreach (var form in new[] { "GSTR1", "GSTR1A" })
                {
                    var monthly = Filed.Values.Where(f => f.Gstin == gstin && f.Form == form && InFinancialYear(f.Period, period))
                        .OrderBy(f => DateTime.ParseExact(f.Period, "MMyyyy", CultureInfo.InvariantCulture))
                        .Select(f => new { f.Period, Data = Returns[Key(gstin, form, f.Period)].SelectToken("hsn.data") as JArray })
                        .Where(m => m.Data != null && m.Data.Count > 0).ToList();
                    if (monthly.Count == 0) continue;
                    hsn.Add(new JObject { ["form"] = form, ["hsn_monthly_data"] = new JArray(monthly.Select(m => new JObject { ["rtn_prd"] = m.Period, ["hsn_data"] = m.Data.DeepClone() })) });
                    rows.AddRange(monthly.SelectMany(m => m.Data));
                }
            }
            if (rows.Count == 0) throw new PortalError(200, "RET13509", "No HSN summary filed in GSTR-1 / GSTR-1A for the financial year of " + period);
            var summ = rows.GroupBy(r => new { Hsn = (string)r["hsn_sc"], Uqc = (string)r["uqc"], Rt = Num(r["rt"]) })
                .Select(g => new JObject
                {
                    ["hsn_sc"] = g.Key.Hsn,
                    ["desc"] = g.Select(r => (string)r["desc"]).FirstOrDefault(d => !String.IsNullOrEmpty(d)),
                    ["uqc"] = g.Key.Uqc,
                    ["qty"] = Math.Round(g.Sum(r => Num(r["qty"])), 2),
                    ["rt"] = g.Key.Rt,
                    ["txval"] = Math.Round(g.Sum(r => Num(r["txval"])), 2),
                    ["iamt"] = Math.Round(g.Sum(r => Num(r["iamt"])), 2),
                    ["camt"] = Math.Round(g.Sum(r => Num(r["camt"])), 2),
                    ["samt"] = Math.Round(g.Sum(r => Num(r["samt"])), 2),
                    ["csamt"] = Math.Round(g.Sum(r => Num(r["csamt"])), 2)
                });
            return new JObject { ["hsn_summ"] = new JArray(summ), ["hsn"] = hsn };
        }

        /// <summary>{ARN_sts:{status}}: the filing of the GSTIN with that acknowledgement number.</summary>
        private JObject TrackArn(string gstin, string ackNo)
        {
            lock (Sync)
            {
                if (Filed.Values.Any(f => f.Gstin == gstin && f.Ack == ackNo)) return new JObject { ["ARN_sts"] = new JObject { ["status"] = "Filed" } };
            }
            throw new PortalError(200, "RET11417", "No record found for the ARN " + ackNo);
        }
        /// <summary>Uploaded documents by id: the GSTIN, form type and the document sent.</summary>
        private readonly Dictionary<string, JObject> UploadedDocs = new Dictionary<string, JObject>();

        private Reply DocumentCall(HttpListenerRequest req, string action, JObject jBody)
        {
            var s = SessionOf(req.Headers["username"], req.Headers["auth-token"]);
            string gstin = req.Headers["gstin"] ?? s.Gstin;
            if (gstin != s.Gstin) throw new PortalError(403, "RET11402", "GSTIN does not belong to the user");
            if (action == "DOCUPLOAD" && req.HttpMethod.ToUpper() == "PUT")
            {
                var doc = JObject.Parse(DecryptPayload(s, jBody));
                string id = "DOC" + DateTime.Now.ToString("ddMMyy") + Guid.NewGuid().ToString("N").Substring(0, 10).ToUpper();
                lock (Sync) UploadedDocs[id] = new JObject { ["gstin"] = gstin, ["form_typ"] = req.Headers["form_typ"], ["doc"] = doc };
                return EncryptedOk(s, new JObject { ["doc_id"] = id });
            }
            if (action == "DOCSTATUS")
            {
                lock (Sync)
                {
                    if (UploadedDocs.TryGetValue(req.QueryString["doc_id"] ?? "", out var d) && (string)d["gstin"] == gstin)
                        return EncryptedOk(s, DocumentStatus((JObject)d["doc"]));
                }
                throw new PortalError(200, "DOC9001", "No document found for the id " + req.QueryString["doc_id"]);
            }
            if (action == "DOCDOWNLOAD")
            {
                var doc = Document(gstin, req.QueryString["doc_id"]);
                if (doc == null) throw new PortalError(200, "DOC9001", "No document found for the id " + req.QueryString["doc_id"]);
                doc.Remove("id");
                return EncryptedOk(s, doc);
            }
            throw new PortalError(400, "DOC9000", "Invalid action " + action);
        }
        /// <summary>The GSTR-2 section a download action names, e.g. IMPS -> IMP_S, TXLI -> TXI.</summary>
        private static string Gstr2Section(string action)
        {
            switch (action)
            {
                case "IMPS": return "IMP_S";
                case "IMPSA": return "IMP_SA";
                case "NIL": return "NIL_SUPPLIES";
                case "TXLI": return "TXI";
                case "ITCRVSL": return "ITC_RVSL";
                default: return action;
            }
        }
    }
}
