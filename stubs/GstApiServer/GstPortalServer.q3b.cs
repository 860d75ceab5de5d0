// Stand-in for the GST portal (see GstPortalServer.cs): the GSTR-3B figures the portal computes
// from what it holds.
//  - AUTOLIAB: the liability of the period from the GSTR-1 (and GSTR-1A) the taxpayer saved for it,
//    by GSTR-1 table (4A, 4B, 5A, 6A, 6B, 6C, 7A, 7B, 8, 9B, 11), with the inter-state supplies to
//    unregistered persons by place of supply, and the ITC from the GSTR-2B built for the taxpayer
//    (4A3 from reverse-charge supplies, which also make 3.1(d); 4A5 from the others less credit notes).
//  - SYSINTR: interest on the GSTR-3B of the month before, when it was filed after its due date
//    (the 20th of the month after its period): 18% a year on the tax it paid in cash, for the days late.
//  - RETSUMPDF: the return's summary (RETSUM) printed on a one-page PDF, sent as Base64 text.
//  - RETGENCERT (GSTR-9C): the certificate wording of Part B1 (statement drawn up by the auditor,
//    isauditor Y) or Part B2 (by another person), filled from the certificate data sent; RETGENHASH
//    answers the SHA-256 (Base64) of the statement sent, the hash the signatory signs.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using Newtonsoft.Json.Linq;

