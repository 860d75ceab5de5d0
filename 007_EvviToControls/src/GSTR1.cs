/*
 * Holds fixed lookup tables for GSTR1, mostly lists of items that pair a display Name with a Code.
 * Static initializers build every list once, when the class is first used, and all callers share
 * those same instances. Each list is a mutable List behind a public setter, so adding, removing or
 * replacing entries changes it for every consumer. Codes are unique only within one list: "D" is
 * Delete in the action-flag lists but Debit Note in NoteType, so a Code must be resolved against
 * the list it came from. DocIssuedNatureOfDocList uses integer codes, and four lists are plain
 * strings with no separate Name.
 */
using System;
using System.Collections.Generic;

namespace EvviTo.Controls
{
    public static class GSTR1
    {
        /// <summary>
        /// Six flags in the order A, R, P, D, N, U. CDNRActionFlag repeats the same six codes and
        /// names, but it is a separate list object, so editing one leaves the other unchanged.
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
                Name = "Delete",
                Code = "D"
            },
            new ListCodeItem
            {
                Name = "No Action",
                Code = "N"
            },
            new ListCodeItem
            {
                Name = "Uploaded",
                Code = "U"
            }
        };

        /// <summary>
        /// Here N means New, not No Action as in B2BActionFlag, and E means Existing. A code taken
        /// from one flag list cannot be shown with another list's names.
        /// </summary>
        public static IList<ListCodeItem> EcomActionFlag { get; set; } = new List<ListCodeItem>()
        {
            new ListCodeItem
            {
                Name = "Delete",
                Code = "D"
            },
            new ListCodeItem
            {
                Name = "New",
                Code = "N"
            },
            new ListCodeItem
            {
                Name = "Existing",
                Code = "E"
            },
            new ListCodeItem
            {
                Name = "Uploaded",
                Code = "U"
            }
        };

        /// <summary>
        /// Codes run from one to five letters (R, DE, SEWP, SEWOP, CBW), so they must be compared
        /// as whole strings. GSTR2List and GSTR6AList hold lists with these same codes, but the
        /// Name given to CBW differs there.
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
                Name = "Sale from Custom Bonded Warehouse",
                Code = "CBW"
            }
        };

        /// <summary>
        /// Only Delete and Uploaded, in that order. The same two-item shape recurs in
        /// ExportActionFlag, B2CSActionFlag, NilActionFlag, ATActionFlag, TXPDActionFlag,
        /// HSNActionFlag and DocIssuedActionFlag, each built as its own list.
        /// </summary>
        public static IList<ListCodeItem> B2CLActionFlag { get; set; } = new List<ListCodeItem>()
        {
            new ListCodeItem
            {
                Name = "Delete",
                Code = "D"
            },
            new ListCodeItem
            {
                Name = "Uploaded",
                Code = "U"
            }
        };

        /// <summary>
        /// Same two entries as B2CLActionFlag, held in a separate list, so changes made here stay
        /// local to export rows.
        /// </summary>
        public static IList<ListCodeItem> ExportActionFlag { get; set; } = new List<ListCodeItem>()
        {
            new ListCodeItem
            {
                Name = "Delete",
                Code = "D"
            },
            new ListCodeItem
            {
                Name = "Uploaded",
                Code = "U"
            }
        };
        /// <summary>
        /// The codes WPAY and WOPAY differ from the EXPWP and EXPWOP strings in CDNURTypeList, so
        /// values from the two lists cannot be swapped for each other.
        /// </summary>
        public static IList<ListCodeItem> ExportType { get; set; } = new List<ListCodeItem>()
        {
            new ListCodeItem
            {
                Name = "With Payment",
                Code = "WPAY"
            },
            new ListCodeItem
            {
                Name = "Without Payment",
                Code = "WOPAY"
            }
        };
        /// <summary>
        /// Delete and Uploaded again, in their own list instance, separate from B2CLActionFlag.
        /// </summary>
        public static IList<ListCodeItem> B2CSActionFlag { get; set; } = new List<ListCodeItem>()
        {
            new ListCodeItem
            {
                Name = "Delete",
                Code = "D"
            },
            new ListCodeItem
            {
                Name = "Uploaded",
                Code = "U"
            }
        };

        /// <summary>
        /// Plain strings, so the text shown is also the stored value. The order is INTER then
        /// INTRA, while GSTR2List.B2BURSupplyType has the reverse order, which matters to any code
        /// that takes the first item as a default.
        /// </summary>
        public static List<string> SupplyTypeList { get; set; } = new List<string>()
        {
            "INTER",
            "INTRA"
        };

        /// <summary>
        /// Two codes, E and OE, distinguished only by their display names. Matching must use the
        /// full code.
        /// </summary>
        public static IList<ListCodeItem> B2CSEComType { get; set; } = new List<ListCodeItem>()
        {
            new ListCodeItem
            {
                Name = "Ecom",
                Code = "E"
            },
            new ListCodeItem
            {
                Name = "Other than Ecom",
                Code = "OE"
            }

        };

        /// <summary>
        /// Delete and Uploaded, in a list separate from the other two-item flag lists.
        /// </summary>
        public static IList<ListCodeItem> NilActionFlag { get; set; } = new List<ListCodeItem>()
        {
            new ListCodeItem
            {
                Name = "Delete",
                Code = "D"
            },
            new ListCodeItem
            {
                Name = "Uploaded",
                Code = "U"
            }
        };

        /// <summary>
        /// The codes combine an INTR or INTRA stem with a B2B or B2C suffix. "INTR" is a prefix of
        /// all four codes, so only a whole-string comparison tells INTRB2B apart from INTRAB2B.
        /// </summary>
        public static IList<ListCodeItem> NilSupplyTypeList { get; set; } = new List<ListCodeItem>()
        {
            new ListCodeItem
            {
                Name = "Inter-State Supplies to Registered Persons",
                Code = "INTRB2B"
            },
            new ListCodeItem
            {
                Name = "Inter-State Supplies to Unregistered Persons",
                Code = "INTRB2C"
            },
             new ListCodeItem
            {
                Name = "Intra- State Supplies to Registered Persons",
                Code = "INTRAB2B"
            },
            new ListCodeItem
            {
                Name = "Intra- State Supplies to Unregistered Persons",
                Code = "INTRAB2C"
            }
        };

        /// <summary>
        /// Same codes and names, in the same order, as B2BActionFlag, but a distinct list instance.
        /// </summary>
        public static IList<ListCodeItem> CDNRActionFlag { get; set; } = new List<ListCodeItem>()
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
                Name = "Delete",
                Code = "D"
            },
            new ListCodeItem
            {
                Name = "No Action",
                Code = "N"
            },
            new ListCodeItem
            {
                Name = "Uploaded",
                Code = "U"
            }
        };

        /// <summary>
        /// C, D and R. Here D means Debit Note, so a code must not be read against an action-flag
        /// list, where D is Delete.
        /// </summary>
        public static IList<ListCodeItem> NoteType { get; set; } = new List<ListCodeItem>()
        {
            new ListCodeItem
            {
                Name = "Credit Note",
                Code = "C"
            },
            new ListCodeItem
            {
                Name = "Debit Note",
                Code = "D"
            },
            new ListCodeItem
            {
                Name = "Refund Voucher",
                Code = "R"
            }
        };

        /// <summary>
        /// Four of B2BActionFlag's codes: A, R, D, U. Pending and No Action are left out.
        /// </summary>
        public static IList<ListCodeItem> CDNURActionFlag { get; set; } = new List<ListCodeItem>()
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
                Name = "Delete",
                Code = "D"
            },
            new ListCodeItem
            {
                Name = "Uploaded",
                Code = "U"
            }
        };

        /// <summary>
        /// Plain strings used directly as both display text and value. There are three types, and
        /// the two export entries come first.
        /// </summary>
        public static List<string> CDNURTypeList { get; set; } = new List<string>()
        {
            "EXPWP",
            "EXPWOP",
            "B2CL"
        };

        /// <summary>
        /// Delete and Uploaded, held in its own list.
        /// </summary>
        public static IList<ListCodeItem> ATActionFlag { get; set; } = new List<ListCodeItem>()
        {
            new ListCodeItem
            {
                Name = "Delete",
                Code = "D"
            },
            new ListCodeItem
            {
                Name = "Uploaded",
                Code = "U"
            }
        };

        /// <summary>
        /// Same two entries as ATActionFlag, but a separate object, so editing one does not touch
        /// the other.
        /// </summary>
        public static IList<ListCodeItem> TXPDActionFlag { get; set; } = new List<ListCodeItem>()
        {
            new ListCodeItem
            {
                Name = "Delete",
                Code = "D"
            },
            new ListCodeItem
            {
                Name = "Uploaded",
                Code = "U"
            }
        };

        /// <summary>
        /// Delete and Uploaded, kept in a list of its own.
        /// </summary>
        public static IList<ListCodeItem> HSNActionFlag { get; set; } = new List<ListCodeItem>()
        {
            new ListCodeItem
            {
                Name = "Delete",
                Code = "D"
            },
            new ListCodeItem
            {
                Name = "Uploaded",
                Code = "U"
            }
        };

        /// <summary>
        /// Delete and Uploaded again, separate from the flag lists above.
        /// </summary>
        public static IList<ListCodeItem> DocIssuedActionFlag { get; set; } = new List<ListCodeItem>()
        {
            new ListCodeItem
            {
                Name = "Delete",
                Code = "D"
            },
            new ListCodeItem
            {
                Name = "Uploaded",
                Code = "U"
            }
        };
        /// <summary>
        /// Integer codes 1 to 12 in ascending order with no gaps, so each Code equals its position
        /// plus one. Inserting an item in the middle breaks that match unless the later codes are
        /// renumbered. The trailing comma after the last item is allowed by the initializer syntax.
        /// </summary>
        public static IList<ListCodeIntItem> DocIssuedNatureOfDocList { get; set; } = new List<ListCodeIntItem>()
        {
            new ListCodeIntItem
            {
                Name ="Invoices for outward supply",
                Code=1
            },
              new ListCodeIntItem
            {
                Name ="Invoices for inward supply from unregistered person",
                Code=2
            },
            new ListCodeIntItem
            {
                Name ="Revised Invoice",
                Code=3
            },
             new ListCodeIntItem
            {
                Name ="Debit Note",
                Code=4
            },
              new ListCodeIntItem
            {
                Name ="Credit Note",
                Code=5
            },
               new ListCodeIntItem
            {
                Name ="Receipt voucher",
                Code=6
            },
              new ListCodeIntItem
            {
                Name ="Payment Voucher",
                Code=7
            },
                new ListCodeIntItem
            {
                Name ="Refund voucher",
                Code=8
            },
               new ListCodeIntItem
            {
                Name ="Delivery Challan for job work",
                Code=9
            },
               new ListCodeIntItem
            {
                Name ="Delivery Challan for supply on approval",
                Code=10
            },
               new ListCodeIntItem
            {
                Name ="Delivery Challan in case of liquid gas",
                Code=11
            },
               new ListCodeIntItem
            {
                Name ="Delivery Challan in cases other than by way of supply (excluding above)",
                Code=12
            },
        };

        /// <summary>
        /// Three types. It has the same entries as AdvApplicableTypeList below except B2CS.
        /// </summary>
        public static List<string> CDNRApplicableTypeList { get; set; } = new List<string>()
        {
             "B2B",
            "B2CL",
             "Export"
        };
        /// <summary>
        /// Four types: the three in CDNRApplicableTypeList plus B2CS, which sits third.
        /// </summary>
        public static List<string> AdvApplicableTypeList { get; set; } = new List<string>()
        {
            "B2B",
            "B2CL",
             "B2CS",
            "Export"
        };
    }
}
