/*
 * Shows live humidity, temperature, dew point and ambient light readings from one module and lets
 * the user step the device's calibration offsets up or down. The constructor builds the controls,
 * subscribes to EventCenter events and adds the configuration and logger controls. Load reads the
 * current offsets from the device and sets the title. The first Activated enables the timer, and
 * the first Tick starts RunMonitor, a loop on the UI thread that calls ReadAI and pumps messages
 * with DoEvents so buttons keep working. Closing clears runFlag to end that loop, then
 * unsubscribes; gIO is the device handle every protocol call shares.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Reflection;
using System.IO.Ports;
using System.Threading;
using LANNOTRA;


namespace LANNOTRA
{
    /// <summary>
    /// Each AIProtocol call from this form receives gIO and a CmdDebug carrying a short command
    /// label.
    /// </summary>
    public class frmDL110 : Form
    {
        #region Var
        /// <summary>
        /// Guards timer1_Tick so the monitor loop is entered only once per activation cycle;
        /// Closing resets it.
        /// </summary>
        private bool timerStarted = false;
	    /// <summary>
	    /// Created in ConfigID and placed on the first tab; btnSetting pushes settings through it,
	    /// and the About list shows its assembly name, version and protocol version.
	    /// </summary>
	    private ConfigCtrl ioConfig;
        private WDTCtrl wdt;
        /// <summary>
        /// Device handle passed to every AIProtocol call; LoadConfig reassigns it, and here it
        /// receives the same object.
        /// </summary>
        protected CIO gIO;
        /// <summary>
        /// Added to the Logger tab in ConfigID.
        /// </summary>
        logCtrl log;
        byte useTT = 0;
        byte useFF = 0;
        private bool hasWDT = false;
        private bool multiTypeCode = false;
        /// <summary>
        /// Set by LoadConfig to the low two bits of gIO.FF.
        /// </summary>
        private Int16 useDataFormat = 0;
        /// <summary>
        /// Filled in the constructor from the executing assembly and listed on the About tab.
        /// </summary>
        public string assemName = string.Empty;
        public string assemVer = string.Empty;

        #endregion

        #region Event
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.RadioButton rdoC;
        private System.Windows.Forms.RadioButton rdoF;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.PictureBox pictureBox2;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.PictureBox picTF;
        private System.Windows.Forms.PictureBox picT;
        private System.Windows.Forms.TextBox txtAITemp;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.Button btnLux_Up_Offset;
        private System.Windows.Forms.Button btnLux_Down_Offset;
        private System.Windows.Forms.TabControl tabMain;
        private TabPage tbConfiguration;
        private Button btnSetting;
        private TabPage tbAI;
        protected TextBox txtLuxOffset;
        private PictureBox picDTF;
        private Button btnHumidityUp;
        private TextBox txtAIHumid;
        private Button btnHumidityDown;
        private TextBox txtHumidityOffset;
        private PictureBox picDT;
        private Label lbHumidity;
        private TextBox txtAIDew;
        private Label lbDew;
        private Button btnTemperatureUp;
        private Button btnTemperatureDown;
        private TextBox txtTemperatureOffset;
        protected Label lbAmbient;
        protected TextBox txtAIAmbient;
        private RadioButton rdo1th;
        private RadioButton rdo1;
        private Label lbDegree;
        private TabPage tbLogger;
        private TabPage tbEvent;
        private CheckBox ckLogOption;
        private Button btnSaveEvent;
        private ListBox lstEvent;
        private Button btnClear;
        private TabPage tbAbout;
        private ListBox lstAbout;
        private StatusBar statusBar;
        private Button btnExit;
        private System.Windows.Forms.Timer timer1;
        protected Panel panel2;
        private Panel panel1;
        private Panel panel3;
        private Label label1;
        private RadioButton rdoLux1;
        private RadioButton rdoLux10;

        /// <summary>
        /// Makes the startup work in the Activated handler run only on the first activation until
        /// Closing resets it.
        /// </summary>
        bool frmActivated = false;
        /// <summary>
        /// Gates OnConfigEvent and OnExceptionMessage, so events raised before the first activation
        /// or after Closing produce no message boxes or list entries here.
        /// </summary>
        bool activated = false;        
        /// <summary>
        /// Keeps RunMonitor looping; cleared by Exit, Closing, a grade 2 config event, a failed
        /// module update or any exception inside the loop.
        /// </summary>
        bool runFlag = false;
        bool OfflineFlag = false;
        /// <summary>
        /// These capability flags go to the ConfigCtrl constructor; supportModuleTypeCode is set to
        /// false in ConfigID before that call, so its initial true is never passed.
        /// </summary>
        bool supportParity = true;
        bool supportDelay = true;
        bool supportModbusEngineer = false;
        bool supportModuleTypeCode = true;
        bool editable = false;
        /// <summary>
        /// Channel numbers handed to AIProtocol; ReadAI picks the Celsius or Fahrenheit pair from
        /// rdoC, and ReadLight reads ChLuxL.
        /// </summary>
        private Int16 ChHumid = 0;
        private Int16 ChTempC = 1;
        private Int16 ChTempF = 2;
        private Int16 ChDewC = 3;
        private Int16 ChDewF = 4;
        private Int16 ChLuxH = 6;
        private Int16 ChLuxL = 5;
        bool useDegreeF = false;

        /// <summary>
        /// InitializeComponent must run first because ConfigID adds controls to tabMain and
        /// tbLogger. The handlers are subscribed before the try, so they stay attached even if
        /// ConfigID throws.
        /// </summary>
        public frmDL110(CIO io, bool ifOffline)
        {

            InitializeComponent();

            AssemblyName assemblyName = Assembly.GetExecutingAssembly().GetName();
            this.assemName = assemblyName.Name;
            this.assemVer = assemblyName.Version.ToString();
            gIO = io;
			gIO.isOffline = ifOffline;
            EventCenter.doConfigEvent += new EventCenter.ConfigEventHandler(OnConfigEvent);
            EventCenter.ExceptionEvent += new EventCenter.ExceptionHandler(OnExceptionMessage);
			// An exception from ConfigID is reported through EventCenter.Raise instead of
			// propagating; activated is still false here, so this form's own OnExceptionMessage
			// shows nothing for it.
			try
			{
				OfflineFlag = ifOffline;
				this.ConfigID();
			}
			catch(Exception ex)
			{
                EventCenter.Raise(ex.Message, "Init UI failed ");
			}
            
        }

        /// <summary>
        /// Builds the configuration control on tab 0, which the designer order makes the
        /// Configuration tab, and the logger control on the Logger tab.
        /// </summary>
        private void ConfigID()
        {
            int iPageIndex = 0;

            supportModuleTypeCode = false;

            ioConfig = new ConfigCtrl(gIO, OfflineFlag,supportParity,supportDelay, supportModbusEngineer, supportModuleTypeCode);
            tabMain.TabPages[0].Controls.Add(ioConfig);

            log = new logCtrl(gIO, OfflineFlag);
            tbLogger.Controls.Add(log);

            // When ifDebug is 0 the Event Log tab is found by name and removed. It is the fourth
            // tab added, so normally index 3. If no tab matched, the index would equal the count
            // and RemoveAt would throw, which the constructor's catch reports. lstEvent still
            // exists after removal, so OnConfigEvent keeps adding to it.
            if (this.gIO.ifDebug == 0)
            {
                iPageIndex = 0;
                foreach (TabPage t in this.tabMain.TabPages)
                {
                    if (t.Name == "tbEvent")
                        break;
                    iPageIndex++;
                }
                tabMain.TabPages.RemoveAt(iPageIndex);
            }
        } 

        /// <summary>
        /// The first branch picks the protocol field by isRemote, but the last assignment replaces
        /// it, so the result is always gIO.FF masked to its low two bits, for example FF 0x06 gives
        /// 2.
        /// </summary>
        private void LoadConfig(CIO io)
        {
            gIO = io;
            if (gIO.isRemote)
                useDataFormat = gIO.wantSetProtocol;
            else
                useDataFormat = gIO.useProtocol;

            useDataFormat = (Int16)(gIO.FF & 0x0003);
        }

        #region function

        #region Process
        /// <summary>
        /// Runs on the UI thread and only returns when runFlag becomes false. DoEvents lets clicks
        /// and the Closing handler run between passes, which is how the flag gets cleared. Offline
        /// sessions skip the 10 ms pause, and any exception ends the loop instead of escaping.
        /// </summary>
        private void RunMonitor()
        {
            int count = 0;

            while (runFlag)
            {
                try
                {
                    ReadAI();
                    count = 0;
                    if (gIO.isOffline == false)
                        Thread.Sleep(10);

                    System.Windows.Forms.Application.DoEvents();
                }
                catch (Exception)
                {
                    runFlag = false;
                }
            }
        }
        #endregion

        #region Property
        /// <summary>
        /// Converted by Utility.ToFirmware; shown as four hex digits in the title and the protocol
        /// log file name.
        /// </summary>
        private int Firmware
        {
            get { return Utility.ToFirmware(gIO.module.Firmware); }
        }

        private string ID
        {
            get { return gIO.module.ID; }
        }

        private Int16 AICh
        {
            get { return gIO.module.aiCh; }
        }

        private Int16 DOCh
        {
            get { return gIO.module.doCh; }
        }
        #endregion

        /// <summary>
        /// One pass reads ambient light first, then humidity, then temperature and dew point in the
        /// unit chosen by rdoC. All reads use group 0 and share one CmdDebug, value and status.
        /// With useProtocol above 0 the raw value is divided by 100, so 2534 shows as 25.34;
        /// otherwise it is shown unchanged. A nonzero return writes "Error" into that box only, and
        /// the remaining reads still run.
        /// </summary>
        private void ReadAI()
        {
            Int16 iret = -1;
            Int16 grp = 0;
            float value = 0;
            Int16 status = 0;

            CmdDebug cmdDebug = new CmdDebug("ReadAI");

            ReadLight(ref cmdDebug);

            iret = AIProtocol.ReadAI(this.gIO, ref cmdDebug, ChHumid, grp, 14, ref value, ref status);
            if (iret == 0)
            {
                if (gIO.useProtocol > 0)
                    txtAIHumid.Text = Utility.Float2Str(value / 100, 3, 2);
                else
                    txtAIHumid.Text = Utility.Float2Str(value, 3, 2);
            }
            else
            {
                txtAIHumid.Text = "Error";
            }
            // Celsius reads channels 1 and 3, Fahrenheit channels 2 and 4; a change in rdoC takes
            // effect on the next pass.
            if (rdoC.Checked)
            {
                
                iret = AIProtocol.ReadAI(this.gIO, ref cmdDebug, ChTempC, grp, 14, ref value, ref status);
                if (iret == 0)
                {
                    if (gIO.useProtocol > 0)
                        txtAITemp.Text = Utility.Float2Str(value / 100, 3, 2);
                    else
                        txtAITemp.Text = Utility.Float2Str(value, 3, 2);
                }
                else
                {
                    txtAITemp.Text = "Error";
                }



                iret = AIProtocol.ReadAI(this.gIO, ref cmdDebug, ChDewC, grp, 14, ref value, ref status);
                if (iret == 0)
                {
                    if (gIO.useProtocol > 0)
                        txtAIDew.Text = Utility.Float2Str(value / 100, 3, 2);
                    else
                        txtAIDew.Text = Utility.Float2Str(value, 3, 2);

                }
                else
                {
                    txtAIDew.Text = "Error";
                }

            }

            else
            {
                iret = AIProtocol.ReadAI(this.gIO, ref cmdDebug, ChTempF, grp, 14, ref value, ref status);
                if (iret == 0)
                {
                    if (gIO.useProtocol > 0)
                        txtAITemp.Text = Utility.Float2Str(value / 100, 3, 2);
                    else
                        txtAITemp.Text = Utility.Float2Str(value, 3, 2);
                }
                else
                {
                    txtAITemp.Text = "Error";
                }


                iret = AIProtocol.ReadAI(this.gIO, ref cmdDebug, ChDewF, grp, 14, ref value, ref status);
                if (iret == 0)
                {
                    if (gIO.useProtocol > 0)
                        txtAIDew.Text = Utility.Float2Str(value / 100, 3, 2);
                    else
                        txtAIDew.Text = Utility.Float2Str(value, 3, 2);

                }
                else
                {
                    txtAIDew.Text = "Error";
                }
            }

        }

        /// <summary>
        /// Virtual so a derived form can read light differently; the base reads channel ChLuxL (5)
        /// as an integer and shows it as whole lux.
        /// </summary>
        protected virtual void ReadLight(ref CmdDebug cmdDebug)
        {
            int lux = 0;
            Int16 iret = AIProtocol.ReadAmbientLight(this.gIO, ref cmdDebug, ChLuxL, ref lux);

            if (iret == 0)
            {
                txtAIAmbient.Text = lux.ToString();
            }
            else
            {
                txtAIAmbient.Text = "Error";
            }
        }

        /// <summary>
        /// The source text becomes the box body and msg its caption.
        /// </summary>
        private void OnExceptionMessage(string exceptionSource, string msg)
        {
            if (activated)
            {
                MessageBox.Show(exceptionSource, msg);
            }
        }


        /// <summary>
        /// Grades 0 and 4 only update the status bar, and only grade 0 is also listed when "Log All
        /// Commands" is checked. Grade 1 shows a box and always lists; grade 2 stops monitoring and
        /// closes the form; grade 3 lists then shows the config error text; grade 5 shows the init
        /// text; other grades do nothing. DoEvents runs so the status bar repaints while RunMonitor
        /// holds the UI thread.
        /// </summary>
        private void OnConfigEvent(int grade, string title, string message)
        {
            if (activated)
            {
                switch (grade)
                {
                    case 0://info
                    case 4://start
                        if(ckLogOption.Checked)
                        {
                            if(grade==0)
                                lstEvent.Items.Add(title + "==>" + message);

                        }
                        statusBar.Text = (title + "==>" + message);
                        break;
                    case 1://Info show on message box
                        MessageBox.Show(message, title);
                        lstEvent.Items.Add(title + "==>" + message);
                        break;
                    case 2://info CommunicationConfigurationError 
                        if (ckLogOption.Checked)
                            lstEvent.Items.Add(title + "==>" + message);
                        MessageBox.Show(Var.communicationConfigInfo, message);
                        // Cleared before Close so RunMonitor's loop exits instead of calling
                        // ReadAI on a closing form.
                        runFlag = false;
                        this.Close();
                        break;
                    case 3://Error
                        lstEvent.Items.Add(title + "==>" + message);
                        MessageBox.Show(Var.communicationConfigError, message);
                        break;
                    case 5://Possible Init Config Failed
                        MessageBox.Show(Var.possibleInitConfigInfo, title);
                        lstEvent.Items.Add(title + "==>" + message);
                        break;
                    default:
                        break;
                }
                System.Windows.Forms.Application.DoEvents();

            }
        }

        #endregion

        #region event  

        /// <summary>
        /// The first tick disables the timer and enters RunMonitor, which blocks until runFlag is
        /// cleared, so timerStarted becomes true only after the loop ends.
        /// </summary>
        private void timer1_Tick(object sender, EventArgs e)
        {
            if (timerStarted == false)
            {
                runFlag = true;
                this.timer1.Enabled = false;
                RunMonitor();
                timerStarted = true;
            }
        }

        /// <summary>
        /// The local useTT, always 0, shadows the field of the same name. A nonzero result stops
        /// monitoring and closes the form; zero reloads the data format through LoadConfig.
        /// </summary>
        private void btnSetting_Click(object sender, EventArgs e)
        {
            try
            {
                byte useTT = 0;
                Int16 iret = 0;
                iret = ioConfig.UpdateModuleConfig(useTT);
                if (iret != 0)
                {
                    runFlag = false;
                    this.Close();
                }
                else
                    LoadConfig(this.gIO);
            }
            catch (Exception ex)
            {
                EventCenter.Raise(ex.Message, "Show type code error");
            }
        }

        /// <summary>
        /// Writes each listed event line separately through Document.TLog under the module ID; an
        /// exception stops the loop and is raised to EventCenter.
        /// </summary>
        private void btnSaveEvent_Click(object sender, EventArgs e)
        {
            try
            {
                for (int i = 0; i < lstEvent.Items.Count; i++)
                {
                    Document.TLog(ID, lstEvent.Items[i].ToString());
                }
            }
            catch (Exception ex)
            {
                EventCenter.Raise(ex.Message, "Exception at SaveEventMessage");
            }
        }

        private void btnClear_Click(object sender, EventArgs e)
        {
            lstEvent.Items.Clear();
        }

        private void btnExit_Click(object sender, EventArgs e)
        {
            runFlag = false;
            this.Close();
        }

        /// <summary>
        /// Reads all three offsets from the device so the offset boxes start with device values
        /// rather than empty text, which the +/- handlers could not parse. Then it sets the title,
        /// places btnSetting 30 pixels in from the Configuration tab's lower-right corner and fills
        /// the About list.
        /// </summary>
        private void frmDL110_Load(object sender, EventArgs e)
        {
            rdoC.Checked = true;
            
            LoadConfig(this.gIO);
            GetTemperatureOffset();
            GetHumidityOffset();
            GetLuxOffset();

            // Remote: ID, firmware and an offline tag; offline and local: ID and the tag only;
            // online: ID and firmware, for example firmware 0x1A2 prints as "[01A2]".
            if (gIO.isRemote)
                this.Text = this.ID + " Firmware[" + String.Format("{0:X4}", this.Firmware) + "] [Offline Configuration]";
            else
                if (gIO.isOffline && !gIO.isRemote)
                    this.Text = this.ID + " [Offline Configuration]";
                else
                    this.Text = this.ID + " Firmware[" + String.Format("{0:X4}", this.Firmware) + "]";

            
            this.rdo1.Checked = true;
            this.rdoC.Checked = true;
            this.btnSetting.Location = new Point(this.tbConfiguration.Width - this.btnSetting.Width - 30, this.tbConfiguration.Bottom - this.btnSetting.Height - 30);
            this.lstAbout.Items.Add(this.assemName + ".dll Version :" + this.assemVer);
            this.lstAbout.Items.Add(this.ioConfig.assemName + ".dll Version :" + this.ioConfig.assemVer);
            this.lstAbout.Items.Add("Protocol Version :" + this.ioConfig.protoVer);
        }


        /// <summary>
        /// Activated fires on each focus gain; the flag limits startup to the first one, and
        /// enabling the timer here starts monitoring only after the form is shown.
        /// </summary>
        private void frmDL110_Activated(object sender, EventArgs e)
        {
            if (frmActivated == false)
            {
                frmActivated = true;
                activated = true;
                this.timer1.Enabled = true;
                EventCenter.FormActivated(this.ID, this.Handle);
            }
        }

        /// <summary>
        /// Clearing runFlag and activated ends the monitor loop and silences the event handlers.
        /// With LogProtocol on, service commands are saved as "&lt;ID&gt;_&lt;firmware
        /// hex&gt;.csv", for example firmware 0x1A2 gives "_01A2.csv". Removing with new delegate
        /// instances works because delegates compare equal by target and method.
        /// </summary>
        private void frmDL110_Closing(object sender, CancelEventArgs e)
        {
            runFlag = false;
            activated = false;
            frmActivated = false;
            timerStarted = false;
            this.timer1.Enabled = false;

            if (Utility.LogProtocol == true)
            {
                gIO.SaveServiceCmd(Document.logPath, this.ID + "_" + Firmware.ToString("X4") + ".csv", this.ID);
                ModTable.UpdateModbusRegisterSupportModuleList();
            }

            EventCenter.doConfigEvent -= new EventCenter.ConfigEventHandler(OnConfigEvent);
            EventCenter.ExceptionEvent -= new EventCenter.ExceptionHandler(OnExceptionMessage);
        }
        #endregion

        #endregion


        /// <summary>
        /// picT and picDT sit at the same spots as picTF and picDTF; rdoC and rdoF share panel1, so
        /// they exclude each other and one unit icon pair is visible at a time.
        /// </summary>
        private void rdoC_CheckedChanged(object sender, EventArgs e)
        {
           if (rdoC.Checked) 
		   {
		        picDT.Visible = true;
                picT.Visible = true;

           }
           else 
		   {
		        picDT.Visible = false;
                picT.Visible = false;

           }
        }

        private void rdoF_CheckedChanged(object sender, EventArgs e)
        {
            if (rdoF.Checked)
            {
                picDTF.Visible = true;
                picTF.Visible = true;
            }
            else
            {
                picDTF.Visible = false;
                picTF.Visible = false;
            }
        }

        /// <summary>
        /// If the box text does not parse, nothing is sent. The step is 1 with rdo1 and 0.1
        /// otherwise, so 1.50 becomes 1.6. On success the offset is read back so the box shows the
        /// device value, not the computed one.
        /// </summary>
        private void btnHumidityUp_Click(object sender, EventArgs e)
        {
            double offset = 0;
            if (!Utility.TryStr2Double(this.txtHumidityOffset.Text, out offset))
                return;
            if(rdo1.Checked){
                offset = offset + 1;
            }
            else{
                offset = offset + .1;
            }
            Int16 iret=0;

            CmdDebug cmdDebug = new CmdDebug("SetHumidityOffset");
            
            iret = AIProtocol.SetDL30xHumidityOffset(this.gIO, ref cmdDebug, offset);
            if (iret == 0)
            {
                GetHumidityOffset();
            }

        }

        /// <summary>
        /// On a failed read the box keeps its previous text.
        /// </summary>
        private void GetHumidityOffset()
        {
            Int16 iret = 0;
            Double offset = 0;
            CmdDebug cmdDebug = new CmdDebug("");

            iret = AIProtocol.GetDL30xHumidityOffset(gIO, ref cmdDebug, ref offset);
            if (iret == 0)
            {
                this.txtHumidityOffset.Text = Utility.Double2Str(offset, 3, 2);
            }
        }

        /// <summary>
        /// Same flow as the increase handler with the step subtracted, for example 1.00 with step 1
        /// sends 0.
        /// </summary>
        private void btnHumidityDown_Click(object sender, EventArgs e)
        {
            double offset = 0;
            if (!Utility.TryStr2Double(this.txtHumidityOffset.Text, out offset))
                return;
            if (rdo1.Checked) {
                offset = offset - 1;
            }
            else{
                offset = offset - .1;
            }
            Int16 iret=0;

            CmdDebug cmdDebug = new CmdDebug("SetHumidityOffset");
            
            iret = AIProtocol.SetDL30xHumidityOffset(this.gIO, ref cmdDebug, offset);
            if (iret == 0)
            {
                GetHumidityOffset();
            }
        }

        /// <summary>
        /// Temperature counterpart of the humidity step: same rdo1 step size, success triggers a
        /// read-back into txtTemperatureOffset.
        /// </summary>
        private void btnTemperatureUp_Click(object sender, EventArgs e)
        {
            double offset = 0;
            if (!Utility.TryStr2Double(this.txtTemperatureOffset.Text, out offset))
                return;
            if (rdo1.Checked){
                offset = offset + 1;
            }
            else{
                offset = offset + .1;
            }

            Int16 iret=0;

            CmdDebug cmdDebug = new CmdDebug("SetHumidityOffset");
            
            iret = AIProtocol.SetDL30xTemperatureOffset(this.gIO, ref cmdDebug, offset);

            if (iret == 0)
            {
                GetTemperatureOffset();
            }
        }

        /// <summary>
        /// On a failed read the box keeps its previous text.
        /// </summary>
        private void GetTemperatureOffset()
        {
            Int16 iret = 0;
            Double offset = 0;

            CmdDebug cmdDebug = new CmdDebug("GetTemperatureOffset");

            iret = AIProtocol.GetDL30xTemperatureOffset(gIO, ref cmdDebug, ref offset);
            if (iret == 0)
            {
                this.txtTemperatureOffset.Text = Utility.Double2Str(offset, 3, 2);
            }
        }

        /// <summary>
        /// Subtracts 1 or 0.1 by rdo1, sends it and on success reads the value back.
        /// </summary>
        private void btnTemperatureDown_Click(object sender, EventArgs e)
        {
            double offset = 0;
            if (!Utility.TryStr2Double(this.txtTemperatureOffset.Text, out offset))
                return;
            if (rdo1.Checked){
                offset = offset - 1;
            }
            else{
                offset = offset - .1;
        }
            Int16 iret=0;

            CmdDebug cmdDebug = new CmdDebug("SetHumidityOffset");
            
            iret = AIProtocol.SetDL30xTemperatureOffset(this.gIO, ref cmdDebug, offset);
            if (iret == 0)
            {
                GetTemperatureOffset();
            }
        }

        /// <summary>
        /// Lux steps are 1 with rdoLux1 and 10 otherwise, so 25 becomes 35; sending goes through
        /// the virtual SetLuxOffset.
        /// </summary>
        private void btnLux_Up_Offset_Click(object sender, EventArgs e)
        {
            double offset = 0;
            if (!Utility.TryStr2Double(this.txtLuxOffset.Text, out offset))
                return;
            if(rdoLux1.Checked){
                offset = offset + 1;
            }
        else{
                offset = offset + 10;
            }
            Int16 iret=0;

            CmdDebug cmdDebug = new CmdDebug("SetLuxOffset");
            
            iret = SetLuxOffset(ref cmdDebug, offset);
            if (iret == 0)
            {
                GetLuxOffset();
            }
        }

        /// <summary>
        /// Subtracts 1 or 10 by rdoLux1; the sent value can go below zero, for example 5 with step
        /// 10 sends -5.
        /// </summary>
        private void btnLux_Down_Offset_Click(object sender, EventArgs e)
        {
            double offset = 0;
            if (!Utility.TryStr2Double(this.txtLuxOffset.Text, out offset))
                return;
            if (rdoLux1.Checked){
                offset = offset - 1;
            }
            else{
                offset = offset - 10;
            }
            Int16 iret=0;

            CmdDebug cmdDebug = new CmdDebug("SetLuxOffset");
            
            iret = SetLuxOffset(ref cmdDebug, offset);
            if (iret == 0)
            {
                GetLuxOffset();
            }
        }

        /// <summary>
        /// Virtual so a derived form can send a different lux offset command; both lux buttons go
        /// through it.
        /// </summary>
        protected virtual Int16 SetLuxOffset(ref CmdDebug cmdDebug, double offset)
        {
            return AIProtocol.SetDL_LuxOffset(this.gIO, ref cmdDebug, offset);
        }

        /// <summary>
        /// Virtual counterpart used by Load and after each successful lux change; a failed read
        /// leaves the box unchanged.
        /// </summary>
        protected virtual void GetLuxOffset()
        {
            Int16 iret = 0;
            Double offset = 0;

            CmdDebug cmdDebug = new CmdDebug("GetLuxOffset");

            iret = AIProtocol.GetDL_LuxOffset(gIO, ref cmdDebug, ref offset);
            if (iret == 0)
            {
                this.txtLuxOffset.Text = Utility.Double2Str(offset, 3, 2);
            }
        }

        /// <summary>
        /// Disposes the designer component container, then the base form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates and lays out the controls and wires their handlers. rdoC, rdo1 and rdoLux1 start
        /// checked; tabs are added as Configuration, AI, Logger, Event Log, About, the order
        /// ConfigID relies on for index 0.
        /// </summary>
        private void InitializeComponent()
        {
          System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmDL110));
          this.rdoC = new System.Windows.Forms.RadioButton();
          this.rdoF = new System.Windows.Forms.RadioButton();
          this.pictureBox1 = new System.Windows.Forms.PictureBox();
          this.pictureBox2 = new System.Windows.Forms.PictureBox();
          this.label5 = new System.Windows.Forms.Label();
          this.picTF = new System.Windows.Forms.PictureBox();
          this.picT = new System.Windows.Forms.PictureBox();
          this.txtAITemp = new System.Windows.Forms.TextBox();
          this.label11 = new System.Windows.Forms.Label();
          this.btnLux_Up_Offset = new System.Windows.Forms.Button();
          this.btnLux_Down_Offset = new System.Windows.Forms.Button();
          this.tabMain = new System.Windows.Forms.TabControl();
          this.tbConfiguration = new System.Windows.Forms.TabPage();
          this.btnSetting = new System.Windows.Forms.Button();
          this.tbAI = new System.Windows.Forms.TabPage();
          this.txtLuxOffset = new System.Windows.Forms.TextBox();
          this.picDTF = new System.Windows.Forms.PictureBox();
          this.btnHumidityUp = new System.Windows.Forms.Button();
          this.txtAIHumid = new System.Windows.Forms.TextBox();
          this.btnHumidityDown = new System.Windows.Forms.Button();
          this.txtHumidityOffset = new System.Windows.Forms.TextBox();
          this.picDT = new System.Windows.Forms.PictureBox();
          this.lbHumidity = new System.Windows.Forms.Label();
          this.txtAIDew = new System.Windows.Forms.TextBox();
          this.lbDew = new System.Windows.Forms.Label();
          this.btnTemperatureUp = new System.Windows.Forms.Button();
          this.btnTemperatureDown = new System.Windows.Forms.Button();
          this.txtTemperatureOffset = new System.Windows.Forms.TextBox();
          this.lbAmbient = new System.Windows.Forms.Label();
          this.txtAIAmbient = new System.Windows.Forms.TextBox();
          this.rdo1th = new System.Windows.Forms.RadioButton();
          this.rdo1 = new System.Windows.Forms.RadioButton();
          this.lbDegree = new System.Windows.Forms.Label();
          this.tbLogger = new System.Windows.Forms.TabPage();
          this.tbEvent = new System.Windows.Forms.TabPage();
          this.ckLogOption = new System.Windows.Forms.CheckBox();
          this.btnSaveEvent = new System.Windows.Forms.Button();
          this.lstEvent = new System.Windows.Forms.ListBox();
          this.btnClear = new System.Windows.Forms.Button();
          this.tbAbout = new System.Windows.Forms.TabPage();
          this.lstAbout = new System.Windows.Forms.ListBox();
          this.statusBar = new System.Windows.Forms.StatusBar();
          this.btnExit = new System.Windows.Forms.Button();
          this.timer1 = new System.Windows.Forms.Timer();
          this.panel1 = new System.Windows.Forms.Panel();
          this.panel2 = new System.Windows.Forms.Panel();
          this.panel3 = new System.Windows.Forms.Panel();
          this.label1 = new System.Windows.Forms.Label();
          this.rdoLux1 = new System.Windows.Forms.RadioButton();
          this.rdoLux10 = new System.Windows.Forms.RadioButton();
          this.tabMain.SuspendLayout();
          this.tbConfiguration.SuspendLayout();
          this.tbAI.SuspendLayout();
          this.tbEvent.SuspendLayout();
          this.tbAbout.SuspendLayout();
          this.panel1.SuspendLayout();
          this.panel2.SuspendLayout();
          this.panel3.SuspendLayout();
          this.SuspendLayout();
          this.rdoC.Checked = true;
          this.rdoC.Location = new System.Drawing.Point(191, 86);
          this.rdoC.Name = "rdoC";
          this.rdoC.Size = new System.Drawing.Size(24, 20);
          this.rdoC.TabIndex = 265;
          this.rdoC.CheckedChanged += new System.EventHandler(this.rdoC_CheckedChanged);
          this.rdoF.Location = new System.Drawing.Point(247, 86);
          this.rdoF.Name = "rdoF";
          this.rdoF.Size = new System.Drawing.Size(24, 20);
          this.rdoF.TabIndex = 264;
          this.rdoF.TabStop = false;
          this.rdoF.CheckedChanged += new System.EventHandler(this.rdoF_CheckedChanged);
          this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
          this.pictureBox1.Location = new System.Drawing.Point(270, 84);
          this.pictureBox1.Name = "pictureBox1";
          this.pictureBox1.Size = new System.Drawing.Size(23, 23);
          this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
          this.pictureBox2.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox2.Image")));
          this.pictureBox2.Location = new System.Drawing.Point(215, 84);
          this.pictureBox2.Name = "pictureBox2";
          this.pictureBox2.Size = new System.Drawing.Size(23, 23);
          this.pictureBox2.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
          this.label5.Location = new System.Drawing.Point(12, 86);
          this.label5.Name = "label5";
          this.label5.Size = new System.Drawing.Size(131, 19);
          this.label5.Text = "Temperature Format";
          this.picTF.Image = ((System.Drawing.Image)(resources.GetObject("picTF.Image")));
          this.picTF.Location = new System.Drawing.Point(291, 120);
          this.picTF.Name = "picTF";
          this.picTF.Size = new System.Drawing.Size(23, 23);
          this.picTF.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
          this.picT.Image = ((System.Drawing.Image)(resources.GetObject("picT.Image")));
          this.picT.Location = new System.Drawing.Point(291, 120);
          this.picT.Name = "picT";
          this.picT.Size = new System.Drawing.Size(23, 23);
          this.picT.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
          this.txtAITemp.Location = new System.Drawing.Point(191, 120);
          this.txtAITemp.Name = "txtAITemp";
          this.txtAITemp.Size = new System.Drawing.Size(99, 23);
          this.txtAITemp.TabIndex = 227;
          this.label11.Location = new System.Drawing.Point(12, 120);
          this.label11.Name = "label11";
          this.label11.Size = new System.Drawing.Size(90, 19);
          this.label11.Text = "Temperature";
          this.btnLux_Up_Offset.Location = new System.Drawing.Point(323, 58);
          this.btnLux_Up_Offset.Name = "btnLux_Up_Offset";
          this.btnLux_Up_Offset.Size = new System.Drawing.Size(21, 23);
          this.btnLux_Up_Offset.TabIndex = 203;
          this.btnLux_Up_Offset.Tag = "0";
          this.btnLux_Up_Offset.Text = "+";
          this.btnLux_Up_Offset.Click += new System.EventHandler(this.btnLux_Up_Offset_Click);
          this.btnLux_Down_Offset.Location = new System.Drawing.Point(344, 58);
          this.btnLux_Down_Offset.Name = "btnLux_Down_Offset";
          this.btnLux_Down_Offset.Size = new System.Drawing.Size(21, 23);
          this.btnLux_Down_Offset.TabIndex = 204;
          this.btnLux_Down_Offset.Tag = "1";
          this.btnLux_Down_Offset.Text = "-";
          this.btnLux_Down_Offset.Click += new System.EventHandler(this.btnLux_Down_Offset_Click);
          this.tabMain.Controls.Add(this.tbConfiguration);
          this.tabMain.Controls.Add(this.tbAI);
          this.tabMain.Controls.Add(this.tbLogger);
          this.tabMain.Controls.Add(this.tbEvent);
          this.tabMain.Controls.Add(this.tbAbout);
          this.tabMain.Location = new System.Drawing.Point(3, 2);
          this.tabMain.Name = "tabMain";
          this.tabMain.SelectedIndex = 0;
          this.tabMain.Size = new System.Drawing.Size(792, 364);
          this.tabMain.TabIndex = 134;
          this.tbConfiguration.Controls.Add(this.btnSetting);
          this.tbConfiguration.Location = new System.Drawing.Point(4, 25);
          this.tbConfiguration.Name = "tbConfiguration";
          this.tbConfiguration.Size = new System.Drawing.Size(784, 335);
          this.tbConfiguration.Text = "Configuration";
          this.btnSetting.Location = new System.Drawing.Point(412, 234);
          this.btnSetting.Name = "btnSetting";
          this.btnSetting.Size = new System.Drawing.Size(224, 28);
          this.btnSetting.TabIndex = 112;
          this.btnSetting.Text = "Set Module Configurations";
          this.btnSetting.Click += new System.EventHandler(this.btnSetting_Click);
          this.tbAI.Controls.Add(this.panel2);
          this.tbAI.Controls.Add(this.panel1);
          this.tbAI.Location = new System.Drawing.Point(4, 25);
          this.tbAI.Name = "tbAI";
          this.tbAI.Size = new System.Drawing.Size(784, 335);
          this.tbAI.Text = "AI";
          this.txtLuxOffset.Location = new System.Drawing.Point(365, 58);
          this.txtLuxOffset.Name = "txtLuxOffset";
          this.txtLuxOffset.Size = new System.Drawing.Size(59, 23);
          this.txtLuxOffset.TabIndex = 205;
          this.picDTF.Image = ((System.Drawing.Image)(resources.GetObject("picDTF.Image")));
          this.picDTF.Location = new System.Drawing.Point(291, 151);
          this.picDTF.Name = "picDTF";
          this.picDTF.Size = new System.Drawing.Size(23, 23);
          this.picDTF.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
          this.btnHumidityUp.Location = new System.Drawing.Point(324, 50);
          this.btnHumidityUp.Name = "btnHumidityUp";
          this.btnHumidityUp.Size = new System.Drawing.Size(21, 23);
          this.btnHumidityUp.TabIndex = 10;
          this.btnHumidityUp.Text = "+";
          this.btnHumidityUp.Click += new System.EventHandler(this.btnHumidityUp_Click);
          this.txtAIHumid.Location = new System.Drawing.Point(191, 50);
          this.txtAIHumid.Name = "txtAIHumid";
          this.txtAIHumid.Size = new System.Drawing.Size(99, 23);
          this.txtAIHumid.TabIndex = 7;
          this.btnHumidityDown.Location = new System.Drawing.Point(345, 50);
          this.btnHumidityDown.Name = "btnHumidityDown";
          this.btnHumidityDown.Size = new System.Drawing.Size(21, 23);
          this.btnHumidityDown.TabIndex = 11;
          this.btnHumidityDown.Text = "-";
          this.btnHumidityDown.Click += new System.EventHandler(this.btnHumidityDown_Click);
          this.txtHumidityOffset.Location = new System.Drawing.Point(366, 50);
          this.txtHumidityOffset.Name = "txtHumidityOffset";
          this.txtHumidityOffset.Size = new System.Drawing.Size(59, 23);
          this.txtHumidityOffset.TabIndex = 12;
          this.picDT.Image = ((System.Drawing.Image)(resources.GetObject("picDT.Image")));
          this.picDT.Location = new System.Drawing.Point(291, 151);
          this.picDT.Name = "picDT";
          this.picDT.Size = new System.Drawing.Size(23, 23);
          this.picDT.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
          this.lbHumidity.Location = new System.Drawing.Point(12, 54);
          this.lbHumidity.Name = "lbHumidity";
          this.lbHumidity.Size = new System.Drawing.Size(90, 19);
          this.lbHumidity.Text = "Humidity (%)";
          this.txtAIDew.Location = new System.Drawing.Point(191, 151);
          this.txtAIDew.Name = "txtAIDew";
          this.txtAIDew.Size = new System.Drawing.Size(99, 23);
          this.txtAIDew.TabIndex = 8;
          this.lbDew.Location = new System.Drawing.Point(12, 155);
          this.lbDew.Name = "lbDew";
          this.lbDew.Size = new System.Drawing.Size(149, 19);
          this.lbDew.Text = "Dew Point Temperature";
          this.btnTemperatureUp.Location = new System.Drawing.Point(324, 120);
          this.btnTemperatureUp.Name = "btnTemperatureUp";
          this.btnTemperatureUp.Size = new System.Drawing.Size(21, 23);
          this.btnTemperatureUp.TabIndex = 13;
          this.btnTemperatureUp.Text = "+";
          this.btnTemperatureUp.Click += new System.EventHandler(this.btnTemperatureUp_Click);
          this.btnTemperatureDown.Location = new System.Drawing.Point(345, 120);
          this.btnTemperatureDown.Name = "btnTemperatureDown";
          this.btnTemperatureDown.Size = new System.Drawing.Size(21, 23);
          this.btnTemperatureDown.TabIndex = 14;
          this.btnTemperatureDown.Text = "-";
          this.btnTemperatureDown.Click += new System.EventHandler(this.btnTemperatureDown_Click);
          this.txtTemperatureOffset.Location = new System.Drawing.Point(366, 120);
          this.txtTemperatureOffset.Name = "txtTemperatureOffset";
          this.txtTemperatureOffset.Size = new System.Drawing.Size(59, 23);
          this.txtTemperatureOffset.TabIndex = 15;
          this.lbAmbient.Location = new System.Drawing.Point(9, 59);
          this.lbAmbient.Name = "lbAmbient";
          this.lbAmbient.Size = new System.Drawing.Size(149, 19);
          this.lbAmbient.Text = "Ambient Light (lux)";
          this.txtAIAmbient.Location = new System.Drawing.Point(190, 59);
          this.txtAIAmbient.Name = "txtAIAmbient";
          this.txtAIAmbient.Size = new System.Drawing.Size(99, 23);
          this.txtAIAmbient.TabIndex = 82;
          this.rdo1th.Location = new System.Drawing.Point(50, 0);
          this.rdo1th.Name = "rdo1th";
          this.rdo1th.Size = new System.Drawing.Size(48, 19);
          this.rdo1th.TabIndex = 6;
          this.rdo1th.TabStop = false;
          this.rdo1th.Text = "0.1";
          this.rdo1.Checked = true;
          this.rdo1.Location = new System.Drawing.Point(0, 0);
          this.rdo1.Name = "rdo1";
          this.rdo1.Size = new System.Drawing.Size(44, 19);
          this.rdo1.TabIndex = 5;
          this.rdo1.Text = "1";
          this.lbDegree.Location = new System.Drawing.Point(321, 7);
          this.lbDegree.Name = "lbDegree";
          this.lbDegree.Size = new System.Drawing.Size(108, 19);
          this.lbDegree.Text = "Degree of offset";
          this.tbLogger.Location = new System.Drawing.Point(4, 25);
          this.tbLogger.Name = "tbLogger";
          this.tbLogger.Size = new System.Drawing.Size(784, 335);
          this.tbLogger.Text = "Logger Configuration";
          this.tbEvent.Controls.Add(this.ckLogOption);
          this.tbEvent.Controls.Add(this.btnSaveEvent);
          this.tbEvent.Controls.Add(this.lstEvent);
          this.tbEvent.Controls.Add(this.btnClear);
          this.tbEvent.Location = new System.Drawing.Point(4, 25);
          this.tbEvent.Name = "tbEvent";
          this.tbEvent.Size = new System.Drawing.Size(784, 335);
          this.tbEvent.Text = "Event Log";
          this.ckLogOption.Location = new System.Drawing.Point(315, 318);
          this.ckLogOption.Name = "ckLogOption";
          this.ckLogOption.Size = new System.Drawing.Size(147, 15);
          this.ckLogOption.TabIndex = 114;
          this.ckLogOption.Text = "Log All Commands";
          this.btnSaveEvent.Location = new System.Drawing.Point(3, 316);
          this.btnSaveEvent.Name = "btnSaveEvent";
          this.btnSaveEvent.Size = new System.Drawing.Size(177, 23);
          this.btnSaveEvent.TabIndex = 113;
          this.btnSaveEvent.Text = "Save to path\\log_report\\";
          this.btnSaveEvent.Click += new System.EventHandler(this.btnSaveEvent_Click);
          this.lstEvent.Location = new System.Drawing.Point(3, 3);
          this.lstEvent.Name = "lstEvent";
          this.lstEvent.Size = new System.Drawing.Size(766, 290);
          this.lstEvent.TabIndex = 109;
          this.btnClear.Location = new System.Drawing.Point(186, 315);
          this.btnClear.Name = "btnClear";
          this.btnClear.Size = new System.Drawing.Size(102, 23);
          this.btnClear.TabIndex = 107;
          this.btnClear.Text = "Clear";
          this.btnClear.Click += new System.EventHandler(this.btnClear_Click);
          this.tbAbout.Controls.Add(this.lstAbout);
          this.tbAbout.Location = new System.Drawing.Point(4, 25);
          this.tbAbout.Name = "tbAbout";
          this.tbAbout.Size = new System.Drawing.Size(784, 335);
          this.tbAbout.Text = "About";
          this.lstAbout.Location = new System.Drawing.Point(11, 8);
          this.lstAbout.Name = "lstAbout";
          this.lstAbout.Size = new System.Drawing.Size(755, 322);
          this.lstAbout.TabIndex = 0;
          this.statusBar.Location = new System.Drawing.Point(0, 442);
          this.statusBar.Name = "statusBar";
          this.statusBar.Size = new System.Drawing.Size(800, 24);
          this.btnExit.Location = new System.Drawing.Point(7, 392);
          this.btnExit.Name = "btnExit";
          this.btnExit.Size = new System.Drawing.Size(126, 28);
          this.btnExit.TabIndex = 136;
          this.btnExit.Text = "Exit";
          this.btnExit.Click += new System.EventHandler(this.btnExit_Click);
          this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
          this.panel1.Controls.Add(this.lbDegree);
          this.panel1.Controls.Add(this.btnHumidityUp);
          this.panel1.Controls.Add(this.txtAIDew);
          this.panel1.Controls.Add(this.panel3);
          this.panel1.Controls.Add(this.rdoC);
          this.panel1.Controls.Add(this.txtTemperatureOffset);
          this.panel1.Controls.Add(this.rdoF);
          this.panel1.Controls.Add(this.btnTemperatureDown);
          this.panel1.Controls.Add(this.pictureBox1);
          this.panel1.Controls.Add(this.btnTemperatureUp);
          this.panel1.Controls.Add(this.pictureBox2);
          this.panel1.Controls.Add(this.lbDew);
          this.panel1.Controls.Add(this.txtAIHumid);
          this.panel1.Controls.Add(this.label5);
          this.panel1.Controls.Add(this.lbHumidity);
          this.panel1.Controls.Add(this.picDT);
          this.panel1.Controls.Add(this.btnHumidityDown);
          this.panel1.Controls.Add(this.picTF);
          this.panel1.Controls.Add(this.txtHumidityOffset);
          this.panel1.Controls.Add(this.picDTF);
          this.panel1.Controls.Add(this.picT);
          this.panel1.Controls.Add(this.label11);
          this.panel1.Controls.Add(this.txtAITemp);
          this.panel1.Location = new System.Drawing.Point(5, 107);
          this.panel1.Name = "panel1";
          this.panel1.Size = new System.Drawing.Size(446, 188);
          this.panel3.Controls.Add(this.rdo1);
          this.panel3.Controls.Add(this.rdo1th);
          this.panel3.Location = new System.Drawing.Point(323, 25);
          this.panel3.Name = "panel3";
          this.panel3.Size = new System.Drawing.Size(98, 19);
          this.panel2.Controls.Add(this.label1);
          this.panel2.Controls.Add(this.rdoLux1);
          this.panel2.Controls.Add(this.rdoLux10);
          this.panel2.Controls.Add(this.btnLux_Up_Offset);
          this.panel2.Controls.Add(this.btnLux_Down_Offset);
          this.panel2.Controls.Add(this.txtLuxOffset);
          this.panel2.Controls.Add(this.txtAIAmbient);
          this.panel2.Controls.Add(this.lbAmbient);
          this.panel2.Location = new System.Drawing.Point(5, 3);
          this.panel2.Name = "panel2";
          this.panel2.Size = new System.Drawing.Size(446, 98);
          this.label1.Location = new System.Drawing.Point(321, 13);
          this.label1.Name = "label1";
          this.label1.Size = new System.Drawing.Size(108, 19);
          this.label1.Text = "Degree of offset";
          this.rdoLux1.Checked = true;
          this.rdoLux1.Location = new System.Drawing.Point(323, 31);
          this.rdoLux1.Name = "rdoLux1";
          this.rdoLux1.Size = new System.Drawing.Size(44, 19);
          this.rdoLux1.TabIndex = 279;
          this.rdoLux1.Text = "1";
          this.rdoLux10.Location = new System.Drawing.Point(373, 31);
          this.rdoLux10.Name = "rdoLux10";
          this.rdoLux10.Size = new System.Drawing.Size(48, 19);
          this.rdoLux10.TabIndex = 280;
          this.rdoLux10.TabStop = false;
          this.rdoLux10.Text = "10";
          this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
          this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
          this.ClientSize = new System.Drawing.Size(800, 466);
          this.Controls.Add(this.tabMain);
          this.Controls.Add(this.statusBar);
          this.Controls.Add(this.btnExit);
          this.Name = "frmDL110";
          this.Load += new System.EventHandler(this.frmDL110_Load);
          this.Activated += new System.EventHandler(this.frmDL110_Activated);
          this.Closing += new System.ComponentModel.CancelEventHandler(this.frmDL110_Closing);
          this.tabMain.ResumeLayout(false);
          this.tbConfiguration.ResumeLayout(false);
          this.tbAI.ResumeLayout(false);
          this.tbEvent.ResumeLayout(false);
          this.tbAbout.ResumeLayout(false);
          this.panel1.ResumeLayout(false);
          this.panel2.ResumeLayout(false);
          this.panel3.ResumeLayout(false);
          this.ResumeLayout(false);
        }





    }
}