namespace GstApiServer
{
    public partial class GstPortalServer
    {
        /// <summary>{"r3bautopop":{r1fildt, r2bgendt, r3bgendt, liabitc:{sup_details, inter_sup, elgitc}}} of the period.</summary>
        private JObject AutoLiability(string gstin, string period)
        {
            var sup = new JObject();
            var unreg = new JObject();
            string r1fildt = null;
            lock (Sync)
            {
                foreach (var form in new[] { "GSTR1", "GSTR1A" })
                {
                    if (!Returns.TryGetValue(Key(gstin, form, period), out var r1)) continue;
                    if (form == "GSTR1" && Filed.TryGetValue(Key(gstin, form, period), out var f)) r1fildt = f.FiledOn.ToString("dd-MM-yyyy");
                    foreach (var inv in Docs(r1["b2b"], "inv"))
                    {
                        string typ = (string)inv["inv_typ"] ?? "R";
                        if (typ == "SEWP" || typ == "SEWOP") AddTo(sup, "osup_3_1b", "tbl6b", inv, 1);
                        else if (typ == "DE") AddTo(sup, "osup_3_1a", "tbl6c", inv, 1);
                        else if ((string)inv["rchrg"] == "Y") AddTo(sup, "osup_3_1a", "tbl4b", inv, 1, true);
                        else AddTo(sup, "osup_3_1a", "tbl4a", inv, 1);
                    }
                    foreach (var row in (r1["b2cl"] as JArray ?? new JArray()).Where(r => (string)r["flag"] != "D"))
                        foreach (var inv in Docs(new JArray(row), "inv"))
                        {
                            AddTo(sup, "osup_3_1a", "tbl5a", inv, 1);
                            AddByPos(unreg, "tbl5a", (string)row["pos"], inv, 1);
                        }
                    foreach (var row in Docs(r1["b2cs"], null))
                    {
                        bool inter = (string)row["sply_ty"] == "INTER";
                        AddTo(sup, "osup_3_1a", inter ? "tbl7b_1" : "tbl7a_1", row, 1);
                        if (inter) AddByPos(unreg, "tbl7b_1", (string)row["pos"], row, 1);
                    }
                    foreach (var inv in Docs(r1["exp"], "inv")) AddTo(sup, "osup_3_1b", "tbl6a", inv, 1);
                    foreach (var nt in Docs(r1["cdnr"], "nt").Concat(Docs(r1["cdnur"], null)))
                    {
                        bool export = ((string)nt["typ"] ?? "").StartsWith("EXP") || ((string)nt["inv_typ"] ?? "").StartsWith("SEW");
                        AddTo(sup, export ? "osup_3_1b" : "osup_3_1a", "tbl9b", nt, (string)nt["ntty"] == "C" ? -1 : 1);
                    }
                    foreach (var nil in Docs(r1["nil"], "inv"))
                    {
                        AddTo(sup, "osup_3_1c", "tbl8", new JObject { ["txval"] = Num(nil["nil_amt"]) + Num(nil["expt_amt"]) }, 1, true);
                        AddTo(sup, "osup_3_1e", "tbl8", new JObject { ["txval"] = Num(nil["ngsup_amt"]) }, 1, true);
                    }
                    foreach (var adv in Docs(r1["at"], null)) AddTo(sup, "osup_3_1a", (string)adv["sply_ty"] == "INTER" ? "tbl11_i_a_2" : "tbl11_i_a_1", adv, 1);
                    foreach (var adj in Docs(r1["txpd"], null)) AddTo(sup, "osup_3_1a", (string)adj["sply_ty"] == "INTER" ? "tbl11_i_b_2" : "tbl11_i_b_1", adj, -1);
                }
            }
            JObject r2b = null;
            try { r2b = (JObject)Gstr2BStatement(gstin, period)["data"]; }
            catch (PortalError) { }
            if (sup.Count == 0 && r2b == null)
                throw new PortalError(200, "RET13509", "No GSTR-1 or GSTR-2B data found for the return period " + period);

            var elgitc = new JObject();
            if (r2b != null)
            {
                var itcavl = r2b["itcsumm"]["itcavl"];
                JObject nonrev = (JObject)itcavl["nonrevsup"], rev = (JObject)itcavl["revsup"], cn = (JObject)itcavl["othersup"];
                double revTxval = Docs(r2b["docdata"]["b2b"], "inv").Concat(Docs(r2b["docdata"]["cdnr"], "nt")).Where(d => (string)d["rev"] == "Y")
                    .Sum(d => (d["typ"]?.ToString() == "C" ? -1 : 1) * d["items"].Sum(i => Num(i["txval"])));
                sup["isup_3_1d"] = new JObject
                {
                    ["subtotal"] = new JObject { ["txval"] = Math.Round(revTxval, 2), ["iamt"] = rev["igst"], ["camt"] = rev["cgst"], ["samt"] = rev["sgst"], ["csamt"] = rev["cess"] },
                    ["det"] = new JObject { ["itcavl"] = new JObject { ["txval"] = Math.Round(revTxval, 2), ["igst"] = rev["igst"], ["cgst"] = rev["cgst"], ["sgst"] = rev["sgst"], ["cess"] = rev["cess"] } }
                };
                elgitc["itc4a3"] = new JObject { ["subtotal"] = ItcSubtotal(rev, null), ["det"] = new JObject { ["itcavl"] = TaxOnly(rev) } };
                elgitc["itc4a5"] = new JObject { ["subtotal"] = ItcSubtotal(nonrev, cn), ["det"] = new JObject { ["itcavl"] = TaxOnly(nonrev), ["itcavl_cn"] = TaxOnly(cn) } };
            }

            foreach (var section in sup.Properties().Where(p => p.Name.StartsWith("osup")).Select(p => (JObject)p.Value))
            {
                var subtotal = Amounts(null);
                foreach (var table in ((JObject)section["det"]).Properties())
                    foreach (var head in subtotal.Properties().ToList()) subtotal[head.Name] = Math.Round((double)head.Value + Num(table.Value[head.Name]), 2);
                section["subtotal"] = subtotal;
            }
            var liabitc = new JObject { ["gstin"] = gstin, ["ret_period"] = period, ["sup_details"] = sup };
            if (unreg.Count > 0)
            {
                var byPos = unreg.Properties().SelectMany(t => (JArray)t.Value).GroupBy(r => (string)r["pos"]).OrderBy(g => g.Key)
                    .Select(g => new JObject { ["pos"] = g.Key, ["txval"] = Math.Round(g.Sum(r => Num(r["txval"])), 2), ["iamt"] = Math.Round(g.Sum(r => Num(r["iamt"])), 2) });
                liabitc["inter_sup"] = new JObject { ["osup_unreg_3_2"] = new JObject { ["subtotal"] = new JArray(byPos), ["det"] = unreg } };
            }
            if (elgitc.Count > 0) liabitc["elgitc"] = elgitc;
            var auto = new JObject();
            if (r1fildt != null) auto["r1fildt"] = r1fildt;
            if (r2b != null) auto["r2bgendt"] = r2b["gendt"];
            auto["r3bgendt"] = DateTime.Today.ToString("dd-MM-yyyy");
            auto["liabitc"] = liabitc;
            return new JObject { ["r3bautopop"] = auto };
        }

