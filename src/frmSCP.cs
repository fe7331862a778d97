namespace ZalleDor
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>
    /// The super check partial matches on a form of their own; a double click on one puts it in
    /// the call box.
    /// </summary>
    public class frmSCP : Form
    {
        public ListBox lstSCP = new ListBox { Name = "lstSCP", Dock = DockStyle.Fill };
        private TextBox txtCall;

        public frmSCP(TextBox call)
        {
            txtCall = call;
            Text = "Super Check Partial";
            ClientSize = new Size(180, 300);
            lstSCP.DoubleClick += lstSCP_DoubleClick;
            Controls.Add(lstSCP);
        }

        private void lstSCP_DoubleClick(object sender, EventArgs e)
        {
            if (lstSCP.SelectedItem != null)
            {
                txtCall.Text = lstSCP.SelectedItem.ToString();
                txtCall.Focus();
            }
        }
    }
}
