/*
 * Runs the remote configuration window from UI_Remote.dll through Utility.LoadDLL and takes one
 * configuration through it. It reads the DL10 at address 3, changes its address to 12 on the
 * module screen, saves the file with a comment, reopens it and configures the unit. Values seen
 * inside the answer are kept in locals and asserted once the window closes, when the unit must
 * answer at 12.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Xunit;

namespace LANNOTRA.Tests
{
    [Collection("bus")]
    public class RemoteConfigTests : IClassFixture<Bus>
    {
        [Fact]
        public void AConfigurationEditedOnTheModuleScreenIsSavedReopenedAndSent()
        {
            string dir = Path.Combine(Platform.GetAppPath(), "RemoteConfig");
            Directory.CreateDirectory(dir);
            string file = Path.Combine(dir, "R0_DL10.ini");
            File.Delete(file);
            string read = null, comments = null, done = null, failed = null;
            using (new Dialogs(delegate(Form f)
            {
                Dialogs.Find<ComboBox>(f, "cboComport").Text = "COM" + Bus.Port;
                Dialogs.Find<ComboBox>(f, "cboBaudrate").Text = "9600";
                Dialogs.Find<NumericUpDown>(f, "txtAddress").Value = 3;
                Dialogs.Press(f, "btnRead");
                read = Dialogs.Find<ComboBox>(f, "cboID").Text;
                using (new Dialogs(delegate(Form s)
                {
                    Dialogs.Find<NumericUpDown>(s, "txtAddress").Value = 12;
                    Dialogs.Press(s, "btnExit");
                }))
                    Dialogs.Press(f, "btnEdit");
                using (new Dialogs(delegate(Form s)
                {
                    Dialogs.Find<TextBox>(s, "txtComment").Text = "Moved to 12";
                    Dialogs.Press(s, "btnSaveAs");
                }, Dialogs.SaveAs(file)))
                    Dialogs.Press(f, "btnSaveAs");
                // The command list is emptied before opening, so the count of 1 in the status
                // comes from the reopened file.
                OffLineIO.AutoConfigCmd[0].Clear();
                using (new Dialogs(Dialogs.SaveAs(file, "Open")))
                    Dialogs.Press(f, "btnOpen");
                comments = Dialogs.Find<TextBox>(f, "txtComments").Text;
                using (new Dialogs(Dialogs.Close))
                    Dialogs.Press(f, "btnConfigure");
                done = Dialogs.Find<Label>(f, "lbStatus").Text;
                // Address 40 has no unit, so the same configure is expected to fail.
                Dialogs.Find<NumericUpDown>(f, "txtAddress").Value = 40;
                using (new Dialogs(Dialogs.Close))
                    Dialogs.Press(f, "btnConfigure");
                failed = Dialogs.Find<Label>(f, "lbStatus").Text;
                f.Close();
            }))
            {
                Utility.LoadDLL(Path.Combine(Platform.GetAppPath(), "system", "ioLib", "UI_Remote.dll"), "LANNOTRA", "RemoteConfig");
            }
            Assert.Equal("DL10", read);
            Assert.Equal("Moved to 12", comments);
            Assert.Equal("Configure DL10 OK==>Total Configure Command Count 1", done);
            Assert.Equal("Configure DL10 Failed==>Can not find module, ", failed);
            string name = string.Empty;
            Assert.Equal(0, Protocol.GetModuleName(Bus.IO(12, 6, 0), ref name));
            // The saved file's seventh line holds the module configuration line.
            Assert.Equal("MODULE_CONFIG=25,0,0C000600", File.ReadAllLines(file)[6]);
            File.Delete(file);
        }
    }
}
