/*
 * Builds one button per name in Fields; the button text is a static field name of Variables, which
 * the click handler looks up by reflection. A Font value opens a FontDialog and anything else is
 * treated as a Color and opens a ColorDialog, each seeded with the current value. The field is
 * always written back and all settings saved, so a cancelled dialog stores the old value again.
 */
namespace ZalleDor
{
    using System;
    using System.Drawing;
    using System.Reflection;
    using System.Windows.Forms;

    /// <summary>
    /// Settings > Colors: a button for each colour and list font; each choice is saved at once.
    /// </summary>
    public class frmColorSelect : Form
    {
        /// <summary>
        /// Each entry must match a public static field of Variables exactly, because it becomes
        /// both the button text and the reflection lookup key.
        /// </summary>
        private static readonly string[] Fields = { "FormColor", "ActiveTextBoxBackColor", "MultiplierColorWorked", "MultiplierColorRemaining", "MultiplierColorNeededSpot",
            "MainListForecolor", "MainListBackcolor", "MainListFont", "DXListForecolor", "DXListBackcolor", "DXListFont" };

        public frmColorSelect()
        {
            Text = "Colors and Fonts";
            // The height fits 30 px per button plus 40 for the Close row: with 11 names, 40 + 11 *
            // 30 = 370.
            ClientSize = new Size(250, 40 + Fields.Length * 30);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            for (int i = 0; i < Fields.Length; i++)
            {
                Button b = new Button { Text = Fields[i], Location = new Point(10, 10 + i * 30), Size = new Size(230, 25) };
                b.Click += btnChoose_Click;
                Controls.Add(b);
            }
            // Close sits one row below the last button, and as CancelButton it also answers
            // Escape.
            Button close = new Button { Text = "Close", DialogResult = DialogResult.Cancel, Location = new Point(165, 10 + Fields.Length * 30) };
            Controls.Add(close);
            CancelButton = close;
        }

        private void btnChoose_Click(object sender, EventArgs e)
        {
            // GetField(string) finds public fields only, so a misspelt or non-public name yields
            // no field.
            FieldInfo f = typeof(Variables).GetField(((Button)sender).Text);
            object v = f.GetValue(null);
            if (v is Font)
            {
                FontDialog d = new FontDialog { Font = (Font)v };
                v = d.ShowDialog() == DialogResult.OK ? d.Font : v;
            }
            else
            {
                // Any value that is not a Font is unboxed as Color; FullOpen shows the custom
                // colour section at once.
                ColorDialog d = new ColorDialog { Color = (Color)v, FullOpen = true };
                v = d.ShowDialog() == DialogResult.OK ? d.Color : v;
            }
            // When the dialog was cancelled, v still holds the old value, so this rewrites it
            // unchanged before saving.
            f.SetValue(null, v);
            MainWorker.SaveSettings();
        }
    }
}
