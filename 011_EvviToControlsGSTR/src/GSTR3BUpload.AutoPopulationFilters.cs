/*
 * Holds stateless predicates and selectors over the auto-populated Gstr3BAuto row types. Each
 * predicate reads one string field, PointNo or NatureOfSupply, and compares it with a fixed
 * literal using C# string equality, which is ordinal and case-sensitive. Each selector returns one
 * nullable amount from a zero-rated row. Every member takes a single row and returns a bool or
 * double?, so any of them can be passed by method group wherever a matching Func delegate is
 * expected. No member reads or writes shared state, so they can be called in any order and from
 * any thread.
 */
using System.Windows.Markup;
using EvviTo.API;
using EvviTo.Core;
using static EvviTo.Core.GSTR3B.Gstr3BAutoPopulationDtls;
using EvviTo.Controls.Common;

namespace EvviTo.Controls.GSTR
{
    public partial class GSTR3BUpload : ApiUCBase
    {
        private sealed partial class AutoPopulationFilters
        {
            /// <summary>
            /// Matches zero-rated rows whose PointNo is exactly "9C". A row with a null PointNo
            /// gives false because == on strings handles null. A null row itself throws
            /// NullReferenceException. The same null behaviour holds for every predicate and
            /// selector below.
            /// </summary>
            internal bool IsZeroRated9C(Gstr3BAutoDetailsOfZeroRated x)
            {
                return x.PointNo == "9C";
            }

            /// <summary>
            /// The suffixes 1 to 3 in this group do not change the test. All three B2B variants
            /// compare with "15B2B" and so accept exactly the same rows. Any one of them can be
            /// substituted for another with no change in output.
            /// </summary>
            internal bool IsZeroRatedB2B1(Gstr3BAutoDetailsOfZeroRated x)
            {
                // Equality compares whole strings, not prefixes. A PointNo of "15B2BA" therefore
                // fails this test and is accepted only by the B2BA predicates further down.
                // Lowercase "15b2b" also fails.
                return x.PointNo == "15B2B";
            }

            internal bool IsZeroRatedB2B2(Gstr3BAutoDetailsOfZeroRated x)
            {
                return x.PointNo == "15B2B";
            }

            internal bool IsZeroRatedB2B3(Gstr3BAutoDetailsOfZeroRated x)
            {
                return x.PointNo == "15B2B";
            }

            /// <summary>
            /// These three unregistered-person variants all test "15URP2B". For a PointNo of
            /// "15URP2BA" each returns false, because the extra trailing letter makes the strings
            /// unequal.
            /// </summary>
            internal bool IsZeroRatedUrpB2B1(Gstr3BAutoDetailsOfZeroRated x)
            {
                return x.PointNo == "15URP2B";
            }

            internal bool IsZeroRatedUrpB2B2(Gstr3BAutoDetailsOfZeroRated x)
            {
                return x.PointNo == "15URP2B";
            }

            internal bool IsZeroRatedUrpB2B3(Gstr3BAutoDetailsOfZeroRated x)
            {
                return x.PointNo == "15URP2B";
            }

            /// <summary>
            /// Amended B2B zero-rated rows. All three variants match "15B2BA", and none of them
            /// matches plain "15B2B".
            /// </summary>
            internal bool IsZeroRatedB2BA1(Gstr3BAutoDetailsOfZeroRated x)
            {
                return x.PointNo == "15B2BA";
            }

            internal bool IsZeroRatedB2BA2(Gstr3BAutoDetailsOfZeroRated x)
            {
                return x.PointNo == "15B2BA";
            }

            internal bool IsZeroRatedB2BA3(Gstr3BAutoDetailsOfZeroRated x)
            {
                return x.PointNo == "15B2BA";
            }

            /// <summary>
            /// All three variants match only the exact text "15URP2BA" on zero-rated rows.
            /// </summary>
            internal bool IsZeroRatedUrpB2BA1(Gstr3BAutoDetailsOfZeroRated x)
            {
                return x.PointNo == "15URP2BA";
            }

            internal bool IsZeroRatedUrpB2BA2(Gstr3BAutoDetailsOfZeroRated x)
            {
                return x.PointNo == "15URP2BA";
            }

