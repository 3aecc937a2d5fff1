/*
 * Loads the saved settings at startup, converts numbers and firmware text, loads plugin
 * assemblies, and scans serial ports and a controller's backplane for I/O modules. Init fills
 * sOption and the Document paths from the registry, so it runs before any search. OpenCom records
 * the port in searchPort. SearchRU then walks every selected combination, reopening the port for
 * each one, and stops once CloseCom clears searchPort. Each answering address goes through
 * Identify and FindModule, which raise EventCenter events for the module and for any modules in
 * the slots of an expansion unit.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using Microsoft.Win32;

namespace LANNOTRA
{
    public class Utility
    {
        public static string assemName = Assembly.GetExecutingAssembly().GetName().Name;
        public static string assemVer = Assembly.GetExecutingAssembly().GetName().Version.ToString();
        public static SearchComportOption sOption = new SearchComportOption();
        public static bool LogProtocol = false;
        public static string UseLanguage = "English";
        public static short DebugMode = 0;
        public static int OSPlatform = Platform.GetPlatform();
        public static string PacName = Platform.Controller("name");
        // The port of the running search; -1 once CloseCom has closed it.
        private static short searchPort = -1;

        /// <summary>
        /// Reads each option from the current user's key, falling back to the SearchComportOption
        /// defaults or the current Document paths, then creates the three folders. CreateSubKey
        /// opens the key or creates it empty, so a first run gets every default.
        /// </summary>
        public static void Init()
        {
            RegistryKey key = Registry.CurrentUser.CreateSubKey(Registry.keyPath);
            SearchComportOption op = new SearchComportOption();
            // Convert.ToInt16 accepts a value stored as a number or as numeric text. Other text
            // makes it throw, and Init stops before reading the rest.
            op.portNumber = Convert.ToInt16(key.GetValue("Port", op.portNumber));
            op.startAddress = Convert.ToInt16(key.GetValue("StartAddress", op.startAddress));
            op.endAddress = Convert.ToInt16(key.GetValue("EndAddress", op.endAddress));
            op.useTimeout = Convert.ToInt16(key.GetValue("Timeout", op.useTimeout));
            // Flag strings hold one '0' or '1' per option, in field order: "0110" turns on N82 and
            // Even only.
            bool[] format = Flags((string)key.GetValue("Format", "1000"), 4);
            op.useN81 = format[0];
            op.useN82 = format[1];
            op.useEven = format[2];
            op.useOdd = format[3];
            bool[] protocol = Flags((string)key.GetValue("Protocol", "100"), 3);
            op.useDCON = protocol[0];
            op.useRTU = protocol[1];
            op.useASCII = protocol[2];
            bool[] checksum = Flags((string)key.GetValue("Checksum", "10"), 2);
            op.useChecksumDisable = checksum[0];
            op.useChecksumEnable = checksum[1];
            // An empty or absent Baudrate keeps the default flags. A given string replaces them
            // all, so "00000001001" selects codes 7 and 10, which are 19200 and 115200 baud.
            string baud = (string)key.GetValue("Baudrate", string.Empty);
            if (baud.Length > 0)
                op.useBaudrate = Flags(baud, op.useBaudrate.Length);
            sOption = op;
            // Only the text "1" turns protocol logging on.
            LogProtocol = (string)key.GetValue("LogProtocol", "0") == "1";
            UseLanguage = (string)key.GetValue("Language", "English");
            DebugMode = Convert.ToInt16(key.GetValue("Debug", "0"));
            Document.logPath = (string)key.GetValue("LogPath", Document.logPath);
            Document.autoConfigPath = (string)key.GetValue("AutoConfig", Document.autoConfigPath);
            Document.remoteConfigPath = (string)key.GetValue("Remote", Document.remoteConfigPath);
            key.Close();
            Directory.CreateDirectory(Document.logPath);
            Directory.CreateDirectory(Document.autoConfigPath);
            Directory.CreateDirectory(Document.remoteConfigPath);
        }

        /// <summary>
        /// Position i is true only when s has a '1' there. A shorter s leaves the remaining
        /// positions false and a longer one is cut, so Flags("1", 3) gives true, false, false.
        /// </summary>
        private static bool[] Flags(string s, int count)
        {
            bool[] flags = new bool[count];
            for (int i = 0; i < count && i < s.Length; i++)
                flags[i] = s[i] == '1';
            return flags;
        }

        /// <summary>
        /// Parses with '.' as the decimal point whatever the system culture, after trimming spaces.
        /// Text that is not a number gives 0, because TryParse sets value to 0 on failure.
        /// </summary>
        public static float Str2Float(string str)
        {
            float value = 0;
            float.TryParse(str.Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out value);
            return value;
        }

        // The number in str as Double2Str writes it; false when str holds none.
        public static bool TryStr2Double(string str, out double value)
        {
            return double.TryParse(str, NumberStyles.Float, CultureInfo.InvariantCulture, out value);
        }

        public static string Float2Str(float value, int intDigits, int decDigits)
        {
            return Double2Str(value, intDigits, decDigits);
        }

        /// <summary>
        /// Gives fixed-point text with decDigits decimals and a '.' point: 3.14159 with decDigits 2
        /// gives "3.14".
        /// </summary>
        public static string Double2Str(double value, int intDigits, int decDigits)
        {
            return value.ToString("F" + decDigits.ToString(), CultureInfo.InvariantCulture);
        }

        // "A107" -> 0xA107; the hex digits of the firmware text.
        public static int ToFirmware(string firmware)
        {
            // Each hex digit shifts the total four bits left. Other characters such as '.' are
            // skipped, so "B1.07" gives 0xB107.
            int value = 0;
            foreach (char c in firmware)
                if (Uri.IsHexDigit(c))
                    value = (value << 4) + Convert.ToInt32(c.ToString(), 16);
            return value;
        }

        // True for a Modbus ASCII frame as typed: ':' and then hex digits only.
        public static bool IsASCII(string cmd)
        {
            // A lone ':' gives false, because at least one hex digit must follow it.
            if (cmd.Length < 2 || cmd[0] != ':')
                return false;
            for (int i = 1; i < cmd.Length; i++)
                if (!Uri.IsHexDigit(cmd[i]))
                    return false;
            return true;
        }

        /// <summary>
        /// Loads the assembly at path and runs its plugin type ns.cls online with a new, empty CIO.
        /// </summary>
        public static void LoadDLL(string path, string ns, string cls)
        {
            CIO io = new CIO();
            Load(path, ns + "." + cls).Execute(io, false);
        }

        public static void LoadIO(string path, CIO io, bool ifOffline)
        {
            // The type name comes from the file name: "plugins\AI8.dll" loads type LANNOTRA.AI8.
            // Backslashes become the platform's separator, so Windows-style paths also work where
            // that separator is '/'.
            Load(path, "LANNOTRA." + Path.GetFileNameWithoutExtension(path.Replace('\\', Path.DirectorySeparatorChar))).Execute(io, ifOffline);
        }

        private static IPlugin Load(string path, string typeName)
        {
            // CreateInstance gives null when the assembly has no type of that name, so the
            // caller's Execute then throws.
            Assembly asm = Assembly.LoadFrom(path.Replace('\\', Path.DirectorySeparatorChar));
            return (IPlugin)asm.CreateInstance(typeName);
        }

        public static void OpenCom(short port)
        {
            // The port is recorded before it is opened so SearchRU can check it later. A failed
            // open resets it to -1, which makes SearchRU return at once.
            searchPort = port;
            if (IOAPI.uart_Open(port, 9600, 8, 0, 1) != 0)
            {
                searchPort = -1;
                EventCenter.Raise("Open " + IOAPI.PortName(port) + " failed", "Search");
            }
        }

        public static void CloseCom(short port)
        {
            // Clearing searchPort stops a running SearchRU, which compares it with its own port
            // before each setting and after each Searching event. Closing any other port leaves
            // searchPort as it is.
            if (port == searchPort)
                searchPort = -1;
            IOAPI.uart_Close(port);
        }

        // Tries every address of the range at every protocol, baud, format and checksum that
        // sOption selects, and raises FindIOEvent for each module that answers.
        public static void SearchRU()
        {
            // The port is read once. A later change of searchPort, by CloseCom or another OpenCom,
            // no longer matches it and ends the search.
            SearchComportOption op = sOption;
            short port = searchPort;
            // These are the protocol codes of the protocols enum, with useProtocol at the same
            // index.
            short[] protocol = { 0, 1, 3 };
            bool[] useProtocol = { op.useDCON, op.useRTU, op.useASCII };
            bool[] useFormat = { op.useN81, op.useN82, op.useEven, op.useOdd };
            bool[] useChecksum = { op.useChecksumDisable, op.useChecksumEnable };
            for (int p = 0; p < protocol.Length; p++)
            {
                // b is a baud code that indexes both op.useBaudrate and Var.BaudRateSelection, so
                // the loop stops at the shorter of the two.
                for (int b = 0; b < op.useBaudrate.Length && b < Var.BaudRateSelection.Length; b++)
                {
                    for (short f = 0; f < useFormat.Length; f++)
                    {
                        for (short c = 0; c < useChecksum.Length; c++)
                        {
                            // Only DCON has a checksum setting, so Modbus skips the enabled pass
                            // and is tried once per setting. With DCON and RTU, one format, one
                            // baud and both checksums selected, DCON is tried twice and RTU once.
                            if (!useProtocol[p] || !op.useBaudrate[b] || !useFormat[f] || !useChecksum[c] || (c == 1 && protocol[p] != (short)protocols.DCON))
                                continue;
                            if (searchPort != port || port < 0)
                                return;
                            // The port is reopened at each baud, parity and stop-bit setting. If
                            // an open fails, the whole search ends.
                            if (IOAPI.uart_Open(port, Var.BaudRateSelection[b], 8, (byte)formatParity[f], (byte)formatStop[f]) != 0)
                                return;
                            // Addresses already found in this setting are not queried again. This
                            // includes the expansion-slot addresses that FindModule adds.
                            List<short> found = new List<short>();
                            for (short aa = op.startAddress; aa <= op.endAddress; aa++)
                            {
                                // Modbus addresses run only from 1 to 247. For RTU with the range
                                // 0 to 255, addresses 1 to 247 are tried.
                                if (found.Contains(aa) || (protocol[p] != (short)protocols.DCON && (aa < 1 || aa > 247)))
                                    continue;
                                CIO io = NewIO(port, protocol[p], b, f, c, op.useTimeout, aa);
                                // Searching is raised before each query. Its handlers may close
                                // the port, which the next check catches before anything is sent.
                                EventCenter.Searching(io);
                                if (searchPort != port)
                                    return;
                                if (FindModule(io, found))
                                    found.Add(aa);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Indexed by format: formatParity holds the parity code of the parity enum (E81 is 2, O81
        /// is 1), and formatStop holds the stop bits (N82 has 2).
        /// </summary>
        private static short[] formatParity = { 0, 0, 2, 1 };
        private static short[] formatStop = { 1, 2, 1, 1 };

        /// <summary>
        /// baud is a baud code, not a rate. The format index sets parity and stop bits through
        /// SetFormat.
        /// </summary>
        private static CIO NewIO(short port, short protocol, int baud, short format, short checksum, short timeout, short aa)
        {
            CIO io = new CIO();
            io.usePort = port;
            io.useProtocol = protocol;
            io.useBaudrate = baud;
            SetFormat(io, format);
            io.useChecksum = checksum;
            io.useTimeout = timeout;
            io.netAddress = aa;
            return io;
        }

        // Format 0 N81, 1 N82, 2 E81, 3 O81, as parityIndex and the DCON configuration count them.
        public static void SetFormat(CIO io, short format)
        {
            io.parityIndex = format;
            io.useParity = formatParity[format];
            io.useStopBit = formatStop[format];
        }

        // Reads the name, firmware and configuration of the module at io.netAddress and loads
        // its module data; false when nothing answers.
        private static bool Identify(CIO io)
        {
            string name = string.Empty;
            // An error code or an empty name both count as no module at this address.
            if (Protocol.GetModuleName(io, ref name) != 0 || name.Length == 0)
                return false;
            io.module.ID = name;
            Protocol.GetModuleFirmware(io, ref io.module.Firmware);
            // The configuration is read for DCON only. It stores the type and format codes in
            // io.TT and io.FF.
            if (io.useProtocol == (short)protocols.DCON)
            {
                byte cc = 0;
                CmdDebug dbg = new CmdDebug("GetModuleConfig");
                Protocol.GetModuleConfig(io, ref dbg, ref io.TT, ref cc, ref io.FF);
            }
            // Module data is loaded once the ID, firmware and configuration are stored on io.
            IOModule.Load(io);
            return true;
        }

        private static bool FindModule(CIO io, List<short> found)
        {
            if (!Identify(io))
                return false;
            // IDs containing neither "RU" nor "87P" are single modules: each is reported once and
            // no slots are searched.
            if (io.module.ID.IndexOf("RU") < 0 && io.module.ID.IndexOf("87P") < 0)
            {
                EventCenter.FindIO(io);
                return true;
            }
            // slotCount comes from the module data that Identify loaded. The status array is sized
            // to it before GetSlotStatus fills it.
            io.module.slotStatus = new byte[io.module.slotCount];
            Protocol.GetAutoConfig(io, ref io.module.autoConfig);
            Protocol.GetSlotStatus(io, io.module.slotStatus);
            EventCenter.FindIO(io);
            // The unit gives the module in slot i the address after its own plus i.
            for (short slot = 0; slot < io.module.slotCount; slot++)
            {
                // A unit at address 5 with four slots gives slot modules at 6, 7, 8 and 9. They
                // use the unit's port, baud, format, checksum and timeout.
                CIO sio = NewIO(io.usePort, io.useProtocol, io.useBaudrate, io.parityIndex, io.useChecksum, io.useTimeout, (short)(io.netAddress + 1 + slot));
                sio.slotLocate = slot;
                if (!Identify(sio))
                    continue;
                sio.module.ru87K = true;
                // Adding it to found keeps the address loop in SearchRU from reporting it again as
                // a module of its own.
                found.Add(sio.netAddress);
                EventCenter.FindIO(sio);
            }
            return true;
        }

        // The modules in a PAC controller's slots, numbered as its terminal numbers them: each slot
        // is switched to and its module identified at address 0 on the backplane port (DCON,
        // 115200 N81). An empty slot raises nothing; a PC has no slots.
        public static void SearchBackPlane()
        {
            short port = Platform.BackplanePort();
            // On an ic7188 slots count from 0, elsewhere from 1, so three slots are numbered 1, 2
            // and 3.
            int first = Platform.GetPlatform() == Var.OSNumberItem.ic7188 ? 0 : 1;
            if (!OpenBackplane(port))
                return;
            for (int slot = first; slot < first + Platform.GetSlotCount(); slot++)
            {
                // Every slot is queried as DCON at code 10 (115200), format N81, checksum off,
                // address 0; only the selected slot differs.
                CIO io = NewIO(port, 0, Var.maxBaudCode, 0, 0, sOption.useTimeout, 0);
                io.slotLocate = (short)slot;
                EventCenter.Searching(io);
                // The slot is switched before Identify so the query goes to that slot's module.
                Platform.ChangeToSlot((byte)slot);
                if (Identify(io))
                    EventCenter.FindIO(io);
            }
        }

        // The XV board on COM1: Modbus RTU at address 1.
        public static void SearchXVBoard()
        {
            if (!OpenBackplane(1))
                return;
            CIO io = NewIO(1, 1, Var.maxBaudCode, 0, 0, sOption.useTimeout, 1);
            if (Identify(io))
                EventCenter.FindIO(io);
        }

        private static bool OpenBackplane(short port)
        {
            // Opens at the top baud code, 115200, with 8 data bits, no parity and 1 stop bit. On
            // failure a message is raised and the caller searches nothing.
            if (IOAPI.uart_Open(port, Var.BaudRateSelection[Var.maxBaudCode], 8, 0, 1) == 0)
                return true;
            EventCenter.Raise("Open " + IOAPI.PortName(port) + " failed", "Search");
            return false;
        }
    }
}
