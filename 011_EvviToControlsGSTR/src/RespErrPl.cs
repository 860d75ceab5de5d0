namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// Error reply of the forwarded-OTP lookup (GspAPI.GetEmailFwdOTPAsync): any reply that is
    /// not a 6-character OTP is read as this, with error.error_cd and error.message.
    /// </summary>
    public class RespErrPl
    {
        public Error error { get; set; }

        public class Error
        {
            public string error_cd { get; set; }
            public string message { get; set; }
        }
    }
}
