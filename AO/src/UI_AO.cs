/*
 * Shows one analog-output module as a two-tab dialog: a configuration tab that hosts a ConfigCtrl,
 * and an output tab with one row per channel, the count taken from gIO.module.aoCh. The
 * constructor builds the rows and then reads every channel's current output into them. Each row's
 * Set button writes that channel through AOProtocol.SetAO, shows the result code in the status bar
 * and, when online, reads all channels back. The form listens to EventCenter configuration events
 * from construction until Closing, and on Closing it may save the logged service commands to a CSV
 * file.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace LANNOTRA
{
    // An analog-output module's screen: its configuration and the output of each channel.
    public class UI_AO : System.Windows.Forms.Form
    {
        private System.Windows.Forms.TabControl tabAO;
        private System.Windows.Forms.TabPage tbConfiguration;
        private System.Windows.Forms.TabPage tbAO;
        private System.Windows.Forms.Button btnSetting;
        private System.Windows.Forms.Button btnExit;
        private System.Windows.Forms.StatusBar statusBar;
        private ConfigCtrl ioConfig;
        private NumericUpDown[] txtAO;
        private CIO gIO;
        private bool frmActivated = false;

        public UI_AO(CIO io, bool ifOffline)
        {
            InitializeComponent();
            gIO = io;
            // Load and btnSetAO_Click read this flag later.
            gIO.isOffline = ifOffline;
            // Subscribed before the try block, so it is in place even if building the controls
            // fails; UI_AO_Closing removes it.
            EventCenter.doConfigEvent += new EventCenter.ConfigEventHandler(OnConfigEvent);
            try
            {
                ioConfig = new ConfigCtrl(gIO, ifOffline, true, true, false, true);
                tbConfiguration.Controls.Add(ioConfig);
                // If the module reports zero channels, no rows are built and ReadAO reads nothing.
                txtAO = new NumericUpDown[gIO.module.aoCh];
                for (short ch = 0; ch < gIO.module.aoCh; ch++)
                    AddChannel(ch);
                ReadAO();
            }
            catch (Exception ex)
            {
                // Failures are reported through EventCenter instead of being thrown, so the form
                // can still open with only part of its controls built.
                EventCenter.Raise(ex.Message, "Init UI failed ");
            }
        }

        private void InitializeComponent()
        {
            this.tabAO = new System.Windows.Forms.TabControl();
            this.tbConfiguration = new System.Windows.Forms.TabPage();
            this.tbAO = new System.Windows.Forms.TabPage();
            this.btnSetting = new System.Windows.Forms.Button();
            this.btnExit = new System.Windows.Forms.Button();
            this.statusBar = new System.Windows.Forms.StatusBar();
            this.tabAO.SuspendLayout();
            this.tbConfiguration.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabAO
            // 
            this.tabAO.Controls.Add(this.tbConfiguration);
            this.tabAO.Controls.Add(this.tbAO);
            this.tabAO.Location = new System.Drawing.Point(0, 0);
            this.tabAO.Name = "tabAO";
            this.tabAO.SelectedIndex = 0;
            this.tabAO.Size = new System.Drawing.Size(560, 360);
            // 
            // tbConfiguration
            // 
            this.tbConfiguration.Controls.Add(this.btnSetting);
            this.tbConfiguration.Name = "tbConfiguration";
            this.tbConfiguration.Text = "Configuration";
            // 
            // tbAO
            // 
            this.tbAO.Name = "tbAO";
            this.tbAO.Text = "AO";
            // 
            // btnSetting
            // 
            this.btnSetting.Location = new System.Drawing.Point(440, 290);
            this.btnSetting.Name = "btnSetting";
            this.btnSetting.Size = new System.Drawing.Size(100, 30);
            this.btnSetting.Text = "Settings";
            this.btnSetting.Click += new System.EventHandler(this.btnSetting_Click);
            // 
            // btnExit
            // 
            this.btnExit.Location = new System.Drawing.Point(450, 362);
            this.btnExit.Name = "btnExit";
            this.btnExit.Size = new System.Drawing.Size(100, 28);
            this.btnExit.Text = "Exit";
            this.btnExit.Click += new System.EventHandler(this.btnExit_Click);
            // 
            // statusBar
            // 
            this.statusBar.Location = new System.Drawing.Point(0, 394);
            this.statusBar.Name = "statusBar";
            this.statusBar.Size = new System.Drawing.Size(560, 22);
            // 
            // UI_AO
            // 
            this.ClientSize = new System.Drawing.Size(560, 416);
            this.Controls.Add(this.tabAO);
            this.Controls.Add(this.btnExit);
            this.Controls.Add(this.statusBar);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "UI_AO";
            this.Load += new System.EventHandler(this.UI_AO_Load);
            this.Activated += new System.EventHandler(this.UI_AO_Activated);
            this.Closing += new System.ComponentModel.CancelEventHandler(this.UI_AO_Closing);
            this.tabAO.ResumeLayout(false);
            this.tbConfiguration.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        // One row a channel: its output, editable, and the Set button that writes it.
        private void AddChannel(short ch)
        {
            // Rows are 34 pixels apart, and the label, spinner and button sit at offsets 20, 18
            // and 16. For channel 2 they land at y = 88, 86 and 84.
            Label lb = new Label();
            lb.Location = new Point(20, 20 + ch * 34);
            lb.Size = new Size(60, 22);
            lb.Text = "AO " + ch.ToString();
            txtAO[ch] = new NumericUpDown();
            txtAO[ch].DecimalPlaces = 2;
            txtAO[ch].Increment = 0.1M;
            txtAO[ch].Minimum = -20;
            txtAO[ch].Maximum = 20;
            txtAO[ch].Location = new Point(90, 18 + ch * 34);
            txtAO[ch].Name = "txtAO" + ch.ToString();
            txtAO[ch].Size = new Size(90, 22);
            Button btn = new Button();
            btn.Location = new Point(190, 16 + ch * 34);
            btn.Name = "btnSetAO" + ch.ToString();
            btn.Size = new Size(70, 26);
            // The channel number is stored in Tag so that one shared click handler can tell which
            // row was pressed; btnSetAO_Click casts it back to short.
            btn.Tag = ch;
            btn.Text = "Set";
            btn.Click += new System.EventHandler(this.btnSetAO_Click);
            tbAO.Controls.Add(lb);
            tbAO.Controls.Add(txtAO[ch]);
            tbAO.Controls.Add(btn);
        }

        private void ReadAO()
        {
            // A nonzero return code leaves that channel's spinner unchanged.
            for (short ch = 0; ch < txtAO.Length; ch++)
            {
                double value = 0;
                CmdDebug dbg = new CmdDebug("ReadAO");
                // Clamped because setting a NumericUpDown value outside its range throws. A
                // reading of 25.3 shows as 20, and -30 shows as -20.
                if (AOProtocol.ReadAO(gIO, ref dbg, ch, ref value) == 0)
                    txtAO[ch].Value = Math.Max(txtAO[ch].Minimum, Math.Min(txtAO[ch].Maximum, (decimal)value));
            }
        }

        private void btnSetAO_Click(object sender, System.EventArgs e)
        {
            short ch = (short)((Button)sender).Tag;
            CmdDebug dbg = new CmdDebug("SetAO" + ch.ToString());
            // The returned code is used as an index into Var.ErrorCodeStr to get the status text.
            short err = AOProtocol.SetAO(gIO, ref dbg, ch, (double)txtAO[ch].Value);
            statusBar.Text = "AO " + ch.ToString() + " ==> " + Var.ErrorCodeStr[err];
            // When offline there is no read-back, so the spinner keeps the value that was entered.
            if (!gIO.isOffline)
                ReadAO();
        }

        private void btnSetting_Click(object sender, System.EventArgs e)
        {
            try
            {
                // A nonzero result from the configuration update closes the form.
                if (ioConfig.UpdateModuleConfig(gIO.TT) != 0)
                    this.Close();
            }
            catch (Exception ex)
            {
                EventCenter.Raise(ex.Message, "Update module configuration failed");
            }
        }

        private void btnExit_Click(object sender, System.EventArgs e)
        {
            this.Close();
        }

        private void OnConfigEvent(int grade, string title, string message)
        {
            statusBar.Text = title + "==>" + message;
        }

        private void UI_AO_Load(object sender, System.EventArgs e)
        {
            if (gIO.isOffline)
                this.Text = gIO.module.ID + " [Offline Configuration]";
            else
                this.Text = gIO.module.ID + " Firmware[" + gIO.module.Firmware + "]";
        }

        private void UI_AO_Activated(object sender, System.EventArgs e)
        {
            // Makes sure FormActivated is raised only on the first activation.
            if (!frmActivated)
            {
                frmActivated = true;
                EventCenter.FormActivated(gIO.module.ID, this.Handle);
            }
        }

        private void UI_AO_Closing(object sender, CancelEventArgs e)
        {
            if (Utility.LogProtocol)
            {
                // The file name is the module ID, an underscore and the firmware as four uppercase
                // hex digits, for example "<ID>_01A2.csv".
                gIO.SaveServiceCmd(Document.logPath, gIO.module.ID + "_" + Utility.ToFirmware(gIO.module.Firmware).ToString("X4") + ".csv", gIO.module.ID);
                ModTable.UpdateModbusRegisterSupportModuleList();
            }
            // A newly built delegate still removes the handler, because delegates compare equal by
            // their target and method.
            EventCenter.doConfigEvent -= new EventCenter.ConfigEventHandler(OnConfigEvent);
        }
    }
}
