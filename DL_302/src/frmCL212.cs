/*
 * Implements a Windows Forms dialog that configures and monitors air-quality sensor modules whose
 * ID contains CL211, CL212 or CL213. It talks to the device through the shared CIO object and
 * static AIProtocol calls. The constructor builds the controls, maps each measured quantity
 * (PM2.5, CO, CO2, humidity, and temperature and dew point in two scales) to a module channel
 * chosen from the ID, and embeds the configuration, watchdog and logger user controls. On load the
 * form reads alarm settings, buzzer time and sensor offsets from the module. On first activation a
 * timer starts RunMonitor, which polls values, alarm flags and DO state on the UI thread until
 * runFlag is cleared. Button handlers write settings and then read them back, and the shared
 * activated flag keeps checkbox changes made by polling from being sent back to the module.
 */
using System;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using System.ComponentModel;

namespace LANNOTRA
{
    public partial class frmCL212 : System.Windows.Forms.Form
    {
        private System.Windows.Forms.TabPage tbDO;
        /// <summary>
        /// Page order set in InitializeComponent matters: ConfigID puts the configuration control
        /// into page 0 and finds the watchdog and event pages by name.
        /// </summary>
        private System.Windows.Forms.TabControl tabMain;
        private System.Windows.Forms.TabPage tbConfiguration;
        private System.Windows.Forms.Button btnSetting;
        private System.Windows.Forms.TabPage tbWDT;
        private System.Windows.Forms.TabPage tbEvent;
        /// <summary>
        /// When checked, OnConfigEvent also lists grade 0 and grade 2 messages; grades 1, 3 and 5
        /// are listed regardless, and grade 4 never is.
        /// </summary>
        private System.Windows.Forms.CheckBox ckLogOption;
        private System.Windows.Forms.Button btnSaveEvent;
        private System.Windows.Forms.ListBox lstEvent;
        private System.Windows.Forms.Button btnClear;
        private System.Windows.Forms.TabPage tbAbout;
        private System.Windows.Forms.ListBox lstAbout;
        private System.Windows.Forms.Button btnExit;
        private System.Windows.Forms.StatusBar statusBar;
        /// <summary>
        /// These three radio buttons decide what ckDO shows: the live alarm/DO state, or the stored
        /// power-on or safe bit, as chosen in UpdateAlarmDO each monitor pass.
        /// </summary>
        private System.Windows.Forms.RadioButton rdo_SA;
        private System.Windows.Forms.RadioButton rdo_PO;
        private System.Windows.Forms.RadioButton rdo_DO;
        private System.Windows.Forms.Button btnSafeValue;
        private System.Windows.Forms.Button btnPowerOn;
        private System.Windows.Forms.TabPage tbSystem;
        private System.Windows.Forms.Button btnEdit;
        /// <summary>
        /// GetAlarmConfig disables this panel whenever any channel alarm mode reads back as
        /// nonzero, which also blocks manual DO writes in ckDO_CheckStateChanged.
        /// </summary>
        private System.Windows.Forms.Panel panelDO;
        /// <summary>
        /// Single checkbox for DO channel 0; polling writes it, and user changes drive output
        /// writes in ckDO_CheckStateChanged.
        /// </summary>
        private System.Windows.Forms.CheckBox ckDO;
        private System.Windows.Forms.Label lbDO;
        private System.Windows.Forms.TabPage tbAlarm;
        private System.Windows.Forms.TabPage tbAI;
        private System.Windows.Forms.Button btnHClearCO2;
        private System.Windows.Forms.Label lbHAlarmDew;
        private System.Windows.Forms.Button btnHClearDew;
        private System.Windows.Forms.Label lbHAlarmHumid;
        private System.Windows.Forms.Button btnHClearHumid;
        private System.Windows.Forms.Label lbHAlarmTemp;
        private System.Windows.Forms.Button btnHClearTemp;
        private System.Windows.Forms.Label lbHAlarmCO2;
        private System.Windows.Forms.Button btnHClearPM;
        private System.Windows.Forms.Label lbHAlarmPM;
        private System.Windows.Forms.Label lbHAlm;
        private System.Windows.Forms.Label lbCO2;
        private System.Windows.Forms.TextBox txtAICO2;
        private System.Windows.Forms.PictureBox picDTF;
        private System.Windows.Forms.Button btnHumidityUp;
        private System.Windows.Forms.TextBox txtAIHumid;
        private System.Windows.Forms.Button btnHumidityDown;
        private System.Windows.Forms.PictureBox picPM;
        private System.Windows.Forms.TextBox txtHumidityOffset;
        private System.Windows.Forms.PictureBox picDT;
        private System.Windows.Forms.Label lbHumidity;
        private System.Windows.Forms.TextBox txtAIDew;
        private System.Windows.Forms.Label lbDew;
        private System.Windows.Forms.Label lbPM25;
        private System.Windows.Forms.TextBox txtAIPM;
        /// <summary>
        /// Step size for every offset +/- button: with rdo1 checked the offset moves by 1,
        /// otherwise by 0.1.
        /// </summary>
        private System.Windows.Forms.RadioButton rdo1th;
        private System.Windows.Forms.RadioButton rdo1;
        private System.Windows.Forms.Panel panelStep;
        private System.Windows.Forms.Label lbDegree;
        private System.Windows.Forms.Label lbCO2ppm;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.Label lbPM25Alarm;
        private System.Windows.Forms.TextBox txtLLimitHumid;
        private System.Windows.Forms.ComboBox cboModeDew;
        private System.Windows.Forms.TextBox txtHLimitDew;
        private System.Windows.Forms.TextBox txtLLimitDew;
        private System.Windows.Forms.ComboBox cboModeCO2;
        private System.Windows.Forms.TextBox txtHLimitCO2;
        private System.Windows.Forms.TextBox txtLLimitTemp;
        private System.Windows.Forms.ComboBox cboModeHumid;
        private System.Windows.Forms.TextBox txtHLimitHumid;
        private System.Windows.Forms.ComboBox cboModeTemp;
        private System.Windows.Forms.TextBox txtHLimitTemp;
        private System.Windows.Forms.ComboBox cboModePM;
        private System.Windows.Forms.TextBox txtHLimitPM;
        private System.Windows.Forms.Button btnSetAlarm;
        private System.Windows.Forms.Label lbLowLimit;
        private System.Windows.Forms.Label lbAlarmMode;
        private System.Windows.Forms.Label lbHighLimit;
        private System.Windows.Forms.Label lbLAlarmDew;
        private System.Windows.Forms.Button btnLClearDew;
        private System.Windows.Forms.Label lbLAlarmHumid;
        private System.Windows.Forms.Button btnLClearHumid;
        private System.Windows.Forms.Label lbLAlarmTemp;
        private System.Windows.Forms.Button btnLClearTemp;
        private System.Windows.Forms.Label lbLAlm;
        private System.Windows.Forms.PictureBox picTF;
        private System.Windows.Forms.PictureBox picT;
        private System.Windows.Forms.TextBox txtAITemp;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.Button btnPM_Up_Offset;
        private System.Windows.Forms.Button btnPM_Down_Offset;
        private System.Windows.Forms.TextBox txtPMOffset;
        private System.Windows.Forms.Button btnCO2_Up_Offset;
        private System.Windows.Forms.Button btnCO2_Down_Offset;
        private System.Windows.Forms.TextBox txtCO2Offset;
        private System.Windows.Forms.PictureBox pictureBox3;
        /// <summary>
        /// Selects the Celsius channels (ChTempC, ChDewC) for reading, alarm setup, alarm flags and
        /// latch clearing; otherwise the Fahrenheit channels are used.
        /// </summary>
        private System.Windows.Forms.RadioButton rdoC;
        private System.Windows.Forms.RadioButton rdoF;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.PictureBox pictureBox2;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Button btnTemperatureUp;
        private System.Windows.Forms.Button btnTemperatureDown;
        private System.Windows.Forms.TextBox txtTemperatureOffset;
        private System.Windows.Forms.Label label3;
        /// <summary>
        /// Buzzer-on checkboxes per alarm; their position in the buzzer arrays of UpdateAlarmConfig
        /// and GetAlarmConfig decides which buzzer status bit each maps to.
        /// </summary>
        private System.Windows.Forms.CheckBox ckHDew;
        private System.Windows.Forms.CheckBox ckHTem;
        private System.Windows.Forms.CheckBox ckHHum;
        private System.Windows.Forms.CheckBox ckHCO2;
        private System.Windows.Forms.CheckBox ckHPM;
        private System.Windows.Forms.TabPage tbLogger;
        /// <summary>
        /// Starts disabled; btnEdit_Click enables it for editing and disables it again after a
        /// successful Apply.
        /// </summary>
        private System.Windows.Forms.Panel panelSys;
        private System.Windows.Forms.ComboBox cboBuzzer;
        private System.Windows.Forms.Label lbSec;
        private System.Windows.Forms.TextBox txtBuzzer;
        private System.Windows.Forms.Label lbAlmBuzzer;
        private System.Windows.Forms.CheckBox ckBaseLine;
        private System.Windows.Forms.Button btnCO_Up_Offset;
        private System.Windows.Forms.Button btnCO_Down_Offset;
        private System.Windows.Forms.TextBox txtCOOffset;
        private System.Windows.Forms.Button btnHClearCO;
        private System.Windows.Forms.Label lbHAlarmCO;
        private System.Windows.Forms.Label lbCO;
        private System.Windows.Forms.TextBox txtAICO;
        private System.Windows.Forms.CheckBox ckHCO;
        private System.Windows.Forms.Label lbCOppm;
        private System.Windows.Forms.ComboBox cboModeCO;
        private System.Windows.Forms.TextBox txtHLimitCO;
        /// <summary>
        /// Used only to start RunMonitor once after first activation; timer1_Tick disables it right
        /// away.
        /// </summary>
        private System.Windows.Forms.Timer timer1;

        /// <summary>
        /// Configuration user control created in ConfigID and placed on the first tab; its assembly
        /// and protocol version strings feed the About list.
        /// </summary>
        private ConfigCtrl ioConfig;
        /// <summary>
        /// Watchdog user control; RunMonitor calls its UpdateWDT on every pass.
        /// </summary>
        private WDTCtrl wdt;
        /// <summary>
        /// Device I/O object passed to every AIProtocol call; it also supplies the module ID,
        /// channel counts, firmware and protocol and offline flags.
        /// </summary>
        private CIO gIO;
        /// <summary>
        /// Logger control placed on the Logger tab; RunMonitor refreshes its status each pass.
        /// </summary>
        private logCtrl log;
        #region Windows-forms generated code

        /// <summary>
        /// Releases unmanaged and - optionally - managed resources
        /// </summary>
        /// <param name="disposing">
        /// true if both managed and unmanaged resources should be 
        /// disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // components is null unless the designer created container-based components;
            // base.Dispose then disposes the form and its child controls.
            if (disposing && components != null) { components.Dispose(); }

            base.Dispose(disposing);
        }

