/*
 * Runs Form1 with its keyer port on one end of a socat pseudo-terminal pair in a fresh settings
 * folder. A background thread collects every byte that reaches the other end into got, and Idle
 * writes two status bytes back. Tests poll Sent() through TestApp.Pump and compare the exact byte
 * string. Dispose closes owned forms, the form and the port, then kills socat.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Xunit;
using ZalleDor;

public class CWTests : IDisposable
{
    string dir = TestApp.NewSettingsFolder();
    StringBuilder got = new StringBuilder();
    Process socat;
    Form1 f;

    // The keyer's port is one end of a socat pty pair; the test reads the other end and writes
    // the keyer's status bytes to it.
    void Start(string settings)
    {
        // socat must be on the PATH; it links the pair as x1 and x2 inside the test folder.
        socat = Process.Start(new ProcessStartInfo("socat", $"pty,raw,echo=0,link={dir}/x1 pty,raw,echo=0,link={dir}/x2") { UseShellExecute = false });
        // This waits up to 3000 ms for the link to appear before anything opens it.
        Assert.True(TestApp.Pump(() => File.Exists(dir + "/x2"), 3000));
        // Settings are written before the form starts, with CWPort pointing at x1 and lines joined
        // by newline.
        File.WriteAllText(dir + "/Settings.txt", settings + "\nCWPort=" + dir + "/x1");
        FileStream r = new FileStream(dir + "/x2", FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
        // The loop ends at end of stream or on any read error once socat is killed. got is locked
        // because Sent reads it from the test thread.
        new Thread(() => { try { for (int b; (b = r.ReadByte()) >= 0;) lock (got) got.Append((char)b); } catch { } }) { IsBackground = true }.Start();
        f = TestApp.Start(dir);
        // The mode is set after the form starts, so the keys below act in CW.
        Variables.currentMode = "CW";
    }

    string Sent()
    {
        lock (got) return got.ToString();
    }

    void Key(Keys k) => TestApp.Call(f, "Form1_KeyDown", f, new KeyEventArgs(k));

    /// <summary>
    /// Writes the two status bytes that these tests treat as the keyer going idle.
    /// </summary>
    void Idle() => File.WriteAllBytes(dir + "/x2", new byte[] { 0xC4, 0xC0 });

    public void Dispose()
    {
        Array.ForEach(f?.OwnedForms ?? new Form[0], o => o.Close());   // Mono leaves owned forms open
        f?.Close();
        CW.ClosePort();
        socat?.Kill();
    }

    [Fact]
    public void MiniF1ButtonSendsTheMessageWithTheRSTAndLoopsAfterIdleUntilEsc()
    {
        // Loop delay 0 lets the repeat follow the idle status at once, and CWShowMini makes the
        // mini form the first owned form.
        Start("CWWinkeyer=True\nCWF1=cq {RST} test\nCWLoop=True\nCWLoopDelay=0\nCWShowMini=True");
        TestApp.Get<TextBox>(f, "txtEntryRSTS").Text = "579";
        ((Button)f.OwnedForms[0].Controls[0]).PerformClick();   // the mini form's F1 button
        // The expected bytes are a fixed prefix followed by the F1 text uppercased, with {RST}
        // replaced by the 579 typed above.
        string s = "\0\u0002\u0002\u0014CQ 579 TEST";
        Assert.True(TestApp.Pump(() => Sent() == s, 3000), Sent());
        Assert.False(TestApp.Pump(() => Sent() != s, 1500));   // busy till the keyer says idle
        Idle();
        // After idle, the looped message is sent a second time unchanged.
        s += "CQ 579 TEST";
        Assert.True(TestApp.Pump(() => Sent() == s, 3000), Sent());
        Key(Keys.Escape);
        // Escape stops the loop and adds a newline; the idle that follows must bring no further
        // repeat.
        s += "\n";
        Assert.True(TestApp.Pump(() => Sent() == s, 2000), Sent());
        Idle();
        Assert.False(TestApp.Pump(() => Sent() != s, 2000), Sent());
    }

    [Fact]
    public void KeyingNoneSendsNothingAndPhoneF1ReportsWhatCannotPlay()
    {
        // Without keyer settings, F1 in CW sends nothing. In SSB, F1 tries the WAV file, and the
        // missing path is reported in lblDialogue, starting with that path.
        Start("PhoneF1Wav=/nowhere/cq.wav");
        Key(Keys.F1);
        Assert.False(TestApp.Pump(() => Sent() != "", 1000));
        Variables.currentMode = "SSB";
        Key(Keys.F1);
        Assert.StartsWith("/nowhere/cq.wav: ", TestApp.Get<Label>(f, "lblDialogue").Text);
    }
}
