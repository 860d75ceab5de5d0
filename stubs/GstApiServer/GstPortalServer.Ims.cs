// Stand-in for the GST portal (see GstPortalServer.cs): the recipient's invoice management system
// (IMS, path returns/ims) as the 010 client (IMSAPI) speaks it.
//  - B2B, B2BA, CN, DN, CNA, DNA, ECOM: the recipient's inward documents, the rows of its suppliers'
//    GSTR-1s and GSTR-1As naming it (b2b, b2ba, cdnr, cdnra, as GSTR-2A takes them: CounterpartyRows;
//    the e-commerce operators' ecom b2b rows: EcomRows), of every period held; notes split by their
//    type (C / D). IMPG, IMPGSEZ: the bills of entry held for it (GstPortalServer.Records.cs). Each carries the supplier (stin), the period,
//    the amounts added up over its items, whether the supplier has filed and the action the
//    recipient saved (none until then). An optional stin narrows to one supplier.
//  - GETCNT: per section the documents with no action, accepted, rejected and pending (all_oth for
//    ALL_OTH; imp_gds for IMPG, from the bills of entry).
//  - SAVE: keeps the action (A / R / P) and remarks of each document sent that the recipient has;
//    RESET clears them (bills of entry by referenceId). A document it has not, or a SAVE action not A / R / P, is left out and
//    reported. Both answer a reference whose status (RETSTATUS) is P, or PE with the error report,
//    or ER for a payload not of the GSTIN, with the count processed / in error and the action type.
//  - SUPB2B, SUPB2BA, SUPCDNR, SUPCDNRA (rtnfrm GSTR1 or GSTR1A): the supplier's view, its GSTR-1 /
//    GSTR-1A rows of the period (as saved, cfs "Y" once filed) with each recipient's action on them
//    (imsactn, N for none) and remarks.
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace GstApiServer
{
    public partial class GstPortalServer
    {
        /// <summary>The recipient's saved IMS action per document: GSTIN|section|stin|number|period -> {action, remarks}.</summary>
        private readonly Dictionary<string, JObject> ImsActions = new Dictionary<string, JObject>();

        /// <summary>IMS section (as in invdata) -> GSTR-1 section, its document list, number field and note type.</summary>
        private static readonly Dictionary<string, string[]> ImsSections = new Dictionary<string, string[]>
        {
            ["b2b"] = new[] { "b2b", "inv", "inum", null },
            ["b2ba"] = new[] { "b2ba", "inv", "inum", null },
            ["b2bcn"] = new[] { "cdnr", "nt", "nt_num", "C" },
            ["b2bdn"] = new[] { "cdnr", "nt", "nt_num", "D" },
            ["b2bcna"] = new[] { "cdnra", "nt", "nt_num", "C" },
            ["b2bdna"] = new[] { "cdnra", "nt", "nt_num", "D" },
            ["ecom"] = new[] { "ecom", "inv", "inum", null }
        };

        /// <summary>The IMS section of a list call's action (CN -> b2bcn).</summary>
        private static string ImsSection(string action) => action.StartsWith("B2B") || action.StartsWith("ECOM") || action.StartsWith("IMPG") ? action.ToLower() : "b2b" + action.ToLower();

        /// <summary>The recipient's documents of the IMS section, from its suppliers' GSTR-1s of every period held.</summary>
        private List<JObject> ImsDocuments(string gstin, string section)
        {
            var map = ImsSections[section];
            var docs = new List<JObject>();
            lock (Sync)
            {
                foreach (var fp in Returns.Keys.Select(k => k.Split('|')).Where(k => k[1] == "GSTR1" || k[1] == "GSTR1A" && map[0] != "ecom").Select(k => new { Form = k[1], Period = k[2] }).Distinct().OrderBy(p => p.Period).ThenBy(p => p.Form))
                {
                    string period = fp.Period;
                    JObject rows;
                    try { rows = map[0] == "ecom" ? EcomRows(gstin, period) : CounterpartyRows(gstin, period, map[0], map[1], map[0], fp.Form); }
                    catch (PortalError) { continue; }
                    foreach (var row in rows[map[0]])
                        foreach (var d in row[map[1]].Where(d => map[3] == null || (string)d["ntty"] == map[3]))
                        {
                            var itms = (d["itms"] as JArray ?? new JArray()).Select(i => i["itm_det"] ?? i).ToList();
                            var doc = new JObject { ["stin"] = row["ctin"], ["rtnprd"] = period, ["srcform"] = fp.Form == "GSTR1" ? "R1" : "R1A" };
                            foreach (var f in new[] { "oinum", "oidt", "ont_num", "ont_dt", map[2], map[2] == "inum" ? "idt" : "nt_dt", "inv_typ", "pos" })
                                if (d[f] != null) doc[f] = d[f];
                            doc["val"] = Num(d["val"]);
                            foreach (var amt in new[] { "txval", "iamt", "camt", "samt" }) doc[amt] = Math.Round(itms.Sum(i => Num(i[amt])), 2);
                            doc["cess"] = Math.Round(itms.Sum(i => Num(i["csamt"])), 2);
                            doc["srcfilstatus"] = (string)row["cfs"] == "Y" ? "Filed" : "Not Filed";
                            doc["ispendactblocked"] = "N";
                            doc["hash"] = Hash(d.ToString(Formatting.None));
                            if (ImsActions.TryGetValue(ImsKey(gstin, section, doc), out var act))
                                foreach (var p in act.Properties()) doc[p.Name] = p.Value;
                            docs.Add(doc);
                        }
                }
            }
            return docs;
        }

        private static string ImsKey(string gstin, string section, JToken doc) => gstin + "|" + section + "|" + (string)doc["stin"] + "|" + (string)doc[ImsSections[section][2]] + "|" + (string)doc["rtnprd"];

        /// <summary>{"invdata":{section:[...]}} of the list asked (B2B, CN ...), of one supplier when stin is given.</summary>
        private JObject ImsInvoices(string gstin, string action, string stin)
        {
            string section = ImsSection(action);
            if (section.StartsWith("impg"))
            {
                var boes = ImsBillsOfEntry(gstin, section);
                if (boes.Count == 0) throw new PortalError(200, "RET13509", "No data found for " + action);
                return new JObject { ["rtin"] = gstin, ["boedata"] = new JObject { [section] = new JArray(boes) } };
            }
            var docs = ImsDocuments(gstin, section).Where(d => String.IsNullOrEmpty(stin) || (string)d["stin"] == stin).ToList();
            if (docs.Count == 0) throw new PortalError(200, "RET13509", "No data found for " + action);
            return new JObject { ["rtin"] = gstin, ["invdata"] = new JObject { [section] = new JArray(docs) } };
        }

        /// <summary>Counts by action of the recipient's documents: all_oth (ALL_OTH) or imp_gds (IMPG).</summary>
        private JObject ImsCounts(string gstin, string sectionType)
        {
            var allOth = new JObject { ["ttl_cnt"] = 0 };
            foreach (string section in sectionType == "IMPG" ? new[] { "impg", "impgsez" } : ImsSections.Keys.ToArray())
            {
                var docs = sectionType == "IMPG" ? ImsBillsOfEntry(gstin, section) : ImsDocuments(gstin, section);
                string Act(JObject d) => (string)d["action"] ?? "N";
                allOth[section] = new JObject { ["noaction"] = docs.Count(d => Act(d) == "N"), ["accept"] = docs.Count(d => Act(d) == "A"), ["reject"] = docs.Count(d => Act(d) == "R"), ["pending"] = docs.Count(d => Act(d) == "P") };
                allOth["ttl_cnt"] = (int)allOth["ttl_cnt"] + docs.Count;
            }
            return new JObject { [sectionType == "IMPG" ? "imp_gds" : "all_oth"] = allOth };
        }

        /// <summary>{"gstin", "rtnprd", "gstr1" / "gstr1a":{section:[...]}}: the supplier's GSTR-1 / 1A rows of the period with the recipients' actions.</summary>
        private JObject ImsSupplierView(string gstin, string period, string invType, string returnForm)
        {
            string section = invType.ToLower();
            var map = ImsSections.Values.FirstOrDefault(m => m[0] == section);
            JArray rows = null;
            lock (Sync)
            {
                if (map != null && (returnForm == "GSTR1" || returnForm == "GSTR1A") && Returns.TryGetValue(Key(gstin, returnForm, period), out var saved))
                    rows = (JArray)(saved[section] as JArray)?.DeepClone();
                foreach (var row in rows?.OfType<JObject>() ?? Enumerable.Empty<JObject>())
                {
                    row["cfs"] = Filed.ContainsKey(Key(gstin, returnForm, period)) ? "Y" : "N";
                    foreach (var d in row[map[1]]?.OfType<JObject>() ?? Enumerable.Empty<JObject>())
                    {
                        string imsSection = ImsSections.First(m => m.Value[0] == section && (m.Value[3] == null || m.Value[3] == (string)d["ntty"])).Key;
                        ImsActions.TryGetValue((string)row["ctin"] + "|" + imsSection + "|" + gstin + "|" + (string)d[map[2]] + "|" + period, out var act);
                        d["imsactn"] = (string)act?["action"] ?? "N";
                        if (act?["remarks"]?.Type == JTokenType.String) d["remarks"] = act["remarks"];
                    }
                }
            }
            if (rows == null || rows.Count == 0) throw new PortalError(200, "RET13509", "No data found for " + invType + " of " + returnForm + " for the return period " + period);
            return new JObject { ["gstin"] = gstin, ["rtnprd"] = period, [returnForm.ToLower()] = new JObject { [section] = rows } };
        }

        /// <summary>SAVE keeps, RESET clears the recipient's actions on the documents sent; answers the reference.</summary>
        private JObject ImsSaveOrReset(string gstin, string action, JObject jPayload)
        {
            if ((string)jPayload["rtin"] != gstin)
                return NewReference(gstin, "IMS", "", action, "ER", new JObject { ["error_cd"] = "RET191101", ["error_msg"] = "GSTIN of the payload is missing or invalid" });
            var errors = new JObject();
            int done = 0, failed = 0;
            var actions = new HashSet<string>();
            foreach (var sec in (jPayload["invdata"] as JObject)?.Properties() ?? Enumerable.Empty<JProperty>())
            {
                var held = ImsSections.ContainsKey(sec.Name) ? ImsDocuments(gstin, sec.Name).Select(d => ImsKey(gstin, sec.Name, d)).ToList() : new List<string>();
                foreach (var doc in sec.Value.OfType<JObject>())
                {
                    string act = (string)doc["action"];
                    string key = ImsSections.ContainsKey(sec.Name) ? ImsKey(gstin, sec.Name, doc) : null;
                    string error = key == null || !held.Contains(key) ? "Document not found for the recipient" : action == "SAVE" && !new[] { "A", "R", "P" }.Contains(act) ? "Invalid action " + act : null;
                    if (error != null)
                    {
                        failed++;
                        if (!(errors[sec.Name] is JArray list)) errors[sec.Name] = list = new JArray();
                        list.Add(new JObject { ["stin"] = doc["stin"], ["error_cd"] = "RET191190", ["error_msg"] = error, ["inv"] = new JArray(new JObject { ["inum"] = doc["inum"] ?? doc["nt_num"], ["rtnprd"] = doc["rtnprd"] }) });
                        continue;
                    }
                    lock (Sync)
                    {
                        if (action == "SAVE") ImsActions[key] = new JObject { ["action"] = act, ["remarks"] = doc["remarks"] };
                        else ImsActions.Remove(key);
                    }
                    if (act != null) actions.Add(act);
                    done++;
                }
            }
            foreach (var sec in (jPayload["boedata"] as JObject)?.Properties() ?? Enumerable.Empty<JProperty>())
                foreach (var boe in sec.Value.OfType<JObject>())
                {
                    string act = (string)boe["action"];
                    if (sec.Name.StartsWith("impg") && ImsBillsOfEntry(gstin, sec.Name).Any(b => (string)b["referenceId"] == (string)boe["referenceId"]) && (action == "RESET" || new[] { "A", "R", "P" }.Contains(act)))
                    {
                        lock (Sync)
                        {
                            if (action == "SAVE") ImsActions[gstin + "|" + sec.Name + "|" + (string)boe["referenceId"]] = new JObject { ["action"] = act, ["remarks"] = boe["remarks"] };
                            else ImsActions.Remove(gstin + "|" + sec.Name + "|" + (string)boe["referenceId"]);
                        }
                        if (act != null) actions.Add(act);
                        done++;
                        continue;
                    }
                    failed++;
                    if (!(errors[sec.Name] is JArray list)) errors[sec.Name] = list = new JArray();
                    list.Add(new JObject { ["rtin"] = gstin, ["error_cd"] = "RET191190", ["error_msg"] = "Bill of entry not found for the recipient", ["referenceId"] = new JArray(new JObject { ["referenceId"] = boe["referenceId"], ["rtnprd"] = boe["rtnprd"] }) });
                }
            var reply = NewReference(gstin, "IMS", "", action, failed == 0 ? "P" : "PE", failed == 0 ? null : errors);
            lock (Sync)
            {
                var st = RefStatus[(string)reply["reference_id"]];
                st["proc_cnt"] = done.ToString();
                st["err_cnt"] = failed.ToString();
                if (actions.Count == 1) st["transTypCd"] = actions.Single();
            }
            return reply;
        }
    }
}