        /// <remarks>
        /// Required method for Designer support: do not modify
        /// the contents of this method with the code editor.
        /// </remarks>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmCL212));
            this.tbDO = new System.Windows.Forms.TabPage();
            this.panelDO = new System.Windows.Forms.Panel();
            this.ckDO = new System.Windows.Forms.CheckBox();
            this.lbDO = new System.Windows.Forms.Label();
            this.rdo_SA = new System.Windows.Forms.RadioButton();
            this.rdo_PO = new System.Windows.Forms.RadioButton();
            this.rdo_DO = new System.Windows.Forms.RadioButton();
            this.btnSafeValue = new System.Windows.Forms.Button();
            this.btnPowerOn = new System.Windows.Forms.Button();
            this.tabMain = new System.Windows.Forms.TabControl();
            this.tbConfiguration = new System.Windows.Forms.TabPage();
            this.btnSetting = new System.Windows.Forms.Button();
            this.tbAI = new System.Windows.Forms.TabPage();
            this.rdoC = new System.Windows.Forms.RadioButton();
            this.rdoF = new System.Windows.Forms.RadioButton();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.pictureBox2 = new System.Windows.Forms.PictureBox();
            this.label5 = new System.Windows.Forms.Label();
            this.picTF = new System.Windows.Forms.PictureBox();
            this.picT = new System.Windows.Forms.PictureBox();
            this.txtAITemp = new System.Windows.Forms.TextBox();
            this.label11 = new System.Windows.Forms.Label();
            this.btnPM_Up_Offset = new System.Windows.Forms.Button();
            this.btnPM_Down_Offset = new System.Windows.Forms.Button();
            this.txtPMOffset = new System.Windows.Forms.TextBox();
            this.btnCO_Up_Offset = new System.Windows.Forms.Button();
            this.btnCO2_Up_Offset = new System.Windows.Forms.Button();
            this.btnCO_Down_Offset = new System.Windows.Forms.Button();
            this.btnCO2_Down_Offset = new System.Windows.Forms.Button();
            this.txtCOOffset = new System.Windows.Forms.TextBox();
            this.txtCO2Offset = new System.Windows.Forms.TextBox();
            this.lbLAlarmDew = new System.Windows.Forms.Label();
            this.btnLClearDew = new System.Windows.Forms.Button();
            this.lbLAlarmHumid = new System.Windows.Forms.Label();
            this.btnLClearHumid = new System.Windows.Forms.Button();
            this.lbLAlarmTemp = new System.Windows.Forms.Label();
            this.btnLClearTemp = new System.Windows.Forms.Button();
            this.lbLAlm = new System.Windows.Forms.Label();
            this.btnHClearCO = new System.Windows.Forms.Button();
            this.btnHClearCO2 = new System.Windows.Forms.Button();
            this.lbHAlarmDew = new System.Windows.Forms.Label();
            this.btnHClearDew = new System.Windows.Forms.Button();
            this.lbHAlarmHumid = new System.Windows.Forms.Label();
            this.btnHClearHumid = new System.Windows.Forms.Button();
            this.lbHAlarmTemp = new System.Windows.Forms.Label();
            this.lbHAlarmCO = new System.Windows.Forms.Label();
            this.btnHClearTemp = new System.Windows.Forms.Button();
            this.lbHAlarmCO2 = new System.Windows.Forms.Label();
            this.btnHClearPM = new System.Windows.Forms.Button();
            this.lbHAlarmPM = new System.Windows.Forms.Label();
            this.lbCO = new System.Windows.Forms.Label();
            this.lbHAlm = new System.Windows.Forms.Label();
            this.txtAICO = new System.Windows.Forms.TextBox();
            this.lbCO2 = new System.Windows.Forms.Label();
            this.txtAICO2 = new System.Windows.Forms.TextBox();
            this.picDTF = new System.Windows.Forms.PictureBox();
            this.btnHumidityUp = new System.Windows.Forms.Button();
            this.txtAIHumid = new System.Windows.Forms.TextBox();
            this.btnHumidityDown = new System.Windows.Forms.Button();
            this.picPM = new System.Windows.Forms.PictureBox();
            this.txtHumidityOffset = new System.Windows.Forms.TextBox();
            this.picDT = new System.Windows.Forms.PictureBox();
            this.lbHumidity = new System.Windows.Forms.Label();
            this.txtAIDew = new System.Windows.Forms.TextBox();
            this.lbDew = new System.Windows.Forms.Label();
            this.btnTemperatureUp = new System.Windows.Forms.Button();
            this.btnTemperatureDown = new System.Windows.Forms.Button();
            this.txtTemperatureOffset = new System.Windows.Forms.TextBox();
            this.lbPM25 = new System.Windows.Forms.Label();
            this.txtAIPM = new System.Windows.Forms.TextBox();
            this.rdo1th = new System.Windows.Forms.RadioButton();
            this.rdo1 = new System.Windows.Forms.RadioButton();
            this.panelStep = new System.Windows.Forms.Panel();
            this.lbDegree = new System.Windows.Forms.Label();
            this.tbAlarm = new System.Windows.Forms.TabPage();
            this.ckHCO = new System.Windows.Forms.CheckBox();
            this.lbCOppm = new System.Windows.Forms.Label();
            this.cboModeCO = new System.Windows.Forms.ComboBox();
            this.txtHLimitCO = new System.Windows.Forms.TextBox();
            this.ckHDew = new System.Windows.Forms.CheckBox();
            this.ckHTem = new System.Windows.Forms.CheckBox();
            this.ckHHum = new System.Windows.Forms.CheckBox();
            this.ckHCO2 = new System.Windows.Forms.CheckBox();
            this.ckHPM = new System.Windows.Forms.CheckBox();
            this.label3 = new System.Windows.Forms.Label();
            this.pictureBox3 = new System.Windows.Forms.PictureBox();
            this.lbCO2ppm = new System.Windows.Forms.Label();
            this.label13 = new System.Windows.Forms.Label();
            this.label14 = new System.Windows.Forms.Label();
            this.label15 = new System.Windows.Forms.Label();
            this.lbPM25Alarm = new System.Windows.Forms.Label();
            this.txtLLimitHumid = new System.Windows.Forms.TextBox();
            this.cboModeDew = new System.Windows.Forms.ComboBox();
            this.txtHLimitDew = new System.Windows.Forms.TextBox();
            this.txtLLimitDew = new System.Windows.Forms.TextBox();
            this.cboModeCO2 = new System.Windows.Forms.ComboBox();
            this.txtHLimitCO2 = new System.Windows.Forms.TextBox();
            this.txtLLimitTemp = new System.Windows.Forms.TextBox();
            this.cboModeHumid = new System.Windows.Forms.ComboBox();
            this.txtHLimitHumid = new System.Windows.Forms.TextBox();
            this.cboModeTemp = new System.Windows.Forms.ComboBox();
            this.txtHLimitTemp = new System.Windows.Forms.TextBox();
            this.cboModePM = new System.Windows.Forms.ComboBox();
            this.txtHLimitPM = new System.Windows.Forms.TextBox();
            this.btnSetAlarm = new System.Windows.Forms.Button();
            this.lbLowLimit = new System.Windows.Forms.Label();
            this.lbAlarmMode = new System.Windows.Forms.Label();
            this.lbHighLimit = new System.Windows.Forms.Label();
            this.tbWDT = new System.Windows.Forms.TabPage();
            this.tbLogger = new System.Windows.Forms.TabPage();
            this.tbSystem = new System.Windows.Forms.TabPage();
            this.panelSys = new System.Windows.Forms.Panel();
            this.cboBuzzer = new System.Windows.Forms.ComboBox();
            this.lbSec = new System.Windows.Forms.Label();
            this.txtBuzzer = new System.Windows.Forms.TextBox();
            this.lbAlmBuzzer = new System.Windows.Forms.Label();
            this.ckBaseLine = new System.Windows.Forms.CheckBox();
            this.btnEdit = new System.Windows.Forms.Button();
            this.tbEvent = new System.Windows.Forms.TabPage();
            this.ckLogOption = new System.Windows.Forms.CheckBox();
            this.btnSaveEvent = new System.Windows.Forms.Button();
            this.lstEvent = new System.Windows.Forms.ListBox();
            this.btnClear = new System.Windows.Forms.Button();
            this.tbAbout = new System.Windows.Forms.TabPage();
            this.lstAbout = new System.Windows.Forms.ListBox();
            this.btnExit = new System.Windows.Forms.Button();
            this.statusBar = new System.Windows.Forms.StatusBar();
            this.timer1 = new System.Windows.Forms.Timer();
            this.tbDO.SuspendLayout();
            this.panelDO.SuspendLayout();
            this.tabMain.SuspendLayout();
            this.tbConfiguration.SuspendLayout();
            this.tbAI.SuspendLayout();
            this.panelStep.SuspendLayout();
            this.tbAlarm.SuspendLayout();
            this.tbSystem.SuspendLayout();
            this.panelSys.SuspendLayout();
            this.tbEvent.SuspendLayout();
            this.tbAbout.SuspendLayout();
            this.SuspendLayout();
            // 
            // tbDO
            // 
            this.tbDO.Controls.Add(this.panelDO);
            this.tbDO.Location = new System.Drawing.Point(4, 25);
            this.tbDO.Name = "tbDO";
            this.tbDO.Size = new System.Drawing.Size(784, 355);
            this.tbDO.Text = "DO";
            // 
            // panelDO
            // 
            this.panelDO.Controls.Add(this.ckDO);
            this.panelDO.Controls.Add(this.lbDO);
            this.panelDO.Controls.Add(this.rdo_SA);
            this.panelDO.Controls.Add(this.rdo_PO);
            this.panelDO.Controls.Add(this.rdo_DO);
            this.panelDO.Controls.Add(this.btnSafeValue);
            this.panelDO.Controls.Add(this.btnPowerOn);
            this.panelDO.Location = new System.Drawing.Point(18, 12);
            this.panelDO.Name = "panelDO";
            this.panelDO.Size = new System.Drawing.Size(498, 250);
            // 
            // ckDO
            // 
            this.ckDO.Location = new System.Drawing.Point(75, 16);
            this.ckDO.Name = "ckDO";
            this.ckDO.Size = new System.Drawing.Size(26, 22);
            this.ckDO.TabIndex = 83;
            this.ckDO.CheckStateChanged += new System.EventHandler(this.ckDO_CheckStateChanged);
            // 
            // lbDO
            // 
            this.lbDO.Location = new System.Drawing.Point(19, 16);
            this.lbDO.Name = "lbDO";
            this.lbDO.Size = new System.Drawing.Size(37, 22);
            this.lbDO.Text = "DO";
            // 
            // rdo_SA
            // 
            this.rdo_SA.Location = new System.Drawing.Point(322, 191);
            this.rdo_SA.Name = "rdo_SA";
            this.rdo_SA.Size = new System.Drawing.Size(165, 23);
            this.rdo_SA.TabIndex = 79;
            this.rdo_SA.Text = "Read Safe Value";
            // 
            // rdo_PO
            // 
            this.rdo_PO.Location = new System.Drawing.Point(324, 173);
            this.rdo_PO.Name = "rdo_PO";
            this.rdo_PO.Size = new System.Drawing.Size(165, 19);
            this.rdo_PO.TabIndex = 78;
            this.rdo_PO.Text = "Read Power ON Value";
            // 
            // rdo_DO
            // 
            this.rdo_DO.Checked = true;
            this.rdo_DO.Location = new System.Drawing.Point(324, 152);
            this.rdo_DO.Name = "rdo_DO";
            this.rdo_DO.Size = new System.Drawing.Size(84, 20);
            this.rdo_DO.TabIndex = 77;
            this.rdo_DO.Text = "Read DO";
            // 
            // btnSafeValue
            // 
            this.btnSafeValue.Location = new System.Drawing.Point(207, 188);
            this.btnSafeValue.Name = "btnSafeValue";
            this.btnSafeValue.Size = new System.Drawing.Size(102, 26);
            this.btnSafeValue.TabIndex = 76;
            this.btnSafeValue.Text = "Set Safe Value";
            this.btnSafeValue.Click += new System.EventHandler(this.btnSafeValue_Click);
            // 
            // btnPowerOn
            // 
            this.btnPowerOn.Location = new System.Drawing.Point(207, 152);
            this.btnPowerOn.Name = "btnPowerOn";
            this.btnPowerOn.Size = new System.Drawing.Size(103, 26);
            this.btnPowerOn.TabIndex = 75;
            this.btnPowerOn.Text = "Set Power On";
            this.btnPowerOn.Click += new System.EventHandler(this.btnPowerOn_Click);
            // 
            // tabMain
            // 
            this.tabMain.Controls.Add(this.tbConfiguration);
            this.tabMain.Controls.Add(this.tbAI);
            this.tabMain.Controls.Add(this.tbAlarm);
            this.tabMain.Controls.Add(this.tbDO);
            this.tabMain.Controls.Add(this.tbWDT);
            this.tabMain.Controls.Add(this.tbLogger);
            this.tabMain.Controls.Add(this.tbSystem);
            this.tabMain.Controls.Add(this.tbEvent);
            this.tabMain.Controls.Add(this.tbAbout);
            this.tabMain.Location = new System.Drawing.Point(3, 3);
            this.tabMain.Name = "tabMain";
            this.tabMain.SelectedIndex = 0;
            this.tabMain.Size = new System.Drawing.Size(792, 384);
            this.tabMain.TabIndex = 132;
            // 
            // tbConfiguration
            // 
            this.tbConfiguration.Controls.Add(this.btnSetting);
            this.tbConfiguration.Location = new System.Drawing.Point(4, 25);
            this.tbConfiguration.Name = "tbConfiguration";
            this.tbConfiguration.Size = new System.Drawing.Size(784, 355);
            this.tbConfiguration.Text = "Configuration";
            // 
            // btnSetting
            // 
            this.btnSetting.Location = new System.Drawing.Point(412, 234);
            this.btnSetting.Name = "btnSetting";
            this.btnSetting.Size = new System.Drawing.Size(224, 28);
            this.btnSetting.TabIndex = 112;
            this.btnSetting.Text = "Set Module Configurations";
            this.btnSetting.Click += new System.EventHandler(this.btnSetting_Click);
            // 
            // tbAI
            // 
            this.tbAI.Controls.Add(this.rdoC);
            this.tbAI.Controls.Add(this.rdoF);
            this.tbAI.Controls.Add(this.pictureBox1);
            this.tbAI.Controls.Add(this.pictureBox2);
            this.tbAI.Controls.Add(this.label5);
            this.tbAI.Controls.Add(this.picTF);
            this.tbAI.Controls.Add(this.picT);
            this.tbAI.Controls.Add(this.txtAITemp);
            this.tbAI.Controls.Add(this.label11);
            this.tbAI.Controls.Add(this.btnPM_Up_Offset);
            this.tbAI.Controls.Add(this.btnPM_Down_Offset);
            this.tbAI.Controls.Add(this.txtPMOffset);
            this.tbAI.Controls.Add(this.btnCO_Up_Offset);
            this.tbAI.Controls.Add(this.btnCO2_Up_Offset);
            this.tbAI.Controls.Add(this.btnCO_Down_Offset);
            this.tbAI.Controls.Add(this.btnCO2_Down_Offset);
            this.tbAI.Controls.Add(this.txtCOOffset);
            this.tbAI.Controls.Add(this.txtCO2Offset);
            this.tbAI.Controls.Add(this.lbLAlarmDew);
            this.tbAI.Controls.Add(this.btnLClearDew);
            this.tbAI.Controls.Add(this.lbLAlarmHumid);
            this.tbAI.Controls.Add(this.btnLClearHumid);
            this.tbAI.Controls.Add(this.lbLAlarmTemp);
            this.tbAI.Controls.Add(this.btnLClearTemp);
            this.tbAI.Controls.Add(this.lbLAlm);
            this.tbAI.Controls.Add(this.btnHClearCO);
            this.tbAI.Controls.Add(this.btnHClearCO2);
            this.tbAI.Controls.Add(this.lbHAlarmDew);
            this.tbAI.Controls.Add(this.btnHClearDew);
            this.tbAI.Controls.Add(this.lbHAlarmHumid);
            this.tbAI.Controls.Add(this.btnHClearHumid);
            this.tbAI.Controls.Add(this.lbHAlarmTemp);
            this.tbAI.Controls.Add(this.lbHAlarmCO);
            this.tbAI.Controls.Add(this.btnHClearTemp);
            this.tbAI.Controls.Add(this.lbHAlarmCO2);
            this.tbAI.Controls.Add(this.btnHClearPM);
            this.tbAI.Controls.Add(this.lbHAlarmPM);
            this.tbAI.Controls.Add(this.lbCO);
            this.tbAI.Controls.Add(this.lbHAlm);
            this.tbAI.Controls.Add(this.txtAICO);
            this.tbAI.Controls.Add(this.lbCO2);
            this.tbAI.Controls.Add(this.txtAICO2);
            this.tbAI.Controls.Add(this.picDTF);
            this.tbAI.Controls.Add(this.btnHumidityUp);
            this.tbAI.Controls.Add(this.txtAIHumid);
            this.tbAI.Controls.Add(this.btnHumidityDown);
            this.tbAI.Controls.Add(this.picPM);
            this.tbAI.Controls.Add(this.txtHumidityOffset);
            this.tbAI.Controls.Add(this.picDT);
            this.tbAI.Controls.Add(this.lbHumidity);
            this.tbAI.Controls.Add(this.txtAIDew);
            this.tbAI.Controls.Add(this.lbDew);
            this.tbAI.Controls.Add(this.btnTemperatureUp);
            this.tbAI.Controls.Add(this.btnTemperatureDown);
            this.tbAI.Controls.Add(this.txtTemperatureOffset);
            this.tbAI.Controls.Add(this.lbPM25);
            this.tbAI.Controls.Add(this.txtAIPM);
            this.tbAI.Controls.Add(this.panelStep);
            this.tbAI.Controls.Add(this.lbDegree);
            this.tbAI.Location = new System.Drawing.Point(4, 25);
            this.tbAI.Name = "tbAI";
            this.tbAI.Size = new System.Drawing.Size(784, 355);
            this.tbAI.Text = "AI";
            // 
            // rdoC
            // 
            this.rdoC.Location = new System.Drawing.Point(167, 209);
            this.rdoC.Name = "rdoC";
            this.rdoC.Size = new System.Drawing.Size(24, 20);
            this.rdoC.TabIndex = 265;
            this.rdoC.TabStop = false;
            this.rdoC.CheckedChanged += new System.EventHandler(this.rdoC_CheckedChanged);
            // 
            // rdoF
            // 
            this.rdoF.Checked = true;
            this.rdoF.Location = new System.Drawing.Point(223, 209);
            this.rdoF.Name = "rdoF";
            this.rdoF.Size = new System.Drawing.Size(24, 20);
            this.rdoF.TabIndex = 264;
            this.rdoF.CheckedChanged += new System.EventHandler(this.rdoF_CheckedChanged);
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
            this.pictureBox1.Location = new System.Drawing.Point(246, 207);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(23, 23);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            // 
            // pictureBox2
            // 
            this.pictureBox2.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox2.Image")));
            this.pictureBox2.Location = new System.Drawing.Point(191, 207);
            this.pictureBox2.Name = "pictureBox2";
            this.pictureBox2.Size = new System.Drawing.Size(23, 23);
            this.pictureBox2.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            // 
            // label5
            // 
            this.label5.Location = new System.Drawing.Point(5, 209);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(131, 19);
            this.label5.Text = "Temperature Format";
            // 
            // picTF
            // 
            this.picTF.Image = ((System.Drawing.Image)(resources.GetObject("picTF.Image")));
            this.picTF.Location = new System.Drawing.Point(267, 243);
            this.picTF.Name = "picTF";
            this.picTF.Size = new System.Drawing.Size(23, 23);
            this.picTF.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            // 
            // picT
            // 
            this.picT.Image = ((System.Drawing.Image)(resources.GetObject("picT.Image")));
            this.picT.Location = new System.Drawing.Point(267, 243);
            this.picT.Name = "picT";
            this.picT.Size = new System.Drawing.Size(23, 23);
            this.picT.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            // 
            // txtAITemp
            // 
            this.txtAITemp.Location = new System.Drawing.Point(167, 243);
            this.txtAITemp.Name = "txtAITemp";
            this.txtAITemp.Size = new System.Drawing.Size(99, 23);
            this.txtAITemp.TabIndex = 227;
            // 
            // label11
            // 
            this.label11.Location = new System.Drawing.Point(3, 243);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(90, 19);
            this.label11.Text = "Temperature";
            // 
            // btnPM_Up_Offset
            // 
            this.btnPM_Up_Offset.Location = new System.Drawing.Point(300, 50);
            this.btnPM_Up_Offset.Name = "btnPM_Up_Offset";
            this.btnPM_Up_Offset.Size = new System.Drawing.Size(21, 23);
            this.btnPM_Up_Offset.TabIndex = 203;
            this.btnPM_Up_Offset.Tag = "0";
            this.btnPM_Up_Offset.Text = "+";
            this.btnPM_Up_Offset.Click += new System.EventHandler(this.SetPMOffset);
            // 
            // btnPM_Down_Offset
            // 
            this.btnPM_Down_Offset.Location = new System.Drawing.Point(321, 50);
            this.btnPM_Down_Offset.Name = "btnPM_Down_Offset";
            this.btnPM_Down_Offset.Size = new System.Drawing.Size(21, 23);
            this.btnPM_Down_Offset.TabIndex = 204;
            this.btnPM_Down_Offset.Tag = "1";
            this.btnPM_Down_Offset.Text = "-";
            this.btnPM_Down_Offset.Click += new System.EventHandler(this.SetPMOffset);
            // 
            // txtPMOffset
            // 
            this.txtPMOffset.Location = new System.Drawing.Point(342, 50);
            this.txtPMOffset.Name = "txtPMOffset";
            this.txtPMOffset.Size = new System.Drawing.Size(59, 23);
            this.txtPMOffset.TabIndex = 205;
            // 
            // btnCO_Up_Offset
            // 
            this.btnCO_Up_Offset.Location = new System.Drawing.Point(300, 101);
            this.btnCO_Up_Offset.Name = "btnCO_Up_Offset";
            this.btnCO_Up_Offset.Size = new System.Drawing.Size(21, 23);
            this.btnCO_Up_Offset.TabIndex = 206;
            this.btnCO_Up_Offset.Tag = "0";
            this.btnCO_Up_Offset.Text = "+";
            this.btnCO_Up_Offset.Click += new System.EventHandler(this.SetCOOffset);
            // 
            // btnCO2_Up_Offset
            // 
            this.btnCO2_Up_Offset.Location = new System.Drawing.Point(300, 129);
            this.btnCO2_Up_Offset.Name = "btnCO2_Up_Offset";
            this.btnCO2_Up_Offset.Size = new System.Drawing.Size(21, 23);
            this.btnCO2_Up_Offset.TabIndex = 206;
            this.btnCO2_Up_Offset.Tag = "0";
            this.btnCO2_Up_Offset.Text = "+";
            this.btnCO2_Up_Offset.Click += new System.EventHandler(this.SetCO2Offset);
            // 
            // btnCO_Down_Offset
            // 
            this.btnCO_Down_Offset.Location = new System.Drawing.Point(321, 101);
            this.btnCO_Down_Offset.Name = "btnCO_Down_Offset";
            this.btnCO_Down_Offset.Size = new System.Drawing.Size(21, 23);
            this.btnCO_Down_Offset.TabIndex = 207;
            this.btnCO_Down_Offset.Tag = "1";
            this.btnCO_Down_Offset.Text = "-";
            this.btnCO_Down_Offset.Click += new System.EventHandler(this.SetCOOffset);
            // 
            // btnCO2_Down_Offset
            // 
            this.btnCO2_Down_Offset.Location = new System.Drawing.Point(321, 129);
            this.btnCO2_Down_Offset.Name = "btnCO2_Down_Offset";
            this.btnCO2_Down_Offset.Size = new System.Drawing.Size(21, 23);
            this.btnCO2_Down_Offset.TabIndex = 207;
            this.btnCO2_Down_Offset.Tag = "1";
            this.btnCO2_Down_Offset.Text = "-";
            this.btnCO2_Down_Offset.Click += new System.EventHandler(this.SetCO2Offset);
            // 
            // txtCOOffset
            // 
            this.txtCOOffset.Location = new System.Drawing.Point(342, 101);
            this.txtCOOffset.Name = "txtCOOffset";
            this.txtCOOffset.Size = new System.Drawing.Size(59, 23);
            this.txtCOOffset.TabIndex = 208;
            // 
            // txtCO2Offset
            // 
            this.txtCO2Offset.Location = new System.Drawing.Point(342, 129);
            this.txtCO2Offset.Name = "txtCO2Offset";
            this.txtCO2Offset.Size = new System.Drawing.Size(59, 23);
            this.txtCO2Offset.TabIndex = 208;
            // 
            // lbLAlarmDew
            // 
            this.lbLAlarmDew.BackColor = System.Drawing.Color.Red;
            this.lbLAlarmDew.Location = new System.Drawing.Point(428, 274);
            this.lbLAlarmDew.Name = "lbLAlarmDew";
            this.lbLAlarmDew.Size = new System.Drawing.Size(69, 23);
            // 
            // btnLClearDew
            // 
            this.btnLClearDew.Location = new System.Drawing.Point(503, 274);
            this.btnLClearDew.Name = "btnLClearDew";
            this.btnLClearDew.Size = new System.Drawing.Size(88, 23);
            this.btnLClearDew.TabIndex = 183;
            this.btnLClearDew.Tag = "Dew";
            this.btnLClearDew.Text = "Clear Latch";
            this.btnLClearDew.Click += new System.EventHandler(this.Clear_Low_Latch);
            // 
            // lbLAlarmHumid
            // 
            this.lbLAlarmHumid.BackColor = System.Drawing.Color.Red;
            this.lbLAlarmHumid.Location = new System.Drawing.Point(431, 174);
            this.lbLAlarmHumid.Name = "lbLAlarmHumid";
            this.lbLAlarmHumid.Size = new System.Drawing.Size(69, 23);
            // 
            // btnLClearHumid
            // 
            this.btnLClearHumid.Location = new System.Drawing.Point(506, 173);
            this.btnLClearHumid.Name = "btnLClearHumid";
            this.btnLClearHumid.Size = new System.Drawing.Size(88, 23);
            this.btnLClearHumid.TabIndex = 182;
            this.btnLClearHumid.Tag = "Humidity";
            this.btnLClearHumid.Text = "Clear Latch";
            this.btnLClearHumid.Click += new System.EventHandler(this.Clear_Low_Latch);
            // 
            // lbLAlarmTemp
            // 
            this.lbLAlarmTemp.BackColor = System.Drawing.Color.Red;
            this.lbLAlarmTemp.Location = new System.Drawing.Point(428, 243);
            this.lbLAlarmTemp.Name = "lbLAlarmTemp";
            this.lbLAlarmTemp.Size = new System.Drawing.Size(69, 23);
            // 
            // btnLClearTemp
            // 
            this.btnLClearTemp.Location = new System.Drawing.Point(503, 243);
            this.btnLClearTemp.Name = "btnLClearTemp";
            this.btnLClearTemp.Size = new System.Drawing.Size(88, 23);
            this.btnLClearTemp.TabIndex = 181;
            this.btnLClearTemp.Tag = "Temperature";
            this.btnLClearTemp.Text = "Clear Latch";
            this.btnLClearTemp.Click += new System.EventHandler(this.Clear_Low_Latch);
            // 
            // lbLAlm
            // 
            this.lbLAlm.Location = new System.Drawing.Point(428, 8);
            this.lbLAlm.Name = "lbLAlm";
            this.lbLAlm.Size = new System.Drawing.Size(76, 19);
            this.lbLAlm.Text = "Low Alarm ";
            // 
            // btnHClearCO
            // 
            this.btnHClearCO.Location = new System.Drawing.Point(682, 101);
            this.btnHClearCO.Name = "btnHClearCO";
            this.btnHClearCO.Size = new System.Drawing.Size(88, 23);
            this.btnHClearCO.TabIndex = 156;
            this.btnHClearCO.Tag = "CO";
            this.btnHClearCO.Text = "Clear Latch";
            this.btnHClearCO.Click += new System.EventHandler(this.Clear_High_Latch);
            // 
            // btnHClearCO2
            // 
            this.btnHClearCO2.Location = new System.Drawing.Point(682, 129);
            this.btnHClearCO2.Name = "btnHClearCO2";
            this.btnHClearCO2.Size = new System.Drawing.Size(88, 23);
            this.btnHClearCO2.TabIndex = 156;
            this.btnHClearCO2.Tag = "CO2";
            this.btnHClearCO2.Text = "Clear Latch";
            this.btnHClearCO2.Click += new System.EventHandler(this.Clear_High_Latch);
            // 
            // lbHAlarmDew
            // 
            this.lbHAlarmDew.BackColor = System.Drawing.Color.Red;
            this.lbHAlarmDew.Location = new System.Drawing.Point(604, 274);
            this.lbHAlarmDew.Name = "lbHAlarmDew";
            this.lbHAlarmDew.Size = new System.Drawing.Size(69, 23);
            // 
            // btnHClearDew
            // 
            this.btnHClearDew.Location = new System.Drawing.Point(679, 274);
            this.btnHClearDew.Name = "btnHClearDew";
            this.btnHClearDew.Size = new System.Drawing.Size(88, 23);
            this.btnHClearDew.TabIndex = 155;
            this.btnHClearDew.Tag = "Dew";
            this.btnHClearDew.Text = "Clear Latch";
            this.btnHClearDew.Click += new System.EventHandler(this.Clear_High_Latch);
            // 
            // lbHAlarmHumid
            // 
            this.lbHAlarmHumid.BackColor = System.Drawing.Color.Red;
            this.lbHAlarmHumid.Location = new System.Drawing.Point(607, 174);
            this.lbHAlarmHumid.Name = "lbHAlarmHumid";
            this.lbHAlarmHumid.Size = new System.Drawing.Size(69, 23);
            // 
            // btnHClearHumid
            // 
            this.btnHClearHumid.Location = new System.Drawing.Point(682, 173);
            this.btnHClearHumid.Name = "btnHClearHumid";
            this.btnHClearHumid.Size = new System.Drawing.Size(88, 23);
            this.btnHClearHumid.TabIndex = 154;
            this.btnHClearHumid.Tag = "Humidity";
            this.btnHClearHumid.Text = "Clear Latch";
            this.btnHClearHumid.Click += new System.EventHandler(this.Clear_High_Latch);
            // 
            // lbHAlarmTemp
            // 
            this.lbHAlarmTemp.BackColor = System.Drawing.Color.Red;
            this.lbHAlarmTemp.Location = new System.Drawing.Point(604, 243);
            this.lbHAlarmTemp.Name = "lbHAlarmTemp";
            this.lbHAlarmTemp.Size = new System.Drawing.Size(69, 23);
            // 
            // lbHAlarmCO
            // 
            this.lbHAlarmCO.BackColor = System.Drawing.Color.Red;
            this.lbHAlarmCO.Location = new System.Drawing.Point(607, 103);
            this.lbHAlarmCO.Name = "lbHAlarmCO";
            this.lbHAlarmCO.Size = new System.Drawing.Size(69, 23);
            // 
            // btnHClearTemp
            // 
            this.btnHClearTemp.Location = new System.Drawing.Point(679, 243);
            this.btnHClearTemp.Name = "btnHClearTemp";
            this.btnHClearTemp.Size = new System.Drawing.Size(88, 23);
            this.btnHClearTemp.TabIndex = 153;
            this.btnHClearTemp.Tag = "Temperature";
            this.btnHClearTemp.Text = "Clear Latch";
            this.btnHClearTemp.Click += new System.EventHandler(this.Clear_High_Latch);
            // 
            // lbHAlarmCO2
            // 
            this.lbHAlarmCO2.BackColor = System.Drawing.Color.Red;
            this.lbHAlarmCO2.Location = new System.Drawing.Point(607, 131);
            this.lbHAlarmCO2.Name = "lbHAlarmCO2";
            this.lbHAlarmCO2.Size = new System.Drawing.Size(69, 23);
            // 
            // btnHClearPM
            // 
            this.btnHClearPM.Location = new System.Drawing.Point(682, 53);
            this.btnHClearPM.Name = "btnHClearPM";
            this.btnHClearPM.Size = new System.Drawing.Size(88, 23);
            this.btnHClearPM.TabIndex = 152;
            this.btnHClearPM.Tag = "PM";
            this.btnHClearPM.Text = "Clear Latch";
            this.btnHClearPM.Click += new System.EventHandler(this.Clear_High_Latch);
            // 
            // lbHAlarmPM
            // 
            this.lbHAlarmPM.BackColor = System.Drawing.Color.Red;
            this.lbHAlarmPM.Location = new System.Drawing.Point(607, 53);
            this.lbHAlarmPM.Name = "lbHAlarmPM";
            this.lbHAlarmPM.Size = new System.Drawing.Size(69, 23);
            // 
            // lbCO
            // 
            this.lbCO.Location = new System.Drawing.Point(3, 105);
            this.lbCO.Name = "lbCO";
            this.lbCO.Size = new System.Drawing.Size(94, 19);
            this.lbCO.Text = "CO (ppm)";
            // 
            // lbHAlm
            // 
            this.lbHAlm.Location = new System.Drawing.Point(604, 8);
            this.lbHAlm.Name = "lbHAlm";
            this.lbHAlm.Size = new System.Drawing.Size(76, 19);
            this.lbHAlm.Text = "High Alarm ";
            // 
            // txtAICO
            // 
            this.txtAICO.Location = new System.Drawing.Point(167, 101);
            this.txtAICO.Name = "txtAICO";
            this.txtAICO.Size = new System.Drawing.Size(99, 23);
            this.txtAICO.TabIndex = 119;
            // 
            // lbCO2
            // 
            this.lbCO2.Location = new System.Drawing.Point(3, 133);
            this.lbCO2.Name = "lbCO2";
            this.lbCO2.Size = new System.Drawing.Size(94, 19);
            this.lbCO2.Text = "CO2 (ppm)";
            // 
            // txtAICO2
            // 
            this.txtAICO2.Location = new System.Drawing.Point(167, 129);
            this.txtAICO2.Name = "txtAICO2";
            this.txtAICO2.Size = new System.Drawing.Size(99, 23);
            this.txtAICO2.TabIndex = 119;
            // 
            // picDTF
            // 
            this.picDTF.Image = ((System.Drawing.Image)(resources.GetObject("picDTF.Image")));
            this.picDTF.Location = new System.Drawing.Point(267, 274);
            this.picDTF.Name = "picDTF";
            this.picDTF.Size = new System.Drawing.Size(23, 23);
            this.picDTF.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            // 
            // btnHumidityUp
            // 
            this.btnHumidityUp.Location = new System.Drawing.Point(300, 174);
            this.btnHumidityUp.Name = "btnHumidityUp";
            this.btnHumidityUp.Size = new System.Drawing.Size(21, 23);
            this.btnHumidityUp.TabIndex = 10;
            this.btnHumidityUp.Text = "+";
            this.btnHumidityUp.Click += new System.EventHandler(btnHumidityUp_Click);
            // 
            // txtAIHumid
            // 
            this.txtAIHumid.Location = new System.Drawing.Point(167, 174);
            this.txtAIHumid.Name = "txtAIHumid";
            this.txtAIHumid.Size = new System.Drawing.Size(99, 23);
            this.txtAIHumid.TabIndex = 7;
            // 
            // btnHumidityDown
            // 
            this.btnHumidityDown.Location = new System.Drawing.Point(321, 174);
            this.btnHumidityDown.Name = "btnHumidityDown";
            this.btnHumidityDown.Size = new System.Drawing.Size(21, 23);
            this.btnHumidityDown.TabIndex = 11;
            this.btnHumidityDown.Text = "-";
            this.btnHumidityDown.Click += new System.EventHandler(btnHumidityDown_Click);
            // 
            // picPM
            // 
            this.picPM.Image = ((System.Drawing.Image)(resources.GetObject("picPM.Image")));
            this.picPM.Location = new System.Drawing.Point(54, 47);
            this.picPM.Name = "picPM";
            this.picPM.Size = new System.Drawing.Size(33, 23);
            this.picPM.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            // 
            // txtHumidityOffset
            // 
            this.txtHumidityOffset.Location = new System.Drawing.Point(342, 174);
            this.txtHumidityOffset.Name = "txtHumidityOffset";
            this.txtHumidityOffset.Size = new System.Drawing.Size(59, 23);
            this.txtHumidityOffset.TabIndex = 12;
            // 
            // picDT
            // 
            this.picDT.Image = ((System.Drawing.Image)(resources.GetObject("picDT.Image")));
            this.picDT.Location = new System.Drawing.Point(267, 274);
            this.picDT.Name = "picDT";
            this.picDT.Size = new System.Drawing.Size(23, 23);
            this.picDT.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            // 
            // lbHumidity
            // 
            this.lbHumidity.Location = new System.Drawing.Point(5, 178);
            this.lbHumidity.Name = "lbHumidity";
            this.lbHumidity.Size = new System.Drawing.Size(90, 19);
            this.lbHumidity.Text = "Humidity (%)";
            // 
            // txtAIDew
            // 
            this.txtAIDew.Location = new System.Drawing.Point(167, 274);
            this.txtAIDew.Name = "txtAIDew";
            this.txtAIDew.Size = new System.Drawing.Size(99, 23);
            this.txtAIDew.TabIndex = 8;
            // 
            // lbDew
            // 
            this.lbDew.Location = new System.Drawing.Point(7, 278);
            this.lbDew.Name = "lbDew";
            this.lbDew.Size = new System.Drawing.Size(149, 19);
            this.lbDew.Text = "Dew Point Temperature";
            // 
            // btnTemperatureUp
            // 
            this.btnTemperatureUp.Location = new System.Drawing.Point(300, 243);
            this.btnTemperatureUp.Name = "btnTemperatureUp";
            this.btnTemperatureUp.Size = new System.Drawing.Size(21, 23);
            this.btnTemperatureUp.TabIndex = 13;
            this.btnTemperatureUp.Text = "+";
            this.btnTemperatureUp.Click += new System.EventHandler(this.btnTemperatureUp_Click);
            // 
            // btnTemperatureDown
            // 
            this.btnTemperatureDown.Location = new System.Drawing.Point(321, 243);
            this.btnTemperatureDown.Name = "btnTemperatureDown";
            this.btnTemperatureDown.Size = new System.Drawing.Size(21, 23);
            this.btnTemperatureDown.TabIndex = 14;
            this.btnTemperatureDown.Text = "-";
            this.btnTemperatureDown.Click += new System.EventHandler(this.btnTemperatureDown_Click);
            // 
            // txtTemperatureOffset
            // 
            this.txtTemperatureOffset.Location = new System.Drawing.Point(342, 243);
            this.txtTemperatureOffset.Name = "txtTemperatureOffset";
            this.txtTemperatureOffset.Size = new System.Drawing.Size(59, 23);
            this.txtTemperatureOffset.TabIndex = 15;
            // 
            // lbPM25
            // 
            this.lbPM25.Location = new System.Drawing.Point(5, 51);
            this.lbPM25.Name = "lbPM25";
            this.lbPM25.Size = new System.Drawing.Size(45, 19);
            this.lbPM25.Text = "PM2.5 ";
            // 
            // txtAIPM
            // 
            this.txtAIPM.Location = new System.Drawing.Point(167, 51);
            this.txtAIPM.Name = "txtAIPM";
            this.txtAIPM.Size = new System.Drawing.Size(99, 23);
            this.txtAIPM.TabIndex = 82;
            // 
            // panelStep
            // 
            this.panelStep.Controls.Add(this.rdo1th);
            this.panelStep.Controls.Add(this.rdo1);
            this.panelStep.Location = new System.Drawing.Point(295, 26);
            this.panelStep.Name = "panelStep";
            this.panelStep.Size = new System.Drawing.Size(98, 19);
            // 
            // rdo1th
            // 
            this.rdo1th.Location = new System.Drawing.Point(50, 0);
            this.rdo1th.Name = "rdo1th";
            this.rdo1th.Size = new System.Drawing.Size(48, 19);
            this.rdo1th.TabIndex = 6;
            this.rdo1th.TabStop = false;
            this.rdo1th.Text = "0.1";
            // 
            // rdo1
            // 
            this.rdo1.Checked = true;
            this.rdo1.Location = new System.Drawing.Point(0, 0);
            this.rdo1.Name = "rdo1";
            this.rdo1.Size = new System.Drawing.Size(44, 19);
            this.rdo1.TabIndex = 5;
            this.rdo1.Text = "1";
            // 
            // lbDegree
            // 
            this.lbDegree.Location = new System.Drawing.Point(293, 8);
            this.lbDegree.Name = "lbDegree";
            this.lbDegree.Size = new System.Drawing.Size(108, 19);
            this.lbDegree.Text = "Degree of offset";
            // 
            // tbAlarm
            // 
            this.tbAlarm.Controls.Add(this.ckHCO);
            this.tbAlarm.Controls.Add(this.lbCOppm);
            this.tbAlarm.Controls.Add(this.cboModeCO);
            this.tbAlarm.Controls.Add(this.txtHLimitCO);
            this.tbAlarm.Controls.Add(this.ckHDew);
            this.tbAlarm.Controls.Add(this.ckHTem);
            this.tbAlarm.Controls.Add(this.ckHHum);
            this.tbAlarm.Controls.Add(this.ckHCO2);
            this.tbAlarm.Controls.Add(this.ckHPM);
            this.tbAlarm.Controls.Add(this.label3);
            this.tbAlarm.Controls.Add(this.pictureBox3);
            this.tbAlarm.Controls.Add(this.lbCO2ppm);
            this.tbAlarm.Controls.Add(this.label13);
            this.tbAlarm.Controls.Add(this.label14);
            this.tbAlarm.Controls.Add(this.label15);
            this.tbAlarm.Controls.Add(this.lbPM25Alarm);
            this.tbAlarm.Controls.Add(this.txtLLimitHumid);
            this.tbAlarm.Controls.Add(this.cboModeDew);
            this.tbAlarm.Controls.Add(this.txtHLimitDew);
            this.tbAlarm.Controls.Add(this.txtLLimitDew);
            this.tbAlarm.Controls.Add(this.cboModeCO2);
            this.tbAlarm.Controls.Add(this.txtHLimitCO2);
            this.tbAlarm.Controls.Add(this.txtLLimitTemp);
            this.tbAlarm.Controls.Add(this.cboModeHumid);
            this.tbAlarm.Controls.Add(this.txtHLimitHumid);
            this.tbAlarm.Controls.Add(this.cboModeTemp);
            this.tbAlarm.Controls.Add(this.txtHLimitTemp);
            this.tbAlarm.Controls.Add(this.cboModePM);
            this.tbAlarm.Controls.Add(this.txtHLimitPM);
            this.tbAlarm.Controls.Add(this.btnSetAlarm);
            this.tbAlarm.Controls.Add(this.lbLowLimit);
            this.tbAlarm.Controls.Add(this.lbAlarmMode);
            this.tbAlarm.Controls.Add(this.lbHighLimit);
            this.tbAlarm.Location = new System.Drawing.Point(4, 25);
            this.tbAlarm.Name = "tbAlarm";
            this.tbAlarm.Size = new System.Drawing.Size(784, 355);
            this.tbAlarm.Text = "Alarm";
            // 
            // ckHCO
            // 
            this.ckHCO.Location = new System.Drawing.Point(505, 93);
            this.ckHCO.Name = "ckHCO";
            this.ckHCO.Size = new System.Drawing.Size(25, 17);
            this.ckHCO.TabIndex = 225;
            // 
            // lbCOppm
            // 
            this.lbCOppm.Location = new System.Drawing.Point(12, 95);
            this.lbCOppm.Name = "lbCOppm";
            this.lbCOppm.Size = new System.Drawing.Size(94, 19);
            this.lbCOppm.Text = "CO (ppm)";
            // 
            // cboModeCO
            // 
            this.cboModeCO.Items.Add("Disable");
            this.cboModeCO.Items.Add("Momentary");
            this.cboModeCO.Items.Add("Latch");
            this.cboModeCO.Location = new System.Drawing.Point(170, 91);
            this.cboModeCO.Name = "cboModeCO";
            this.cboModeCO.Size = new System.Drawing.Size(91, 23);
            this.cboModeCO.TabIndex = 224;
            // 
            // txtHLimitCO
            // 
            this.txtHLimitCO.Location = new System.Drawing.Point(353, 90);
            this.txtHLimitCO.Name = "txtHLimitCO";
            this.txtHLimitCO.Size = new System.Drawing.Size(82, 23);
            this.txtHLimitCO.TabIndex = 223;
            // 
            // ckHDew
            // 
            this.ckHDew.Location = new System.Drawing.Point(507, 241);
            this.ckHDew.Name = "ckHDew";
            this.ckHDew.Size = new System.Drawing.Size(25, 17);
            this.ckHDew.TabIndex = 211;
            // 
            // ckHTem
            // 
            this.ckHTem.Location = new System.Drawing.Point(507, 211);
            this.ckHTem.Name = "ckHTem";
            this.ckHTem.Size = new System.Drawing.Size(25, 17);
            this.ckHTem.TabIndex = 209;
            // 
            // ckHHum
            // 
            this.ckHHum.Location = new System.Drawing.Point(507, 179);
            this.ckHHum.Name = "ckHHum";
            this.ckHHum.Size = new System.Drawing.Size(25, 17);
            this.ckHHum.TabIndex = 207;
            // 
            // ckHCO2
            // 
            this.ckHCO2.Location = new System.Drawing.Point(505, 122);
            this.ckHCO2.Name = "ckHCO2";
            this.ckHCO2.Size = new System.Drawing.Size(25, 17);
            this.ckHCO2.TabIndex = 205;
            // 
            // ckHPM
            // 
            this.ckHPM.Location = new System.Drawing.Point(505, 32);
            this.ckHPM.Name = "ckHPM";
            this.ckHPM.Size = new System.Drawing.Size(25, 17);
            this.ckHPM.TabIndex = 204;
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(452, 5);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(141, 20);
            this.label3.Text = "Alarm Buzzer On";
            this.label3.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // pictureBox3
            // 
            this.pictureBox3.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox3.Image")));
            this.pictureBox3.Location = new System.Drawing.Point(60, 26);
            this.pictureBox3.Name = "pictureBox3";
            this.pictureBox3.Size = new System.Drawing.Size(33, 23);
            this.pictureBox3.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            // 
            // lbCO2ppm
            // 
            this.lbCO2ppm.Location = new System.Drawing.Point(12, 124);
            this.lbCO2ppm.Name = "lbCO2ppm";
            this.lbCO2ppm.Size = new System.Drawing.Size(94, 19);
            this.lbCO2ppm.Text = "CO2 (ppm)";
            // 
            // label13
            // 
            this.label13.Location = new System.Drawing.Point(12, 175);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(90, 19);
            this.label13.Text = "Humidity (%)";
            // 
            // label14
            // 
            this.label14.Location = new System.Drawing.Point(12, 239);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(151, 19);
            this.label14.Text = "Dew Point Temperature";
            // 
            // label15
            // 
            this.label15.Location = new System.Drawing.Point(12, 209);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(90, 19);
            this.label15.Text = "Temperature";
            // 
            // lbPM25Alarm
            // 
            this.lbPM25Alarm.Location = new System.Drawing.Point(12, 28);
            this.lbPM25Alarm.Name = "lbPM25Alarm";
            this.lbPM25Alarm.Size = new System.Drawing.Size(49, 19);
            this.lbPM25Alarm.Text = "PM2.5";
            // 
            // txtLLimitHumid
            // 
            this.txtLLimitHumid.Location = new System.Drawing.Point(267, 175);
            this.txtLLimitHumid.Name = "txtLLimitHumid";
            this.txtLLimitHumid.Size = new System.Drawing.Size(82, 23);
            this.txtLLimitHumid.TabIndex = 146;
            // 
            // cboModeDew
            // 
            this.cboModeDew.Items.Add("Disable");
            this.cboModeDew.Items.Add("Momentary");
            this.cboModeDew.Items.Add("Latch");
            this.cboModeDew.Location = new System.Drawing.Point(172, 235);
            this.cboModeDew.Name = "cboModeDew";
            this.cboModeDew.Size = new System.Drawing.Size(91, 23);
            this.cboModeDew.TabIndex = 144;
            // 
            // txtHLimitDew
            // 
            this.txtHLimitDew.Location = new System.Drawing.Point(355, 235);
            this.txtHLimitDew.Name = "txtHLimitDew";
            this.txtHLimitDew.Size = new System.Drawing.Size(82, 23);
            this.txtHLimitDew.TabIndex = 143;
            // 
            // txtLLimitDew
            // 
            this.txtLLimitDew.Location = new System.Drawing.Point(267, 235);
            this.txtLLimitDew.Name = "txtLLimitDew";
            this.txtLLimitDew.Size = new System.Drawing.Size(82, 23);
            this.txtLLimitDew.TabIndex = 142;
            // 
            // cboModeCO2
            // 
            this.cboModeCO2.Items.Add("Disable");
            this.cboModeCO2.Items.Add("Momentary");
            this.cboModeCO2.Items.Add("Latch");
            this.cboModeCO2.Location = new System.Drawing.Point(170, 120);
            this.cboModeCO2.Name = "cboModeCO2";
            this.cboModeCO2.Size = new System.Drawing.Size(91, 23);
            this.cboModeCO2.TabIndex = 140;
            // 
            // txtHLimitCO2
            // 
            this.txtHLimitCO2.Location = new System.Drawing.Point(353, 119);
            this.txtHLimitCO2.Name = "txtHLimitCO2";
            this.txtHLimitCO2.Size = new System.Drawing.Size(82, 23);
            this.txtHLimitCO2.TabIndex = 139;
            // 
            // txtLLimitTemp
            // 
            this.txtLLimitTemp.Location = new System.Drawing.Point(267, 205);
            this.txtLLimitTemp.Name = "txtLLimitTemp";
            this.txtLLimitTemp.Size = new System.Drawing.Size(82, 23);
            this.txtLLimitTemp.TabIndex = 138;
            // 
            // cboModeHumid
            // 
            this.cboModeHumid.Items.Add("Disable");
            this.cboModeHumid.Items.Add("Momentary");
            this.cboModeHumid.Items.Add("Latch");
            this.cboModeHumid.Location = new System.Drawing.Point(172, 174);
            this.cboModeHumid.Name = "cboModeHumid";
            this.cboModeHumid.Size = new System.Drawing.Size(91, 23);
            this.cboModeHumid.TabIndex = 136;
            // 
            // txtHLimitHumid
            // 
            this.txtHLimitHumid.Location = new System.Drawing.Point(355, 174);
            this.txtHLimitHumid.Name = "txtHLimitHumid";
            this.txtHLimitHumid.Size = new System.Drawing.Size(82, 23);
            this.txtHLimitHumid.TabIndex = 135;
            // 
            // cboModeTemp
            // 
            this.cboModeTemp.Items.Add("Disable");
            this.cboModeTemp.Items.Add("Momentary");
            this.cboModeTemp.Items.Add("Latch");
            this.cboModeTemp.Location = new System.Drawing.Point(172, 205);
            this.cboModeTemp.Name = "cboModeTemp";
            this.cboModeTemp.Size = new System.Drawing.Size(91, 23);
            this.cboModeTemp.TabIndex = 132;
            // 
            // txtHLimitTemp
            // 
            this.txtHLimitTemp.Location = new System.Drawing.Point(355, 204);
            this.txtHLimitTemp.Name = "txtHLimitTemp";
            this.txtHLimitTemp.Size = new System.Drawing.Size(82, 23);
            this.txtHLimitTemp.TabIndex = 131;
            // 
            // cboModePM
            // 
            this.cboModePM.Items.Add("Disable");
            this.cboModePM.Items.Add("Momentary");
            this.cboModePM.Items.Add("Latch");
            this.cboModePM.Location = new System.Drawing.Point(170, 28);
            this.cboModePM.Name = "cboModePM";
            this.cboModePM.Size = new System.Drawing.Size(91, 23);
            this.cboModePM.TabIndex = 128;
            // 
            // txtHLimitPM
            // 
            this.txtHLimitPM.Location = new System.Drawing.Point(353, 28);
            this.txtHLimitPM.Name = "txtHLimitPM";
            this.txtHLimitPM.Size = new System.Drawing.Size(82, 23);
            this.txtHLimitPM.TabIndex = 127;
            // 
            // btnSetAlarm
            // 
            this.btnSetAlarm.Location = new System.Drawing.Point(353, 279);
            this.btnSetAlarm.Name = "btnSetAlarm";
            this.btnSetAlarm.Size = new System.Drawing.Size(175, 31);
            this.btnSetAlarm.TabIndex = 126;
            this.btnSetAlarm.Text = "Set Alarm Configurations";
            this.btnSetAlarm.Click += new System.EventHandler(this.btnSetAlarm_Click);
            // 
            // lbLowLimit
            // 
            this.lbLowLimit.Location = new System.Drawing.Point(267, 5);
            this.lbLowLimit.Name = "lbLowLimit";
            this.lbLowLimit.Size = new System.Drawing.Size(77, 20);
            this.lbLowLimit.Text = "Low Limit";
            this.lbLowLimit.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // lbAlarmMode
            // 
            this.lbAlarmMode.Location = new System.Drawing.Point(170, 5);
            this.lbAlarmMode.Name = "lbAlarmMode";
            this.lbAlarmMode.Size = new System.Drawing.Size(83, 20);
            this.lbAlarmMode.Text = "Alarm Mode";
            this.lbAlarmMode.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // lbHighLimit
            // 
            this.lbHighLimit.Location = new System.Drawing.Point(353, 5);
            this.lbHighLimit.Name = "lbHighLimit";
            this.lbHighLimit.Size = new System.Drawing.Size(77, 20);
            this.lbHighLimit.Text = "High Limit";
            this.lbHighLimit.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // tbWDT
            // 
            this.tbWDT.Location = new System.Drawing.Point(4, 25);
            this.tbWDT.Name = "tbWDT";
            this.tbWDT.Size = new System.Drawing.Size(784, 355);
            this.tbWDT.Text = "Host WDT";
            // 
            // tbLogger
            // 
            this.tbLogger.Location = new System.Drawing.Point(4, 25);
            this.tbLogger.Name = "tbLogger";
            this.tbLogger.Size = new System.Drawing.Size(784, 355);
            this.tbLogger.Text = "Logger Configuration";
            // 
            // tbSystem
            // 
            this.tbSystem.Controls.Add(this.panelSys);
            this.tbSystem.Controls.Add(this.btnEdit);
            this.tbSystem.Location = new System.Drawing.Point(4, 25);
            this.tbSystem.Name = "tbSystem";
            this.tbSystem.Size = new System.Drawing.Size(784, 355);
            this.tbSystem.Text = "System";
            // 
            // panelSys
            // 
            this.panelSys.BackColor = System.Drawing.SystemColors.ControlLight;
            this.panelSys.Controls.Add(this.cboBuzzer);
            this.panelSys.Controls.Add(this.lbSec);
            this.panelSys.Controls.Add(this.txtBuzzer);
            this.panelSys.Controls.Add(this.lbAlmBuzzer);
            this.panelSys.Controls.Add(this.ckBaseLine);
            this.panelSys.Enabled = false;
            this.panelSys.Location = new System.Drawing.Point(23, 43);
            this.panelSys.Name = "panelSys";
            this.panelSys.Size = new System.Drawing.Size(629, 266);
            // 
            // cboBuzzer
            // 
            this.cboBuzzer.Items.Add("0~250 Sec");
            this.cboBuzzer.Items.Add("Continuously");
            this.cboBuzzer.Location = new System.Drawing.Point(176, 59);
            this.cboBuzzer.Name = "cboBuzzer";
            this.cboBuzzer.Size = new System.Drawing.Size(122, 23);
            this.cboBuzzer.TabIndex = 201;
            this.cboBuzzer.SelectedIndexChanged += new System.EventHandler(this.cboBuzzer_SelectedIndexChanged);
            // 
            // lbSec
            // 
            this.lbSec.Location = new System.Drawing.Point(385, 61);
            this.lbSec.Name = "lbSec";
            this.lbSec.Size = new System.Drawing.Size(79, 19);
            this.lbSec.Text = "0 ~ 250 sec";
            // 
            // txtBuzzer
            // 
            this.txtBuzzer.Location = new System.Drawing.Point(304, 58);
            this.txtBuzzer.Name = "txtBuzzer";
            this.txtBuzzer.Size = new System.Drawing.Size(75, 23);
            this.txtBuzzer.TabIndex = 200;
            // 
            // lbAlmBuzzer
            // 
            this.lbAlmBuzzer.Location = new System.Drawing.Point(16, 59);
            this.lbAlmBuzzer.Name = "lbAlmBuzzer";
            this.lbAlmBuzzer.Size = new System.Drawing.Size(151, 19);
            this.lbAlmBuzzer.Text = " Buzzer On Alarm Time";
            // 
            // ckBaseLine
            // 
            this.ckBaseLine.Location = new System.Drawing.Point(21, 17);
            this.ckBaseLine.Name = "ckBaseLine";
            this.ckBaseLine.Size = new System.Drawing.Size(357, 21);
            this.ckBaseLine.TabIndex = 192;
            this.ckBaseLine.Text = "Automatic baseline correction for CO2 measurement";
            // 
            // btnEdit
            // 
            this.btnEdit.Location = new System.Drawing.Point(672, 267);
            this.btnEdit.Name = "btnEdit";
            this.btnEdit.Size = new System.Drawing.Size(89, 42);
            this.btnEdit.TabIndex = 174;
            this.btnEdit.Text = "Edit";
            this.btnEdit.Click += new System.EventHandler(this.btnEdit_Click);
            // 
            // tbEvent
            // 
            this.tbEvent.Controls.Add(this.ckLogOption);
            this.tbEvent.Controls.Add(this.btnSaveEvent);
            this.tbEvent.Controls.Add(this.lstEvent);
            this.tbEvent.Controls.Add(this.btnClear);
            this.tbEvent.Location = new System.Drawing.Point(4, 25);
            this.tbEvent.Name = "tbEvent";
            this.tbEvent.Size = new System.Drawing.Size(784, 355);
            this.tbEvent.Text = "Event Log";
            // 
            // ckLogOption
            // 
            this.ckLogOption.Location = new System.Drawing.Point(315, 318);
            this.ckLogOption.Name = "ckLogOption";
            this.ckLogOption.Size = new System.Drawing.Size(147, 15);
            this.ckLogOption.TabIndex = 114;
            this.ckLogOption.Text = "Log All Commands";
            // 
            // btnSaveEvent
            // 
            this.btnSaveEvent.Location = new System.Drawing.Point(3, 316);
            this.btnSaveEvent.Name = "btnSaveEvent";
            this.btnSaveEvent.Size = new System.Drawing.Size(177, 23);
            this.btnSaveEvent.TabIndex = 113;
            this.btnSaveEvent.Text = "Save to path\\log_report\\";
            this.btnSaveEvent.Click += new System.EventHandler(this.btnSaveEvent_Click);
            // 
            // lstEvent
            // 
            this.lstEvent.Location = new System.Drawing.Point(3, 3);
            this.lstEvent.Name = "lstEvent";
            this.lstEvent.Size = new System.Drawing.Size(766, 290);
            this.lstEvent.TabIndex = 109;
            // 
            // btnClear
            // 
            this.btnClear.Location = new System.Drawing.Point(186, 315);
            this.btnClear.Name = "btnClear";
            this.btnClear.Size = new System.Drawing.Size(102, 23);
            this.btnClear.TabIndex = 107;
            this.btnClear.Text = "Clear";
            this.btnClear.Click += new System.EventHandler(this.btnClear_Click);
            // 
            // tbAbout
            // 
            this.tbAbout.Controls.Add(this.lstAbout);
            this.tbAbout.Location = new System.Drawing.Point(4, 25);
            this.tbAbout.Name = "tbAbout";
            this.tbAbout.Size = new System.Drawing.Size(784, 355);
            this.tbAbout.Text = "About";
            // 
            // lstAbout
            // 
            this.lstAbout.Location = new System.Drawing.Point(11, 8);
            this.lstAbout.Name = "lstAbout";
            this.lstAbout.Size = new System.Drawing.Size(755, 322);
            this.lstAbout.TabIndex = 0;
            // 
            // btnExit
            // 
            this.btnExit.Location = new System.Drawing.Point(7, 393);
            this.btnExit.Name = "btnExit";
            this.btnExit.Size = new System.Drawing.Size(126, 28);
            this.btnExit.TabIndex = 133;
            this.btnExit.Text = "Exit";
            this.btnExit.Click += new System.EventHandler(this.btnExit_Click);
            // 
            // statusBar
            // 
            this.statusBar.Location = new System.Drawing.Point(0, 427);
            this.statusBar.Name = "statusBar";
            this.statusBar.Size = new System.Drawing.Size(798, 24);
            // 
            // timer1
            // 
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // frmCL212
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(798, 451);
            this.Controls.Add(this.tabMain);
            this.Controls.Add(this.btnExit);
            this.Controls.Add(this.statusBar);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmCL212";
            this.Text = "frmLC212";
            this.Load += new System.EventHandler(this.frmCL212_Load);
            this.Activated += new System.EventHandler(this.frmCL212_Activated);
            this.Closing += new System.ComponentModel.CancelEventHandler(this.frmCL212_Closing);
            this.tbDO.ResumeLayout(false);
            this.panelDO.ResumeLayout(false);
            this.tabMain.ResumeLayout(false);
            this.tbConfiguration.ResumeLayout(false);
            this.tbAI.ResumeLayout(false);
            this.panelStep.ResumeLayout(false);
            this.tbAlarm.ResumeLayout(false);
            this.tbSystem.ResumeLayout(false);
            this.panelSys.ResumeLayout(false);
            this.tbEvent.ResumeLayout(false);
            this.tbAbout.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        /// <summary>
        /// Stays null because InitializeComponent creates no container, so Dispose skips it.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #endregion

