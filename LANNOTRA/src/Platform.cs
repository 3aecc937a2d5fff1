using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace LANNOTRA
{
    // A PC has no PAC controller, no backplane and no slots. On a controller its kind, model name
    // and slots come from the controller: here from the controller stand-in's data, the ini that
    // PAC_CONTROLLER names (stubs/pac.ini).
    public class Platform
    {
        public static string assemName = Assembly.GetExecutingAssembly().GetName().Name;
        public static string assemVer = Assembly.GetExecutingAssembly().GetName().Version.ToString();
        public static int SlotCount = GetSlotCount();

        public static string GetAppPath()
        {
            return Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
        }

        public static string Controller(string key)
        {
            foreach (KeyValuePair<string, string> kv in FileUtil.ReadSection(Environment.GetEnvironmentVariable("PAC_CONTROLLER"), "Controller"))
                if (kv.Key == key)
                    return kv.Value;
            return string.Empty;
        }

        private static int Number(string key)
        {
            string value = Controller(key);
            return value == string.Empty ? 0 : Convert.ToInt32(value);
        }

        public static int GetPlatform()
        {
            return Number("kind");
        }

        public static int GetSlotCount()
        {
            return Number("slots");
        }

        // The backplane port: COM0 on an ic7188, else COM1.
        public static short BackplanePort()
        {
            return (short)(GetPlatform() == Var.OSNumberItem.ic7188 ? 0 : 1);
        }

        // Points the backplane port at one slot's module; the stand-in reads the slot from a file
        // beside the port.
        public static void ChangeToSlot(byte slot)
        {
            if (GetPlatform() != 0)
                File.WriteAllText(IOAPI.PortName(BackplanePort()) + ".slot", slot.ToString());
        }

        // A PAC controller minimizes its shell here; the PC leaves its windows as they are.
        public static void Minimize(IntPtr handle)
        {
        }
    }
}
