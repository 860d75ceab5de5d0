/*
 * Empty Caliburn.Micro Screen subclass; all lifecycle and display behavior comes from the Screen
 * base.
 */
using Caliburn.Micro;

namespace EvviTo
{
    public class ProductPurchaseViewModel : Screen
    {

    }
}
