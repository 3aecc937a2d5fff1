/*
 * A WinForms user control that shows and changes a device's watchdog timer settings by sending
 * DIOProtocol commands through the shared CIO object. The constructor picks which controls are
 * visible and which range label is shown from gIO.useProtocol and the module ID. It then loads the
 * device's current values with GetWDTConfig. Protocol 2 works with a whole-number timeout and a
 * timeout counter; other protocols use an enable flag, a timeout scaled by ten (raw for WDT03)
 * and, when useProtocol is above zero, an output-overwrite flag. The activated flag stops the
 * checkbox handlers from sending commands while GetWDTConfig writes into the checkboxes.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using LANNOTRA;

namespace LANNOTRA
{
	/// <summary>
	/// Description for WDTCtrl.
	/// </summary>
    public class WDTCtrl : System.Windows.Forms.UserControl
    {
        private System.Windows.Forms.Label lbWDTSec;
        private System.Windows.Forms.Button btnResetWDT;
        private System.Windows.Forms.CheckBox ckHostOK;
        private System.Windows.Forms.CheckBox ckWDTEnable;
        private System.Windows.Forms.TextBox txtWDTTime;
        private System.Windows.Forms.Label lbWDT;
        private System.Windows.Forms.Button btnSetTimer;
        private System.Windows.Forms.CheckBox ckEnOverwrite;
        private System.Windows.Forms.Label lbWDTCnt;
        private System.Windows.Forms.Label lbTimeoutCount;
        private CIO gIO;
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Timeout in device units as last sent by SetWDT; starts at 255 until the first send.
        /// </summary>
        private short wdtTimeout = 255;         //0 ~ 255
        /// <summary>
        /// Last known enable state (1 means enabled), taken from device reads and successful sends;
        /// UpdateWDT clears it so a timeout is handled only once.
        /// </summary>
        private short wdtEnable = 0;
        /// <summary>
        /// False while GetWDTConfig fills the controls, so the CheckStateChanged handlers do not
        /// send the loaded values straight back to the device.
        /// </summary>
        private bool activated = false;
        public string assemName = string.Empty;
        public string assemVer = string.Empty;
        public string protoVer = string.Empty;
        private bool OffLineFlag = false;
        private AutoConfigStruct offlineConfig = new AutoConfigStruct();

        public WDTCtrl(CIO io, bool ifOffline)
        {
            System.Reflection.AssemblyName assem = System.Reflection.Assembly.GetExecutingAssembly().GetName();
            assemName = assem.Name;
            assemVer = assem.Version.ToString();

			InitializeComponent();

            gIO = io;
            OffLineFlag = ifOffline;

            string moduleID = gIO.module.ID;

            // Protocol 2 has no enable, overwrite, host-OK or reset commands here, so those
            // controls are hidden and the timeout counter labels are shown instead.
            if (gIO.useProtocol == 2)
            {
                ckEnOverwrite.Visible = false;
                ckWDTEnable.Visible = false;
                ckHostOK.Visible = false;
                btnResetWDT.Visible = false;
                lbWDTSec.Text = "5 ~65535 sec";
                lbWDTCnt.Visible = true;
                lbTimeoutCount.Visible = true;
                GetWDTConfig();
            }
            else
            {
                // These module IDs take a timeout from 0.1 to 409.5 s; modules not listed here,
                // other than WDT03, keep the designer's "(0.1 ~ 25.5 sec)" label.
                if (moduleID == "8KE4" ||
                 moduleID == "8KE8" ||
                 moduleID == "8430" ||
                 moduleID == "8830" ||
                 moduleID == "8431" ||
                 moduleID == "8831" || 
                 moduleID == "iP-8441" || 
                 moduleID == "iP-8841"||
                 moduleID == "8410" ||
                 moduleID == "8810" ||
                 moduleID == "8411" ||
                 moduleID == "8811" ||
                 moduleID == "iP-8411" ||
                 moduleID == "iP-8811")
                {
                    lbWDTSec.Text = "(0.1 sec ~ 409.5 sec)";
                }
                else if (moduleID == "WDT03")
                {
                    lbWDTSec.Text = "*30ms";
                }

                GetWDTConfig();

                // Protocols above zero show the overwrite checkbox and hide host OK; protocol 0
                // leaves overwrite hidden and moves host OK into its place.
                if (gIO.useProtocol > 0)
                {
                    ckEnOverwrite.Visible = true;
                    ckHostOK.Visible = false;
                }
                else
                {
                    ckHostOK.Location = ckEnOverwrite.Location;
                }
            }
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.lbWDTSec = new System.Windows.Forms.Label();
            this.btnResetWDT = new System.Windows.Forms.Button();
            this.ckHostOK = new System.Windows.Forms.CheckBox();
            this.ckWDTEnable = new System.Windows.Forms.CheckBox();
            this.txtWDTTime = new System.Windows.Forms.TextBox();
            this.lbWDT = new System.Windows.Forms.Label();
            this.btnSetTimer = new System.Windows.Forms.Button();
            this.ckEnOverwrite = new System.Windows.Forms.CheckBox();
            this.lbWDTCnt = new System.Windows.Forms.Label();
            this.lbTimeoutCount = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // lbWDTSec
            // 
            this.lbWDTSec.Location = new System.Drawing.Point(162, 98);
            this.lbWDTSec.Name = "lbWDTSec";
            this.lbWDTSec.Size = new System.Drawing.Size(146, 20);
            this.lbWDTSec.Text = "(0.1 ~ 25.5 sec)";
            // 
            // btnResetWDT
            // 
            this.btnResetWDT.Location = new System.Drawing.Point(10, 134);
            this.btnResetWDT.Name = "btnResetWDT";
            this.btnResetWDT.Size = new System.Drawing.Size(176, 25);
            this.btnResetWDT.TabIndex = 145;
            this.btnResetWDT.Text = "Reset Watchdog Status";
            this.btnResetWDT.Click += new System.EventHandler(this.btnResetWDT_Click);
            // 
            // ckHostOK
            // 
            this.ckHostOK.Location = new System.Drawing.Point(10, 177);
            this.ckHostOK.Name = "ckHostOK";
            this.ckHostOK.Size = new System.Drawing.Size(164, 18);
            this.ckHostOK.TabIndex = 144;
            this.ckHostOK.Text = "Auto Send Host OK";
            // 
            // ckWDTEnable
            // 
            this.ckWDTEnable.Location = new System.Drawing.Point(10, 26);
            this.ckWDTEnable.Name = "ckWDTEnable";
            this.ckWDTEnable.Size = new System.Drawing.Size(111, 23);
            this.ckWDTEnable.TabIndex = 143;
            this.ckWDTEnable.Text = "Enable WDT";
            this.ckWDTEnable.CheckStateChanged += new System.EventHandler(this.ckWDTEnable_CheckStateChanged);
            // 
            // txtWDTTime
            // 
            this.txtWDTTime.Location = new System.Drawing.Point(162, 70);
            this.txtWDTTime.Name = "txtWDTTime";
            this.txtWDTTime.Size = new System.Drawing.Size(96, 23);
            this.txtWDTTime.TabIndex = 142;
            this.txtWDTTime.Text = "0";
            // 
            // lbWDT
            // 
            this.lbWDT.Location = new System.Drawing.Point(10, 73);
            this.lbWDT.Name = "lbWDT";
            this.lbWDT.Size = new System.Drawing.Size(134, 20);
            this.lbWDT.Text = "WDT Timeout";
            // 
            // btnSetTimer
            // 
            this.btnSetTimer.Location = new System.Drawing.Point(267, 70);
            this.btnSetTimer.Name = "btnSetTimer";
            this.btnSetTimer.Size = new System.Drawing.Size(110, 25);
            this.btnSetTimer.TabIndex = 150;
            this.btnSetTimer.Text = "Set Timer";
            this.btnSetTimer.Click += new System.EventHandler(this.btnSetTimer_Click);
            // 
            // ckEnOverwrite
            // 
            this.ckEnOverwrite.Location = new System.Drawing.Point(127, 26);
            this.ckEnOverwrite.Name = "ckEnOverwrite";
            this.ckEnOverwrite.Size = new System.Drawing.Size(269, 23);
            this.ckEnOverwrite.TabIndex = 154;
            this.ckEnOverwrite.Text = "Enable Output When WDT Timeout";
            this.ckEnOverwrite.Visible = false;
            this.ckEnOverwrite.CheckStateChanged += new System.EventHandler(this.ckEnOverwrite_CheckStateChanged);
            // 
            // lbWDTCnt
            // 
            this.lbWDTCnt.Location = new System.Drawing.Point(10, 26);
            this.lbWDTCnt.Name = "lbWDTCnt";
            this.lbWDTCnt.Size = new System.Drawing.Size(146, 20);
            this.lbWDTCnt.Text = "WDT Timeout Count";
            this.lbWDTCnt.Visible = false;
            // 
            // lbTimeoutCount
            // 
            this.lbTimeoutCount.Location = new System.Drawing.Point(162, 27);
            this.lbTimeoutCount.Name = "lbTimeoutCount";
            this.lbTimeoutCount.Size = new System.Drawing.Size(146, 20);
            this.lbTimeoutCount.Text = "WDT Timeout Count";
            this.lbTimeoutCount.Visible = false;
            // 
            // WDTCtrl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.lbTimeoutCount);
            this.Controls.Add(this.lbWDTCnt);
            this.Controls.Add(this.ckEnOverwrite);
            this.Controls.Add(this.btnSetTimer);
            this.Controls.Add(this.lbWDTSec);
            this.Controls.Add(this.btnResetWDT);
            this.Controls.Add(this.ckHostOK);
            this.Controls.Add(this.ckWDTEnable);
            this.Controls.Add(this.txtWDTTime);
            this.Controls.Add(this.lbWDT);
            this.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular);
            this.Name = "WDTCtrl";
            this.Size = new System.Drawing.Size(467, 283);
            this.ResumeLayout(false);
        }
        #endregion

        private void btnSetWDT_Click(object sender, System.EventArgs e)
        {
            SetWDT(1);
        }

        //--------------------------------------------------------
        private void SetWDT(short en)
        {
            short wRetVal = 0;
            ushort timer = 0;
            CmdDebug cmd = new CmdDebug("ResetWDT");

            // Protocol 2 sends the typed value unscaled with enable 0; text that does not parse as
            // 0–65535 returns before anything is sent.
            if (gIO.useProtocol == 2)
            {
                CmdDebug cmdWDT = new CmdDebug("SetWDTTimeoutStatus");
                if (!ushort.TryParse(txtWDTTime.Text, out timer))
                    return;
                // Values above 32767 wrap to a negative short that keeps the same 16 bits.
                wdtTimeout = (short)timer;
                wRetVal = DIOProtocol.SetWDTTimer(gIO, ref cmdWDT, wdtTimeout, 0);
            }
            else
            {
                // The reset goes out before the text is parsed, so it is sent even when a WDT03
                // parse fails and the method returns early.
                wRetVal = DIOProtocol.ResetWDT(gIO, ref cmd);

                // WDT03 takes the whole number as typed; other modules take seconds scaled by ten,
                // e.g. "12.5" becomes 125.
                if (gIO.module.ID == "WDT03")
                {
                    if (!ushort.TryParse(txtWDTTime.Text, out timer))
                        return;
                    wdtTimeout = (short)timer;
                }
                else
                    wdtTimeout = (short)(Utility.Str2Float(txtWDTTime.Text) * 10);

                CmdDebug cmdStatus = new CmdDebug("SetWDTTimeoutStatus");
                // Timeout and enable go in one command; wdtEnable changes only when the device
                // reports success (0).
                wRetVal = DIOProtocol.SetWDTTimer(gIO, ref cmdStatus, wdtTimeout, en);
                if (wRetVal == 0)
                    wdtEnable = en;
            }
        }

        //--------------------------------------------------------
        private void GetWDTConfig()
        {
            short wRetVal = 0;
            bool[] IsValue = { false, true };
            short wValue = 0;
            short bEn = 0;
            short enflag = 0;
            string[] wStrVal = new string[2];
            CmdDebug cmd = new CmdDebug("GetWDTConfig");
            // Cleared first so that checkbox changes made below do not fire commands.
            activated = false;

            // One read returns both timeout and enable flag; on protocol 2 only the timeout is
            // used.
            wRetVal = DIOProtocol.GetWDTTimer(gIO, ref cmd, ref wValue, ref bEn);

            if (gIO.useProtocol == 2)
            {
                if (wRetVal == 0)
                    txtWDTTime.Text = ((ushort)wValue).ToString();
            }
            else
            {
                if (wRetVal == 0)
                {
                    if (gIO.module.ID == "WDT03")
                        txtWDTTime.Text = ((ushort)wValue).ToString();
                    else
                    {
                        // Turns tenths back into seconds, e.g. 125 shows as 12.5, matching the
                        // scaling in SetWDT.
                        txtWDTTime.Text = Utility.Float2Str((float)wValue / 10, 1, 2);
                    }

                    wdtEnable = bEn;

                    if (bEn == 1)
                        ckWDTEnable.Checked = true;
                    else
                        ckWDTEnable.Checked = false;
                }

                if (gIO.useProtocol > 0)
                {
                    // Only protocols above zero have the overwrite setting; the same CmdDebug
                    // object is reused for this second read.
                    wRetVal = DIOProtocol.GetWDTOverwrite(gIO, ref cmd, ref enflag);

                    if (wRetVal == 0)
                    {
                        
                        if (enflag == 1)
                            ckEnOverwrite.Checked = true;
                        else
                            ckEnOverwrite.Checked = false;
                    }
                }
            }

            activated = true;
        }

        //--------------------------------
        public bool UpdateWDT()
        {
            ushort wdtCnt = 0;
            short wRetVal = 0;
            bool bStatus;   //True is WDT Timeout
            string[] slValue = new string[2];
            CmdDebug cmd = new CmdDebug("GetWDTStatus");

            // Host OK goes out before the status poll on every call while the box is checked.
            if (ckHostOK.Checked)
                HostOK();

            wRetVal = 0;
            bStatus = false;

            // Protocol 2 only refreshes the counter label; bStatus stays false, so this path
            // always returns false.
            if (gIO.useProtocol == 2)
            {
                wRetVal = DIOProtocol.GetWDTCount(gIO, ref cmd, ref wdtCnt);
                lbTimeoutCount.Text = wdtCnt.ToString();
            }
            else
            {
                wRetVal = DIOProtocol.GetWDTStatus(gIO, ref cmd, ref bStatus);

                // While the device reports a timeout, the warning event is raised on every call,
                // but the config is re-read only once because wdtEnable is then set to 0.
                if (bStatus)
                {
                    //When WDT timeout, stop WDT timer and clear WDT status
                    if (wdtEnable == 1)
                    {
                        // Re-reading updates the enable checkbox without sending a command,
                        // because GetWDTConfig clears activated while it runs.
                        GetWDTConfig();
                        wdtEnable = 0;
                    }

                    EventCenter.ConfigEvent(
                            (int)EventCenter.EventSource.Runtime,
                            "Warning,Host WDT Timeout!",
                            "Module Enter Safe Value,Clear WDT Status Before Output");
                }

                // Publishes the timeout state on the shared CIO object for other code to read.
                gIO.wdtTimeout = bStatus;
            }

            return bStatus;
        }

        //-------------------------------
        private void HostOK()
        {
            short fbRetVal = 0;
            string[] slValue = new string[2];
            CmdDebug cmd = new CmdDebug("HostOK");

            // Sent only when the protocol is DCON; the return code is not checked.
            if (gIO.useProtocol == (short)protocols.DCON)
                fbRetVal = DIOProtocol.HostOK(gIO, ref cmd);
        }

        private void btnResetWDT_Click(object sender, System.EventArgs e)
        {
            short wRetVal = 0;
            CmdDebug cmd = new CmdDebug("ResetWDT");
            // After the reset the config is read again so the controls show the device's new
            // state.
            wRetVal = DIOProtocol.ResetWDT(gIO, ref cmd);
            GetWDTConfig();
        }

        private void btnSetTimer_Click(object sender, System.EventArgs e)
        {
            // The current checkbox state goes with the timeout, so pressing Set Timer never
            // changes enable on its own.
            if (ckWDTEnable.Checked)
                SetWDT(1);
            else
            {
                SetWDT(0);
            }
        }

        private void btnStop_Click(object sender, System.EventArgs e)
        {
            SetWDT(0);
        }

        private void ckWDTEnable_CheckStateChanged(object sender, System.EventArgs e)
        {
            // Only the user's changes reach the device; changes made by GetWDTConfig are skipped.
            if (activated)
            {
                if (ckWDTEnable.Checked)
                    SetWDT(1);
                else
                    SetWDT(0);
            }
        }

        private void ckEnOverwrite_CheckStateChanged(object sender, System.EventArgs e)
        {
            if (activated)
            {
                if (ckEnOverwrite.Checked)
                    SetWDTOverwrite(1);
                else
                    SetWDTOverwrite(0);
            }
        }

        private void SetWDTOverwrite(short status)
        {
            short wRetVal = 0;
            CmdDebug cmd = new CmdDebug("SetWDTOverwrite");

            // Sends 1 or 0 from the checkbox; the return code is not checked and the checkbox is
            // not re-read.
            wRetVal = DIOProtocol.SetWDTOverwrite(gIO, ref cmd, status);
        }
    }
}
