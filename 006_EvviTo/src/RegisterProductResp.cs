namespace EvviTo
{
    /// <summary>
    /// Reply to RegisterFreeProduct.
    /// </summary>
    public class RegisterProductResp
    {
        public bool IsSuccess { get; set; }
        public string ResponseMsg { get; set; }
    }
}
