/*
 * Static lookup tables pairing display names with codes for notices (alerts) and for the modules
 * they belong to. Each alert Code begins with the five-letter Code of a module, then "_NOTCE_",
 * then a suffix. For example, "ADJDT_NOTCE_DTSCN" starts with "ADJDT", which is the module
 * "DETERMINATION OF TAX : Adjudication-Determination of Tax". Both lists are built once, when the
 * class is first used, and are shared by every caller. Both properties have public setters, so a
 * caller that assigns a new list replaces it for all other readers too.
 */
using System.Collections.Generic;
using System.Windows;
using EvviTo.Core;

namespace EvviTo.Controls
{
    /// <summary>
    /// Shared by reference: adding to, removing from or replacing either list changes what every
    /// other caller sees.
    /// </summary>
    public static class NoticeMgmt
    {
        /// <summary>
        /// Notice types, grouped by module prefix in the same order as ModuleCodeList. Names are
        /// written without spaces. The same Name can appear under several modules: "ADJOURNMENT",
        /// "REMINDER" and "SHOWCAUSENOTICE" each occur more than once. A search by Name therefore
        /// stops at the first group that has it, so "ADJOURNMENT" would give "ADJAE_NOTCE_ADJRN".
        /// Every Code in this list is distinct. The multi-year module groups use suffixes that
        /// start with "M", such as "MADJRN" where single-year groups use "ADJRN", so code that
        /// compares suffixes across modules has to allow for the extra letter.
        /// </summary>
        public static IList<ListCodeItem> AlertCodeList { get; set; } = new List<ListCodeItem>()
        {
                new ListCodeItem {Name = "INTIMATELIABILITYBEFORESCN(DRC-01A-PART-A)",Code = "IETCS_NOTCE_INTIMATE"},
                        new ListCodeItem {Name = "MISCELLANEOUSNOTICE/REMINDER",Code = "IETCS_NOTCE_MISCE"},
                        new ListCodeItem {Name = "MOV-07NOTICEUNDERSEC.129(3)",Code = "IETCS_NOTCE_MOV07"},
                        new ListCodeItem {Name = "MOV-10NOTICEFORCONFISCATION&LEVYOFPENALTY",Code = "IETCS_NOTCE_MOV10"},
                        new ListCodeItem {Name = "NOTICEFORADJOURNMENTOFSUMMON",Code = "IETCS_NOTCE_NOTADJ"},
                        new ListCodeItem {Name = "NOTICECALLINGINFORMATION",Code = "IETCS_NOTCE_NOTCLI"},
                        new ListCodeItem {Name = "REMINDER1-NOTICECALLINGINFORMATION",Code = "IETCS_NOTCE_NOTCLIR1"},
                        new ListCodeItem {Name = "REMINDER2-NOTICECALLINGINFORMATION",Code = "IETCS_NOTCE_NOTCLIR2"},
                        new ListCodeItem {Name = "REMINDER3-NOTICECALLINGINFORMATION",Code = "IETCS_NOTCE_NOTCLIR3"},
                        new ListCodeItem {Name = "PERSONALHEARING",Code = "IETCS_NOTCE_NOTHER"},
                        new ListCodeItem {Name = "SHOWCAUSENOTICE",Code = "IETCS_NOTCE_NOTSCN"},
                        new ListCodeItem {Name = "NOTICESEEKINGCLARIFICATIONONRESTORATION",Code = "IETCS_NOTCE_NOTSCR"},
                        new ListCodeItem {Name = "NOTICETOSUMMON",Code = "IETCS_NOTCE_NOTSUM"},
                        new ListCodeItem {Name = "NOTICEFORFRAMINGORDER(REMANDED)",Code ="IETCS_NOTCE_REMAND"},
                        new ListCodeItem {Name = "SHOWCAUSENOTICEUNDERSECTION130",Code = "IETCS_NOTCE_SCN130"},
                        new ListCodeItem {Name = "ADJOURNMENT",Code = "ADJAE_NOTCE_ADJRN"},
                        new ListCodeItem {Name = "NOTICEFORFRAMINGORDER(REMANDED)",Code ="ADJAE_NOTCE_NFORA"},
                        new ListCodeItem {Name = "REMINDER",Code = "ADJAE_NOTCE_REMND"},
                        new ListCodeItem {Name = "NOTICEDRC-01D",Code ="ADJAR_NOTCE_NDRC01D"},
                        new ListCodeItem {Name = "ADDITIONALINFORMATION",Code = "ADJAT_NOTCE_ADIFR"},
                        new ListCodeItem {Name = "ADJOURNMENT",Code = "ADJAT_NOTCE_ADJRN"},
                        new ListCodeItem {Name = "ADJOURNMENT",Code = "ADJDT_NOTCE_ADJRN"},
                        new ListCodeItem {Name = "SCNu/s73/74andGSTDRC-01",Code ="ADJDT_NOTCE_DTSCN"},
                        new ListCodeItem {Name = "Statementu/s73/74andDRC-02",Code = "ADJDT_NOTCE_DTSTM"},
                        new ListCodeItem {Name = "REMINDER",Code = "ADJDT_NOTCE_REMND"},
                        new ListCodeItem {Name = "ADJOURNMENT",Code = "ADJGP_NOTCE_ADJRN"},
                        new ListCodeItem {Name = "REMINDER",Code = "ADJGP_NOTCE_REMND"},
                        new ListCodeItem {Name = "SHOWCAUSENOTICE",Code = "ADJGP_NOTCE_SHCUN"},
                        new ListCodeItem {Name = "ADJOURNMENT",Code = "ADJND_NOTCE_ADJRN"},
                        new ListCodeItem {Name = "REMINDER",Code = "ADJND_NOTCE_REMND"},
                        new ListCodeItem {Name = "SCNu/s76andGSTDRC-01",Code ="ADJND_NOTCE_TCSCN"},
                        new ListCodeItem {Name = "3ANOTICEforDefaulters",Code = "ADJNF_NOTCE_3ANOTC"},
                        new ListCodeItem {Name = "ADJOURNMENT",Code = "ADJPA_NOTCE_ADJRN"},
                        new ListCodeItem {Name = "ADDITIONALINFORMATIONFORRELEASEOFSECURITY",Code = "ADJPA_NOTCE_ADREC"},
                        new ListCodeItem {Name = "ADDITIONALINFORMATIONGSTASMT-06",Code ="ADJPA_NOTCE_NOTSA"},
                        new ListCodeItem {Name = "ADDITIONALINFORMATIONGSTASMT-02",Code ="ADJPA_NOTCE_NOTSI"},
                        new ListCodeItem {Name = "REMINDER",Code = "ADJPA_NOTCE_REMND"},
                        new ListCodeItem {Name = "ADDITIONALINFORMATION",Code = "ADJRA_NOTCE_ADIFR"},
                        new ListCodeItem {Name = "ADJOURNMENT",Code = "ADJRA_NOTCE_ADJRN"},
                        new ListCodeItem {Name = "ADDITIONALINFORMATION",Code = "ADJRO_NOTCE_ADIFR"},
                        new ListCodeItem {Name = "ADJOURNMENT",Code = "ADJRO_NOTCE_ADJRN"},
                        new ListCodeItem {Name = "REMINDER",Code = "ADJRO_NOTCE_REMND"},
                        new ListCodeItem {Name = "ADJOURNMENT",Code = "ADJSR_NOTCE_ADJRN"},
                        new ListCodeItem {Name = "NOTICE",Code = "ADJSR_NOTCE_NOTAC"},
                        new ListCodeItem {Name = "REMINDER",Code = "ADJSR_NOTCE_REMND"},
                        new ListCodeItem {Name = "ADJOURNMENT",Code = "ADJUR_NOTCE_ADJRN"},
                        new ListCodeItem {Name = "REMINDER",Code = "ADJUR_NOTCE_REMND"},
                        new ListCodeItem {Name = "SHOWCAUSENOTICE",Code = "ADJUR_NOTCE_SHCUN"},
                        new ListCodeItem {Name = "ADJOURNMENT",Code = "ADJWN_NOTCE_ADJRN"},
                        new ListCodeItem {Name = "SPL-03:NOTICEFORWAIVERSCHEME",Code ="ADJWN_NOTCE_NOTWS"},
                        new ListCodeItem {Name = "REMINDER",Code = "ADJWN_NOTCE_REMND"},
                        new ListCodeItem {Name = "ADJOURNMENT",Code = "ADJWO_NOTCE_ADJRN"},
                        new ListCodeItem {Name = "SPL-03:NOTICEFORWAIVERSCHEME",Code ="ADJWO_NOTCE_NOTWS"},
                        new ListCodeItem {Name = "REMINDER",Code = "ADJWO_NOTCE_REMND"},
                        new ListCodeItem {Name = "ADJOURNMENT",Code = "AMDPT_NOTCE_MADJRN"},
                        new ListCodeItem {Name = "SHOWCAUSENOTICEANDGSTDRC-01",Code ="AMDPT_NOTCE_MFYSCN"},
                        new ListCodeItem {Name = "STATEMENTANDGSTDRC-02",Code = "AMDPT_NOTCE_MFYSTM"},
                        new ListCodeItem {Name = "REMINDER",Code = "AMDPT_NOTCE_MREMND"},
                        new ListCodeItem {Name = "ADJOURNMENT",Code = "AMDTC_NOTCE_MADJRN"},
                        new ListCodeItem {Name = "SHOWCAUSENOTICEANDGSTDRC-01",Code ="AMDTC_NOTCE_MFYSCN"},
                        new ListCodeItem {Name = "STATEMENTANDGSTDRC-02",Code = "AMDTC_NOTCE_MFYSTM"},
                        new ListCodeItem {Name = "REMINDER",Code = "AMDTC_NOTCE_MREMND"},
                        new ListCodeItem {Name = "ADJOURNMENT",Code = "AMPTC_NOTCE_MADJRN"},
                        new ListCodeItem {Name = "SHOWCAUSENOTICEANDGSTDRC-01",Code ="AMPTC_NOTCE_MFYSCN"},
                        new ListCodeItem {Name = "STATEMENTANDGSTDRC-02",Code = "AMPTC_NOTCE_MFYSTM"},
                        new ListCodeItem {Name = "REMINDER",Code = "AMPTC_NOTCE_MREMND"},
                        new ListCodeItem {Name = "ADJOURNMENT",Code = "AMYAE_NOTCE_MADJRN"},
                        new ListCodeItem {Name = "NOTICEFORFRAMINGORDER(REMANDED)",Code ="AMYAE_NOTCE_MNFORA"},
                        new ListCodeItem {Name = "REMINDER",Code = "AMYAE_NOTCE_MREMND"},
                        new ListCodeItem {Name = "ADJOURNMENT",Code = "AMYDP_NOTCE_MADJRN"},
                        new ListCodeItem {Name = "SHOWCAUSENOTICEANDGSTDRC-01",Code ="AMYDP_NOTCE_MFYSCN"},
                        new ListCodeItem {Name = "STATEMENTANDGSTDRC-02",Code = "AMYDP_NOTCE_MFYSTM"},
                        new ListCodeItem {Name = "REMINDER",Code = "AMYDP_NOTCE_MREMND"},
                        new ListCodeItem {Name = "ADJOURNMENT",Code = "AMYDT_NOTCE_MADJRN"},
                        new ListCodeItem {Name = "SHOWCAUSENOTICEANDGSTDRC-01",Code ="AMYDT_NOTCE_MFYSCN"},
                        new ListCodeItem {Name = "STATEMENTANDGSTDRC-02",Code = "AMYDT_NOTCE_MFYSTM"},
                        new ListCodeItem {Name = "REMINDER",Code = "AMYDT_NOTCE_MREMND"},
                        new ListCodeItem {Name = "ADJOURNMENT",Code = "AMYGP_NOTCE_MADJRN"},
                        new ListCodeItem {Name = "SHOWCAUSENOTICEANDGSTDRC-01",Code ="AMYGP_NOTCE_MFYSCN"},
                        new ListCodeItem {Name = "STATEMENTANDGSTDRC-02",Code = "AMYGP_NOTCE_MFYSTM"},
                        new ListCodeItem {Name = "REMINDER",Code = "AMYGP_NOTCE_MREMND"},
                        new ListCodeItem {Name = "ADDITIONALINFORMATION",Code = "AMYRO_NOTCE_MADIFR"},
                        new ListCodeItem {Name = "ADJOURNMENT",Code = "AMYRO_NOTCE_MADJRN"},
                        new ListCodeItem {Name = "REMINDER",Code = "AMYRO_NOTCE_MREMND"},
                        new ListCodeItem {Name = "ADJOURNMENT",Code = "AMYTC_NOTCE_MADJRN"},
                        new ListCodeItem {Name = "SHOWCAUSENOTICEANDGSTDRC-01",Code ="AMYTC_NOTCE_MFYSCN"},
                        new ListCodeItem {Name = "STATEMENTANDGSTDRC-02",Code = "AMYTC_NOTCE_MFYSTM"},
                        new ListCodeItem {Name = "REMINDER",Code = "AMYTC_NOTCE_MREMND"},
                        new ListCodeItem {Name = "ADJOURNMENT",Code = "AMYUR_NOTCE_MADJRN"},
                        new ListCodeItem {Name = "SHOWCAUSENOTICEANDGSTDRC-01",Code ="AMYUR_NOTCE_MFYSCN"},
                        new ListCodeItem {Name = "REMINDER",Code = "AMYUR_NOTCE_MREMND"}
        };

