namespace EvviTo.JsonModels
{
    /// <summary>
    /// GSTR1A summary (RETSUM) as the portal returns it and as it is filed: the same shape as the GSTR1 summary.
    /// </summary>
    public class GSTR1AReturnJson : GSTR1ReturnJson
    {
    }
}
