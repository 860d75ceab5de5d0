/*
 * Builds the fixed code/name lists that the screens bind to and that turn stored codes back into
 * readable text. ListCodeItem holds the GSTR-2B lists as static properties, and its FilingPeriods
 * initialiser calls SharedLists.Months, so setting up ListCodeItem's statics also runs the
 * SharedLists static constructor. SharedLists fills all of its lists once, in that constructor,
 * using three builders: Months for the April-to-March months, Codes for code/name pairs, and Years
 * for financial-year labels up to the current year. Every builder returns a new list, so one list
 * can be changed without touching another, as MonthListWithAll is.
 */
using System;
using System.Collections.Generic;
using Syncfusion.UI.Xaml.Grid;

namespace EvviTo.Controls
{
    /// <summary>
    /// The GSTR-2B code lists the reconciliation reports turn back into readable text.
    /// </summary>
    public partial class ListCodeItem
    {
        /// <summary>
        /// Month part ("MM") of a filing period.
        /// </summary>
        public static IList<ListCodeItem> FilingPeriods { get; set; } = SharedLists.Months();

        /// <summary>
        /// Document type codes of GSTR-2B rows; each item pairs the one-letter Code that a row
        /// carries with the Name shown for it.
        /// </summary>
        public static IList<ListCodeItem> D_DocTypes { get; set; } = new List<ListCodeItem>
        {
            new ListCodeItem { Name = "Invoice", Code = "I" },
            new ListCodeItem { Name = "Credit Note", Code = "C" },
            new ListCodeItem { Name = "Debit Note", Code = "D" }
        };

        /// <summary>
        /// Inward supply type codes with their display names; the same five supplies appear as
        /// plain text, without codes, in SharedLists.InvTypeList.
        /// </summary>
        public static IList<ListCodeItem> E_InwardSupplyTypes { get; set; } = new List<ListCodeItem>
        {
            new ListCodeItem { Name = "Regular", Code = "R" },
            new ListCodeItem { Name = "SEZ supplies with payment", Code = "SEZWP" },
            new ListCodeItem { Name = "SEZ supplies without payment", Code = "SEZWOP" },
            new ListCodeItem { Name = "Deemed Exports", Code = "DE" },
            new ListCodeItem { Name = "Intra-State supplies attracting IGST", Code = "CBW" }
        };

        /// <summary>
        /// ITC availability codes; SharedLists.ItcAvailibilityList holds the same three code/name
        /// pairs.
        /// </summary>
        public static IList<ListCodeItem> ITCAvailbilityCodes { get; set; } = new List<ListCodeItem>
        {
            new ListCodeItem { Name = "Yes", Code = "Y" },
            new ListCodeItem { Name = "No", Code = "N" },
            new ListCodeItem { Name = "Temporary", Code = "T" }
        };

        /// <summary>
        /// Reasons why ITC is not available, keyed by code; apart from the blank first item these
        /// are the pairs of SharedLists.ReasonForItcUnavailibilityList.
        /// </summary>
        public static IList<ListCodeItem> A_ECO_ITCNotAvails { get; set; } = new List<ListCodeItem>
        {
            new ListCodeItem { Name = "", Code = "" },
            new ListCodeItem { Name = "POS and supplier state are same but recipient state is different", Code = "P" },
            new ListCodeItem { Name = "Return filed post annual cut-off", Code = "C" }
        };
    }

    /// <summary>
    /// The values of the shared lists: the GST codes the screens select from and look up.
    /// </summary>
    public static partial class SharedLists
    {
        /// <summary>
        /// Month codes of a financial year in order, with "04" first and "03" last. Months reads
        /// this array and MonthNames by the same index and stops at this array's length, so the two
        /// arrays must keep the same length and order.
        /// </summary>
        private static readonly string[] MonthCodes = { "04", "05", "06", "07", "08", "09", "10", "11", "12", "01", "02", "03" };
        /// <summary>
        /// Short month names, paired by index with MonthCodes: index 0 is Apr / "04" and index 9 is
        /// Jan / "01".
        /// </summary>
        private static readonly string[] MonthNames = { "Apr", "May", "Jun", "Jul", "Aug", "Sep", "Oct", "Nov", "Dec", "Jan", "Feb", "Mar" };

