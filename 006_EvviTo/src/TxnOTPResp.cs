/*
 * Reports success, user existence, OTP dispatch flags and a response message.
 */
namespace EvviTo
{
    public class TxnOTPResp
    {
        public bool IsSuccess { get; set; }
        public bool IsUserExist { get; set; }
        public bool IsOTPSend { get; set; }
        public string ResponseMsg { get; set; }
    }
}
