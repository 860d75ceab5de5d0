// Stand-in for Syncfusion.Data.RecordEntry: the grid's entry for one data row, holding the bound item.
namespace Syncfusion.Data
{
    public class RecordEntry
    {
        public RecordEntry(object data)
        {
            Data = data;
        }

        public object Data { get; }
    }
}
