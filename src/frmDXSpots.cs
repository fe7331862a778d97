namespace ZalleDor
{
    using System;
    using System.Windows.Forms;

    /// <summary>
    /// The main window's spots; a click puts the call in the call box.
    /// </summary>
    public class frmDXSpots : Form
    {
        private ListView lvSpots = new ListView { Dock = DockStyle.Fill, View = View.Details, FullRowSelect = true };
        private TextBox call;
        private ListView mainSpots;

        public frmDXSpots(TextBox call, ListView mainSpots)
        {
            this.call = call;
            this.mainSpots = mainSpots;
            Text = "DX Spots";
            foreach (ColumnHeader h in mainSpots.Columns)
            {
                lvSpots.Columns.Add(h.Text);
            }
            lvSpots.Click += lvSpots_Click;
            Controls.Add(lvSpots);
            Refresh();
        }

        public override void Refresh()
        {
            lvSpots.Items.Clear();
            foreach (ListViewItem row in mainSpots.Items)
            {
                lvSpots.Items.Add((ListViewItem)row.Clone());
            }
        }

        private void lvSpots_Click(object sender, EventArgs e)
        {
            call.Text = lvSpots.SelectedItems[0].SubItems[1].Text;
        }
    }
}