        /// <summary>
        /// Interest of the period: on the GSTR-3B of the month before (filed_period), when filed after
        /// the 20th of the month after it, 18% a year on the tax paid in cash, for the days late.
        /// </summary>
        private JObject SystemInterest(string gstin, string period)
        {
            DateTime month = DateTime.ParseExact(period, "MMyyyy", CultureInfo.InvariantCulture);
            string prev = month.AddMonths(-1).ToString("MMyyyy");
            // The due date here is always the 20th of the month after the prior period, for every
            // taxpayer, unlike the GST portal, which sets a GSTR-3B due date of the 22nd or 24th,
            // depending on the state, for taxpayers filing quarterly under the QRMP scheme.
            DateTime due = month.AddDays(19);
            var cash = Amounts(null);
            var interest = Amounts(null);
            var reply = new JObject { ["gstin"] = gstin, ["ret_period"] = period, ["filed_period"] = prev, ["computedt"] = DateTime.Today.ToString("dd-MM-yyyy") };
            lock (Sync)
            {
                if (Filed.TryGetValue(Key(gstin, "GSTR3B", prev), out var f))
                {
                    reply["filingdt"] = f.FiledOn.ToString("dd-MM-yyyy");
                    foreach (var c in Returns[Key(gstin, "GSTR3B", prev)].SelectToken("tx_pmt.pdcash") as JArray ?? new JArray())
                    {
                        cash["iamt"] = (double)cash["iamt"] + Num(c["ipd"]);
                        cash["camt"] = (double)cash["camt"] + Num(c["cpd"]);
                        cash["samt"] = (double)cash["samt"] + Num(c["spd"]);
                        cash["csamt"] = (double)cash["csamt"] + Num(c["cspd"]);
                    }
                    int daysLate = Math.Max(0, (f.FiledOn.Date - due).Days);
                    foreach (var head in new[] { "iamt", "camt", "samt", "csamt" })
                        interest[head] = Math.Round((double)cash[head] * 0.18 * daysLate / 365, 2);
                }
            }
            reply["pdcash"] = cash;
            reply["interest"] = interest;
            return reply;
        }

        /// <summary>The documents of a section (rows' docName arrays, or the rows themselves when docName is null), deletions left out.</summary>
        private static IEnumerable<JToken> Docs(JToken section, string docName)
        {
            var rows = section is JArray a ? a : section is JObject o ? new JArray(o) : new JArray();
            return rows.SelectMany(r => docName == null ? new[] { r } : (r[docName] as JArray ?? new JArray()).AsEnumerable()).Where(d => (string)d["flag"] != "D");
        }

        /// <summary>txval, iamt, camt, samt, csamt of a document: the sum of its items (itm_det), else its own; zeros for null.</summary>
        private static JObject Amounts(JToken doc)
        {
            var t = new JObject { ["txval"] = 0.0, ["iamt"] = 0.0, ["camt"] = 0.0, ["samt"] = 0.0, ["csamt"] = 0.0 };
            if (doc == null) return t;
            foreach (var itm in doc["itms"] as JArray ?? new JArray(doc))
            {
                var d = itm["itm_det"] ?? itm;
                t["txval"] = (double)t["txval"] + Num(d["txval"] ?? d["ad_amt"]);
                foreach (var head in new[] { "iamt", "camt", "samt", "csamt" }) t[head] = (double)t[head] + Num(d[head]);
            }
            return t;
        }

