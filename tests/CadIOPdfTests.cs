/*
 * Runs the CadIOPdf command-line classes with argument arrays, then reopens the PDFs they write
 * with PdfSharp to check them. Each test works in its own temporary folder: the constructor
 * creates it and Dispose deletes it with its contents. xUnit builds a new instance for each test,
 * so no files are shared between tests.
 */
using System;
using System.IO;
using System.Linq;
using CadIOPdf;
using PdfSharp.Pdf;
using PdfSharp.Pdf.IO;
using Xunit;

namespace Tests
{
    public class CadIOPdfTests : IDisposable
    {
        private readonly string dir = Path.Combine(Path.GetTempPath(), "cadiopdf-" + Guid.NewGuid().ToString("N"));

        public CadIOPdfTests()
        {
            Directory.CreateDirectory(dir);
        }

        public void Dispose()
        {
            Directory.Delete(dir, true);
        }

        /// <summary>
        /// Makes one page per width, so the widths act as labels: a.pdf (301) and b.pdf (302, 303)
        /// must merge to 301, 302, 303 if the order is kept.
        /// </summary>
        private string Pdf(string name, params int[] widths)
        {
            string path = Path.Combine(dir, name);
            using (var document = new PdfDocument())
            {
                foreach (int width in widths)
                {
                    document.AddPage().Width = PdfSharp.Drawing.XUnit.FromPoint(width);
                }
                document.Save(path);
            }
            return path;
        }

        [Fact]
        public void MergesPdfsInOrder()
        {
            string output = Path.Combine(dir, "out.pdf");
            new PdfsMerge(new[] { "-PdfsMergeFilePaths", Pdf("a.pdf", 301) + ";" + Pdf("b.pdf", 302, 303), "-OutputPdfPath", output }).Run();
            using (PdfDocument merged = PdfReader.Open(output, PdfDocumentOpenMode.Import))
            {
                Assert.Equal(new[] { 301.0, 302.0, 303.0 }, merged.Pages.Cast<PdfPage>().Select(p => p.Width.Point));
            }
        }

        [Fact]
        public void MergeOfAnAbsentPdfFailsWithItsPath()
        {
            string missing = Path.Combine(dir, "missing.pdf");
            var merge = new PdfsMerge(new[] { "-PdfsMergeFilePaths", Pdf("a.pdf", 301) + ";" + missing, "-OutputPdfPath", Path.Combine(dir, "out.pdf") });
            // Any exception type passes; its message only has to contain the absent file's path.
            Exception error = Assert.ThrowsAny<Exception>(() => merge.Run());
            Assert.Contains(missing, error.Message);
        }

        [Fact]
        public void Writes3dPdfWithTheModelAndItsViews()
        {
            string u3d = Path.Combine(dir, "model.u3d");
            // Bytes 0 to 299, with the cast wrapping 256 back to 0, so the stream comparison
            // catches truncation or reordering.
            byte[] model = Enumerable.Range(0, 300).Select(i => (byte)i).ToArray();
            File.WriteAllBytes(u3d, model);
            string output = Path.Combine(dir, "3d.pdf");
            // The two views are split by "|": Front sets every option, while Top sets only its
            // name. camera2world gives twelve numbers, and the last one, -50.5, is checked as
            // element 11 of /C2W. cameradistance 80 is expected as /CO.
            new Pdf3dGenerator(new[]
            {
                "-Pdf3dGeneratorU3dFilePath", u3d, "-Title", "Kitchen", "-Date", "2026-12-18", "-OutputPdfFilePath", output,
                "-Views", "name{Front}lighting{type=CAD}rendermode{type=Wireframe}background{fillcolor={rgb 1 0 0.2}}camera2world{1 0 0 0 1 0 0 0 1 0 0 -50.5}cameradistance=80|name{Top}"
            }).Run();

            using (PdfDocument document = PdfReader.Open(output, PdfDocumentOpenMode.Import))
            {
                PdfArray annotations = document.Pages[0].Elements.GetArray("/Annots");
                Assert.Single(annotations.Elements);
                // The stub's WriteTo adds annotation.Reference to /Annots, so the reference is
                // resolved before the cast.
                PdfDictionary annotation = (PdfDictionary)((PdfSharp.Pdf.Advanced.PdfReference)annotations.Elements[0]).Value;
                Assert.Equal("/3D", annotation.Elements.GetName("/Subtype"));
                Assert.Equal("/PO", annotation.Elements.GetDictionary("/3DA").Elements.GetName("/A"));
                PdfDictionary stream = annotation.Elements.GetDictionary("/3DD");
                Assert.Equal("/U3D", stream.Elements.GetName("/Subtype"));
                Assert.Equal(model, stream.Stream.UnfilteredValue);

                PdfArray views = stream.Elements.GetArray("/VA");
                Assert.Equal(2, views.Elements.Count);
                // ViewDictionary builds view dictionaries without a document, so they sit directly
                // in /VA and can be cast without resolving.
                PdfDictionary front = (PdfDictionary)views.Elements[0];
                Assert.Equal("Front", front.Elements.GetString("/XN"));
                Assert.Equal("Top", ((PdfDictionary)views.Elements[1]).Elements.GetString("/XN"));
                Assert.Equal(-50.5, front.Elements.GetArray("/C2W").Elements.GetReal(11), 3);
                Assert.Equal(80, front.Elements.GetReal("/CO"), 3);
                PdfArray color = front.Elements.GetDictionary("/BG").Elements.GetArray("/C");
                // The stub writes each channel of a PdfColor as a float R/255, so 0.2 comes back
                // only approximately; rounding to two places absorbs the difference.
                Assert.Equal(new[] { 1.0, 0.0, 0.2 }, Enumerable.Range(0, 3).Select(i => Math.Round(color.Elements.GetReal(i), 2)));
                Assert.Equal("/Wireframe", front.Elements.GetDictionary("/RM").Elements.GetName("/Subtype"));
            }
        }

        [Fact]
        public void NoPdfIsWrittenWithoutItsModel()
        {
            string output = Path.Combine(dir, "3d.pdf");
            // Run is not expected to throw on a missing model; the test only checks that no output
            // file appears.
            new Pdf3dGenerator(new[] { "-Pdf3dGeneratorU3dFilePath", Path.Combine(dir, "none.u3d"), "-OutputPdfFilePath", output, "-Views", "name{A}" }).Run();
            Assert.False(File.Exists(output));
        }
    }
}
