namespace LANNOTRA
{
    // The DL-10 screen shows what the DL-110 screen shows.
    public class frmDL10 : frmDL110
    {
        public frmDL10(CIO io, bool ifOffline) : base(io, ifOffline)
        {
        }
    }
}