        /// <summary>
        /// Modules whose Code is the prefix of the alert codes above. Each Name has a short heading
        /// and a longer description, separated by " : ". For example, "PENALTY :
        /// Adjudication-General Penality" splits into "PENALTY" and "Adjudication-General
        /// Penality". Every alert prefix has a matching entry here, so taking the first five
        /// characters of an alert Code and searching this list by Code finds its module. The
        /// prefixes that start with "AMY", "AMD" and "AMP" are the multi-year counterparts of the
        /// "ADJ" ones.
        /// </summary>
        public static IList<ListCodeItem> ModuleCodeList { get; set; } = new List<ListCodeItem>()
        {
                new ListCodeItem {Name="ENFORCEMENT CASE : ENF Case for Movement Of Goods And Conveyance",Code="IETCS"},
                        new ListCodeItem {Name="REMANDED AND APPEAL EFFECTS : Adjudication-Appeal Effects",Code="ADJAE"},
                        new ListCodeItem {Name="INTIMATION FOR RECOVERY U/S 79 : Adjudication-Intimation for Amount Recoverable",Code="ADJAR"},
                        new ListCodeItem {Name="PROVISIONAL ATTACHMENT : Adjudication-Provisional Attachment",Code="ADJAT"},
                        new ListCodeItem {Name="DETERMINATION OF TAX : Adjudication-Determination of Tax",Code="ADJDT"},
                        new ListCodeItem {Name="PENALTY : Adjudication-General Penality",Code="ADJGP"},
                        new ListCodeItem {Name="TAX COLLECTED NOT DEPOSITED : Adjudication-Tax collected but not Deposited",Code="ADJND"},
                        new ListCodeItem {Name="NON-FILERS OF RETURNS : Adjudication-Non-filers of Returns",Code="ADJNF"},
                        new ListCodeItem {Name="PROVISIONAL ASSESSMENT : Adjudication-Provisional Assessment",Code="ADJPA"},
                        new ListCodeItem {Name="RESTORATION OF ATTACHMENT : Adjudication-Restoration of Provisional Attachments",Code="ADJRA"},
                        new ListCodeItem {Name="RECTIFICATION OF ORDERS : Adjudication-Rectification of Orders",Code="ADJRO"},
                        new ListCodeItem {Name="SCRUTINY OF RETURNS : Adjudication-Scrutiny of Returns",Code="ADJSR"},
                        new ListCodeItem {Name="UNREGISTERED PERSONS : Adjudication-Unregistered Persons",Code="ADJUR"},
                        new ListCodeItem {Name="Waiver Scheme u/s 128A : Waiver Scheme For Notice",Code="ADJWN"},
                        new ListCodeItem {Name="Waiver Scheme u/s 128A : Waiver Scheme For Order",Code="ADJWO"},
                        new ListCodeItem {Name="DOT,PENALTY AND TCBND MFY : Adjudication-Multiple FY DOT,Penalty and TCBND",Code="AMDPT"},
                        new ListCodeItem {Name="DOT AND TCBND MFY : Adjudication-Multiple FY DOT and TCBND",Code="AMDTC"},
                        new ListCodeItem {Name="PENALTY AND TCBND MFY : Adjudication-Multiple FY Penalty and TCBND",Code="AMPTC"},
                        new ListCodeItem {Name="REMANDED AND APPEAL FOR MFY : Adjudication-Appeal Effects for MFY",Code="AMYAE"},
                        new ListCodeItem {Name="DOT AND PENALTY MFY : Adjudication-Multiple FY DOT and Penalty",Code="AMYDP"},
                        new ListCodeItem {Name="DETERMINATION OF TAX MFY : Adjudication-Multiple FY Determination of Tax",Code="AMYDT"},
                        new ListCodeItem {Name="PENALTY MFY : Adjudication-Multiple FY Penalty",Code="AMYGP"},
                        new ListCodeItem {Name="RECTIFICATION OF ORDERS MFY : Adjudication-Rectification of Orders For MFY",Code="AMYRO"},
                        new ListCodeItem {Name="TAX COLLECTED NOT DEPOSITED : Adjudication-Multiple FY TCBND",Code="AMYTC"},
                        new ListCodeItem {Name="UNREGISTERED PERSONS MFY : Adjudication-Unregistered Persons MFY",Code="AMYUR"}
        };

    }

}
