namespace ZalleDor
{
    using System;
    using System.Windows.Forms;

    // Settings > CW Setup; each box is named after its setting.
    public class frmCW : Form
    {
        public frmCW()
        {
            Text = "CW Setup";
            Add(new CheckBox { Checked = CW.KeyingOption == 3 }, "CWWinkeyer", "Winkeyer keying", 10);
            Add(new TextBox { Text = CW.PortName }, "CWPort", "Serial port", 40);
            Add(new TextBox { Text = CW.Speed.ToString() }, "CWSpeed", "Speed (WPM)", 70);
            Add(new TextBox { Text = CW.F1String }, "CWF1", "F1 ({RST} = RST sent)", 100);
            Add(new CheckBox { Checked = CW.LoopEnabled }, "CWLoop", "Loop F1", 130);
            Add(new TextBox { Text = CW.LoopDelay.ToString() }, "CWLoopDelay", "Loop delay (s)", 160);
            Add(new CheckBox { Checked = CW.ShowMiniOnStartup }, "CWShowMini", "Mini CW form on start", 190);
            Button btnOK = new Button { Text = "OK", Top = 220 };
            btnOK.Click += btnOK_Click;
            Controls.Add(btnOK);
        }

        private void Add(Control c, string name, string label, int y)
        {
            Controls.Add(new Label { Text = label, Top = y + 3, AutoSize = true });
            c.Name = name;
            c.SetBounds(140, y, 140, 20);
            Controls.Add(c);
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            foreach (Control c in Controls)
            {
                if (c.Name != "")
                {
                    MainWorker.Settings[c.Name] = c is CheckBox ? ((CheckBox)c).Checked.ToString() : c.Text;
                }
            }
            MainWorker.SaveSettings();
            CW.LoadSettings();
            Close();
        }
    }
}
