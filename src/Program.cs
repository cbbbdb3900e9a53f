/*
 * Entry point of the program. It starts the bookshelf window only when
 * ActiveProcess.ShowPrevProcess returns false; otherwise Main returns and the process ends without
 * opening a window.
 */
using System;
using System.Windows.Forms;

namespace prireVan
{
    static class Program
    {
        /// <summary>
        /// アプリケーションのメイン エントリ ポイントです。
        /// </summary>
        [STAThread]
        static void Main()
        {
            if (!ActiveProcess.ShowPrevProcess())
            {
                Application.EnableVisualStyles();
                Application.SetCompatibleTextRenderingDefault(false);
                Application.Run(new Bookshelf());
            }
        }
    }
}
