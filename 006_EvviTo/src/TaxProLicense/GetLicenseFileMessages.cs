// Message contracts of the licence SOAP service (GetLicenseFileSoap), written from the client beside them:
// each operation sends its parameters in <Operation>RequestBody and answers <Operation>Result as XML.
namespace EvviTo.TaxProLicense {
    using System.Runtime.Serialization;
    using System.ServiceModel;

    [MessageContract(IsWrapped=false)]
    public partial class GetLicenseFileRequest {

        /// <summary>
        /// The contract is unwrapped, so this member is the whole SOAP body. It is written as a
        /// GetLicenseFile element in the service namespace, and the fields of
        /// GetLicenseFileRequestBody become its child elements.
        /// </summary>
        [MessageBodyMember(Name="GetLicenseFile", Namespace="http://www.licensing.example/", Order=0)]
        public GetLicenseFileRequestBody Body;

        /// <summary>
        /// Leaves Body null. A caller who uses this constructor has to assign Body afterwards,
        /// because nothing else here fills it.
        /// </summary>
        public GetLicenseFileRequest() {
        }

        /// <summary>
        /// Keeps the reference it is given. Assigning a reference type makes no copy, so later
        /// changes to that body object show up in this request, and a null argument stays null.
        /// </summary>
        public GetLicenseFileRequest(GetLicenseFileRequestBody Body) {
            this.Body = Body;
        }
    }

    [DataContract(Namespace="http://www.licensing.example/")]
    public partial class GetLicenseFileRequestBody {

        /// <summary>
        /// EmitDefaultValue=false leaves a null string out of the XML entirely instead of writing a
        /// nil element. The service then receives no strTPCRN element at all, which is not the same
        /// as receiving an empty one.
        /// </summary>
        [DataMember(EmitDefaultValue=false, Order=0)]
        public string strTPCRN;

        /// <summary>
        /// The serializer writes members in ascending Order, so strTPCRN (0) comes before
        /// strLocation (1). Renumbering these changes the element sequence on the wire, and that
        /// sequence has to keep matching the service's schema.
        /// </summary>
        [DataMember(EmitDefaultValue=false, Order=1)]
        public string strLocation;

        public GetLicenseFileRequestBody() {
        }
    }

    [MessageContract(IsWrapped=false)]
    public partial class GetLicenseFileResponse {

        /// <summary>
        /// Incoming replies are bound by element name and namespace. A reply element named
        /// GetLicenseFileResponse in the service namespace fills Body, and a reply whose name or
        /// namespace differs from these values is not bound to this member.
        /// </summary>
        [MessageBodyMember(Name="GetLicenseFileResponse", Namespace="http://www.licensing.example/", Order=0)]
        public GetLicenseFileResponseBody Body;

        public GetLicenseFileResponse() {
        }

        /// <summary>
        /// Builds a response around an existing body. As with the request types, the reference is
        /// stored as is.
        /// </summary>
        public GetLicenseFileResponse(GetLicenseFileResponseBody Body) {
            this.Body = Body;
        }
    }

    [DataContract(Namespace="http://www.licensing.example/")]
    public partial class GetLicenseFileResponseBody {

        /// <summary>
        /// The result is kept as raw XML in an XElement, not as typed fields, so callers read its
        /// child elements themselves. If the reply has no such element, this stays null, and
        /// readers need to check for that before navigating it.
        /// </summary>
        [DataMember(EmitDefaultValue=false, Order=0)]
        public System.Xml.Linq.XElement GetLicenseFileResult;

        public GetLicenseFileResponseBody() {
        }
    }

    [MessageContract(IsWrapped=false)]
    public partial class UpdateGSTINRequest {

        /// <summary>
        /// UpdateGSTIN uses the same unwrapped layout as GetLicenseFile. The body element is named
        /// after the operation, and its children are the fields of UpdateGSTINRequestBody.
        /// </summary>
        [MessageBodyMember(Name="UpdateGSTIN", Namespace="http://www.licensing.example/", Order=0)]
        public UpdateGSTINRequestBody Body;

        public UpdateGSTINRequest() {
        }

        public UpdateGSTINRequest(UpdateGSTINRequestBody Body) {
            this.Body = Body;
        }
    }

