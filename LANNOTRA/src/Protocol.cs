/*
 * Builds the DCON and Modbus commands that read and change a module's identity and settings, and
 * checks the replies. Each public setting method picks the form from io.useProtocol and passes
 * through a few layers. GetSetting, SetSetting, GetValue, SetValue and the configuration-part
 * helpers format the value; Reply, ReadRegisters and WriteRegisters build the request; DCON or
 * ModbusCmd send it through IOAPI and validate the reply. Every method returns a short code, 0 on
 * success. Settings held in the DCON configuration are changed by reading the whole NNTTCCFF and
 * writing it back.
 */
using System;
using System.Globalization;
using System.Reflection;
using System.Text;

namespace LANNOTRA
{
    // Commands, DCON form / Modbus form (AA address, function 0x46 sub-functions as "46 ss").
    //   module name         $AAM -> !AA<name>                 / 46 00 -> 46 00 <name in ASCII>
    //   firmware            $AAF -> !AA<firmware>             / 46 20 -> 46 20 <firmware in ASCII>
    //   configuration       $AA2 -> !AATTCCFF                 / -
    //   auto-config flag    $AAAC -> !AA<0|1>                 / 46 30 -> 46 30 <0|1>
    //   slot status         $AAST -> !AA<one hex byte a slot> / 46 31 -> 46 31 <one byte a slot>
    // Settings: DCON form / Modbus holding register (03 reads, 06 writes one, 16 several). A DCON
    // set is the read command followed by the value (hex digits), replied !AA; ? refuses.
    //   address             $AA2 (NN), %AANNTTCCFF          / 0100
    //   baud and format     $AA2 (CC), %AANNTTCCFF          / 0101 (CC: baud code + format << 6)
    //   protocol            $AAPN (0 DCON, 1 RTU, 3 ASCII)  / 0102
    //   type code           $AA2 (TT), %AANNTTCCFF          / 0103
    //   configuration       %AANNTTCCFF -> !NN              / 16 0100 NN CC protocol TT FF
    //   data format         $AA2 (FF), %AANNTTCCFF          / 0104
    //   Modbus byte order   ~AAMD -> !AAN (0 big endian)    / 0105
    //   response delay      ~AARD -> !AAVV (ms)             / 0106
    //   RF power            ~AARP -> !AAVV                  / 0107
    //   RF channel, PAN ID  ~AARN -> !AACPPPP               / 0108, 0109
    //   filter, fast mode   $AA2 (FF bits 5, 7), %AA...     / 010F (bits 5, 7)
    //   slew rate           $AA2 (FF bits 2..5), %AA...     / 0110
    public class Protocol
    {
        public static string GetVersion()
        {
            return Assembly.GetExecutingAssembly().GetName().Version.ToString();
        }

        public static string AA(CIO io)
        {
            // The cast keeps only the low byte, so address 10 gives "0A" and 300 gives "2C".
            return ((byte)io.netAddress).ToString("X2");
        }

        // Sends a DCON command and accepts a reply that starts with '!' or '>'.
        public static short DCON(CIO io, ref CmdDebug dbg, string cmd, ref string rec)
        {
            short readCnt = 0;
            short wT = 0;
            string reply = string.Empty;
            // A transport error code is passed through unchanged. Otherwise an empty reply gives
            // 7, a '?' gives 5 and any first character other than '!' or '>' gives 6. rec is set
            // only when the reply is accepted.
            short err = IOAPI.doDCONCmd(io, dbg, ref readCnt, cmd, ref reply, ref wT);
            if (err != 0)
                return err;
            if (reply.Length == 0)
                return 7;
            if (reply[0] == '?')
                return 5;
            if (reply[0] != '!' && reply[0] != '>')
                return 6;
            rec = reply;
            return 0;
        }

