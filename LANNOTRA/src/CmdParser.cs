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
            return FileUtil.ReadSection(IOModule.ModuleFile(id), io.useProtocol == 0 ? "DCON" : "Modbus");
        }

        public static bool LoadSupportCmdName(CIO io, List<string> names)
        {
            foreach (KeyValuePair<string, string> kv in Commands(io))
                names.Add(kv.Key);
            return names.Count > 0;
        }

        public static void GetCmdByName(CIO io, ref CmdDebug p)
        {
            foreach (KeyValuePair<string, string> kv in Commands(io))
            {
                if (kv.Key != p.cmdName)
                    continue;
                string aa = ((byte)io.netAddress).ToString("X2");
                int pos = kv.Value.IndexOf("AA");
                string cmd = pos < 0 ? kv.Value : kv.Value.Substring(0, pos) + aa + kv.Value.Substring(pos + 2);
                if (io.useProtocol > 1)
                    cmd = ":" + cmd.Replace(" ", string.Empty);
                p.cmd = cmd;
                return;
            }
        }
    }
}
