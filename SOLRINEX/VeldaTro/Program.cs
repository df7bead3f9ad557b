/*
 * Gates startup on the framework check. IntegrationManager runs only when the registry reports 4.8
 * or later. Otherwise an error box shows the detected label.
 */
using System;
using System.Windows.Forms;

namespace SOLRINEX.VeldaTro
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

            DotNetCheckResult result = GetDotNetVersion.DotNetVersionOK();
            
            if (result.DotNetOK)
                    {
                Application.Run(new IntegrationManager());
            }
            else
            {
                // Main returns once the box is dismissed, so the application exits without opening
                // a window.
                System.Windows.Forms.MessageBox.Show(".Net Version "+ result.DotNetVersion+ " detected. .Net Version 4.8 is required to run VeldaTro", "Unable to start VeldaTro",MessageBoxButtons.OK,MessageBoxIcon.Error);
            }
        }
    }
}
