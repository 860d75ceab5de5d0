/*
 * Holds the row tests and value pickers that sort auto-populated GSTR-3B detail rows into their
 * summary points for the GSTR3BUpload control. SummaryPointFilters has no fields, so every member
 * works only from the row passed in and calls may come in any order. Detail rows are matched on
 * PointNo, either by a prefix that ends in a hyphen (such as "9A-") or by an exact code (such as
 * "4B2"). Summary rows are matched on the full NatureOfSupply text. Each member takes one row and
 * returns a bool or a nullable double, so it fits any Func<T, bool> or Func<T, double?> slot.
 */
using System;
using System.IO.Compression;
using System.Windows;
using System.Windows.Controls;
using EvviTo.API;
using EvviTo.Controls.Common;
using static EvviTo.Core.GSTR3B;
using static EvviTo.Core.GSTR3B.Gstr3BAutoPopulationDtls;

namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// Interaction logic for GSTR3BUpload.xaml
    /// </summary>
    public partial class GSTR3BUpload : ApiUCBase
    {
        private sealed partial class SummaryPointFilters
        {
            /// <summary>
            /// Matches all-other-ITC rows whose PointNo starts with "3_Part A_I-". The trailing
            /// hyphen keeps out "3_Part A_II-..." and "3_Part A_IV-...", because those carry "I" or
            /// "V" where this prefix has "-". StartsWith(string) compares by the current culture,
            /// and a null PointNo throws NullReferenceException instead of returning false.
            /// </summary>
            internal bool AllOtherItcIn3PartAI(Gstr3BAutoDetailsEligibleItcAllOtherItc x)
            {
                return x.PointNo.StartsWith("3_Part A_I-");
            }

            /// <summary>
            /// Same prefix rule for "3_Part B_I-". The same prefix also appears in
            /// ReversedOtherIn3PartBI, ItcRevChargeIn3PartBI and ItcIsdIn3PartBI, but each of those
            /// takes a different row type.
            /// </summary>
            internal bool AllOtherItcIn3PartBI(Gstr3BAutoDetailsEligibleItcAllOtherItc x)
            {
                return x.PointNo.StartsWith("3_Part B_I-");
            }

            /// <summary>
            /// Differs from the part-3 test only in the leading digit. A PointNo of "3_Part B_I-x"
            /// fails here and "4_Part B_I-x" passes.
            /// </summary>
            internal bool AllOtherItcIn4PartBI(Gstr3BAutoDetailsEligibleItcAllOtherItc x)
            {
                return x.PointNo.StartsWith("4_Part B_I-");
            }

            /// <summary>
            /// Exact match on "4A5" using string ==, which is ordinal and case-sensitive. It
            /// returns false for a null PointNo and does not throw. "4A5-1" and " 4A5" are
            /// rejected, unlike the prefix tests above.
            /// </summary>
            internal bool Is4A5ItcRow1(Gstr3BAutoEligibleITC x)
            {
                return x.PointNo == "4A5";
            }

            /// <summary>
            /// Same test as Row1. The row number in the name does not enter the check, so a given
            /// row gets the same answer from every Is4A5ItcRowN.
            /// </summary>
            internal bool Is4A5ItcRow2(Gstr3BAutoEligibleITC x)
            {
                return x.PointNo == "4A5";
            }

            internal bool Is4A5ItcRow3(Gstr3BAutoEligibleITC x)
            {
                return x.PointNo == "4A5";
            }

            internal bool Is4A5ItcRow4(Gstr3BAutoEligibleITC x)
            {
                return x.PointNo == "4A5";
            }

            /// <summary>
            /// Exact ordinal match on "4B2". Is4B2ItcRow1 through Row12 all run this identical
            /// comparison, so "4B2" passes every one of them and "4B2-" or "4b2" passes none.
            /// </summary>
            internal bool Is4B2ItcRow1(Gstr3BAutoEligibleITC x)
            {
                return x.PointNo == "4B2";
            }

            internal bool Is4B2ItcRow2(Gstr3BAutoEligibleITC x)
            {
                return x.PointNo == "4B2";
            }

            internal bool Is4B2ItcRow3(Gstr3BAutoEligibleITC x)
            {
                return x.PointNo == "4B2";
            }

            internal bool Is4B2ItcRow4(Gstr3BAutoEligibleITC x)
            {
                return x.PointNo == "4B2";
            }

            internal bool Is4B2ItcRow5(Gstr3BAutoEligibleITC x)
            {
                return x.PointNo == "4B2";
            }

            internal bool Is4B2ItcRow6(Gstr3BAutoEligibleITC x)
            {
                return x.PointNo == "4B2";
            }

            internal bool Is4B2ItcRow7(Gstr3BAutoEligibleITC x)
            {
                return x.PointNo == "4B2";
            }

            internal bool Is4B2ItcRow8(Gstr3BAutoEligibleITC x)
            {
                return x.PointNo == "4B2";
            }

            /// <summary>
            /// Reversed-other rows with a PointNo beginning "3_Part B_I-". This is the same prefix
            /// as AllOtherItcIn3PartBI, applied to the reversed-other row type.
            /// </summary>
            internal bool ReversedOtherIn3PartBI(Gstr3BAutoDetailsEligibleItcReversedOther x)
            {
                return x.PointNo.StartsWith("3_Part B_I-");
            }

            /// <summary>
            /// Part-4 counterpart of ReversedOtherIn3PartBI. Only the leading digit differs.
            /// </summary>
            internal bool ReversedOtherIn4PartBI(Gstr3BAutoDetailsEligibleItcReversedOther x)
            {
                return x.PointNo.StartsWith("4_Part B_I-");
            }

            /// <summary>
            /// The hyphen follows "A" directly, so "3_Part A-x" matches while "3_Part A_I-x" does
            /// not, because the character after "A" there is "_", not "-".
            /// </summary>
            internal bool ReversedOtherIn3PartA(Gstr3BAutoDetailsEligibleItcReversedOther x)
            {
                return x.PointNo.StartsWith("3_Part A-");
            }

            /// <summary>
            /// Continues the 4B2 set begun at Row1 to Row8, using the same exact "4B2" comparison.
            /// </summary>
            internal bool Is4B2ItcRow9(Gstr3BAutoEligibleITC x)
            {
                return x.PointNo == "4B2";
            }

            internal bool Is4B2ItcRow10(Gstr3BAutoEligibleITC x)
            {
                return x.PointNo == "4B2";
            }

            internal bool Is4B2ItcRow11(Gstr3BAutoEligibleITC x)
            {
                return x.PointNo == "4B2";
            }

            internal bool Is4B2ItcRow12(Gstr3BAutoEligibleITC x)
            {
                return x.PointNo == "4B2";
            }

            /// <summary>
            /// Exact ordinal match on "4D2". Row1 through Row4 are identical tests, so "4D2" passes
            /// all four.
            /// </summary>
            internal bool Is4D2ItcRow1(Gstr3BAutoEligibleITC x)
            {
                return x.PointNo == "4D2";
            }

            internal bool Is4D2ItcRow2(Gstr3BAutoEligibleITC x)
            {
                return x.PointNo == "4D2";
            }

            internal bool Is4D2ItcRow3(Gstr3BAutoEligibleITC x)
            {
                return x.PointNo == "4D2";
            }

            internal bool Is4D2ItcRow4(Gstr3BAutoEligibleITC x)
            {
                return x.PointNo == "4D2";
            }

            /// <summary>
            /// The prefix "4_Part A_I, II, III-" includes the commas and spaces. "4_Part A_I-x"
            /// fails because a comma, not a hyphen, must follow the first "I".
            /// </summary>
            internal bool ReversedOtherIn4PartA(Gstr3BAutoDetailsEligibleItcReversedOther x)
            {
                return x.PointNo.StartsWith("4_Part A_I, II, III-");
            }

            /// <summary>
            /// Unregistered inter-state rows under "5A-". A bare "5A" with no hyphen fails, as does
            /// "5AB-x".
            /// </summary>
            internal bool UnRegIn5A(Gstr3BAutoDetailsOfInterStateSupplyUnReg x)
            {
                return x.PointNo.StartsWith("5A-");
            }

            /// <summary>
            /// Prefix "7B_1-". "7B_10-x" fails because "0" stands where the hyphen is required.
            /// </summary>
            internal bool UnRegIn7B1(Gstr3BAutoDetailsOfInterStateSupplyUnReg x)
            {
                return x.PointNo.StartsWith("7B_1-");
            }

            /// <summary>
            /// Prefix "9A-". The same prefix is reused for composition, UIN, outward and zero-rated
            /// rows, but each method accepts only its own row type.
            /// </summary>
            internal bool UnRegIn9A(Gstr3BAutoDetailsOfInterStateSupplyUnReg x)
            {
                return x.PointNo.StartsWith("9A-");
            }

            internal bool UnRegIn9B(Gstr3BAutoDetailsOfInterStateSupplyUnReg x)
            {
                return x.PointNo.StartsWith("9B-");
            }

            internal bool UnRegIn9C(Gstr3BAutoDetailsOfInterStateSupplyUnReg x)
            {
                return x.PointNo.StartsWith("9C-");
            }

            /// <summary>
            /// Prefix "10B-". A PointNo such as "1-x" or "10A-x" does not match.
            /// </summary>
            internal bool UnRegIn10B(Gstr3BAutoDetailsOfInterStateSupplyUnReg x)
            {
                return x.PointNo.StartsWith("10B-");
            }

            /// <summary>
            /// "11_I_A2-" and "11_I_A1-" differ only at the second-to-last character, so an A1 row
            /// is excluded here and picked up only by OutSupplyIn11IA1 on the outward row type.
            /// </summary>
            internal bool UnRegIn11IA2(Gstr3BAutoDetailsOfInterStateSupplyUnReg x)
            {
                return x.PointNo.StartsWith("11_I_A2-");
            }

            internal bool UnRegIn11IB2(Gstr3BAutoDetailsOfInterStateSupplyUnReg x)
            {
                return x.PointNo.StartsWith("11_I_B2-");
            }

            /// <summary>
            /// "11_II-" diverges from "11_I_A2-" at its fifth character ("I" against "_"), so the
            /// 11_I_ subgroups never match this test.
            /// </summary>
            internal bool UnRegIn11II(Gstr3BAutoDetailsOfInterStateSupplyUnReg x)
            {
                return x.PointNo.StartsWith("11_II-");
            }

            /// <summary>
            /// Composition rows under "4A-". It uses the same prefix as UinIn4A and OutSupplyIn4A,
            /// over a distinct row type.
            /// </summary>
            internal bool CompositionIn4A(Gstr3BAutoDetailsOfInterStateSupplyComposition x)
            {
                return x.PointNo.StartsWith("4A-");
            }

            /// <summary>
            /// Prefix "4C-". "4A-x" and "4B-x" are rejected.
            /// </summary>
            internal bool CompositionIn4C(Gstr3BAutoDetailsOfInterStateSupplyComposition x)
            {
                return x.PointNo.StartsWith("4C-");
            }

            /// <summary>
            /// Composition counterparts for "9A-", "9B-" and "9C-" follow. Each accepts only its
            /// own letter.
            /// </summary>
            internal bool CompositionIn9A(Gstr3BAutoDetailsOfInterStateSupplyComposition x)
            {
                return x.PointNo.StartsWith("9A-");
            }

            internal bool CompositionIn9B(Gstr3BAutoDetailsOfInterStateSupplyComposition x)
            {
                return x.PointNo.StartsWith("9B-");
            }

            internal bool CompositionIn9C(Gstr3BAutoDetailsOfInterStateSupplyComposition x)
            {
                return x.PointNo.StartsWith("9C-");
            }

            /// <summary>
            /// UIN-holder rows under "4A-", with the same prefix rule and null behaviour as the
            /// composition tests.
            /// </summary>
            internal bool UinIn4A(Gstr3BAutoDetailsOfInterStateSupplyUIN x)
            {
                return x.PointNo.StartsWith("4A-");
            }

            internal bool UinIn4C(Gstr3BAutoDetailsOfInterStateSupplyUIN x)
            {
                return x.PointNo.StartsWith("4C-");
            }

            /// <summary>
            /// The 9A, 9B and 9C tests for UIN rows mirror the composition set exactly, prefix for
            /// prefix.
            /// </summary>
            internal bool UinIn9A(Gstr3BAutoDetailsOfInterStateSupplyUIN x)
            {
                return x.PointNo.StartsWith("9A-");
            }

            internal bool UinIn9B(Gstr3BAutoDetailsOfInterStateSupplyUIN x)
            {
                return x.PointNo.StartsWith("9B-");
            }

            internal bool UinIn9C(Gstr3BAutoDetailsOfInterStateSupplyUIN x)
            {
                return x.PointNo.StartsWith("9C-");
            }

            /// <summary>
            /// Compares the whole NatureOfSupply text with == (ordinal, case-sensitive). There is
            /// no space after "(a)" in the literal, so any change in spacing, case or wording
            /// yields false. A null NatureOfSupply also gives false.
            /// </summary>
            internal bool IsOutwardTaxableRow1(Gstr3BAutoOutSupplyAndInSupplyLiableToRevCharge x)
            {
                return x.NatureOfSupply ==
                       "(a)Outward taxable supplies (other than zero rated, nil rated and exempted)";
            }

            /// <summary>
            /// Identical to Row1. IsOutwardTaxableRow1 through Row5 accept exactly the same rows.
            /// </summary>
            internal bool IsOutwardTaxableRow2(Gstr3BAutoOutSupplyAndInSupplyLiableToRevCharge x)
            {
                return x.NatureOfSupply ==
                       "(a)Outward taxable supplies (other than zero rated, nil rated and exempted)";
            }

            internal bool IsOutwardTaxableRow3(Gstr3BAutoOutSupplyAndInSupplyLiableToRevCharge x)
            {
                return x.NatureOfSupply ==
                       "(a)Outward taxable supplies (other than zero rated, nil rated and exempted)";
            }

            internal bool IsOutwardTaxableRow4(Gstr3BAutoOutSupplyAndInSupplyLiableToRevCharge x)
            {
                return x.NatureOfSupply ==
                       "(a)Outward taxable supplies (other than zero rated, nil rated and exempted)";
            }

            internal bool IsOutwardTaxableRow5(Gstr3BAutoOutSupplyAndInSupplyLiableToRevCharge x)
            {
                return x.NatureOfSupply ==
                       "(a)Outward taxable supplies (other than zero rated, nil rated and exempted)";
            }

            /// <summary>
            /// Outward supplies other than zero, nil and exempt, under "4A-". The prefix tests from
            /// here to OutSupplyIn11II share the hyphen-terminated rule.
            /// </summary>
            internal bool OutSupplyIn4A(Gstr3BAutoDetailsOfOutSupplyOtherThanZeroNilExempt x)
            {
                return x.PointNo.StartsWith("4A-");
            }

            internal bool OutSupplyIn4B(Gstr3BAutoDetailsOfOutSupplyOtherThanZeroNilExempt x)
            {
                return x.PointNo.StartsWith("4B-");
            }

            internal bool OutSupplyIn4C(Gstr3BAutoDetailsOfOutSupplyOtherThanZeroNilExempt x)
            {
                return x.PointNo.StartsWith("4C-");
            }

            /// <summary>
            /// Prefix "5A-". "5B-x" and "5C-x" go to their own tests below.
            /// </summary>
            internal bool OutSupplyIn5A(Gstr3BAutoDetailsOfOutSupplyOtherThanZeroNilExempt x)
            {
                return x.PointNo.StartsWith("5A-");
            }

            internal bool OutSupplyIn5B(Gstr3BAutoDetailsOfOutSupplyOtherThanZeroNilExempt x)
            {
                return x.PointNo.StartsWith("5B-");
            }

            internal bool OutSupplyIn5C(Gstr3BAutoDetailsOfOutSupplyOtherThanZeroNilExempt x)
            {
                return x.PointNo.StartsWith("5C-");
            }

            /// <summary>
            /// Prefix "7A_1-". "7A_11-x" fails because "1" stands where the hyphen must be.
            /// </summary>
            internal bool OutSupplyIn7A1(Gstr3BAutoDetailsOfOutSupplyOtherThanZeroNilExempt x)
            {
                return x.PointNo.StartsWith("7A_1-");
            }

            internal bool OutSupplyIn7B1(Gstr3BAutoDetailsOfOutSupplyOtherThanZeroNilExempt x)
            {
                return x.PointNo.StartsWith("7B_1-");
            }

            /// <summary>
            /// The 9A, 9B and 9C outward tests match the same prefixes as the unregistered,
            /// composition, UIN and zero-rated sets.
            /// </summary>
            internal bool OutSupplyIn9A(Gstr3BAutoDetailsOfOutSupplyOtherThanZeroNilExempt x)
            {
                return x.PointNo.StartsWith("9A-");
            }

            internal bool OutSupplyIn9B(Gstr3BAutoDetailsOfOutSupplyOtherThanZeroNilExempt x)
            {
                return x.PointNo.StartsWith("9B-");
            }

            internal bool OutSupplyIn9C(Gstr3BAutoDetailsOfOutSupplyOtherThanZeroNilExempt x)
            {
                return x.PointNo.StartsWith("9C-");
            }

            /// <summary>
            /// Prefix "10A-". It is paired with OutSupplyIn10B, and each rejects the other's rows.
            /// </summary>
            internal bool OutSupplyIn10A(Gstr3BAutoDetailsOfOutSupplyOtherThanZeroNilExempt x)
            {
                return x.PointNo.StartsWith("10A-");
            }

            internal bool OutSupplyIn10B(Gstr3BAutoDetailsOfOutSupplyOtherThanZeroNilExempt x)
            {
                return x.PointNo.StartsWith("10B-");
            }

            /// <summary>
            /// "11_I_A1-" and the three tests after it split part 11_I into A1, A2, B1 and B2. A
            /// PointNo can begin with at most one of them because they differ before the hyphen.
            /// </summary>
            internal bool OutSupplyIn11IA1(Gstr3BAutoDetailsOfOutSupplyOtherThanZeroNilExempt x)
            {
                return x.PointNo.StartsWith("11_I_A1-");
            }

            internal bool OutSupplyIn11IA2(Gstr3BAutoDetailsOfOutSupplyOtherThanZeroNilExempt x)
            {
                return x.PointNo.StartsWith("11_I_A2-");
            }

            internal bool OutSupplyIn11IB1(Gstr3BAutoDetailsOfOutSupplyOtherThanZeroNilExempt x)
            {
                return x.PointNo.StartsWith("11_I_B1-");
            }

            internal bool OutSupplyIn11IB2(Gstr3BAutoDetailsOfOutSupplyOtherThanZeroNilExempt x)
            {
                return x.PointNo.StartsWith("11_I_B2-");
            }

            /// <summary>
            /// "11_II-" matches rows outside every 11_I_ subgroup, since the fifth character must
            /// be "I".
            /// </summary>
            internal bool OutSupplyIn11II(Gstr3BAutoDetailsOfOutSupplyOtherThanZeroNilExempt x)
            {
                return x.PointNo.StartsWith("11_II-");
            }

            /// <summary>
            /// Returns TaxableValue as stored. When the row holds no value it returns null, and no
            /// zero is substituted.
            /// </summary>
            internal double? OutSupplyTaxableValue(Gstr3BAutoDetailsOfOutSupplyOtherThanZeroNilExempt x)
            {
                return x.TaxableValue;
            }

            /// <summary>
            /// Returns Igst unchanged, null included. The Cgst, Sgst and Cess selectors below
            /// behave the same way.
            /// </summary>
            internal double? OutSupplyIgst(Gstr3BAutoDetailsOfOutSupplyOtherThanZeroNilExempt x)
            {
                return x.Igst;
            }

            internal double? OutSupplyCgst(Gstr3BAutoDetailsOfOutSupplyOtherThanZeroNilExempt x)
            {
                return x.Cgst;
            }

            internal double? OutSupplySgst(Gstr3BAutoDetailsOfOutSupplyOtherThanZeroNilExempt x)
            {
                return x.Sgst;
            }

            internal double? OutSupplyCess(Gstr3BAutoDetailsOfOutSupplyOtherThanZeroNilExempt x)
            {
                return x.Cess;
            }

            /// <summary>
            /// Exact-text match on "(b)Outward taxable supplies (zero rated)". Row1 to Row3 are the
            /// same test.
            /// </summary>
            internal bool IsZeroRatedRow1(Gstr3BAutoOutSupplyAndInSupplyLiableToRevCharge x)
            {
                return x.NatureOfSupply == "(b)Outward taxable supplies (zero rated)";
            }

            internal bool IsZeroRatedRow2(Gstr3BAutoOutSupplyAndInSupplyLiableToRevCharge x)
            {
                return x.NatureOfSupply == "(b)Outward taxable supplies (zero rated)";
            }

            internal bool IsZeroRatedRow3(Gstr3BAutoOutSupplyAndInSupplyLiableToRevCharge x)
            {
                return x.NatureOfSupply == "(b)Outward taxable supplies (zero rated)";
            }

            /// <summary>
            /// Zero-rated detail rows under "6A-". "6B-x" falls to ZeroRatedIn6B instead.
            /// </summary>
            internal bool ZeroRatedIn6A(Gstr3BAutoDetailsOfZeroRated x)
            {
                return x.PointNo.StartsWith("6A-");
            }

            internal bool ZeroRatedIn6B(Gstr3BAutoDetailsOfZeroRated x)
            {
                return x.PointNo.StartsWith("6B-");
            }

            /// <summary>
            /// Zero-rated tests for 9A, 9B and 9C use the same prefixes as the other 9-series
            /// tests, on the zero-rated row type.
            /// </summary>
            internal bool ZeroRatedIn9A(Gstr3BAutoDetailsOfZeroRated x)
            {
                return x.PointNo.StartsWith("9A-");
            }

            internal bool ZeroRatedIn9B(Gstr3BAutoDetailsOfZeroRated x)
            {
                return x.PointNo.StartsWith("9B-");
            }

            internal bool ZeroRatedIn9C(Gstr3BAutoDetailsOfZeroRated x)
            {
                return x.PointNo.StartsWith("9C-");
            }

            /// <summary>
            /// Zero-rated selectors cover only TaxableValue, Igst and Cess, and each passes null
            /// through unchanged.
            /// </summary>
            internal double? ZeroRatedTaxableValue(Gstr3BAutoDetailsOfZeroRated x)
            {
                return x.TaxableValue;
            }

            internal double? ZeroRatedIgst(Gstr3BAutoDetailsOfZeroRated x)
            {
                return x.Igst;
            }

            internal double? ZeroRatedCess(Gstr3BAutoDetailsOfZeroRated x)
            {
                return x.Cess;
            }

            /// <summary>
            /// Exact-text match on "(c)Other outward supplies (Nil rated, exempted)", including the
            /// comma and the capital N.
            /// </summary>
            internal bool IsNilRatedExemptedRow(Gstr3BAutoOutSupplyAndInSupplyLiableToRevCharge x)
            {
                return x.NatureOfSupply == "(c)Other outward supplies (Nil rated, exempted)";
            }

            /// <summary>
            /// Nil-rated and exempted rows whose PointNo starts with "8-". A bare "8" does not
            /// match.
            /// </summary>
            internal bool NilRatedExemptedIn8(Gstr3BAutoDetailsOfNilRatedExempted x)
            {
                return x.PointNo.StartsWith("8-");
            }

            /// <summary>
            /// The comparison uses the literal exactly as written, with no space before "(liable"
            /// and the word "revers", so the stored NatureOfSupply must match it character for
            /// character. Row1 to Row5 are identical.
            /// </summary>
            internal bool IsInwardRevChargeRow1(Gstr3BAutoOutSupplyAndInSupplyLiableToRevCharge x)
            {
                return x.NatureOfSupply == "(d)Inward supplies(liable to revers charge)";
            }

            internal bool IsInwardRevChargeRow2(Gstr3BAutoOutSupplyAndInSupplyLiableToRevCharge x)
            {
                return x.NatureOfSupply == "(d)Inward supplies(liable to revers charge)";
            }

            internal bool IsInwardRevChargeRow3(Gstr3BAutoOutSupplyAndInSupplyLiableToRevCharge x)
            {
                return x.NatureOfSupply == "(d)Inward supplies(liable to revers charge)";
            }

            internal bool IsInwardRevChargeRow4(Gstr3BAutoOutSupplyAndInSupplyLiableToRevCharge x)
            {
                return x.NatureOfSupply == "(d)Inward supplies(liable to revers charge)";
            }

            internal bool IsInwardRevChargeRow5(Gstr3BAutoOutSupplyAndInSupplyLiableToRevCharge x)
            {
                return x.NatureOfSupply == "(d)Inward supplies(liable to revers charge)";
            }

            /// <summary>
            /// The prefix "3_PartA_III-" has no space between "Part" and "A", unlike "3_Part
            /// A_III-" in ItcRevChargeIn3PartAIII. A "3_Part A_III-x" value therefore fails here.
            /// </summary>
            internal bool InwardRevChargeIn3PartAIII(Gstr3BAutoDetailsOfInwardSupplyLiableToRevCharge x)
            {
                return x.PointNo.StartsWith("3_PartA_III-");
            }

            /// <summary>
            /// Part-4 counterpart, also written with no space ("4_PartA_III-").
            /// </summary>
            internal bool InwardRevChargeIn4PartAIII(Gstr3BAutoDetailsOfInwardSupplyLiableToRevCharge x)
            {
                return x.PointNo.StartsWith("4_PartA_III-");
            }

            /// <summary>
            /// Exact-text match on "(e)Non-GST outward supplies".
            /// </summary>
            internal bool IsNonGstOutwardRow(Gstr3BAutoOutSupplyAndInSupplyLiableToRevCharge x)
            {
                return x.NatureOfSupply == "(e)Non-GST outward supplies";
            }

            /// <summary>
            /// Non-GST rows starting with "8-". Paired with NonGstOutSupplyIs8, these select
            /// disjoint rows: "8-x" passes only here, and a bare "8" passes only the next test,
            /// because "8" is too short to start with "8-".
            /// </summary>
            internal bool NonGstOutSupplyIn8(Gstr3BAutoDetailsOfNonGstOutSupply x)
            {
                return x.PointNo.StartsWith("8-");
            }

            /// <summary>
            /// Exact match on "8". It returns false for null, while NonGstOutSupplyIn8 would throw
            /// on null.
            /// </summary>
            internal bool NonGstOutSupplyIs8(Gstr3BAutoDetailsOfNonGstOutSupply x)
            {
                return x.PointNo == "8";
            }

            /// <summary>
            /// Exact ordinal match on "4A1". Is4A1ItcRow1 to Row4 accept the same rows.
            /// </summary>
            internal bool Is4A1ItcRow1(Gstr3BAutoEligibleITC x)
            {
                return x.PointNo == "4A1";
            }

            internal bool Is4A1ItcRow2(Gstr3BAutoEligibleITC x)
            {
                return x.PointNo == "4A1";
            }

            internal bool Is4A1ItcRow3(Gstr3BAutoEligibleITC x)
            {
                return x.PointNo == "4A1";
            }

            internal bool Is4A1ItcRow4(Gstr3BAutoEligibleITC x)
            {
                return x.PointNo == "4A1";
            }

            /// <summary>
            /// Import-of-goods ITC rows under "3_Part A_IV-". "3_Part A_I-x" fails because "V" must
            /// follow the "I".
            /// </summary>
            internal bool ImportOfGoodsIn3PartAIV(Gstr3BAutoDetailsEligibleItcImportOfGoods x)
            {
                return x.PointNo.StartsWith("3_Part A_IV-");
            }

            /// <summary>
            /// Exact match on "4A3". Row1 to Row12 all test the same value, so a "4A3" row
            /// satisfies every one of them.
            /// </summary>
            internal bool Is4A3ItcRow1(Gstr3BAutoEligibleITC x)
            {
                return x.PointNo == "4A3";
            }

            internal bool Is4A3ItcRow2(Gstr3BAutoEligibleITC x)
            {
                return x.PointNo == "4A3";
            }

            internal bool Is4A3ItcRow3(Gstr3BAutoEligibleITC x)
            {
                return x.PointNo == "4A3";
            }

            internal bool Is4A3ItcRow4(Gstr3BAutoEligibleITC x)
            {
                return x.PointNo == "4A3";
            }

            internal bool Is4A3ItcRow5(Gstr3BAutoEligibleITC x)
            {
                return x.PointNo == "4A3";
            }

            internal bool Is4A3ItcRow6(Gstr3BAutoEligibleITC x)
            {
                return x.PointNo == "4A3";
            }

            internal bool Is4A3ItcRow7(Gstr3BAutoEligibleITC x)
            {
                return x.PointNo == "4A3";
            }

            internal bool Is4A3ItcRow8(Gstr3BAutoEligibleITC x)
            {
                return x.PointNo == "4A3";
            }

            /// <summary>
            /// ITC rows from reverse-charge inward supplies, under "3_Part A_III-" (with a space
            /// after "Part"). The two tests after it cover the Part B_I prefixes for parts 3 and 4.
            /// </summary>
            internal bool ItcRevChargeIn3PartAIII(Gstr3BAutoDetailsEligibleItcInSupplyLiableToRevCharge x)
            {
                return x.PointNo.StartsWith("3_Part A_III-");
            }

            internal bool ItcRevChargeIn3PartBI(Gstr3BAutoDetailsEligibleItcInSupplyLiableToRevCharge x)
            {
                return x.PointNo.StartsWith("3_Part B_I-");
            }

            internal bool ItcRevChargeIn4PartBI(Gstr3BAutoDetailsEligibleItcInSupplyLiableToRevCharge x)
            {
                return x.PointNo.StartsWith("4_Part B_I-");
            }

            /// <summary>
            /// Continues the 4A3 set with the same exact comparison.
            /// </summary>
            internal bool Is4A3ItcRow9(Gstr3BAutoEligibleITC x)
            {
                return x.PointNo == "4A3";
            }

            internal bool Is4A3ItcRow10(Gstr3BAutoEligibleITC x)
            {
                return x.PointNo == "4A3";
            }

            internal bool Is4A3ItcRow11(Gstr3BAutoEligibleITC x)
            {
                return x.PointNo == "4A3";
            }

            internal bool Is4A3ItcRow12(Gstr3BAutoEligibleITC x)
            {
                return x.PointNo == "4A3";
            }

            /// <summary>
            /// Exact match on "4A4". Row1 to Row12 are the same test, and "4A40" or "4A4-" is
            /// rejected.
            /// </summary>
            internal bool Is4A4ItcRow1(Gstr3BAutoEligibleITC x)
            {
                return x.PointNo == "4A4";
            }

            internal bool Is4A4ItcRow2(Gstr3BAutoEligibleITC x)
            {
                return x.PointNo == "4A4";
            }

            internal bool Is4A4ItcRow3(Gstr3BAutoEligibleITC x)
            {
                return x.PointNo == "4A4";
            }

            internal bool Is4A4ItcRow4(Gstr3BAutoEligibleITC x)
            {
                return x.PointNo == "4A4";
            }

            internal bool Is4A4ItcRow5(Gstr3BAutoEligibleITC x)
            {
                return x.PointNo == "4A4";
            }

            internal bool Is4A4ItcRow6(Gstr3BAutoEligibleITC x)
            {
                return x.PointNo == "4A4";
            }

            internal bool Is4A4ItcRow7(Gstr3BAutoEligibleITC x)
            {
                return x.PointNo == "4A4";
            }

            internal bool Is4A4ItcRow8(Gstr3BAutoEligibleITC x)
            {
                return x.PointNo == "4A4";
            }

            /// <summary>
            /// ISD ITC rows under "3_Part A_II-". "3_Part A_III-x" fails because "-" must follow
            /// the second "I", where that value has a third "I".
            /// </summary>
            internal bool ItcIsdIn3PartAII(Gstr3BAutoDetailsEligibleItcInSupplyISD x)
            {
                return x.PointNo.StartsWith("3_Part A_II-");
            }

            /// <summary>
            /// ISD counterparts of the Part B_I prefixes, for part 3 here and part 4 next, on the
            /// ISD row type.
            /// </summary>
            internal bool ItcIsdIn3PartBI(Gstr3BAutoDetailsEligibleItcInSupplyISD x)
            {
                return x.PointNo.StartsWith("3_Part B_I-");
            }

            internal bool ItcIsdIn4PartBI(Gstr3BAutoDetailsEligibleItcInSupplyISD x)
            {
                return x.PointNo.StartsWith("4_Part B_I-");
            }

            /// <summary>
            /// Continues the 4A4 set with the same exact comparison.
            /// </summary>
            internal bool Is4A4ItcRow9(Gstr3BAutoEligibleITC x)
            {
                return x.PointNo == "4A4";
            }

            internal bool Is4A4ItcRow10(Gstr3BAutoEligibleITC x)
            {
                return x.PointNo == "4A4";
            }

            internal bool Is4A4ItcRow11(Gstr3BAutoEligibleITC x)
            {
                return x.PointNo == "4A4";
            }

            internal bool Is4A4ItcRow12(Gstr3BAutoEligibleITC x)
            {
                return x.PointNo == "4A4";
            }

            /// <summary>
            /// Continues the 4A5 set begun at Row1 to Row4. All eleven Is4A5ItcRowN members run the
            /// same exact "4A5" comparison.
            /// </summary>
            internal bool Is4A5ItcRow5(Gstr3BAutoEligibleITC x)
            {
                return x.PointNo == "4A5";
            }

            internal bool Is4A5ItcRow6(Gstr3BAutoEligibleITC x)
            {
                return x.PointNo == "4A5";
            }

            internal bool Is4A5ItcRow7(Gstr3BAutoEligibleITC x)
            {
                return x.PointNo == "4A5";
            }

            internal bool Is4A5ItcRow8(Gstr3BAutoEligibleITC x)
            {
                return x.PointNo == "4A5";
            }

            internal bool Is4A5ItcRow9(Gstr3BAutoEligibleITC x)
            {
                return x.PointNo == "4A5";
            }

            internal bool Is4A5ItcRow10(Gstr3BAutoEligibleITC x)
            {
                return x.PointNo == "4A5";
            }

            internal bool Is4A5ItcRow11(Gstr3BAutoEligibleITC x)
            {
                return x.PointNo == "4A5";
            }
        }
    }
}
