/*
 * Holds a form label and a txval double, with no other members.
 */
namespace EvviTo.JsonModels
{
    public class TaxableValueWithoutTax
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
    }
}