        // Sends a Modbus request (address and function first) and accepts a reply from the same
        // address with the same function; data holds the reply without its CRC or LRC.
        public static short ModbusCmd(CIO io, ref CmdDebug dbg, byte[] cmd, ref byte[] data)
        {
            short readCnt = 0;
            short wT = 0;
            byte[] rec = new byte[1024];
            short err = IOAPI.doModbusCmd(io, dbg, (short)cmd.Length, cmd, ref readCnt, rec, ref wT);
            if (err != 0)
                return err;
            // A reply needs at least an address and a function and must come from the addressed
            // module, else 6.
            if (readCnt < 2 || rec[0] != cmd[0])
                return 6;
            // The function with its high bit set is a Modbus exception response, returned as 8;
            // for function 0x03 that is 0x83.
            if (rec[1] == (cmd[1] | 0x80))
                return 8;
            if (rec[1] != cmd[1])
                return 6;
            // data keeps the address and function bytes at its start, so register data in a read
            // reply begins at index 3.
            data = new byte[readCnt];
            Array.Copy(rec, data, readCnt);
            return 0;
        }

        // Function 0x46 with a sub-function: data holds what follows the sub-function.
        public static short Modbus46(CIO io, ref CmdDebug dbg, byte sub, byte[] param, ref byte[] data)
        {
            // Request layout: address, 0x46, sub-function, then param.
            byte[] cmd = new byte[3 + param.Length];
            cmd[0] = (byte)io.netAddress;
            cmd[1] = 0x46;
            cmd[2] = sub;
            Array.Copy(param, 0, cmd, 3, param.Length);
            byte[] reply = new byte[0];
            short err = ModbusCmd(io, ref dbg, cmd, ref reply);
            if (err != 0)
                return err;
            // The reply must echo the sub-function at index 2, else 6; data is what follows it.
            if (reply.Length < 3 || reply[2] != sub)
                return 6;
            data = new byte[reply.Length - 3];
            Array.Copy(reply, 3, data, 0, data.Length);
            return 0;
        }

        // The text after "!AA" of a DCON reply, or the ASCII data of a 0x46 reply.
        private static short ReadText(CIO io, string dconCmd, byte sub, ref string text)
        {
            CmdDebug dbg = new CmdDebug(dconCmd);
            short err;
            if (io.useProtocol == (short)protocols.DCON)
            {
                string rec = string.Empty;
                // Address 1 and "M" send "$01M"; the text starts after the three characters "!01".
                err = DCON(io, ref dbg, "$" + AA(io) + dconCmd, ref rec);
                // A reply shorter than "!AA" gives 7 instead of reaching Substring.
                if (err == 0 && rec.Length < 3)
                    err = 7;
                if (err == 0)
                    text = rec.Substring(3);
            }
            else
            {
                byte[] data = new byte[0];
                err = Modbus46(io, ref dbg, sub, new byte[0], ref data);
                if (err == 0)
                    text = Encoding.ASCII.GetString(data);
            }
            return err;
        }

        public static short GetModuleName(CIO io, ref string name)
        {
            return ReadText(io, "M", 0x00, ref name);
        }

        public static short GetModuleFirmware(CIO io, ref string firmware)
        {
            return ReadText(io, "F", 0x20, ref firmware);
        }

        public static short GetAutoConfig(CIO io, ref bool enabled)
        {
            string text = string.Empty;
            short err = ReadText(io, "AC", 0x30, ref text);
            // DCON replies with the digit '1' and the Modbus form with the raw byte 1; both mean
            // enabled. enabled is left unchanged on error.
            if (err == 0)
                enabled = text == "1" || text == "\u0001";
            return err;
        }

        /// <summary>
        /// The caller sizes status to the slot count, and extra reply data is ignored. In DCON each
        /// slot takes two hex digits after "!AA", so three slots need a reply of at least 9
        /// characters.
        /// </summary>
        public static short GetSlotStatus(CIO io, byte[] status)
        {
            CmdDebug dbg = new CmdDebug("GetSlotStatus");
            short err;
            if (io.useProtocol == (short)protocols.DCON)
            {
                string rec = string.Empty;
                err = DCON(io, ref dbg, "$" + AA(io) + "ST", ref rec);
                if (err == 0 && rec.Length < 3 + status.Length * 2)
                    err = 7;
                for (int i = 0; err == 0 && i < status.Length; i++)
                    status[i] = Convert.ToByte(rec.Substring(3 + i * 2, 2), 16);
            }
            else
            {
                byte[] data = new byte[0];
                err = Modbus46(io, ref dbg, 0x31, new byte[0], ref data);
                if (err == 0 && data.Length < status.Length)
                    err = 7;
                if (err == 0)
                    Array.Copy(data, status, status.Length);
            }
            return err;
        }