    [DataContract(Namespace="http://www.licensing.example/")]
    public partial class UpdateGSTINRequestBody {

        /// <summary>
        /// strTPCRN is first here, as in every operation that sends it.
        /// </summary>
        [DataMember(EmitDefaultValue=false, Order=0)]
        public string strTPCRN;

        /// <summary>
        /// strGSTIN is the second and last child element. Because EmitDefaultValue=false, a null
        /// value means the element is simply missing from the request.
        /// </summary>
        [DataMember(EmitDefaultValue=false, Order=1)]
        public string strGSTIN;

        public UpdateGSTINRequestBody() {
        }
    }

    [MessageContract(IsWrapped=false)]
    public partial class UpdateGSTINResponse {

        /// <summary>
        /// The reply element is named UpdateGSTINResponse, which is the operation name with
        /// Response appended. The same pattern holds for every reply in this namespace.
        /// </summary>
        [MessageBodyMember(Name="UpdateGSTINResponse", Namespace="http://www.licensing.example/", Order=0)]
        public UpdateGSTINResponseBody Body;

        public UpdateGSTINResponse() {
        }

        public UpdateGSTINResponse(UpdateGSTINResponseBody Body) {
            this.Body = Body;
        }
    }

    [DataContract(Namespace="http://www.licensing.example/")]
    public partial class UpdateGSTINResponseBody {

        /// <summary>
        /// UpdateGSTINResult is XML for the caller to interpret. It is null when the reply carries
        /// no result element.
        /// </summary>
        [DataMember(EmitDefaultValue=false, Order=0)]
        public System.Xml.Linq.XElement UpdateGSTINResult;

        public UpdateGSTINResponseBody() {
        }
    }

    [MessageContract(IsWrapped=false)]
    public partial class ActivateProductRequest {

        /// <summary>
        /// ActivateProduct sends six parameters, more than any other operation here, all as strings
        /// in one body element.
        /// </summary>
        [MessageBodyMember(Name="ActivateProduct", Namespace="http://www.licensing.example/", Order=0)]
        public ActivateProductRequestBody Body;

        public ActivateProductRequest() {
        }

        public ActivateProductRequest(ActivateProductRequestBody Body) {
            this.Body = Body;
        }
    }

    [DataContract(Namespace="http://www.licensing.example/")]
    public partial class ActivateProductRequestBody {

        [DataMember(EmitDefaultValue=false, Order=0)]
        public string strTPCRN;

        /// <summary>
        /// strPassword is an ordinary string member. It is written into the body as element text,
        /// in the same way as the other fields.
        /// </summary>
        [DataMember(EmitDefaultValue=false, Order=1)]
        public string strPassword;

        [DataMember(EmitDefaultValue=false, Order=2)]
        public string strLocation;

        /// <summary>
        /// strProductName sits at Order 3, between strLocation and strSiteKey. Inserting a new
        /// member means renumbering the ones after it so that the order stays unique and ascending.
        /// </summary>
        [DataMember(EmitDefaultValue=false, Order=3)]
        public string strProductName;

        /// <summary>
        /// The element name comes from the field name, so it is strSiteKey with a capital K.
        /// Compare strSitekey in RegisterFreeUserRequestBody: XML names are case-sensitive, so
        /// these are two different elements.
        /// </summary>
        [DataMember(EmitDefaultValue=false, Order=4)]
        public string strSiteKey;

        /// <summary>
        /// Order=5 makes strClientPCName the final child element of ActivateProduct.
        /// </summary>
        [DataMember(EmitDefaultValue=false, Order=5)]
        public string strClientPCName;

        public ActivateProductRequestBody() {
        }
    }

    [MessageContract(IsWrapped=false)]
    public partial class ActivateProductResponse {

        [MessageBodyMember(Name="ActivateProductResponse", Namespace="http://www.licensing.example/", Order=0)]
        public ActivateProductResponseBody Body;

        public ActivateProductResponse() {
        }

        public ActivateProductResponse(ActivateProductResponseBody Body) {
            this.Body = Body;
        }
    }

    [DataContract(Namespace="http://www.licensing.example/")]
    public partial class ActivateProductResponseBody {

