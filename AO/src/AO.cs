/*
 * Shows the UI_AO dialog modally for one module, then disposes it. An exception while building or
 * showing the dialog goes to EventCenter.Raise under the module ID, not to the caller.
 */
using System;
using System.Windows.Forms;
using System.Resources;


namespace LANNOTRA
{
    public class AO : IPlugin
    {
        public void Execute(CIO io, bool ifOffline)
        {
            try
            {
                UI_AO form = new UI_AO(io, ifOffline);
                if (form.ShowDialog() == DialogResult.OK)
                    form.Text = io.module.ID + "====[" + io.module.Firmware + "]";
                form.Dispose();
            }
            catch (Exception er)
            {
                EventCenter.Raise(io.module.ID + " Load Form Failed", er.Message);
            }
        }
    }
}
