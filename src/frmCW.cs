namespace ZalleDor
{
    using System.Windows.Forms;

    public class frmCW : Form
    {
    }
}
