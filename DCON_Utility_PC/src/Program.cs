using System;
using System.Threading;
using System.Windows.Forms;

namespace DCON_Utility_PC
{
    public class Program
    {
        [STAThread]
        static void Main()
        {
            Application.ThreadException += new ThreadExceptionEventHandler(OnThreadException);
            Application.Run(new frmMain());
        }

        // An exception that an event handler does not catch is shown, and the program goes on.
        static void OnThreadException(object sender, ThreadExceptionEventArgs e)
        {
            MessageBox.Show(e.Exception.Message, e.Exception.GetType().Name);
        }
    }
}
