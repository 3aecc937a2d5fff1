/*
 * Reads one serial I/O module's communication settings through protocol helper calls, shows them
 * in Windows Forms controls, and writes the user's edits back. The constructor sets address limits
 * and reveals module-specific controls. It then runs GetConfig to read the device, LoadUI to fill
 * the lists and decide what is editable, and ShowInitCommUI to select the current values and
 * record starting indexes. UpdateModuleConfig later compares the live selections with those
 * indexes to decide which commands to send. The ffBit array is shared state: GetConfig fills it,
 * SetFFBit and the checksum handler change it, and every packing loop builds a byte with bit i
 * taken from ffBit[i]. For remote modules, the change handlers rewrite a stored MODULE_CONFIG
 * command through OffLineIO instead of configuring the device directly.
 */
using LANNOTRA;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;


namespace LANNOTRA
{
    /// <summary>
    /// Holds one module link in gIO and caches what was read from it in the fields below; the
    /// designer block at the end builds the controls these methods read and write.
    /// </summary>
    public class ConfigCtrl : UserControl
    {
        /// <summary>
        /// GDI handle passed to DeleteObject when the parameterless Dispose runs.
        /// </summary>
        private IntPtr hBitmap;
        private string pathString = null;
        private CIO gIO;
        private Microsoft.Win32.RegistryKey programName;
        private Microsoft.Win32.RegistryKey start;
        private string keyPathString = @"SOFTWARE\Apps\Dcon_Utility";
        [DllImport("gdi32.dll")]
        //釋放gdi32.dll的GDI_Object所佔據的記憶體,使系統不至當掉
        public static extern bool DeleteObject(IntPtr hObject);
        /// <summary>
        /// Selection indexes captured by ShowInitCommUI as the starting state; UpdateModuleConfig
        /// compares the live combo selections against them to flag baud, parity and protocol
        /// changes.
        /// </summary>
        private int parityIndex = 0;
        private int protocolIndex = 0;
        /// <summary>
        /// Unlike its neighbours, this is filled from bit 6 of gIO.FF rather than from the combo:
        /// FF 0x41 gives (0x41 &amp; 0x40) &gt;&gt; 6 = 1. UpdateModuleConfig compares cboChecksum
        /// against it.
        /// </summary>
        private int checksumIndex = 0;
        private int baudrateIndex = 0;
        /// <summary>
        /// Address from the module's stored settings. The DCON read parses it from reply characters
        /// 1-2; the other path reads it with GetModbusAddress. UpdateZTSoftwareConfig loads it into
        /// txtAddress when software configuration is switched on.
        /// </summary>
        private byte eepAddress = 1;
        private byte eepChecksum = 0;
        private byte eepBaud = 0;
        /// <summary>
        /// Address taken from io at construction; UpdateZTSoftwareConfig puts it back into
        /// txtAddress when software configuration is switched off.
        /// </summary>
        private byte useNetAddress = 1;
        private byte useTypeCode = 0x40;
        private byte useBaudrate = 0x0a;
        private byte useChecksum = 0;
        private byte useFF = 0;
        /// <summary>
        /// Per-bit settings, where entry i stands for bit i of the packed byte. Only entries 0-7
        /// are ever packed, and SetFFBit ignores writes at index 8 or above.
        /// </summary>
        private byte[] ffBit = new byte[8 + 1];
        /// <summary>
        /// Protocol in use when the control was built, assigned only in the constructor. It selects
        /// the DCON path or the other path in both GetConfig and UpdateModuleConfig.
        /// </summary>
        private byte useProtocol = 0;
        private byte TypeCode = 0;
        /// <summary>
        /// Filled from the cboParity index by UpdateModuleConfig and
        /// cboParity_SelectedIndexChanged, then turned into the two-bit format code.
        /// </summary>
        private byte useParity = 0;
        private byte useDataBit = 8;
        private byte useStopBit = 1;
        private byte supportedProtocol = 0;
        private float useDelayTime = 0;
        /// <summary>
        /// Capability flags copied from the constructor arguments; they gate the delay-time,
        /// parity, data-format and type-code reads and writes.
        /// </summary>
        private bool SupportDelayTime = false;
        private bool SupportParity = false;
        private bool SupportModbusEngineer = false;
        private bool SupportTypeCode = false;
        /// <summary>
        /// Cleared while GetConfig reads the DO reverse flag and set again afterwards; Release
        /// clears it before disposing.
        /// </summary>
        private bool activated = false;
        public string assemName = string.Empty;
        public string assemVer = string.Empty;
        public string protoVer = string.Empty;
        private bool OffLineFlag = false;
        private AutoConfigStruct offlineConfig = new AutoConfigStruct();
        private bool diReverseFlag = false;
        /// <summary>
        /// One-shot guards used by UpdateZTSoftwareConfig. Each switch between software and
        /// hardware mode reloads txtAddress once, and the opposite flag is reset so the next switch
        /// reloads again.
        /// </summary>
        private bool softConfigChanged = false;
        private bool hardConfigChanged = false;
        private bool previousDIReverse = false;
        /// <summary>
        /// Set in the constructor for ZT modules that meet the firmware rules and for every tZT
        /// module. GetConfig and UpdateModuleConfig touch RF settings only while it is true.
        /// </summary>
        private bool needRFPower = false;
        /// <summary>
        /// Set by UpdateZTSoftwareConfig when any of the first five DIP entries is nonzero. While
        /// true, GetConfig leaves gIO.FF untouched for IDs starting with Z.
        /// </summary>
        private bool isHardWareConfig = false;
        /// <summary>
        /// Last values read from the device, or -1 until a read succeeds. The Set methods send only
        /// when a control differs from these, so after a failed read any control value differs and
        /// is sent.
        /// </summary>
        private Int16 preZTAA = -1;
        private Int16 preZTPower = -1;
        private Int16 preZTCh = -1;
        private Int16 preZTPan = -1;

        /// <summary>
        /// Order matters here. The pulse-width list and needRFPower are prepared before GetConfig,
        /// so its reads can select items and include the RF settings. LoadUI then fills the combo
        /// lists before ShowInitCommUI selects from them. The module ID needs at least two
        /// characters for the Substring checks.
        /// </summary>
        public ConfigCtrl(CIO io, bool ifOffline, bool parityFlag, bool delayFlag, bool modFlag, bool hasTypeCode)
        {
            System.Reflection.AssemblyName an = System.Reflection.Assembly.GetExecutingAssembly().GetName();
            assemName = an.Name;
            assemVer = an.Version.ToString();
            protoVer = Protocol.GetVersion();
            // ---------------------
            InitializeComponent();
            gIO = io;
            OffLineFlag = ifOffline;
            activated = false;
            useProtocol = (byte)gIO.useProtocol ;
            SupportParity = parityFlag;
            SupportDelayTime = delayFlag;
            SupportModbusEngineer = modFlag;
            SupportTypeCode = hasTypeCode;
            // Protocol values at or above MODBUS_RTU get the 1-247 address range and a disabled
            // checksum combo; the other branch allows addresses up to 255.
            if(gIO.useProtocol >= (short)protocols.MODBUS_RTU )
            {
                this.txtAddress.Maximum = 247;
                this.txtAddress.Minimum = 1;
                this.cboChecksum.Enabled = false;
            }
            else
            {
                this.txtAddress.Maximum = 255;
                // IDs containing ZT, which includes every tZT ID, keep a minimum address of 1;
                // other modules on this branch may use 0.
                if (io.module.ID.IndexOf("tZT") >= 0 || io.module.ID.IndexOf("ZT") >= 0 )
                    this.txtAddress.Minimum = 1;
                else
                    this.txtAddress.Minimum = 0;
            }
            this.useNetAddress = (byte)io.netAddress;
            // The DI-filter controls take the row of ckZTSoftware. The list holds 3 through 255,
            // so list index = width - 3; a width of 10 sits at index 7. GetDIFilter and
            // SetDIFilter both rely on this offset.
            if(gIO.module.hasDIFilter)
            {
                this.lbHalfWidth.Visible = true;
                this.cboPulseWidth.Visible = true;
                this.lbpulseMs.Visible = true;
                lbHalfWidth.Top = ckZTSoftware.Top;
                cboPulseWidth.Top = ckZTSoftware.Top;
                lbpulseMs.Top = ckZTSoftware.Top;
                for (int i = 3; i <= 0xFF; i++)
                {
                    cboPulseWidth.Items.Add(i.ToString());
                }
            }
            // ZT modules need RF power in two cases, compared on Utility.ToFirmware's result:
            // analog channels with firmware at or above 0xA200, or no analog channels with
            // firmware at or above 0x200.
            if (gIO.module.ID.Substring(0, 2) == "ZT")
            {
                if ((gIO.module.aiCh > 0 || gIO.module.aoCh > 0) && Utility.ToFirmware(gIO.module.Firmware) >= 0xA200)
                {
                    this.needRFPower = true;
                    this.lbRFPower.Visible = true;
                    this.txtRFPower.Visible = true;
                }
                else if (gIO.module.aiCh == 0 && gIO.module.aoCh == 0 && Utility.ToFirmware(gIO.module.Firmware) >= 0x200)
                {
                    this.needRFPower = true;
                    this.lbRFPower.Visible = true;
                    this.txtRFPower.Visible = true;
                }
            }
            else if (gIO.module.ID.Substring(0, 3) == "tZT")
            {
                this.needRFPower = true;
                this.lbRFPower.Visible = true;
                this.txtRFPower.Visible = true;
                this.lbPanHex.Visible = true;
                this.lbRFCh.Visible = true;
                this.txtRFCh.Visible = true;
                this.lbRFPAN.Visible = true;
                this.txtPANID.Visible = true;
            }
            // The DO reverse checkbox appears only for IDs containing XV.
            if (gIO.module.ID.IndexOf("XV") >= 0)
            {
                this.ckRevDO.Visible = true;
            }
            // Passing the fields by ref lets GetConfig store the read type code and packed bits
            // directly into useTypeCode and useFF.
            GetConfig(ref useTypeCode, ref useFF);
            LoadUI();
            ShowInitCommUI();
        }
        /// <summary>
        /// Maps the read width back to a list index, so a width of 3 selects the first item. The
        /// list has items only when the module has the DI filter, and only then do GetConfig and
        /// UpdateModuleConfig call this.
        /// </summary>
        private void GetDIFilter()
        {
            short err = 0;
            short data = 0;
            CmdDebug dbg = new CmdDebug("Get_DI_Filter_Width");
            err = DIOProtocol.GetDIFilterTime(gIO, ref dbg, ref data);
            if (err == 0)
                this.cboPulseWidth.SelectedIndex = data - 3;
        }
        /// <summary>
        /// Sends index + 3, so the first item sends 3 and no selection (-1) sends 2. On success it
        /// reads the width back so the combo shows the device's value.
        /// </summary>
        private void SetDIFilter()
        {
            short err = 0;
            short data = (short)(this.cboPulseWidth.SelectedIndex + 3);
            CmdDebug dbg = new CmdDebug("Set_DI_Filter_Width");
            err = DIOProtocol.SetDIFilterTime(gIO, ref dbg, data);
            if (err == 0)
                GetDIFilter();
        }
        /// <summary>
        /// Shows the RF power and keeps it in preZTPower as the baseline for SetRFPower; on failure
        /// both stay unchanged.
        /// </summary>
        private void GetRFPower()
        {
            short err = 0;
            short data = 0;
            CmdDebug dbg = new CmdDebug("GetRF_Power");
            err = Protocol.GetRFPower(gIO, ref dbg, ref data);
            if (err == 0)
            {
                this.txtRFPower.Value = data;
                preZTPower = data;
            }
        }
        /// <summary>
        /// Returns true only when the value differs from the last read and the device accepts it;
        /// UpdateModuleConfig treats true as a reason to reload. An unchanged value returns false
        /// without sending anything.
        /// </summary>
        private bool SetRFPower()
        {
            short err = 0;
            short data = 0;
            CmdDebug dbg = new CmdDebug("SetRF_Power");
            data = (Int16)this.txtRFPower.Value;
            if (data != preZTPower )
            {
                err = Protocol.SetRFPower(gIO, ref dbg, data);
                if (err == 0)
                    return true;
                else
                    return false;
            }
            else
                return false;
        }