        /// <summary>
        /// The months of a financial year, April to March, coded "MM".
        /// </summary>
        internal static List<ListCodeItem> Months()
        {
            // A new list is made on every call, so callers that insert into the result or extend
            // it (MonthListWithAll, the Excel period list) change only their own copy.
            var list = new List<ListCodeItem>();
            // Runs over the length of MonthCodes, which gives twelve items, from Apr / "04" to Mar
            // / "03".
            for (int i = 0; i < MonthCodes.Length; i++)
                list.Add(new ListCodeItem { Name = MonthNames[i], Code = MonthCodes[i] });
            return list;
        }

        /// <summary>
        /// Turns a flat argument list, read as code, name, code, name, into items and keeps the
        /// argument order. For example, Codes("M", "Monthly", "Q", "Quarterly") gives M/Monthly and
        /// then Q/Quarterly.
        /// </summary>
        private static List<ListCodeItem> Codes(params string[] codeNamePairs)
        {
            var list = new List<ListCodeItem>();
            // The i + 1 < Length test stops before a trailing code that has no name. Five
            // arguments give two items and the fifth is dropped, and no arguments give an empty
            // list.
            for (int i = 0; i + 1 < codeNamePairs.Length; i += 2)
                list.Add(new ListCodeItem { Code = codeNamePairs[i], Name = codeNamePairs[i + 1] });
            return list;
        }

        /// <summary>
        /// Financial years "yyyy-yyyy" from the first one up to the current one, latest first.
        /// </summary>
        private static List<string> Years(int firstStartYear)
        {
            var list = new List<string>();
            // The start year of the current financial year is the first four characters of what
            // Shared.GetFinancialYearFromInvoiceDate returns for today, parsed as a number. That
            // string has to begin with four digits, or Convert.ToInt32 throws.
            int current = Convert.ToInt32(Shared.GetFinancialYearFromInvoiceDate(DateTime.Today).Substring(0, 4));
            // Counts down, so the latest year comes first. With a current start year of 2024 and
            // firstStartYear 2020, the list is "2024-2025", "2023-2024" down to "2020-2021", five
            // entries. A firstStartYear later than the current year gives an empty list.
            for (int y = current; y >= firstStartYear; y--)
                list.Add(y.ToString() + "-" + (y + 1).ToString());
            return list;
        }

