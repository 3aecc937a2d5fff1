namespace LANNOTRA
{
    // Commands, DCON form / Modbus holding register (03 reads, 06 writes).
    //   frequency gate time    ~AAGT -> !AAN, ~AAGTN (0 0.1 s, 1 1 s)  / 010B
    public class CFProtocol
    {
        public static short GetFreqGateTime_CF(CIO io, ref CmdDebug dbg, ref short gate)
        {
            return Protocol.GetNumber(io, ref dbg, "~GT", 0x010B, ref gate);
        }

        public static short SetFreqGateTime_CF(CIO io, ref CmdDebug dbg, short gate)
        {
            return Protocol.SetSetting(io, ref dbg, "~GT", 0x010B, "1", gate);
        }
    }
}
