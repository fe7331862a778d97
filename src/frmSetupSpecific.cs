namespace ZalleDor
{
    using System.Windows.Forms;

    public class frmSetupSpecific : Form
    {
    }
}
