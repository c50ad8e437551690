/*
 * Starts the viewer from command-line arguments: the first replaces the built-in report template
 * directory, the second names a CAD file, and the main window then opens with both.
 */
using System.Windows;

namespace GrapeCity.ActiveReports.Samples.CadReportViewer
{
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App : System.Windows.Application
    {
        protected override void OnStartup(StartupEventArgs e)
        {
            base.OnStartup(e);

            var defaultReportPath = @"C:\Privilio\Designer\private\Application Data\Configuration\Reporting\Templates\";
            string selectedCadFilePath = string.Empty;

            if (e.Args.Length > 0)
            {
                defaultReportPath = e.Args[0];
            }

            // Without a second argument the path stays empty, so the window builds no report tree
            // at startup.
            if (e.Args.Length > 1)
            {
                selectedCadFilePath = e.Args[1];
            }

            var mainWindow = new MainWindow(defaultReportPath, selectedCadFilePath);
            mainWindow.Show();
        }
    }
}
