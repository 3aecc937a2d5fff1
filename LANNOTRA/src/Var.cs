/*
 * Constants and lookup tables shared by the serial code: protocol and parity codes, a baud table
 * indexed by the DCON baud code, texts for formats, checksums, protocols and error codes, and
 * messages for configuration results.
 */
using System;

namespace LANNOTRA
{
    /// <summary>
    /// These codes index protocolStr, so MODBUS_ASCII 3 gives "Modbus ASCII".
    /// </summary>
    public enum protocols
    {
        DCON = 0,
        MODBUS_RTU = 1,
        MODBUS_ASCII = 3
    }

    /// <summary>
    /// These are the parity codes Utility.formatParity uses: E81 maps to 2 and O81 to 1.
    /// </summary>
    public enum parity
    {
        NONE = 0,
        ODD = 1,
        EVEN = 2
    }

    public class Var
    {
        public const int one = 1;
        /// <summary>
        /// Codes 3 to 10 are the ones with a real rate in BaudRateSelection, 1200 to 115200 baud.
        /// </summary>
        public const int minBaudCode = 3;
        public const int maxBaudCode = 10;
        /// <summary>
        /// Format indices follow the order of parityS: 0 N81, 1 N82, 2 E81, 3 O81.
        /// </summary>
        public const int none = 0;
        public const int none2 = 1;
        public const int even = 2;
        public const int odd = 3;

        public enum _eParity
        {
            N81 = 0,
            Odd = 1,
            Even = 2
        }

        public enum _eStopBit
        {
            sb1 = 1,
            sb2 = 2
        }

        public class OSNumberItem
        {
            /// <summary>
            /// These are platform numbers compared with Platform.GetPlatform; SearchBackPlane uses
            /// ic7188 to count slots from 0.
            /// </summary>
            public const int ic7188 = 1;
            public const int i7188Xpe = 2;
            public const int i6829 = 3;
        }

        // Indexed by the DCON baud rate code (03 = 1200 ... 0A = 115200).
        public static int[] BaudRateSelection = { 0, 0, 0, 1200, 2400, 4800, 9600, 19200, 38400, 57600, 115200 };
        /// <summary>
        /// parityS and parityString are indexed by the same format index.
        /// </summary>
        public static string[] parityS = { "N81", "N82", "E81", "O81" };
        public static string[] parityString = { "None Parity, 1 Stop Bit", "None Parity, 2 Stop Bits", "Even Parity, 1 Stop Bit", "Odd Parity, 1 Stop Bit" };
        public static string[] checksumStr = { "Disable", "Enable" };
        public static string[] protocolStr = { "DCON", "Modbus RTU", "Modbus", "Modbus ASCII" };

        /// <summary>
        /// Indexed by the error code the Protocol calls return: 0 is OK and 15 is a timeout.
        /// </summary>
        public static string[] ErrorCodeStr = {
            "OK",
            "Open port failed",
            "Port not open",
            "Write to port failed",
            "Checksum error",
            "Command refused by the module",
            "Invalid reply",
            "Reply too short",
            "Modbus exception reply",
            "CRC error",
            "LRC error",
            "Offline: no module to read from",
            "Value out of range",
            "Set module configuration failed",
            "Command not supported by the module",
            "Timeout, no response from the module"
        };

        public static string ZTConfigInfo = "The new settings take effect after the module is powered off and on again";
        public static string communicationConfigInfo = "The communication settings have changed. Search the module again with its new settings.";
        public static string communicationConfigError = "Setting the communication parameters failed";
        public static string possibleInitConfigInfo = "The module did not take the new settings. Connect INIT* to GND, reset the power and try again.";
        public static string remoteConfigInfo = "The configuration was sent. Reset the module's power to use the new settings.";
    }
}