        /// <summary>
        /// Set after RunMonitor returns and cleared on closing; together with disabling the timer
        /// it keeps a second monitor loop from starting.
        /// </summary>
        private bool timerStarted = false;
        private byte useTT = 0;
        private byte useFF = 0;
        private bool hasWDT = false;
        private bool multiTypeCode = false;
        private short useDataFormat = 0;
        /// <summary>
        /// Name and version of this assembly, filled in the constructor and shown on the About tab.
        /// </summary>
        public string assemName = string.Empty;
        public string assemVer = string.Empty;
        /// <summary>
        /// Guards frmCL212_Activated so the timer start and the FormActivated notice happen only on
        /// the first activation.
        /// </summary>
        private bool frmActivated = false;
        /// <summary>
        /// Gate shared by the event handlers and the poll steps: while false, OnConfigEvent,
        /// OnExceptionMessage and ckDO_CheckStateChanged do nothing.
        /// </summary>
        private bool activated = false;
        /// <summary>
        /// Loop condition of RunMonitor; cleared by Exit, closing, a grade 2 config event, a failed
        /// module configuration write, or any exception inside the loop.
        /// </summary>
        private bool runFlag = false;
        private bool OfflineFlag = false;
        private bool supportParity = true;
        private bool supportDelay = true;
        private bool supportModbusEngineer = false;
        private bool supportModuleTypeCode = true;
        /// <summary>
        /// True while the System tab is in edit mode; btnEdit_Click uses it to switch between Edit
        /// and Apply.
        /// </summary>
        private bool editable = false;

