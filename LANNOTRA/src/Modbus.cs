/*
 * Static helpers for Modbus framing. One turns a hex byte string into bytes; the others compute
 * the two standard checksums, the RTU CRC-16 and the ASCII LRC, over the first len bytes of a
 * buffer.
 */
using System;
using System.Collections.Generic;

namespace LANNOTRA
{
    public class Modbus
    {
        // "01 46 00" -> { 0x01, 0x46, 0x00 }
        public static byte[] ModbusStrToByte(string str)
        {
            List<byte> list = new List<byte>();
            // Repeated spaces give empty pieces, which are skipped; a piece that is not hex throws
            // FormatException.
            foreach (string s in str.Split(' '))
                if (s.Length > 0)
                    list.Add(Convert.ToByte(s, 16));
            return list.ToArray();
        }

        public static ushort CRC16(byte[] data, int len)
        {
            ushort crc = 0xFFFF;
            for (int i = 0; i < len; i++)
            {
                crc ^= data[i];
                for (int j = 0; j < 8; j++)
                {
                    if ((crc & 1) != 0)
                        crc = (ushort)((crc >> 1) ^ 0xA001);
                    else
                        crc = (ushort)(crc >> 1);
                }
            }
            return crc;
        }

        public static byte LRC(byte[] data, int len)
        {
            int sum = 0;
            for (int i = 0; i < len; i++)
                sum += data[i];
            // Two's complement of the byte sum: for { 0x01, 0x03 } the sum is 4 and the LRC is
            // 0xFC.
            return (byte)(-sum & 0xFF);
        }
    }
}
