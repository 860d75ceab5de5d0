using static EvviTo.Core.SharedModel;

namespace EvviTo
{
    /// <summary>
    /// A pane of the docking area (see DockingAdapterViewModel). Every screen derives from it; the
    /// form it shows is kept in FormInfo, which closing the pane unlocks.
    /// </summary>
    public class Workspace : DockingAdapterMVVM.Workspace
    {
        private TPFormInfo _FormInfo;
        public TPFormInfo FormInfo
        {
            get { return _FormInfo; }
            set
            {
                if (Equals(_FormInfo, value))
                    return;
                _FormInfo = value;
                RaisePropertyChanged("FormInfo");
            }
        }
    }
}
