/*
 * Runs the data logger dialog against the bus and returns the lines of the log file it writes. Log
 * deletes the old file and fills in the port, address, command and interval. It starts logging,
 * lets three timer ticks pass with empty answers, then stops and closes the dialog. The test
 * checks the date, time, command and reply format of the first line, and that an address with no
 * module logs the error text.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Xunit;

namespace LANNOTRA.Tests
{
    [Collection("bus")]
    public class LoggerTests : IClassFixture<Bus>
    {
        private static string[] Log(int address)
        {
            string file = Path.Combine(Document.logPath, "DataLogger.txt");
            File.Delete(file);
            // Each empty answer spends one 100 ms tick, so logging runs for about four ticks
            // before Stop. With a 100 ms interval, that is enough for at least two lines.
            Action<Form> wait = delegate(Form f) { };
            using (new Dialogs(delegate(Form f)
            {
                Dialogs.Find<ComboBox>(f, "cboComport").Text = "COM" + Bus.Port;
                Dialogs.Find<NumericUpDown>(f, "txtAddress").Value = address;
                // "$AAM" is logged with the address filled in, so address 1 gives "$01M".
                Dialogs.Find<TextBox>(f, "txtCmd").Text = "$AAM";
                Dialogs.Find<NumericUpDown>(f, "txtInterval").Value = 100;
                Dialogs.Click("Start")(f);
            }, wait, wait, wait, delegate(Form f)
            {
                Dialogs.Click("Stop")(f);
                f.Close();
            }))
            {
                Utility.LoadDLL(Path.Combine(Platform.GetAppPath(), "system", "ioLib", "WES_Logger.dll"), "LANNOTRA", "Logger_W32");
            }
            return File.ReadAllLines(file);
        }

        [Fact]
        public void TheLoggerLogsTheRepliesOrTheErrorWithTheirTime()
        {
            string[] lines = Log(1);
            Assert.True(lines.Length >= 2);
            Assert.Matches(@"^\d{4}/\d\d/\d\d \d\d:\d\d:\d\d \$01M !01CL212$", lines[0]);
            Assert.EndsWith("$09M " + Var.ErrorCodeStr[15], Log(9)[0]);
        }
    }
}
