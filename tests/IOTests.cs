/*
 * Exercises the Privilio.IO helpers on real files under a temporary folder: path string functions,
 * the File and Directory wrappers with their SUCCEED/FAILED diagnostics, extension lookup in
 * FileType.Find, Explorer launching, and EMF-to-bitmap conversion. The Explorer test puts a shell
 * script named explorer.exe first on PATH and reads what it logs, so it needs a host with sh and
 * chmod. The EMF input is built byte by byte by WriteEmf rather than read from a stored file.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using Privilio.IO;
using Xunit;

namespace Tests
{
    public class IOTests : IDisposable
    {
        private readonly string root = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "privilio-io-" + Guid.NewGuid().ToString("N"));

        public IOTests()
        {
            System.IO.Directory.CreateDirectory(root);
        }

        public void Dispose()
        {
            System.IO.Directory.Delete(root, true);
        }

        // Paths and files
        [Fact]
        public void PathAndFileHelpers()
        {
            // ExtractFileDir cuts at the last backslash. RemoveFileExt drops only the last
            // extension, so "plan.v2.alk" keeps ".v2". ExtractFileExt keeps the dot.
            Assert.Equal(@"C:\cad", Privilio.IO.Path.ExtractFileDir(@"C:\cad\plan.alk"));
            Assert.Equal("plan.v2", Privilio.IO.Path.RemoveFileExt("plan.v2.alk"));
            Assert.Equal(".alk", Privilio.IO.Path.ExtractFileExt("/x/plan.alk"));
            // Extension checks ignore case.
            Assert.True(Privilio.IO.Path.IsImageBitmap("a.JPG"));
            Assert.True(Privilio.IO.Path.IsImageVectorial("a.emf"));
            Assert.False(Privilio.IO.Path.FilePathExists(""));

            string path = System.IO.Path.Combine(root, "sub", "list.csv");
            // The sub folder does not exist yet; the write below succeeds only because this call
            // creates it.
            Assert.True(Privilio.IO.Path.CheckAllSubDirExistence(path));
            System.IO.File.WriteAllText(path, "a;b");
            using (var file = new Privilio.IO.File(path))
            {
                Assert.True(file.IsCSV());
                // The diagnostic reports SUCCEED followed by the path while the file exists.
                Assert.Equal("SUCCEED " + path, file.Diagnostic());
                Assert.False(file.IsAlreadyOpened());
                // ChangeExtension changes the path the wrapper holds, and the type checks follow
                // it. Diagnostic then reports FAILED for the .xlsx path, the same result the
                // directory test shows for a path with nothing on disk.
                Assert.True(file.ChangeExtension(Privilio.IO.File.Extension.Xlsx));
                Assert.True(file.IsXLSX());
                Assert.Equal("FAILED " + System.IO.Path.ChangeExtension(path, ".xlsx"), file.Diagnostic());
            }
            // The .csv file is still on disk here and is removed through the static helper.
            Privilio.IO.File.Delete(path);
            Assert.False(System.IO.File.Exists(path));
        }

        // Directories and file types
        [Fact]
        public void DirectoryHelpersCreateFindAndDeleteATree()
        {
            // The third argument makes the constructor create the folder, as Exists confirms.
            var dir = new Privilio.IO.Directory(root, "a", true);
            Assert.True(dir.Exists());
            string nested = System.IO.Path.Combine(dir.DirectoryPath, "b", "c");
            System.IO.Directory.CreateDirectory(nested);
            string file = System.IO.Path.Combine(nested, "x.txt");
            System.IO.File.WriteAllText(file, "x");
            // A read-only file deep in the tree; DeleteDirectory is still expected to remove the
            // whole tree.
            System.IO.File.SetAttributes(file, FileAttributes.ReadOnly);
            // ContainsFile takes a search pattern, not a file name.
            Assert.True(Privilio.IO.Directory.ContainsFile(nested, "*.txt"));
            Assert.False(Privilio.IO.Directory.ContainsFile(nested, "*.pdf"));

            Privilio.IO.Directory.DeleteDirectory(dir.DirectoryPath);
            Assert.False(dir.Exists());
            // After deletion the diagnostic turns to FAILED for the same path.
            Assert.Equal("FAILED " + dir.DirectoryPath, dir.Diagnostic());
        }

        [Fact]
        public void FileTypeFindSearchesByNameDescriptionAndExtension()
        {
            var infos = new List<ExtentionInfo>
            {
                new ExtentionInfo("CSharp", ".cs", "C# source"),
                new ExtentionInfo("Basic", ".vb;.bas", "Visual Basic")
            };
            // ByExt ignores case and the missing dot, and matches any item of a
            // semicolon-separated list, giving index 1. Every lookup accepts a list or an array
            // and returns -1 when nothing matches.
            Assert.Equal(1, FileType.Find.ByExt(infos, "BAS"));
            Assert.Equal(0, FileType.Find.ByName(infos, "csharp"));
            Assert.Equal(1, FileType.Find.ByDesc(infos.ToArray(), "visual basic"));
            Assert.Equal(-1, FileType.Find.ByExt(infos.ToArray(), "js"));
        }

        // Show in the file explorer
        [Fact]
        public void ExplorerShowsExistingPathsOnly()
        {
            string bin = System.IO.Path.Combine(root, "bin");
            string log = System.IO.Path.Combine(root, "explorer.log");
            System.IO.Directory.CreateDirectory(bin);
            string fake = System.IO.Path.Combine(bin, "explorer.exe");
            // The script appends its arguments to the log, so each launch of explorer.exe leaves
            // one line there.
            System.IO.File.WriteAllText(fake, "#!/bin/sh\necho \"$*\" >> '" + log + "'\n");
            // The script must be executable to be found and run through PATH.
            System.Diagnostics.Process.Start("chmod", "+x " + fake).WaitForExit();
            string savedPath = Environment.GetEnvironmentVariable("PATH");
            // Putting bin first makes explorer.exe resolve to the script. PATH is shared by the
            // whole process, so the finally block restores it.
            Environment.SetEnvironmentVariable("PATH", bin + System.IO.Path.PathSeparator + savedPath);
            try
            {
                // Paths that do not exist must not launch anything, so only the third call should
                // reach the log.
                Explorer.ShowFile(System.IO.Path.Combine(root, "missing.pdf"));
                Explorer.ShowDir(System.IO.Path.Combine(root, "missing"));
                string shown = System.IO.Path.Combine(root, "shown.pdf");
                System.IO.File.WriteAllText(shown, "");
                Explorer.ShowFile(shown);
                // The launch does not wait for the script, so the test polls up to 50 × 100 ms = 5
                // s for the log to appear. It then waits 200 ms more so that a late extra line
                // would also show.
                for (int i = 0; i < 50 && !System.IO.File.Exists(log); i++)
                {
                    Thread.Sleep(100);
                }
                Thread.Sleep(200);
                // Exactly one line is expected: the /select, switch followed by the full path of
                // the existing file.
                Assert.Equal(new[] { "/select, " + shown }, System.IO.File.ReadAllLines(log));
            }
            finally
            {
                Environment.SetEnvironmentVariable("PATH", savedPath);
            }
        }

        // EMF to bitmap
        [Fact]
        public void EmfTopBmpRastersAMetafile()
        {
            string emf = WriteEmf();
            string bmp = System.IO.Path.Combine(root, "plan.bmp");
            // A 50-pixel width on a 200 × 100 picture keeps the 2:1 ratio, giving a height of 25.
            Assert.True(ImageConverter.EmfTopBmp(emf, bmp, 50));
            // BMP files begin with the ASCII bytes BM.
            Assert.Equal("BM", System.Text.Encoding.ASCII.GetString(System.IO.File.ReadAllBytes(bmp), 0, 2));
            using (var image = new System.Drawing.Bitmap(bmp))
            {
                Assert.Equal(50, image.Width);
                Assert.Equal(25, image.Height);
                // The middle pixel lies inside the filled red shape, so its red channel is at full
                // strength.
                Assert.Equal(255, image.GetPixel(25, 12).R);
            }
        }

        [Fact]
        public void EmfTopBmpRefusesAMissingInputAndAKeptOutput()
        {
            string bmp = System.IO.Path.Combine(root, "plan.bmp");
            // A missing input returns false.
            Assert.False(ImageConverter.EmfTopBmp(System.IO.Path.Combine(root, "none.emf"), bmp, 50));
            System.IO.File.WriteAllText(bmp, "old");
            // With the final argument false, an existing output is kept: the call returns false
            // and the old content stays.
            Assert.False(ImageConverter.EmfTopBmp(WriteEmf(), bmp, 50, 0, false));
            Assert.Equal("old", System.IO.File.ReadAllText(bmp));
        }

        // A 200 x 100 pixel EMF: header, a red brush made and selected, one filled polygon, end of file.
        private string WriteEmf()
        {
            // BinaryWriter writes little-endian values, the byte order EMF records use. The header
            // and body go out as 32-bit integers, the next block as 16-bit values and the end
            // record last, back to back in one stream.
            var records = new MemoryStream();
            var w = new BinaryWriter(records);
            int[] header = { 1, 88, 0, 0, 199, 99, 0, 0, 5291, 2646, 0x464D4520, 0x10000, 188, 5, 2, 0, 0, 0, 1024, 768, 270, 203 };
            int[] body = { 39, 24, 1, 0, 0xFF, 0, 37, 12, 1, 86, 44, 10, 10, 190, 90, 4 };
            foreach (int v in header) w.Write(v);
            foreach (int v in body) w.Write(v);
            foreach (short v in new short[] { 10, 10, 190, 10, 190, 90, 10, 90 }) w.Write(v);
            foreach (int v in new[] { 14, 20, 0, 16, 20 }) w.Write(v);
            string path = System.IO.Path.Combine(root, "plan.emf");
            // The whole stream becomes the file, and its path is returned to the conversion calls.
            System.IO.File.WriteAllBytes(path, records.ToArray());
            return path;
        }
    }
}
