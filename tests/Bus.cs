using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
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
