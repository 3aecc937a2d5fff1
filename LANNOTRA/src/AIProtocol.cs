/*
 * Sends a module's AI and alarm commands in either protocol. Each public method pairs a DCON
 * command, written here without the AA address shown in the command list above, with a Modbus
 * register or coil. It then either branches on io.useProtocol itself or passes both forms to a
 * Protocol helper. Every public method returns a short status, 0 for success; wherever a result is
 * copied into a ref parameter or array here, that happens only when the status is 0. Channel
 * numbers enter DCON text in hex through Ch.
 */
namespace LANNOTRA
{
    // Commands, DCON form / Modbus form (c the channel in hex; holding registers read with 03 and
    // written with 06 or 16; a value is +0000.00 in DCON and hundredths in two registers, high
    // word first, in Modbus).
    //   reading of c           #AAc -> >+025.00           / 04 000c (humidity, temperature, dew x 100)
    //   ambient light          #AAc -> >+350.00 (lux)     / 04 000c, 000c + 1 (low word first)
    //   alarm mode of c        @AARMc -> !AAT (T D off, M momentary, L latch), @AAEAcT, @AADAc
    //                                                     / 0200 + c (0, 1, 2)
    //   high, low limit of c   @AARHc, @AARLc -> !AA+0000.00, @AAHIc+0000.00, @AALOc+0000.00
    //                                                     / 0210 + 2c, 0220 + 2c
    //   clear high, low latch  @AACHc, @AACLc             / 05 coil 0100 + c, 0110 + c
    //   alarms on              @AAAL -> !AAHHLLSOO (channel bits high, low; S DO on; DO) / 0240..0243
    //   alarm and DIO status   @AADI -> !AASOOII (S DO on, by hand or alarm; DO, DI)  / 0242..0244
    //   buzzer channels        @AABE -> !AAVV (bit c)     / 0250
    //   buzzer interval (s)    @AABI -> !AAVV             / 0251
    //   power-on, safe DO      @AAPS -> !AAPPPPSSSS       / 0260, 0261
    //   DO                     #AA00DD all, #AA1cDD one   / 15 coils from 0000, 05 coil c
    //   offsets                ~AAOH humidity, ~AAOT temperature, ~AAOP PM2.5, ~AAO2 CO2, ~AAOC CO,
    //                          ~AAOL light -> !AA+0000.00 / 0270, 0272, 0274, 0276, 0278, 027A
    //   software WDT (7017)    ~AASW -> !AAN              / 010A
    //   data logger            @AALG -> !AASCCCC (S 1 logging, record count) / 0280, 0281
    public class AIProtocol
    {
        /// <summary>
        /// A letter's position is its mode number: D 0, M 1, L 2. That number is the Modbus
        /// register value and what GetAI_ChAlarmMode returns.
        /// </summary>
        private const string Modes = "DML";

        /// <summary>
        /// Uppercase hex without padding: 3 gives "3", 10 gives "A", 16 gives "10".
        /// </summary>
        private static string Ch(short ch)
        {
            return ch.ToString("X");
        }

        // DCON #AAc; Modbus 04 from c, count registers (low word first).
        private static short Read(CIO io, ref CmdDebug dbg, short ch, int count, ref double value)
        {
            // In DCON the count is not used, and GetValue gets register 0.
            if (io.useProtocol == (short)protocols.DCON)
                return Protocol.GetValue(io, ref dbg, "#" + Ch(ch), 0, ref value);
            int[] v = new int[count];
            short err = Protocol.ReadRegisters(io, ref dbg, 4, ch, v);
            // One register is taken as signed 16 bits, so 0xFF38 gives -200. Two registers are
            // joined low word first, so {0x86A0, 0x0001} gives 0x186A0 = 100000.
            if (err == 0)
                value = count == 1 ? (short)v[0] : v[0] + (v[1] << 16);
            return err;
        }

        public static short ReadAI(CIO io, ref CmdDebug dbg, short ch, short group, short type, ref float value, ref short status)
        {
            double read = 0;
            short err = Read(io, ref dbg, ch, 1, ref read);
            if (err == 0)
                value = (float)read;
            return err;
        }

        public static short ReadAmbientLight(CIO io, ref CmdDebug dbg, short ch, ref int lux)
        {
            double read = 0;
            short err = Read(io, ref dbg, ch, 2, ref read);
            // The cast truncates, so a DCON reading of 350.75 becomes 350.
            if (err == 0)
                lux = (int)read;
            return err;
        }

