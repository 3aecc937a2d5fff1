/*
 * Configures a remote I/O module from a dialog. The user picks a port, baud code, address and
 * module ID, may read the module to fill in its ID and firmware, then edits the configuration
 * offline and sends it. One CIO, marked remote, is shared by every button, and SetIO refreshes it
 * from the controls and reopens the port before each action. Results come back through
 * EventCenter's config event. The form subscribes to that event when built and unsubscribes when
 * closing, when it also closes the port.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;

namespace LANNOTRA
{
    // Remote I/O quick configuration: a module's configuration edited offline through its own
    // screen, saved as R0_<ID>.ini and sent to the module.
    public class RemoteConfig : System.Windows.Forms.Form, IPlugin
    {
        private System.Windows.Forms.Label lbComport;
        private System.Windows.Forms.ComboBox cboComport;
        private System.Windows.Forms.Label lbBaudrate;
        private System.Windows.Forms.ComboBox cboBaudrate;
        private System.Windows.Forms.Label lbAddress;
        private System.Windows.Forms.NumericUpDown txtAddress;
        private System.Windows.Forms.Button btnRead;
        private System.Windows.Forms.Label lbID;
        private System.Windows.Forms.ComboBox cboID;
        private System.Windows.Forms.RadioButton rdoDefault;
        private System.Windows.Forms.RadioButton rdoFile;
        private System.Windows.Forms.Button btnOpen;
        private System.Windows.Forms.TextBox txtComments;
        private System.Windows.Forms.Button btnEdit;
        private System.Windows.Forms.Button btnConfigure;
        private System.Windows.Forms.Label lbStatus;
        private iniComment ini;
        private CIO io = new CIO();

        public RemoteConfig()
        {
            io.isRemote = true;
            InitializeComponent();
            foreach (string port in IOAPI.GetPortList())
                cboComport.Items.Add(port);
            // Selects the saved search port, such as "COM3" for port 3. When that port is absent,
            // IndexOf gives -1 and the first port is used.
            cboComport.SelectedIndex = Math.Max(0, cboComport.Items.IndexOf("COM" + Utility.sOption.portNumber.ToString()));
            // Rates are listed from 115200 down to 1200, so list index i is baud code maxBaudCode
            // - i. Index 4 is code 6, which is 9600 baud.
            for (int j = Var.maxBaudCode; j >= Var.minBaudCode; j--)
                cboBaudrate.Items.Add(Var.BaudRateSelection[j].ToString());
            cboBaudrate.SelectedIndex = Var.maxBaudCode - 6;
            List<string>[] lists = { IOList.Load87KList(), IOList.Load7KList(), IOList.LoadTMList(), IOList.LoadZTList(), IOList.LoadBAList(), IOList.LoadOthers() };
            foreach (List<string> list in lists)
                foreach (string id in list)
                    cboID.Items.Add(id);
            // Matches rdoDefault, which starts checked.
            OffLineIO.useDefaultINI = true;
            EventCenter.doConfigEvent += new EventCenter.ConfigEventHandler(OnConfigEvent);
        }

        /// <summary>
        /// The form is disposed once it closes, so each Execute needs a new instance.
        /// </summary>
        public void Execute(CIO io, bool ifOffline)
        {
            ShowDialog();
            Dispose();
        }

        private void InitializeComponent()
        {
            this.lbComport = new System.Windows.Forms.Label();
            this.cboComport = new System.Windows.Forms.ComboBox();
            this.lbBaudrate = new System.Windows.Forms.Label();
            this.cboBaudrate = new System.Windows.Forms.ComboBox();
            this.lbAddress = new System.Windows.Forms.Label();
            this.txtAddress = new System.Windows.Forms.NumericUpDown();
            this.btnRead = new System.Windows.Forms.Button();
            this.lbID = new System.Windows.Forms.Label();
            this.cboID = new System.Windows.Forms.ComboBox();
            this.rdoDefault = new System.Windows.Forms.RadioButton();
            this.rdoFile = new System.Windows.Forms.RadioButton();
            this.btnOpen = new System.Windows.Forms.Button();
            this.txtComments = new System.Windows.Forms.TextBox();
            this.btnEdit = new System.Windows.Forms.Button();
            this.btnConfigure = new System.Windows.Forms.Button();
            this.lbStatus = new System.Windows.Forms.Label();
            this.ini = new iniComment(io);
            this.SuspendLayout();
            // 
            // lbComport
            // 
            this.lbComport.Location = new System.Drawing.Point(12, 12);
            this.lbComport.Name = "lbComport";
            this.lbComport.Size = new System.Drawing.Size(80, 20);
            this.lbComport.Text = "COM Port";
            // 
            // cboComport
            // 
            this.cboComport.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboComport.Location = new System.Drawing.Point(98, 9);
            this.cboComport.Name = "cboComport";
            this.cboComport.Size = new System.Drawing.Size(100, 21);
            // 
            // lbBaudrate
            // 
            this.lbBaudrate.Location = new System.Drawing.Point(220, 12);
            this.lbBaudrate.Name = "lbBaudrate";
            this.lbBaudrate.Size = new System.Drawing.Size(80, 20);
            this.lbBaudrate.Text = "Baud Rate";
            // 
            // cboBaudrate
            // 
            this.cboBaudrate.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboBaudrate.Location = new System.Drawing.Point(306, 9);
            this.cboBaudrate.Name = "cboBaudrate";
            this.cboBaudrate.Size = new System.Drawing.Size(100, 21);
            // 
            // lbAddress
            // 
            this.lbAddress.Location = new System.Drawing.Point(12, 42);
            this.lbAddress.Name = "lbAddress";
            this.lbAddress.Size = new System.Drawing.Size(80, 20);
            this.lbAddress.Text = "Address";
            // 
            // txtAddress
            // 
            this.txtAddress.Location = new System.Drawing.Point(98, 40);
            this.txtAddress.Maximum = new decimal(new int[] { 255, 0, 0, 0 });
            this.txtAddress.Name = "txtAddress";
            this.txtAddress.Size = new System.Drawing.Size(100, 20);
            this.txtAddress.Value = new decimal(new int[] { 1, 0, 0, 0 });
            // 
            // btnRead
            // 
            this.btnRead.Location = new System.Drawing.Point(220, 38);
            this.btnRead.Name = "btnRead";
            this.btnRead.Size = new System.Drawing.Size(186, 25);
            this.btnRead.Text = "Read Module";
            this.btnRead.Click += new System.EventHandler(this.btnRead_Click);
            // 
            // lbID
            // 
            this.lbID.Location = new System.Drawing.Point(12, 72);
            this.lbID.Name = "lbID";
            this.lbID.Size = new System.Drawing.Size(80, 20);
            this.lbID.Text = "Module ID";
            // 
            // cboID
            // 
            this.cboID.Location = new System.Drawing.Point(98, 69);
            this.cboID.Name = "cboID";
            this.cboID.Size = new System.Drawing.Size(100, 21);
            // 
            // rdoDefault
            // 
            this.rdoDefault.Checked = true;
            this.rdoDefault.Location = new System.Drawing.Point(12, 100);
            this.rdoDefault.Name = "rdoDefault";
            this.rdoDefault.Size = new System.Drawing.Size(186, 20);
            this.rdoDefault.Text = "Module defaults";
            this.rdoDefault.CheckedChanged += new System.EventHandler(this.rdoDefault_CheckedChanged);
            // 
            // rdoFile
            // 
            this.rdoFile.Location = new System.Drawing.Point(220, 100);
            this.rdoFile.Name = "rdoFile";
            this.rdoFile.Size = new System.Drawing.Size(90, 20);
            this.rdoFile.Text = "File";
            // 
            // btnOpen
            // 
            this.btnOpen.Location = new System.Drawing.Point(316, 98);
            this.btnOpen.Name = "btnOpen";
            this.btnOpen.Size = new System.Drawing.Size(90, 25);
            this.btnOpen.Text = "Open...";
            this.btnOpen.Click += new System.EventHandler(this.btnOpen_Click);
            // 
            // txtComments
            // 
            this.txtComments.Location = new System.Drawing.Point(12, 130);
            this.txtComments.Multiline = true;
            this.txtComments.Name = "txtComments";
            this.txtComments.ReadOnly = true;
            this.txtComments.Size = new System.Drawing.Size(394, 90);
            // 
            // btnEdit
            // 
            this.btnEdit.Location = new System.Drawing.Point(12, 228);
            this.btnEdit.Name = "btnEdit";
            this.btnEdit.Size = new System.Drawing.Size(186, 30);
            this.btnEdit.Text = "Edit Configuration";
            this.btnEdit.Click += new System.EventHandler(this.btnEdit_Click);
            // 
            // ini
            // 
            this.ini.Location = new System.Drawing.Point(12, 264);
            this.ini.Name = "ini";
            // 
            // btnConfigure
            // 
            this.btnConfigure.Location = new System.Drawing.Point(220, 228);
            this.btnConfigure.Name = "btnConfigure";
            this.btnConfigure.Size = new System.Drawing.Size(186, 30);
            this.btnConfigure.Text = "Configure";
            this.btnConfigure.Click += new System.EventHandler(this.btnConfigure_Click);
            // 
            // lbStatus
            // 
            this.lbStatus.Location = new System.Drawing.Point(12, 304);
            this.lbStatus.Name = "lbStatus";
            this.lbStatus.Size = new System.Drawing.Size(394, 40);
            // 
            // RemoteConfig
            // 
            this.ClientSize = new System.Drawing.Size(418, 350);
            this.Controls.Add(this.lbComport);
            this.Controls.Add(this.cboComport);
            this.Controls.Add(this.lbBaudrate);
            this.Controls.Add(this.cboBaudrate);
            this.Controls.Add(this.lbAddress);
            this.Controls.Add(this.txtAddress);
            this.Controls.Add(this.btnRead);
            this.Controls.Add(this.lbID);
            this.Controls.Add(this.cboID);
            this.Controls.Add(this.rdoDefault);
            this.Controls.Add(this.rdoFile);
            this.Controls.Add(this.btnOpen);
            this.Controls.Add(this.txtComments);
            this.Controls.Add(this.btnEdit);
            this.Controls.Add(this.ini);
            this.Controls.Add(this.btnConfigure);
            this.Controls.Add(this.lbStatus);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "RemoteConfig";
            this.Text = "Remote I/O quick configuration";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.RemoteConfig_FormClosing);
            this.ResumeLayout(false);
        }

        // The port, baud, address and module ID as picked; the port opened at that baud.
        private void SetIO()
        {
            // With no port picked, io keeps its previous settings and port.
            if (cboComport.SelectedIndex < 0)
                return;
            // The old port is closed first so that changing the port does not leave it open.
            IOAPI.uart_Close(io.usePort);
            // The port number follows the "COM" prefix: "COM12" gives 12.
            io.usePort = Convert.ToInt16(cboComport.Text.Substring(3));
            io.useBaudrate = Var.maxBaudCode - cboBaudrate.SelectedIndex;
            io.netAddress = (short)txtAddress.Value;
            // The port is used as DCON at the picked rate, with 8 data bits, no parity and 1 stop
            // bit.
            io.useProtocol = 0;
            io.module.ID = cboID.Text;
            IOModule.Load(io);
            IOAPI.uart_Open(io.usePort, Var.BaudRateSelection[io.useBaudrate], 8, 0, 1);
        }

        private void btnRead_Click(object sender, System.EventArgs e)
        {
            SetIO();
            string name = string.Empty;
            short err = Protocol.GetModuleName(io, ref name);
            // A nonzero code is shown as its ErrorCodeStr text and nothing more is read.
            if (err != 0)
            {
                lbStatus.Text = Var.ErrorCodeStr[err];
                return;
            }
            // The name read from the module replaces the typed ID, and module data is reloaded
            // before the firmware and configuration are read.
            cboID.Text = name;
            io.module.ID = name;
            IOModule.Load(io);
            byte cc = 0;
            CmdDebug dbg = new CmdDebug("GetModuleConfig");
            Protocol.GetModuleFirmware(io, ref io.module.Firmware);
            Protocol.GetModuleConfig(io, ref dbg, ref io.TT, ref cc, ref io.FF);
            lbStatus.Text = name + " Firmware[" + io.module.Firmware + "]";
        }

        private void rdoDefault_CheckedChanged(object sender, System.EventArgs e)
        {
            OffLineIO.useDefaultINI = rdoDefault.Checked;
        }

        private void btnOpen_Click(object sender, System.EventArgs e)
        {
            OpenFileDialog dlg = new OpenFileDialog();
            dlg.Filter = "INI ini files|R0_*.ini";
            dlg.InitialDirectory = Document.remoteConfigPath;
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                Document.remoteConfigPath = Path.GetDirectoryName(dlg.FileName);
                OffLineIO.oldFile = Path.GetFileName(dlg.FileName);
                // Checking rdoFile unchecks rdoDefault in the same radio group. rdoDefault's
                // handler then sets useDefaultINI to false.
                rdoFile.Checked = true;
                OffLineIO.StartConfig(io, Document.remoteConfigPath);
                txtComments.Lines = OffLineIO.LoadRemoteComment(Document.remoteConfigPath, OffLineIO.oldFile).ToArray();
            }
            dlg.Dispose();
        }

        private void btnEdit_Click(object sender, System.EventArgs e)
        {
            SetIO();
            OffLineIO.Edit(io, Document.remoteConfigPath);
        }

        private void btnConfigure_Click(object sender, System.EventArgs e)
        {
            SetIO();
            lbStatus.Text = string.Empty;
            // Sends through the iniComment control, which is built over this same io.
            ini.ToRemote();
        }

        private void OnConfigEvent(int grade, string title, string message)
        {
            lbStatus.Text = title + "==>" + message;
        }

        private void RemoteConfig_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
        {
            // A new delegate for the same method and instance removes the one added in the
            // constructor. Without this, the static event would keep writing to this closed form.
            EventCenter.doConfigEvent -= new EventCenter.ConfigEventHandler(OnConfigEvent);
            IOAPI.uart_Close(io.usePort);
        }
    }
}
