// Stand-in for the GST portal (see GstPortalServer.cs): what only the portal's other systems hold,
// given per GSTIN at start (AddRecords, argument records=GSTIN,file.json), a JSON object of
//   "notices":   [{refId, arn, moduleCd, alertCd, dateOfIssue, dateOfRespond, noticeType,
//                  dueDateOfReply, taxPeriod, maindocs:[document id], suppdocs:[document id]}]
//   "documents": {id: {doc_nam, ct, data (Base64)}}
//   "boe":       [{portcd, benum, bedt, refdt, txval, iamt, csamt, sgstin (SEZ supplier), tdname}]
//   "einvoices": [{irn, rtin (none for B2C), idt, itms:[{hsn_sc, desc, uqc, qty, rt, txval, iamt, camt, samt, csamt}]}]
//  - notices (taxpayerapi/v1.0/notices): NOTCELIST the notices issued on or after the date asked,
//    NOTCEDETAILS one notice with its documents named, typed and hashed (SHA-256) from the documents held.
//  - documents: DOCDOWNLOAD answers a notice's document or one the GSTIN uploaded; DOCSTATUS is P for
//    an uploaded document whose data is Base64 content of its type, else ER with the error.
//  - EINVHSN (einvoice): the HSN summary of the period's e-invoices, B2B (to a recipient) and B2C apart,
//    added up by HSN, unit and rate.
//  - bills of entry: GSTR-2A IMPG / IMPGSEZ (by the month of their reference date) and the IMS
//    IMPG / IMPGSEZ lists and counts (every bill held, with the action the recipient saved).
//  - DSC: REGDSC keeps the certificate sent (cert) for the GSTIN; a DSC filing (and the DSC-signed
//    RCLMOPNBAL) is accepted when its signature verifies against a certificate the GSTIN registered.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using Newtonsoft.Json.Linq;

namespace GstApiServer
{
    public partial class GstPortalServer
    {
        /// <summary>The other systems' records by GSTIN (notices, documents, boe, einvoices).</summary>
        private readonly Dictionary<string, JObject> Records = new Dictionary<string, JObject>();
        /// <summary>Registered DSCs by GSTIN: the certificates.</summary>
        private readonly Dictionary<string, List<X509Certificate2>> Dscs = new Dictionary<string, List<X509Certificate2>>();

        public void AddRecords(string gstin, string json)
        {
            lock (Sync) Records[gstin] = JObject.Parse(json);
        }

        private JArray RecordList(string gstin, string name)
        {
            lock (Sync) return Records.TryGetValue(gstin, out var r) ? (JArray)(r[name] as JArray ?? new JArray()).DeepClone() : new JArray();
        }

        private static DateTime Day(JToken t) => DateTime.ParseExact((string)t, "dd-MM-yyyy", CultureInfo.InvariantCulture);

        private Reply NoticeCall(System.Net.HttpListenerRequest req, Session s, string action)
        {
            var notices = RecordList(s.Gstin, "notices");
            if (action == "NOTCELIST")
            {
                string date = req.QueryString["date"];
                var list = notices.Where(n => String.IsNullOrEmpty(date) || Day(n["dateOfIssue"]) >= ParseDate(date))
                    .Select(n => new JObject { ["refId"] = n["refId"], ["arn"] = n["arn"], ["moduleCd"] = n["moduleCd"], ["alertCd"] = n["alertCd"], ["dateOfIssue"] = n["dateOfIssue"], ["dateOfRespond"] = n["dateOfRespond"] }).ToList();
                if (list.Count == 0) throw new PortalError(200, "NOT9002", "No notices found for the GSTIN");
                return EncryptedOk(s, new JObject { ["notices"] = new JArray(list) });
            }
            if (action != "NOTCEDETAILS") throw new PortalError(400, "NOT9000", "Invalid action " + action);
            var notice = notices.FirstOrDefault(n => (string)n["refId"] == req.QueryString["refId"]);
            if (notice == null) throw new PortalError(200, "NOT9001", "No notice found for the reference id " + req.QueryString["refId"]);
            JArray Docs(string name, string type) => new JArray((notice[name] as JArray ?? new JArray()).Select(id => Document(s.Gstin, (string)id)).Where(d => d != null)
                .Select(d => new JObject { ["dcupdtls"] = new JObject { ["docName"] = d["doc_nam"], ["ct"] = d["ct"], ["ty"] = type, ["id"] = d["id"], ["hash"] = Hash((string)d["data"]) } }));
            return EncryptedOk(s, new JObject
            {
                ["arn"] = notice["arn"], ["dateOfIssue"] = notice["dateOfIssue"], ["noticeType"] = notice["noticeType"], ["dueDateOfReply"] = notice["dueDateOfReply"], ["taxPeriod"] = notice["taxPeriod"],
                ["maindocs"] = Docs("maindocs", "MAIN"), ["suppdocs"] = Docs("suppdocs", "SUPP")
            });
        }

