/*
 * Wraps common directory work: deleting a tree, checking for matching files, and creating or
 * checking one stored path. It also defines a file-type record and case-insensitive lookups over
 * collections of it. A Directory instance holds only its path string. Create, Exists and
 * Diagnostic all read that path at call time, so changing DirectoryPath redirects later calls. The
 * static helpers and the Find lookups need no instance and share no state.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace Privilio.IO
{
    public class Directory:IDisposable 
    {
        private string _DirectoryPath;
        public string DirectoryPath { get { return _DirectoryPath; } set { _DirectoryPath = value; } }
        /// <summary>
        /// Deletes the folder's files, then recurses into each subfolder, then removes the folder
        /// itself. That last delete is non-recursive and succeeds only because everything inside is
        /// already gone.
        /// </summary>
        public static void DeleteDirectory(string target_dir)
        {
            string[] files = System.IO.Directory.GetFiles(target_dir);
            string[] dirs = System.IO.Directory.GetDirectories(target_dir);

            foreach (string file in files)
            {
                // Resets attributes before deleting so read-only or hidden files can be removed.
                System.IO.File.SetAttributes(file, FileAttributes.Normal);
                System.IO.File.Delete(file);
            }

            foreach (string dir in dirs)
            {
                DeleteDirectory(dir);
            }

            System.IO.Directory.Delete(target_dir, false);
        }
        /// <summary>
        /// Returns false for a missing directory rather than letting GetFiles throw, and true when
        /// at least one file in the top level matches the pattern, such as "*.csv".
        /// </summary>
        public static bool ContainsFile(string dir, string searchpattern)
        {
            if (!System.IO.Directory.Exists(dir))
            {
                return false;
            }
            DirectoryInfo di = new DirectoryInfo(dir);
            FileInfo[] files = di.GetFiles(searchpattern);
            return (files != null && files.Length > 0);
        }

        public void Dispose()
        {
        }

        /// <summary>
        /// Only stores the path; nothing is created or checked on disk.
        /// </summary>
        public Directory(string dir)
        {
            DirectoryPath = dir;
        }

        public Directory(string dir, bool bAutoCreate)
        {
            DirectoryPath = dir;
            if (bAutoCreate)
            {
                Create();
            }
        }

        /// <summary>
        /// The stored path is dir and subdir joined with the platform separator, for example
        /// "C:\data" plus "out" giving "C:\data\out".
        /// </summary>
        public Directory(string dir, string subdir, bool bAutoCreate)
        {
            DirectoryPath = System.IO.Path.Combine(dir, subdir);
            if (bAutoCreate)
            {
                Create();
            }
        }
        /// <summary>
        /// CreateDirectory also builds missing parent folders and does not fail when the folder
        /// already exists. A null or empty path skips creation, and Exists then reports false.
        /// </summary>
        public bool Create()
        {
            if (!string.IsNullOrEmpty(DirectoryPath))
            {
                System.IO.Directory.CreateDirectory(DirectoryPath);
            }
            return Exists();
        }
        /// <summary>
        /// Returns a status word followed by the path, for example "FAILED C:\data\out" when the
        /// folder is absent.
        /// </summary>
        public string Diagnostic()
        {
            if (Exists())
            {
                return "SUCCEED " + DirectoryPath;
            }
            return "FAILED " + DirectoryPath;

        }

        public bool Exists()
        {
            return System.IO.Directory.Exists(DirectoryPath);
        }
        /// <summary>
        /// Deletes only the files directly inside the folder, leaving subfolders and their contents
        /// in place, and does nothing when the folder is missing.
        /// </summary>
        private void Clear(string aDirectoryPath)
        {
            DirectoryInfo     fDir = new DirectoryInfo(aDirectoryPath);
            if (!System.IO.Directory.Exists(aDirectoryPath))
            {
                return;
            }
            FileInfo[] fFiles = fDir.GetFiles();

            foreach (FileInfo fFile in fFiles)
            {
                fFile.Delete();
            }
        }
    }

    /// <summary>
    /// Describes one file type. FileExt may hold several extensions separated by semicolons, which
    /// the ByExt lookups split apart.
    /// </summary>
    public class ExtentionInfo
    {
        public string FileType;
        public string FileExt;
        public string Description;
        public string SchemeName;
        public string FileName;
        /// <summary>
        /// Leaves every field null, unlike the other constructor, which sets FileName and
        /// SchemeName to empty strings.
        /// </summary>
        public ExtentionInfo()
        {
        }

        public ExtentionInfo(string AFileType, string AFileExt, string ADescription)
        {
            FileType = AFileType;
            FileExt = AFileExt;
            Description = ADescription;
            FileName = string.Empty;
            SchemeName = string.Empty;
        }
    }
    public class FileType
    {
        public FileType()
        {

        }

        /// <summary>
        /// Each lookup walks the items in order and returns the index of the first match, or -1
        /// when none matches. The list and array overloads behave identically.
        /// </summary>
        public class Find
        {

            public static int ByName(List<ExtentionInfo> LangItems, string name)
            {
                for (int a = 0; a < LangItems.Count; a++)
                {
                    // The third argument makes the comparison ignore case, so "CSharp" matches
                    // "csharp".
                    if (string.Compare(LangItems[a].FileType, name, true) == 0)
                    {
                        return a;
                    }
                }
                return -1;
            }
            public static int ByDesc(List<ExtentionInfo> LangItems, string desc)
            {
                for (int a = 0; a < LangItems.Count; a++)
                {
                    if (string.Compare(LangItems[a].Description, desc, true) == 0)
                    {
                        return a;
                    }
                }
                return -1;
            }
            /// <summary>
            /// Drops the first character of each entry before comparing, without regard to case.
            /// With FileExt ".cs;.vb", an ext of "VB" matches at that item, while ".vb" does not.
            /// Empty entries, such as the one after a trailing semicolon, are skipped.
            /// </summary>
            public static int ByExt(List<ExtentionInfo> LangItems, string ext)
            {
                for (int a = 0; a < LangItems.Count; a++)
                {
                    string exts = LangItems[a].FileExt;
                    if (exts != string.Empty)
                    {
                        string[] Exts = exts.Split(';');
                        foreach (string Ext in Exts)
                        {
                            if (Ext != string.Empty)
                                if (Ext.Substring(1).ToLower() == ext.ToLower())
                                    return a;
                        }
                    }
                }
                return -1;
            }
            public static int ByName(ExtentionInfo[] LangItems, string name)
            {
                for (int a = 0; a < LangItems.Length; a++)
                {
                    if (string.Compare(LangItems[a].FileType, name, true) == 0)
                    {
                        return a;
                    }
                }
                return -1;
            }
            public static int ByDesc(ExtentionInfo[] LangItems, string desc)
            {
                for (int a = 0; a < LangItems.Length; a++)
                {
                    if (string.Compare(LangItems[a].Description, desc, true) == 0)
                    {
                        return a;
                    }
                }
                return -1;
            }
            public static int ByExt(ExtentionInfo[] LangItems, string ext)
            {
                for (int a = 0; a < LangItems.Length; a++)
                {
                    string exts = LangItems[a].FileExt;
                    if (exts != string.Empty)
                    {
                        string[] Exts = exts.Split(';');
                        foreach (string Ext in Exts)
                        {
                            if (Ext != string.Empty)
                                if (Ext.Substring(1).ToLower() == ext.ToLower())
                                    return a;
                        }
                    }
                }
                return -1;
            }


        }
    }
}
