/*
 * Each test starts Form1 on a fresh settings folder with its own Settings.txt. The first runs a
 * Python script serving a companion log on port 47001 and checks the new-country notice while the
 * script runs and after it is killed. The second writes SCP.txt and checks the super check partial
 * box as the call is typed.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using Xunit;
using ZalleDor;

public class CompanionAndSCPTests
{
    static string Folder(string settings)
    {
        string dir = TestApp.NewSettingsFolder();
        File.WriteAllText(Path.Combine(dir, "Settings.txt"), settings);
        return dir;
    }

    [Fact]
    public void LeavingTheCallNotesACountryNewInTheCompanionLogAndGoesOnWhenItIsStopped()
    {
        // Japan is already in this log on 10 m, so it is not new, while Croatia is.
        string log = Path.GetTempFileName();
        File.WriteAllText(log, "CALL,COUNTRYWORKED,BAND\nJA1XYZ,Japan,10\nJA2XYZ,Japan,10\n");
        string stub = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../stubs/companionlog.py");
        // The script path is resolved four levels up from the test binary; its arguments are the
        // log path and the port also written to the settings.
        Process p = Process.Start("python3", stub + " " + log + " 47001");
        Form1 f = TestApp.Start(Folder("CompanionLogPort=47001\n"));
        try
        {
            Label dialogue = TestApp.Get<Label>(f, "lblDialogue");
            // Clears the dialogue, fills call and country, runs the leave handler, and reports
            // whether the "new in the companion log" notice appeared.
            Func<string, string, bool> leave = (call, country) =>
            {
                dialogue.Text = "";
                TestApp.Get<TextBox>(f, "txtEntryCall").Text = call;
                TestApp.Get<TextBox>(f, "txtEntryCountryWorked").Text = country;
                f.txtEntryCall_Leave(null, EventArgs.Empty);
                return dialogue.Text.Contains(country + " is new in the companion log");
            };
            // Repeated until the stand-in listens.
            Assert.True(TestApp.Pump(() => leave("9A1A", "Croatia"), 5000));
            // Japan is in the companion log, so no notice appears.
            Assert.False(leave("JA1ABC", "Japan"));
            p.Kill();
            p.WaitForExit();
            // With the script gone, the handler still returns normally and shows no notice.
            Assert.False(leave("9A1A", "Croatia"));
        }
        finally
        {
            f.Close();
            // This covers an assertion failing before the kill above.
            if (!p.HasExited)
            {
                p.Kill();
            }
        }
    }

    [Fact]
    public void TypingTheCallShowsTheKnownCallsHoldingItFromTwoCharactersOn()
    {
        string dir = Folder("SCPEnabled=True\n");
        File.WriteAllText(Path.Combine(dir, "SCP.txt"), "W1AW\nK1ABC\nJA1ABC\n");
        Form1 f = TestApp.Start(dir);
        try
        {
            TextBox call = TestApp.Get<TextBox>(f, "txtEntryCall");
            RichTextBox box = TestApp.Get<RichTextBox>(f, "rtbSuperCP");
            // "1AB" is held by K1ABC and JA1ABC but not W1AW; the matches are joined by two spaces
            // in file order.
            call.Text = "1AB";
            Assert.True(box.Visible);
            // Laid over the possible duplicates label, so it must be in front of it.
            Assert.True(f.Controls.GetChildIndex(box) < f.Controls.GetChildIndex(TestApp.Get<Label>(f, "lblPossibleDuplicates")));
            Assert.Equal("K1ABC  JA1ABC", box.Text);
            // One character is below the two-character start, so the box is hidden and emptied.
            call.Text = "1";
            Assert.False(box.Visible);
            Assert.Equal("", box.Text);
            // With SCP switched off at run time, typing no longer fills the box.
            SuperCheckPartial.SCPEnabled = false;
            call.Text = "1AB";
            Assert.Equal("", box.Text);
        }
        finally
        {
            f.Close();
        }
    }
}
