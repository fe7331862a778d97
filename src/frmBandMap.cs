namespace ZalleDor
{
    using System;
    using System.Drawing;
    using System.Linq;
    using System.Windows.Forms;

    /// <summary>
    /// The current band's spots in frequency order; clicking one fills call, frequency, band and
    /// mode.
    /// </summary>
    public class frmBandMap : Form
    {
        private ListView lvBandMap = new ListView { Dock = DockStyle.Fill, View = View.Details, FullRowSelect = true, MultiSelect = false };
        private TextBox call, frequency, band, mode;

        public frmBandMap(TextBox call, TextBox frequency, TextBox date, TextBox timeOn, TextBox band, TextBox mode, TextBox name, TextBox comments, TextBox state, TextBox county)
        {
            this.call = call;
            this.frequency = frequency;
            this.band = band;
            this.mode = mode;
            ClientSize = new Size(300, 400);
            lvBandMap.Columns.Add("Freq", 70);
            lvBandMap.Columns.Add("Call", 80);
            lvBandMap.Columns.Add("Comments", 130);
            lvBandMap.Click += lvBandMap_Click;
            Controls.Add(lvBandMap);
            Fill();
        }

        public void Fill()
        {
            Text = "Band Map " + Variables.currentBand + "m";
            lvBandMap.Items.Clear();
            foreach (VariablesDXSpotRecord dx in DXSpotsList.DXSpotslist.Where(dx => BandSectionStateLookup.BandFromFrequency(dx.dxFrequency) == Variables.currentBand).OrderBy(dx => double.Parse(dx.dxFrequency)))
            {
                lvBandMap.Items.Add(new ListViewItem(new[] { dx.dxFrequency, dx.dxCall, dx.dxComments }));
            }
        }

        private void lvBandMap_Click(object sender, EventArgs e)
        {
            if (lvBandMap.SelectedItems.Count > 0)
            {
                double f = double.Parse(lvBandMap.SelectedItems[0].Text);
                if (RigInterface.PollingRig)
                {
                    RigInterface.ChangeFrequency(f, true, false);
                }
                Variables.currentBand = BandSectionStateLookup.BandFromFrequency(f.ToString());
                Variables.currentMode = RigInterface.DetermineMode(f, Variables.currentMode, false);
                call.Text = lvBandMap.SelectedItems[0].SubItems[1].Text;
                frequency.Text = f.ToString("N5");
                band.Text = Variables.currentBand;
                mode.Text = Variables.currentMode;
                call.Focus();
            }
        }
    }
}
