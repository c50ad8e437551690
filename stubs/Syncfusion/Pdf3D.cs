/*
 * Stand-in for Syncfusion.Pdf.Interactive (not served): the 3D annotation that CadIOPdf makes,
 * written as ISO 32000-1 section 13.6 has it: a /3D annotation over the rectangle, its /3DD a 3D
 * stream of subtype /U3D holding the .u3d file's bytes with one /3DView per view in /VA, and its
 * activation in /3DA.
 */
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using PdfSharp.Pdf;
using Syncfusion.Pdf.Graphics;

namespace Syncfusion.Pdf.Interactive
{
    public enum PdfAnnotationFlags
    {
        Default = 0
    }

    /// <summary>
    /// Only PageOpen exists in this stub; Syncfusion's enum also has ExplicitActivation and
    /// PageVisible.
    /// </summary>
    public enum Pdf3DActivationMode
    {
        PageOpen
    }

    public enum Pdf3DLightingStyle
    {
        CAD,
        White
    }

    public enum Pdf3DRenderStyle
    {
        Solid,
        SolidWireframe,
        Transparent,
        TransparentWireframe,
        BoundingBox,
        TransparentBoundingBox,
        TransparentBoundingBoxOutline,
        Wireframe,
        ShadedWireframe,
        HiddenWireframe,
        Vertices,
        ShadedVertices,
        Illustration,
        SolidOutline,
        ShadedIllustration
    }

    public class PdfAnnotationCollection : List<PdfAnnotation>
    {
    }

    public abstract class PdfAnnotation
    {
        public PdfAnnotationFlags AnnotationFlags { get; set; }
        public string Author { get; set; }

        internal abstract void WriteTo(PdfSharp.Pdf.PdfPage page);
    }

    public class Pdf3DActivation
    {
        public Pdf3DActivationMode ActivationMode { get; set; }
        public bool ShowToolbar { get; set; }
    }

    public class Pdf3DBackground
    {
        public bool ApplyToEntireAnnotation { get; set; }
        public PdfColor Color { get; set; }
    }

    public class Pdf3DLighting
    {
        public Pdf3DLightingStyle Style { get; set; }
    }

    public class Pdf3DRendermode
    {
        public Pdf3DRenderStyle Style { get; set; }
    }

    public class Pdf3DView
    {
        public float[] CameraToWorldMatrix { get; set; }
        public float CenterOfOrbit { get; set; }
        public string ExternalName { get; set; }
        public string InternalName { get; set; }
        public Pdf3DBackground Background { get; set; }
        public Pdf3DLighting LightingScheme { get; set; }
        public Pdf3DRendermode RenderMode { get; set; }
    }

    public class Pdf3DAnnotation : PdfAnnotation
    {
        private readonly RectangleF bounds;
        private readonly string u3dPath;

        public Pdf3DAnnotation(RectangleF rectangle, string filename)
        {
            bounds = rectangle;
            u3dPath = filename;
            Views = new List<Pdf3DView>();
        }

        public Pdf3DActivation Activation { get; set; }

        public List<Pdf3DView> Views { get; private set; }

        internal override void WriteTo(PdfSharp.Pdf.PdfPage page)
        {
            PdfSharp.Pdf.PdfDocument document = page.Owner;
            PdfDictionary stream = new PdfDictionary(document);
            stream.Elements.SetName("/Type", "/3D");
            stream.Elements.SetName("/Subtype", "/U3D");
            stream.CreateStream(File.ReadAllBytes(u3dPath));
            PdfArray views = new PdfArray(document);
            foreach (Pdf3DView view in Views)
            {
                views.Elements.Add(ViewDictionary(view));
            }
            stream.Elements["/VA"] = views;
            document.Internals.AddObject(stream);

            double height = page.Height.Point;
            PdfDictionary annotation = new PdfDictionary(document);
            annotation.Elements.SetName("/Type", "/Annot");
            annotation.Elements.SetName("/Subtype", "/3D");
            annotation.Elements["/Rect"] = new PdfArray(document, new PdfReal(bounds.Left), new PdfReal(height - bounds.Bottom), new PdfReal(bounds.Right), new PdfReal(height - bounds.Top));
            annotation.Elements.SetInteger("/F", (int)AnnotationFlags);
            annotation.Elements.SetString("/T", Author ?? string.Empty);
            annotation.Elements.SetReference("/3DD", stream);
            if (Activation != null)
            {
                PdfDictionary activation = new PdfDictionary(document);
                activation.Elements.SetName("/A", "/PO");
                activation.Elements.SetBoolean("/TB", Activation.ShowToolbar);
                annotation.Elements["/3DA"] = activation;
            }
            if (Views.Count > 0)
            {
                annotation.Elements.SetInteger("/3DV", 0);
            }
            document.Internals.AddObject(annotation);

            PdfArray annotations = page.Elements.GetArray("/Annots");
            if (annotations == null)
            {
                annotations = new PdfArray(document);
                page.Elements["/Annots"] = annotations;
            }
            annotations.Elements.Add(annotation.Reference);
        }

        private static PdfDictionary ViewDictionary(Pdf3DView view)
        {
            PdfDictionary dictionary = new PdfDictionary();
            dictionary.Elements.SetName("/Type", "/3DView");
            dictionary.Elements.SetString("/XN", view.ExternalName ?? string.Empty);
            dictionary.Elements.SetString("/IN", view.InternalName ?? string.Empty);
            if (view.CameraToWorldMatrix != null)
            {
                dictionary.Elements.SetName("/MS", "/M");
                dictionary.Elements["/C2W"] = Numbers(view.CameraToWorldMatrix);
            }
            dictionary.Elements.SetReal("/CO", view.CenterOfOrbit);
            if (view.Background != null && view.Background.Color != null)
            {
                PdfColor color = view.Background.Color;
                PdfDictionary background = new PdfDictionary();
                background.Elements.SetName("/Type", "/3DBG");
                background.Elements.SetName("/Subtype", "/SC");
                background.Elements["/C"] = Numbers(new[] { color.R / 255f, color.G / 255f, color.B / 255f });
                background.Elements.SetBoolean("/EA", view.Background.ApplyToEntireAnnotation);
                dictionary.Elements["/BG"] = background;
            }
            if (view.LightingScheme != null)
            {
                dictionary.Elements["/LS"] = Typed("/3DLightingScheme", view.LightingScheme.Style.ToString());
            }
            if (view.RenderMode != null)
            {
                dictionary.Elements["/RM"] = Typed("/3DRenderMode", view.RenderMode.Style.ToString());
            }
            return dictionary;
        }

        private static PdfDictionary Typed(string type, string subtype)
        {
            PdfDictionary dictionary = new PdfDictionary();
            dictionary.Elements.SetName("/Type", type);
            dictionary.Elements.SetName("/Subtype", "/" + subtype);
            return dictionary;
        }

        private static PdfArray Numbers(float[] values)
        {
            PdfArray array = new PdfArray();
            foreach (float value in values)
            {
                array.Elements.Add(new PdfReal(value));
            }
            return array;
        }
    }
}
