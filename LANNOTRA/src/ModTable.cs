/*
 * Rebuilds a plain text list of module IDs from the protocol log files in Document.logPath. The
 * list is written into that same folder, one ID per line, with duplicates dropped and IDs kept in
 * first-seen order.
 */
using System.Collections.Generic;
using System.IO;

namespace LANNOTRA
{
    public class ModTable
    {
        public const string listFile = "ModbusRegisterSupportModuleList.txt";

        // The IDs of the modules whose protocol log <ID>_<firmware>.csv stands in the log folder.
        public static void UpdateModbusRegisterSupportModuleList()
        {
            List<string> ids = new List<string>();
            foreach (string name in FileUtil.FileNameList(Document.logPath))
            {
                // A name qualifies only if it ends in .csv, in any case, and has an underscore
                // after its first character. "AB_12_x.csv" gives the ID "AB_12".
                if (!name.ToLower().EndsWith(".csv") || name.LastIndexOf('_') <= 0)
                    continue;
                string id = name.Substring(0, name.LastIndexOf('_'));
                if (!ids.Contains(id))
                    ids.Add(id);
            }
            Log log = new Log(Document.logPath, listFile);
            log.OpenOverwrite(string.Empty);
            log.Overwrite(ids);
        }
    }
}