        /// <summary>
        /// Shared by the enable and disable calls. Modbus writes the mode number to 0x0200 + ch,
        /// and DCON sends key as the whole command.
        /// </summary>
        private static short SetMode(CIO io, ref CmdDebug dbg, string key, short ch, int mode)
        {
            string body = string.Empty;
            Protocol.MarkSet(dbg);
            if (io.useProtocol != (short)protocols.DCON)
                return Protocol.WriteRegisters(io, ref dbg, 0x0200 + ch, new int[] { mode });
            return Protocol.Reply(io, ref dbg, key, string.Empty, 0, ref body);
        }

        public static short EnableAI_ChAlarmMode(CIO io, ref CmdDebug dbg, short ch, string mode)
        {
            int m = Modes.IndexOf(mode);
            // IndexOf takes the whole string, so "M" (1) and "L" (2) pass. "D" and "" (both 0) and
            // unknown letters (-1) give 12 without sending, and a null mode throws from IndexOf.
            // The length test stops "ML", whose IndexOf is 1, from passing as M.
            if (m < 1 || mode.Length != 1)
                return 12;
            return SetMode(io, ref dbg, "@EA" + Ch(ch) + mode, ch, m);
        }

        public static short DisableAI_ChAlarm(CIO io, ref CmdDebug dbg, short ch)
        {
            return SetMode(io, ref dbg, "@DA" + Ch(ch), ch, 0);
        }

        // The mode as its index in "DML".
        public static short GetAI_ChAlarmMode(CIO io, ref CmdDebug dbg, short ch, ref short mode)
        {
            string body = string.Empty;
            if (io.useProtocol != (short)protocols.DCON)
                return Protocol.GetNumber(io, ref dbg, string.Empty, 0x0200 + ch, ref mode);
            short err = Protocol.Reply(io, ref dbg, "@RM" + Ch(ch), string.Empty, 1, ref body);
            // A letter outside DML gives status 6, and mode is left unchanged.
            if (err == 0 && Modes.IndexOf(body[0]) < 0)
                err = 6;
            if (err == 0)
                mode = (short)Modes.IndexOf(body[0]);
            return err;
        }

        private static int Limit(short ch, short high)
        {
            // High limits start at 0x0210 and low limits at 0x0220, with two registers per
            // channel; any high other than 1 means low. Channel 3 gives 0x0216 high and 0x0226
            // low.
            return (high == 1 ? 0x0210 : 0x0220) + ch * 2;
        }

        public static short SetDL30xAlarmLimit(CIO io, ref CmdDebug dbg, short ch, short high, float value)
        {
            return Protocol.SetValue(io, ref dbg, (high == 1 ? "@HI" : "@LO") + Ch(ch), Limit(ch, high), value);
        }

        public static short GetSimpleAI_AlarmLimit(CIO io, ref CmdDebug dbg, short ch, short high, ref float value)
        {
            double read = 0;
            short err = Protocol.GetValue(io, ref dbg, (high == 1 ? "@RH" : "@RL") + Ch(ch), Limit(ch, high), ref read);
            if (err == 0)
                value = (float)read;
            return err;
        }

        // Modbus 05 for one coil, 15 for several (bit i to coil + i).
        private static short WriteCoils(CIO io, ref CmdDebug dbg, int coil, int count, int bits)
        {
            // n is the number of coil bytes, rounded up: 8 coils need 1, 9 need 2. The frame is
            // the address, the function, and the start address high and low bytes. These are
            // followed either by the FF00 or 0000 value, or by the quantity, byte count and data.
            int n = (count + 7) / 8;
            byte[] cmd = new byte[count == 1 ? 6 : 7 + n];
            cmd[0] = (byte)io.netAddress;
            cmd[1] = (byte)(count == 1 ? 5 : 15);
            cmd[2] = (byte)(coil >> 8);
            cmd[3] = (byte)coil;
            // Any nonzero bits turns the coil on; cmd[5] stays 0 as the low byte of FF00.
            if (count == 1)
                cmd[4] = (byte)(bits != 0 ? 0xFF : 0);
            else
            {
                // cmd[4] stays 0 as the high byte of the quantity.
                cmd[5] = (byte)count;
                cmd[6] = (byte)n;
                // Data goes least significant byte first, so coil + i follows bit i. Count 10 with
                // bits 0x0305 gives n 2 and bytes 05 03.
                for (int i = 0; i < n; i++)
                    cmd[7 + i] = (byte)(bits >> (8 * i));
            }
            byte[] data = new byte[0];
            return Protocol.ModbusCmd(io, ref dbg, cmd, ref data);
        }

