// Stand-in for the Syncfusion storage format of saved layouts (DockingManager.SaveDockState / LoadDockState).
namespace Syncfusion.Windows.Shared
{
    public enum StorageFormat
    {
        Xml,
        Binary
    }
}
