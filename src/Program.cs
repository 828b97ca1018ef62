/*
 * Starts the application on a single-threaded apartment thread with visual styles enabled and runs
 * Form1 until it closes.
 */
using System;
using System.Windows.Forms;

namespace PELVIRIX
{
    static class Program
    {
        /// <summary>
        /// このアプリケーションのメインとなるエントリ ポイントです。
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new Form1());
        }
    }
}