        /// <summary>
        /// Runs once, on the first use of SharedLists, and fills every list. The static month
        /// arrays above are initialised before this body runs, so the Months calls here find them
        /// set.
        /// </summary>
        static SharedLists()
        {
            // The codes are two-digit strings, and the text after each code is what is shown.
            NatureBusinessList = Codes(
                "01", "Bonded Warehouse",
                "02", "EOU / STP / EHTP",
                "03", "Export",
                "04", "Factory / Manufacturing",
                "05", "Import",
                "06", "Supplier of Services",
                "07", "Leasing Business",
                "08", "Office / Sale Office",
                "09", "Recipient of Goods or Services",
                "10", "Retail Business",
                "11", "Warehouse / Depot",
                "12", "Wholesale Business",
                "13", "Works Contract",
                "14", "Input Service Distributor (ISD)",
                "15", "Others");

            // Plain text lists like this one hold only the shown text, with no code to look up.
            DocUploadTypeList = new List<string> { "Invoice", "Credit Note", "Debit Note", "Advance Receipt", "Bill of Entry" };

            // Maps each shown name to Syncfusion's GridSelectionUnit value, so the chosen item
            // carries the grid's own enum value rather than a string code.
            GridSelectionUnitType = new List<ListCodeSelectionUnitItem>
            {
                new ListCodeSelectionUnitItem { Name = "Row", Code = GridSelectionUnit.Row },
                new ListCodeSelectionUnitItem { Name = "Cell", Code = GridSelectionUnit.Cell },
                new ListCodeSelectionUnitItem { Name = "Any", Code = GridSelectionUnit.Any }
            };

            RejectionRemarkList = Codes(
                "01", "Invoice not received",
                "02", "Goods / services not received",
                "03", "Wrong GSTIN",
                "04", "Wrong invoice value",
                "05", "Wrong tax amount",
                "06", "Duplicate invoice",
                "07", "Others");

            // State codes are in ascending order except at the end, where 97 comes before 96; the
            // GSTR-9C copy below depends on this order.
            StateCodeList = Codes(
                "01", "Jammu and Kashmir", "02", "Himachal Pradesh", "03", "Punjab", "04", "Chandigarh",
                "05", "Uttarakhand", "06", "Haryana", "07", "Delhi", "08", "Rajasthan", "09", "Uttar Pradesh",
                "10", "Bihar", "11", "Sikkim", "12", "Arunachal Pradesh", "13", "Nagaland", "14", "Manipur",
                "15", "Mizoram", "16", "Tripura", "17", "Meghalaya", "18", "Assam", "19", "West Bengal",
                "20", "Jharkhand", "21", "Odisha", "22", "Chhattisgarh", "23", "Madhya Pradesh", "24", "Gujarat",
                "26", "Dadra and Nagar Haveli and Daman and Diu", "27", "Maharashtra", "29", "Karnataka",
                "30", "Goa", "31", "Lakshadweep", "32", "Kerala", "33", "Tamil Nadu", "34", "Puducherry",
                "35", "Andaman and Nicobar Islands", "36", "Telangana", "37", "Andhra Pradesh", "38", "Ladakh",
                "97", "Other Territory", "96", "Other Country");
            // A new list copied from StateCodeList, so the removal below leaves StateCodeList
            // whole.
            StateCodeListGstr9C = new List<ListCodeItem>(StateCodeList);
            // The last entry is 96 / Other Country, so the GSTR-9C list ends at 97 / Other
            // Territory. Reordering the pairs above would change which entry is dropped.
            StateCodeListGstr9C.RemoveAt(StateCodeListGstr9C.Count - 1);

            // Years is computed from today only once, when the lists are filled. A session that
            // runs across the start of a financial year keeps the latest year it started with.
            YearList = Years(2017);
            // A fixed list rather than a Years call, so it does not grow over time. It ends at
            // 2019-2020, the year before Gstr9CNewYearList starts.
            Gstr9COldYearList = new List<string> { "2017-2018", "2018-2019", "2019-2020" };
            Gstr9CNewYearList = Years(2020);
            // Starts from 2019-2020 and runs up to the current year, latest first.
            PreferenceYearList = Years(2019);
            SerachList = new List<string> { "GSTIN", "PAN" };
            ApplicableReturnList = new List<string> { "GSTR1", "GSTR3B", "GSTR4", "GSTR5", "GSTR6", "GSTR7", "GSTR8", "GSTR9", "GSTR9A", "GSTR9C", "CMP08", "ITC04" };

            MonthList = Months();
            // A second, separate Months() list, so that inserting "All" does not reach MonthList.
            MonthListWithAll = Months();
            // "All" goes to index 0 with code "00", ahead of "04", so Apr becomes item 1.
            MonthListWithAll.Insert(0, new ListCodeItem { Name = "All", Code = "00" });

            // Holds the same pairs as TaxPeriodList, ReturnPreferenceTypeList and
            // ReturnPreferenceTypeResponseList, but each of these is its own list object.
            ReturnProfileTypeList = Codes("M", "Monthly", "Q", "Quarterly");
            TaxPayerTypeList = Codes(
                "NT", "Normal Taxpayer",
                "CO", "Composition",
                "CS", "Casual Taxable Person",
                "ISD", "Input Service Distributor",
                "NR", "Non Resident",
                "TDS", "Tax Deductor",
                "TCS", "Tax Collector",
                "UN", "UN Body / Embassy",
                "OIDAR", "Online Information Database Access and Retrieval");
            // Adds Y / Annual to the Monthly and Quarterly pair.
            PeriodicityOfReturnList = Codes("M", "Monthly", "Q", "Quarterly", "Y", "Annual");

            // The period of a filed return as the portal codes it ("MM", quarters 13-16, half-years 17-18,
            // the year 19), named as the return screens store it in RetFileStatus.RetPeriod.
            var excelMonths = Months();
            // The result has 19 items: the twelve months first, then codes 13 to 19.
            excelMonths.AddRange(Codes("13", "Apr-Jun", "14", "Jul-Sep", "15", "Oct-Dec", "16", "Jan-Mar", "17", "Apr-Sep", "18", "Oct-Mar", "19", "Apr-Mar"));
            ExcelMonthList = excelMonths;

            // A quarter is coded by the month that ends it, as quarterly returns file it.
            QuarterList = Codes("06", "Apr-Jun", "09", "Jul-Sep", "12", "Oct-Dec", "03", "Jan-Mar");
            // Codes 13 to 16 are the quarter codes of ExcelMonthList, here with longer names.
            QuarterListNew = Codes("13", "Quarter 1 (Apr-Jun)", "14", "Quarter 2 (Jul-Sep)", "15", "Quarter 3 (Oct-Dec)", "16", "Quarter 4 (Jan-Mar)");
            // QuarterList with an All / "00" item first, built in one call rather than by an
            // insert.
            QuarterListWithAll = Codes("00", "All", "06", "Apr-Jun", "09", "Jul-Sep", "12", "Oct-Dec", "03", "Jan-Mar");
            TaxPeriodList = Codes("M", "Monthly", "Q", "Quarterly");

            // Return statuses keyed by short code; FilingStatus below holds three of these names
            // as plain text.
            StatusList = Codes("FIL", "Filed", "NF", "Not Filed", "SUB", "Submitted", "SAV", "Saved");
            // Processing status codes; each code is one to three letters long.
            StatusCodeList = Codes(
                "P", "Processed",
                "PE", "Processed with Error",
                "ER", "Error",
                "IP", "In Progress",
                "REC", "Received");

            AccountTypeList = new List<string> { "Savings", "Current", "Cash Credit", "Overdraft", "NRE", "Others" };
            // Each code is the first three letters of its name in upper case, for example LES for
            // Leased.
            NatureOfPossessionOfPremisesList = Codes("OWN", "Own", "LES", "Leased", "REN", "Rented", "CON", "Consent", "SHA", "Shared", "OTH", "Others");
            GenderList = new List<string> { "Male", "Female", "Others" };
            // Holds the same three pairs as ModulePermissionList, kept as a separate list.
            WebAccessPermissionList = Codes("N", "No Access", "R", "Read Only", "W", "Read and Write");
            SoftwareUploadFlag = Codes("N", "Not Uploaded", "U", "Uploaded", "E", "Upload Error", "M", "Modified", "D", "Deleted");
            ModulePermissionList = Codes("N", "No Access", "R", "Read Only", "W", "Read and Write");
            GoodsOrServiceList = Codes("G", "Goods", "S", "Services");

            // Unit quantity codes, code first and then name; BOX and NA use the same text for
            // both.
            UQCList = Codes(
                "BAG", "BAGS", "BAL", "BALE", "BDL", "BUNDLES", "BKL", "BUCKLES", "BOU", "BILLIONS OF UNITS",
                "BOX", "BOX", "BTL", "BOTTLES", "BUN", "BUNCHES", "CAN", "CANS", "CBM", "CUBIC METER",
                "CCM", "CUBIC CENTIMETER", "CMS", "CENTIMETER", "CTN", "CARTONS", "DOZ", "DOZEN", "DRM", "DRUM",
                "GGR", "GREAT GROSS", "GMS", "GRAMS", "GRS", "GROSS", "GYD", "GROSS YARDS", "KGS", "KILOGRAMS",
                "KLR", "KILOLITER", "KME", "KILOMETRE", "LTR", "LITRES", "MLT", "MILILITRE", "MTR", "METERS",
                "MTS", "METRIC TON", "NOS", "NUMBERS", "PAC", "PACKS", "PCS", "PIECES", "PRS", "PAIRS",
                "QTL", "QUINTAL", "ROL", "ROLLS", "SET", "SETS", "SQF", "SQUARE FEET", "SQM", "SQUARE METERS",
                "SQY", "SQUARE YARDS", "TBS", "TABLETS", "TGM", "TEN GROSS", "THD", "THOUSANDS", "TON", "TONNES",
                "TUB", "TUBES", "UGS", "US GALLONS", "UNT", "UNITS", "YDS", "YARDS", "OTH", "OTHERS", "NA", "NA");

            // The codes in this list are lower case, unlike those of the other coded lists.
            GoodsOrServiceOrCapitalList = Codes("ip", "Inputs", "is", "Input Services", "cp", "Capital Goods", "no", "Ineligible");
            CreditDebitNoteTypeList = Codes("C", "Credit Note", "D", "Debit Note");
            YesNoList = Codes("Y", "Yes", "N", "No");
            // Holds the same code/name pairs as ListCodeItem.ITCAvailbilityCodes.
            ItcAvailibilityList = Codes("Y", "Yes", "N", "No", "T", "Temporary");
            // ListCodeItem.A_ECO_ITCNotAvails without its blank first item.
            ReasonForItcUnavailibilityList = Codes("P", "POS and supplier state are same but recipient state is different", "C", "Return filed post annual cut-off");
            // Uses the same codes, R and N, as ISDAmendmentTypeList, worded for notes rather than
            // ISD documents.
            AmendmentTypeList = Codes("R", "Receiver GSTIN Amended", "N", "Note Number / Date / Value Amended");
            ISDAmendmentTypeList = Codes("R", "Recipient GSTIN Amended", "N", "Document Number / Date / Value Amended");
            // Plain strings that carry their two-digit code as a prefix, for example "01-Sales
            // Return"; there is no separate Code field.
            CDNReasonList = new List<string>
            {
                "01-Sales Return", "02-Post Sale Discount", "03-Deficiency in services", "04-Correction in Invoice",
                "05-Change in POS", "06-Finalization of Provisional assessment", "07-Others"
            };
            // A one-item list for a choice that can only be Y / Yes.
            YesList = Codes("Y", "Yes");
            ConstitutionList = new List<string>
            {
                "Proprietorship", "Partnership", "Hindu Undivided Family", "Private Limited Company", "Public Limited Company",
                "Society/ Club/ Trust/ AOP", "Government Department", "Public Sector Undertaking", "Unlimited Company",
                "Limited Liability Partnership", "Local Authority", "Statutory Body", "Foreign Company", "Foreign Limited Liability Partnership", "Others"
            };
            SignType = new List<string> { "DSC", "EVC" };
            // The DSC-only subset of SignType.
            SignTypeDSC = new List<string> { "DSC" };
            FilingMode = new List<string> { "Online", "Offline" };
            FilingStatus = new List<string> { "Filed", "Not Filed", "Submitted" };
            // Holds ApplicableReturnList without GSTR5 and GSTR8.
            ReturnFileFormList = new List<string> { "GSTR1", "GSTR3B", "GSTR4", "GSTR6", "GSTR7", "GSTR9", "GSTR9A", "GSTR9C", "CMP08", "ITC04" };
            InvTypeList = new List<string> { "Regular", "SEZ supplies with payment", "SEZ supplies without payment", "Deemed Exp", "Intra-State supplies attracting IGST" };
            SupplyTypeList = new List<string> { "Inter State", "Intra State" };
            ExportTypeList = new List<string> { "WPAY", "WOPAY" };
            EcommerceTypeList = new List<string> { "E", "OE" };
            RegistrationTypeList = new List<string> { "Regular", "Composition", "Unregistered", "Consumer", "SEZ", "UIN Holders" };
            // Coded counterpart of most of RegistrationTypeList, with codes one to three letters
            // long.
            RegTypeList = Codes("R", "Regular", "C", "Composition", "U", "Unregistered", "SEZ", "SEZ", "UIN", "UIN Holders");
            TransactionTypeList = Codes("B2B", "Business to Business", "B2C", "Business to Consumer", "EXP", "Export", "IMP", "Import");
            GSTNTypeList = new List<string> { "Normal", "Composition", "ISD", "TDS", "TCS", "Non Resident", "Casual" };
            MasterTypeList = new List<string> { "Customer", "Supplier", "Item" };
            CategoryList = new List<string> { "Goods", "Services" };
            CustomerStatusList = new List<string> { "Active", "Cancelled", "Suspended", "Inactive" };
            // Holds the same values as SupplyTypeList, kept as a separate list.
            SupplierSupplyTypeList = new List<string> { "Inter State", "Intra State" };
            TranYesNoList = new List<string> { "Yes", "No" };
            TranFormTypeList = new List<string> { "C-Form", "F-Form", "H/I-Form", "E1/E2-Form" };
            DutyTypeList = new List<string> { "Central Excise", "Additional Customs Duty (CVD)", "Special Additional Duty (SAD)", "Service Tax", "VAT" };
            InputTypeList = new List<string> { "Inputs", "Input Services", "Capital Goods" };
            JobTypeList = new List<string> { "Sent to Job Worker", "Received from Principal" };
            GoodTypeList = new List<string> { "Inputs", "Semi-finished goods", "Finished goods", "Capital Goods" };
            ReturnPreferenceTypeList = Codes("M", "Monthly", "Q", "Quarterly");
            ReturnPreferenceTypeResponseList = Codes("M", "Monthly", "Q", "Quarterly");
            // Quarter labels Q1 to Q4 as plain text, without the month codes that QuarterList
            // uses.
            PreferenceQuarterList = new List<string> { "Q1", "Q2", "Q3", "Q4" };
        }
    }
}