        /// <summary>
        /// Stores channel and PAN ID as baselines for SetRFNetwork and shows the PAN ID as four hex
        /// digits; 4660 becomes [1234h].
        /// </summary>
        private void GetRFNetwork()
        {
            short err = 0;
            short ch = 0;
            short panid = 0;
            CmdDebug dbg = new CmdDebug("GetRF_Network");
            err = Protocol.GetRFNetwork(gIO, ref dbg, ref ch, ref panid);
            if (err == 0)
            {
                this.txtRFCh.Value = ch;
                preZTCh = ch;
                this.txtPANID.Value = panid;
                preZTPan = panid;
                this.lbPanHex.Text = "[" + panid.ToString("X4") + "h]";
            }
        }
        /// <summary>
        /// Sends channel and PAN ID together when either one differs from the last read; true means
        /// the write succeeded.
        /// </summary>
        private bool SetRFNetwork()
        {
            short err = 0;
            short ch = 0;
            short panid = 0;
            CmdDebug dbg = new CmdDebug("SetRF_Network");
            panid = (short)this.txtPANID.Value;
            ch = (short)this.txtRFCh.Value;
            if (panid != preZTPan || ch != preZTCh )
            {
                err = Protocol.SetRFNetwork(gIO, ref dbg, ch, panid);
                if (err == 0)
                    return true;
                else
                    return false;
            }
            else
                return false;
        }
        /// <summary>
        /// Calls the parameterless Dispose declared below, so hBitmap is freed before the control's
        /// base disposal.
        /// </summary>
        public void Release()
        {
            activated = false;
            this.Dispose();
        }
        /// <summary>
        /// Reads the module's current settings into gIO, the fields and the controls, in this
        /// order: RF, 32-bit counter, DI filter, a DCON or per-setting read, frequency gate time,
        /// delay and DO reverse flag. tt and ff receive the type code and the packed bits. The
        /// result is the code of the last call that set err, or 0 if none did. An exception is
        /// reported through EventCenter.Raise, and the code reached so far is returned.
        /// </summary>
        public Int16 GetConfig(ref byte tt, ref byte ff)
        {
            Int16 err = 0;
            Int16 wdtEnable = 0;
            byte configV = 0;
            String err_buf = String.Empty;
#region ENG
try
{
            if (needRFPower)
            {
                GetRFPower();
                if (gIO.module.ID.Substring(0, 3) == "tZT")
                {
                    GetRFNetwork();
                }
            }
            // 32-bit DI counting is offered for t-prefixed IDs with firmware at or above 0xA107,
            // or ZT IDs at or above 0x203. The module flag set here is what makes
            // UpdateModuleConfig write the selection back.
            if ((gIO.module.ID.Substring(0, 1) == "t" && Utility.ToFirmware(gIO.module.Firmware) >= 0xA107) ||
                (gIO.module.ID.Substring(0, 2) == "ZT" && Utility.ToFirmware(gIO.module.Firmware) >= 0x203))
            {
                gIO.module.support32BitDICounter = true;
                this.cboEnable32BitDICnt.Visible = true;
                Get32BitConfig();
            }
            if (gIO.module.hasDIFilter)
                GetDIFilter();
            // DCON path: a single GetModuleConfig call returns the type code, a config byte and
            // the packed bits.
            if (useProtocol == (byte)protocols.DCON)
            {
                CmdDebug dbg = new CmdDebug("GetModuleConfig");
                err = Protocol.GetModuleConfig(gIO, ref dbg, ref tt, ref configV, ref ff);

                if (err == 0)
                {
                    byte pt = 0x0;
                    useTypeCode = tt;
                    // The config byte holds the baud code in its low six bits and a two-bit format
                    // in its top two, the same layout UpdateModuleConfig builds; 0x8A gives baud
                    // 0x0A and format 2.
                    useBaudrate = (byte)(configV & 0x3f);
                    pt = (byte)((configV & 0xC0) >> 6);
                    Protocol.toBinary(ff, 8, ffBit);
                    useFF = ff;
                    // For IDs containing LC, DL, SC or iSN, gIO.TT gets 0x18 instead of the
                    // reported type code.
                    if (gIO.module.ID.IndexOf("LC") >= 0 || gIO.module.ID.IndexOf("DL") >= 0
                        || gIO.module.ID.IndexOf("SC") >= 0 || gIO.module.ID.IndexOf("iSN") >= 0)
                    {
                        gIO.TT = 0x18; //24 as defauld				
                    }
                    else
                    {
                        gIO.TT = tt;
                    }
                    // Z-prefixed modules under hardware configuration keep their previous gIO.FF.
                    if (gIO.module.ID.Substring(0, 1) == "Z" && isHardWareConfig)
                    { }
                    else
                        gIO.FF = ff;
                    // Only replies of 9 or 11 characters are parsed for an address. Characters 1-2
                    // are read as hex, so "0A" there gives eepAddress 10.
                    if (dbg.rec.Length == 9 || dbg.rec.Length == 11)
                    {
                        eepAddress = Convert.ToByte(dbg.rec.Substring(1, 2), 16);
                    }
                }
            }
            else
            {
                // Non-DCON path: each setting is read separately, and ffBit is rebuilt from the
                // results after clearing all eight packed bits.
                CmdDebug dbg = new CmdDebug("GetModbusAddress");
                err = Protocol.GetModbusAddress(gIO, ref dbg, ref eepAddress);
                for (int i = 0; i < 8; i++)
                {
                    ffBit[i] = 0;
                }
                byte fastMode = 0;
                byte need50Hz = 0;
                byte byteOrder = 0; //engineer
                // Filter and fast mode are read only for modules with analog inputs whose ID has
                // no LC, iSN, DL, PIR or ZT-2005; the results land in bits 5 and 7.
                if ((gIO.module.aiCh > 0 && gIO.module.ID.IndexOf("LC") < 0 && gIO.module.ID.IndexOf("iSN") < 0 && gIO.module.ID.IndexOf("DL") < 0
                    && gIO.module.ID.IndexOf("PIR") < 0) && (gIO.module.ID.IndexOf("ZT-2005") < 0))
                {
                    dbg = new CmdDebug("GetFilterFastMode");
                    err = Protocol.GetModuleFF(gIO, ref dbg, ref fastMode, ref need50Hz);
                    if (err == 0)
                    {
                        ffBit[5] = need50Hz;
                        ffBit[7] = fastMode;
                    }
                }
                // Data-format read: byte order 0 sets bit 1, any other value clears it, and bit 0
                // stays 0. IDs that pass the DL-and-SC test get both bits cleared without a read.
                if (SupportModbusEngineer) //for 6K,87K Modbus Modbule..
                {
                    if (gIO.module.ID.IndexOf("LC22") < 0 && gIO.module.ID.IndexOf("DL") >= 0
                        && gIO.module.ID.IndexOf("SC") >= 0 && gIO.module.ID.IndexOf("PIR") < 0)
                    {
                        ffBit[0] = 0;
                    ffBit[1] = 0;
                    }
                    else
                    {
                        dbg = new CmdDebug("GetModbusDataFormat");
                        err = Protocol.GetModbusDataFormat(gIO, ref dbg, ref byteOrder);
                        if (err == 0)
                        {
                            if (byteOrder == 0)//big endian
                            { ffBit[0] = 0; ffBit[1] = 1; }
                            else //little endian
                            { ffBit[0] = 0; ffBit[1] = 0; }
                        }
                    }
                }
                else
                {
                    ffBit[0] = 0; //Keep old setnting, we can't get read this setting if it's 
                    ffBit[1] = 1;//not 6017H ,7000,8000..
                }
                // For 7024 and 7024R, the four slew-rate bits go into ffBit[2..5]. This runs after
                // the filter read, so for these IDs bit 5 ends up coming from the slew rate.
                if (gIO.module.ID == "7024" || gIO.module.ID == "7024R")
                {
                    byte slewRate = 0;
                    dbg = new CmdDebug("GetModuleSlewRate");
                    err = Protocol.GetModuleSlewRate(gIO, ref dbg, ref slewRate);
                    if (err == 0)
                    {
                        byte[] rate = new byte[4];
                        Protocol.toBinary(slewRate, 4, rate);
                        for (int i = 2; i < 6; i++)
                        {
                            ffBit[i] = rate[i - 2];
                        }
                    }
                }
                if (gIO.module.ID == "7017" && Utility.ToFirmware(gIO.module.Firmware) >= 0xC104)
                {
                    //read wdt here ffBit[4];
                    dbg = new CmdDebug("GetSoftwareWDT");
                    err = AIProtocol.GetSoftWDT(gIO, ref dbg, ref wdtEnable);
                    if (err == 0)
                    {
                        ffBit[4] = (byte)wdtEnable;
                    }
                }
                // Packs bit i from ffBit[i]; entries {0,1,0,0,0,1,0,1} give 2 + 32 + 128 = 0xA2.
                ff = 0;
                for (int i = 0; i < 8; i++)
                {
                    ff = (byte)(ff + (ffBit[i] << i));
                }
                gIO.FF = ff;
                // gIO.TT starts at 0 and is then either read from the module or set to the default
                // below.
                gIO.TT = 0;
                if (SupportTypeCode)
                {
                    dbg = new CmdDebug("GetModuleTypeCode");
                    err = Protocol.GetModuleTypeCode(gIO, ref dbg, ref tt);
                    if (err == 0)
                        gIO.TT = tt;
                }
                else
                {
                    // The negated test leaves TT at 0 only when the ID contains iSN, lacks LC and
                    // DL, and either lacks SC or contains PIR. iSN101 therefore keeps 0, while
                    // 7017 gets 0x18.
                    if (!((gIO.module.ID.IndexOf("LC") < 0) && gIO.module.ID.IndexOf("iSN") >= 0 &&
                        (gIO.module.ID.IndexOf("DL") < 0) && (gIO.module.ID.IndexOf("SC") < 0 ||
                        gIO.module.ID.IndexOf("PIR") >= 0)))
                    {
                        gIO.TT = 0x18; //24 as defauld				
                    }
                }
            }
            // For 7080 modules, a gate-time reply of 1 sets bit 2 of gIO.FF and any other value
            // clears it; FF 0x41 becomes 0x45 or stays 0x41.
            if (gIO.module.ID.IndexOf("7080") >= 0)
            {
                short freq = 0;
                CmdDebug adbg = new CmdDebug("");
                err = CFProtocol.GetFreqGateTime_CF(gIO, ref adbg, ref freq);
                if (err == 0)
                {
                    if (freq == 1)
                        gIO.FF = (byte)(gIO.FF | 0x04);
                    else
                        gIO.FF = (byte)(gIO.FF & 0xFB);
                }
            }
            if(SupportDelayTime)
                GetDelayTime();
            short revFlag = 0;
            // The checkbox follows revFlag even when the read fails; revFlag then stays 0 and the
            // box is cleared.
            if (gIO.module.hasDIActive)
            {
                activated = false;
                if (gIO.module.ID.IndexOf("XV") >= 0)
                {
                    CmdDebug dbg = new CmdDebug("GetDOReverseFlag");
                    err = DIOProtocol.GetDOReverseFlag(gIO, ref dbg, ref revFlag);
                    if (revFlag == 0)
                    {
                        ckRevDO.Checked = false;
                    }
                    else
                    {
                        ckRevDO.Checked = true;
                    }
                }
                activated = true;
            }
}
catch(Exception error)
{
    EventCenter.Raise(error.Message,"Exception at GetConfig");
}
#endregion
            return err;
        }
        /// <summary>
        /// Fills the protocol, baud, checksum and parity lists and decides which fields are
        /// editable, based on the module's ID, slot and remote state. An exception is reported
        /// through EventCenter.Raise, and the lists stay as far as they got.
        /// </summary>
        private void LoadUI()
        {
            //Load the protocol used to gIO.module
			try{
            // supportedProtocol -1 or 0 lists DCON only, 1 adds MODBUS_RTU, and 3 also adds
            // MODBUS_ASCII; any other value leaves the list empty. This order fixes the indexes 0,
            // 1 and 2 that ShowInitCommUI and UpdateModuleConfig use.
            short protocolOp = gIO.supportedProtocol;
            if (protocolOp == -1 || protocolOp == 0)
                this.cboProtocol.Items.Add(Var.protocolStr[(int)protocols.DCON]);
            else if (protocolOp == 1)
            {
                this.cboProtocol.Items.Add(Var.protocolStr[(int)protocols.DCON]);
                this.cboProtocol.Items.Add(Var.protocolStr[(int)protocols.MODBUS_RTU]);
            }
            else if (protocolOp == 3)
            {
                this.cboProtocol.Items.Add(Var.protocolStr[(int)protocols.DCON]);
                this.cboProtocol.Items.Add(Var.protocolStr[(int)protocols.MODBUS_RTU]);
                this.cboProtocol.Items.Add(Var.protocolStr[(int)protocols.MODBUS_ASCII]);
            }
            if (!SupportDelayTime )
            {
                this.txtDelayTime.Visible = false;
                this.lbDelayTime.Visible = false;
                this.lbms.Visible = false;
            }
            if (!SupportParity )
            {
                this.cboParity.Enabled = false;
            }

            // Baud codes are listed from maxBaudCode downward, so index = maxBaudCode - code:
            // maxBaudCode itself is index 0 and maxBaudCode - 1 is index 1.
            for (int i = Var.maxBaudCode;  i >= Var.minBaudCode ; i-- ) 
            {
            this.cboBaudrate.Items.Add(Var.BaudRateSelection[i].ToString());
            }

            this.cboChecksum.Items.Add(Var.checksumStr[0]);
            this.cboChecksum.Items.Add(Var.checksumStr[1]);

            // The switches in UpdateModuleConfig and cboParity_SelectedIndexChanged decode these
            // four indexes as none with one stop bit, none with two, even, and odd.
            for (int i = 0; i < 4; i++ ) 
            {
			    cboParity.Items.Add(Var.parityS[i] + "-" + Var.parityString[i]);
            }
            // The settings stay editable only when the module is remote or has slotLocate -1, and
            // its ID has no SC, does not start with Z or XV, is not 2060, and is not ru87K.
            // Otherwise they are locked, and a SlotLocate of 0 or more forces address 0.
            if (!((gIO.isRemote || gIO.slotLocate == -1 ) && ( 
                gIO.module.ID.IndexOf("SC") < 0 && 
                gIO.module.ID.Substring(0,1) != "Z" &&
                gIO.module.ID != "2060" && 
                gIO.module.ID.Substring(0,2) != "XV" &&
				!gIO.module.ru87K ) ))
            {
                this.cboProtocol.Enabled = false;
                this.cboBaudrate.Enabled = false;
                this.cboParity.Enabled = false;
                this.cboChecksum.Enabled = false;
				if(SlotLocate >=0)
				{
					txtAddress.Minimum = 0;
					txtAddress.Value = 0;
				}
                txtAddress.Enabled = false;
				if(gIO.module.ru87K)
					txtDelayTime.Enabled=false;
            }
            else
            {
                // Remote modules reset wantSetProtocol to 0, and ShowInitCommUI then selects that
                // value as the protocol index.
                if(gIO.isRemote)
                {
                    this.cboProtocol.Enabled = true;
                    this.cboBaudrate.Enabled = true;
                    this.cboParity.Enabled = true;
                    this.cboChecksum.Enabled = true;
                    this.txtAddress.Enabled = true;
                    gIO.wantSetProtocol = 0;
                }
            }
            // IDs starting with Z show the software-configuration checkbox unchecked and lock
            // baud. tZT IDs lock baud and parity. All other IDs hide the checkbox.
            if (gIO.module.ID.Substring(0, 1) == "Z")
            {
                this.ckZTSoftware.Checked = false;
                this.ckZTSoftware.Visible = true;
                this.cboBaudrate.Enabled = false;
            }
            else if (gIO.module.ID.Substring(0, 3) == "tZT")
            {
                this.cboBaudrate.Enabled = false;
                this.cboParity.Enabled = false;
            }
            else
                this.ckZTSoftware.Visible = false;
            string idPrefix = gIO.module.ID.Substring(0, 3);
            // Modules with these three-character prefixes hide the delay field and lock the
            // address.
            if (idPrefix == "841" || idPrefix == "881" || idPrefix == "8KE"
              || idPrefix == "843" || idPrefix == "883" || idPrefix == "iP-")
            {
                this.lbDelayTime.Visible = false;
                this.txtDelayTime.Visible = false;
                this.txtAddress.Enabled = false;
            }
            // These IDs keep the protocol fixed.
            if (gIO.module.ID == "DDC6026" || gIO.module.ID == "DL10"
                || gIO.module.ID.IndexOf("tSL") >= 0)
                this.cboProtocol.Enabled = false;
			}catch(Exception error)
			{
			EventCenter.Raise(error.Message,"Load Communication UI failed ");
			}
        }
        //parameter FF_Bit[], used in ConfigCtrl class.
        public Byte GetFFBit( int index )
        {
            return ffBit[ index ];
        }

