/*
 * Holds a form label with txval, iamt and csamt doubles; unset amounts stay zero, and no member is
 * omitted conditionally.
 */
namespace EvviTo.JsonModels
{
    public class TaxableValueWithIgstAndCess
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
        public double iamt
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
