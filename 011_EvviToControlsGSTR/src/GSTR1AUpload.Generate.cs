using EvviTo.Core;
using EvviTo.JsonModels;

namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// The schedule writers GenerateGstr1Json calls, one per schedule: each copies that schedule's
    /// rows of _DataSource into the file's JSON through GSTR1ATools. A file holds the whole return,
    /// so no payload limit applies here (the portal upload splits by MaxPayloadRecords instead).
    /// </summary>
    public partial class GSTR1AUpload
    {
        private void GenerateGstr1B2B(Gstr1AJson jGSTR1)
        {
            GSTR1ATools.AssignB2BtoJson(_DataSource, jGSTR1, ref CurrentProcessRecords, int.MaxValue);
        }

        private void GenerateGstr1_B2BA(Gstr1AJson jGSTR1)
        {
            GSTR1ATools.AssignB2BAtoJson(_DataSource, jGSTR1, ref CurrentProcessRecords, int.MaxValue);
        }

        private void GenerateGstr1B2CL(Gstr1AJson jGSTR1)
        {
            GSTR1ATools.AssignB2CLtoJson(_DataSource, jGSTR1, ref CurrentProcessRecords, int.MaxValue);
        }

        private void GenerateGstr1B2CLA(Gstr1AJson jGSTR1)
        {
            GSTR1ATools.AssignB2CLAtoJson(_DataSource, jGSTR1, ref CurrentProcessRecords, int.MaxValue);
        }

        private void GenerateGstr1B2CS(Gstr1AJson jGSTR1)
        {
            GSTR1ATools.AssignB2CStoJson(_DataSource, jGSTR1, ref CurrentProcessRecords, int.MaxValue);
        }

        private void GenerateGstr1_B2CSA(Gstr1AJson jGSTR1)
        {
            GSTR1ATools.AssignB2CSAtoJson(_DataSource, jGSTR1, ref CurrentProcessRecords, int.MaxValue);
        }

        private void GenerateGstr1NIL(Gstr1AJson jGSTR1)
        {
            GSTR1ATools.AssignNiltoJson(_DataSource, jGSTR1, ref CurrentProcessRecords, int.MaxValue);
        }

        private void GenerateGstr1Exp(Gstr1AJson jGSTR1)
        {
            GSTR1ATools.AssignExptoJson(_DataSource, jGSTR1, ref CurrentProcessRecords, int.MaxValue);
        }

        private void GenerateEXPA(Gstr1AJson jGSTR1)
        {
            GSTR1ATools.AssignExpatoJson(_DataSource, jGSTR1, ref CurrentProcessRecords, int.MaxValue);
        }

        private void GenerateGstr1AT(Gstr1AJson jGSTR1)
        {
            GSTR1ATools.AssignATtoJson(_DataSource, jGSTR1, ref CurrentProcessRecords, int.MaxValue);
        }

        private void GenerateATA(Gstr1AJson jGSTR1)
        {
            GSTR1ATools.AssignATAtoJson(_DataSource, jGSTR1, ref CurrentProcessRecords, int.MaxValue);
        }

        private void GenerateTXPD(Gstr1AJson jGSTR1)
        {
            GSTR1ATools.AssignTaxPaidtoJson(_DataSource, jGSTR1, ref CurrentProcessRecords, int.MaxValue);
        }

        private void GenerateTXPDA(Gstr1AJson jGSTR1)
        {
            GSTR1ATools.AssignTaxPaidAmedmenttoJson(_DataSource, jGSTR1, ref CurrentProcessRecords, int.MaxValue);
        }

        private void GenerateGstr1CDNR(Gstr1AJson jGSTR1)
        {
            GSTR1ATools.AssignCdnrtoJson(_DataSource, jGSTR1, ref CurrentProcessRecords, int.MaxValue);
        }

        private void GenerateCDNRA(Gstr1AJson jGSTR1)
        {
            GSTR1ATools.AssignCdnratoJson(_DataSource, jGSTR1, ref CurrentProcessRecords, int.MaxValue);
        }

        private void GenerateGstr1CDNUR(Gstr1AJson jGSTR1)
        {
            GSTR1ATools.AssignCdnUrtoJson(_DataSource, jGSTR1, ref CurrentProcessRecords, int.MaxValue);
        }

        private void GenerateCDNURA(Gstr1AJson jGSTR1)
        {
            GSTR1ATools.AssignCdnUrAtoJson(_DataSource, jGSTR1, ref CurrentProcessRecords, int.MaxValue);
        }

        private void GenerateGstr1DocIssue(Gstr1AJson jGSTR1)
        {
            GSTR1ATools.AsignDocIssuedToJson(_DataSource, jGSTR1, ref CurrentProcessRecords, int.MaxValue);
        }

        private void GenerateSupEco(Gstr1AJson jGSTR1)
        {
            GSTR1ATools.AssignSupecoSec52ToJson(_DataSource, jGSTR1, ref CurrentProcessRecords, int.MaxValue);
        }

        private void GenerateSupEcoU9of5(Gstr1AJson jGSTR1)
        {
            GSTR1ATools.AssignSupecoSec9Of5ToJson(_DataSource, jGSTR1, ref CurrentProcessRecords, int.MaxValue);
        }

        private void GenerateSupEcoA(Gstr1AJson jGSTR1)
        {
            GSTR1ATools.AssignSupecoASec52ToJson(_DataSource, jGSTR1, ref CurrentProcessRecords, int.MaxValue);
        }

        private void GenerateSupEcoAU9of5(Gstr1AJson jGSTR1)
        {
            GSTR1ATools.AssignSupecoASec9Of5ToJson(_DataSource, jGSTR1, ref CurrentProcessRecords, int.MaxValue);
        }

        private void GenerateEcomB2B(Gstr1AJson jGSTR1)
        {
            GSTR1ATools.AssignEcomB2BtoJson(_DataSource, jGSTR1, ref CurrentProcessRecords, int.MaxValue);
        }

        private void GenerateEcomB2C(Gstr1AJson jGSTR1)
        {
            GSTR1ATools.AssignEcomB2CtoJson(_DataSource, jGSTR1, ref CurrentProcessRecords, int.MaxValue);
        }

        private void GenerateEcomURP2B(Gstr1AJson jGSTR1)
        {
            GSTR1ATools.AssignEcomURP2BtoJson(_DataSource, jGSTR1, ref CurrentProcessRecords, int.MaxValue);
        }

        private void GenerateEcomURP2C(Gstr1AJson jGSTR1)
        {
            GSTR1ATools.AssignEcomURP2CtoJson(_DataSource, jGSTR1, ref CurrentProcessRecords, int.MaxValue);
        }

        private void GenerateEcomB2BA(Gstr1AJson jGSTR1)
        {
            GSTR1ATools.AssignEcomaB2BatoJson(_DataSource, jGSTR1, ref CurrentProcessRecords, int.MaxValue);
        }

        private void GenerateEcomB2CA(Gstr1AJson jGSTR1)
        {
            GSTR1ATools.AssignEcomaB2CatoJson(_DataSource, jGSTR1, ref CurrentProcessRecords, int.MaxValue);
        }

        private void GenerateEcomURP2BA(Gstr1AJson jGSTR1)
        {
            GSTR1ATools.AssignEcomaURP2BatoJson(_DataSource, jGSTR1, ref CurrentProcessRecords, int.MaxValue);
        }

        private void GenerateEcomURP2CA(Gstr1AJson jGSTR1)
        {
            GSTR1ATools.AssignEcomaURP2CatoJson(_DataSource, jGSTR1, ref CurrentProcessRecords, int.MaxValue);
        }

        /// <summary>HSN summary as one table (layout before the B2B/B2C split).</summary>
        private void GenerateGstr1_HSN_vNov_2020(Gstr1AJson jGSTR1)
        {
            GSTR1ATools.AssignHsnSactoJson(_DataSource, jGSTR1, ref CurrentProcessRecords, int.MaxValue, false);
        }

        /// <summary>HSN summary split into its B2B and B2C tables.</summary>
        private void GenerateGstr1_HSN_vjuly_2025(Gstr1AJson jGSTR1)
        {
            GSTR1ATools.AssignHsnSactoJson(_DataSource, jGSTR1, ref CurrentProcessRecords, int.MaxValue, true);
        }
    }
}