            internal bool IsZeroRatedUrpB2BA3(Gstr3BAutoDetailsOfZeroRated x)
            {
                return x.PointNo == "15URP2BA";
            }

            /// <summary>
            /// Passes TaxableValue through untouched, so a null stays null and no zero is
            /// substituted here. If the results are summed with Enumerable.Sum over double?, null
            /// entries are skipped. For example, 100, null and 50 total 150.
            /// </summary>
            internal double? SelectZeroRatedTaxableValue(Gstr3BAutoDetailsOfZeroRated x)
            {
                return x.TaxableValue;
            }

            /// <summary>
            /// Returns the row's Igst as is, null included. It applies only to zero-rated rows,
            /// because the parameter type fixes which class it can read.
            /// </summary>
            internal double? SelectZeroRatedIgst(Gstr3BAutoDetailsOfZeroRated x)
            {
                return x.Igst;
            }

            /// <summary>
            /// Returns Cess unchanged. Like the two selectors above it does no rounding or
            /// defaulting, so any such handling has to happen in the caller.
            /// </summary>
            internal double? SelectZeroRatedCess(Gstr3BAutoDetailsOfZeroRated x)
            {
                return x.Cess;
            }

            /// <summary>
            /// Compares the full NatureOfSupply text, including the "(c)" label, its parentheses
            /// and the lack of a space after it. Any change in spacing, case or punctuation in the
            /// incoming data makes this return false.
            /// </summary>
            internal bool IsNilRatedExemptedSupply(Gstr3BAutoOutSupplyAndInSupplyLiableToRevCharge x)
            {
                return x.NatureOfSupply == "(c)Other outward supplies (Nil rated, exempted)";
            }

            /// <summary>
            /// Tests PointNo "8" on nil-rated rows. IsNonGstPoint8 tests the same literal on a
            /// different row type, so the two are not interchangeable as delegates even though
            /// their bodies read alike.
            /// </summary>
            internal bool IsNilRatedPoint8(Gstr3BAutoDetailsOfNilRatedExempted x)
            {
                return x.PointNo == "8";
            }

            /// <summary>
            /// The five reverse-charge inward variants share one literal and give identical answers
            /// for the same row. The text must match character for character, spacing and spelling
            /// included.
            /// </summary>
            internal bool IsReverseChargeInward1(Gstr3BAutoOutSupplyAndInSupplyLiableToRevCharge x)
            {
                return x.NatureOfSupply == "(d)Inward supplies(liable to revers charge)";
            }

            internal bool IsReverseChargeInward2(Gstr3BAutoOutSupplyAndInSupplyLiableToRevCharge x)
            {
                return x.NatureOfSupply == "(d)Inward supplies(liable to revers charge)";
            }

            internal bool IsReverseChargeInward3(Gstr3BAutoOutSupplyAndInSupplyLiableToRevCharge x)
            {
                return x.NatureOfSupply == "(d)Inward supplies(liable to revers charge)";
            }

            internal bool IsReverseChargeInward4(Gstr3BAutoOutSupplyAndInSupplyLiableToRevCharge x)
            {
                return x.NatureOfSupply == "(d)Inward supplies(liable to revers charge)";
            }

            internal bool IsReverseChargeInward5(Gstr3BAutoOutSupplyAndInSupplyLiableToRevCharge x)
            {
                return x.NatureOfSupply == "(d)Inward supplies(liable to revers charge)";
            }

            /// <summary>
            /// This row type is tested against "3_PartA_III" with no space inside "PartA". The ITC
            /// reverse-charge predicates below use "3_Part A_III" with a space. Copying a literal
            /// from one group to the other would change which rows match.
            /// </summary>
            internal bool IsInwardRevChargeSection3PartA1(Gstr3BAutoDetailsOfInwardSupplyLiableToRevCharge x)
            {
                return x.PointNo == "3_PartA_III";
            }

            internal bool IsInwardRevChargeSection3PartA2(Gstr3BAutoDetailsOfInwardSupplyLiableToRevCharge x)
            {
                return x.PointNo == "3_PartA_III";
            }

            internal bool IsInwardRevChargeSection3PartA3(Gstr3BAutoDetailsOfInwardSupplyLiableToRevCharge x)
            {
                return x.PointNo == "3_PartA_III";
            }

