/*
 * Opens module screens through Utility.LoadIO with the DLL each module names, and answers the
 * forms they bring up in turn. Open puts Dialogs.Activate and two waits ahead of a test's steps,
 * and tests put more waits between their steps. Steps read text boxes and labels, press buttons
 * and close the screen. The unit on the Bus fixture is then checked through the protocol calls or
 * the files the screens write. The last test builds frmCL212 straight from DL_302.dll to read each
 * CL model's channel numbers.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Xunit;

namespace LANNOTRA.Tests
{
    [Collection("bus")]
    public class ScreenTests : IClassFixture<Bus>
    {
        /// <summary>
        /// An answer that leaves its form untouched, so the step after it acts on a later turn.
        /// </summary>
        private static Action<Form> wait = delegate(Form f) { };

        // The module's screen as the main window loads it, the window activated first.
        private static void Open(CIO io, bool offline, params Action<Form>[] steps)
        {
            List<Action<Form>> answers = new List<Action<Form>> { Dialogs.Activate, wait, wait };
            answers.AddRange(steps);
            using (new Dialogs(answers.ToArray()))
                Utility.LoadIO(Platform.GetAppPath() + "\\system\\ioLib\\" + io.module.moduleDLL + ".dll", io, offline);
        }

        [Fact]
        public void TheCL212ScreenShowsAndSetsTheModule()
        {
            CIO io = Bus.Find(1, 6, 0, false, false);
            io.ifDebug = 1;
            List<string> seen = new List<string>();
            List<byte> moved = new List<byte>();
            // Address changes that the screen reports are collected, to check that btnSetting asks
            // for address 9 once.
            EventCenter.ChangeAddressHandler onAddress = delegate(byte aa) { moved.Add(aa); };
            EventCenter.updateAddressEvent += onAddress;
            CmdDebug dbg = new CmdDebug(string.Empty);
            short status = 0, alarm = 0, output = 0;
            ushort powerOn = 0, safe = 0;
            Open(io, false, delegate(Form f)
            {
                foreach (string box in new[] { "txtAIPM", "txtAICO2", "txtAIHumid", "txtAITemp", "txtAIDew" })
                    seen.Add(Dialogs.Find<TextBox>(f, box).Text);
                // Choosing rdoF turns 25.30 and 15.60 into 77.54 and 60.08 in the next step, the
                // Fahrenheit values: 25.30 × 1.8 + 32 = 77.54.
                Dialogs.Find<RadioButton>(f, "rdoF").Checked = true;
            }, wait, delegate(Form f)
            {
                seen.Add(Dialogs.Find<TextBox>(f, "txtAITemp").Text);
                seen.Add(Dialogs.Find<TextBox>(f, "txtAIDew").Text);
                Dialogs.Find<RadioButton>(f, "rdoC").Checked = true;
                // ckDO with the DO radio on, then btnPowerOn, set the output and its power-on
                // value, which are read straight from the unit before ckDO is pressed again.
                Dialogs.Find<RadioButton>(f, "rdo_DO").Checked = true;
                Dialogs.Press(f, "ckDO");
                Dialogs.Press(f, "btnPowerOn");
                AIProtocol.GetSimpleAI_AlarmStatus_DIO(io, ref dbg, ref status, ref alarm, ref output);
                AIProtocol.GetPower_Safe_AI(io, ref dbg, ref powerOn, ref safe);
                Dialogs.Press(f, "ckDO");
                Dialogs.Find<RadioButton>(f, "rdo1").Checked = true;
                Dialogs.Press(f, "btnHumidityUp");
                Dialogs.Find<RadioButton>(f, "rdo1th").Checked = true;
                Dialogs.Press(f, "btnHumidityDown");
                seen.Add(Dialogs.Find<TextBox>(f, "txtHumidityOffset").Text);
                // High mode with limit 50, below the 55.10 reading, turns the label red. Raising
                // the limit to 80 keeps it red until btnHClearHumid, as the alarm latches.
                Dialogs.Find<ComboBox>(f, "cboModeHumid").SelectedIndex = 2;
                Dialogs.Find<TextBox>(f, "txtHLimitHumid").Text = "50";
                Dialogs.Press(f, "btnSetAlarm");
            }, wait, delegate(Form f)
            {
                seen.Add(Dialogs.Find<Label>(f, "lbHAlarmHumid").BackColor.Name);
                Dialogs.Find<TextBox>(f, "txtHLimitHumid").Text = "80";
                Dialogs.Press(f, "btnSetAlarm");
            }, wait, delegate(Form f)
            {
                seen.Add(Dialogs.Find<Label>(f, "lbHAlarmHumid").BackColor.Name + " " + Dialogs.Find<TextBox>(f, "txtHLimitHumid").Text);
                Dialogs.Press(f, "btnHClearHumid");
            }, wait, delegate(Form f)
            {
                seen.Add(Dialogs.Find<Label>(f, "lbHAlarmHumid").BackColor.Name);
                // Edit is pressed before and after typing 30, and the box keeps 30 once the second
                // press writes it.
                Dialogs.Press(f, "btnEdit");
                Dialogs.Find<TextBox>(f, "txtBuzzer").Text = "30";
                Dialogs.Press(f, "btnEdit");
                seen.Add(Dialogs.Find<TextBox>(f, "txtBuzzer").Text);
                seen.Add(Dialogs.Find<Label>(f, "lbStatus").Text);
                // With the log option on, the event raised through ConfigEvent is written to
                // CL212.txt by btnSaveEvent, and Clear then empties the list.
                Dialogs.Find<CheckBox>(f, "ckLogOption").Checked = true;
                EventCenter.ConfigEvent(0, "Event", "Saved");
                Dialogs.Press(f, "btnSaveEvent");
                Dialogs.Press(f, "btnClear");
                seen.Add(Dialogs.Find<ListBox>(f, "lstEvent").Items.Count.ToString());
                seen.Add(Dialogs.Find<ListBox>(f, "lstAbout").Items[0].ToString());
                Dialogs.Find<NumericUpDown>(f, "txtAddress").Value = 9;
                Dialogs.Press(f, "btnSetting");
            }, wait, delegate(Form f) { Dialogs.Press(f, "btnExit"); });
            EventCenter.updateAddressEvent -= onAddress;

            // seen is checked in two parts: thirteen readings and states, then the event count and
            // the About line.
            Assert.Equal(new[] { "35", "450", "55.10", "25.30", "15.60", "77.54", "60.08", "0.90", "Red", "Red 80", "White", "30", "Data Logger: Logging" }, seen.GetRange(0, 13));
            Assert.Equal(new[] { "0", "DL_302.dll Version :1.0.0.0" }, seen.GetRange(13, 2));
            Assert.Equal(1, output);
            Assert.Equal(1, powerOn);
            Assert.EndsWith("Event==>Saved", File.ReadAllLines(Path.Combine(Document.logPath, "CL212.txt"))[0]);
            File.Delete(Path.Combine(Document.logPath, "CL212.txt"));
            // btnSetting at 9 raised one address change, and the unit answers at 9 afterwards.
            Assert.Equal(new List<byte> { 9 }, moved);
            string name = string.Empty;
            Assert.Equal(0, Protocol.GetModuleName(Bus.IO(9, 6, 0), ref name));
        }

        [Fact]
        public void TheCL213ScreenClearsTheCOHighLatch()
        {
            CIO io = Bus.Find(2, 6, 0, false, false);
            // Renamed CL213 so the screen takes the CL213 channel map, where CO is channel 0, as
            // the last test's cases show.
            io.module.ID = "CL213";
            CmdDebug dbg = new CmdDebug(string.Empty);
            byte[] high = new byte[8], low = new byte[8];
            short alarm = 0, output = 0;
            // The high flag on channel 0 is set and read before the alarm is disabled; the
            // screen's clear must then reset it.
            AIProtocol.EnableAI_ChAlarmMode(io, ref dbg, 0, "L");
            AIProtocol.SetDL30xAlarmLimit(io, ref dbg, 0, 1, 10);
            AIProtocol.GetAIAlarmON_HiLo(io, ref dbg, 0, ref alarm, ref output, high, low);
            AIProtocol.DisableAI_ChAlarm(io, ref dbg, 0);
            Assert.Equal(1, high[0]);
            Open(io, false, delegate(Form f)
            {
                Dialogs.Press(f, "btnHClearCO");
                Dialogs.Press(f, "btnExit");
            });
            AIProtocol.GetAIAlarmON_HiLo(io, ref dbg, 0, ref alarm, ref output, high, low);
            Assert.Equal(0, high[0]);
        }

        [Fact]
        public void TheDLModulesOpenTheirScreens()
        {
            List<string> seen = new List<string>();
            // read brings up the tab holding the light box, which is the box's grandparent. It
            // records the form type, humidity, temperature, dew point and light, writing none when
            // the light box is hidden.
            Action<Form> read = delegate(Form f)
            {
                TextBox light = Dialogs.Find<TextBox>(f, "txtAIAmbient");
                Dialogs.Find<TabControl>(f, "tabMain").SelectedTab = (TabPage)light.Parent.Parent;
                seen.Add(f.GetType().Name + " " + Dialogs.Find<TextBox>(f, "txtAIHumid").Text + " " + Dialogs.Find<TextBox>(f, "txtAITemp").Text + " " + Dialogs.Find<TextBox>(f, "txtAIDew").Text + " " + (light.Visible ? light.Text : "none"));
                Dialogs.Press(f, "btnExit");
            };
            Open(Bus.Find(2, 6, 0, false, false), false, delegate(Form f)
            {
                seen.Add(Dialogs.Find<TextBox>(f, "txtAIAmbient").Text);
                Dialogs.Find<RadioButton>(f, "rdoLux10").Checked = true;
                Dialogs.Press(f, "btnLux_Up_Offset");
                Dialogs.Press(f, "btnTemperatureUp");
                seen.Add(Dialogs.Find<TextBox>(f, "txtLuxOffset").Text + " " + Dialogs.Find<TextBox>(f, "txtTemperatureOffset").Text);
                // With non-numbers or an empty box, the up buttons leave the text as it is, giving
                // x||x.
                Dialogs.Find<TextBox>(f, "txtHumidityOffset").Text = "x";
                Dialogs.Find<TextBox>(f, "txtTemperatureOffset").Text = string.Empty;
                Dialogs.Find<TextBox>(f, "txtLuxOffset").Text = "x";
                Dialogs.Press(f, "btnHumidityUp");
                Dialogs.Press(f, "btnTemperatureUp");
                Dialogs.Press(f, "btnLux_Up_Offset");
                seen.Add(Dialogs.Find<TextBox>(f, "txtHumidityOffset").Text + "|" + Dialogs.Find<TextBox>(f, "txtTemperatureOffset").Text + "|" + Dialogs.Find<TextBox>(f, "txtLuxOffset").Text);
            }, read);
            // The DL10 at 3 shows no light reading; the DL302 at 1 in Modbus RTU reads 600.
            Open(Bus.Find(3, 6, 0, false, false), false, read);
            Open(Bus.Find(1, 10, 1, false, false), false, read);
            Assert.Equal(new[] { "350", "10.00 1.00", "x||x", "frmDL110 48.20 22.50 10.90 350", "frmDL10 60.00 20.00 12.00 none", "frmDL302 52.00 24.00 13.50 600" }, seen);
        }

        [Fact]
        public void TheAOScreenWritesTheOutputThatTheModuleHolds()
        {
            // Both units show the AO screen with ID, firmware and address in its title, and the
            // 5.5 set on AO1 is read back from the unit.
            foreach (CIO io in new[] { Bus.Find(5, 6, 0, false, true), Bus.Find(16, 6, 0, false, false) })
            {
                string title = null;
                Open(io, false, delegate(Form f)
                {
                    title = f.Text + " " + Dialogs.Find<NumericUpDown>(f, "txtAddress").Value;
                    Dialogs.Find<NumericUpDown>(f, "txtAO1").Value = 5.5M;
                    Dialogs.Press(f, "btnSetAO1");
                    Dialogs.Press(f, "btnExit");
                });
                double value = 0;
                CmdDebug dbg = new CmdDebug(string.Empty);
                Assert.Equal(0, AOProtocol.ReadAO(io, ref dbg, 1, ref value));
                Assert.Equal(5.5, value);
                Assert.Equal(io.module.ID + " Firmware[" + io.module.Firmware + "] " + io.netAddress, title);
            }
        }

        [Fact]
        public void ClosingAScreenWritesItsProtocolLogWhenLogProtocolIsOn()
        {
            CIO io = Bus.Find(3, 6, 0, false, false);
            // LogProtocol is on only while the screen is open, so other tests write no protocol
            // logs.
            Utility.LogProtocol = true;
            Open(io, false, Dialogs.Click("btnExit"));
            Utility.LogProtocol = false;
            string csv = Path.Combine(Document.logPath, "DL10_A101.csv");
            // Closing wrote DL10_A101.csv with rows such as the ReadAI call with its command and
            // reply, and put DL10 in the list file.
            Assert.Contains("ReadAI,#030,>+060.00", File.ReadAllLines(csv));
            Assert.Contains("DL10", File.ReadAllLines(Path.Combine(Document.logPath, ModTable.listFile)));
            File.Delete(csv);
        }

        [Theory]
        [InlineData("CL211", 1, 0, 0, 2)]
        [InlineData("CL212", 1, 7, 0, 2)]
        [InlineData("CL213", 2, 0, 1, 3)]
        public void TheCLScreensMapTheirChannels(string id, short pm, short co, short co2, short humidity)
        {
            CIO io = new CIO();
            io.module.ID = id;
            // frmCL212 is built directly with the CIO and true. The CIO carries only an ID, the
            // one input that varies between cases, and the private channel fields are read by
            // reflection.
            Type screen = System.Reflection.Assembly.LoadFrom(Path.Combine(Platform.GetAppPath(), "system", "ioLib", "DL_302.dll")).GetType("LANNOTRA.frmCL212");
            using (Form f = (Form)Activator.CreateInstance(screen, io, true))
            {
                short[] map = new short[4];
                string[] names = { "ChPM", "ChCO", "ChCO2", "ChHumid" };
                for (int i = 0; i < names.Length; i++)
                    map[i] = (short)screen.GetField(names[i], System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(f);
                Assert.Equal(new short[] { pm, co, co2, humidity }, map);
            }
        }
    }
}