        /// <summary>
        /// Selects the current values in the lists LoadUI filled and records the starting indexes.
        /// Setting SelectedIndex or Value raises the change handlers wired in InitializeComponent.
        /// Selecting the checksum therefore also rewrites ffBit[6] through SetFFBit, and for remote
        /// modules the handlers rewrite the stored MODULE_CONFIG command.
        /// </summary>
        private void ShowInitCommUI()
        {
            //show current address , protocol and baudrate
            try{
            this.txtAddress.Value = gIO.netAddress;
            if (gIO.isRemote)
            {
                // Remote modules show the protocol that was requested rather than the one in use.
                this.cboProtocol.SelectedIndex = gIO.wantSetProtocol ;
            }
            else
            {
                // MODBUS_ASCII sits at list index 2; every other protocol uses its value as the
                // index.
                if (gIO.useProtocol == (int)protocols.MODBUS_ASCII )
                    this.cboProtocol.SelectedIndex = 2;
                else
                    this.cboProtocol.SelectedIndex = gIO.useProtocol;
            }
            protocolIndex = this.cboProtocol.SelectedIndex;
            // A protocol value of 0 or less marks the labels with (INIT*).
            if (gIO.useProtocol <= 0)
            {
                lbProtocol.Text = lbProtocol.Text + " (INIT*)";
                lbBaudrate.Text = lbBaudrate.Text + " (INIT*)";
                lbChecksum.Text = lbChecksum.Text + " (INIT*)";
                lbParity.Text = lbParity.Text + " (INIT*)";
            }
            // This inverts the list order built in LoadUI, so a baud code equal to maxBaudCode
            // selects index 0.
            this.cboBaudrate.SelectedIndex = (Var.maxBaudCode - gIO.useBaudrate);
            baudrateIndex = this.cboBaudrate.SelectedIndex;
            this.cboChecksum.SelectedIndex = gIO.useChecksum;
            checksumIndex = ( gIO.FF & 0x40 ) >> 6;
            // Parity none maps to one of two entries depending on the stop bits; an unknown parity
            // falls back to Var.none.
            if (gIO.useParity == (int)parity.NONE)
            {
                if (gIO.useStopBit == 1)
                    this.cboParity.SelectedIndex = Var.none;
                else
                    this.cboParity.SelectedIndex = Var.none2;
            }
            else if (gIO.useParity == (int)parity.EVEN)
            {
                this.cboParity.SelectedIndex = Var.even ;
            }
            else if (gIO.useParity == (int)parity.ODD)
            {
                this.cboParity.SelectedIndex = Var.odd;
            }
            else
                this.cboParity.SelectedIndex = Var.none ;
            parityIndex = this.cboParity.SelectedIndex;
            // ZT-2005 locks baud and parity after the selections are made.
            if (gIO.module.ID.IndexOf("ZT-2005") >= 0)
            {
                this.cboBaudrate.Enabled = false;
                this.cboParity.Enabled = false;

            }
            }catch(Exception error)
            {
                        EventCenter.Raise(error.Message, "ShowCommunicationUI failed ");
            }
        }
        /// <summary>
        /// Writes the edited settings to the module. Returns 1 when ReLoad ends true, 13 when the
        /// DCON SetModuleConfig fails, and 0 otherwise, including after an exception reported
        /// through EventCenter. tt is the type code to write. Changes are detected by comparing the
        /// controls with the indexes ShowInitCommUI recorded.
        /// </summary>
        public Int16 UpdateModuleConfig(byte tt)
        {
            bool ReLoad = false;
            bool baudflag = false;
            bool checksumFlag = false;
            bool needReset = false;
            bool protocolflag = false ;
            bool parityFlag = false;
            CmdDebug dbg = new CmdDebug("Update Module Config");
            byte format = 0;
            byte ff = 0;
            byte protocol  = 0;
            Int16 err = 0;
            Int16 err1 = 0;
            // The baud code inverts the list position, so index 0 gives maxBaudCode.
            byte addr  = (Byte)txtAddress.Value ;
            byte baud = (byte)(Var.maxBaudCode - cboBaudrate.SelectedIndex );

            // RF settings go first, and a successful RF write sets ReLoad. The DCON branch only
            // adds to that, while several successful writes in the other branch set it back to
            // false.
            if (needRFPower)
            {
                if (SetRFPower())
                    ReLoad = true;
                if (gIO.module.ID.Substring(0, 3) == "tZT")
                {
                    if (SetRFNetwork())
                        ReLoad = true;
                }
            }
            // The checksum selection is stored in bit 6 before packing; with ffBit
            // {0,1,0,0,0,0,1,0}, ff is 2 + 64 = 0x42.
            ff = 0;
            SetFFBit(6, (byte)this.cboChecksum.SelectedIndex);
            for (int i = 0; i < 8; i++)
            {
                ff = (byte)(ff + (ffBit[i] << i));
            }
            //step 1: to see which config needed set
            if ((this.cboBaudrate.SelectedIndex != this.baudrateIndex))
                baudflag = true;
            // Checksum changes are detected here, but only the DCON branch acts on them.
            if (this.cboChecksum.SelectedIndex != this.checksumIndex)
                checksumFlag = true;
            if (this.cboParity.SelectedIndex != this.parityIndex)
                parityFlag = true;
            if (this.cboProtocol.SelectedIndex != this.protocolIndex)
                protocolflag = true;
            // Delay time and DI filter are written straight away, before the protocol branch and
            // outside the try below.
            if(SupportDelayTime)
            {
                SetDelayTime(Convert.ToInt16(txtDelayTime.Text));
            }
            if(gIO.module.hasDIFilter)
            {
                SetDIFilter();
            }
            //to see if parity need change
            switch (this.cboParity.SelectedIndex)
            {
                case 0:
                    useParity = (byte)parity.NONE;
                    useStopBit = 1;
                    break;
                case 1:
                    useParity = (byte)parity.NONE;
                    useStopBit = 2;
                    break;
                case 2:
                    useParity = (byte)parity.EVEN;
                    useStopBit = 1;
                    break;
                case 3:
                    useParity = (byte)parity.ODD;
                    useStopBit = 1;
                    break;
            }
            // Two stop bits give format 1; otherwise none gives 0, odd 3 and even 2. The format
            // later fills the top two bits of the config byte: baud 0x0A with even parity gives
            // 0x0A + (2 << 6) = 0x8A.
            if (useStopBit == 2)
                format = 0x01;
            else
            {
                switch (useParity)
                {
                    case (byte)parity.NONE:
                        format = 0x0;
                        break;
                    case (byte)parity.ODD:
                        format = 0x3;
                        break;
                    case (byte)parity.EVEN:
                        format = 0x2;
                        break;
                }
            }

            // List index 2 maps to the MODBUS_ASCII value; the other indexes are used directly as
            // protocol values.
            if(protocolflag)
            {
                if(this.cboProtocol.SelectedIndex == 2)
                protocol = (byte)protocols.MODBUS_ASCII;
                else
                protocol = (byte)cboProtocol.SelectedIndex;
            }
            else
                protocol = (byte)cboProtocol.SelectedIndex ;
            //end to see which config needed set
            try
            {
                // DCON: everything except the protocol goes out in a single SetModuleConfig call.
                if (useProtocol == (byte)protocols.DCON)
                {
                    // Remote modules always reset and are marked isINIT.
                    if (gIO.isRemote)
                    {
                        needReset = true;
                        gIO.isINIT = true;
                    }
                    // The 32-bit counter choice is written before the config call.
                    if (gIO.module.support32BitDICounter)
                        Enable32BitDICnt();
                    dbg = new CmdDebug("SetModuleConfig");

                    // Both arms set needReset, so the SetModuleConfig block below always runs in
                    // this branch. With no parity, baud or checksum change the command stays
                    // temporary; otherwise it is a full set that also requests a reload.
                    if (!(parityFlag || baudflag || checksumFlag))
                    {
                        dbg.cmdType = 11;
                        needReset = true;
                    }
                    else
                    {
                        ReLoad = true;
                        needReset = true;
                        dbg.cmdType = 1;    //for record log, type 1 is set type 11 is temporary set;
                    }

                    // A protocol change, or a nonzero eepSet_Protocol, triggers the protocol step.
                    // Remote modules only record the value in wantSetProtocol. Local ones send
                    // SetModuleProtocol, and on failure the combo is put back on the protocol in
                    // use, which raises cboProtocol_SelectedIndexChanged.
                    if ((protocolflag == true) || (gIO.eepSet_Protocol != 0))
                    {
                        if (gIO.isRemote)
                        {
                            gIO.wantSetProtocol = protocol;
                        }
                        else
                        {
                            dbg = new CmdDebug("SetModuleProtocol");
                            dbg.cmdType = 1;
                            err = Protocol.SetModuleProtocol(gIO, ref dbg, protocol);
                            if (err == 0)
                            {
                                ReLoad = true;
                            }
                            else
                            {
                                switch (gIO.useProtocol)
                                {
                                    case (int)protocols.DCON:
                                        cboProtocol.SelectedIndex = 0;
                                        break;
                                    case (int)protocols.MODBUS_RTU:
                                        cboProtocol.SelectedIndex = 1;
                                        break;
                                    case (int)protocols.MODBUS_ASCII :
                                        cboProtocol.SelectedIndex = 2;
                                        break;
                                }
                            }
                        }
                    }
                    if (needReset)
                    {
                        // Z and tZT modules always send baud code 10, whatever the list shows, and
                        // always reload. With even parity the config byte is 10 + (2 << 6) = 138.
                        if (gIO.module.ID.Substring(0, 1) == "Z" || gIO.module.ID.Substring(0, 3) == "tZT")
                        {
                            baud = 10;
                            err = Protocol.SetModuleConfig(gIO, ref dbg, addr, tt, (byte)(baud + (format << 6)), ff);
                            ReLoad = true;
                        }
                        else
                        {
                            err = Protocol.SetModuleConfig(gIO, ref dbg, addr, tt, (byte)(baud + (format << 6)), ff);
                        }
                        // A failed config write returns 13 immediately, skipping the logging and
                        // reload below.
                        if (err != 0)
                        {
                            err1 = 13;
                            return err1;
                        }
                        if (dbg.cmdType == 11)//set temporary only.
                        {
                            if (gIO.module.ID.Substring(0, 1) == "Z" || gIO.module.ID.Substring(0, 3) == "tZT")//for Z-7xxxH,set eep address
                            {
                                // tZT always reloads; other Z modules record the address as
                                // eepAddress and reload only when software configuration is
                                // checked.
                                if (gIO.module.ID.Substring(0, 3) == "tZT")
                                    ReLoad = true;
                                else if (ckZTSoftware.Checked)
                                {
                                    eepAddress = addr;
                                    ReLoad = true;
                                }
                            }
                            else
                            {
                                // Other modules adopt the new address, announce it when online,
                                // and re-read the settings at that address.
                                gIO.netAddress = addr;
                                if (gIO.isOffline == false)
                                    EventCenter.UpdateAddress(addr);
                                GetConfig(ref useTypeCode, ref useFF);
                                if (gIO.isOffline == false)//re-search from existing  modules
                                {
                                    //re get all info as if set address into new one
                                    //so that slot tree ui don't crash
                                    if (!(gIO.netAddress != 0 || addr == 0))
                                    {
                                        ReLoad = true;
                                    }
                                    string moduleName = string.Empty;
                                    // A successful name read updates the module ID and cancels the
                                    // reload; a failed read requests the reload.
                                    err1 = Protocol.GetModuleName(gIO, ref moduleName);
                                    if (err1 == 0)
                                    {
                                        gIO.module.ID = moduleName;
                                        ReLoad = false;
                                    }
                                    else
                                    {
                                        ReLoad = true;
                                    }
                                }
                                // gIO keeps the values just written, replacing what GetConfig
                                // stored.
                                gIO.TT = tt;
                                gIO.FF = ff;
                            }
                        }
                        else
                        {
                            //re-get current setting 2 object
                            if (gIO.isRemote)
                            {
                                GetConfig(ref useTypeCode, ref useFF);
                                gIO.TT = useTypeCode;
                                gIO.FF = useFF;
                            }
                            else
                                ReLoad = true;
                        }
                    }
                    if (ReLoad)
                    {
                        // When software configuration is checked, event 6 is logged with
                        // ZTConfigInfo; otherwise event 5 is logged with the error text indexed by
                        // err.
                        if (ckZTSoftware.Checked)
                        {
                            EventCenter.ConfigEvent(6, DateTime.Now.ToString() + " :: " + dbg.cmdName + "Cmd=" + dbg.cmd + "; Rec=" + dbg.rec, "Error Code=" + err.ToString() + " (" + Var.ZTConfigInfo + ")");
                        }
                        else
                        {
                            EventCenter.ConfigEvent(5, DateTime.Now.ToString() + " :: " + dbg.cmdName + "Cmd=" + dbg.cmd + "; Rec=" + dbg.rec, "Error Code=" + err.ToString() + " (" + Var.ErrorCodeStr[err] + ")");
                        }
                        err1 = 1;
                        return err1;
                    }
                    else
                        GetConfig(ref tt, ref ff);
                }
                else
                {
                    // Non-DCON path: each setting has its own command, sent only for the modules
                    // that the test in front of it admits.
                    if (gIO.module.ID == "7017" && Utility.ToFirmware(gIO.module.Firmware) >= 0xC104)
                    {
                        dbg = new CmdDebug("SetSoftwareWDT");
                        err = AIProtocol.SetSoftWDT(gIO, ref dbg, ffBit[4]);
                        if (err == 0)
                        {
                            ReLoad = false;
                        }
                    }
                    // The type code is written only when it differs from gIO.TT.
                    if (SupportTypeCode)
                    {
                        if (tt != gIO.TT)
                        {
                            dbg = new CmdDebug("SetModuleType");
                            err = Protocol.SetModuleTypeCode(gIO, ref dbg, tt);
                            if (err == 0)
                            {
                                gIO.TT = tt;
                                ReLoad = false;
                            }
                        }
                    }

                    if (gIO.module.aiCh > 0 && (gIO.module.ID.IndexOf("LC") < 0 && gIO.module.ID.IndexOf("iSN") < 0 &&
                        gIO.module.ID.IndexOf("DL") < 0 && gIO.module.ID.IndexOf("SC") < 0 &&
                        gIO.module.ID.IndexOf("PIR") < 0) && (gIO.module.ID.IndexOf("ZT-2005") < 0))
                    {

                        // Only bits 7 and 5 are sent; both set gives 0x80 + 0x20 = 0xA0.
                        byte SetFF = 0;
                        SetFF = (byte)((ffBit[7] << 7) + (ffBit[5] << 5));
                        dbg = new CmdDebug("SetFilterFastMode");
                        err = Protocol.SetModuleFF(gIO, ref dbg, SetFF);
                        if (err == 0)
                        {
                            ReLoad = false;
                        }
                    }
                    if (gIO.module.ID.IndexOf("7080") >= 0)
                    {
                        // Bit 2 of ffBit is passed as the gate time; the result is not checked.
                        SetFreqGateTime(ffBit[2]);
                    }
                    if (gIO.module.ID == "7024" || gIO.module.ID == "7024R")
                    {
                        // Rebuilds the four slew-rate bits from ffBit[2..5], the reverse of
                        // GetConfig; {1,0,1,0} gives 1 + 4 = 5.
                        byte slewRate = 0;
                        for (int i = 2; i < 6; i++)
                        {
                            slewRate = (byte)(slewRate + (byte)(ffBit[i] << (i - 2)));
                        }
                        dbg = new CmdDebug("SetFilterFastMode");
                        err = Protocol.SetModuleSlewRate(gIO, ref dbg, slewRate);
                        if (err == 0)
                        {
                            ReLoad = false;
                        }
                    }
                    if (gIO.module.ID.IndexOf("XV") >= 0)
                    {
                      dbg = new CmdDebug("SetDOReverseFlag");
                      // After a successful write the flag is read back, so the checkbox shows the
                      // device's state.
                      if (this.ckRevDO.Checked)
                          err = DIOProtocol.SetDOReverseFlag(gIO,ref dbg,1);
                      else
                          err = DIOProtocol.SetDOReverseFlag(gIO,ref dbg,0);
                      if(err == 0)
                      {
                        short revFlag = 0;
                        dbg = new CmdDebug("GetDOReverseFlag");
                        err = DIOProtocol.GetDOReverseFlag(gIO,ref dbg, ref revFlag);
                        if(revFlag == 0)
                            {
                            this.ckRevDO.Checked = false;
                            }
                        else
                            {
                            this.ckRevDO.Checked = true;
                            }
                      }
                    }

                    if (gIO.module.support32BitDICounter)
                        Enable32BitDICnt();
                    // This mapping inverts GetConfig's: bit 1 equal to 0 sends format 1, and bit 1
                    // equal to 1 sends 0. Any other value sends nothing, and err keeps its earlier
                    // value. A 100 ms pause follows whether or not anything was sent.
                    if (SupportModbusEngineer)//MODBUS
                    {
                        // LC22 IDs without DL, SC or PIR skip the data-format write.
                        if ((gIO.module.ID.IndexOf("LC22") >= 0 && gIO.module.ID.IndexOf("DL") < 0
                            && gIO.module.ID.IndexOf("SC") < 0 && gIO.module.ID.IndexOf("PIR") < 0))
                        {
                        }
                        else
                        {
                            dbg = new CmdDebug("SetModbusDataFormat");
                            if (this.ffBit[1] == 0) err = Protocol.SetModbusDataFormat(gIO, ref dbg, 1); //All, 01 , little endian
                            if (this.ffBit[1] == 1) err = Protocol.SetModbusDataFormat(gIO, ref dbg, 0);//All, 10 , big endian
                            if (err == 0)
                            {
                                ReLoad = false;
                            }
                        }
                        System.Threading.Thread.Sleep(100);
                    }
                    // Address change for IDs not starting with Z, 2 or tZT. On success the new
                    // address is adopted at once and ReLoad is cleared, and IDs containing 701816
                    // get their type code sent again.
                    if (gIO.module.ID.Substring(0, 1) != "Z" && gIO.module.ID.Substring(0, 1) != "2"
                        && gIO.module.ID.Substring(0, 3) != "tZT")
                    {
                        if (addr != gIO.netAddress)
                        {
                            dbg = new CmdDebug("SetModbusAddress");
                            err = Protocol.SetModbusAddress(gIO, ref dbg, addr);
                            if (err == 0)
                            {
                                gIO.netAddress = addr;
                                EventCenter.UpdateAddress(addr);
                                ReLoad = false;
                                Document.TLog("mustReset", "SetAdd Not tZT and reset false");
                                //7018Z $GCETTC
                                if (gIO.module.ID.IndexOf("701816") >= 0)
                                {
                                    dbg = new CmdDebug("SetModuleType");
                                    err = Protocol.SetModuleTypeCode(gIO, ref dbg, tt);
                                    if (err == 0)
                                    {
                                        gIO.TT = tt;
                                        ReLoad = false;
                                    }
                                }
                            }
                        }
                    }
                    else if (gIO.module.ID.Substring(0, 1) == "Z" ||
                        gIO.module.ID.Substring(0, 1) == "2" || gIO.module.ID.Substring(0, 3) == "tZT")
                    {
                        if (addr != gIO.netAddress)
                        {
                            dbg = new CmdDebug("SetModbusAddress");
                            err = Protocol.SetModbusAddress(gIO, ref dbg, addr);
                            if (err == 0)
                            {
                                if (ckZTSoftware.Checked == true
                                    || gIO.module.ID.Substring(0, 3) == "tZT")//for Z-7xxxH,set eep address
                                {
                                    ReLoad = true;
                                    eepAddress = addr;
                                    gIO.netAddress = addr;
                                    EventCenter.ConfigEvent(6, DateTime.Now.ToString() + " :: " + dbg.cmdName + "Cmd=" + dbg.cmd + "; Rec=" + dbg.rec, "Error Code=" + err.ToString() + " (" + Var.ZTConfigInfo + ")");
                                }
                            }
                        }
                    }
                    // A baud, parity or protocol change needs SetCommunicationPara; a checksum
                    // change alone does not.
                    if (baudflag || parityFlag || protocolflag)
                    {
                        needReset = true;
                    }
                    if (needReset)
                    {
                        dbg = new CmdDebug("SetCommunicationPara");
                        // Z and tZT again force baud code 10. The timeout is set to 1000 and the
                        // retries to 2 on gIO and are not restored here, with a 2 s pause before
                        // the call.
                        if (gIO.module.ID.Substring(0, 1) == "Z" || gIO.module.ID.Substring(0, 3) == "tZT")
                        {
                            baud = 10;
                        }
                        gIO.useTimeout = 1000;
                        System.Threading.Thread.Sleep(2000);
                        gIO.retry = 2;
                        err = Protocol.SetCommunicationPara(gIO, ref dbg, baud, format, protocol);
                        // Either outcome requests a reload; a failure also re-announces the
                        // current address and logs the error.
                        if (err == 0)
                        {
                            ReLoad = true;
                        }
                        else
                        {
                            ReLoad = true;
                            EventCenter.UpdateAddress((Byte)gIO.netAddress);
                            EventCenter.ConfigEvent(5, DateTime.Now.ToString() + " :: " + dbg.cmdName + "Cmd=" + dbg.cmd + "; Rec=" + dbg.rec, "Error Code=" + err.ToString() + " (" + Var.ErrorCodeStr[err] + ")");
                        }
                    }

                }
                // Shared tail for both branches: a pending reload is logged and returns 1;
                // otherwise the settings are re-read and 0 is returned.
                if (ReLoad)
                {
                    EventCenter.ConfigEvent(5, DateTime.Now.ToString() + " :: " + dbg.cmdName + "Cmd=" + dbg.cmd + "; Rec=" + dbg.rec, "Error Code=" + err.ToString() + " (" + Var.ErrorCodeStr[err] + ")");
                    err1 = 1;
                    return err1;
                }
                else
                {
                    //get config for used, otherwise crash if init as 9816 but set to 7016 by
                    //UI, becae re-init before crashed.
                    GetConfig(ref tt, ref ff);
                    err1 = 0;
                    return err1;
                }
            }
            catch(Exception error )
            {
                EventCenter.Raise(error.Message,"Exception at UpdateModuleConfig");
                return 0;
            }
        }
        /// <summary>
        /// Stores the read flag in dioConfig[2] and selects it in the list: 0 selects the 16-bit
        /// item and 1 the 32-bit one.
        /// </summary>
        private void Get32BitConfig()
        {
            short err = 0;
            short en32Bit = 0;
            CmdDebug dbg = new CmdDebug("");
            err = DIOProtocol.Get32BitEnVal(gIO, ref dbg, ref en32Bit);
            if (err == 0)
            {
                gIO.module.dioConfig[2] = (byte)en32Bit;
                this.cboEnable32BitDICnt.SelectedIndex = en32Bit;
            }
        }
        /// <summary>
        /// Sends the selected index, or -1 when nothing is selected, and re-reads on success so the
        /// list matches the module.
        /// </summary>
        private void Enable32BitDICnt()
        {
            short err = 0;
            CmdDebug dbg = new CmdDebug("");
            err = DIOProtocol.EnableDI32BitCnt(gIO, ref dbg, (Int16)this.cboEnable32BitDICnt.SelectedIndex);
            if (err == 0)
                Get32BitConfig();

        }
        /// <summary>
        /// Enables or locks the communication fields from DIP switch entries and returns whether
        /// the address and settings are editable. Some listed IDs test a single entry. Other IDs
        /// treat the first five entries as a bit pattern and also manage the software-configuration
        /// checkbox and the address shown. dipArray must reach the index each branch reads: 1, 2,
        /// 5, or 0-4.
        /// </summary>
        public bool UpdateZTSoftwareConfig(Byte[] dipArray)
        {
            int checker = 0;
            if (gIO.module.ID == "LC221" || gIO.module.ID == "LC223" || gIO.module.ID == "LC104" ||
                gIO.module.ID == "SC4104" || gIO.module.ID == "SC6104")
            {
                // Entry 1 set: every field except baud becomes editable, and checksum only while
                // the protocol value is 0 or less.
                if (dipArray[1] == 1)
                {
                    this.cboBaudrate.Enabled = false;
                    this.cboParity.Enabled = true;
                    this.cboProtocol.Enabled = true;
                    this.txtAddress.Enabled = true;
                    if (gIO.useProtocol > 0)
                    {
                        this.cboChecksum.Enabled = false;
                    }
                    else
                    {
                        this.cboChecksum.Enabled = true;
                    }
                    return true;
                }
                else
                {
                    this.txtAddress.Enabled = false;
                    this.cboBaudrate.Enabled = false;
                    this.cboParity.Enabled = false;
                    this.cboProtocol.Enabled = false;
                    this.cboChecksum.Enabled = false;
                    return false;
                }
            }
            else if (gIO.module.ID == "LC305" || gIO.module.ID == "LC291" || gIO.module.ID == "iSN101")
            {
                // Entry 2 set: all fields become editable, with checksum again only for protocol
                // values of 0 or less.
                if (dipArray[2] == 1)
                {
                    this.cboBaudrate.Enabled = true;
                    this.cboParity.Enabled = true;
                    this.cboProtocol.Enabled = true;
                    this.txtAddress.Enabled = true;
                    if (gIO.useProtocol > 0)
                    {
                        this.cboChecksum.Enabled = false;
                    }
                    else
                    {
                        this.cboChecksum.Enabled = true;
                    }
                    return true;
                }
                else
                {

                    this.txtAddress.Enabled = false;
                    this.cboBaudrate.Enabled = false;
                    this.cboParity.Enabled = false;
                    this.cboProtocol.Enabled = false;
                    this.cboChecksum.Enabled = false;
                    return false;
                }
            }
            else if (gIO.module.ID == "PIR130" || gIO.module.ID == "PIR230E")
            {
                // Entry 5 decides here, with the same enabling rules as the branch above.
                for (int k = 0; k < 4; k++)
                {
                    if (dipArray[5] == 1)
                    {
                        this.cboBaudrate.Enabled = true;
                        this.cboParity.Enabled = true;
                        this.cboProtocol.Enabled = true;
                        this.txtAddress.Enabled = true;
                        if (gIO.useProtocol > 0)
                        {
                            this.cboChecksum.Enabled = false;
                        }
                        else
                        {
                            this.cboChecksum.Enabled = true;
                        }
                        return true;
                    }
                    else
                    {

                        this.txtAddress.Enabled = false;
                        this.cboBaudrate.Enabled = false;
                        this.cboParity.Enabled = false;
                        this.cboProtocol.Enabled = false;
                        this.cboChecksum.Enabled = false;
                        return false;
                    }

                }
            }
            else
            {

                // The first five entries are packed as bits: {0,1,0,0,1} gives 2 + 16 = 18, which
                // counts as hardware configuration. Only all-zero entries give 0.
                for (int i = 0; i < 5; i++)
                {
                    checker = checker + (dipArray[i] << i);
                }
                // Software configuration: the checkbox is forced on and locked, and IDs containing
                // Z keep baud and parity locked.
                if (checker == 0)//soft config
                {
                    this.txtAddress.Enabled = true;
                    this.ckZTSoftware.Checked = true;
                    this.ckZTSoftware.Enabled = false;
                    isHardWareConfig = false;
                    if (gIO.module.ID.IndexOf("Z") >= 0)
                    {
                        this.cboBaudrate.Enabled = false;
                        this.cboParity.Enabled = false;
                    }
                    else
                    {
                        this.cboBaudrate.Enabled = true;
                        this.cboParity.Enabled = true;
                    }
                    this.cboProtocol.Enabled = true;
                    this.txtAddress.Enabled = true;
                    if (gIO.useProtocol > 0)
                    {
                        this.cboChecksum.Enabled = false;
                    }
                    else
                    {
                        this.cboChecksum.Enabled = true;
                    }
                }
                else
                {
                    // Hardware configuration: the user chooses with the checkbox. Checked allows
                    // editing and loads eepAddress once; unchecked locks the field and restores
                    // useNetAddress once.
                    isHardWareConfig = true;
                    ckZTSoftware.Enabled = true;
                    if (ckZTSoftware.Checked == true)
                    {
                        hardConfigChanged = false;
                        if (softConfigChanged != true)
                        {
                            softConfigChanged = true;
                            txtAddress.Value = eepAddress;
                        }
                        txtAddress.Enabled = true;
                    }
                    else
                    {
                        softConfigChanged = false;
                        txtAddress.Enabled = false;
                        if (hardConfigChanged != true)
                        {
                            hardConfigChanged = true;
                            txtAddress.Value = useNetAddress;
                        }
                    }
                }
                // Returns the checkbox state, so true means the address field was left editable.
                return ckZTSoftware.Checked;
            }
            return false;

        }
        /// <summary>
        /// Writes the gate time through CFProtocol; the returned code is discarded.
        /// </summary>
        private void SetFreqGateTime(byte gateTime)
        {
            CmdDebug dbg = new CmdDebug("");
            Int16 err = CFProtocol.SetFreqGateTime_CF(gIO, ref dbg, gateTime);
        }
        /// <summary>
        /// Returns 0 without contacting the module when delay time is unsupported. Otherwise it
        /// writes, waits 5 ms and re-reads so the text box shows the stored value, then returns the
        /// write's code.
        /// </summary>
        public Int16 SetDelayTime(Int16 delayT)
        {
            if (!SupportDelayTime)
                return 0;            
            Int16 err = -1;
            CmdDebug adbg = new CmdDebug("SetDelayTime");
            err = Protocol.SetResponseDelayTime(gIO, ref adbg, delayT);
            Thread.Sleep(5);
            GetDelayTime();
            return err;
        }
        /// <summary>
        /// The text box is set even when the read fails, showing aDelayTime, which starts at 0.
        /// </summary>
        private Int16 GetDelayTime()
        {
            Int16 aDelayTime = 0;
            if (!SupportDelayTime)
                return 0;
            Int16 dbErr = -1;
            CmdDebug adbg = new CmdDebug("GetDelayTime");
            dbErr = Protocol.GetResponseDelayTime(gIO, ref adbg, ref aDelayTime);
            txtDelayTime.Text = aDelayTime.ToString();
            return dbErr;
        }
        /// <summary>
        /// Pass-through to gIO's interface value; Comport below does the same for the port.
        /// </summary>
        public Int16 CommunicationInterface
        {
            get
            {
                return gIO.useInterface;
            }
        }
        public Int16 Comport
        {
            get
            {
                return gIO.usePort;
            }
        }

