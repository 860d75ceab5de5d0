/*
 * Holds four double amounts, each 0 when missing from parsed JSON.
 */
namespace EvviTo.JsonModels
{
    public class Gstr3BBalanceDetail
    {
        public double igst { get; set; }
        public double cgst { get; set; }
        public double sgst { get; set; }
        public double cess { get; set; }
    }
}
