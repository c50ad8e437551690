using Syncfusion.Pdf;
using Syncfusion.Pdf.Graphics;
using Syncfusion.Pdf.Interactive;
using System;
using System.Drawing;
using System.Globalization;
using System.IO;
namespace CadIOPdf
{
    class Pdf3dGenerator
    {
		/// <summary>
		/// Set from command-line switches and left null when absent; Views holds '|'-separated view
		/// descriptions.
		/// </summary>
		private string CommandLineU3dFilePath;
		private string CommandLineTitle;
		private string CommandLineDate;
		private string CommandLinePdfFilePath;
		private string CommandLineViews;
		private string CommandLineLogoFilePath;

		public Pdf3dGenerator(string[] args)
        {
			AnalyseCommandLine(args);
        }

        /// <summary>
        /// A missing or null U3D path makes Run do nothing, without an error.
        /// </summary>
        public void Run()
		{
			if (File.Exists(CommandLineU3dFilePath))
			{
				CreatePdf3d(CommandLineTitle, CommandLineDate, CommandLineU3dFilePath, CommandLineLogoFilePath, CommandLineViews, CommandLinePdfFilePath);
			}
		}

		private void AnalyseCommandLine(string[] args)
		{
			if((args == null) ||( args.Length == 0))
				return;
			var arg = new CommandLine.Utility.Arguments(args);
			if (arg["Pdf3dGeneratorU3dFilePath"] != null)
				CommandLineU3dFilePath = arg["Pdf3dGeneratorU3dFilePath"];
			if (arg["Title"] != null)
				CommandLineTitle = arg["Title"];
			if (arg["Date"] != null)
				CommandLineDate = arg["Date"];
			if (arg["LogoFilePath"] != null)
				CommandLineLogoFilePath = arg["LogoFilePath"];	
			if (arg["OutputPdfFilePath"] != null)
				CommandLinePdfFilePath = arg["OutputPdfFilePath"];
			if (arg["Views"] != null)
				CommandLineViews = arg["Views"];
		}

		private void CreatePdf3d(string title, string date, string u3dpath, string logopath, string viewsParameters, string pdfpath)
		{
			// A vertical cursor starts at y 0: the title takes 20 plus a 5 gap, and the date takes
			// another 20 plus 5. The annotation therefore starts at y 50 and, at 650 high, ends at
			// y 700.
			int pdfWidth = 500;
			int pdfHeight = 700 - 50;
			int pdfOrigineX = 10;
			int pdfOrigineY = 0;
			PdfDocument doc = new PdfDocument();
			doc.PageSettings.Margins.Top = 0;
			doc.PageSettings.Margins.Bottom = 0;
			PdfPage page = doc.Pages.Add();
			PdfGraphics graphics = page.Graphics;
			PdfFont font = new PdfStandardFont(PdfFontFamily.Helvetica, 14, PdfFontStyle.Bold);
			PdfFont fontDate = new PdfStandardFont(PdfFontFamily.Helvetica, 10, PdfFontStyle.Regular);
			PdfStringFormat centeredFormat = new PdfStringFormat();
			// The text is centered within the 500-wide box starting at x 10, with right-to-left
			// direction set.
			centeredFormat.TextDirection = PdfTextDirection.RightToLeft;
			centeredFormat.Alignment = PdfTextAlignment.Center;

			int lineheight = 20;
			graphics.DrawString(title, font, PdfBrushes.Black, new RectangleF(pdfOrigineX, pdfOrigineY, pdfWidth, lineheight), centeredFormat);
			pdfOrigineY += lineheight;
			pdfOrigineY += 5;
			graphics.DrawString(date, fontDate, PdfBrushes.Black, new RectangleF(pdfOrigineX, pdfOrigineY, pdfWidth, lineheight), centeredFormat);
			pdfOrigineY += lineheight;
			pdfOrigineY += 5;

			if (File.Exists(logopath))
			{
				PdfBitmap Logo = new PdfBitmap(logopath);
				// The logo goes at x 0, y 710 (pdfHeight plus 60), just below the annotation's
				// bottom edge at 700.
				graphics.DrawImage(Logo, 0, pdfHeight + 60);
			}
			Pdf3DAnnotation pdf3DAnnotation = new Pdf3DAnnotation(new RectangleF(pdfOrigineX, pdfOrigineY, pdfWidth, pdfHeight), u3dpath);
			Pdf3DActivation activationDictionary = new Pdf3DActivation();
			// The 3D content is activated as soon as the page opens, with the viewer toolbar
			// shown.
			activationDictionary.ActivationMode = Pdf3DActivationMode.PageOpen;
			activationDictionary.ShowToolbar = true;
			pdf3DAnnotation.Activation = activationDictionary;
			pdf3DAnnotation.AnnotationFlags = PdfAnnotationFlags.Default;
			pdf3DAnnotation.Author = "Privilio Cad Engine";

			CreateViews(pdf3DAnnotation, viewsParameters);

			page.Annotations.Add(pdf3DAnnotation);
			doc.Save(pdfpath);
			doc.Close(true);
		}

