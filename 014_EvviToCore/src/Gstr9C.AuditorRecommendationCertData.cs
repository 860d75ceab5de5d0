/*
 * Holds two notifying data models nested in Gstr9C: AuditorRecommendationOnAdditionalLiability,
 * with three rows of a value plus four cash-paid tax heads and the auditor's signing and address
 * text, and CertData, which the Table attribute maps to FormGstr9CCertificateData with Id as its
 * key. Every property follows one pattern: the setter compares the new value with its backing
 * field, returns early if they are equal, and otherwise stores the value and then calls
 * OnPropertyChanged with the property's name. No setter validates, rounds, trims or links one
 * property to another. Callers therefore own the consistency of amounts, dates and identifiers
 * across fields.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity;

namespace EvviTo.Core
{
    public partial class Gstr9C:INotifyPropertyChanged
    {
        public partial class AuditorRecommendationOnAdditionalLiability:INotifyPropertyChanged
        {
            /// <summary>
            /// The amount fields are double? rather than double, so an amount never entered reads
            /// back as null and stays distinct from an entered 0. Three rows use them: Demand,
            /// Other and OtherEcom, each with a value and Cgst, Sgst, Igst and Cess cash heads.
            /// </summary>
            private double? _cessPaidByCashDemand;
            private double? _valueOther;
            private double? _cgstPaidByCashOther;
            private double? _sgstPaidByCashOther;
            private double? _igstPaidByCashOther;
            private double? _cessPaidByCashOther;
            private double? _valueOtherEcom;
            private double? _valueDemand;
            private double? _cgstPaidByCashOtherEcom;
            private double? _sgstPaidByCashOtherEcom;
            private double? _igstPaidByCashOtherEcom;
            private double? _cessPaidByCashOtherEcom;
            /// <summary>
            /// The text fields start as null. Because the setters compare ordinally, a value that
            /// differs only by a trailing space still counts as new and is stored with that space.
            /// </summary>
            private string _place;
            private string _signatory;
            private string _membershipNo;
            private string _signDate;
            private string _auditorBuildingNo;
            private string _auditorFlatNo;
            private string _auditorBuildingName;
            private string _auditorRoadStreet;
            private string _auditorCity;
            private string _auditorDistrict;
            private double? _cgstPaidByCashDemand;
            private string _auditorState;
            private string _auditorPincode;
            private string _auditorPAN;
            private string _uDIN;
            /// <summary>
            /// The error code and message live on the same instance as the form amounts, so one
            /// object carries both the entered data and any error result set on it.
            /// </summary>
            private string _errorMessage;
            private string _errorCode;
            private double? _sgstPaidByCashDemand;
            private double? _igstPaidByCashDemand;
            /// <summary>
            /// DefaultValue is only metadata for designers and serializers; it does not set the
            /// field. A new instance starts with null here, not 0, until something assigns a value.
            /// </summary>
            [DefaultValue(0)]
            public double? ValueDemand
            {
                // The getter returns the field as is and never turns null into 0, so code that
                // sums these amounts must decide how to treat null.
                get
                {
                    return _valueDemand;
                }
                set
                {
                    // Nullable.Equals treats two nulls as equal and compares the values otherwise.
                    // Reassigning the same amount, or null over null, raises no event. Going from
                    // null to 0 counts as a change and notifies.
                    if (Nullable.Equals(_valueDemand, value))
                        return;
                    // The field is written before the notification, so a handler that reads
                    // ValueDemand during the event sees the new amount, not the old one.
                    _valueDemand = value;
                    // The name is passed as a literal string. Renaming the property without
                    // changing this text would send a name that no binding matches.
                    OnPropertyChanged("ValueDemand");
                }
            }


            /// <summary>
            /// This is the cash part of the demand row, for the central tax head. It follows the
            /// same null-start and change-only notification rules as ValueDemand.
            /// </summary>
            [DefaultValue(0)]
            public double? CgstPaidByCashDemand
            {
                get
                {
                    return _cgstPaidByCashDemand;
                }
                set
                {
                    // Nullable.Equals relies on double.Equals, which counts 0.0 and -0.0 as equal.
                    // Assigning -0.0 over a stored 0 is therefore ignored, and the field keeps
                    // 0.0.
                    if (Nullable.Equals(_cgstPaidByCashDemand, value))
                        return;
                    _cgstPaidByCashDemand = value;
                    OnPropertyChanged("CgstPaidByCashDemand");
                }
            }


            /// <summary>
            /// This is the state tax head of the demand row. The heads are separate fields and
            /// nothing here keeps them consistent with ValueDemand.
            /// </summary>
            [DefaultValue(0)]
            public double? SgstPaidByCashDemand
            {
                get
                {
                    return _sgstPaidByCashDemand;
                }
                set
                {
                    // double.Equals also treats NaN as equal to NaN, so a second NaN assigned
                    // after the first raises nothing, while NaN assigned over any number does
                    // store and notify.
                    if (Nullable.Equals(_sgstPaidByCashDemand, value))
                        return;
                    _sgstPaidByCashDemand = value;
                    OnPropertyChanged("SgstPaidByCashDemand");
                }
            }


            /// <summary>
            /// This is the integrated tax head of the demand row, with the same rules.
            /// </summary>
            [DefaultValue(0)]
            public double? IgstPaidByCashDemand
            {
                get
                {
                    return _igstPaidByCashDemand;
                }
                set
                {
                    // The comparison is exact, not within a tolerance. If 1500.1 is stored and
                    // 1500.1000000000001 arrives from a computed sum, the values differ, so the
                    // setter stores the new one and notifies.
                    if (Nullable.Equals(_igstPaidByCashDemand, value))
                        return;
                    _igstPaidByCashDemand = value;
                    OnPropertyChanged("IgstPaidByCashDemand");
                }
            }


            /// <summary>
            /// This is the cess head of the demand row, with the same rules.
            /// </summary>
            [DefaultValue(0)]
            public double? CessPaidByCashDemand
            {
                get
                {
                    return _cessPaidByCashDemand;
                }
                set
                {
                    // Setting null over a stored amount, say 250 to null, counts as a change: the
                    // field becomes null and the event is raised, which is how an amount is
                    // cleared.
                    if (Nullable.Equals(_cessPaidByCashDemand, value))
                        return;
                    _cessPaidByCashDemand = value;
                    OnPropertyChanged("CessPaidByCashDemand");
                }
            }


            /// <summary>
            /// ValueOther starts a second row with the same five-field shape: a value and four cash
            /// heads.
            /// </summary>
            [DefaultValue(0)]
            public double? ValueOther
            {
                get
                {
                    // An untouched Other row reads back null in every field, not zeros.
                    return _valueOther;
                }
                set
                {
                    // On a fresh instance, assigning 0 passes this test because the field is still
                    // null. Assigning 0 a second time returns here.
                    if (Nullable.Equals(_valueOther, value))
                        return;
                    _valueOther = value;
                    OnPropertyChanged("ValueOther");
                }
            }


            [DefaultValue(0)]
            public double? CgstPaidByCashOther
            {
                get
                {
                    return _cgstPaidByCashOther;
                }
                set
                {
                    // Negative amounts are stored as given, since nothing in this setter checks
                    // the sign or an upper bound.
                    if (Nullable.Equals(_cgstPaidByCashOther, value))
                        return;
                    _cgstPaidByCashOther = value;
                    OnPropertyChanged("CgstPaidByCashOther");
                }
            }


            [DefaultValue(0)]
            public double? SgstPaidByCashOther
            {
                get
                {
                    return _sgstPaidByCashOther;
                }
                set
                {
                    // Each head of the Other row has its own field and event. Filling all four
                    // heads raises up to four separate notifications, one for each head that
                    // actually changed.
                    if (Nullable.Equals(_sgstPaidByCashOther, value))
                        return;
                    _sgstPaidByCashOther = value;
                    OnPropertyChanged("SgstPaidByCashOther");
                }
            }


            [DefaultValue(0)]
            public double? IgstPaidByCashOther
            {
                get
                {
                    return _igstPaidByCashOther;
                }
                set
                {
                    // Setting this head leaves the Cgst and Sgst heads untouched. No setter here
                    // clears or adjusts one head when another is filled.
                    if (Nullable.Equals(_igstPaidByCashOther, value))
                        return;
                    _igstPaidByCashOther = value;
                    OnPropertyChanged("IgstPaidByCashOther");
                }
            }


            [DefaultValue(0)]
            public double? CessPaidByCashOther
            {
                get
                {
                    return _cessPaidByCashOther;
                }
                set
                {
                    // This early return stops a two-way binding that writes the same amount back
                    // from notifying a second time.
                    if (Nullable.Equals(_cessPaidByCashOther, value))
                        return;
                    _cessPaidByCashOther = value;
                    OnPropertyChanged("CessPaidByCashOther");
                }
            }


            /// <summary>
            /// ValueOtherEcom starts a third row, again a value and four cash heads, each null
            /// until set.
            /// </summary>
            [DefaultValue(0)]
            public double? ValueOtherEcom
            {
                get
                {
                    // No rounding is applied on read, so the stored double comes back with full
                    // precision.
                    return _valueOtherEcom;
                }
                set
                {
                    // ValueOtherEcom is independent of ValueOther. The two rows never read each
                    // other's fields, so a total across rows must be built by the caller.
                    if (Nullable.Equals(_valueOtherEcom, value))
                        return;
                    _valueOtherEcom = value;
                    OnPropertyChanged("ValueOtherEcom");
                }
            }


            [DefaultValue(0)]
            public double? CgstPaidByCashOtherEcom
            {
                get
                {
                    return _cgstPaidByCashOtherEcom;
                }
                set
                {
                    // This is the same exact equality test as the other heads, so 10 assigned over
                    // 10 returns here without notifying.
                    if (Nullable.Equals(_cgstPaidByCashOtherEcom, value))
                        return;
                    _cgstPaidByCashOtherEcom = value;
                    OnPropertyChanged("CgstPaidByCashOtherEcom");
                }
            }


            [DefaultValue(0)]
            public double? SgstPaidByCashOtherEcom
            {
                get
                {
                    return _sgstPaidByCashOtherEcom;
                }
                set
                {
                    if (Nullable.Equals(_sgstPaidByCashOtherEcom, value))
                        return;
                    _sgstPaidByCashOtherEcom = value;
                    OnPropertyChanged("SgstPaidByCashOtherEcom");
                }
            }


            [DefaultValue(0)]
            public double? IgstPaidByCashOtherEcom
            {
                get
                {
                    return _igstPaidByCashOtherEcom;
                }
                set
                {
                    // A null head and a 0 head are different states. Moving from one to the other
                    // always notifies.
                    if (Nullable.Equals(_igstPaidByCashOtherEcom, value))
                        return;
                    _igstPaidByCashOtherEcom = value;
                    OnPropertyChanged("IgstPaidByCashOtherEcom");
                }
            }


            [DefaultValue(0)]
            public double? CessPaidByCashOtherEcom
            {
                get
                {
                    return _cessPaidByCashOtherEcom;
                }
                set
                {
                    // OnPropertyChanged is the last step, so if it throws, the new value has
                    // already been stored in the field.
                    if (Nullable.Equals(_cessPaidByCashOtherEcom, value))
                        return;
                    _cessPaidByCashOtherEcom = value;
                    OnPropertyChanged("CessPaidByCashOtherEcom");
                }
            }


            /// <summary>
            /// String setters compare ordinally. A change in letter case alone ("delhi" to "Delhi")
            /// counts as a change and notifies. Null and the empty string are treated as different
            /// values.
            /// </summary>
            public string Place
            {
                get
                {
                    return _place;
                }
                set
                {
                    // String.Equals counts two nulls as equal, so assigning null over null is
                    // ignored like any other repeat.
                    if (String.Equals(_place, value, StringComparison.Ordinal))
                        return;
                    _place = value;
                    OnPropertyChanged("Place");
                }
            }


            public string Signatory
            {
                get
                {
                    return _signatory;
                }
                set
                {
                    // The signatory text is stored exactly as typed. "Name" and "Name " are
                    // different strings, so the trailing space is saved and notified.
                    if (String.Equals(_signatory, value, StringComparison.Ordinal))
                        return;
                    _signatory = value;
                    OnPropertyChanged("Signatory");
                }
            }


            public string MembershipNo
            {
                get
                {
                    return _membershipNo;
                }
                set
                {
                    // MembershipNo is text, so leading zeros survive: "012345" and "12345" are
                    // different values to this setter.
                    if (String.Equals(_membershipNo, value, StringComparison.Ordinal))
                        return;
                    _membershipNo = value;
                    OnPropertyChanged("MembershipNo");
                }
            }


            /// <summary>
            /// The sign date is held as free text. No format is checked here, so whatever string is
            /// assigned is stored and passed on as is.
            /// </summary>
            public string SignDate
            {
                get
                {
                    return _signDate;
                }
                set
                {
                    // The same date written with and without leading zeros forms two different
                    // strings. Switching between them therefore stores and notifies.
                    if (String.Equals(_signDate, value, StringComparison.Ordinal))
                        return;
                    _signDate = value;
                    OnPropertyChanged("SignDate");
                }
            }


            /// <summary>
            /// The auditor's address is split into separate fields, each notifying on its own.
            /// Filling in a whole address raises one event per field that changed.
            /// </summary>
            public string AuditorBuildingNo
            {
                get
                {
                    return _auditorBuildingNo;
                }
                set
                {
                    // Each address part is compared and stored on its own. Changing only the city
                    // leaves the building fields, and their events, untouched.
                    if (String.Equals(_auditorBuildingNo, value, StringComparison.Ordinal))
                        return;
                    _auditorBuildingNo = value;
                    OnPropertyChanged("AuditorBuildingNo");
                }
            }


            public string AuditorFlatNo
            {
                get
                {
                    return _auditorFlatNo;
                }
                set
                {
                    if (String.Equals(_auditorFlatNo, value, StringComparison.Ordinal))
                        return;
                    _auditorFlatNo = value;
                    OnPropertyChanged("AuditorFlatNo");
                }
            }


            public string AuditorBuildingName
            {
                get
                {
                    return _auditorBuildingName;
                }
                set
                {
                    if (String.Equals(_auditorBuildingName, value, StringComparison.Ordinal))
                        return;
                    _auditorBuildingName = value;
                    OnPropertyChanged("AuditorBuildingName");
                }
            }


            public string AuditorRoadStreet
            {
                get
                {
                    return _auditorRoadStreet;
                }
                set
                {
                    if (String.Equals(_auditorRoadStreet, value, StringComparison.Ordinal))
                        return;
                    _auditorRoadStreet = value;
                    OnPropertyChanged("AuditorRoadStreet");
                }
            }


            public string AuditorCity
            {
                get
                {
                    return _auditorCity;
                }
                set
                {
                    // An identical city string assigned again returns here, so rebinding a form
                    // with unchanged text raises nothing.
                    if (String.Equals(_auditorCity, value, StringComparison.Ordinal))
                        return;
                    _auditorCity = value;
                    OnPropertyChanged("AuditorCity");
                }
            }


            public string AuditorDistrict
            {
                get
                {
                    return _auditorDistrict;
                }
                set
                {
                    if (String.Equals(_auditorDistrict, value, StringComparison.Ordinal))
                        return;
                    _auditorDistrict = value;
                    OnPropertyChanged("AuditorDistrict");
                }
            }


            public string AuditorState
            {
                get
                {
                    return _auditorState;
                }
                set
                {
                    // The state is free text, and no list of allowed values is consulted before
                    // storing.
                    if (String.Equals(_auditorState, value, StringComparison.Ordinal))
                        return;
                    _auditorState = value;
                    OnPropertyChanged("AuditorState");
                }
            }


            public string AuditorPincode
            {
                get
                {
                    return _auditorPincode;
                }
                set
                {
                    // The pincode is a string, so leading zeros are kept and text that is not
                    // digits is accepted as is.
                    if (String.Equals(_auditorPincode, value, StringComparison.Ordinal))
                        return;
                    _auditorPincode = value;
                    OnPropertyChanged("AuditorPincode");
                }
            }


            /// <summary>
            /// The PAN is stored as given, with no length or pattern check in this setter.
            /// </summary>
            public string AuditorPAN
            {
                get
                {
                    return _auditorPAN;
                }
                set
                {
                    // Ordinal comparison makes the lowercase and uppercase forms of the same PAN
                    // distinct, so a case-only edit is saved and announced.
                    if (String.Equals(_auditorPAN, value, StringComparison.Ordinal))
                        return;
                    _auditorPAN = value;
                    OnPropertyChanged("AuditorPAN");
                }
            }


            public string UDIN
            {
                get
                {
                    return _uDIN;
                }
                set
                {
                    // The backing field is _uDIN, but the name sent is "UDIN", which matches the
                    // property rather than the field.
                    if (String.Equals(_uDIN, value, StringComparison.Ordinal))
                        return;
                    _uDIN = value;
                    OnPropertyChanged("UDIN");
                }
            }


            /// <summary>
            /// ErrorMessage and ErrorCode are ordinary notifying properties, so views bound to them
            /// refresh when a result sets them.
            /// </summary>
            public string ErrorMessage
            {
                get
                {
                    return _errorMessage;
                }
                set
                {
                    // Assigning the same message twice raises one notification, not two, so a
                    // repeated identical error is not announced again.
                    if (String.Equals(_errorMessage, value, StringComparison.Ordinal))
                        return;
                    _errorMessage = value;
                    OnPropertyChanged("ErrorMessage");
                }
            }


            public string ErrorCode
            {
                get
                {
                    return _errorCode;
                }
                set
                {
                    // ErrorCode and ErrorMessage are set separately. A handler for one can run
                    // before the other has been updated.
                    if (String.Equals(_errorCode, value, StringComparison.Ordinal))
                        return;
                    _errorCode = value;
                    OnPropertyChanged("ErrorCode");
                }
            }
        }

        [Table("FormGstr9CCertificateData")]
        public partial class CertData : INotifyPropertyChanged
        {
            /// <summary>
            /// NonSerialized keeps the subscriber list out of binary serialization, so serialized
            /// copies carry no references to bound views. A deserialized instance starts with no
            /// subscribers.
            /// </summary>
            [NonSerialized]
            private PropertyChangedEventHandler propertyChangedHandler;

            /// <summary>
            /// This is the backing field for the key. As an int it is never null and starts at 0.
            /// </summary>
            private int id;
            /// <summary>
            /// Key makes Id the primary key of the FormGstr9CCertificateData table that this class
            /// maps to.
            /// </summary>
            [Key]
            public int Id
            {
                get => id;
                set
                {
                    // The int comparison means assigning the current Id again raises nothing. The
                    // first change away from 0 does notify.
                    if (id == value)
                        return;
                    id = value;
                    // The event name "Id" must match the property name exactly for bindings to
                    // pick it up.
                    OnPropertyChanged("Id");
                }
            }


            private int gstr9CId;
            /// <summary>
            /// Gstr9CId is a non-nullable int, so Required can never see a missing value here. An
            /// unset 0 passes validation and is stored as 0.
            /// </summary>
            [Required]
            public int Gstr9CId
            {
                get => gstr9CId;
                set
                {
                    // This is plain int equality: 7 assigned over 7 returns here, while 0 assigned
                    // over 7 stores and notifies.
                    if (gstr9CId == value)
                        return;
                    // The field changes before the notification, so handlers read the new
                    // Gstr9CId.
                    gstr9CId = value;
                    OnPropertyChanged("Gstr9CId");
                }
            }


            /// <summary>
            /// From here on, each field has its own camel-case backing field, and the setters
            /// compare ordinally before storing and notifying.
            /// </summary>
            private string pronoun;
            /// <summary>
            /// Pronoun accepts any text, including null, with no list of allowed values.
            /// </summary>
            public string Pronoun
            {
                get => pronoun;
                set
                {
                    if (String.Equals(pronoun, value, StringComparison.Ordinal))
                        return;
                    pronoun = value;
                    OnPropertyChanged("Pronoun");
                }
            }


            /// <summary>
            /// Balance-sheet, period and cash-flow dates are plain strings. Nothing here parses
            /// them or checks that a begin date precedes its end date.
            /// </summary>
            private string balSheetDate;
            /// <summary>
            /// String order is not date order for day-first text, so any comparison of these values
            /// needs parsing outside this class.
            /// </summary>
            public string BalSheetDate
            {
                get => balSheetDate;
                set
                {
                    if (String.Equals(balSheetDate, value, StringComparison.Ordinal))
                        return;
                    balSheetDate = value;
                    OnPropertyChanged("BalSheetDate");
                }
            }


            private string accountType;
            /// <summary>
            /// AccountType is stored as given. No setter here reacts to its value, so changing it
            /// leaves the date fields as they are.
            /// </summary>
            public string AccountType
            {
                get => accountType;
                set
                {
                    if (String.Equals(accountType, value, StringComparison.Ordinal))
                        return;
                    accountType = value;
                    OnPropertyChanged("AccountType");
                }
            }


            private string begDate;
            public string BegDate
            {
                get => begDate;
                set
                {
                    if (String.Equals(begDate, value, StringComparison.Ordinal))
                        return;
                    begDate = value;
                    OnPropertyChanged("BegDate");
                }
            }


            private string endDate;
            public string EndDate
            {
                get => endDate;
                set
                {
                    if (String.Equals(endDate, value, StringComparison.Ordinal))
                        return;
                    endDate = value;
                    OnPropertyChanged("EndDate");
                }
            }


            private string cashFlowFromDate;
            /// <summary>
            /// CashFlowFromDate and CashFlowToDate form a second range, separate from BegDate and
            /// EndDate. Neither range is derived from or checked against the other.
            /// </summary>
            public string CashFlowFromDate
            {
                get => cashFlowFromDate;
                set
                {
                    if (String.Equals(cashFlowFromDate, value, StringComparison.Ordinal))
                        return;
                    cashFlowFromDate = value;
                    OnPropertyChanged("CashFlowFromDate");
                }
            }


            private string cashFlowToDate;
            public string CashFlowToDate
            {
                get => cashFlowToDate;
                set
                {
                    if (String.Equals(cashFlowToDate, value, StringComparison.Ordinal))
                        return;
                    cashFlowToDate = value;
                    OnPropertyChanged("CashFlowToDate");
                }
            }


            /// <summary>
            /// The taxpayer's name and address fields mirror the auditor fields further down. Each
            /// is stored and notified independently.
            /// </summary>
            private string taxPayerName;
            /// <summary>
            /// The taxpayer name keeps its exact spelling and spacing, because the comparison is
            /// ordinal and nothing trims it.
            /// </summary>
            public string TaxPayerName
            {
                get => taxPayerName;
                set
                {
                    if (String.Equals(taxPayerName, value, StringComparison.Ordinal))
                        return;
                    taxPayerName = value;
                    OnPropertyChanged("TaxPayerName");
                }
            }


            private string taxPayerBuildingNo;
            /// <summary>
            /// The taxpayer address parts are never copied from or into the auditor parts. The same
            /// text in both is held twice.
            /// </summary>
            public string TaxPayerBuildingNo
            {
                get => taxPayerBuildingNo;
                set
                {
                    if (String.Equals(taxPayerBuildingNo, value, StringComparison.Ordinal))
                        return;
                    taxPayerBuildingNo = value;
                    OnPropertyChanged("TaxPayerBuildingNo");
                }
            }


            private string taxPayerFlatNo;
            public string TaxPayerFlatNo
            {
                get => taxPayerFlatNo;
                set
                {
                    if (String.Equals(taxPayerFlatNo, value, StringComparison.Ordinal))
                        return;
                    taxPayerFlatNo = value;
                    OnPropertyChanged("TaxPayerFlatNo");
                }
            }


            private string taxPayerBuildingName;
            public string TaxPayerBuildingName
            {
                get => taxPayerBuildingName;
                set
                {
                    if (String.Equals(taxPayerBuildingName, value, StringComparison.Ordinal))
                        return;
                    taxPayerBuildingName = value;
                    OnPropertyChanged("TaxPayerBuildingName");
                }
            }


            private string taxPayerRoadStreet;
            public string TaxPayerRoadStreet
            {
                get => taxPayerRoadStreet;
                set
                {
                    if (String.Equals(taxPayerRoadStreet, value, StringComparison.Ordinal))
                        return;
                    taxPayerRoadStreet = value;
                    OnPropertyChanged("TaxPayerRoadStreet");
                }
            }


            private string taxPayerCity;
            public string TaxPayerCity
            {
                get => taxPayerCity;
                set
                {
                    if (String.Equals(taxPayerCity, value, StringComparison.Ordinal))
                        return;
                    taxPayerCity = value;
                    OnPropertyChanged("TaxPayerCity");
                }
            }


            private string taxPayerDistrict;
            public string TaxPayerDistrict
            {
                get => taxPayerDistrict;
                set
                {
                    if (String.Equals(taxPayerDistrict, value, StringComparison.Ordinal))
                        return;
                    taxPayerDistrict = value;
                    OnPropertyChanged("TaxPayerDistrict");
                }
            }


            private string taxPayerState;
            public string TaxPayerState
            {
                get => taxPayerState;
                set
                {
                    if (String.Equals(taxPayerState, value, StringComparison.Ordinal))
                        return;
                    taxPayerState = value;
                    OnPropertyChanged("TaxPayerState");
                }
            }


            private string taxPayerPincode;
            /// <summary>
            /// Like the auditor pincode, this is held as text, so leading zeros are kept.
            /// </summary>
            public string TaxPayerPincode
            {
                get => taxPayerPincode;
                set
                {
                    if (String.Equals(taxPayerPincode, value, StringComparison.Ordinal))
                        return;
                    taxPayerPincode = value;
                    OnPropertyChanged("TaxPayerPincode");
                }
            }


            /// <summary>
            /// DocumentStatus is free text. This setter does not restrict which status strings are
            /// accepted.
            /// </summary>
            private string documentStatus;
            /// <summary>
            /// Setting the same status again returns early. A handler that acts on this event
            /// therefore runs only when the status text actually differs.
            /// </summary>
            public string DocumentStatus
            {
                get => documentStatus;
                set
                {
                    if (String.Equals(documentStatus, value, StringComparison.Ordinal))
                        return;
                    documentStatus = value;
                    OnPropertyChanged("DocumentStatus");
                }
            }


            private string place;
            /// <summary>
            /// CertData.Place and the Place of the recommendation class are separate fields on
            /// separate objects. Setting one never updates the other.
            /// </summary>
            public string Place
            {
                get => place;
                set
                {
                    if (String.Equals(place, value, StringComparison.Ordinal))
                        return;
                    place = value;
                    OnPropertyChanged("Place");
                }
            }

            
            private string signatory;
            /// <summary>
            /// Signatory, MembershipNo and CertDate have no dependency between them, so any one can
            /// be set without the others.
            /// </summary>
            public string Signatory
            {
                get => signatory;
                set
                {
                    if(String.Equals(signatory, value, StringComparison.Ordinal))
                        return;
                    signatory = value;
                    OnPropertyChanged("Signatory");
                }
            }


            private string membershipNo;
            public string MembershipNo
            {
                get => membershipNo;
                set
                {
                    if(String.Equals(membershipNo, value, StringComparison.Ordinal))
                        return;
                    membershipNo = value;
                    OnPropertyChanged("MembershipNo");
                }
            }


            /// <summary>
            /// CertDate takes the place that SignDate has in
            /// AuditorRecommendationOnAdditionalLiability. It is also unparsed text.
            /// </summary>
            private string certDate;
            public string CertDate
            {
                get => certDate;
                set
                {
                    if(String.Equals(certDate, value, StringComparison.Ordinal))
                        return;
                    certDate = value;
                    OnPropertyChanged("CertDate");
                }
            }


            private string auditorBuildingNo;
            /// <summary>
            /// The auditor address block repeats the taxpayer pattern: one field, one comparison
            /// and one event per part.
            /// </summary>
            public string AuditorBuildingNo
            {
                get => auditorBuildingNo;
                set
                {
                    if (String.Equals(auditorBuildingNo, value, StringComparison.Ordinal))
                        return;
                    auditorBuildingNo = value;
                    OnPropertyChanged("AuditorBuildingNo");
                }
            }


            private string auditorFlatNo;
            public string AuditorFlatNo
            {
                get => auditorFlatNo;
                set
                {
                    if (String.Equals(auditorFlatNo, value, StringComparison.Ordinal))
                        return;
                    auditorFlatNo = value;
                    OnPropertyChanged("AuditorFlatNo");
                }
            }


            private string auditorBuildingName;
            public string AuditorBuildingName
            {
                get => auditorBuildingName;
                set
                {
                    if (String.Equals(auditorBuildingName, value, StringComparison.Ordinal))
                        return;
                    auditorBuildingName = value;
                    OnPropertyChanged("AuditorBuildingName");
                }
            }


            private string auditorRoadStreet;
            public string AuditorRoadStreet
            {
                get => auditorRoadStreet;
                set
                {
                    if (String.Equals(auditorRoadStreet, value, StringComparison.Ordinal))
                        return;
                    auditorRoadStreet = value;
                    OnPropertyChanged("AuditorRoadStreet");
                }
            }


            private string auditorCity;
            public string AuditorCity
            {
                get => auditorCity;
                set
                {
                    if (String.Equals(auditorCity, value, StringComparison.Ordinal))
                        return;
                    auditorCity = value;
                    OnPropertyChanged("AuditorCity");
                }
            }


            private string auditorDistrict;
            public string AuditorDistrict
            {
                get => auditorDistrict;
                set
                {
                    if (String.Equals(auditorDistrict, value, StringComparison.Ordinal))
                        return;
                    auditorDistrict = value;
                    OnPropertyChanged("AuditorDistrict");
                }
            }


            private string auditorState;
            public string AuditorState
            {
                get => auditorState;
                set
                {
                    // Ordinal comparison makes a case-only change of the state name a real change,
                    // which is stored and notified.
                    if (String.Equals(auditorState, value, StringComparison.Ordinal))
                        return;
                    auditorState = value;
                    OnPropertyChanged("AuditorState");
                }
            }


            private string auditorPincode;
            public string AuditorPincode
            {
                get => auditorPincode;
                set
                {
                    if (String.Equals(auditorPincode, value, StringComparison.Ordinal))
                        return;
                    auditorPincode = value;
                    OnPropertyChanged("AuditorPincode");
                }
            }


            /// <summary>
            /// UDIN is stored verbatim. Ordinal comparison means a case-only edit is saved and
            /// notified as a change.
            /// </summary>
            private string udin;
            public string UDIN
            {
                get => udin;
                set
                {
                    if (String.Equals(udin, value, StringComparison.Ordinal))
                        return;
                    udin = value;
                    OnPropertyChanged("UDIN");
                }
            }


            /// <summary>
            /// The error fields sit in the same table as the certificate data, so writing them
            /// changes the row like any other column.
            /// </summary>
            private string errorMessage;
            /// <summary>
            /// An error can be cleared by assigning either null or an empty string. These are
            /// different values, so switching between them also notifies.
            /// </summary>
            public string ErrorMessage
            {
                get => errorMessage;
                set
                {
                    if (String.Equals(errorMessage, value, StringComparison.Ordinal))
                        return;
                    errorMessage = value;
                    OnPropertyChanged("ErrorMessage");
                }
            }


            private string errorCode;
            public string ErrorCode
            {
                get => errorCode;
                set
                {
                    // The code is text, so "01" and "1" are different codes to this setter.
                    if (String.Equals(errorCode, value, StringComparison.Ordinal))
                        return;
                    errorCode = value;
                    OnPropertyChanged("ErrorCode");
                }
            }
        }
    }
}
