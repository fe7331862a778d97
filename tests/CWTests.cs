using System;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Xunit;
using ZalleDor;

public class CWTests
{
    // Starts the main window with the keyer on one end of a socat pty pair; the other end's bytes
    // gather in got, and status bytes are written to it as the keyer would.
    static Form1 StartWithKeyer(string settings, StringBuilder got, out FileStream keyer, out Process socat)
    {
        string dir = TestApp.NewSettingsFolder();
        socat = Process.Start(new ProcessStartInfo("socat", $"pty,raw,echo=0,link={dir}/x1 pty,raw,echo=0,link={dir}/x2") { UseShellExecute = false });
        Assert.True(TestApp.Pump(() => File.Exists(dir + "/x2"), 3000));
        File.WriteAllText(dir + "/Settings.txt", settings + "\nCWPort=" + dir + "/x1\n");
        FileStream r = new FileStream(dir + "/x2", FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
        new Thread(() => { try { int b; while ((b = r.ReadByte()) >= 0) lock (got) got.Append((char)b); } catch { } }) { IsBackground = true }.Start();
        keyer = new FileStream(dir + "/x2", FileMode.Open, FileAccess.Write, FileShare.ReadWrite);
        Form1 f = TestApp.Start(dir);
        Variables.currentMode = "CW";
        return f;
    }

    static void Key(Form1 f, Keys k) => TestApp.Call(f, "Form1_KeyDown", f, new KeyEventArgs(k));

    static void Status(FileStream keyer, byte b)
    {
        keyer.WriteByte(b);
        keyer.Flush();
    }

    [Fact]
    public void F1SendsTheMessageWithTheRSTAndLoopsAfterIdleUntilEsc()
    {
        StringBuilder got = new StringBuilder();
        Form1 f = StartWithKeyer("CWKeying=3\nCWF1=cq {RST} test\nCWLoop=True\nCWLoopDelay=1", got, out FileStream keyer, out Process socat);
        Func<string> sent = () => { lock (got) return got.ToString(); };
        try
        {
            TestApp.Get<TextBox>(f, "txtEntryRSTS").Text = "579";
            Key(f, Keys.F1);
            string first = "\0\u0002\u0002\u0014CQ 579 TEST";
            Assert.True(TestApp.Pump(() => sent() == first, 3000), sent());
            // Busy until the keyer says idle.
            Assert.False(TestApp.Pump(() => sent() != first, 1500));
            Status(keyer, 0xC4);
            Status(keyer, 0xC0);
            Assert.True(TestApp.Pump(() => sent() == first + "CQ 579 TEST", 3000), sent());
            Key(f, Keys.Escape);
            string stopped = first + "CQ 579 TEST\n";
            Assert.True(TestApp.Pump(() => sent() == stopped, 2000), sent());
            Status(keyer, 0xC0);
            Assert.False(TestApp.Pump(() => sent() != stopped, 2000), sent());
        }
        finally
        {
            f.Close();
            CW.ClosePort();
            socat.Kill();
        }
    }

    [Fact]
    public void KeyingNoneSendsNothingAndPhoneF1ReportsWhatCannotPlay()
    {
        StringBuilder got = new StringBuilder();
        Form1 f = StartWithKeyer("CWKeying=0\nPhoneF1Wav=/nowhere/cq.wav", got, out FileStream keyer, out Process socat);
        try
        {
            Key(f, Keys.F1);
            Assert.False(TestApp.Pump(() => got.Length > 0, 1000));
            Variables.currentMode = "SSB";
            Key(f, Keys.F1);
            Assert.StartsWith("Cannot play /nowhere/cq.wav", TestApp.Get<Label>(f, "lblDialogue").Text);
        }
        finally
        {
            f.Close();
            socat.Kill();
        }
    }
}
