/*
 * Supplies small predicate and selector methods for summary records of a GSTR-1 return, for use by
 * the GSTR1AUpload control. Each Is method compares one string property against one or two fixed
 * codes with C# string equality: SectionName on section and sub-section summaries, or Type on type
 * summaries. That equality is ordinal and case-sensitive, so "cdnr" fails where "CDNR" passes, and
 * a null name yields false rather than throwing. Each Get method reads one total off a sub-section
 * summary and returns it unchanged. The nested class has no fields, so its methods share no state
 * and can be called in any order.
 */
using GenerateUDIN;
using Syncfusion.Data.Extensions;
using Syncfusion.UI.Xaml.Grid;
using Syncfusion.UI.Xaml.Grid.Converter;
using Syncfusion.XlsIO;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Forms;
using System.Windows.Media.Animation;
using EvviTo.API;
using EvviTo.Controls.Common;
using EvviTo.Core;
using Gstr1Summary = EvviTo.Core.Gstr1Return.Gstr1Summary;
using MessageBox = System.Windows.MessageBox;
using MessageBoxImage = System.Windows.MessageBoxImage;
using MessageBoxResult = System.Windows.MessageBoxResult;

namespace EvviTo.Controls.GSTR
{
    public partial class GSTR1AUpload : ApiUCBase
    {
		private sealed partial class SummaryFilters : object
		{
			/// <summary>
			/// True only when SectionName equals B2BA_SEZWOP in full; a trailing space or
			/// lower-case letter gives false. The property is read without a null check, so passing
			/// a null summary throws NullReferenceException.
			/// </summary>
			internal bool IsB2baSezwop1(Gstr1Summary.SectionSummary x)
			{
				return x.SectionName == "B2BA_SEZWOP";
			}

			/// <summary>
			/// Same shape as the method above but for B2BA_SEZWP. Because == compares whole
			/// strings, B2BA_SEZWOP never passes here, and B2BA_SEZWP never passes the WOP test.
			/// </summary>
			internal bool IsB2baSezwp1(Gstr1Summary.SectionSummary x)
			{
				return x.SectionName == "B2BA_SEZWP";
			}

			/// <summary>
			/// Runs the identical test as IsB2baSezwop1. The numbered copies are separate methods,
			/// so editing the code in one affects only the callers bound to that number and leaves
			/// the others unchanged.
			/// </summary>
			internal bool IsB2baSezwop2(Gstr1Summary.SectionSummary x)
			{
				return x.SectionName == "B2BA_SEZWOP";
			}

			internal bool IsB2baSezwp2(Gstr1Summary.SectionSummary x)
			{
				return x.SectionName == "B2BA_SEZWP";
			}

			internal bool IsB2baSezwop3(Gstr1Summary.SectionSummary x)
			{
				return x.SectionName == "B2BA_SEZWOP";
			}

			internal bool IsB2baSezwp3(Gstr1Summary.SectionSummary x)
			{
				return x.SectionName == "B2BA_SEZWP";
			}

			internal bool IsB2baSezwop4(Gstr1Summary.SectionSummary x)
			{
				return x.SectionName == "B2BA_SEZWOP";
			}

			internal bool IsB2baSezwp4(Gstr1Summary.SectionSummary x)
			{
				return x.SectionName == "B2BA_SEZWP";
			}

			/// <summary>
			/// Fifth copy of the B2BA_SEZWP test. The WP copies 5 to 7 come before WOP copies 5 and
			/// 6; numbering, not position, tells them apart.
			/// </summary>
			internal bool IsB2baSezwp5(Gstr1Summary.SectionSummary x)
			{
				return x.SectionName == "B2BA_SEZWP";
			}

			internal bool IsB2baSezwp6(Gstr1Summary.SectionSummary x)
			{
				return x.SectionName == "B2BA_SEZWP";
			}

			internal bool IsB2baSezwp7(Gstr1Summary.SectionSummary x)
			{
				return x.SectionName == "B2BA_SEZWP";
			}

			/// <summary>
			/// Same B2BA_SEZWOP comparison as copies 1 to 4, with the same null behaviour for the
			/// argument.
			/// </summary>
			internal bool IsB2baSezwop5(Gstr1Summary.SectionSummary x)
			{
				return x.SectionName == "B2BA_SEZWOP";
			}

			internal bool IsB2baSezwop6(Gstr1Summary.SectionSummary x)
			{
				return x.SectionName == "B2BA_SEZWOP";
			}

