namespace LANNOTRA
{
    // The 87PN offline editor: the configuration of an 87K module in a slot, edited offline
    // through the module's own screen and saved as S<slot>_<ID>.ini.
    public class frm87Pn : System.Windows.Forms.Form
    {
        private System.Windows.Forms.Label lbSlot;
        private System.Windows.Forms.ComboBox cboSlot;
        private System.Windows.Forms.Label lbID;
        private System.Windows.Forms.ComboBox cboID;
        private System.Windows.Forms.Button btnEdit;
        private iniComment ini;
        private CIO io = new CIO();

        public frm87Pn()
        {
            io.isOffline = true;
            InitializeComponent();
            for (int i = 0; i < OffLineIO.AutoConfigCmd.Length; i++)
                cboSlot.Items.Add("Slot " + i.ToString());
            foreach (string id in IOList.Load87KList())
                cboID.Items.Add(id);
            cboSlot.SelectedIndex = 0;
            if (cboID.Items.Count > 0)
                cboID.SelectedIndex = 0;
            OffLineIO.useDefaultINI = true;
        }

        private void InitializeComponent()
        {
            this.lbSlot = new System.Windows.Forms.Label();
            this.cboSlot = new System.Windows.Forms.ComboBox();
            this.lbID = new System.Windows.Forms.Label();
            this.cboID = new System.Windows.Forms.ComboBox();
            this.btnEdit = new System.Windows.Forms.Button();
            this.ini = new iniComment(io);
            this.SuspendLayout();
            // 
            // lbSlot
            // 
            this.lbSlot.Location = new System.Drawing.Point(12, 12);
            this.lbSlot.Name = "lbSlot";
            this.lbSlot.Size = new System.Drawing.Size(80, 20);
            this.lbSlot.Text = "Slot";
            // 
            // cboSlot
            // 
            this.cboSlot.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboSlot.Location = new System.Drawing.Point(98, 9);
            this.cboSlot.Name = "cboSlot";
            this.cboSlot.Size = new System.Drawing.Size(230, 21);
            this.cboSlot.SelectedIndexChanged += new System.EventHandler(this.cbo_SelectedIndexChanged);
            // 
            // lbID
            // 
            this.lbID.Location = new System.Drawing.Point(12, 42);
            this.lbID.Name = "lbID";
            this.lbID.Size = new System.Drawing.Size(80, 20);
            this.lbID.Text = "Module ID";
            // 
            // cboID
            // 
            this.cboID.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboID.Location = new System.Drawing.Point(98, 39);
            this.cboID.Name = "cboID";
            this.cboID.Size = new System.Drawing.Size(230, 21);
            this.cboID.SelectedIndexChanged += new System.EventHandler(this.cbo_SelectedIndexChanged);
            // 
            // btnEdit
            // 
            this.btnEdit.Location = new System.Drawing.Point(12, 70);
            this.btnEdit.Name = "btnEdit";
            this.btnEdit.Size = new System.Drawing.Size(316, 30);
            this.btnEdit.Text = "Edit Configuration";
            this.btnEdit.Click += new System.EventHandler(this.btnEdit_Click);
            // 
            // ini
            // 
            this.ini.Location = new System.Drawing.Point(12, 108);
            this.ini.Name = "ini";
            // 
            // frm87Pn
            // 
            this.ClientSize = new System.Drawing.Size(340, 150);
            this.Controls.Add(this.lbSlot);
            this.Controls.Add(this.cboSlot);
            this.Controls.Add(this.lbID);
            this.Controls.Add(this.cboID);
            this.Controls.Add(this.btnEdit);
            this.Controls.Add(this.ini);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frm87Pn";
            this.Text = "Offline Configuration for 87PN";
            this.ResumeLayout(false);
        }

        // The slot and module picked: the saved file is named after them.
        private void cbo_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            io.slotLocate = (short)cboSlot.SelectedIndex;
            io.module = new Module();
            io.module.ID = cboID.Text;
            IOModule.Load(io);
        }

        private void btnEdit_Click(object sender, System.EventArgs e)
        {
            if (cboID.SelectedIndex >= 0)
                OffLineIO.Edit(io, Document.autoConfigPath);
        }
    }
}
