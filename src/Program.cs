/*
 * Starts the application by running FormMain on a single-threaded apartment thread. When the run
 * ends, normally or through an exception, the finally block disposes the form and calls
 * Application.Exit.
 */
using System;
using System.Windows.Forms;

namespace ImageComparer
{
    static class Program
    {
        /// <summary>
        /// Główny punkt wejścia dla aplikacji.
        /// </summary>
        private static FormMain form;
        [STAThread]
        static void Main()
        {
            try
            {
                form = new FormMain();
                form.FormClosed += form_FormClosed;
                Application.Run(form);
            }
            finally
            {
                if (form != null)
                    form.Dispose();
                Application.Exit();
            }
        }
        static void form_FormClosed(object sender, FormClosedEventArgs e)
        {
            Application.Exit();
        }
    }
}