            internal bool IsInwardRevChargeSection3PartA4(Gstr3BAutoDetailsOfInwardSupplyLiableToRevCharge x)
            {
                return x.PointNo == "3_PartA_III";
            }

            internal bool IsInwardRevChargeSection3PartA5(Gstr3BAutoDetailsOfInwardSupplyLiableToRevCharge x)
            {
                return x.PointNo == "3_PartA_III";
            }

            /// <summary>
            /// Here the literal does contain a space, "3_Part B_I". All five PartB variants match
            /// the same rows of this type.
            /// </summary>
            internal bool IsInwardRevChargeSection3PartB1(Gstr3BAutoDetailsOfInwardSupplyLiableToRevCharge x)
            {
                return x.PointNo == "3_Part B_I";
            }

            internal bool IsInwardRevChargeSection3PartB2(Gstr3BAutoDetailsOfInwardSupplyLiableToRevCharge x)
            {
                return x.PointNo == "3_Part B_I";
            }

            internal bool IsInwardRevChargeSection3PartB3(Gstr3BAutoDetailsOfInwardSupplyLiableToRevCharge x)
            {
                return x.PointNo == "3_Part B_I";
            }

            internal bool IsInwardRevChargeSection3PartB4(Gstr3BAutoDetailsOfInwardSupplyLiableToRevCharge x)
            {
                return x.PointNo == "3_Part B_I";
            }

            internal bool IsInwardRevChargeSection3PartB5(Gstr3BAutoDetailsOfInwardSupplyLiableToRevCharge x)
            {
                return x.PointNo == "3_Part B_I";
            }

            /// <summary>
            /// Section 4 counterpart of the PartA group, matching "4_PartA_III" without a space. A
            /// row holding "3_PartA_III" is rejected because the leading digit differs.
            /// </summary>
            internal bool IsInwardRevChargeSection4PartA1(Gstr3BAutoDetailsOfInwardSupplyLiableToRevCharge x)
            {
                return x.PointNo == "4_PartA_III";
            }

            internal bool IsInwardRevChargeSection4PartA2(Gstr3BAutoDetailsOfInwardSupplyLiableToRevCharge x)
            {
                return x.PointNo == "4_PartA_III";
            }

            internal bool IsInwardRevChargeSection4PartA3(Gstr3BAutoDetailsOfInwardSupplyLiableToRevCharge x)
            {
                return x.PointNo == "4_PartA_III";
            }

            internal bool IsInwardRevChargeSection4PartA4(Gstr3BAutoDetailsOfInwardSupplyLiableToRevCharge x)
            {
                return x.PointNo == "4_PartA_III";
            }

            internal bool IsInwardRevChargeSection4PartA5(Gstr3BAutoDetailsOfInwardSupplyLiableToRevCharge x)
            {
                return x.PointNo == "4_PartA_III";
            }

            /// <summary>
            /// Matches the non-GST outward supply line by its full NatureOfSupply text, including
            /// the "(e)" label.
            /// </summary>
            internal bool IsNonGstSupply(Gstr3BAutoOutSupplyAndInSupplyLiableToRevCharge x)
            {
                return x.NatureOfSupply == "(e)Non-GST outward supplies";
            }

            /// <summary>
            /// Non-GST detail rows are selected by PointNo "8", the same literal the nil-rated
            /// predicate uses on its own type.
            /// </summary>
            internal bool IsNonGstPoint8(Gstr3BAutoDetailsOfNonGstOutSupply x)
            {
                return x.PointNo == "8";
            }

            /// <summary>
            /// Five of the ten e-commerce-operator predicates. Numbers 1 to 5 here and 6 to 10
            /// further down all compare with the identical literal, so each of the ten returns the
            /// same result for a given row.
            /// </summary>
            internal bool IsEcoPaysTaxSupply1(Gstr3BAutoOutSupplyAndInSupplyLiableToRevCharge x)
            {
                return x.NatureOfSupply == "(i) Taxable supplies on which electronic commerce operator pays tax u/s 9(5)";
            }

            internal bool IsEcoPaysTaxSupply2(Gstr3BAutoOutSupplyAndInSupplyLiableToRevCharge x)
            {
                return x.NatureOfSupply == "(i) Taxable supplies on which electronic commerce operator pays tax u/s 9(5)";
            }

