/*
 * Defines two code lists, each member carrying a human-readable label in a DescriptionAttribute
 * from System.ComponentModel. AlertCodeType names individual notice kinds, and ModuleCodeType
 * names the case areas they belong to. Each alert name has three underscore-separated parts: a
 * five-letter area prefix, the word NOTCE, then a notice suffix. Calling ToString on a member
 * yields only the identifier, such as ADJDT_NOTCE_DTSCN. A caller that wants the label text must
 * read the attribute through reflection on the member's field.
 */
using System.ComponentModel;

namespace EvviTo.JsonModels
{
    /// <summary>
    /// No member is given an explicit value, so the underlying int values run from 0 in declaration
    /// order. The first member is 0, the sixteenth (ADJAE_NOTCE_ADJRN) is 15, and the last is 90.
    /// Inserting or moving a member shifts every later number. That breaks any stored data that
    /// kept the number rather than the name.
    /// </summary>
    public enum AlertCodeType
    {
        /// <summary>
        /// Labels are not unique across members, so they cannot be used to map text back to a
        /// single member. Several different members share the text ADJOURNMENT, REMINDER or SHOW
        /// CAUSE NOTICE.
        /// </summary>
        [Description("INTIMATE LIABILITY BEFORE SCN (DRC-01A-PART-A)")]
        IETCS_NOTCE_INTIMATE,
        [Description("MISCELLANEOUS NOTICE/ REMINDER")]
        IETCS_NOTCE_MISCE,
        [Description("MOV-07 NOTICE UNDER SEC. 129(3)")]
        IETCS_NOTCE_MOV07,
        [Description("MOV-10 NOTICE FOR CONFISCATION & LEVY OF PENALTY")]
        IETCS_NOTCE_MOV10,
        [Description("NOTICE FOR ADJOURNMENT OF SUMMON")]
        IETCS_NOTCE_NOTADJ,
        [Description("NOTICE CALLING INFORMATION")]
        IETCS_NOTCE_NOTCLI,
        /// <summary>
        /// The three reminders NOTCLIR1 to NOTCLIR3 extend the NOTCLI suffix. They are separate
        /// members with no numeric link to NOTCLI or to each other beyond adjacent declaration
        /// order.
        /// </summary>
        [Description("REMINDER 1 - NOTICE CALLING INFORMATION")]
        IETCS_NOTCE_NOTCLIR1,
        [Description("REMINDER 2 - NOTICE CALLING INFORMATION")]
        IETCS_NOTCE_NOTCLIR2,
        [Description("REMINDER 3 - NOTICE CALLING INFORMATION")]
        IETCS_NOTCE_NOTCLIR3,
        [Description("PERSONAL HEARING")]
        IETCS_NOTCE_NOTHER,
        [Description("SHOW CAUSE NOTICE")]
        IETCS_NOTCE_NOTSCN,
        [Description("NOTICE SEEKING CLARIFICATION ON RESTORATION")]
        IETCS_NOTCE_NOTSCR,
        [Description("NOTICE TO SUMMON")]
        IETCS_NOTCE_NOTSUM,
        [Description("NOTICE FOR FRAMING ORDER (REMANDED)")]
        IETCS_NOTCE_REMAND,
        [Description("SHOW CAUSE NOTICE UNDER SECTION 130")]
        IETCS_NOTCE_SCN130,
        /// <summary>
        /// Notice kinds for the remaining areas follow here, grouped by prefix. The same suffix,
        /// such as ADJRN or REMND, recurs under many prefixes. The full three-part name, not the
        /// suffix alone, is needed to tell them apart.
        /// </summary>
        [Description("ADJOURNMENT")]
        ADJAE_NOTCE_ADJRN,
        /// <summary>
        /// This label differs from the one on IETCS_NOTCE_REMAND only by the missing space before
        /// the parenthesis. An exact string comparison therefore treats the two as different texts.
        /// </summary>
        [Description("NOTICE FOR FRAMING ORDER(REMANDED)")]
        ADJAE_NOTCE_NFORA,
        [Description("REMINDER")]
        ADJAE_NOTCE_REMND,
        [Description("NOTICE DRC-01D")]
        ADJAR_NOTCE_NDRC01D,
        [Description("ADDITIONAL INFORMATION")]
        ADJAT_NOTCE_ADIFR,
        [Description("ADJOURNMENT")]
        ADJAT_NOTCE_ADJRN,
        [Description("ADJOURNMENT")]
        ADJDT_NOTCE_ADJRN,
        [Description("SCN u/s 73/74 and GST DRC-01")]
        ADJDT_NOTCE_DTSCN,
        [Description("Statement u/s 73/74 and DRC-02")]
        ADJDT_NOTCE_DTSTM,
        [Description("REMINDER")]
        ADJDT_NOTCE_REMND,
        [Description("ADJOURNMENT")]
        ADJGP_NOTCE_ADJRN,
        [Description("REMINDER")]
        ADJGP_NOTCE_REMND,
        [Description("SHOW CAUSE NOTICE")]
        ADJGP_NOTCE_SHCUN,
        [Description("ADJOURNMENT")]
        ADJND_NOTCE_ADJRN,
        [Description("REMINDER")]
        ADJND_NOTCE_REMND,
        [Description("SCN u/s 76 and GST DRC-01")]
        ADJND_NOTCE_TCSCN,
        [Description("3A NOTICE for Defaulters")]
        ADJNF_NOTCE_3ANOTC,
        [Description("ADJOURNMENT")]
        ADJPA_NOTCE_ADJRN,
        [Description("ADDITIONAL INFORMATION FOR RELEASE OF SECURITY")]
        ADJPA_NOTCE_ADREC,
        [Description("ADDITIONAL INFORMATION GST ASMT-06")]
        ADJPA_NOTCE_NOTSA,
        [Description("ADDITIONAL INFORMATION GST ASMT-02")]
        ADJPA_NOTCE_NOTSI,
        [Description("REMINDER")]
        ADJPA_NOTCE_REMND,
        [Description("ADDITIONAL INFORMATION")]
        ADJRA_NOTCE_ADIFR,
        [Description("ADJOURNMENT")]
        ADJRA_NOTCE_ADJRN,
        [Description("ADDITIONAL INFORMATION")]
        ADJRO_NOTCE_ADIFR,
        [Description("ADJOURNMENT")]
        ADJRO_NOTCE_ADJRN,
        [Description("REMINDER")]
        ADJRO_NOTCE_REMND,
        [Description("ADJOURNMENT")]
        ADJSR_NOTCE_ADJRN,
        [Description("NOTICE")]
        ADJSR_NOTCE_NOTAC,
        [Description("REMINDER")]
        ADJSR_NOTCE_REMND,
        [Description("ADJOURNMENT")]
        ADJUR_NOTCE_ADJRN,
        [Description("REMINDER")]
        ADJUR_NOTCE_REMND,
        [Description("SHOW CAUSE NOTICE")]
        ADJUR_NOTCE_SHCUN,
        [Description("ADJOURNMENT")]
        ADJWN_NOTCE_ADJRN,
        [Description("SPL-03 : NOTICE FOR WAIVER SCHEME")]
        ADJWN_NOTCE_NOTWS,
        [Description("REMINDER")]
        ADJWN_NOTCE_REMND,
        [Description("ADJOURNMENT")]
        ADJWO_NOTCE_ADJRN,
        [Description("SPL-03 : NOTICE FOR WAIVER SCHEME")]
        ADJWO_NOTCE_NOTWS,
        [Description("REMINDER")]
        ADJWO_NOTCE_REMND,
        /// <summary>
        /// From this group on, the suffixes start with an extra M, for example MADJRN instead of
        /// ADJRN. Code that matches on the suffix must allow for both spellings.
        /// </summary>
        [Description("ADJOURNMENT")]
        AMDPT_NOTCE_MADJRN,
        [Description("SHOW CAUSE NOTICE AND GST DRC-01")]
        AMDPT_NOTCE_MFYSCN,
        [Description("STATEMENT AND GST DRC-02")]
        AMDPT_NOTCE_MFYSTM,
        [Description("REMINDER")]
        AMDPT_NOTCE_MREMND,
        [Description("ADJOURNMENT")]
        AMDTC_NOTCE_MADJRN,
        [Description("SHOW CAUSE NOTICE AND GST DRC-01")]
        AMDTC_NOTCE_MFYSCN,
        [Description("STATEMENT AND GST DRC-02")]
        AMDTC_NOTCE_MFYSTM,
        [Description("REMINDER")]
        AMDTC_NOTCE_MREMND,
        /// <summary>
        /// The AMPTC prefix is spelled differently from AMDTC and AMYTC above and below it. Code
        /// that compares prefixes as strings must use it exactly as written.
        /// </summary>
        [Description("ADJOURNMENT")]
        AMPTC_NOTCE_MADJRN,
        [Description("SHOW CAUSE NOTICE AND GST DRC-01")]
        AMPTC_NOTCE_MFYSCN,
        [Description("STATEMENT AND GST DRC-02")]
        AMPTC_NOTCE_MFYSTM,
        [Description("REMINDER")]
        AMPTC_NOTCE_MREMND,
        [Description("ADJOURNMENT")]
        AMYAE_NOTCE_MADJRN,
        [Description("NOTICE FOR FRAMING ORDER(REMANDED)")]
        AMYAE_NOTCE_MNFORA,
        [Description("REMINDER")]
        AMYAE_NOTCE_MREMND,
        [Description("ADJOURNMENT")]
        AMYDP_NOTCE_MADJRN,
        [Description("SHOW CAUSE NOTICE AND GST DRC-01")]
        AMYDP_NOTCE_MFYSCN,
        [Description("STATEMENT AND GST DRC-02")]
        AMYDP_NOTCE_MFYSTM,
        [Description("REMINDER")]
        AMYDP_NOTCE_MREMND,
        [Description("ADJOURNMENT")]
        AMYDT_NOTCE_MADJRN,
        [Description("SHOW CAUSE NOTICE AND GST DRC-01")]
        AMYDT_NOTCE_MFYSCN,
        [Description("STATEMENT AND GST DRC-02")]
        AMYDT_NOTCE_MFYSTM,
        [Description("REMINDER")]
        AMYDT_NOTCE_MREMND,
        [Description("ADJOURNMENT")]
        AMYGP_NOTCE_MADJRN,
        [Description("SHOW CAUSE NOTICE AND GST DRC-01")]
        AMYGP_NOTCE_MFYSCN,
        [Description("STATEMENT AND GST DRC-02")]
        AMYGP_NOTCE_MFYSTM,
        [Description("REMINDER")]
        AMYGP_NOTCE_MREMND,
        [Description("ADDITIONAL INFORMATION")]
        AMYRO_NOTCE_MADIFR,
        [Description("ADJOURNMENT")]
        AMYRO_NOTCE_MADJRN,
        [Description("REMINDER")]
        AMYRO_NOTCE_MREMND,
        [Description("ADJOURNMENT")]
        AMYTC_NOTCE_MADJRN,
        [Description("SHOW CAUSE NOTICE AND GST DRC-01")]
        AMYTC_NOTCE_MFYSCN,
        [Description("STATEMENT AND GST DRC-02")]
        AMYTC_NOTCE_MFYSTM,
        [Description("REMINDER")]
        AMYTC_NOTCE_MREMND,
        [Description("ADJOURNMENT")]
        AMYUR_NOTCE_MADJRN,
        [Description("SHOW CAUSE NOTICE AND GST DRC-01")]
        AMYUR_NOTCE_MFYSCN,
        /// <summary>
        /// This is the last member and carries value 90. A new member appended after it takes 91
        /// and leaves all existing numbers unchanged.
        /// </summary>
        [Description("REMINDER")]
        AMYUR_NOTCE_MREMND
    }