        /// <summary>
        /// Channel numbers per measured quantity. These defaults are the CL212 layout, and ConfigID
        /// overwrites them from the module ID. Every read, alarm and latch call addresses the
        /// module through them.
        /// </summary>
        private short ChPM = 1;
        private short ChCO2 = 0;
        private short ChHumid = 2;
        private short ChTempC = 3;
        private short ChTempF = 4;
        private short ChDewC = 5;
        private short ChDewF = 6;
        private short ChCO = 7;
        /// <summary>
        /// Desired DO state per channel, indexed by channel; ckDO_CheckStateChanged fills entry 0,
        /// and the Power On and Safe Value buttons copy from it.
        /// </summary>
        private byte[] doBit = new byte[1];
        /// <summary>
        /// Last power-on and safe masks written to or read from the module.
        /// </summary>
        private UInt16 powerONValue = 0;
        private UInt16 safeValue = 0;
        /// <summary>
        /// Per-channel bits of the power-on and safe masks; SetPowerOnSafeValue packs them and
        /// GetPowerOnSafeConfig unpacks into them.
        /// </summary>
        public byte[] powerOnBit = new byte[1];
        public byte[] safeBit = new byte[1];
        private bool useDegreeF = false;
        #region Initial
        /// <summary>
        /// Builds the controls, binds the form to the shared CIO and subscribes to the global
        /// EventCenter events; frmCL212_Closing removes the same handlers.
        /// </summary>
        public frmCL212(CIO io, bool ifOffline)
        {
            InitializeComponent();

            System.Reflection.AssemblyName myAssemblyName = System.Reflection.Assembly.GetExecutingAssembly().GetName();
            assemName = myAssemblyName.Name;
            assemVer = myAssemblyName.Version.ToString();

            gIO = io;
            // Offline mode is stored on the shared CIO object, which RunMonitor checks later.
            gIO.isOffline = ifOffline;
            // These are static events, so they keep this form reachable until the matching
            // removals in frmCL212_Closing run.
            EventCenter.doConfigEvent += new EventCenter.ConfigEventHandler(OnConfigEvent);
            EventCenter.ExceptionEvent += new EventCenter.ExceptionHandler(OnExceptionMessage);
            EventCenter.ProtocolChangedEvent += new EventCenter.ProtocolChangedHandler(OnProtocolChanged);
            try
            {
                OfflineFlag = ifOffline;
                // ConfigID needs the controls from InitializeComponent and the offline flag set
                // just above; any failure is reported through EventCenter instead of leaving the
                // constructor as an exception.
                ConfigID();
            }
            catch (Exception ex)
            {
                EventCenter.Raise(ex.Message, "Init UI failed ");
            }
        }
        /// <summary>
        /// Chooses channel numbers and hides the controls of the gas the module lacks, matching
        /// substrings of the ID so that a suffixed ID such as CL212E takes the same branch as
        /// CL212. An ID that matches none keeps the default channels and all controls. It then
        /// creates the embedded configuration, watchdog and logger controls.
        /// </summary>
        private void ConfigID()
        {
            // CL211,CL212,CL213
            if (ID.IndexOf("CL211") >= 0)
            {
                ChPM = 1;
                ChCO = 0;
                ChHumid = 2;
                ChTempC = 3;
                ChTempF = 4;
                ChDewC = 5;
                ChDewF = 6;

                // CL211 has no CO2 reading, so every CO2 control on the AI and Alarm tabs is
                // hidden.
                lbCO2.Visible = false;
                cboModeCO2.Visible = false;
                txtAICO2.Visible = false;
                txtHLimitCO2.Visible = false;
                ckHCO2.Visible = false;
                lbCO2ppm.Visible = false;
                btnCO2_Down_Offset.Visible = false;
                btnCO2_Up_Offset.Visible = false;
                txtCO2Offset.Visible = false;
                lbHAlarmCO2.Visible = false;

                btnHClearCO2.Visible = false;
            }
            else if (ID.IndexOf("CL212") >= 0)
            {
                ChPM = 1;
                ChCO2 = 0;
                ChHumid = 2;
                ChTempC = 3;
                ChTempF = 4;
                ChDewC = 5;
                ChDewF = 6;

                // CL212 has no CO reading, so its CO controls are hidden.
                lbCO.Visible = false;
                cboModeCO.Visible = false;
                txtAICO.Visible = false;
                txtHLimitCO.Visible = false;
                ckHCO.Visible = false;
                lbCOppm.Visible = false;
                btnCO_Down_Offset.Visible = false;
                btnCO_Up_Offset.Visible = false;
                txtCOOffset.Visible = false;
                lbHAlarmCO.Visible = false;

                btnHClearCO.Visible = false;
            }
            else if (ID.IndexOf("CL213") >= 0)
            {
                // CL213 carries both gases, which moves every later channel up by one compared
                // with the other two models.
                ChPM = 2;
                ChCO = 0;
                ChCO2 = 1;
                ChHumid = 3;
                ChTempC = 4;
                ChTempF = 5;
                ChDewC = 6;
                ChDewF = 7;
            }
            // Forced off before the configuration control is built, overriding the field's initial
            // value.
            supportModuleTypeCode = false;
            ioConfig = new ConfigCtrl(gIO, OfflineFlag, supportParity, supportDelay, supportModbusEngineer, supportModuleTypeCode);
            tabMain.TabPages[0].Controls.Add(ioConfig);

            wdt = new WDTCtrl(gIO, OfflineFlag);
            // Finds the watchdog tab by name rather than by index; InitializeComponent always adds
            // tbWDT, so the loop stops on a valid index.
            int m = 0;
            foreach (TabPage t in tabMain.TabPages)
            {
                if (t.Name == "tbWDT")
                    break;
                m++;
            }
            tabMain.TabPages[m].Controls.Add(wdt);
            wdt.Top = 0;
            log = new logCtrl(gIO, OfflineFlag);
            this.tbLogger.Controls.Add(log);

            // Without debug mode the Event Log tab is removed from the tab control; lstEvent still
            // exists, so OnConfigEvent can keep adding lines to it.
            if (gIO.ifDebug == 0)
            {
                int i = 0;
                foreach (TabPage t in tabMain.TabPages)
                {
                    if (t.Name == "tbEvent")
                        break;
                    i++;
                }
                tabMain.TabPages.RemoveAt(i);
            }
        }
        private void OnProtocolChanged(int protocol)
        {
            if (gIO.isRemote)
            {

            }
        }

