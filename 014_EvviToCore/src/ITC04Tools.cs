/*
 * Converts ITC-04 data between the in-memory Itc04 model and its Itc04Json upload shape, in both
 * directions. Each Assign method filters out rows flagged "U", groups the remaining flat rows by a
 * set of key fields, and writes one JSON header per distinct group with that group's rows as
 * items. Each Extract method does the reverse, copying every header's fields onto each of its
 * items so the model again holds flat rows that the Assign methods can regroup. Both kinds return
 * a count of headers, not of rows, and a final method copies the summary's counts and checksums
 * onto a summary object.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using EvviTo.JsonModels;

namespace EvviTo.Core
{
    public static class ITC04Tools
    {
        /// <summary>
        /// Returns the number of m2jw headers written. When the source collection is null or empty,
        /// jITC04.m2jw is left untouched and 0 is returned.
        /// </summary>
        public static int AssignMaufacturetoJobworkerJson(Itc04 itc04, Itc04Json jITC04)
        {
            int retVal = 0;
            // A null collection makes the comparison null > 0, which is false, so a missing list
            // is handled the same as an empty one.
            if (itc04.MandufacturetoJobWorker?.Count > 0)
            {
                // A fresh list replaces any earlier one, so calling this twice rebuilds the
                // section rather than appending duplicates.
                jITC04.m2jw = new List<Itc04Json.M2JW>();
                // Distinct on an anonymous type compares all five properties by value. For
                // example, three rows where two share CTIN, flag, state, challan number and date
                // and the third has another challan number give two headers. The first holds two
                // items, the second one, and the method returns 2.
                var challanRec = itc04.MandufacturetoJobWorker.Where(x => x.ctlUploadFlag != "U")
                    .Select(x => new { x.CTIN, x.ActionFlag, x.JobWorkerStateCode, x.ChallanNum, x.ChallanDate }).Distinct();
                foreach (var m2jw in challanRec)
                {
                    Itc04Json.M2JW j2m = new Itc04Json.M2JW();
                    j2m.flag = m2jw?.ActionFlag ?? "";
                    j2m.ctin = m2jw?.CTIN ?? "";
                    j2m.jw_stcd = m2jw?.JobWorkerStateCode ?? "";
                    // When no state code is given, the first two characters of the CTIN are used
                    // in its place.
                    if (string.IsNullOrEmpty(j2m.jw_stcd) && !string.IsNullOrEmpty(j2m.ctin))
                        j2m.jw_stcd = j2m.ctin.Substring(0, 2);
                    // The date is turned into text and parsed back. If parsing fails the field
                    // becomes an empty string. Otherwise day 5 of month 3 is written as 05-03
                    // followed by the four-digit year.
                    if (m2jw?.ChallanDate != null)
                        j2m.chdt = DateTime.TryParse(m2jw?.ChallanDate.ToString(), out var chdt) ? chdt.ToString("dd-MM-yyyy") : "";
                    j2m.chnum = m2jw?.ChallanNum?.ToString()?.Trim() ?? "";
                    j2m.itms = new List<Itc04Json.M2JW.Itm>();
                    // The item filter repeats the exclusion of "U" rows and matches all five
                    // grouping keys, so each source row lands under exactly one header. The source
                    // list is rescanned for every header.
                    foreach (var m2j in itc04.MandufacturetoJobWorker.Where(x => x.ctlUploadFlag != "U" && x.CTIN == m2jw.CTIN && x.ActionFlag == m2jw.ActionFlag 
                        && x.JobWorkerStateCode == m2jw.JobWorkerStateCode && x.ChallanNum == m2jw.ChallanNum && x.ChallanDate == m2jw.ChallanDate))
                    {
                        Itc04Json.M2JW.Itm m2jItem = new Itc04Json.M2JW.Itm();
                        m2jItem.goods_ty = m2j?.GoodsType?.ToString()?.Trim() ?? "";
                        m2jItem.desc = m2j?.DescriptionOfGoods?.ToString()?.Trim() ?? "";
                        m2jItem.uqc = m2j?.UnitofMeasure?.ToString()?.Trim() ?? "";
                        // Missing numeric values are written as 0, and missing text is written as
                        // an empty string, so the JSON never carries nulls for these fields.
                        m2jItem.qty = m2j?.Quantity ?? 0;
                        m2jItem.txval = m2j?.TaxableValue ?? 0;
                        m2jItem.tx_c = m2j?.CGSTTaxRate ?? 0;
                        m2jItem.tx_s = m2j?.SGSTTaxRate ?? 0;
                        m2jItem.tx_i = m2j?.IGSTTaxRate ?? 0;
                        m2jItem.tx_cs = m2j?.CessTax ?? 0;
                        j2m.itms.Add(m2jItem);
                    }
                    jITC04.m2jw.Add(j2m);
                    // One is added per header, not per item.
                    retVal += 1;
                }

            }
            return retVal;
        }

        /// <summary>
        /// Builds one jw2m entry for each distinct group. The grouping also uses
        /// JobWorkerChallanNum and JobWorkerChallanDate, and the item filter below matches the same
        /// keys. So when one original challan has several job-worker challans, each of those
        /// entries carries only the rows of its own job-worker challan, and the entries do not
        /// duplicate one another.
        /// </summary>
        public static int AssignJobworkertoManufactureJson(Itc04 itc04, Itc04Json jITC04)
        {
            // Returns the number of jw2m headers built, or 0 when the source collection is null or
            // empty, in which case jITC04.jw2m is not replaced.
            int retVal = 0;
            if (itc04.JobWorkertoManufacture?.Count > 0)
            {
                jITC04.jw2m = new List<Itc04Json.J2M>();
                var challanRec = itc04.JobWorkertoManufacture.Where(x => x.ctlUploadFlag != "U")
                    .Select(x => new {  x.CTIN, x.ActionFlag, x.StateCode, x.OriginalChallanNum , x.OriginalChallanDate , x.JobWorkerChallanNum, x.JobWorkerChallanDate }).Distinct();
                foreach (var j2m in challanRec)
                {
                    Itc04Json.J2M jti2m = new Itc04Json.J2M();
                    jti2m.flag = j2m?.ActionFlag ?? "";
                    jti2m.ctin = j2m?.CTIN ?? "";
                    // The state code is taken as given. Unlike the other sections, it is not
                    // filled in from the CTIN when empty.
                    jti2m.jw_stcd = j2m?.StateCode ?? "";
                    // Only the original challan's number and date are placed on the header. The
                    // job-worker challan keys that also split the groups are written per item.
                    if (j2m.OriginalChallanDate != null)
                        jti2m.o_chdt = DateTime.TryParse(j2m.OriginalChallanDate.ToString(), out var o_chdt) ? o_chdt.ToString("dd-MM-yyyy") : "";
                    jti2m.o_chnum = j2m?.OriginalChallanNum?.ToString()?.Trim() ?? "";
                    jti2m.itms = new List<Itc04Json.J2M.Itm>();
                    foreach (var j2m1 in itc04.JobWorkertoManufacture.Where(x => x.ctlUploadFlag != "U" && x.CTIN == j2m.CTIN && x.ActionFlag == j2m.ActionFlag
                        && x.StateCode == j2m.StateCode && x.OriginalChallanNum == j2m.OriginalChallanNum && x.OriginalChallanDate == j2m.OriginalChallanDate
                        && x.JobWorkerChallanNum == j2m.JobWorkerChallanNum && x.JobWorkerChallanDate == j2m.JobWorkerChallanDate))
                    {
                        Itc04Json.J2M.Itm jti2mItem = new Itc04Json.J2M.Itm();
                        // Each item carries its own job-worker challan, second job-worker and
                        // invoice details, read from the matching row rather than from the group
                        // key.
                        jti2mItem.action = j2m1?.NatureofTransaction ?? "";
                        jti2mItem.jw2_chnum = j2m1?.JobWorkerChallanNum ?? "";
                        // The date is written only when the row and its date are present, and it
                        // becomes empty when the text form of the value cannot be parsed back.
                        if (j2m1 != null && j2m1.JobWorkerChallanDate != null)
                            jti2mItem.jw2_chdt = DateTime.TryParse(j2m1?.JobWorkerChallanDate.ToString(), out var jw2_chdt) ? jw2_chdt.ToString("dd-MM-yyyy") : "";
                        jti2mItem.jw2_stcd = j2m1?.JobWorkerStateCode ?? "";
                        jti2mItem.jw2_ctin = j2m1?.JobWorkerCTIN ?? "";
                        if (j2m1 != null && j2m1.InvoiceDate != null)
                            jti2mItem.idt = DateTime.TryParse(j2m1?.InvoiceDate.ToString(), out var idt) ? idt.ToString("dd-MM-yyyy") : "";
                        jti2mItem.inum = j2m1?.InvoiceNum?.ToString()?.Trim() ?? "";
                        jti2mItem.desc = j2m1?.GoodsDescription?.ToString()?.Trim() ?? "";
                        jti2mItem.uqc = j2m1?.UnitofMeasure?.ToString()?.Trim() ?? "";
                        jti2mItem.qty = j2m1?.Quantity ?? 0;
                        jti2mItem.txval = j2m1?.TaxableValue ?? 0;
                        jti2m.itms.Add(jti2mItem);
                    }

                    jITC04.jw2m.Add(jti2m);
                    retVal += 1;
                }

            }
            return retVal;
        }

        /// <summary>
        /// Builds table 5A entries. The header holds only CTIN, state and flag. Like the
        /// grouping it mirrors, the item filter below also excludes rows flagged "U".
        /// </summary>
        public static int AssignJobworkertoManufactureTable5AJson(Itc04 itc04, Itc04Json jITC04)
        {
            // Returns the number of table5A headers built, or 0 without touching jITC04.table5A
            // when there are no rows.
            int retVal = 0;
            if (itc04.JobWorkertoManufacture_Table5A?.Count > 0)
            {
                jITC04.table5A = new List<Itc04Json.Table5A5B>();
                // The grouping keys include both challans, yet the header keeps only CTIN, state
                // and flag. So two groups that differ only by challan produce two headers with the
                // same CTIN, state and flag, each listing only its own challan's rows.
                var challanRec = itc04.JobWorkertoManufacture_Table5A.Where(x => x.ctlUploadFlag != "U")
                    .Select(x => new { x.CTIN, x.ActionFlag, x.StateCode, x.OriginalChallanNum, x.OriginalChallanDate, x.JobWorkerChallanNum, x.JobWorkerChallanDate }).Distinct();
                foreach (var j2m in challanRec)
                {
                    Itc04Json.Table5A5B jti2m = new Itc04Json.Table5A5B();
                    jti2m.ctin = j2m?.CTIN ?? "";
                    jti2m.jw_stcd = j2m?.StateCode ?? "";
                    // As in the m2jw section, an empty state code is filled from the first two
                    // characters of the CTIN.
                    if (string.IsNullOrEmpty(jti2m.jw_stcd) && !string.IsNullOrEmpty(jti2m.ctin))
                        jti2m.jw_stcd = jti2m.ctin.Substring(0, 2);
                    jti2m.flag = j2m?.ActionFlag ?? "";
                    jti2m.items = new List<Itc04Json.Table5A5B.Itm>();
                    foreach (var m2j in itc04.JobWorkertoManufacture_Table5A.Where(x => x.ctlUploadFlag != "U" && x.CTIN == j2m.CTIN && x.ActionFlag == j2m.ActionFlag
                        && x.StateCode == j2m.StateCode && x.OriginalChallanNum == j2m.OriginalChallanNum && x.OriginalChallanDate == j2m.OriginalChallanDate
                        && x.JobWorkerChallanNum == j2m.JobWorkerChallanNum && x.JobWorkerChallanDate == j2m.JobWorkerChallanDate))
                    {
                        Itc04Json.Table5A5B.Itm m2jItem = new Itc04Json.Table5A5B.Itm();
                        m2jItem.o_chnum = m2j?.OriginalChallanNum?.ToString()?.Trim() ?? "";
                        // Original and job-worker challan details sit on each item, because the
                        // header has no challan fields.
                        if (m2j.OriginalChallanDate != null)
                            m2jItem.o_chdt = DateTime.TryParse(m2j.OriginalChallanDate.ToString(), out DateTime ochdt) ? ochdt.ToString("dd-MM-yyyy") : "";
                        m2jItem.jw2_chnum = m2j?.JobWorkerChallanNum ?? "";
                        if (m2j != null && m2j.JobWorkerChallanDate != null)
                            m2jItem.jw2_chdt = DateTime.TryParse(m2j.JobWorkerChallanDate.ToString(), out DateTime jw2chdt) ? jw2chdt.ToString("dd-MM-yyyy") : "";
                        m2jItem.nat_jw = m2j?.NatureOfJobDone?.ToString()?.Trim() ?? "";
                        m2jItem.desc = m2j?.GoodsDescription?.ToString()?.Trim() ?? "";
                        m2jItem.uqc = m2j?.UnitofMeasure?.ToString()?.Trim() ?? "";
                        m2jItem.qty = m2j?.Quantity ?? 0;
                        // Lost quantity defaults to 0 and its unit to an empty string when
                        // missing.
                        m2jItem.lwqty = m2j?.QuantityOfGoodsLost ?? 0;
                        m2jItem.lwuqc = m2j?.UnitofMeasureGoodsLost?.ToString()?.Trim() ?? "";
                        jti2m.items.Add(m2jItem);
                    }
                    jITC04.table5A.Add(jti2m);
                    retVal += 1;
                }

            }
            return retVal;
        }

        /// <summary>
        /// Builds table 5B entries the same way table 5A is built: rows flagged "U" are excluded,
        /// rows are grouped by CTIN, flag, state and both challans, and each group is written under
        /// a header of CTIN, state and flag only. Returns the number of headers built, or 0 without
        /// touching jITC04.table5B when there are no rows.
        /// </summary>
        public static int AssignJobworkertoManufactureTable5BJson(Itc04 itc04, Itc04Json jITC04)
        {
            int retVal = 0;
            if (itc04.JobWorkertoManufacture_Table5B?.Count > 0)
            {
                jITC04.table5B = new List<Itc04Json.Table5A5B>();
                // Groups that differ only in challan keys become separate headers with identical
                // CTIN, state and flag.
                var challanRec = itc04.JobWorkertoManufacture_Table5B.Where(x => x.ctlUploadFlag != "U")
                    .Select(x => new { x.CTIN, x.ActionFlag, x.StateCode, x.OriginalChallanNum, x.OriginalChallanDate, x.JobWorkerChallanNum, x.JobWorkerChallanDate }).Distinct();
                foreach (var j2m in challanRec)
                {
                    Itc04Json.Table5A5B jti2m = new Itc04Json.Table5A5B();
                    jti2m.ctin = j2m?.CTIN ?? "";
                    jti2m.jw_stcd = j2m?.StateCode ?? "";
                    if (string.IsNullOrEmpty(jti2m.jw_stcd) && !string.IsNullOrEmpty(jti2m.ctin))
                        jti2m.jw_stcd = jti2m.ctin.Substring(0, 2);
                    jti2m.flag = j2m?.ActionFlag ?? "";
                    jti2m.items = new List<Itc04Json.Table5A5B.Itm>();
                    // The filter matches all seven grouping keys, so no row appears under two
                    // headers.
                    foreach (var m2j in itc04.JobWorkertoManufacture_Table5B.Where(x => x.ctlUploadFlag != "U" && x.CTIN == j2m.CTIN && x.ActionFlag == j2m.ActionFlag
                        && x.StateCode == j2m.StateCode && x.OriginalChallanNum == j2m.OriginalChallanNum && x.OriginalChallanDate == j2m.OriginalChallanDate
                        && x.JobWorkerChallanNum == j2m.JobWorkerChallanNum && x.JobWorkerChallanDate == j2m.JobWorkerChallanDate))
                    {
                        Itc04Json.Table5A5B.Itm m2jItem = new Itc04Json.Table5A5B.Itm();
                        // Each item holds its own original and job-worker challan numbers and
                        // dates. The dates are converted to text and parsed back; they are empty
                        // when that parse fails.
                        m2jItem.o_chnum = m2j?.OriginalChallanNum?.ToString()?.Trim() ?? "";
                        if (m2j.OriginalChallanDate != null)
                            m2jItem.o_chdt = DateTime.TryParse(m2j.OriginalChallanDate.ToString(), out DateTime ochdt) ? ochdt.ToString("dd-MM-yyyy") : "";
                        m2jItem.jw2_chnum = m2j?.JobWorkerChallanNum ?? "";
                        if (m2j != null && m2j.JobWorkerChallanDate != null)
                            m2jItem.jw2_chdt = DateTime.TryParse(m2j.JobWorkerChallanDate.ToString(), out DateTime jw2chdt) ? jw2chdt.ToString("dd-MM-yyyy") : "";
                        m2jItem.nat_jw = m2j?.NatureOfJobDone?.ToString()?.Trim() ?? "";
                        m2jItem.desc = m2j?.GoodsDescription?.ToString()?.Trim() ?? "";
                        m2jItem.uqc = m2j?.UnitofMeasure?.ToString()?.Trim() ?? "";
                        m2jItem.qty = m2j?.Quantity ?? 0;
                        m2jItem.lwqty = m2j?.QuantityOfGoodsLost ?? 0;
                        m2jItem.lwuqc = m2j?.UnitofMeasureGoodsLost?.ToString()?.Trim() ?? "";
                        jti2m.items.Add(m2jItem);
                    }
                    jITC04.table5B.Add(jti2m);
                    retVal += 1;
                }

            }
            return retVal;
        }

        /// <summary>
        /// The table 5C header is keyed only by CTIN, flag and state. Every matching row becomes an
        /// item whatever its challan or invoice. The item filter excludes rows flagged "U".
        /// </summary>
        public static int AssignJobworkertoManufactureTable5CJson(Itc04 itc04, Itc04Json jITC04)
        {
            // Returns the number of table5C headers built, or 0 without touching jITC04.table5C
            // when there are no rows.
            int retVal = 0;
            if (itc04.JobWorkertoManufacture_Table5C?.Count > 0)
            {
                jITC04.table5C = new List<Itc04Json.Table5C>();
                var challanRec = itc04.JobWorkertoManufacture_Table5C.Where(x => x.ctlUploadFlag != "U")
                    .Select(x => new { x.CTIN, x.ActionFlag, x.StateCode }).Distinct();
                foreach (var j2m in challanRec)
                {
                    Itc04Json.Table5C jti2m = new Itc04Json.Table5C();
                    jti2m.ctin = j2m?.CTIN ?? "";
                    jti2m.jw_stcd = j2m?.StateCode ?? "";
                    // An empty state code is filled from the first two characters of the CTIN.
                    if (string.IsNullOrEmpty(jti2m.jw_stcd) && !string.IsNullOrEmpty(jti2m.ctin))
                        jti2m.jw_stcd = jti2m.ctin.Substring(0, 2);
                    jti2m.flag = j2m?.ActionFlag ?? "";
                    jti2m.itms = new List<Itc04Json.Table5C.Itm>();
                    foreach (var m2j in itc04.JobWorkertoManufacture_Table5C.Where(x => x.ctlUploadFlag != "U" && x.CTIN == j2m.CTIN && x.ActionFlag == j2m.ActionFlag
                        && x.StateCode == j2m.StateCode))
                    {
                        Itc04Json.Table5C.Itm m2jItem = new Itc04Json.Table5C.Itm();
                        m2jItem.o_chnum = m2j?.OriginalChallanNum?.ToString()?.Trim() ?? "";
                        if (m2j.OriginalChallanDate != null)
                            m2jItem.o_chdt = DateTime.TryParse(m2j.OriginalChallanDate.ToString(), out DateTime ochdt) ? ochdt.ToString("dd-MM-yyyy") : "";
                        // The invoice number is copied without trimming, while the text fields
                        // below are trimmed.
                        m2jItem.inum = m2j?.InvoiceNo ?? "";
                        if (m2j != null && m2j.InvoiceDate != null)
                            m2jItem.idt = DateTime.TryParse(m2j.InvoiceDate.ToString(), out DateTime idt) ? idt.ToString("dd-MM-yyyy") : "";
                        m2jItem.nat_jw = m2j?.NatureOfJobDone?.ToString()?.Trim() ?? "";
                        m2jItem.desc = m2j?.GoodsDescription?.ToString()?.Trim() ?? "";
                        m2jItem.uqc = m2j?.UnitofMeasure?.ToString()?.Trim() ?? "";
                        m2jItem.qty = m2j?.Quantity ?? 0;
                        m2jItem.lwqty = m2j?.QuantityOfGoodsLost ?? 0;
                        m2jItem.lwuqc = m2j?.UnitofMeasureGoodsLost?.ToString()?.Trim() ?? "";
                        jti2m.itms.Add(m2jItem);
                    }
                    jITC04.table5C.Add(jti2m);
                    retVal += 1;
                }

            }
            return retVal;
        }

        /// <summary>
        /// Rebuilds the model's flat m2jw rows from the JSON and returns the number of JSON headers
        /// visited. The model collection is replaced even when the JSON section is null or empty,
        /// leaving it empty.
        /// </summary>
        public static int ExtractMaufacturetoJobworkerFromJSon(Itc04Json jITC04, Itc04 itc04)
        {
            int retVal = 0;
            // Rows are collected in a new collection and assigned only at the end. If a date fails
            // to parse, the exception leaves the previous model collection in place.
            var m2jw = new ObservableCollection<Itc04.ManufacturingtoJobWorker>();
            if (jITC04.m2jw?.Count > 0)
            {

                foreach (var m2 in jITC04.m2jw)
                {
                    // A header with a null item list still yields one row carrying only the header
                    // fields, so the challan is not lost. An empty but non-null list yields no
                    // row, yet the header is still counted.
                    if (m2.itms == null)
                    {
                        Itc04.ManufacturingtoJobWorker m2jitem1 = new Itc04.ManufacturingtoJobWorker();
                        m2jitem1.ActionFlag = m2?.flag ?? "";
                        m2jitem1.CTIN = m2?.ctin ?? "";
                        m2jitem1.JobWorkerStateCode = m2?.jw_stcd ?? "";
                        m2jitem1.ChallanNum = m2?.chnum ?? "";
                        // ParseExact needs the exact dd-MM-yyyy form and throws FormatException
                        // otherwise. An empty date leaves ChallanDate unset.
                        if (!string.IsNullOrEmpty(m2.chdt))
                            m2jitem1.ChallanDate = DateTime.ParseExact(m2.chdt, "dd-MM-yyyy", null);
                        m2jw.Add(m2jitem1);
                    }
                    // Every item becomes a row that repeats the header's flag, CTIN, state and
                    // challan. This lets the Assign method regroup the rows into the same headers.
                    foreach (var m2j in m2.itms ?? Enumerable.Empty<Itc04Json.M2JW.Itm>())
                    {
                        Itc04.ManufacturingtoJobWorker m2jitem = new Itc04.ManufacturingtoJobWorker();
                        m2jitem.ActionFlag = m2?.flag ?? "";
                        m2jitem.CTIN = m2?.ctin ?? "";
                        m2jitem.JobWorkerStateCode = m2?.jw_stcd ?? "";
                        m2jitem.ChallanNum = m2?.chnum ?? "";
                        if (!string.IsNullOrEmpty(m2.chdt))
                            m2jitem.ChallanDate = DateTime.ParseExact(m2.chdt, "dd-MM-yyyy", null);
                        m2jitem.DescriptionOfGoods = m2j?.desc ?? "";
                        m2jitem.UnitofMeasure = m2j?.uqc ?? "";
                        m2jitem.GoodsType = m2j?.goods_ty ?? "";
                        m2jitem.Quantity = m2j?.qty ?? 0;
                        m2jitem.TaxableValue = m2j?.txval ?? 0;
                        m2jitem.IGSTTaxRate = m2j?.tx_i ?? 0;
                        m2jitem.CGSTTaxRate = m2j?.tx_c ?? 0;
                        m2jitem.SGSTTaxRate = m2j?.tx_s ?? 0;
                        m2jitem.CessTax = m2j?.tx_cs ?? 0;
                        m2jw.Add(m2jitem);
                    }
                    // Counts headers, including those that produced no rows.
                    retVal += 1;
                }
            }
            itc04.MandufacturetoJobWorker = m2jw;
            return retVal;
        }

        /// <summary>
        /// Rebuilds flat jw2m rows from the JSON, replacing the model collection even when the
        /// section is null or empty, and returns the number of headers visited.
        /// </summary>
        public static int ExtractJobworkertoManufactureFromJSon(Itc04Json jITC04, Itc04 itc04)
        {
            int retVal = 0;
            var j2m = new ObservableCollection<Itc04.JobWorkertoManufacturing>();
            if (jITC04.jw2m?.Count > 0)
            {

                foreach (var m2 in jITC04.jw2m)
                {
                    // A header with a null item list becomes one row holding only the flag, CTIN,
                    // state and original challan.
                    if (m2.itms == null)
                    {
                        Itc04.JobWorkertoManufacturing j2mitem1 = new Itc04.JobWorkertoManufacturing();
                        j2mitem1.ActionFlag = m2?.flag ?? "";
                        j2mitem1.CTIN = m2?.ctin ?? "";
                        j2mitem1.StateCode = m2?.jw_stcd ?? "";
                        j2mitem1.OriginalChallanNum = m2?.o_chnum ?? "";
                        if (!string.IsNullOrEmpty(m2.o_chdt))
                            j2mitem1.OriginalChallanDate = DateTime.ParseExact(m2.o_chdt, "dd-MM-yyyy", null);
                        j2m.Add(j2mitem1);
                    }
                    foreach (var m2j in m2.itms ?? Enumerable.Empty<Itc04Json.J2M.Itm>())
                    {
                        Itc04.JobWorkertoManufacturing j2mitem = new Itc04.JobWorkertoManufacturing();
                        j2mitem.ActionFlag = m2?.flag ?? "";
                        j2mitem.CTIN = m2?.ctin ?? "";
                        j2mitem.StateCode = m2?.jw_stcd ?? "";
                        j2mitem.OriginalChallanNum = m2?.o_chnum ?? "";
                        if (!string.IsNullOrEmpty(m2.o_chdt))
                            j2mitem.OriginalChallanDate = DateTime.ParseExact(m2.o_chdt, "dd-MM-yyyy", null);
                        j2mitem.NatureofTransaction = m2j?.action ?? "";
                        j2mitem.JobWorkerChallanNum = m2j?.jw2_chnum ?? "";
                        // Item dates are parsed strictly as dd-MM-yyyy. Text in any other form
                        // throws and stops the whole extraction before the model is assigned.
                        if (!string.IsNullOrEmpty(m2j.jw2_chdt))
                            j2mitem.JobWorkerChallanDate = DateTime.ParseExact(m2j.jw2_chdt, "dd-MM-yyyy", null);
                        j2mitem.JobWorkerCTIN = m2j?.jw2_ctin ?? "";
                        j2mitem.JobWorkerStateCode = m2j?.jw2_stcd ?? "";
                        j2mitem.InvoiceNum = m2j?.inum ?? "";
                        if (!string.IsNullOrEmpty(m2j.idt))
                            j2mitem.InvoiceDate = DateTime.ParseExact(m2j.idt, "dd-MM-yyyy", null);
                        j2mitem.GoodsDescription = m2j?.desc ?? "";
                        j2mitem.UnitofMeasure = m2j?.uqc ?? "";
                        j2mitem.Quantity = m2j?.qty ?? 0;
                        j2mitem.TaxableValue = m2j?.txval ?? 0;
                        j2m.Add(j2mitem);
                    }
                    retVal += 1;
                }
            }
            itc04.JobWorkertoManufacture = j2m;
            return retVal;
        }

        /// <summary>
        /// Rebuilds flat table 5A rows from the JSON, replacing the model collection whether or not
        /// any headers exist, and returns the number of headers visited.
        /// </summary>
        public static int ExtractJobworkertoManufactureTable5AFromJSon(Itc04Json jITC04, Itc04 itc04)
        {
            int retVal = 0;
            var j2m = new ObservableCollection<Itc04.JobWorkertoManufacturingTable5A>();
            if (jITC04.table5A?.Count > 0)
            {

                foreach (var m2 in jITC04.table5A)
                {
                    // A header without an item list becomes one row with just flag, CTIN and
                    // state, because challan data lives only on items.
                    if (m2.items == null)
                    {
                        Itc04.JobWorkertoManufacturingTable5A j2mitem1 = new Itc04.JobWorkertoManufacturingTable5A();
                        j2mitem1.ActionFlag = m2?.flag ?? "";
                        j2mitem1.CTIN = m2?.ctin ?? "";
                        j2mitem1.StateCode = m2?.jw_stcd ?? "";
                        j2m.Add(j2mitem1);
                    }
                    foreach (var m2j in m2.items ?? Enumerable.Empty<Itc04Json.Table5A5B.Itm>())
                    {
                        Itc04.JobWorkertoManufacturingTable5A j2mitem = new Itc04.JobWorkertoManufacturingTable5A();
                        j2mitem.ActionFlag = m2?.flag ?? "";
                        j2mitem.CTIN = m2?.ctin ?? "";
                        j2mitem.StateCode = m2?.jw_stcd ?? "";
                        // Challan fields come from the item, since the table 5A header has none.
                        j2mitem.OriginalChallanNum = m2j?.o_chnum ?? "";
                        if (!string.IsNullOrEmpty(m2j.o_chdt))
                            j2mitem.OriginalChallanDate = DateTime.ParseExact(m2j.o_chdt, "dd-MM-yyyy", null);
                        j2mitem.NatureOfJobDone = m2j?.nat_jw ?? "";
                        j2mitem.JobWorkerChallanNum = m2j?.jw2_chnum ?? "";
                        if (!string.IsNullOrEmpty(m2j.jw2_chdt))
                            j2mitem.JobWorkerChallanDate = DateTime.ParseExact(m2j.jw2_chdt, "dd-MM-yyyy", null);
                        j2mitem.GoodsDescription = m2j?.desc ?? "";
                        j2mitem.UnitofMeasure = m2j?.uqc ?? "";
                        j2mitem.Quantity = m2j?.qty ?? 0;
                        j2mitem.QuantityOfGoodsLost = m2j?.lwqty ?? 0;
                        j2mitem.UnitofMeasureGoodsLost = m2j?.lwuqc ?? "";
                        j2m.Add(j2mitem);
                    }
                    retVal += 1;
                }
            }
            itc04.JobWorkertoManufacture_Table5A = j2m;
            return retVal;
        }

        /// <summary>
        /// Rebuilds flat table 5B rows from the JSON the same way as table 5A. It replaces the
        /// model collection and returns the number of headers visited.
        /// </summary>
        public static int ExtractJobworkertoManufactureTable5BFromJSon(Itc04Json jITC04, Itc04 itc04)
        {
            int retVal = 0;
            var j2m = new ObservableCollection<Itc04.JobWorkertoManufacturingTable5B>();
            if (jITC04.table5B?.Count > 0)
            {

                foreach (var m2 in jITC04.table5B)
                {
                    // A null item list yields a header-only row, while an empty list yields
                    // nothing but is still counted.
                    if (m2.items == null)
                    {
                        Itc04.JobWorkertoManufacturingTable5B j2mitem1 = new Itc04.JobWorkertoManufacturingTable5B();
                        j2mitem1.ActionFlag = m2?.flag ?? "";
                        j2mitem1.CTIN = m2?.ctin ?? "";
                        j2mitem1.StateCode = m2?.jw_stcd ?? "";
                        j2m.Add(j2mitem1);
                    }
                    foreach (var m2j in m2.items ?? Enumerable.Empty<Itc04Json.Table5A5B.Itm>())
                    {
                        Itc04.JobWorkertoManufacturingTable5B j2mitem = new Itc04.JobWorkertoManufacturingTable5B();
                        j2mitem.ActionFlag = m2?.flag ?? "";
                        j2mitem.CTIN = m2?.ctin ?? "";
                        j2mitem.StateCode = m2?.jw_stcd ?? "";
                        j2mitem.OriginalChallanNum = m2j?.o_chnum ?? "";
                        if (!string.IsNullOrEmpty(m2j.o_chdt))
                            j2mitem.OriginalChallanDate = DateTime.ParseExact(m2j.o_chdt, "dd-MM-yyyy", null);
                        j2mitem.NatureOfJobDone = m2j?.nat_jw ?? "";
                        j2mitem.JobWorkerChallanNum = m2j?.jw2_chnum ?? "";
                        // A job-worker challan date that is not in exact dd-MM-yyyy form throws,
                        // leaving the previous model collection unchanged.
                        if (!string.IsNullOrEmpty(m2j.jw2_chdt))
                            j2mitem.JobWorkerChallanDate = DateTime.ParseExact(m2j.jw2_chdt, "dd-MM-yyyy", null);
                        j2mitem.GoodsDescription = m2j?.desc ?? "";
                        j2mitem.UnitofMeasure = m2j?.uqc ?? "";
                        j2mitem.Quantity = m2j?.qty ?? 0;
                        j2mitem.QuantityOfGoodsLost = m2j?.lwqty ?? 0;
                        j2mitem.UnitofMeasureGoodsLost = m2j?.lwuqc ?? "";
                        j2m.Add(j2mitem);
                    }
                    retVal += 1;
                }
            }
            itc04.JobWorkertoManufacture_Table5B = j2m;
            return retVal;
        }

        /// <summary>
        /// Rebuilds flat table 5C rows from the JSON, replacing the model collection, and returns
        /// the number of headers visited.
        /// </summary>
        public static int ExtractJobworkertoManufactureTable5CFromJSon(Itc04Json jITC04, Itc04 itc04)
        {
            int retVal = 0;
            var j2m = new ObservableCollection<Itc04.JobWorkertoManufacturingTable5C>();
            if (jITC04.table5C?.Count > 0)
            {

                foreach (var m2 in jITC04.table5C)
                {
                    if (m2.itms == null)
                    {
                        Itc04.JobWorkertoManufacturingTable5C j2mitem1 = new Itc04.JobWorkertoManufacturingTable5C();
                        j2mitem1.ActionFlag = m2?.flag ?? "";
                        j2mitem1.CTIN = m2?.ctin ?? "";
                        j2mitem1.StateCode = m2?.jw_stcd ?? "";
                        j2m.Add(j2mitem1);
                    }
                    // Each item becomes a row repeating the header's flag, CTIN and state. Its own
                    // challan, invoice and quantity fields are copied alongside.
                    foreach (var m2j in m2.itms ?? Enumerable.Empty<Itc04Json.Table5C.Itm>())
                    {
                        Itc04.JobWorkertoManufacturingTable5C j2mitem = new Itc04.JobWorkertoManufacturingTable5C();
                        j2mitem.ActionFlag = m2?.flag ?? "";
                        j2mitem.CTIN = m2?.ctin ?? "";
                        j2mitem.StateCode = m2?.jw_stcd ?? "";
                        j2mitem.OriginalChallanNum = m2j?.o_chnum ?? "";
                        if (!string.IsNullOrEmpty(m2j.o_chdt))
                            j2mitem.OriginalChallanDate = DateTime.ParseExact(m2j.o_chdt, "dd-MM-yyyy", null);
                        j2mitem.NatureOfJobDone = m2j?.nat_jw ?? "";
                        j2mitem.InvoiceNo = m2j?.inum ?? "";
                        // The invoice date is parsed strictly as dd-MM-yyyy and is left unset when
                        // empty.
                        if (!string.IsNullOrEmpty(m2j.idt))
                            j2mitem.InvoiceDate = DateTime.ParseExact(m2j.idt, "dd-MM-yyyy", null);
                        j2mitem.GoodsDescription = m2j?.desc ?? "";
                        j2mitem.UnitofMeasure = m2j?.uqc ?? "";
                        j2mitem.Quantity = m2j?.qty ?? 0;
                        j2mitem.QuantityOfGoodsLost = m2j?.lwqty ?? 0;
                        j2mitem.UnitofMeasureGoodsLost = m2j?.lwuqc ?? "";
                        j2m.Add(j2mitem);
                    }
                    retVal += 1;
                }
            }
            itc04.JobWorkertoManufacture_Table5C = j2m;
            return retVal;
        }

        /// <summary>
        /// Copies the summary's M2J checksum, challan count and total tax, plus the record counts
        /// and checksums for tables 5A, 5B and 5C, onto the summary detail. Does nothing when the
        /// JSON summary is null.
        /// </summary>
        public static void ExtractItc04SummaryFromJSon(Itc04SummaryJson.Itc04Summary jITC04, Itc04.Itc04SummaryDetail itc04Summary)
        {
            if (jITC04 != null)
            {
                if (itc04Summary == null)
                    itc04Summary = new Itc04.Itc04SummaryDetail();
                itc04Summary.M2JChecksum = jITC04.m2j_chksum;
                itc04Summary.M2JNoOfChallanRecord = jITC04.m2jNoOfChallanRec;
                itc04Summary.M2JTotalTax = jITC04.m2j_ttl_tax;
                itc04Summary.NoOfTable5ARecord = jITC04.table5A_no;
                itc04Summary.NoOfTable5BRecord = jITC04.table5B_no;
                itc04Summary.NoOfTable5CRecord = jITC04.table5C_no;
                itc04Summary.Table5AChecksum = jITC04.table5A_chksum;
                itc04Summary.Table5BChecksum = jITC04.table5B_chksum;
                itc04Summary.Table5CChecksum = jITC04.table5C_chksum;
            }
        }
    }
}
