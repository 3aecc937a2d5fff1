using System;
using System.Windows.Forms;

namespace LANNOTRA
{
    public class Auto_Config_W32 : IPlugin
    {
        public void Execute(CIO io, bool ifOffline)
        {
            try
            {
                frm_AutoConfig frm = new frm_AutoConfig();
                frm.ShowDialog();
                frm.Dispose();
            }
            catch (Exception e)
            {
                EventCenter.Raise(io.module.ID + "Load Form Failed", e.Message);
            }
        }
    }
}
