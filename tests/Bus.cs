using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace LANNOTRA.Tests
{
    // The simulated bus of stubs/bus.py on a temporary path, reached as COM3.
    public class Bus : IDisposable
    {
        public const short Port = 3;
        private Process process;
        private string dir;

        public Bus()
        {
            dir = Path.Combine(Path.GetTempPath(), "bus" + Guid.NewGuid().ToString("N"));
            string root = Path.GetFullPath(Path.Combine(Platform.GetAppPath(), ".."));
            string link = Path.Combine(dir, "COM" + Port);
            ProcessStartInfo psi = new ProcessStartInfo("python3", "\"" + Path.Combine(root, "stubs", "bus.py") + "\" \"" + link + "\" \"" + Path.Combine(root, "stubs", "bus.ini") + "\"");
            psi.UseShellExecute = false;
            psi.RedirectStandardOutput = true;
            process = Process.Start(psi);
            process.StandardOutput.ReadLine();
            Environment.SetEnvironmentVariable("COMPORT_PREFIX", Path.Combine(dir, "COM"));
        }

        public static CIO IO(short address, int baudIndex, short protocol)
        {
            CIO io = new CIO();
            io.usePort = Port;
            io.netAddress = address;
            io.useBaudrate = baudIndex;
            io.useProtocol = protocol;
            io.useTimeout = 300;
            Assert.Equal(0, IOAPI.uart_Open(Port, Var.BaudRateSelection[baudIndex], 8, 0, 1));
            return io;
        }

        // Utility.SearchRU over start..end at one baud, format and checksum, as the main window runs
        // it; the modules it raises, in order.
        public static List<CIO> Search(short start, short end, int baudIndex, short protocol, bool even, bool checksum, short timeout, Action<CIO> onSearching)
        {
            SearchComportOption op = new SearchComportOption();
            op.portNumber = Port;
            op.startAddress = start;
            op.endAddress = end;
            op.useTimeout = timeout;
            op.useBaudrate = new bool[11];
            op.useBaudrate[baudIndex] = true;
            op.useDCON = protocol == 0;
            op.useRTU = protocol == 1;
            op.useASCII = protocol == 3;
            op.useN81 = !even;
            op.useEven = even;
            op.useChecksumDisable = !checksum;
            op.useChecksumEnable = checksum;
            Utility.sOption = op;
            List<CIO> found = new List<CIO>();
            EventCenter.SearchingProgressHandler searching = new EventCenter.SearchingProgressHandler(onSearching);
            EventCenter.IOFoundEventHandler onFound = delegate(CIO io) { found.Add(io); };
            EventCenter.SearchingEvent += searching;
            EventCenter.FindIOEvent += onFound;
            try
            {
                Utility.OpenCom(Port);
                Utility.SearchRU();
            }
            finally
            {
                EventCenter.SearchingEvent -= searching;
                EventCenter.FindIOEvent -= onFound;
                Utility.CloseCom(Port);
            }
            return found;
        }

        // The module at address as Utility.SearchRU finds it (a remote unit's last slot module),
        // the port left open at its settings.
        public static CIO Find(short address, int baudIndex, short protocol, bool even, bool checksum)
        {
            List<CIO> all = Search(address, address, baudIndex, protocol, even, checksum, 300, delegate(CIO io) { });
            CIO found = all[all.Count - 1];
            IOAPI.uart_Open(Port, Var.BaudRateSelection[found.useBaudrate], 8, (byte)found.useParity, (byte)found.useStopBit);
            return found;
        }

        // A control on a shown form, as a screen holds it.
        public static Form Host(Control control)
        {
            Form form = new Form();
            form.Controls.Add(control);
            form.Show();
            return form;
        }

        public void Dispose()
        {
            IOAPI.uart_Close(Port);
            if (!process.HasExited)
                process.Kill();
            process.WaitForExit();
            Directory.Delete(dir, true);
        }
    }

    [CollectionDefinition("bus")]
    public class BusCollection
    {
    }
}
