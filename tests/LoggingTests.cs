/*
 * Drives the main form through its entry boxes to log contacts, then checks the contact list, the
 * score labels, the multiplier displays and the log file. The first test restarts the form on the
 * same settings folder to show that contacts survive a restart before one is deleted. The second
 * test checks that rejected entries write nothing and that a multiplier counts once per mode. Both
 * tests share the static `Log`, `C`, `D` and `Score` helpers, which reach the form's controls by
 * name through `TestApp`.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;
using ZalleDor;

public class LoggingTests
{
    // Fills the entry boxes in order and presses Enter.
    static void Log(Form1 f, params string[] v)
    {
        // Values fill the boxes in this order, and only the first `v.Length` boxes are set, so a
        // shorter call leaves the later boxes as they were.
        string[] boxes = { "Call", "RSTS", "RSTR", "SpcNum", "CountryWorked", "Mode" };
        for (int i = 0; i < v.Length; i++)
        {
            C(f, "txtEntry" + boxes[i]).Text = v[i];
        }
        // The Enter key goes through the shared key-press handler, with the call box as sender,
        // just as if it were typed there.
        TestApp.Call(f, "ThisFormTxtEntryKeypressGeneric", C(f, "txtEntryCall"), new KeyPressEventArgs('\r'));
    }

    static Control C(Form1 f, string name)
    {
        return TestApp.Get<Control>(f, name);
    }

    static string D(Form1 f)
    {
        return C(f, "lblDialogue").Text;
    }

    static string Score(Form1 f)
    {
        // Per the scoreboard post in the network tests, the four labels are contacts, multipliers,
        // points and score, joined by spaces.
        return string.Join(" ", new[] { "lblQSO1", "lblQSO2", "lblQSO3", "lblQSOPoints" }.Select(n => C(f, n).Text));
    }

    [Fact]
    public void LoggedContactsAreListedScoredKeptAndDeleted()
    {
        string dir = TestApp.NewSettingsFolder();
        Form1 f = TestApp.Start(dir);
        try
        {
            Log(f, "W1AW", "599", "599", "CT", "USA", "CW");
            Log(f, "VE3XYZ", "59", "59", "ON", "Canada", "SSB");
            Log(f, "JA1ABC", "599", "599", "001", "Japan", "CW");
            // Subitem 2 holds the call, and the list shows the newest contact first.
            Assert.Equal("JA1ABC VE3XYZ W1AW", string.Join(" ", ((ListView)C(f, "listView1")).Items.Cast<ListViewItem>().Select(i => i.SubItems[2].Text)));
            // CT, ON and Japan give 3 multipliers; points are CW 4 + SSB 2 + CW 4 = 10; score 3 ×
            // 10 = 30; the next serial is 004.
            Assert.Equal("3 3 10 30 004", Score(f) + " " + C(f, "lblSerialNext").Text);
            Assert.Equal(Variables.MultiplierColorWorked, C(f, "lblSecCT").ForeColor);
            Assert.Equal(Variables.MultiplierColorRemaining, C(f, "lblSecON").ForeColor);
            Assert.Contains("Japan", ((ListBox)C(f, "lstDXMultipliers")).Items.Cast<string>());
            f.Close();

            // The restarted form rebuilds its score and multipliers from the stored log.
            f = TestApp.Start(dir);
            Assert.Equal("3 3 10 30", Score(f));
            Assert.Contains("Japan", ((ListBox)C(f, "lstDXMultipliers")).Items.Cast<string>());
            ((ListView)C(f, "listView1")).Items[1].Selected = true;
            ((Button)C(f, "btnDelete")).PerformClick();
            // Item 1 is VE3XYZ, so removing it takes away ON and 2 SSB points: 2 × 8 = 16.
            Assert.Equal("2 2 8 16", Score(f));
            Assert.Equal(2, File.ReadAllLines(MainWorker.LogFile).Length);
        }
        finally
        {
            f.Close();
        }
    }

    [Fact]
    public void BadEntriesLogNothingAndMultipliersCountPerMode()
    {
        Form1 f = TestApp.Start();
        try
        {
            // Each rejected entry only writes a message in the dialogue label.
            Log(f, "", "599", "599", "CT", "USA");
            Assert.StartsWith("Please type a call sign", D(f));
            Log(f, "W1AW", "599", "");
            Assert.StartsWith("Please type the RST received", D(f));
            Log(f, "W1AW", "599", "599", "XX");
            Assert.StartsWith("XX is an invalid", D(f));
            // A quote in the call sign makes it invalid.
            Log(f, "W\"1", "599", "599", "CT");
            Assert.StartsWith("W\"1 is not a valid", D(f));
            // No rejected entry has created the log file.
            Assert.False(File.Exists(MainWorker.LogFile));

            Log(f, "W1AW", "599", "599", "CT", "USA", "CW");
            Log(f, "K1ABC", "599", "599", "CT", "USA", "CW");
            Log(f, "K1XX", "59", "59", "CT", "USA", "SSB");
            Log(f, "G4ABC", "59", "59", "001", "England", "SSB");
            Log(f, "G4XYZ", "59", "59", "002", "England", "SSB");
            // CT on CW and SSB, England on SSB; 2 CW x 4 + 3 SSB x 2 points.
            Assert.Equal("5 3 14 42", Score(f));
        }
        finally
        {
            f.Close();
        }
    }
}
