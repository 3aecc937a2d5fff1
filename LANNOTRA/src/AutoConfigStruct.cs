/*
 * Holds one kept command: its header, name, data text and wait time.
 */
namespace LANNOTRA
{
    public class AutoConfigStruct
    {
        public string name = string.Empty;
        public string header = string.Empty;
        public string data = string.Empty;
        public int waitTime = 0;
    }
}