        /// <summary>
        /// Collects name/text pairs from labels and similar controls, one level into each tab page,
        /// and saves them under the module ID as English. At the top level only ComboBox, TextBox
        /// and ListBox are skipped. Inside tab pages NumericUpDown is skipped too, and tab pages
        /// are saved even when their text is empty. Controls nested deeper are not visited.
        /// </summary>
        public void SaveUILanguage(Control.ControlCollection parentControls)
        {
            string name = String.Empty;
            string text = String.Empty;
            ArrayList names = new ArrayList();
            ArrayList texts = new ArrayList();
            string err_buf = String.Empty;
#region ENG
try
{
            for (int i = 0; i < parentControls.Count; i++)
            {
                Control ctrl = parentControls[i];
                if (ctrl is ComboBox)
                    continue;
                else if (ctrl is TextBox)
                    continue;
                else if (ctrl is TabControl)
                {
                    TabControl tabCtrl = (TabControl)ctrl;
                    for (int j = 0; j < tabCtrl.TabPages.Count; j++ )
                    {
                        name = tabCtrl.TabPages[j].Name;
                        text = tabCtrl.TabPages[j].Text;
                        names.Add(name);
                        texts.Add(text);
                        foreach (Control ch in tabCtrl.TabPages[j].Controls)
                        {
                            if (ch is ComboBox)
                                continue;
                            else if (ch is TextBox)
                                continue;
                            else if (ch is NumericUpDown)
                                continue;
                            else if (ch is ListBox)
                                continue;
                            name = ch.Name;
                            text = ch.Text;
                            if (text != string.Empty && text !=null)
                            {
                                names.Add(name);
                                texts.Add(text);
                            }
                        }
                    }
                    continue;
                }
                else if (ctrl is ListBox)
                    continue;

                name = ctrl.Name;
                text = ctrl.Text;
                if (text != string.Empty && text != null)
                {
                    names.Add(name);
                    texts.Add(text);
                }
            }
            Document.SaveUILanguage(gIO.module.ID, "English", names, texts, false);
}
catch(Exception error)
{
EventCenter.Raise(error.Message,"Exception at SaveUILanguage");
}
#endregion ENG
        }
        /// <summary>
        /// Applies saved texts by control name for Utility.UseLanguage, and the first matching name
        /// wins. At the top level only ComboBox and ListBox are skipped; inside tab pages the same
        /// four types as in SaveUILanguage are skipped. Nothing changes when LoadLanguage returns
        /// false.
        /// </summary>
        public void LoadUILanguage(Control.ControlCollection parentControls)
        {
            ArrayList names = new ArrayList();
            ArrayList texts = new ArrayList();
            string err_buf = String.Empty;
#region ENG
try
{
            if (Document.LoadLanguage(gIO.module.ID, Utility.UseLanguage, ref names, ref texts))
            {
                for(int i=0;i<parentControls.Count;i++)
                {
                    Control ctrl = parentControls[i];
                    if (ctrl is ComboBox)
                        continue;
                    else if (ctrl is TabControl)
                    {
                        TabControl tabCtrl = (TabControl)ctrl;
                        for (int j = 0; j < tabCtrl.TabPages.Count; j++)
                        {
                            for (int k = 0; k < names.Count; k++)
                            {
                                if (tabCtrl.TabPages[j].Name == (string)names[k])
                                {
                                    tabCtrl.TabPages[j].Text = (string)texts[k];
                                    break;
                                }
                            }
                            foreach (Control ch in tabCtrl.TabPages[j].Controls)
                            {
                                if (ch is ComboBox)
                                    continue;
                                else if (ch is TextBox)
                                    continue;
                                else if (ch is NumericUpDown)
                                    continue;
                                else if (ch is ListBox)
                                    continue;
                                for (int k = 0; k < names.Count; k++)
                                {
                                    if (ch.Name == (string)names[k])
                                    {
                                        ch.Text = (string)texts[k];
                                        break;
                                    }
                                }
                            }
                        }
                        continue;
                    }
                    else if (ctrl is ListBox)
                        continue;

                    for (int k = 0; k < names.Count; k++)
                    {
                        if (ctrl.Name == (string)names[k])
                        {
                            ctrl.Text = (string)texts[k];
                            break;
                        }
                    }
                }
            }
}
catch(Exception error)
{
EventCenter.Raise(error.Message,"Exception at LoadUILanguage");
}
#endregion ENG
        }