        public static short GetModuleConfig(CIO io, ref CmdDebug dbg, ref byte tt, ref byte cc, ref byte ff)
        {
            string rec = string.Empty;
            // $AA2 is sent whatever io.useProtocol is. The reply "!AATTCCFF" needs nine
            // characters, and TT, CC and FF come from positions 3, 5 and 7.
            short err = DCON(io, ref dbg, "$" + AA(io) + "2", ref rec);
            if (err == 0 && rec.Length < 9)
                err = 7;
            if (err == 0)
            {
                tt = Convert.ToByte(rec.Substring(3, 2), 16);
                cc = Convert.ToByte(rec.Substring(5, 2), 16);
                ff = Convert.ToByte(rec.Substring(7, 2), 16);
            }
            return err;
        }

        public static void toBinary(uint value, int count, byte[] bits)
        {
            // Bits come least significant first: value 6 and count 3 give { 0, 1, 1 }. bits must
            // hold at least count entries.
            for (int i = 0; i < count; i++)
                bits[i] = (byte)((value >> i) & 1);
        }

        // Marks a command that changes the module (one the offline store keeps).
        public static void MarkSet(CmdDebug dbg)
        {
            // Only a zero type becomes 1; any other type is kept.
            if (dbg.cmdType == 0)
                dbg.cmdType = 1;
        }

        // Sends key[0] + AA + the rest of key + data; body is the reply after "!AA" or ">".
        public static short Reply(CIO io, ref CmdDebug dbg, string key, string data, int min, ref string body)
        {
            string rec = string.Empty;
            // The first character of key goes before the address: key "~RD" at address 0x0A sends
            // "~0ARD" then data, and key "%" sends "%" + AA + data. key must not be empty.
            short err = DCON(io, ref dbg, key.Substring(0, 1) + AA(io) + key.Substring(1) + data, ref rec);
            if (err != 0)
                return err;
            // A '>' reply carries no address, so its body starts at index 1; a "!AA" reply starts
            // at index 3. min is the fewest body characters accepted, else 7.
            int start = rec[0] == '>' ? 1 : 3;
            if (rec.Length < start + min)
                return 7;
            body = rec.Substring(start);
            return 0;
        }

        // Modbus 03 (holding) or 04 (input registers): values.Length registers from reg.
        public static short ReadRegisters(CIO io, ref CmdDebug dbg, byte fc, int reg, int[] values)
        {
            byte[] data = new byte[0];
            // Request layout: address, function, register high and low bytes, then a zero high
            // byte and a count of at most 255. One register at 0x0106 sends { AA, 0x03, 0x01,
            // 0x06, 0x00, 0x01 }.
            short err = ModbusCmd(io, ref dbg, new byte[] { (byte)io.netAddress, fc, (byte)(reg >> 8), (byte)reg, 0, (byte)values.Length }, ref data);
            // The reply holds a byte count at index 2, then two bytes per register, high byte
            // first, so n registers need 3 + 2n bytes.
            if (err == 0 && data.Length < 3 + values.Length * 2)
                err = 7;
            for (int i = 0; err == 0 && i < values.Length; i++)
                values[i] = (data[3 + i * 2] << 8) + data[4 + i * 2];
            return err;
        }

        // Modbus 06 for one register, 16 for several.
        public static short WriteRegisters(CIO io, ref CmdDebug dbg, int reg, int[] values)
        {
            int n = values.Length;
            // Values start after address, function and register (position 4) for function 06, or
            // after the count and byte count (position 7) for 16. Two values 1 and 2 at 0x0108
            // give { AA, 0x10, 0x01, 0x08, 0x00, 0x02, 0x04, 0x00, 0x01, 0x00, 0x02 }. Each value
            // keeps only its low 16 bits.
            int pos = n == 1 ? 4 : 7;
            byte[] cmd = new byte[pos + n * 2];
            cmd[0] = (byte)io.netAddress;
            cmd[1] = (byte)(n == 1 ? 6 : 16);
            cmd[2] = (byte)(reg >> 8);
            cmd[3] = (byte)reg;
            if (n > 1)
            {
                cmd[5] = (byte)n;
                cmd[6] = (byte)(n * 2);
            }
            foreach (int v in values)
            {
                cmd[pos++] = (byte)(v >> 8);
                cmd[pos++] = (byte)v;
            }
            byte[] data = new byte[0];
            return ModbusCmd(io, ref dbg, cmd, ref data);
        }

