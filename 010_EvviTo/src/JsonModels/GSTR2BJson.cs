/*
 * Models the GSTR-2B reply for Newtonsoft.Json, with each C# property name used as its JSON key.
 * Data holds three views of one statement: itcsumm with ITC amounts by part and section, cpsumm
 * with one line per supplier, and docdata and docRejdata with the documents themselves. Shared
 * blocks are reused through inheritance. TaxJson gives the four tax amounts to summary nodes and
 * counterparty lines, SupplierJson gives the supplier header to each supplier-wise section, and
 * DocumentJson gives the common fields to invoices and notes, which their amendment classes then
 * extend. Optional members carry NullValueHandling.Ignore and are dropped from written JSON when
 * null.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace EvviTo.JsonModels
{
    /// <summary>
    /// GSTR-2B statement of a GSTIN and return period as the portal returns it (GET2B). A large
    /// statement first comes without docdata but with the file count fc; each file (file_num 1 to
    /// fc) then carries a part of the documents. Dates are dd-MM-yyyy text. docRejdata (IMS,
    /// from October 2024) holds the documents the recipient rejected, in the same layout as docdata.
    /// Shape as 011 GSTR2BUpload and 014 GSTR2BTools read it.
    /// </summary>
    public class GSTR2BJson
    {
        /// <summary>
        /// Left out of written JSON when null; a JSON null for it leaves the property null on
        /// reading.
        /// </summary>
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public string chksum { get; set; }
        /// <summary>
        /// Every part of the statement, gstin and rtnprd included, sits under this one key beside
        /// chksum.
        /// </summary>
        public Data data { get; set; }

        public class Data
        {
            public string gstin { get; set; }
            /// <summary>
            /// rtnprd is kept as text, so no period format is checked or converted on reading.
            /// </summary>
            public string rtnprd { get; set; }
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public string version { get; set; }
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public string gendt { get; set; }
            /// <summary>Number of document files; 0 when docdata comes with this reply.</summary>
            public int fc { get; set; }
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public ItcSummJson itcsumm { get; set; }
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public CpSummJson cpsumm { get; set; }
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public DocDataJson docdata { get; set; }
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public DocDataJson docRejdata { get; set; }

            /// <summary>Tax amounts of one summary line.</summary>
            public class TaxJson
            {
                /// <summary>
                /// Plain doubles: a missing amount reads as 0, so a zero here cannot be told apart
                /// from an absent key.
                /// </summary>
                public double igst { get; set; }
                public double cgst { get; set; }
                public double sgst { get; set; }
                public double cess { get; set; }
            }

            /// <summary>ITC summary: available, not available, and (IMS) rejected.</summary>
            public class ItcSummJson
            {
                /// <summary>
                /// All three groups share ItcJson, so itcrej has the same five parts as itcavl and
                /// itcunavl, and any of those parts may be null.
                /// </summary>
                [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                public ItcJson itcavl { get; set; }
                [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                public ItcJson itcunavl { get; set; }
                [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                public ItcJson itcrej { get; set; }

                /// <summary>Part A: I all other ITC, II ISD, III reverse charge, IV imports; Part B: others.</summary>
                public class ItcJson
                {
                    /// <summary>
                    /// The five parts are objects of different classes that differ only in which
                    /// section objects they can hold.
                    /// </summary>
                    [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                    public NonRevSupJson nonrevsup { get; set; }
                    [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                    public IsdSupJson isdsup { get; set; }
                    [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                    public RevSupJson revsup { get; set; }
                    [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                    public ImportsJson imports { get; set; }
                    [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                    public OtherSupJson othersup { get; set; }
                }

                /// <summary>
                /// Inheriting TaxJson puts igst, cgst, sgst and cess directly on the nonrevsup
                /// object, at the same JSON level as b2b, cdnr and the other section objects.
                /// </summary>
                public class NonRevSupJson : TaxJson
                {
                    /// <summary>
                    /// Each section is a bare TaxJson; a section the reply leaves out stays null
                    /// rather than becoming an all-zero object.
                    /// </summary>
                    [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                    public TaxJson b2b { get; set; }
                    [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                    public TaxJson cdnr { get; set; }
                    [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                    public TaxJson b2ba { get; set; }
                    [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                    public TaxJson cdnra { get; set; }
                    /// <summary>
                    /// ecom and ecoma exist only on this part; RevSupJson has no such members.
                    /// </summary>
                    [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                    public TaxJson ecom { get; set; }
                    [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                    public TaxJson ecoma { get; set; }
                }

                /// <summary>
                /// Carries the four inherited amounts plus the isd and isda section objects.
                /// </summary>
                public class IsdSupJson : TaxJson
                {
                    [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                    public TaxJson isd { get; set; }
                    [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                    public TaxJson isda { get; set; }
                }

                /// <summary>
                /// Has the same section members as NonRevSupJson, without ecom and ecoma.
                /// </summary>
                public class RevSupJson : TaxJson
                {
                    [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                    public TaxJson b2b { get; set; }
                    [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                    public TaxJson cdnr { get; set; }
                    [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                    public TaxJson b2ba { get; set; }
                    [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                    public TaxJson cdnra { get; set; }
                }

                /// <summary>
                /// Four section objects, impg through impgasez, each a TaxJson beside the four
                /// inherited amounts.
                /// </summary>
                public class ImportsJson : TaxJson
                {
                    [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                    public TaxJson impg { get; set; }
                    [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                    public TaxJson impga { get; set; }
                    [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                    public TaxJson impgsez { get; set; }
                    [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                    public TaxJson impgasez { get; set; }
                }

                /// <summary>Part B: credit notes (and their reverse-charge and ISD kinds) that reduce ITC.</summary>
                public class OtherSupJson : TaxJson
                {
                    /// <summary>
                    /// Like the other parts, this one has its own four amounts from TaxJson beside
                    /// six section objects.
                    /// </summary>
                    [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                    public TaxJson cdnr { get; set; }
                    [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                    public TaxJson cdnra { get; set; }
                    [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                    public TaxJson cdnrrev { get; set; }
                    [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                    public TaxJson cdnrarev { get; set; }
                    [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                    public TaxJson isd { get; set; }
                    [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                    public TaxJson isda { get; set; }
                }
            }

            /// <summary>Counterparty (supplier) summaries, one line per supplier and section.</summary>
            public class CpSummJson
            {
                /// <summary>
                /// Nine optional lists: omitting a section leaves its list null, while an empty
                /// JSON array gives an empty list.
                /// </summary>
                [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                public List<CpJson> b2b { get; set; }
                [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                public List<CpJson> b2ba { get; set; }
                [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                public List<CpJson> cdnr { get; set; }
                [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                public List<CpJson> cdnra { get; set; }
                [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                public List<CpJson> isd { get; set; }
                [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                public List<CpJson> isda { get; set; }
                [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                public List<CpJson> impgsez { get; set; }
                [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                public List<CpJson> ecom { get; set; }
                [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                public List<CpJson> ecoma { get; set; }

                /// <summary>typ: note type (C/D) for cdnr, document type for isd; portcode for impgsez.</summary>
                public class CpJson : TaxJson
                {
                    /// <summary>
                    /// ctin and trdnm have no Ignore attribute; supfildt and supprd are optional
                    /// and stay text.
                    /// </summary>
                    public string ctin { get; set; }
                    public string trdnm { get; set; }
                    [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                    public string supfildt { get; set; }
                    [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                    public string supprd { get; set; }
                    [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                    public string typ { get; set; }
                    [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                    public string portcode { get; set; }
                    /// <summary>
                    /// ttldocs is an int count and txval a double; with the four inherited amounts
                    /// they make up the figures of the line.
                    /// </summary>
                    public int ttldocs { get; set; }
                    public double txval { get; set; }
                }
            }

            /// <summary>The documents of the statement, per section.</summary>
            public class DocDataJson
            {
                /// <summary>
                /// Ten section lists and one itcrev object, all optional. b2b and ecom both hold
                /// InvJson documents, and b2ba and ecoma both hold InvAJson.
                /// </summary>
                [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                public List<B2BJson> b2b { get; set; }
                [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                public List<B2BAJson> b2ba { get; set; }
                [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                public List<CDNRJson> cdnr { get; set; }
                [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                public List<CDNRAJson> cdnra { get; set; }
                [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                public List<ImpgJson> impg { get; set; }
                [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                public List<ImpgsezJson> impgsez { get; set; }
                [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                public List<IsdJson> isd { get; set; }
                [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                public List<IsdaJson> isda { get; set; }
                [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                public List<EcomDataJsosn> ecom { get; set; }
                [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                public List<EcomaDataJsosn> ecoma { get; set; }
                /// <summary>Documents on which ITC is to be reversed (IMS).</summary>
                [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                public ItcRevJson itcrev { get; set; }

                /// <summary>One item (rate line) of a document.</summary>
                public class ItemJson
                {
                    /// <summary>
                    /// All item fields are plain numbers, so a missing rate or amount reads as 0.
                    /// </summary>
                    public int num { get; set; }
                    public double rt { get; set; }
                    public double txval { get; set; }
                    public double igst { get; set; }
                    public double cgst { get; set; }
                    public double sgst { get; set; }
                    public double cess { get; set; }
                }

                /// <summary>Supplier header shared by the supplier-wise sections.</summary>
                public class SupplierJson
                {
                    /// <summary>
                    /// Base of the b2b, b2ba, cdnr, cdnra, ecom and ISD classes, so each supplier
                    /// entry carries ctin, trdnm and the two optional filing fields before its
                    /// document list.
                    /// </summary>
                    public string ctin { get; set; }
                    public string trdnm { get; set; }
                    [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                    public string supfildt { get; set; }
                    [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                    public string supprd { get; set; }
                }

                /// <summary>Fields of an invoice or note common to every document kind.</summary>
                public class DocumentJson
                {
                    /// <summary>
                    /// typ sits on every document kind, invoices as well as notes, and is dropped
                    /// when null.
                    /// </summary>
                    [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                    public string typ { get; set; }
                    /// <summary>
                    /// dt is kept as text; no date parsing happens when a document is read.
                    /// </summary>
                    public string dt { get; set; }
                    public double val { get; set; }
                    public string pos { get; set; }
                    /// <summary>
                    /// rev and itcavl are plain strings with no Ignore attribute; their values pass
                    /// through as sent.
                    /// </summary>
                    public string rev { get; set; }
                    public string itcavl { get; set; }
                    [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                    public string rsn { get; set; }
                    /// <summary>
                    /// diffprcnt is a non-nullable double, so a document without it reads as 0 and
                    /// is written back with 0.
                    /// </summary>
                    public double diffprcnt { get; set; }
                    [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                    public string srctyp { get; set; }
                    [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                    public string irn { get; set; }
                    [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                    public string irngendate { get; set; }
                    /// <summary>
                    /// imsStatus, itcRedReq, the decl amounts and remarks are optional, and the
                    /// amounts are nullable doubles, so an absent value stays absent when written
                    /// back instead of turning into 0.
                    /// </summary>
                    [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                    public string imsStatus { get; set; }
                    [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                    public string itcRedReq { get; set; }
                    [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                    public double? declIgst { get; set; }
                    [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                    public double? declCgst { get; set; }
                    [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                    public double? declSgst { get; set; }
                    [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                    public double? declCess { get; set; }
                    [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                    public string remarks { get; set; }
                    /// <summary>
                    /// items has no Ignore attribute, and a document that lacks it has a null list,
                    /// not an empty one.
                    /// </summary>
                    public List<ItemJson> items { get; set; }
                }

                /// <summary>
                /// InvJson adds only inum. The amended InvAJson extends it with oinum and oidt, so
                /// an amended invoice also has every DocumentJson field.
                /// </summary>
                public class InvJson : DocumentJson
                {
                    public string inum { get; set; }
                }

                public class InvAJson : InvJson
                {
                    public string oinum { get; set; }
                    public string oidt { get; set; }
                }

                /// <summary>A credit (C) or debit (D) note; suptyp is the supply type.</summary>
                public class NtJson : DocumentJson
                {
                    /// <summary>
                    /// NtJson adds ntnum and an optional suptyp to DocumentJson, and NtAJson then
                    /// adds onttyp, ontnum and ontdt.
                    /// </summary>
                    public string ntnum { get; set; }
                    [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                    public string suptyp { get; set; }
                }

                public class NtAJson : NtJson
                {
                    public string onttyp { get; set; }
                    public string ontnum { get; set; }
                    public string ontdt { get; set; }
                }

                /// <summary>
                /// Each supplier-wise class adds just one list under the supplier header; the key
                /// is inv for invoices and nt for notes.
                /// </summary>
                public class B2BJson : SupplierJson
                {
                    public List<InvJson> inv { get; set; }
                }

                public class B2BAJson : SupplierJson
                {
                    public List<InvAJson> inv { get; set; }
                }

                public class CDNRJson : SupplierJson
                {
                    public List<NtJson> nt { get; set; }
                }

                public class CDNRAJson : SupplierJson
                {
                    public List<NtAJson> nt { get; set; }
                }

                /// <summary>
                /// The ecom classes have the same shape as B2BJson and B2BAJson: inv lists of
                /// InvJson and InvAJson under the supplier header.
                /// </summary>
                public class EcomDataJsosn : SupplierJson
                {
                    public List<InvJson> inv { get; set; }
                }

                public class EcomaDataJsosn : SupplierJson
                {
                    public List<InvAJson> inv { get; set; }
                }

                /// <summary>A bill of entry (imports of goods).</summary>
                public class ImpgJson
                {
                    /// <summary>
                    /// ImpgJson does not derive from DocumentJson: it has no items, and its only
                    /// amounts are igst and cess, set on the bill itself.
                    /// </summary>
                    public string refdt { get; set; }
                    public string recdt { get; set; }
                    public string portcode { get; set; }
                    public string boenum { get; set; }
                    public string boedt { get; set; }
                    /// <summary>
                    /// isamd is kept as text and is not turned into a boolean.
                    /// </summary>
                    public string isamd { get; set; }
                    public double txval { get; set; }
                    public double igst { get; set; }
                    public double cess { get; set; }
                    [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                    public string amdTyp { get; set; }
                    [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                    public string isRvrsl { get; set; }
                    [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                    public string imsStatus { get; set; }
                    [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                    public string itcRedReq { get; set; }
                    /// <summary>
                    /// declIgst and declCess are nullable; like the amounts above, they have no
                    /// cgst or sgst counterparts.
                    /// </summary>
                    [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                    public double? declIgst { get; set; }
                    [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                    public double? declCess { get; set; }
                }

                /// <summary>Bills of entry of imports from an SEZ unit, per supplier.</summary>
                public class ImpgsezJson
                {
                    /// <summary>
                    /// With no SupplierJson base, an SEZ supplier has ctin and trdnm but no
                    /// supfildt or supprd, and its bills sit under boe.
                    /// </summary>
                    public string ctin { get; set; }
                    public string trdnm { get; set; }
                    public List<ImpgJson> boe { get; set; }
                }

                /// <summary>An ISD document; itcelg tells whether its ITC is eligible.</summary>
                public class IsdDocJson
                {
                    /// <summary>
                    /// ISD documents use their own field names (doctyp, docnum, docdt) rather than
                    /// those of DocumentJson, and keep their amounts on the document with no items.
                    /// </summary>
                    public string doctyp { get; set; }
                    public string docnum { get; set; }
                    public string docdt { get; set; }
                    [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                    public string oinvnum { get; set; }
                    [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                    public string oinvdt { get; set; }
                    public double igst { get; set; }
                    public double cgst { get; set; }
                    public double sgst { get; set; }
                    public double cess { get; set; }
                    /// <summary>
                    /// itcelg has no Ignore attribute and passes through as sent.
                    /// </summary>
                    public string itcelg { get; set; }
                }

                /// <summary>
                /// IsdaDocJson extends IsdDocJson with odoctyp, odocnum and odocdt, so it also
                /// keeps oinvnum and oinvdt.
                /// </summary>
                public class IsdaDocJson : IsdDocJson
                {
                    public string odoctyp { get; set; }
                    public string odocnum { get; set; }
                    public string odocdt { get; set; }
                }

                /// <summary>
                /// Both ISD classes name their list doclist, unlike inv and nt above.
                /// </summary>
                public class IsdJson : SupplierJson
                {
                    public List<IsdDocJson> doclist { get; set; }
                }

                public class IsdaJson : SupplierJson
                {
                    public List<IsdaDocJson> doclist { get; set; }
                }

                public class ItcRevJson
                {
                    /// <summary>
                    /// The four lists reuse the docdata classes, so a document under itcrev is read
                    /// with the same fields as one under b2b, b2ba, cdnr or cdnra.
                    /// </summary>
                    [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                    public List<B2BJson> b2b { get; set; }
                    [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                    public List<B2BAJson> b2ba { get; set; }
                    [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                    public List<CDNRJson> cdnr { get; set; }
                    [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                    public List<CDNRAJson> cdnra { get; set; }
                }
            }
        }
    }
}