        public static short ClearAI_AlarmLatch(CIO io, ref CmdDebug dbg, short high, short ch)
        {
            string body = string.Empty;
            // Modbus sets coil 0x0100 + ch for the high latch and 0x0110 + ch otherwise.
            if (io.useProtocol != (short)protocols.DCON)
                return WriteCoils(io, ref dbg, (high == 1 ? 0x0100 : 0x0110) + ch, 1, 1);
            return Protocol.Reply(io, ref dbg, (high == 1 ? "@CH" : "@CL") + Ch(ch), string.Empty, 0, ref body);
        }

        // high[i] and low[i] are 1 while channel i is in alarm; ch -1 fills every channel.
        public static short GetAIAlarmON_HiLo(CIO io, ref CmdDebug dbg, short ch, ref short almStatus, ref short doStatus, byte[] high, byte[] low)
        {
            int[] v = new int[4];
            // The digits of "2212" match the reply's field widths HH, LL, S, OO. That gives v[0]
            // the high bits, v[1] the low bits, v[2] S and v[3] DO; in Modbus these are the four
            // registers from 0x0240.
            short err = Protocol.GetSetting(io, ref dbg, "@AL", 0x0240, "2212", v);
            if (err != 0)
                return err;
            almStatus = (short)v[2];
            doStatus = (short)v[3];
            // The loop runs over high.Length, so low must be at least that long. A negative ch
            // fills every entry, and a ch past the end of the array fills none yet still returns
            // 0. Example: v[0] 0x05 with four channels gives high {1, 0, 1, 0}.
            for (int i = 0; i < high.Length; i++)
            {
                if (ch >= 0 && ch != i)
                    continue;
                high[i] = (byte)((v[0] >> i) & 1);
                low[i] = (byte)((v[1] >> i) & 1);
            }
            return 0;
        }

        public static short GetSimpleAI_AlarmStatus_DIO(CIO io, ref CmdDebug dbg, ref short dioStatus, ref short almStatus, ref short doStatus)
        {
            int[] v = new int[3];
            short err = Protocol.GetSetting(io, ref dbg, "@DI", 0x0242, "122", v);
            if (err == 0)
            {
                almStatus = (short)v[0];
                doStatus = (short)v[1];
                // The fields of "122" are S, DO and DI. dioStatus packs DO above DI, so DO 0x03
                // and DI 0x01 give 0x0301.
                dioStatus = (short)((v[1] << 8) + v[2]);
            }
            return err;
        }

        public static short SetDLBuzzerEnStatus(CIO io, ref CmdDebug dbg, short channels)
        {
            return Protocol.SetSetting(io, ref dbg, "@BE", 0x0250, "2", channels);
        }

        public static short GetDLBuzzerEnStatus(CIO io, ref CmdDebug dbg, ref short channels, byte[] enabled)
        {
            short err = Protocol.GetNumber(io, ref dbg, "@BE", 0x0250, ref channels);
            // Only after a successful read is the mask passed to Protocol.toBinary with
            // enabled.Length entries.
            if (err == 0)
                Protocol.toBinary((uint)channels, enabled.Length, enabled);
            return err;
        }

        public static short SetDL30xBuzzer(CIO io, ref CmdDebug dbg, short interval)
        {
            return Protocol.SetSetting(io, ref dbg, "@BI", 0x0251, "2", interval);
        }

        public static short GetDL30xBuzzer(CIO io, ref CmdDebug dbg, ref short interval)
        {
            return Protocol.GetNumber(io, ref dbg, "@BI", 0x0251, ref interval);
        }

        public static short SetPower_Safe_AI(CIO io, ref CmdDebug dbg, ushort powerOn, ushort safe)
        {
            // "44" sends two four-digit fields, the power-on value and then the safe value.
            return Protocol.SetSetting(io, ref dbg, "@PS", 0x0260, "44", powerOn, safe);
        }

        public static short GetPower_Safe_AI(CIO io, ref CmdDebug dbg, ref ushort powerOn, ref ushort safe)
        {
            int[] v = new int[2];
            short err = Protocol.GetSetting(io, ref dbg, "@PS", 0x0260, "44", v);
            if (err == 0)
            {
                powerOn = (ushort)v[0];
                safe = (ushort)v[1];
            }
            return err;
        }

