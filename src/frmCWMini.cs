/*
 * Builds a small keying window. Its F1 and Stop buttons fake F1 and Escape key presses and, like
 * every key pressed while it is active, pass them to the owning Form1's key handler. Each
 * printable character typed in the box is passed to CW.SendBuffer as it is typed, with the shared
 * dialogue label shown. The form needs a Form1 as its Owner before any key or button is used.
 */
namespace ZalleDor
{
    using System;
    using System.Windows.Forms;

    // F1, Stop, and keyboard CW: each letter typed in the box is keyed. Keys do what they do in the main window.
    public class frmCWMini : Form
    {
        Label smallDialogue;

        public frmCWMini(TextBox call, Label smallDialogue)
        {
            this.smallDialogue = smallDialogue;
            Button btnF1 = new Button { Text = "F1" }, btnStop = new Button { Text = "Stop", Left = 100 };
            TextBox txtKeyboard = new TextBox { Top = 30, Width = 200 };
            btnF1.Click += btnF1_Click;
            btnStop.Click += btnStop_Click;
            txtKeyboard.KeyPress += txtKeyboard_KeyPress;
            // KeyPreview lets the form see keys before the focused box does, so F1 and Escape
            // reach Form1 even while typing.
            KeyPreview = true;
            KeyDown += frmCWMini_KeyDown;
            Controls.AddRange(new Control[] { btnF1, btnStop, txtKeyboard });
        }

        private void btnF1_Click(object sender, EventArgs e)
        {
            frmCWMini_KeyDown(sender, new KeyEventArgs(Keys.F1));
        }

        private void btnStop_Click(object sender, EventArgs e)
        {
            frmCWMini_KeyDown(sender, new KeyEventArgs(Keys.Escape));
        }

        private void frmCWMini_KeyDown(object sender, KeyEventArgs e)
        {
            ((Form1)Owner).Form1_KeyDown(sender, e);
        }

        private void txtKeyboard_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Backspace, Enter and other control characters are not keyed; only printable
            // characters are sent, one per keypress.
            if (!char.IsControl(e.KeyChar))
            {
                // The chained assignment sets both CW.keyboardSending and the label's visibility
                // to true.
                CW.keyboardSending = smallDialogue.Visible = true;
                CW.SendBuffer(e.KeyChar.ToString(), smallDialogue);
            }
        }
    }
}
