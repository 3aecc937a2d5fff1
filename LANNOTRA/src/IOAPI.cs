/*
 * Performs serial exchanges with modules in DCON ASCII, Modbus RTU and Modbus ASCII form.
 * uart_Open keeps each open port in a static dictionary keyed by port number, and doDCONCmd and
 * doModbusCmd find it through io.usePort. Each of them frames the command with a checksum, CRC or
 * LRC, sends it through Exchange, checks the reply's framing and checksum, then logs it through
 * Keep. With io.isOffline set, DCON commands go to Store, which answers from kept configuration
 * commands instead of the line. Results are short codes: 0 for done, 2 for a port that is not
 * open, 15 for no complete reply, and others for format or checksum failures.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Ports;
using System.Reflection;
using System.Text;

namespace LANNOTRA
{
    public class IOAPI
    {
        public static string assemName = Assembly.GetExecutingAssembly().GetName().Name;
        public static string assemVer = Assembly.GetExecutingAssembly().GetName().Version.ToString();
        /// <summary>
        /// Presence in this dictionary is what IsOpen reports, and Exchange returns -1 for any port
        /// missing from it.
        /// </summary>
        private static Dictionary<short, SerialPort> ports = new Dictionary<short, SerialPort>();

        // COM<n>, or <COMPORT_PREFIX><n> when that variable names another place for the ports.
        public static string PortName(short port)
        {
            string prefix = Environment.GetEnvironmentVariable("COMPORT_PREFIX");
            if (string.IsNullOrEmpty(prefix))
                return "COM" + port.ToString();
            return prefix + port.ToString();
        }

        public static List<string> GetPortList()
        {
            List<string> list = new List<string>();
            string prefix = Environment.GetEnvironmentVariable("COMPORT_PREFIX");
            if (string.IsNullOrEmpty(prefix))
            {
                foreach (string name in SerialPort.GetPortNames())
                    if (name.StartsWith("COM"))
                        list.Add(name);
                return list;
            }
            // With a prefix set, numbers 0 to 255 are probed as files. Each one found is listed
            // under its COM name, which PortName maps back to the prefixed path.
            for (short i = 0; i < 256; i++)
                if (File.Exists(prefix + i.ToString()))
                    list.Add("COM" + i.ToString());
            return list;
        }

        public static short uart_Open(short port, int baud, byte dataBits, byte parity, byte stopBits)
        {
            // Closing first lets a reopen with new settings replace the old port. Any failure to
            // build or open the port returns 1 and leaves the port absent.
            uart_Close(port);
            try
            {
                // parity is cast straight to Parity (0 None, 1 Odd, 2 Even), and any stopBits
                // other than 2 means one stop bit.
                SerialPort sp = new SerialPort(PortName(port), baud, (Parity)parity, dataBits, stopBits == 2 ? StopBits.Two : StopBits.One);
                sp.Handshake = Handshake.None;
                sp.Open();
                ports[port] = sp;
                return 0;
            }
            catch (Exception)
            {
                return 1;
            }
        }

        public static void uart_Close(short port)
        {
            SerialPort sp;
            if (ports.TryGetValue(port, out sp))
            {
                // The entry is removed before closing, so it is gone even if Close throws; errors
                // from closing are ignored.
                ports.Remove(port);
                try
                {
                    sp.Close();
                }
                catch (Exception)
                {
                }
            }
        }

        public static bool IsOpen(short port)
        {
            return ports.ContainsKey(port);
        }

        public static string Checksum(string cmd)
        {
            int sum = 0;
            foreach (char c in cmd)
                sum += c;
            // The checksum is the sum of the character codes, kept to its low byte and written as
            // two uppercase hex digits: "$016" sums 36+48+49+54 = 187, giving "BB".
            return (sum & 0xFF).ToString("X2");
        }

        private static string Hex(byte[] data, int count)
        {
            StringBuilder sb = new StringBuilder();
            // Bytes become space-separated pairs: {0x01, 0x03} gives "01 03".
            for (int i = 0; i < count; i++)
                sb.Append(data[i].ToString("X2")).Append(' ');
            return sb.ToString().Trim();
        }

        // Sends raw bytes and collects the reply until one of the end bytes, or, with none, until
        // the line stays quiet. Returns the byte count, -1 when the port is not open.
        private static int Exchange(CIO io, byte[] send, byte[] reply, byte end, ref short wT)
        {
            SerialPort sp;
            if (!ports.TryGetValue(io.usePort, out sp))
                return -1;
            int count = 0;
            DateTime start = DateTime.Now;
            // Sends up to retry+1 times and stops once any byte has arrived, so a partial reply is
            // not retried. Each try first discards stale input.
            for (int attempt = 0; attempt <= io.retry && count == 0; attempt++)
            {
                sp.DiscardInBuffer();
                sp.Write(send, 0, send.Length);
                // start is reset on each try, so wT measures only the last try.
                start = DateTime.Now;
                int wait = io.useTimeout;
                while (count < reply.Length)
                {
                    // The first byte may take the full useTimeout. With no end byte (Modbus RTU),
                    // every later byte gets 20 ms, so the frame ends after 20 ms of silence.
                    // Math.Max keeps ReadTimeout at 1 ms or more.
                    sp.ReadTimeout = Math.Max(1, wait);
                    int b;
                    try
                    {
                        b = sp.ReadByte();
                    }
                    catch (TimeoutException)
                    {
                        break;
                    }
                    reply[count++] = (byte)b;
                    // With an end byte (13 for DCON, 10 for Modbus ASCII), reading stops right
                    // after it, and the end byte is kept in the reply.
                    if (end != 0 && b == end)
                        break;
                    if (end == 0)
                        wait = 20;
                }
            }
            // Elapsed milliseconds, capped at 32767 so the value fits a short.
            wT = (short)Math.Min(short.MaxValue, (DateTime.Now - start).TotalMilliseconds);
            return count;
        }

        private static void Keep(CIO io, CmdDebug dbg)
        {
            // Each command is kept as one "name,command,reply" line.
            if (Utility.LogProtocol)
                io.serviceCmd.Add(dbg.cmdName + "," + dbg.cmd + "," + dbg.rec);
            // The terminal lists every command it sends with its reply.
            if (io.useTerminal)
                EventCenter.ConfigEvent(0, dbg.cmd, dbg.rec);
        }

        public static short doDCONCmd(CIO io, CmdDebug dbg, ref short readCnt, string cmd, ref string rec, ref short wT)
        {
            // Offline, nothing is sent; Store answers from the kept commands.
            if (io.isOffline)
                return Store(io, dbg, cmd, ref rec);
            string send = cmd;
            // The checksum covers only the command text and goes before the CR terminator.
            if (io.useChecksum == 1)
                send += Checksum(cmd);
            dbg.cmd = send;
            dbg.rec = string.Empty;
            dbg.binaryRec = string.Empty;
            rec = string.Empty;
            readCnt = 0;
            byte[] reply = new byte[1024];
            int count = Exchange(io, Encoding.ASCII.GetBytes(send + "\r"), reply, 13, ref wT);
            if (count < 0)
                return 2;
            readCnt = (short)count;
            dbg.binaryRec = Hex(reply, count);
            // A reply that is empty or not ended by CR returns 15, but its raw text is still
            // logged.
            if (count == 0 || reply[count - 1] != 13)
            {
                dbg.rec = Encoding.ASCII.GetString(reply, 0, count);
                Keep(io, dbg);
                return 15;
            }
            // The CR is dropped before the checksum check.
            string text = Encoding.ASCII.GetString(reply, 0, count - 1);
            dbg.rec = text;
            Keep(io, dbg);
            if (io.useChecksum == 1)
            {
                // The last two characters must equal the checksum of the rest, compared in
                // uppercase, or the code is 4. For example, "!01" sums to 130 (0x82), so the reply
                // "!0182" passes and rec becomes "!01".
                if (text.Length < 3 || Checksum(text.Substring(0, text.Length - 2)) != text.Substring(text.Length - 2).ToUpper())
                    return 4;
                text = text.Substring(0, text.Length - 2);
            }
            rec = text;
            return 0;
        }

        public static short doModbusCmd(CIO io, CmdDebug dbg, short len, byte[] cmd, ref short readCnt, byte[] rec, ref short wT)
        {
            // Offline configurations are kept as DCON commands.
            if (io.isOffline)
                return 11;
            byte[] reply = new byte[1024];
            byte[] send;
            readCnt = 0;
            dbg.rec = string.Empty;
            if (io.useProtocol == (short)protocols.MODBUS_RTU)
            {
                // RTU appends the CRC16 low byte first, then the high byte.
                send = new byte[len + 2];
                Array.Copy(cmd, send, len);
                ushort crc = Modbus.CRC16(cmd, len);
                send[len] = (byte)(crc & 0xFF);
                send[len + 1] = (byte)(crc >> 8);
                dbg.cmd = Hex(send, send.Length);
            }
            else
            {
                // An ASCII frame is ':' followed by uppercase hex of the bytes and the LRC as two
                // hex digits, ended by CR LF.
                string frame = ":" + Hex(cmd, len).Replace(" ", string.Empty) + Modbus.LRC(cmd, len).ToString("X2");
                dbg.cmd = frame;
                send = Encoding.ASCII.GetBytes(frame + "\r\n");
            }
            // RTU has no end byte, so Exchange waits for silence; ASCII stops at LF.
            int count = Exchange(io, send, reply, (byte)(io.useProtocol == (short)protocols.MODBUS_RTU ? 0 : 10), ref wT);
            if (count < 0)
                return 2;
            dbg.binaryRec = Hex(reply, count);
            byte[] data;
            short err = 0;
            if (count == 0)
            {
                Keep(io, dbg);
                return 15;
            }
            if (io.useProtocol == (short)protocols.MODBUS_RTU)
            {
                // In RTU, the last two bytes are the CRC, low byte first. A reply under 4 bytes
                // gives 7, and a CRC mismatch gives 9.
                data = new byte[Math.Max(0, count - 2)];
                Array.Copy(reply, data, data.Length);
                if (count < 4)
                    err = 7;
                else if (Modbus.CRC16(data, data.Length) != (ushort)(reply[count - 2] + (reply[count - 1] << 8)))
                    err = 9;
            }
            else
            {
                string text = Encoding.ASCII.GetString(reply, 0, count).Trim();
                // The ASCII reply must end in LF, or the code is 15. The hex pairs then parse into
                // bytes whose last byte is the LRC: fewer than 3 bytes gives 7, a wrong LRC gives
                // 10, and a FormatException, including one for a missing ':', gives 6.
                if (reply[count - 1] != 10)
                {
                    Keep(io, dbg);
                    return 15;
                }
                try
                {
                    if (!text.StartsWith(":"))
                        throw new FormatException();
                    byte[] all = Modbus.ModbusStrToByte(Pairs(text.Substring(1)));
                    data = new byte[Math.Max(0, all.Length - 1)];
                    Array.Copy(all, data, data.Length);
                    if (all.Length < 3)
                        err = 7;
                    else if (Modbus.LRC(data, data.Length) != all[all.Length - 1])
                        err = 10;
                }
                catch (FormatException)
                {
                    Keep(io, dbg);
                    return 6;
                }
            }
            // The logged reply is the payload without its checksum, even on error. rec receives
            // the payload only on success, cut to rec's length, while readCnt gives the full
            // payload length.
            dbg.rec = Hex(data, data.Length);
            Keep(io, dbg);
            if (err != 0)
                return err;
            Array.Copy(data, rec, Math.Min(data.Length, rec.Length));
            readCnt = (short)data.Length;
            return 0;
        }

        // Offline, a set command is kept for the module's slot and answered as done; a read answers
        // the value of a kept set command with the same header and key, else it fails.
        // The configuration command % is the module's MODULE_CONFIG.
        private static short Store(CIO io, CmdDebug dbg, string cmd, ref string rec)
        {
            // Commands shorter than three characters are refused with 11.
            if (cmd.Length < 3)
                return 11;
            int wait = 0;
            // The header is the first character written as two hex digits: '$' gives "24".
            string header = ((byte)cmd[0]).ToString("X2");
            if (dbg.cmdType == 0)
            {
                // For a read, the key is the text after the command character and two address
                // characters, so "$016" gives key "6". The first kept entry with the same header
                // whose data starts with "6" and is longer, say "6+05.00", answers "!01+05.00".
                string key = cmd.Substring(3);
                foreach (AutoConfigStruct kept in OffLineIO.AutoConfigCmd[OffLineIO.Slot(io)])
                {
                    if (key.Length > 0 && kept.header == header && kept.data.Length > key.Length && kept.data.StartsWith(key))
                    {
                        rec = "!" + cmd.Substring(1, 2) + kept.data.Substring(key.Length);
                        dbg.rec = rec;
                        return 0;
                    }
                }
                return 11;
            }
            string name = cmd[0] == '%' ? "MODULE_CONFIG" : dbg.cmdName;
            // A set command is kept through OffLineIO.SetCmd with the text after the address, and
            // SetCmd's return replaces dbg.cmd. The reply is the bare "!" plus the address.
            dbg.cmd = OffLineIO.SetCmd(io, io.netAddress, OffLineIO.Slot(io), ref wait, header, name, cmd.Substring(3));
            rec = "!" + cmd.Substring(1, 2);
            dbg.rec = rec;
            return 0;
        }

        private static string Pairs(string hex)
        {
            StringBuilder sb = new StringBuilder();
            // Splits the text into space-separated two-character pairs and drops an odd last
            // character: "0103A" gives "01 03 ".
            for (int i = 0; i + 1 < hex.Length; i += 2)
                sb.Append(hex.Substring(i, 2)).Append(' ');
            return sb.ToString();
        }
    }
}
