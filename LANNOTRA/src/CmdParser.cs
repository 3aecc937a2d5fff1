using System.Collections.Generic;

namespace LANNOTRA
{
    // The terminal's command lists: sections [DCON] and [Modbus] of the module data, one
    // name=command line each, AA standing for the address.
    public class CmdParser
    {
        private static List<KeyValuePair<string, string>> Commands(CIO io)
        {
            string id = io.module.ID.Split('/')[0];
            return FileUtil.ReadSection(IOModule.ModuleFile(id), io.useProtocol == (short)protocols.DCON ? "DCON" : "Modbus");
        }

        public static bool LoadSupportCmdName(CIO io, List<string> names)
        {
            foreach (KeyValuePair<string, string> kv in Commands(io))
                names.Add(kv.Key);
            return names.Count > 0;
        }

        // The command with its first "AA" replaced by io's address in hex.
        public static string FillAddress(string cmd, CIO io)
        {
            int pos = cmd.IndexOf("AA");
            return pos < 0 ? cmd : cmd.Substring(0, pos) + Protocol.AA(io) + cmd.Substring(pos + 2);
        }

        public static void GetCmdByName(CIO io, ref CmdDebug dbg)
        {
            foreach (KeyValuePair<string, string> kv in Commands(io))
            {
                if (kv.Key != dbg.cmdName)
                    continue;
                string cmd = FillAddress(kv.Value, io);
                if (io.useProtocol > 1)
                    cmd = ":" + cmd.Replace(" ", string.Empty);
                dbg.cmd = cmd;
                return;
            }
        }
    }
}
