namespace ZalleDor
{
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>
    /// Control updates that are safe from any thread: off the UI thread each call is passed to the
    /// form's own thread.
    /// </summary>
    public static class FormFunctions
    {
        // The int and the last bool are kept for the callers' signature; the text is always
        // replaced.
        public static void SetTextToControl(Form f, Control c, string text, int option, bool replace)
        {
            if (f.InvokeRequired)
            {
                f.BeginInvoke((MethodInvoker)delegate { c.Text = text; });
            }
            else
            {
                c.Text = text;
            }
        }

        public static void SetAddTextListboxItem(Form f, ListBox l, string text)
        {
            if (f.InvokeRequired)
            {
                f.BeginInvoke((MethodInvoker)delegate { l.Items.Add(text); });
            }
            else
            {
                l.Items.Add(text);
            }
        }

        public static void SetClearAllListboxTextItems(Form f, ListBox l)
        {
            if (f.InvokeRequired)
            {
                f.BeginInvoke((MethodInvoker)delegate { l.Items.Clear(); });
            }
            else
            {
                l.Items.Clear();
            }
        }

        public static void SetNewControlColor(Form f, Control c, Color fore, Color back)
        {
            if (f.InvokeRequired)
            {
                f.BeginInvoke((MethodInvoker)delegate { c.ForeColor = fore; c.BackColor = back; });
            }
            else
            {
                c.ForeColor = fore;
                c.BackColor = back;
            }
        }

        /// <summary>
        /// Adds a labelled box to a settings form, named after the setting it holds.
        /// </summary>
        public static void AddSettingControl(Form f, Control c, string name, string label, int y)
        {
            f.Controls.Add(new Label { Text = label, Location = new Point(10, y + 3), AutoSize = true });
            c.Name = name;
            c.SetBounds(170, y, 200, 20);
            f.Controls.Add(c);
        }

        /// <summary>
        /// Keeps the value of every named box of a settings form under its name, and saves them.
        /// </summary>
        public static void SaveSettingControls(Form f)
        {
            foreach (Control c in f.Controls)
            {
                if (c.Name != "")
                {
                    MainWorker.Settings[c.Name] = c is CheckBox ? ((CheckBox)c).Checked.ToString() : c.Text;
                }
            }
            MainWorker.SaveSettings();
        }

        public static void SetControlVisibility(Form f, Control c, bool visible)
        {
            if (f.InvokeRequired)
            {
                f.BeginInvoke((MethodInvoker)delegate { c.Visible = visible; });
            }
            else
            {
                c.Visible = visible;
            }
        }
    }
}
