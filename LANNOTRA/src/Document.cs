/*
 * Keeps the application's folder locations and stores small pieces of state. Text logs get a
 * timestamp per line, port-search options go to the current user's registry, and each module has
 * UI language files of name=text lines. Language texts are escaped on save so each entry stays on
 * one line, and unescaped on load.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using Microsoft.Win32;

namespace LANNOTRA
{
    public class Document
    {
        public static string logPath = Path.Combine(Platform.GetAppPath(), "logger_report");
        public static string autoConfigPath = Path.Combine(Platform.GetAppPath(), "AutoConfig");
        public static string remoteConfigPath = Path.Combine(Platform.GetAppPath(), "RemoteConfig");

        public static void TLog(string name, string text)
        {
            // The log folder is created on each call, so logging works on a fresh install. Each
            // call appends one line prefixed with the local time in yyyy/MM/dd HH:mm:ss form.
            Directory.CreateDirectory(logPath);
            File.AppendAllText(Path.Combine(logPath, name + ".txt"), DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss") + " " + text + "\r\n");
        }

        public static void SaveSearchOption()
        {
            SearchComportOption op = Utility.sOption;
            // CreateSubKey opens the key or creates it, so the first save needs no setup. Every
            // value is stored as a string.
            RegistryKey key = Registry.CurrentUser.CreateSubKey(Registry.keyPath);
            key.SetValue("Port", op.portNumber.ToString());
            key.SetValue("StartAddress", op.startAddress.ToString());
            key.SetValue("EndAddress", op.endAddress.ToString());
            key.SetValue("Timeout", op.useTimeout.ToString());
            // Each group of booleans becomes a string of 0/1 digits in argument order: with only
            // useN81 and useEven set, the result is "1010".
            key.SetValue("Format", Flags(op.useN81, op.useN82, op.useEven, op.useOdd));
            key.SetValue("Protocol", Flags(op.useDCON, op.useRTU, op.useASCII));
            key.SetValue("Checksum", Flags(op.useChecksumDisable, op.useChecksumEnable));
            key.SetValue("Baudrate", Flags(op.useBaudrate));
            key.Close();
        }

        private static string Flags(params bool[] flags)
        {
            string s = string.Empty;
            foreach (bool f in flags)
                s += f ? "1" : "0";
            return s;
        }

        private static string LanguageFile(string id, string language)
        {
            return Path.Combine(Platform.GetAppPath(), "system", "language", id + "_" + language + ".lng");
        }

        public static void SaveUILanguage(string id, string language, ArrayList names, ArrayList texts, bool append)
        {
            string file = LanguageFile(id, language);
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            List<string> lines = new List<string>();
            for (int i = 0; i < names.Count; i++)
                lines.Add((string)names[i] + "=" + ((string)texts[i]).Replace("\r", "\\r").Replace("\n", "\\n"));
            // With append, the lines are added to an existing file; otherwise the file is
            // replaced.
            if (append)
                File.AppendAllLines(file, lines);
            else
                File.WriteAllLines(file, lines.ToArray());
        }

        // A language with no file of its own falls back to the English texts.
        public static bool LoadLanguage(string id, string language, ref ArrayList names, ref ArrayList texts)
        {
            string file = LanguageFile(id, language);
            if (!File.Exists(file))
                file = LanguageFile(id, "English");
            if (!File.Exists(file))
                return false;
            foreach (string line in File.ReadAllLines(file))
            {
                int pos = line.IndexOf('=');
                // Lines with no '=', or starting with it, are skipped. Only the first '=' splits
                // the line, so a text may itself contain '='.
                if (pos <= 0)
                    continue;
                names.Add(line.Substring(0, pos));
                // This reverses the escaping done on save, turning the two-character sequences
                // back into newline and carriage return characters.
                texts.Add(line.Substring(pos + 1).Replace("\\n", "\n").Replace("\\r", "\r"));
            }
            // The lists are appended to, not cleared, so entries already there before the call
            // also make this return true.
            return names.Count > 0;
        }
    }
}