        /// <summary>
        /// The outcome of activation arrives as an XElement, with no typed fields. A missing result
        /// element leaves this null.
        /// </summary>
        [DataMember(EmitDefaultValue=false, Order=0)]
        public System.Xml.Linq.XElement ActivateProductResult;

        public ActivateProductResponseBody() {
        }
    }

    [MessageContract(IsWrapped=false)]
    public partial class GetTPCRNInfoRequest {

        /// <summary>
        /// GetTPCRNInfo opens with the same two parameters as ActivateProduct, strTPCRN and then
        /// strPassword, in the same order.
        /// </summary>
        [MessageBodyMember(Name="GetTPCRNInfo", Namespace="http://www.licensing.example/", Order=0)]
        public GetTPCRNInfoRequestBody Body;

        public GetTPCRNInfoRequest() {
        }

        public GetTPCRNInfoRequest(GetTPCRNInfoRequestBody Body) {
            this.Body = Body;
        }
    }

    [DataContract(Namespace="http://www.licensing.example/")]
    public partial class GetTPCRNInfoRequestBody {

        [DataMember(EmitDefaultValue=false, Order=0)]
        public string strTPCRN;

        /// <summary>
        /// A null strPassword is dropped from the message by EmitDefaultValue=false, so the request
        /// then carries only strTPCRN.
        /// </summary>
        [DataMember(EmitDefaultValue=false, Order=1)]
        public string strPassword;

        public GetTPCRNInfoRequestBody() {
        }
    }

    [MessageContract(IsWrapped=false)]
    public partial class GetTPCRNInfoResponse {

        [MessageBodyMember(Name="GetTPCRNInfoResponse", Namespace="http://www.licensing.example/", Order=0)]
        public GetTPCRNInfoResponseBody Body;

        public GetTPCRNInfoResponse() {
        }

        public GetTPCRNInfoResponse(GetTPCRNInfoResponseBody Body) {
            this.Body = Body;
        }
    }

    [DataContract(Namespace="http://www.licensing.example/")]
    public partial class GetTPCRNInfoResponseBody {

        /// <summary>
        /// The information comes back as an XElement for the caller to read. It is null when the
        /// reply has no GetTPCRNInfoResult element.
        /// </summary>
        [DataMember(EmitDefaultValue=false, Order=0)]
        public System.Xml.Linq.XElement GetTPCRNInfoResult;

        public GetTPCRNInfoResponseBody() {
        }
    }

    [MessageContract(IsWrapped=false)]
    public partial class UpdateProfileRequest {

        /// <summary>
        /// UpdateProfile is the only TPCRN operation whose body carries a nested data contract as
        /// well as strings.
        /// </summary>
        [MessageBodyMember(Name="UpdateProfile", Namespace="http://www.licensing.example/", Order=0)]
        public UpdateProfileRequestBody Body;

        public UpdateProfileRequest() {
        }

        public UpdateProfileRequest(UpdateProfileRequestBody Body) {
            this.Body = Body;
        }
    }

    [DataContract(Namespace="http://www.licensing.example/")]
    public partial class UpdateProfileRequestBody {

        [DataMember(EmitDefaultValue=false, Order=0)]
        public string strTPCRN;

        [DataMember(EmitDefaultValue=false, Order=1)]
        public string strPassword;

        /// <summary>
        /// objProfileInfo is serialized as a child element using ProfileInfo's own data contract in
        /// the service namespace. When it is null, EmitDefaultValue=false leaves the element out.
        /// </summary>
        [DataMember(EmitDefaultValue=false, Order=2)]
        public EvviTo.TaxProLicense.ProfileInfo objProfileInfo;

        public UpdateProfileRequestBody() {
        }
    }

    [MessageContract(IsWrapped=false)]
    public partial class UpdateProfileResponse {

        [MessageBodyMember(Name="UpdateProfileResponse", Namespace="http://www.licensing.example/", Order=0)]
        public UpdateProfileResponseBody Body;

        public UpdateProfileResponse() {
        }

        public UpdateProfileResponse(UpdateProfileResponseBody Body) {
            this.Body = Body;
        }
    }

