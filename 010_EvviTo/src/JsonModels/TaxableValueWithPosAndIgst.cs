/*
 * Holds pos with txval and iamt, the same shape as TaxPeriodWithPosDetail.PosDetail but as a
 * standalone type.
 */
namespace EvviTo.JsonModels
{
    public class TaxableValueWithPosAndIgst
    {
        public string pos
        {
            get;
            set;
        }

        public double txval
        {
            get;
            set;
        }

        public double iamt
        {
            get;
            set;
        }
    }
}
