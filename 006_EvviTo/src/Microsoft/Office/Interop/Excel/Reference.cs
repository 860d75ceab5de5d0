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

namespace SHDocVw {
    
    
    [System.Runtime.InteropServices.TypeIdentifierAttribute("eab22ac0-30c1-11cf-a7eb-0000c05bae0b", "SHDocVw.DWebBrowserEvents2_DocumentCompleteEventHandler")]
    public delegate void DWebBrowserEvents2_DocumentCompleteEventHandler([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.IDispatch)] object pDisp, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)] ref object URL);

    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Reflection.DefaultMemberAttribute("Name")]
    [System.Runtime.InteropServices.GuidAttribute("0002DF05-0000-0000-C000-000000000046")]
    [System.Runtime.InteropServices.TypeIdentifierAttribute()]
    public interface IWebBrowserApp : SHDocVw.IWebBrowser {

        [System.Runtime.InteropServices.DispIdAttribute(0)]
        string Name {
            [System.Runtime.InteropServices.DispIdAttribute(0)]
            [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }
    }
    
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Reflection.DefaultMemberAttribute("Name")]
    [System.Runtime.InteropServices.GuidAttribute("D30C1661-CDAF-11D0-8A3E-00C04FC9E26E")]
    [System.Runtime.InteropServices.TypeIdentifierAttribute()]
    public interface IWebBrowser2 : SHDocVw.IWebBrowserApp {
        
        [System.Runtime.InteropServices.DispIdAttribute(104)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void Navigate(
                        [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string URL,
                        [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OptionalAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)] ref object Flags, 
                        [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OptionalAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)] ref object TargetFrameName, 
                        [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OptionalAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)] ref object PostData, 
                        [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OptionalAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)] ref object Headers);
        
        [System.Runtime.InteropServices.DispIdAttribute(203)]
        object Document {
            [System.Runtime.InteropServices.DispIdAttribute(203)]
            [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.IDispatch)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }
        
        [System.Runtime.InteropServices.DispIdAttribute(206)]
        int Left {
            [System.Runtime.InteropServices.DispIdAttribute(206)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            [System.Runtime.InteropServices.DispIdAttribute(206)]
            [param: System.Runtime.InteropServices.InAttribute()]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            set;
        }
        
        [System.Runtime.InteropServices.DispIdAttribute(207)]
        int Top {
            [System.Runtime.InteropServices.DispIdAttribute(207)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            [System.Runtime.InteropServices.DispIdAttribute(207)]
            [param: System.Runtime.InteropServices.InAttribute()]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            set;
        }
        
        [System.Runtime.InteropServices.DispIdAttribute(208)]
        int Width {
            [System.Runtime.InteropServices.DispIdAttribute(208)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            [System.Runtime.InteropServices.DispIdAttribute(208)]
            [param: System.Runtime.InteropServices.InAttribute()]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            set;
        }
        
        [System.Runtime.InteropServices.DispIdAttribute(209)]
        int Height {
            [System.Runtime.InteropServices.DispIdAttribute(209)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            [System.Runtime.InteropServices.DispIdAttribute(209)]
            [param: System.Runtime.InteropServices.InAttribute()]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            set;
        }
        
        [System.Runtime.InteropServices.DispIdAttribute(211)]
        string LocationURL {
            [System.Runtime.InteropServices.DispIdAttribute(211)]
            [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }
        
        [System.Runtime.InteropServices.DispIdAttribute(0)]
        new string Name {
            [System.Runtime.InteropServices.DispIdAttribute(0)]
            [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }
        
        [System.Runtime.InteropServices.DispIdAttribute(402)]
        bool Visible {
            [System.Runtime.InteropServices.DispIdAttribute(402)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            [System.Runtime.InteropServices.DispIdAttribute(402)]
            [param: System.Runtime.InteropServices.InAttribute()]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            set;
        }
        
        [System.Runtime.InteropServices.DispIdAttribute(-525)]
        SHDocVw.tagREADYSTATE ReadyState {
            [System.Runtime.InteropServices.DispIdAttribute(-525)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }
        
        [System.Runtime.InteropServices.DispIdAttribute(551)]
        bool Silent {
            [System.Runtime.InteropServices.DispIdAttribute(551)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            [System.Runtime.InteropServices.DispIdAttribute(551)]
            [param: System.Runtime.InteropServices.InAttribute()]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            set;
        }
    }

    [System.Runtime.InteropServices.TypeIdentifierAttribute("eab22ac0-30c1-11cf-a7eb-0000c05bae0b", "SHDocVw.tagREADYSTATE")]
    public enum tagREADYSTATE {
        
        READYSTATE_UNINITIALIZED = 0,
        
        READYSTATE_LOADING = 1,
        
        READYSTATE_LOADED = 2,
        
        READYSTATE_INTERACTIVE = 3,
        
        READYSTATE_COMPLETE = 4,
    }
}
namespace EvviTo.GalreRenLicense {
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