    [DataContract(Namespace="http://www.licensing.example/")]
    public partial class UpdateProfileResponseBody {

        /// <summary>
        /// The outcome of the profile update comes back as raw XML, or null when the reply has no
        /// result element.
        /// </summary>
        [DataMember(EmitDefaultValue=false, Order=0)]
        public System.Xml.Linq.XElement UpdateProfileResult;

        public UpdateProfileResponseBody() {
        }
    }

    [MessageContract(IsWrapped=false)]
    public partial class GenerateTRCRNRequest {

        /// <summary>
        /// GenerateTRCRN is the only operation here that sends a password without a strTPCRN. Its
        /// body starts directly with strPassword.
        /// </summary>
        [MessageBodyMember(Name="GenerateTRCRN", Namespace="http://www.licensing.example/", Order=0)]
        public GenerateTRCRNRequestBody Body;

        public GenerateTRCRNRequest() {
        }

        public GenerateTRCRNRequest(GenerateTRCRNRequestBody Body) {
            this.Body = Body;
        }
    }

    [DataContract(Namespace="http://www.licensing.example/")]
    public partial class GenerateTRCRNRequestBody {

        [DataMember(EmitDefaultValue=false, Order=0)]
        public string strPassword;

        /// <summary>
        /// strState is the second and last element. Like every string here, it is omitted when
        /// null.
        /// </summary>
        [DataMember(EmitDefaultValue=false, Order=1)]
        public string strState;

        public GenerateTRCRNRequestBody() {
        }
    }

    [MessageContract(IsWrapped=false)]
    public partial class GenerateTRCRNResponse {

        [MessageBodyMember(Name="GenerateTRCRNResponse", Namespace="http://www.licensing.example/", Order=0)]
        public GenerateTRCRNResponseBody Body;

        public GenerateTRCRNResponse() {
        }

        public GenerateTRCRNResponse(GenerateTRCRNResponseBody Body) {
            this.Body = Body;
        }
    }

    [DataContract(Namespace="http://www.licensing.example/")]
    public partial class GenerateTRCRNResponseBody {

        /// <summary>
        /// The reply is an XElement for the caller to interpret. It is null when the result element
        /// is absent.
        /// </summary>
        [DataMember(EmitDefaultValue=false, Order=0)]
        public System.Xml.Linq.XElement GenerateTRCRNResult;

        public GenerateTRCRNResponseBody() {
        }
    }

    [MessageContract(IsWrapped=false)]
    public partial class RegisterFreeUserRequest {

        /// <summary>
        /// RegisterFreeUser identifies the user by email and mobile instead of strTPCRN. Its five
        /// string parameters are sent in the order given by their Order values.
        /// </summary>
        [MessageBodyMember(Name="RegisterFreeUser", Namespace="http://www.licensing.example/", Order=0)]
        public RegisterFreeUserRequestBody Body;

        public RegisterFreeUserRequest() {
        }

        public RegisterFreeUserRequest(RegisterFreeUserRequestBody Body) {
            this.Body = Body;
        }
    }

    [DataContract(Namespace="http://www.licensing.example/")]
    public partial class RegisterFreeUserRequestBody {

        [DataMember(EmitDefaultValue=false, Order=0)]
        public string strEmail;

        [DataMember(EmitDefaultValue=false, Order=1)]
        public string strMobile;

        [DataMember(EmitDefaultValue=false, Order=2)]
        public string strProductCode;

        /// <summary>
        /// The element name comes from the field, so it is strSitekey with a lowercase k. This
        /// differs from ActivateProduct's strSiteKey, and changing either spelling changes what the
        /// service receives.
        /// </summary>
        [DataMember(EmitDefaultValue=false, Order=3)]
        public string strSitekey;

        /// <summary>
        /// This element is named strPCName, while ActivateProduct sends its machine name as
        /// strClientPCName. The two operations use different element names for it.
        /// </summary>
        [DataMember(EmitDefaultValue=false, Order=4)]
        public string strPCName;

        public RegisterFreeUserRequestBody() {
        }
    }

    [MessageContract(IsWrapped=false)]
    public partial class RegisterFreeUserResponse {

        [MessageBodyMember(Name="RegisterFreeUserResponse", Namespace="http://www.licensing.example/", Order=0)]
        public RegisterFreeUserResponseBody Body;

