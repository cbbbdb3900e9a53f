/*
 * Keeps the bookshelf to one running copy. ShowPrevProcess looks for another process of this
 * program; when there is one it restores and brings forward that process's main window, hands it
 * the book path of this start (command-line argument 1) as WM_COPYDATA, which Bookshelf.WndProc
 * reads, and returns true so that this start ends without a window.
 */
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Text;

namespace prireVan
{
    /// <summary>
    /// 二重起動を防ぐクラス
    /// </summary>
    public static class ActiveProcess
    {
        // メッセージを番号で定義
        const int WM_COPYDATA = 0x004A;
        // ShowWindowAsync: 最小化されたウインドウを元に戻す
        const int SW_RESTORE = 9;

        [DllImport("user32.dll")]
        private static extern bool ShowWindowAsync(IntPtr hWnd, int nCmdShow);

        [DllImport("user32.dll")]
        private static extern bool SetForegroundWindow(IntPtr hWnd);

        [DllImport("user32.dll")]
        private static extern IntPtr SendMessage(IntPtr hWnd, int msg, IntPtr wParam, ref Bookshelf.COPYDATASTRUCT lParam);

        /// <summary>
        /// 起動中の本棚があれば前面に出し、ファイルパスを渡す
        /// </summary>
        /// <returns>起動中の本棚があればtrue</returns>
        public static bool ShowPrevProcess()
        {
            Process current = Process.GetCurrentProcess();

            foreach (Process prev in Process.GetProcessesByName(current.ProcessName))
            {
                // 自分自身は対象外
                if (prev.Id == current.Id)
                {
                    continue;
                }

                // ウインドウを元のサイズに戻して前面に出す
                IntPtr hWnd = prev.MainWindowHandle;
                ShowWindowAsync(hWnd, SW_RESTORE);
                SetForegroundWindow(hWnd);

                // 起動時にファイルパスが指定されていれば送る
                string[] args = Environment.GetCommandLineArgs();
                if (args.Length > Common.StartFile.SELECTEDFILEINDEX && !string.IsNullOrEmpty(args[Common.StartFile.SELECTEDFILEINDEX]))
                {
                    // WndProc decodes cbData bytes at lpData with Encoding.Default.
                    byte[] data = Encoding.Default.GetBytes(args[Common.StartFile.SELECTEDFILEINDEX]);
                    IntPtr buffer = Marshal.AllocHGlobal(data.Length);
                    try
                    {
                        Marshal.Copy(data, 0, buffer, data.Length);
                        Bookshelf.COPYDATASTRUCT cds = new Bookshelf.COPYDATASTRUCT();
                        cds.cbData = data.Length;
                        cds.lpData = buffer;
                        SendMessage(hWnd, WM_COPYDATA, IntPtr.Zero, ref cds);
                    }
                    finally
                    {
                        Marshal.FreeHGlobal(buffer);
                    }
                }
                return true;
            }
            return false;
        }
    }
}
