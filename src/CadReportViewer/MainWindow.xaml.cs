using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data.OleDb;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Microsoft.Win32;
using GrapeCity.ActiveReports.Export.Pdf.Page;
using GrapeCity.ActiveReports.Export.Pdf;
using GrapeCity.ActiveReports.Rendering.IO;
using GrapeCity.ActiveReports.Viewer.Wpf;

namespace GrapeCity.ActiveReports.Samples.CadReportViewer
{
    /// <summary>
    /// The main window of the Cad Report Viewer application. This window hosts the ActiveReports Viewer control
    /// and provides functionality to navigate through a hierarchical structure of reports.
    /// </summary>
    public partial class MainWindow : Window, INotifyPropertyChanged
    {
        /// <summary>
        /// Provides access to the current ActiveReports PageReport object being displayed in the Viewer
        /// </summary>
        private PageReport CurrentPageReport { get; set; }

        private string _cadFilePath;
        private ReportNode _rootReportNode;

        /// <summary>
        /// Gets or sets the Root report node associated with the root of the tree.
        /// </summary>
        public ReportNode RootReportNode
        {
            get { return _rootReportNode; }
            set
            {
                if (!ReferenceEquals(_rootReportNode, value))
                {
                    _rootReportNode = value;
                    OnPropertyChanged(nameof(RootReportNode));
                    OnPropertyChanged(nameof(RootReportNodes));
                }
            }
        }

        private bool _isBusy;

        /// <summary>
        /// Gets or sets a flag indicating whether the application is streaming data or not.
        /// </summary>
        public bool IsBusy
        {
            get { return _isBusy; }
            set
            {
                if (_isBusy != value)
                {
                    _isBusy = value;
                    OnPropertyChanged(nameof(IsBusy));
                }
            }
        }

        private ObservableCollection<ReportNode> _rootReportNodes = new ObservableCollection<ReportNode>();
        /// <summary>
        /// Gets the collection of root nodes in the hierarchical structure.
        /// </summary>
        public ObservableCollection<ReportNode> RootReportNodes
        {
            get { return _rootReportNodes; }
            set
            {
                if (!ReferenceEquals(_rootReportNodes, value))
                {
                    _rootReportNodes = value;
                    OnPropertyChanged(nameof(RootReportNodes));
                }
            }
        }

        /// <summary>
        /// Gets or sets the path to the Cad file indicating where the reports are built from.
        /// </summary>
        public string CadFilePath
        {
            get { return _cadFilePath; }
            set
            {
                if (_cadFilePath != value)
                {
                    _cadFilePath = value;
                    OnPropertyChanged(nameof(CadFilePath));
                }
            }
        }

        /// <summary>
        /// Stores the current directory path used to load report files.
        /// </summary>
        private readonly string _currentReportFileDirectoryPath = string.Empty;

        /// <summary>
        /// Stores the collection of ReportPage objects that support CurrentPage binding mode on the Viewer control.
        /// </summary>
        public ObservableCollection<global::ReportPage> ReportPages { get; set; } = new ObservableCollection<global::ReportPage>();

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Initializes a new instance of the MainWindow class with default properties.
        /// </summary>
        /// <param name="reportDirectory">The path to the directory containing report files</param>
        /// <param name="cadFilePath">The path to the cad file to use as starting point for building the reports hierarchy</param>
        public MainWindow(string reportDirectory, string cadFilePath)
        {
            _currentReportFileDirectoryPath = reportDirectory;

            DataContext = this; // Set data source to the current instance of MainWindow
            CadFilePath = cadFilePath;

            InitializeComponent(); // Initializes the UI components of the window

            InitializeViewerDefaults(); // Initializes Viewer UI default settings

            InitializeTreeViewDefaults(cadFilePath); // Initializes TreeViewer UI default settings
        }

        /// <summary>
        /// Disable the default constructor
        /// </summary>
        private MainWindow()
        {
            throw new Exception("This constructor should not be used.");
        }

        /// <summary>
        /// Notify main window of property changes
        /// </summary>
        public void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Initializes the default settings for the Viewer UI components.
        /// </summary>
        private void InitializeViewerDefaults()
        {
            ReportViewer.Sidebar.ToggleVisibility(); // Shows Table of Contents pane
            ReportViewer.TableOfContents.Enabled = true;
            ReportViewer.TableOfContents.Visible = true;
            ReportViewer.Zoom = -2.0F; // Page Width
        }

