using System;
using System.Collections.Generic;
using Syncfusion.UI.Xaml.Grid;

namespace EvviTo.Controls
{
    /// <summary>
    /// List Code Item
    /// </summary>
    public partial class ListCodeItem
    {
        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        /// <value>
        /// The name.
        /// </value>
        public string Name { get; set; }
        /// <summary>
        /// The name under the other name callers use for it.
        /// </summary>
        public string Text { get { return Name; } set { Name = value; } }
        /// <summary>
        /// Gets or sets the code.
        /// </summary>
        /// <value>
        /// The code.
        /// </value>
        public string Code { get; set; }
    }

    public class ListGstinTradeNameItem
    {
        /// <summary>
        /// Gets or sets the Gstin.
        /// </summary>
        /// <value>
        /// The Gstin.
        /// </value>
        public string Gstin { get; set; }

        /// <summary>
        /// Gets or sets the Trade Name.
        /// </summary>
        /// <value>
        /// The Trade Name.
        /// </value>
        public string TradeName { get; set; }
    }


    public class ListAuthPersonItem
    {
        /// <summary>
        /// Gets or sets the Name.
        /// </summary>
        /// <value>
        /// The Name.
        /// </value>
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the PAN.
        /// </summary>
        /// <value>
        /// The PAN.
        /// </value>
        public string PAN { get; set; }
        /// <summary>
        /// Gets or sets the Designation.
        /// </summary>
        /// <value>
        /// The Designation.
        /// </value>
        public string Designation { get; set; }

        /// <summary>
        /// Gets or sets the City District.
        /// </summary>
        /// <value>
        /// The City District.
        /// </value>
        public string CityDistrict { get; set; }
    }

    /// <summary>
    /// List Code Item
    /// </summary>
    public class ListCodeByteItem
    {
        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        /// <value>
        /// The name.
        /// </value>
        public string Name { get; set; }
        /// <summary>
        /// Gets or sets the code.
        /// </summary>
        /// <value>
        /// The code.
        /// </value>
        public byte Code { get; set; }
    }

    /// <summary>
    /// List Code Item
    /// </summary>
    public class ListCodeIntItem
    {
        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        /// <value>
        /// The name.
        /// </value>
        public string Name { get; set; }
        /// <summary>
        /// The name under the other name callers use for it.
        /// </summary>
        public string Text { get { return Name; } set { Name = value; } }
        /// <summary>
        /// Gets or sets the code.
        /// </summary>
        /// <value>
        /// The code.
        /// </value>
        public int Code { get; set; }
    }

    /// <summary>
    /// List Code Item
    /// </summary>
    public class ListCodeSelectionUnitItem
    {
        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        /// <value>
        /// The name.
        /// </value>
        public string Name { get; set; }
        /// <summary>
        /// Gets or sets the code.
        /// </summary>
        /// <value>
        /// The code.
        /// </value>
        public GridSelectionUnit Code { get; set; }
    }

    /// <summary>
    /// Shared Lists
    /// </summary>
    public static partial class SharedLists
    {
        /// <summary>
        /// This is a public field, unlike the other lists here, which are properties; data binding
        /// in WPF needs a property.
        /// </summary>
        public static IList<ListCodeItem> NatureBusinessList;

        /// <summary>
        /// Upload DocType List
        /// </summary>
        /// <value>
        /// The doc upload type.
        /// </value>
        public static List<string> DocUploadTypeList { get; set; }

        /// <summary>
        /// Gets or sets the grid selection unit type list.
        /// </summary>
        /// <value>
        /// The grid selection unit type list.
        /// </value>
        public static IList<ListCodeSelectionUnitItem> GridSelectionUnitType { get; set; }

        /// <summary>
        /// Gets or sets the rejection remark list.
        /// </summary>
        /// <value>
        /// The rejection remark list.
        /// </value>
        public static IList<ListCodeItem> RejectionRemarkList { get; set; }

        /// <summary>
        /// Gets or sets the state code list.
        /// </summary>
        /// <value>
        /// The state code list.
        /// </value>
        public static IList<ListCodeItem> StateCodeList { get; set; }

        /// <summary>
        /// Gets or sets the state code list gstr9C.
        /// </summary>
        /// <value>
        /// The state code list gstr9C.
        /// </value>
        public static IList<ListCodeItem> StateCodeListGstr9C { get; set; }