        /// <summary>Adds a document, times sign, to sup[section].det[table]; valueOnly keeps the taxable value alone.</summary>
        private static void AddTo(JObject sup, string section, string table, JToken doc, int sign, bool valueOnly = false)
        {
            var det = (JObject)((sup[section] ?? (sup[section] = new JObject { ["det"] = new JObject() }))["det"]);
            var total = (JObject)(det[table] ?? (det[table] = valueOnly ? new JObject { ["txval"] = 0.0 } : Amounts(null)));
            var amounts = Amounts(doc);
            foreach (var head in total.Properties().ToList()) total[head.Name] = Math.Round((double)head.Value + sign * (double)amounts[head.Name], 2);
        }

        /// <summary>Adds a document's value and IGST to the row of its place of supply in unreg[table].</summary>
        private static void AddByPos(JObject unreg, string table, string pos, JToken doc, int sign)
        {
            var rows = (JArray)(unreg[table] ?? (unreg[table] = new JArray()));
            var row = rows.FirstOrDefault(r => (string)r["pos"] == pos) ?? new JObject { ["pos"] = pos, ["txval"] = 0.0, ["iamt"] = 0.0 };
            if (row.Parent == null) rows.Add(row);
            var amounts = Amounts(doc);
            row["txval"] = Math.Round((double)row["txval"] + sign * (double)amounts["txval"], 2);
            row["iamt"] = Math.Round((double)row["iamt"] + sign * (double)amounts["iamt"], 2);
        }

        /// <summary>A GSTR-2B tax total (igst, cgst, sgst, cess) less another, as iamt, camt, samt, csamt.</summary>
        private static JObject ItcSubtotal(JObject itc, JObject less)
        {
            return new JObject
            {
                ["iamt"] = Math.Round(Num(itc["igst"]) - Num(less?["igst"]), 2),
                ["camt"] = Math.Round(Num(itc["cgst"]) - Num(less?["cgst"]), 2),
                ["samt"] = Math.Round(Num(itc["sgst"]) - Num(less?["sgst"]), 2),
                ["csamt"] = Math.Round(Num(itc["cess"]) - Num(less?["cess"]), 2)
            };
        }

        private static JObject TaxOnly(JObject itc) => new JObject { ["igst"] = itc["igst"], ["cgst"] = itc["cgst"], ["sgst"] = itc["sgst"], ["cess"] = itc["cess"] };
    
        /// <summary>The summary of the return (as RETSUM answers it) on a one-page PDF.</summary>
        private byte[] SummaryPdf(string gstin, string form, string period)
        {
            var sum = Summary(gstin, form, period);
            var lines = new List<string> { form + " summary", "GSTIN: " + gstin + "    Return period: " + period, "" };
            foreach (var sec in sum["sec_sum"])
                lines.Add(String.Format(CultureInfo.InvariantCulture, "{0}: records {1}, value {2:0.00}, taxable value {3:0.00}, IGST {4:0.00}, CGST {5:0.00}, SGST {6:0.00}, Cess {7:0.00}",
                    sec["sec_nm"], sec["ttl_rec"], (double)sec["ttl_val"], (double)sec["ttl_tax"], (double)sec["ttl_igst"], (double)sec["ttl_cgst"], (double)sec["ttl_sgst"], (double)sec["ttl_cess"]));
            if (!sum["sec_sum"].Any()) lines.Add("No data saved for the return period.");
            var content = new StringBuilder("BT /F1 9 Tf 40 810 Td 14 TL\n");
            foreach (var l in lines) content.Append("(" + l.Replace("\\", "\\\\").Replace("(", "\\(").Replace(")", "\\)") + ") '\n");
            content.Append("ET");
            var objs = new[]
            {
                "<< /Type /Catalog /Pages 2 0 R >>",
                "<< /Type /Pages /Kids [3 0 R] /Count 1 >>",
                "<< /Type /Page /Parent 2 0 R /MediaBox [0 0 595 842] /Resources << /Font << /F1 4 0 R >> >> /Contents 5 0 R >>",
                "<< /Type /Font /Subtype /Type1 /BaseFont /Helvetica >>",
                "<< /Length " + content.Length + " >>\nstream\n" + content + "\nendstream"
            };
            var pdf = new StringBuilder("%PDF-1.4\n");
            var offsets = new List<int>();
            for (int i = 0; i < objs.Length; i++)
            {
                offsets.Add(pdf.Length);
                pdf.Append((i + 1) + " 0 obj\n" + objs[i] + "\nendobj\n");
            }
            int xref = pdf.Length;
            pdf.Append("xref\n0 " + (objs.Length + 1) + "\n0000000000 65535 f \n");
            foreach (var o in offsets) pdf.Append(o.ToString("D10") + " 00000 n \n");
            pdf.Append("trailer\n<< /Size " + (objs.Length + 1) + " /Root 1 0 R >>\nstartxref\n" + xref + "\n%%EOF\n");
            return Encoding.ASCII.GetBytes(pdf.ToString());
        }

