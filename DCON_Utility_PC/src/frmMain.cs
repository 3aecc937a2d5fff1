/*
 * Searches serial ports or a backplane for I/O modules, lists each module found, and opens a
 * module's configuration library when its row is selected or activated. The toolbar handler first
 * stops any running search and then acts on the clicked button's Tag: it sets COM options, starts
 * or stops a search, or opens tool dialogs and libraries loaded at run time. Search results reach
 * the form only through the LANNOTRA.EventCenter events subscribed in the constructor. Progress
 * events update the status bar and progress bar. Each found-module event appends one lstV row and
 * its CIO to IOList together, and StartSearch clears both together, so row i pairs with IOList[i].
 * searchFlag gates both search handlers, and activated gates error message boxes.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
namespace DCON_Utility_PC
{
    /// <summary>
    /// Summary description for frmMain.
    /// </summary>
    public class frmMain : System.Windows.Forms.Form
    {
        /// <summary>
        /// COM port number passed to OpenCom and CloseCom. StartSearch and the address-based
        /// branches of ShowSearchOption assign it, and StopSearch and the row handlers close it.
        /// </summary>
        private short port;

        private System.Windows.Forms.ImageList imgList;
        private System.Windows.Forms.TextBox txtEnd;
        private System.Windows.Forms.Label lbEnd;
        private System.Windows.Forms.Timer timer1;
        private System.Windows.Forms.TextBox txtStart;
        private System.Windows.Forms.Label lbStart;
        private System.Windows.Forms.ProgressBar pBar;
        private System.Windows.Forms.ColumnHeader clmBaudrate;
        private System.Windows.Forms.ColumnHeader clmAddress;
        private System.Windows.Forms.ColumnHeader clmModule;
        private System.Windows.Forms.ListView lstV;
        private System.Windows.Forms.ColumnHeader clmChecksum;
        private System.Windows.Forms.ColumnHeader clmFormat;
        private System.Windows.Forms.ColumnHeader clmStatus;
        private System.Windows.Forms.ColumnHeader clmDescr;
        private System.Windows.Forms.StatusBar statusBar;
        private System.Windows.Forms.ToolBarButton tlRemoteConfig;
        private System.Windows.Forms.ToolBarButton tlRUConfig;
        private System.Windows.Forms.ToolBar searchBar;	
        private System.Windows.Forms.ToolBarButton tlComport;
        
        private System.Windows.Forms.ToolBarButton tlStartSearch;
		
        private System.Windows.Forms.ToolBarButton tlStopSearch;
        private System.Windows.Forms.ToolBarButton tlTool;
        private System.Windows.Forms.ToolBarButton tlAutoConfig;
        private System.Windows.Forms.ToolBarButton tlBackplaneConfig;
        private System.Windows.Forms.ToolBarButton tlLogger;
        private System.Windows.Forms.ToolBarButton tlAbout;
        private System.Windows.Forms.ToolBarButton tlRUOffline;
        private System.Windows.Forms.Button btnFAQ;
        /// <summary>
        /// CIO objects in lstV row order. The selection handlers cast IOList[i] for the selected
        /// row i, so an entry is added only right after its row is added.
        /// </summary>
        private ArrayList IOList = new ArrayList();
        /// <summary>
        /// Cursor captured when the form is built. OnFormActivated and the load-failure catch
        /// blocks restore it after the wait cursor.
        /// </summary>
        private Cursor savedCursor = Cursor.Current;
        /// <summary>
        /// OnExceptionMessage shows a box only while this is true. It is cleared while a child
        /// dialog or library is being opened and set again afterwards, and frmMain_Activated also
        /// sets it.
        /// </summary>
        private bool activated = false;
        /// <summary>
        /// Set by StartSearch and cleared by StopSearch. While it is false, both search event
        /// handlers drop their events, so results that arrive after a stop do not add rows.
        /// </summary>
        private bool searchFlag = false;
        /// <summary>
        /// Static index of the most recently selected row. OnUpdateAddress writes the new address
        /// into this row.
        /// </summary>
        private static int configIndex = 0;
        public string assemName = string.Empty;
        public string assemVer = string.Empty;
        /// <summary>
        /// Window title text. The constructor builds it from the assembly version, and frmMain_Load
        /// applies it.
        /// </summary>
        private static string VerStr = string.Empty;
        /// <summary>
        /// OnSearchEvent compares io.usePort with this value to pick between the backplane row
        /// layout and the remote row layout. It starts at 0. StartSearch sets it to 1 for a
        /// backplane search and to -1 for an RU search on the i6829 port-1 path, and
        /// ShowSearchOption sets it to 1 when that platform has slots.
        /// </summary>
        short backplanePort = 0;
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// The order of steps matters. FixRegistry receives the assembly name before any control
        /// exists, Utility.Init runs after InitializeComponent, and the five EventCenter handlers
        /// are attached last, so the form is fully built before any event can reach it.
        /// </summary>
        public frmMain()
        {
            //
            // Required for Windows Form Designer support
            //
            System.Reflection.Assembly asm = System.Reflection.Assembly.GetExecutingAssembly();
            System.Reflection.AssemblyName name = asm.GetName();
            assemName = name.Name;
            assemVer = name.Version.ToString();
            LANNOTRA.Registry.FixRegistry(this.assemName);
            InitializeComponent();
            LANNOTRA.Utility.Init();
            VerStr = "DCON Utility Pro V " + assemVer;
            // These subscriptions are the only path by which search progress, found modules,
            // address changes, errors and child-form activation reach this form.
            LANNOTRA.EventCenter.SearchingEvent += new LANNOTRA.EventCenter.SearchingProgressHandler(OnSearchProgress);
            LANNOTRA.EventCenter.FindIOEvent += new LANNOTRA.EventCenter.IOFoundEventHandler(OnSearchEvent);
            LANNOTRA.EventCenter.updateAddressEvent += new LANNOTRA.EventCenter.ChangeAddressHandler(OnUpdateAddress);
            LANNOTRA.EventCenter.ExceptionEvent += new LANNOTRA.EventCenter.ExceptionHandler(OnExceptionMessage);
            LANNOTRA.EventCenter.FormActivatedEvent += new LANNOTRA.EventCenter.FormActivatedHandler(OnFormActivated);
        }

        /// <summary>
        /// MessageBox.Show(text, caption) receives exceptionSource as the text and msg as the
        /// caption. Callers of EventCenter.Raise pass ex.Message first, so the error text becomes
        /// the body and the context string becomes the title.
        /// </summary>
        private void OnExceptionMessage(string exceptionSource, string msg)
        {
            if (activated)
                MessageBox.Show(exceptionSource, msg);
        }

        /// <summary>
        /// Handles activation reported through EventCenter by a loaded form. It sets activated
        /// again, restores the cursor saved at construction, clears the status text, and passes the
        /// reported handle to Platform.Minimize before pumping messages.
        /// </summary>
        private void OnFormActivated(string id, System.IntPtr handle)
        {
            activated = true;
            Cursor.Current = savedCursor;
            this.statusBar.Text = "";
            LANNOTRA.Platform.Minimize(handle);
            Application.DoEvents();
        }


        /// <summary>
        /// Rewrites only the Address cell of one row. With no rows, Items[configIndex] throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        private void OnUpdateAddress(byte aa)
        {
            // configIndex is set only in lstV_SelectedIndexChanged, so this updates the row
            // selected most recently. Column 1 is Address. For aa = 10 it writes "10[Ah]", as the
            // search rows do.
            this.lstV.Items[configIndex].SubItems[1].Text = aa.ToString() + String.Format("[{0:X}h]", aa); ;
        }

        /// <summary>
        /// Runs for each probe the search reports, and builds one status line that describes the
        /// current port, protocol, format, position, baud rate and checksum.
        /// </summary>
        private void OnSearchProgress(LANNOTRA.CIO io)
        {
            if (searchFlag)
            {
                // For port 3 this starts as "COM:3|| [protocol] || [format]". The position, baud
                // rate and checksum are appended below, each after " || ".
                string msg = "COM:" + LANNOTRA.Utility.sOption.portNumber.ToString() + "|| [" + LANNOTRA.Var.protocolStr[io.useProtocol] + "] || [" + LANNOTRA.Var.parityS[io.parityIndex] + "]";
                // A slot search scales the bar to 8 and an address search to 256. The value is the
                // position plus one, so slot 3 shows 4 of 8 and address 255 shows 256 of 256.
                if (io.slotLocate >= 0)
                {
                    this.pBar.Maximum = 8;
                    // For slot 3 this appends " || Slot:3[03h]". The X2 format pads the hex form
                    // to two digits.
                    msg = msg + " || Slot:" + io.slotLocate.ToString() + String.Format("[{0:X2}h]", io.slotLocate);
                    this.pBar.Value = (io.slotLocate + 1);
                }
                else
                {
                    this.pBar.Maximum = 256;
                    this.pBar.Value = (io.netAddress + 1);
                    msg = msg + " || Address:" + io.netAddress.ToString() + String.Format("[{0:X2}h]", io.netAddress);
                }

                msg = msg + " || Baud Rate:" + LANNOTRA.Var.BaudRateSelection[io.useBaudrate].ToString();
                msg = msg + " || Checksum:" + LANNOTRA.Var.checksumStr[io.useChecksum];
                this.statusBar.Text = msg;
                // DoEvents processes pending window messages, so the new text and bar value are
                // painted before the search goes on.
                Application.DoEvents();
            }
        }
        /// <summary>
        /// Adds one row per found module, with cells in the column order ID, Address, Baud Rate,
        /// Checksum, Format, Status, Description, and then stores the CIO in IOList. A module whose
        /// usePort equals backplanePort gets the slot layout. Any other module gets the remote
        /// layout, with alias names and richer status text.
        /// </summary>
        private void OnSearchEvent(LANNOTRA.CIO io)
        {
            if (searchFlag)
            {
                int count;

                // count is read before the row is added, so it is the new row's index, and every
                // SubItems.Add below targets that row.
                if (io.usePort == backplanePort)
                {
                    count = this.lstV.Items.Count;
                    System.Windows.Forms.ListViewItem li = new System.Windows.Forms.ListViewItem();
                    // Backplane rows show the raw module ID. Remote rows show io.module.Aliases
                    // instead.
                    li.Text = io.module.ID;
                    this.lstV.Items.Add(li);
                    System.Windows.Forms.ListViewItem.ListViewSubItem liSub = new System.Windows.Forms.ListViewItem.ListViewSubItem();
                    // A slotLocate of -1 marks a module found by address. Slot 2 shows "Slot2",
                    // and address 10 shows "10[Ah]".
                    if (io.slotLocate != -1)
                        liSub.Text = String.Format("Slot{0}", io.slotLocate);
                    else
                        liSub.Text = String.Format("{0}[{1:X}h]", io.netAddress, io.netAddress);
                    this.lstV.Items[count].SubItems.Add(liSub);


                    Console.WriteLine("slot{0}, type {1}", io.slotLocate, io.module.moduleType);
                    // moduleType 0 gets "-" in the Baud Rate, Checksum and Format cells, so its
                    // row keeps all seven cells without any serial settings.
                    if (io.module.moduleType == 0)
                    {
                        liSub = new System.Windows.Forms.ListViewItem.ListViewSubItem();
                        liSub.Text = "-";
                        this.lstV.Items[count].SubItems.Add(liSub);
                        liSub = new System.Windows.Forms.ListViewItem.ListViewSubItem();
                        liSub.Text = "-";
                        this.lstV.Items[count].SubItems.Add(liSub);
                        liSub = new System.Windows.Forms.ListViewItem.ListViewSubItem();
                        liSub.Text = "-";
                        this.lstV.Items[count].SubItems.Add(liSub);

                    }
                    else
                    {
                        liSub = new System.Windows.Forms.ListViewItem.ListViewSubItem();
                        // BaudRateSelection and checksumStr are tables indexed by the CIO's stored
                        // indices. The index values themselves are never shown.
                        liSub.Text = LANNOTRA.Var.BaudRateSelection[io.useBaudrate].ToString();
                        this.lstV.Items[count].SubItems.Add(liSub);

                        liSub = new System.Windows.Forms.ListViewItem.ListViewSubItem();
                        liSub.Text = LANNOTRA.Var.checksumStr[io.useChecksum];
                        this.lstV.Items[count].SubItems.Add(liSub);
						
						liSub = new System.Windows.Forms.ListViewItem.ListViewSubItem();
                        // On this branch the format cell depends on the parity and stop bits. N81
                        // with sb1 maps to parityS[0], N81 with any other stop bit to parityS[1],
                        // Even to parityS[2] and Odd to parityS[3]. The other branch indexes
                        // parityS by io.parityIndex instead.
                        if (io.useParity == (int)LANNOTRA.Var._eParity.N81)
                        {
                            if (io.useStopBit == (int)LANNOTRA.Var._eStopBit.sb1)
                            {
                                liSub.Text = LANNOTRA.Var.parityS[0];
                                this.lstV.Items[count].SubItems.Add(liSub);

                            }
                            else
                            {
                                liSub.Text = LANNOTRA.Var.parityS[1];
                                this.lstV.Items[count].SubItems.Add(liSub);

                            }



                        }
                        else if (io.useParity == (int)LANNOTRA.Var._eParity.Even)
                        {
                            liSub.Text = LANNOTRA.Var.parityS[2];
                            this.lstV.Items[count].SubItems.Add(liSub);
                        }
                        else if (io.useParity == (int)LANNOTRA.Var._eParity.Odd)
                        {
                            liSub.Text = LANNOTRA.Var.parityS[3];
                            this.lstV.Items[count].SubItems.Add(liSub);
                        }
                    }

                    // On this layout the Status cell gives only the kind of module: a slot module
                    // or one reached by network address.
                    liSub = new System.Windows.Forms.ListViewItem.ListViewSubItem();
                    if (io.slotLocate != -1)
                    {
                        liSub.Text = "Slot I/O";

                    }

                    else
                        liSub.Text = "Remote I/O";
                    this.lstV.Items[count].SubItems.Add(liSub);

                    liSub = new System.Windows.Forms.ListViewItem.ListViewSubItem();
                    // The first two characters of the ID choose the description prefix. For
                    // example, an ID starting "80" gives "[8KIO]" followed by ioDescr, one
                    // starting "91" gives "[9KIO]", and any other gives the protocol name in
                    // brackets.
                    if (io.module.ID.Substring(0, 2) == "80" || io.module.ID.Substring(0, 2) == "81")
                        liSub.Text = "[8KIO]" + io.module.ioDescr;
                    else if (io.module.ID.Substring(0, 2) == "90" || io.module.ID.Substring(0, 2) == "91")
                        liSub.Text = "[9KIO]" + io.module.ioDescr;
                    else
                        liSub.Text = "[" + LANNOTRA.Var.protocolStr[io.useProtocol] + "]" + io.module.ioDescr;
                    this.lstV.Items[count].SubItems.Add(liSub);

                    // The CIO is added after its row is complete, so IOList.Count matches
                    // lstV.Items.Count again when the handler returns.
                    this.IOList.Add(io);
                    Application.DoEvents();

                }
                else
                {
                    count = this.lstV.Items.Count;
                    System.Windows.Forms.ListViewItem li = new System.Windows.Forms.ListViewItem();

                    // Modules flagged ru87K or remote8K are indented with " -". "(87K)" is
                    // appended only when remote8K is set, ru87K is not, and moduleType is 1.
                    // Trace: ru87K false, remote8K true, type 1 makes the inner condition false
                    // and gives " -Alias(87K)".
                    if (io.module.ru87K || io.module.remote8K)
                    {
                        if (io.module.ru87K || (io.module.remote8K && io.module.moduleType != 1))
                            li.Text = " -" + io.module.Aliases;
                        else
                            li.Text = " -" + io.module.Aliases + "(87K)";
                    }
                    else
                    {
                        li.Text = io.module.Aliases;
                    }
                    this.lstV.Items.Add(li);
                    System.Windows.Forms.ListViewItem.ListViewSubItem liSub = new System.Windows.Forms.ListViewItem.ListViewSubItem();
                    // A slot module flagged ru87K still shows its network address, as in "5[5h]".
                    // Other slot modules show "SlotN".
                    if (io.slotLocate != -1)
                    {
                        if (io.module.ru87K)
                            liSub.Text = String.Format("{0}[{1:X}h]", io.netAddress, io.netAddress);
                        else
                            liSub.Text = String.Format("Slot{0}", io.slotLocate);
                    }
                    else
                        liSub.Text = String.Format("{0}[{1:X}h]", io.netAddress, io.netAddress);
                    this.lstV.Items[count].SubItems.Add(liSub);
                    if (io.module.moduleType == 0)
                    {
                        liSub = new System.Windows.Forms.ListViewItem.ListViewSubItem();
                        liSub.Text = "-";
                        this.lstV.Items[count].SubItems.Add(liSub);
                        liSub = new System.Windows.Forms.ListViewItem.ListViewSubItem();
                        liSub.Text = "-";
                        this.lstV.Items[count].SubItems.Add(liSub);
                        liSub = new System.Windows.Forms.ListViewItem.ListViewSubItem();
                        liSub.Text = "-";
                        this.lstV.Items[count].SubItems.Add(liSub);

                    }
                    else
                    {
                        liSub = new System.Windows.Forms.ListViewItem.ListViewSubItem();
                        liSub.Text = LANNOTRA.Var.BaudRateSelection[io.useBaudrate].ToString();
                        this.lstV.Items[count].SubItems.Add(liSub);

                        liSub = new System.Windows.Forms.ListViewItem.ListViewSubItem();
                        liSub.Text = LANNOTRA.Var.checksumStr[io.useChecksum];
                        this.lstV.Items[count].SubItems.Add(liSub);
						
						liSub = new System.Windows.Forms.ListViewItem.ListViewSubItem();
                        liSub.Text = LANNOTRA.Var.parityS[io.parityIndex];
                        this.lstV.Items[count].SubItems.Add(liSub);
                    }

                    // The Status cell is chosen in order. ru87K gives "87PN Slot n". An ID
                    // containing "RU" or "USB" gives the auto-config state plus a per-slot list.
                    // An ID containing "ET" gives the same list, always marked Enable. Anything
                    // else gives Slot I/O or Remote I/O. An ID containing both "RU" and "ET" takes
                    // the RU branch.
                    liSub = new System.Windows.Forms.ListViewItem.ListViewSubItem();
                    if (io.module.ru87K)
                        liSub.Text = "87PN Slot " + io.slotLocate.ToString();
                    else if (io.module.ID.IndexOf("RU") >= 0 || io.module.ID.IndexOf("USB") >= 0)
                    {

                        string status = string.Empty;
                        if (io.module.autoConfig)
                            status = "Auto Config. Enable[";
                        else
                            status = "Auto Config. Disable[";
                        // A slot status of 0 or 0x80 is written as "O" and any other value as "X",
                        // and the last slot closes the bracket. Example: slotCount 3 with statuses
                        // 0, 0x05, 0x80 gives "Auto Config. Enable[O,X,O]". With slotCount 0 the
                        // loop adds nothing and the text ends at "[".
                        for (ushort ii = 0; ii < io.module.slotCount; ii++)
                        {

                            if (io.module.slotStatus[ii] == 0 || io.module.slotStatus[ii] == 0x80)
                            {
                                if (ii == (io.module.slotCount - 1))
                                    status += "O]";
                                else
                                    status += "O,";
                            }
                            else
                            {

                                if (ii == (io.module.slotCount - 1))
                                    status += "X]";
                                else
                                    status += "X,";
                            }

                        }
                        liSub.Text = status;
                    }
                    else if (io.module.ID.IndexOf("ET") >= 0)
                    {
                        string status = string.Empty;
                        // This branch never reads io.module.autoConfig, so it always reports
                        // Enable.
                        status = "Auto Config. Enable[";

                        for (ushort ii = 0; ii < io.module.slotCount; ii++)
                        {

                            if (io.module.slotStatus[ii] == 0 || io.module.slotStatus[ii] == 0x80)
                            {
                                if (ii == (io.module.slotCount - 1))
                                    status += "O]";
                                else
                                    status += "O,";
                            }
                            else
                            {

                                if (ii == (io.module.slotCount - 1))
                                    status += "X]";
                                else
                                    status += "X,";
                            }

                        }
                        liSub.Text = status;
                    }
                    else
                    {
                        // Used when the module is neither ru87K nor has an ID containing "RU",
                        // "USB" or "ET". The text depends only on whether a slot was recorded.
                        if (io.slotLocate != -1)
                        {
                            liSub.Text = "Slot I/O";

                        }
                        else

                            liSub.Text = "Remote I/O";
                    }

                    this.lstV.Items[count].SubItems.Add(liSub);

                    liSub = new System.Windows.Forms.ListViewItem.ListViewSubItem();
                    if (io.module.ID.Substring(0, 2) == "80" || io.module.ID.Substring(0, 2) == "81")
                        liSub.Text = "[8KIO]" + io.module.ioDescr;
                    else if (io.module.ID.Substring(0, 2) == "90" || io.module.ID.Substring(0, 2) == "91")
                        liSub.Text = "[9KIO]" + io.module.ioDescr;
                    else
                        liSub.Text = "[" + LANNOTRA.Var.protocolStr[io.useProtocol] + "]" + io.module.ioDescr;

                    this.lstV.Items[count].SubItems.Add(liSub);

                    this.IOList.Add(io);
                    Application.DoEvents();
                }
            }
        }

        /// <summary>
        /// Loads a library from system\ioLib under the application path, passing the namespace and
        /// type-name strings to LoadDLL. activated is false while loading, so errors raised through
        /// EventCenter during the load are not shown.
        /// </summary>
        private void showLogger()
        {
            this.activated = false;
             
            try
            {
                LANNOTRA.Utility.LoadDLL(LANNOTRA.Platform.GetAppPath() + "\\system\\ioLib\\WES_Logger.dll", "LANNOTRA", "Logger_W32");
            }
            catch (Exception ex)
            {
                // activated is set to true before Raise, so OnExceptionMessage shows the load
                // error instead of dropping it.
                this.activated = true;
                LANNOTRA.EventCenter.Raise(ex.Message, "Can not load Logger.dll");
            }
            this.activated = true;
             
        }

        /// <summary>
        /// Uses the same pattern as showLogger to load DataCenterEditor.dll.
        /// </summary>
        private void showDataCenter()
        {
            this.activated = false;
             
            try
            {
                LANNOTRA.Utility.LoadDLL(LANNOTRA.Platform.GetAppPath() + "\\system\\ioLib\\DataCenterEditor.dll", "LANNOTRA", "DataCenter");
            }
            catch (Exception ex)
            {
                this.activated = true;
                LANNOTRA.EventCenter.Raise(ex.Message, "Can not load Logger.dll");
            }
            this.activated = true;
             
        }
        /// <summary>
        /// Shows the COM option dialog modally and disposes it. The dialog result is not acted on
        /// here. The toolbar case calls ShowSearchOption right after, so the address boxes reflect
        /// whatever options are current.
        /// </summary>
        private void showCOMOption()
        {

            try
            {
                frmComportOption frmOption = new frmComportOption();
                if (frmOption.ShowDialog() == DialogResult.OK)
                {


                }
                frmOption.Dispose();
            }
            catch (Exception ex)
            {
                LANNOTRA.EventCenter.Raise(ex.Message, "Open Comport search option form exception");
            }

        }
        /// <summary>
        /// Runs the terminal dialog modally, with activated cleared for as long as it is open.
        /// </summary>
        private void showTool()
        {      
            this.activated = false;
            frmTerminal frmTool = new frmTerminal();



            if (frmTool.ShowDialog() == DialogResult.OK)
            {

            }
            frmTool.Dispose();
            this.activated = true;
        }

        /// <summary>
        /// Runs the 87PN offline configuration dialog modally, with activated cleared while it is
        /// open.
        /// </summary>
        private void ShowOffline()
        {
            this.activated = false;
            LANNOTRA.frm87Pn frm87Pn = new LANNOTRA.frm87Pn();
            if (frm87Pn.ShowDialog() == DialogResult.OK)
            {

            }
            frm87Pn.Dispose();
            this.activated = true;
        }


        /// <summary>
        /// Before it shows the assembly versions, it sorts the names of module .ini files into four
        /// version lists by file creation date and rewrites one text file per list in
        /// system\module. The lists for 2005, 2006 and 2007 start with a header line, and the 2004
        /// list does not.
        /// </summary>
        private void showAbout()
        {
            #region
            string path = LANNOTRA.Platform.GetAppPath() + "\\system\\module\\";
            System.Collections.Generic.List<string> list2004 = new System.Collections.Generic.List<string>();
            System.Collections.Generic.List<string> list2005 = new System.Collections.Generic.List<string>();
            System.Collections.Generic.List<string> list2006 = new System.Collections.Generic.List<string>();
            System.Collections.Generic.List<string> list2007 = new System.Collections.Generic.List<string>();
            list2005.Add("[V2005]");
            list2006.Add("[V2006]");
            list2007.Add("[V2007]");
            // The loop indexes fileList with the position in nameList, so it relies on both lists
            // from FileUtil listing the same files in the same order.
            System.Collections.Generic.List<string> nameList = LANNOTRA.FileUtil.FileNameList(path);
            System.Collections.Generic.List < System.IO.FileInfo>  fileList = LANNOTRA.FileUtil.FileList(path);
            if (nameList.Count > 0)
            {
                // sort the module ini files by creation date into the version logs
                int fileIndex = 0;
                foreach (string name in nameList)
                {


                    System.IO.FileInfo info = fileList[fileIndex];
                    // ToShortDateString followed by Convert.ToDateTime drops the time of day. Only
                    // the year and month are compared below, and both conversions use the current
                    // culture.
                    DateTime time = Convert.ToDateTime(info.CreationTime.ToShortDateString());

                    if ((time.Year == 2015 && time.Month < 6) || time.Year < 2015)// old format
                    {
                        // Only the part after the first dot is checked. "7017.ini" adds "7017" to
                        // its list, and names with any other extension are skipped but still
                        // advance fileIndex.
                        string[] strAry = name.Split('.');
                        if (strAry[1].ToLower() == "ini")
                            list2004.Add(strAry[0]);
                        
                    }
                    else if(time.Year == 2015 && (time.Month >=6 && time.Year == 2015 && time.Month <= 12))
                        {
                            string[] strAry = name.Split('.');
                            if (strAry[1].ToLower() == "ini")
                                list2005.Add(strAry[0]);
                        }
                        else if(time.Year == 2016 && time.Month < 7)
                            {
                                string[] strAry = name.Split('.');
                                if (strAry[1].ToLower() == "ini")
                                    list2006.Add(strAry[0]);
                            }

                        else if ((time.Year == 2016 && time.Month >= 7) || time.Year >= 2017)
                       {
                           string[] strAry = name.Split('.');
                           if (strAry[1].ToLower() == "ini")
                               list2007.Add(strAry[0]);
                       }
                    fileIndex++;
                }

            }
            
            // All four files are rewritten each time About is opened, even when a list holds only
            // its header or nothing at all.
            LANNOTRA.Log log = new LANNOTRA.Log(path,"v2007.txt");
            log.OpenOverwrite("");
            log.Overwrite(list2007);
            log = new LANNOTRA.Log(path,"v2006.txt");
            log.OpenOverwrite("");
            log.Overwrite(list2006);

            log = new LANNOTRA.Log(path,"v2005.txt");
            log.OpenOverwrite("");
            log.Overwrite(list2005);

            log = new LANNOTRA.Log(path,"v2004.txt");
            log.OpenOverwrite("");
            log.Overwrite(list2004);

            #endregion
            // One line per assembly, in the form "Name.dll Version :x.y.z.w". The first line uses
            // this executable's own name and version.
            string result = string.Empty;
            result += assemName + ".dll Version :" + assemVer + "\n";
            result += LANNOTRA.Platform.assemName + ".dll Version :" + LANNOTRA.Platform.assemVer + "\n";
            result += LANNOTRA.IOModule.assemName + ".dll Version :" + LANNOTRA.IOModule.assemVer + "\n";
            result +=    LANNOTRA.IOAPI.assemName + ".dll Version :" + LANNOTRA.IOAPI.assemVer +"\n";
            result += LANNOTRA.Utility.assemName + ".dll Version :" + LANNOTRA.Utility.assemVer +  "\n";
            MessageBox.Show(result, "Related DLL Version");
        }
        private void ShowAutoConfig()
        {
            this.activated = false;

            try
            {
                LANNOTRA.Utility.LoadDLL(LANNOTRA.Platform.GetAppPath() + "\\system\\ioLib\\WES_AutoConfig.dll", "LANNOTRA", "Auto_Config_W32");

            }
            catch (Exception ex)
            {
                this.activated = true;
                LANNOTRA.EventCenter.Raise(ex.Message, "Can not load UI_AutoConfig.dll");
            }
            this.activated = true;
        }

        private void ShowRemoteConfig()
        {
            this.activated = false;

            try
            {


                LANNOTRA.Utility.LoadDLL(LANNOTRA.Platform.GetAppPath() + "\\system\\ioLib\\UI_Remote.dll", "LANNOTRA", "RemoteConfig");

            }
            catch (Exception ex)
            {
                this.activated = true;
                LANNOTRA.EventCenter.Raise(ex.Message, "Can not load UI_AutoConfig.dll");
            }
            this.activated = true;

        }

        /// <summary>
        /// Every button click stops the search first, which clears searchFlag, resets the bar and
        /// closes the port. Start Search therefore always begins from a closed port. A Tag that no
        /// case matches does nothing after the stop.
        /// </summary>
        private void searchBar_ButtonClick(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
        {
            this.StopSearch();

            // Each toolbar button is given a Tag in InitializeComponent, and these case strings
            // must match those Tags exactly.
            switch (e.Button.Tag.ToString())
            {
                case "comport":
                    showCOMOption();
                    ShowSearchOption();
                    break;
                case "startsearch":
                    // Only Start Search is wrapped, so parse errors from Convert.ToInt16 and
                    // search failures are reported through EventCenter.Raise.
                    try
                    {
                        StartSearch();
                    }
                    catch (Exception ex)
                    {
                        LANNOTRA.EventCenter.Raise(ex.Message, "Start Search");
                    }
                    break;
                case "stopsearch":
                    StopSearch();
                    break;
                case "terminal":
                    showTool();
                    break;
                case "remoteconfig":
                    ShowRemoteConfig();
                    break;
                case "backplaneconfig":
                    ShowAutoConfig();
                    break;
                case "ru_offline":
                    ShowOffline();
                    break;
                case "logger":
                    showLogger();
                    break;
                case "about":
                    showAbout();
                    break;

            }
        }

        /// <summary>
        /// Called on every toolbar click and when the form closes. Clearing searchFlag makes both
        /// search handlers ignore any later events.
        /// </summary>
        private void StopSearch()
        {
            this.pBar.Value = 0;
            this.searchFlag = false;
            LANNOTRA.Utility.CloseCom(port);
        }
        /// <summary>
        /// Chooses a search by platform and port. On i6829 with port 1, an IBPC4081 board uses
        /// SearchXVBoard, no slots means an RU search on COM1 over the typed address range, and
        /// slots mean a backplane search. Every other case saves the typed range and runs SearchRU
        /// on the configured port.
        /// </summary>
        private void StartSearch()
        {
            // searchFlag is set before any search call, so the progress and found events raised by
            // the calls below are not dropped.
            this.searchFlag = true;
            if (LANNOTRA.Utility.OSPlatform == LANNOTRA.Var.OSNumberItem.i6829)
            {


                if (LANNOTRA.Utility.sOption.portNumber == 1)
                {
                    // IOList and the rows are cleared together to keep row i paired with
                    // IOList[i].
                    IOList.Clear();
                    this.lstV.Items.Clear();
                    if (LANNOTRA.Utility.PacName.IndexOf("IBPC4081") >= 0)
                    {
                        LANNOTRA.Utility.SearchXVBoard();
                    }
                    else
                    {
                        if (LANNOTRA.Platform.SlotCount == 0)
                        {
                            
                            // Convert.ToInt16 throws on text that is not numeric or lies outside
                            // -32768..32767; the toolbar handler shows that.
                            LANNOTRA.Utility.sOption.startAddress = Convert.ToInt16(this.txtStart.Text);
                            LANNOTRA.Utility.sOption.endAddress = Convert.ToInt16(this.txtEnd.Text);
                            LANNOTRA.Document.SaveSearchOption();                            
                            port = 1;
                            LANNOTRA.Utility.OpenCom(port);
                            LANNOTRA.Utility.SearchRU();
                            // -1 makes the backplane comparison in OnSearchEvent match no real
                            // port, so every result from this search uses the remote row layout.
                            backplanePort = -1;
                        }
                        else
                        {
                            // No port is opened on this path. backplanePort 1 makes results whose
                            // usePort is 1 use the slot row layout.
                            LANNOTRA.Utility.SearchBackPlane();
                            backplanePort = 1;
                        }
                    }
                }
                else
                {
                    LANNOTRA.Utility.sOption.startAddress = Convert.ToInt16(this.txtStart.Text);
                    LANNOTRA.Utility.sOption.endAddress = Convert.ToInt16(this.txtEnd.Text);
                    LANNOTRA.Document.SaveSearchOption();
                    // The port comes from the saved options, so StopSearch later closes the same
                    // port that OpenCom opened.
                    port = LANNOTRA.Utility.sOption.portNumber;
                    IOList.Clear();
                    this.lstV.Items.Clear();
                    LANNOTRA.Utility.OpenCom(port);
                    LANNOTRA.Utility.SearchRU();
                }
            }
            else {

                LANNOTRA.Utility.sOption.startAddress = Convert.ToInt16(this.txtStart.Text);
                LANNOTRA.Utility.sOption.endAddress = Convert.ToInt16(this.txtEnd.Text);
                LANNOTRA.Document.SaveSearchOption();
                port = LANNOTRA.Utility.sOption.portNumber;
                IOList.Clear();
                this.lstV.Items.Clear();
                LANNOTRA.Utility.OpenCom(port);
                LANNOTRA.Utility.SearchRU();

            }
            // After the search call returns, the bar is reset to 0 and the options are saved once
            // more.
            this.pBar.Value = 0;
            LANNOTRA.Document.SaveSearchOption();
        }
        /// <summary>
        /// Clears only the rows. IOList keeps its entries, so calling this alone would break the
        /// row-to-IOList pairing.
        /// </summary>
        private void ClearLstV()
        {
            this.lstV.Items.Clear();

        }

        /// <summary>
        /// Opens the configuration library for the selected row. It closes the search port, refuses
        /// 87P modules whose auto config is disabled, and then either loads the library directly
        /// for moduleType 0 or opens a UART with the CIO's settings, selects the slot, loads the
        /// library and closes the UART.
        /// </summary>
        private void lstV_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            System.Windows.Forms.ListView source = (System.Windows.Forms.ListView)sender;
            System.Windows.Forms.ListView.SelectedIndexCollection itemSel = source.SelectedIndices;
            if (itemSel.Count > 0)
            {
                this.pBar.Value = 0;
                LANNOTRA.Utility.CloseCom(port);
                int i = itemSel[0];
                // configIndex is recorded before the range check, so a later address update goes
                // to this row even if the row has no IOList entry.
                configIndex = i;
                if (i >= 0 && i < this.IOList.Count)
                {
                    LANNOTRA.CIO io = (LANNOTRA.CIO)IOList[i];
                    if (io.module.ID.IndexOf("87P") >= 0)
                    {
                        if (io.module.autoConfig == false)
                        {
                            MessageBox.Show(io.module.ID + " is Auto Config. Disable !Please Enable Auto Config. first.", "Notication");
                            return;
                        }
                    }
                    this.statusBar.Text = "Wait for loading " + io.module.ID + " ....";
                    Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
                    Cursor.Show();
                    Application.DoEvents();

                    try
                    {

                        // moduleType 0 takes the else branch, which loads the library without
                        // opening a UART and then returns.
                        if (io.module.moduleType != 0)
                        {
                            // Opens the module's port with the baud rate from the table and the
                            // data bits, parity and stop bits narrowed to byte.
                            LANNOTRA.IOAPI.uart_Open(io.usePort, LANNOTRA.Var.BaudRateSelection[io.useBaudrate], (byte)io.useDataBit, (byte)io.useParity, (byte)io.useStopBit);
                        }
                        else
                        {
                            // A moduleDLL that is "0", empty or null means there is no
                            // configuration library, and the user is told so.
                            if (io.module.moduleDLL == "0" || io.module.moduleDLL == "" || io.module.moduleDLL == null)
                            {
                                MessageBox.Show("Does not support " + io.module.ID + " Configuration function", "Notication");
                                return;
                            }
                            else
                            {
                                // Puts the full library path into the window title before loading
                                // it.
                                this.Text = LANNOTRA.Platform.GetAppPath() + "\\system\\ioLib\\" + io.module.moduleDLL + ".dll";
                                LANNOTRA.Utility.LoadIO(LANNOTRA.Platform.GetAppPath() + "\\system\\ioLib\\" + io.module.moduleDLL + ".dll", io, false);
                            }


                            return;
                        }
                        // Switches the platform to the module's slot only for plain slot modules.
                        // remote8K and ru87K modules are reached without a slot change.
                        if (io.slotLocate >= 0 && !io.module.remote8K && !io.module.ru87K)
                            LANNOTRA.Platform.ChangeToSlot((byte)io.slotLocate);


                        // The UART opened above is closed before this early return.
                        if (io.module.moduleDLL == "0" || io.module.moduleDLL == "" || io.module.moduleDLL == null)
                        {
                            MessageBox.Show("Does not support " + io.module.ID + " Configuration function", "Notication");
                            LANNOTRA.IOAPI.uart_Close(io.usePort);
                            return;
                        }
                        LANNOTRA.Utility.LoadIO(LANNOTRA.Platform.GetAppPath() + "\\system\\ioLib\\" + io.module.moduleDLL + ".dll", io, false);
                        // The UART opened above is closed after LoadIO returns, or by the catch
                        // on an exception.
                        LANNOTRA.IOAPI.uart_Close(io.usePort);
                    }
                    catch (Exception ex)
                    {
                        // On failure the cursor is restored, both the search port and the module
                        // UART are closed, and the error is passed to EventCenter.Raise.
                        Cursor.Current = savedCursor;
                        LANNOTRA.Utility.CloseCom(port);
                        LANNOTRA.IOAPI.uart_Close(io.usePort);

                        LANNOTRA.EventCenter.Raise(ex.Message, "Load " + io.module.ID + " UI Failed ");
                    }
                }
            }
        }

        /// <summary>
        /// Takes the same steps as lstV_SelectedIndexChanged, except that it leaves configIndex and
        /// the window title unchanged.
        /// </summary>
        private void lstV_ItemActivate(object sender, System.EventArgs e)
        {
            System.Windows.Forms.ListView source = (System.Windows.Forms.ListView)sender;
            System.Windows.Forms.ListView.SelectedIndexCollection itemSel = source.SelectedIndices;
            if (itemSel.Count > 0)
            {
                LANNOTRA.Utility.CloseCom(port);
                this.pBar.Value = 0;
                int i = itemSel[0];
                if (i >= 0 && i < this.IOList.Count)
                {
                    LANNOTRA.CIO io = (LANNOTRA.CIO)IOList[i];
                    if (io.module.ID.IndexOf("87P") >= 0)
                    {
                        if (io.module.autoConfig == false)
                        {
                            MessageBox.Show(io.module.ID + " is Auto Config. Disable !Please Enable Auto Config. first.", "Notication");
                            return;
                        }
                    }
                    this.statusBar.Text = "Wait for loading " + io.module.ID + " ....";
                    Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
                    Cursor.Show();
                    Application.DoEvents();
                    try
                    {

                        if (io.module.moduleType != 0)
                        {
                            LANNOTRA.IOAPI.uart_Open(io.usePort, LANNOTRA.Var.BaudRateSelection[io.useBaudrate], (byte)io.useDataBit, (byte)io.useParity, (byte)io.useStopBit);
                        }
                        else
                        {
                            if (io.module.moduleDLL == "0" || io.module.moduleDLL == "" || io.module.moduleDLL == null)
                            {
                                MessageBox.Show("Does not support " + io.module.ID + " Configuration function", "Notication");
                                return;
                            }
                            else
                            {
                                LANNOTRA.Utility.LoadIO(LANNOTRA.Platform.GetAppPath() + "\\system\\ioLib\\" + io.module.moduleDLL + ".dll", io, false);
                            }

                            return;
                        }

                        if (io.slotLocate >= 0 && !io.module.remote8K && !io.module.ru87K)
                            LANNOTRA.Platform.ChangeToSlot((byte)io.slotLocate);


                        if (io.module.moduleDLL == "0" || io.module.moduleDLL == "" || io.module.moduleDLL == null)
                        {
                            MessageBox.Show("Does not support " + io.module.ID + " Configuration function", "Notication");
                            LANNOTRA.IOAPI.uart_Close(io.usePort);
                            return;
                        }
                        LANNOTRA.Utility.LoadIO(LANNOTRA.Platform.GetAppPath() + "\\system\\ioLib\\" + io.module.moduleDLL + ".dll", io, false);
                        LANNOTRA.IOAPI.uart_Close(io.usePort);
                    }
                    catch (Exception ex)
                    {
                        Cursor.Current = savedCursor;
                        LANNOTRA.Utility.CloseCom(port);
                        LANNOTRA.IOAPI.uart_Close(io.usePort);

                        LANNOTRA.EventCenter.Raise(ex.Message, "Load " + io.module.ID + " UI Failed ");

                    }


                }
            }
        }

        /// <summary>
        /// Sets the title and bar, and enables the sixth toolbar button only when GetPlatform
        /// returns non-zero. It then fills the address boxes. Errors are routed through
        /// EventCenter.Raise.
        /// </summary>
        private void frmMain_Load(object sender, System.EventArgs e)
        {
            try
            {
                this.Text = VerStr;
                this.pBar.Value = 0;
                if (LANNOTRA.Platform.GetPlatform() == 0)
                {								
                    // Index 5 in the AddRange order in InitializeComponent is tlBackplaneConfig.
                    this.searchBar.Buttons[5].Enabled = false;
                    this.Text = VerStr;
                }
                else
                {
                    this.searchBar.Buttons[5].Enabled = true;
                    this.Text = VerStr;
                }
                ShowSearchOption();

            }
            catch (Exception ex)
            {
                LANNOTRA.EventCenter.Raise(ex.Message, "Utility load search options");
            }
        }

        /// <summary>
        /// Fills txtStart and txtEnd for the platform and port. On ic7188 port 0 the range is 0 to
        /// the slot count. On i7188Xpe port 1, and on i6829 port 1 with slots, it is 1 to slot
        /// count + 1, for example 7 slots give "1" and "8". The remaining cases use the saved
        /// addresses, and only those branches also set port.
        /// </summary>
        private void ShowSearchOption()
        {
            try
            {
                if (LANNOTRA.Utility.OSPlatform == LANNOTRA.Var.OSNumberItem.ic7188)
                {
                    if (LANNOTRA.Utility.sOption.portNumber == 0)
                    {
                        this.txtStart.Text = "0";
                        this.txtEnd.Text = LANNOTRA.Platform.GetSlotCount().ToString();
                    }

                    else
                    {
                        this.txtStart.Text = LANNOTRA.Utility.sOption.startAddress.ToString();
                        this.txtEnd.Text = LANNOTRA.Utility.sOption.endAddress.ToString();
                        port = LANNOTRA.Utility.sOption.portNumber;
                    }
                }
                else if (LANNOTRA.Utility.OSPlatform == LANNOTRA.Var.OSNumberItem.i7188Xpe)
                {
                    if (LANNOTRA.Utility.sOption.portNumber == 1)
                    {
                        this.txtStart.Text = "1";
                        this.txtEnd.Text = (LANNOTRA.Platform.GetSlotCount() + 1).ToString();
                    }

                    else
                    {
                        this.txtStart.Text = LANNOTRA.Utility.sOption.startAddress.ToString();
                        this.txtEnd.Text = LANNOTRA.Utility.sOption.endAddress.ToString();
                        port = LANNOTRA.Utility.sOption.portNumber;
                    }
                }
                else if (LANNOTRA.Utility.OSPlatform == LANNOTRA.Var.OSNumberItem.i6829)
                {
                    if (LANNOTRA.Utility.sOption.portNumber == 1)
                    {
                        if (LANNOTRA.Platform.GetSlotCount() == 0)
                        {
                            this.txtStart.Text = LANNOTRA.Utility.sOption.startAddress.ToString();
                            this.txtEnd.Text = LANNOTRA.Utility.sOption.endAddress.ToString();
                          

                        }
                        else
                        {
                            this.txtStart.Text = "1";
                            this.txtEnd.Text = (LANNOTRA.Platform.GetSlotCount() + 1).ToString();
                            // Marks port 1 as the backplane port, so found modules on it use the
                            // slot row layout.
                            backplanePort = 1;
                        }
                    }

                    else
                    {
                        this.txtStart.Text = LANNOTRA.Utility.sOption.startAddress.ToString();
                        this.txtEnd.Text = LANNOTRA.Utility.sOption.endAddress.ToString();
                        port = LANNOTRA.Utility.sOption.portNumber;
                    }
                }
                else
                {
                    this.txtStart.Text = LANNOTRA.Utility.sOption.startAddress.ToString();
                    this.txtEnd.Text = LANNOTRA.Utility.sOption.endAddress.ToString();
                    port = LANNOTRA.Utility.sOption.portNumber;
                }
            }
            catch (Exception ex)
            {
                // Errors here go straight to a message box and are not gated by activated.
                MessageBox.Show(ex.Message);

            }
        }

        /// <summary>
        /// Shows the configured COM port and sets activated so error boxes can appear again.
        /// </summary>
        private void frmMain_Activated(object sender, System.EventArgs e)
        {
            this.statusBar.Text = "COM:" + LANNOTRA.Utility.sOption.portNumber.ToString();
            this.activated = true;
        }

        /// <summary>
        /// Stops the search on close, so the search port is closed and late search events are
        /// ignored.
        /// </summary>
        private void frmMain_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
        {
            this.StopSearch();
        }

        /// <summary>
        /// Empty handler. btnFAQ is created hidden.
        /// </summary>
        private void btnFAQ_Click(object sender, EventArgs e)
        {
        }
        #region Windows Form Designer generated code
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Disposes the designer container that owns imgList and timer1.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout. The order of lstV columns must match the cell order that OnSearchEvent
        /// adds. The button Tags drive searchBar_ButtonClick, and the button order fixes the
        /// Buttons[5] index used in frmMain_Load. The progress bar's initial value of 50 is reset
        /// to 0 in frmMain_Load.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmMain));
            this.imgList = new System.Windows.Forms.ImageList(this.components);
            this.txtEnd = new System.Windows.Forms.TextBox();
            this.lbEnd = new System.Windows.Forms.Label();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.txtStart = new System.Windows.Forms.TextBox();
            this.lbStart = new System.Windows.Forms.Label();
            this.pBar = new System.Windows.Forms.ProgressBar();
            this.clmBaudrate = new System.Windows.Forms.ColumnHeader();
            this.clmAddress = new System.Windows.Forms.ColumnHeader();
            this.clmModule = new System.Windows.Forms.ColumnHeader();
            this.lstV = new System.Windows.Forms.ListView();
            this.clmChecksum = new System.Windows.Forms.ColumnHeader();
            this.clmFormat = new System.Windows.Forms.ColumnHeader();
            this.clmStatus = new System.Windows.Forms.ColumnHeader();
            this.clmDescr = new System.Windows.Forms.ColumnHeader();
            this.statusBar = new System.Windows.Forms.StatusBar();
            this.searchBar = new System.Windows.Forms.ToolBar();
            this.tlComport = new System.Windows.Forms.ToolBarButton();
            this.tlStartSearch = new System.Windows.Forms.ToolBarButton();
            this.tlStopSearch = new System.Windows.Forms.ToolBarButton();
            this.tlTool = new System.Windows.Forms.ToolBarButton();
            this.tlAutoConfig = new System.Windows.Forms.ToolBarButton();
            this.tlBackplaneConfig = new System.Windows.Forms.ToolBarButton();
            this.tlRUOffline = new System.Windows.Forms.ToolBarButton();
            this.tlLogger = new System.Windows.Forms.ToolBarButton();
            this.tlAbout = new System.Windows.Forms.ToolBarButton();
            this.btnFAQ = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // imgList
            // 
            this.imgList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imgList.ImageStream")));
            this.imgList.TransparentColor = System.Drawing.Color.Transparent;
            this.imgList.Images.SetKeyName(0, "port.ico");
            this.imgList.Images.SetKeyName(1, "start.ico");
            this.imgList.Images.SetKeyName(2, "stop.ico");
            this.imgList.Images.SetKeyName(3, "tool.ico");
            this.imgList.Images.SetKeyName(4, "7k_Icons.ico");
            this.imgList.Images.SetKeyName(5, "Import.ico");
            this.imgList.Images.SetKeyName(6, "87k_Icons-1.ico");
            this.imgList.Images.SetKeyName(7, "datalogger.ico");
            this.imgList.Images.SetKeyName(8, "about.ico");

            
            // 
            // txtEnd
            // 
            this.txtEnd.Font = new System.Drawing.Font("Tahoma", 12F);
            this.txtEnd.Location = new System.Drawing.Point(302, 60);
            this.txtEnd.Name = "txtEnd";
            this.txtEnd.Size = new System.Drawing.Size(56, 27);
            this.txtEnd.TabIndex = 70;
            this.txtEnd.Text = "255";
            // 
            // lbEnd
            // 
            this.lbEnd.Font = new System.Drawing.Font("Tahoma", 12F);
            this.lbEnd.Location = new System.Drawing.Point(186, 63);
            this.lbEnd.Name = "lbEnd";
            this.lbEnd.Size = new System.Drawing.Size(100, 16);
            this.lbEnd.TabIndex = 71;
            this.lbEnd.Text = "End Address";
            // 
            // txtStart
            // 
            this.txtStart.Font = new System.Drawing.Font("Tahoma", 12F);
            this.txtStart.Location = new System.Drawing.Point(133, 59);
            this.txtStart.Name = "txtStart";
            this.txtStart.Size = new System.Drawing.Size(47, 27);
            this.txtStart.TabIndex = 69;
            this.txtStart.Text = "0";
            // 
            // lbStart
            // 
            this.lbStart.Font = new System.Drawing.Font("Tahoma", 12F);
            this.lbStart.Location = new System.Drawing.Point(3, 62);
            this.lbStart.Name = "lbStart";
            this.lbStart.Size = new System.Drawing.Size(109, 16);
            this.lbStart.TabIndex = 72;
            this.lbStart.Text = "Start Address";
            // 
            // pBar
            // 
            this.pBar.Location = new System.Drawing.Point(1, 376);
            this.pBar.Maximum = 255;
            this.pBar.Name = "pBar";
            this.pBar.Size = new System.Drawing.Size(799, 13);
            this.pBar.TabIndex = 73;
            this.pBar.Value = 50;
            // 
            // clmBaudrate
            // 
            this.clmBaudrate.Text = "Baud Rate";
            this.clmBaudrate.Width = 85;
            // 
            // clmAddress
            // 
            this.clmAddress.Text = "Address";
            this.clmAddress.Width = 65;
            // 
            // clmModule
            // 
            this.clmModule.Text = "ID";
            this.clmModule.Width = 75;
            // 
            // lstV
            // 
            this.lstV.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.clmModule,
            this.clmAddress,
            this.clmBaudrate,
            this.clmChecksum,
            this.clmFormat,
            this.clmStatus,
            this.clmDescr});
            this.lstV.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lstV.Location = new System.Drawing.Point(1, 88);
            this.lstV.Name = "lstV";
            this.lstV.Size = new System.Drawing.Size(799, 282);
            this.lstV.TabIndex = 68;
            this.lstV.UseCompatibleStateImageBehavior = false;
            this.lstV.View = System.Windows.Forms.View.Details;
            this.lstV.ItemActivate += new System.EventHandler(this.lstV_ItemActivate);
            this.lstV.SelectedIndexChanged += new System.EventHandler(this.lstV_SelectedIndexChanged);
            // 
            // clmChecksum
            // 
            this.clmChecksum.Text = "Checksum";
            this.clmChecksum.Width = 83;
            // 
            // clmFormat
            // 
            this.clmFormat.Text = "Format";
            this.clmFormat.Width = 62;
            // 
            // clmStatus
            // 
            this.clmStatus.Text = "Status";
            this.clmStatus.Width = 150;
            // 
            // clmDescr
            // 
            this.clmDescr.Text = "Description";
            this.clmDescr.Width = 270;
            // 
            // statusBar
            // 
            this.statusBar.Font = new System.Drawing.Font("Tahoma", 12F);
            this.statusBar.Location = new System.Drawing.Point(0, 385);
            this.statusBar.Name = "statusBar";
            this.statusBar.Size = new System.Drawing.Size(800, 27);
            this.statusBar.TabIndex = 75;
            // 
            // searchBar
            // 
            this.searchBar.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
            this.tlComport,
            this.tlStartSearch,
            this.tlStopSearch,
            this.tlTool,
            this.tlAutoConfig,
            this.tlBackplaneConfig,
            this.tlRUOffline,
            this.tlLogger,
            this.tlAbout});
            this.searchBar.DropDownArrows = true;
            this.searchBar.ImageList = this.imgList;
            this.searchBar.Location = new System.Drawing.Point(0, 0);
            this.searchBar.Name = "searchBar";
            this.searchBar.ShowToolTips = true;
            this.searchBar.Size = new System.Drawing.Size(800, 60);
            this.searchBar.TabIndex = 77;
            this.searchBar.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.searchBar_ButtonClick);
            // 
            // tlComport
            // 
            this.tlComport.ImageIndex = 0;
            this.tlComport.Name = "tlComport";
            this.tlComport.Tag = "comport";
            this.tlComport.ToolTipText = "COM Port";
            // 
            // tlStartSearch
            // 
            this.tlStartSearch.ImageIndex = 1;
            this.tlStartSearch.Name = "tlStartSearch";
            this.tlStartSearch.Tag = "startsearch";
            this.tlStartSearch.ToolTipText = "Start Search";
            // 
            // tlStopSearch
            // 
            this.tlStopSearch.ImageIndex = 2;
            this.tlStopSearch.Name = "tlStopSearch";
            this.tlStopSearch.Tag = "stopsearch";
            this.tlStopSearch.ToolTipText = "Stop Search";
            // 
            // tlTool
            // 
            this.tlTool.ImageIndex = 3;
            this.tlTool.Name = "tlTool";
            this.tlTool.Tag = "terminal";
            this.tlTool.ToolTipText = "Command Line";
            // 
            // tlAutoConfig
            // 
            this.tlAutoConfig.ImageIndex = 4;
            this.tlAutoConfig.Name = "tlAutoConfig";
            this.tlAutoConfig.Tag = "remoteconfig";
            this.tlAutoConfig.ToolTipText = "Remote I/O quick contiguration";
            //
            // tlBackplaneConfig
            //
            this.tlBackplaneConfig.ImageIndex = 5;
            this.tlBackplaneConfig.Name = "tlBackplaneConfig";
            this.tlBackplaneConfig.Tag = "backplaneconfig";
            this.tlBackplaneConfig.ToolTipText = "CE/WES Backup/Restore backplane 87K I/O configurations";

            this.tlRUOffline.ImageIndex = 6;
            this.tlRUOffline.Name = "tlRUOffline";
            this.tlRUOffline.Tag = "ru_offline";
            this.tlRUOffline.ToolTipText = "Offline Configuration for 87PN";
            //
            // tlLogger
            //
            this.tlLogger.ImageIndex = 7;
            this.tlLogger.Name = "tlLogger";
            this.tlLogger.Tag = "logger";
            this.tlLogger.ToolTipText = "Data Logger";
            //
            // tlAbout
            //
            this.tlAbout.ImageIndex = 8;
            this.tlAbout.Name = "tlAbout";
            this.tlAbout.Tag = "about";
            this.tlAbout.ToolTipText = "About";
            // 
            // btnFAQ
            // 
            this.btnFAQ.Location = new System.Drawing.Point(518, 8);
            this.btnFAQ.Name = "btnFAQ";
            this.btnFAQ.Size = new System.Drawing.Size(47, 41);
            this.btnFAQ.TabIndex = 78;
            this.btnFAQ.Text = "FAQ";
            this.btnFAQ.UseVisualStyleBackColor = true;
            this.btnFAQ.Visible = false;
            this.btnFAQ.Click += new System.EventHandler(this.btnFAQ_Click);
            // 
            // frmMain
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(800, 412);
            this.Controls.Add(this.btnFAQ);
            this.Controls.Add(this.searchBar);
            this.Controls.Add(this.txtEnd);
            this.Controls.Add(this.lbEnd);
            this.Controls.Add(this.txtStart);
            this.Controls.Add(this.lbStart);
            this.Controls.Add(this.pBar);
            this.Controls.Add(this.lstV);
            this.Controls.Add(this.statusBar);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmMain";
            this.Text = "frmMain";
            this.Load += new System.EventHandler(this.frmMain_Load);
            this.Activated += new System.EventHandler(this.frmMain_Activated);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmMain_FormClosing);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

    }
}
