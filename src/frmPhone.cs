namespace ZalleDor
{
    using System.Windows.Forms;

    public class frmPhone : Form
    {
    }
}
