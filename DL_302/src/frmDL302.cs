/*
 * Turns the frmDL110 screen into a DL-302 screen by overriding its three hooks. The ambient row
 * reads AI channel ChCO2, and the offset box reads and writes the CO2 offset through AIProtocol.
 */
namespace LANNOTRA
{
    // The DL-302 screen is the DL-110 screen with CO2 and its offset in place of ambient light.
    public class frmDL302 : frmDL110
    {
        private short ChCO2 = 5;

        public frmDL302(CIO io, bool ifOffline) : base(io, ifOffline)
        {
            lbAmbient.Text = "CO2 (ppm)";
        }

        protected override void ReadLight(ref CmdDebug cmdDebug)
        {
            float value = 0;
            short status = 0;
            // A failed read replaces the text with Error instead of leaving the last value.
            if (AIProtocol.ReadAI(gIO, ref cmdDebug, ChCO2, 0, 14, ref value, ref status) == 0)
                txtAIAmbient.Text = value.ToString();
            else
                txtAIAmbient.Text = "Error";
        }

        protected override void GetLuxOffset()
        {
            double value = 0;
            CmdDebug cmdDebug = new CmdDebug("GetCO2Offset");
            // On failure the box keeps whatever it showed before.
            if (AIProtocol.GetCO2Offset(gIO, ref cmdDebug, ref value) == 0)
                txtLuxOffset.Text = Utility.Double2Str(value, 3, 0);
        }

        protected override short SetLuxOffset(ref CmdDebug cmdDebug, double offset)
        {
            return AIProtocol.SetCO2Offset(gIO, ref cmdDebug, offset);
        }
    }
}