        /// <summary>
        /// Slot position taken from gIO; when the fields are locked, LoadUI forces address 0 if
        /// this is 0 or more.
        /// </summary>
        public Int16 SlotLocate
        { 
            get 
            {
                return gIO.slotLocate;
            }
        }

        /// <summary>
        /// Keeps ffBit[6] equal to the checksum index and, for remote modules, keeps the stored
        /// command's packed byte in step.
        /// </summary>
        private void cboChecksum_SelectedIndexChanged(object sender, EventArgs e)
        {
            SetFFBit(6, (byte)this.cboChecksum.SelectedIndex);
        }

        /// <summary>
        /// Shows the address in hex, so 26 appears as [1AH]. For remote modules the rewrite happens
        /// only when GetCmd changed waitTime from -1. Characters 2-9 of the stored command are
        /// resent with the first two replaced by the address: AABBCCDD with address 26 becomes
        /// 1ABBCCDD.
        /// </summary>
        private void txtAddress_ValueChanged(object sender, EventArgs e)
        {
            this.lbHex.Text = string.Format("[{0:X2}H]", Convert.ToInt16(txtAddress.Value.ToString()));
            string addr = string.Format("{0:X2}", Convert.ToInt16(txtAddress.Value.ToString()));
            int waitTime = -1;
            string cmd = string.Empty;
            string recv = string.Empty;

            if (gIO.isRemote == true)
            {
                cmd = OffLineIO.GetCmd(gIO.slotLocate, "MODULE_CONFIG", ref waitTime);
                if (waitTime != -1)
                {
                    string tmpAddr = cmd.Substring(2, 8);
                    tmpAddr = addr + tmpAddr.Substring(2, 6);
                    recv = OffLineIO.SetCmd(gIO, gIO.netAddress, gIO.slotLocate, ref waitTime, "25", "MODULE_CONFIG", tmpAddr);
                }
            }
        }