		/// <summary>
		/// Turns numbers written with either '.' or ',' into a double under the current culture; a
		/// null or empty string gives 0. When both marks occur, the one appearing earlier is
		/// treated as a thousands mark and removed: "1,234.5" becomes "1234.5". The remaining marks
		/// then become the culture's decimal separator, so "1234.5" turns into "1234,5" where ','
		/// is the separator. If the current-culture parse fails, an invariant parse is tried, and
		/// that one can throw.
		/// </summary>
		public static double ToDouble(string s)
		{
			if (string.IsNullOrEmpty(s))
				return 0;
			s = s.Replace(System.Globalization.NumberFormatInfo.CurrentInfo.CurrencySymbol, string.Empty);
			s = s.Replace(CultureInfo.CurrentCulture.NumberFormat.PercentSymbol, string.Empty);
			if (s.Contains(".") && s.Contains(","))
			{
				s = s.Replace(s.LastIndexOf('.') > s.LastIndexOf(',') ? "," : ".", string.Empty);
			}
			s = s.Replace(".", CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator);
			s = s.Replace(",", CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator);
			try
			{
				return System.Convert.ToDouble(s);
			}
			catch (Exception)
			{
				return Double.Parse(s, CultureInfo.InvariantCulture);
			}
		}

		/// <summary>
		/// A null Views string yields no views; otherwise each '|'-separated segment becomes one
		/// view added to the annotation.
		/// </summary>
		private void CreateViews(Pdf3DAnnotation pdf3dAnnotation, string viewsParameters)
		{
			string[] views = viewsParameters == null ? new string[0] : viewsParameters.Split('|');
			foreach (var param in views)
			{
				string ViewName = Privilio.StringTools.Helper.Extract(param, "name", "{", "}");
				string LightingType = Privilio.StringTools.Helper.Extract(param, "lighting", "{type=", "}");
				string RenderMode = Privilio.StringTools.Helper.Extract(param, "rendermode", "{type=", "}");
				string BackgroundRgb = Privilio.StringTools.Helper.Extract(param, "background", "{fillcolor={rgb ", "}}");
				string CameraToWorldMatrix = Privilio.StringTools.Helper.Extract(param, "camera2world", "{", "}");
				// Splitting removed every '|', so one is appended to give the cameradistance value
				// a closing delimiter at the end of the segment. That value is used as the view's
				// CenterOfOrbit.
				string CenterOfOrbit = Privilio.StringTools.Helper.Extract(param + "|", "cameradistance", "=", "|");
				Pdf3DLighting lighting = new Pdf3DLighting();
				// Only "CAD" and "White" set a lighting style; any other value leaves the
				// Pdf3DLighting default.
				if (LightingType == "CAD")
				{
					lighting.Style = Pdf3DLightingStyle.CAD;
				}
				else if (LightingType == "White")
				{
					lighting.Style = Pdf3DLightingStyle.White;
				}

				Pdf3DRendermode rendermode = new Pdf3DRendermode();
				// Solid is the fallback for an empty or unrecognized render mode name; names must
				// match exactly, including case.
				rendermode.Style = Pdf3DRenderStyle.Solid;
				if (RenderMode == "Solid")
				{
					rendermode.Style = Pdf3DRenderStyle.Solid;
				}
				else if (RenderMode == "SolidWireframe")
				{
					rendermode.Style = Pdf3DRenderStyle.SolidWireframe;
				}
				else if (RenderMode == "Transparent")
				{
					rendermode.Style = Pdf3DRenderStyle.Transparent;
				}
				else if (RenderMode == "TransparentWireframe")
				{
					rendermode.Style = Pdf3DRenderStyle.TransparentWireframe;
				}
				else if (RenderMode == "BoundingBox")
				{
					rendermode.Style = Pdf3DRenderStyle.BoundingBox;
				}
				else if (RenderMode == "TransparentBoundingBox")
				{
					rendermode.Style = Pdf3DRenderStyle.TransparentBoundingBox;
				}
				else if (RenderMode == "TransparentBoundingBoxOutline")
				{
					rendermode.Style = Pdf3DRenderStyle.TransparentBoundingBoxOutline;
				}
				else if (RenderMode == "Wireframe")
				{
					rendermode.Style = Pdf3DRenderStyle.Wireframe;
				}
				else if (RenderMode == "ShadedWireframe")
				{
					rendermode.Style = Pdf3DRenderStyle.ShadedWireframe;
				}
				else if (RenderMode == "HiddenWireframe")
				{
					rendermode.Style = Pdf3DRenderStyle.HiddenWireframe;
				}
				else if (RenderMode == "Vertices")
				{
					rendermode.Style = Pdf3DRenderStyle.Vertices;
				}
				else if (RenderMode == "ShadedVertices")
				{
					rendermode.Style = Pdf3DRenderStyle.ShadedVertices;
				}
				else if (RenderMode == "Illustration")
				{
					rendermode.Style = Pdf3DRenderStyle.Illustration;
				}
				else if (RenderMode == "SolidOutline")
				{
					rendermode.Style = Pdf3DRenderStyle.SolidOutline;
				}
				else if (RenderMode == "ShadedIllustration")
				{
					rendermode.Style = Pdf3DRenderStyle.ShadedIllustration;
				}

				Pdf3DBackground background = new Pdf3DBackground();
				background.ApplyToEntireAnnotation = true;
				// Silver is used unless the value has exactly three space-separated parts. Each
				// part is a fraction scaled by 255: 0.5 gives 127.5, which Convert.ToByte rounds
				// to 128. A fraction above 1 exceeds 255 and throws OverflowException.
				PdfColor color = new PdfColor(Color.Silver);
				var rgb = BackgroundRgb.Split(' ');
				if (rgb != null && (rgb.Length == 3))
				{
					color.R = System.Convert.ToByte(255 * ToDouble(rgb[0]));
					color.G = System.Convert.ToByte(255 * ToDouble(rgb[1]));
					color.B = System.Convert.ToByte(255 * ToDouble(rgb[2]));
				}
				background.Color = color;

				Pdf3DView view = new Pdf3DView();

				int i = 0;
				var matrix = CameraToWorldMatrix.Split(' ');
				// The camera matrix is applied only when exactly 12 numbers are given; otherwise
				// the view keeps its default camera.
				if (matrix != null && (matrix.Length == 12))
				{
					float[] cam = new float[12];
					foreach (var item in matrix)
					{
						cam[i++] = (float)ToDouble(item);
					}
					view.CameraToWorldMatrix = cam;
				}
				if (!string.IsNullOrEmpty(CenterOfOrbit))
				{
					view.CenterOfOrbit = (float)ToDouble(CenterOfOrbit);
				}
				view.ExternalName = ViewName;
				view.Background = background;
				view.LightingScheme = lighting;
				view.RenderMode = rendermode;
				// ExternalName is the name shown for the view, while the internal name is a fresh
				// 32-hex-digit GUID, so each view gets a distinct one.
				view.InternalName = Guid.NewGuid().ToString("N");
				pdf3dAnnotation.Views.Add(view);
			}
		}
	}
}