        /// <summary>
        /// Initializes the default settings for the TreeView UI components.
        /// </summary>
        private void InitializeTreeViewDefaults(string cadFilePath)
        {
            // Initialize the root node
            if (RootReportNode == null)
            {
                RootReportNode = new ReportNode
                {
                    Name = "Dossier de Fabrication",
                    IsExpanded = true
                };
            }

            if (string.IsNullOrEmpty(cadFilePath))
                return;

            CreateReportsTree(cadFilePath);
        }

        /// <summary>
        /// Updates the Viewer control with a new PageReport object.
        /// </summary>
        /// <param name="selectedNode">The ReportNode that has been selected</param>
        private void UpdateReportFromSelectedItem(ReportNode selectedNode)
        {
            // Check if the current report and the selected report are already the same.
            if (selectedNode.CachedReport != null)
            {
                LoadNewDocument(selectedNode.CachedReport);
                return;
            }

            if (string.IsNullOrEmpty(selectedNode.ReportFileName))
            {
                return;
            }

            var report = BuildPageReport(selectedNode.ReportFileName, selectedNode.CadSourceFilePath);

            if (report == null) { return; }

            selectedNode.CachedReport = report;

            LoadNewDocument(report);
        }

        /// <summary>
        /// Renders the specified PageReport to the Viewer UI.
        /// </summary>
        /// <param name="pageReport"></param>
        private void LoadNewDocument(PageReport pageReport)
        {
            CurrentPageReport = pageReport;
            ReportViewer.LoadDocument(pageReport.Document);
        }

        /// <summary>
        /// Handles the LocateDataSource event, which occurs when a report requests its data source.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        private void OnLocateDataSource(object sender, LocateDataSourceEventArgs args)
        {
        }

        /// <summary>
        /// Creates an hierarchy tree of nodes for each rdlx report found in the target folder
        /// </summary>
        private void CreateReportsTree(string cadFilePath)
        {
            var rootNode = new ReportNode()
            {
                CadSourceFilePath = cadFilePath,
                Name = Path.GetFileNameWithoutExtension(cadFilePath),
                Level = ReportHierarchyLevel.CadFileLevel
            };
            CreateReportsTree(rootNode);
        }

        /// <summary>
        /// Creates an hierarchy tree that is a child of the specified node for each rdlx report found in the target folder
        /// </summary>
        private void CreateReportsTree(ReportNode cadNode)
        {
            bool newRootNodeCreated = !_rootReportNodes.Contains(cadNode);
            if (cadNode != null && cadNode.HasChildren())
            {
                cadNode.Children.Clear();
                newRootNodeCreated = false;
            }

            if (Directory.Exists(_currentReportFileDirectoryPath))
            {
                // Create report nodes for each file in the directory
                DirectoryInfo directory = new DirectoryInfo(_currentReportFileDirectoryPath);
                FileInfo[] files = directory.GetFiles("*.rdlx");

                foreach (FileInfo file in files)
                {
                    CreateReportTree(cadNode, file.Name);
                }

                if (!ReferenceEquals(cadNode.ParentNode, RootReportNode))
                {
                    RootReportNode.IsExpanded = true;

                    if (newRootNodeCreated)
                    {
                        _rootReportNodes.Add(cadNode);
                    }
                }
            }
            else
            {
                MessageBox.Show("Directory not found: " + _currentReportFileDirectoryPath);
            }
        }

        /// <summary>
        /// Handles the SelectedItemChanged event of the ReportsTreeView
        /// Updates the Viewer with the selected report or page.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ReportsTreeView_SelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            if (ReportsTreeView.SelectedItem is ReportNode selectedItem)
            {
                CadFilePath = selectedItem.CadSourceFilePath;

                if (selectedItem.CachedReport != CurrentPageReport)
                {
                    // Report selection changed
                    UpdateReportFromSelectedItem(selectedItem);
                }
                else
                {
                    // Page selection changed
                    if (selectedItem.Page != 0)
                    {
                        ReportViewer.CurrentPage = selectedItem.Page;
                    }
                }
            }
        }

