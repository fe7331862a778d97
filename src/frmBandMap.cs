/*
 * Shows the current band's DX spots sorted by frequency, taken from the shared spot list. Refresh
 * rebuilds the list. A click parses the chosen frequency, picks the mode for it, fills the call
 * and frequency boxes, tunes the rig when it is being polled, and then hands off to the owning
 * main window.
 */
namespace ZalleDor
{
    using System;
    using System.Linq;
    using System.Windows.Forms;

    /// <summary>
    /// The current band's spots by frequency; a click fills call, frequency, band and mode.
    /// </summary>
    public class frmBandMap : Form
    {
        private ListView lvBandMap = new ListView { Dock = DockStyle.Fill, View = View.Details, FullRowSelect = true };
        private TextBox call, frequency;

        public frmBandMap(TextBox call, TextBox frequency, TextBox date, TextBox timeOn, TextBox band, TextBox mode, TextBox name, TextBox comments, TextBox state, TextBox county)
        {
            this.call = call;
            this.frequency = frequency;
            Text = "Band Map";
            lvBandMap.Columns.Add("Freq");
            lvBandMap.Columns.Add("Call");
            lvBandMap.Click += lvBandMap_Click;
            Controls.Add(lvBandMap);
            // Refresh is overridden to rebuild the list, so calling it here fills the map when the
            // form is created.
            Refresh();
        }

        public override void Refresh()
        {
            lvBandMap.Items.Clear();
            // Spots are matched to Variables.currentBand through BandFromFrequency and sorted
            // numerically, so "28.5" comes after "28.025".
            foreach (VariablesDXSpotRecord dx in DXSpotsList.DXSpotslist.Where(dx => BandSectionStateLookup.BandFromFrequency(dx.dxFrequency) == Variables.currentBand).OrderBy(dx => double.Parse(dx.dxFrequency)))
            {
                lvBandMap.Items.Add(dx.dxFrequency).SubItems.Add(dx.dxCall);
            }
        }

        private void lvBandMap_Click(object sender, EventArgs e)
        {
            double f = double.Parse(lvBandMap.SelectedItems[0].Text);
            Variables.currentMode = RigInterface.DetermineMode(f, Variables.currentMode, false);
            call.Text = lvBandMap.SelectedItems[0].SubItems[1].Text;
            // N5 writes five decimals, so 28.025 becomes "28.02500".
            frequency.Text = f.ToString("N5");
            // The rig is tuned only while polling; the main window is then reached through Owner,
            // so the map must be opened with a Form1 as its owner.
            if (RigInterface.PollingRig)
            {
                RigInterface.ChangeFrequency(f, true, false);
            }
            // The main window shows the band and mode in its labels and boxes.
            ((Form1)Owner).CompletedBandMapClicking();
        }
    }
}
