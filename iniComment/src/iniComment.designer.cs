namespace LANNOTRA
{
    partial class iniComment
    {
        /// <summary> 
        /// 設計工具所需的變數。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// 清除任何使用中的資源。
        /// </summary>
        /// <param name="disposing">如果應該處置 Managed 資源則為 true，否則為 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 元件設計工具產生的程式碼

        /// <summary> 
        /// 此為設計工具支援所需的方法 - 請勿使用程式碼編輯器修改
        /// 這個方法的內容。
        /// </summary>
        private void InitializeComponent()
        {
            this.txtComment = new System.Windows.Forms.TextBox();
            this.saveDlg = new System.Windows.Forms.SaveFileDialog();
            this.lbComments = new System.Windows.Forms.Label();
            this.btnSaveAs = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // txtComment
            // 
            this.txtComment.AcceptsReturn = true;
            this.txtComment.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.txtComment.Location = new System.Drawing.Point(3, 219);
            this.txtComment.Multiline = true;
            this.txtComment.Name = "txtComment";
            this.txtComment.Size = new System.Drawing.Size(309, 10);
            this.txtComment.TabIndex = 121;
            this.txtComment.Visible = false;
            // 
            // lbComments
            // 
            this.lbComments.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.lbComments.Location = new System.Drawing.Point(17, 232);
            this.lbComments.Name = "lbComments";
            this.lbComments.Size = new System.Drawing.Size(236, 26);
            this.lbComments.Text = "Comments Of Configured File ";
            this.lbComments.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lbComments.Visible = false;
            // 
            // btnSaveAs
            // 
            this.btnSaveAs.Location = new System.Drawing.Point(-1, 0);
            this.btnSaveAs.Name = "btnSaveAs";
            this.btnSaveAs.Size = new System.Drawing.Size(254, 30);
            this.btnSaveAs.TabIndex = 124;
            this.btnSaveAs.Text = "Save Configurations to the File";
            this.btnSaveAs.Click += new System.EventHandler(this.btnSaveAs_Click);
            // 
            // iniComment
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.btnSaveAs);
            this.Controls.Add(this.lbComments);
            this.Controls.Add(this.txtComment);
            this.Name = "iniComment";
            this.Size = new System.Drawing.Size(257, 31);
            this.ResumeLayout(false);

        }
        

        #endregion

        private System.Windows.Forms.TextBox txtComment;
        private System.Windows.Forms.SaveFileDialog saveDlg;
        private System.Windows.Forms.Label lbComments;
        public System.Windows.Forms.Button btnSaveAs;
        
        
    }
}