        public RegisterFreeUserResponse() {
        }

        public RegisterFreeUserResponse(RegisterFreeUserResponseBody Body) {
            this.Body = Body;
        }
    }

    [DataContract(Namespace="http://www.licensing.example/")]
    public partial class RegisterFreeUserResponseBody {

        /// <summary>
        /// The registration outcome is returned as XML and is null when absent.
        /// </summary>
        [DataMember(EmitDefaultValue=false, Order=0)]
        public System.Xml.Linq.XElement RegisterFreeUserResult;

        public RegisterFreeUserResponseBody() {
        }
    }

    [MessageContract(IsWrapped=false)]
    public partial class GetRegisteredUserProfileRequest {

        /// <summary>
        /// GetRegisteredUserProfile is keyed only by the mobile number. Its body has a single child
        /// element.
        /// </summary>
        [MessageBodyMember(Name="GetRegisteredUserProfile", Namespace="http://www.licensing.example/", Order=0)]
        public GetRegisteredUserProfileRequestBody Body;

        public GetRegisteredUserProfileRequest() {
        }

        public GetRegisteredUserProfileRequest(GetRegisteredUserProfileRequestBody Body) {
            this.Body = Body;
        }
    }

    [DataContract(Namespace="http://www.licensing.example/")]
    public partial class GetRegisteredUserProfileRequestBody {

        /// <summary>
        /// strMobile is the only parameter. Because of EmitDefaultValue=false, a null value
        /// produces an empty GetRegisteredUserProfile element.
        /// </summary>
        [DataMember(EmitDefaultValue=false, Order=0)]
        public string strMobile;

        public GetRegisteredUserProfileRequestBody() {
        }
    }

    [MessageContract(IsWrapped=false)]
    public partial class GetRegisteredUserProfileResponse {

        [MessageBodyMember(Name="GetRegisteredUserProfileResponse", Namespace="http://www.licensing.example/", Order=0)]
        public GetRegisteredUserProfileResponseBody Body;

        public GetRegisteredUserProfileResponse() {
        }

        public GetRegisteredUserProfileResponse(GetRegisteredUserProfileResponseBody Body) {
            this.Body = Body;
        }
    }

    [DataContract(Namespace="http://www.licensing.example/")]
    public partial class GetRegisteredUserProfileResponseBody {

        /// <summary>
        /// The profile comes back as raw XML rather than as a FreeLicenseRegisteredUser, so callers
        /// read its fields from the XElement themselves.
        /// </summary>
        [DataMember(EmitDefaultValue=false, Order=0)]
        public System.Xml.Linq.XElement GetRegisteredUserProfileResult;

        public GetRegisteredUserProfileResponseBody() {
        }
    }

    [MessageContract(IsWrapped=false)]
    public partial class UpdateRegisteredUserProfileRequestRequest {

        /// <summary>
        /// The operation name here already ends in Request, so its request type is named
        /// UpdateRegisteredUserProfileRequestRequest. Do not confuse it with
        /// UpdateRegisteredUserProfileRequest, which carries the UpdateRegisteredUserProfile
        /// operation.
        /// </summary>
        [MessageBodyMember(Name="UpdateRegisteredUserProfileRequest", Namespace="http://www.licensing.example/", Order=0)]
        public UpdateRegisteredUserProfileRequestRequestBody Body;

        public UpdateRegisteredUserProfileRequestRequest() {
        }

        public UpdateRegisteredUserProfileRequestRequest(UpdateRegisteredUserProfileRequestRequestBody Body) {
            this.Body = Body;
        }
    }

    [DataContract(Namespace="http://www.licensing.example/")]
    public partial class UpdateRegisteredUserProfileRequestRequestBody {

        /// <summary>
        /// This operation sends only strMobile, with no OTP and no profile object.
        /// </summary>
        [DataMember(EmitDefaultValue=false, Order=0)]
        public string strMobile;

        public UpdateRegisteredUserProfileRequestRequestBody() {
        }
    }

    [MessageContract(IsWrapped=false)]
    public partial class UpdateRegisteredUserProfileRequestResponse {