            internal bool IsEcoPaysTaxSupply3(Gstr3BAutoOutSupplyAndInSupplyLiableToRevCharge x)
            {
                return x.NatureOfSupply == "(i) Taxable supplies on which electronic commerce operator pays tax u/s 9(5)";
            }

            internal bool IsEcoPaysTaxSupply4(Gstr3BAutoOutSupplyAndInSupplyLiableToRevCharge x)
            {
                return x.NatureOfSupply == "(i) Taxable supplies on which electronic commerce operator pays tax u/s 9(5)";
            }

            internal bool IsEcoPaysTaxSupply5(Gstr3BAutoOutSupplyAndInSupplyLiableToRevCharge x)
            {
                return x.NatureOfSupply == "(i) Taxable supplies on which electronic commerce operator pays tax u/s 9(5)";
            }

            /// <summary>
            /// Out-supply predicates come in groups of five identical tests per PointNo. This group
            /// accepts only "15B2B", so an amended "15B2BA" row falls through to the B2BA group.
            /// </summary>
            internal bool IsOutSupplyB2B1(Gstr3BAutoDetailsOfOutSupplyOtherThanZeroNilExempt x)
            {
                return x.PointNo == "15B2B";
            }

            internal bool IsOutSupplyB2B2(Gstr3BAutoDetailsOfOutSupplyOtherThanZeroNilExempt x)
            {
                return x.PointNo == "15B2B";
            }

            internal bool IsOutSupplyB2B3(Gstr3BAutoDetailsOfOutSupplyOtherThanZeroNilExempt x)
            {
                return x.PointNo == "15B2B";
            }

            internal bool IsOutSupplyB2B4(Gstr3BAutoDetailsOfOutSupplyOtherThanZeroNilExempt x)
            {
                return x.PointNo == "15B2B";
            }

            internal bool IsOutSupplyB2B5(Gstr3BAutoDetailsOfOutSupplyOtherThanZeroNilExempt x)
            {
                return x.PointNo == "15B2B";
            }

            /// <summary>
            /// All five variants match "15B2C". A PointNo of "15B2B" differs in its last character
            /// and is rejected.
            /// </summary>
            internal bool IsOutSupplyB2C1(Gstr3BAutoDetailsOfOutSupplyOtherThanZeroNilExempt x)
            {
                return x.PointNo == "15B2C";
            }

            internal bool IsOutSupplyB2C2(Gstr3BAutoDetailsOfOutSupplyOtherThanZeroNilExempt x)
            {
                return x.PointNo == "15B2C";
            }

            internal bool IsOutSupplyB2C3(Gstr3BAutoDetailsOfOutSupplyOtherThanZeroNilExempt x)
            {
                return x.PointNo == "15B2C";
            }

            internal bool IsOutSupplyB2C4(Gstr3BAutoDetailsOfOutSupplyOtherThanZeroNilExempt x)
            {
                return x.PointNo == "15B2C";
            }

            internal bool IsOutSupplyB2C5(Gstr3BAutoDetailsOfOutSupplyOtherThanZeroNilExempt x)
            {
                return x.PointNo == "15B2C";
            }

            /// <summary>
            /// Unregistered-person B2B group. Each of the five accepts only "15URP2B" on out-supply
            /// rows.
            /// </summary>
            internal bool IsOutSupplyUrpB2B1(Gstr3BAutoDetailsOfOutSupplyOtherThanZeroNilExempt x)
            {
                return x.PointNo == "15URP2B";
            }

            internal bool IsOutSupplyUrpB2B2(Gstr3BAutoDetailsOfOutSupplyOtherThanZeroNilExempt x)
            {
                return x.PointNo == "15URP2B";
            }

            internal bool IsOutSupplyUrpB2B3(Gstr3BAutoDetailsOfOutSupplyOtherThanZeroNilExempt x)
            {
                return x.PointNo == "15URP2B";
            }

            internal bool IsOutSupplyUrpB2B4(Gstr3BAutoDetailsOfOutSupplyOtherThanZeroNilExempt x)
            {
                return x.PointNo == "15URP2B";
            }

