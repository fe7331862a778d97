/*
 * Starts Form1 on a folder holding a log, History.txt and WatchList.txt. The tests check what
 * leaving the call box fills in, how partial duplicate matching and the pre-log check react, and
 * how country and Canadian section are found from a call. Leave moves ActiveControl from the call
 * box to the sent RST box, so the call box's leave handling runs as it would for a user.
 */
using System.IO;
using System.Windows.Forms;
using Xunit;
using ZalleDor;

public class CallTests
{
    static Form1 Start(params string[] calls)
    {
        // The watch list is read from the settings folder itself when its path lacks ARRL-10-DX.
        string dir = TestApp.NewSettingsFolder().Replace("ARRL-10-DX", "Calls");
        // The renamed folder may not exist yet, so it is created.
        Directory.CreateDirectory(dir);
        foreach (string c in calls)
        {
            // Each call is logged on 10 m CW, the same band and mode set below, so each counts as
            // worked there.
            File.AppendAllText(dir + "/ARRL-10-DX-Log.txt", new VariablesQSORecord { fldCall = c, fldBand = "10", fldMode = "CW" }.ToLogLine() + "\n");
        }
        // History lines are call, name and section, so K1ABC gives Bob and CT.
        File.WriteAllText(dir + "/History.txt", "K1ABC,Bob,CT\nW1AW,Hiram,CT");
        File.WriteAllText(dir + "/WatchList.txt", "K1ABC,Club president");
        Variables.currentBand = "10";
        Variables.currentMode = "CW";
        return TestApp.Start(dir);
    }

    /// <summary>
    /// T and L build names from a fixed prefix: T(f, "Call") fetches txtEntryCall.
    /// </summary>
    static TextBox T(Form1 f, string n) => TestApp.Get<TextBox>(f, "txtEntry" + n);

    static Label L(Form1 f, string n) => TestApp.Get<Label>(f, "lbl" + n);

    static void Leave(Form1 f, string call)
    {
        f.ActiveControl = T(f, "Call");
        T(f, "Call").Text = call;
        f.ActiveControl = T(f, "RSTS");
    }

    [Fact]
    public void LeaveFillsCountrySectionRstHistoryAndWatchNote()
    {
        Form1 f = Start();
        try
        {
            Leave(f, "VE3ABC");
            // VE3ABC is not in the history: it gets prefix VE3, Canada, section ON and RST 599,
            // and the small dialogue stays hidden.
            Assert.Equal("VE3 Canada ON 599 False", T(f, "Prefix").Text + " " + T(f, "CountryWorked").Text + " " + T(f, "SpcNum").Text + " " + T(f, "RSTR").Text + " " + L(f, "SmallDialogue").Visible);
            // The section is cleared so the next assertion sees the CT that K1ABC's history
            // brings.
            T(f, "SpcNum").Text = "";
            Leave(f, "K1ABC");
            // K1ABC fills name and section from the history, shows the watch list note in the
            // small dialogue and greets by name.
            Assert.Equal("Bob CT Club president True Hello Bob! (K1ABC)", T(f, "NameR").Text + " " + T(f, "SpcNum").Text + " " + L(f, "SmallDialogue").Text + " " + L(f, "SmallDialogue").Visible + " " + L(f, "Dialogue").Text);
        }
        finally
        {
            f.Close();
        }
    }

    [Fact]
    public void DupeRefusedUnlessAllowedAndPartsMatch()
    {
        Form1 f = Start("W1AW", "K1ABC", "VE3ABC");
        try
        {
            ListView lv = TestApp.Get<ListView>(f, "listView1");
            // "1A" matches W1AW and K1ABC but not VE3ABC, so there are 2 rows with K1ABC second in
            // log order.
            DupeCheck.ListPreviousContactsIncludingPartials("1A", lv);
            Assert.Equal("K1ABC 2", lv.Items[1].SubItems[2].Text + " " + lv.Items.Count);
            // Without the any-portion box, "K1" matches only K1ABC; with it ticked, "ABC" also
            // matches inside VE3ABC.
            T(f, "Call").Text = "K1";
            Assert.Equal("K1ABC", L(f, "PossibleDuplicates").Text);
            TestApp.Get<CheckBox>(f, "chkAnyPortionOfCall").Checked = true;
            T(f, "Call").Text = "ABC";
            Assert.Equal("K1ABC VE3ABC", L(f, "PossibleDuplicates").Text);
            Leave(f, "W1AW");
            // W1AW was already logged on 10 m CW, so the check refuses it and shows DUPE.
            // AllowDuplicates lets it pass, and so does a different mode (SSB) with duplicates
            // refused.
            Assert.False((bool)TestApp.Call(f, "PreLogCheck"));
            Assert.StartsWith("DUPE", L(f, "PossibleDuplicates").Text);
            MainWorker.AllowDuplicates = true;
            Assert.True((bool)TestApp.Call(f, "PreLogCheck"));
            MainWorker.AllowDuplicates = false;
            T(f, "Mode").Text = "SSB";
            Assert.True((bool)TestApp.Call(f, "PreLogCheck"));
        }
        finally
        {
            // The static flag is reset here as well, so a failed assertion cannot leave it on for
            // other tests.
            MainWorker.AllowDuplicates = false;
            f.Close();
        }
    }

    [Fact]
    public void LongestPrefixWinsAndCanadianSections()
    {
        // Expected: W1AW gives USA, KL7X gives Alaska because the longer prefix beats K, and Q1X
        // gives nothing. For sections, VA7 gives BC and VE gives nothing.
        string s = "";
        foreach (string c in new[] { "W1AW", "KL7X", "Q1X" })
        {
            s += BandSectionStateLookup.CountryFromCall(c) + ",";
        }
        foreach (string p in new[] { "VA7", "VE" })
        {
            s += BandSectionStateLookup.CanadianSectionFromCall(p, 1) + ",";
        }
        Assert.Equal("USA,Alaska,,BC,,", s);
    }
}