        /// <summary>
        /// Gets or sets the year list.
        /// </summary>
        /// <value>
        /// The year list.
        /// </value>
        public static List<string> YearList { get; set; }

        /// <summary>
        /// Gets or sets the year list.
        /// </summary>
        /// <value>
        /// The year list.
        /// </value>
        public static List<string> Gstr9COldYearList { get; set; }

        /// <summary>
        /// Gets or sets the year list.
        /// </summary>
        /// <value>
        /// The year list.
        /// </value>
        public static List<string> Gstr9CNewYearList { get; set; }

        /// <summary>
        /// Gets or sets the preference year list.
        /// </summary>
        /// <value>
        /// The preference year list.
        /// </value>
        public static List<string> PreferenceYearList { get; set; }

        /// <summary>
        /// Gets or sets the serach list.
        /// </summary>
        /// <value>
        /// The serach list.
        /// </value>
        public static List<string> SerachList { get; set; }


        /// <summary>
        /// Gets or sets the applicable return list.
        /// </summary>
        /// <value>
        /// The applicable return list.
        /// </value>
        public static List<string> ApplicableReturnList { get; set; }

        /// <summary>
        /// Gets or sets the month list.
        /// </summary>
        /// <value>
        /// The month list.
        /// </value>
        public static IList<ListCodeItem> MonthList { get; set; }

        /// <summary>
        /// Gets or sets the month list with all.
        /// </summary>
        /// <value>
        /// The month list with all.
        /// </value>
        public static IList<ListCodeItem> MonthListWithAll { get; set; }
    
        /// <summary>
        /// Gets or sets the return profile type list.
        /// </summary>
        /// <value>
        /// The return profile type list.
        /// </value>
        public static IList<ListCodeItem> ReturnProfileTypeList { get; set; }
   
        /// <summary>
        /// Gets or sets the tax payer type list.
        /// </summary>
        /// <value>
        /// The tax payer type list.
        /// </value>
        public static IList<ListCodeItem> TaxPayerTypeList { get; set; }

        /// <summary>
        /// Gets or sets the periodicity of return list.
        /// </summary>
        /// <value>
        /// The periodicity of return list.
        /// </value>
        public static IList<ListCodeItem> PeriodicityOfReturnList { get; set; }

        /// <summary>
        /// Gets or sets the excel month list.
        /// </summary>
        /// <value>
        /// The excel month list.
        /// </value>
        public static IList<ListCodeItem> ExcelMonthList { get; set; }

        /// <summary>
        /// Gets or sets the quarter list.
        /// </summary>
        /// <value>
        /// The quarter list.
        /// </value>
        public static IList<ListCodeItem> QuarterList { get; set; }


        /// <summary>
        /// Gets or sets the new quarter list.
        /// </summary>
        /// <value>
        /// The quarter list .
        /// </value>
        public static IList<ListCodeItem> QuarterListNew { get; set; }


        /// <summary>
        /// Gets or sets the quarter list with all.
        /// </summary>
        /// <value>
        /// The quarter list .
        /// </value>
        public static IList<ListCodeItem> QuarterListWithAll { get; set; }

        /// <summary>
        /// Gets or sets the tax period list.
        /// </summary>
        /// <value>
        /// The tax period list.
        /// </value>
        public static IList<ListCodeItem> TaxPeriodList { get; set; }

        /// <summary>
        /// Gets or sets the status list.
        /// </summary>
        /// <value>
        /// The status list.
        /// </value>
        public static IList<ListCodeItem> StatusList { get; set; }


        /// <summary>
        /// Gets or sets the status list.
        /// </summary>
        /// <value>
        /// The status list.
        /// </value>
        public static IList<ListCodeItem> StatusCodeList { get; set; }

        /// <summary>
        /// Gets or sets the account type list.
        /// </summary>
        /// <value>
        /// The account type list.
        /// </value>
        public static List<string> AccountTypeList { get; set; }

        /// <summary>
        /// Gets or sets the nature of possession of premises list.
        /// </summary>
        /// <value>
        /// The nature of possession of premises list.
        /// </value>
        public static IList<ListCodeItem> NatureOfPossessionOfPremisesList { get; set; }

        /// <summary>
        /// Gets or sets the gender list.
        /// </summary>
        /// <value>
        /// The gender list.
        /// </value>
        public static List<string> GenderList { get; set; }

