using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;

namespace Privilio.IO
{
    public class Path
    {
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
        public static bool DirPathExists(string path, bool bVerbose = false)
        {
            if (string.IsNullOrEmpty(path))
            {
                return false;
            }
            bool dirPathExists = System.IO.Directory.Exists(path);
            return dirPathExists;
        }
        public static bool FilePathExists(string path, bool bVerbose = false)
        {
            if (string.IsNullOrEmpty(path))
            {
                return false;
            }
            bool filePathExists = System.IO.File.Exists(path);
            return filePathExists;
        }
        public static string RemoveFileExt(string fileName)
        {
            int lastIndex = fileName.LastIndexOf(".");
            if (lastIndex < 0 || lastIndex < fileName.LastIndexOfAny(new char[] { '/', '\\' }))
            {
                return fileName;
            }
            string scriptName = fileName.Substring(0, lastIndex);
            return scriptName;
        }
        public static string ExtractFileName(string fileName)
        {
            if (string.IsNullOrEmpty(fileName))
            {
                return string.Empty;
            }
            FileInfo fileInfo = new FileInfo(fileName);
            return fileInfo.Name;
        }
        public static string ExtractFileExt(string fileName)
        {
            if (string.IsNullOrEmpty(fileName))
            {
                return string.Empty;
            }
            FileInfo fileInfo = new FileInfo(fileName);
            return fileInfo.Extension;
        }
        public static bool IsJpeg(string path)
        {
            return System.IO.Path.GetExtension(path).ToLower() == ".jpeg".ToLower() || System.IO.Path.GetExtension(path).ToLower() == ".jpg".ToLower();
        }
        public static bool IsPng(string path)
        {
            return System.IO.Path.GetExtension(path).ToLower() == ".Png".ToLower();
        }
        public static bool IsBmp(string path)
        {
            return System.IO.Path.GetExtension(path).ToLower() == ".Bmp".ToLower();
        }


        public static bool IsPdf(string path)
        {
            return System.IO.Path.GetExtension(path).ToLower() == ".pdf".ToLower();
        }

        public static bool IsEmf(string path)
        {
            return System.IO.Path.GetExtension(path).ToLower() == ".Emf".ToLower();
        }

        public static bool IsWmf(string path)
        {
            return System.IO.Path.GetExtension(path).ToLower() == ".Wmf".ToLower();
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
            return System.IO.Path.GetExtension(path).ToLower() == ".cat".ToLower();
        }
        public static bool IsDico(string path)
        {
            return System.IO.Path.GetExtension(path).ToLower() == ".lng".ToLower();
        }
        public static bool IsCsharp(string path)
        {
            return System.IO.Path.GetExtension(path).ToLower() == ".cs".ToLower();
        }
        public static bool IsVbDotNet(string path)
        {
            return System.IO.Path.GetExtension(path).ToLower() == ".vb".ToLower();
        }
        public static bool IsJavascript(string path)
        {
            return System.IO.Path.GetExtension(path).ToLower() == ".js".ToLower();
        }
        public static bool IsCSV(string path)
        {
            return System.IO.Path.GetExtension(path).ToLower() == ".csv".ToLower();
        }
        public static bool IsXLSX(string path)
        {
            return System.IO.Path.GetExtension(path).ToLower() == ".xlsx".ToLower();
        }
        public static bool IsXLS(string path)
        {
            return System.IO.Path.GetExtension(path).ToLower() == ".xls".ToLower();
        }
        public static bool IsSCN(string path)
        {
            return System.IO.Path.GetExtension(path).ToLower() == ".scn".ToLower();
        }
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
