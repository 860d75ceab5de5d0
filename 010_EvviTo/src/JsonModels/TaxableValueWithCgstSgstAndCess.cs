/*
 * Holds a form label with txval, camt, samt and csamt as doubles; unset amounts stay zero, and
 * with no attributes or ShouldSerialize methods nothing is omitted conditionally.
 */
namespace EvviTo.JsonModels
{
    public class TaxableValueWithCgstSgstAndCess
    {
        public string form
        {
            get;
            set;
        }
        public double txval
        {
            get;
            set;
        }
        public double camt
        {
            get;
            set;
        }
        public double samt
        {
            get;
            set;
        }
        public double csamt
        {
            get;
            set;
        }
    }
}