        /// <summary>
        /// Gets or sets the web access permission list.
        /// </summary>
        /// <value>
        /// The web access permission list.
        /// </value>
        public static IList<ListCodeItem> WebAccessPermissionList { get; set; }

        /// <summary>
        /// Gets or sets the software upload flag.
        /// </summary>
        /// <value>
        /// The software upload flag.
        /// </value>
        public static IList<ListCodeItem> SoftwareUploadFlag { get; set; }

        /// <summary>
        /// Gets or sets the module permission list.
        /// </summary>
        /// <value>
        /// The module permission list.
        /// </value>
        public static IList<ListCodeItem> ModulePermissionList { get; set; }

        /// <summary>
        /// Gets or sets the goods or service list.
        /// </summary>
        /// <value>
        /// The goods or service list.
        /// </value>
        public static IList<ListCodeItem> GoodsOrServiceList { get; set; }

        /// <summary>
        /// Gets or sets the  UQC List.
        /// </summary>
        /// <value>
        /// The UQC List.
        /// </value>
        public static IList<ListCodeItem> UQCList { get; set; }

        /// <summary>
        /// Gets or sets the goods or service or capital list.
        /// </summary>
        /// <value>
        /// The goods or service or capital list.
        /// </value>
        public static IEnumerable<ListCodeItem> GoodsOrServiceOrCapitalList { get; set; }

        /// <summary>
        /// Gets or sets the credit debit note type list.
        /// </summary>
        /// <value>
        /// The credit debit note type list.
        /// </value>
        public static IList<ListCodeItem> CreditDebitNoteTypeList { get; set; }

        /// <summary>
        /// Gets or sets the yes no list.
        /// </summary>
        /// <value>
        /// The yes no list.
        /// </value>
        public static IList<ListCodeItem> YesNoList { get; set; }

        /// <summary>
        /// Gets or sets the itc availibility list.
        /// </summary>
        /// <value>
        /// The itc availibility list.
        /// </value>
        public static IList<ListCodeItem> ItcAvailibilityList { get; set; }


        /// <summary>
        /// Gets or sets the reason for itc unavailibility list.
        /// </summary>
        /// <value>
        /// The reason for itc unavailibility list.
        /// </value>
        public static IList<ListCodeItem> ReasonForItcUnavailibilityList { get; set; }


        /// <summary>
        /// Gets or sets the amendment type list.
        /// </summary>
        /// <value>
        /// The amendment type list.
        /// </value>
        public static IList<ListCodeItem> AmendmentTypeList { get; set; }

        /// <summary>
        /// Gets or sets the amendment type list.
        /// </summary>
        /// <value>
        /// The ISD amendment type list.
        /// </value>
        public static IList<ListCodeItem> ISDAmendmentTypeList { get; set; }

        /// <summary>
        /// Gets or sets the cdn reason list.
        /// </summary>
        /// <value>
        /// The cdn reason list.
        /// </value>
        public static List<string> CDNReasonList { get; set; }

        /// <summary>
        /// Gets or sets the yes list.
        /// </summary>
        /// <value>
        /// The yes list.
        /// </value>
        public static IList<ListCodeItem> YesList { get; set; }

        /// <summary>
        /// Gets or sets the constitution list.
        /// </summary>
        /// <value>
        /// The constitution list.
        /// </value>
        public static List<string> ConstitutionList { get; set; }

        /// <summary>
        /// Gets or sets the type of the sign.
        /// </summary>
        /// <value>
        /// The type of the sign.
        /// </value>
        public static List<string> SignType { get; set; }

        /// <summary>
        /// Gets or sets the type of the sign.
        /// </summary>
        /// <value>
        /// The type of the sign DSC.
        /// </value>
        public static List<string> SignTypeDSC { get; set; }

        /// <summary>
        /// Gets or sets the filing mode.
        /// </summary>
        /// <value>
        /// The filing mode.
        /// </value>
        public static List<string> FilingMode { get; set; }

        /// <summary>
        /// Gets or sets the filing status.
        /// </summary>
        /// <value>
        /// The filing status.
        /// </value>
        public static List<string> FilingStatus { get; set; }

        /// <summary>
        /// Gets or sets the return file form list.
        /// </summary>
        /// <value>
        /// The return file form list.
        /// </value>
        public static List<string> ReturnFileFormList { get; set; }

