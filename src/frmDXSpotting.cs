/*
 * Builds the dialog by reflection from every public field of Telnet, reading each value from
 * MainWorker.telnetWorker. Bool fields get a checkbox and all others a textbox, each named and
 * labelled after its field. OK walks the same fields, finds each control by name, stores its
 * value, saves and has the worker reload.
 */
namespace ZalleDor
{
    using System;
    using System.Drawing;
    using System.Reflection;
    using System.Windows.Forms;

    /// <summary>
    /// A box for each setting field of Telnet; OK saves them.
    /// </summary>
    public class frmDXSpotting : Form
    {
        public frmDXSpotting()
        {
            Text = "DX Spotting";
            int y = 10;
            foreach (FieldInfo f in typeof(Telnet).GetFields())
            {
                object v = f.GetValue(MainWorker.telnetWorker);
                // Every public Telnet field must be bool or string for this choice and cast to
                // fit.
                Control c = v is bool ? new CheckBox { Checked = (bool)v } : new TextBox { Text = (string)v };
                c.Name = f.Name;
                c.Location = new Point(120, y);
                Controls.Add(c);
                Controls.Add(new Label { Text = f.Name, Location = new Point(10, y + 3) });
                // Rows sit 28 px apart, and the OK button and the client height follow the last
                // row.
                y += 28;
            }
            Button btnOK = new Button { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(120, y) };
            btnOK.Click += btnOK_Click;
            Controls.Add(btnOK);
            ClientSize = new Size(260, y + 35);
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            foreach (FieldInfo f in typeof(Telnet).GetFields())
            {
                Control c = Controls[f.Name];
                // The key is "Telnet" plus the field name, e.g. field Port becomes TelnetPort;
                // bools are stored as "True"/"False" and text is trimmed.
                MainWorker.Settings["Telnet" + f.Name] = c is CheckBox ? ((CheckBox)c).Checked.ToString() : c.Text.Trim();
            }
            MainWorker.SaveSettings();
            // Saving comes first, so the worker reloads the values just written.
            MainWorker.telnetWorker.LoadSettings();
        }
    }
}
