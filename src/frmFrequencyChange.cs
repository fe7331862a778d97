/*
 * A small tool window with one box. On Enter the text is parsed as a number and, when the rig is
 * being polled, sent to RigInterface.ChangeFrequency. An entry that does not parse leaves a red
 * message instead. Focus then returns to the call box passed in.
 */
namespace ZalleDor
{
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>
    /// Tunes the rig to a typed frequency; Enter sends it and focus goes back to the call box.
    /// </summary>
    public class frmFrequencyChange : Form
    {
        private TextBox callBox;
        private TextBox txtFrequency = new TextBox { Name = "txtFrequency", Location = new Point(10, 10), Width = 120 };
        private Label lblMessage = new Label { Name = "lblMessage", Location = new Point(10, 38), Size = new Size(200, 20), ForeColor = Color.Red };

        public frmFrequencyChange(TextBox call)
        {
            callBox = call;
            Text = "Frequency (kHz or MHz)";
            ClientSize = new Size(220, 60);
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            StartPosition = FormStartPosition.CenterScreen;
            txtFrequency.KeyDown += txtFrequency_KeyDown;
            Controls.AddRange(new Control[] { txtFrequency, lblMessage });
        }

        /// <summary>
        /// A number above 1000 is kHz (28450), any other MHz (28.45).
        /// </summary>
        private void txtFrequency_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode != Keys.Enter)
            {
                return;
            }
            // This stops the Enter from also reaching the box as a keypress.
            e.SuppressKeyPress = true;
            double f;
            // double.TryParse uses the current culture's number format.
            if (!double.TryParse(txtFrequency.Text, out f))
            {
                lblMessage.Text = "Not a frequency: " + txtFrequency.Text;
                // Returning here keeps focus in the box so the entry can be corrected.
                return;
            }
            lblMessage.Text = "";
            // When the rig is not polled, the value is dropped silently, yet focus still returns
            // to the call box.
            if (RigInterface.PollingRig)
            {
                // 28450 is over 1000, so it is sent as 28450 / 1000 = 28.45. 28.45 passes
                // unchanged, and exactly 1000 is taken as MHz.
                RigInterface.ChangeFrequency(f > 1000 ? f / 1000 : f, true, false);
            }
            callBox.Focus();
        }
    }
}