        /// <summary>{id, doc_nam, ct, data}: a document of the GSTIN's records or one it uploaded; null when none.</summary>
        private JObject Document(string gstin, string id)
        {
            lock (Sync)
            {
                if (Records.TryGetValue(gstin, out var r) && r["documents"]?[id ?? ""] is JObject d) return new JObject { ["id"] = id, ["doc_nam"] = d["doc_nam"], ["ct"] = d["ct"], ["data"] = d["data"] };
                if (UploadedDocs.TryGetValue(id ?? "", out var u) && (string)u["gstin"] == gstin)
                    return new JObject { ["id"] = id, ["doc_nam"] = u["doc"]["doc_nam"], ["ct"] = u["doc"]["ct"], ["data"] = u["doc"]["data"] };
            }
            return null;
        }

        /// <summary>P when the uploaded document's data is Base64 content of its type (a PDF begins %PDF), else ER with the error.</summary>
        private static JObject DocumentStatus(JObject doc)
        {
            byte[] data = null;
            try { data = Convert.FromBase64String((string)doc["data"] ?? ""); } catch (FormatException) { }
            string error = data == null || data.Length == 0 ? "Document data is missing or not Base64"
                : ((string)doc["ct"] ?? "").Contains("pdf") && Encoding.ASCII.GetString(data, 0, Math.Min(4, data.Length)) != "%PDF" ? "Document content is not of its type " + doc["ct"] : null;
            return error == null ? new JObject { ["doc_status"] = "P" } : new JObject { ["doc_status"] = "ER", ["error_report"] = new JObject { ["error_cd"] = "DOC9003", ["error_msg"] = error } };
        }

        /// <summary>{hsn:{hsn_b2b, hsn_b2c}} of the e-invoices of the period.</summary>
        private JObject EInvoiceHsn(string gstin, string period)
        {
            var einv = RecordList(gstin, "einvoices").Where(e => Day(e["idt"]).ToString("MMyyyy") == period).ToList();
            if (einv.Count == 0) throw new PortalError(200, "RET13509", "No e-invoices found for the return period " + period);
            JArray Summary(bool b2b) => new JArray(einv.Where(e => String.IsNullOrEmpty((string)e["rtin"]) != b2b).SelectMany(e => e["itms"])
                .GroupBy(i => new { Hsn = (string)i["hsn_sc"], Uqc = (string)i["uqc"], Rt = Num(i["rt"]) })
                .Select((g, n) =>
                {
                    var row = new JObject { ["num"] = n + 1, ["hsn_sc"] = g.Key.Hsn, ["desc"] = g.First()["desc"], ["uqc"] = g.Key.Uqc, ["rt"] = g.Key.Rt };
                    foreach (var f in new[] { "qty", "txval", "iamt", "camt", "samt", "csamt" }) row[f] = Math.Round(g.Sum(i => Num(i[f])), 2);
                    return row;
                }));
            return new JObject { ["hsn"] = new JObject { ["hsn_b2b"] = Summary(true), ["hsn_b2c"] = Summary(false) } };
        }