        // Numbers: DCON key -> !AA, then widths[i] hex digits a number (the last takes the rest);
        // Modbus: one holding register a number from reg.
        public static short GetSetting(CIO io, ref CmdDebug dbg, string key, int reg, string widths, int[] values)
        {
            // In Modbus each value reads its own holding register, consecutive from reg, and
            // widths is unused.
            if (io.useProtocol != (short)protocols.DCON)
                return ReadRegisters(io, ref dbg, 3, reg, values);
            // widths holds one digit per value, and their sum is the shortest body accepted. With
            // "14" the body needs 5 characters, and "C1234" gives 12 and 0x1234.
            int min = 0;
            foreach (char c in widths)
                min += c - '0';
            string body = string.Empty;
            short err = Reply(io, ref dbg, key, string.Empty, min, ref body);
            for (int i = 0, pos = 0; err == 0 && i < values.Length; pos += widths[i++] - '0')
            {
                // The last field takes the rest of the body, so it may be longer than its width.
                string field = i == values.Length - 1 ? body.Substring(pos) : body.Substring(pos, widths[i] - '0');
                // A field that is not hex gives 6. Fields already parsed stay in values, and
                // TryParse sets the failing one to 0.
                if (!int.TryParse(field, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out values[i]))
                    err = 6;
            }
            return err;
        }

        public static short GetNumber(CIO io, ref CmdDebug dbg, string key, int reg, ref short value)
        {
            int[] v = new int[1];
            // The only field takes the whole body, so any number of hex digits is read; value
            // stays unchanged on error.
            short err = GetSetting(io, ref dbg, key, reg, "1", v);
            if (err == 0)
                value = (short)v[0];
            return err;
        }

        public static short SetSetting(CIO io, ref CmdDebug dbg, string key, int reg, string widths, params int[] values)
        {
            // dbg is marked before sending, so it is marked even when the write fails.
            MarkSet(dbg);
            if (io.useProtocol != (short)protocols.DCON)
                return WriteRegisters(io, ref dbg, reg, values);
            string data = string.Empty;
            // Each value becomes at least widths[i] uppercase hex digits: 100 with "2" gives "64"
            // and 5 gives "05", while a larger value takes more digits. widths needs a digit for
            // every value.
            for (int i = 0; i < values.Length; i++)
                data += values[i].ToString("X" + widths[i]);
            string body = string.Empty;
            return Reply(io, ref dbg, key, data, 0, ref body);
        }

        // A value: DCON key -> !AA+0000.00, set key+0000.00; Modbus: hundredths in two holding
        // registers from reg, high word first.
        public static short GetValue(CIO io, ref CmdDebug dbg, string key, int reg, ref double value)
        {
            short err;
            double read = 0;
            if (io.useProtocol == (short)protocols.DCON)
            {
                string body = string.Empty;
                // With min 1, an empty body gives 7; "+0012.50" parses to 12.5.
                err = Reply(io, ref dbg, key, string.Empty, 1, ref body);
                if (err == 0 && !double.TryParse(body, NumberStyles.Float, CultureInfo.InvariantCulture, out read))
                    err = 6;
            }
            else
            {
                int[] words = new int[2];
                err = ReadRegisters(io, ref dbg, 3, reg, words);
                // Shifting the high word into the sign bit makes a signed count: { 0, 1250 } gives
                // 12.5 and { 0xFFFF, 0xFFFF } gives -1, that is -0.01. value is assigned only on
                // success.
                read = ((words[0] << 16) + words[1]) / 100.0;
            }
            if (err == 0)
                value = read;
            return err;
        }

        public static short SetValue(CIO io, ref CmdDebug dbg, string key, int reg, double value)
        {
            // The value is rounded to hundredths: 12.5 becomes 1250, sent in Modbus as words 0 and
            // 1250. A negative count sends 0xFFFF as its high word once WriteRegisters keeps the
            // low 16 bits.
            int hundredths = (int)Math.Round(value * 100);
            MarkSet(dbg);
            if (io.useProtocol != (short)protocols.DCON)
                return WriteRegisters(io, ref dbg, reg, new int[] { hundredths >> 16, hundredths });
            string body = string.Empty;
            // DCON sends a sign, four integer digits and two decimals: 12.5 gives "+0012.50".
            return Reply(io, ref dbg, key, (hundredths / 100.0).ToString("+0000.00;-0000.00", CultureInfo.InvariantCulture), 0, ref body);
        }

