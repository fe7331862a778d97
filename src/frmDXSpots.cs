/*
 * Mirrors the main window's spot ListView in its own window. Columns are copied once, and rows are
 * cloned from the main list on every Refresh. A click selects the row at the same index in the
 * main list and runs Form1's spot click handler. This relies on the main list keeping the order it
 * had at the last Refresh.
 */
namespace ZalleDor
{
    using System;
    using System.Windows.Forms;

    /// <summary>
    /// The main window's spots; a click does what a click on the same spot in the main window does.
    /// </summary>
    public class frmDXSpots : Form
    {
        private ListView lvSpots = new ListView { Dock = DockStyle.Fill, View = View.Details, FullRowSelect = true };
        private ListView mainSpots;

        public frmDXSpots(ListView mainSpots)
        {
            this.mainSpots = mainSpots;
            Text = "DX Spots";
            foreach (ColumnHeader h in mainSpots.Columns)
            {
                lvSpots.Columns.Add(h.Text);
            }
            lvSpots.Click += lvSpots_Click;
            Controls.Add(lvSpots);
            // Rows come only from Refresh, so spots added to the main list later appear only when
            // Refresh runs again.
            Refresh();
        }

        public override void Refresh()
        {
            lvSpots.Items.Clear();
            foreach (ListViewItem row in mainSpots.Items)
            {
                // A ListViewItem can belong to only one ListView, so each row is cloned rather
                // than shared.
                lvSpots.Items.Add((ListViewItem)row.Clone());
            }
        }

        private void lvSpots_Click(object sender, EventArgs e)
        {
            // Clearing first leaves the copied row as the only selected row in the main list.
            mainSpots.SelectedItems.Clear();
            mainSpots.Items[lvSpots.SelectedIndices[0]].Selected = true;
            ((Form1)Owner).lvDXSpot_Click(sender, e);
        }
    }
}
