namespace ZalleDor
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>
    /// CW setup: keying (none or Winkeyer), port, speed, the F1 message, the F1 loop and its delay,
    /// and the mini CW form on start. Save keeps them.
    /// </summary>
    public class frmCW : Form
    {
        ComboBox cboKeying = new ComboBox { Name = "cboKeying", DropDownStyle = ComboBoxStyle.DropDownList };
        TextBox txtPort = new TextBox { Name = "txtPort", Text = CW.PortName };
        NumericUpDown numSpeed = new NumericUpDown { Name = "numSpeed", Minimum = 5, Maximum = 99, Value = CW.Speed };
        TextBox txtF1 = new TextBox { Name = "txtF1", Text = CW.F1String };
        CheckBox chkLoop = new CheckBox { Name = "chkLoop", Text = "Loop F1", Checked = CW.LoopEnabled };
        NumericUpDown numLoopDelay = new NumericUpDown { Name = "numLoopDelay", Minimum = 1, Maximum = 60, Value = CW.LoopDelay };
        CheckBox chkShowMini = new CheckBox { Name = "chkShowMini", Text = "Show the mini CW form on start", Checked = CW.ShowMiniOnStartup };

        public frmCW()
        {
            Text = "CW Setup";
            ClientSize = new Size(420, 250);
            cboKeying.Items.AddRange(new object[] { "None", "Winkeyer" });
            cboKeying.SelectedIndex = CW.KeyingOption == 3 ? 1 : 0;
            Control[] rows = { cboKeying, txtPort, numSpeed, txtF1, chkLoop, numLoopDelay, chkShowMini };
            string[] names = { "Keying:", "Serial port:", "Speed (WPM):", "F1 message (" + CW.RSTTag + " = RST sent):", "", "Loop delay (s):", "" };
            for (int i = 0; i < rows.Length; i++)
            {
                Controls.Add(new Label { Text = names[i], Location = new Point(10, 13 + i * 28), AutoSize = true });
                rows[i].SetBounds(i == 6 ? 10 : 190, 10 + i * 28, i == 6 ? 300 : 220, 22);
                Controls.Add(rows[i]);
            }
            Button btnSave = new Button { Name = "btnSave", Text = "Save", Location = new Point(330, 215) };
            btnSave.Click += btnSave_Click;
            Controls.Add(btnSave);
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            CW.KeyingOption = cboKeying.SelectedIndex == 1 ? 3 : 0;
            CW.PortName = txtPort.Text;
            CW.Speed = (int)numSpeed.Value;
            CW.F1String = txtF1.Text;
            CW.LoopEnabled = chkLoop.Checked;
            CW.LoopDelay = (int)numLoopDelay.Value;
            CW.ShowMiniOnStartup = chkShowMini.Checked;
            CW.SaveSettings();
            Close();
        }
    }
}
