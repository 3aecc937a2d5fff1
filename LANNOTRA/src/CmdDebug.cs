/*
 * Carries one command's name, the text sent, the reply as text and as hex byte pairs, and its
 * kind.
 */
namespace LANNOTRA
{
    public class CmdDebug
    {
        public string cmdName = string.Empty;
        public string cmd = string.Empty;
        public string rec = string.Empty;
        public string binaryRec = string.Empty;
        // 0 reads, 1 sets, 11 sets until the next power-up.
        public int cmdType = 0;

        public CmdDebug(string name)
        {
            cmdName = name;
        }
    }
}
