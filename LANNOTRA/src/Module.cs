/*
 * Plain data record for one I/O module: identity, channel counts, DIO and slot configuration
 * bytes, and feature flags. moduleDLL defaults to "0", which OffLineIO.Edit treats as a module
 * without a configuration screen.
 */
namespace LANNOTRA
{
    public class Module
    {
        public string ID = string.Empty;
        public string Aliases = string.Empty;
        public string Firmware = string.Empty;
        public string ioDescr = string.Empty;
        public string moduleDLL = "0";
        public short moduleType = 1;
        public short aiCh = 0;
        public short aoCh = 0;
        public short doCh = 0;
        public byte[] dioConfig = new byte[4];
        public bool hasDIActive = false;
        public bool hasDIFilter = false;
        public bool support32BitDICounter = false;
        public bool autoConfig = false;
        public bool remote8K = false;
        public bool ru87K = false;
        public short slotCount = 0;
        public byte[] slotStatus = new byte[0];
    }
}
