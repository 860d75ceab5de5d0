namespace EvviTo.Core
{
    /// <summary>
    /// Fixed codes the GST portal uses in GSTR-3B payment rows. The transaction type 30002 is
    /// "Other than reverse charge" (30003 is reverse charge), as the tools compare it.
    /// </summary>
    public static class MasterKeys
    {
        public enum ReverseCharge
        {
            OtherThanReverseCharge = 30002
        }
    }
}
