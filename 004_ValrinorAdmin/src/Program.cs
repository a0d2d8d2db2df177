/*
 * Starts the admin tool. Visual styles and text rendering defaults are set before any window
 * exists, then AdminPaneli runs as the main form.
 */
using System;
using System.Windows.Forms;

namespace Valrinor.Admin
{
    static class Program
    {
        /// <summary>
        /// Uygulamanın ana giriş noktası.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new AdminPaneli());
        }
    }
}
