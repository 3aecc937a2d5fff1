/*
 * Edits, stores and replays module configuration commands without a live connection. All state is
 * static and shared: AutoConfigCmd holds eight command lists, so callers whose CIO maps to the
 * same slot through Slot work on the same list. StartConfig comes first, since it clears that list
 * before seeding it from current settings or a saved ini. SetCmd and GetCmd change and read
 * entries by name, SaveSlotConfig writes them in the form StartConfig reads, and RemoteConfig
 * sends them to the module and moves the CIO to its new settings.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;

namespace LANNOTRA
{
    // Module configurations kept as commands: AutoConfigCmd[i] for slot i, entry 0 for a remote
    // module. A file: [Comment] lines, [Module] ID and firmware, [Command] name=header,wait,data.
    public class OffLineIO
    {
        /// <summary>
        /// Eight entries, so a slot used here must be 0 to 7; a higher slot throws
        /// IndexOutOfRangeException.
        /// </summary>
        public static List<AutoConfigStruct>[] AutoConfigCmd = NewEntries();
        /// <summary>
        /// These lines are written verbatim under [Comment] by SaveSlotConfig. A line beginning
        /// with '[' would read back as a new section in LoadRemoteComment.
        /// </summary>
        public static List<string> INIComment = new List<string>();
        /// <summary>
        /// Chooses StartConfig's source: true seeds from the CIO's current settings, false reads
        /// oldFile.
        /// </summary>
        public static bool useDefaultINI = true;
        public static string oldFile = string.Empty;

        private static List<AutoConfigStruct>[] NewEntries()
        {
            List<AutoConfigStruct>[] entries = new List<AutoConfigStruct>[8];
            for (int i = 0; i < entries.Length; i++)
                entries[i] = new List<AutoConfigStruct>();
            return entries;
        }

        internal static short Slot(CIO io)
        {
            // A remote module, or one with a negative slotLocate, uses entry 0.
            return (short)(io.isRemote || io.slotLocate < 0 ? 0 : io.slotLocate);
        }

        public static string GetCmd(short slot, string name, ref int waitTime)
        {
            // Returns the first entry with a matching name. With no match, waitTime becomes -1 and
            // the result is empty, so a missing command can be told apart from one with no data.
            foreach (AutoConfigStruct cmd in AutoConfigCmd[slot < 0 ? 0 : slot])
            {
                if (cmd.name == name)
                {
                    waitTime = cmd.waitTime;
                    return cmd.header + cmd.data;
                }
            }
            waitTime = -1;
            return string.Empty;
        }

        public static string SetCmd(CIO io, short addr, short slot, ref int waitTime, string header, string name, string data)
        {
            List<AutoConfigStruct> entry = AutoConfigCmd[slot < 0 ? 0 : slot];
            AutoConfigStruct cmd = null;
            // The loop does not stop at a match, so with duplicate names the last one is updated.
            foreach (AutoConfigStruct c in entry)
                if (c.name == name)
                    cmd = c;
            if (cmd == null)
            {
                cmd = new AutoConfigStruct();
                cmd.name = name;
                entry.Add(cmd);
            }
            // A negative wait is stored as 0 and also handed back as 0 through the ref parameter.
            if (waitTime < 0)
                waitTime = 0;
            cmd.header = header;
            cmd.data = data;
            cmd.waitTime = waitTime;
            return ToCommand(cmd, (byte)addr);
        }

        private static string ToCommand(AutoConfigStruct cmd, byte addr)
        {
            // The header is the hex code of the command's first character, followed by the address
            // as two hex digits: header "25", address 1 and data "..." give "%01...". A header
            // that is not hex throws FormatException, which RemoteConfig turns into 4.
            return ((char)Convert.ToByte(cmd.header, 16)).ToString() + addr.ToString("X2") + cmd.data;
        }

        // Starts editing io's configuration: from the module's own MODULE_CONFIG with
        // useDefaultINI, else from the commands of oldFile in dir.
        public static void StartConfig(CIO io, string dir)
        {
            List<AutoConfigStruct> entry = AutoConfigCmd[Slot(io)];
            // The entry is emptied before either source fills it, so earlier edits for this slot
            // are dropped.
            entry.Clear();
            if (useDefaultINI)
            {
                int wait = 0;
                // The baud code sits in the low six bits with the parity index above them: baud 6
                // and parity 1 give 6 + 64 = 70, "46".
                byte cc = (byte)(io.useBaudrate + (io.parityIndex << 6));
                // The data starts with the current address as the new address NN, so the stored
                // MODULE_CONFIG keeps the module at its address until edited. ToCommand later
                // prefixes the header character and the address again.
                SetCmd(io, io.netAddress, Slot(io), ref wait, "25", "MODULE_CONFIG", Protocol.AA(io) + io.TT.ToString("X2") + cc.ToString("X2") + io.FF.ToString("X2"));
                return;
            }
            foreach (KeyValuePair<string, string> kv in FileUtil.ReadSection(Path.Combine(dir, oldFile), "Command"))
            {
                // The split yields at most three parts, so commas inside the data stay in it.
                // Missing parts give a wait of 0 and empty data, and a wait that is not a number
                // throws FormatException.
                string[] parts = kv.Value.Split(new char[] { ',' }, 3);
                AutoConfigStruct cmd = new AutoConfigStruct();
                cmd.name = kv.Key;
                cmd.header = parts[0];
                cmd.waitTime = parts.Length > 1 ? Convert.ToInt32(parts[1]) : 0;
                cmd.data = parts.Length > 2 ? parts[2] : string.Empty;
                entry.Add(cmd);
            }
        }

        // Starts editing and opens the module's screen offline. A module without a screen is
        // told so; a screen that fails to load raises the exception event.
        public static void Edit(CIO io, string dir)
        {
            // The configuration is started even for a module without a screen.
            StartConfig(io, dir);
            if (io.module.moduleDLL == "0" || io.module.moduleDLL == string.Empty)
            {
                System.Windows.Forms.MessageBox.Show("Does not support " + io.module.ID + " Configuration function", "Notication");
                return;
            }
            try
            {
                // The screen's DLL is looked up as system/ioLib/<moduleDLL>.dll under the
                // application folder.
                Utility.LoadIO(Path.Combine(Platform.GetAppPath(), "system", "ioLib", io.module.moduleDLL + ".dll"), io, true);
            }
            catch (Exception ex)
            {
                EventCenter.Raise(ex.Message, "Load " + io.module.ID + " UI Failed ");
            }
        }

        public static void SaveSlotConfig(CIO io)
        {
            // The file name uses io.slotLocate as it stands, while the commands come from
            // Slot(io): slot 2 and ID "X" give "S2_X.ini".
            SaveSlotConfig(io, Document.autoConfigPath, "S" + io.slotLocate + "_" + io.module.ID + ".ini");
        }

        public static void SaveSlotConfig(CIO io, string dir, string file)
        {
            List<string> lines = new List<string>();
            lines.Add("[Comment]");
            lines.AddRange(INIComment);
            lines.Add("[Module]");
            lines.Add("ID=" + io.module.ID);
            lines.Add("Firmware=" + io.module.Firmware);
            lines.Add("[Command]");
            // Each line has the name=header,wait,data form that StartConfig splits on its first
            // two commas.
            foreach (AutoConfigStruct cmd in AutoConfigCmd[Slot(io)])
                lines.Add(cmd.name + "=" + cmd.header + "," + cmd.waitTime + "," + cmd.data);
            // With an empty dir, Path.Combine returns the bare file name, so the file lands in the
            // current directory.
            if (dir != string.Empty)
                Directory.CreateDirectory(dir);
            File.WriteAllLines(Path.Combine(dir, file), lines.ToArray());
        }

        public static List<string> LoadRemoteComment(string dir, string file)
        {
            List<string> lines = new List<string>();
            string path = Path.Combine(dir, file);
            // An empty file name or a missing file gives an empty list rather than an error.
            if (file == string.Empty || !File.Exists(path))
                return lines;
            bool inComment = false;
            foreach (string line in File.ReadAllLines(path))
            {
                // Every section header switches collection on or off, so several [Comment]
                // sections are joined and all other sections skipped.
                if (line.StartsWith("["))
                    inComment = line == "[Comment]";
                else if (inComment)
                    lines.Add(line);
            }
            return lines;
        }

        // Sends the commands of io's entry to the module at io.netAddress, MODULE_CONFIG last, and
        // follows the module to its new address and settings. The codes are those of
        // iniComment.ConfigStatusStr.
        public static short RemoteConfig(CIO io, byte protocol, ref short count, ref short[] delays)
        {
            // Only DCON, Modbus RTU and Modbus ASCII are accepted; any other protocol returns 256
            // before anything is sent.
            if (protocol != (byte)protocols.DCON && protocol != (byte)protocols.MODBUS_RTU && protocol != (byte)protocols.MODBUS_ASCII)
                return 256;
            // Marks the CIO as online before the first command is sent.
            io.isOffline = false;
            string name = string.Empty;
            if (Protocol.GetModuleName(io, ref name) != 0)
                return 6;
            // The module answering at this address must report the ID the commands were made for,
            // else 7.
            if (name != io.module.ID)
                return 7;
            List<AutoConfigStruct> cmds = new List<AutoConfigStruct>();
            AutoConfigStruct config = null;
            foreach (AutoConfigStruct cmd in AutoConfigCmd[Slot(io)])
            {
                if (cmd.name == "MODULE_CONFIG")
                    config = cmd;
                else
                    cmds.Add(cmd);
            }
            // MODULE_CONFIG goes last because it can change the address, baud and format. The
            // other commands are built with the unchanged io.netAddress and have to be sent before
            // that change.
            if (config != null)
                cmds.Add(config);
            // A new protocol takes effect with the configuration command that follows it.
            if (protocol != io.useProtocol)
            {
                CmdDebug pdbg = new CmdDebug("SetModuleProtocol");
                if (Protocol.SetModuleProtocol(io, ref pdbg, protocol) != 0)
                    return 5;
            }
            count = 0;
            foreach (AutoConfigStruct cmd in cmds)
            {
                string send;
                try
                {
                    send = ToCommand(cmd, (byte)io.netAddress);
                }
                catch (FormatException)
                {
                    return 4;
                }
                CmdDebug dbg = new CmdDebug(cmd.name);
                short readCnt = 0;
                short wT = 0;
                string rec = string.Empty;
                // A failed call, an empty reply or a '?' refusal stops the run with 5, leaving
                // count at the number of commands accepted so far.
                if (IOAPI.doDCONCmd(io, dbg, ref readCnt, send, ref rec, ref wT) != 0 || rec.Length == 0 || rec[0] == '?')
                    return 5;
                // count counts every accepted command, but only the first delays.Length reply
                // times are stored.
                if (count < delays.Length)
                    delays[count] = wT;
                count++;
                // Pauses for the command's own wait in milliseconds before the next one.
                Thread.Sleep(cmd.waitTime);
            }
            // The CIO takes the new settings only if a MODULE_CONFIG of at least eight digits was
            // sent. Data "03214640" gives address 3, CC 0x46 (baud code 6, format 1) and FF 0x40,
            // whose bit 6 sets useChecksum to 1.
            if (config != null && config.data.Length >= 8)
            {
                byte cc = Convert.ToByte(config.data.Substring(4, 2), 16);
                io.netAddress = Convert.ToByte(config.data.Substring(0, 2), 16);
                io.useBaudrate = cc & 0x3F;
                Utility.SetFormat(io, (short)(cc >> 6));
                io.useChecksum = (short)((Convert.ToByte(config.data.Substring(6, 2), 16) & 0x40) >> 6);
                io.useProtocol = protocol;
                // The port is reopened at the new baud with 8 data bits, so later calls use the
                // module's new settings.
                IOAPI.uart_Open(io.usePort, Var.BaudRateSelection[io.useBaudrate], 8, (byte)io.useParity, (byte)io.useStopBit);
            }
            return 0;
        }
    }
}
