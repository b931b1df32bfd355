using System;
using System.Windows.Forms;

namespace FistStateDetector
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
            // Runs the message loop on this STA thread; the form's timer ticks on it.
            Application.Run(new FistStateDetector());
        }
    }
}
