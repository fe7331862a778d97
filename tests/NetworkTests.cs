/*
 * Tests the network features against Python stub servers started on fixed local ports. The first
 * test connects a second client to a log server stub. It checks that a contact that client sends
 * shows up once, that the form's own sends come back and confirm the entry, and that reconnecting
 * adds no duplicates. The second test answers the network settings dialog from a timer and drives
 * the minute timer by hand. Each stub is started through `Stub`, and private form state is read
 * and set by reflection through `Field`.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Reflection;
using System.Windows.Forms;
using Xunit;
using ZalleDor;

public class NetworkTests
{
    static Process Stub(string name, int port)
    {
        // The script path is resolved from the test build directory, and the port is passed as its
        // only argument.
        Process p = Process.Start(new ProcessStartInfo("python3", Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../stubs/" + name) + " " + port) { UseShellExecute = false, RedirectStandardOutput = true });
        p.StandardOutput.ReadLine();  // once it listens
        return p;
    }

    /// <summary>
    /// Reaches private instance fields of `Form1` so the test can stand in for the log routine's
    /// bookkeeping.
    /// </summary>
    static FieldInfo Field(string name) => typeof(Form1).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic);

    [Fact]
    public void ContactsFromTheServerArriveOnceAndOurEchoConfirmsTheEntry()
    {
        string dir = TestApp.NewSettingsFolder();
        File.WriteAllText(dir + "/Settings.txt", "TCPNetworkLogging=True\nTCPServerPort=47002\n");
        Process server = Stub("logserver.py", 47002);
        // This second client plays another station, and the test reads from it what the server
        // sends out.
        TcpClient other = new TcpClient("127.0.0.1", 47002) { ReceiveTimeout = 5000 };
        var r = new StreamReader(other.GetStream());
        Form1 f = TestApp.Start(dir);
        try
        {
            Assert.True(TestApp.Pump(LogServerClient.ClientConnectionStatus, 5000));
            // The record holds date, time, call, band, mode, frequency, both reports and the
            // exchange.
            new StreamWriter(other.GetStream()) { AutoFlush = true }.Write("2024/12/14,12:00,W1AW,10,CW,28.025,599,599,CT\n");
            Assert.True(TestApp.Pump(() => QSOList.QSOlist.Exists(q => q.fldCall == "W1AW"), 5000));

            // As the log routine does when networked.
            // W1AW again in the same minute, on phone: another contact.
            Field("LastEnteredCall").SetValue(f, "W1AW");
            // Clearing this flag before the send lets the test see the form set it again once the
            // echo for the last entered call comes back.
            Field("TCPEntryVerified").SetValue(f, false);
            LogServerClient.SendContact(new VariablesQSORecord { fldDateStr = "2024/12/14", fldTimeOnStr = "12:00", fldCall = "W1AW", fldBand = "10", fldMode = "SSB" });
            r.ReadLine();  // W1AW's echo
            Assert.Contains("\"SSB\"", r.ReadLine());
            Assert.True(TestApp.Pump(() => (bool)Field("TCPEntryVerified").GetValue(f), 5000));

            // Reconnecting (saving Settings > Network) brings every stored contact again.
            LogServerClient.StartClient(f);
            // The always-false predicate just keeps the message loop running for 1.5 s so the
            // resent contacts arrive; the count of 2 shows none were added twice.
            TestApp.Pump(() => false, 1500);
            Assert.Equal(2, QSOList.QSOlist.Count);

            // Once the server is killed, the client must report itself disconnected.
            server.Kill();
            Assert.True(TestApp.Pump(() => !LogServerClient.ClientConnectionStatus(), 5000));
        }
        finally
        {
            f.Close();
            other.Close();
            if (!server.HasExited)
            {
                server.Kill();
            }
        }
    }

    [Fact]
    public void ScorePostReachesTheScoreboardAndAFailureIsToldAndRetried()
    {
        string dir = TestApp.NewSettingsFolder();
        // The current UTC date and time keep this single stored contact inside the scoring window.
        File.WriteAllText(dir + "/ARRL-10-DX-Log.txt", DateTime.UtcNow.ToString("yyyy/MM/dd,HH:mm") + ",W1AW,10,CW\r\n");
        Form1 f = TestApp.Start(dir);
        Process board = null;
        // Opening the settings dialog from the menu blocks this thread, so this timer finds the
        // open dialog, fills it in and accepts it.
        Timer answer = new Timer { Interval = 100, Enabled = true };
        answer.Tick += (s, e) =>
        {
            foreach (frmNetwork o in Application.OpenForms.OfType<frmNetwork>().ToArray())
            {
                answer.Stop();
                TestApp.Get<CheckBox>(o, "ScoreUpload").Checked = true;
                TestApp.Get<TextBox>(o, "ScoreUploadAddress").Text = "http://127.0.0.1:47003/";
                TestApp.Get<TextBox>(o, "ScoreUploadMinutes").Text = "2";
                o.AcceptButton.PerformClick();
            }
        };
        try
        {
            TestApp.Call(f, "networkToolStripMenuItem_Click", null, EventArgs.Empty);
            void Tick() => TestApp.Call(f, "tmrMinute_Tick", null, EventArgs.Empty);
            Variables.userCall = "W9XYZ";
            Label d = TestApp.Get<Label>(f, "lblDialogue");
            Tick();
            // With a two-minute interval the first tick posts nothing, so no failure message
            // appears.
            Assert.False(TestApp.Pump(() => d.Text.Contains("failed"), 1000));
            Tick();
            // The second tick posts, and with nothing listening on 47003 the failure is shown.
            Assert.True(TestApp.Pump(() => d.Text.Contains("failed"), 5000));

            board = Stub("scoreboard.py", 47003);
            // The next tick after a failure posts again without waiting another interval.
            Tick();
            var post = board.StandardOutput.ReadLineAsync();
            Assert.True(TestApp.Pump(() => post.IsCompleted, 5000));
            string L(string n) => TestApp.Get<Label>(f, "lbl" + n).Text;
            // The stub prints the received fields as one line, and they must match the score
            // labels on the form.
            Assert.Equal($"call=W9XYZ qsos=1 mults={L("QSO2")} points={L("QSO3")} score={L("QSOPoints")} q20={L("QSO20")} q60={L("QSO60")}", post.Result);
        }
        finally
        {
            // `userCall` is static, so it is reset here for the tests that follow.
            Variables.userCall = "";
            f.Close();
            board?.Kill();
        }
    }
}