        #endregion Initial

        /// <summary>
        /// Runs on the UI thread, entered from timer1_Tick, and keeps the window responsive by
        /// calling Application.DoEvents each pass; the tick handler does not return until this loop
        /// ends. Each pass reads measured values, DO or power-on/safe state, alarm flags, logger
        /// status and watchdog state, in that order.
        /// </summary>
        private void RunMonitor()
        {
            int pos = 0;
            while (runFlag)
            {
                try
                {

                    ReadAI();
                    pos = 0;
                    // Each Sleep(2) puts a 2 ms pause between successive module requests.
                    Thread.Sleep(2);
                    UpdateAlarmDO();
                    GetAIAlarmON();
                    pos = 1;
                    Thread.Sleep(2);
                    log.UpdateLogStatus();
                    pos = 2;
                    Thread.Sleep(2);
                    pos = 3;
                    Thread.Sleep(2);
                    wdt.UpdateWDT();
                    pos = 4;

                    // In offline mode each pass gets an extra 10 ms pause.
                    if (gIO.isOffline) Thread.Sleep(10);
                    // DoEvents lets clicks, painting and the Closing handler run; that is how Exit
                    // or closing clears runFlag and ends the loop.
                    Application.DoEvents();
                }
                catch (Exception)
                {
                    // Any exception stops monitoring for good: the timer is already disabled, and
                    // timerStarted is set once this method returns.
                    runFlag = false;
                }
            }
        }

        #region Events
        /// <summary>
        /// Shows global exception messages only while activated, so errors raised while
        /// GetAlarmDIOStatus or GetAIAlarmON have cleared the flag produce no dialog.
        /// </summary>
        private void OnExceptionMessage(string exceptionSource, string msg)
        {
            if (activated)
            {
                MessageBox.Show(exceptionSource, msg);
            }
        }
        /// <summary>
        /// Routes a configuration message by grade. Grades 0 and 4 go to the status bar, 1 and 5
        /// show a dialog and are listed, 3 is listed and shown as a communication error, and 2
        /// shows a dialog and closes the form. Messages arriving while activated is false are
        /// dropped.
        /// </summary>
        private void OnConfigEvent(int grade, string title, string message)
        {
            if (activated)
            {
                switch (grade)
                {
                    case 0:
                    case 4:
                        {
                            if (ckLogOption.Checked)
                            {
                                // Of the two status-bar grades, only grade 0 is ever listed, and
                                // only when Log All Commands is checked.
                                if (grade == 0)
                                    lstEvent.Items.Add(title + "==>" + message);
                            }
                            statusBar.Text = title + "==>" + message;
                            break;
                        }
                    case 1://info
                        {
                            MessageBox.Show(message, title);
                            lstEvent.Items.Add(title + "==>" + message);
                            break;
                        }
                    case 2://communicationconfigInfo
                        {
                            if (ckLogOption.Checked)
                                lstEvent.Items.Add(title + "==>" + message);
                            MessageBox.Show(Var.communicationConfigInfo, message);
                            // runFlag is cleared before Close so that RunMonitor leaves its loop
                            // on the next check.
                            runFlag = false;
                            this.Close();
                            break;
                        }

                    case 3://error
                        {
                            lstEvent.Items.Add(title + "==>" + message);
                            MessageBox.Show(Var.communicationConfigError, message);
                            break;
                        }
                    case 5://possibleInitConfigInfo
                        {
                            MessageBox.Show(Var.possibleInitConfigInfo, title);
                            lstEvent.Items.Add(title + "==>" + message);
                            break;
                        }
                }
                // Pumps messages so the status bar, list or dialog updates paint even while
                // RunMonitor holds the UI thread.
                Application.DoEvents();
            }
        }
        #endregion

        /// <summary>
        /// Writes the configuration control's settings to the module. A nonzero result stops
        /// monitoring and closes the form; otherwise the alarm settings are read again.
        /// </summary>
        private void btnSetting_Click(object sender, System.EventArgs e)
        {
            try
            {
                byte tt = 0;
                short ret = 0;
                ret = ioConfig.UpdateModuleConfig(tt);

                if (ret != 0)
                {
                    this.runFlag = false;
                    this.Close();
                    return;
                }
                LoadConfig(gIO);
            }
            catch (Exception ex)
            {
                EventCenter.Raise(ex.Message, "Show type code error");
            }
        }
        /// <summary>
        /// Recomputes the data format from the module and then reloads all alarm settings from the
        /// device.
        /// </summary>
        private void LoadConfig(CIO io)
        {
            gIO = io;
            int protocol = 0;
            if (gIO.isRemote) protocol = gIO.wantSetProtocol;
            else protocol = gIO.useProtocol;

            // Keeps only the low two bits of the module's FF value; for example, FF = 0x16 gives
            // 2.
            useDataFormat = (short)(gIO.FF & 0x3);
            GetAlarmConfig();
        }

        #region Event Log
        /// <summary>
        /// Writes each event-list line through Document.TLog under the module ID, in list order; an
        /// exception partway through is reported once and ends the loop.
        /// </summary>
        private void btnSaveEvent_Click(object sender, System.EventArgs e)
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
        private void btnClear_Click(object sender, System.EventArgs e)
        {
            lstEvent.Items.Clear();
        }
        #endregion

