/*
 * Builds a modal dialog each time it is called and sizes it to fit the prompt. The prompt label is
 * measured first, then the text box and the buttons are placed below it, and the form height is
 * set last.
 */
namespace ZalleDor
{
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>
    /// A prompt with one text box; value goes in as the default and comes back as typed.
    /// </summary>
    public static class InputBox
    {
        public static DialogResult Display(string title, string prompt, ref string value)
        {
            Form f = new Form { Text = title, ClientSize = new Size(460, 10), FormBorderStyle = FormBorderStyle.FixedDialog, StartPosition = FormStartPosition.CenterParent, MinimizeBox = false, MaximizeBox = false };
            Label l = new Label { Text = prompt, Location = new Point(10, 10) };
            f.Controls.Add(l);
            // The label is measured at 440 pixels wide so a long prompt wraps; the box sits 20
            // pixels below it, so a prompt 13 pixels high puts the box at y 33.
            int y = l.GetPreferredSize(new Size(440, 0)).Height + 20;
            l.Size = new Size(440, y - 20);
            TextBox t = new TextBox { Name = "txtInput", Text = value, Location = new Point(10, y), Width = 440 };
            Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(290, y + 30) };
            Button cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(375, y + 30) };
            f.Controls.AddRange(new Control[] { t, ok, cancel });
            // Enter presses OK and Escape presses Cancel.
            f.AcceptButton = ok;
            f.CancelButton = cancel;
            f.ClientSize = new Size(460, y + 65);
            DialogResult result = f.ShowDialog();
            // value is overwritten even on Cancel, with whatever the box holds.
            value = t.Text;
            return result;
        }
    }
}
