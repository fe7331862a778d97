namespace ZalleDor
{
    using System.Windows.Forms;

    public class frmSCP : Form
    {
        public frmSCP(TextBox call)
        {
        }
    }
}
