namespace Microsoft.Office.Interop.Excel {
    using System.Runtime.InteropServices;
    
    
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.GuidAttribute("000208DB-0000-0000-C000-000000000046")]
    [System.Reflection.DefaultMemberAttribute("_Default")]
    [System.Runtime.InteropServices.TypeIdentifierAttribute()]
    public interface Workbooks : System.Collections.IEnumerable {
        
        [System.Runtime.InteropServices.DispIdAttribute(181)]
        [System.Runtime.InteropServices.LCIDConversionAttribute(1)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        Workbook Add([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OptionalAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)] object Template);

        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
        [System.Runtime.InteropServices.DispIdAttribute(1923)]
        [System.Runtime.InteropServices.LCIDConversionAttribute(15)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        Workbook Open(
                    [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string Filename, 
                    [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OptionalAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)] object UpdateLinks, 
                    [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OptionalAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)] object ReadOnly, 
                    [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OptionalAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)] object Format, 
                    [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OptionalAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)] object Password, 
                    [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OptionalAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)] object WriteResPassword, 
                    [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OptionalAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)] object IgnoreReadOnlyRecommended, 
                    [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OptionalAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)] object Origin, 
                    [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OptionalAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)] object Delimiter, 
                    [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OptionalAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)] object Editable, 
                    [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OptionalAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)] object Notify, 
                    [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OptionalAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)] object Converter, 
                    [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OptionalAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)] object AddToMru, 
                    [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OptionalAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)] object Local, 
                    [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OptionalAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)] object CorruptLoad);
    }
    
    [System.Runtime.InteropServices.TypeIdentifierAttribute("00020813-0000-0000-c000-000000000046", "Microsoft.Office.Interop.Excel.XlSaveAsAccessMode")]
    public enum XlSaveAsAccessMode {
        
        xlExclusive = 3,
        
        xlNoChange = 1,
        
        xlShared = 2,
    }
    
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.GuidAttribute("000208DA-0000-0000-C000-000000000046")]
    [System.Runtime.InteropServices.TypeIdentifierAttribute()]
    public interface _Workbook {
        
        [System.Runtime.InteropServices.DispIdAttribute(304)]
        [System.Runtime.InteropServices.LCIDConversionAttribute(0)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void Activate();
        
        [System.Runtime.InteropServices.DispIdAttribute(277)]
        [System.Runtime.InteropServices.LCIDConversionAttribute(3)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void Close(
                        [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OptionalAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)] object SaveChanges, 
                        [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OptionalAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)] object Filename, 
                        [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OptionalAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)] object RouteWorkbook);
        
        [System.Runtime.InteropServices.DispIdAttribute(494)]
        Sheets Worksheets {
            [System.Runtime.InteropServices.DispIdAttribute(494)]
            [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }
        
        [System.Runtime.InteropServices.DispIdAttribute(1925)]
        [System.Runtime.InteropServices.LCIDConversionAttribute(12)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void SaveAs(
                        [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OptionalAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)] object Filename, 
                        [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OptionalAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)] object FileFormat, 
                        [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OptionalAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)] object Password, 
                        [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OptionalAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)] object WriteResPassword, 
                        [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OptionalAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)] object ReadOnlyRecommended, 
                        [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OptionalAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)] object CreateBackup, 
                        [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OptionalAttribute()] [System.Runtime.InteropServices.DefaultParameterValueAttribute(Microsoft.Office.Interop.Excel.XlSaveAsAccessMode.xlNoChange)] Microsoft.Office.Interop.Excel.XlSaveAsAccessMode AccessMode, 
                        [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OptionalAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)] object ConflictResolution, 
                        [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OptionalAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)] object AddToMru, 
                        [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OptionalAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)] object TextCodepage, 
                        [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OptionalAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)] object TextVisualLayout, 
                        [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OptionalAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)] object Local);
    }
}

namespace EvviTo.TaxProLicense {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://www.licensing.example/", ConfigurationName="GalreRenLicense.GetLicenseFileSoap")]
    public interface GetLicenseFileSoap {

