/*
 * Picks a configuration form for the current module by its ID and shows it modally. The IO object
 * and the offline flag are passed on to that form. Any exception raised while building or showing
 * a form is caught and reported through EventCenter, so it does not reach the caller.
 */
using System;
using System.Windows.Forms;

namespace LANNOTRA
{
    public class DL_302 : IPlugin
    {
        public void Execute(CIO io, bool ifOffline)
        {
            // An ID that matches none of the branches below, including an unknown one, falls
            // through to frmDL302.
            try
            {
                // This is a substring match and is checked before the exact-ID tests, so any ID
                // that contains CL21 anywhere, e.g. "CL21A", opens frmCL212.
                if (io.module.ID.IndexOf("CL21") >= 0)
                {
                    using (frmCL212 frm = new frmCL212(io, ifOffline))
                    {
                        // The using block disposes the form once ShowDialog returns, whichever way
                        // the dialog was closed.
                        if (frm.ShowDialog() == DialogResult.OK)
                            frm.Text = io.module.ID + "====[" + io.module.Firmware + "]";
                    }
                }

                else if (io.module.ID == "DL10")
                    using (frmDL10 frm = new frmDL10(io, ifOffline))
                    {
                        if (frm.ShowDialog() == DialogResult.OK)
                            frm.Text = io.module.ID + "====[" + io.module.Firmware + "]";
                    }

                else if (io.module.ID == "DL110" || io.module.ID == "DL110E")
                    using (frmDL110 frm = new frmDL110(io, ifOffline))
                    {
                        if (frm.ShowDialog() == DialogResult.OK)
                            frm.Text = io.module.ID + "====[" + io.module.Firmware + "]";
                    }

                else
                    using (frmDL302 frm = new frmDL302(io, ifOffline))
                        if (frm.ShowDialog() == DialogResult.OK)
                            frm.Text = io.module.ID + "====[" + io.module.Firmware + "]";
            }
            catch (Exception ex)
            {
                // The event name joins the module ID directly to the text with no separator, e.g.
                // "DL10Load Form Failed".
                EventCenter.Raise(io.module.ID + "Load Form Failed", ex.Message);
            }
        }
    }//end public class DL_302
}