        /// <summary>
        /// Stores the bit, repacks all eight, and for remote modules replaces the last two of the
        /// eight characters with the packed byte in hex: AABBCCDD with ff 0x42 becomes AABBCC42. An
        /// index of 8 or more stores nothing but still repacks and rewrites.
        /// </summary>
        public void SetFFBit(int index, Byte Val)
        {
            if (index < 8)
                ffBit[index] = Val;

            byte ff = 0;
            for (int i = 0; i < 8; i++)
            {
                ff = (byte)(ff + (ffBit[i] << i));
            }

            int waitTime = -1;
            string cmd = string.Empty;
            string recv = string.Empty;

            if (gIO.isRemote == true)
            {
                cmd = OffLineIO.GetCmd(gIO.slotLocate, "MODULE_CONFIG", ref waitTime);
                if (waitTime != -1)
                {
                    string tmpBit = cmd.Substring(2, 8);
                    tmpBit = tmpBit.Substring(0, 6) + ff.ToString("X2");
                    recv = OffLineIO.SetCmd(gIO, gIO.netAddress, gIO.slotLocate, ref waitTime, "25", "MODULE_CONFIG", tmpBit);
                }
            }
        }

        /// <summary>
        /// Indexes above Var.one request MODBUS_ASCII, and lower indexes are used directly as the
        /// protocol value; remote modules also raise OnProtocolChanged.
        /// </summary>
        private void cboProtocol_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (this.cboProtocol.SelectedIndex > Var.one)
                gIO.wantSetProtocol = (short)protocols.MODBUS_ASCII;
            else
                gIO.wantSetProtocol = (short)this.cboProtocol.SelectedIndex;
            if (gIO.isRemote == true)
                EventCenter.OnProtocolChanged(this.cboProtocol.SelectedIndex);
        }

