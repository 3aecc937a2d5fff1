/*
 * Groups the module IDs, one per .ini file in the module folder, by series prefix. The folder is
 * re-read on every call.
 */
using System.Collections.Generic;
using System.IO;

namespace LANNOTRA
{
    // The module IDs of each series, from the module data files.
    public class IOList
    {
        /// <summary>
        /// An ID's series is the first prefix in this array that it starts with; an ID matching
        /// none gets the empty series.
        /// </summary>
        private static string[] series = { "87", "97", "7", "tM", "ZT", "tZT", "BA" };

        private static List<string> IDs()
        {
            List<string> list = new List<string>();
            foreach (string name in FileUtil.FileNameList(IOModule.ModulePath()))
                if (name.ToLower().EndsWith(".ini"))
                    list.Add(Path.GetFileNameWithoutExtension(name));
            return list;
        }

        private static List<string> Series(params string[] prefixes)
        {
            List<string> list = new List<string>();
            foreach (string id in IDs())
            {
                string first = string.Empty;
                foreach (string s in series)
                    if (first == string.Empty && id.StartsWith(s))
                        first = s;
                if (System.Array.IndexOf(prefixes, first) >= 0)
                    list.Add(id);
            }
            return list;
        }

        public static List<string> Load87KList()
        {
            return Series("87", "97");
        }

        public static List<string> Load7KList()
        {
            return Series("7");
        }

        public static List<string> LoadTMList()
        {
            return Series("tM");
        }

        public static List<string> LoadZTList()
        {
            return Series("ZT", "tZT");
        }

        public static List<string> LoadBAList()
        {
            return Series("BA");
        }

        public static List<string> LoadOthers()
        {
            // IDs with no known prefix fall in the empty series, so this returns exactly those
            // IDs.
            return Series(string.Empty);
        }
    }
}
