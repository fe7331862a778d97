using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;
using ZalleDor;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the main window as Program does, in a settings folder of its own, and answers the
/// registration notice with Continue as the operator would.
/// </summary>
static class TestApp
{
    public static string NewSettingsFolder()
    {
        string dir = Path.Combine(Path.GetTempPath(), "zalledor-" + Guid.NewGuid().ToString("N"), "ARRL-10-DX", "Settings");
        Directory.CreateDirectory(dir);
        return dir;
    }

    public static Form1 Start(string settingsFolder = null)
    {
        // As in a new process, the program-wide values start from their defaults.
        typeof(Variables).TypeInitializer.Invoke(null, null);
        typeof(MainWorker).TypeInitializer.Invoke(null, null);
        MainWorker.userPathSettings = settingsFolder ?? NewSettingsFolder();
        Form1 f = new Form1();
        System.Windows.Forms.Timer answer = new System.Windows.Forms.Timer { Interval = 100 };
        answer.Tick += (s, e) =>
        {
            foreach (Form o in Application.OpenForms)
            {
                if (o is frmSplash)
                {
                    ((Button)o.Controls["btnContinue"]).PerformClick();
                    answer.Stop();
                    return;
                }
            }
        };
        answer.Start();
        f.Show();
        Pump(() => Get<Label>(f, "lblDialogue").Text.StartsWith("Ready to begin"), 10000);
        return f;
    }

    /// <summary>
    /// Runs the message loop until the condition holds or the time is up; answers the condition.
    /// </summary>
    public static bool Pump(Func<bool> until, int ms)
    {
        Stopwatch sw = Stopwatch.StartNew();
        while (sw.ElapsedMilliseconds < ms)
        {
            Application.DoEvents();
            if (until())
            {
                return true;
            }
            Thread.Sleep(20);
        }
        return until();
    }

    public static T Get<T>(Form f, string name) where T : Control
    {
        return (T)f.Controls.Find(name, true)[0];
    }

    /// <summary>
    /// Calls one of the form's own handlers or methods by name.
    /// </summary>
    public static object Call(object target, string method, params object[] args)
    {
        return target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic).Invoke(target, args);
    }
}