			/// <summary>
			/// Matches the B2BA_6C section only. Copies 1 through 11 all compare against this one
			/// literal, so a change to the code string must be repeated in each copy to keep them
			/// in step.
			/// </summary>
			internal bool IsB2ba6C1(Gstr1Summary.SectionSummary x)
			{
				return x.SectionName == "B2BA_6C";
			}

			internal bool IsB2ba6C2(Gstr1Summary.SectionSummary x)
			{
				return x.SectionName == "B2BA_6C";
			}

			internal bool IsB2ba6C3(Gstr1Summary.SectionSummary x)
			{
				return x.SectionName == "B2BA_6C";
			}

			internal bool IsB2ba6C4(Gstr1Summary.SectionSummary x)
			{
				return x.SectionName == "B2BA_6C";
			}

			internal bool IsB2ba6C5(Gstr1Summary.SectionSummary x)
			{
				return x.SectionName == "B2BA_6C";
			}

			internal bool IsB2ba6C6(Gstr1Summary.SectionSummary x)
			{
				return x.SectionName == "B2BA_6C";
			}

			internal bool IsB2ba6C7(Gstr1Summary.SectionSummary x)
			{
				return x.SectionName == "B2BA_6C";
			}

			internal bool IsB2ba6C8(Gstr1Summary.SectionSummary x)
			{
				return x.SectionName == "B2BA_6C";
			}

			internal bool IsB2ba6C9(Gstr1Summary.SectionSummary x)
			{
				return x.SectionName == "B2BA_6C";
			}

			internal bool IsB2ba6C10(Gstr1Summary.SectionSummary x)
			{
				return x.SectionName == "B2BA_6C";
			}

			internal bool IsB2ba6C11(Gstr1Summary.SectionSummary x)
			{
				return x.SectionName == "B2BA_6C";
			}

			/// <summary>
			/// Matches a section named exactly CDNR. Sub-section codes such as CDNR_4A or
			/// CDNR_SEZWP never match here, because the comparison is full equality and not a
			/// prefix test.
			/// </summary>
			internal bool IsCdnr1(Gstr1Summary.SectionSummary x)
			{
				return x.SectionName == "CDNR";
			}

			internal bool IsCdnr2(Gstr1Summary.SectionSummary x)
			{
				return x.SectionName == "CDNR";
			}

			internal bool IsCdnr3(Gstr1Summary.SectionSummary x)
			{
				return x.SectionName == "CDNR";
			}

			internal bool IsCdnr4(Gstr1Summary.SectionSummary x)
			{
				return x.SectionName == "CDNR";
			}

			internal bool IsCdnr5(Gstr1Summary.SectionSummary x)
			{
				return x.SectionName == "CDNR";
			}

			internal bool IsCdnr6(Gstr1Summary.SectionSummary x)
			{
				return x.SectionName == "CDNR";
			}

			internal bool IsCdnr7(Gstr1Summary.SectionSummary x)
			{
				return x.SectionName == "CDNR";
			}

			/// <summary>
			/// Takes a SubSectionSummary, one level below the SectionSummary that the numbered CDNR
			/// tests check, and matches CDNR_4A. Passing a section object does not compile, because
			/// the parameter type differs.
			/// </summary>
			internal bool IsCdnr4A1(Gstr1Summary.SectionSummary.SubSectionSummary x)
			{
				return x.SectionName == "CDNR_4A";
			}

			/// <summary>
			/// From here the CDNR section tests alternate with sub-section tests. Each still
			/// compares against CDNR alone, the same as IsCdnr1.
			/// </summary>
			internal bool IsCdnr8(Gstr1Summary.SectionSummary x)
			{
				return x.SectionName == "CDNR";
			}

			internal bool IsCdnr4A2(Gstr1Summary.SectionSummary.SubSectionSummary x)
			{
				return x.SectionName == "CDNR_4A";
			}

			internal bool IsCdnr9(Gstr1Summary.SectionSummary x)
			{
				return x.SectionName == "CDNR";
			}

			internal bool IsCdnr4A3(Gstr1Summary.SectionSummary.SubSectionSummary x)
			{
				return x.SectionName == "CDNR_4A";
			}

			internal bool IsCdnr10(Gstr1Summary.SectionSummary x)
			{
				return x.SectionName == "CDNR";
			}

			internal bool IsCdnr4A4(Gstr1Summary.SectionSummary.SubSectionSummary x)
			{
				return x.SectionName == "CDNR_4A";
			}

