namespace LANNOTRA
{
    // The DL-302 screen shows what the DL-110 screen shows.
    public class frmDL302 : frmDL110
    {
        public frmDL302(CIO io, bool ifOffline) : base(io, ifOffline)
        {
        }
    }
}