            internal bool IsOutSupplyUrpB2B5(Gstr3BAutoDetailsOfOutSupplyOtherThanZeroNilExempt x)
            {
                return x.PointNo == "15URP2B";
            }

            /// <summary>
            /// Each of the five matches "15URP2C"; "15URP2CA" is left to the amended group at the
            /// end.
            /// </summary>
            internal bool IsOutSupplyUrpB2C1(Gstr3BAutoDetailsOfOutSupplyOtherThanZeroNilExempt x)
            {
                return x.PointNo == "15URP2C";
            }

            internal bool IsOutSupplyUrpB2C2(Gstr3BAutoDetailsOfOutSupplyOtherThanZeroNilExempt x)
            {
                return x.PointNo == "15URP2C";
            }

            internal bool IsOutSupplyUrpB2C3(Gstr3BAutoDetailsOfOutSupplyOtherThanZeroNilExempt x)
            {
                return x.PointNo == "15URP2C";
            }

            internal bool IsOutSupplyUrpB2C4(Gstr3BAutoDetailsOfOutSupplyOtherThanZeroNilExempt x)
            {
                return x.PointNo == "15URP2C";
            }

            internal bool IsOutSupplyUrpB2C5(Gstr3BAutoDetailsOfOutSupplyOtherThanZeroNilExempt x)
            {
                return x.PointNo == "15URP2C";
            }

            /// <summary>
            /// Amended B2B out-supply rows. The trailing "A" is required, so plain "15B2B" returns
            /// false in all five variants.
            /// </summary>
            internal bool IsOutSupplyB2BA1(Gstr3BAutoDetailsOfOutSupplyOtherThanZeroNilExempt x)
            {
                return x.PointNo == "15B2BA";
            }

            internal bool IsOutSupplyB2BA2(Gstr3BAutoDetailsOfOutSupplyOtherThanZeroNilExempt x)
            {
                return x.PointNo == "15B2BA";
            }

            internal bool IsOutSupplyB2BA3(Gstr3BAutoDetailsOfOutSupplyOtherThanZeroNilExempt x)
            {
                return x.PointNo == "15B2BA";
            }

            internal bool IsOutSupplyB2BA4(Gstr3BAutoDetailsOfOutSupplyOtherThanZeroNilExempt x)
            {
                return x.PointNo == "15B2BA";
            }

            internal bool IsOutSupplyB2BA5(Gstr3BAutoDetailsOfOutSupplyOtherThanZeroNilExempt x)
            {
                return x.PointNo == "15B2BA";
            }

            /// <summary>
            /// All five accept exactly "15B2CA".
            /// </summary>
            internal bool IsOutSupplyB2CA1(Gstr3BAutoDetailsOfOutSupplyOtherThanZeroNilExempt x)
            {
                return x.PointNo == "15B2CA";
            }

            internal bool IsOutSupplyB2CA2(Gstr3BAutoDetailsOfOutSupplyOtherThanZeroNilExempt x)
            {
                return x.PointNo == "15B2CA";
            }

            internal bool IsOutSupplyB2CA3(Gstr3BAutoDetailsOfOutSupplyOtherThanZeroNilExempt x)
            {
                return x.PointNo == "15B2CA";
            }

            internal bool IsOutSupplyB2CA4(Gstr3BAutoDetailsOfOutSupplyOtherThanZeroNilExempt x)
            {
                return x.PointNo == "15B2CA";
            }

            internal bool IsOutSupplyB2CA5(Gstr3BAutoDetailsOfOutSupplyOtherThanZeroNilExempt x)
            {
                return x.PointNo == "15B2CA";
            }

            /// <summary>
            /// All five accept exactly "15URP2BA".
            /// </summary>
            internal bool IsOutSupplyUrpB2BA1(Gstr3BAutoDetailsOfOutSupplyOtherThanZeroNilExempt x)
            {
                return x.PointNo == "15URP2BA";
            }

            internal bool IsOutSupplyUrpB2BA2(Gstr3BAutoDetailsOfOutSupplyOtherThanZeroNilExempt x)
            {
                return x.PointNo == "15URP2BA";
            }

            internal bool IsOutSupplyUrpB2BA3(Gstr3BAutoDetailsOfOutSupplyOtherThanZeroNilExempt x)
            {
                return x.PointNo == "15URP2BA";
            }