    /// <summary>
    /// Each label holds a short title and a longer name separated by " : ". Splitting on that
    /// separator yields the two parts. Values again run from 0 in declaration order, IETCS being 0
    /// and AMYUR 23, so reordering changes them.
    /// </summary>
    public enum ModuleCodeType
    {
        /// <summary>
        /// The member names here are the same five-letter strings used as prefixes in AlertCodeType
        /// names. Parsing a prefix with Enum.Parse or Enum.TryParse against this type relies on
        /// that exact spelling.
        /// </summary>
        [Description("ENFORCEMENT CASE : ENF Case for Movement Of Goods And Conveyance")]
        IETCS,
        [Description("REMANDED AND APPEAL EFFECTS : Adjudication-Appeal Effects")]
        ADJAE,
        [Description("INTIMATION FOR RECOVERY U/S 79 : Adjudication-Intimation for Amount Recoverable")]
        ADJAR,
        [Description("PROVISIONAL ATTACHMENT : Adjudication-Provisional Attachment")]
        ADJAT,
        [Description("DETERMINATION OF TAX : Adjudication-Determination of Tax")]
        ADJDT,
        [Description("PENALTY : Adjudication-General Penality")]
        ADJGP,
        [Description("TAX COLLECTED NOT DEPOSITED : Adjudication-Tax collected but not Deposited")]
        ADJND,
        [Description("NON-FILERS OF RETURNS : Adjudication-Non-filers of Returns")]
        ADJNF,
        [Description("PROVISIONAL ASSESSMENT : Adjudication-Provisional Assessment")]
        ADJPA,
        [Description("RESTORATION OF ATTACHMENT : Adjudication-Restoration of Provisional Attachments")]
        ADJRA,
        [Description("RECTIFICATION OF ORDERS : Adjudication-Rectification of Orders")]
        ADJRO,
        [Description("SCRUTINY OF RETURNS : Adjudication-Scrutiny of Returns")]
        ADJSR,
        [Description("UNREGISTERED PERSONS : Adjudication-Unregistered Persons")]
        ADJUR,
        /// <summary>
        /// ADJWN and ADJWO share the title text before the separator. Only the part after " : "
        /// distinguishes them.
        /// </summary>
        [Description("Waiver Scheme u/s 128A : Waiver Scheme For Notice")]
        ADJWN,
        [Description("Waiver Scheme u/s 128A : Waiver Scheme For Order")]
        ADJWO,
        [Description("DOT,PENALTY AND TCBND MFY : Adjudication-Multiple FY DOT,Penalty and TCBND")]
        AMDPT,
        [Description("DOT AND TCBND MFY : Adjudication-Multiple FY DOT and TCBND")]
        AMDTC,
        [Description("REMANDED AND APPEAL FOR MFY : Adjudication-Appeal Effects for MFY")]
        AMYAE,
        [Description("DOT AND PENALTY MFY : Adjudication-Multiple FY DOT and Penalty")]
        AMYDP,
        [Description("DETERMINATION OF TAX MFY : Adjudication-Multiple FY Determination of Tax")]
        AMYDT,
        [Description("PENALTY MFY : Adjudication-Multiple FY Penalty")]
        AMYGP,
        [Description("RECTIFICATION OF ORDERS MFY : Adjudication-Rectification of Orders For MFY")]
        AMYRO,
        [Description("TAX COLLECTED NOT DEPOSITED : Adjudication-Multiple FY TCBND")]
        AMYTC,
        /// <summary>
        /// Like AlertCodeType, this enum has no explicit values, so appending a new member here
        /// keeps the existing numbering intact.
        /// </summary>
        [Description("UNREGISTERED PERSONS MFY : Adjudication-Unregistered Persons MFY")]
        AMYUR
    }
}
