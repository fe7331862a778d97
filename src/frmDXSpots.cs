namespace ZalleDor
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>
    /// The spots of the main window's list in a window of their own; clicking one puts its call
    /// into the call box.
    /// </summary>
    public class frmDXSpots : Form
    {
        private ListView lvSpots = new ListView { Dock = DockStyle.Fill, View = View.Details, FullRowSelect = true, MultiSelect = false };
        private TextBox call;
        private ListView mainSpots;

        public frmDXSpots(TextBox call, ListView mainSpots)
        {
            this.call = call;
            this.mainSpots = mainSpots;
            Text = "DX Spots";
            ClientSize = new Size(480, 300);
            foreach (ColumnHeader h in mainSpots.Columns)
            {
                lvSpots.Columns.Add(h.Text, 75);
            }
            lvSpots.Click += lvSpots_Click;
            Controls.Add(lvSpots);
            Fill();
        }

        public void Fill()
        {
            lvSpots.Items.Clear();
            foreach (ListViewItem row in mainSpots.Items)
            {
                lvSpots.Items.Add((ListViewItem)row.Clone());
            }
        }

        private void lvSpots_Click(object sender, EventArgs e)
        {
            if (lvSpots.SelectedItems.Count > 0)
            {
                call.Text = lvSpots.SelectedItems[0].SubItems[1].Text;
                call.Focus();
            }
        }
    }
}
