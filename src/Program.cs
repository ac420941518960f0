using System;
using System.Windows.Forms;

namespace AppFullHelp
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            // The startup form is FrmRunArtisan; this structure form does not open at launch.
            Application.Run(new  FrmRunArtisan());
        }
    }
}
