/*
 * Renders an EMF vector image into a BMP raster at a chosen size.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
namespace Privilio.IO
{
    public class ImageConverter
    {
        /// <summary>
        /// Width is required. A height of 0 derives it from the metafile's aspect ratio: an 800 by
        /// 600 metafile with rasterWidth 400 gives a ratio of 1.333 and a height of 300. An empty
        /// rasterPath writes next to the source with a .bmp extension. An existing output is
        /// deleted, or the method returns false when deleteExisting is false. The return value
        /// reports whether the output file exists afterwards.
        /// </summary>
        public static bool EmfTopBmp(
            string emfPath,
            string rasterPath,
            int rasterWidth,
            int rasterHeight = 0,
            bool deleteExisting = true)
        {
            if (!System.IO.File.Exists(emfPath))
            {
                return false;
            }

            string path = rasterPath;
            if (string.IsNullOrEmpty(rasterPath))
            {
                path = System.IO.Path.ChangeExtension(emfPath, ".bmp");
            }
            if (System.IO.File.Exists(path))
            {
                if (!deleteExisting)
                {
                    return false;
                }
                System.IO.File.Delete(path);
            }

            FileStream inFile = new FileStream(
                emfPath
                , FileMode.Open
                , FileAccess.Read
            );
            Metafile mf;
            try
            {
                mf = new Metafile(inFile);
            }
            finally
            {
                inFile.Close();
            }
            if (mf == null)
            {
                return false;
            }

            using (mf)
            {
                // Zero dimensions are rejected before the ratio is computed, which avoids a
                // division by zero.
                if (mf.Width == 0 || mf.Height == 0)
                {
                    return false;
                }

                float imageRatio = (float)mf.Width / mf.Height;

                if (imageRatio == 0)
                {
                    return false;
                }

                Image raster = null;
                if (rasterHeight == 0)
                {
                    raster = new Bitmap(
                        mf,
                        rasterWidth,
                        Convert.ToInt32(rasterWidth / imageRatio));
                }

                else
                {
                    raster = new Bitmap(
                        mf,
                        rasterWidth,
                        rasterHeight);
                }


                using (raster)
                {
                    raster.Save(path, ImageFormat.Bmp);
                }
            }

            return System.IO.File.Exists(path);
        }
    }
}
