namespace ZalleDor
{
    using System.Windows.Forms;

    public class frmCWMini : Form
    {
        public frmCWMini(TextBox call, Label smallDialogue)
        {
        }
    }
}
