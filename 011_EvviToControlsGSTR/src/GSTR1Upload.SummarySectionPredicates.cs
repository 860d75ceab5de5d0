/*
 * Tests GSTR-1 summary objects by exact string comparison of one field, SectionName or Type, and
 * reads four numbers from a subsection summary. Each method takes a single summary object and
 * looks only at that object, so results do not depend on call order or on earlier calls. With one
 * parameter and a bool result, each test converts to Func<T, bool> or Predicate<T> for its summary
 * type. Many differently numbered methods run exactly the same test. A null argument throws
 * NullReferenceException when its member is read.
 */
using Syncfusion.Data;
using Syncfusion.Data.Extensions;
using Syncfusion.Licensing;
using Syncfusion.UI.Xaml.Grid;
using Syncfusion.Windows.Shared;
using System;
using Syncfusion.Windows.Tools.Controls;
using Newtonsoft.Json;
using System.Windows;
using System.Windows.Controls;
using static EvviTo.Core.Gstr1Return;
using static EvviTo.Core.Gstr1Return.Gstr1Summary;
using static EvviTo.Core.Gstr1Return.Gstr1Summary.SectionSummary;
using EvviTo.Core;
using EvviTo.API;
using EvviTo.Controls.Common;
using System.Data.SqlClient;
using System.Collections.Concurrent;
using GenerateUDIN;

namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// Interaction logic for GSTR-1.xaml
    /// </summary>
    public partial class GSTR1Upload
    {
        private sealed partial class SummarySectionPredicates
        {
            /// <summary>
            /// Of all the methods here, only this one and IsNilSection2 take a NilSecSummary. They
            /// return true only when its SectionName is exactly "NIL".
            /// </summary>
            internal bool IsNilSection1(NilSecSummary x)
            {
                // For strings, == compares ordinally and is case-sensitive, so "Nil", "nil" or
                // "NIL " with a trailing space all return false. A null SectionName also returns
                // false rather than throwing.
                return x.SectionName == "NIL";
            }
            /// <summary>
            /// Runs the same test as IsNilSection1, so the two give the same answer for every input
            /// and either can be used in place of the other.
            /// </summary>
            internal bool IsNilSection2(NilSecSummary x)
            {
                return x.SectionName == "NIL";
            }
            /// <summary>
            /// IsB2ba4ASection1 through IsB2ba4ASection11 all compare SectionName with "B2BA_4A".
            /// The trailing number changes nothing about the test, so all eleven return identical
            /// results for the same SectionSummary.
            /// </summary>
            internal bool IsB2ba4ASection1(SectionSummary x)
            {
                // Example: SectionName "B2BA_4A" gives true. "B2BA_4B" differs only in its last
                // character and gives false, because the whole string must match.
                return x.SectionName == "B2BA_4A";
            }
            internal bool IsB2ba4ASection2(SectionSummary x)
            {
                return x.SectionName == "B2BA_4A";
            }
            internal bool IsB2ba4ASection3(SectionSummary x)
            {
                return x.SectionName == "B2BA_4A";
            }
            internal bool IsB2ba4ASection4(SectionSummary x)
            {
                return x.SectionName == "B2BA_4A";
            }
            internal bool IsB2ba4ASection5(SectionSummary x)
            {
                return x.SectionName == "B2BA_4A";
            }
            /// <summary>
            /// The match is on the whole value, with no prefix or contains test, so a longer name
            /// that merely starts with "B2BA_4A" still returns false.
            /// </summary>
            internal bool IsB2ba4ASection6(SectionSummary x)
            {
                return x.SectionName == "B2BA_4A";
            }
            internal bool IsB2ba4ASection7(SectionSummary x)
            {
                return x.SectionName == "B2BA_4A";
            }
            internal bool IsB2ba4ASection8(SectionSummary x)
            {
                return x.SectionName == "B2BA_4A";
            }
            internal bool IsB2ba4ASection9(SectionSummary x)
            {
                return x.SectionName == "B2BA_4A";
            }
            internal bool IsB2ba4ASection10(SectionSummary x)
            {
                return x.SectionName == "B2BA_4A";
            }
            internal bool IsB2ba4ASection11(SectionSummary x)
            {
                return x.SectionName == "B2BA_4A";
            }
            /// <summary>
            /// IsB2ba4BSection1 through IsB2ba4BSection11 compare SectionName with "B2BA_4B". No
            /// SectionSummary can satisfy both this family and the B2BA_4A family, because one
            /// string cannot equal both literals.
            /// </summary>
            internal bool IsB2ba4BSection1(SectionSummary x)
            {
                return x.SectionName == "B2BA_4B";
            }
            internal bool IsB2ba4BSection2(SectionSummary x)
            {
                return x.SectionName == "B2BA_4B";
            }
            internal bool IsB2ba4BSection3(SectionSummary x)
            {
                return x.SectionName == "B2BA_4B";
            }
            internal bool IsB2ba4BSection4(SectionSummary x)
            {
                return x.SectionName == "B2BA_4B";
            }
            internal bool IsB2ba4BSection5(SectionSummary x)
            {
                return x.SectionName == "B2BA_4B";
            }
            internal bool IsB2ba4BSection6(SectionSummary x)
            {
                return x.SectionName == "B2BA_4B";
            }
            internal bool IsB2ba4BSection7(SectionSummary x)
            {
                return x.SectionName == "B2BA_4B";
            }
            internal bool IsB2ba4BSection8(SectionSummary x)
            {
                return x.SectionName == "B2BA_4B";
            }
            internal bool IsB2ba4BSection9(SectionSummary x)
            {
                return x.SectionName == "B2BA_4B";
            }
            internal bool IsB2ba4BSection10(SectionSummary x)
            {
                return x.SectionName == "B2BA_4B";
            }
            internal bool IsB2ba4BSection11(SectionSummary x)
            {
                return x.SectionName == "B2BA_4B";
            }
            /// <summary>
            /// IsB2claSection1 through IsB2claSection7 return true only for SectionName "B2CLA".
            /// That is a different literal from the "B2CL" checked on TypeSummary.Type further
            /// down.
            /// </summary>
            internal bool IsB2claSection1(SectionSummary x)
            {
                return x.SectionName == "B2CLA";
            }
            internal bool IsB2claSection2(SectionSummary x)
            {
                return x.SectionName == "B2CLA";
            }
            internal bool IsB2claSection3(SectionSummary x)
            {
                return x.SectionName == "B2CLA";
            }
            internal bool IsB2claSection4(SectionSummary x)
            {
                return x.SectionName == "B2CLA";
            }
            internal bool IsB2claSection5(SectionSummary x)
            {
                return x.SectionName == "B2CLA";
            }
            internal bool IsB2claSection6(SectionSummary x)
            {
                return x.SectionName == "B2CLA";
            }
            internal bool IsB2claSection7(SectionSummary x)
            {
                return x.SectionName == "B2CLA";
            }
            /// <summary>
            /// IsExpaSection1 through IsExpaSection13 each compare SectionName with "EXPA". From
            /// the eighth onward they are interleaved with the TypeSummary tests, but each method
            /// is still self-contained.
            /// </summary>
            internal bool IsExpaSection1(SectionSummary x)
            {
                return x.SectionName == "EXPA";
            }
            internal bool IsExpaSection2(SectionSummary x)
            {
                return x.SectionName == "EXPA";
            }
            internal bool IsExpaSection3(SectionSummary x)
            {
                return x.SectionName == "EXPA";
            }
            internal bool IsExpaSection4(SectionSummary x)
            {
                return x.SectionName == "EXPA";
            }
            internal bool IsExpaSection5(SectionSummary x)
            {
                return x.SectionName == "EXPA";
            }
            internal bool IsExpaSection6(SectionSummary x)
            {
                return x.SectionName == "EXPA";
            }
            internal bool IsExpaSection7(SectionSummary x)
            {
                return x.SectionName == "EXPA";
            }
            internal bool IsExpaSection8(SectionSummary x)
            {
                return x.SectionName == "EXPA";
            }
            /// <summary>
            /// Unlike the section tests, this one takes a TypeSummary and reads its Type member
            /// rather than a SectionName. IsExpwpType1 through IsExpwpType8 all return true only
            /// for "EXPWP".
            /// </summary>
            internal bool IsExpwpType1(TypeSummary x)
            {
                // Example: Type "EXPWP" gives true here. Type "EXPWOP" gives false here and true
                // in the IsExpwopType methods, so no single object is accepted by both groups.
                return x.Type == "EXPWP";
            }
            internal bool IsExpaSection9(SectionSummary x)
            {
                return x.SectionName == "EXPA";
            }
            internal bool IsExpwpType2(TypeSummary x)
            {
                return x.Type == "EXPWP";
            }
            internal bool IsExpaSection10(SectionSummary x)
            {
                return x.SectionName == "EXPA";
            }
            internal bool IsExpwpType3(TypeSummary x)
            {
                return x.Type == "EXPWP";
            }
            internal bool IsExpaSection11(SectionSummary x)
            {
                return x.SectionName == "EXPA";
            }
            internal bool IsExpwpType4(TypeSummary x)
            {
                return x.Type == "EXPWP";
            }
            internal bool IsExpaSection12(SectionSummary x)
            {
                return x.SectionName == "EXPA";
            }
            /// <summary>
            /// IsExpwopType1 through IsExpwopType4 check TypeSummary.Type for exactly "EXPWOP". A
            /// null Type returns false.
            /// </summary>
            internal bool IsExpwopType1(TypeSummary x)
            {
                return x.Type == "EXPWOP";
            }
            internal bool IsExpaSection13(SectionSummary x)
            {
                return x.SectionName == "EXPA";
            }
            internal bool IsExpwopType2(TypeSummary x)
            {
                return x.Type == "EXPWOP";
            }
            /// <summary>
            /// IsB2baSezwpSection1 through IsB2baSezwpSection11 compare SectionName with
            /// "B2BA_SEZWP". Their numbering is interleaved with the "B2BA_SEZWOP" tests for the
            /// first seven of each.
            /// </summary>
            internal bool IsB2baSezwpSection1(SectionSummary x)
            {
                return x.SectionName == "B2BA_SEZWP";
            }
            /// <summary>
            /// IsB2baSezwopSection1 through IsB2baSezwopSection9 compare SectionName with
            /// "B2BA_SEZWOP". Example: "B2BA_SEZWOP" gives true here but false in the SEZWP tests,
            /// since "B2BA_SEZWP" is a different, shorter string.
            /// </summary>
            internal bool IsB2baSezwopSection1(SectionSummary x)
            {
                return x.SectionName == "B2BA_SEZWOP";
            }
            internal bool IsB2baSezwpSection2(SectionSummary x)
            {
                return x.SectionName == "B2BA_SEZWP";
            }
            internal bool IsB2baSezwopSection2(SectionSummary x)
            {
                return x.SectionName == "B2BA_SEZWOP";
            }
            internal bool IsB2baSezwpSection3(SectionSummary x)
            {
                return x.SectionName == "B2BA_SEZWP";
            }
            internal bool IsB2baSezwopSection3(SectionSummary x)
            {
                return x.SectionName == "B2BA_SEZWOP";
            }
            internal bool IsB2baSezwpSection4(SectionSummary x)
            {
                return x.SectionName == "B2BA_SEZWP";
            }
            internal bool IsB2baSezwopSection4(SectionSummary x)
            {
                return x.SectionName == "B2BA_SEZWOP";
            }
            internal bool IsB2baSezwpSection5(SectionSummary x)
            {
                return x.SectionName == "B2BA_SEZWP";
            }
            internal bool IsB2baSezwopSection5(SectionSummary x)
            {
                return x.SectionName == "B2BA_SEZWOP";
            }
            internal bool IsB2baSezwpSection6(SectionSummary x)
            {
                return x.SectionName == "B2BA_SEZWP";
            }
            internal bool IsB2baSezwopSection6(SectionSummary x)
            {
                return x.SectionName == "B2BA_SEZWOP";
            }
            internal bool IsB2baSezwpSection7(SectionSummary x)
            {
                return x.SectionName == "B2BA_SEZWP";
            }
            internal bool IsB2baSezwopSection7(SectionSummary x)
            {
                return x.SectionName == "B2BA_SEZWOP";
            }
            /// <summary>
            /// From here the "B2BA_SEZWP" tests run consecutively up to the eleventh, and behave
            /// exactly like the first seven.
            /// </summary>
            internal bool IsB2baSezwpSection8(SectionSummary x)
            {
                return x.SectionName == "B2BA_SEZWP";
            }
            internal bool IsB2baSezwpSection9(SectionSummary x)
            {
                return x.SectionName == "B2BA_SEZWP";
            }
            internal bool IsB2baSezwpSection10(SectionSummary x)
            {
                return x.SectionName == "B2BA_SEZWP";
            }
            internal bool IsB2baSezwpSection11(SectionSummary x)
            {
                return x.SectionName == "B2BA_SEZWP";
            }
            /// <summary>
            /// The last two "B2BA_SEZWOP" tests, numbered 8 and 9, return the same result as
            /// IsB2baSezwopSection1 for any input.
            /// </summary>
            internal bool IsB2baSezwopSection8(SectionSummary x)
            {
                return x.SectionName == "B2BA_SEZWOP";
            }
            internal bool IsB2baSezwopSection9(SectionSummary x)
            {
                return x.SectionName == "B2BA_SEZWOP";
            }
            /// <summary>
            /// IsB2ba6CSection1 through IsB2ba6CSection11 compare SectionName with "B2BA_6C". Case
            /// and spacing must match exactly, as with every literal in this class.
            /// </summary>
            internal bool IsB2ba6CSection1(SectionSummary x)
            {
                return x.SectionName == "B2BA_6C";
            }
            internal bool IsB2ba6CSection2(SectionSummary x)
            {
                return x.SectionName == "B2BA_6C";
            }
            internal bool IsB2ba6CSection3(SectionSummary x)
            {
                return x.SectionName == "B2BA_6C";
            }
            internal bool IsB2ba6CSection4(SectionSummary x)
            {
                return x.SectionName == "B2BA_6C";
            }
            internal bool IsB2ba6CSection5(SectionSummary x)
            {
                return x.SectionName == "B2BA_6C";
            }
            internal bool IsB2ba6CSection6(SectionSummary x)
            {
                return x.SectionName == "B2BA_6C";
            }
            internal bool IsB2ba6CSection7(SectionSummary x)
            {
                return x.SectionName == "B2BA_6C";
            }
            internal bool IsB2ba6CSection8(SectionSummary x)
            {
                return x.SectionName == "B2BA_6C";
            }
            internal bool IsB2ba6CSection9(SectionSummary x)
            {
                return x.SectionName == "B2BA_6C";
            }
            internal bool IsB2ba6CSection10(SectionSummary x)
            {
                return x.SectionName == "B2BA_6C";
            }
            internal bool IsB2ba6CSection11(SectionSummary x)
            {
                return x.SectionName == "B2BA_6C";
            }
            /// <summary>
            /// IsCdnrSection1 through IsCdnrSection28 return true only for SectionName "CDNR". From
            /// the eighth onward they alternate with subsection tests that take a different
            /// parameter type.
            /// </summary>
            internal bool IsCdnrSection1(SectionSummary x)
            {
                return x.SectionName == "CDNR";
            }
            internal bool IsCdnrSection2(SectionSummary x)
            {
                return x.SectionName == "CDNR";
            }
            internal bool IsCdnrSection3(SectionSummary x)
            {
                return x.SectionName == "CDNR";
            }
            internal bool IsCdnrSection4(SectionSummary x)
            {
                return x.SectionName == "CDNR";
            }
            internal bool IsCdnrSection5(SectionSummary x)
            {
                return x.SectionName == "CDNR";
            }
            internal bool IsCdnrSection6(SectionSummary x)
            {
                return x.SectionName == "CDNR";
            }
            internal bool IsCdnrSection7(SectionSummary x)
            {
                return x.SectionName == "CDNR";
            }
            /// <summary>
            /// Takes a SubSectionSummary, not a SectionSummary, and checks that its SectionName is
            /// exactly "CDNR_4A". IsCdnr4ASubSection1 through IsCdnr4ASubSection6 all run this
            /// test.
            /// </summary>
            internal bool IsCdnr4ASubSection1(SubSectionSummary x)
            {
                // Example: a SubSectionSummary named "CDNR_4A" gives true, while one named "CDNR"
                // gives false, because the comparison needs the full string.
                return x.SectionName == "CDNR_4A";
            }
            internal bool IsCdnrSection8(SectionSummary x)
            {
                return x.SectionName == "CDNR";
            }
            internal bool IsCdnr4ASubSection2(SubSectionSummary x)
            {
                return x.SectionName == "CDNR_4A";
            }
            internal bool IsCdnrSection9(SectionSummary x)
            {
                return x.SectionName == "CDNR";
            }
            internal bool IsCdnr4ASubSection3(SubSectionSummary x)
            {
                return x.SectionName == "CDNR_4A";
            }
            internal bool IsCdnrSection10(SectionSummary x)
            {
                return x.SectionName == "CDNR";
            }
            internal bool IsCdnr4ASubSection4(SubSectionSummary x)
            {
                return x.SectionName == "CDNR_4A";
            }
            internal bool IsCdnrSection11(SectionSummary x)
            {
                return x.SectionName == "CDNR";
            }
            internal bool IsCdnr4ASubSection5(SubSectionSummary x)
            {
                return x.SectionName == "CDNR_4A";
            }
            internal bool IsCdnrSection12(SectionSummary x)
            {
                return x.SectionName == "CDNR";
            }
            internal bool IsCdnr4ASubSection6(SubSectionSummary x)
            {
                return x.SectionName == "CDNR_4A";
            }
            internal bool IsCdnrSection13(SectionSummary x)
            {
                return x.SectionName == "CDNR";
            }
            /// <summary>
            /// IsCdnr4BSubSection1 through IsCdnr4BSubSection6 accept a SubSectionSummary only when
            /// its SectionName is "CDNR_4B", so they never agree with the CDNR_4A tests on the same
            /// object.
            /// </summary>
            internal bool IsCdnr4BSubSection1(SubSectionSummary x)
            {
                return x.SectionName == "CDNR_4B";
            }
            internal bool IsCdnrSection14(SectionSummary x)
            {
                return x.SectionName == "CDNR";
            }
            internal bool IsCdnr4BSubSection2(SubSectionSummary x)
            {
                return x.SectionName == "CDNR_4B";
            }
            internal bool IsCdnrSection15(SectionSummary x)
            {
                return x.SectionName == "CDNR";
            }
            internal bool IsCdnr4BSubSection3(SubSectionSummary x)
            {
                return x.SectionName == "CDNR_4B";
            }
            internal bool IsCdnrSection16(SectionSummary x)
            {
                return x.SectionName == "CDNR";
            }
            internal bool IsCdnr4BSubSection4(SubSectionSummary x)
            {
                return x.SectionName == "CDNR_4B";
            }
            internal bool IsCdnrSection17(SectionSummary x)
            {
                return x.SectionName == "CDNR";
            }
            internal bool IsCdnr4BSubSection5(SubSectionSummary x)
            {
                return x.SectionName == "CDNR_4B";
            }
            internal bool IsCdnrSection18(SectionSummary x)
            {
                return x.SectionName == "CDNR";
            }
            internal bool IsCdnr4BSubSection6(SubSectionSummary x)
            {
                return x.SectionName == "CDNR_4B";
            }
            internal bool IsCdnrSection19(SectionSummary x)
            {
                return x.SectionName == "CDNR";
            }
            /// <summary>
            /// IsCdnrSezSubSection1 through IsCdnrSezSubSection4 accept either of two subsection
            /// names, so one call covers both the with-payment and without-payment SEZ subsections.
            /// </summary>
            internal bool IsCdnrSezSubSection1(SubSectionSummary x)
            {
                // The || operator short-circuits. Example: "CDNR_SEZWOP" matches the first
                // comparison and returns true at once. "CDNR_SEZWP" fails the first and passes the
                // second. "CDNR_SEZ" fails both and returns false.
                return x.SectionName == "CDNR_SEZWOP" || x.SectionName == "CDNR_SEZWP";
            }
            /// <summary>
            /// Returns TotalRecordCount as an int with no adjustment. Its shape fits a
            /// Func&lt;SubSectionSummary, int&gt; selector, such as the one Enumerable.Sum takes.
            /// </summary>
            internal int GetSubSectionRecordCount(SubSectionSummary x)
            {
                return x.TotalRecordCount;
            }
            internal bool IsCdnrSection20(SectionSummary x)
            {
                return x.SectionName == "CDNR";
            }
            internal bool IsCdnrSezSubSection2(SubSectionSummary x)
            {
                return x.SectionName == "CDNR_SEZWOP" || x.SectionName == "CDNR_SEZWP";
            }
            /// <summary>
            /// Returns TotalTaxableValue as double?, so a missing total stays null and is not
            /// turned into 0. Enumerable.Sum over double? values skips nulls, and gives 0 when all
            /// are null or there are none.
            /// </summary>
            internal double? GetSubSectionTaxableValue(SubSectionSummary x)
            {
                return x.TotalTaxableValue;
            }
            internal bool IsCdnrSection21(SectionSummary x)
            {
                return x.SectionName == "CDNR";
            }
            internal bool IsCdnrSezSubSection3(SubSectionSummary x)
            {
                return x.SectionName == "CDNR_SEZWOP" || x.SectionName == "CDNR_SEZWP";
            }
            /// <summary>
            /// Passes TotalIgst through unchanged. A null here stays distinct from a real 0.0 until
            /// some caller chooses how to treat it.
            /// </summary>
            internal double? GetSubSectionIgst(SubSectionSummary x)
            {
                return x.TotalIgst;
            }
            internal bool IsCdnrSection22(SectionSummary x)
            {
                return x.SectionName == "CDNR";
            }
            internal bool IsCdnrSezSubSection4(SubSectionSummary x)
            {
                return x.SectionName == "CDNR_SEZWOP" || x.SectionName == "CDNR_SEZWP";
            }
            /// <summary>
            /// Passes TotalCess through as double?. Like the other total getters, it neither rounds
            /// nor replaces nulls.
            /// </summary>
            internal double? GetSubSectionCess(SubSectionSummary x)
            {
                return x.TotalCess;
            }
            internal bool IsCdnrSection23(SectionSummary x)
            {
                return x.SectionName == "CDNR";
            }
            /// <summary>
            /// IsCdnr6CSubSection1 through IsCdnr6CSubSection6 match a SubSectionSummary whose
            /// SectionName is exactly "CDNR_6C".
            /// </summary>
            internal bool IsCdnr6CSubSection1(SubSectionSummary x)
            {
                return x.SectionName == "CDNR_6C";
            }
            internal bool IsCdnrSection24(SectionSummary x)
            {
                return x.SectionName == "CDNR";
            }
            internal bool IsCdnr6CSubSection2(SubSectionSummary x)
            {
                return x.SectionName == "CDNR_6C";
            }
            internal bool IsCdnrSection25(SectionSummary x)
            {
                return x.SectionName == "CDNR";
            }
            internal bool IsCdnr6CSubSection3(SubSectionSummary x)
            {
                return x.SectionName == "CDNR_6C";
            }
            internal bool IsCdnrSection26(SectionSummary x)
            {
                return x.SectionName == "CDNR";
            }
            internal bool IsCdnr6CSubSection4(SubSectionSummary x)
            {
                return x.SectionName == "CDNR_6C";
            }
            internal bool IsCdnrSection27(SectionSummary x)
            {
                return x.SectionName == "CDNR";
            }
            internal bool IsCdnr6CSubSection5(SubSectionSummary x)
            {
                return x.SectionName == "CDNR_6C";
            }
            internal bool IsCdnrSection28(SectionSummary x)
            {
                return x.SectionName == "CDNR";
            }
            internal bool IsCdnr6CSubSection6(SubSectionSummary x)
            {
                return x.SectionName == "CDNR_6C";
            }
            /// <summary>
            /// IsCdnurSection1 through IsCdnurSection14 compare SectionName with "CDNUR". From the
            /// sixth onward they alternate with TypeSummary tests.
            /// </summary>
            internal bool IsCdnurSection1(SectionSummary x)
            {
                // Example: "CDNUR" gives true. "CDNR" and "CDNRA" give false, so this family never
                // overlaps the CDNR or CDNRA families for the same SectionSummary.
                return x.SectionName == "CDNUR";
            }
            internal bool IsCdnurSection2(SectionSummary x)
            {
                return x.SectionName == "CDNUR";
            }
            internal bool IsCdnurSection3(SectionSummary x)
            {
                return x.SectionName == "CDNUR";
            }
            internal bool IsCdnurSection4(SectionSummary x)
            {
                return x.SectionName == "CDNUR";
            }
            internal bool IsCdnurSection5(SectionSummary x)
            {
                return x.SectionName == "CDNUR";
            }
            /// <summary>
            /// IsB2clType1 through IsB2clType4 test TypeSummary.Type for exactly "B2CL". A Type of
            /// "B2CLA" returns false here, because equality is on the whole string.
            /// </summary>
            internal bool IsB2clType1(TypeSummary x)
            {
                return x.Type == "B2CL";
            }
            internal bool IsCdnurSection6(SectionSummary x)
            {
                return x.SectionName == "CDNUR";
            }
            internal bool IsB2clType2(TypeSummary x)
            {
                return x.Type == "B2CL";
            }
            internal bool IsCdnurSection7(SectionSummary x)
            {
                return x.SectionName == "CDNUR";
            }
            internal bool IsB2clType3(TypeSummary x)
            {
                return x.Type == "B2CL";
            }
            internal bool IsCdnurSection8(SectionSummary x)
            {
                return x.SectionName == "CDNUR";
            }
            internal bool IsB2clType4(TypeSummary x)
            {
                return x.Type == "B2CL";
            }
            internal bool IsCdnurSection9(SectionSummary x)
            {
                return x.SectionName == "CDNUR";
            }
            /// <summary>
            /// IsExpwpType5 through IsExpwpType8 run the same "EXPWP" test as IsExpwpType1 through
            /// IsExpwpType4, and give the same answer for every TypeSummary.
            /// </summary>
            internal bool IsExpwpType5(TypeSummary x)
            {
                return x.Type == "EXPWP";
            }
            internal bool IsCdnurSection10(SectionSummary x)
            {
                return x.SectionName == "CDNUR";
            }
            internal bool IsExpwpType6(TypeSummary x)
            {
                return x.Type == "EXPWP";
            }
            internal bool IsCdnurSection11(SectionSummary x)
            {
                return x.SectionName == "CDNUR";
            }
            internal bool IsExpwpType7(TypeSummary x)
            {
                return x.Type == "EXPWP";
            }
            internal bool IsCdnurSection12(SectionSummary x)
            {
                return x.SectionName == "CDNUR";
            }
            internal bool IsExpwpType8(TypeSummary x)
            {
                return x.Type == "EXPWP";
            }
            internal bool IsCdnurSection13(SectionSummary x)
            {
                return x.SectionName == "CDNUR";
            }
            /// <summary>
            /// IsExpwopType3 and IsExpwopType4 repeat the "EXPWOP" test of the first two Expwop
            /// methods exactly.
            /// </summary>
            internal bool IsExpwopType3(TypeSummary x)
            {
                return x.Type == "EXPWOP";
            }
            internal bool IsCdnurSection14(SectionSummary x)
            {
                return x.SectionName == "CDNUR";
            }
            internal bool IsExpwopType4(TypeSummary x)
            {
                return x.Type == "EXPWOP";
            }
            /// <summary>
            /// IsCdnraSection1 through IsCdnraSection22 accept a SectionSummary only when its
            /// SectionName is "CDNRA". From the thirteenth onward they alternate with subsection
            /// tests.
            /// </summary>
            internal bool IsCdnraSection1(SectionSummary x)
            {
                return x.SectionName == "CDNRA";
            }
            internal bool IsCdnraSection2(SectionSummary x)
            {
                return x.SectionName == "CDNRA";
            }
            internal bool IsCdnraSection3(SectionSummary x)
            {
                return x.SectionName == "CDNRA";
            }
            internal bool IsCdnraSection4(SectionSummary x)
            {
                return x.SectionName == "CDNRA";
            }
            internal bool IsCdnraSection5(SectionSummary x)
            {
                return x.SectionName == "CDNRA";
            }
            internal bool IsCdnraSection6(SectionSummary x)
            {
                return x.SectionName == "CDNRA";
            }
            internal bool IsCdnraSection7(SectionSummary x)
            {
                return x.SectionName == "CDNRA";
            }
            internal bool IsCdnraSection8(SectionSummary x)
            {
                return x.SectionName == "CDNRA";
            }
            internal bool IsCdnraSection9(SectionSummary x)
            {
                return x.SectionName == "CDNRA";
            }
            internal bool IsCdnraSection10(SectionSummary x)
            {
                return x.SectionName == "CDNRA";
            }
            internal bool IsCdnraSection11(SectionSummary x)
            {
                return x.SectionName == "CDNRA";
            }
            internal bool IsCdnraSection12(SectionSummary x)
            {
                return x.SectionName == "CDNRA";
            }
            /// <summary>
            /// IsCdnra4ASubSection1 through IsCdnra4ASubSection6 match a SubSectionSummary named
            /// exactly "CDNRA_4A". A subsection named "CDNR_4A" returns false here.
            /// </summary>
            internal bool IsCdnra4ASubSection1(SubSectionSummary x)
            {
                return x.SectionName == "CDNRA_4A";
            }
            internal bool IsCdnraSection13(SectionSummary x)
            {
                return x.SectionName == "CDNRA";
            }
            internal bool IsCdnra4ASubSection2(SubSectionSummary x)
            {
                return x.SectionName == "CDNRA_4A";
            }
            internal bool IsCdnraSection14(SectionSummary x)
            {
                return x.SectionName == "CDNRA";
            }
            internal bool IsCdnra4ASubSection3(SubSectionSummary x)
            {
                return x.SectionName == "CDNRA_4A";
            }
            internal bool IsCdnraSection15(SectionSummary x)
            {
                return x.SectionName == "CDNRA";
            }
            internal bool IsCdnra4ASubSection4(SubSectionSummary x)
            {
                return x.SectionName == "CDNRA_4A";
            }
            internal bool IsCdnraSection16(SectionSummary x)
            {
                return x.SectionName == "CDNRA";
            }
            internal bool IsCdnra4ASubSection5(SubSectionSummary x)
            {
                return x.SectionName == "CDNRA_4A";
            }
            internal bool IsCdnraSection17(SectionSummary x)
            {
                return x.SectionName == "CDNRA";
            }
            internal bool IsCdnra4ASubSection6(SubSectionSummary x)
            {
                return x.SectionName == "CDNRA_4A";
            }
            internal bool IsCdnraSection18(SectionSummary x)
            {
                return x.SectionName == "CDNRA";
            }
            /// <summary>
            /// IsCdnra4BSubSection1 through IsCdnra4BSubSection4 match
            /// SubSectionSummary.SectionName "CDNRA_4B". There are four of these, against six for
            /// the other subsection families.
            /// </summary>
            internal bool IsCdnra4BSubSection1(SubSectionSummary x)
            {
                return x.SectionName == "CDNRA_4B";
            }
            internal bool IsCdnraSection19(SectionSummary x)
            {
                return x.SectionName == "CDNRA";
            }
            internal bool IsCdnra4BSubSection2(SubSectionSummary x)
            {
                return x.SectionName == "CDNRA_4B";
            }
            internal bool IsCdnraSection20(SectionSummary x)
            {
                return x.SectionName == "CDNRA";
            }
            internal bool IsCdnra4BSubSection3(SubSectionSummary x)
            {
                return x.SectionName == "CDNRA_4B";
            }
            internal bool IsCdnraSection21(SectionSummary x)
            {
                return x.SectionName == "CDNRA";
            }
            internal bool IsCdnra4BSubSection4(SubSectionSummary x)
            {
                return x.SectionName == "CDNRA_4B";
            }
            /// <summary>
            /// The last CDNRA section test behaves exactly like IsCdnraSection1. A null SectionName
            /// returns false, and a null argument throws when SectionName is read.
            /// </summary>
            internal bool IsCdnraSection22(SectionSummary x)
            {
                return x.SectionName == "CDNRA";
            }
        }
    }
}
