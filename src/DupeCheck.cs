namespace ZalleDor
{
    using System.Windows.Forms;

    public static class DupeCheck
    {
        public static void ListPrevousContacts(string call, ListView lv)
        {
        }

        public static void ListPrevousContactsIncludingPartials(string part, ListView lv)
        {
        }
    }
}