			internal bool IsCdnr11(Gstr1Summary.SectionSummary x)
			{
				return x.SectionName == "CDNR";
			}

			internal bool IsCdnr4A5(Gstr1Summary.SectionSummary.SubSectionSummary x)
			{
				return x.SectionName == "CDNR_4A";
			}

			internal bool IsCdnr12(Gstr1Summary.SectionSummary x)
			{
				return x.SectionName == "CDNR";
			}

			internal bool IsCdnr4A6(Gstr1Summary.SectionSummary.SubSectionSummary x)
			{
				return x.SectionName == "CDNR_4A";
			}

			internal bool IsCdnr13(Gstr1Summary.SectionSummary x)
			{
				return x.SectionName == "CDNR";
			}

			/// <summary>
			/// Matches sub-section CDNR_4B. A CDNR_4A sub-section fails here, so the 4A and 4B
			/// groups never overlap.
			/// </summary>
			internal bool IsCdnr4B1(Gstr1Summary.SectionSummary.SubSectionSummary x)
			{
				return x.SectionName == "CDNR_4B";
			}

			internal bool IsCdnr14(Gstr1Summary.SectionSummary x)
			{
				return x.SectionName == "CDNR";
			}

			internal bool IsCdnr4B2(Gstr1Summary.SectionSummary.SubSectionSummary x)
			{
				return x.SectionName == "CDNR_4B";
			}

			internal bool IsCdnr15(Gstr1Summary.SectionSummary x)
			{
				return x.SectionName == "CDNR";
			}

			internal bool IsCdnr4B3(Gstr1Summary.SectionSummary.SubSectionSummary x)
			{
				return x.SectionName == "CDNR_4B";
			}

			internal bool IsCdnr16(Gstr1Summary.SectionSummary x)
			{
				return x.SectionName == "CDNR";
			}

			internal bool IsCdnr4B4(Gstr1Summary.SectionSummary.SubSectionSummary x)
			{
				return x.SectionName == "CDNR_4B";
			}

			internal bool IsCdnr17(Gstr1Summary.SectionSummary x)
			{
				return x.SectionName == "CDNR";
			}

			internal bool IsCdnr4B5(Gstr1Summary.SectionSummary.SubSectionSummary x)
			{
				return x.SectionName == "CDNR_4B";
			}

			internal bool IsCdnr18(Gstr1Summary.SectionSummary x)
			{
				return x.SectionName == "CDNR";
			}

			internal bool IsCdnr4B6(Gstr1Summary.SectionSummary.SubSectionSummary x)
			{
				return x.SectionName == "CDNR_4B";
			}

			internal bool IsCdnr19(Gstr1Summary.SectionSummary x)
			{
				return x.SectionName == "CDNR";
			}

			/// <summary>
			/// Accepts either of two codes, so CDNR_SEZWOP and CDNR_SEZWP sub-sections both pass.
			/// Any total gathered over the matches therefore mixes both. For example, with 3
			/// records under SEZWOP and 2 under SEZWP, summing GetCdnrSezRecordCount over the
			/// passing sub-sections gives 5.
			/// </summary>
			internal bool IsCdnrSez1(Gstr1Summary.SectionSummary.SubSectionSummary x)
			{
				return x.SectionName == "CDNR_SEZWOP" || x.SectionName == "CDNR_SEZWP";
			}

			/// <summary>
			/// Returns TotalRecordCount as is, as an int. It applies no filter of its own, so a
			/// caller that wants only SEZ rows must screen with a SEZ test first.
			/// </summary>
			internal int GetCdnrSezRecordCount(Gstr1Summary.SectionSummary.SubSectionSummary x)
			{
				return x.TotalRecordCount;
			}

			internal bool IsCdnr20(Gstr1Summary.SectionSummary x)
			{
				return x.SectionName == "CDNR";
			}

			internal bool IsCdnrSez2(Gstr1Summary.SectionSummary.SubSectionSummary x)
			{
				return x.SectionName == "CDNR_SEZWOP" || x.SectionName == "CDNR_SEZWP";
			}

			/// <summary>
			/// Returns TotalTaxableValue as a nullable double, passing null through unchanged. If
			/// the results go to Enumerable.Sum, nulls are skipped: 100.0, null and 50.5 give
			/// 150.5, and an all-null list gives 0.
			/// </summary>
			internal System.Nullable<double> GetCdnrSezTaxableValue(Gstr1Summary.SectionSummary.SubSectionSummary x)
			{
				return x.TotalTaxableValue;
			}

