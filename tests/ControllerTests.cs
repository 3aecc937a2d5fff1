/*
 * Drives the main window and the module dialogs against a program with two modules on the
 * backplane, and checks what each action leaves on the modules. It covers the slot search,
 * stopping a remote search, the terminal, and backup and restore. Modal dialogs are answered from
 * queued Dialogs answers while the call that opened them blocks. Each test's result is then read
 * back over a port opened by Slot, with the module's own protocol calls. Dispose unhooks
 * ProgramTests after each test, so no test leaves the main window's hooks in place for the next.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using DCON_Utility_PC;
using Xunit;

namespace LANNOTRA.Tests
{
    // The program on the PAC controller stand-in: slots 1 and 2 hold an 87017 and an 87024, slot 3
    // is empty.
    [Collection("bus")]
    public class ControllerTests : IClassFixture<Controller>, IDisposable
    {
        public void Dispose()
        {
            ProgramTests.Unhook();
        }

        /// <summary>
        /// Switches the platform to the given slot, then opens that slot's port at the highest baud
        /// code with 8 data bits, parity 0 and one stop bit. Address 0 is used on the backplane,
        /// and the CIO is returned ready for direct protocol calls. A non-zero open result fails
        /// the test at once, rather than as a later no-response error.
        /// </summary>
        private static CIO Slot(byte slot)
        {
            Platform.ChangeToSlot(slot);
            CIO io = new CIO();
            io.netAddress = 0;
            io.useBaudrate = Var.maxBaudCode;
            Assert.Equal(0, IOAPI.uart_Open(io.usePort, Var.BaudRateSelection[Var.maxBaudCode], 8, 0, 1));
            return io;
        }

        [Fact]
        public void TheSearchListsTheSlotModulesAndASlotRowOpensThatModulesScreen()
        {
            // Search button 5 must be enabled before the search starts. The two rows confirm that
            // empty slot 3 produces no row.
            ProgramTests.SaveOptions(0, 255, 1);
            using (frmMain main = ProgramTests.Shown())
            {
                Assert.True(Dialogs.Field<ToolBar>(main, "searchBar").Buttons[5].Enabled);
                ProgramTests.Click(main, "tlStartSearch");
                ListView lstV = Dialogs.Field<ListView>(main, "lstV");
                Assert.Equal(2, lstV.Items.Count);
                Assert.Equal(new List<string> { "87017", "Slot1", "115200", "Disable", "N81", "Slot I/O", "[DCON]8-ch analog input" }, ProgramTests.Cells(lstV, 0));
                Assert.Equal("Slot2", ProgramTests.Cells(lstV, 1)[1]);
                // Selecting a row opens the module's modal screen, and the queued answers run on
                // timer ticks while that screen blocks. The first answer activates it. The empty
                // second answer lets one tick pass before the third sets AO1 to 5.5, presses Set
                // and exits.
                using (new Dialogs(Dialogs.Activate, delegate(Form f) { }, delegate(Form f)
                {
                    Dialogs.Find<NumericUpDown>(f, "txtAO1").Value = 5.5M;
                    Dialogs.Press(f, "btnSetAO1");
                    Dialogs.Press(f, "btnExit");
                }))
                {
                    lstV.Items[1].Selected = true;
                }
            }
            // Reading AO channel 1 back from slot 2 directly shows that 5.5 reached the module,
            // not just the screen.
            double value = 0;
            CmdDebug dbg = new CmdDebug(string.Empty);
            Assert.Equal(0, AOProtocol.ReadAO(Slot(2), ref dbg, 1, ref value));
            Assert.Equal(5.5, value);
        }

        [Fact]
        public void StopSearchClosesTheBackplanePortOfARemoteUnitSearch()
        {
            ProgramTests.SaveOptions(0, 0, 1);
            // A slot count of 0 makes the search a remote-unit search on port 1, over the single
            // address 0.
            Platform.SlotCount = 0;
            try
            {
                using (frmMain main = ProgramTests.Shown())
                {
                    Dialogs.Field<TextBox>(main, "txtStart").Text = "0";
                    Dialogs.Field<TextBox>(main, "txtEnd").Text = "0";
                    ProgramTests.Click(main, "tlStartSearch");
                    Assert.True(IOAPI.IsOpen(1));
                    ProgramTests.Click(main, "tlStopSearch");
                    Assert.False(IOAPI.IsOpen(1));
                }
            }
            finally
            {
                // Restores the real slot count even when an assertion fails, so later tests in the
                // "bus" collection still see the slots.
                Platform.SlotCount = Platform.GetSlotCount();
            }
        }

        [Fact]
        public void TheTerminalSendsToTheChosenSlot()
        {
            ProgramTests.SaveOptions(0, 255);
            List<string> seen = new List<string>();
            using (frmMain main = ProgramTests.Shown())
            using (new Dialogs(delegate(Form f)
            {
                // The activation handler is called by hand, since it fills the port and slot
                // lists.
                Dialogs.Call(f, "frmTerminal_Activated", f, EventArgs.Empty);
                ComboBox slot = Dialogs.Field<ComboBox>(f, "cboSlot");
                Dialogs.Field<ComboBox>(f, "cboComport").SelectedItem = "COM1[Backplane]";
                // The slot combo lists 3 entries, including empty slot 3, and starts on "Slot 1".
                // The bracketed part of each reply lists its characters as hex bytes, ending in
                // 0D.
                seen.Add(Dialogs.Field<ComboBox>(f, "cboComport").Text + " " + slot.Items.Count + " " + slot.Text);
                Dialogs.Field<Button>(f, "btnSendCmd").PerformClick();
                seen.Add(Dialogs.Field<TextBox>(f, "txtRec").Text);
                slot.SelectedIndex = 1;
                Dialogs.Field<Button>(f, "btnSendCmd").PerformClick();
                seen.Add(Dialogs.Field<TextBox>(f, "txtRec").Text);
                f.Close();
            }))
            {
                ProgramTests.Click(main, "tlTool");
            }
            Assert.Equal(new List<string> { "COM1[Backplane] 3 Slot 1", "!0087017 [21 30 30 38 37 30 31 37 0D]", "!0087024 [21 30 30 38 37 30 32 34 0D]" }, seen);
        }

        [Fact]
        public void BackupThenRestorePutsAChangedModuleBackAndRefusesAnotherModulesFile()
        {
            // Removes every file beginning with "S" from the auto-config folder, so the restore
            // list holds only what this test's backup and copies create.
            string dir = Document.autoConfigPath;
            foreach (string file in FileUtil.FileNameList(dir))
                if (file.StartsWith("S"))
                    File.Delete(Path.Combine(dir, file));
            List<string> rows = new List<string>();
            using (new Dialogs(delegate(Form f)
            {
                ListView lstSlot = Dialogs.Find<ListView>(f, "lstSlot");
                Dialogs.Press(f, "btnBackup");
                // Copying slot 2's backup under the slot 1 and slot 3 names creates a file for the
                // wrong module and one for an empty slot. Restore reports each of these as a
                // separate row result.
                File.Copy(Path.Combine(dir, "S2_87024.ini"), Path.Combine(dir, "S1_87024.ini"));
                File.Copy(Path.Combine(dir, "S2_87024.ini"), Path.Combine(dir, "S3_87024.ini"));
                CmdDebug set = new CmdDebug("SetModuleConfig");
                // Changes slot 2's config value from 0x33 to 0x30, so the final read can show that
                // restore wrote the backup back.
                Assert.Equal(0, Protocol.SetModuleConfig(Slot(2), ref set, 0, 0x30, Var.maxBaudCode, 0));
                Dialogs.Press(f, "btnRestore");
                foreach (ListViewItem row in lstSlot.Items)
                    rows.Add(row.Text + " " + row.SubItems[1].Text + " " + row.SubItems[2].Text);
                f.Close();
            }))
            {
                // The auto-config screen comes from loading its library's entry point, and the
                // queued answer drives it while it is shown modally.
                Utility.LoadDLL(Path.Combine(Platform.GetAppPath(), "system", "ioLib", "WES_AutoConfig.dll"), "LANNOTRA", "Auto_Config_W32");
            }
            Assert.Equal(new List<string> { "Slot 1 87017 S1_87017.ini: OK S1_87024.ini: Incorrect module name", "Slot 2 87024 S2_87024.ini: OK", "Slot 3 (empty) S3_87024.ini: Module scanned in empty slot" }, rows);
            CmdDebug dbg = new CmdDebug(string.Empty);
            byte tt = 0, cc = 0, ff = 0;
            Assert.Equal(0, Protocol.GetModuleConfig(Slot(2), ref dbg, ref tt, ref cc, ref ff));
            Assert.Equal(0x33, tt);
        }
    }
}
