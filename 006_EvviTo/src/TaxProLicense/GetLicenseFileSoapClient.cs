namespace EvviTo.TaxProLicense {
    using System.ServiceModel;
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class GetLicenseFileSoapClient : System.ServiceModel.ClientBase<EvviTo.TaxProLicense.GetLicenseFileSoap>, EvviTo.TaxProLicense.GetLicenseFileSoap {
        
        public GetLicenseFileSoapClient() {
        }
        
        public GetLicenseFileSoapClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public GetLicenseFileSoapClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public GetLicenseFileSoapClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public GetLicenseFileSoapClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        EvviTo.TaxProLicense.GetLicenseFileResponse EvviTo.TaxProLicense.GetLicenseFileSoap.GetLicenseFile(EvviTo.TaxProLicense.GetLicenseFileRequest request) {
            return base.Channel.GetLicenseFile(request);
        }
        
        public System.Xml.Linq.XElement GetLicenseFile(string strTPCRN, string strLocation) {
            EvviTo.TaxProLicense.GetLicenseFileRequest inValue = new EvviTo.TaxProLicense.GetLicenseFileRequest();
            inValue.Body = new EvviTo.TaxProLicense.GetLicenseFileRequestBody();
            inValue.Body.strTPCRN = strTPCRN;
            inValue.Body.strLocation = strLocation;
            EvviTo.TaxProLicense.GetLicenseFileResponse retVal = ((EvviTo.TaxProLicense.GetLicenseFileSoap)(this)).GetLicenseFile(inValue);
            return retVal.Body.GetLicenseFileResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<EvviTo.TaxProLicense.GetLicenseFileResponse> EvviTo.TaxProLicense.GetLicenseFileSoap.GetLicenseFileAsync(EvviTo.TaxProLicense.GetLicenseFileRequest request) {
            return base.Channel.GetLicenseFileAsync(request);
        }
        
        public System.Threading.Tasks.Task<EvviTo.TaxProLicense.GetLicenseFileResponse> GetLicenseFileAsync(string strTPCRN, string strLocation) {
            EvviTo.TaxProLicense.GetLicenseFileRequest inValue = new EvviTo.TaxProLicense.GetLicenseFileRequest();
            inValue.Body = new EvviTo.TaxProLicense.GetLicenseFileRequestBody();
            inValue.Body.strTPCRN = strTPCRN;
            inValue.Body.strLocation = strLocation;
            return ((EvviTo.TaxProLicense.GetLicenseFileSoap)(this)).GetLicenseFileAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        EvviTo.TaxProLicense.UpdateGSTINResponse EvviTo.TaxProLicense.GetLicenseFileSoap.UpdateGSTIN(EvviTo.TaxProLicense.UpdateGSTINRequest request) {
            return base.Channel.UpdateGSTIN(request);
        }
        
        public System.Xml.Linq.XElement UpdateGSTIN(string strTPCRN, string strGSTIN) {
            EvviTo.TaxProLicense.UpdateGSTINRequest inValue = new EvviTo.TaxProLicense.UpdateGSTINRequest();
            inValue.Body = new EvviTo.TaxProLicense.UpdateGSTINRequestBody();
            inValue.Body.strTPCRN = strTPCRN;
            inValue.Body.strGSTIN = strGSTIN;
            EvviTo.TaxProLicense.UpdateGSTINResponse retVal = ((EvviTo.TaxProLicense.GetLicenseFileSoap)(this)).UpdateGSTIN(inValue);
            return retVal.Body.UpdateGSTINResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<EvviTo.TaxProLicense.UpdateGSTINResponse> EvviTo.TaxProLicense.GetLicenseFileSoap.UpdateGSTINAsync(EvviTo.TaxProLicense.UpdateGSTINRequest request) {
            return base.Channel.UpdateGSTINAsync(request);
        }
        
        public System.Threading.Tasks.Task<EvviTo.TaxProLicense.UpdateGSTINResponse> UpdateGSTINAsync(string strTPCRN, string strGSTIN) {
            EvviTo.TaxProLicense.UpdateGSTINRequest inValue = new EvviTo.TaxProLicense.UpdateGSTINRequest();
            inValue.Body = new EvviTo.TaxProLicense.UpdateGSTINRequestBody();
            inValue.Body.strTPCRN = strTPCRN;
            inValue.Body.strGSTIN = strGSTIN;
            return ((EvviTo.TaxProLicense.GetLicenseFileSoap)(this)).UpdateGSTINAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        EvviTo.TaxProLicense.ActivateProductResponse EvviTo.TaxProLicense.GetLicenseFileSoap.ActivateProduct(EvviTo.TaxProLicense.ActivateProductRequest request) {
            return base.Channel.ActivateProduct(request);
        }
        
        public System.Xml.Linq.XElement ActivateProduct(string strTPCRN, string strPassword, string strLocation, string strProductName, string strSiteKey, string strClientPCName) {
            EvviTo.TaxProLicense.ActivateProductRequest inValue = new EvviTo.TaxProLicense.ActivateProductRequest();
            inValue.Body = new EvviTo.TaxProLicense.ActivateProductRequestBody();
            inValue.Body.strTPCRN = strTPCRN;
            inValue.Body.strPassword = strPassword;
            inValue.Body.strLocation = strLocation;
            inValue.Body.strProductName = strProductName;
            inValue.Body.strSiteKey = strSiteKey;
            inValue.Body.strClientPCName = strClientPCName;
            EvviTo.TaxProLicense.ActivateProductResponse retVal = ((EvviTo.TaxProLicense.GetLicenseFileSoap)(this)).ActivateProduct(inValue);
            return retVal.Body.ActivateProductResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<EvviTo.TaxProLicense.ActivateProductResponse> EvviTo.TaxProLicense.GetLicenseFileSoap.ActivateProductAsync(EvviTo.TaxProLicense.ActivateProductRequest request) {
            return base.Channel.ActivateProductAsync(request);
        }
        
        public System.Threading.Tasks.Task<EvviTo.TaxProLicense.ActivateProductResponse> ActivateProductAsync(string strTPCRN, string strPassword, string strLocation, string strProductName, string strSiteKey, string strClientPCName) {
            EvviTo.TaxProLicense.ActivateProductRequest inValue = new EvviTo.TaxProLicense.ActivateProductRequest();
            inValue.Body = new EvviTo.TaxProLicense.ActivateProductRequestBody();
            inValue.Body.strTPCRN = strTPCRN;
            inValue.Body.strPassword = strPassword;
            inValue.Body.strLocation = strLocation;
            inValue.Body.strProductName = strProductName;
            inValue.Body.strSiteKey = strSiteKey;
            inValue.Body.strClientPCName = strClientPCName;
            return ((EvviTo.TaxProLicense.GetLicenseFileSoap)(this)).ActivateProductAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        EvviTo.TaxProLicense.GetTPCRNInfoResponse EvviTo.TaxProLicense.GetLicenseFileSoap.GetTPCRNInfo(EvviTo.TaxProLicense.GetTPCRNInfoRequest request) {
            return base.Channel.GetTPCRNInfo(request);
        }
        
        public System.Xml.Linq.XElement GetTPCRNInfo(string strTPCRN, string strPassword) {
            EvviTo.TaxProLicense.GetTPCRNInfoRequest inValue = new EvviTo.TaxProLicense.GetTPCRNInfoRequest();
            inValue.Body = new EvviTo.TaxProLicense.GetTPCRNInfoRequestBody();
            inValue.Body.strTPCRN = strTPCRN;
            inValue.Body.strPassword = strPassword;
            EvviTo.TaxProLicense.GetTPCRNInfoResponse retVal = ((EvviTo.TaxProLicense.GetLicenseFileSoap)(this)).GetTPCRNInfo(inValue);
            return retVal.Body.GetTPCRNInfoResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<EvviTo.TaxProLicense.GetTPCRNInfoResponse> EvviTo.TaxProLicense.GetLicenseFileSoap.GetTPCRNInfoAsync(EvviTo.TaxProLicense.GetTPCRNInfoRequest request) {
            return base.Channel.GetTPCRNInfoAsync(request);
        }
        
        public System.Threading.Tasks.Task<EvviTo.TaxProLicense.GetTPCRNInfoResponse> GetTPCRNInfoAsync(string strTPCRN, string strPassword) {
            EvviTo.TaxProLicense.GetTPCRNInfoRequest inValue = new EvviTo.TaxProLicense.GetTPCRNInfoRequest();
            inValue.Body = new EvviTo.TaxProLicense.GetTPCRNInfoRequestBody();
            inValue.Body.strTPCRN = strTPCRN;
            inValue.Body.strPassword = strPassword;
            return ((EvviTo.TaxProLicense.GetLicenseFileSoap)(this)).GetTPCRNInfoAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        EvviTo.TaxProLicense.UpdateProfileResponse EvviTo.TaxProLicense.GetLicenseFileSoap.UpdateProfile(EvviTo.TaxProLicense.UpdateProfileRequest request) {
            return base.Channel.UpdateProfile(request);
        }
        
        public System.Xml.Linq.XElement UpdateProfile(string strTPCRN, string strPassword, EvviTo.TaxProLicense.ProfileInfo objProfileInfo) {
            EvviTo.TaxProLicense.UpdateProfileRequest inValue = new EvviTo.TaxProLicense.UpdateProfileRequest();
            inValue.Body = new EvviTo.TaxProLicense.UpdateProfileRequestBody();
            inValue.Body.strTPCRN = strTPCRN;
            inValue.Body.strPassword = strPassword;
            inValue.Body.objProfileInfo = objProfileInfo;
            EvviTo.TaxProLicense.UpdateProfileResponse retVal = ((EvviTo.TaxProLicense.GetLicenseFileSoap)(this)).UpdateProfile(inValue);
            return retVal.Body.UpdateProfileResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<EvviTo.TaxProLicense.UpdateProfileResponse> EvviTo.TaxProLicense.GetLicenseFileSoap.UpdateProfileAsync(EvviTo.TaxProLicense.UpdateProfileRequest request) {
            return base.Channel.UpdateProfileAsync(request);
        }
        
        public System.Threading.Tasks.Task<EvviTo.TaxProLicense.UpdateProfileResponse> UpdateProfileAsync(string strTPCRN, string strPassword, EvviTo.TaxProLicense.ProfileInfo objProfileInfo) {
            EvviTo.TaxProLicense.UpdateProfileRequest inValue = new EvviTo.TaxProLicense.UpdateProfileRequest();
            inValue.Body = new EvviTo.TaxProLicense.UpdateProfileRequestBody();
            inValue.Body.strTPCRN = strTPCRN;
            inValue.Body.strPassword = strPassword;
            inValue.Body.objProfileInfo = objProfileInfo;
            return ((EvviTo.TaxProLicense.GetLicenseFileSoap)(this)).UpdateProfileAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        EvviTo.TaxProLicense.GenerateTRCRNResponse EvviTo.TaxProLicense.GetLicenseFileSoap.GenerateTRCRN(EvviTo.TaxProLicense.GenerateTRCRNRequest request) {
            return base.Channel.GenerateTRCRN(request);
        }
        
        public System.Xml.Linq.XElement GenerateTRCRN(string strPassword, string strState) {
            EvviTo.TaxProLicense.GenerateTRCRNRequest inValue = new EvviTo.TaxProLicense.GenerateTRCRNRequest();
            inValue.Body = new EvviTo.TaxProLicense.GenerateTRCRNRequestBody();
            inValue.Body.strPassword = strPassword;
            inValue.Body.strState = strState;
            EvviTo.TaxProLicense.GenerateTRCRNResponse retVal = ((EvviTo.TaxProLicense.GetLicenseFileSoap)(this)).GenerateTRCRN(inValue);
            return retVal.Body.GenerateTRCRNResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<EvviTo.TaxProLicense.GenerateTRCRNResponse> EvviTo.TaxProLicense.GetLicenseFileSoap.GenerateTRCRNAsync(EvviTo.TaxProLicense.GenerateTRCRNRequest request) {
            return base.Channel.GenerateTRCRNAsync(request);
        }
        
        public System.Threading.Tasks.Task<EvviTo.TaxProLicense.GenerateTRCRNResponse> GenerateTRCRNAsync(string strPassword, string strState) {
            EvviTo.TaxProLicense.GenerateTRCRNRequest inValue = new EvviTo.TaxProLicense.GenerateTRCRNRequest();
            inValue.Body = new EvviTo.TaxProLicense.GenerateTRCRNRequestBody();
            inValue.Body.strPassword = strPassword;
            inValue.Body.strState = strState;
            return ((EvviTo.TaxProLicense.GetLicenseFileSoap)(this)).GenerateTRCRNAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        EvviTo.TaxProLicense.RegisterFreeUserResponse EvviTo.TaxProLicense.GetLicenseFileSoap.RegisterFreeUser(EvviTo.TaxProLicense.RegisterFreeUserRequest request) {
            return base.Channel.RegisterFreeUser(request);
        }
        
        public System.Xml.Linq.XElement RegisterFreeUser(string strEmail, string strMobile, string strProductCode, string strSitekey, string strPCName) {
            EvviTo.TaxProLicense.RegisterFreeUserRequest inValue = new EvviTo.TaxProLicense.RegisterFreeUserRequest();
            inValue.Body = new EvviTo.TaxProLicense.RegisterFreeUserRequestBody();
            inValue.Body.strEmail = strEmail;
            inValue.Body.strMobile = strMobile;
            inValue.Body.strProductCode = strProductCode;
            inValue.Body.strSitekey = strSitekey;
            inValue.Body.strPCName = strPCName;
            EvviTo.TaxProLicense.RegisterFreeUserResponse retVal = ((EvviTo.TaxProLicense.GetLicenseFileSoap)(this)).RegisterFreeUser(inValue);
            return retVal.Body.RegisterFreeUserResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<EvviTo.TaxProLicense.RegisterFreeUserResponse> EvviTo.TaxProLicense.GetLicenseFileSoap.RegisterFreeUserAsync(EvviTo.TaxProLicense.RegisterFreeUserRequest request) {
            return base.Channel.RegisterFreeUserAsync(request);
        }
        
        public System.Threading.Tasks.Task<EvviTo.TaxProLicense.RegisterFreeUserResponse> RegisterFreeUserAsync(string strEmail, string strMobile, string strProductCode, string strSitekey, string strPCName) {
            EvviTo.TaxProLicense.RegisterFreeUserRequest inValue = new EvviTo.TaxProLicense.RegisterFreeUserRequest();
            inValue.Body = new EvviTo.TaxProLicense.RegisterFreeUserRequestBody();
            inValue.Body.strEmail = strEmail;
            inValue.Body.strMobile = strMobile;
            inValue.Body.strProductCode = strProductCode;
            inValue.Body.strSitekey = strSitekey;
            inValue.Body.strPCName = strPCName;
            return ((EvviTo.TaxProLicense.GetLicenseFileSoap)(this)).RegisterFreeUserAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        EvviTo.TaxProLicense.GetRegisteredUserProfileResponse EvviTo.TaxProLicense.GetLicenseFileSoap.GetRegisteredUserProfile(EvviTo.TaxProLicense.GetRegisteredUserProfileRequest request) {
            return base.Channel.GetRegisteredUserProfile(request);
        }
        
        public System.Xml.Linq.XElement GetRegisteredUserProfile(string strMobile) {
            EvviTo.TaxProLicense.GetRegisteredUserProfileRequest inValue = new EvviTo.TaxProLicense.GetRegisteredUserProfileRequest();
            inValue.Body = new EvviTo.TaxProLicense.GetRegisteredUserProfileRequestBody();
            inValue.Body.strMobile = strMobile;
            EvviTo.TaxProLicense.GetRegisteredUserProfileResponse retVal = ((EvviTo.TaxProLicense.GetLicenseFileSoap)(this)).GetRegisteredUserProfile(inValue);
            return retVal.Body.GetRegisteredUserProfileResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<EvviTo.TaxProLicense.GetRegisteredUserProfileResponse> EvviTo.TaxProLicense.GetLicenseFileSoap.GetRegisteredUserProfileAsync(EvviTo.TaxProLicense.GetRegisteredUserProfileRequest request) {
            return base.Channel.GetRegisteredUserProfileAsync(request);
        }
        
        public System.Threading.Tasks.Task<EvviTo.TaxProLicense.GetRegisteredUserProfileResponse> GetRegisteredUserProfileAsync(string strMobile) {
            EvviTo.TaxProLicense.GetRegisteredUserProfileRequest inValue = new EvviTo.TaxProLicense.GetRegisteredUserProfileRequest();
            inValue.Body = new EvviTo.TaxProLicense.GetRegisteredUserProfileRequestBody();
            inValue.Body.strMobile = strMobile;
            return ((EvviTo.TaxProLicense.GetLicenseFileSoap)(this)).GetRegisteredUserProfileAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        EvviTo.TaxProLicense.UpdateRegisteredUserProfileRequestResponse EvviTo.TaxProLicense.GetLicenseFileSoap.UpdateRegisteredUserProfileRequest(EvviTo.TaxProLicense.UpdateRegisteredUserProfileRequestRequest request) {
            return base.Channel.UpdateRegisteredUserProfileRequest(request);
        }
        
        public System.Xml.Linq.XElement UpdateRegisteredUserProfileRequest(string strMobile) {
            EvviTo.TaxProLicense.UpdateRegisteredUserProfileRequestRequest inValue = new EvviTo.TaxProLicense.UpdateRegisteredUserProfileRequestRequest();
            inValue.Body = new EvviTo.TaxProLicense.UpdateRegisteredUserProfileRequestRequestBody();
            inValue.Body.strMobile = strMobile;
            EvviTo.TaxProLicense.UpdateRegisteredUserProfileRequestResponse retVal = ((EvviTo.TaxProLicense.GetLicenseFileSoap)(this)).UpdateRegisteredUserProfileRequest(inValue);
            return retVal.Body.UpdateRegisteredUserProfileRequestResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<EvviTo.TaxProLicense.UpdateRegisteredUserProfileRequestResponse> EvviTo.TaxProLicense.GetLicenseFileSoap.UpdateRegisteredUserProfileRequestAsync(EvviTo.TaxProLicense.UpdateRegisteredUserProfileRequestRequest request) {
            return base.Channel.UpdateRegisteredUserProfileRequestAsync(request);
        }
        
        public System.Threading.Tasks.Task<EvviTo.TaxProLicense.UpdateRegisteredUserProfileRequestResponse> UpdateRegisteredUserProfileRequestAsync(string strMobile) {
            EvviTo.TaxProLicense.UpdateRegisteredUserProfileRequestRequest inValue = new EvviTo.TaxProLicense.UpdateRegisteredUserProfileRequestRequest();
            inValue.Body = new EvviTo.TaxProLicense.UpdateRegisteredUserProfileRequestRequestBody();
            inValue.Body.strMobile = strMobile;
            return ((EvviTo.TaxProLicense.GetLicenseFileSoap)(this)).UpdateRegisteredUserProfileRequestAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        EvviTo.TaxProLicense.UpdateRegisteredUserProfileResponse EvviTo.TaxProLicense.GetLicenseFileSoap.UpdateRegisteredUserProfile(EvviTo.TaxProLicense.UpdateRegisteredUserProfileRequest request) {
            return base.Channel.UpdateRegisteredUserProfile(request);
        }
        
        public System.Xml.Linq.XElement UpdateRegisteredUserProfile(string strMobile, string strOTP, EvviTo.TaxProLicense.FreeLicenseRegisteredUser objUserProfile) {
            EvviTo.TaxProLicense.UpdateRegisteredUserProfileRequest inValue = new EvviTo.TaxProLicense.UpdateRegisteredUserProfileRequest();
            inValue.Body = new EvviTo.TaxProLicense.UpdateRegisteredUserProfileRequestBody();
            inValue.Body.strMobile = strMobile;
            inValue.Body.strOTP = strOTP;
            inValue.Body.objUserProfile = objUserProfile;
            EvviTo.TaxProLicense.UpdateRegisteredUserProfileResponse retVal = ((EvviTo.TaxProLicense.GetLicenseFileSoap)(this)).UpdateRegisteredUserProfile(inValue);
            return retVal.Body.UpdateRegisteredUserProfileResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<EvviTo.TaxProLicense.UpdateRegisteredUserProfileResponse> EvviTo.TaxProLicense.GetLicenseFileSoap.UpdateRegisteredUserProfileAsync(EvviTo.TaxProLicense.UpdateRegisteredUserProfileRequest request) {
            return base.Channel.UpdateRegisteredUserProfileAsync(request);
        }
        
        public System.Threading.Tasks.Task<EvviTo.TaxProLicense.UpdateRegisteredUserProfileResponse> UpdateRegisteredUserProfileAsync(string strMobile, string strOTP, EvviTo.TaxProLicense.FreeLicenseRegisteredUser objUserProfile) {
            EvviTo.TaxProLicense.UpdateRegisteredUserProfileRequest inValue = new EvviTo.TaxProLicense.UpdateRegisteredUserProfileRequest();
            inValue.Body = new EvviTo.TaxProLicense.UpdateRegisteredUserProfileRequestBody();
            inValue.Body.strMobile = strMobile;
            inValue.Body.strOTP = strOTP;
            inValue.Body.objUserProfile = objUserProfile;
            return ((EvviTo.TaxProLicense.GetLicenseFileSoap)(this)).UpdateRegisteredUserProfileAsync(inValue);
        }
    }
}