			internal bool IsCdnr21(Gstr1Summary.SectionSummary x)
			{
				return x.SectionName == "CDNR";
			}

			internal bool IsCdnrSez3(Gstr1Summary.SectionSummary.SubSectionSummary x)
			{
				return x.SectionName == "CDNR_SEZWOP" || x.SectionName == "CDNR_SEZWP";
			}

			/// <summary>
			/// Reads TotalIgst with no filtering or rounding; a null amount stays null.
			/// </summary>
			internal System.Nullable<double> GetCdnrSezIgst(Gstr1Summary.SectionSummary.SubSectionSummary x)
			{
				return x.TotalIgst;
			}

			internal bool IsCdnr22(Gstr1Summary.SectionSummary x)
			{
				return x.SectionName == "CDNR";
			}

			internal bool IsCdnrSez4(Gstr1Summary.SectionSummary.SubSectionSummary x)
			{
				return x.SectionName == "CDNR_SEZWOP" || x.SectionName == "CDNR_SEZWP";
			}

			/// <summary>
			/// Reads TotalCess unchanged. Like the other three SEZ getters for CDNR, it reads the
			/// Total properties rather than the Actual ones.
			/// </summary>
			internal System.Nullable<double> GetCdnrSezCess(Gstr1Summary.SectionSummary.SubSectionSummary x)
			{
				return x.TotalCess;
			}

			internal bool IsCdnr23(Gstr1Summary.SectionSummary x)
			{
				return x.SectionName == "CDNR";
			}

			/// <summary>
			/// Matches sub-section CDNR_6C. This code is not covered by the SEZ test, so a 6C
			/// sub-section is never counted there.
			/// </summary>
			internal bool IsCdnr6C1(Gstr1Summary.SectionSummary.SubSectionSummary x)
			{
				return x.SectionName == "CDNR_6C";
			}

			internal bool IsCdnr24(Gstr1Summary.SectionSummary x)
			{
				return x.SectionName == "CDNR";
			}

			internal bool IsCdnr6C2(Gstr1Summary.SectionSummary.SubSectionSummary x)
			{
				return x.SectionName == "CDNR_6C";
			}

			internal bool IsCdnr25(Gstr1Summary.SectionSummary x)
			{
				return x.SectionName == "CDNR";
			}

			internal bool IsCdnr6C3(Gstr1Summary.SectionSummary.SubSectionSummary x)
			{
				return x.SectionName == "CDNR_6C";
			}

			internal bool IsCdnr26(Gstr1Summary.SectionSummary x)
			{
				return x.SectionName == "CDNR";
			}

			internal bool IsCdnr6C4(Gstr1Summary.SectionSummary.SubSectionSummary x)
			{
				return x.SectionName == "CDNR_6C";
			}

			internal bool IsCdnr27(Gstr1Summary.SectionSummary x)
			{
				return x.SectionName == "CDNR";
			}

			internal bool IsCdnr6C5(Gstr1Summary.SectionSummary.SubSectionSummary x)
			{
				return x.SectionName == "CDNR_6C";
			}

			internal bool IsCdnr28(Gstr1Summary.SectionSummary x)
			{
				return x.SectionName == "CDNR";
			}

			internal bool IsCdnr6C6(Gstr1Summary.SectionSummary.SubSectionSummary x)
			{
				return x.SectionName == "CDNR_6C";
			}

			/// <summary>
			/// Matches CDNUR. Full equality keeps this apart from CDNR, which lacks the U, and from
			/// CDNURA, which has an extra A.
			/// </summary>
			internal bool IsCdnur1(Gstr1Summary.SectionSummary x)
			{
				return x.SectionName == "CDNUR";
			}

			internal bool IsCdnur2(Gstr1Summary.SectionSummary x)
			{
				return x.SectionName == "CDNUR";
			}

			internal bool IsCdnur3(Gstr1Summary.SectionSummary x)
			{
				return x.SectionName == "CDNUR";
			}

			internal bool IsCdnur4(Gstr1Summary.SectionSummary x)
			{
				return x.SectionName == "CDNUR";
			}

			internal bool IsCdnur5(Gstr1Summary.SectionSummary x)
			{
				return x.SectionName == "CDNUR";
			}

			/// <summary>
			/// Tests the Type property of a TypeSummary, not SectionName. The value B2CL is
			/// compared whole and case-sensitively, and a null Type returns false.
			/// </summary>
			internal bool IsB2clType1(Gstr1Summary.SectionSummary.TypeSummary x)
			{
				return x.Type == "B2CL";
			}