        /// <summary>
        /// Gets or sets the inv type list.
        /// </summary>
        /// <value>
        /// The inv type list.
        /// </value>
        public static List<string> InvTypeList { get; set; }

        /// <summary>
        /// Gets or sets the supply type list.
        /// </summary>
        /// <value>
        /// The supply type list.
        /// </value>
        public static List<string> SupplyTypeList { get; set; }

        /// <summary>
        /// Gets or sets the export type list.
        /// </summary>
        /// <value>
        /// The export type list.
        /// </value>
        public static List<string> ExportTypeList { get; set; }

        /// <summary>
        /// Gets or sets the eCommerce type list.
        /// </summary>
        /// <value>
        /// The eCommerce type list.
        /// </value>
        public static List<string> EcommerceTypeList { get; set; }


        /// <summary>
        /// Gets or sets the RegistrationType list.
        /// </summary>
        /// <value>
        /// The registration type list.
        /// </value>
        public static List<string> RegistrationTypeList { get; set; }



        /// <summary>
        /// Gets or sets the reg Type List.
        /// </summary>
        /// <value>
        /// The reg type list.
        /// </value>
        public static IList<ListCodeItem> RegTypeList { get; set; }

        /// <summary>
        /// Gets or sets the transaction Type List.
        /// </summary>
        /// <value>
        /// The transaction type list.
        /// </value>
        public static IList<ListCodeItem> TransactionTypeList { get; set; }

        /// <summary>
        /// Gets or sets the GSTN type list.
        /// </summary>
        /// <value>
        /// The GSTN type list.
        /// </value>
        public static List<string> GSTNTypeList { get; set; }

        /// <summary>
        /// Gets or sets the master type list.
        /// </summary>
        /// <value>
        /// The master type list.
        /// </value>
        public static List<string> MasterTypeList { get; set; }

        /// <summary>
        /// Gets or sets the category list.
        /// </summary>
        /// <value>
        /// The category list.
        /// </value>
        public static List<string> CategoryList { get; set; }

        /// <summary>
        /// Gets or sets the customer status list.
        /// </summary>
        /// <value>
        /// The customer status list.
        /// </value>
        public static List<string> CustomerStatusList { get; set; }

        /// <summary>
        /// Gets or sets the supplier supply type list.
        /// </summary>
        /// <value>
        /// The supplier supply type list.
        /// </value>
        public static List<string> SupplierSupplyTypeList { get; set; }

        /// <summary>
        /// Gets or sets the tran yes no list.
        /// </summary>
        /// <value>
        /// The tran yes no list.
        /// </value>
        public static List<string> TranYesNoList { get; set; }

        /// <summary>
        /// Gets or sets the tran form type list.
        /// </summary>
        /// <value>
        /// The tran current form type list.
        /// </value>
        public static List<string> TranFormTypeList { get; set; }

        /// <summary>
        /// Gets or sets the duty type list.
        /// </summary>
        /// <value>
        /// The duty type list.
        /// </value>
        public static List<string> DutyTypeList { get; set; }

        /// <summary>
        /// Gets or sets the input type list.
        /// </summary>
        /// <value>
        /// The input type list.
        /// </value>
        public static List<string> InputTypeList { get; set; }

        /// <summary>
        /// Gets or sets the job type list.
        /// </summary>
        /// <value>
        /// The job type list.
        /// </value>
        public static List<string> JobTypeList { get; set; }

        /// <summary>
        /// Gets or sets the good type list.
        /// </summary>
        /// <value>
        /// The good type list.
        /// </value>
        public static List<string> GoodTypeList { get; set; }

        /// <summary>
        /// Gets or sets the type of the return preference.
        /// </summary>
        /// <value>
        /// The type of the return preference.
        /// </value>
        public static IList<ListCodeItem> ReturnPreferenceTypeList { get; set; }


        /// <summary>
        /// Gets or sets the type of the return preference.
        /// </summary>
        /// <value>
        /// The type of the return preference response.
        /// </value>
        public static IList<ListCodeItem> ReturnPreferenceTypeResponseList { get; set; }


        /// <summary>
        /// Gets or sets the  PreferenceQuarterList.
        /// </summary>
        /// <value>
        /// The preference quarter list.
        /// </value>
        public static List<string> PreferenceQuarterList { get; set; }
    }
}
