using System;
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
    public class Protocol
    {
        public static string GetVersion()
        {
            return Assembly.GetExecutingAssembly().GetName().Version.ToString();
        }

        public static string AA(CIO io)
        {
            return ((byte)io.netAddress).ToString("X2");
        }

        // Sends a DCON command and accepts a reply that starts with '!' or '>'.
        public static short DCON(CIO io, ref CmdDebug dbg, string cmd, ref string rec)
        {
            short readCnt = 0;
            short wT = 0;
            string reply = string.Empty;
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
            if (readCnt < 2 || rec[0] != cmd[0])
                return 6;
            if (rec[1] == (cmd[1] | 0x80))
                return 8;
            if (rec[1] != cmd[1])
                return 6;
            data = new byte[readCnt];
            Array.Copy(rec, data, readCnt);
            return 0;
        }

        // Function 0x46 with a sub-function: data holds what follows the sub-function.
        public static short Modbus46(CIO io, ref CmdDebug dbg, byte sub, byte[] param, ref byte[] data)
        {
            byte[] cmd = new byte[3 + param.Length];
            cmd[0] = (byte)io.netAddress;
            cmd[1] = 0x46;
            cmd[2] = sub;
            Array.Copy(param, 0, cmd, 3, param.Length);
            byte[] reply = new byte[0];
            short err = ModbusCmd(io, ref dbg, cmd, ref reply);
            if (err != 0)
                return err;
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
                err = DCON(io, ref dbg, "$" + AA(io) + dconCmd, ref rec);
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
            if (err == 0)
                enabled = text == "1" || text == "\u0001";
            return err;
        }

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
    }
}
