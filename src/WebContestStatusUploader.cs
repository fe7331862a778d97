/*
 * Posts the current score as a form to a configured address every few minutes. LoadSettings reads
 * the on switch, the address and the interval. MinuteTick is meant to be called once a minute: it
 * counts ticks and, once the interval is reached, sends the call, the four score values and both
 * rates. The counter is reset only after a successful post.
 */
namespace ZalleDor
{
    using System;
    using System.Collections.Generic;
    using System.Net.Http;
    using System.Windows.Forms;

    public static class WebContestStatusUploader
    {
        public static string ValueScore1 = "";
        public static string ValueScore2 = "";
        public static string ValueScore3 = "";
        public static string ValueScore4 = "";
        public static string Q20 = "";
        public static string Q60 = "";
        public static bool ScoreUpload = false;
        public static string ScoreUploadAddress = "http://127.0.0.1:7003/";
        public static int ScoreUploadMinutes = 5;
        private static int MinutesCounted = 0;
        /// <summary>
        /// One HttpClient is kept and reused for every post.
        /// </summary>
        private static HttpClient http = new HttpClient();

        public static void LoadSettings()
        {
            // Text that does not parse leaves false or 0; with ScoreUploadMinutes at 0, every tick
            // posts.
            bool.TryParse(MainWorker.Setting("ScoreUpload", "False"), out ScoreUpload);
            ScoreUploadAddress = MainWorker.Setting("ScoreUploadAddress", "http://127.0.0.1:7003/");
            int.TryParse(MainWorker.Setting("ScoreUploadMinutes", "5"), out ScoreUploadMinutes);
        }

        /// <summary>
        /// Counts minutes; when upload is on and due, posts the score. A failed post is tried again
        /// the next minute.
        /// </summary>
        public static async void MinuteTick()
        {
            // The count grows only while upload is on. With 5, the post goes on the fifth tick;
            // after a failure the count stays at 5 or more, so the next tick posts again.
            if (!ScoreUpload || ++MinutesCounted < ScoreUploadMinutes)
            {
                return;
            }
            try
            {
                (await http.PostAsync(ScoreUploadAddress, new FormUrlEncodedContent(new Dictionary<string, string> { { "call", Variables.userCall },
                    { "qsos", ValueScore1 }, { "mults", ValueScore2 }, { "points", ValueScore3 }, { "score", ValueScore4 }, { "q20", Q20 }, { "q60", Q60 } }))).EnsureSuccessStatusCode();
                MinutesCounted = 0;
            }
            catch (Exception ex)
            {
                // The error goes to lblDialogue on the first open form, found by searching its
                // child controls.
                Form f = Application.OpenForms[0];
                FormFunctions.SetTextToControl(f, f.Controls.Find("lblDialogue", true)[0], "Live score upload failed: " + ex.Message, 0, true);
            }
        }
    }
}
