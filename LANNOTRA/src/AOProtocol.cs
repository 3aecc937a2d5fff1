namespace LANNOTRA
{
    // Commands, DCON form / Modbus form (N the channel in hex).
    //   output of N    $AA6N -> !AA+0000.00, #AAN+0000.00 -> >  / hundredths in holding registers
    //                                                             0300 + 2N and 0301 + 2N
    public class AOProtocol
    {
        public static short ReadAO(CIO io, ref CmdDebug dbg, short ch, ref double value)
        {
            return Protocol.GetValue(io, ref dbg, "$6" + ch.ToString("X"), 0x300 + 2 * ch, ref value);
        }

        public static short SetAO(CIO io, ref CmdDebug dbg, short ch, double value)
        {
            return Protocol.SetValue(io, ref dbg, "#" + ch.ToString("X"), 0x300 + 2 * ch, value);
        }
    }
}
