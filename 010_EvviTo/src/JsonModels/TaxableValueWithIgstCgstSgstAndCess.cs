/*
 * Holds a form label with txval, iamt, camt, samt and csamt, the union of the amounts in the two
 * narrower models; with no attributes, serializer settings alone decide what is written.
 */
namespace EvviTo.JsonModels
{
    public class TaxableValueWithIgstCgstSgstAndCess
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
