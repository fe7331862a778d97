namespace ZalleDor
{
    using System.Drawing;
    using System.Linq;
    using System.Windows.Forms;

    /// <summary>
    /// A bar per band for the number of spots held now.
    /// </summary>
    public class frmDXSpotsGraph : Form
    {
        public frmDXSpotsGraph()
        {
            Text = "DX Spots Summary Graph";
            ClientSize = new Size(400, 250);
            BackColor = Color.White;
            ResizeRedraw = true;
            Paint += frmDXSpotsGraph_Paint;
        }

        private void frmDXSpotsGraph_Paint(object sender, PaintEventArgs e)
        {
            var bands = DXSpotsList.DXSpotslist.GroupBy(dx => BandSectionStateLookup.BandFromFrequency(dx.dxFrequency))
                .OrderBy(g => g.Min(dx => double.Parse(dx.dxFrequency))).ToList();
            int top = bands.Count > 0 ? bands.Max(g => g.Count()) : 1;
            int x = 10, bottom = ClientSize.Height - 25;
            foreach (var g in bands)
            {
                int h = g.Count() * (bottom - 40) / top;
                e.Graphics.FillRectangle(Brushes.SteelBlue, x, bottom - h, 35, h);
                e.Graphics.DrawString(g.Count().ToString(), Font, Brushes.Black, x, bottom - h - 18);
                e.Graphics.DrawString(g.Key + "m", Font, Brushes.Black, x, bottom + 4);
                x += 45;
            }
        }
    }
}
