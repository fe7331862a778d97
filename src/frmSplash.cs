namespace ZalleDor
{
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>
    /// The registration notice shown at start while the program is unregistered: Continue goes on,
    /// Exit answers DialogResult.Abort and the program closes.
    /// </summary>
    public class frmSplash : Form
    {
        public frmSplash()
        {
            Text = "ZalleDor - Unregistered";
            ClientSize = new Size(420, 150);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            ControlBox = false;
            Label lblNotice = new Label { Text = "This copy of the contest logger is not registered.\r\n\r\nYou may continue to use it while unregistered.", Location = new Point(15, 15), Size = new Size(390, 80) };
            Button btnContinue = new Button { Name = "btnContinue", Text = "Continue", DialogResult = DialogResult.OK, Location = new Point(230, 110) };
            Button btnExit = new Button { Name = "btnExit", Text = "Exit", DialogResult = DialogResult.Abort, Location = new Point(320, 110) };
            Controls.AddRange(new Control[] { lblNotice, btnContinue, btnExit });
            AcceptButton = btnContinue;
        }
    }
}
