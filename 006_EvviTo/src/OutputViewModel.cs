/*
 * Holds an output workspace view model that has no state or behaviour of its own.
 */
namespace EvviTo
{
    public class OutputViewModel : Workspace
    {
       
        public OutputViewModel()
        {
           
        }
    }
}