			/// <summary>
			/// Same CDNUR test as copies 1 to 5, placed next to the type tests that follow.
			/// </summary>
			internal bool IsCdnur6(Gstr1Summary.SectionSummary x)
			{
				return x.SectionName == "CDNUR";
			}

			internal bool IsB2clType2(Gstr1Summary.SectionSummary.TypeSummary x)
			{
				return x.Type == "B2CL";
			}

			internal bool IsCdnur7(Gstr1Summary.SectionSummary x)
			{
				return x.SectionName == "CDNUR";
			}

			internal bool IsB2clType3(Gstr1Summary.SectionSummary.TypeSummary x)
			{
				return x.Type == "B2CL";
			}

			internal bool IsCdnur8(Gstr1Summary.SectionSummary x)
			{
				return x.SectionName == "CDNUR";
			}

			internal bool IsB2clType4(Gstr1Summary.SectionSummary.TypeSummary x)
			{
				return x.Type == "B2CL";
			}

			internal bool IsCdnur9(Gstr1Summary.SectionSummary x)
			{
				return x.SectionName == "CDNUR";
			}

			/// <summary>
			/// Matches Type EXPWP only. EXPWOP fails here, so unlike the SEZ sub-section tests, WP
			/// and WOP stay apart.
			/// </summary>
			internal bool IsExpwpType1(Gstr1Summary.SectionSummary.TypeSummary x)
			{
				return x.Type == "EXPWP";
			}

			internal bool IsCdnur10(Gstr1Summary.SectionSummary x)
			{
				return x.SectionName == "CDNUR";
			}

			internal bool IsExpwpType2(Gstr1Summary.SectionSummary.TypeSummary x)
			{
				return x.Type == "EXPWP";
			}

			internal bool IsCdnur11(Gstr1Summary.SectionSummary x)
			{
				return x.SectionName == "CDNUR";
			}

			internal bool IsExpwpType3(Gstr1Summary.SectionSummary.TypeSummary x)
			{
				return x.Type == "EXPWP";
			}

			internal bool IsCdnur12(Gstr1Summary.SectionSummary x)
			{
				return x.SectionName == "CDNUR";
			}

			internal bool IsExpwpType4(Gstr1Summary.SectionSummary.TypeSummary x)
			{
				return x.Type == "EXPWP";
			}

			internal bool IsCdnur13(Gstr1Summary.SectionSummary x)
			{
				return x.SectionName == "CDNUR";
			}

			/// <summary>
			/// Matches Type EXPWOP. Taken together with the EXPWP test, each type summary passes at
			/// most one of the two.
			/// </summary>
			internal bool IsExpwopType1(Gstr1Summary.SectionSummary.TypeSummary x)
			{
				return x.Type == "EXPWOP";
			}

			internal bool IsCdnur14(Gstr1Summary.SectionSummary x)
			{
				return x.SectionName == "CDNUR";
			}

			internal bool IsExpwopType2(Gstr1Summary.SectionSummary.TypeSummary x)
			{
				return x.Type == "EXPWOP";
			}

			/// <summary>
			/// Matches CDNRA exactly. A CDNR section fails here and a CDNRA section fails the CDNR
			/// tests, so original and amended sections are kept apart.
			/// </summary>
			internal bool IsCdnra1(Gstr1Summary.SectionSummary x)
			{
				return x.SectionName == "CDNRA";
			}

			internal bool IsCdnra2(Gstr1Summary.SectionSummary x)
			{
				return x.SectionName == "CDNRA";
			}

			internal bool IsCdnra3(Gstr1Summary.SectionSummary x)
			{
				return x.SectionName == "CDNRA";
			}

			internal bool IsCdnra4(Gstr1Summary.SectionSummary x)
			{
				return x.SectionName == "CDNRA";
			}

			internal bool IsCdnra5(Gstr1Summary.SectionSummary x)
			{
				return x.SectionName == "CDNRA";
			}

			internal bool IsCdnra6(Gstr1Summary.SectionSummary x)
			{
				return x.SectionName == "CDNRA";
			}

			internal bool IsCdnra7(Gstr1Summary.SectionSummary x)
			{
				return x.SectionName == "CDNRA";
			}

			internal bool IsCdnra8(Gstr1Summary.SectionSummary x)
			{
				return x.SectionName == "CDNRA";
			}

			internal bool IsCdnra9(Gstr1Summary.SectionSummary x)
			{
				return x.SectionName == "CDNRA";
			}

