/*
 * Represents one file as a separate folder and name, with FilePath joining and splitting them. It
 * also offers extension checks passed to Path, an existence test, and a lock probe. The extension
 * checks and the lock probe use the current FilePath, so edits to FileDir or FileName take effect
 * at once.
 */
using System;
using System.IO;

namespace Privilio.IO
{
    public class File : IDisposable
    {
        public string FileDir{get;set;}
        public string FileName { get;  set; }
        public string FileExtension { get { return System.IO.Path.GetExtension(FileName); } }
        /// <summary>
        /// The getter combines folder and name. The setter ignores null or empty values and
        /// otherwise splits the value, so "C:\a\b.txt" sets FileDir "C:\a" and FileName "b.txt".
        /// </summary>
        public string FilePath { get { return System.IO.Path.Combine(FileDir, FileName); } set { if (value != null && !string.IsNullOrEmpty(value)) { FileDir = System.IO.Path.GetDirectoryName(value); FileName = System.IO.Path.GetFileName(value); } } }
        public class Extension
        {
            public const string Alk = ".alk";
            public const string Dll = ".dll";
            public const string Vb = ".vb";
            public const string Cs = ".cs";
            public const string Csv = ".csv";
            public const string Xlsx = ".xlsx";
            public const string Xls = ".xls";
            public const string Pdf = ".pdf";
            public const string Jpeg = ".jpeg";
            public const string Jpg = ".jpg";
            public const string Png = ".png";
            public const string Bmp = ".bmp";
            public const string Js = ".js";
            public const string Doc = ".doc";
            public const string Docx = ".docx";
            public const string Dot = ".dot";
            public const string Dotx = ".dotx";
            public const string Html = ".html";
            /// <summary>
            /// This one is a suffix that includes a name part, not just an extension.
            /// </summary>
            public const string OutDocx = "-out.docx";
            public const string Rtf = ".rtf";
            public const string Epub = ".epub";
            public const string Emf = ".emf";
            public const string Wmf = ".Wmf";
            public const string Cat = ".cat";
            public const string Lng = ".lng";
            public const string Scn = ".scn";
            public const string Txt = ".txt";
            public const string Log = ".Log";
        }
        public File(string  fileDir, string fileName)
        {
            FileDir = fileDir;
            // Keeps only the name part, so a fileName passed as "sub\x.csv" stores "x.csv" and
            // drops "sub".
            FileName = System.IO.Path.GetFileName(fileName);
        }
        public static void Delete(string filePath)
        {
            if (System.IO.File.Exists(filePath))
            {
                System.IO.File.Delete(filePath);
            }
        }
        public File(string filePath)
        {
            // Starting both fields empty means an empty filePath, which the FilePath setter
            // ignores, leaves them empty rather than null.
            FileDir = string.Empty;
            FileName = string.Empty;
            FilePath = filePath;
        }
        public void Dispose()
        {
            Clear();
        }

        public void Clear()
        {
        }
        /// <summary>
        /// Path.ChangeExtension adds a leading dot when it is missing. Passing "csv" turns "a.txt"
        /// into "a.csv", yet FileExtension ".csv" differs from "csv", so the method returns false.
        /// Passing ".csv" returns true.
        /// </summary>
        public bool ChangeExtension(string extension)
        {
            FileName = System.IO.Path.ChangeExtension(FileName, extension);
            return this.FileExtension == extension;
        }
        public bool IsCSV()
        {
           return Privilio.IO.Path.IsCSV(FilePath);
        }
        public bool IsXLSX()
        {
            return Privilio.IO.Path.IsXLSX(FilePath);
        }
        public bool IsXLS()
        {
            return Privilio.IO.Path.IsXLS(FilePath);
        }
        public bool IsSCN()
        {
            return Privilio.IO.Path.IsSCN(FilePath);
        }
        
        /// <summary>
        /// Tries to open the file for reading. Any failure, including a denied permission, is
        /// reported as already opened. A missing file reports false, and a stream that did open is
        /// closed in the finally block.
        /// </summary>
        public bool IsAlreadyOpened()
        {
            if (!Exists())
            {
                return false;
            }
            FileStream fs = null;
            try
            {
                fs = System.IO.File.OpenRead(FilePath);
            }
            catch (Exception)
            {
                return true;
            }
            finally
            {
                if (fs != null)
                {
                    fs.Close();
                }
                
            }
            return false;
        }
        public string Diagnostic()
        {
            if (Exists())
            {
               return "SUCCEED " + FilePath;
            }
            return "FAILED "+ FilePath;

        }

        public bool Exists()
        {
            return System.IO.File.Exists(FilePath);
        }
    }
}
