/*
 * Shows the logger form as a modal dialog when the plugin runs, then disposes it, reporting any
 * exception through EventCenter.
 */
using System;
using System.Windows.Forms;

namespace LANNOTRA
{
    public class Logger_W32 : IPlugin
    {
        public void Execute(CIO io, bool ifOffline)
        {
            try
            {
                frm_Logger frm = new frm_Logger();                  
                if (frm.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    
                }
                frm.Dispose();
            }
            catch (Exception e)
            {
                // The event name is the module ID with the failure text appended directly, with no
                // separator.
                EventCenter.Raise(io.module.ID + "Load Form Failed", e.Message);
            }
        }
    }
}
