using System;
using System.Drawing;
using System.Windows.Forms;

namespace OCR_Capture
{
    static class Program
    {
        /// <summary>
        /// The main entry point: the toolbar when a token is saved, else the login form.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            if (new RsaCredentialManager().LoadTokenInfoFromFile() != null)
            {
                Application.Run(new OCR_Capture(new Bitmap(1, 1)));
            }
            else
            {
                Application.Run(new login());
            }
        }
    }
}