        /// <summary>
        /// Remote only: the baud code replaces the third character pair, so AABBCCDD with code 0x0A
        /// becomes AABB0ADD.
        /// </summary>
        private void cboBaudrate_SelectedIndexChanged(object sender, EventArgs e)
        {
            int waitTime = -1;
            string cmd = string.Empty;
            string recv = string.Empty;

            if (gIO.isRemote == true)
            {
                int tmpBaud = Var.maxBaudCode - this.cboBaudrate.SelectedIndex;
                cmd = OffLineIO.GetCmd(gIO.slotLocate, "MODULE_CONFIG", ref waitTime);
                if (waitTime != -1)
                {
                    string  tmpData= cmd.Substring(2, 8);
                    tmpData = tmpData.Substring(0, 4) + tmpBaud.ToString("X2")+ tmpData.Substring(6, 2);
                    recv = OffLineIO.SetCmd(gIO, gIO.netAddress, gIO.slotLocate, ref waitTime, "25", "MODULE_CONFIG", tmpData);
                }
            }
        }

        /// <summary>
        /// Remote only: builds the config byte as UpdateModuleConfig does and writes it into the
        /// pair the baud handler uses, so parity and baud travel together. Even parity with code
        /// 0x0A gives 0x8A, and AABBCCDD becomes AABB8ADD.
        /// </summary>
        private void cboParity_SelectedIndexChanged(object sender, EventArgs e)
        {
            byte format = 0, config = 0;
            int tmpBaud = -1;
            int waitTime = -1;
            string cmd = string.Empty;
            string recv = string.Empty;

            if (gIO.isRemote == true)
            {
                switch (this.cboParity.SelectedIndex)
                {
                    case 0:
                        useParity = (byte)parity.NONE;
                        useStopBit = 1;
                        break;
                    case 1:
                        useParity = (byte)parity.NONE;
                        useStopBit = 2;
                        break;
                    case 2:
                        useParity = (byte)parity.EVEN;
                        useStopBit = 1;
                        break;
                    case 3:
                        useParity = (byte)parity.ODD;
                        useStopBit = 1;
                        break;
                }

                if (useStopBit == 2)
                    format = 0x01;
                else
                    switch (useParity)
                    {
                        case (byte)parity.NONE:
                            format = 0x0;
                            break;
                        case (byte)parity.ODD:
                            format = 0x3;
                            break;
                        case (byte)parity.EVEN:
                            format = 0x2;
                            break;
                    }

                tmpBaud = Var.maxBaudCode - this.cboBaudrate.SelectedIndex;
                config = (byte)(tmpBaud + (format << 6));
                cmd = OffLineIO.GetCmd(gIO.slotLocate, "MODULE_CONFIG", ref waitTime);
                if (waitTime != -1)
                {
                    string tmpData = cmd.Substring(2, 8);
                    tmpData = tmpData.Substring(0, 4) + config.ToString("X2") + tmpData.Substring(6, 2);
                    recv = OffLineIO.SetCmd(gIO, gIO.netAddress, gIO.slotLocate, ref waitTime, "25", "MODULE_CONFIG", tmpData);
                }
            }
        }

        /// <summary>
        /// For remote modules, a parsable value is written to the module as soon as the text
        /// changes; unparsable text is ignored.
        /// </summary>
        private void txtDelayTime_TextChanged(object sender, EventArgs e)
        {
            if (gIO.isRemote == true)
            {
                short delay = 0;
                if (SupportDelayTime && Int16.TryParse(txtDelayTime.Text, out delay))
                {
                    SetDelayTime(delay);
                }
            }
        }