            internal bool IsOutSupplyUrpB2BA4(Gstr3BAutoDetailsOfOutSupplyOtherThanZeroNilExempt x)
            {
                return x.PointNo == "15URP2BA";
            }

            internal bool IsOutSupplyUrpB2BA5(Gstr3BAutoDetailsOfOutSupplyOtherThanZeroNilExempt x)
            {
                return x.PointNo == "15URP2BA";
            }

            /// <summary>
            /// Last of the out-supply PointNo groups. All five compare with "15URP2CA".
            /// </summary>
            internal bool IsOutSupplyUrpB2CA1(Gstr3BAutoDetailsOfOutSupplyOtherThanZeroNilExempt x)
            {
                return x.PointNo == "15URP2CA";
            }

            internal bool IsOutSupplyUrpB2CA2(Gstr3BAutoDetailsOfOutSupplyOtherThanZeroNilExempt x)
            {
                return x.PointNo == "15URP2CA";
            }

            internal bool IsOutSupplyUrpB2CA3(Gstr3BAutoDetailsOfOutSupplyOtherThanZeroNilExempt x)
            {
                return x.PointNo == "15URP2CA";
            }

            internal bool IsOutSupplyUrpB2CA4(Gstr3BAutoDetailsOfOutSupplyOtherThanZeroNilExempt x)
            {
                return x.PointNo == "15URP2CA";
            }

            internal bool IsOutSupplyUrpB2CA5(Gstr3BAutoDetailsOfOutSupplyOtherThanZeroNilExempt x)
            {
                return x.PointNo == "15URP2CA";
            }

            /// <summary>
            /// Variants 6 to 10 repeat the literal of variants 1 to 5 above. A row that satisfies
            /// one of the ten satisfies all of them.
            /// </summary>
            internal bool IsEcoPaysTaxSupply6(Gstr3BAutoOutSupplyAndInSupplyLiableToRevCharge x)
            {
                return x.NatureOfSupply == "(i) Taxable supplies on which electronic commerce operator pays tax u/s 9(5)";
            }

            internal bool IsEcoPaysTaxSupply7(Gstr3BAutoOutSupplyAndInSupplyLiableToRevCharge x)
            {
                return x.NatureOfSupply == "(i) Taxable supplies on which electronic commerce operator pays tax u/s 9(5)";
            }

            internal bool IsEcoPaysTaxSupply8(Gstr3BAutoOutSupplyAndInSupplyLiableToRevCharge x)
            {
                return x.NatureOfSupply == "(i) Taxable supplies on which electronic commerce operator pays tax u/s 9(5)";
            }

            internal bool IsEcoPaysTaxSupply9(Gstr3BAutoOutSupplyAndInSupplyLiableToRevCharge x)
            {
                return x.NatureOfSupply == "(i) Taxable supplies on which electronic commerce operator pays tax u/s 9(5)";
            }

            internal bool IsEcoPaysTaxSupply10(Gstr3BAutoOutSupplyAndInSupplyLiableToRevCharge x)
            {
                return x.NatureOfSupply == "(i) Taxable supplies on which electronic commerce operator pays tax u/s 9(5)";
            }

            /// <summary>
            /// Matches the "(ii)" line, where the supply is made by a registered person through the
            /// operator. The "(i)" text differs from the start, so no row can satisfy both this and
            /// the IsEcoPaysTaxSupply tests.
            /// </summary>
            internal bool IsRegisteredThroughEcoSupply1(Gstr3BAutoOutSupplyAndInSupplyLiableToRevCharge x)
            {
                return x.NatureOfSupply == "(ii) Taxable supplies made by registered person through electronic commerce operator, on which electronic commerce operator is required to pay tax u/s 9(5)";
            }

            /// <summary>
            /// Uses a lowercase "b". "14B" would fail, and so would "14b_A", because equality needs
            /// the whole string to match.
            /// </summary>
            internal bool IsOutSupply14b(Gstr3BAutoDetailsOfOutSupplyOtherThanZeroNilExempt x)
            {
                return x.PointNo == "14b";
            }

            /// <summary>
            /// Amended counterpart of the check above. It matches only the full "14b_A", underscore
            /// included.
            /// </summary>
            internal bool IsOutSupply14bAmended(Gstr3BAutoDetailsOfOutSupplyOtherThanZeroNilExempt x)
            {
                return x.PointNo == "14b_A";
            }

