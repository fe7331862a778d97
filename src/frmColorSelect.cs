namespace ZalleDor
{
    using System.Windows.Forms;

    public class frmColorSelect : Form
    {
    }
}
