/*
 * Reads and writes a module's host watchdog, DI filter, DO reverse and 32-bit counter settings.
 * Each method is a thin call that hands a Protocol helper both the DCON command and the Modbus
 * holding register. Every method returns a short error code, 0 meaning success. Where a wrapper
 * converts the raw value (timer, status, count), it writes its ref arguments only when that code
 * is 0.
 */
namespace LANNOTRA
{
    // Commands, DCON form / Modbus holding register (03 reads, 06 writes one, 16 several).
    //   host watchdog status   ~AA0 -> !AASS (bit 2 timed out, bit 7 enabled) / 0122
    //   reset the status       ~AA1 -> !AA                                     / 06 0122 0000
    //   watchdog timer         ~AA2 -> !AAEVV, ~AA3EVV (E enabled, VV timer)   / 0120 E, 0121 VV
    //   host OK                ~** (no reply)                                  / 06 0125 0001
    //   output on timeout      ~AAWO -> !AAN                                   / 0123
    //   timeout count          ~AAWC -> !AAVVVV                                / 0124
    //   DI filter (ms)         ~AAFT -> !AAVV                                  / 010C
    //   DO reverse             ~AADR -> !AAN                                   / 010D
    //   32-bit DI counter      ~AACB -> !AAN                                   / 010E
    public class DIOProtocol
    {
        public static short GetWDTTimer(CIO io, ref CmdDebug dbg, ref short timer, ref short enable)
        {
            int[] v = new int[2];
            short err = Protocol.GetSetting(io, ref dbg, "~2", 0x0120, "12", v);
            if (err == 0)
            {
                // v[0] is the enable flag and v[1] the timer, in register order 0120 then 0121. On
                // failure, both ref arguments keep the values they had.
                enable = (short)v[0];
                timer = (short)v[1];
            }
            return err;
        }

        public static short SetWDTTimer(CIO io, ref CmdDebug dbg, short timer, short enable)
        {
            // Enable goes before the timer, the same order the read returns. The timer is cast to
            // ushort, so a short of -1 is sent as 65535.
            return Protocol.SetSetting(io, ref dbg, "~3", 0x0120, "12", enable, (ushort)timer);
        }

        public static short GetWDTStatus(CIO io, ref CmdDebug dbg, ref bool timedOut)
        {
            short status = 0;
            short err = Protocol.GetNumber(io, ref dbg, "~0", 0x0122, ref status);
            // Only bit 2 (0x04) is tested: status 0x84 gives true and 0x80 gives false. The
            // enabled bit 7 is ignored here.
            if (err == 0)
                timedOut = (status & 0x04) != 0;
            return err;
        }

        public static short ResetWDT(CIO io, ref CmdDebug dbg)
        {
            string body = string.Empty;
            // Modbus clears the status by writing 0 to register 0122. DCON sends ~1 instead, and
            // the returned body is discarded.
            if (io.useProtocol != (short)protocols.DCON)
                return Protocol.WriteRegisters(io, ref dbg, 0x0122, new int[] { 0 });
            return Protocol.Reply(io, ref dbg, "~1", string.Empty, 0, ref body);
        }

        // Host OK goes to every module at once, and none replies.
        public static short HostOK(CIO io, ref CmdDebug dbg)
        {
            string rec = string.Empty;
            if (io.useProtocol != (short)protocols.DCON)
                return Protocol.WriteRegisters(io, ref dbg, 0x0125, new int[] { 1 });
            // Host OK expects no reply, so error 15, the code for no complete reply, counts as
            // success. Any other code is passed through unchanged.
            short err = Protocol.DCON(io, ref dbg, "~**", ref rec);
            return err == 15 ? (short)0 : err;
        }

        public static short GetWDTOverwrite(CIO io, ref CmdDebug dbg, ref short enable)
        {
            return Protocol.GetNumber(io, ref dbg, "~WO", 0x0123, ref enable);
        }

        public static short SetWDTOverwrite(CIO io, ref CmdDebug dbg, short enable)
        {
            return Protocol.SetSetting(io, ref dbg, "~WO", 0x0123, "1", enable);
        }

        public static short GetWDTCount(CIO io, ref CmdDebug dbg, ref ushort count)
        {
            short value = 0;
            short err = Protocol.GetNumber(io, ref dbg, "~WC", 0x0124, ref value);
            // The register comes back as a short and is cast to ushort, so counts above 32767
            // survive: a read of -1 becomes 65535.
            if (err == 0)
                count = (ushort)value;
            return err;
        }

        public static short GetDIFilterTime(CIO io, ref CmdDebug dbg, ref short ms)
        {
            return Protocol.GetNumber(io, ref dbg, "~FT", 0x010C, ref ms);
        }

        public static short SetDIFilterTime(CIO io, ref CmdDebug dbg, short ms)
        {
            return Protocol.SetSetting(io, ref dbg, "~FT", 0x010C, "2", ms);
        }

        public static short GetDOReverseFlag(CIO io, ref CmdDebug dbg, ref short reverse)
        {
            return Protocol.GetNumber(io, ref dbg, "~DR", 0x010D, ref reverse);
        }

        public static short SetDOReverseFlag(CIO io, ref CmdDebug dbg, short reverse)
        {
            return Protocol.SetSetting(io, ref dbg, "~DR", 0x010D, "1", reverse);
        }

        public static short Get32BitEnVal(CIO io, ref CmdDebug dbg, ref short enable)
        {
            return Protocol.GetNumber(io, ref dbg, "~CB", 0x010E, ref enable);
        }

        public static short EnableDI32BitCnt(CIO io, ref CmdDebug dbg, short enable)
        {
            return Protocol.SetSetting(io, ref dbg, "~CB", 0x010E, "1", enable);
        }
    }
}
