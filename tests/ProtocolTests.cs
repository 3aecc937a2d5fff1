/*
 * Checks the protocol calls against units on the shared Bus fixture. Each test builds a CIO with
 * Bus.IO from an address, a baud index and a protocol number. It writes a value with one call,
 * reads it back with the matching call, and asserts that each returns 0. Setters and getters with
 * the same signature sit at the same index in two delegate arrays, so one loop checks every pair.
 * The last test checks the nonzero codes returned for replies the calls cannot use.
 */
using Xunit;

namespace LANNOTRA.Tests
{
    [Collection("bus")]
    public class ProtocolTests : IClassFixture<Bus>
    {
        /// <summary>
        /// Shapes shared by the paired calls, so that methods of Protocol, AIProtocol, DIOProtocol
        /// and CFProtocol fit in one array.
        /// </summary>
        private delegate short SetShort(CIO io, ref CmdDebug dbg, short value);
        private delegate short GetShort(CIO io, ref CmdDebug dbg, ref short value);
        private delegate short SetDouble(CIO io, ref CmdDebug dbg, double value);
        private delegate short GetDouble(CIO io, ref CmdDebug dbg, ref double value);

        // The calls of frmCL212 (frmDL110's offsets among them) on CL212 in DCON and DL302 in Modbus RTU.
        [Theory]
        [InlineData(1, 6, 0, 2, 55.10)]
        [InlineData(1, 10, 1, 0, 5200)]
        public void EveryAlarmBuzzerDOAndOffsetSetIsSeenByItsGet(short address, int baud, short protocol, short humidity, double reading)
        {
            CIO io = Bus.IO(address, baud, protocol);
            io.module.doCh = 1;
            // One CmdDebug is passed by ref through every call of the test.
            CmdDebug dbg = new CmdDebug(string.Empty);
            float value = 0;
            short mode = 0, status = 0, alarm = 0, output = 0;
            // A first read checks that the unit answers in the chosen protocol: CL212 humidity
            // channel 2 reads 55.10, and DL302 channel 0 reads 5200.
            Assert.Equal(0, AIProtocol.ReadAI(io, ref dbg, humidity, 0, 14, ref value, ref status));
            Assert.Equal(reading, value, 2);

            // Mode "L" set here reads back below as mode 2, and the command is recorded in dbg as
            // cmdType 1.
            Assert.Equal(0, AIProtocol.EnableAI_ChAlarmMode(io, ref dbg, 1, "L"));
            Assert.Equal(1, dbg.cmdType);
            Assert.Equal(0, AIProtocol.SetDL30xAlarmLimit(io, ref dbg, 1, 1, 10.5f));
            Assert.Equal(0, AIProtocol.SetDL30xAlarmLimit(io, ref dbg, 1, 0, -5.25f));
            Assert.Equal(0, AIProtocol.GetAI_ChAlarmMode(io, ref dbg, 1, ref mode));
            Assert.Equal(2, mode);
            Assert.Equal(0, AIProtocol.GetSimpleAI_AlarmLimit(io, ref dbg, 1, 1, ref value));
            Assert.Equal(10.5f, value);
            Assert.Equal(0, AIProtocol.GetSimpleAI_AlarmLimit(io, ref dbg, 1, 0, ref value));
            Assert.Equal(-5.25f, value);
            // Called with channel -1, the high flags come back for each channel, and with the high
            // limit at 10.5 channel 1's flag is on. Raising the limit to 900 leaves it on until
            // ClearAI_AlarmLatch, so the flag latches.
            byte[] high = new byte[7], low = new byte[7];
            Assert.Equal(0, AIProtocol.GetAIAlarmON_HiLo(io, ref dbg, -1, ref alarm, ref output, high, low));
            Assert.Equal(new byte[] { 0, 1, 0, 0, 0, 0, 0 }, high);
            Assert.Equal(0, AIProtocol.SetDL30xAlarmLimit(io, ref dbg, 1, 1, 900f));
            AIProtocol.GetAIAlarmON_HiLo(io, ref dbg, 1, ref alarm, ref output, high, low);
            Assert.Equal(1, high[1]);
            Assert.Equal(0, AIProtocol.ClearAI_AlarmLatch(io, ref dbg, 1, 1));
            AIProtocol.GetAIAlarmON_HiLo(io, ref dbg, 1, ref alarm, ref output, high, low);
            Assert.Equal(0, high[1]);
            Assert.Equal(0, alarm);
            Assert.Equal(0, AIProtocol.DisableAI_ChAlarm(io, ref dbg, 1));
            AIProtocol.GetAI_ChAlarmMode(io, ref dbg, 1, ref mode);
            Assert.Equal(0, mode);

            byte[] buzzer = new byte[7];
            // 0x45 has bits 0, 2 and 6 set, which come back as one byte per bit: 1,0,1,0,0,0,1.
            Assert.Equal(0, AIProtocol.SetDLBuzzerEnStatus(io, ref dbg, 0x45));
            Assert.Equal(0, AIProtocol.GetDLBuzzerEnStatus(io, ref dbg, ref status, buzzer));
            Assert.Equal(new byte[] { 1, 0, 1, 0, 0, 0, 1 }, buzzer);
            Assert.Equal(0, AIProtocol.SetDL30xBuzzer(io, ref dbg, 251));
            Assert.Equal(0, AIProtocol.GetDL30xBuzzer(io, ref dbg, ref status));
            Assert.Equal(251, status);

            ushort powerOn = 0, safe = 0;
            Assert.Equal(0, AIProtocol.SetPower_Safe_AI(io, ref dbg, 1, 0));
            Assert.Equal(0, AIProtocol.GetPower_Safe_AI(io, ref dbg, ref powerOn, ref safe));
            Assert.Equal(new ushort[] { 1, 0 }, new ushort[] { powerOn, safe });
            // Channel 0 with 1 turns the DO on, then channel -1 with 0 turns it off again.
            Assert.Equal(0, AIProtocol.SetAI_DOOutput(io, ref dbg, 0, 1));
            Assert.Equal(0, AIProtocol.GetSimpleAI_AlarmStatus_DIO(io, ref dbg, ref status, ref alarm, ref output));
            Assert.Equal(1, output);
            Assert.Equal(0, AIProtocol.SetAI_DOOutput(io, ref dbg, -1, 0));
            AIProtocol.GetSimpleAI_AlarmStatus_DIO(io, ref dbg, ref status, ref alarm, ref output);
            Assert.Equal(0, output);

            // Offsets i - 2.7 run from -2.7 to 2.3, negatives included, each compared to two
            // decimals.
            SetDouble[] sets = { AIProtocol.SetDL30xHumidityOffset, AIProtocol.SetDL30xTemperatureOffset, AIProtocol.SetPM25Offset, AIProtocol.SetCO2Offset, AIProtocol.SetCOOffset, AIProtocol.SetDL_LuxOffset };
            GetDouble[] gets = { AIProtocol.GetDL30xHumidityOffset, AIProtocol.GetDL30xTemperatureOffset, AIProtocol.GetPM25Offset, AIProtocol.GetCO2Offset, AIProtocol.GetCOOffset, AIProtocol.GetDL_LuxOffset };
            for (int i = 0; i < sets.Length; i++)
            {
                double offset = 0;
                Assert.Equal(0, sets[i](io, ref dbg, i - 2.7));
                Assert.Equal(0, gets[i](io, ref dbg, ref offset));
                Assert.Equal(i - 2.7, offset, 2);
            }
        }

