/*
 * Runs `rigctld` with its dummy rig model on a local port and checks that tuning from a spot click
 * or from the frequency form reaches the rig and comes back through polling. A second start with
 * `RigName=None` checks that no polling starts.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using Xunit;
using ZalleDor;

public class RigTests
{
    [Fact]
    public void SpotClickAndFrequencyFormTuneTheRigThePollShows()
    {
        string dir = TestApp.NewSettingsFolder();
        File.WriteAllLines(Path.Combine(dir, "Settings.txt"), new[] { "RigName=Dummy", "RigPort=45321" });
        Process rig = Process.Start("rigctld", "-m 1 -T 127.0.0.1 -t 45321");
        Form1 f = TestApp.Start(dir);
        frmFrequencyChange fc = new frmFrequencyChange(TestApp.Get<TextBox>(f, "txtEntryCall"));
        try
        {
            Label shown = TestApp.Get<Label>(f, "lblUserFrequency");
            // The dummy rig reports 145 MHz until it is tuned, and the label shows values in N5
            // format.
            Assert.True(TestApp.Pump(() => shown.Visible && shown.Text == 145.ToString("N5"), 5000));
            ListView spots = TestApp.Get<ListView>(f, "lvDXSpot");
            // Subitem 2 holds the spot frequency in MHz.
            spots.Items.Add(new ListViewItem(new[] { "1234", "K1AA", "28.3", "USA", "", "" })).Selected = true;
            TestApp.Call(f, "lvDXSpot_Click", spots, EventArgs.Empty);
            Assert.True(TestApp.Pump(() => shown.Text == 28.3.ToString("N5"), 3000));
            // A spot at 28.3 MHz sets the mode box to CW.
            Assert.Equal("CW", TestApp.Get<TextBox>(f, "txtEntryMode").Text);

            // kHz above 1000, MHz below; no number gives a message.
            fc.Show();
            TextBox typed = TestApp.Get<TextBox>(fc, "txtFrequency");
            foreach (string c in new[] { "28450", "28.6", "28,6x" })
            {
                typed.Text = c;
                TestApp.Call(fc, "txtFrequency_KeyDown", typed, new KeyEventArgs(Keys.Enter));
                // "28450" is read as kHz and gives 28.45; "28.6" is MHz; "28,6x" is not a number,
                // so the frequency stays at 28.6.
                Assert.True(TestApp.Pump(() => shown.Text == (c == "28450" ? 28.45 : 28.6).ToString("N5"), 3000));
            }
            Assert.Equal("Not a frequency: 28,6x", TestApp.Get<Label>(fc, "lblMessage").Text);
            f.Close();

            // With RigName None nothing polls, though rigctld answers on the port.
            File.WriteAllLines(Path.Combine(dir, "Settings.txt"), new[] { "RigName=None", "RigPort=45321" });
            f = TestApp.Start(dir);
            // The predicate must stay false for the whole 2 s.
            Assert.False(TestApp.Pump(() => RigInterface.PollingRig || TestApp.Get<Label>(f, "lblUserFrequency").Visible, 2000));
        }
        finally
        {
            fc.Close();
            f.Close();
            rig.Kill();
        }
    }
}
