/*
 * The first test runs a Python DX cluster script on port 17373, lets Form1 log in with the call
 * from settings and feeds a spot through the script's standard input. The second parses spot lines
 * directly, then drives ShowNewDXSpot to check replacement of a repeated call, the 50-row limit
 * and the section label colour. Both clear the static spot list first, since it outlives each
 * form.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using Xunit;
using ZalleDor;

public class DXSpotTests
{
    [Fact]
    public void ASpotFromTheClusterShowsInTheSpotListAsNeeded()
    {
        DXSpotsList.DXSpotslist.Clear();
        string dir = TestApp.NewSettingsFolder();
        File.WriteAllLines(Path.Combine(dir, "Settings.txt"), new[] { "TelnetSpotsOn=True", "TelnetPort=17373", "TelnetLoginCall=K1TEST" });
        string stub = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../stubs/dxcluster.py");
        // Standard output is redirected so the script's lines collect in log, and standard input
        // carries the cluster line sent below.
        Process p = Process.Start(new ProcessStartInfo("python3", stub + " 17373") { UseShellExecute = false, RedirectStandardInput = true, RedirectStandardOutput = true });
        string log = "";
        p.OutputDataReceived += (s, e) => log += e.Data + "\n";
        p.BeginOutputReadLine();
        Form1 f = null;
        try
        {
            // This waits for the script to print its listening address before the form tries to
            // connect.
            Assert.True(TestApp.Pump(() => log.Contains("127.0.0.1"), 5000));
            f = TestApp.Start(dir);
            // The login line shows that the form connected and sent TelnetLoginCall.
            Assert.True(TestApp.Pump(() => log.Contains("login K1TEST"), 5000));
            p.StandardInput.WriteLine("DX 28025 JA1ABC");
            p.StandardInput.Flush();
            ListView lv = TestApp.Get<ListView>(f, "lvDXSpot");
            Assert.True(TestApp.Pump(() => lv.Items.Count == 1, 5000));
            // Column 1 holds the call and column 2 the frequency in MHz: 28025 kHz shows as
            // 28.025.
            Assert.Equal(new[] { "JA1ABC", "28.025" }, new[] { lv.Items[0].SubItems[1].Text, lv.Items[0].SubItems[2].Text });
            // Japan has not been worked, so the spot is flagged as a needed country.
            Assert.Equal("Needed Country!", lv.Items[0].SubItems[4].Text);
        }
        finally
        {
            f?.Close();
            p.Kill();
        }
    }

    [Fact]
    public void SpotLinesParseAndTheListReplacesACallAndDropsTheOldest()
    {
        // The call is uppercased, 28450.0 kHz becomes 28.45, and the comment is the text between
        // the call and the time. A spot with no comment gives "", and a prompt line gives null.
        VariablesDXSpotRecord dx = Telnet.ParseSpotLine("DX de W1AW:     28450.0  k1abc   CT up 2     1234Z");
        Assert.Equal(new[] { "K1ABC", "28.45", "CT up 2" }, new[] { dx.dxCall, dx.dxFrequency, dx.dxComments });
        Assert.Equal("", Telnet.ParseSpotLine("DX de W1AW: 28025.0 JA1ABC 0102Z").dxComments);
        Assert.Null(Telnet.ParseSpotLine("K1TEST de DXCLUSTER >"));

        DXSpotsList.DXSpotslist.Clear();
        Form1 f = TestApp.Start();
        try
        {
            ListView lv = TestApp.Get<ListView>(f, "lvDXSpot");
            Label ct = TestApp.Get<Label>(f, "lblSecCT");
            Variables.currentMode = "CW";
            // The same spot arrives twice but leaves one row, because a repeated call replaces its
            // row.
            for (int i = 0; i < 2; i++)
            {
                TestApp.Call(f, "ShowNewDXSpot", new VariablesDXSpotRecord { dxCall = "W1AW", dxFrequency = "28.025", dxComments = "CT", dxQTH = "USA" });
            }
            Assert.Single(lv.Items);
            // The CT comment with a USA QTH marks section CT as needed and gives the CT label the
            // needed-spot colour.
            Assert.Equal("Needed Section!", lv.Items[0].SubItems[4].Text);
            Assert.Equal(Variables.MultiplierColorNeededSpot, ct.ForeColor);
            // New spots go on top: after these 50 the list holds 50 rows, W0 is last and W1AW, the
            // oldest, is gone.
            for (int i = 0; i < 50; i++)
            {
                TestApp.Call(f, "ShowNewDXSpot", new VariablesDXSpotRecord { dxCall = "W" + i, dxFrequency = "28.0", dxQTH = "USA" });
            }
            Assert.Equal(50, lv.Items.Count);
            Assert.Equal("W0", lv.Items[49].SubItems[1].Text);
            // With the CT spot gone, the label returns to the remaining colour.
            Assert.Equal(Variables.MultiplierColorRemaining, ct.ForeColor);
        }
        finally
        {
            f.Close();
        }
    }
}