        /// <summary>The GSTIN's bills of entry, SEZ (from a SEZ supplier) or not, each with its reference id.</summary>
        private List<JObject> BillsOfEntry(string gstin, bool sez)
        {
            var boes = RecordList(gstin, "boe").OfType<JObject>().Where(b => String.IsNullOrEmpty((string)b["sgstin"]) != sez).ToList();
            foreach (var b in boes) b["referenceId"] = (string)b["portcd"] + (string)b["benum"] + Day(b["bedt"]).ToString("ddMMyyyy");
            return boes;
        }

        /// <summary>GSTR-2A IMPG / IMPGSEZ: the bills of entry of the period.</summary>
        private JObject Gstr2AImports(string gstin, string period, bool sez)
        {
            var list = BillsOfEntry(gstin, sez).Where(b => Day(b["refdt"]).ToString("MMyyyy") == period)
                .Select(b => { var r = new JObject(b.Properties().Where(p => p.Name != "referenceId")); r["amd"] = "N"; return r; }).ToList();
            if (list.Count == 0) throw new PortalError(200, "RET13509", "No bill of entry found for the return period " + period);
            return new JObject { [sez ? "impgsez" : "impg"] = new JArray(list) };
        }

        /// <summary>The IMS documents of the bills of entry (impg / impgsez) with the recipient's saved action.</summary>
        private List<JObject> ImsBillsOfEntry(string gstin, string section)
        {
            return BillsOfEntry(gstin, section == "impgsez").Select(b =>
            {
                var d = new JObject { ["referenceId"] = b["referenceId"], ["irefdt"] = b["refdt"], ["portcd"] = b["portcd"], ["boenum"] = b["benum"], ["boedt"] = b["bedt"], ["txval"] = Num(b["txval"]), ["igst"] = Num(b["iamt"]), ["cess"] = Num(b["csamt"]), ["srtinprd"] = Day(b["refdt"]).ToString("MMyyyy"), ["ispendactblocked"] = "N" };
                if (section == "impgsez") d["sgstin"] = b["sgstin"];
                lock (Sync) if (ImsActions.TryGetValue(gstin + "|" + section + "|" + (string)b["referenceId"], out var act)) foreach (var p in act.Properties()) d[p.Name] = p.Value;
                return d;
            }).ToList();
        }

        /// <summary>REGDSC: keeps the DSC certificate sent (cert, Base64 DER) for the GSTIN; answers a reference.</summary>
        private JObject RegisterDsc(string gstin, JObject jPayload)
        {
            X509Certificate2 cert;
            try { cert = new X509Certificate2(Convert.FromBase64String((string)jPayload["cert"] ?? "")); }
            catch (Exception) { return NewReference(gstin, "DSC", "", "REGDSC", "ER", new JObject { ["error_cd"] = "DSC9001", ["error_msg"] = "No valid DSC certificate sent" }); }
            if ((string)jPayload["gstin"] != gstin) return NewReference(gstin, "DSC", "", "REGDSC", "ER", new JObject { ["error_cd"] = "DSC9002", ["error_msg"] = "GSTIN of the payload is invalid" });
            lock (Sync)
            {
                if (!Dscs.TryGetValue(gstin, out var list)) Dscs[gstin] = list = new List<X509Certificate2>();
                list.RemoveAll(c => c.Thumbprint == cert.Thumbprint);
                list.Add(cert);
            }
            return NewReference(gstin, "DSC", "", "REGDSC", "P");
        }

        /// <summary>Whether sign is the SHA-256 RSA signature of data by a DSC the GSTIN registered.</summary>
        private bool DscSignatureValid(string gstin, byte[] data, string sign)
        {
            List<X509Certificate2> certs;
            lock (Sync) certs = Dscs.TryGetValue(gstin, out var list) ? list.ToList() : new List<X509Certificate2>();
            if (certs.Count == 0) throw new PortalError(400, "RET11453", "DSC of the signatory is not registered");
            byte[] sig;
            try { sig = Convert.FromBase64String(sign); }
            catch (FormatException) { return false; }
            return certs.Any(c => ((RSA)c.PublicKey.Key).VerifyData(data, sig, HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1));
        }
    }
}