        #region Exit
        private void btnExit_Click(object sender, System.EventArgs e)
        {
            runFlag = false;
            this.Close();
        }
        #endregion
        /// <summary>
        /// Firmware as an integer, used in the title bar and in the protocol log file name, both
        /// formatted as four hex digits.
        /// </summary>
        private int Firmware
        {
            get { return Utility.ToFirmware(gIO.module.Firmware); }
        }
        /// <summary>
        /// Module ID string; most model checks match substrings of it, while the buzzer mappings
        /// compare it exactly.
        /// </summary>
        private string ID
        {
            get { return gIO.module.ID; }
        }
        /// <summary>
        /// Analog channel count; sizes the alarm flag arrays in GetAIAlarmON.
        /// </summary>
        private short AICh
        {
            get { return gIO.module.aiCh; }
        }
        /// <summary>
        /// Digital output count; bounds the bit loops for DO, power-on and safe values.
        /// </summary>
        private short DOCh
        {
            get { return gIO.module.doCh; }
        }
        #region CL211->CL213
        /// <summary>
        /// Reads each measured channel once and writes either the value or "Error" into its text
        /// box; the CO and CO2 reads depend on the model, and rdoC chooses Celsius or Fahrenheit
        /// channels. The value variable is reused, but each box is set only from its own read when
        /// that read returned 0.
        /// </summary>
        private void ReadAI()
        {
            short ret = -1;
            short grp = 0;
            float value = 0;
            short status = 0;

            CmdDebug debugCmd = new CmdDebug("ReadAI");

            // PM2.5 is shown unscaled, as are CO and CO2 below.
            ret = AIProtocol.ReadAI(gIO, ref debugCmd, ChPM, grp, 14, ref value, ref status);
            if (ret == 0)
                txtAIPM.Text = value.ToString();
            else
                txtAIPM.Text = "Error";

            if (ID.IndexOf("CL211") >= 0 || ID.IndexOf("CL213") >= 0)
            {
                ret = AIProtocol.ReadAI(gIO, ref debugCmd, ChCO, grp, 14, ref value, ref status);
                if (ret == 0)
                    txtAICO.Text = value.ToString();
                else
                    txtAICO.Text = "Error";
            }
            if (ID.IndexOf("CL212") >= 0 || ID.IndexOf("CL213") >= 0)
            {
                ret = AIProtocol.ReadAI(gIO, ref debugCmd, ChCO2, grp, 14, ref value, ref status);
                if (ret == 0)
                    txtAICO2.Text = value.ToString();
                else
                    txtAICO2.Text = "Error";
            }

            ret = AIProtocol.ReadAI(gIO, ref debugCmd, ChHumid, grp, 14, ref value, ref status);
            if (ret == 0)
            {
                // With a nonzero protocol the reading is treated as hundredths and divided by 100,
                // so a raw 4523 becomes 45.23 before formatting; the temperature and dew reads
                // below follow the same rule.
                if (gIO.useProtocol > 0)
                    txtAIHumid.Text = Utility.Float2Str(value / 100, 3, 2);
                else
                    txtAIHumid.Text = Utility.Float2Str(value, 3, 2);
            }
            else
            {
                txtAIHumid.Text = "Error";
            }

            // Temperature and dew point show whichever scale rdoC selects; switching scale changes
            // the channels read on the next pass.
            if (rdoC.Checked)
            {


                ret = AIProtocol.ReadAI(gIO, ref debugCmd, ChTempC, grp, 14, ref value, ref status);
                if (ret == 0)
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

                ret = AIProtocol.ReadAI(gIO, ref debugCmd, ChDewC, grp, 14, ref value, ref status);
                if (ret == 0)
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
                ret = AIProtocol.ReadAI(gIO, ref debugCmd, ChTempF, grp, 14, ref value, ref status);
                if (ret == 0)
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

                ret = AIProtocol.ReadAI(gIO, ref debugCmd, ChDewF, grp, 14, ref value, ref status);
                if (ret == 0)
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
        #endregion
        #region Alarm Settings
        private void btnSetAlarm_Click(object sender, System.EventArgs e)
        {
            UpdateAlarmConfig();
        }
        /// <summary>
        /// Writes every alarm setting on the Alarm tab in a fixed order: for each channel the mode
        /// (disable, or enable with a mode code), then the high limit, and for humidity,
        /// temperature and dew point the low limit; then the buzzer mask; then everything is read
        /// back. Each return code is overwritten by the next call, so a failed write does not stop
        /// the rest.
        /// </summary>
        private void UpdateAlarmConfig()
        {
            float hValue = 0;
            float lValue = 0;
            short mode = 0;
            // Indexed by a mode combo's SelectedIndex; the combos list Disable, Momentary, Latch
            // in this same order, so index 2 sends "L".
            string[] modeCode = { "D", "M", "L" };
            short ret = -1;
            // Array order defines the buzzer bit for each checkbox. The exact ID matches below
            // replace it, and any other ID keeps this default. The temperature and dew checkboxes
            // each appear twice, so each sets two bits.
            CheckBox[] buzzer = { ckHCO2, ckHPM, ckHHum, ckHTem, ckHTem, ckHDew, ckHDew };
            CmdDebug debugCmd = new CmdDebug("");
            if (ID == "CL211" || ID == "CL211E")
                buzzer = new CheckBox[] { ckHCO, ckHPM, ckHHum, ckHTem, ckHTem, ckHDew, ckHDew };
            else if (ID == "CL212" || ID == "CL212E")
                buzzer = new CheckBox[] { ckHCO2, ckHPM, ckHHum, ckHTem, ckHTem, ckHDew, ckHDew };
            else if (ID == "CL213" || ID == "CL213E")
                buzzer = new CheckBox[] { ckHCO, ckHCO2, ckHPM, ckHHum, ckHTem, ckHTem, ckHDew, ckHDew };

            //ALM1 PM
            mode = (short)cboModePM.SelectedIndex;
            // Index 0 disables the channel alarm. A negative index (nothing selected) sends
            // neither command, but the limit below is still written.
            if (mode == 0)
            {
                debugCmd = new CmdDebug("DisableAI_ChAlarm");
                ret = AIProtocol.DisableAI_ChAlarm(gIO, ref debugCmd, ChPM);
            }
            else if (mode > 0)
            {
                debugCmd = new CmdDebug("EnableAI_ChAlarmMode");
                ret = AIProtocol.EnableAI_ChAlarmMode(gIO, ref debugCmd, ChPM, modeCode[mode]);
            }
            hValue = Utility.Str2Float(txtHLimitPM.Text);
            debugCmd = new CmdDebug("Set_High_AlarmLimit");
            // The argument before the value picks the limit: 1 for high and 0 for low, as used
            // throughout this form.
            ret = AIProtocol.SetDL30xAlarmLimit(gIO, ref debugCmd, ChPM, 1, hValue);


            if (ID.IndexOf("CL212") >= 0 || ID.IndexOf("CL213") >= 0)
            {
                //ALM2 CO2
                mode = (short)cboModeCO2.SelectedIndex;
                if (mode == 0)
                {
                    debugCmd = new CmdDebug("DisableAI_ChAlarm");
                    ret = AIProtocol.DisableAI_ChAlarm(gIO, ref debugCmd, ChCO2);
                }
                else if (mode > 0)
                {
                    debugCmd = new CmdDebug("EnableAI_ChAlarmMode");
                    ret = AIProtocol.EnableAI_ChAlarmMode(gIO, ref debugCmd, ChCO2, modeCode[mode]);
                }
                hValue = Utility.Str2Float(txtHLimitCO2.Text);
                debugCmd = new CmdDebug("Set_High_AlarmLimit");
                ret = AIProtocol.SetDL30xAlarmLimit(gIO, ref debugCmd, ChCO2, 1, hValue);
            }
            if (ID.IndexOf("CL211") >= 0 || ID.IndexOf("CL213") >= 0)
            {
                //ALM2 CO
                mode = (short)cboModeCO.SelectedIndex;
                if (mode == 0)
                {
                    debugCmd = new CmdDebug("DisableAI_ChAlarm");
                    ret = AIProtocol.DisableAI_ChAlarm(gIO, ref debugCmd, ChCO);
                }
                else if (mode > 0)
                {
                    debugCmd = new CmdDebug("EnableAI_ChAlarmMode");
                    ret = AIProtocol.EnableAI_ChAlarmMode(gIO, ref debugCmd, ChCO, modeCode[mode]);
                }
                hValue = Utility.Str2Float(txtHLimitCO.Text);
                debugCmd = new CmdDebug("Set_High_AlarmLimit");
                ret = AIProtocol.SetDL30xAlarmLimit(gIO, ref debugCmd, ChCO, 1, hValue);
            }
            //ALM3 HUMI
            mode = (short)cboModeHumid.SelectedIndex;
            if (mode == 0)
            {
                debugCmd = new CmdDebug("DisableAI_ChAlarm");
                ret = AIProtocol.DisableAI_ChAlarm(gIO, ref debugCmd, ChHumid);
            }
            else if (mode > 0)
            {
                debugCmd = new CmdDebug("EnableAI_ChAlarmMode");
                ret = AIProtocol.EnableAI_ChAlarmMode(gIO, ref debugCmd, ChHumid, modeCode[mode]);
            }
            hValue = Utility.Str2Float(txtHLimitHumid.Text);
            debugCmd = new CmdDebug("Set_High_AlarmLimit");
            ret = AIProtocol.SetDL30xAlarmLimit(gIO, ref debugCmd, ChHumid, 1, hValue);

            lValue = Utility.Str2Float(txtLLimitHumid.Text);
            debugCmd = new CmdDebug("Set_Low_AlarmLimit");
            ret = AIProtocol.SetDL30xAlarmLimit(gIO, ref debugCmd, ChHumid, 0, lValue);
            //ALM4 TEMP
            mode = (short)cboModeTemp.SelectedIndex;
            // Limits go to the channel of the scale selected now, so the typed limits count as
            // Celsius or Fahrenheit accordingly.
            if (rdoC.Checked)
            {
                if (mode == 0)
                {
                    debugCmd = new CmdDebug("DisableAI_ChAlarm");
                    ret = AIProtocol.DisableAI_ChAlarm(gIO, ref debugCmd, ChTempC);
                }
                else if (mode > 0)
                {
                    debugCmd = new CmdDebug("EnableAI_ChAlarmMode");
                    ret = AIProtocol.EnableAI_ChAlarmMode(gIO, ref debugCmd, ChTempC, modeCode[mode]);
                }
                hValue = Utility.Str2Float(txtHLimitTemp.Text);
                debugCmd = new CmdDebug("Set_High_AlarmLimit");
                ret = AIProtocol.SetDL30xAlarmLimit(gIO, ref debugCmd, ChTempC, 1, hValue);
                lValue = Utility.Str2Float(txtLLimitTemp.Text);
                debugCmd = new CmdDebug("Set_Low_AlarmLimit");
                ret = AIProtocol.SetDL30xAlarmLimit(gIO, ref debugCmd, ChTempC, 0, lValue);

            }
            else
            {
                if (mode == 0)
                {
                    debugCmd = new CmdDebug("DisableAI_ChAlarm");
                    ret = AIProtocol.DisableAI_ChAlarm(gIO, ref debugCmd, ChTempF);
                }
                else if (mode > 0)
                {
                    debugCmd = new CmdDebug("EnableAI_ChAlarmMode");
                    ret = AIProtocol.EnableAI_ChAlarmMode(gIO, ref debugCmd, ChTempF, modeCode[mode]);
                }
                hValue = Utility.Str2Float(txtHLimitTemp.Text);
                debugCmd = new CmdDebug("Set_High_AlarmLimit");
                ret = AIProtocol.SetDL30xAlarmLimit(gIO, ref debugCmd, ChTempF, 1, hValue);
                lValue = Utility.Str2Float(txtLLimitTemp.Text);
                debugCmd = new CmdDebug("Set_Low_AlarmLimit");
                ret = AIProtocol.SetDL30xAlarmLimit(gIO, ref debugCmd, ChTempF, 0, lValue);

            }

            //ALM5 DEW
            mode = (short)cboModeDew.SelectedIndex;
            if (rdoC.Checked)
            {
                if (mode == 0)
                {
                    debugCmd = new CmdDebug("DisableAI_ChAlarm");
                    ret = AIProtocol.DisableAI_ChAlarm(gIO, ref debugCmd, ChDewC);
                }
                else if (mode > 0)
                {
                    debugCmd = new CmdDebug("EnableAI_ChAlarmMode");
                    ret = AIProtocol.EnableAI_ChAlarmMode(gIO, ref debugCmd, ChDewC, modeCode[mode]);
                }
                hValue = Utility.Str2Float(txtHLimitDew.Text);
                debugCmd = new CmdDebug("Set_High_AlarmLimit");
                ret = AIProtocol.SetDL30xAlarmLimit(gIO, ref debugCmd, ChDewC, 1, hValue);
                lValue = Utility.Str2Float(txtLLimitDew.Text);
                debugCmd = new CmdDebug("Set_Low_AlarmLimit");
                ret = AIProtocol.SetDL30xAlarmLimit(gIO, ref debugCmd, ChDewC, 0, lValue);
            }
            else
            {
                if (mode == 0)
                {
                    debugCmd = new CmdDebug("DisableAI_ChAlarm");
                    ret = AIProtocol.DisableAI_ChAlarm(gIO, ref debugCmd, ChDewF);
                }
                else if (mode > 0)
                {
                    debugCmd = new CmdDebug("EnableAI_ChAlarmMode");
                    ret = AIProtocol.EnableAI_ChAlarmMode(gIO, ref debugCmd, ChDewF, modeCode[mode]);
                }
                hValue = Utility.Str2Float(txtHLimitDew.Text);
                debugCmd = new CmdDebug("Set_High_AlarmLimit");
                ret = AIProtocol.SetDL30xAlarmLimit(gIO, ref debugCmd, ChDewF, 1, hValue);
                lValue = Utility.Str2Float(txtLLimitDew.Text);
                debugCmd = new CmdDebug("Set_Low_AlarmLimit");
                ret = AIProtocol.SetDL30xAlarmLimit(gIO, ref debugCmd, ChDewF, 0, lValue);

            }


            short status = 0;

            for (short i = 0; i < buzzer.Length; i++)
            {
                if (buzzer[i].Checked)
                {
                    // Bit i is set for checked box i. With the CL212 array and only ckHPM and
                    // ckHTem checked, bits 1, 3 and 4 are set: 2 + 8 + 16 = 26.
                    status = (short)(status + (0x1 << i));
                }
            }
            debugCmd = new CmdDebug("EnableBuzzer");
            ret = AIProtocol.SetDLBuzzerEnStatus(gIO, ref debugCmd, status);


            // Reading back makes the controls show what the module now holds and re-evaluates
            // whether the DO panel is enabled.
            GetAlarmConfig();
        }
        /// <summary>
        /// Fills the Alarm tab from the module: limits and mode per channel, temperature and dew
        /// from the scale rdoC selects, then the buzzer checkboxes. A field whose read fails keeps
        /// its previous text or selection. Only the buzzer read's result is returned.
        /// </summary>
        public short GetAlarmConfig()
        {
            short ret = 0;
            short status = 0;
            byte[] buzzerStatus = new byte[8];
            float lValue = 0;
            float hValue = 0;
            short mode = 0;
            CmdDebug debugCmd = new CmdDebug("");
            bool alarmEnabled = false;
            CheckBox[] buzzer = { ckHCO2, ckHPM, ckHHum, ckHTem, ckHTem, ckHDew, ckHDew };

            if (ID == "CL211" || ID == "CL211E")
                buzzer = new CheckBox[] { ckHCO, ckHPM, ckHHum, ckHTem, ckHTem, ckHDew, ckHDew };
            else if (ID == "CL212" || ID == "CL212E")
                buzzer = new CheckBox[] { ckHCO2, ckHPM, ckHHum, ckHTem, ckHTem, ckHDew, ckHDew };
            else if (ID == "CL213" || ID == "CL213E")
                buzzer = new CheckBox[] { ckHCO, ckHCO2, ckHPM, ckHHum, ckHTem, ckHTem, ckHDew, ckHDew };

            //PM
            debugCmd = new CmdDebug("Get_PM_High_AlarmLimit");
            ret = AIProtocol.GetSimpleAI_AlarmLimit(gIO, ref debugCmd, ChPM, 1, ref hValue);

            if (ret == 0)
            {
                txtHLimitPM.Text = hValue.ToString();
            }
            debugCmd = new CmdDebug("Get_PM_ChAlarmMode");
            ret = AIProtocol.GetAI_ChAlarmMode(gIO, ref debugCmd, ChPM, ref mode);
            if (ret == 0)
            {
                // The mode number is used directly as the combo index, which matches the Disable,
                // Momentary, Latch order.
                cboModePM.SelectedIndex = mode;
                // Any nonzero mode makes the method disable the DO panel at the end.
                if (mode != 0)
                    alarmEnabled = true;
            }

            if (ID.IndexOf("CL211") >= 0 || ID.IndexOf("CL213") >= 0)
            {
                debugCmd = new CmdDebug("Get_CO_High_AlarmLimit");
                ret = AIProtocol.GetSimpleAI_AlarmLimit(gIO, ref debugCmd, ChCO, 1, ref hValue);
                if (ret == 0)
                {
                    txtHLimitCO.Text = hValue.ToString();
                }
                debugCmd = new CmdDebug("Get_CO_ChAlarmMode");
                ret = AIProtocol.GetAI_ChAlarmMode(gIO, ref debugCmd, ChCO, ref mode);
                if (ret == 0)
                {
                    cboModeCO.SelectedIndex = mode;
                    if (mode != 0)
                        alarmEnabled = true;
                }
            }
            if (ID.IndexOf("CL212") >= 0 || ID.IndexOf("CL213") >= 0)
            {
                debugCmd = new CmdDebug("Get_CO2_High_AlarmLimit");
                ret = AIProtocol.GetSimpleAI_AlarmLimit(gIO, ref debugCmd, ChCO2, 1, ref hValue);

                if (ret == 0)
                {
                    txtHLimitCO2.Text = hValue.ToString();
                }
                debugCmd = new CmdDebug("Get_CO2_ChAlarmMode");
                ret = AIProtocol.GetAI_ChAlarmMode(gIO, ref debugCmd, ChCO2, ref mode);
                if (ret == 0)
                {
                    cboModeCO2.SelectedIndex = mode;
                    if (mode != 0)
                        alarmEnabled = true;
                }
            }
            //humidity high limit
            debugCmd = new CmdDebug("Get_Humidity_High_AlarmLimit");
            ret = AIProtocol.GetSimpleAI_AlarmLimit(gIO, ref debugCmd, ChHumid, 1, ref hValue);

            if (ret == 0)
            {
                txtHLimitHumid.Text = hValue.ToString();
            }
            //humidity low limit
            debugCmd = new CmdDebug("Get_Humidity_Low_AlarmLimit");
            ret = AIProtocol.GetSimpleAI_AlarmLimit(gIO, ref debugCmd, ChHumid, 0, ref lValue);

            if (ret == 0)
            {
                txtLLimitHumid.Text = lValue.ToString();
            }
            debugCmd = new CmdDebug("Get_Humidity_ChAlarmMode");
            ret = AIProtocol.GetAI_ChAlarmMode(gIO, ref debugCmd, ChHumid, ref mode);
            if (ret == 0)
            {
                cboModeHumid.SelectedIndex = mode;
                if (mode != 0)
                    alarmEnabled = true;
            }

            debugCmd = new CmdDebug("Get_Temperature_High_AlarmLimit");
            if (rdoC.Checked)
            {
                ret = AIProtocol.GetSimpleAI_AlarmLimit(gIO, ref debugCmd, ChTempC, 1, ref hValue);
                if (ret == 0)
                {
                    txtHLimitTemp.Text = hValue.ToString();
                }
                debugCmd = new CmdDebug("Get_Temperature_Low_AlarmLimit");
                ret = AIProtocol.GetSimpleAI_AlarmLimit(gIO, ref debugCmd, ChTempC, 0, ref lValue);
                if (ret == 0)
                {
                    txtLLimitTemp.Text = lValue.ToString();
                }
                debugCmd = new CmdDebug("Get_Temperature_ChAlarmMode");
                ret = AIProtocol.GetAI_ChAlarmMode(gIO, ref debugCmd, ChTempC, ref mode);
                if (ret == 0)
                {
                    cboModeTemp.SelectedIndex = mode;
                    if (mode != 0)
                        alarmEnabled = true;

                }
            }
            else
            {
                ret = AIProtocol.GetSimpleAI_AlarmLimit(gIO, ref debugCmd, ChTempF, 1, ref hValue);
                if (ret == 0)
                {
                    txtHLimitTemp.Text = hValue.ToString();
                }
                debugCmd = new CmdDebug("Get_Temperature_Low_AlarmLimit");
                ret = AIProtocol.GetSimpleAI_AlarmLimit(gIO, ref debugCmd, ChTempF, 0, ref lValue);
                if (ret == 0)
                {
                    txtLLimitTemp.Text = lValue.ToString();
                }
                debugCmd = new CmdDebug("Get_Temperature_ChAlarmMode");
                ret = AIProtocol.GetAI_ChAlarmMode(gIO, ref debugCmd, ChTempF, ref mode);
                if (ret == 0)
                {
                    cboModeTemp.SelectedIndex = mode;
                    if (mode != 0)
                        alarmEnabled = true;
                }
            }

            debugCmd = new CmdDebug("Get_Dew_High_AlarmLimit");
            if (rdoC.Checked)
            {
                ret = AIProtocol.GetSimpleAI_AlarmLimit(gIO, ref debugCmd, ChDewC, 1, ref hValue);

                if (ret == 0)
                {
                    txtHLimitDew.Text = hValue.ToString();
                }
                debugCmd = new CmdDebug("Get_Temperature_Low_AlarmLimit");
                ret = AIProtocol.GetSimpleAI_AlarmLimit(gIO, ref debugCmd, ChDewC, 0, ref lValue);
                if (ret == 0)
                {
                    txtLLimitDew.Text = lValue.ToString();
                }
                debugCmd = new CmdDebug("Get_Temperature_ChAlarmMode");
                ret = AIProtocol.GetAI_ChAlarmMode(gIO, ref debugCmd, ChDewC, ref mode);
                if (ret == 0)
                {
                    cboModeDew.SelectedIndex = mode;
                    if (mode != 0)
                        alarmEnabled = true;

                }
            }
            else
            {
                ret = AIProtocol.GetSimpleAI_AlarmLimit(gIO, ref debugCmd, ChDewF, 1, ref hValue);
                if (ret == 0)
                {
                    txtHLimitDew.Text = hValue.ToString();
                }
                debugCmd = new CmdDebug("Get_Dew_Low_AlarmLimit");
                ret = AIProtocol.GetSimpleAI_AlarmLimit(gIO, ref debugCmd, ChDewF, 0, ref lValue);
                if (ret == 0)
                {
                    txtLLimitDew.Text = lValue.ToString();
                }
                debugCmd = new CmdDebug("Get_Dew_ChAlarmMode");
                ret = AIProtocol.GetAI_ChAlarmMode(gIO, ref debugCmd, ChDewF, ref mode);
                if (ret == 0)
                {
                    cboModeDew.SelectedIndex = mode;
                    if (mode != 0)
                        alarmEnabled = true;
                }
            }
            debugCmd = new CmdDebug("GetBuzzerEnStatus");
            // The per-channel bytes in buzzerStatus decide the checkboxes; the array holds eight
            // entries, the length of the longest mapping.
            ret = AIProtocol.GetDLBuzzerEnStatus(gIO, ref debugCmd, ref status, buzzerStatus);
            // A checkbox listed twice ends up with the value at its later index; for the CL212
            // mapping, ckHTem follows entry 4 and ckHDew follows entry 6.
            for (short i = 0; i < buzzer.Length; i++)
            {
                if (buzzerStatus[i] == 1)
                    buzzer[i].Checked = true;
                else
                    buzzer[i].Checked = false;
            }
            // The DO panel stays usable only when no alarm mode read back as nonzero; a failed
            // mode read counts as not enabled.
            if (alarmEnabled)
                panelDO.Enabled = false;
            else
                panelDO.Enabled = true;
            return ret;
        }
        #endregion

        #region Alarm DO Settings

        /// <summary>
        /// Reads alarm, DIO and DO status and ticks ckDO when the alarm status is nonzero.
        /// activated is cleared around the update, so ckDO_CheckStateChanged does not write the
        /// change back to the module.
        /// </summary>
        public short GetAlarmDIOStatus()
        {
            short ret = 0;
            short dioStatus = 0;
            short almStatus = 0;
            short doStatus = 0;

            CmdDebug debugCmd = new CmdDebug("GetAlarmStatus_DIO");
            activated = false;
            ret = AIProtocol.GetSimpleAI_AlarmStatus_DIO(gIO, ref debugCmd, ref dioStatus, ref almStatus, ref doStatus);
            if (ret == 0)
            {
                if (almStatus > 0)
                {
                    ckDO.Checked = true;
                }
                else
                {
                    ckDO.Checked = false;
                }
            }
            // Restored after a failed read as well, since only the checkbox update depends on the
            // result.
            activated = true;
            return ret;
        }

        /// <summary>
        /// Reads high and low alarm flags for all channels (channel -1) and colors each alarm label
        /// red when its flag is set and white when clear. If the read fails the labels keep their
        /// colors, which start red as set in InitializeComponent.
        /// </summary>
        private void GetAIAlarmON()
        {
            short ret = 0;
            short almStatus = 0;
            short doStatus = 0;
            // Indexing by channel needs AICh to exceed the largest channel number used; for CL213
            // that is ChDewF = 7, so at least 8.
            byte[] highAlarms=new byte[AICh];
            byte[] lowAlarms = new byte[AICh];

            CmdDebug debugCmd = new CmdDebug("GetAIAlarmON_HiLo");
            // Clearing activated also mutes OnConfigEvent and OnExceptionMessage while the read
            // runs.
            activated = false;

            ret = AIProtocol.GetAIAlarmON_HiLo(gIO, ref debugCmd, -1, ref almStatus, ref doStatus, highAlarms, lowAlarms);
            if (ret == 0)
            {
                if (highAlarms[ChPM] > 0)
                {
                    lbHAlarmPM.BackColor = Color.Red;
                }
                else
                {
                    lbHAlarmPM.BackColor = Color.White;
                }
                if (ID.IndexOf("CL211") >= 0 || ID.IndexOf("CL213") >= 0)
                {
                    if (highAlarms[ChCO] > 0)
                    {
                        lbHAlarmCO.BackColor = Color.Red;
                    }
                    else
                    {
                        lbHAlarmCO.BackColor = Color.White;
                    }
                }
                if (ID.IndexOf("CL212") >= 0 || ID.IndexOf("CL213") >= 0)
                {
                    if (highAlarms[ChCO2] > 0)
                    {
                        lbHAlarmCO2.BackColor = Color.Red;
                    }
                    else
                    {
                        lbHAlarmCO2.BackColor = Color.White;
                    }
                }

                if (highAlarms[ChHumid] > 0)
                {
                    lbHAlarmHumid.BackColor = Color.Red;
                }
                else
                {
                    lbHAlarmHumid.BackColor = Color.White;
                }
                if (lowAlarms[ChHumid] > 0)
                {
                    lbLAlarmHumid.BackColor = Color.Red;
                }
                else
                {
                    lbLAlarmHumid.BackColor = Color.White;
                }

                if (rdoC.Checked)
                {
                    if (highAlarms[ChTempC] > 0)
                    {
                        lbHAlarmTemp.BackColor = Color.Red;
                    }
                    else
                    {
                        lbHAlarmTemp.BackColor = Color.White;
                    }
                    if (lowAlarms[ChTempC] > 0)
                    {
                        lbLAlarmTemp.BackColor = Color.Red;
                    }
                    else
                    {
                        lbLAlarmTemp.BackColor = Color.White;
                    }

                    if (highAlarms[ChDewC] > 0)
                    {
                        lbHAlarmDew.BackColor = Color.Red;
                    }
                    else
                    {
                        lbHAlarmDew.BackColor = Color.White;
                    }
                    if (lowAlarms[ChDewC] > 0)
                    {
                        lbLAlarmDew.BackColor = Color.Red;
                    }
                    else
                    {
                        lbLAlarmDew.BackColor = Color.White;
                    }
                }
                else
                {
                    if (highAlarms[ChTempF] > 0)
                    {
                        lbHAlarmTemp.BackColor = Color.Red;
                    }
                    else
                    {
                        lbHAlarmTemp.BackColor = Color.White;
                    }
                    if (lowAlarms[ChTempF] > 0)
                    {
                        lbLAlarmTemp.BackColor = Color.Red;
                    }
                    else
                    {
                        lbLAlarmTemp.BackColor = Color.White;
                    }

                    if (highAlarms[ChDewF] > 0)
                    {
                        lbHAlarmDew.BackColor = Color.Red;
                    }
                    else
                    {
                        lbHAlarmDew.BackColor = Color.White;
                    }
                    if (lowAlarms[ChDewF] > 0)
                    {
                        lbLAlarmDew.BackColor = Color.Red;
                    }
                    else
                    {
                        lbLAlarmDew.BackColor = Color.White;
                    }
                }
            }

            activated = true;
        }

        #endregion
        #region System Setting

        /// <summary>
        /// The first click unlocks the System panel and turns the button into Apply. Apply writes
        /// the buzzer time and, only if that succeeds, locks the panel and reloads the value from
        /// the module. A rejected or failed write leaves the panel in edit mode.
        /// </summary>
        private void btnEdit_Click(object sender, EventArgs e)
        {
            if (!editable)
            {
                editable = true;
                btnEdit.Text = "Apply";
                panelSys.Enabled = editable;
            }
            else
            {
                if (UpdateSystem())
                {
                    btnEdit.Text = "Edit";
                    editable = false;
                    panelSys.Enabled = editable;
                    LoadSystem();
                }
            }
        }
        /// <summary>
        /// Sends the buzzer-on-alarm time: the typed seconds when the first option is chosen, else
        /// 251. It returns false without sending when the text is not a 16-bit integer or exceeds
        /// 250.
        /// </summary>
        private bool UpdateSystem()
        {
            bool changed = false;
            short ret = 0;

            CmdDebug debugCmd = new CmdDebug("SetBuzzerInterval");

            short interval = 0;
            // 251 lies just above the 250-second ceiling, and LoadSystem reads any value above 250
            // back as Continuously.
            if (cboBuzzer.SelectedIndex == 0)
            {
                if (!Int16.TryParse(txtBuzzer.Text, out interval) || interval > 250)
                    return changed;
                ret = AIProtocol.SetDL30xBuzzer(gIO, ref debugCmd, interval);
            }
            else
                ret = AIProtocol.SetDL30xBuzzer(gIO, ref debugCmd, 251);
            if (ret == 0)
            {
                changed = true;
            }
            return changed;
        }
        /// <summary>
        /// Reads the buzzer time and picks the combo entry: above 250 selects Continuously and
        /// hides the seconds box, otherwise the seconds are shown. If the read fails the interval
        /// stays 0, so 0 seconds is shown.
        /// </summary>
        private void LoadSystem()
        {
            short ret = 0;
            short buzzerInterval = 0;

            CmdDebug debugCmd = new CmdDebug("GetBuzzerInterval");
            ret = AIProtocol.GetDL30xBuzzer(gIO, ref debugCmd, ref buzzerInterval);
            if (buzzerInterval > 250)
            {
                txtBuzzer.Visible = false;
                lbSec.Visible = false;
                // Setting SelectedIndex also fires cboBuzzer_SelectedIndexChanged, which applies
                // the same visibility.
                cboBuzzer.SelectedIndex = 1;

            }
            else
            {
                txtBuzzer.Visible = true;
                lbSec.Visible = true;
                cboBuzzer.SelectedIndex = 0;
                txtBuzzer.Text = buzzerInterval.ToString();
            }
        }
        #endregion

        /// <summary>
        /// Copies the current DO bits into the power-on bits and writes both masks; the safe bits
        /// keep their current values.
        /// </summary>
        private void btnPowerOn_Click(object sender, EventArgs e)
        {
            int i = 0;
            for (i = 0; i < DOCh; i++)
            {
                powerOnBit[i] = doBit[i];
            }
            SetPowerOnSafeValue();
        }

        /// <summary>
        /// Copies the current DO bits into the safe bits and writes both masks; the power-on bits
        /// keep their current values.
        /// </summary>
        private void btnSafeValue_Click(object sender, EventArgs e)
        {
            int i = 0;
            for (i = 0; i < DOCh; i++)
            {
                safeBit[i] = doBit[i];
            }
            SetPowerOnSafeValue();
        }
        /// <summary>
        /// Packs powerOnBit and safeBit into masks with channel i at bit i and writes both in one
        /// call, so setting one value re-sends the other as held in memory. The cached masks change
        /// only on success. Example: one channel with powerOnBit {1} and safeBit {0} sends 1 and 0.
        /// </summary>
        private short SetPowerOnSafeValue()
        {
            short ret = 0;
            CmdDebug debugCmd = new CmdDebug("SetPower_Safe_AI");
            ushort powerOnValue = 0;
            ushort safeValue = 0;

            for (int i = 0; i < DOCh; i++)
            {
                powerOnValue = (ushort)(powerOnValue + (powerOnBit[i] << i));
            }

            for (int i = 0; i < DOCh; i++)
            {
                safeValue = (ushort)(safeValue + (safeBit[i] << i));
            }

            ret = AIProtocol.SetPower_Safe_AI(gIO, ref debugCmd, powerOnValue, safeValue);
            if (ret == 0)
            {
                this.powerONValue = powerOnValue;
                this.safeValue = safeValue;
            }
            return ret;
        }
        /// <summary>
        /// Reads both masks, caches them and splits them into powerOnBit and safeBit, then shows
        /// the bit chosen by rdo_PO or rdo_SA in ckDO. The cache and bits are replaced whatever the
        /// return code.
        /// </summary>
        private short GetPowerOnSafeConfig()
        {
            short ret = 0;
            UInt16 powerOnValue = 0;
            UInt16 safeValue = 0;
            CmdDebug debugCmd = new CmdDebug("GetPower_Safe_AI");
            ret = AIProtocol.GetPower_Safe_AI(gIO, ref debugCmd, ref powerOnValue, ref safeValue);

            this.powerONValue = powerOnValue;
            this.safeValue = safeValue;

            Protocol.toBinary(powerOnValue, gIO.module.doCh, powerOnBit);
            Protocol.toBinary(safeValue, gIO.module.doCh, safeBit);

            // ckDO is set once per channel, so the last channel's bit remains. These changes are
            // not sent to the module, because ckDO_CheckStateChanged acts only while rdo_DO is
            // checked, and this path runs only when it is not.
            for (short i = 0; i < DOCh; i++)
            {
                if (rdo_PO.Checked)
                {
                    if (powerOnBit[i] == 1)
                        ckDO.Checked = true;
                    else

                        ckDO.Checked = false;
                }
                else if (rdo_SA.Checked)
                {
                    if (safeBit[i] == 1)
                        ckDO.Checked = true;
                    else

                        ckDO.Checked = false;
                }

            }

            return ret;

        }

        /// <summary>
        /// Sends a manual DO change to the module only when polling is not updating the box
        /// (activated), the DO panel is enabled (no alarm mode active) and live DO is selected.
        /// Only channel 0 is driven.
        /// </summary>
        private void ckDO_CheckStateChanged(object sender, EventArgs e)
        {

            if (activated)
            {
                if (panelDO.Enabled)
                {
                    if (rdo_DO.Checked)
                    {
                        short channel = 0;
                        short ret = 0;
                        CmdDebug debugCmd = new CmdDebug("");
                        debugCmd = new CmdDebug("AI_DOOutput");
                        short status = 0;

                        if (ckDO.Checked)
                            doBit[channel] = 1;
                        else
                            doBit[channel] = 0;
                        // With a nonzero protocol the single channel is written. Otherwise all
                        // bits are packed into one mask with channel i at bit i (doBit {1} gives
                        // 1) and written with channel -1.
                        if (gIO.useProtocol > 0)
                            ret = AIProtocol.SetAI_DOOutput(gIO, ref debugCmd, channel, doBit[channel]);
                        else
                        {
                            for (int i = 0; i < DOCh; i++)
                            {
                                status = (short)(status + (doBit[i] << i));
                            }

                            ret = AIProtocol.SetAI_DOOutput(gIO, ref debugCmd, -1, status);
                        }
                    }
                }
            }
        }
        #region UpdateData
        /// <summary>
        /// Called on every monitor pass. In live DO mode it enables the set buttons and reads the
        /// alarm state; in power-on or safe mode it disables them and shows the stored bit. The
        /// last branch covers the case where no radio button is checked.
        /// </summary>
        public void UpdateAlarmDO()
        {
            if (rdo_DO.Checked)
            {
                btnPowerOn.Enabled = true;
                btnSafeValue.Enabled = true;
                GetAlarmDIOStatus();
            }
            else if (rdo_PO.Checked || rdo_SA.Checked)
            {
                btnPowerOn.Enabled = false;
                btnSafeValue.Enabled = false;
                GetPowerOnSafeConfig();
            }
            else
            {
                GetAlarmDIOStatus();
            }
        }
        #endregion
        #region Offset
        /// <summary>
        /// Adds the selected step to the value now in the text box, sends it, and re-reads it on
        /// success so the box shows what the module stored. Example: 1.5 becomes 2.5 with step 1,
        /// or 1.6 with step 0.1. Unparsable text sends nothing.
        /// </summary>
        private void btnHumidityUp_Click(object sender, EventArgs e)
        {
            double value = 0;
            if (!Utility.TryStr2Double(txtHumidityOffset.Text, out value))
                return;
            short ret;
            CmdDebug debugCmd;
            if (rdo1.Checked)
                value++;
            else
                value = value + 0.1;
            ret = 0;
            debugCmd = new CmdDebug("SetHumidityOffset");
            ret = AIProtocol.SetDL30xHumidityOffset(gIO, ref debugCmd, value);
            if (ret == 0)
            {
                GetHumidityOffset();
            }
        }

        /// <summary>
        /// Refreshes the humidity offset box only when the read succeeds.
        /// </summary>
        private void GetHumidityOffset()
        {
            short ret = 0;
            double value = 0;
            CmdDebug debugCmd = new CmdDebug("");
            ret = AIProtocol.GetDL30xHumidityOffset(gIO, ref debugCmd, ref value);
            if (ret == 0)
            {

                txtHumidityOffset.Text = Utility.Double2Str(value, 3, 2);
            }
        }

        /// <summary>
        /// Works like btnHumidityUp_Click but subtracts the step, so 1.5 becomes 0.5 with step 1.
        /// </summary>
        private void btnHumidityDown_Click(object sender, EventArgs e)
        {
            double value = 0;
            if (!Utility.TryStr2Double(txtHumidityOffset.Text, out value))
                return;
            short ret;
            CmdDebug debugCmd;
            if (rdo1.Checked)
                value--;
            else
                value = value - 0.1;
            ret = 0;
            debugCmd = new CmdDebug("SetHumidityOffset");
            ret = AIProtocol.SetDL30xHumidityOffset(gIO, ref debugCmd, value);
            if (ret == 0)
            {
                GetHumidityOffset();
            }
        }

        /// <summary>
        /// Same step and read-back logic as the humidity buttons, applied to the temperature
        /// offset.
        /// </summary>
        private void btnTemperatureUp_Click(object sender, EventArgs e)
        {
            double value = 0;
            if (!Utility.TryStr2Double(txtTemperatureOffset.Text, out value))
                return;
            short ret;
            CmdDebug debugCmd;
            if (rdo1.Checked)
                value++;
            else
                value = value + 0.1;
            ret = 0;
            debugCmd = new CmdDebug("SetHumidityOffset");
            ret = AIProtocol.SetDL30xTemperatureOffset(gIO, ref debugCmd, value);
            if (ret == 0)
            {
                GetTemperatureOffset();
            }
        }
        private void GetTemperatureOffset()
        {
            short ret = 0;
            double value = 0;
            CmdDebug debugCmd = new CmdDebug("GetTemperatureOffset");
            ret = AIProtocol.GetDL30xTemperatureOffset(gIO, ref debugCmd, ref value);
            if (ret == 0)
            {
                txtTemperatureOffset.Text = Utility.Double2Str(value, 3, 2);
            }
        }

        /// <summary>
        /// Subtracting counterpart of btnTemperatureUp_Click.
        /// </summary>
        private void btnTemperatureDown_Click(object sender, EventArgs e)
        {
            double value = 0;
            if (!Utility.TryStr2Double(txtTemperatureOffset.Text, out value))
                return;
            short ret;
            CmdDebug debugCmd;
            if (rdo1.Checked)
                value--;
            else
                value = value - 0.1;
            ret = 0;
            debugCmd = new CmdDebug("SetHumidityOffset");
            ret = AIProtocol.SetDL30xTemperatureOffset(gIO, ref debugCmd, value);
            if (ret == 0)
            {
                GetTemperatureOffset();
            }
        }


        #endregion
        #region Clear Hi/Lo

        /// <summary>
        /// Uses the button's Tag, set in InitializeComponent, to pick the channel and sends a latch
        /// clear with 1 for the high side; temperature and dew clear the channel of the current
        /// scale. A Tag that matches no case sends nothing.
        /// </summary>
        private void Clear_High_Latch(object sender, EventArgs e)
        {
            string btn = ((Button)sender).Tag.ToString();
            short ret = 0;
            CmdDebug debugCmd = new CmdDebug("");
            switch (btn)
            {
                case "PM":
                    debugCmd = new CmdDebug("Clear_PM_High_Latch");
                    ret = AIProtocol.ClearAI_AlarmLatch(gIO, ref debugCmd, 1, ChPM);
                    break;
                case "CO":
                    debugCmd = new CmdDebug("Clear_CO_High_Latch");
                    ret = AIProtocol.ClearAI_AlarmLatch(gIO, ref debugCmd, 1, ChCO);
                    break;
                case "CO2":
                    debugCmd = new CmdDebug("Clear_CO2_High_Latch");
                    ret = AIProtocol.ClearAI_AlarmLatch(gIO, ref debugCmd, 1, ChCO2);
                    break;
                case "Humidity":
                    debugCmd = new CmdDebug("Clear_Humidity_High_Latch");
                    ret = AIProtocol.ClearAI_AlarmLatch(gIO, ref debugCmd, 1, ChHumid);
                    break;
                case "Temperature":
                    if (rdoC.Checked)
                    {
                        debugCmd = new CmdDebug("Clear_Temperature_High_Latch");
                        ret = AIProtocol.ClearAI_AlarmLatch(gIO, ref debugCmd, 1, ChTempC);
                    }
                    else
                    {
                        debugCmd = new CmdDebug("Clear_Temperature_High_Latch");
                        ret = AIProtocol.ClearAI_AlarmLatch(gIO, ref debugCmd, 1, ChTempF);
                    }
                    break;
                case "Dew":
                    if (rdoC.Checked)
                    {
                        debugCmd = new CmdDebug("Clear_Dew_High_Latch");
                        ret = AIProtocol.ClearAI_AlarmLatch(gIO, ref debugCmd, 1, ChDewC);
                    }
                    else
                    {
                        debugCmd = new CmdDebug("Clear_Dew_High_Latch");
                        ret = AIProtocol.ClearAI_AlarmLatch(gIO, ref debugCmd, 1, ChDewF);
                    }
                    break;
            }
        }

        /// <summary>
        /// Same scheme with 0 for the low side; the low-latch buttons carry only the Humidity,
        /// Temperature and Dew tags.
        /// </summary>
        private void Clear_Low_Latch(object sender, EventArgs e)
        {
            string btn = ((Button)sender).Tag.ToString();
            short ret = 0;
            CmdDebug debugCmd = new CmdDebug("");
            switch (btn)
            {
                case "PM":
                    debugCmd = new CmdDebug("Clear_PM_Low_Latch");
                    ret = AIProtocol.ClearAI_AlarmLatch(gIO, ref debugCmd, 0, ChPM);
                    break;
                case "CO2":
                    debugCmd = new CmdDebug("Clear_CO2_Low_Latch");
                    ret = AIProtocol.ClearAI_AlarmLatch(gIO, ref debugCmd, 0, ChCO2);
                    break;
                case "Humidity":
                    debugCmd = new CmdDebug("Clear_Humidity_Low_Latch");
                    ret = AIProtocol.ClearAI_AlarmLatch(gIO, ref debugCmd, 0, ChHumid);
                    break;
                case "Temperature":
                    if (rdoC.Checked)
                    {
                        debugCmd = new CmdDebug("Clear_Temperature_Low_Latch");
                        ret = AIProtocol.ClearAI_AlarmLatch(gIO, ref debugCmd, 0, ChTempC);
                    }
                    else
                    {
                        debugCmd = new CmdDebug("Clear_Temperature_Low_Latch");
                        ret = AIProtocol.ClearAI_AlarmLatch(gIO, ref debugCmd, 0, ChTempF);
                    }
                    break;
                case "Dew":
                    if (rdoC.Checked)
                    {
                        debugCmd = new CmdDebug("Clear_Dew_Low_Latch");
                        ret = AIProtocol.ClearAI_AlarmLatch(gIO, ref debugCmd, 0, ChDewC);
                    }
                    else
                    {
                        debugCmd = new CmdDebug("Clear_Dew_Low_Latch");
                        ret = AIProtocol.ClearAI_AlarmLatch(gIO, ref debugCmd, 0, ChDewF);
                    }
                    break;
            }

        }

        #endregion

        /// <summary>
        /// Shows the Celsius or Fahrenheit unit pictures for temperature and dew point, which sit
        /// at the same positions, according to rdoC.
        /// </summary>
        private void SelectDisplayFormat(object sender, EventArgs e)
        {
            if (rdoC.Checked)
            {
                picDT.Visible = true;
                picDTF.Visible = false;
                picT.Visible = true;
                picTF.Visible = false;
            }
            else
            {
                picDT.Visible = false;
                picDTF.Visible = true;
                picT.Visible = false;
                picTF.Visible = true;
            }
        }

        /// <summary>
        /// Hides the seconds box and its label when Continuously (index 1) is chosen.
        /// </summary>
        private void cboBuzzer_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (cboBuzzer.SelectedIndex == 1)
            {
                txtBuzzer.Visible = false;
                lbSec.Visible = false;
            }
            else
            {
                txtBuzzer.Visible = true;
                lbSec.Visible = true;
            }
        }
        /// <summary>
        /// Shared handler for the PM +/- buttons: Tag "0" adds the step and any other Tag subtracts
        /// it. For example, offset 10 with step 1 and the - button sends 9. The box is refreshed
        /// from the module only on success.
        /// </summary>
        private void SetPMOffset(object sender, EventArgs e)
        {
            double value = 0;
            if (!Utility.TryStr2Double(txtPMOffset.Text, out value))
                return;
            string type = ((Button)sender).Tag.ToString();
            short ret;
            CmdDebug debugCmd;
            // The nested if/else pairs bind innermost first, so the outer else belongs to the Tag
            // test and the inner ones to rdo1.
            if (type == "0")
                if (rdo1.Checked)
                    value++;
                else
                    value = value + 0.1;
            else
                if (rdo1.Checked)
                    value--;
                else
                    value = value - 0.1;

            ret = 0;
            debugCmd = new CmdDebug("SetHumidityOffset");
            ret = AIProtocol.SetPM25Offset(gIO, ref debugCmd, value);
            if (ret == 0)
            {
                GetPMOffset();
            }
        }

        /// <summary>
        /// Refreshes the PM offset box only when the read succeeds; frmCL212_Load calls it once.
        /// </summary>
        private void GetPMOffset()
        {
            short ret = 0;
            double value = 0;
            CmdDebug debugCmd = new CmdDebug("");
            ret = AIProtocol.GetPM25Offset(gIO, ref debugCmd, ref value);
            if (ret == 0)
            {

                txtPMOffset.Text = Utility.Double2Str(value, 3, 0);
            }
        }
        /// <summary>
        /// Same Tag and step scheme as SetPMOffset, applied to the CO2 offset.
        /// </summary>
        private void SetCO2Offset(object sender, EventArgs e)
        {
            double value = 0;
            if (!Utility.TryStr2Double(txtCO2Offset.Text, out value))
                return;
            string type = ((Button)sender).Tag.ToString();
            short ret;
            CmdDebug debugCmd;
            if (type == "0")
                if (rdo1.Checked)
                    value++;
                else
                    value = value + 0.1;
            else
                if (rdo1.Checked)
                    value--;
                else
                    value = value - 0.1;

            ret = 0;
            debugCmd = new CmdDebug("SetCO2Offset");
            ret = AIProtocol.SetCO2Offset(gIO, ref debugCmd, value);
            if (ret == 0)
            {
                GetCO2Offset();
            }
        }

        private void GetCO2Offset()
        {
            short ret = 0;
            double value = 0;
            CmdDebug debugCmd = new CmdDebug("");
            ret = AIProtocol.GetCO2Offset(gIO, ref debugCmd, ref value);
            if (ret == 0)
            {

                txtCO2Offset.Text = Utility.Double2Str(value, 3, 0);
            }
        }
        /// <summary>
        /// Same Tag and step scheme as SetPMOffset, applied to the CO offset.
        /// </summary>
        private void SetCOOffset(object sender, EventArgs e)
        {
            double value = 0;
            if (!Utility.TryStr2Double(txtCOOffset.Text, out value))
                return;
            string type = ((Button)sender).Tag.ToString();
            short ret;
            CmdDebug debugCmd;
            if (type == "0")
                if (rdo1.Checked)
                    value++;
                else
                    value = value + 0.1;
            else
                if (rdo1.Checked)
                    value--;
                else
                    value = value - 0.1;

            ret = 0;
            debugCmd = new CmdDebug("SetCOOffset");
            ret = AIProtocol.SetCOOffset(gIO, ref debugCmd, value);
            if (ret == 0)
            {
                GetCOOffset();
            }
        }

        private void GetCOOffset()
        {
            short ret = 0;
            double value = 0;
            CmdDebug debugCmd = new CmdDebug("");
            ret = AIProtocol.GetCOOffset(gIO, ref debugCmd, ref value);
            if (ret == 0)
            {

                txtCOOffset.Text = Utility.Double2Str(value, 3, 0);
            }
        }

        #region Initial

        /// <summary>
        /// Selects Celsius before any read, so the alarm and value paths start on the Celsius
        /// channels. It then loads the alarm settings, buzzer time and the offsets for the gases
        /// the model has, sets the title and fills the About list.
        /// </summary>
        private void frmCL212_Load(object sender, EventArgs e)
        {
            rdoC.Checked = true;
            LoadConfig(gIO);
            LoadSystem();
            GetTemperatureOffset();
            GetHumidityOffset();
            GetPMOffset();
            // A CL213 ID contains neither CL212 nor CL211, so it reaches the last branch and reads
            // both gas offsets.
            if (ID.IndexOf("CL212") >= 0)
                GetCO2Offset();
            else if (ID.IndexOf("CL211") >= 0)
                GetCOOffset();
            else if (ID.IndexOf("CL213") >= 0)
            {
                GetCO2Offset();
                GetCOOffset();
            }

            // The firmware appears as four hex digits (261 gives 0105); a local offline session
            // leaves it out of the title.
            if (gIO.isRemote)
                this.Text = ID + " Firmware[" + string.Format("{0:X4}", Firmware) + "] [Offline Configuration]";
            else if (gIO.isOffline && !gIO.isRemote)
                this.Text = ID + " [Offline Configuration]";
            else
                this.Text = ID + " Firmware[" + string.Format("{0:X4}", Firmware) + "]";

            // rdo1 makes 1 the default offset step.
            rdo1.Checked = true;
            rdoC.Checked = true;
            // Places the button 30 pixels in from the right and bottom edges of the configuration
            // tab.
            btnSetting.Location = new Point(this.tbConfiguration.Width - btnSetting.Width - 30, this.tbConfiguration.Bottom - btnSetting.Height - 30);
            lstAbout.Items.Add(assemName + ".dll Version :" + assemVer);
            lstAbout.Items.Add(ioConfig.assemName + ".dll Version :" + ioConfig.assemVer);
            lstAbout.Items.Add(wdt.assemName + ".dll Version :" + wdt.assemVer);
            lstAbout.Items.Add("Protocol Version :" + ioConfig.protoVer);
        }

        /// <summary>
        /// Fires whenever the scale pair changes; together with rdoF_CheckedChanged it leaves only
        /// one of the overlapping picture pairs visible.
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

        #endregion

        /// <summary>
        /// Starts the monitor once. The timer is disabled before RunMonitor so no further tick
        /// arrives during its DoEvents calls, and this call blocks until the loop stops.
        /// </summary>
        private void timer1_Tick(object sender, EventArgs e)
        {
            if (!timerStarted)
            {
                runFlag = true;
                timer1.Enabled = false;
                RunMonitor();
                // Set only after RunMonitor returns; until then the disabled timer is what
                // prevents re-entry.
                timerStarted = true;
            }

        }

        /// <summary>
        /// Acts only on the first activation: it opens the message gate, enables the timer and
        /// notifies EventCenter with the window handle.
        /// </summary>
        private void frmCL212_Activated(object sender, EventArgs e)
        {
            if (!frmActivated)
            {
                frmActivated = true;
                activated = true;
                timer1.Enabled = true;
                EventCenter.FormActivated(ID, this.Handle);
            }
        }

        /// <summary>
        /// Stops the loop and the timer, saves the logged protocol commands when protocol logging
        /// is on (to a CSV named from ID and hex firmware, for example CL212_0105.csv), and removes
        /// the EventCenter handlers. Removing with new delegate instances works because delegates
        /// compare equal by target and method.
        /// </summary>
        private void frmCL212_Closing(object sender, CancelEventArgs e)
        {
            // RunMonitor reads runFlag at the top of its loop, after the current pass's DoEvents
            // returns.
            runFlag = false;
            activated = false;
            frmActivated = false;
            timerStarted = false;
            timer1.Enabled = false;
            if (Utility.LogProtocol)
            {
                gIO.SaveServiceCmd(Document.logPath, ID + "_" + Firmware.ToString("X4") + ".csv", ID);
                ModTable.UpdateModbusRegisterSupportModuleList();
            }
            EventCenter.doConfigEvent -= new EventCenter.ConfigEventHandler(OnConfigEvent);
            EventCenter.ExceptionEvent -= new EventCenter.ExceptionHandler(OnExceptionMessage);
            EventCenter.ProtocolChangedEvent -= new EventCenter.ProtocolChangedHandler(OnProtocolChanged);

        }

    }
}
