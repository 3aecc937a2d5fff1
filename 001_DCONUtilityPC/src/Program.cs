using System;
using System.Windows.Forms;

namespace DCON_Utility_PC
{
    public class Program
    {
        [STAThread]
        static void Main()
        {
            Application.Run(new frmMain());
        }
    }
}
