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
            Application.Run(new home());
        }
    }
}
