namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// Error reply of the forwarded-OTP service: a reply that is not an OTP carries an error code
    /// and message under "error".
    /// </summary>
    public class RespErrPl
    {
        public ErrorDetail error { get; set; }

        public class ErrorDetail
        {
            public string error_cd { get; set; }
            public string message { get; set; }
        }
    }
}