        [Fact]
        public void DL110ReadsItsAmbientLightAndHumidity()
        {
            // Address 2 in DCON is the DL110: light channel 5 reads 350, and humidity channel 0
            // reads 48.2.
            CIO io = Bus.IO(2, 6, 0);
            CmdDebug dbg = new CmdDebug(string.Empty);
            int lux = 0;
            float humidity = 0;
            short status = 0;
            Assert.Equal(0, AIProtocol.ReadAmbientLight(io, ref dbg, 5, ref lux));
            Assert.Equal(350, lux);
            Assert.Equal(0, AIProtocol.ReadAI(io, ref dbg, 0, 0, 14, ref humidity, ref status));
            Assert.Equal(48.2f, humidity);
        }

        // The settings of ConfigCtrl and WDTCtrl in DCON (DL10) and Modbus ASCII (7017).
        [Theory]
        [InlineData(3, 6, 0)]
        [InlineData(1, 10, 3)]
        public void EverySettingSetIsSeenByItsGet(short address, int baud, short protocol)
        {
            CIO io = Bus.IO(address, baud, protocol);
            CmdDebug dbg = new CmdDebug(string.Empty);
            // Pair i writes i + 3, so the eight pairs write 3 through 10, and each value must come
            // back unchanged.
            SetShort[] sets = { Protocol.SetResponseDelayTime, Protocol.SetRFPower, DIOProtocol.SetDIFilterTime, DIOProtocol.SetDOReverseFlag, DIOProtocol.EnableDI32BitCnt, DIOProtocol.SetWDTOverwrite, AIProtocol.SetSoftWDT, CFProtocol.SetFreqGateTime_CF };
            GetShort[] gets = { Protocol.GetResponseDelayTime, Protocol.GetRFPower, DIOProtocol.GetDIFilterTime, DIOProtocol.GetDOReverseFlag, DIOProtocol.Get32BitEnVal, DIOProtocol.GetWDTOverwrite, AIProtocol.GetSoftWDT, CFProtocol.GetFreqGateTime_CF };
            for (int i = 0; i < sets.Length; i++)
            {
                short value = 0;
                Assert.Equal(0, sets[i](io, ref dbg, (short)(i + 3)));
                Assert.Equal(0, gets[i](io, ref dbg, ref value));
                Assert.Equal(i + 3, value);
            }
            short channel = 0, pan = 0;
            byte order = 0, tt = 0, fast = 0, need50Hz = 0, rate = 0;
            Assert.Equal(0, Protocol.SetRFNetwork(io, ref dbg, 3, 0x1234));
            Assert.Equal(0, Protocol.GetRFNetwork(io, ref dbg, ref channel, ref pan));
            Assert.Equal(new short[] { 3, 0x1234 }, new short[] { channel, pan });
            Assert.Equal(0, Protocol.SetModbusDataFormat(io, ref dbg, 1));
            Assert.Equal(0, Protocol.GetModbusDataFormat(io, ref dbg, ref order));
            Assert.Equal(1, order);
            // FF, slew rate and type code are written before the Modbus address moves, then read
            // back at the new address.
            Assert.Equal(0, Protocol.SetModuleFF(io, ref dbg, 0x80));
            Assert.Equal(0, Protocol.SetModuleSlewRate(io, ref dbg, 5));
            Assert.Equal(0, Protocol.SetModuleTypeCode(io, ref dbg, 0x0D));
            Assert.Equal(0, Protocol.SetModbusAddress(io, ref dbg, (byte)(address + 30)));
            // netAddress follows the move to address + 30, or the reads below would go to the old
            // address.
            io.netAddress += 30;
            Assert.Equal(0, Protocol.GetModuleFF(io, ref dbg, ref fast, ref need50Hz));
            Assert.Equal(0, Protocol.GetModuleSlewRate(io, ref dbg, ref rate));
            Assert.Equal(0, Protocol.GetModuleTypeCode(io, ref dbg, ref tt));
            // FF written as 0x80 is expected back as fast 1 with the 50 Hz flag 0.
            Assert.Equal(new byte[] { 1, 0, 5, 0x0D }, new byte[] { fast, need50Hz, rate, tt });
        }

        [Fact]
        public void DCONRepliesAreParsedRefusedOrTooShort()
        {
            CIO io = Bus.IO(5, 6, 0);
            // Checksums are switched on for this unit, and the delay set and get must still agree.
            io.useChecksum = 1;
            CmdDebug dbg = new CmdDebug(string.Empty);
            short ms = 0, status = 0;
            float value = 0;
            string body = string.Empty;
            Assert.Equal(0, Protocol.SetResponseDelayTime(io, ref dbg, 0x2A));
            Assert.Equal(0, Protocol.GetResponseDelayTime(io, ref dbg, ref ms));
            Assert.Equal(0x2A, ms);
            Assert.Equal(5, AIProtocol.ReadAI(io, ref dbg, 0, 0, 14, ref value, ref status));
            Assert.Equal(7, Protocol.Reply(io, ref dbg, "$M", string.Empty, 10, ref body));
            Assert.Equal(8, AIProtocol.ReadAI(Bus.IO(1, 10, 1), ref dbg, 9, 0, 14, ref value, ref status));
        }
    }
}
