/*
 * Merges PDF files given as one ';'-separated switch into a single output PDF. The constructor
 * reads the two switches, and Run splits the list and passes it to Merge.
 */
using Syncfusion.Pdf;
using System;

namespace CadIOPdf
{
    class PdfsMerge
    {
        string CommandLinePdfsMergeFilePaths;
        string CommandLineOutputPdfPath;
        private string[] paths;

        public PdfsMerge(string[] args)
		{
            AnalyseCommandLine(args);
        }

        private void AnalyseCommandLine(string[] args)
        {
            if ((args == null) || (args.Length == 0))
                return;
            var arg = new CommandLine.Utility.Arguments(args);
            if (arg["PdfsMergeFilePaths"] != null)
                CommandLinePdfsMergeFilePaths = arg["PdfsMergeFilePaths"];
            if (arg["OutputPdfPath"] != null)
                CommandLineOutputPdfPath = arg["OutputPdfPath"];
        }

        public void Run()
		{
			Program.RegisterSyncfusionLicense();
            // "a.pdf;b.pdf" gives two paths, which are merged in that order into a new empty
            // document.
            paths = CommandLinePdfsMergeFilePaths.Split(';');
            Merge(paths, CommandLineOutputPdfPath);
        }

        private void Merge(string[] PdfsMergeFilePaths, string outputPdfPath)
        {
            if (PdfsMergeFilePaths == null)
                throw new Exception("Empty pdf collection.Nothing to merge");
            PdfDocument doc = new PdfDocument();
            PdfDocumentBase.Merge(doc, PdfsMergeFilePaths);
            doc.Save(outputPdfPath);
            doc.Close(true);
        }
    }
}
