/*
 * Lists the files of a folder in a fixed order and reads one section of an INI-style text file.
 * IOList, IOModule and CmdParser build their lookups on these methods.
 */
using System.Collections.Generic;
using System.IO;

namespace LANNOTRA
{
    public class FileUtil
    {
        public static List<FileInfo> FileList(string path)
        {
            List<FileInfo> list = new List<FileInfo>();
            // A missing folder gives an empty list rather than an error.
            if (Directory.Exists(path))
            {
                string[] files = Directory.GetFiles(path);
                // Names are sorted ordinally and case-insensitively, so "b.ini" comes after
                // "A.ini" whatever order the file system returns.
                System.Array.Sort(files, System.StringComparer.OrdinalIgnoreCase);
                foreach (string f in files)
                    list.Add(new FileInfo(f));
            }
            return list;
        }

        public static List<string> FileNameList(string path)
        {
            List<string> list = new List<string>();
            foreach (FileInfo info in FileList(path))
                list.Add(info.Name);
            return list;
        }

        // The name=value lines of one [section] of an INI file, in file order.
        public static List<KeyValuePair<string, string>> ReadSection(string file, string section)
        {
            List<KeyValuePair<string, string>> list = new List<KeyValuePair<string, string>>();
            if (!File.Exists(file))
                return list;
            bool inSection = false;
            foreach (string raw in File.ReadAllLines(file))
            {
                string line = raw.Trim();
                if (line.StartsWith("["))
                    inSection = line == "[" + section + "]";
                else if (inSection && line.IndexOf('=') > 0 && !line.StartsWith(";"))
                {
                    int pos = line.IndexOf('=');
                    list.Add(new KeyValuePair<string, string>(line.Substring(0, pos).Trim(), line.Substring(pos + 1).Trim()));
                }
            }
            return list;
        }
    }
}
