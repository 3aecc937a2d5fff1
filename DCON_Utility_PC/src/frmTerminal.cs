/*
 * Lets the user type a DCON, Modbus RTU or Modbus ASCII command, send it over a serial port and
 * read the reply in txtRec. frmTerminal_Load fills the combo boxes from LANNOTRA.Var tables and
 * calls ChangePortOption, which sets the window up either for backplane slots or for addressed
 * modules. Picking a port, model, module and command then flows down the chain cboComport,
 * cboModel, cboIOList, lstCmd, and the chosen command lands in txtCmd. Enter or the Send button
 * calls SendCmd, which copies the combo settings into the shared io object, opens the UART, runs
 * the command and closes the port again. The handlers share io, cmdDebug, port, slotOffset and
 * needChangeToSlot, and EventCenter messages go into lstEvent only after the form has been
 * activated.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace DCON_Utility_PC
{
    /// <summary>
    /// Terminal window that sends one command at a time over a serial port and shows the reply.
    /// Settings are read from the combo boxes on every send, and the port is opened and closed
    /// around each command.
    /// </summary>
    public class frmTerminal : System.Windows.Forms.Form
    {
        /// <summary>
        /// Added to a slot combo index to get the backplane slot number. With an offset of 1, index
        /// 0 is slot 1.
        /// </summary>
        private byte slotOffset = 0;
        private System.ComponentModel.IContainer components = null;

        private ComboBox cboSlot;
        private ComboBox cboTimeout;
        private Label label2;
        private ComboBox cboComport;
        private Label lbTimeUnit;
        private Label lbRec;
        private Label lbCmd;
        private TextBox txtRec;
        private Label lbSlot;
        private Button btnSendCmd;
        private ListBox lstCmd;
        private TextBox txtCmd;
        private Label lbTimeout;
        private Label lbParity;
        private Label lbChecksum;
        private Label lbBaudrate;
        private Label lbProtocol;
        private ComboBox cboChecksum;
        private ComboBox cboParity;
        private ComboBox cboProtocol;
        private ComboBox cboBaudrate;
        private Button btnSaveEvent;
        private ListBox lstEvent;
        private Button btnClrRec;
        private ComboBox cboIOList;
        private Label lbSelIO;
        private ComboBox cboModel;
        /// <summary>
        /// Set by the first Activated event and never cleared. Until then, the EventCenter handlers
        /// and cboComport_SelectedIndexChanged do nothing, so setup done in Load fires no port
        /// change or message box.
        /// </summary>
        private bool activated = false;
        /// <summary>
        /// Shared by every send. It holds the last command and the last raw and decoded reply that
        /// the result box shows.
        /// </summary>
        LANNOTRA.CmdDebug cmdDebug = new LANNOTRA.CmdDebug("");
        /// <summary>
        /// Shared settings object passed to every command call. The combo handlers write the
        /// address, module ID, protocol and baud index into it, and SendCmd overwrites the serial
        /// settings before each send.
        /// </summary>
        LANNOTRA.CIO io = new LANNOTRA.CIO();
        /// <summary>
        /// readCnt, wT and recStr are passed by ref to doDCONCmd or doModbusCmd and hold what the
        /// last call wrote into them.
        /// </summary>
        short readCnt = 0;
        short wT = 0;
        string recStr = string.Empty;
        short maxAA = 255;
        short miniAA = 0;
        /// <summary>
        /// COM port number used for uart_Open and uart_Close. It is replaced in Load from the saved
        /// options or the first listed port, and again on each port change.
        /// </summary>
        short port = 1;
        short useTimeout = 200;
        /// <summary>
        /// True while cboSlot lists backplane slots, so a slot pick switches the backplane and the
        /// DCON address is forced to 0. False while cboSlot lists addresses 0 to 255.
        /// </summary>
        bool needChangeToSlot = false;
        /// <summary>
        /// Port name that is shown with the "[Backplane]" suffix and that puts ChangePortOption
        /// into slot mode. Load sets it from the platform, and it stays empty on a platform that
        /// matches none of the three cases.
        /// </summary>
        string backplaneCOM = string.Empty;

        /// <summary>
        /// The handlers are on static EventCenter events. Both do nothing until the form has been
        /// activated once.
        /// </summary>
        public frmTerminal()
        {
            // The controls must exist before the event handlers are attached, because
            // OnConfigEvent writes into lstEvent.
            InitializeComponent();
            // EventCenter's events are static, so they keep this form reachable until Dispose
            // removes the handlers.
            LANNOTRA.EventCenter.doConfigEvent += new LANNOTRA.EventCenter.ConfigEventHandler(OnConfigEvent);
            LANNOTRA.EventCenter.ExceptionEvent += new LANNOTRA.EventCenter.ExceptionHandler(OnExceptionMessage);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            if (disposing)
            {
                // A new delegate for the same method and target compares equal to the one added in
                // the constructor, so this removes that handler.
                LANNOTRA.EventCenter.doConfigEvent -= new LANNOTRA.EventCenter.ConfigEventHandler(OnConfigEvent);
                LANNOTRA.EventCenter.ExceptionEvent -= new LANNOTRA.EventCenter.ExceptionHandler(OnExceptionMessage);
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds and places the controls and wires their handlers. The design-time items of
        /// cboSlot are cleared and refilled by ChangePortOption and
        /// cboComport_SelectedIndexChanged. KeyPreview is on, so the form's KeyPress handler sees
        /// keys before the focused control does.
        /// </summary>
        private void InitializeComponent()
        {
            this.cboSlot = new System.Windows.Forms.ComboBox();
            this.cboTimeout = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.cboComport = new System.Windows.Forms.ComboBox();
            this.lbTimeUnit = new System.Windows.Forms.Label();
            this.lbRec = new System.Windows.Forms.Label();
            this.lbCmd = new System.Windows.Forms.Label();
            this.txtRec = new System.Windows.Forms.TextBox();
            this.lbSlot = new System.Windows.Forms.Label();
            this.btnSendCmd = new System.Windows.Forms.Button();
            this.lstCmd = new System.Windows.Forms.ListBox();
            this.txtCmd = new System.Windows.Forms.TextBox();
            this.lbTimeout = new System.Windows.Forms.Label();
            this.lbParity = new System.Windows.Forms.Label();
            this.lbChecksum = new System.Windows.Forms.Label();
            this.lbBaudrate = new System.Windows.Forms.Label();
            this.lbProtocol = new System.Windows.Forms.Label();
            this.cboChecksum = new System.Windows.Forms.ComboBox();
            this.cboParity = new System.Windows.Forms.ComboBox();
            this.cboProtocol = new System.Windows.Forms.ComboBox();
            this.cboBaudrate = new System.Windows.Forms.ComboBox();
            this.btnSaveEvent = new System.Windows.Forms.Button();
            this.lstEvent = new System.Windows.Forms.ListBox();
            this.btnClrRec = new System.Windows.Forms.Button();
            this.cboIOList = new System.Windows.Forms.ComboBox();
            this.lbSelIO = new System.Windows.Forms.Label();
            this.cboModel = new System.Windows.Forms.ComboBox();
            this.SuspendLayout();
            // 
            // cboSlot
            // 
            this.cboSlot.Font = new System.Drawing.Font("PMingLiU", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.cboSlot.Items.AddRange(new object[] {
            "100",
            "200",
            "300",
            "500",
            "1000",
            "1500",
            "2000",
            "5000"});
            this.cboSlot.Location = new System.Drawing.Point(339, 67);
            this.cboSlot.Name = "cboSlot";
            this.cboSlot.Size = new System.Drawing.Size(65, 24);
            this.cboSlot.TabIndex = 219;
            this.cboSlot.SelectedIndexChanged += new System.EventHandler(this.cboSlot_SelectedIndexChanged);
            // 
            // cboTimeout
            // 
            this.cboTimeout.Font = new System.Drawing.Font("PMingLiU", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.cboTimeout.Items.AddRange(new object[] {
            "100",
            "200",
            "300",
            "500",
            "1000",
            "1500",
            "2000",
            "5000"});
            this.cboTimeout.Location = new System.Drawing.Point(109, 94);
            this.cboTimeout.Name = "cboTimeout";
            this.cboTimeout.Size = new System.Drawing.Size(98, 24);
            this.cboTimeout.TabIndex = 218;
            // 
            // label2
            // 
            this.label2.Font = new System.Drawing.Font("Tahoma", 12F);
            this.label2.Location = new System.Drawing.Point(12, 9);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(91, 21);
            this.label2.TabIndex = 221;
            this.label2.Text = "COM Port";
            // 
            // cboComport
            // 
            this.cboComport.Font = new System.Drawing.Font("Tahoma", 12F);
            this.cboComport.Location = new System.Drawing.Point(109, 3);
            this.cboComport.Name = "cboComport";
            this.cboComport.Size = new System.Drawing.Size(124, 27);
            this.cboComport.TabIndex = 217;
            this.cboComport.SelectedIndexChanged += new System.EventHandler(this.cboComport_SelectedIndexChanged);
            // 
            // lbTimeUnit
            // 
            this.lbTimeUnit.Font = new System.Drawing.Font("Tahoma", 12F);
            this.lbTimeUnit.Location = new System.Drawing.Point(213, 97);
            this.lbTimeUnit.Name = "lbTimeUnit";
            this.lbTimeUnit.Size = new System.Drawing.Size(35, 20);
            this.lbTimeUnit.TabIndex = 222;
            this.lbTimeUnit.Text = "ms";
            // 
            // lbRec
            // 
            this.lbRec.Font = new System.Drawing.Font("Tahoma", 11F);
            this.lbRec.Location = new System.Drawing.Point(12, 159);
            this.lbRec.Name = "lbRec";
            this.lbRec.Size = new System.Drawing.Size(76, 18);
            this.lbRec.TabIndex = 224;
            this.lbRec.Text = "Response";
            // 
            // lbCmd
            // 
            this.lbCmd.Font = new System.Drawing.Font("Tahoma", 11F);
            this.lbCmd.Location = new System.Drawing.Point(12, 131);
            this.lbCmd.Name = "lbCmd";
            this.lbCmd.Size = new System.Drawing.Size(91, 18);
            this.lbCmd.TabIndex = 225;
            this.lbCmd.Text = "Command";
            // 
            // txtRec
            // 
            this.txtRec.Font = new System.Drawing.Font("Tahoma", 11F);
            this.txtRec.Location = new System.Drawing.Point(109, 159);
            this.txtRec.Name = "txtRec";
            this.txtRec.Size = new System.Drawing.Size(538, 25);
            this.txtRec.TabIndex = 215;
            // 
            // lbSlot
            // 
            this.lbSlot.Font = new System.Drawing.Font("Tahoma", 12F);
            this.lbSlot.Location = new System.Drawing.Point(254, 67);
            this.lbSlot.Name = "lbSlot";
            this.lbSlot.Size = new System.Drawing.Size(79, 17);
            this.lbSlot.TabIndex = 226;
            this.lbSlot.Text = "Slot";
            // 
            // btnSendCmd
            // 
            this.btnSendCmd.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Bold);
            this.btnSendCmd.Location = new System.Drawing.Point(537, 6);
            this.btnSendCmd.Name = "btnSendCmd";
            this.btnSendCmd.Size = new System.Drawing.Size(105, 117);
            this.btnSendCmd.TabIndex = 213;
            this.btnSendCmd.Text = "Send";
            this.btnSendCmd.Click += new System.EventHandler(this.btnSendCmd_Click);
            // 
            // lstCmd
            // 
            this.lstCmd.Font = new System.Drawing.Font("Tahoma", 11F);
            this.lstCmd.ItemHeight = 18;
            this.lstCmd.Location = new System.Drawing.Point(10, 193);
            this.lstCmd.Name = "lstCmd";
            this.lstCmd.Size = new System.Drawing.Size(157, 238);
            this.lstCmd.TabIndex = 212;
            this.lstCmd.SelectedIndexChanged += new System.EventHandler(this.lstCmd_SelectedIndexChanged);
            // 
            // txtCmd
            // 
            this.txtCmd.Font = new System.Drawing.Font("Tahoma", 11F);
            this.txtCmd.Location = new System.Drawing.Point(109, 130);
            this.txtCmd.Name = "txtCmd";
            this.txtCmd.Size = new System.Drawing.Size(538, 25);
            this.txtCmd.TabIndex = 211;
            this.txtCmd.TextChanged += new System.EventHandler(this.txtCmd_TextChanged);
            this.txtCmd.KeyPress += new KeyPressEventHandler(txtCmd_KeyPress);
            // 
            // lbTimeout
            // 
            this.lbTimeout.Font = new System.Drawing.Font("Tahoma", 12F);
            this.lbTimeout.Location = new System.Drawing.Point(15, 95);
            this.lbTimeout.Name = "lbTimeout";
            this.lbTimeout.Size = new System.Drawing.Size(70, 18);
            this.lbTimeout.TabIndex = 227;
            this.lbTimeout.Text = "Timeout";
            // 
            // lbParity
            // 
            this.lbParity.Font = new System.Drawing.Font("Tahoma", 12F);
            this.lbParity.Location = new System.Drawing.Point(252, 39);
            this.lbParity.Name = "lbParity";
            this.lbParity.Size = new System.Drawing.Size(66, 19);
            this.lbParity.TabIndex = 228;
            this.lbParity.Text = "Format";
            // 
            // lbChecksum
            // 
            this.lbChecksum.Font = new System.Drawing.Font("Tahoma", 12F);
            this.lbChecksum.Location = new System.Drawing.Point(12, 66);
            this.lbChecksum.Name = "lbChecksum";
            this.lbChecksum.Size = new System.Drawing.Size(91, 23);
            this.lbChecksum.TabIndex = 229;
            this.lbChecksum.Text = "Checksum";
            // 
            // lbBaudrate
            // 
            this.lbBaudrate.Font = new System.Drawing.Font("Tahoma", 12F);
            this.lbBaudrate.Location = new System.Drawing.Point(12, 37);
            this.lbBaudrate.Name = "lbBaudrate";
            this.lbBaudrate.Size = new System.Drawing.Size(91, 21);
            this.lbBaudrate.TabIndex = 230;
            this.lbBaudrate.Text = "Baud Rate";
            // 
            // lbProtocol
            // 
            this.lbProtocol.Font = new System.Drawing.Font("Tahoma", 12F);
            this.lbProtocol.Location = new System.Drawing.Point(252, 9);
            this.lbProtocol.Name = "lbProtocol";
            this.lbProtocol.Size = new System.Drawing.Size(75, 25);
            this.lbProtocol.TabIndex = 231;
            this.lbProtocol.Text = "Protocol";
            // 
            // cboChecksum
            // 
            this.cboChecksum.Font = new System.Drawing.Font("Tahoma", 12F);
            this.cboChecksum.Location = new System.Drawing.Point(109, 64);
            this.cboChecksum.Name = "cboChecksum";
            this.cboChecksum.Size = new System.Drawing.Size(124, 27);
            this.cboChecksum.TabIndex = 210;
            // 
            // cboParity
            // 
            this.cboParity.Font = new System.Drawing.Font("Tahoma", 12F);
            this.cboParity.Location = new System.Drawing.Point(339, 34);
            this.cboParity.Name = "cboParity";
            this.cboParity.Size = new System.Drawing.Size(175, 27);
            this.cboParity.TabIndex = 209;
            // 
            // cboProtocol
            // 
            this.cboProtocol.Font = new System.Drawing.Font("Tahoma", 12F);
            this.cboProtocol.Location = new System.Drawing.Point(339, 3);
            this.cboProtocol.Name = "cboProtocol";
            this.cboProtocol.Size = new System.Drawing.Size(175, 27);
            this.cboProtocol.TabIndex = 208;
            this.cboProtocol.SelectedIndexChanged += new System.EventHandler(this.cboProtocol_SelectedIndexChanged);
            // 
            // cboBaudrate
            // 
            this.cboBaudrate.Font = new System.Drawing.Font("Tahoma", 12F);
            this.cboBaudrate.Location = new System.Drawing.Point(109, 34);
            this.cboBaudrate.Name = "cboBaudrate";
            this.cboBaudrate.Size = new System.Drawing.Size(124, 27);
            this.cboBaudrate.TabIndex = 207;
            this.cboBaudrate.SelectedIndexChanged += new System.EventHandler(this.cboBaudrate_SelectedIndexChanged);
            // 
            // btnSaveEvent
            // 
            this.btnSaveEvent.Font = new System.Drawing.Font("Tahoma", 12F);
            this.btnSaveEvent.Location = new System.Drawing.Point(357, 405);
            this.btnSaveEvent.Name = "btnSaveEvent";
            this.btnSaveEvent.Size = new System.Drawing.Size(263, 26);
            this.btnSaveEvent.TabIndex = 206;
            this.btnSaveEvent.Text = "Save to \\logger_report\\";
            this.btnSaveEvent.Click += new System.EventHandler(this.btnSaveEvent_Click);
            // 
            // lstEvent
            // 
            this.lstEvent.Font = new System.Drawing.Font("Tahoma", 11F);
            this.lstEvent.HorizontalScrollbar = true;
            this.lstEvent.ItemHeight = 18;
            this.lstEvent.Location = new System.Drawing.Point(173, 193);
            this.lstEvent.Name = "lstEvent";
            this.lstEvent.ScrollAlwaysVisible = true;
            this.lstEvent.Size = new System.Drawing.Size(474, 202);
            this.lstEvent.TabIndex = 205;
            this.lstEvent.SelectedIndexChanged += new System.EventHandler(this.lstEvent_SelectedIndexChanged);
            // 
            // btnClrRec
            // 
            this.btnClrRec.Font = new System.Drawing.Font("Tahoma", 12F);
            this.btnClrRec.Location = new System.Drawing.Point(173, 403);
            this.btnClrRec.Name = "btnClrRec";
            this.btnClrRec.Size = new System.Drawing.Size(178, 28);
            this.btnClrRec.TabIndex = 204;
            this.btnClrRec.Text = "Clear";
            this.btnClrRec.Click += new System.EventHandler(this.btnClrRec_Click);
            // 
            // cboIOList
            // 
            this.cboIOList.Font = new System.Drawing.Font("PMingLiU", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.cboIOList.FormattingEnabled = true;
            this.cboIOList.Items.AddRange(new object[] {
            "7084",
            "7018Z"});
            this.cboIOList.Location = new System.Drawing.Point(339, 97);
            this.cboIOList.Name = "cboIOList";
            this.cboIOList.Size = new System.Drawing.Size(175, 24);
            this.cboIOList.TabIndex = 232;
            this.cboIOList.SelectedIndexChanged += new System.EventHandler(this.cboIOList_SelectedIndexChanged);
            // 
            // lbSelIO
            // 
            this.lbSelIO.Font = new System.Drawing.Font("Tahoma", 12F);
            this.lbSelIO.Location = new System.Drawing.Point(254, 97);
            this.lbSelIO.Name = "lbSelIO";
            this.lbSelIO.Size = new System.Drawing.Size(79, 19);
            this.lbSelIO.TabIndex = 233;
            this.lbSelIO.Text = "Select ID";
            // 
            // cboModel
            // 
            this.cboModel.Font = new System.Drawing.Font("PMingLiU", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.cboModel.Location = new System.Drawing.Point(410, 66);
            this.cboModel.Name = "cboModel";
            this.cboModel.Size = new System.Drawing.Size(104, 24);
            this.cboModel.TabIndex = 234;
            this.cboModel.SelectedIndexChanged += new System.EventHandler(this.cboModel_SelectedIndexChanged);
            // 
            // frmTerminal
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(651, 438);
            this.Controls.Add(this.cboModel);
            this.Controls.Add(this.lbSelIO);
            this.Controls.Add(this.cboIOList);
            this.Controls.Add(this.cboSlot);
            this.Controls.Add(this.cboTimeout);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.cboComport);
            this.Controls.Add(this.lbTimeUnit);
            this.Controls.Add(this.lbRec);
            this.Controls.Add(this.lbCmd);
            this.Controls.Add(this.txtRec);
            this.Controls.Add(this.lbSlot);
            this.Controls.Add(this.btnSendCmd);
            this.Controls.Add(this.lstCmd);
            this.Controls.Add(this.txtCmd);
            this.Controls.Add(this.lbTimeout);
            this.Controls.Add(this.lbParity);
            this.Controls.Add(this.lbChecksum);
            this.Controls.Add(this.lbBaudrate);
            this.Controls.Add(this.lbProtocol);
            this.Controls.Add(this.cboChecksum);
            this.Controls.Add(this.cboParity);
            this.Controls.Add(this.cboProtocol);
            this.Controls.Add(this.cboBaudrate);
            this.Controls.Add(this.btnSaveEvent);
            this.Controls.Add(this.lstEvent);
            this.Controls.Add(this.btnClrRec);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmTerminal";
            this.Text = "Tool for Terminal Command ";
            this.Load += new System.EventHandler(this.frmTerminal_Load);
            this.Activated += new System.EventHandler(frmTerminal_Activated);
            this.KeyPress += new KeyPressEventHandler(frmTerminal_KeyPress);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        /// <summary>
        /// Checks the token count per protocol before sending. With protocol index 0 the command
        /// must have no spaces, as in "$01M". With index 1 it needs at least three space-separated
        /// fields, as in "01 46 00". Otherwise it must be one token starting with ':', as in
        /// ":014600". Empty text sends nothing.
        /// </summary>
        private void btnSendCmd_Click(object sender, EventArgs e)
        {
            bool isValidCmd = false;
            string cmd = txtCmd.Text;

            if (cmd.Length > 0)
            {
                // Every single space is a separator, so repeated spaces add empty entries. For
                // example, "01  46" with two spaces splits into "01", "", "46" and passes the
                // three-field check.
                string[] aryCmd = cmd.Split(' ');
                if (cboProtocol.SelectedIndex == 0)
                {
                    if (aryCmd.Length == 1) isValidCmd = true;
                }
                else if (cboProtocol.SelectedIndex == 1)
                {
                    if (aryCmd.Length >= 3)
                        isValidCmd = true;
                }
                else
                {
                    // cmd is known to be non-empty here, so taking the first character cannot
                    // fail.
                    if (aryCmd.Length == 1 && cmd.Substring(0, 1) == ":")
                        isValidCmd = true;
                }
                if (isValidCmd)
                {
                    SendCmd();
                }
            }

        }

        /// <summary>
        /// This method only rejects empty text. The per-protocol token checks are done in
        /// btnSendCmd_Click.
        /// </summary>
        private void SendCmd()
        {
            if (txtCmd.Text == string.Empty)
                return;

            // Initialize Interface and Command Process 
            short procRet = -1;
            io.useTerminal = true;
            io.useInterface = 0;
            // The timeout is the combo's text read as milliseconds. For example, "500" gives 500.
            // Text that is not a number throws here, before the port is opened.
            io.useTimeout = Convert.ToInt16(cboTimeout.Text);
            // DCON is set first as the default, and the combo index then picks the actual
            // protocol.
            io.useProtocol = (short)LANNOTRA.protocols.DCON;
            // The protocol combo holds protocolStr[0], [1] and [3], so its third entry maps to
            // protocol 3.
            if (cboProtocol.SelectedIndex == 0) io.useProtocol = (short)LANNOTRA.protocols.DCON;
            else if (cboProtocol.SelectedIndex == 1) io.useProtocol = (short)LANNOTRA.protocols.MODBUS_RTU;
            else io.useProtocol = (short)LANNOTRA.protocols.MODBUS_ASCII;

            // The checksum combo lists checksumStr[0] and [1] in order, so the index is the
            // checksum code.
            io.useChecksum = (short)cboChecksum.SelectedIndex;
            // The baud combo lists BaudRateSelection[10] down to [3], so 10 minus the index gives
            // back the table index. For example, index 2 reads entry 8.
            int baud = LANNOTRA.Var.BaudRateSelection[10 - cboBaudrate.SelectedIndex];
            // The baud table index is stored, not the rate itself. This matches what
            // cboBaudrate_SelectedIndexChanged stores.
            io.useBaudrate = 10 - cboBaudrate.SelectedIndex;
            // Parity index order follows parityS[0..3]. The formats are 8 data bits with no parity
            // and 1 stop bit, no parity and 2 stop bits, even parity and 1 stop bit, and odd
            // parity and 1 stop bit.
            if (cboParity.SelectedIndex == 0)
            {
                io.useDataBit = 8;
                io.useParity = 0;
                io.useStopBit = 1;
            }
            else if (cboParity.SelectedIndex == 1)
            {
                io.useDataBit = 8;
                io.useParity = 0;
                io.useStopBit = 2;
            }
            else if (cboParity.SelectedIndex == 2)
            {
                io.useDataBit = 8;
                io.useParity = 2;  // even
                io.useStopBit = 1;
            }
            else if (cboParity.SelectedIndex == 3)
            {
                io.useDataBit = 8;
                io.useParity = 1;  // odd
                io.useStopBit = 1;
            }
            // io.usePort and the port passed to uart_Open and uart_Close are the same number.
            io.usePort = port;

            // The command is sent only when the open returns 0. The close at the end runs whether
            // or not the open succeeded.
            if (LANNOTRA.IOAPI.uart_Open(port, baud, (byte)io.useDataBit, (byte)io.useParity, (byte)io.useStopBit) == 0)
            {
                if (cboProtocol.SelectedIndex == 0)
                {
                    // The first character picks the DCON command type. Any other leading character
                    // is refused.
                    string header = txtCmd.Text.Substring(0, 1);
                    if (header == "$" || header == "@" || header == "#" || header == "~" || header == "%" || header == "付")
                    {
                        try
                        {
                            if (needChangeToSlot)
                            {
                                // In slot mode the address is always 0, and the slot combo picks
                                // the module instead.
                                io.netAddress = 0;
                                // For example, with slotOffset 1 and the first slot entry
                                // selected, slotLocate is 1.
                                io.slotLocate = (byte)(cboSlot.SelectedIndex + slotOffset);
                            }
                            else
                            {
                                // A slotLocate of -1 means no slot, so the backplane switch below
                                // is skipped.
                                io.slotLocate = -1;
                                // The address is the two hex characters after the header. For
                                // example, "$0AM" gives 10. Text shorter than three characters
                                // throws, and the catch below handles it.
                                io.netAddress = Convert.ToByte(txtCmd.Text.Substring(1, 2), 16);
                            }
                        }
                        catch (Exception ex)
                        {
                            LANNOTRA.EventCenter.Raise("Command String Format Error", ex.Message);
                            // Every early return after the open closes the port first.
                            LANNOTRA.IOAPI.uart_Close(port);
                            return;
                        }
                        // The backplane is switched to the slot only for local slot modules, not
                        // for remote8K or ru87K ones.
                        if (io.slotLocate >= 0 && !io.module.remote8K && !io.module.ru87K)
                        {
                            LANNOTRA.Platform.ChangeToSlot((byte)io.slotLocate);
                        }
                        // doDCONCmd writes the reply text into recStr and the raw bytes into
                        // cmdDebug.binaryRec. Its return value is the status code checked next.
                        procRet = LANNOTRA.IOAPI.doDCONCmd(io, cmdDebug, ref readCnt, txtCmd.Text, ref recStr, ref wT);
                        // Code 15 shows the error text from ErrorCodeStr instead of the reply
                        // string.
                        if (procRet != 15)
                            txtRec.Text = recStr + " [" + cmdDebug.binaryRec + "]";
                        else
                            txtRec.Text = LANNOTRA.Var.ErrorCodeStr[procRet] + " [" + cmdDebug.binaryRec + "]";
                    }
                    else
                    {
                        // No command is sent, but the port is still closed at the end of the
                        // method.
                        MessageBox.Show("Please select correct protocol !", "Invalid Format Command");
                    }
                }
                else
                {
                    byte[] command = null;
                    string modbusStr = string.Empty;
                    try
                    {

                        // Protocol 1 rejects text for which IsASCII is true. The other protocol
                        // requires IsASCII to be true.
                        if (io.useProtocol == (short)LANNOTRA.protocols.MODBUS_RTU)
                        {
                            if (LANNOTRA.Utility.IsASCII(txtCmd.Text))
                            {
                                MessageBox.Show(txtCmd.Text + " is not valid command", "Command Format Error");
                                LANNOTRA.IOAPI.uart_Close(port);
                                return;
                            }
                            else
                            {
                                // RTU text is passed on as typed, as space-separated hex bytes
                                // such as "01 46 00".
                                modbusStr = txtCmd.Text;
                            }
                        }
                        else
                        {
                            if (!LANNOTRA.Utility.IsASCII(txtCmd.Text))
                            {
                                MessageBox.Show(txtCmd.Text + " is not valid command", "Command Format Error");
                                LANNOTRA.IOAPI.uart_Close(port);
                                return;
                            }
                            // The leading ':' is dropped and the rest is cut into two-character
                            // groups. For example, ":014600" becomes "01 46 00 ". An odd last
                            // character is dropped by the integer division.
                            string trimHeaderStr = txtCmd.Text.Substring(1);
                            for (int i = 0; i < trimHeaderStr.Length / 2; i++)
                                modbusStr = modbusStr + trimHeaderStr.Substring(i * 2, 2) + " ";
                        }
                        // Both branches deliver the same space-separated hex form, so one
                        // converter serves RTU and ASCII. A bad hex pair throws and lands in the
                        // catch below.
                        command = LANNOTRA.Modbus.ModbusStrToByte(modbusStr);
                        // Only the Modbus path records the command text here. The DCON path leaves
                        // it to doDCONCmd.
                        cmdDebug.cmd = txtCmd.Text;
                    }
                    catch (Exception ex)
                    {
                        LANNOTRA.EventCenter.Raise("Command String Format Error", ex.Message);
                        LANNOTRA.IOAPI.uart_Close(port);
                        return;
                    }
                    // The reply buffer has a fixed size of 1024 bytes.
                    byte[] rec = new byte[1024];
                    // The first byte of the frame is the station address.
                    io.netAddress = command[0];
                    // The frame length is taken from the converted byte array. For example, "01 46
                    // 00" gives 3 bytes with address 1.
                    procRet = LANNOTRA.IOAPI.doModbusCmd(io, cmdDebug, (short)command.Length, command, ref readCnt, rec, ref wT);
                    if (procRet != 15)
                        txtRec.Text = cmdDebug.rec;
                    else
                        txtRec.Text = LANNOTRA.Var.ErrorCodeStr[procRet];
                }
            }
            // Runs on every path that did not return early, including when uart_Open failed and
            // when the DCON header was refused.
            LANNOTRA.IOAPI.uart_Close(port);
        }

        /// <summary>
        /// cboComport_SelectedIndexChanged ignores changes before activation, so this method sets
        /// the port options itself through ChangePortOption.
        /// </summary>
        private void frmTerminal_Load(object sender, EventArgs e)
        {
            // The saved search options supply the starting port and timeout.
            LANNOTRA.SearchComportOption sOption = LANNOTRA.Utility.sOption;
            port = sOption.portNumber;
            useTimeout = sOption.useTimeout;
            // Index 0 selects the 100 ms timeout.
            cboTimeout.SelectedIndex = 0;
            // Index 0 is DCON, 1 is Modbus RTU and 2 is protocol table entry 3. SendCmd and
            // cboProtocol_SelectedIndexChanged depend on this order.
            cboProtocol.Items.Add(LANNOTRA.Var.protocolStr[0]);
            cboProtocol.Items.Add(LANNOTRA.Var.protocolStr[1]);
            cboProtocol.Items.Add(LANNOTRA.Var.protocolStr[3]);
            io.netAddress = 1;
            int i = 0;
            int selectedPort = -1;
            // For example, saved port 3 gives "COM3", which is compared with each listed port
            // name.
            string portIndex = "COM" + sOption.portNumber.ToString();
            // The list runs from entry 10 down to entry 3, which is why SendCmd uses 10 minus the
            // index.
            for (int j = 10; j >= 3; j--)
                cboBaudrate.Items.Add(LANNOTRA.Var.BaudRateSelection[j].ToString());

            cboChecksum.Items.Add(LANNOTRA.Var.checksumStr[0]);
            cboChecksum.Items.Add(LANNOTRA.Var.checksumStr[1]);
            for (int j = 0; j < 4; j++)
                cboParity.Items.Add(LANNOTRA.Var.parityS[j] + "-" + LANNOTRA.Var.parityString[j]);
            // Setting these indexes fires their handlers. cboProtocol_SelectedIndexChanged sets
            // txtCmd to "$01M" and stops because no module is chosen yet, and the baud handler
            // stores table index 10.
            cboProtocol.SelectedIndex = 0;
            cboBaudrate.SelectedIndex = 0;
            cboChecksum.SelectedIndex = 0;
            cboParity.SelectedIndex = 0;
            // The backplane port and slot numbering depend on the platform. On i6829 there is no
            // backplane port when no slots are reported.
            if (LANNOTRA.Utility.OSPlatform == LANNOTRA.Var.OSNumberItem.ic7188)
            {
                slotOffset = 0;
                backplaneCOM = "COM0";
            }
            else if (LANNOTRA.Utility.OSPlatform == LANNOTRA.Var.OSNumberItem.i7188Xpe)
            {
                slotOffset = 1;
                backplaneCOM = "COM1";
            }
            else if (LANNOTRA.Utility.OSPlatform == LANNOTRA.Var.OSNumberItem.i6829)
            {
                slotOffset = 1;
                if (LANNOTRA.Platform.GetSlotCount() > 0)
                    backplaneCOM = "COM1";
                else
                    backplaneCOM = "";
            }
                    // Load all usable Comport
            List<string> portList = LANNOTRA.IOAPI.GetPortList();
            // With no ports listed, ChangePortOption never runs and the slot and model combos keep
            // their design-time state.
            if (portList.Count > 0)
            {
                foreach (string pl in portList)
                {
                    // The empty check keeps a platform with no backplane port from tagging an
                    // empty entry. The "[Backplane]" suffix is split off again on '[' when a port
                    // is picked.
                    if (pl != string.Empty && pl == backplaneCOM)
                        cboComport.Items.Add(pl + "[Backplane]");
                    else
                        cboComport.Items.Add(pl);
                    if (pl == portIndex)
                        selectedPort = i;
                    i++;
                }
                // If the saved port is not in the list, the first port is shown and used.
                if (selectedPort == -1)
                {
                    // This fires cboComport_SelectedIndexChanged, which returns at once because
                    // the form is not yet activated.
                    cboComport.SelectedIndex = 0;
                    portIndex = portList[0];
                    // The number after "COM" becomes the port. For example, "COM4" gives 4.
                    port = Convert.ToInt16(portIndex.Substring(3));
                }
                else
                    cboComport.SelectedIndex = selectedPort;
                // The plain port name is passed, without any "[Backplane]" suffix, so it can be
                // compared with backplaneCOM.
                ChangePortOption(portIndex);
            }

        }
        /// <summary>
        /// Sets the window up either for backplane slots or for addressed modules on an ordinary
        /// port. The model, slot and command defaults are rewritten each time.
        /// </summary>
        private void ChangePortOption(string comport)
        {
            // Backplane handling applies only when OSPlatform is nonzero and the port is the
            // backplane port.
            if (LANNOTRA.Utility.OSPlatform > 0 && comport == backplaneCOM)
            {
                cboModel.Items.Clear();
                io.netAddress = 0;
                // The WP5231 check is done twice in this branch. This first one sets protocol
                // index 1 and the label, and the second fills the lists.
                if (LANNOTRA.Utility.PacName.IndexOf("WP5231") >= 0)
                {
                    cboProtocol.SelectedIndex = 1;
                    lbSlot.Text = "Address";
                }
                else
                    lbSlot.Text = "Slot";
                // Backplane serial settings are not chosen by the user, so these combos are locked
                // until an ordinary port is picked.
                cboParity.Enabled = false;
                cboBaudrate.Enabled = false;
                cboChecksum.Enabled = false;
                cboProtocol.Enabled = false;
                cboSlot.Items.Clear();

                // A WP5231 backplane uses protocol index 1 with a single address, 1, and does not
                // switch slots.
                if (LANNOTRA.Utility.PacName.IndexOf("WP5231") >= 0)
                {
                    cboModel.Items.Add("XV Series");
                    cboSlot.Items.Add("1");
                    cboSlot.SelectedIndex = 0;
                    needChangeToSlot = false;
                    txtCmd.Text = "01 46 00";
                    cboModel.SelectedIndex = 0;
                }
                else
                {
                    cboModel.Items.Add("87K Series");
                    // Labels start at slotOffset. For example, with offset 1 and 3 slots the
                    // labels are "Slot 1" to "Slot 3".
                    for (int i = 0; i < LANNOTRA.Platform.GetSlotCount(); i++)
                        cboSlot.Items.Add("Slot " + (i + slotOffset).ToString());
                    cboSlot.SelectedIndex = 0;
                    cboSlot.Enabled = true;
                    needChangeToSlot = true;
                    // The sample command uses address 00 because slot mode always sends to address
                    // 0.
                    txtCmd.Text = "$00M";
                }
            }
            else
            {
                cboModel.Items.Clear();
                // These six names map to indexes 0 to 5 in cboModel_SelectedIndexChanged, which
                // loads the matching module list.
                cboModel.Items.Add("87K/97K Series");
                cboModel.Items.Add("7K Series");
                cboModel.Items.Add("tM Series");
                cboModel.Items.Add("ZT Series");
                cboModel.Items.Add("BA Series");
                cboModel.Items.Add("Others");

                // Address mode starts at address 1, to match the selected slot index set below and
                // the "$01M" sample command.
                io.netAddress = 1;
                lbSlot.Text = "Address";
                cboSlot.Items.Clear();
                // Item text equals the index, so the selected index is the module address from 0
                // to 255.
                for (int i = 0; i < 256; i++)
                    cboSlot.Items.Add(i.ToString());
                cboSlot.SelectedIndex = 1;
                cboParity.Enabled = true;
                cboBaudrate.Enabled = true;
                cboChecksum.Enabled = true;
                cboProtocol.Enabled = true;
                // Going through -1 makes the change event fire again, so
                // cboSlot_SelectedIndexChanged reruns for address 1.
                cboSlot.SelectedIndex = -1;
                cboSlot.Enabled = true;
                cboSlot.SelectedIndex = 1;
                // This index must match the order of the model list loaded in
                // cboModel_SelectedIndexChanged.
                cboModel.SelectedIndex = 1;

                needChangeToSlot = false;

                // The sample command addresses module 01, matching the default address.
                txtCmd.Text = "$01M";
            }
        }

        /// <summary>
        /// MessageBox.Show takes the text first and the caption second, so the source is shown as
        /// the text and msg as the title.
        /// </summary>
        private void OnExceptionMessage(string exceptionSource, string msg)
        {
            if (activated)
                MessageBox.Show(exceptionSource, msg);
        }
        private void OnConfigEvent(int grade, string title, string message)
        {
            if (activated)
            {
                // For example, title "Port" and message "open" are listed as "Port==>open".
                lstEvent.Items.Add(title + "==>" + message);
                // Lets the list repaint while a command is still running on the UI thread.
                Application.DoEvents();
            }
        }

        private void btnClrRec_Click(object sender, EventArgs e)
        {
            // Only the event list is cleared. The command and reply boxes are left as they are.
            lstEvent.Items.Clear();
        }

        private void btnSaveEvent_Click(object sender, EventArgs e)
        {
            try
            {
                // Each line is written through TLog under "Command_Line_Result". The catch is
                // outside the loop, so a failure stops the writing and later lines are not saved.
                for (int i = 0; i < lstEvent.Items.Count; i++)
                {
                    LANNOTRA.Document.TLog("Command_Line_Result", lstEvent.Items[i].ToString());
                }
            }
            catch (System.Exception e2)
            {
                LANNOTRA.EventCenter.Raise(e2.Message, "Exception at Command Line Result");

            }
        }

        /// <summary>
        /// In slot mode the backplane is switched at once. In address mode the index is the
        /// address.
        /// </summary>
        private void cboSlot_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (needChangeToSlot)
            {
                io.netAddress = 0;
                // For example, slot index 2 with slotOffset 1 switches the backplane to slot 3.
                LANNOTRA.Platform.ChangeToSlot((byte)(cboSlot.SelectedIndex + slotOffset));
            }
            else
                io.netAddress = (short)cboSlot.SelectedIndex;
        }

        private void cboComport_SelectedIndexChanged(object sender, EventArgs e)
        {
            int slotCnt = 0;
            string comport = (string)cboComport.Items[cboComport.SelectedIndex];

            // Changes made while the form is loading are ignored until the first activation.
            if (activated)
            {
                // For example, "COM1[Backplane]" splits into "COM1" and "Backplane]". A name
                // without '[' stays as one entry.
                string[] aryComport = comport.Split('[');
                if (aryComport.Length > 1)
                    ChangePortOption(aryComport[0]);
                else
                    ChangePortOption(comport);
                // Much of ChangePortOption's setup is done again below, and the later assignments
                // win, for example the sample command in txtCmd.
                if (comport.IndexOf("[Backplane]") >= 0)
                {
                    // A backplane entry such as "COM1[Backplane]" gives port 1 from the single
                    // digit after "COM".
                    port = Convert.ToInt16(comport.Substring(3, 1));
                    cboModel.SelectedIndex = 0;
                }
                else
                    port = Convert.ToInt16(comport.Substring(3));

                io.usePort = port;
                // Resetting these indexes fires their handlers, so the protocol handler replaces
                // txtCmd and reloads the command list before the code below runs.
                cboProtocol.SelectedIndex = 0;
                cboParity.SelectedIndex = 0;
                cboBaudrate.SelectedIndex = 0;
                cboChecksum.SelectedIndex = 0;
                string slot0ComPort = string.Empty;
                // This repeats the platform table from Load, but i6829 maps to COM1 here whatever
                // the slot count.
                if (LANNOTRA.Utility.OSPlatform == LANNOTRA.Var.OSNumberItem.ic7188)
                {
                    slotOffset = 0;
                    slot0ComPort = "COM0";
                }
                else if (LANNOTRA.Utility.OSPlatform == LANNOTRA.Var.OSNumberItem.i7188Xpe)
                {
                    slot0ComPort = "COM1";
                    slotOffset = 1;
                }
                else if (LANNOTRA.Utility.OSPlatform == LANNOTRA.Var.OSNumberItem.i6829)
                {
                    slot0ComPort = "COM1";
                    slotOffset = 1;
                }
                // The name without the suffix is compared, so a backplane port enters slot mode
                // whether or not it was tagged.
                if (LANNOTRA.Utility.OSPlatform > 0 && aryComport[0] == slot0ComPort)
                {
                    io.netAddress = 0;
                    lbSlot.Text = "Slot";
                    cboSlot.Items.Clear();
                    // The slot list is rebuilt from the current slot count. For example, 4 slots
                    // with offset 1 give "Slot 1" to "Slot 4".
                    slotCnt = LANNOTRA.Platform.GetSlotCount();

                    for (int i = 0; i < slotCnt; i++)
                        cboSlot.Items.Add("Slot " + (i + slotOffset).ToString());
                    cboSlot.SelectedIndex = 0;
                    cboParity.Enabled = false;
                    cboBaudrate.Enabled = false;
                    cboChecksum.Enabled = false;
                    cboProtocol.Enabled = false;
                    txtCmd.Text = "$00M";
                    needChangeToSlot = true;
                }
                else
                {
                    io.netAddress = 1;
                    // Clears any slot left from slot mode, so the shared io no longer names a
                    // backplane slot.
                    io.slotLocate = -1;
                    lbSlot.Text = "Address";
                    cboSlot.Items.Clear();
                    for (int i = 0; i < 256; i++)
                        cboSlot.Items.Add(i.ToString());
                    cboSlot.SelectedIndex = 1;
                    cboParity.Enabled = true;
                    cboBaudrate.Enabled = true;
                    cboChecksum.Enabled = true;
                    cboProtocol.Enabled = true;
                    if (cboProtocol.SelectedIndex == 0)
                        txtCmd.Text = "$01M";
                    else
                        txtCmd.Text = "01 46 00";
                    needChangeToSlot = false;
                }
            }

        }

        /// <summary>
        /// Changing protocol resets the sample command and reloads the command list for the chosen
        /// module. Nothing is loaded until a module is picked.
        /// </summary>
        private void cboProtocol_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Each protocol gets its own sample command. Checksum choice is enabled only for DCON.
            if (cboProtocol.SelectedIndex == 0)
            {
                cboChecksum.Enabled = true;
                io.useProtocol = (short)LANNOTRA.protocols.DCON;
                txtCmd.Text = "$01M";
            }
            else if (cboProtocol.SelectedIndex == 1)
            {
                cboChecksum.Enabled = false;
                io.useProtocol = (short)LANNOTRA.protocols.MODBUS_RTU;
                txtCmd.Text = "01 46 00";
            }
            else
            {
                io.useProtocol = 2;
                cboChecksum.Enabled = false;
                txtCmd.Text = ":014600";
            }
            // The list is cleared before the module check, so a protocol change never leaves the
            // previous protocol's commands showing.
            lstCmd.Items.Clear();
            if (cboIOList.SelectedIndex == -1)
                return;
            // The combo text is used as is, including any channel suffix such as "/10Ch".
            io.module.ID = cboIOList.Text;
            List<string> cmdName = new List<string>();
            // The supported names depend on both io.useProtocol and io.module.ID. When this
            // returns false, the list stays empty.
            if (LANNOTRA.CmdParser.LoadSupportCmdName(io, cmdName))
            {
                lstCmd.Items.Clear();
                foreach (string s in cmdName)
                    lstCmd.Items.Add(s);
            }
        }

        /// <summary>
        /// A local CmdDebug is used, so the shared cmdDebug with the last reply is left as it is.
        /// </summary>
        private void lstCmd_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Select the default command
            LANNOTRA.CmdDebug selectedCmd = new LANNOTRA.CmdDebug("");
            if (lstCmd.SelectedIndex != -1)
            {
                selectedCmd.cmdName = lstCmd.Items[lstCmd.SelectedIndex].ToString();
                // GetCmdByName fills selectedCmd.cmd by ref for the chosen name, using the module
                // and protocol in io.
                LANNOTRA.CmdParser.GetCmdByName(io, ref selectedCmd);
            }
            txtCmd.Text = selectedCmd.cmd;
        }

        private void txtCmd_TextChanged(object sender, EventArgs e)
        {

        }

		/// <summary>
		/// Enter sends the command. The letters a to z (97 to 122) are raised to capitals by
		/// subtracting 32, so 'm' (109) becomes 'M' (77).
		/// </summary>
		void txtCmd_KeyPress(object sender, KeyPressEventArgs e)
		{
			// Key code 13 is the Enter key (carriage return).
			if (Convert.ToInt16(e.KeyChar) == 13)
			{
				SendCmd();
            }
			else
			{
                if (Convert.ToInt16(e.KeyChar) > 96 && Convert.ToInt16(e.KeyChar) < 123)
                    e.KeyChar = (char)(Convert.ToByte(e.KeyChar) - 32);
			}
		}
		void frmTerminal_KeyPress(object sender, KeyPressEventArgs e)
		{
			if (Convert.ToInt16(e.KeyChar) == 13)
			{
				SendCmd();
				// Marking Enter handled stops the focused control from also getting it. With
				// KeyPreview on, Enter in any control sends once through this handler, and
				// txtCmd_KeyPress does not send it a second time.
				e.Handled = true;
			}
		}
		private void frmTerminal_Activated(object sender, EventArgs e)
		{
			activated = true;
		}

		private void cboBaudrate_SelectedIndexChanged(object sender, EventArgs e)
		{
			// For example, the first entry, index 0, stores table index 10, the first rate added
			// in Load.
			io.useBaudrate = 10 - cboBaudrate.SelectedIndex;
		}

        private void cboIOList_SelectedIndexChanged(object sender, EventArgs e)
        {
            // With no module selected, the old ID in io is kept and the list is reloaded for it.
            if (cboIOList.SelectedIndex != -1)
                io.module.ID = cboIOList.Text;
            lstCmd.Items.Clear();
            List<string> cmdName = new List<string>();
            if (LANNOTRA.CmdParser.LoadSupportCmdName(io, cmdName))
            {

                lstCmd.Items.Clear();
                foreach (string s in cmdName)
                    lstCmd.Items.Add(s);
            }
        }

        /// <summary>
        /// Index order matches the model names added in ChangePortOption. The backplane list has
        /// one entry, so index 0 loads the 87K list.
        /// </summary>
        private void cboModel_SelectedIndexChanged(object sender, EventArgs e)
        {
            cboIOList.Items.Clear();
            List<string> ioName = new List<string>();
            // An index of -1, or any index outside 0 to 5, leaves ioName empty, so the module list
            // stays cleared.
            if (cboModel.SelectedIndex == 0) ioName = LANNOTRA.IOList.Load87KList();
            else if (cboModel.SelectedIndex == 1) ioName = LANNOTRA.IOList.Load7KList();
            else if (cboModel.SelectedIndex == 2) ioName = LANNOTRA.IOList.LoadTMList();
            else if (cboModel.SelectedIndex == 3) ioName = LANNOTRA.IOList.LoadZTList();
            else if (cboModel.SelectedIndex == 4) ioName = LANNOTRA.IOList.LoadBAList();
            else if (cboModel.SelectedIndex == 5) ioName = LANNOTRA.IOList.LoadOthers();

            // The channel suffix stays in the item text and so reaches io.module.ID when the
            // module is picked.
            foreach (string ioStr in ioName)
            {
                // These modules are listed once for each channel count, for example "7017Z/10Ch"
                // and "7017Z/20Ch".
                if (ioStr == "7017Z" || ioStr == "87017Z")
                {
                    cboIOList.Items.Add(ioStr + "/10Ch");
                    cboIOList.Items.Add(ioStr + "/20Ch");
                }
                else if (ioStr == "87017D")
                {
                    cboIOList.Items.Add(ioStr + "/8Ch");
                    cboIOList.Items.Add(ioStr + "/16Ch");
                }
                else
                    cboIOList.Items.Add(ioStr);
            }
        }

        private void lstEvent_SelectedIndexChanged(object sender, EventArgs e)
        {

        }


    }
}
