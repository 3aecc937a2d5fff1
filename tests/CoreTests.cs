/*
 * Exercises the bus layer directly, with no windows involved. It covers address scans, raw DCON
 * and Modbus exchanges, error codes, frame checksums, command lists and saved options. Each test
 * opens what it needs through Bus, shared as a class fixture, and reads back plain results. Search
 * wraps Bus.Search with a fixed data format and a 60 wait value. It reports every probed CIO
 * through onSearching before that address is tried.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Xunit;

namespace LANNOTRA.Tests
{
    [Collection("bus")]
    public class CoreTests : IClassFixture<Bus>
    {
        /// <summary>
        /// even selects even parity in place of none. The third argument to Bus.Search is fixed at
        /// 0.
        /// </summary>
        private static List<CIO> Search(short start, short end, int baudIndex, bool checksum, Action<CIO> onSearching, bool even = false)
        {
            return Bus.Search(start, end, baudIndex, 0, even, checksum, 60, onSearching);
        }

        [Fact]
        public void SearchFindsTheModulesAtTheSearchedSettings()
        {
            List<short> tried = new List<short>();
            // Scans addresses 0 to 20 at baud index 6 without a checksum. The six IDs are expected
            // in this order.
            List<CIO> found = Search(0, 20, 6, false, delegate(CIO io) { tried.Add(io.netAddress); });

            Assert.Equal(new[] { "CL212", "DL110", "DL10", "RU-87P4", "87017", "87024" }, found.ConvertAll(io => io.module.ID));
            // Only 19 of the 21 addresses raise the searching event, and 17 is not one of them.
            Assert.Equal(19, tried.Count);
            Assert.DoesNotContain((short)17, tried);
            CIO cl = found[0];
            Assert.Equal("CL-212", cl.module.Aliases);
            Assert.Equal("A105", cl.module.Firmware);
            Assert.Equal("DL_302", cl.module.moduleDLL);
            Assert.Equal(1, cl.module.moduleType);
            Assert.Equal(1, cl.netAddress);
            Assert.Equal(Bus.Port, cl.usePort);
            Assert.Equal(6, cl.useBaudrate);
            Assert.Equal(0, cl.useChecksum);
            Assert.Equal(0, cl.parityIndex);
            Assert.Equal(8, cl.useDataBit);
            Assert.Equal(1, cl.useStopBit);
            Assert.Equal(0, cl.useProtocol);
            Assert.StartsWith("PM2.5", cl.module.ioDescr);
            CIO ru = found[3];
            Assert.True(ru.module.autoConfig);
            // A module with auto-config reports a slot status per slot.
            Assert.Equal(new byte[] { 0, 0, 0xFF, 0xFF }, ru.module.slotStatus);
            // The last result is an 87K module found at address 18 in slot 1.
            Assert.True(found[5].module.ru87K);
            Assert.Equal(1, found[5].slotLocate);
            Assert.Equal(18, found[5].netAddress);
        }

        [Fact]
        public void SearchFindsAModuleOnlyAtItsOwnBaudFormatAndChecksum()
        {
            // Over addresses 4 to 7 at baud index 7, nothing answers with no parity. With even
            // parity, only the 7060 answers, and at baud 6 with a checksum, only the 7024 answers.
            Assert.Empty(Search(4, 7, 7, false, delegate(CIO io) { }));
            CIO even = Assert.Single(Search(4, 7, 7, false, delegate(CIO io) { }, true));
            Assert.Equal("7060", even.module.ID);
            Assert.Equal(2, even.parityIndex);
            Assert.Equal(2, even.useParity);
            CIO withChecksum = Assert.Single(Search(4, 7, 6, true, delegate(CIO io) { }));
            Assert.Equal("7024", withChecksum.module.ID);
            Assert.Equal(1, withChecksum.useChecksum);
        }

        [Fact]
        public void ClosingThePortFromTheSearchingEventEndsTheSearch()
        {
            List<short> tried = new List<short>();
            // Closing the port inside the event for address 2 stops the scan, so address 3 is
            // never reported.
            Search(0, 255, 6, false, delegate(CIO io)
            {
                tried.Add(io.netAddress);
                if (io.netAddress == 2)
                    Utility.CloseCom(Bus.Port);
            });
            Assert.Equal(new short[] { 0, 1, 2 }, tried);
        }

        [Fact]
        public void RawDCONCommandsReturnTheReplyAndAddTheChecksum()
        {
            CIO io = Bus.IO(1, 6, 0);
            CmdDebug dbg = new CmdDebug(string.Empty);
            short readCnt = 0, wT = 0;
            string rec = string.Empty;
            Assert.Equal(0, IOAPI.doDCONCmd(io, dbg, ref readCnt, "$01M", ref rec, ref wT));
            Assert.Equal("!01CL212", rec);

            // With the checksum on, dbg.cmd shows the sent command with the checksum appended.
            io.useChecksum = 1;
            Assert.Equal(0, IOAPI.doDCONCmd(io, dbg, ref readCnt, "$05M", ref rec, ref wT));
            Assert.Equal("$05M" + IOAPI.Checksum("$05M"), dbg.cmd);
            Assert.Equal("!057024", rec);

            // Without the checksum, module 5 stays silent (code 15), the same code as for address
            // 9, where nothing answers.
            io.useChecksum = 0;
            Assert.Equal(15, IOAPI.doDCONCmd(io, dbg, ref readCnt, "$05M", ref rec, ref wT));
            Assert.Equal(15, IOAPI.doDCONCmd(io, dbg, ref readCnt, "$09M", ref rec, ref wT));
            Assert.Contains("no response", Var.ErrorCodeStr[15]);
        }

        [Theory]
        [InlineData(1, "DL302")]
        [InlineData(3, "7017")]
        public void RawModbusCommandsReturnTheName(short protocol, string name)
        {
            CIO io = Bus.IO(1, 10, protocol);
            CmdDebug dbg = new CmdDebug(string.Empty);
            short readCnt = 0, wT = 0;
            byte[] rec = new byte[1024];
            // The request is the three bytes 01 46 00. The reply holds 3 header bytes followed by
            // the module name. At baud index 10, protocol 1 reaches the DL302 and protocol 3
            // reaches the 7017, both at address 1.
            Assert.Equal(0, IOAPI.doModbusCmd(io, dbg, 3, Modbus.ModbusStrToByte("01 46 00"), ref readCnt, rec, ref wT));
            Assert.Equal(3 + name.Length, readCnt);
            Assert.Equal(name, System.Text.Encoding.ASCII.GetString(rec, 3, name.Length));
            Assert.StartsWith("01 46 00", dbg.rec);
        }

        [Fact]
        public void ABusModuleAnswersOnlyAtItsOwnFormat()
        {
            CIO io = Bus.IO(1, 6, 0);
            // Reopening the port with parity 2 makes the module at address 1, which uses parity 0,
            // give no answer.
            IOAPI.uart_Open(Bus.Port, 9600, 8, 2, 1);
            string name = string.Empty;
            Assert.Equal(15, Protocol.GetModuleName(io, ref name));
        }

        [Fact]
        public void ARefusedReplyIsAnError()
        {
            CIO io = Bus.IO(1, 6, 0);
            CmdDebug dbg = new CmdDebug(string.Empty);
            string rec = string.Empty;
            // A refused DCON reply gives code 5, and a refused Modbus request gives 8. Both count
            // as errors, not as data.
            Assert.Equal(5, Protocol.DCON(io, ref dbg, "$01Q", ref rec));
            io = Bus.IO(1, 10, 1);
            byte[] data = new byte[0];
            Assert.Equal(8, Protocol.ModbusCmd(io, ref dbg, new byte[] { 1, 0x46, 0x7F }, ref data));
        }

        [Fact]
        public void ModbusFramesCarryCrc16AndLrc()
        {
            byte[] frame = { 0x01, 0x03, 0x00, 0x00, 0x00, 0x0A };
            // The LRC is the two's complement of the byte sum. Here 1 + 3 + 0x0A = 0x0E, and 0x100
            // - 0x0E = 0xF2.
            Assert.Equal(0xCDC5, Modbus.CRC16(frame, frame.Length));
            Assert.Equal(0xF2, Modbus.LRC(frame, frame.Length));
        }

        [Fact]
        public void TheTerminalListsComeFromTheModuleData()
        {
            Assert.Equal(new List<string> { "87017", "87024" }, IOList.Load87KList());
            Assert.Equal(new List<string> { "7017", "7024", "7060" }, IOList.Load7KList());
            Assert.Equal(new List<string> { "CL212", "DL10", "DL110", "DL302", "RU-87P4" }, IOList.LoadOthers());
            Assert.Empty(IOList.LoadZTList());

            CIO io = new CIO();
            io.module.ID = "CL212";
            io.netAddress = 5;
            List<string> names = new List<string>();
            Assert.True(CmdParser.LoadSupportCmdName(io, names));
            Assert.Contains("Read Module Name", names);
            CmdDebug p = new CmdDebug("Read Module Name");
            // The same command name is rendered per protocol, with address 5 written as "05": DCON
            // text at protocol 0, spaced hex at protocol 1, and ":"-prefixed hex at protocol 3.
            CmdParser.GetCmdByName(io, ref p);
            Assert.Equal("$05M", p.cmd);
            io.useProtocol = 1;
            CmdParser.GetCmdByName(io, ref p);
            Assert.Equal("05 46 00", p.cmd);
            io.useProtocol = 3;
            CmdParser.GetCmdByName(io, ref p);
            Assert.Equal(":054600", p.cmd);
        }

        [Fact]
        public void SavedSearchOptionsAreReadBackAndTLogAppends()
        {
            SearchComportOption op = new SearchComportOption();
            op.portNumber = 7;
            op.startAddress = 3;
            op.endAddress = 40;
            op.useOdd = true;
            op.useRTU = true;
            op.useBaudrate[9] = true;
            Utility.sOption = op;
            // Saves, replaces the options with defaults, then lets Init load them back. Fields
            // that were never set, like useEven, must come back false.
            Document.SaveSearchOption();
            Utility.sOption = new SearchComportOption();
            Utility.Init();
            Assert.Equal(7, Utility.sOption.portNumber);
            Assert.Equal(3, Utility.sOption.startAddress);
            Assert.Equal(40, Utility.sOption.endAddress);
            Assert.True(Utility.sOption.useOdd && Utility.sOption.useRTU && Utility.sOption.useBaudrate[9]);
            Assert.False(Utility.sOption.useEven);

            // A unique log name keeps another run's lines out. The second TLog call must append,
            // not overwrite.
            string name = "TLogTest" + Guid.NewGuid().ToString("N");
            Document.TLog(name, "first");
            Document.TLog(name, "second");
            string[] lines = File.ReadAllLines(Path.Combine(Document.logPath, name + ".txt"));
            File.Delete(Path.Combine(Document.logPath, name + ".txt"));
            Assert.Equal(2, lines.Length);
            Assert.EndsWith("second", lines[1]);
        }
    }
}
