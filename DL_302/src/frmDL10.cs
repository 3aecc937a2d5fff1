namespace LANNOTRA
{
    // The DL-10 screen is the DL-110 screen without the ambient light row.
    public class frmDL10 : frmDL110
    {
        public frmDL10(CIO io, bool ifOffline) : base(io, ifOffline)
        {
            panel2.Visible = false;
        }

        protected override void ReadLight(ref CmdDebug cmdDebug)
        {
        }

        protected override void GetLuxOffset()
        {
        }
    }
}
