/*
 * Lets the user write comment lines for a module configuration file and then save that
 * configuration as an .ini file. The iniComment control's save button opens the modal InputBox.
 * The box pre-fills either default header lines or comment lines loaded from an existing file, and
 * on OK stores the edited lines in OffLineIO.INIComment. The control then asks for a path,
 * remembers the chosen folder in the registry, and hands the save to OffLineIO.SaveSlotConfig.
 * ToRemote sends the configuration to a remote module and reports the outcome through EventCenter.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;  
using System.Windows.Forms;
using Microsoft.Win32;
using System.IO;
using System.Collections.Concurrent;

namespace LANNOTRA
{
    /// <summary>
    /// Modal comment editor. Its Save As and Cancel buttons carry DialogResult OK and Cancel, so
    /// ShowDialog returns whichever one closed it.
    /// </summary>
    public class InputBox : System.Windows.Forms.Form
    {
        /// <summary>
        /// 設計工具所需的變數。
        /// </summary>
        private System.Windows.Forms.MainMenu mainMenu1;
        private System.Windows.Forms.Button btnSaveAs;
        private System.Windows.Forms.TextBox txtComment;
        private System.Windows.Forms.Button btnCancel;
        /// <summary>
        /// Supplies the module ID and firmware shown in the default comment header.
        /// </summary>
        private CIO gIO;
        /// <summary> 
        /// 清除任何使用中的資源。
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form 設計工具產生的程式碼
        /// <summary>
        /// 此為設計工具所需的方法。
        /// 請勿使用程式碼編輯器修改此方法的內容。
        /// </summary>
        private void InitializeComponent() 
        {
            this.mainMenu1 = new System.Windows.Forms.MainMenu();
            this.btnSaveAs = new System.Windows.Forms.Button();
            this.txtComment = new System.Windows.Forms.TextBox();
            this.btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // btnSaveAs
            // 
            this.btnSaveAs.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnSaveAs.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.btnSaveAs.Location = new System.Drawing.Point(3, 241);
            this.btnSaveAs.Name = "btnSaveAs";
            this.btnSaveAs.Size = new System.Drawing.Size(126, 30);
            this.btnSaveAs.TabIndex = 125;
            this.btnSaveAs.Text = "Save As";
            this.btnSaveAs.Click += new System.EventHandler(this.btnSaveAs_Click);
            // 
            // txtComment
            // 
            this.txtComment.AcceptsReturn = true;
            this.txtComment.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.txtComment.Location = new System.Drawing.Point(3, 3);
            this.txtComment.Multiline = true;
            this.txtComment.Name = "txtComment";
            this.txtComment.Size = new System.Drawing.Size(445, 232);
            this.txtComment.TabIndex = 124;
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.btnCancel.Location = new System.Drawing.Point(322, 241);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(126, 30);
            this.btnCancel.TabIndex = 126;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // InputBox
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(451, 278);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnSaveAs);
            this.Controls.Add(this.txtComment);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.Menu = this.mainMenu1;
            this.MinimizeBox = false;
            this.Name = "InputBox";
            this.Text = "Comments of the Configured File ";
            this.Load += new System.EventHandler(this.InputBox_Load);
            this.ResumeLayout(false);

        }
        #endregion

        private System.ComponentModel.IContainer components = null;

        public InputBox(CIO io)
        {
            // The field is set before InitializeComponent, so it is ready by the time the Load
            // handler reads it.
            gIO = io;
            InitializeComponent();
        }
        
        private void btnSaveAs_Click(object sender, System.EventArgs e)
        {  
            string[] strsBuf;
            string strData;
            strData = txtComment.Text;
            // The box ends its lines with "\r\n". Split always yields at least one element, so an
            // empty box still adds one empty entry.
            strsBuf = strData.Replace("\r", string.Empty).Split('\n');
            if (strsBuf.Length > 0)
            {
                // Lines are appended in order to the list that InputBox_Load reset, so the list
                // holds only this session's lines.
                for (int j = 0; j < strsBuf.Length; j++)
                    OffLineIO.INIComment.Add(strsBuf[j]);                                
               
            }            
            // The button's DialogResult is OK, so closing here makes the caller's ShowDialog
            // return OK and go on to save.
            Close();
        }

        private void btnCancel_Click(object sender, System.EventArgs e)
        {
            Close();
        }
        private void InputBox_Load(object sender, System.EventArgs e)
        
        {
            txtComment.Text = string.Empty;
            // Replaces the shared list on every load, so text from an earlier edit that was
            // cancelled never reaches a later save.
            OffLineIO.INIComment = new List<string>();
            if (OffLineIO.useDefaultINI)
            {
                // Default header lines, each ending in "\r\n", so that Save As splits them back
                // into one entry per line; "Description = " is left open for the user.
                txtComment.Text = "Module ID = " + gIO.module.ID + "\r\n";
                txtComment.Text += "Module Firmware = " + gIO.module.Firmware +"\r\n";
                txtComment.Text +="Date Time = " + System.DateTime.Now.ToShortDateString() + "\r\n";
                
                txtComment.Text += "Description = ";
            }
            else
            {
                List<string> CommentLines = new List<string>();
                // Loads the comments of the previously used file from the remote configuration
                // folder; an empty result leaves the box blank.
                CommentLines = OffLineIO.LoadRemoteComment(Document.remoteConfigPath, OffLineIO.oldFile);
                if (CommentLines.Count > 0)
                {
                    foreach (String strLine in CommentLines)
                        txtComment.Text += strLine + "\r\n";
                    
                }
            }

        }
    }
    public partial class iniComment : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// Static, so the file name chosen in any instance's SaveAs is the one that every
        /// instance's ShowComment later reloads comments from.
        /// </summary>
        private static string configFile = string.Empty;
        private CIO gIO;
        private string pathString = null;
        /// <summary>
        /// Sub-key under HKEY_CURRENT_USER where SaveAs stores the last chosen folders as the
        /// values "Remote" and "AutoConfig".
        /// </summary>
        private string keyPathString = @"SOFTWARE\Apps\Dcon_Utility";
        private RegistryKey programKey;
        private RegistryKey start;
        /// <summary>
        /// Static message table indexed by the result code that ToRemote gets back; only 0 to 11
        /// and 256 are filled, and every constructor writes these entries again.
        /// </summary>
        public static string[] ConfigStatusStr = new string[512];
        /// <summary>
        /// Static messages for codes 0 to 5.
        /// </summary>
        private static string[] CmdStatusStr = new string[6];
        public string assemName = String.Empty;
        public string assemVer = String.Empty;        

        public iniComment(CIO io)
        {
            gIO = io;

            System.Reflection.AssemblyName an = System.Reflection.Assembly.GetExecutingAssembly().GetName();

            assemName = an.Name;
            assemVer = an.Version.ToString();            

            ConfigStatusStr[0] = "OK";
            ConfigStatusStr[1] = "Module scanned in empty slot";
            ConfigStatusStr[2] = "Commands not compiable";
            ConfigStatusStr[3] = "Configuration failed";
            ConfigStatusStr[4] = "Configuration command wrong format";
            ConfigStatusStr[5] = "Set configuration failed";
            ConfigStatusStr[6] = "Can not find module, ";
            ConfigStatusStr[7] = "Incorrect module name";
            ConfigStatusStr[8] = "INIT* pin not shorted,connect INIT* to GND and reset the power";
            ConfigStatusStr[9] = "Module address over 255 (FFh)";
            ConfigStatusStr[10] = "Command count different";
            ConfigStatusStr[11] = "Set response delay time failed";
            ConfigStatusStr[256] = "Protocol not supported";

            CmdStatusStr[0] = "OK";
            CmdStatusStr[1] = "Failed";
            CmdStatusStr[2] = "No response";
            CmdStatusStr[3] = "Not executed";
            CmdStatusStr[4] = "Not supported";
            CmdStatusStr[5] = "Checksum error";
            InitializeComponent();
      
        }
        /// <summary>
        /// Shows or hides the inline comment controls. Showing them also resets
        /// OffLineIO.INIComment and fills the box the same way InputBox_Load does, but with a
        /// shorter default header and with the file last saved by SaveAs.
        /// </summary>
        public void ShowComment(bool s)
        {
            lbComments.Visible = s;
            txtComment.Visible = s;
            btnSaveAs.Visible = s;

            if (s)
            {
                txtComment.Text = string.Empty;
                OffLineIO.INIComment = new List<string>();
                if (OffLineIO.useDefaultINI)
                {
                    txtComment.Text = "Date Time=" + System.DateTime.Now.ToShortDateString() + "\r\n";
                
                    txtComment.Text += "Description=";
                }
                else
                {
                    List<string> CommentLines = new List<string>();
                    CommentLines = OffLineIO.LoadRemoteComment(Document.remoteConfigPath, configFile);
                    if (CommentLines.Count > 0)
                    {
                        foreach (String strLine in CommentLines)
                            txtComment.Text += strLine + "\r\n";
                    
                    }
                }
            }
        }

        private void btnSaveAs_Click(object sender, System.EventArgs e)
        {              
            // Saving is offered only for a remote module or a module in a known slot; in any other
            // case the click does nothing.
            if (gIO.isRemote || (gIO.slotLocate >= 0))
            {

                InputBox Input = new InputBox(gIO); 
                if (Input.ShowDialog() == DialogResult.OK)
                {
                    SaveAs();
                }
                // A form shown with ShowDialog is not disposed when it closes, so it is disposed
                // here.
                Input.Dispose();
            }
                               
        }
        private void SaveAs()
        {
            string path = string.Empty;
            string defaultName = string.Empty;
            string[] cfg;
            try
            {
                // A new dialog is created on each call, replacing the one created in
                // InitializeComponent.
                saveDlg = new System.Windows.Forms.SaveFileDialog();

                saveDlg.Filter = "INI ini files|*.ini";
                
                if (gIO.isRemote)
                {
                    path=Document.remoteConfigPath;
					// Remote default name, e.g. module ID 7 gives "R0_7.ini".
					defaultName =  "R0_" + gIO.module.ID+".ini";

                    saveDlg.InitialDirectory = Document.remoteConfigPath;                    
                    saveDlg.FileName ="R0_" +gIO.module.ID + ".ini";

                    string folder = Document.remoteConfigPath;

                    if (saveDlg.ShowDialog() == DialogResult.OK)
                    {
                        // Remote configurations use command list 0. If that list is empty, the
                        // user's OK saves nothing and writes no registry value.
                        if (OffLineIO.AutoConfigCmd[0].Count > 0)
                        {
                            // Splits the chosen path into folder and file name, e.g.
                            // "C:\cfg\R0_7.ini" gives configFile "R0_7.ini" and folder "C:\cfg\"
                            // with its trailing backslash.
                            cfg = saveDlg.FileName.Split('\\', '/');
                            configFile = cfg[cfg.Length - 1];
                            folder = string.Empty;
                            for (int i = 0; i < cfg.Length - 1; i++)
                            {
                                folder += cfg[i] + "\\";
                            }
                            Document.remoteConfigPath = folder;
                                                   
                            start = Registry.CurrentUser;
                            programKey = start.CreateSubKey(keyPathString);
                            // Persists the chosen folder so it can be restored in a later session.
                            // The folder is also stored in Document for the rest of this run.
                            programKey.SetValue("Remote", Document.remoteConfigPath);
                            programKey.Close(); 
                            // The remote save passes the folder and file name explicitly; the slot
                            // save at the end of the other branch passes only gIO.
                            OffLineIO.SaveSlotConfig(gIO, folder, configFile);
                        }
                    }
                    
                }
                else
                {
                    if (gIO.slotLocate >= 0)
                    {
                        path = Document.autoConfigPath;
                        // Slot default name, e.g. slot 2 and module ID 7 give "S2_7.ini". Saving
                        // requires slot 2's command list to be non-empty.
                        defaultName = "S" + gIO.slotLocate + "_" + gIO.module.ID + ".ini";
                        saveDlg.InitialDirectory = Document.autoConfigPath;                        
                        saveDlg.FileName = defaultName;                        
                        string folder = Document.autoConfigPath;

                        if (saveDlg.ShowDialog() == DialogResult.OK)
                        {
                            if (OffLineIO.AutoConfigCmd[gIO.slotLocate].Count > 0)
                            {
                                cfg = saveDlg.FileName.Split('\\', '/');
                                configFile = cfg[cfg.Length - 1];
                                folder = string.Empty;
                                for (int i = 0; i < cfg.Length - 1; i++)
                                {
                                    folder += cfg[i] + "\\";
                                }
                                Document.autoConfigPath = folder;

                                start = Registry.CurrentUser;
                                programKey = start.CreateSubKey(keyPathString);
                                programKey.SetValue("AutoConfig", Document.autoConfigPath);
                                programKey.Close();
                                OffLineIO.SaveSlotConfig(gIO);
                            }
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                // Errors from the dialog, the registry or the save are logged to the console and
                // shown to the user. configFile may still hold the name from an earlier save if
                // the failure happened before it was set.
                System.Console.WriteLine("Save Config File as " + configFile + " Failed  " + exc);
                MessageBox.Show(exc.Message, "Save Config File as " + configFile + " Failed");
            }
        }

        private void btnToIO_Click(object sender, System.EventArgs e)
        {

        }
        /// <summary>
        /// Runs only for remote modules. RemoteConfig fills cmdcount by ref, and 0 means success;
        /// any other code picks its message from ConfigStatusStr.
        /// </summary>
        public void ToRemote()
        {
            short cmdcount = 0;
            short[] resdelay = new short[256];
           
            if(gIO.isRemote)
            {
                try
                {
                    // A result outside 0 to 511 would make the message lookup throw; the catch
                    // below reports that as an exception event rather than a failure event.
                    short result = OffLineIO.RemoteConfig(gIO, (byte)gIO.wantSetProtocol, ref cmdcount, ref resdelay);
                    if (result == 0)
                    {
                        EventCenter.ConfigEvent(0, "Configure " + gIO.module.ID + " OK", "Total Configure Command Count " + cmdcount);
                        MessageBox.Show(Var.remoteConfigInfo, "Configure " + gIO.module.ID + " OK");                        
                    }
                    else
                        EventCenter.ConfigEvent(1, "Configure " + gIO.module.ID + " Failed", ConfigStatusStr[result]);
                }
                catch (Exception exc)
                {
                    EventCenter.ConfigEvent(1, "Configure " + gIO.module.ID + " Exception", exc.Message);
                }   
            }
            
        }
    }
}