        // NN TT CC FF of $AA2.
        private static short ReadConfig(CIO io, ref CmdDebug dbg, byte[] config)
        {
            short err = GetModuleConfig(io, ref dbg, ref config[1], ref config[2], ref config[3]);
            // NN is taken from characters 1 and 2 of dbg.rec, so dbg.rec must hold the $AA2 reply
            // at this point.
            if (err == 0)
                config[0] = Convert.ToByte(dbg.rec.Substring(1, 2), 16);
            return err;
        }

        // A setting held in the configuration: the bits under mask of its part (0 NN, 1 TT, 2 CC,
        // 3 FF) in DCON, holding register reg in Modbus.
        private static short GetConfigPart(CIO io, ref CmdDebug dbg, int part, int mask, int shift, int reg, ref byte value)
        {
            byte[] config = new byte[4];
            int[] v = new int[1];
            bool dcon = io.useProtocol == (short)protocols.DCON;
            short err = dcon ? ReadConfig(io, ref dbg, config) : ReadRegisters(io, ref dbg, 3, reg, v);
            // DCON takes the masked bits and shifts them down: FF 0x14 with mask 0x3C and shift 2
            // gives 5. Modbus returns the whole register value cut to a byte, with no mask.
            if (err == 0)
                value = (byte)(dcon ? (config[part] & mask) >> shift : v[0]);
            return err;
        }

        private static short SetConfigPart(CIO io, ref CmdDebug dbg, int part, int mask, int shift, int reg, int value)
        {
            byte[] config = new byte[4];
            // Modbus writes value alone to register reg; the empty key and widths are not used on
            // that path.
            if (io.useProtocol != (short)protocols.DCON)
                return SetSetting(io, ref dbg, string.Empty, reg, string.Empty, value);
            short err = ReadConfig(io, ref dbg, config);
            if (err != 0)
                return err;
            // Only the bits under mask change: FF 0xA3 with slew rate 5 (mask 0x3C, shift 2)
            // becomes 0x83 | 0x14 = 0x97. The other three parts are written back as read.
            config[part] = (byte)((config[part] & ~mask) | ((value << shift) & mask));
            return SetModuleConfig(io, ref dbg, config[0], config[1], config[2], config[3]);
        }

        public static short SetModuleConfig(CIO io, ref CmdDebug dbg, byte address, byte tt, byte cc, byte ff)
        {
            MarkSet(dbg);
            // Modbus writes five registers from 0x0100 in the order address, CC, protocol, TT, FF,
            // using the protocol currently in use; DCON sends %AANNTTCCFF.
            if (io.useProtocol != (short)protocols.DCON)
                return WriteRegisters(io, ref dbg, 0x0100, new int[] { address, cc, io.useProtocol, tt, ff });
            string body = string.Empty;
            return Reply(io, ref dbg, "%", address.ToString("X2") + tt.ToString("X2") + cc.ToString("X2") + ff.ToString("X2"), 0, ref body);
        }

        public static short SetModuleProtocol(CIO io, ref CmdDebug dbg, byte protocol)
        {
            // In DCON, "$P" becomes "$AAP" plus one hex digit, e.g. "$01P1".
            return SetSetting(io, ref dbg, "$P", 0x0102, "1", protocol);
        }

        public static short SetCommunicationPara(CIO io, ref CmdDebug dbg, byte baud, byte format, byte protocol)
        {
            // Modbus writes CC and the protocol into registers 0x0101 and 0x0102 in one request;
            // baud 6 with format 1 gives CC 70.
            if (io.useProtocol != (short)protocols.DCON)
                return SetSetting(io, ref dbg, string.Empty, 0x0101, string.Empty, baud + (format << 6), protocol);
            // DCON sets the protocol first and writes CC, by rewriting the whole configuration,
            // only if that succeeds.
            short err = SetModuleProtocol(io, ref dbg, protocol);
            if (err == 0)
                err = SetConfigPart(io, ref dbg, 2, 0xFF, 0, 0x0101, baud + (format << 6));
            return err;
        }

