// The GSTR-1A payload builders GSTR1AUpload's UplaodDataAsync (.9) calls and no piece holds, written
// as GSTR1AUpload's file writers (GSTR1AUpload.Generate.cs) are: each copies one schedule's rows
// not yet uploaded into the payload through GSTR1ATools and advances the running record count.
// The builders take no limit: a schedule goes into one payload whole, and the caller starts the
// next schedule only while the count is within MaxPayloadRecords.
using EvviTo.Core;
using EvviTo.JsonModels;

namespace EvviTo.Controls.GSTR
{
    public static class BulidPayload
    {
        public static int GSTR1ABulidRegB2BJson(string ReturnPeriod, Gstr1 gstr1A, ref Gstr1AJson jGSTR1, ref int CurrentProcessRecords)
        {
            return GSTR1ATools.AssignB2BtoJson(gstr1A, jGSTR1, ref CurrentProcessRecords, int.MaxValue);
        }

        public static int GSTR1ABulidRegB2BAJson(string ReturnPeriod, Gstr1 gstr1A, ref Gstr1AJson jGSTR1, ref int CurrentProcessRecords)
        {
            return GSTR1ATools.AssignB2BAtoJson(gstr1A, jGSTR1, ref CurrentProcessRecords, int.MaxValue);
        }

        public static int GSTR1ABulidB2CLJson(string ReturnPeriod, Gstr1 gstr1A, ref Gstr1AJson jGSTR1, ref int CurrentProcessRecords)
        {
            return GSTR1ATools.AssignB2CLtoJson(gstr1A, jGSTR1, ref CurrentProcessRecords, int.MaxValue);
        }

        public static int GSTR1ABulidB2CLAJson(string ReturnPeriod, Gstr1 gstr1A, ref Gstr1AJson jGSTR1, ref int CurrentProcessRecords)
        {
            return GSTR1ATools.AssignB2CLAtoJson(gstr1A, jGSTR1, ref CurrentProcessRecords, int.MaxValue);
        }

        public static int GSTR1ABulidB2CSJson(string ReturnPeriod, Gstr1 gstr1A, ref Gstr1AJson jGSTR1, ref int CurrentProcessRecords)
        {
            return GSTR1ATools.AssignB2CStoJson(gstr1A, jGSTR1, ref CurrentProcessRecords, int.MaxValue);
        }

        public static int GSTR1ABulidB2CSAJson(string ReturnPeriod, Gstr1 gstr1A, ref Gstr1AJson jGSTR1, ref int CurrentProcessRecords)
        {
            return GSTR1ATools.AssignB2CSAtoJson(gstr1A, jGSTR1, ref CurrentProcessRecords, int.MaxValue);
        }

        public static int GSTR1ABulidNilRatedJson(string ReturnPeriod, Gstr1 gstr1A, ref Gstr1AJson jGSTR1, ref int CurrentProcessRecords)
        {
            return GSTR1ATools.AssignNiltoJson(gstr1A, jGSTR1, ref CurrentProcessRecords, int.MaxValue);
        }

        public static int GSTR1ABulidExpJson(string ReturnPeriod, Gstr1 gstr1A, ref Gstr1AJson jGSTR1, ref int CurrentProcessRecords)
        {
            return GSTR1ATools.AssignExptoJson(gstr1A, jGSTR1, ref CurrentProcessRecords, int.MaxValue);
        }

        public static int GSTR1ABulidExpAJson(string ReturnPeriod, Gstr1 gstr1A, ref Gstr1AJson jGSTR1, ref int CurrentProcessRecords)
        {
            return GSTR1ATools.AssignExpatoJson(gstr1A, jGSTR1, ref CurrentProcessRecords, int.MaxValue);
        }

        public static int GSTR1ABulidADVATJson(string ReturnPeriod, Gstr1 gstr1A, ref Gstr1AJson jGSTR1, ref int CurrentProcessRecords)
        {
            return GSTR1ATools.AssignATtoJson(gstr1A, jGSTR1, ref CurrentProcessRecords, int.MaxValue);
        }

