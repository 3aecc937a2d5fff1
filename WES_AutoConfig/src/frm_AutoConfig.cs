using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace LANNOTRA
{
    // The configurations of the modules in a PAC controller's slots: Backup saves each one as
    // S<slot>_<ID>.ini in Document.autoConfigPath, as the 87PN offline editor does, and Restore
    // sends each slot's files to the module in that slot.
    public class frm_AutoConfig : System.Windows.Forms.Form
    {
        private System.Windows.Forms.ListView lstSlot;
        private System.Windows.Forms.ColumnHeader colSlot;
        private System.Windows.Forms.ColumnHeader colModule;
        private System.Windows.Forms.ColumnHeader colResult;
        private System.Windows.Forms.Button btnBackup;
        private System.Windows.Forms.Button btnRestore;
        private List<CIO> slots = new List<CIO>();

        public frm_AutoConfig()
        {
            InitializeComponent();
            // An iniComment fills the result texts of iniComment.ConfigStatusStr.
            new iniComment(new CIO()).Dispose();
            EventCenter.SearchingEvent += new EventCenter.SearchingProgressHandler(OnSearching);
            EventCenter.FindIOEvent += new EventCenter.IOFoundEventHandler(OnFound);
            Utility.SearchBackPlane();
            EventCenter.SearchingEvent -= new EventCenter.SearchingProgressHandler(OnSearching);
            EventCenter.FindIOEvent -= new EventCenter.IOFoundEventHandler(OnFound);
        }

        private void InitializeComponent()
        {
            this.lstSlot = new System.Windows.Forms.ListView();
            this.colSlot = new System.Windows.Forms.ColumnHeader();
            this.colModule = new System.Windows.Forms.ColumnHeader();
            this.colResult = new System.Windows.Forms.ColumnHeader();
            this.btnBackup = new System.Windows.Forms.Button();
            this.btnRestore = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lstSlot
            // 
            this.lstSlot.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] { this.colSlot, this.colModule, this.colResult });
            this.lstSlot.FullRowSelect = true;
            this.lstSlot.Location = new System.Drawing.Point(12, 12);
            this.lstSlot.Name = "lstSlot";
            this.lstSlot.Size = new System.Drawing.Size(456, 200);
            this.lstSlot.View = System.Windows.Forms.View.Details;
            this.colSlot.Text = "Slot";
            this.colSlot.Width = 60;
            this.colModule.Text = "Module";
            this.colModule.Width = 90;
            this.colResult.Text = "Result";
            this.colResult.Width = 300;
            // 
            // btnBackup
            // 
            this.btnBackup.Location = new System.Drawing.Point(12, 220);
            this.btnBackup.Name = "btnBackup";
            this.btnBackup.Size = new System.Drawing.Size(220, 30);
            this.btnBackup.Text = "Backup";
            this.btnBackup.Click += new System.EventHandler(this.btnBackup_Click);
            // 
            // btnRestore
            // 
            this.btnRestore.Location = new System.Drawing.Point(248, 220);
            this.btnRestore.Name = "btnRestore";
            this.btnRestore.Size = new System.Drawing.Size(220, 30);
            this.btnRestore.Text = "Restore";
            this.btnRestore.Click += new System.EventHandler(this.btnRestore_Click);
            // 
            // frm_AutoConfig
            // 
            this.ClientSize = new System.Drawing.Size(480, 262);
            this.Controls.Add(this.lstSlot);
            this.Controls.Add(this.btnBackup);
            this.Controls.Add(this.btnRestore);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frm_AutoConfig";
            this.Text = "Backup/Restore backplane 87K I/O configurations";
            this.ResumeLayout(false);
        }

        private void OnSearching(CIO io)
        {
            slots.Add(io);
            lstSlot.Items.Add(new ListViewItem(new string[] { "Slot " + io.slotLocate.ToString(), "(empty)", string.Empty }));
        }

        private void OnFound(CIO io)
        {
            lstSlot.Items[slots.Count - 1].SubItems[1].Text = io.module.ID;
        }

        private void btnBackup_Click(object sender, System.EventArgs e)
        {
            OffLineIO.useDefaultINI = true;
            for (int i = 0; i < slots.Count; i++)
            {
                CIO io = slots[i];
                if (io.module.ID == string.Empty)
                    continue;
                OffLineIO.INIComment = new List<string>();
                OffLineIO.INIComment.Add("Module ID = " + io.module.ID);
                OffLineIO.INIComment.Add("Date Time = " + DateTime.Now.ToShortDateString());
                OffLineIO.StartConfig(io, Document.autoConfigPath);
                OffLineIO.SaveSlotConfig(io);
                lstSlot.Items[i].SubItems[2].Text = "Saved S" + io.slotLocate.ToString() + "_" + io.module.ID + ".ini";
            }
        }

        // A slot's file for another module is refused, and so is a file for an empty slot.
        private void btnRestore_Click(object sender, System.EventArgs e)
        {
            OffLineIO.useDefaultINI = false;
            List<string> files = FileUtil.FileNameList(Document.autoConfigPath);
            for (int i = 0; i < slots.Count; i++)
            {
                CIO io = slots[i];
                string prefix = "S" + io.slotLocate.ToString() + "_";
                string result = string.Empty;
                foreach (string file in files)
                {
                    if (!file.StartsWith(prefix) || !file.EndsWith(".ini"))
                        continue;
                    short status = 1;
                    short count = 0;
                    short[] delays = new short[256];
                    if (io.module.ID != string.Empty)
                        status = 7;
                    if (io.module.ID + ".ini" == file.Substring(prefix.Length))
                    {
                        Platform.ChangeToSlot((byte)io.slotLocate);
                        OffLineIO.oldFile = file;
                        OffLineIO.StartConfig(io, Document.autoConfigPath);
                        status = OffLineIO.RemoteConfig(io, (byte)io.useProtocol, ref count, ref delays);
                    }
                    result += file + ": " + iniComment.ConfigStatusStr[status] + " ";
                }
                lstSlot.Items[i].SubItems[2].Text = result.Trim();
            }
            OffLineIO.useDefaultINI = true;
        }
    }
}
