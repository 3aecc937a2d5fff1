using System;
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

        // The module at address as Utility.SearchRU finds it, the port left open at its settings.
        public static CIO Find(short address, int baudIndex, short protocol, bool even, bool checksum)
        {
            SearchComportOption op = new SearchComportOption();
            op.portNumber = Port;
            op.startAddress = address;
            op.endAddress = address;
            op.useTimeout = 300;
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
            CIO found = null;
            EventCenter.IOFoundEventHandler onFound = delegate(CIO io) { found = io; };
            EventCenter.FindIOEvent += onFound;
            Utility.OpenCom(Port);
            Utility.SearchRU();
            EventCenter.FindIOEvent -= onFound;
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
