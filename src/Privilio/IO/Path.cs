/*
 * Static helpers for file paths: creating a file's parent folder, turning URIs into local paths,
 * null-tolerant existence checks, and splitting names and extensions. It also has case-insensitive
 * extension tests, each comparing the lowered last extension against one fixed value.
 * IsImageBitmap and IsImageVectorial group those tests into raster and vector families.
 */
using System;
using System.IO;

namespace Privilio.IO
{
    public class Path
    {
        /// <summary>
        /// Creates the parent folder of a file path, including any missing ancestors, and returns
        /// whether it exists afterwards. A relative path is resolved against the current directory
        /// first.
        /// </summary>
        public static bool CheckAllSubDirExistence(string filePath)
        {
            string di = System.IO.Path.GetDirectoryName(System.IO.Path.GetFullPath(filePath));
            if (!System.IO.Directory.Exists(di))
            {
                System.IO.Directory.CreateDirectory(di);
            }
            return System.IO.Directory.Exists(di);
        }
        public static string ConvertToLocalPath(string path)
        {
            if (string.IsNullOrEmpty(path))
            {
                return string.Empty;
            }

            try
            {
                Uri uri = new Uri(path);
                return uri.LocalPath;
            }

            catch (Exception)
            {
                return path;
            }
        }
        /// <summary>
        /// Null or empty input returns false instead of being passed to the framework check.
        /// </summary>
        public static bool DirPathExists(string path, bool bVerbose = false)
        {
            if (string.IsNullOrEmpty(path))
            {
                return false;
            }
            return System.IO.Directory.Exists(path);
        }
        public static bool FilePathExists(string path, bool bVerbose = false)
        {
            if (string.IsNullOrEmpty(path))
            {
                return false;
            }
            return System.IO.File.Exists(path);
        }
        /// <summary>
        /// Strips from the last dot, but only when that dot falls after the last slash or
        /// backslash: "a/b.txt" becomes "a/b", while "v1.0\readme" stays unchanged.
        /// </summary>
        public static string RemoveFileExt(string fileName)
        {
            int lastIndex = fileName.LastIndexOf(".");
            if (lastIndex < 0 || lastIndex < fileName.LastIndexOfAny(new char[] { '/', '\\' }))
            {
                return fileName;
            }
            return fileName.Substring(0, lastIndex);
        }
        public static string ExtractFileName(string fileName)
        {
            if (string.IsNullOrEmpty(fileName))
            {
                return string.Empty;
            }
            // FileInfo yields the name after the last separator, for example "b.txt" from
            // "C:\a\b.txt".
            FileInfo fileInfo = new FileInfo(fileName);
            return fileInfo.Name;
        }
        public static string ExtractFileExt(string fileName)
        {
            if (string.IsNullOrEmpty(fileName))
            {
                return string.Empty;
            }
            // Extension includes the dot, such as ".txt", and is empty when the name has none.
            FileInfo fileInfo = new FileInfo(fileName);
            return fileInfo.Extension;
        }
        public static bool IsJpeg(string path)
        {
            // Accepts both spellings, so "photo.JPG" and "photo.jpeg" are both true.
            return System.IO.Path.GetExtension(path).ToLower() == ".jpeg" || System.IO.Path.GetExtension(path).ToLower() == ".jpg";
        }
        public static bool IsPng(string path)
        {
            return System.IO.Path.GetExtension(path).ToLower() == ".png";
        }
        public static bool IsBmp(string path)
        {
            return System.IO.Path.GetExtension(path).ToLower() == ".bmp";
        }


        public static bool IsPdf(string path)
        {
            return System.IO.Path.GetExtension(path).ToLower() == ".pdf";
        }

        public static bool IsEmf(string path)
        {
            return System.IO.Path.GetExtension(path).ToLower() == ".emf";
        }

        public static bool IsWmf(string path)
        {
            return System.IO.Path.GetExtension(path).ToLower() == ".wmf";
        }

        public static bool IsImageBitmap(string path)
        {
            return IsPng(path) || IsJpeg(path) || IsBmp(path);
        }
        public static bool IsImageVectorial(string path)
        {
            return IsEmf(path) || IsWmf(path);
        }

        public static bool IsCatalog(string path)
        {
            return System.IO.Path.GetExtension(path).ToLower() == ".cat";
        }
        public static bool IsDico(string path)
        {
            return System.IO.Path.GetExtension(path).ToLower() == ".lng";
        }
        public static bool IsCsharp(string path)
        {
            return System.IO.Path.GetExtension(path).ToLower() == ".cs";
        }
        public static bool IsVbDotNet(string path)
        {
            return System.IO.Path.GetExtension(path).ToLower() == ".vb";
        }
        public static bool IsJavascript(string path)
        {
            return System.IO.Path.GetExtension(path).ToLower() == ".js";
        }
        public static bool IsCSV(string path)
        {
            return System.IO.Path.GetExtension(path).ToLower() == ".csv";
        }
        public static bool IsXLSX(string path)
        {
            return System.IO.Path.GetExtension(path).ToLower() == ".xlsx";
        }
        public static bool IsXLS(string path)
        {
            return System.IO.Path.GetExtension(path).ToLower() == ".xls";
        }
        public static bool IsSCN(string path)
        {
            return System.IO.Path.GetExtension(path).ToLower() == ".scn";
        }
        /// <summary>
        /// Splits only on backslashes. "C:\a\b.txt" gives "C:\a", a path with no backslash gives
        /// "", and "\x" gives "" because the index is 0.
        /// </summary>
        public static string ExtractFileDir(String aDocumentFilePath)
        {
            String fileDir;

            Int32 idx;

            if (aDocumentFilePath.Length == 0)
            {
                return "";
            }

            fileDir = "";

            idx = aDocumentFilePath.LastIndexOf(@"\");
            if (idx > -1)
            {
                fileDir = aDocumentFilePath.Remove(idx);
            }
            return fileDir;
        }
    }
}
