/*
 * On every repaint, draws one row per band found in DXSpotsList.DXSpotslist. Each row has a "band
 * m count" caption and a bar scaled so that all spots together would span 200 px. Bands are
 * grouped by BandFromFrequency, in the order the list first meets them.
 */
namespace ZalleDor
{
    using System.Drawing;
    using System.Linq;
    using System.Windows.Forms;

    /// <summary>
    /// A bar per band for the spots held now.
    /// </summary>
    public class frmDXSpotsGraph : Form
    {
        public frmDXSpotsGraph()
        {
            Text = "DX Spots Summary Graph";
            Paint += frmDXSpotsGraph_Paint;
        }

        private void frmDXSpotsGraph_Paint(object sender, PaintEventArgs e)
        {
            int y = 10;
            foreach (var g in DXSpotsList.DXSpotslist.GroupBy(dx => BandSectionStateLookup.BandFromFrequency(dx.dxFrequency)))
            {
                e.Graphics.DrawString(g.Key + "m " + g.Count(), Font, Brushes.Black, 5, y);
                // Integer division: 3 of 8 spots gives 3 * 200 / 8 = 75 px. A group exists only
                // when the list is non-empty, so the total is never zero here.
                e.Graphics.FillRectangle(Brushes.SteelBlue, 70, y, g.Count() * 200 / DXSpotsList.DXSpotslist.Count, 15);
                y += 20;
            }
        }
    }
}