			internal bool IsCdnra10(Gstr1Summary.SectionSummary x)
			{
				return x.SectionName == "CDNRA";
			}

			internal bool IsCdnra11(Gstr1Summary.SectionSummary x)
			{
				return x.SectionName == "CDNRA";
			}

			internal bool IsCdnra12(Gstr1Summary.SectionSummary x)
			{
				return x.SectionName == "CDNRA";
			}

			/// <summary>
			/// Matches the amended sub-section CDNRA_4A. The unamended CDNR_4A does not pass.
			/// </summary>
			internal bool IsCdnra4A1(Gstr1Summary.SectionSummary.SubSectionSummary x)
			{
				return x.SectionName == "CDNRA_4A";
			}

			internal bool IsCdnra13(Gstr1Summary.SectionSummary x)
			{
				return x.SectionName == "CDNRA";
			}

			internal bool IsCdnra4A2(Gstr1Summary.SectionSummary.SubSectionSummary x)
			{
				return x.SectionName == "CDNRA_4A";
			}

			internal bool IsCdnra14(Gstr1Summary.SectionSummary x)
			{
				return x.SectionName == "CDNRA";
			}

			internal bool IsCdnra4A3(Gstr1Summary.SectionSummary.SubSectionSummary x)
			{
				return x.SectionName == "CDNRA_4A";
			}

			internal bool IsCdnra15(Gstr1Summary.SectionSummary x)
			{
				return x.SectionName == "CDNRA";
			}

			internal bool IsCdnra4A4(Gstr1Summary.SectionSummary.SubSectionSummary x)
			{
				return x.SectionName == "CDNRA_4A";
			}

			internal bool IsCdnra16(Gstr1Summary.SectionSummary x)
			{
				return x.SectionName == "CDNRA";
			}

			internal bool IsCdnra4A5(Gstr1Summary.SectionSummary.SubSectionSummary x)
			{
				return x.SectionName == "CDNRA_4A";
			}

			internal bool IsCdnra17(Gstr1Summary.SectionSummary x)
			{
				return x.SectionName == "CDNRA";
			}

			internal bool IsCdnra4A6(Gstr1Summary.SectionSummary.SubSectionSummary x)
			{
				return x.SectionName == "CDNRA_4A";
			}

			internal bool IsCdnra18(Gstr1Summary.SectionSummary x)
			{
				return x.SectionName == "CDNRA";
			}

			/// <summary>
			/// Matches CDNRA_4B only. The comparison is case-sensitive and requires the whole
			/// string to match.
			/// </summary>
			internal bool IsCdnra4B1(Gstr1Summary.SectionSummary.SubSectionSummary x)
			{
				return x.SectionName == "CDNRA_4B";
			}

			internal bool IsCdnra19(Gstr1Summary.SectionSummary x)
			{
				return x.SectionName == "CDNRA";
			}

			internal bool IsCdnra4B2(Gstr1Summary.SectionSummary.SubSectionSummary x)
			{
				return x.SectionName == "CDNRA_4B";
			}

			internal bool IsCdnra20(Gstr1Summary.SectionSummary x)
			{
				return x.SectionName == "CDNRA";
			}

			internal bool IsCdnra4B3(Gstr1Summary.SectionSummary.SubSectionSummary x)
			{
				return x.SectionName == "CDNRA_4B";
			}

			internal bool IsCdnra21(Gstr1Summary.SectionSummary x)
			{
				return x.SectionName == "CDNRA";
			}

			internal bool IsCdnra4B4(Gstr1Summary.SectionSummary.SubSectionSummary x)
			{
				return x.SectionName == "CDNRA_4B";
			}

			internal bool IsCdnra22(Gstr1Summary.SectionSummary x)
			{
				return x.SectionName == "CDNRA";
			}

			internal bool IsCdnra4B5(Gstr1Summary.SectionSummary.SubSectionSummary x)
			{
				return x.SectionName == "CDNRA_4B";
			}

			internal bool IsCdnra23(Gstr1Summary.SectionSummary x)
			{
				return x.SectionName == "CDNRA";
			}

			internal bool IsCdnra4B6(Gstr1Summary.SectionSummary.SubSectionSummary x)
			{
				return x.SectionName == "CDNRA_4B";
			}

			internal bool IsCdnra24(Gstr1Summary.SectionSummary x)
			{
				return x.SectionName == "CDNRA";
			}

