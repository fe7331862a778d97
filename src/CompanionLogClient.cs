namespace ZalleDor
{
    using System.Windows.Forms;

    public static class CompanionLogClient
    {
        public static void LoadSettings()
        {
        }

        public static void CheckMasterFileForEntity(string value, Label dialogue, string fieldName)
        {
        }
    }
}
