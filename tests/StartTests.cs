/*
 * Starts the form and checks its opening message, that the UTC clock label begins updating, and
 * that all 100 section labels were found with full names.
 */
using System.Windows.Forms;
using Xunit;
using ZalleDor;

public class StartTests
{
    [Fact]
    public void StartFindsTheHundredSectionLabelsWithTheirFullNames()
    {
        Form1 f = TestApp.Start();
        try
        {
            Assert.Equal("Ready to begin!  Please select a mode from the menu options!", TestApp.Get<Label>(f, "lblDialogue").Text);
            Assert.True(TestApp.Pump(() => TestApp.Get<Label>(f, "lblTimeUTC").Text.Length > 0, 3000));
            Assert.Equal(100, MainWorker.SectionCounter);
            for (int i = 0; i < 100; i++)
            {
                // `lblSecAbbr` and `lblSecCtl` are parallel arrays, so index i must name the same
                // section in both.
                Assert.Equal("lblSec" + MainWorker.lblSecAbbr[i], MainWorker.lblSecCtl[i].Name);
                // Every abbreviation must resolve to a non-empty full name.
                Assert.NotEqual("", (string)TestApp.Call(f, "LookupFullSectionName", MainWorker.lblSecAbbr[i]));
            }
            Assert.Equal("Yucatan", (string)TestApp.Call(f, "LookupFullSectionName", "YUC"));
        }
        finally
        {
            f.Close();
        }
    }
}
