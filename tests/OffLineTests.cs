/*
 * Checks off-line configuration, where set commands are stored per slot, or in list 0 for remote
 * modules, rather than sent. The stored commands are saved as commented INI files, loaded again to
 * start a session, and sent to a remote module. RemoteIO makes a remote, off-line CIO and empties
 * list 0, so no earlier test's commands carry over. Sending results come back through
 * EventCenter's config event, which one test collects for the length of the test.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace LANNOTRA.Tests
{
    [Collection("bus")]
    public class OffLineTests : IClassFixture<Bus>
    {
        private static CIO RemoteIO(string id, short address)
        {
            CIO io = Bus.IO(address, 6, 0);
            io.module.ID = id;
            io.isRemote = true;
            io.isOffline = true;
            OffLineIO.AutoConfigCmd[0].Clear();
            return io;
        }

        [Fact]
        public void TheSaveButtonWritesTheCommentedFileAndShowCommentReloadsIt()
        {
            CIO io = RemoteIO("7024", 5);
            int wait = 0;
            // Stores a MODULE_CONFIG command under code "25" with wait 0. The INI file writes it
            // back as "25,0,05330640".
            OffLineIO.SetCmd(io, 5, 0, ref wait, "25", "MODULE_CONFIG", "05330640");
            string dir = Path.Combine(Platform.GetAppPath(), "RemoteConfig");
            Directory.CreateDirectory(dir);
            string file = Path.Combine(dir, "R0_7024.ini");
            iniComment ini = new iniComment(io);
            OffLineIO.useDefaultINI = true;
            // The first answer fills the comment and presses Save As. The second answers the file
            // dialog with the path.
            using (Dialogs dialogs = new Dialogs(delegate(Form f)
            {
                Dialogs.Find<TextBox>(f, "txtComment").Text = "Line one\r\nLine two";
                Dialogs.Click("Save As")(f);
            }, Dialogs.SaveAs(file)))
            {
                Dialogs.Call(ini, "btnSaveAs_Click", null, EventArgs.Empty);
            }
            Assert.Equal(new[] { "[Comment]", "Line one", "Line two", "[Module]", "ID=7024", "Firmware=", "[Command]", "MODULE_CONFIG=25,0,05330640" }, File.ReadAllLines(file));
            // Saving also records the folder under the "Remote" value. It is compared with slashes
            // normalized and no trailing separator.
            Assert.Equal(dir, Path.GetFullPath(Registry.CurrentUser.OpenSubKey(Registry.keyPath).GetValue("Remote").ToString().Replace('\\', '/')).TrimEnd('/'));

            OffLineIO.useDefaultINI = false;
            // With the default INI off, the comment is read back from the saved file, ending in
            // CRLF. With it on, a default comment starting "Date Time=" is shown.
            ini.ShowComment(true);
            Assert.Equal("Line one\r\nLine two\r\n", Dialogs.Find<TextBox>(ini, "txtComment").Text);
            OffLineIO.useDefaultINI = true;
            ini.ShowComment(true);
            Assert.StartsWith("Date Time=", Dialogs.Find<TextBox>(ini, "txtComment").Text);
            File.Delete(file);
        }

        [Fact]
        public void ToRemoteSendsTheStoredCommandsOrReportsTheFailure()
        {
            List<string> events = new List<string>();
            EventCenter.ConfigEventHandler onEvent = delegate(int grade, string title, string message) { events.Add(grade + ":" + title + ":" + message); };
            EventCenter.doConfigEvent += onEvent;
            try
            {
                CIO io = RemoteIO("DL10", 3);
                OffLineIO.useDefaultINI = true;
                OffLineIO.StartConfig(io, string.Empty);
                int wait = 0;
                // The data "0A008602" sets address 10 (0x0A). After ToRemote, the module answers
                // only at address 10, and only once the port is reopened with parity 2.
                OffLineIO.SetCmd(io, 3, 0, ref wait, "25", "MODULE_CONFIG", "0A008602");
                // Dialogs.Close dismisses the dialog ToRemote shows, and the result comes back
                // through the event.
                using (new Dialogs(Dialogs.Close))
                    new iniComment(io).ToRemote();
                Assert.Equal("0:Configure DL10 OK:Total Configure Command Count 1", events[0]);
                CIO moved = Bus.IO(10, 6, 0);
                IOAPI.uart_Open(Bus.Port, 9600, 8, 2, 1);
                CmdDebug dbg = new CmdDebug(string.Empty);
                byte tt = 0, cc = 0, ff = 0;
                Assert.Equal(0, Protocol.GetModuleConfig(moved, ref dbg, ref tt, ref cc, ref ff));
                Assert.Equal(0x86, cc);
                Assert.Equal(0x02, ff);

                moved.isRemote = true;
                moved.module.ID = "DL10";
                // A second configure with wantSetProtocol 1 switches the module to protocol 1,
                // where it still answers with its name at address 10.
                moved.wantSetProtocol = 1;
                OffLineIO.StartConfig(moved, string.Empty);
                using (new Dialogs(Dialogs.Close))
                    new iniComment(moved).ToRemote();
                string name = string.Empty;
                Assert.Equal(0, Protocol.GetModuleName(Bus.IO(10, 6, 1), ref name));
                Assert.Equal("DL10", name);

                new iniComment(RemoteIO("DL10", 40)).ToRemote();
                // Address 40 has no module, so configuring fails with grade 1, as the third event.
                Assert.Equal("1:Configure DL10 Failed:Can not find module, ", events[2]);
            }
            finally
            {
                EventCenter.doConfigEvent -= onEvent;
            }
        }

        [Fact]
        public void OfflineSetsAreStoredOnceAndReadBackAndOtherReadsRefused()
        {
            CIO io = RemoteIO("87024", 18);
            io.isRemote = false;
            io.slotLocate = 3;
            OffLineIO.AutoConfigCmd[3].Clear();
            CmdDebug dbg = new CmdDebug("SetThing");
            dbg.cmdType = 1;
            string rec = string.Empty;
            // cmdType 1 marks these as set commands, and off-line each is stored for slot 3 and
            // answered with "!" plus the address. Here 18 is "12" in hex.
            Assert.Equal(0, Protocol.DCON(io, ref dbg, "~122A", ref rec));
            Assert.Equal(0, Protocol.DCON(io, ref dbg, "~122B", ref rec));
            Assert.Equal("!12", rec);
            int wait = 0;
            // Both sets share one name, so only the later command is kept, and it ends in "2B".
            Assert.Equal("7E2B", OffLineIO.GetCmd(3, "SetThing", ref wait));
            Assert.Single(OffLineIO.AutoConfigCmd[3]);
            OffLineIO.GetCmd(3, "Other", ref wait);
            // A name with nothing stored sets wait to -1.
            Assert.Equal(-1, wait);
            dbg = new CmdDebug("SetDelayTime");
            Assert.Equal(0, Protocol.SetResponseDelayTime(io, ref dbg, 25));
            short ms = 0;
            dbg = new CmdDebug("GetDelayTime");
            Assert.Equal(0, Protocol.GetResponseDelayTime(io, ref dbg, ref ms));
            Assert.Equal(25, ms);
            dbg = new CmdDebug("ReadThing");
            // A read with no stored set behind it is refused off-line with code 11.
            Assert.Equal(11, Protocol.DCON(io, ref dbg, "$122", ref rec));
        }

        [Fact]
        public void OfflineSetsAreSavedAsTheSlotFileThatStartsTheNextSession()
        {
            CIO io = new CIO();
            io.module.ID = "87024";
            io.module.Firmware = "A106";
            io.netAddress = 18;
            io.slotLocate = 2;
            io.isOffline = true;
            OffLineIO.AutoConfigCmd[2].Clear();
            CmdDebug dbg = new CmdDebug("SetModuleConfig");
            // Address 18 is written as "12", giving MODULE_CONFIG data "12330600".
            Assert.Equal(0, Protocol.SetModuleConfig(io, ref dbg, 18, 0x33, 0x06, 0x00));
            dbg = new CmdDebug("SetWDTTimeoutStatus");
            Assert.Equal(0, DIOProtocol.SetWDTTimer(io, ref dbg, 50, 1));
            OffLineIO.INIComment = new List<string> { "Kept" };
            string dir = Document.autoConfigPath;
            // The file name is built from the slot and module ID, so slot 2 with 87024 gives
            // "S2_87024.ini". The kept comment lines come first.
            OffLineIO.SaveSlotConfig(io);
            Assert.Equal(new[] { "[Comment]", "Kept", "[Module]", "ID=87024", "Firmware=A106", "[Command]", "MODULE_CONFIG=25,0,12330600", "SetWDTTimeoutStatus=7E,0,3132" }, File.ReadAllLines(Path.Combine(dir, "S2_87024.ini")));

            OffLineIO.AutoConfigCmd[2].Clear();
            OffLineIO.useDefaultINI = false;
            OffLineIO.oldFile = "S2_87024.ini";
            // With the default INI off and oldFile set, StartConfig loads the slot file's commands
            // back into the emptied slot 2 list.
            OffLineIO.StartConfig(io, dir);
            OffLineIO.useDefaultINI = true;
            int wait = 0;
            Assert.Equal("7E3132", OffLineIO.GetCmd(2, "SetWDTTimeoutStatus", ref wait));
            Assert.Equal(new List<string> { "Kept" }, OffLineIO.LoadRemoteComment(dir, "S2_87024.ini"));
            File.Delete(Path.Combine(dir, "S2_87024.ini"));
        }
    }
}
