/*
 * Writes a text log at a fixed path. OpenOverwrite creates the folder and truncates the file to an
 * optional header, then Overwrite appends each given line. Both end every line with CRLF.
 */
using System.Collections.Generic;
using System.IO;

namespace LANNOTRA
{
    public class Log
    {
        private string file;

        public Log(string path, string fileName)
        {
            file = Path.Combine(path, fileName);
        }

        public void OpenOverwrite(string header)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            File.WriteAllText(file, header == string.Empty ? string.Empty : header + "\r\n");
        }

        public void Overwrite(List<string> lines)
        {
            foreach (string line in lines)
                File.AppendAllText(file, line + "\r\n");
        }
    }
}
