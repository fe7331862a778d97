/*
 * Handles the main logging form's menu items, clickable labels and date/time entry fields, and
 * checks incoming DX spots for needed multipliers. A one-shot startup timer runs the launch
 * sequence in order: an optional splash gate, opening telnet, the optional setup form, loading
 * SCP, then opening any companion forms. After that it hands the form's labels to MainWorker.
 * NeededSpotCheck reads spot comments for section abbreviations, recolours MainWorker's section
 * labels and plays alerts. The spot-lookup helpers search DXSpotslist for the same abbreviations
 * to revert, tune or preview. Handlers that open modal dialogs pause fileTimer until they return,
 * and the band and mode labels cycle by calling the menu click handlers directly with a null
 * EventArgs.
 */
namespace ZalleDor;

using System;
using System.Drawing;
using System.Media;
using System.Security;
using System.Windows.Forms;
using NAudio;
using static DXSpotsList;

public partial class Form1 : Form
{
/// <summary>
/// The log refresh timer is paused while the modal input box is open and resumed afterwards,
/// whatever the user answers. The search text is uppercased and DupeCheck writes partial matches
/// into listView1. Cancel or empty input leaves the list as it was, and focus always returns to the
/// call field.
/// </summary>
private void btnFind_Click(object sender, EventArgs e)
{
    fileTimer.Enabled = false;
    string SearchCallsign = "";
    SystemSounds.Asterisk.Play();
    if (InputBox.Display("Call Sign Search", "Please enter any part of the call sign you are searching for such as the suffix, prefix or whole call.  All partial matches will be returned.", ref SearchCallsign) != DialogResult.Cancel)
    {
        if (SearchCallsign.Length > 0)
        {
            DupeCheck.ListPreviousContactsIncludingPartials(SearchCallsign.ToUpper(), listView1);
        }
    }

    fileTimer.Enabled = true;
    txtEntryCall.Focus();
}



/// <summary>
/// Flips the check mark and copies the resulting state into Variables.ListPreviousMatchesOnCallTab,
/// so the menu and the flag always agree after a click.
/// </summary>
private void listPreviousContactsToolStripMenuItem_Click(object sender, EventArgs e)
{
    if (listPreviousContactsToolStripMenuItem.Checked)
    {
        listPreviousContactsToolStripMenuItem.Checked = false;
    }
    else
    {
        listPreviousContactsToolStripMenuItem.Checked = true;
    }

    Variables.ListPreviousMatchesOnCallTab = listPreviousContactsToolStripMenuItem.Checked;
}

private void configureToolStripMenuItem_Click(object sender, EventArgs e)
{
    MainWorker.telnetWorker.ShowDXSpottingForm();
}

/// <summary>
/// Runs the startup sequence after the main form has loaded. The timer is switched off after the
/// first DoEvents, so the sequence runs only once.
/// </summary>
private void tmrOnStartAfterLoad_Tick(object sender, EventArgs e)
{
    Application.DoEvents();  // let all constructors run so the log file is loaded before main form shown
    tmrOnStartAfterLoad.Enabled = false;
    lblDialogue.Text = "";
    Application.DoEvents();
    bool abort = false;


    // Unless userPasswordStatus equals "4.1", the splash form is shown modally with the log timer
    // paused. An Abort result exits the application, and any other result saves settings and
    // restarts the timer.
    if (Variables.userPasswordStatus != "4.1")
    {
        fileTimer.Enabled = false;
        frmSplash frmsplash = new frmSplash();
        if (frmsplash.ShowDialog() != DialogResult.Abort)
        {
            MainWorker.SaveSettings();
            fileTimer.Enabled = true;
        }
        else
        {
            abort = true;
            // Application.Exit returns to this method, so the abort flag is what keeps the rest of
            // startup from running.
            Application.Exit();
        }
    }

    if (!abort)
    {
        MainWorker.telnetWorker.OpenTelnet();
        if (Variables.userShowSettingsFormOnStartup)
        {
            Application.DoEvents();
            ShowSetupForm();
        }

        // The setup form above is modal, so SCP settings are loaded only after it closes and
        // reflect any change made there. The SCP file is opened only when SCP is enabled.
        SuperCheckPartial.LoadSettings();
        if (SuperCheckPartial.SCPEnabled)
        {
            SuperCheckPartial.OpenSCPFile();
        }

        if (SuperCheckPartial.SCPEnabled && SuperCheckPartial.showResultsOnSeparateForm)
        {
            // Each companion form is owned by this form and shown modelessly. Focus is put back on
            // the call field after every Show because showing a form activates it.
            frmSCP frmscp = new frmSCP(txtEntryCall) { Owner = this };
            frmscp.Show();
            this.txtEntryCall.Focus();
        }

        // The SCP text box is placed exactly over the possible-duplicates label, taking its
        // location and size.
        rtbSuperCP.Location = lblPossibleDuplicates.Location;
        rtbSuperCP.Size = lblPossibleDuplicates.Size;


        // The bandmap and the separate DX form open only when the DX spot list is visible, so
        // hiding that list suppresses both at startup.
        if (Variables.ShowBandMapOnStart && lvDXSpot.Visible)    // display the bandmap on the start
        {
            frmBandMap frmbm = new frmBandMap(txtEntryCall, txtEntryFrequency, txtEntryDate, txtEntryTimeOn, txtEntryBand, txtEntryMode, txtEntryNameR, txtEntryComments, txtEntryState, txtEntryCountyR) { Owner = this };
            frmbm.Show();
            this.txtEntryCall.Focus();
        }

        if (Variables.ShowFrequencyChangeFormOnStart)   // display the frequency change form
        {
            var frm = new frmFrequencyChange(txtEntryCall)
            { Owner = this };
            frm.Show();
            this.txtEntryCall.Focus();
        }

        if (CW.ShowMiniOnStartup)   // display the mini CW form
        {
            var frm = new frmCWMini(txtEntryCall, lblSmallDialogue)
            { Owner = this };
            frm.Show();
            this.txtEntryCall.Focus();
        }

        if (Variables.ShowSeparateDXFormOnStart && lvDXSpot.Visible)  // show the other DX form by default on startup
        {
            this.ShowSeparateDXForm();
        }

        if (Variables.DisplayDXSpotsSumGraphOnStartUp)  // show the DX Spots Sum Graph on startup
        {
            // Reuses the menu handler, passing along this timer's sender and event args.
            this.dXSpotsSummaryGraphToolStripMenuItem_Click(sender, e);
            this.txtEntryCall.Focus();
        }

        lblDialogue.Text = "Ready to begin!  Please select a mode from the menu options!";

        // MainWorker gets the labels it will update from here on.
        MainWorker.OnStartAfterLoad(this, lblDialogue, lblPossibleDuplicates, lblOperatingTime, lblBand, lblMode, lblRecentContacts, lblScore);
    }
}


/// <summary>
/// Classifies one spot and returns "Needed Country!", "Needed Section!", "Section Worked" or an
/// empty string, playing sounds and recolouring labels along the way. Only spots that
/// BandFromFrequency puts on "10" and whose frequency parses to a positive number are examined.
/// Everything else returns empty, and so does any exception.
/// </summary>
private string NeededSpotCheck(VariablesDXSpotRecord dx)
{
    try
    {
        if (BandSectionStateLookup.BandFromFrequency(dx.dxFrequency) == "10")
        {
            double df = 0;
            double.TryParse(dx.dxFrequency, out df);
            if (df > 0)
            {
                bool foundit = false;

                // Spots from the five listed QTHs are never treated as needed countries. For other
                // QTHs, a frequency above 28.3 is checked against the phone list and one at or
                // below it against the CW list. For example, 28.450 with a QTH missing from
                // OtherMultipliersDXPH returns "Needed Country!".
                if (dx.dxQTH != "USA" && dx.dxQTH != "Canada" && dx.dxQTH != "Alaska" && dx.dxQTH != "Hawaii" && dx.dxQTH != "Mexico")
                {
                    if (df > 28.3)
                    {
                        if (!(OtherMultiplierLists.OtherMultipliersDXPH.Contains(dx.dxQTH)))
                        {
                            foundit = true;
                        }
                    }
                    else 
                    {
                        if (!(OtherMultiplierLists.OtherMultipliersDXCW.Contains(dx.dxQTH)))
                        {
                            foundit = true;
                        }
                    }

                    if (foundit)
                    {
                        if (MainWorker.telnetWorker.PlayNeededSpotAudio())
                        {
                            FormFunctions.SetTextToControl(this, lblDialogue, "Needed Country!\r\n" + dx.dxCall + ": " + dx.dxFrequency, 0, true);
                            MainWorker.PlayNeededSpotSound();
                        }
                        // The needed-country result is returned even when needed-spot audio is
                        // off; only the dialogue text and the sound depend on that setting.
                        return "Needed Country!";
                    }

                }

                string comments = dx.dxComments.ToUpper();

                // IndexOf matches substrings, so any comment containing NEED, SPOT, POST, PSE or
                // PLEASE, including inside longer words, ends the check with an empty result and
                // no DX sound.
                if (comments.IndexOf("NEED") > -1 || comments.IndexOf("SPOT") > -1 || comments.IndexOf("POST") > -1 || comments.IndexOf("PSE") > -1 || comments.IndexOf("PLEASE") > -1)
                {
                    return "";  // this is a general spot, not a special spot
                }

                bool sectionMultiplier = false;  // for Sweepsstakes etc.  If not a sectionMultiplier, no need for labels or sound

                // check for needed section in comments
                for (int i = 0; i < MainWorker.SectionCounter; i++)
                {
                    // Sections are tried in counter order, and the first abbreviation
                    // InStringSpaceBeginningEndCheck finds in the comments decides the result, so
                    // later sections are never examined for this spot.
                    if (StringFunctions.InStringSpaceBeginningEndCheck(comments, MainWorker.lblSecAbbr[i]))
                    {
                        if (df > 28.3)
                        {
                            if (!(OtherMultiplierLists.OtherMultipliersSecPH.Contains(MainWorker.lblSecAbbr[i])))
                            {
                                sectionMultiplier = true;
                                // The label is recoloured only when the current mode group matches
                                // the sub-band and the label is not already in the worked colour.
                                // sectionMultiplier is set regardless of mode, so the needed
                                // result is still returned.
                                if (RigInterface.PH_CWorDig(Variables.currentMode) == "PH" && MainWorker.lblSecCtl[i].ForeColor != Variables.MultiplierColorWorked)
                                {
                                    // check only for needed, PH/SSB
                                    MainWorker.lblSecCtl[i].ForeColor = Variables.MultiplierColorNeededSpot;
                                }
                            } 
                        }
                        else
                        {
                            if (!(OtherMultiplierLists.OtherMultipliersSecCW.Contains(MainWorker.lblSecAbbr[i])))
                            {
                                sectionMultiplier = true;
                                if (RigInterface.PH_CWorDig(Variables.currentMode) == "CW" && MainWorker.lblSecCtl[i].ForeColor != Variables.MultiplierColorWorked)
                                {
                                    // check only for needed CW
                                    MainWorker.lblSecCtl[i].ForeColor = Variables.MultiplierColorNeededSpot;
                                }
                            }
                        }


                        // sectionMultiplier is true only when the abbreviation is absent from the
                        // matching sub-band's list. A section found in that list returns "Section
                        // Worked" and plays the DX sound instead.
                        if (sectionMultiplier)
                        {
                            if (MainWorker.telnetWorker.PlayNeededSpotAudio())
                            {
                                FormFunctions.SetTextToControl(this, lblDialogue, "Needed Spot: " + MainWorker.lblSecAbbr[i] + "!\r\n" + dx.dxCall + ": " + dx.dxFrequency + "\r\n\r\nClick the section label " + MainWorker.lblSecAbbr[i] + " to tune your rig automatically!", 0, true);
                                MainWorker.PlayNeededSpotSound();
                            }
                            return "Needed Section!";
                        }
                        else
                        {
                            if (MainWorker.telnetWorker.PlayDXAudio())
                            {
                                MainWorker.PlayDXSound();
                            }
                            return "Section Worked";
                        }
                    }
                }  // end for

                // else it is not a section so just play a DX sound

                if (MainWorker.telnetWorker.PlayDXAudio())
                {
                    // Reached when no section abbreviation matched. The DX sound plays, but the
                    // method still returns an empty string.
                    MainWorker.PlayDXSound();
                }
            }
        }

        return "";
    }
    catch
    {
        return "";
    }
}

/// <summary>
/// Reverts the first section label, in counter order, whose abbreviation appears in the uppercased
/// text and which is still in the needed-spot colour, setting it back to the remaining colour.
/// Labels in any other colour, such as worked, are left alone, and at most one label changes per
/// call.
/// </summary>
private void RemoveOldSpotCheck(string t)
{
    t = t.ToUpper();
    for (int i = 0; i < MainWorker.SectionCounter; i++)
    {
        if (StringFunctions.InStringSpaceBeginningEndCheck(t, MainWorker.lblSecAbbr[i]) && MainWorker.lblSecCtl[i].ForeColor == Variables.MultiplierColorNeededSpot)
        {
            MainWorker.lblSecCtl[i].ForeColor = Variables.MultiplierColorRemaining;
            return;
        }
    }
}

/// <summary>
/// Walks DXSpotslist from the end, so the spot latest in list order wins. The first spot whose
/// comments contain the section and whose frequency parses fills the call field with the caret at
/// the end and updates the dialogue. It retunes the rig only while the rig is being polled. Spots
/// with unparseable frequencies are skipped, and no match changes nothing.
/// </summary>
private void TuneToLastSpotAfterLblSectionClick(string sec)
{
    for (int i = DXSpotslist.Count - 1; i > -1; i--)
    {
        if (StringFunctions.InStringSpaceBeginningEndCheck(DXSpotslist[i].dxComments.ToUpper(), sec))
        {
            double df = 0;
            if (double.TryParse(DXSpotslist[i].dxFrequency, out df))
            {
                txtEntryCall.Text = DXSpotslist[i].dxCall;
                txtEntryCall.Focus();
                txtEntryCall.SelectionLength = 0;
                txtEntryCall.SelectionStart = txtEntryCall.TextLength;
                lblDialogue.Text = DXSpotslist[i].dxCall + ": " + sec + " on " + DXSpotslist[i].dxFrequency + "!";
                // Lets the dialogue label repaint before the rig frequency change runs.
                Application.DoEvents();
                if (RigInterface.PollingRig)
                {
                    RigInterface.ChangeFrequency(df, true, false);
                }
                return;
            }
        }
    }
}

/// <summary>
/// Uses the same newest-first search as the tune helper but only writes the spot into the
/// possible-duplicates label. No match leaves the label's text as it was, and exceptions are
/// swallowed.
/// </summary>
private void DisplaySpotOnMouseHover(string sec)
{
    try
    {
        for (int i = DXSpotslist.Count - 1; i > -1; i--)
        {
            if (StringFunctions.InStringSpaceBeginningEndCheck(DXSpotslist[i].dxComments.ToUpper(), sec))
            {
                double df = 0;
                if (double.TryParse(DXSpotslist[i].dxFrequency, out df))
                {
                    lblPossibleDuplicates.Text = DXSpotslist[i].dxCall + ": " + sec + " on " + DXSpotslist[i].dxFrequency + "!";
                    return;
                }

            }
        }
    }
    catch
    { }

}

private void lvDXSpot_SelectedIndexChanged(object sender, EventArgs e)
{

}

/// <summary>
/// An information box appears only when duplicates are being enabled. Either way, the resulting
/// check state is copied into MainWorker.AllowDuplicates.
/// </summary>
private void allowDuplicatesToolStripMenuItem_Click(object sender, EventArgs e)
{
    if (allowDuplicatesToolStripMenuItem.Checked)
    {
        allowDuplicatesToolStripMenuItem.Checked = false;
    }
    else
    {
        allowDuplicatesToolStripMenuItem.Checked = true;
        MessageBox.Show("With Allow Duplicates enabled, you will still be alerted to duplicates, but you will be able to log them from the main form." + "\r\n" + "\r\n", "Allow Duplicates Enabled", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
    }

    MainWorker.AllowDuplicates = allowDuplicatesToolStripMenuItem.Checked;
}

private void cWSetupToolStripMenuItem_Click(object sender, EventArgs e)
{
    // Sending is stopped and the CW port closed before the setup form is created, so no
    // transmission is in progress while it is open.
    CW.StopSendingNow();
    CW.ClosePort();
    var frmcw = new frmCW();
    frmcw.Show();
}

/// <summary>
/// In CW mode, with a rig other than "None" selected and polled, an F1String of at least three
/// characters starting with "RI:" goes to APIProcessCWCommands. The length check keeps Substring
/// from throwing on short strings. Otherwise LooptimerDelay is switched off and, in CW mode, the
/// buffer is sent. Exceptions are ignored.
/// </summary>
private void CWtimerDelay_Tick(object sender, EventArgs e)
{
    try
    {
        // waiting for serial port response for CW speed, etc. so cancel the loop and restart it at the top, 
        // only if using a supported rig via API

        if (Variables.currentMode == "CW" && RigInterface.RigName != "None" && RigInterface.PollingRig && CW.F1String.Length > 2 && CW.F1String.Substring(0, 3) == "RI:")
        {
            CW.APIProcessCWCommands(CW.F1String);
            Application.DoEvents();
        }
        else
        {
            // no radio serial command

            LooptimerDelay.Enabled = false;
            if (Variables.currentMode == "CW")
            {
                // Keying option 3 uses the winkey status timer to follow sending, unless the send failed.
                if (CW.SendBuffer(CW.F1String, lblSmallDialogue) && CW.KeyingOption == 3)  // winkey internal interval timer
                {
                    // The winkey status timer starts only when SendBuffer reports success and
                    // keying option 3 is in use.
                    tmrWinkeyStatus.Enabled = true;
                }
            }
        }
    }
    catch
    {

    }
}

private void txtEntryRSTS_TextChanged(object sender, EventArgs e)
{
    // Keeps CW.RSTSentField in step with the RST-sent box on every edit.
    CW.RSTSentField = txtEntryRSTS.Text;
}

private void label3_Click(object sender, EventArgs e)
{

}

private void phoneSetupToolStripMenuItem_Click(object sender, EventArgs e)
{
    frmPhone frmphone = new frmPhone();
    frmphone.Show();
}

private void txtEntryOther7_TextChanged(object sender, EventArgs e)
{

}

private void WMPlayer_Enter(object sender, EventArgs e)
{

}

private void setupToolStripMenuItem_Click(object sender, EventArgs e)
{
    ShowSetupForm();
}

/// <summary>
/// Shows the contest setup form modally with the log timer paused, then rebuilds the exchange
/// labels. It forces the mode when ModeForThisContest is "CW", "SSB" or "RTTY" and ignores other
/// values. The mode is set before the band reset, and the score labels are refreshed last.
/// </summary>
private void ShowSetupForm()
{
    frmSetupSpecific frmsetup = new frmSetupSpecific();
    fileTimer.Enabled = false;
    frmsetup.ShowDialog();
    PopulateExchangeLabels();  // reset the labels as they should be in case user switched contests

    if (Variables.ModeForThisContest.Length > 0)
    {
        // force right mode
        var s = lblMode;
        EventArgs e = null;
        if (Variables.ModeForThisContest == "CW")
        {
            mnuModeCW_Click(s, e);
        }

        if (Variables.ModeForThisContest == "SSB")
        {
            mnuModePH_Click(s, e);
        }

        if (Variables.ModeForThisContest == "RTTY")
        {
            mnuModeDIG_Click(s, e);
        }
    }

    // Every close of the setup form resets the band to 10 and reruns the band-change formatting,
    // whatever band was active before.
    Variables.currentBand = "10";  // 10M by default on start in this app
    mnuBandChangeActions();  // fire off the band change routine to formatting the controls, etc. as if from the menu item
    UpdateScoreLabels();  // update the score if SCP might have been recently turned on or off

    fileTimer.Enabled = true;

}

/// <summary>
/// With DX spotting enabled or a form size other than 1, only an advice box is shown. Otherwise,
/// and only if CheckFormWidthAndHeight passes, the colour dialog runs modally with the log timer
/// paused. Colours, fonts and worked-section colouring are then reapplied in that order.
/// </summary>
private void colorsToolStripMenuItem_Click(object sender, EventArgs e)
{
    if (MainWorker.telnetWorker.TelnetEnabled() || Variables.userFormSize != 1)
    {
        MessageBox.Show("For best font size selection results, please first disable DX Spots and set your form size to 100% from the Settings > Appearance menu options.  Then restart this software and adjust the font to your preference.", "Please Disable DX Spotting and Set Form Size to 100% for Best Results", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
    }
    else
        if (CheckFormWidthAndHeight())
    {
        fileTimer.Enabled = false;
        frmColorSelect frmcolorselect = new frmColorSelect();
        frmcolorselect.ShowDialog();
        txtEntryCall.Focus();
        AssignColors(true);
        UpdateCustomizedColorsAndFonts();
        ColorSectionsWorkedOnLoad();
        fileTimer.Enabled = true;
    }

}

/// <summary>
/// Copies the stored colours and fonts onto both list views and the form. The focused text box is
/// given the active background colour so the highlight survives the repaint.
/// </summary>
private void UpdateCustomizedColorsAndFonts()
{
    listView1.ForeColor = Variables.MainListForecolor;
    listView1.BackColor = Variables.MainListBackcolor;
    listView1.Font = Variables.MainListFont;
    lvDXSpot.ForeColor = Variables.DXListForecolor;
    lvDXSpot.BackColor = Variables.DXListBackcolor;
    lvDXSpot.Font = Variables.DXListFont;
    this.BackColor = Variables.FormColor;
    if (this.ActiveControl is TextBox)
    {
        this.ActiveControl.BackColor = Variables.ActiveTextBoxBackColor;
    }

}

/// <summary>
/// A left click moves up one band; any other button moves down.
/// </summary>
private void lblBand_MouseClick(object sender, MouseEventArgs e)
{
    if (e.Button == MouseButtons.Left)
    {
        IncrementBandUp();
    }
    else
    {
        IncrementBandDown();
    }
}

/// <summary>
/// Cycles upward through 160, 80, 60, 40, 30, 20, 17, 15, 12, 10, 6, 2, 1.25, 70, 33, 23, 13, 9,
/// 6cm and 3, wrapping from 3 back to 160. A band value not in this list matches no case, and
/// nothing changes.
/// </summary>
private void IncrementBandUp()
{
    var s = lblBand;
    EventArgs ev = null;

    switch (Variables.currentBand ?? "")
    {
        case "160":
            {
                mnuBand80_Click(s, ev);
                break;
            }

        case "80":
            {
                mnuBand60_Click(s, ev);
                break;
            }

        case "60":
            {
                mnuBand40_Click(s, ev);
                break;
            }

        case "40":
            {
                mnuBand30_Click(s, ev);
                break;
            }

        case "30":
            {
                mnuBand20_Click(s, ev);
                break;
            }

        case "20":
            {
                mnuBand17_Click(s, ev);
                break;
            }

        case "17":
            {
                mnuBand15_Click(s, ev);
                break;
            }

        case "15":
            {
                mnuBand12_Click(s, ev);
                break;
            }

        case "12":
            {
                mnuBand10_Click(s, ev);
                break;
            }

        case "10":
            {
                mnuBand6_Click(s, ev);
                break;
            }

        case "6":
            {
                mnuBand2_Click(s, ev);
                break;
            }

        case "2":
            {
                mnuBand125_Click(s, ev);
                break;
            }

        case "1.25":
            {
                mnuBand70_Click(s, ev);
                break;
            }

        case "70":
            {
                mnuBand33_Click(s, ev);
                break;
            }

        case "33":
            {
                mnuBand23_Click(s, ev);
                break;
            }

        case "23":
            {
                mnuBand13_Click(s, ev);
                break;
            }

        case "13":
            {
                mnuBand9_Click(s, ev);
                break;
            }

        case "9":
            {
                mnuBand6cm_Click(s, ev);
                break;
            }

        case "6cm":
            {
                mnuBand3_Click(s, ev);
                break;
            }

        case "3":
            {
                mnuBand160_Click(s, ev);
                break;
            }
    }
}

/// <summary>
/// The reverse of IncrementBandUp: each band steps to the one before it, and 160 wraps around to 3.
/// </summary>
private void IncrementBandDown()
{
 var s = lblBand;
    EventArgs ev = null;

    switch (Variables.currentBand ?? "")
    {
        case "160":
            {
                mnuBand3_Click(s, ev);
                break;
            }

        case "80":
            {
                mnuBand160_Click(s, ev);
                break;
            }

        case "60":
            {
                mnuBand80_Click(s, ev);
                break;
            }

        case "40":
            {
                mnuBand60_Click(s, ev);
                break;
            }

        case "30":
            {
                mnuBand40_Click(s, ev);
                break;
            }

        case "20":
            {
                mnuBand30_Click(s, ev);
                break;
            }

        case "17":
            {
                mnuBand20_Click(s, ev);
                break;
            }

        case "15":
            {
                mnuBand17_Click(s, ev);
                break;
            }

        case "12":
            {
                mnuBand15_Click(s, ev);
                break;
            }

        case "10":
            {
                mnuBand12_Click(s, ev);
                break;
            }

        case "6":
            {
                mnuBand10_Click(s, ev);
                break;
            }

        case "2":
            {
                mnuBand6_Click(s, ev);
                break;
            }

        case "1.25":
            {
                mnuBand2_Click(s, ev);
                break;
            }

        case "70":
            {
                mnuBand125_Click(s, ev);
                break;
            }

        case "33":
            {
                mnuBand70_Click(s, ev);
                break;
            }

        case "23":
            {
                mnuBand33_Click(s, ev);
                break;
            }

        case "13":
            {
                mnuBand23_Click(s, ev);
                break;
            }

        case "9":
            {
                mnuBand13_Click(s, ev);
                break;
            }

        case "6cm":
            {
                mnuBand9_Click(s, ev);
                break;
            }

        case "3":
            {
                mnuBand6cm_Click(s, ev);
                break ;
             }

    }

}

/// <summary>
/// Handled on MouseDown: the left button steps the mode up, and any other button steps it down.
/// </summary>
private void lblMode_MouseDown(object sender, MouseEventArgs e)
{
    if (e.Button == MouseButtons.Left)
    {
        IncrementModeUp();
    }
    else
    {
        IncrementModeDown();
    }
}

/// <summary>
/// Toggles between CW and PH, with DIG moving to CW. Since neither direction ever produces DIG,
/// digital mode is reachable only through the menu or the setup form.
/// </summary>
private void IncrementModeUp()
{
    var s = lblMode;
    EventArgs ev = null;
    switch (RigInterface.PH_CWorDig(Variables.currentMode))
    {
        case "CW":
            {
                mnuModePH_Click(s, ev);
                break;
            }

        case "PH":
            {
                mnuModeCW_Click(s, ev);
                break;
            }

        case "DIG":
            {
                mnuModeCW_Click(s, ev);
                break;
            }
    }

}

/// <summary>
/// Also toggles between CW and PH, but DIG moves to PH here. Any other value from PH_CWorDig leaves
/// the mode unchanged.
/// </summary>
private void IncrementModeDown()
{
    var s = lblMode;
    EventArgs ev = null;
    switch (RigInterface.PH_CWorDig(Variables.currentMode))
    {
        case "CW":
            {
                mnuModePH_Click(s, ev);
                break;
            }

        case "PH":
            {
                mnuModeCW_Click(s, ev);
                break;
            }

        case "DIG":
            {
                mnuModePH_Click(s, ev);
                break;
            }
    }
}

/// <summary>
/// Toggles PostContestMode. The date and time-on boxes, their labels and the menu check mark are
/// shown or hidden together so they always match the flag.
/// </summary>
private void postContestModeToolStripMenuItem_Click(object sender, EventArgs e)
{
    if (!PostContestMode)
    {
        PostContestMode = true;
        txtEntryDate.Visible = true;
        txtEntryTimeOn.Visible = true;
        lblEntryDate.Visible = true;
        lblEntryTimeOn.Visible = true;
        postContestModeToolStripMenuItem.Checked = true;
    }
    else
    {
        PostContestMode = false;
        txtEntryDate.Visible = false;
        txtEntryTimeOn.Visible = false;
        lblEntryDate.Visible = false;
        lblEntryTimeOn.Visible = false;
        postContestModeToolStripMenuItem.Checked = false;
    }
}

private void txtEntryDate_TextChanged(object sender, EventArgs e)
{

}

private void txtEntryTimeOn_TextChanged(object sender, EventArgs e)
{
}

/// <summary>
/// Backspace is let through unfiltered. Other keys go through the generic handler first, and the
/// date-time filter runs only if KeyChar is still non-zero afterwards.
/// </summary>
private void txtEntryDate_KeyPress(object sender, KeyPressEventArgs e)
{
    if (e.KeyChar == 8)
    {
        return;
    }

    ThisFormTxtEntryKeypressGeneric(sender, e);
    if (e.KeyChar > '\0')
    {
        StringFunctions.NumberForceDateTime(e, true);
    }

}

private void txtEntryTimeOn_KeyPress(object sender, KeyPressEventArgs e)
{
    if (e.KeyChar == 8)
    {
        return;
    }

    ThisFormTxtEntryKeypressGeneric(sender, e);
    if (e.KeyChar > '\0')
    {
        StringFunctions.NumberForceDateTime(e, true);
    }
}

/// <summary>
/// An empty date is accepted. A non-empty invalid one pulls focus back to the box before the
/// warning appears.
/// </summary>
private void txtEntryDate_Leave(object sender, EventArgs e)
{
    if (txtEntryDate.TextLength > 0 && !StringFunctions.CheckValidDateTime(txtEntryDate.Text))
    {
        txtEntryDate.Focus();
        MessageBox.Show(txtEntryDate.Text + " is an invalid date format.", "Invalid Date Format", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
    }
}

/// <summary>
/// An empty date box is prefilled from the last logged QSO, or with today's UTC date as yyyy/MM/dd
/// when the log is empty. The whole text is then selected so typing replaces it.
/// </summary>
private void txtEntryDate_Enter(object sender, EventArgs e)
{
    if (txtEntryDate.TextLength == 0)
    {
        if (QSOList.QSOlist.Count > 0)
        {
            txtEntryDate.Text = QSOList.QSOlist[QSOList.QSOlist.Count - 1].fldDateStr;
        }
        else
        {
            txtEntryDate.Text = DateTime.UtcNow.ToString("yyyy/MM/dd");
        }
    }
    txtEntryDate.SelectionLength = txtEntryDate.TextLength;
    txtEntryDate.SelectionStart = 0;
}

/// <summary>
/// Same prefill rule as the date box, using the last QSO's time-on or the current UTC time as
/// HH:mm, with the text selected for overwrite.
/// </summary>
private void txtEntryTimeOn_Enter(object sender, EventArgs e)
{
    if (txtEntryTimeOn.TextLength == 0)
    {
        if (QSOList.QSOlist.Count > 0)
        {
            txtEntryTimeOn.Text = QSOList.QSOlist[QSOList.QSOlist.Count - 1].fldTimeOnStr;
        }
        else
        {
            txtEntryTimeOn.Text = DateTime.UtcNow.ToString("HH:mm");
        }

    }
    txtEntryTimeOn.SelectionLength = txtEntryTimeOn.TextLength;
    txtEntryTimeOn.SelectionStart = 0;
}

/// <summary>
/// The current interval is shown in whole seconds through integer division, so 60000 ms shows "60".
/// Entries from 5 to 60 set the interval, for example 30 becomes 30000 ms. Any other positive
/// number keeps the old interval but still copies it into MainWorker.RefreshRate. Zero, negative or
/// non-numeric input changes neither value.
/// </summary>
private void refreshRateToolStripMenuItem_Click(object sender, EventArgs e)
{
    fileTimer.Enabled = false;
    string seconds = (fileTimer.Interval / 1000).ToString("N0");
    SystemSounds.Asterisk.Play();
    InputBox.Display("Refresh Rate", "The refresh rate determines how often your log file is checked to see if another client has updated it.  If so, the new data is loaded." + "\r\n" + "\r\n" + "Your log file is also checked for new entries from all clients and updated each time you enter a contact." + "\r\n" + "\r\n" + "For fast entry response and crisp CW, the check is temporarily suspended while there are any characters in the Call field" + "\r\n" + "or while you are transmitting CW from the software." + "\r\n" + "\r\n" + "High refresh rates require more overhead and increase network traffic, so select a longer duration if you notice a lag on your system." + "\r\n" + "\r\n" + "A 60 second refresh rate is fine in most cases." + "\r\n" + "\r\n" + "Please enter your desired refresh rate interval in seconds (between 60 and 5).", ref seconds);
    int i = 0;
    int.TryParse(seconds, out i);
    if (i > 0)
    {
        if (i > 4 && i < 61)
        {
            fileTimer.Interval = i * 1000;
        }

        MainWorker.RefreshRate = fileTimer.Interval;
    }


    fileTimer.Enabled = true;
}
}
