namespace EvviTo
{
    /// <summary>
    /// Request body of API/ProductRegistration/RegisterFreeProduct: the user's details, the OTP
    /// received on the mobile number and the site key of this machine.
    /// </summary>
    public class RegisterProduct
    {
        public string UserID { get; set; }
        public string Password { get; set; }
        public string ClientName { get; set; }
        public string City { get; set; }
        public string StateName { get; set; }
        public string SiteKey { get; set; }
        public string MachineName { get; set; }
        public string OTP { get; set; }
        public string MobileNo { get; set; }
        public string ProductCode { get; set; }
    }
}
