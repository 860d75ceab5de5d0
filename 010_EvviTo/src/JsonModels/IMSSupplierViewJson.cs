/*
 * Mirrors a nested JSON document identified by gstin and rtnprd, with two optional InvoiceData
 * sections of the same shape. Each section holds party lists, and each party holds its documents
 * (inv or nt), their itms and each item's itm_det amounts. Newtonsoft.Json maps every property by
 * its own name, since none sets a PropertyName, so renaming a property changes the JSON key.
 * Collection and object properties mostly ignore nulls: they are left out on write and left unset
 * on read. Scalar strings and doubles carry no attribute, so null strings are written as JSON null
 * and missing numbers read as 0; nothing here validates, sums or converts values.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace EvviTo.JsonModels
{
    public class IMSSupplierViewJson
    {
        /// <summary>
        /// gstin and rtnprd are kept as raw strings with no format check on reading or writing.
        /// </summary>
        public string gstin { get; set; }
        public string rtnprd { get; set; }

        /// <summary>
        /// gstr1 and gstr1a share the InvoiceData type, so one routine can walk either section;
        /// either is null when its key is absent.
        /// </summary>
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public InvoiceData gstr1 { get; set; }

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public InvoiceData gstr1a { get; set; }

        /// <summary>
        /// Each list here is null, not empty, when its key is missing, so callers must null-check
        /// before iterating; an empty JSON array yields an empty list instead.
        /// </summary>
        public class InvoiceData
        {
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public List<B2BData> b2b { get; set; }

            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public List<B2BAData> b2ba { get; set; }

            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public List<CDNRData> cdnr { get; set; }

            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public List<CDNRAData> cdnra { get; set; }

            /// <summary>
            /// Unlike the four list members above, ecom and ecoma are single objects whose own
            /// party lists sit one level further down.
            /// </summary>
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public EcomData ecom { get; set; }

            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public EcomaData ecoma { get; set; }

            /// <summary>
            /// Groups documents under one ctin value; the documents themselves are in inv.
            /// </summary>
            public class B2BData
            {
                public string flag { get; set; }
                public string cfs { get; set; }
                public string ctin { get; set; }

                [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                public List<B2BInvData> inv { get; set; }

                /// <summary>
                /// Dates such as idt and irngendate are plain strings, so comparing or sorting them
                /// compares text rather than calendar order unless the caller parses them first.
                /// </summary>
                public class B2BInvData
                {
                    public string imsactn { get; set; }
                    public string cflag { get; set; }
                    public string etin { get; set; }
                    public string inum { get; set; }
                    public string chksum { get; set; }
                    public string idt { get; set; }
                    public string inv_typ { get; set; }
                    /// <summary>
                    /// diff_percent and val are doubles with no attribute: a missing key reads as
                    /// 0, cannot be told apart from an explicit 0, and is always written back on
                    /// serialization.
                    /// </summary>
                    public double diff_percent { get; set; }
                    public string opd { get; set; }
                    public string srctyp { get; set; }
                    public string irn { get; set; }
                    public string irngendate { get; set; }
                    public string pos { get; set; }
                    public string rchrg { get; set; }
                    public string updby { get; set; }
                    public double val { get; set; }
                    public string remarks { get; set; }

                    [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                    public List<B2BInvItem> itms { get; set; }

                    /// <summary>
                    /// num reads as 0 when absent; nothing here enforces unique or ordered item
                    /// numbers within itms.
                    /// </summary>
                    public class B2BInvItem
                    {
                        public int num { get; set; }

                        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                        public ItemDetail itm_det { get; set; }

                        /// <summary>
                        /// Each document type declares its own nested ItemDetail with the same six
                        /// doubles. They are separate types, so an instance from one cannot be
                        /// assigned to another type's itm_det without copying fields.
                        /// </summary>
                        public class ItemDetail
                        {
                            public double rt { get; set; }
                            public double iamt { get; set; }
                            public double camt { get; set; }
                            public double samt { get; set; }
                            public double csamt { get; set; }
                            public double txval { get; set; }
                        }
                    }
                }
            }

            /// <summary>
            /// Compared with B2BData, this type has no cfs. Under Newtonsoft's default settings, a
            /// cfs key in the input for this section is dropped on read.
            /// </summary>
            public class B2BAData
            {
                public string flag { get; set; }
                public string ctin { get; set; }

                [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                public List<B2BAInvData> inv { get; set; }

                /// <summary>
                /// oinum/oidt and inum/idt are independent strings; nothing here checks any link
                /// between the two pairs.
                /// </summary>
                public class B2BAInvData
                {
                    public string imsactn { get; set; }
                    public string cflag { get; set; }
                    public string etin { get; set; }
                    public string oinum { get; set; }
                    public string oidt { get; set; }
                    public string inum { get; set; }
                    public string chksum { get; set; }
                    public string idt { get; set; }
                    public string inv_typ { get; set; }
                    public double diff_percent { get; set; }
                    public string opd { get; set; }
                    public string pos { get; set; }
                    public string rchrg { get; set; }
                    public string updby { get; set; }
                    public string remarks { get; set; }
                    public double val { get; set; }

                    [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                    public List<B2BAInvItem> itms { get; set; }

                    public class B2BAInvItem
                    {
                        public int num { get; set; }

                        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                        public ItemDetail itm_det { get; set; }

                        public class ItemDetail
                        {
                            public double rt { get; set; }
                            public double iamt { get; set; }
                            public double camt { get; set; }
                            public double samt { get; set; }
                            public double csamt { get; set; }
                            public double txval { get; set; }
                        }
                    }
                }
            }

            /// <summary>
            /// Documents for this type are held in nt, not inv, so code shared with the invoice
            /// types must read a different property here.
            /// </summary>
            public class CDNRData
            {
                public string ctin { get; set; }
                public string cfs { get; set; }

                [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                public List<CDNRNotesData> nt { get; set; }

                /// <summary>
                /// A note carries both inum/idt and nt_num/nt_dt, plus flag, d_flag and ntty, all
                /// as strings with no allowed-value check.
                /// </summary>
                public class CDNRNotesData
                {
                    public string imsactn { get; set; }
                    public string cflag { get; set; }
                    public string flag { get; set; }
                    public string chksum { get; set; }
                    public string idt { get; set; }
                    public string inum { get; set; }
                    public string p_gst { get; set; }
                    public string pos { get; set; }
                    public string rchrg { get; set; }
                    public string inv_typ { get; set; }
                    public string d_flag { get; set; }
                    public double diff_percent { get; set; }
                    public string opd { get; set; }
                    public string srctyp { get; set; }
                    public string irn { get; set; }
                    public string irngendate { get; set; }
                    public string nt_dt { get; set; }
                    public string nt_num { get; set; }
                    public string ntty { get; set; }
                    public string updby { get; set; }
                    public string remarks { get; set; }
                    public double val { get; set; }

                    /// <summary>
                    /// As with the invoice types, itms stays null when absent, so a note with no
                    /// items must be handled before looping.
                    /// </summary>
                    [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                    public List<CDNRNoteItem> itms { get; set; }

                    public class CDNRNoteItem
                    {
                        public int num { get; set; }

                        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                        public ItemDetail itm_det { get; set; }

                        public class ItemDetail
                        {
                            public double rt { get; set; }
                            public double iamt { get; set; }
                            public double camt { get; set; }
                            public double samt { get; set; }
                            public double csamt { get; set; }
                            public double txval { get; set; }
                        }
                    }
                }
            }

            /// <summary>
            /// Has no cfs, matching B2BAData rather than CDNRData.
            /// </summary>
            public class CDNRAData
            {
                public string ctin { get; set; }

                [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                public List<CDNRANotesData> nt { get; set; }

                /// <summary>
                /// Adds ont_num and ont_dt but lacks the irn, irngendate and srctyp of
                /// CDNRNotesData; under default settings those keys, if sent for this section, are
                /// dropped on read.
                /// </summary>
                public class CDNRANotesData
                {
                    public string imsactn { get; set; }
                    public string cflag { get; set; }
                    public string flag { get; set; }
                    public string chksum { get; set; }
                    public string idt { get; set; }
                    public string inum { get; set; }
                    public string p_gst { get; set; }
                    public string pos { get; set; }
                    public string rchrg { get; set; }
                    public string inv_typ { get; set; }
                    public string d_flag { get; set; }
                    public double diff_percent { get; set; }
                    public string opd { get; set; }
                    public string ont_dt { get; set; }
                    public string ont_num { get; set; }
                    public string nt_dt { get; set; }
                    public string nt_num { get; set; }
                    public string ntty { get; set; }
                    public string updby { get; set; }
                    public double val { get; set; }
                    public string remarks { get; set; }

                    [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                    public List<CDNRANoteItem> itms { get; set; }

                    public class CDNRANoteItem
                    {
                        public int num { get; set; }

                        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                        public ItemDetail itm_det { get; set; }

                        public class ItemDetail
                        {
                            public double rt { get; set; }
                            public double iamt { get; set; }
                            public double camt { get; set; }
                            public double samt { get; set; }
                            public double csamt { get; set; }
                            public double txval { get; set; }
                        }
                    }
                }
            }

            /// <summary>
            /// Ecom parties use rtin, and for b2b also stin, instead of ctin; urp2b entries have
            /// rtin only.
            /// </summary>
            public class EcomData
            {
                [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                public List<EcomB2B> b2b { get; set; }

                [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                public List<EcomURP2B> urp2b { get; set; }

                public class EcomB2B
                {
                    public string rtin { get; set; }
                    public string stin { get; set; }

                    [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                    public List<EcomB2BInv> inv { get; set; }

                    /// <summary>
                    /// Ecom invoice entries have no cflag, opd or updby but add sply_ty, so mapping
                    /// code written for B2BInvData cannot be reused field for field.
                    /// </summary>
                    public class EcomB2BInv
                    {
                        public double val { get; set; }
                        public string inv_typ { get; set; }
                        public string flag { get; set; }
                        public string pos { get; set; }
                        public string idt { get; set; }
                        public string inum { get; set; }
                        public string sply_ty { get; set; }
                        public string chksum { get; set; }
                        public string imsactn { get; set; }
                        public string remarks { get; set; }

                        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                        public List<EcomB2BInvItem> itms { get; set; }

                        public class EcomB2BInvItem
                        {
                            public int num { get; set; }
                            /// <summary>
                            /// itm_det here has no NullValueHandling attribute, so a null value is
                            /// written as "itm_det": null, whereas the non-ecom item types omit it.
                            /// </summary>
                            public ItemDetail itm_det { get; set; }

                            /// <summary>
                            /// Members are declared in a different order than in the non-ecom
                            /// ItemDetail types; reading matches keys by name, so the key order in
                            /// the input does not matter.
                            /// </summary>
                            public class ItemDetail
                            {
                                public double rt { get; set; }
                                public double txval { get; set; }
                                public double iamt { get; set; }
                                public double camt { get; set; }
                                public double samt { get; set; }
                                public double csamt { get; set; }
                            }
                        }
                    }
                }

                /// <summary>
                /// Has no stin, unlike EcomB2B; code that handles both must not expect that value
                /// here.
                /// </summary>
                public class EcomURP2B
                {
                    public string rtin { get; set; }

                    [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                    public List<EcomURP2BInv> inv { get; set; }

                    public class EcomURP2BInv
                    {
                        public double val { get; set; }
                        public string flag { get; set; }
                        public string pos { get; set; }
                        public string idt { get; set; }
                        public string inum { get; set; }
                        public string sply_ty { get; set; }
                        public string inv_typ { get; set; }
                        public string chksum { get; set; }
                        public string imsactn { get; set; }
                        public string remarks { get; set; }

                        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                        public List<EcomURP2BInvItem> itms { get; set; }

                        public class EcomURP2BInvItem
                        {
                            public int num { get; set; }
                            /// <summary>
                            /// Same null handling as EcomB2BInvItem: a null itm_det is written out
                            /// as JSON null.
                            /// </summary>
                            public ItemDetail itm_det { get; set; }

                            public class ItemDetail
                            {
                                public double rt { get; set; }
                                public double txval { get; set; }
                                public double iamt { get; set; }
                                public double camt { get; set; }
                                public double samt { get; set; }
                                public double csamt { get; set; }
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// Mirrors EcomData with b2ba and urp2ba lists whose invoices add oinum and oidt.
            /// </summary>
            public class EcomaData
            {
                [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                public List<EcomaB2BA> b2ba { get; set; }

                [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                public List<EcomaURP2BA> urp2ba { get; set; }

                public class EcomaB2BA
                {
                    public string rtin { get; set; }
                    public string stin { get; set; }

                    [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                    public List<EcomaB2BAInv> inv { get; set; }

                    /// <summary>
                    /// Same fields as EcomB2BInv plus oinum and oidt, held as strings with no check
                    /// linking them to inum and idt.
                    /// </summary>
                    public class EcomaB2BAInv
                    {
                        public double val { get; set; }
                        public string inv_typ { get; set; }
                        public string flag { get; set; }
                        public string pos { get; set; }
                        public string idt { get; set; }
                        public string inum { get; set; }
                        public string oinum { get; set; }
                        public string oidt { get; set; }
                        public string sply_ty { get; set; }
                        public string chksum { get; set; }
                        public string imsactn { get; set; }
                        public string remarks { get; set; }

                        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                        public List<EcomaB2BAInvItem> itms { get; set; }

                        public class EcomaB2BAInvItem
                        {
                            public int num { get; set; }
                            /// <summary>
                            /// itm_det again lacks the ignore attribute, so a null is written out
                            /// as JSON null.
                            /// </summary>
                            public ItemDetail itm_det { get; set; }

                            public class ItemDetail
                            {
                                public double rt { get; set; }
                                public double txval { get; set; }
                                public double iamt { get; set; }
                                public double camt { get; set; }
                                public double samt { get; set; }
                                public double csamt { get; set; }
                            }
                        }
                    }
                }

                public class EcomaURP2BA
                {
                    public string rtin { get; set; }

                    [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                    public List<EcomaURP2BAInv> inv { get; set; }

                    /// <summary>
                    /// oinum and oidt sit beside inum and idt; as elsewhere, nothing relates the
                    /// pairs.
                    /// </summary>
                    public class EcomaURP2BAInv
                    {
                        public double val { get; set; }
                        public string flag { get; set; }
                        public string pos { get; set; }
                        public string idt { get; set; }
                        public string inum { get; set; }
                        public string oinum { get; set; }
                        public string oidt { get; set; }
                        public string sply_ty { get; set; }
                        public string inv_typ { get; set; }
                        public string chksum { get; set; }
                        public string imsactn { get; set; }
                        public string remarks { get; set; }

                        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                        public List<EcomaURP2BAInvItem> itms { get; set; }

                        public class EcomaURP2BAInvItem
                        {
                            public int num { get; set; }
                            /// <summary>
                            /// itm_det again has no NullValueHandling attribute, so a null is
                            /// written out as JSON null.
                            /// </summary>
                            public ItemDetail itm_det { get; set; }

                            /// <summary>
                            /// This is the last of the per-type ItemDetail copies. They share no
                            /// base class, so changing a tax field means editing every one of these
                            /// nested types.
                            /// </summary>
                            public class ItemDetail
                            {
                                public double rt { get; set; }
                                public double txval { get; set; }
                                public double iamt { get; set; }
                                public double camt { get; set; }
                                public double samt { get; set; }
                                public double csamt { get; set; }
                            }
                        }
                    }
                }
            }
        }
    }
}
