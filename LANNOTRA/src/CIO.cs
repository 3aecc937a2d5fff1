/*
 * Holds the settings and state of one connection to one module: port number, line format,
 * checksum, protocol, timeout, retry count and address, plus the module's data. IOAPI reads
 * usePort, useTimeout, retry, useChecksum, useProtocol, isOffline and useTerminal on every
 * exchange. It also appends to serviceCmd while protocol logging is on, and SaveServiceCmd later
 * writes that list to a file.
 */
using System.Collections.Generic;
using System.IO;

namespace LANNOTRA
{
    public class CIO
    {
        public Module module = new Module();
        public short usePort = 1;
        public short useInterface = 0;
        public int useBaudrate = 6;
        public short useDataBit = 8;
        public short useParity = 0;
        public short useStopBit = 1;
        public short parityIndex = 0;
        public short useChecksum = 0;
        public short useProtocol = 0;
        public short supportedProtocol = 0;
        public short wantSetProtocol = 0;
        public short eepSet_Protocol = 0;
        public short useTimeout = 200;
        public short retry = 0;
        public short netAddress = 1;
        public short slotLocate = -1;
        public short ifDebug = 0;
        public byte TT = 0;
        public byte FF = 0;
        public bool useTerminal = false;
        public bool isOffline = false;
        public bool isRemote = false;
        public bool isINIT = false;
        public bool wdtTimeout = false;
        // One "name,command,reply" line per command sent while Utility.LogProtocol is on.
        public List<string> serviceCmd = new List<string>();

        public CIO()
        {
            // Debug mode is copied once, when the object is built, so a later change of
            // Utility.DebugMode does not reach an existing CIO.
            ifDebug = Utility.DebugMode;
        }

        public void SaveServiceCmd(string path, string file, string id)
        {
            // The folder is created when it is missing.
            Directory.CreateDirectory(path);
            List<string> lines = new List<string>();
            // The file holds a line with the module id, a column header line, then one kept line
            // per command. An existing file of that name is overwritten.
            lines.Add("Module," + id);
            lines.Add("Name,Command,Reply");
            lines.AddRange(serviceCmd);
            File.WriteAllLines(Path.Combine(path, file), lines.ToArray());
        }
    }
}
