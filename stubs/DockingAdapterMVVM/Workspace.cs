// Stand-in for DockingAdapterMVVM: Workspace, DockState and DockSide. A Workspace is the view model of one pane
// shown by the DockingAdapter; 006's panes derive from it, set Name, Header, State, SideInDockMode,
// DesiredWidth/HeightInDockedMode, CanClose, CanDrag, CanFloat and DockToFill, and call RaisePropertyChanged.
using System.ComponentModel;

namespace DockingAdapterMVVM
{
    /// <summary>How a pane is shown.</summary>
    public enum DockState
    {
        Dock,
        Float,
        Document,
    }

    /// <summary>The side a docked pane sits on.</summary>
    public enum DockSide
    {
        None,
        Left,
        Right,
    }

    /// <summary>The view model of one pane of a DockingAdapter.</summary>
    public class Workspace : INotifyPropertyChanged
    {
        private string name;
        private string header;
        private DockState state = DockState.Document;
        private DockSide sideInDockMode = DockSide.None;
        private double desiredWidthInDockedMode = double.NaN;
        private double desiredHeightInDockedMode = double.NaN;
        private bool canClose = true;
        private bool canDrag = true;
        private bool canFloat = true;
        private bool dockToFill;

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>Identifies the pane among the adapter's panes.</summary>
        public string Name { get => name; set { name = value; RaisePropertyChanged(nameof(Name)); } }

        public string Header { get => header; set { header = value; RaisePropertyChanged(nameof(Header)); } }

        public DockState State { get => state; set { state = value; RaisePropertyChanged(nameof(State)); } }

        public DockSide SideInDockMode { get => sideInDockMode; set { sideInDockMode = value; RaisePropertyChanged(nameof(SideInDockMode)); } }

        public double DesiredWidthInDockedMode { get => desiredWidthInDockedMode; set { desiredWidthInDockedMode = value; RaisePropertyChanged(nameof(DesiredWidthInDockedMode)); } }

        public double DesiredHeightInDockedMode { get => desiredHeightInDockedMode; set { desiredHeightInDockedMode = value; RaisePropertyChanged(nameof(DesiredHeightInDockedMode)); } }

        public bool CanClose { get => canClose; set { canClose = value; RaisePropertyChanged(nameof(CanClose)); } }

        public bool CanDrag { get => canDrag; set { canDrag = value; RaisePropertyChanged(nameof(CanDrag)); } }

        public bool CanFloat { get => canFloat; set { canFloat = value; RaisePropertyChanged(nameof(CanFloat)); } }

        /// <summary>A document pane that fills the document area.</summary>
        public bool DockToFill { get => dockToFill; set { dockToFill = value; RaisePropertyChanged(nameof(DockToFill)); } }

        protected void RaisePropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
