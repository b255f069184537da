/*
 * Starts the application. It exits with an error box when macro.txt is missing from the working
 * directory, and it allows only one running copy per executable path. Otherwise it first runs the
 * setting form if setup is not done, then the touch-guard form or the button form.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Threading;
using System.Reflection;

namespace TouchKeyboard
{
    static class Program
    {
        /// <summary>
        /// アプリケーションのメイン エントリ ポイントです。
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Console.WriteLine(0xa0);
            if (File.Exists("./macro.txt") == false)
            {
                MessageBox.Show(null, Properties.Resources.マクロ定義ファイルが見つかりません, "エラー", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return;
            }

            // The mutex name is the upper-cased assembly path with backslashes removed, and
            // WaitOne(0) returns at once instead of blocking.
            var mutex = new Mutex(false, Assembly.GetExecutingAssembly().Location.ToUpper().Replace("\\", ""));
            if (!mutex.WaitOne(0, false))
            {
                //作業対象は存在しています。
                //再読み込み依頼
                var client = new IPCClient();
                // A second copy asks the running one to reload through IPC and exits.
                client.RemoteObject.RiseOnMessage("update");
                return;

            }
            if (Setting.Instance.Init == false)
            {
                // Blocks until the setting form closes; the next check then reads
                // Setting.Instance.
                Application.Run(new SettingForm());
            }
            if (Setting.Instance.IsTouchGuard)
            {
                Application.Run(new TouchGuardForm());
            }
            else
            {
                Application.Run(new ButtonForm()
                {
                    ShowInTaskbar = Setting.Instance.ShowInTaskbar
                });

            }
            mutex.ReleaseMutex();
        }
    }

}
