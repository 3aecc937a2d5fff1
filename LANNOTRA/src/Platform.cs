using System;
using System.IO;
using System.Reflection;

namespace LANNOTRA
{
    // The PC program: no PAC controller, no backplane, no slots.
    public class Platform
    {
        public static string assemName = Assembly.GetExecutingAssembly().GetName().Name;
        public static string assemVer = Assembly.GetExecutingAssembly().GetName().Version.ToString();
        public static int SlotCount = 0;

        public static string GetAppPath()
        {
            return Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
        }

        public static int GetPlatForm()
        {
            return 0;
        }

        public static int GetSlotCount()
        {
            return SlotCount;
        }

        public static void ChangeToSlot(byte slot)
        {
        }

        // A PAC controller minimizes its shell here; the PC leaves its windows as they are.
        public static void MiniMize(IntPtr handle)
        {
        }
    }
}
