/*
 * Stand-in for Syncfusion.Pdf and Syncfusion.Pdf.Graphics (not served): the members that CadIOPdf
 * calls, handing the work on to PDFsharp. Coordinates are points from the page's top left corner.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using PdfSharp.Drawing;
using PdfSharp.Fonts;
using PdfSharp.Pdf.IO;

namespace Syncfusion.Pdf
{
    public abstract class PdfDocumentBase
    {
        internal readonly PdfSharp.Pdf.PdfDocument Document = new PdfSharp.Pdf.PdfDocument();

        /// <summary>
        /// Appends the pages of each file, in order, to destination.
        /// </summary>
        public static void Merge(PdfDocumentBase destination, string[] sourcePaths)
        {
            foreach (string path in sourcePaths)
            {
                using (PdfSharp.Pdf.PdfDocument source = PdfReader.Open(path, PdfDocumentOpenMode.Import))
                {
                    foreach (PdfSharp.Pdf.PdfPage page in source.Pages)
                    {
                        destination.Document.AddPage(page);
                    }
                }
            }
        }
    }

    public class PdfDocument : PdfDocumentBase
    {
        public PdfDocument()
        {
            Pages = new PdfPageCollection(this);
            PageSettings = new PdfPageSettings();
        }

        public PdfPageCollection Pages { get; private set; }

        public PdfPageSettings PageSettings { get; private set; }

        public void Save(string fileName)
        {
            foreach (PdfPage page in Pages.Added)
            {
                page.Finish();
            }
            Document.Save(fileName);
        }

        /// <summary>
        /// The completely flag is ignored here and the PDFsharp document is closed either way,
        /// whereas Syncfusion uses it to decide whether to release all of the document's resources.
        /// </summary>
        public void Close(bool completely)
        {
            Document.Close();
        }
    }

    public class PdfPageCollection
    {
        private readonly PdfDocument document;
        internal readonly List<PdfPage> Added = new List<PdfPage>();

        internal PdfPageCollection(PdfDocument document)
        {
            this.document = document;
        }

        /// <summary>
        /// Takes PDFsharp's default page and never reads the document's PageSettings, so Margins
        /// set there change nothing here, whereas Syncfusion places a page's drawing inside its
        /// margins.
        /// </summary>
        public PdfPage Add()
        {
            PdfPage page = new PdfPage(document.Document.AddPage());
            Added.Add(page);
            return page;
        }
    }

    public class PdfPageSettings
    {
        public PdfPageSettings()
        {
            Margins = new Graphics.PdfMargins();
        }

        public Graphics.PdfMargins Margins { get; private set; }
    }

    public class PdfPage
    {
        internal readonly PdfSharp.Pdf.PdfPage Page;
        private Graphics.PdfGraphics graphics;

        internal PdfPage(PdfSharp.Pdf.PdfPage page)
        {
            Page = page;
            Annotations = new Interactive.PdfAnnotationCollection();
        }

        public Graphics.PdfGraphics Graphics
        {
            get { return graphics ?? (graphics = new Graphics.PdfGraphics(XGraphics.FromPdfPage(Page))); }
        }

        public Interactive.PdfAnnotationCollection Annotations { get; private set; }

        /// <summary>
        /// Ends the drawing and writes the annotations, before the document is saved.
        /// </summary>
        internal void Finish()
        {
            if (graphics != null)
            {
                graphics.Graphics.Dispose();
                graphics = null;
            }
            foreach (Interactive.PdfAnnotation annotation in Annotations)
            {
                annotation.WriteTo(Page);
            }
            Annotations.Clear();
        }
    }
}

namespace Syncfusion.Pdf.Graphics
{
    public class PdfMargins
    {
        public float Top { get; set; }
        public float Bottom { get; set; }
    }

    public enum PdfFontFamily
    {
        Helvetica
    }

    public enum PdfFontStyle
    {
        Regular,
        Bold
    }

    public abstract class PdfFont
    {
        internal XFont Font;
    }

    public class PdfStandardFont : PdfFont
    {
        public PdfStandardFont(PdfFontFamily family, float size, PdfFontStyle style)
        {
            if (GlobalFontSettings.FontResolver == null)
            {
                GlobalFontSettings.FontResolver = new MachineFontResolver();
            }
            // Syncfusion's standard fonts are the PDF base fonts and are not embedded, but this
            // stub draws with a TrueType font found on the machine through the resolver.
            Font = new XFont(family.ToString(), size, style == PdfFontStyle.Bold ? XFontStyleEx.Bold : XFontStyleEx.Regular);
        }
    }

    /// <summary>
    /// Finds Helvetica's stand-in among the machine's fonts: Arial, else DejaVu Sans.
    /// </summary>
    internal class MachineFontResolver : IFontResolver
    {
        private static readonly string[] Folders = { Environment.GetFolderPath(Environment.SpecialFolder.Fonts), "/usr/share/fonts" };

        public FontResolverInfo ResolveTypeface(string familyName, bool bold, bool italic)
        {
            return new FontResolverInfo(bold ? "Bold" : "Regular");
        }

        public byte[] GetFont(string faceName)
        {
            string[] files = faceName == "Bold" ? new[] { "arialbd.ttf", "DejaVuSans-Bold.ttf" } : new[] { "arial.ttf", "DejaVuSans.ttf" };
            foreach (string file in files)
            {
                foreach (string folder in Folders)
                {
                    if (Directory.Exists(folder))
                    {
                        foreach (string path in Directory.GetFiles(folder, file, SearchOption.AllDirectories))
                        {
                            return File.ReadAllBytes(path);
                        }
                    }
                }
            }
            throw new FileNotFoundException("No font for Helvetica " + faceName + " on this machine");
        }
    }

    public enum PdfTextDirection
    {
        None,
        LeftToRight,
        RightToLeft
    }

    public enum PdfTextAlignment
    {
        Left,
        Center,
        Right
    }

    public class PdfStringFormat
    {
        public PdfTextDirection TextDirection { get; set; }
        public PdfTextAlignment Alignment { get; set; }
    }

    public class PdfBrush
    {
        internal XBrush Brush;
    }

    public static class PdfBrushes
    {
        public static PdfBrush Black
        {
            get { return new PdfBrush { Brush = XBrushes.Black }; }
        }
    }

    public abstract class PdfImage
    {
        internal XImage Image;
    }

    public class PdfBitmap : PdfImage
    {
        public PdfBitmap(string path)
        {
            Image = XImage.FromFile(path);
        }
    }

    public class PdfColor
    {
        public PdfColor(Color color)
        {
            R = color.R;
            G = color.G;
            B = color.B;
        }

        public byte R { get; set; }
        public byte G { get; set; }
        public byte B { get; set; }
    }

    public class PdfGraphics
    {
        internal readonly XGraphics Graphics;

        internal PdfGraphics(XGraphics graphics)
        {
            Graphics = graphics;
        }

        public void DrawString(string s, PdfFont font, PdfBrush brush, RectangleF layoutRectangle, PdfStringFormat format)
        {
            // TextDirection is ignored, and the text is drawn on one line from the rectangle's
            // top, without the wrapping that Syncfusion does inside the layout rectangle.
            XStringFormat placing = format.Alignment == PdfTextAlignment.Center ? XStringFormats.TopCenter
                : format.Alignment == PdfTextAlignment.Right ? XStringFormats.TopRight : XStringFormats.TopLeft;
            Graphics.DrawString(s ?? string.Empty, font.Font, brush.Brush, new XRect(layoutRectangle.X, layoutRectangle.Y, layoutRectangle.Width, layoutRectangle.Height), placing);
        }

        public void DrawImage(PdfImage image, float x, float y)
        {
            Graphics.DrawImage(image.Image, x, y);
        }
    }
}
