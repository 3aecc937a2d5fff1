/*
 * Drives frmMain and the terminal it opens the way the running program would. A test saves search
 * options, then creates and shows the window. Toolbar buttons are pressed by calling the toolbar's
 * click handler through reflection with the named button field. Forms that a press opens modally
 * are answered by the actions given to Dialogs, which read private fields, type values, click
 * buttons and close the form so the press returns. Results are checked on list view rows, the
 * status bar, the stored options and the files the window writes. Collection("bus") keeps these
 * tests from running in parallel with the other bus tests on the shared Bus fixture.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using DCON_Utility_PC;
using Xunit;

namespace LANNOTRA.Tests
{
    // The main window and the terminal as the program joins them; buttons run as a click runs them.
    [Collection("bus")]
    public class ProgramTests : IClassFixture<Bus>, IDisposable
    {
        /// <summary>
        /// The string names a frmMain field holding a ToolBarButton, not the button's text; the
        /// handler gets the toolbar as sender and that button in its event args, as a real click
        /// gives them.
        /// </summary>
        internal static void Click(frmMain main, string button)
        {
            Dialogs.Call(main, "searchBar_ButtonClick", Dialogs.Field<ToolBar>(main, "searchBar"), new ToolBarButtonClickEventArgs(Dialogs.Field<ToolBarButton>(main, button)));
        }

        // The text of a message box: Mono keeps it in the box's form.
        private static string MessageText(Form f)
        {
            return Dialogs.Field<string>(f, "msgbox_text");
        }

        /// <summary>
        /// Returns an answer that records a message box's text and closes the box, which ends its
        /// modal call; several Read answers on one list keep the texts in the order the boxes
        /// appeared.
        /// </summary>
        private static Action<Form> Read(List<string> texts)
        {
            return delegate(Form f)
            {
                texts.Add(MessageText(f));
                f.Close();
            };
        }

        /// <summary>
        /// Puts a new option set in Utility.sOption and saves it, so a window created afterwards
        /// starts from that range and port. The range is inclusive: 16 to 16 lists only the unit at
        /// address 16.
        /// </summary>
        internal static void SaveOptions(short start, short end, short port = Bus.Port)
        {
            SearchComportOption op = new SearchComportOption();
            op.portNumber = port;
            op.startAddress = start;
            op.endAddress = end;
            op.useTimeout = 40;
            op.useBaudrate[10] = false;
            Utility.sOption = op;
            Document.SaveSearchOption();
        }

        // The main window as Program shows it.
        internal static frmMain Shown()
        {
            frmMain main = new frmMain();
            main.Show();
            return main;
        }

        internal static List<string> Cells(ListView lstV, int row)
        {
            List<string> cells = new List<string>();
            foreach (ListViewItem.ListViewSubItem sub in lstV.Items[row].SubItems)
                cells.Add(sub.Text);
            return cells;
        }

        // The windows stay on EventCenter's static events: take them off for the tests after.
        public void Dispose()
        {
            Unhook();
        }

        /// <summary>
        /// Strips from each EventCenter static event field every handler whose target is a Form, so
        /// windows of a finished test get no more events. Handlers of other targets, like the
        /// anonymous methods tests add, are left for the tests to remove.
        /// </summary>
        internal static void Unhook()
        {
            foreach (FieldInfo f in typeof(EventCenter).GetFields(BindingFlags.Static | BindingFlags.NonPublic))
            {
                Delegate d = f.GetValue(null) as Delegate;
                if (d == null)
                    continue;
                foreach (Delegate h in d.GetInvocationList())
                    if (h.Target is Form)
                        d = Delegate.Remove(d, h);
                f.SetValue(null, d);
            }
        }

        [Fact]
        public void StartShowsTitleIconsDisabledBackplaneRangeAndPort()
        {
            SaveOptions(2, 40);
            using (frmMain main = Shown())
            {
                Dialogs.Call(main, "frmMain_Activated", main, EventArgs.Empty);
                Assert.Equal("DCON Utility Pro V 1.0.0.0", main.Text);
                ToolBar bar = Dialogs.Field<ToolBar>(main, "searchBar");
                Assert.Equal(9, bar.ImageList.Images.Count);
                Assert.Equal(16, bar.ImageList.Images[8].Width);
                Assert.Equal(16, main.Icon.Width);
                Assert.Equal(0, Platform.GetPlatform());
                Assert.False(bar.Buttons[5].Enabled);
                Assert.Equal("2", Dialogs.Field<TextBox>(main, "txtStart").Text);
                Assert.Equal("40", Dialogs.Field<TextBox>(main, "txtEnd").Text);
                Assert.Equal("COM:3", Dialogs.Field<StatusBar>(main, "statusBar").Text);
            }
        }

        [Fact]
        public void ComPortOkSavesTheOptionsAndCancelChangesNothing()
        {
            // Starting from 0 to 255 lets the 5 and 9 typed in the dialog show up as a change.
            SaveOptions(0, 255);
            using (frmMain main = Shown())
            {
                List<object> ports = new List<object>();
                // The one answer reads the dialog's port list, types a new range, ticks baud rate
                // item 4 and presses OK, all inside the modal call that the tlComport press
                // starts.
                using (new Dialogs(delegate(Form f)
                {
                    foreach (object port in Dialogs.Field<ComboBox>(f, "cboComport").Items)
                        ports.Add(port);
                    Dialogs.Field<TextBox>(f, "txtStart").Text = "5";
                    Dialogs.Field<TextBox>(f, "txtEnd").Text = "9";
                    Dialogs.Field<CheckedListBox>(f, "lstBaudrate").SetItemChecked(4, true);
                    Dialogs.Click("OK")(f);
                }))
                {
                    Click(main, "tlComport");
                }
                Assert.Contains("COM3", ports);
                Assert.Equal("5", Dialogs.Field<TextBox>(main, "txtStart").Text);
                Assert.Equal("9", Dialogs.Field<TextBox>(main, "txtEnd").Text);
                // After Utility.Init the options are expected to hold what OK stored: start 5, and
                // the tick on list item 4 kept as useBaudrate[7].
                Utility.Init();
                Assert.Equal(5, Utility.sOption.startAddress);
                Assert.True(Utility.sOption.useBaudrate[7]);

                // Cancel after typing 7 must leave the start at 5, both in the options and in the
                // main window.
                using (new Dialogs(delegate(Form f)
                {
                    Dialogs.Field<TextBox>(f, "txtStart").Text = "7";
                    Dialogs.Click("Cancel")(f);
                }))
                {
                    Click(main, "tlComport");
                }
                Assert.Equal(5, Utility.sOption.startAddress);
                Assert.Equal("5", Dialogs.Field<TextBox>(main, "txtStart").Text);
            }
        }

        [Fact]
        public void StartSearchListsTheBusTo255AndStopSearchStopsIt()
        {
            SaveOptions(0, 255);
            using (frmMain main = Shown())
            {
                ListView lstV = Dialogs.Field<ListView>(main, "lstV");
                StatusBar status = Dialogs.Field<StatusBar>(main, "statusBar");
                // Over 0 to 255 six units are listed. Row 0 is a plain remote unit, row 3 an
                // RU-87P4 with auto config on, and row 5 a module in slot 1 of an 87PN backplane,
                // its ID indented with " -".
                Click(main, "tlStartSearch");
                Assert.Equal(6, lstV.Items.Count);
                Assert.Equal(new List<string> { "CL-212", "1[1h]", "9600", "Disable", "N81", "Remote I/O", "[DCON]PM2.5, CO2, humidity and temperature meter" }, Cells(lstV, 0));
                Assert.Equal(new List<string> { "RU-87P4", "16[10h]", "9600", "Disable", "N81", "Auto Config. Enable[O,O,X,X]", "[DCON]Remote I/O unit, 4 slots" }, Cells(lstV, 3));
                Assert.Equal(new List<string> { " -I-87024", "18[12h]", "9600", "Disable", "N81", "87PN Slot 1", "[DCON]4-ch analog output" }, Cells(lstV, 5));
                Assert.Contains("Address:255[FFh]", status.Text);

                // Pressing Stop from inside the progress event when it reports address 2 ends the
                // search there: one row stays and the status names address 2.
                EventCenter.SearchingProgressHandler stop = delegate(CIO io)
                {
                    if (io.netAddress == 2)
                        Click(main, "tlStopSearch");
                };
                EventCenter.SearchingEvent += stop;
                // The finally takes the handler off even if the search throws; Unhook would not,
                // since its target is the test's closure rather than a Form.
                try
                {
                    Click(main, "tlStartSearch");
                }
                finally
                {
                    EventCenter.SearchingEvent -= stop;
                }
                Assert.Equal(1, lstV.Items.Count);
                Assert.Contains("Address:2[02h]", status.Text);

                List<string> shown = new List<string>();
                Dialogs.Call(main, "frmMain_Activated", main, EventArgs.Empty);
                Dialogs.Field<TextBox>(main, "txtStart").Text = string.Empty;
                using (new Dialogs(Read(shown)))
                {
                    Click(main, "tlStartSearch");
                }
                Assert.Single(shown);
            }
        }

        [Fact]
        public void SelectingAUnitWithoutScreenOrWithAutoConfigOffTellsSo()
        {
            SaveOptions(16, 16);
            using (frmMain main = Shown())
            {
                Click(main, "tlStartSearch");
                ListView lstV = Dialogs.Field<ListView>(main, "lstV");
                List<string> shown = new List<string>();
                // Three Read answers for three boxes: one on selecting the row, one on activating
                // it, and one on selecting it again once auto config is off.
                using (new Dialogs(Read(shown), Read(shown), Read(shown)))
                {
                    lstV.Items[0].Selected = true;
                    // The port is checked closed before and after activation, so turning the unit
                    // away opens no connection.
                    Assert.False(IOAPI.IsOpen(Bus.Port));
                    Dialogs.Call(main, "lstV_ItemActivate", lstV, EventArgs.Empty);
                    Assert.False(IOAPI.IsOpen(Bus.Port));
                    // Clearing the selection makes the next Selected = true a change again. In
                    // between, the unit behind row 0, taken from frmMain's IOList, has autoConfig
                    // switched off, which changes the third message.
                    lstV.SelectedIndices.Clear();
                    ((CIO)Dialogs.Field<ArrayList>(main, "IOList")[0]).module.autoConfig = false;
                    lstV.Items[0].Selected = true;
                }
                Assert.Equal(new List<string> { "Does not support RU-87P4 Configuration function", "Does not support RU-87P4 Configuration function", "RU-87P4 is Auto Config. Disable !Please Enable Auto Config. first." }, shown);
            }
        }

        [Fact]
        public void CommandLineSendsDconRtuAsciiSavesAndClearsTheEvents()
        {
            SaveOptions(0, 255);
            List<string> seen = new List<string>();
            string log;
            using (frmMain main = Shown())
            {
                log = Path.Combine(Document.logPath, "Command_Line_Result.txt");
                File.Delete(log);
                using (new Dialogs(delegate(Form f)
                {
                    // The terminal's Activated handler is run by hand so its combo boxes and lists
                    // are filled before they are read.
                    Dialogs.Call(f, "frmTerminal_Activated", f, EventArgs.Empty);
                    ComboBox protocol = Dialogs.Field<ComboBox>(f, "cboProtocol");
                    ComboBox baudrate = Dialogs.Field<ComboBox>(f, "cboBaudrate");
                    TextBox cmd = Dialogs.Field<TextBox>(f, "txtCmd");
                    TextBox rec = Dialogs.Field<TextBox>(f, "txtRec");
                    ListBox events = Dialogs.Field<ListBox>(f, "lstEvent");
                    Button send = Dialogs.Field<Button>(f, "btnSendCmd");
                    // Each entry added to seen is matched by position with the list asserted at
                    // the end: the port, the command put in by the command list, then each reply.
                    seen.Add(Dialogs.Field<ComboBox>(f, "cboComport").Text);
                    Dialogs.Field<ComboBox>(f, "cboIOList").SelectedIndex = 0;
                    Dialogs.Field<ListBox>(f, "lstCmd").SelectedIndex = 1;
                    seen.Add(cmd.Text);
                    baudrate.SelectedIndex = 4;
                    cmd.Text = "$01M";
                    send.PerformClick();
                    seen.Add(rec.Text);
                    cmd.Text = "$02M";
                    // A WM_CHAR message carrying a carriage return, fed through ProcessKeyMessage,
                    // sends $02M as pressing Enter in the box would.
                    Dialogs.Call(cmd, "ProcessKeyMessage", Message.Create(cmd.Handle, 0x0102, (IntPtr)'\r', IntPtr.Zero));
                    seen.Add(rec.Text);
                    // For $09M the reply box is expected to show Var.ErrorCodeStr[15] with empty
                    // brackets instead of a reply.
                    cmd.Text = "$09M";
                    send.PerformClick();
                    seen.Add(rec.Text);
                    // Protocol items 1 and 2, at baud item 0, resend the command in the other two
                    // protocols; those replies show as hex bytes only, with no text.
                    baudrate.SelectedIndex = 0;
                    protocol.SelectedIndex = 1;
                    send.PerformClick();
                    seen.Add(rec.Text);
                    protocol.SelectedIndex = 2;
                    send.PerformClick();
                    seen.Add(rec.Text);
                    // :014600 on protocol item 1, sent with Enter through txtCmd_KeyPress, is
                    // refused with a message box, and Read adds its text to seen.
                    protocol.SelectedIndex = 1;
                    cmd.Text = ":014600";
                    using (new Dialogs(Read(seen)))
                    {
                        Dialogs.Call(f, "txtCmd_KeyPress", cmd, new KeyPressEventArgs('\r'));
                    }
                    // Saving writes the events to Command_Line_Result.txt before they are cleared;
                    // the count added next is expected to be 0.
                    Dialogs.Field<Button>(f, "btnSaveEvent").PerformClick();
                    Dialogs.Field<Button>(f, "btnClrRec").PerformClick();
                    seen.Add(events.Items.Count.ToString());
                    f.Close();
                }))
                {
                    Click(main, "tlTool");
                }
            }
            Assert.Equal(new List<string> { "COM3", "$01F", "!01CL212 [21 30 31 43 4C 32 31 32 0D]", "!02DL110 [21 30 32 44 4C 31 31 30 0D]", Var.ErrorCodeStr[15] + " []", "01 46 00 44 4C 33 30 32", "01 46 00 37 30 31 37", ":014600 is not valid command", "0" }, seen);
            // Five lines were saved, the first ending with $01M, the arrow and the reply text.
            string[] saved = File.ReadAllLines(log);
            Assert.Equal(5, saved.Length);
            Assert.EndsWith(" $01M==>!01CL212", saved[0]);
        }

        [Fact]
        public void CommandLineSendsOnTheFirstPortWhenTheSavedOneIsGone()
        {
            // Port 7 is saved; the terminal is expected to fall back to COM3, the first port it
            // lists, and still get the DCON reply.
            SaveOptions(0, 255, 7);
            List<string> seen = new List<string>();
            using (frmMain main = Shown())
            using (new Dialogs(delegate(Form f)
            {
                Dialogs.Field<ComboBox>(f, "cboBaudrate").SelectedIndex = 4;
                Dialogs.Field<Button>(f, "btnSendCmd").PerformClick();
                seen.Add(Dialogs.Field<ComboBox>(f, "cboComport").Text);
                seen.Add(Dialogs.Field<TextBox>(f, "txtRec").Text);
                f.Close();
            }))
            {
                Click(main, "tlTool");
            }
            Assert.Equal(new List<string> { "COM3", "!01CL212 [21 30 31 43 4C 32 31 32 0D]" }, seen);
        }

        [Fact]
        public void AboutWritesTheVersionListsAndShowsTheDllVersions()
        {
            string path = IOModule.ModulePath();
            // v2004.txt is deleted first. The About press must write it again, empty, and must
            // write v2007.txt as a [V2007] header over the module names.
            File.Delete(Path.Combine(path, "v2004.txt"));
            List<string> shown = new List<string>();
            using (frmMain main = Shown())
            using (new Dialogs(Read(shown)))
            {
                Click(main, "tlAbout");
            }
            Assert.StartsWith("DCON_Utility_PC.dll Version :1.0.0.0\nLANNOTRA.dll Version :1.0.0.0\n", shown[0]);
            Assert.Equal(string.Empty, File.ReadAllText(Path.Combine(path, "v2004.txt")));
            Assert.Equal(new[] { "[V2007]", "7017", "7024", "7060", "87017", "87024", "CL212", "DL10", "DL110", "DL302", "RU-87P4" }, File.ReadAllLines(Path.Combine(path, "v2007.txt")));
        }

        [Fact]
        public void OfflineFor87PnEditsASlotModuleAndSavesItsSlotFile()
        {
            string file = Path.Combine(Platform.GetAppPath(), "AutoConfig", "S1_87024.ini");
            File.Delete(file);
            List<string> raised = new List<string>();
            bool screen = false;
            EventCenter.ExceptionHandler onRaise = delegate(string source, string msg) { raised.Add(msg); };
            // One answer serves the three forms that editing and saving open, told apart by kind.
            // An InputBox gets Save As, and a form with a Save button gets the save-file answer
            // for the slot file. Any other form is the 87024 offline screen, where AO1 is set to
            // 2.5 before the screen closes.
            Action<Form> answer = delegate(Form f)
            {
                if (f is InputBox)
                    Dialogs.Click("Save As")(f);
                else if (Dialogs.Find<Button>(f, "Save") != null)
                    Dialogs.SaveAs(file)(f);
                else
                {
                    screen = f.Text == "87024 [Offline Configuration]";
                    Dialogs.Find<NumericUpDown>(f, "txtAO1").Value = 2.5M;
                    Dialogs.Press(f, "btnSetAO1");
                    f.Close();
                }
            };
            // Attached before the window opens and detached by hand, since Unhook only removes
            // handlers whose target is a Form.
            EventCenter.ExceptionEvent += onRaise;
            using (frmMain main = Shown())
            using (new Dialogs(delegate(Form f)
            {
                Dialogs.Field<ComboBox>(f, "cboSlot").SelectedIndex = 1;
                Dialogs.Field<ComboBox>(f, "cboID").SelectedItem = "87024";
                using (new Dialogs(answer, answer, answer))
                {
                    Dialogs.Click("Edit Configuration")(f);
                    Dialogs.Click("Save Configurations to the File")(f);
                }
                f.Close();
            }))
            {
                Click(main, "tlRUOffline");
            }
            EventCenter.ExceptionEvent -= onRaise;
            Assert.True(screen);
            Assert.Empty(raised);
            string[] saved = File.ReadAllLines(file);
            Assert.Equal("Module ID = 87024", saved[1]);
            // The file ends with the module configuration line and the AO1 setting of 2.5 that the
            // screen wrote.
            Assert.Equal(new[] { "MODULE_CONFIG=25,0,01000600", "SetAO1=23,0,1+0002.50" }, new[] { saved[saved.Length - 2], saved[saved.Length - 1] });
        }

        /// <summary>
        /// Builds a unit as a search would report it: on the fixture port, with the ID as alias,
        /// description d, and one slot status byte per slot, counted into slotCount.
        /// </summary>
        private static CIO Found(string id, short moduleType, params byte[] slotStatus)
        {
            CIO io = new CIO();
            io.usePort = Bus.Port;
            io.module.ID = id;
            io.module.Aliases = id;
            io.module.ioDescr = "d";
            io.module.moduleType = moduleType;
            io.module.slotStatus = slotStatus;
            io.module.slotCount = (short)slotStatus.Length;
            return io;
        }

        [Fact]
        public void RowCellsFollowTheModuleKind()
        {
            using (frmMain main = Shown())
            {
                ListView lstV = Dialogs.Field<ListView>(main, "lstV");
                // searchFlag and the static configIndex are set by reflection before any unit is
                // reported, since no search runs here.
                main.GetType().GetField("searchFlag", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(main, true);
                main.GetType().GetField("configIndex", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, 0);
                CIO ru = Found("RU-87P4", 1, 0, 0x80, 5);
                // The same unit is reported twice, auto config off then on, so rows 0 and 1 differ
                // in Disable and Enable.
                EventCenter.FindIO(ru);
                ru.module.autoConfig = true;
                EventCenter.FindIO(ru);
                EventCenter.FindIO(Found("ET-87P8", 1, 0xFF, 0));
                CIO slot = Found("87017", 1);
                // ru87K with slotLocate 2 lists the 87017 indented as " -87017", with "87PN Slot
                // 2" and its own address 19.
                slot.module.ru87K = true;
                slot.slotLocate = 2;
                slot.netAddress = 19;
                EventCenter.FindIO(slot);
                EventCenter.FindIO(Found("8017", 0));
                EventCenter.FindIO(Found("9017", 1));
                CIO backplane = Found("87024", 1);
                // The same CIO is reported twice, parity 2 then 1, giving format E81 and then O81.
                backplane.usePort = 0;
                backplane.useParity = 2;
                EventCenter.FindIO(backplane);
                backplane.useParity = 1;
                EventCenter.FindIO(backplane);
                // With configIndex 0 the address update lands on row 0, which shows 10[Ah], while
                // the other rows keep their own addresses.
                EventCenter.UpdateAddress(10);

                Assert.Equal(new List<string> { "RU-87P4", "10[Ah]", "9600", "Disable", "N81", "Auto Config. Disable[O,O,X]", "[DCON]d" }, Cells(lstV, 0));
                Assert.Equal("Auto Config. Enable[O,O,X]", Cells(lstV, 1)[5]);
                Assert.Equal("Auto Config. Enable[X,O]", Cells(lstV, 2)[5]);
                Assert.Equal(new List<string> { " -87017", "19[13h]", "9600", "Disable", "N81", "87PN Slot 2", "[DCON]d" }, Cells(lstV, 3));
                Assert.Equal(new List<string> { "8017", "1[1h]", "-", "-", "-", "Remote I/O", "[8KIO]d" }, Cells(lstV, 4));
                Assert.Equal("[9KIO]d", Cells(lstV, 5)[6]);
                Assert.Equal(new List<string> { "87024", "1[1h]", "9600", "Disable", "E81", "Remote I/O", "[DCON]d" }, Cells(lstV, 6));
                Assert.Equal("O81", Cells(lstV, 7)[4]);
            }
        }
    }
}
