using System;
using System.Windows.Forms;
using sync.HOME;

namespace sync
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            // A handler's error (such as starting a Windows-only program) is written, not fatal.
            Application.SetUnhandledExceptionMode(UnhandledExceptionMode.CatchException);
            Application.ThreadException += (sender, e) => Myf.writeError(e.Exception.ToString());
            home window = new home();
            // Under Mono a menu shortcut's error leaves the loop past ThreadException: it is written
            // and the loop goes on.
            while (!window.IsDisposed)
            {
                try
                {
                    Application.Run(window);
                }
                catch (Exception ex)
                {
                    Myf.writeError(ex.ToString());
                }
            }
        }
    }
}
