/// <summary>
/// A page of a report, as MainWindow.ReportPages holds them for the Viewer's CurrentPage binding.
/// </summary>
public class ReportPage
{
}