            /// <summary>
            /// Same test as IsRegisteredThroughEcoSupply1, so both accept the same rows.
            /// </summary>
            internal bool IsRegisteredThroughEcoSupply2(Gstr3BAutoOutSupplyAndInSupplyLiableToRevCharge x)
            {
                return x.NatureOfSupply == "(ii) Taxable supplies made by registered person through electronic commerce operator, on which electronic commerce operator is required to pay tax u/s 9(5)";
            }

            /// <summary>
            /// The four 4A1 variants on eligible-ITC rows all compare with "4A1" and agree on every
            /// row.
            /// </summary>
            internal bool IsEligibleItc4A1_1(Gstr3BAutoEligibleITC x)
            {
                return x.PointNo == "4A1";
            }

            internal bool IsEligibleItc4A1_2(Gstr3BAutoEligibleITC x)
            {
                return x.PointNo == "4A1";
            }

            internal bool IsEligibleItc4A1_3(Gstr3BAutoEligibleITC x)
            {
                return x.PointNo == "4A1";
            }

            internal bool IsEligibleItc4A1_4(Gstr3BAutoEligibleITC x)
            {
                return x.PointNo == "4A1";
            }

            /// <summary>
            /// Import-of-goods rows use "3_Part A_IV", with a space after "Part". Both variants
            /// test this same text.
            /// </summary>
            internal bool IsImportOfGoodsSection3PartA1(Gstr3BAutoDetailsEligibleItcImportOfGoods x)
            {
                return x.PointNo == "3_Part A_IV";
            }

            internal bool IsImportOfGoodsSection3PartA2(Gstr3BAutoDetailsEligibleItcImportOfGoods x)
            {
                return x.PointNo == "3_Part A_IV";
            }

            /// <summary>
            /// Eligible-ITC 4A3 variants 1 to 8. Together with variants 9 to 12 further down,
            /// twelve predicates share the "4A3" test.
            /// </summary>
            internal bool IsEligibleItc4A3_1(Gstr3BAutoEligibleITC x)
            {
                return x.PointNo == "4A3";
            }

            internal bool IsEligibleItc4A3_2(Gstr3BAutoEligibleITC x)
            {
                return x.PointNo == "4A3";
            }

            internal bool IsEligibleItc4A3_3(Gstr3BAutoEligibleITC x)
            {
                return x.PointNo == "4A3";
            }

            internal bool IsEligibleItc4A3_4(Gstr3BAutoEligibleITC x)
            {
                return x.PointNo == "4A3";
            }

            internal bool IsEligibleItc4A3_5(Gstr3BAutoEligibleITC x)
            {
                return x.PointNo == "4A3";
            }

            internal bool IsEligibleItc4A3_6(Gstr3BAutoEligibleITC x)
            {
                return x.PointNo == "4A3";
            }

            internal bool IsEligibleItc4A3_7(Gstr3BAutoEligibleITC x)
            {
                return x.PointNo == "4A3";
            }

            internal bool IsEligibleItc4A3_8(Gstr3BAutoEligibleITC x)
            {
                return x.PointNo == "4A3";
            }

            /// <summary>
            /// ITC reverse-charge rows are matched on "3_Part A_III" with a space. The inward
            /// reverse-charge type above uses "3_PartA_III", so these literals differ even though
            /// their section labels look alike.
            /// </summary>
            internal bool IsItcRevChargeSection3PartA1(Gstr3BAutoDetailsEligibleItcInSupplyLiableToRevCharge x)
            {
                return x.PointNo == "3_Part A_III";
            }

            internal bool IsItcRevChargeSection3PartA2(Gstr3BAutoDetailsEligibleItcInSupplyLiableToRevCharge x)
            {
                return x.PointNo == "3_Part A_III";
            }

            internal bool IsItcRevChargeSection3PartA3(Gstr3BAutoDetailsEligibleItcInSupplyLiableToRevCharge x)
            {
                return x.PointNo == "3_Part A_III";
            }

            internal bool IsItcRevChargeSection3PartA4(Gstr3BAutoDetailsEligibleItcInSupplyLiableToRevCharge x)
            {
                return x.PointNo == "3_Part A_III";
            }