        private void cboEnable32BitDICnt_SelectedIndexChanged(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Frees hBitmap through DeleteObject before the base disposal, which then goes on to
        /// Dispose(bool) below.
        /// </summary>
        public void Dispose()
        {
            DeleteObject(this.hBitmap);
            base.Dispose();
        }

        private void ckRevDO_CheckStateChanged(object sender, EventArgs e)
        {

        }

        private void txtPANID_ValueChanged(object sender, EventArgs e)
        {
            lbPanHex.Text = "[" + Convert.ToInt32(txtPANID.Value).ToString("X4") + "h]";
        }

        private void ConfigCtrl_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Disposes the designer container when called from code; the base call then releases the
        /// control's own resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Builds the controls and wires their change handlers. Values the code assigns later must
        /// fit the ranges set here: RF power 7-15, channel 0-15, PAN ID 0-16383 and address 0-255,
        /// with the constructor narrowing the address range afterwards. ckRevDO and ckZTSoftware
        /// share one position, and which one shows depends on the module ID.
        /// </summary>
        private void InitializeComponent()
        {
            this.txtAddress = new System.Windows.Forms.NumericUpDown();
            this.lbHex = new System.Windows.Forms.Label();
            this.lbDelayTime = new System.Windows.Forms.Label();
            this.txtDelayTime = new System.Windows.Forms.TextBox();
            this.lbParity = new System.Windows.Forms.Label();
            this.lbChecksum = new System.Windows.Forms.Label();
            this.lbBaudrate = new System.Windows.Forms.Label();
            this.lbProtocol = new System.Windows.Forms.Label();
            this.lbAddress = new System.Windows.Forms.Label();
            this.cboChecksum = new System.Windows.Forms.ComboBox();
            this.cboParity = new System.Windows.Forms.ComboBox();
            this.cboProtocol = new System.Windows.Forms.ComboBox();
            this.cboBaudrate = new System.Windows.Forms.ComboBox();
            this.ckZTSoftware = new System.Windows.Forms.CheckBox();
            this.lbRFPower = new System.Windows.Forms.Label();
            this.txtRFPower = new System.Windows.Forms.NumericUpDown();
            this.lbms = new System.Windows.Forms.Label();
            this.cboEnable32BitDICnt = new System.Windows.Forms.ComboBox();
            this.cboPulseWidth = new System.Windows.Forms.ComboBox();
            this.lbHalfWidth = new System.Windows.Forms.Label();
            this.lbpulseMs = new System.Windows.Forms.Label();
            this.ckRevDO = new System.Windows.Forms.CheckBox();
            this.txtPANID = new System.Windows.Forms.NumericUpDown();
            this.lbRFPAN = new System.Windows.Forms.Label();
            this.txtRFCh = new System.Windows.Forms.NumericUpDown();
            this.lbRFCh = new System.Windows.Forms.Label();
            this.lbPanHex = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // txtAddress
            // 
            this.txtAddress.Location = new System.Drawing.Point(128, 38);
            this.txtAddress.Maximum = new decimal(new int[] {
            255,
            0,
            0,
            0});
            this.txtAddress.Name = "txtAddress";
            this.txtAddress.Size = new System.Drawing.Size(79, 24);
            this.txtAddress.TabIndex = 102;
            this.txtAddress.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.txtAddress.ValueChanged += new System.EventHandler(this.txtAddress_ValueChanged);
            // 
            // lbHex
            // 
            this.lbHex.Location = new System.Drawing.Point(213, 40);
            this.lbHex.Name = "lbHex";
            this.lbHex.Size = new System.Drawing.Size(50, 17);
            this.lbHex.Text = "01H";
            this.lbHex.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // lbDelayTime
            // 
            this.lbDelayTime.Location = new System.Drawing.Point(5, 243);
            this.lbDelayTime.Name = "lbDelayTime";
            this.lbDelayTime.Size = new System.Drawing.Size(102, 20);
            this.lbDelayTime.Text = "Response Delay";
            // 
            // txtDelayTime
            // 
            this.txtDelayTime.Location = new System.Drawing.Point(135, 240);
            this.txtDelayTime.Name = "txtDelayTime";
            this.txtDelayTime.Size = new System.Drawing.Size(57, 23);
            this.txtDelayTime.TabIndex = 100;
            this.txtDelayTime.Text = "0";
            this.txtDelayTime.TextChanged += new System.EventHandler(this.txtDelayTime_TextChanged);
            // 
            // lbParity
            // 
            this.lbParity.Location = new System.Drawing.Point(7, 93);
            this.lbParity.Name = "lbParity";
            this.lbParity.Size = new System.Drawing.Size(102, 19);
            this.lbParity.Text = "Parity";
            // 
            // lbChecksum
            // 
            this.lbChecksum.Location = new System.Drawing.Point(5, 119);
            this.lbChecksum.Name = "lbChecksum";
            this.lbChecksum.Size = new System.Drawing.Size(112, 16);
            this.lbChecksum.Text = "Checksum";
            // 
            // lbBaudrate
            // 
            this.lbBaudrate.Location = new System.Drawing.Point(7, 67);
            this.lbBaudrate.Name = "lbBaudrate";
            this.lbBaudrate.Size = new System.Drawing.Size(118, 21);
            this.lbBaudrate.Text = "Baud Rate";
            // 
            // lbProtocol
            // 
            this.lbProtocol.Location = new System.Drawing.Point(7, 12);
            this.lbProtocol.Name = "lbProtocol";
            this.lbProtocol.Size = new System.Drawing.Size(118, 22);
            this.lbProtocol.Text = "Protocol";
            // 
            // lbAddress
            // 
            this.lbAddress.Location = new System.Drawing.Point(6, 39);
            this.lbAddress.Name = "lbAddress";
            this.lbAddress.Size = new System.Drawing.Size(65, 17);
            this.lbAddress.Text = "Address";
            // 
            // cboChecksum
            // 
            this.cboChecksum.Location = new System.Drawing.Point(128, 114);
            this.cboChecksum.Name = "cboChecksum";
            this.cboChecksum.Size = new System.Drawing.Size(124, 23);
            this.cboChecksum.TabIndex = 99;
            this.cboChecksum.SelectedIndexChanged += new System.EventHandler(this.cboChecksum_SelectedIndexChanged);
            // 
            // cboParity
            // 
            this.cboParity.Location = new System.Drawing.Point(128, 89);
            this.cboParity.Name = "cboParity";
            this.cboParity.Size = new System.Drawing.Size(124, 23);
            this.cboParity.TabIndex = 98;
            this.cboParity.SelectedIndexChanged += new System.EventHandler(this.cboParity_SelectedIndexChanged);
            // 
            // cboProtocol
            // 
            this.cboProtocol.Location = new System.Drawing.Point(128, 11);
            this.cboProtocol.Name = "cboProtocol";
            this.cboProtocol.Size = new System.Drawing.Size(124, 23);
            this.cboProtocol.TabIndex = 97;
            this.cboProtocol.SelectedIndexChanged += new System.EventHandler(this.cboProtocol_SelectedIndexChanged);
            // 
            // cboBaudrate
            // 
            this.cboBaudrate.Location = new System.Drawing.Point(128, 63);
            this.cboBaudrate.Name = "cboBaudrate";
            this.cboBaudrate.Size = new System.Drawing.Size(124, 23);
            this.cboBaudrate.TabIndex = 96;
            this.cboBaudrate.SelectedIndexChanged += new System.EventHandler(this.cboBaudrate_SelectedIndexChanged);
            // 
            // ckZTSoftware
            // 
            this.ckZTSoftware.Location = new System.Drawing.Point(3, 289);
            this.ckZTSoftware.Name = "ckZTSoftware";
            this.ckZTSoftware.Size = new System.Drawing.Size(244, 22);
            this.ckZTSoftware.TabIndex = 110;
            this.ckZTSoftware.Text = "Enable ZT Software Configuration";
            this.ckZTSoftware.Visible = false;
            // 
            // lbRFPower
            // 
            this.lbRFPower.Location = new System.Drawing.Point(5, 218);
            this.lbRFPower.Name = "lbRFPower";
            this.lbRFPower.Size = new System.Drawing.Size(66, 16);
            this.lbRFPower.Text = "RF Power";
            this.lbRFPower.Visible = false;
            // 
            // txtRFPower
            // 
            this.txtRFPower.Location = new System.Drawing.Point(128, 210);
            this.txtRFPower.Maximum = new decimal(new int[] {
            15,
            0,
            0,
            0});
            this.txtRFPower.Minimum = new decimal(new int[] {
            7,
            0,
            0,
            0});
            this.txtRFPower.Name = "txtRFPower";
            this.txtRFPower.Size = new System.Drawing.Size(84, 24);
            this.txtRFPower.TabIndex = 135;
            this.txtRFPower.Value = new decimal(new int[] {
            7,
            0,
            0,
            0});
            this.txtRFPower.Visible = false;
            // 
            // lbms
            // 
            this.lbms.Location = new System.Drawing.Point(196, 243);
            this.lbms.Name = "lbms";
            this.lbms.Size = new System.Drawing.Size(23, 20);
            this.lbms.Text = "ms";
            // 
            // cboEnable32BitDICnt
            // 
            this.cboEnable32BitDICnt.Items.AddRange(new object[] {
            "16-bit DI Counter",
            "32-bit DI Counter"});
            this.cboEnable32BitDICnt.Location = new System.Drawing.Point(134, 267);
            this.cboEnable32BitDICnt.Name = "cboEnable32BitDICnt";
            this.cboEnable32BitDICnt.Size = new System.Drawing.Size(121, 23);
            this.cboEnable32BitDICnt.TabIndex = 146;
            this.cboEnable32BitDICnt.Visible = false;
            // 
            // cboPulseWidth
            // 
            this.cboPulseWidth.Location = new System.Drawing.Point(135, 317);
            this.cboPulseWidth.Name = "cboPulseWidth";
            this.cboPulseWidth.Size = new System.Drawing.Size(117, 23);
            this.cboPulseWidth.TabIndex = 157;
            this.cboPulseWidth.Visible = false;
            // 
            // lbHalfWidth
            // 
            this.lbHalfWidth.Location = new System.Drawing.Point(7, 316);
            this.lbHalfWidth.Name = "lbHalfWidth";
            this.lbHalfWidth.Size = new System.Drawing.Size(142, 20);
            this.lbHalfWidth.Text = "Min. Half Pulse Width";
            this.lbHalfWidth.Visible = false;
            // 
            // lbpulseMs
            // 
            this.lbpulseMs.Location = new System.Drawing.Point(262, 320);
            this.lbpulseMs.Name = "lbpulseMs";
            this.lbpulseMs.Size = new System.Drawing.Size(23, 20);
            this.lbpulseMs.Text = "ms";
            this.lbpulseMs.Visible = false;
            // 
            // ckRevDO
            // 
            this.ckRevDO.Location = new System.Drawing.Point(3, 289);
            this.ckRevDO.Name = "ckRevDO";
            this.ckRevDO.Size = new System.Drawing.Size(146, 19);
            this.ckRevDO.TabIndex = 168;
            this.ckRevDO.Text = "Reverse DO State ";
            this.ckRevDO.Visible = false;
            this.ckRevDO.CheckStateChanged += new System.EventHandler(this.ckRevDO_CheckStateChanged);
            // 
            // txtPANID
            // 
            this.txtPANID.Location = new System.Drawing.Point(128, 182);
            this.txtPANID.Maximum = new decimal(new int[] {
            16383,
            0,
            0,
            0});
            this.txtPANID.Name = "txtPANID";
            this.txtPANID.Size = new System.Drawing.Size(84, 24);
            this.txtPANID.TabIndex = 181;
            this.txtPANID.Value = new decimal(new int[] {
            7,
            0,
            0,
            0});
            this.txtPANID.Visible = false;
            this.txtPANID.ValueChanged += new System.EventHandler(this.txtPANID_ValueChanged);
            // 
            // lbRFPAN
            // 
            this.lbRFPAN.Location = new System.Drawing.Point(5, 190);
            this.lbRFPAN.Name = "lbRFPAN";
            this.lbRFPAN.Size = new System.Drawing.Size(84, 16);
            this.lbRFPAN.Text = "RF Pan ID";
            this.lbRFPAN.Visible = false;
            // 
            // txtRFCh
            // 
            this.txtRFCh.Location = new System.Drawing.Point(128, 155);
            this.txtRFCh.Maximum = new decimal(new int[] {
            15,
            0,
            0,
            0});
            this.txtRFCh.Name = "txtRFCh";
            this.txtRFCh.Size = new System.Drawing.Size(84, 24);
            this.txtRFCh.TabIndex = 184;
            this.txtRFCh.Value = new decimal(new int[] {
            7,
            0,
            0,
            0});
            this.txtRFCh.Visible = false;
            // 
            // lbRFCh
            // 
            this.lbRFCh.Location = new System.Drawing.Point(5, 163);
            this.lbRFCh.Name = "lbRFCh";
            this.lbRFCh.Size = new System.Drawing.Size(112, 16);
            this.lbRFCh.Text = "RF Channel";
            this.lbRFCh.Visible = false;
            // 
            // lbPanHex
            // 
            this.lbPanHex.Location = new System.Drawing.Point(218, 187);
            this.lbPanHex.Name = "lbPanHex";
            this.lbPanHex.Size = new System.Drawing.Size(45, 17);
            this.lbPanHex.Text = "01H";
            this.lbPanHex.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.lbPanHex.Visible = false;
            // 
            // ConfigCtrl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.lbPanHex);
            this.Controls.Add(this.txtRFCh);
            this.Controls.Add(this.lbRFCh);
            this.Controls.Add(this.txtPANID);
            this.Controls.Add(this.lbRFPAN);
            this.Controls.Add(this.ckRevDO);
            this.Controls.Add(this.lbpulseMs);
            this.Controls.Add(this.cboPulseWidth);
            this.Controls.Add(this.lbHalfWidth);
            this.Controls.Add(this.cboEnable32BitDICnt);
            this.Controls.Add(this.lbms);
            this.Controls.Add(this.txtRFPower);
            this.Controls.Add(this.lbRFPower);
            this.Controls.Add(this.ckZTSoftware);
            this.Controls.Add(this.txtAddress);
            this.Controls.Add(this.lbHex);
            this.Controls.Add(this.lbDelayTime);
            this.Controls.Add(this.txtDelayTime);
            this.Controls.Add(this.lbParity);
            this.Controls.Add(this.lbChecksum);
            this.Controls.Add(this.lbBaudrate);
            this.Controls.Add(this.lbProtocol);
            this.Controls.Add(this.lbAddress);
            this.Controls.Add(this.cboChecksum);
            this.Controls.Add(this.cboParity);
            this.Controls.Add(this.cboProtocol);
            this.Controls.Add(this.cboBaudrate);
            this.Name = "ConfigCtrl";
            this.Size = new System.Drawing.Size(321, 351);
            this.Click += new System.EventHandler(this.ConfigCtrl_Click);
            this.ResumeLayout(false);
        }

        #endregion

        private static string configFile = string.Empty;

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.NumericUpDown txtAddress;
        private System.Windows.Forms.Label lbHex;
        private System.Windows.Forms.Label lbDelayTime;
        private System.Windows.Forms.TextBox txtDelayTime;
        private System.Windows.Forms.Label lbParity;
        private System.Windows.Forms.Label lbChecksum;
        private System.Windows.Forms.Label lbBaudrate;
        private System.Windows.Forms.Label lbProtocol;
        private System.Windows.Forms.Label lbAddress;
        private System.Windows.Forms.ComboBox cboChecksum;
        private System.Windows.Forms.ComboBox cboParity;
        private System.Windows.Forms.ComboBox cboProtocol;
        private System.Windows.Forms.ComboBox cboBaudrate;
        private System.Windows.Forms.CheckBox ckZTSoftware;
        private System.Windows.Forms.Label lbRFPower;
        private System.Windows.Forms.NumericUpDown txtRFPower;
        private System.Windows.Forms.Label lbms;
        private System.Windows.Forms.ComboBox cboEnable32BitDICnt;
        private System.Windows.Forms.ComboBox cboPulseWidth;
        private System.Windows.Forms.Label lbHalfWidth;
        private System.Windows.Forms.Label lbpulseMs;
        private System.Windows.Forms.CheckBox ckRevDO;
        private System.Windows.Forms.NumericUpDown txtPANID;
        private System.Windows.Forms.Label lbRFPAN;
        private System.Windows.Forms.NumericUpDown txtRFCh;
        private System.Windows.Forms.Label lbRFCh;
        private System.Windows.Forms.Label lbPanHex;

    }
}
