/*
 * Edits the search settings in LANNOTRA.Utility.sOption. The Load handler fills the controls from
 * them, and the OK handler parses the controls back into them before calling
 * Document.SaveSearchOption. Each checked list is matched to its option flags only by item
 * position, so the order of items added in Load must agree with the GetItemChecked indices in
 * btnOK_Click. The four numbers are parsed before anything is stored, so a parse error shows a
 * message, keeps the dialog open and changes no option.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace DCON_Utility_PC
{
    /// <summary>
    /// The search options: port, baud rates, formats, checksum, protocols, timeout and address
    /// range. OK keeps them in Utility.sOption and the registry; Cancel leaves both as they were.
    /// </summary>
    public class frmComportOption : System.Windows.Forms.Form
    {
        private System.ComponentModel.IContainer components = null;
        private Label lbComport;
        private ComboBox cboComport;
        private Label lbTimeout;
        private ComboBox cboTimeout;
        private Label lbTimeUnit;
        private Label lbStart;
        private TextBox txtStart;
        private Label lbEnd;
        private TextBox txtEnd;
        private GroupBox grpBaudrate;
        private CheckedListBox lstBaudrate;
        private GroupBox grpFormat;
        private CheckedListBox lstFormat;
        private GroupBox grpChecksum;
        private CheckedListBox lstChecksum;
        private GroupBox grpProtocol;
        private CheckedListBox lstProtocol;
        private Button btnOK;
        private Button btnCancel;

        public frmComportOption()
        {
            InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Only the layout is built here; list items and field values are filled at Load from
        /// sOption and the Var tables. Cancel closes the dialog through its DialogResult, while OK
        /// has none and closes only when btnOK_Click succeeds.
        /// </summary>
        private void InitializeComponent()
        {
            this.lbComport = new System.Windows.Forms.Label();
            this.cboComport = new System.Windows.Forms.ComboBox();
            this.lbTimeout = new System.Windows.Forms.Label();
            this.cboTimeout = new System.Windows.Forms.ComboBox();
            this.lbTimeUnit = new System.Windows.Forms.Label();
            this.lbStart = new System.Windows.Forms.Label();
            this.txtStart = new System.Windows.Forms.TextBox();
            this.lbEnd = new System.Windows.Forms.Label();
            this.txtEnd = new System.Windows.Forms.TextBox();
            this.grpBaudrate = new System.Windows.Forms.GroupBox();
            this.lstBaudrate = new System.Windows.Forms.CheckedListBox();
            this.grpFormat = new System.Windows.Forms.GroupBox();
            this.lstFormat = new System.Windows.Forms.CheckedListBox();
            this.grpChecksum = new System.Windows.Forms.GroupBox();
            this.lstChecksum = new System.Windows.Forms.CheckedListBox();
            this.grpProtocol = new System.Windows.Forms.GroupBox();
            this.lstProtocol = new System.Windows.Forms.CheckedListBox();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.grpBaudrate.SuspendLayout();
            this.grpFormat.SuspendLayout();
            this.grpChecksum.SuspendLayout();
            this.grpProtocol.SuspendLayout();
            this.SuspendLayout();
            // 
            // lbComport
            // 
            this.lbComport.Font = new System.Drawing.Font("Tahoma", 12F);
            this.lbComport.Location = new System.Drawing.Point(12, 12);
            this.lbComport.Name = "lbComport";
            this.lbComport.Size = new System.Drawing.Size(91, 21);
            this.lbComport.Text = "COM Port";
            // 
            // cboComport
            // 
            this.cboComport.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboComport.Font = new System.Drawing.Font("Tahoma", 12F);
            this.cboComport.Location = new System.Drawing.Point(109, 9);
            this.cboComport.Name = "cboComport";
            this.cboComport.Size = new System.Drawing.Size(124, 27);
            this.cboComport.TabIndex = 0;
            // 
            // lbTimeout
            // 
            this.lbTimeout.Font = new System.Drawing.Font("Tahoma", 12F);
            this.lbTimeout.Location = new System.Drawing.Point(252, 12);
            this.lbTimeout.Name = "lbTimeout";
            this.lbTimeout.Size = new System.Drawing.Size(70, 21);
            this.lbTimeout.Text = "Timeout";
            // 
            // cboTimeout
            // 
            this.cboTimeout.Font = new System.Drawing.Font("Tahoma", 12F);
            this.cboTimeout.Items.AddRange(new object[] {
            "50",
            "100",
            "200",
            "300",
            "500",
            "1000"});
            this.cboTimeout.Location = new System.Drawing.Point(328, 9);
            this.cboTimeout.Name = "cboTimeout";
            this.cboTimeout.Size = new System.Drawing.Size(80, 27);
            this.cboTimeout.TabIndex = 1;
            // 
            // lbTimeUnit
            // 
            this.lbTimeUnit.Font = new System.Drawing.Font("Tahoma", 12F);
            this.lbTimeUnit.Location = new System.Drawing.Point(414, 12);
            this.lbTimeUnit.Name = "lbTimeUnit";
            this.lbTimeUnit.Size = new System.Drawing.Size(35, 21);
            this.lbTimeUnit.Text = "ms";
            // 
            // lbStart
            // 
            this.lbStart.Font = new System.Drawing.Font("Tahoma", 12F);
            this.lbStart.Location = new System.Drawing.Point(12, 46);
            this.lbStart.Name = "lbStart";
            this.lbStart.Size = new System.Drawing.Size(115, 21);
            this.lbStart.Text = "Start Address";
            // 
            // txtStart
            // 
            this.txtStart.Font = new System.Drawing.Font("Tahoma", 12F);
            this.txtStart.Location = new System.Drawing.Point(133, 43);
            this.txtStart.Name = "txtStart";
            this.txtStart.Size = new System.Drawing.Size(56, 27);
            this.txtStart.TabIndex = 2;
            // 
            // lbEnd
            // 
            this.lbEnd.Font = new System.Drawing.Font("Tahoma", 12F);
            this.lbEnd.Location = new System.Drawing.Point(252, 46);
            this.lbEnd.Name = "lbEnd";
            this.lbEnd.Size = new System.Drawing.Size(105, 21);
            this.lbEnd.Text = "End Address";
            // 
            // txtEnd
            // 
            this.txtEnd.Font = new System.Drawing.Font("Tahoma", 12F);
            this.txtEnd.Location = new System.Drawing.Point(363, 43);
            this.txtEnd.Name = "txtEnd";
            this.txtEnd.Size = new System.Drawing.Size(56, 27);
            this.txtEnd.TabIndex = 3;
            // 
            // grpBaudrate
            // 
            this.grpBaudrate.Controls.Add(this.lstBaudrate);
            this.grpBaudrate.Font = new System.Drawing.Font("Tahoma", 10F);
            this.grpBaudrate.Location = new System.Drawing.Point(12, 80);
            this.grpBaudrate.Name = "grpBaudrate";
            this.grpBaudrate.Size = new System.Drawing.Size(130, 190);
            this.grpBaudrate.Text = "Baud Rate";
            // 
            // lstBaudrate
            // 
            this.lstBaudrate.CheckOnClick = true;
            this.lstBaudrate.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lstBaudrate.Name = "lstBaudrate";
            this.lstBaudrate.TabIndex = 4;
            // 
            // grpFormat
            // 
            this.grpFormat.Controls.Add(this.lstFormat);
            this.grpFormat.Font = new System.Drawing.Font("Tahoma", 10F);
            this.grpFormat.Location = new System.Drawing.Point(152, 80);
            this.grpFormat.Name = "grpFormat";
            this.grpFormat.Size = new System.Drawing.Size(297, 100);
            this.grpFormat.Text = "Format";
            // 
            // lstFormat
            // 
            this.lstFormat.CheckOnClick = true;
            this.lstFormat.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lstFormat.Name = "lstFormat";
            this.lstFormat.TabIndex = 5;
            // 
            // grpChecksum
            // 
            this.grpChecksum.Controls.Add(this.lstChecksum);
            this.grpChecksum.Font = new System.Drawing.Font("Tahoma", 10F);
            this.grpChecksum.Location = new System.Drawing.Point(152, 186);
            this.grpChecksum.Name = "grpChecksum";
            this.grpChecksum.Size = new System.Drawing.Size(120, 84);
            this.grpChecksum.Text = "Checksum";
            // 
            // lstChecksum
            // 
            this.lstChecksum.CheckOnClick = true;
            this.lstChecksum.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lstChecksum.Name = "lstChecksum";
            this.lstChecksum.TabIndex = 6;
            // 
            // grpProtocol
            // 
            this.grpProtocol.Controls.Add(this.lstProtocol);
            this.grpProtocol.Font = new System.Drawing.Font("Tahoma", 10F);
            this.grpProtocol.Location = new System.Drawing.Point(282, 186);
            this.grpProtocol.Name = "grpProtocol";
            this.grpProtocol.Size = new System.Drawing.Size(167, 84);
            this.grpProtocol.Text = "Protocol";
            // 
            // lstProtocol
            // 
            this.lstProtocol.CheckOnClick = true;
            this.lstProtocol.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lstProtocol.Name = "lstProtocol";
            this.lstProtocol.TabIndex = 7;
            // 
            // btnOK
            // 
            this.btnOK.Font = new System.Drawing.Font("Tahoma", 12F);
            this.btnOK.Location = new System.Drawing.Point(12, 280);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(130, 30);
            this.btnOK.TabIndex = 8;
            this.btnOK.Text = "OK";
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Font = new System.Drawing.Font("Tahoma", 12F);
            this.btnCancel.Location = new System.Drawing.Point(319, 280);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(130, 30);
            this.btnCancel.TabIndex = 9;
            this.btnCancel.Text = "Cancel";
            // 
            // frmComportOption
            // 
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(461, 320);
            this.Controls.Add(this.lbComport);
            this.Controls.Add(this.cboComport);
            this.Controls.Add(this.lbTimeout);
            this.Controls.Add(this.cboTimeout);
            this.Controls.Add(this.lbTimeUnit);
            this.Controls.Add(this.lbStart);
            this.Controls.Add(this.txtStart);
            this.Controls.Add(this.lbEnd);
            this.Controls.Add(this.txtEnd);
            this.Controls.Add(this.grpBaudrate);
            this.Controls.Add(this.grpFormat);
            this.Controls.Add(this.grpChecksum);
            this.Controls.Add(this.grpProtocol);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmComportOption";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "COM Port Search Options";
            this.Load += new System.EventHandler(this.frmComportOption_Load);
            this.grpBaudrate.ResumeLayout(false);
            this.grpFormat.ResumeLayout(false);
            this.grpChecksum.ResumeLayout(false);
            this.grpProtocol.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private void frmComportOption_Load(object sender, EventArgs e)
        {
            LANNOTRA.SearchComportOption sOption = LANNOTRA.Utility.sOption;
            string portName = "COM" + sOption.portNumber.ToString();
            List<string> portList = LANNOTRA.IOAPI.GetPortList();
            // With no ports found, the saved port is offered alone, so the combo is never empty
            // and index 0 is valid.
            if (portList.Count == 0)
                portList.Add(portName);
            foreach (string pl in portList)
                cboComport.Items.Add(pl);
            // A saved port that is not there any more gives way to the first port found.
            cboComport.SelectedIndex = Math.Max(0, portList.IndexOf(portName));
            // The timeout box is editable, so any typed text is accepted here and is checked only
            // by Convert.ToInt16 on OK.
            cboTimeout.Text = sOption.useTimeout.ToString();
            txtStart.Text = sOption.startAddress.ToString();
            txtEnd.Text = sOption.endAddress.ToString();
            // The baud list holds BaudRateSelection[3] to [10], so item i is baud code i + 3.
            for (int i = 3; i < LANNOTRA.Var.BaudRateSelection.Length; i++)
                lstBaudrate.Items.Add(LANNOTRA.Var.BaudRateSelection[i].ToString(), sOption.useBaudrate[i]);
            // The order N81, N82, Even, Odd ties format[i] to parityS[i] and parityString[i], and
            // to GetItemChecked(0..3) on OK.
            bool[] format = { sOption.useN81, sOption.useN82, sOption.useEven, sOption.useOdd };
            for (int i = 0; i < format.Length; i++)
                lstFormat.Items.Add(LANNOTRA.Var.parityS[i] + "-" + LANNOTRA.Var.parityString[i], format[i]);
            lstChecksum.Items.Add(LANNOTRA.Var.checksumStr[0], sOption.useChecksumDisable);
            lstChecksum.Items.Add(LANNOTRA.Var.checksumStr[1], sOption.useChecksumEnable);
            lstProtocol.Items.Add(LANNOTRA.Var.protocolStr[0], sOption.useDCON);
            lstProtocol.Items.Add(LANNOTRA.Var.protocolStr[1], sOption.useRTU);
            // The third protocol item shows protocolStr[3], not [2]; btnOK_Click reads item 2 as
            // useASCII.
            lstProtocol.Items.Add(LANNOTRA.Var.protocolStr[3], sOption.useASCII);
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            LANNOTRA.SearchComportOption sOption = LANNOTRA.Utility.sOption;
            try
            {
                short timeout = Convert.ToInt16(cboTimeout.Text);
                short start = Convert.ToInt16(txtStart.Text);
                short end = Convert.ToInt16(txtEnd.Text);
                // Substring(3) drops the "COM" prefix, so "COM12" gives 12. Text of three
                // characters or fewer, or a rest that is not numeric or is outside Int16, throws
                // and is reported below like the other fields.
                sOption.portNumber = Convert.ToInt16(cboComport.Text.Substring(3));
                sOption.useTimeout = timeout;
                sOption.startAddress = start;
                sOption.endAddress = end;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Search Option");
                return;
            }
            // Item i - 3 is read back into useBaudrate[i], the reverse of the Load mapping;
            // entries 0 to 2 are never changed here.
            for (int i = 3; i < LANNOTRA.Var.BaudRateSelection.Length; i++)
                sOption.useBaudrate[i] = lstBaudrate.GetItemChecked(i - 3);
            sOption.useN81 = lstFormat.GetItemChecked(0);
            sOption.useN82 = lstFormat.GetItemChecked(1);
            sOption.useEven = lstFormat.GetItemChecked(2);
            sOption.useOdd = lstFormat.GetItemChecked(3);
            sOption.useChecksumDisable = lstChecksum.GetItemChecked(0);
            sOption.useChecksumEnable = lstChecksum.GetItemChecked(1);
            sOption.useDCON = lstProtocol.GetItemChecked(0);
            sOption.useRTU = lstProtocol.GetItemChecked(1);
            sOption.useASCII = lstProtocol.GetItemChecked(2);
            // This runs only after every field and flag above is set, so the stored copy matches
            // what the dialog shows.
            LANNOTRA.Document.SaveSearchOption();
            this.DialogResult = DialogResult.OK;
            this.Close();
        }
    }
}
