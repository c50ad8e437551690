using System.Windows.Forms;
using System.IO;
using System.Diagnostics;

namespace Privilio.IO
{
    public class Explorer
    {
        public static void ShowFile(string filepath)
        {
            if (System.IO.File.Exists(filepath))
            {
                string s = "/select, \"" + filepath + "\"";
                Process.Start("explorer.exe", s);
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