        // ch -1 writes value to every DO, bit i to DO i.
        public static short SetAI_DOOutput(CIO io, ref CmdDebug dbg, short ch, short value)
        {
            string body = string.Empty;
            Protocol.MarkSet(dbg);
            // A negative ch writes io.module.doCh coils from 0 in one frame, bit i to coil i.
            // Otherwise coil ch alone is written, on for any nonzero value.
            if (io.useProtocol != (short)protocols.DCON)
                return ch < 0 ? WriteCoils(io, ref dbg, 0, io.module.doCh, value) : WriteCoils(io, ref dbg, ch, 1, value);
            // DCON sends the low byte of value as two hex digits after "00" or after "1" + Ch(ch).
            // So ch -1 with value 5 gives "#" and "0005", and ch 2 with value 1 gives "#" and
            // "1201".
            return Protocol.Reply(io, ref dbg, "#", (ch < 0 ? "00" : "1" + Ch(ch)) + ((byte)value).ToString("X2"), 0, ref body);
        }

        /// <summary>
        /// The offsets lie two registers apart, from 0x0270 for humidity to 0x027A for light, each
        /// with the same Get and Set pair.
        /// </summary>
        public static short SetDL30xHumidityOffset(CIO io, ref CmdDebug dbg, double offset)
        {
            return Protocol.SetValue(io, ref dbg, "~OH", 0x0270, offset);
        }

        public static short GetDL30xHumidityOffset(CIO io, ref CmdDebug dbg, ref double offset)
        {
            return Protocol.GetValue(io, ref dbg, "~OH", 0x0270, ref offset);
        }

        public static short SetDL30xTemperatureOffset(CIO io, ref CmdDebug dbg, double offset)
        {
            return Protocol.SetValue(io, ref dbg, "~OT", 0x0272, offset);
        }

        public static short GetDL30xTemperatureOffset(CIO io, ref CmdDebug dbg, ref double offset)
        {
            return Protocol.GetValue(io, ref dbg, "~OT", 0x0272, ref offset);
        }

        public static short SetPM25Offset(CIO io, ref CmdDebug dbg, double offset)
        {
            return Protocol.SetValue(io, ref dbg, "~OP", 0x0274, offset);
        }

        public static short GetPM25Offset(CIO io, ref CmdDebug dbg, ref double offset)
        {
            return Protocol.GetValue(io, ref dbg, "~OP", 0x0274, ref offset);
        }

        public static short SetCO2Offset(CIO io, ref CmdDebug dbg, double offset)
        {
            return Protocol.SetValue(io, ref dbg, "~O2", 0x0276, offset);
        }

        public static short GetCO2Offset(CIO io, ref CmdDebug dbg, ref double offset)
        {
            return Protocol.GetValue(io, ref dbg, "~O2", 0x0276, ref offset);
        }

        public static short SetCOOffset(CIO io, ref CmdDebug dbg, double offset)
        {
            return Protocol.SetValue(io, ref dbg, "~OC", 0x0278, offset);
        }

        public static short GetCOOffset(CIO io, ref CmdDebug dbg, ref double offset)
        {
            return Protocol.GetValue(io, ref dbg, "~OC", 0x0278, ref offset);
        }

        public static short SetDL_LuxOffset(CIO io, ref CmdDebug dbg, double offset)
        {
            return Protocol.SetValue(io, ref dbg, "~OL", 0x027A, offset);
        }

        public static short GetDL_LuxOffset(CIO io, ref CmdDebug dbg, ref double offset)
        {
            return Protocol.GetValue(io, ref dbg, "~OL", 0x027A, ref offset);
        }

        public static short GetSoftWDT(CIO io, ref CmdDebug dbg, ref short enable)
        {
            return Protocol.GetNumber(io, ref dbg, "~SW", 0x010A, ref enable);
        }

        public static short SetSoftWDT(CIO io, ref CmdDebug dbg, short enable)
        {
            // "1" sends one digit, the enable flag.
            return Protocol.SetSetting(io, ref dbg, "~SW", 0x010A, "1", enable);
        }

        public static short GetLoggerStatus(CIO io, ref CmdDebug dbg, ref bool logging, ref int count)
        {
            int[] v = new int[2];
            short err = Protocol.GetSetting(io, ref dbg, "@LG", 0x0280, "14", v);
            if (err == 0)
            {
                // Only a status of 1 reads as logging; any other value means stopped.
                logging = v[0] == 1;
                count = v[1];
            }
            return err;
        }
    }
}
