/*
 * Plain stand-in for the report engine (not served): a page report read from its .rdlx file (report
 * definition XML) for the values that the viewer's code reads: the description, and each data
 * source's connection string and data set's command text. Running and rendering do nothing.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using GrapeCity.ActiveReports.Rendering.IO;

namespace GrapeCity.ActiveReports
{
    public class PageReport
    {
        public PageReport(FileInfo definition)
        {
            XElement root = XDocument.Load(definition.FullName).Root;
            Report = new PageDefinition
            {
                Description = Text(root, "Description"),
                DataSources = Elements(root, "DataSource").Select(e => new DataSource { ConnectionProperties = new ConnectionProperties { ConnectString = Text(e, "ConnectString") } }).ToList(),
                DataSets = Elements(root, "DataSet").Select(e => new DataSet { Query = new Query { CommandText = Text(e, "CommandText") } }).ToList()
            };
            Document = new PageDocument();
        }

        public PageDefinition Report { get; private set; }

        public PageDocument Document { get; private set; }

        /// <summary>
        /// Does nothing in this stub, unlike the engine's Run, which runs the report.
        /// </summary>
        public void Run()
        {
        }

        private static IEnumerable<XElement> Elements(XElement root, string name)
        {
            return root.Descendants().Where(e => e.Name.LocalName == name);
        }

        private static string Text(XElement root, string name)
        {
            XElement element = Elements(root, name).FirstOrDefault();
            return element == null ? null : element.Value;
        }
    }

    public class PageDefinition
    {
        public string Description { get; set; }
        public List<DataSource> DataSources { get; set; }
        public List<DataSet> DataSets { get; set; }
    }

    public class DataSource
    {
        public ConnectionProperties ConnectionProperties { get; set; }
    }

    public class ConnectionProperties
    {
        public string ConnectString { get; set; }
    }

    public class DataSet
    {
        public Query Query { get; set; }
    }

    public class Query
    {
        public string CommandText { get; set; }
    }

    public class LocateDataSourceEventArgs : EventArgs
    {
    }

    public interface IRenderingExtension
    {
    }

    public class PageDocument
    {
        /// <summary>
        /// Never raised in this stub, whereas the engine raises it when the report needs a data
        /// source located.
        /// </summary>
        public event EventHandler<LocateDataSourceEventArgs> LocateDataSource;

        /// <summary>
        /// Writes nothing in this stub, whereas the engine renders the document through the given
        /// extension into the stream provider.
        /// </summary>
        public void Render(IRenderingExtension renderingExtension, StreamProvider streams, NameValueCollection settings)
        {
        }
    }
}

namespace GrapeCity.ActiveReports.Rendering.IO
{
    public abstract class StreamProvider
    {
    }

    public class FileStreamProvider : StreamProvider
    {
        public FileStreamProvider(DirectoryInfo destinationDirectory, string primaryFileName)
        {
        }

        public bool OverwriteOutputFile { get; set; }
    }
}

namespace GrapeCity.ActiveReports.Export.Pdf
{
    public enum AdditionalMetadataNamespace
    {
        PurlOrg
    }

    public class AdditionalMetadataInfo
    {
        public AdditionalMetadataNamespace Namespace { get; set; }
        public string Key { get; set; }
        public string Value { get; set; }
    }
}

namespace GrapeCity.ActiveReports.Export.Pdf.Page
{
    public class PdfRenderingExtension : IRenderingExtension
    {
    }

    public class Settings : NameValueCollection
    {
        public Settings()
        {
            AdditionalMetadata = new List<AdditionalMetadataInfo>();
        }

        public List<AdditionalMetadataInfo> AdditionalMetadata { get; private set; }
    }
}
