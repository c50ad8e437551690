using System;
using System.Windows.Forms;

namespace ApplicationSettings
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.Run(new ApplicationSettingsForm());
        }
    }
}
