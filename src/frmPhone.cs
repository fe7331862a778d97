namespace ZalleDor
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>
    /// The WAV file that F1 plays in phone: browse for it, test-play it, save.
    /// </summary>
    public class frmPhone : Form
    {
        TextBox txtWav = new TextBox { Name = "txtWav", Text = CW.PhoneF1File, Location = new Point(10, 30), Width = 400 };
        Label lblStatus = new Label { Name = "lblStatus", Location = new Point(10, 90), Size = new Size(400, 40) };

        public frmPhone()
        {
            Text = "Phone Setup";
            ClientSize = new Size(420, 135);
            Button btnBrowse = new Button { Text = "Browse...", Location = new Point(10, 60) };
            Button btnTest = new Button { Name = "btnTest", Text = "Test", Location = new Point(95, 60) };
            Button btnSave = new Button { Name = "btnSave", Text = "Save", Location = new Point(335, 60) };
            btnBrowse.Click += btnBrowse_Click;
            btnTest.Click += btnTest_Click;
            btnSave.Click += btnSave_Click;
            Controls.AddRange(new Control[] { new Label { Text = "F1 message (WAV file):", Location = new Point(10, 10), AutoSize = true }, txtWav, btnBrowse, btnTest, btnSave, lblStatus });
        }

        private void btnBrowse_Click(object sender, EventArgs e)
        {
            OpenFileDialog d = new OpenFileDialog { Filter = "WAV files|*.wav" };
            if (d.ShowDialog() == DialogResult.OK)
            {
                txtWav.Text = d.FileName;
            }
        }

        private void btnTest_Click(object sender, EventArgs e)
        {
            lblStatus.Text = "";
            CW.PlayWav(txtWav.Text, lblStatus);
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            CW.PhoneF1File = txtWav.Text;
            CW.SaveSettings();
            Close();
        }
    }
}
