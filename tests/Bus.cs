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
        private List<Process> processes = new List<Process>();
        private string dir = Path.Combine(Path.GetTempPath(), "bus" + Guid.NewGuid().ToString("N"));

        public Bus()
        {
            Start(Port, "bus.ini");
            Environment.SetEnvironmentVariable("COMPORT_PREFIX", Path.Combine(dir, "COM"));
        }

        // stubs/bus.py on COM<port> with the stand-in data stubs/<ini>.
        protected void Start(short port, string ini)
        {
            ProcessStartInfo psi = new ProcessStartInfo("python3", "\"" + Stub("bus.py") + "\" \"" + Path.Combine(dir, "COM" + port) + "\" \"" + Stub(ini) + "\"");
            psi.UseShellExecute = false;
            psi.RedirectStandardOutput = true;
            Process process = Process.Start(psi);
            process.StandardOutput.ReadLine();
            processes.Add(process);
        }

        public static string Stub(string file)
        {
            return Path.GetFullPath(Path.Combine(Platform.GetAppPath(), "..", "stubs", file));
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

        public virtual void Dispose()
        {
            IOAPI.uart_Close(Port);
            foreach (Process process in processes)
            {
                if (!process.HasExited)
                    process.Kill();
                process.WaitForExit();
            }
            Directory.Delete(dir, true);
        }
    }

    // The bus on COM3 and a PAC controller (stubs/pac.ini) whose backplane is COM1.
    public class Controller : Bus
    {
        public Controller()
        {
            Start(1, "pac.ini");
            Read(Stub("pac.ini"));
        }

        // The setting, and what the program reads from the controller when it starts.
        private static void Read(string ini)
        {
            Environment.SetEnvironmentVariable("PAC_CONTROLLER", ini);
            Utility.OSPlatform = Platform.GetPlatform();
            Utility.PacName = Platform.Controller("name");
            Platform.SlotCount = Platform.GetSlotCount();
        }

        public override void Dispose()
        {
            Read(null);
            IOAPI.uart_Close(1);
            base.Dispose();
        }
    }

    [CollectionDefinition("bus")]
    public class BusCollection
    {
    }
}
