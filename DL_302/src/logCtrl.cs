/*
 * Shows one module's data logger state and record count in two labels. The constructor queries
 * them once through AIProtocol.GetLoggerStatus, and UpdateLogStatus repeats the query to refresh
 * them.
 */
using System;
using System.Windows.Forms;

namespace LANNOTRA
{
    // The Logger tab: the module's data logger state and record count.
    public class logCtrl : System.Windows.Forms.UserControl
    {
        private System.Windows.Forms.Label lbStatus;
        private System.Windows.Forms.Label lbRecords;
        private CIO gIO;

        public logCtrl(CIO io, bool ifOffline)
        {
            // gIO must be set and the labels created before UpdateLogStatus runs, since it uses
            // both.
            gIO = io;
            InitializeComponent();
            UpdateLogStatus();
        }

        private void InitializeComponent()
        {
            this.lbStatus = new System.Windows.Forms.Label();
            this.lbRecords = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // lbStatus
            // 
            this.lbStatus.Location = new System.Drawing.Point(12, 12);
            this.lbStatus.Name = "lbStatus";
            this.lbStatus.Size = new System.Drawing.Size(300, 22);
            // 
            // lbRecords
            // 
            this.lbRecords.Location = new System.Drawing.Point(12, 40);
            this.lbRecords.Name = "lbRecords";
            this.lbRecords.Size = new System.Drawing.Size(300, 22);
            // 
            // logCtrl
            // 
            this.Controls.Add(this.lbStatus);
            this.Controls.Add(this.lbRecords);
            this.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular);
            this.Name = "logCtrl";
            this.Size = new System.Drawing.Size(467, 283);
            this.ResumeLayout(false);
        }

        public void UpdateLogStatus()
        {
            bool logging = false;
            int count = 0;
            CmdDebug dbg = new CmdDebug("GetLoggerStatus");
            short err = AIProtocol.GetLoggerStatus(gIO, ref dbg, ref logging, ref count);
            if (err == 0)
            {
                lbStatus.Text = "Data Logger: " + (logging ? "Logging" : "Stopped");
                lbRecords.Text = "Records: " + count.ToString();
            }
            else
            {
                // The error code indexes Var.ErrorCodeStr, and the record line is cleared so no
                // old count stays shown.
                lbStatus.Text = "Data Logger: " + Var.ErrorCodeStr[err];
                lbRecords.Text = string.Empty;
            }
        }
    }
}
