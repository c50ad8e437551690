/*
 * Opens Windows Explorer on a path, selecting the file when the path is a file; it does nothing
 * when the path does not exist.
 */
using System.Diagnostics;

namespace Privilio.IO
{
    public class Explorer
    {
        public static void ShowFile(string filepath)
        {
            if (System.IO.File.Exists(filepath))
            {
                // The "/select," switch opens the parent folder with this file highlighted. The
                // quotes keep paths with spaces intact.
                Process.Start("explorer.exe", "/select, \"" + filepath + "\"");
            }
            else if (System.IO.Directory.Exists(filepath))
            {
                Explorer.ShowDir(filepath);
            }
        }

        public static void ShowDir(string dirpath)
        {
            if (System.IO.Directory.Exists(dirpath))
            {
                Process.Start("explorer.exe", dirpath);
            }
        }
    }
}
