/*
 * Holds the settings for a serial module search: port, address range, timeout, and one flag per
 * format, protocol, checksum and baud code. The defaults try DCON, N81, checksum off, at codes 6
 * and 10, which are 9600 and 115200 baud.
 */
namespace LANNOTRA
{
    public class SearchComportOption
    {
        public short portNumber = 1;
        public short startAddress = 0;
        public short endAddress = 255;
        public short useTimeout = 100;
        public bool useN81 = true;
        public bool useN82 = false;
        public bool useEven = false;
        public bool useOdd = false;
        public bool useDCON = true;
        public bool useRTU = false;
        public bool useASCII = false;
        public bool useChecksumDisable = true;
        public bool useChecksumEnable = false;
        // Indexed like Var.BaudRateSelection.
        public bool[] useBaudrate = { false, false, false, false, false, false, true, false, false, false, true };
    }
}