			/// <summary>
			/// Accepts both amended SEZ codes, CDNRA_SEZWOP and CDNRA_SEZWP. The unamended CDNR_SEZ
			/// codes fail, so the two SEZ filter sets never select the same sub-section.
			/// </summary>
			internal bool IsCdnraSez1(Gstr1Summary.SectionSummary.SubSectionSummary x)
			{
				return x.SectionName == "CDNRA_SEZWOP" || x.SectionName == "CDNRA_SEZWP";
			}

			/// <summary>
			/// Returns TotalRecordCount unchanged. It is the same property that
			/// GetCdnrSezRecordCount reads.
			/// </summary>
			internal int GetCdnraSezRecordCount(Gstr1Summary.SectionSummary.SubSectionSummary x)
			{
				return x.TotalRecordCount;
			}

			internal bool IsCdnra25(Gstr1Summary.SectionSummary x)
			{
				return x.SectionName == "CDNRA";
			}

			internal bool IsCdnraSez2(Gstr1Summary.SectionSummary.SubSectionSummary x)
			{
				return x.SectionName == "CDNRA_SEZWOP" || x.SectionName == "CDNRA_SEZWP";
			}

			/// <summary>
			/// Reads ActualTaxableValue, not TotalTaxableValue as the CDNR getter does. The CDNR
			/// and CDNRA getter sets therefore read different properties and cannot be swapped
			/// without changing the figures.
			/// </summary>
			internal System.Nullable<double> GetCdnraSezActualTaxableValue(Gstr1Summary.SectionSummary.SubSectionSummary x)
			{
				return x.ActualTaxableValue;
			}

			internal bool IsCdnra26(Gstr1Summary.SectionSummary x)
			{
				return x.SectionName == "CDNRA";
			}

			internal bool IsCdnraSez3(Gstr1Summary.SectionSummary.SubSectionSummary x)
			{
				return x.SectionName == "CDNRA_SEZWOP" || x.SectionName == "CDNRA_SEZWP";
			}

			/// <summary>
			/// Returns ActualIgst. A null is passed through as null, not turned into zero.
			/// </summary>
			internal System.Nullable<double> GetCdnraSezActualIgst(Gstr1Summary.SectionSummary.SubSectionSummary x)
			{
				return x.ActualIgst;
			}

			internal bool IsCdnra27(Gstr1Summary.SectionSummary x)
			{
				return x.SectionName == "CDNRA";
			}

			internal bool IsCdnraSez4(Gstr1Summary.SectionSummary.SubSectionSummary x)
			{
				return x.SectionName == "CDNRA_SEZWOP" || x.SectionName == "CDNRA_SEZWP";
			}

			/// <summary>
			/// Returns ActualCess unchanged, matching the Actual pattern of the other CDNRA SEZ
			/// getters.
			/// </summary>
			internal System.Nullable<double> GetCdnraSezActualCess(Gstr1Summary.SectionSummary.SubSectionSummary x)
			{
				return x.ActualCess;
			}

			internal bool IsCdnra28(Gstr1Summary.SectionSummary x)
			{
				return x.SectionName == "CDNRA";
			}

			/// <summary>
			/// Matches CDNRA_6C. Copies 1 to 6 all test this same literal.
			/// </summary>
			internal bool IsCdnra6C1(Gstr1Summary.SectionSummary.SubSectionSummary x)
			{
				return x.SectionName == "CDNRA_6C";
			}

			internal bool IsCdnra29(Gstr1Summary.SectionSummary x)
			{
				return x.SectionName == "CDNRA";
			}

			internal bool IsCdnra6C2(Gstr1Summary.SectionSummary.SubSectionSummary x)
			{
				return x.SectionName == "CDNRA_6C";
			}

			internal bool IsCdnra30(Gstr1Summary.SectionSummary x)
			{
				return x.SectionName == "CDNRA";
			}

			internal bool IsCdnra6C3(Gstr1Summary.SectionSummary.SubSectionSummary x)
			{
				return x.SectionName == "CDNRA_6C";
			}

			internal bool IsCdnra31(Gstr1Summary.SectionSummary x)
			{
				return x.SectionName == "CDNRA";
			}

			internal bool IsCdnra6C4(Gstr1Summary.SectionSummary.SubSectionSummary x)
			{
				return x.SectionName == "CDNRA_6C";
			}

			internal bool IsCdnra32(Gstr1Summary.SectionSummary x)
			{
				return x.SectionName == "CDNRA";
			}

			internal bool IsCdnra6C5(Gstr1Summary.SectionSummary.SubSectionSummary x)
			{
				return x.SectionName == "CDNRA_6C";
			}

