namespace ZalleDor
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>
    /// F1 and Stop buttons, and a box whose typed letters are keyed one by one (keyboard CW,
    /// left with F12).
    /// </summary>
    public class frmCWMini : Form
    {
        TextBox call;
        Label smallDialogue;

        public frmCWMini(TextBox call, Label smallDialogue)
        {
            this.call = call;
            this.smallDialogue = smallDialogue;
            Text = "CW";
            ClientSize = new Size(260, 70);
            Button btnF1 = new Button { Name = "btnF1", Text = "F1", Location = new Point(10, 10) };
            Button btnStop = new Button { Name = "btnStop", Text = "Stop", Location = new Point(95, 10) };
            TextBox txtKeyboard = new TextBox { Name = "txtKeyboard", Location = new Point(10, 40), Width = 240 };
            btnF1.Click += btnF1_Click;
            btnStop.Click += btnStop_Click;
            txtKeyboard.Enter += txtKeyboard_Enter;
            txtKeyboard.KeyPress += txtKeyboard_KeyPress;
            txtKeyboard.KeyDown += txtKeyboard_KeyDown;
            Controls.AddRange(new Control[] { btnF1, btnStop, txtKeyboard });
        }

        private void btnF1_Click(object sender, EventArgs e)
        {
            CW.SendBuffer(CW.F1String, smallDialogue);
        }

        private void btnStop_Click(object sender, EventArgs e)
        {
            CW.StopSendingNow();
        }

        private void txtKeyboard_Enter(object sender, EventArgs e)
        {
            CW.keyboardSending = true;
            smallDialogue.Text = "Press F12 to exit keyboard CW.";
            smallDialogue.Visible = true;
        }

        private void txtKeyboard_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (CW.keyboardSending && !char.IsControl(e.KeyChar))
            {
                CW.SendBuffer(e.KeyChar.ToString(), smallDialogue);
            }
        }

        private void txtKeyboard_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F12)
            {
                CW.keyboardSending = false;
                call.Focus();
            }
        }
    }
}