        /// <summary>
        /// Builds a report from the Cad file and the specified report file name
        /// </summary>
        /// <param name="reportFileName"></param>
        /// <returns></returns>
        private PageReport BuildPageReport(string reportFileName, string dbSourceFilePath)
        {
            string reportFilePath = Path.Combine(_currentReportFileDirectoryPath, reportFileName);

            if (!File.Exists(reportFilePath))
            {
                MessageBox.Show("File not found: " + reportFilePath);
                return null;
            }

            var theReport = new PageReport(new FileInfo(reportFilePath));
            theReport.Document.LocateDataSource += OnLocateDataSource;
            if (theReport.Report.DataSources.Count == 0)
            {
                MessageBox.Show("No data source found in the report.");
                return null;
            }

            // replace connection string
            theReport.Report.DataSources[0].ConnectionProperties.ConnectString =
                $"Provider=Microsoft.Jet.OLEDB.4.0;Data Source=\"{dbSourceFilePath}\";User Id=Admin;Password=;Persist Security Info=False;";

            // run the report
            theReport.Run();
            return theReport;
        }

        /// <summary>
        /// Creates a report tree of Report and Page nodes for a specific report file and CAD source file.
        /// </summary>
        /// <param name="cadFileNode"></param>
        /// <param name="reportFileName"></param>
        /// <returns></returns>
        private void CreateReportTree(ReportNode cadFileNode, string reportFileName)
        {
            if (cadFileNode == null)
            {
                return;
            }

            PageReport theReport = null;

            if (!string.IsNullOrEmpty(reportFileName) && !string.IsNullOrEmpty(cadFileNode.CadSourceFilePath))
            {
                theReport = BuildPageReport(reportFileName, cadFileNode.CadSourceFilePath);
            }

            if (theReport == null || theReport.Report.DataSets.Count == 0 || theReport.Report.DataSources.Count == 0)
            {
                // Invalid report file
                return;
            }

            string connectionString = (string)theReport.Report.DataSources[0].ConnectionProperties.ConnectString;
            string commandText = (string)theReport.Report.DataSets[0].Query.CommandText;

            bool createNewReportNode = false;
            var reportNode = cadFileNode.Children.FirstOrDefault(child => child.ReportFileName.Equals(reportFileName, StringComparison.OrdinalIgnoreCase));

            if (reportNode == null)
            {
                // Create a node for this report
                reportNode = new ReportNode
                {
                    ParentNode = cadFileNode,
                    CadSourceFilePath = cadFileNode.CadSourceFilePath,
                    Name = theReport.Report.Description,
                    ReportFileName = reportFileName,
                    Level = ReportHierarchyLevel.ReportFileLevel
                };
                createNewReportNode = true;
            }
            else
            {
                reportNode.Children.Clear();
            }

            reportNode.CachedReport = theReport;

            try
            {
                using (OleDbConnection connection = new OleDbConnection(connectionString))
                {
                    connection.Open();

                    using (OleDbCommand command = new OleDbCommand(commandText, connection))
                    {
                        using (OleDbDataReader reader = command.ExecuteReader())
                        {
                            while (reader.Read())
                            {
                                ReportNode pageNode = new ReportNode
                                {
                                    ParentNode = reportNode,
                                    Level = ReportHierarchyLevel.ReportPageLevel,
                                    CadSourceFilePath = reportNode.CadSourceFilePath,
                                    Name = ColumnExists(reader, "F_Name_F") ? reader["F_Name_F"].ToString() : string.Empty,
                                    Guid = ColumnExists(reader, "F_ObjectID_F") ? reader["F_ObjectID_F"].ToString() : string.Empty,
                                    Page = ColumnExists(reader, "F_Page_F") ? Convert.ToInt32(reader["F_Page_F"]) + 1 : 0,
                                    ReportFileName = reportFileName
                                };

                                pageNode.CachedReport = theReport;
                                reportNode.Children.Add(pageNode);
                            }
                        }
                    }
                }

                if (createNewReportNode)
                {
                    // Add the report node to the Cad node
                    cadFileNode.Children.Add(reportNode);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("Error loading report pages: " + ex.Message);
            }

            reportNode.IsEnabled = reportNode.Children.Count > 0;
        }

        /// <summary>
        /// Determines whether a specified column exists in the OleDbDataReader.
        /// </summary>
        /// <param name="reader">The OleDbDataReader containing the query results.</param>
        /// <param name="columnName">The name of the column to check for existence.</param>
        /// <returns>True if the column exists; otherwise, false.</returns>
        static bool ColumnExists(OleDbDataReader reader, string columnName)
        {
            foreach (System.Data.DataRow row in reader.GetSchemaTable().Rows)
            {
                if (row["ColumnName"].ToString().Equals(columnName, StringComparison.OrdinalIgnoreCase))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Event handler for TreeNode ContextualMenuItem_RebuildReport Click event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ContextualMenuItem_RebuildReport_Click(object sender, RoutedEventArgs e)
        {
            if (!(ReportsTreeView.SelectedItem is ReportNode selectedItem))
            {
                return;
            }

            if (selectedItem.Level == ReportHierarchyLevel.CadFileLevel)
            {
                // Rebuild the reports tree structure
                CreateReportsTree(selectedItem);
            }
            else
            {
                var cadNode = selectedItem.GetParent(ReportHierarchyLevel.CadFileLevel);
                var reportNode = selectedItem.GetParent(ReportHierarchyLevel.ReportFileLevel);

                // Remove its page child nodes from the tree
                reportNode.Children.Clear();

                // Rebuild its pages tree structure
                CreateReportTree(cadNode, reportNode.ReportFileName);
            }
        }

        /// <summary>
        /// Normalizes font style values in PDF export settings.
        /// </summary>
        /// <param name="s">Collection of PDF export settings.</param>
        private static void NormalizePdfSettings(System.Collections.Specialized.NameValueCollection s)
        {
            foreach (string key in s.AllKeys)
            {
                if (s[key] != null)
                {
                    // Convierte los valores de FontStyle a sus equivalentes numéricos
                    if (string.Equals(s[key], "Normal", StringComparison.OrdinalIgnoreCase))
                    {
                        s[key] = ((byte)0).ToString(); // Regular
                    }
                    else if (string.Equals(s[key], "Italic", StringComparison.OrdinalIgnoreCase))
                    {
                        s[key] = ((byte)2).ToString(); // Italic
                    }
                }
            }
        }

        /// <summary>
        /// Event handler for TreeNode ContextualMenuItem_GeneratePDF Click event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ContextualMenuItem_GeneratePDF_Click(object sender, RoutedEventArgs e)
        {
            ReportNode node = ReportsTreeView.SelectedItem as ReportNode;

            if (node == null)
            {
                return; // No item selected
            }

            string aleFileName = Path.GetFileNameWithoutExtension(node.CadSourceFilePath);
            string outputDirectory = Path.GetDirectoryName(node.CadSourceFilePath);
            DirectoryInfo outputDir = new DirectoryInfo(outputDirectory);

            // Configure the PdfRenderingExtension and FileStreamProvider
            PdfRenderingExtension pdf = new PdfRenderingExtension();
            FileStreamProvider provider = new FileStreamProvider(outputDir, aleFileName + " - " + node.Name)
            {
                OverwriteOutputFile = true
            };

            // Configure PDF settings
            Settings pdfSettings = new Settings();
            pdfSettings.AdditionalMetadata.Add(new AdditionalMetadataInfo
            {
                Namespace = AdditionalMetadataNamespace.PurlOrg,
                Key = "title",
                Value = node.Name
            });

            NormalizePdfSettings(pdfSettings);

            Mouse.OverrideCursor = Cursors.Wait;

            try
            {
                // Render the report as a PDF file
                node.CachedReport.Document.Render(pdf, provider, pdfSettings);
                var fileName = Path.Combine(outputDirectory, aleFileName + " - " + node.Name + ".pdf");
                ShowFileInExplorer(fileName);
            }
            catch (Exception ex)
            {
                MessageBox.Show($"Echec à la génération du PDF {ex.InnerException} Message : {ex.Message}");
            }
            finally
            {
                Mouse.OverrideCursor = null;
            }
        }

        /// <summary>
        /// Event handler for TreeNode ContextualMenuItem_DeleteItem Click event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ContextualMenuItem_DeleteItem_Click(object sender, RoutedEventArgs e)
        {
            if (!(ReportsTreeView.SelectedItem is ReportNode))
            {
                return; // No item selected
            }

            if (ReportsTreeView.SelectedItem is ReportNode node)
            {
                if (node.ParentNode is ReportNode parentNode)
                {
                    parentNode.Children.Remove(node);
                }
                else
                {
                    RootReportNodes.Remove(node);
                }
            }
        }

        private void btnOpenFile_Click(object sender, RoutedEventArgs e)
        {
            OpenFileDialog openFileDialog = new OpenFileDialog()
            {
                Filter = "Fichier Aléker (*.alk)|*.alk|tous les fichiers (*.*)|*.*"
            };

            var initialDir = !string.IsNullOrEmpty(txtCadFilePath.Text)
                ? Path.GetDirectoryName(txtCadFilePath.Text)
                : _currentReportFileDirectoryPath;

            openFileDialog.InitialDirectory = initialDir;

            if (openFileDialog.ShowDialog() == true)
            {
                string selectedFilePath = openFileDialog.FileName;
                CadFilePath = selectedFilePath;  // Update CadFilePath
                txtCadFilePath.Text = selectedFilePath;  // Optionally display in UI
                string fileExtension = Path.GetExtension(selectedFilePath)?.ToLower();
                
                if (fileExtension == ".alk" || fileExtension == ".al~")
                {
                    CreateReportsTree(selectedFilePath);
                }
            }

        }

        private void FileNode_Open_Click(object sender, RoutedEventArgs e)
        {
            if (ReportsTreeView.SelectedItem is ReportNode selectedItem)
            {
                if (selectedItem.CachedReport != CurrentPageReport)
                {
                    // Report selection changed
                    UpdateReportFromSelectedItem(selectedItem);
                }
                else
                {
                    // Page selection changed
                    if (selectedItem.Page != 0)
                    {
                        ReportViewer.CurrentPage = selectedItem.Page;
                    }
                }
            }
        }

        private void FileNode_Delete_Click(object sender, RoutedEventArgs e)
        {
            ContextualMenuItem_DeleteItem_Click(sender, e);
        }

        private void PageNode_Open_Click(object sender, RoutedEventArgs e)
        {
            if (ReportsTreeView.SelectedItem is ReportNode selectedItem)
            {
                if (selectedItem.CachedReport != CurrentPageReport)
                {
                    // Report selection changed
                    UpdateReportFromSelectedItem(selectedItem);
                }
                else
                {
                    // Page selection changed
                    if (selectedItem.Page != 0)
                    {
                        ReportViewer.CurrentPage = selectedItem.Page;
                    }
                }
            }
        }

        private void PageNode_Delete_Click(object sender, RoutedEventArgs e)
        {
            ContextualMenuItem_DeleteItem_Click(sender, e);
        }

        private void btnOpenFolder_Click(object sender, RoutedEventArgs e)
        {
            // Path to the file you want to highlight
            string filePath = CadFilePath;

            if (File.Exists(filePath))
            {
                Process.Start("explorer.exe", "/select, \"" + filePath + "\"");
            }
            else
            {
                MessageBox.Show($"{filePath} n'existe plus.");
            }
        }

        private static void ShowFileInExplorer(string filePath)
        {
            // Create the ProcessStartInfo object with the /select argument
            string arguments = "/select,\"" + filePath + "\"";
            ProcessStartInfo startInfo = new ProcessStartInfo("explorer.exe", arguments)
            {
                UseShellExecute = true
            };

            // Start the Explorer process
            Process.Start(startInfo);
        }
    }

    internal class AboutCommand : System.Windows.Input.ICommand
    {
        public bool CanExecute(object parameter)
        {
            return true;
        }

        public void Execute(object parameter)
        {
            _ = System.Windows.MessageBox.Show(Properties.Resources.AboutUsText, Properties.Resources.AboutUsCaption,
                System.Windows.MessageBoxButton.OK);
        }

        public event EventHandler CanExecuteChanged
        {
            add { }
            remove { }
        }
    }
}
