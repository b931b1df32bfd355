/*
 * Entry point that creates the MainScreen window and runs the Windows Forms message loop on it
 * until the application exits.
 */
using System;
using System.Windows.Forms;

namespace QuataDorCapture
{

    class Capture
    {
        static MainScreen form = null;

        private const String PUBLISHING = "input.action.pointing";
        private const String MY_NAME = "Pointing";

        public Capture() {

        }

        ~Capture() {
        }

       
        /// <summary>
        /// Windows Forms needs the single-threaded apartment set here.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {

            form = new MainScreen();
            Application.Run(form);
                        
        }
    }
}
