namespace SampleLayout.WPF
{
    using System.Windows.Media;

    /// <summary>
    /// This class is meant to carry brush and name, used to display properly in UI window
    /// </summary>
    public class BrushModel
    {
        /// <summary>
        /// Gets or sets for Brush
        /// </summary>
        public Brush Brush { get; set; }

        /// <summary>
        /// Gets or sets for display name
        /// </summary>        
        public string Name { get; set; }

        /// <summary>
        /// Used for displaying properly in UI
        /// </summary>
        /// <returns>Return the Name</returns>
        public override string ToString()
        {
            // Returning Name lets a combo box with no item template show the colour name instead
            // of the type name.
            return this.Name;
        }
    }
}
