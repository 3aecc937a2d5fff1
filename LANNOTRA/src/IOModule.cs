/*
 * Locates the per-module data files and fills a CIO's Module from the [Module] section of
 * <ID>.ini. io.module.ID must be set before Load is called. Keys are applied in file order, so a
 * repeated key keeps its last value, and unknown keys are ignored.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace LANNOTRA
{
    // The module data: system/module/<ID>.ini, section [Module].
    public class IOModule
    {
        public static string assemName = Assembly.GetExecutingAssembly().GetName().Name;
        public static string assemVer = Assembly.GetExecutingAssembly().GetName().Version.ToString();

        public static string ModulePath()
        {
            return Path.Combine(Platform.GetAppPath(), "system", "module");
        }

        public static string ModuleFile(string id)
        {
            return Path.Combine(ModulePath(), id + ".ini");
        }

        public static bool Load(CIO io)
        {
            Module m = io.module;
            // Aliases defaults to the ID and is replaced only if the file gives one.
            m.Aliases = m.ID;
            List<KeyValuePair<string, string>> values = FileUtil.ReadSection(ModuleFile(m.ID), "Module");
            foreach (KeyValuePair<string, string> kv in values)
            {
                switch (kv.Key)
                {
                    case "Aliases": m.Aliases = kv.Value; break;
                    case "ioDescr": m.ioDescr = kv.Value; break;
                    case "moduleDLL": m.moduleDLL = kv.Value; break;
                    // Numeric keys go through Convert.ToInt16, so a non-numeric or out-of-range
                    // value throws and stops the load, with earlier keys already applied.
                    case "moduleType": m.moduleType = Convert.ToInt16(kv.Value); break;
                    case "aiCh": m.aiCh = Convert.ToInt16(kv.Value); break;
                    case "aoCh": m.aoCh = Convert.ToInt16(kv.Value); break;
                    case "doCh": m.doCh = Convert.ToInt16(kv.Value); break;
                    case "slotCount": m.slotCount = Convert.ToInt16(kv.Value); break;
                    // A flag is true only for the exact text "1"; "true" or "01" give false.
                    case "hasDIActive": m.hasDIActive = kv.Value == "1"; break;
                    case "hasDIFilter": m.hasDIFilter = kv.Value == "1"; break;
                    case "remote8K": m.remote8K = kv.Value == "1"; break;
                    // This value goes to the CIO, not to the Module.
                    case "supportedProtocol": io.supportedProtocol = Convert.ToInt16(kv.Value); break;
                }
            }
            // A missing file or an empty section returns false, leaving the other fields as they
            // were.
            return values.Count > 0;
        }
    }
}