        public static short GetModbusAddress(CIO io, ref CmdDebug dbg, ref byte address)
        {
            return GetConfigPart(io, ref dbg, 0, 0xFF, 0, 0x0100, ref address);
        }

        public static short SetModbusAddress(CIO io, ref CmdDebug dbg, byte address)
        {
            return SetConfigPart(io, ref dbg, 0, 0xFF, 0, 0x0100, address);
        }

        public static short GetModuleTypeCode(CIO io, ref CmdDebug dbg, ref byte tt)
        {
            return GetConfigPart(io, ref dbg, 1, 0xFF, 0, 0x0103, ref tt);
        }

        public static short SetModuleTypeCode(CIO io, ref CmdDebug dbg, byte tt)
        {
            return SetConfigPart(io, ref dbg, 1, 0xFF, 0, 0x0103, tt);
        }

        public static short GetModuleFF(CIO io, ref CmdDebug dbg, ref byte fast, ref byte need50Hz)
        {
            byte ff = 0;
            // Mask 0xA0 keeps bits 7 and 5 with no shift, so fast is bit 7 and need50Hz is bit 5.
            // In Modbus the same bits come from register 0x010F.
            short err = GetConfigPart(io, ref dbg, 3, 0xA0, 0, 0x010F, ref ff);
            if (err == 0)
            {
                fast = (byte)(ff >> 7);
                need50Hz = (byte)((ff >> 5) & 1);
            }
            return err;
        }

        public static short SetModuleFF(CIO io, ref CmdDebug dbg, byte ff)
        {
            // In DCON only bits 7 and 5 of ff are applied: 0x80 turns fast mode on and clears bit
            // 5. In Modbus ff is written whole.
            return SetConfigPart(io, ref dbg, 3, 0xA0, 0, 0x010F, ff);
        }

        public static short GetModuleSlewRate(CIO io, ref CmdDebug dbg, ref byte rate)
        {
            return GetConfigPart(io, ref dbg, 3, 0x3C, 2, 0x0110, ref rate);
        }

        public static short SetModuleSlewRate(CIO io, ref CmdDebug dbg, byte rate)
        {
            return SetConfigPart(io, ref dbg, 3, 0x3C, 2, 0x0110, rate);
        }

        public static short GetModbusDataFormat(CIO io, ref CmdDebug dbg, ref byte order)
        {
            // Starting from order keeps it unchanged when GetNumber fails.
            short value = order;
            short err = GetNumber(io, ref dbg, "~MD", 0x0105, ref value);
            order = (byte)value;
            return err;
        }

        public static short SetModbusDataFormat(CIO io, ref CmdDebug dbg, byte order)
        {
            return SetSetting(io, ref dbg, "~MD", 0x0105, "1", order);
        }

        public static short GetResponseDelayTime(CIO io, ref CmdDebug dbg, ref short ms)
        {
            return GetNumber(io, ref dbg, "~RD", 0x0106, ref ms);
        }

        public static short SetResponseDelayTime(CIO io, ref CmdDebug dbg, short ms)
        {
            // The delay is sent as at least two hex digits: 20 ms sends "~AARD14".
            return SetSetting(io, ref dbg, "~RD", 0x0106, "2", ms);
        }

        public static short GetRFPower(CIO io, ref CmdDebug dbg, ref short power)
        {
            return GetNumber(io, ref dbg, "~RP", 0x0107, ref power);
        }

        public static short SetRFPower(CIO io, ref CmdDebug dbg, short power)
        {
            return SetSetting(io, ref dbg, "~RP", 0x0107, "2", power);
        }

        public static short GetRFNetwork(CIO io, ref CmdDebug dbg, ref short channel, ref short panID)
        {
            int[] v = new int[2];
            short err = GetSetting(io, ref dbg, "~RN", 0x0108, "14", v);
            if (err == 0)
            {
                channel = (short)v[0];
                panID = (short)v[1];
            }
            return err;
        }

        public static short SetRFNetwork(CIO io, ref CmdDebug dbg, short channel, short panID)
        {
            // The channel is sent as one hex digit, more if it is over 15, and the PAN ID as four:
            // channel 12 and PAN ID 0x1234 send "~AARNC1234".
            return SetSetting(io, ref dbg, "~RN", 0x0108, "14", channel, panID);
        }
    }
}