        /// <summary>
        /// The GSTR-9C certificate: the data sent (cert_data) with the wording of Part B1 when the
        /// statement is drawn up by the auditor (isauditor Y), else of Part B2, filled from that data.
        /// </summary>
        private static JObject Certificate(JObject request)
        {
            var d = request["cert_data"] as JObject ?? new JObject();
            bool we = ((string)d["pronoun"] ?? "").StartsWith("W", StringComparison.OrdinalIgnoreCase);
            string I = we ? "We" : "I", my = we ? "our" : "my", me = we ? "us" : "me";
            string accounts = String.Format("the {0} for the period beginning from {1} to ending on {2}", (string)d["acc_typ"] ?? "profit and loss account", d["beg_date"], d["end_date"]);
            string cashFlow = String.Format("the cash flow statement for the period beginning from {0} to ending on {1}", d["cash_from_date"], d["cash_to_date"]);
            var signature = new JObject { ["line0"] = "(Signature and stamp/Seal of the Auditor)", ["place"] = d["place"], ["nameOfTheSignatory"] = d["signatory"], ["membershipNo"] = d["mem_no"], ["date"] = d["date"], ["fullAddress"] = Address(d["audit_addr"]) };
            var text = new JObject();
            if ((string)request["isauditor"] == "Y")
            {
                var b1 = d["cert_textpartb1"] as JObject ?? new JObject();
                bool have = (string)b1["ishave"] == "Y", agree = (string)b1["isagree"] == "Y", allInfo = (string)b1["info_stat"] == "Y";
                text["cert_text_partb1"] = new JObject
                {
                    ["section1"] = new JObject
                    {
                        ["line0"] = I + " have examined the-",
                        ["line1"] = "(a) balance sheet as on " + d["bal_sheet_date"],
                        ["line2"] = "(b) " + accounts + ", and",
                        ["line3"] = "(c) " + cashFlow + ", attached herewith, of M/s " + d["taxpayer_name"] + ", " + Address(d["addr"]) + ", (" + b1["gstin"] + ")."
                    },
                    ["section2"] = new JObject
                    {
                        ["line0"] = "Based on " + my + " audit " + (we ? "we" : "I") + " report that the said registered person-",
                        ["line1"] = (have ? "has maintained" : "has not maintained") + " the books of accounts, records and documents as required by the IGST/CGST/SGST/UTGST Act, 2017 and the rules/notifications made thereunder."
                    },
                    ["section3"] = new JObject
                    {
                        ["sec_3a"] = new JObject { ["line0"] = I + " report the following observations / comments / discrepancies / inconsistencies, if any:" },
                        ["sec_3b"] = new JObject
                        {
                            ["line0"] = I + " further report that,-",
                            ["line1"] = "(A) " + (allInfo ? I + " have obtained all the information and explanations which, to the best of " + my + " knowledge and belief, were necessary for the purpose of the audit."
                                : "Information and explanations which, to the best of " + my + " knowledge and belief, were necessary for the purpose of the audit were not provided / partially provided to " + me + "."),
                            ["line2"] = "(B) In " + my + " opinion, proper books of account " + (have ? "have" : "have not") + " been kept by the registered person so far as appears from " + my + " examination of the books.",
                            ["line3"] = "(C) " + I + " certify that the balance sheet, the " + ((string)d["acc_typ"] ?? "profit and loss account") + " and the cash flow statement are " + (agree ? "in agreement" : "not in agreement")
                                + " with the books of account maintained at the principal place of business at " + Address(b1["principal_addr"]) + (b1["add_addr"] != null ? " and additional place of business at " + Address(b1["add_addr"]) : "") + "."
                        }
                    },
                    ["section4"] = new JObject { ["line0"] = "The documents required to be furnished under section 35 (5) of the CGST Act and Rule 80(3) of the CGST Rules are annexed herewith in the Form No. GSTR-9C." },
                    ["section5"] = new JObject { ["line0"] = "In " + my + " opinion and to the best of " + my + " information and according to explanations given to " + me + ", the particulars given in the said Form No. GSTR-9C are true and correct subject to the following observations/qualifications, if any:" },
                    ["signature"] = signature,
                    ["qualifications"] = b1["qualifications"] ?? new JArray()
                };
            }
            else
            {
                var b2 = d["cert_textpartb2"] as JObject ?? new JObject();
                text["cert_text_partb2"] = new JObject
                {
                    ["section1"] = new JObject
                    {
                        ["line0"] = I + " report that the audit of M/s " + d["taxpayer_name"] + ", " + Address(d["addr"]) + " was conducted by M/s " + b2.SelectToken("conducted_by.name") + ", " + Address(b2.SelectToken("conducted_by.addr"))
                            + " (membership no. " + b2["member_no"] + ") under " + b2["audit_typ"] + ", and " + (we ? "we" : "I") + " annex hereto a copy of their audit report dated " + b2["audit_date"] + " along with a copy of each of:-",
                        ["line1"] = "(a) balance sheet as on " + d["bal_sheet_date"],
                        ["line2"] = "(b) " + accounts,
                        ["line3"] = "(c) " + cashFlow,
                        ["line4"] = "(d) documents declared by the said Act to be part of, or annexed to, the " + ((string)d["acc_typ"] ?? "profit and loss account") + " and balance sheet."
                    },
                    ["section2"] = new JObject
                    {
                        ["line0"] = "The documents required to be furnished under section 35 (5) of the CGST Act and Rule 80(3) of the CGST Rules are annexed herewith in the Form No. GSTR-9C.",
                        ["line1"] = ""
                    },
                    ["section3"] = new JObject { ["line0"] = "In " + my + " opinion and to the best of " + my + " information and according to examination of books of account including other relevant documents and explanations given to " + me + ", the particulars given in the said Form No. GSTR-9C are true and correct subject to the following observations/qualifications, if any:" },
                    ["section4"] = new JObject { ["line0"] = "" },
                    ["signature"] = signature,
                    ["qualifications"] = b2["qualifications"] ?? new JArray()
                };
            }
            return new JObject { ["cert_data"] = d, ["cert_text"] = text };
        }

        /// <summary>An address of the certificate data on one line.</summary>
        private static string Address(JToken a)
        {
            if (a == null || a.Type != JTokenType.Object) return "";
            var parts = new[] { "bno", "fno", "building", "road", "city", "district", "state" }.Select(p => (string)a[p]).Where(p => !String.IsNullOrWhiteSpace(p)).ToList();
            if (Num(a["pin_code"]) > 0) parts.Add(((int)Num(a["pin_code"])).ToString());
            return String.Join(", ", parts);
        }
    }
}