			internal bool IsCdnra33(Gstr1Summary.SectionSummary x)
			{
				return x.SectionName == "CDNRA";
			}

			internal bool IsCdnra6C6(Gstr1Summary.SectionSummary.SubSectionSummary x)
			{
				return x.SectionName == "CDNRA_6C";
			}

			/// <summary>
			/// Matches CDNURA. Neither CDNUR nor CDNRA passes, because the comparison needs all six
			/// characters in order.
			/// </summary>
			internal bool IsCdnura1(Gstr1Summary.SectionSummary x)
			{
				return x.SectionName == "CDNURA";
			}

			internal bool IsCdnura2(Gstr1Summary.SectionSummary x)
			{
				return x.SectionName == "CDNURA";
			}

			internal bool IsCdnura3(Gstr1Summary.SectionSummary x)
			{
				return x.SectionName == "CDNURA";
			}

			internal bool IsCdnura4(Gstr1Summary.SectionSummary x)
			{
				return x.SectionName == "CDNURA";
			}

			internal bool IsCdnura5(Gstr1Summary.SectionSummary x)
			{
				return x.SectionName == "CDNURA";
			}

			internal bool IsCdnura6(Gstr1Summary.SectionSummary x)
			{
				return x.SectionName == "CDNURA";
			}

			internal bool IsCdnura7(Gstr1Summary.SectionSummary x)
			{
				return x.SectionName == "CDNURA";
			}

			internal bool IsCdnura8(Gstr1Summary.SectionSummary x)
			{
				return x.SectionName == "CDNURA";
			}

			/// <summary>
			/// Same B2CL type test as copies 1 to 4, paired here with the CDNURA section tests.
			/// </summary>
			internal bool IsB2clType5(Gstr1Summary.SectionSummary.TypeSummary x)
			{
				return x.Type == "B2CL";
			}

			internal bool IsCdnura9(Gstr1Summary.SectionSummary x)
			{
				return x.SectionName == "CDNURA";
			}

			internal bool IsB2clType6(Gstr1Summary.SectionSummary.TypeSummary x)
			{
				return x.Type == "B2CL";
			}

			internal bool IsCdnura10(Gstr1Summary.SectionSummary x)
			{
				return x.SectionName == "CDNURA";
			}

			internal bool IsB2clType7(Gstr1Summary.SectionSummary.TypeSummary x)
			{
				return x.Type == "B2CL";
			}

			internal bool IsCdnura11(Gstr1Summary.SectionSummary x)
			{
				return x.SectionName == "CDNURA";
			}

			internal bool IsB2clType8(Gstr1Summary.SectionSummary.TypeSummary x)
			{
				return x.Type == "B2CL";
			}

			internal bool IsCdnura12(Gstr1Summary.SectionSummary x)
			{
				return x.SectionName == "CDNURA";
			}

			/// <summary>
			/// Same EXPWP type comparison as copies 1 to 4. EXPWOP still fails.
			/// </summary>
			internal bool IsExpwpType5(Gstr1Summary.SectionSummary.TypeSummary x)
			{
				return x.Type == "EXPWP";
			}

			internal bool IsCdnura13(Gstr1Summary.SectionSummary x)
			{
				return x.SectionName == "CDNURA";
			}

			internal bool IsExpwpType6(Gstr1Summary.SectionSummary.TypeSummary x)
			{
				return x.Type == "EXPWP";
			}

			internal bool IsCdnura14(Gstr1Summary.SectionSummary x)
			{
				return x.SectionName == "CDNURA";
			}

			internal bool IsExpwpType7(Gstr1Summary.SectionSummary.TypeSummary x)
			{
				return x.Type == "EXPWP";
			}

			internal bool IsCdnura15(Gstr1Summary.SectionSummary x)
			{
				return x.SectionName == "CDNURA";
			}

			internal bool IsExpwpType8(Gstr1Summary.SectionSummary.TypeSummary x)
			{
				return x.Type == "EXPWP";
			}

			internal bool IsCdnura16(Gstr1Summary.SectionSummary x)
			{
				return x.SectionName == "CDNURA";
			}

			/// <summary>
			/// Last EXPWOP test, identical to copies 1 and 2. A null TypeSummary argument throws
			/// NullReferenceException, since Type is read directly.
			/// </summary>
			internal bool IsExpwopType3(Gstr1Summary.SectionSummary.TypeSummary x)
			{
				return x.Type == "EXPWOP";
			}
		}
	}
}
