using System.Collections.ObjectModel;
using System.ComponentModel;

namespace GrapeCity.ActiveReports.Samples.CadReportViewer
{
    /// <summary>
    /// Defines the level in the report hierarchy.
    /// </summary>
    public enum ReportHierarchyLevel
    {
        RootLevel,       // Root level
        CadFileLevel,    // Cad file level
        ReportFileLevel, // Individual report file level
        ReportPageLevel  // Report page level within a report
    }

    /// <summary>
    /// Represents a hierarchical node, which can be a Cad report, an individual report within a Cad report, or a page within an individual report.
    /// </summary>
    public class ReportNode : INotifyPropertyChanged
    {
        private string _name;                      // The name of the report or page
        private bool _isExpanded;                  // Flag indicating whether the tree node is expanded
        private string _reportFileName;            // The name of the file of the report

        /// <summary>
        /// Gets or sets the name of the report or page.
        /// </summary>
        public string Name
        {
            get { return _name; }
            set
            {
                if (_name != value)
                {
                    _name = value;
                    OnPropertyChanged(nameof(Name));  // Notify that the Name property has changed
                }
            }
        }

        /// <summary>
        /// Gets or sets whether the tree node is enabled.
        /// </summary>
        public bool IsEnabled
        {
            get { return _isEnabled; }
            set
            {
                if (_isEnabled != value)
                {
                    _isEnabled = value;
                    OnPropertyChanged(nameof(IsEnabled));  // Notify that the IsEnabled property has changed
                }
            }
        }

        /// <summary>
        /// Gets or sets whether the tree node is expanded.
        /// </summary>
        public bool IsExpanded
        {
            get { return _isExpanded; }
            set
            {
                if (_isExpanded != value)
                {
                    _isExpanded = value;
                    OnPropertyChanged(nameof(IsExpanded));  // Notify that the IsExpanded property has changed
                }
            }
        }

        /// <summary>
        /// Invalidates the cached report for this node.
        /// </summary>
        public void Invalidate()
        {
            CachedReport = null;
        }

        /// <summary>
        /// Gets or sets the file path of the Cad source file where the reports are built from.
        /// </summary>
        public string CadSourceFilePath { get; set; }

        /// <summary>
        /// Gets or sets the name of the file for this report
        /// </summary>
        public string ReportFileName
        {
            get { return _reportFileName; }
            set
            {
                if (_reportFileName != value)
                {
                    _reportFileName = value;
                    OnPropertyChanged(nameof(ReportFileName));  // Notify that the ReportFileName property has changed
                }
            }
        }

        /// <summary>
        /// Gets or sets the object id for this report page.
        /// </summary>
        public string Guid { get; set; }

        /// <summary>
        /// Gets or sets the page number of this report page.
        /// </summary>
        public int Page { get; set; }

        /// <summary>
        /// Gets or sets the hierarchy level of this node.
        /// </summary>
        public ReportHierarchyLevel Level { get; set; }

        /// <summary>
        /// Gets or sets the parent node of this node in the hierarchy.
        /// </summary>
        public ReportNode ParentNode { get; set; }

        /// <summary>
        /// Gets or sets the collection of child nodes under this node.
        /// </summary>
        public ObservableCollection<ReportNode> Children { get; set; } = new ObservableCollection<ReportNode>();

        /// <summary>
        /// Gets or sets the cached ActiveReports PageReport object for this node.
        /// This helps avoid re-building the report every time it is selected.
        /// </summary>
        public PageReport CachedReport { get; set; }

        /// <summary>
        /// Event handler for the PropertyChanged event.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string propertyName)
        {
            // Invoke the PropertyChanged event handler to notify the UI of the property change.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Checks if this node has child nodes.
        /// </summary>
        /// <returns>True if the node has children; otherwise, False.</returns>
        public bool HasChildren()
        {
            return Children.Count > 0;
        }

        /// <summary>
        /// Retrieves the parent node at a specified level in the hierarchy.
        /// </summary>
        /// <param name="level">The Level to search for in the Parent</param>
        /// <returns>The parent node at the specified level, or null if no parent is found at that level.</returns>
        public ReportNode GetParent(ReportHierarchyLevel level)
        {
            var current = this;
            while (current != null)
            {
                if (current.Level == level)
                    return current;
                current = current.ParentNode;
            }
            return current;
        }

        // Backing field for IsEnabled property
        private bool _isEnabled = true;
    }
}
