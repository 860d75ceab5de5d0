/*
 * Holds GSTR2 lookup tables of Name/Code pairs and plain string lists. Static initializers build
 * them once, and all callers share them through public settable properties, so any change to a
 * list is seen everywhere. Several properties share names with those in GSTR1 (B2BActionFlag,
 * B2BInvoiceType, NoteType, CDNRApplicableTypeList, AdvApplicableTypeList), but they are distinct
 * objects with different entries, so a reference must keep the class name with the property.
 */
using System.Collections.Generic;

namespace EvviTo.Controls
{
    public static class GSTR2List
    {
        /// <summary>
        /// Five codes: A, R, P, M, D. Unlike this class's B2BActionFlag, it has no U.
        /// </summary>
        public static IList<ListCodeItem> RenconciliationActionFlag { get; set; } = new List<ListCodeItem>()
        {
            new ListCodeItem
            {
                Name = "Accept",
                Code = "A"
            },
            new ListCodeItem
            {
                Name = "Reject",
                Code = "R"
            },
            new ListCodeItem
            {
                Name = "Pending",
                Code = "P"
            },
            new ListCodeItem
            {
                Name = "Modify",
                Code = "M"
            },
            new ListCodeItem
            {
                Name = "Delete",
                Code = "D"
            }
        };

        /// <summary>
        /// The codes of RenconciliationActionFlag plus U, inserted before D. D is therefore sixth
        /// here but fifth there, so code that looks entries up by position would pick different
        /// items.
        /// </summary>
        public static IList<ListCodeItem> B2BActionFlag { get; set; } = new List<ListCodeItem>()
        {
            new ListCodeItem
            {
                Name = "Accept",
                Code = "A"
            },
             new ListCodeItem
            {
                Name = "Reject",
                Code = "R"
            },
             new ListCodeItem
            {
                Name = "Pending",
                Code = "P"
            },
              new ListCodeItem
            {
                Name = "Modify",
                Code = "M"
            },
                new ListCodeItem
            {
                Name = "Uploaded",
                Code = "U"
            },
              new ListCodeItem
            {
                Name = "Delete",
                Code = "D"
            }
        };

        /// <summary>
        /// Same codes as GSTR1.B2BInvoiceType, but the entry with code CBW carries a different
        /// Name, so the display text for CBW depends on which class is read.
        /// </summary>
        public static IList<ListCodeItem> B2BInvoiceType { get; set; } = new List<ListCodeItem>()
        {
            new ListCodeItem
            {
                Name = "Regular B2B Invoices",
                Code = "R"
            },
            new ListCodeItem
            {
                Name = "Deemed Exports",
                Code = "DE"
            },
            new ListCodeItem
            {
                Name = "SEZ Exports with payment",
                Code = "SEWP"
            },
            new ListCodeItem
            {
                Name = "SEZ exports without payment",
                Code = "SEWOP"
            },
            new ListCodeItem
            {
                Name = "Intra state supplies attracting igst",
                Code = "CBW"
            }
        };

        /// <summary>
        /// Every code starts with ISD, and ISD is also a prefix of ISDCN and ISDDN, so only
        /// whole-code matching separates them.
        /// </summary>
        public static IList<ListCodeItem> IsdDocType { get; set; } = new List<ListCodeItem>()
        {
            new ListCodeItem
            {
                Name = "Document",
                Code = "ISD"
            },
            new ListCodeItem
            {
                Name = "Credit Note",
                Code = "ISDCN"
            },
            new ListCodeItem
            {
                Name = "Debit Note",
                Code = "ISDDN"
            }
        };

        /// <summary>
        /// Lowercase two-letter codes. An ordinal comparison with uppercase input such as "IP"
        /// finds no match.
        /// </summary>
        public static IList<ListCodeItem> ITCEligibilityType { get; set; } = new List<ListCodeItem>()
        {
            new ListCodeItem
            {
                Name = "Input",
                Code = "ip"
            },
             new ListCodeItem
            {
                Name = "Capital Goods",
                Code = "cp"
            },
              new ListCodeItem
            {
                Name = "Input Service",
                Code = "is"
            },
            new ListCodeItem
            {
                Name = "Ineligible for ITC",
                Code = "no"
            }
        };

        /// <summary>
        /// The ip, cp and no entries of ITCEligibilityType, without is.
        /// </summary>
        public static IList<ListCodeItem> ImpgITCEligibilityType { get; set; } = new List<ListCodeItem>()
        {
            new ListCodeItem
            {
                Name = "Input",
                Code = "ip"
            },
             new ListCodeItem
            {
                Name = "Capital Goods",
                Code = "cp"
            },
            new ListCodeItem
            {
                Name = "Ineligible for ITC",
                Code = "no"
            }
        };

        /// <summary>
        /// Only is and no. Apart from the shared no, it complements ImpgITCEligibilityType.
        /// </summary>
        public static IList<ListCodeItem> ImpsITCEligibilityType { get; set; } = new List<ListCodeItem>()
        {
             new ListCodeItem
            {
                Name = "Input Service",
                Code = "is"
            },
            new ListCodeItem
            {
                Name = "Ineligible for ITC",
                Code = "no"
            }
        };
        /// <summary>
        /// Same codes as GSTR1.NoteType, with the shorter names Credit and Debit.
        /// </summary>
        public static IList<ListCodeItem> NoteType { get; set; } = new List<ListCodeItem>()
        {
            new ListCodeItem
            {
                Name = "Credit",
                Code = "C"
            },
            new ListCodeItem
            {
                Name = "Debit",
                Code = "D"
            },
            new ListCodeItem
            {
                Name = "Refund Voucher",
                Code = "R"
            }
        };
        /// <summary>
        /// INTRA comes first, the reverse of GSTR1.SupplyTypeList.
        /// </summary>
        public static List<string> B2BURSupplyType { get; set; } = new List<string>()
        {
            "INTRA",
            "INTER"
        };

        /// <summary>
        /// Six types. Two of them, B2B Reverse Charge and IMPG SEZ, contain spaces, so matching
        /// must include the space exactly.
        /// </summary>
        public static List<string> CDNRApplicableTypeList { get; set; } = new List<string>()
        {
            "B2B",
            "B2B Reverse Charge",
             "B2BUR",
            "IMPS",
             "IMPG",
            "IMPG SEZ"
        };
        /// <summary>
        /// Three types, each also found in CDNRApplicableTypeList.
        /// </summary>
        public static List<string> AdvApplicableTypeList { get; set; } = new List<string>()
        {
            "B2B Reverse Charge",
             "B2BUR",
             "IMPS"
        };
        /// <summary>
        /// The same two strings, in the same order, as GSTR4List.CDNURInwardSupplyType, but held in
        /// a separate list.
        /// </summary>
        public static List<string> CDNRURInvTypeList { get; set; } = new List<string>()
        {
             "B2BUR",
            "IMPS"
        };
    }
}