        /// <summary>
        /// The reply element name follows the usual pattern of operation name plus Response, which
        /// gives UpdateRegisteredUserProfileRequestResponse.
        /// </summary>
        [MessageBodyMember(Name="UpdateRegisteredUserProfileRequestResponse", Namespace="http://www.licensing.example/", Order=0)]
        public UpdateRegisteredUserProfileRequestResponseBody Body;

        public UpdateRegisteredUserProfileRequestResponse() {
        }

        public UpdateRegisteredUserProfileRequestResponse(UpdateRegisteredUserProfileRequestResponseBody Body) {
            this.Body = Body;
        }
    }

    [DataContract(Namespace="http://www.licensing.example/")]
    public partial class UpdateRegisteredUserProfileRequestResponseBody {

        /// <summary>
        /// The result is an XElement for the caller to interpret, and null when the reply has none.
        /// </summary>
        [DataMember(EmitDefaultValue=false, Order=0)]
        public System.Xml.Linq.XElement UpdateRegisteredUserProfileRequestResult;

        public UpdateRegisteredUserProfileRequestResponseBody() {
        }
    }

    [MessageContract(IsWrapped=false)]
    public partial class UpdateRegisteredUserProfileRequest {

        /// <summary>
        /// This type carries the UpdateRegisteredUserProfile operation, whose element name has no
        /// Request suffix. Despite its name, it is not the request type for
        /// UpdateRegisteredUserProfileRequest.
        /// </summary>
        [MessageBodyMember(Name="UpdateRegisteredUserProfile", Namespace="http://www.licensing.example/", Order=0)]
        public UpdateRegisteredUserProfileRequestBody Body;

        public UpdateRegisteredUserProfileRequest() {
        }

        public UpdateRegisteredUserProfileRequest(UpdateRegisteredUserProfileRequestBody Body) {
            this.Body = Body;
        }
    }

    [DataContract(Namespace="http://www.licensing.example/")]
    public partial class UpdateRegisteredUserProfileRequestBody {

        [DataMember(EmitDefaultValue=false, Order=0)]
        public string strMobile;

        /// <summary>
        /// strOTP goes second, between strMobile and objUserProfile. Like the other strings, it is
        /// left out when null.
        /// </summary>
        [DataMember(EmitDefaultValue=false, Order=1)]
        public string strOTP;

        /// <summary>
        /// objUserProfile is written as a nested element using FreeLicenseRegisteredUser's data
        /// contract. It is left out when null.
        /// </summary>
        [DataMember(EmitDefaultValue=false, Order=2)]
        public EvviTo.TaxProLicense.FreeLicenseRegisteredUser objUserProfile;

        public UpdateRegisteredUserProfileRequestBody() {
        }
    }

    [MessageContract(IsWrapped=false)]
    public partial class UpdateRegisteredUserProfileResponse {

        [MessageBodyMember(Name="UpdateRegisteredUserProfileResponse", Namespace="http://www.licensing.example/", Order=0)]
        public UpdateRegisteredUserProfileResponseBody Body;

        public UpdateRegisteredUserProfileResponse() {
        }

        public UpdateRegisteredUserProfileResponse(UpdateRegisteredUserProfileResponseBody Body) {
            this.Body = Body;
        }
    }

    [DataContract(Namespace="http://www.licensing.example/")]
    public partial class UpdateRegisteredUserProfileResponseBody {

        /// <summary>
        /// The update outcome arrives as raw XML, or null when the reply has no
        /// UpdateRegisteredUserProfileResult element.
        /// </summary>
        [DataMember(EmitDefaultValue=false, Order=0)]
        public System.Xml.Linq.XElement UpdateRegisteredUserProfileResult;

        public UpdateRegisteredUserProfileResponseBody() {
        }
    }

    /// <summary>Profile sent with UpdateProfile; no caller fills it yet.</summary>
    [DataContract(Namespace="http://www.licensing.example/")]
    public partial class ProfileInfo {
    }

    /// <summary>User profile sent with UpdateRegisteredUserProfile; no caller fills it yet.</summary>
    [DataContract(Namespace="http://www.licensing.example/")]
    public partial class FreeLicenseRegisteredUser {
    }
}