        public static int GSTR1ABulidADVATAJson(string ReturnPeriod, Gstr1 gstr1A, ref Gstr1AJson jGSTR1, ref int CurrentProcessRecords)
        {
            return GSTR1ATools.AssignATAtoJson(gstr1A, jGSTR1, ref CurrentProcessRecords, int.MaxValue);
        }

        public static int GSTR1ABulidTxpdJson(string ReturnPeriod, Gstr1 gstr1A, ref Gstr1AJson jGSTR1, ref int CurrentProcessRecords)
        {
            return GSTR1ATools.AssignTaxPaidtoJson(gstr1A, jGSTR1, ref CurrentProcessRecords, int.MaxValue);
        }

        public static int GSTR1ABulidTxpdAJson(string ReturnPeriod, Gstr1 gstr1A, ref Gstr1AJson jGSTR1, ref int CurrentProcessRecords)
        {
            return GSTR1ATools.AssignTaxPaidAmedmenttoJson(gstr1A, jGSTR1, ref CurrentProcessRecords, int.MaxValue);
        }

        public static int GSTR1ABulidHsnJson(string ReturnPeriod, Gstr1 gstr1A, ref Gstr1AJson jGSTR1, ref int CurrentProcessRecords)
        {
            return GSTR1ATools.AssignHsnSactoJson(gstr1A, jGSTR1, ref CurrentProcessRecords, int.MaxValue, false);
        }

        public static int GSTR1ABulidHsnBoJsonV1_3(string ReturnPeriod, Gstr1 gstr1A, ref Gstr1AJson jGSTR1, ref int CurrentProcessRecords)
        {
            return GSTR1ATools.AssignHsnSactoJson(gstr1A, jGSTR1, ref CurrentProcessRecords, int.MaxValue, true);
        }

        public static int GSTR1ABulidCdnrJson(string ReturnPeriod, Gstr1 gstr1A, ref Gstr1AJson jGSTR1, ref int CurrentProcessRecords)
        {
            return GSTR1ATools.AssignCdnrtoJson(gstr1A, jGSTR1, ref CurrentProcessRecords, int.MaxValue);
        }

        public static int GSTR1ABulidCdnrAJson(string ReturnPeriod, Gstr1 gstr1A, ref Gstr1AJson jGSTR1, ref int CurrentProcessRecords)
        {
            return GSTR1ATools.AssignCdnratoJson(gstr1A, jGSTR1, ref CurrentProcessRecords, int.MaxValue);
        }

        public static int GSTR1ABulidCdnUrJson(string ReturnPeriod, Gstr1 gstr1A, ref Gstr1AJson jGSTR1, ref int CurrentProcessRecords)
        {
            return GSTR1ATools.AssignCdnUrtoJson(gstr1A, jGSTR1, ref CurrentProcessRecords, int.MaxValue);
        }

        public static int GSTR1ABulidCdnUrAJson(string ReturnPeriod, Gstr1 gstr1A, ref Gstr1AJson jGSTR1, ref int CurrentProcessRecords)
        {
            return GSTR1ATools.AssignCdnUrAtoJson(gstr1A, jGSTR1, ref CurrentProcessRecords, int.MaxValue);
        }

        public static int GSTR1ABulidDocIssueJson(string ReturnPeriod, Gstr1 gstr1A, ref Gstr1AJson jGSTR1, ref int CurrentProcessRecords)
        {
            return GSTR1ATools.AsignDocIssuedToJson(gstr1A, jGSTR1, ref CurrentProcessRecords, int.MaxValue);
        }

        public static int GSTR1ABulidSupecoF52Json(string ReturnPeriod, Gstr1 gstr1A, ref Gstr1AJson jGSTR1, ref int CurrentProcessRecords)
        {
            return GSTR1ATools.AssignSupecoSec52ToJson(gstr1A, jGSTR1, ref CurrentProcessRecords, int.MaxValue);
        }

