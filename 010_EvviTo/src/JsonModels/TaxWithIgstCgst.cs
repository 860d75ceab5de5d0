/*
 * Holds a form label with iamt and csamt amounts, with no serialization attributes or conditions.
 */
namespace EvviTo.JsonModels
{
    public class TaxWithIgstCgst
    {
        public string form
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
