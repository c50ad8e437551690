/*
 * Plain stand-in for the report engine's WPF viewer control (not served): it keeps the settings
 * that it is given, and shows nothing.
 */
using System.Windows.Controls;

namespace GrapeCity.ActiveReports.Viewer.Wpf
{
    public class Viewer : UserControl
    {
        public Viewer()
        {
            Sidebar = new SidebarPane();
            TableOfContents = new Pane();
        }

        public SidebarPane Sidebar { get; private set; }

        public Pane TableOfContents { get; private set; }

        public float Zoom { get; set; }

        public int CurrentPage { get; set; }

        public void LoadDocument(PageDocument document)
        {
        }
    }

    public class Pane
    {
        public bool Enabled { get; set; }
        public bool Visible { get; set; }
    }

    public class SidebarPane : Pane
    {
        public void ToggleVisibility()
        {
            Visible = !Visible;
        }
    }
}