        [System.ServiceModel.OperationContractAttribute(Action="http://www.licensing.example/GetLicenseFile", ReplyAction="*")]
        GetLicenseFileResponse GetLicenseFile(GetLicenseFileRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.licensing.example/GetLicenseFile", ReplyAction="*")]
        System.Threading.Tasks.Task<GetLicenseFileResponse> GetLicenseFileAsync(GetLicenseFileRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.licensing.example/UpdateGSTIN", ReplyAction="*")]
        UpdateGSTINResponse UpdateGSTIN(UpdateGSTINRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.licensing.example/UpdateGSTIN", ReplyAction="*")]
        System.Threading.Tasks.Task<UpdateGSTINResponse> UpdateGSTINAsync(UpdateGSTINRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.licensing.example/ActivateProduct", ReplyAction="*")]
        ActivateProductResponse ActivateProduct(ActivateProductRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.licensing.example/ActivateProduct", ReplyAction="*")]
        System.Threading.Tasks.Task<ActivateProductResponse> ActivateProductAsync(ActivateProductRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.licensing.example/GetTPCRNInfo", ReplyAction="*")]
        GetTPCRNInfoResponse GetTPCRNInfo(GetTPCRNInfoRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.licensing.example/GetTPCRNInfo", ReplyAction="*")]
        System.Threading.Tasks.Task<GetTPCRNInfoResponse> GetTPCRNInfoAsync(GetTPCRNInfoRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.licensing.example/UpdateProfile", ReplyAction="*")]
        UpdateProfileResponse UpdateProfile(UpdateProfileRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.licensing.example/UpdateProfile", ReplyAction="*")]
        System.Threading.Tasks.Task<UpdateProfileResponse> UpdateProfileAsync(UpdateProfileRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.licensing.example/GenerateTRCRN", ReplyAction="*")]
        GenerateTRCRNResponse GenerateTRCRN(GenerateTRCRNRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.licensing.example/GenerateTRCRN", ReplyAction="*")]
        System.Threading.Tasks.Task<GenerateTRCRNResponse> GenerateTRCRNAsync(GenerateTRCRNRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.licensing.example/RegisterFreeUser", ReplyAction="*")]
        RegisterFreeUserResponse RegisterFreeUser(RegisterFreeUserRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.licensing.example/RegisterFreeUser", ReplyAction="*")]
        System.Threading.Tasks.Task<RegisterFreeUserResponse> RegisterFreeUserAsync(RegisterFreeUserRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.licensing.example/GetRegisteredUserProfile", ReplyAction="*")]
        GetRegisteredUserProfileResponse GetRegisteredUserProfile(GetRegisteredUserProfileRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.licensing.example/GetRegisteredUserProfile", ReplyAction="*")]
        System.Threading.Tasks.Task<GetRegisteredUserProfileResponse> GetRegisteredUserProfileAsync(GetRegisteredUserProfileRequest request);

        [System.ServiceModel.OperationContractAttribute(Action="http://www.licensing.example/UpdateRegisteredUserProfileRequest", ReplyAction="*")]
        UpdateRegisteredUserProfileRequestResponse UpdateRegisteredUserProfileRequest(UpdateRegisteredUserProfileRequestRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.licensing.example/UpdateRegisteredUserProfileRequest", ReplyAction="*")]
        System.Threading.Tasks.Task<UpdateRegisteredUserProfileRequestResponse> UpdateRegisteredUserProfileRequestAsync(UpdateRegisteredUserProfileRequestRequest request);

        [System.ServiceModel.OperationContractAttribute(Action="http://www.licensing.example/UpdateRegisteredUserProfile", ReplyAction="*")]
        UpdateRegisteredUserProfileResponse UpdateRegisteredUserProfile(UpdateRegisteredUserProfileRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.licensing.example/UpdateRegisteredUserProfile", ReplyAction="*")]
        System.Threading.Tasks.Task<UpdateRegisteredUserProfileResponse> UpdateRegisteredUserProfileAsync(UpdateRegisteredUserProfileRequest request);
    }
}