            /// <summary>
            /// All four variants match "3_Part B_I", the same text the inward reverse-charge PartB
            /// group uses on its own type.
            /// </summary>
            internal bool IsItcRevChargeSection3PartB1(Gstr3BAutoDetailsEligibleItcInSupplyLiableToRevCharge x)
            {
                return x.PointNo == "3_Part B_I";
            }

            internal bool IsItcRevChargeSection3PartB2(Gstr3BAutoDetailsEligibleItcInSupplyLiableToRevCharge x)
            {
                return x.PointNo == "3_Part B_I";
            }

            internal bool IsItcRevChargeSection3PartB3(Gstr3BAutoDetailsEligibleItcInSupplyLiableToRevCharge x)
            {
                return x.PointNo == "3_Part B_I";
            }

            internal bool IsItcRevChargeSection3PartB4(Gstr3BAutoDetailsEligibleItcInSupplyLiableToRevCharge x)
            {
                return x.PointNo == "3_Part B_I";
            }

            /// <summary>
            /// Section 4 PartB on ITC reverse-charge rows. All four compare with "4_Part B_I", and
            /// a "3_Part B_I" row fails because of the leading digit.
            /// </summary>
            internal bool IsItcRevChargeSection4PartB1(Gstr3BAutoDetailsEligibleItcInSupplyLiableToRevCharge x)
            {
                return x.PointNo == "4_Part B_I";
            }

            internal bool IsItcRevChargeSection4PartB2(Gstr3BAutoDetailsEligibleItcInSupplyLiableToRevCharge x)
            {
                return x.PointNo == "4_Part B_I";
            }

            internal bool IsItcRevChargeSection4PartB3(Gstr3BAutoDetailsEligibleItcInSupplyLiableToRevCharge x)
            {
                return x.PointNo == "4_Part B_I";
            }

            internal bool IsItcRevChargeSection4PartB4(Gstr3BAutoDetailsEligibleItcInSupplyLiableToRevCharge x)
            {
                return x.PointNo == "4_Part B_I";
            }

            /// <summary>
            /// Variants 9 to 12 repeat the "4A3" test of variants 1 to 8, so all twelve select the
            /// same eligible-ITC rows.
            /// </summary>
            internal bool IsEligibleItc4A3_9(Gstr3BAutoEligibleITC x)
            {
                return x.PointNo == "4A3";
            }

            internal bool IsEligibleItc4A3_10(Gstr3BAutoEligibleITC x)
            {
                return x.PointNo == "4A3";
            }

            internal bool IsEligibleItc4A3_11(Gstr3BAutoEligibleITC x)
            {
                return x.PointNo == "4A3";
            }

            internal bool IsEligibleItc4A3_12(Gstr3BAutoEligibleITC x)
            {
                return x.PointNo == "4A3";
            }

            /// <summary>
            /// The eight 4A4 variants all compare with "4A4". A "4A3" row fails them, since only
            /// the last character differs and equality compares it too.
            /// </summary>
            internal bool IsEligibleItc4A4_1(Gstr3BAutoEligibleITC x)
            {
                return x.PointNo == "4A4";
            }

            internal bool IsEligibleItc4A4_2(Gstr3BAutoEligibleITC x)
            {
                return x.PointNo == "4A4";
            }

            internal bool IsEligibleItc4A4_3(Gstr3BAutoEligibleITC x)
            {
                return x.PointNo == "4A4";
            }

            internal bool IsEligibleItc4A4_4(Gstr3BAutoEligibleITC x)
            {
                return x.PointNo == "4A4";
            }

            internal bool IsEligibleItc4A4_5(Gstr3BAutoEligibleITC x)
            {
                return x.PointNo == "4A4";
            }

            internal bool IsEligibleItc4A4_6(Gstr3BAutoEligibleITC x)
            {
                return x.PointNo == "4A4";
            }

            internal bool IsEligibleItc4A4_7(Gstr3BAutoEligibleITC x)
            {
                return x.PointNo == "4A4";
            }

            internal bool IsEligibleItc4A4_8(Gstr3BAutoEligibleITC x)
            {
                return x.PointNo == "4A4";
            }
        }
    }
}
