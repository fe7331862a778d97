namespace ZalleDor
{
    using System.Windows.Forms;

    public class frmFrequencyChange : Form
    {
        public frmFrequencyChange(TextBox call)
        {
        }
    }
}
