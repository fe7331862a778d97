/*
 * Drives Form1 through TestApp helpers that start it, fetch controls by name and call its handlers
 * by name. The tests cover band and mode label clicks and how they recolour multipliers, the setup
 * dialog's effect on the main labels and settings file, and the reading of log lines appended by
 * another writer. Variables and the multiplier lists are static, so each test restores them in
 * finally.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;
using ZalleDor;
using static TestApp;

public class BandModeSetupTests
{
    /// <summary>
    /// Single left and right clicks at the origin, reused for every label click below.
    /// </summary>
    static MouseEventArgs L = new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0), R = new MouseEventArgs(MouseButtons.Right, 1, 0, 0, 0);

    [Fact]
    public void BandRingAndModeSwitchWithItsMultipliers()
    {
        Form1 f = Start();
        // Reads OtherMultiplierLists' static lists by name through reflection: n = "DXPH" reads
        // OtherMultipliersDXPH.
        Func<string, List<string>> list = n => (List<string>)typeof(Form1).Assembly.GetType("ZalleDor.OtherMultiplierLists").GetField("OtherMultipliers" + n).GetValue(null);
        try
        {
            Label band = Get<Label>(f, "lblBand"), mode = Get<Label>(f, "lblMode"), ct = Get<Label>(f, "lblSecCT");
            // Per the assertions, after menu band 3 a left click shows 160 on the label, and a
            // right click then shows 3 in the band entry box.
            Call(f, "mnuBand3_Click", null, null);
            Call(f, "lblBand_MouseClick", band, L);
            Assert.Equal("160", band.Text);
            Call(f, "lblBand_MouseClick", band, R);
            Assert.Equal("3", Get<TextBox>(f, "txtEntryBand").Text);
            // The phone lists are seeded so that switching to SSB must show Japan as a worked DX
            // multiplier and colour CT as worked.
            list("DXPH").Add("Japan");
            list("SecPH").Add("CT");
            // Starting from digital, a right press on the mode label gives SSB and a later left
            // press gives CW.
            Call(f, "mnuModeDIG_Click", null, null);
            Call(f, "lblMode_MouseDown", mode, R);
            Assert.Equal("SSB", mode.Text);
            Assert.Equal(Variables.MultiplierColorWorked, ct.ForeColor);
            Assert.Equal("Japan", Get<ListBox>(f, "lstDXMultipliers").Items[0]);
            Call(f, "lblMode_MouseDown", mode, L);
            Assert.Equal("CW", mode.Text);
        }
        finally
        {
            f.Close();
            list("DXPH").Clear();
            list("SecPH").Clear();
            // Band 10 is put back, the value the other tests set before starting.
            Variables.currentBand = "10";
        }
    }

    [Fact]
    public void SetupShowsTheExchangeForcesTheModeAndSaves()
    {
        Form1 f = Start();
        // Setup blocks in its own message loop, so this WinForms timer ticks inside it, stops
        // itself, fills the dialog and clicks OK.
        Timer t = new Timer { Interval = 100 };
        t.Tick += (s, e) =>
        {
            foreach (Form d in Application.OpenForms.OfType<frmSetupSpecific>().ToList())
            {
                t.Stop();
                // Lower case here tests that OK uppercases the call.
                d.Controls["txtCall"].Text = "k1xx";
                d.Controls["txtState"].Text = "CT";
                ((ComboBox)d.Controls["cboMode"]).SelectedItem = "CW";
                ((CheckBox)d.Controls["chk7"]).Checked = true;
                ((Button)d.Controls["btnOK"]).PerformClick();
            }
        };
        try
        {
            // Phone mode is chosen first, so the final mode label shows the setup's CW replacing
            // it.
            Call(f, "mnuModePH_Click", null, null);
            t.Start();
            Call(f, "setupToolStripMenuItem_Click", null, null);
            Assert.Equal("K1XX CT CW", Get<Label>(f, "lblUrCall").Text + " " + Get<Label>(f, "lblUrSec").Text + " " + Get<Label>(f, "lblMode").Text);
            // Settings.txt must now hold the separate-form switch the timer ticked.
            Assert.Contains("SCPOnSeparateForm=True", File.ReadAllText(MainWorker.userPathSettings + "\\Settings.txt"));
        }
        finally
        {
            f.Close();
            // Only the statics this OK changed away from their defaults are undone.
            Variables.ModeForThisContest = "";
            SuperCheckPartial.showResultsOnSeparateForm = false;
        }
    }

    [Fact]
    public void ALineAnotherComputerAddsIsRead()
    {
        Form1 f = Start();
        try
        {
            // A record is appended straight to the log file, as another writer would, and a timer
            // tick is expected to take it in as QSO 1.
            File.AppendAllText(MainWorker.LogFile, new VariablesQSORecord { fldCall = "K1XX" }.ToLogLine() + "\r\n");
            Call(f, "fileTimer_Tick", null, null);
            Assert.Equal("1", Get<Label>(f, "lblQSO1").Text);
            // After the list is cleared, a second tick adds nothing, so a line already read is not
            // taken again.
            QSOList.QSOlist.Clear();
            Call(f, "fileTimer_Tick", null, null);
            Assert.Empty(QSOList.QSOlist);
        }
        finally
        {
            f.Close();
        }
    }
}