        public static int GSTR1ABulidSupecoF9_5Json(string ReturnPeriod, Gstr1 gstr1A, ref Gstr1AJson jGSTR1, ref int CurrentProcessRecords)
        {
            return GSTR1ATools.AssignSupecoSec9Of5ToJson(gstr1A, jGSTR1, ref CurrentProcessRecords, int.MaxValue);
        }

        public static int GSTR1ABulidSupecoAF52Json(string ReturnPeriod, Gstr1 gstr1A, ref Gstr1AJson jGSTR1, ref int CurrentProcessRecords)
        {
            return GSTR1ATools.AssignSupecoASec52ToJson(gstr1A, jGSTR1, ref CurrentProcessRecords, int.MaxValue);
        }

        public static int GSTR1ABulidSupecoAF9_5Json(string ReturnPeriod, Gstr1 gstr1A, ref Gstr1AJson jGSTR1, ref int CurrentProcessRecords)
        {
            return GSTR1ATools.AssignSupecoASec9Of5ToJson(gstr1A, jGSTR1, ref CurrentProcessRecords, int.MaxValue);
        }

        public static int GSTR1ABulidEcomB2BJson(string ReturnPeriod, Gstr1 gstr1A, ref Gstr1AJson jGSTR1, ref int CurrentProcessRecords)
        {
            return GSTR1ATools.AssignEcomB2BtoJson(gstr1A, jGSTR1, ref CurrentProcessRecords, int.MaxValue);
        }

        public static int GSTR1ABulidEcomB2CJson(string ReturnPeriod, Gstr1 gstr1A, ref Gstr1AJson jGSTR1, ref int CurrentProcessRecords)
        {
            return GSTR1ATools.AssignEcomB2CtoJson(gstr1A, jGSTR1, ref CurrentProcessRecords, int.MaxValue);
        }

        public static int GSTR1ABulidEcomURP2BJson(string ReturnPeriod, Gstr1 gstr1A, ref Gstr1AJson jGSTR1, ref int CurrentProcessRecords)
        {
            return GSTR1ATools.AssignEcomURP2BtoJson(gstr1A, jGSTR1, ref CurrentProcessRecords, int.MaxValue);
        }

        public static int GSTR1ABulidEcomURP2CJson(string ReturnPeriod, Gstr1 gstr1A, ref Gstr1AJson jGSTR1, ref int CurrentProcessRecords)
        {
            return GSTR1ATools.AssignEcomURP2CtoJson(gstr1A, jGSTR1, ref CurrentProcessRecords, int.MaxValue);
        }

        public static int GSTR1ABulidEcomAB2BAJson(string ReturnPeriod, Gstr1 gstr1A, ref Gstr1AJson jGSTR1, ref int CurrentProcessRecords)
        {
            return GSTR1ATools.AssignEcomaB2BatoJson(gstr1A, jGSTR1, ref CurrentProcessRecords, int.MaxValue);
        }

        public static int GSTR1ABulidEcomAB2CAJson(string ReturnPeriod, Gstr1 gstr1A, ref Gstr1AJson jGSTR1, ref int CurrentProcessRecords)
        {
            return GSTR1ATools.AssignEcomaB2CatoJson(gstr1A, jGSTR1, ref CurrentProcessRecords, int.MaxValue);
        }

        public static int GSTR1ABulidEcomAURP2BAJson(string ReturnPeriod, Gstr1 gstr1A, ref Gstr1AJson jGSTR1, ref int CurrentProcessRecords)
        {
            return GSTR1ATools.AssignEcomaURP2BatoJson(gstr1A, jGSTR1, ref CurrentProcessRecords, int.MaxValue);
        }

        public static int GSTR1ABulidEcomAURP2CAJson(string ReturnPeriod, Gstr1 gstr1A, ref Gstr1AJson jGSTR1, ref int CurrentProcessRecords)
        {
            return GSTR1ATools.AssignEcomaURP2CatoJson(gstr1A, jGSTR1, ref CurrentProcessRecords, int.MaxValue);
        }
    }
}
