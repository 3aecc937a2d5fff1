/*
 * Tests the ConfigCtrl and WDTCtrl user controls against modules on the shared Bus fixture. Each
 * control is hosted on a form, its child controls are set or read by name, and the results are
 * checked against both the form and the module's answers through Protocol and DIOProtocol. Both
 * classes join the "bus" collection, so xUnit never runs them in parallel while they change
 * addresses, IDs and timers on the same bus. Each test disposes the form it opened, reaching it
 * through FindForm on the hosted control.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace LANNOTRA.Tests
{
    [Collection("bus")]
    public class ConfigCtrlTests : IClassFixture<Bus>
    {
        /// <summary>
        /// Returns the ConfigCtrl from the first slot of the hosting container's Controls, not the
        /// instance passed in. The caller owns the form and must dispose it.
        /// </summary>
        private static ConfigCtrl Config(CIO io)
        {
            return (ConfigCtrl)Bus.Host(new ConfigCtrl(io, false, true, true, false, false)).Controls[0];
        }

        /// <summary>
        /// On a nonzero error code, this returns that code's ErrorCodeStr text instead of a name.
        /// That lets a test assert that nothing answers at given settings by comparing with
        /// Var.ErrorCodeStr[15].
        /// </summary>
        private static string Name(CIO io)
        {
            string name = string.Empty;
            short err = Protocol.GetModuleName(io, ref name);
            return err == 0 ? name : Var.ErrorCodeStr[err];
        }

        [Fact]
        public void ADCONModuleShowsTheSettingsItWasFoundAt()
        {
            // The first module, with the fourth flag set, shows address 6, 19200 baud and E81
            // parity. The second, with the fifth flag set, shows checksum Enable and N81.
            ConfigCtrl even = Config(Bus.Find(6, 7, 0, true, false));
            Assert.Equal(6, Dialogs.Find<NumericUpDown>(even, "txtAddress").Value);
            Assert.Equal("19200", Dialogs.Find<ComboBox>(even, "cboBaudrate").Text);
            Assert.StartsWith("E81", Dialogs.Find<ComboBox>(even, "cboParity").Text);
            Assert.Equal("DCON", Dialogs.Find<ComboBox>(even, "cboProtocol").Text);
            ConfigCtrl checksum = Config(Bus.Find(5, 6, 0, false, true));
            Assert.Equal("Enable", Dialogs.Find<ComboBox>(checksum, "cboChecksum").Text);
            Assert.StartsWith("N81", Dialogs.Find<ComboBox>(checksum, "cboParity").Text);
            even.FindForm().Dispose();
            checksum.FindForm().Dispose();
            // With module ID 7080, building the control alone sets bit 0x40 in FF.
            CIO counter = Bus.Find(5, 6, 0, false, true);
            counter.module.ID = "7080";
            Config(counter).FindForm().Dispose();
            Assert.Equal(0x40, counter.FF & 0x40);
        }

        // Changes one setting on the control of the module found at address, as Settings does.
        private static short Update(CIO io, string control, object value)
        {
            // A ComboBox takes the value through SelectedItem, so it must equal one of its items.
            // Any other control is cast to NumericUpDown, so the value must be a boxed int.
            ConfigCtrl ctrl = Config(io);
            Control c = Dialogs.Find<Control>(ctrl, control);
            if (c is ComboBox)
                ((ComboBox)c).SelectedItem = value;
            else
                ((NumericUpDown)c).Value = (int)value;
            // The form is disposed after UpdateModuleConfig, so each call opens and closes its own
            // form.
            short result = ctrl.UpdateModuleConfig(0);
            ctrl.FindForm().Dispose();
            return result;
        }

        [Fact]
        public void ANewAddressBaudOrProtocolMovesTheDCONModule()
        {
            // An address change returns 0, updates netAddress and leaves the old address with no
            // answer, error 15.
            CIO io = Bus.Find(3, 6, 0, false, false);
            Assert.Equal(0, Update(io, "txtAddress", 9));
            Assert.Equal(9, io.netAddress);
            Assert.Equal("DL10", Name(io));
            Assert.Equal(Var.ErrorCodeStr[15], Name(Bus.IO(3, 6, 0)));

            // A baud change returns 1. The module then answers only at baud code 7, which the
            // first test showed as 19200.
            io = Bus.Find(1, 6, 0, false, false);
            Assert.Equal(1, Update(io, "cboBaudrate", "19200"));
            Assert.Equal(Var.ErrorCodeStr[15], Name(io));
            Assert.Equal("CL212", Name(Bus.IO(1, 7, 0)));

            // A protocol change to Modbus RTU also returns 1, and the module is then found only
            // with protocol 1.
            io = Bus.Find(2, 6, 0, false, false);
            Assert.Equal(1, Update(io, "cboProtocol", "Modbus RTU"));
            Assert.Equal(Var.ErrorCodeStr[15], Name(io));
            Assert.Equal("DL110", Name(Bus.IO(2, 6, 1)));
        }

        [Fact]
        public void AModbusRTUModuleShowsItsSettingsAndTakesANewAddress()
        {
            CIO io = Bus.Find(1, 10, 1, false, false);
            CmdDebug dbg = new CmdDebug(string.Empty);
            // The delay is written to the module before the control is built, so the delay box
            // must show 5 as read from it.
            Protocol.SetResponseDelayTime(io, ref dbg, 5);
            ConfigCtrl ctrl = Config(io);
            Assert.Equal(1, Dialogs.Find<NumericUpDown>(ctrl, "txtAddress").Value);
            Assert.Equal("Modbus RTU", Dialogs.Find<ComboBox>(ctrl, "cboProtocol").Text);
            Assert.Equal("5", Dialogs.Find<TextBox>(ctrl, "txtDelayTime").Text);
            // These are the TT and FF values the CIO holds once the control is built for this
            // Modbus RTU module.
            Assert.Equal(0x18, io.TT);
            Assert.Equal(0x02, io.FF);
            ctrl.FindForm().Dispose();
            Assert.Equal(0, Update(io, "txtAddress", 7));
            Assert.Equal(7, io.netAddress);
            Assert.Equal("DL302", Name(io));
        }

        [Fact]
        public void ARemoteModuleTakesTheDelayAsItIsTyped()
        {
            CIO io = Bus.Find(6, 7, 0, true, false);
            // For a remote module, typing in the delay box alone writes the delay. No Update or
            // button call is made before GetResponseDelayTime reads back 7.
            io.isRemote = true;
            ConfigCtrl ctrl = Config(io);
            TextBox delay = Dialogs.Find<TextBox>(ctrl, "txtDelayTime");
            // Clearing first means setting "7" is a real text change, even if the box already held
            // that text.
            delay.Text = string.Empty;
            delay.Text = "7";
            short value = 0;
            CmdDebug dbg = new CmdDebug(string.Empty);
            Assert.Equal(0, Protocol.GetResponseDelayTime(io, ref dbg, ref value));
            Assert.Equal(7, value);
            ctrl.FindForm().Dispose();
        }

        [Fact]
        public void SavedUITextsComeBackInAnotherLanguage()
        {
            // The checksum and ID are set on the CIO before the control is built.
            CIO io = Bus.IO(5, 6, 0);
            io.useChecksum = 1;
            io.module.ID = "7024";
            ConfigCtrl ctrl = Config(io);
            Form form = ctrl.FindForm();
            Label label = new Label();
            label.Name = "lbTitle";
            label.Text = "Title";
            TabControl tabs = new TabControl();
            TabPage page = new TabPage("Page");
            page.Name = "tbPage";
            Button button = new Button();
            button.Name = "btnGo";
            button.Text = "Go";
            page.Controls.Add(button);
            tabs.TabPages.Add(page);
            form.Controls.Add(label);
            form.Controls.Add(tabs);
            // The label, the tab page and the button nested in the page show that saving reaches
            // nested controls and tab pages. Blanking the texts and switching to another language
            // means LoadUILanguage must restore each one from the saved copy.
            ctrl.SaveUILanguage(form.Controls);
            label.Text = page.Text = button.Text = string.Empty;
            string language = Utility.UseLanguage;
            Utility.UseLanguage = "Deutsch";
            ctrl.LoadUILanguage(form.Controls);
            // The previous language is restored before the assertion, so a failure does not leave
            // the global setting changed for later tests.
            Utility.UseLanguage = language;
            Assert.Equal(new[] { "Title", "Page", "Go" }, new[] { label.Text, page.Text, button.Text });
            form.Dispose();
        }
    }

    [Collection("bus")]
    public class WDTCtrlTests : IClassFixture<Bus>
    {
        private static WDTCtrl Watchdog(CIO io)
        {
            // Same hosting pattern as Config: the caller disposes the form returned through
            // FindForm.
            return (WDTCtrl)Bus.Host(new WDTCtrl(io, false)).Controls[0];
        }

        // Types the timer and checks Enable WDT, as a user does, then Set Timer.
        private static WDTCtrl SetTimer(CIO io, string timer)
        {
            // The timer text is set before the enable box, and the click handler is called by name
            // with a null sender. The form stays open for the caller.
            WDTCtrl wdt = Watchdog(io);
            Dialogs.Find<TextBox>(wdt, "txtWDTTime").Text = timer;
            Dialogs.Find<CheckBox>(wdt, "ckWDTEnable").Checked = true;
            Dialogs.Call(wdt, "btnSetTimer_Click", null, EventArgs.Empty);
            return wdt;
        }

        [Fact]
        public void WDTCtrlShowsTheModulesTimerAndEnable()
        {
            // The module at address 3 shows a 25.00 timer and an enabled watchdog.
            WDTCtrl wdt = Watchdog(Bus.Find(3, 6, 0, false, false));
            Assert.Equal("25.00", Dialogs.Find<TextBox>(wdt, "txtWDTTime").Text);
            Assert.True(Dialogs.Find<CheckBox>(wdt, "ckWDTEnable").Checked);
            wdt.FindForm().Dispose();
        }

        /// <summary>
        /// CL212 keeps tenths: 1.5 is stored as 15 and shown as 1.50. WDT03 uses whole units, so 7
        /// is stored as 7 and shown as 7.
        /// </summary>
        [Theory]
        [InlineData("CL212", "1.5", 15, "1.50")]
        [InlineData("WDT03", "7", 7, "7")]
        public void SetTimerWritesTheTimerInTheModulesUnits(string id, string timer, short raw, string shown)
        {
            CIO io = Bus.IO(1, 6, 0);
            io.module.ID = id;
            SetTimer(io, timer).FindForm().Dispose();
            short value = 0, enable = 0;
            CmdDebug dbg = new CmdDebug(string.Empty);
            Assert.Equal(0, DIOProtocol.GetWDTTimer(io, ref dbg, ref value, ref enable));
            Assert.Equal(raw, value);
            Assert.Equal(1, enable);
            WDTCtrl again = Watchdog(io);
            Assert.Equal(shown, Dialogs.Find<TextBox>(again, "txtWDTTime").Text);
            Assert.True(Dialogs.Find<CheckBox>(again, "ckWDTEnable").Checked);
            again.FindForm().Dispose();
        }

        [Fact]
        public void SetTimerWithoutANumberLeavesTheTimer()
        {
            CIO io = Bus.IO(1, 6, 0);
            io.module.ID = "WDT03";
            SetTimer(io, "9").FindForm().Dispose();
            // Setting an empty timer after 9 must leave the stored value at 9.
            SetTimer(io, string.Empty).FindForm().Dispose();
            short value = 0, enable = 0;
            CmdDebug dbg = new CmdDebug(string.Empty);
            Assert.Equal(0, DIOProtocol.GetWDTTimer(io, ref dbg, ref value, ref enable));
            Assert.Equal(9, value);
        }

        [Fact]
        public void ATimedOutModuleRaisesTheEventUntilResetClearsIt()
        {
            CIO io = Bus.IO(2, 6, 0);
            io.module.ID = "DL110";
            // A 0.5 timer with an 800 ms wait lets the watchdog expire before UpdateWDT runs.
            WDTCtrl wdt = SetTimer(io, "0.5");
            List<string> titles = new List<string>();
            EventCenter.ConfigEventHandler onEvent = delegate(int grade, string title, string message) { titles.Add(title); };
            // The handler is attached only around UpdateWDT and detached before any assertion, so
            // a failure cannot leave it on the static event.
            EventCenter.doConfigEvent += onEvent;
            Thread.Sleep(800);
            bool timedOut = wdt.UpdateWDT();
            EventCenter.doConfigEvent -= onEvent;
            Assert.True(timedOut);
            Assert.True(io.wdtTimeout);
            Assert.Contains("Host WDT Timeout", titles[0]);
            // After the reset click, the next UpdateWDT must report no timeout.
            Dialogs.Call(wdt, "btnResetWDT_Click", null, EventArgs.Empty);
            Assert.False(wdt.UpdateWDT());
            wdt.FindForm().Dispose();
        }

        [Fact]
        public void AutoSendHostOKKeepsTheWatchdogFromTimingOut()
        {
            CIO io = Bus.IO(16, 6, 0);
            io.module.ID = "RU-87P4";
            io.useTimeout = 100;
            // With useTimeout 100, five checks 150 ms apart span 750 ms, longer than the 0.5
            // timer. None of them may time out while Host OK is checked.
            WDTCtrl wdt = SetTimer(io, "0.5");
            CheckBox hostOK = Dialogs.Find<CheckBox>(wdt, "ckHostOK");
            hostOK.Checked = true;
            for (int i = 0; i < 5; i++)
            {
                Thread.Sleep(150);
                Assert.False(wdt.UpdateWDT());
            }
            // With Host OK unchecked, an 800 ms wait is enough for UpdateWDT to report a timeout.
            hostOK.Checked = false;
            Thread.Sleep(800);
            Assert.True(wdt.UpdateWDT());
            wdt.FindForm().Dispose();
        }
    }
}
