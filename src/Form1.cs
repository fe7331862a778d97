/*
 * Drives the main contest-logging window: the entry boxes are checked by PreLogCheck, turned into
 * a VariablesQSORecord by LogContact, and then either added at once through AddContactToLog or
 * sent to the log server, whose echo comes back through ContactFromServer. The shared log is
 * QSOList.QSOlist. The CW, PH and DIG counts and the multiplier lists are kept in step with it one
 * contact at a time (AddContactToLog) or by a full rebuild (RecountLog) after a delete or reload.
 * Section labels found on the form at load time are indexed in MainWorker's parallel arrays, which
 * validation, tooltips and hover text read back. A one-second timer updates the clocks, the rig
 * frequency and the wait for a server echo; a minute timer updates the rate labels; and a file
 * timer reloads the log when its file stamp changes.
 */
namespace ZalleDor
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.Serialization.Formatters.Binary;
    using System.Speech.Synthesis;
    using System.Windows.Forms;
    using System.Drawing;
    using CefSharp.WinForms;
    using System.Media;
    using System.Net;
    using System.Net.Http;
    using Newtonsoft.Json;
    using System.IO.Ports;
    using System.Net.Sockets;
    using System.Net.NetworkInformation;
    using System.Linq;
    using CefSharp;
    using System.Security.Policy;

    public partial class Form1 : Form
	{
		/// <summary>
		/// Runs the lookups for a typed call when focus leaves the call box: previous name and
		/// section, optional match list, default RSTs, dupe warning, history lookup, Canadian
		/// section, and the entity and call-tab checks in that order.
		/// </summary>
		public void txtEntryCall_Leave(object sender, EventArgs e)
		{
            // When the form's active control is one of these named controls, the lookups are
            // skipped, so clicking the list, the log or clear buttons, the menu or the spot list
            // doesn't fill fields or show a dupe warning first. The test is by control name, so
            // renaming one of these controls on the form drops it from the check.
            if (this.ActiveControl.Name == "listView1" || this.ActiveControl.Name == "btnLogContact"
                 || this.ActiveControl.Name == "menuStrip1" || this.ActiveControl.Name == "lvDXSpot"
                    || this.ActiveControl.Name == "btnFind" || this.ActiveControl.Name == "btnClear"
                      || this.ActiveControl.Name == "btnSpotLast")
            {
                return;
            }

            // Nothing is looked up for an empty call box.
            if (txtEntryCall.TextLength > 0)
			{
                // Runs first, so the later steps see a name and section carried over from an
                // earlier contact with this call; they are only written into boxes that are still
                // empty.
                PreviousContactInfo(txtEntryCall.Text);
				if ( Variables.ListPreviousMatchesOnCallTab )
				{
                    DupeCheck.ListPreviousContacts(txtEntryCall.Text, listView1);
				}
        
                // Puts default RSTs into the RST boxes, and only into boxes that are still empty,
                // so a typed report is kept.
                if (Variables.FillFieldsWhenTabbingFromCall)
                {
                    FillFieldsWhenTabbingFromCallField();                    
                }
		
				// Called for its side effect alone: on a dupe it writes the DUPE warning into
				// lblPossibleDuplicates. The count it returns is ignored here; PreLogCheck uses it
				// to block the entry.
				DupeCheckForm1TabFromCall();

                // One TextBox that is never added to the form fills every LookupCall slot whose
                // result isn't wanted. The only form controls LookupCall is given are lblDialogue,
                // txtEntryNameR and txtEntrySpcNum.
                TextBox tb = new TextBox();
				HistoryFile.LookupCall(txtEntryCall.Text, lblDialogue, tb, tb, tb, tb, tb, txtEntryNameR, tb, tb, txtEntrySpcNum, tb, tb, tb, tb, tb, tb, tb,tb,0);

				HistoryFile.NameForDialogue(txtEntryNameR, lblDialogue, txtEntryCall.Text);

				// A section is derived from the prefix only when none was typed or carried over
				// and the country text is exactly "Canada". txtEntryPrefix was already set by
				// txtEntryCall_TextChanged.
				if ( txtEntrySpcNum.TextLength == 0 && txtEntryCall.TextLength > 0 && txtEntryCountryWorked.Text == "Canada")
				{
					txtEntrySpcNum.Text = BandSectionStateLookup.CanadianSectionFromCall(txtEntryPrefix.Text, 1);
				}

                CompanionLogClient.CheckMasterFileForEntity(txtEntryCountryWorked.Text, lblDialogue, "COUNTRYWORKED");

                MainWorker.CallTab(txtEntryCall, lblDialogue, lblPossibleDuplicates, lblSmallDialogue); 
                {
					//gotta love it....
					if ( txtEntryCall.Text == "FENVIDEX")
					{
						System.Media.SystemSounds.Beep.Play();
						lblDialogue.BackColor = Color.LightCyan;
						lblDialogue.Text = "FENVIDEX, Alex, wrote this software!  Please say hi!";
					}
				}
			}
		}
        private void txtDXSpotting_TextChanged(object sender, EventArgs e)
        {
         
        }

        /// <summary>
        /// These option controls send focus straight back to the call box on entry, so tabbing or
        /// clicking through them never leaves keyboard input off the call box.
        /// </summary>
        private void radioButtonLast20_Enter(object sender, EventArgs e)
        {
            txtEntryCall.Focus();
        }

        private void radioButtonAl_Enter(object sender, EventArgs e)
        {
            txtEntryCall.Focus();
        }

        private void chkAnyPortionOfCall_Enter(object sender, EventArgs e)
        {
            txtEntryCall.Focus();
        }
        /// <summary>
		/// Handles ticking of the internal clock - 1s interval
		/// </summary>
		private void tmrSecond_Tick(object sender, EventArgs e)
		{
            // Everything in the tick sits in one try, so an exception is shown in lblDialogue and
            // the timer goes on ticking the next second.
            try
            {
                
                UpdateClocks();

                DisplayFrequencyIfPolling();

                // The main list is rebuilt only when all of these hold: TCP networking is on,
                // NeedToList is set (ContactFromServer sets it), no call is being typed, no
                // listing is already running, and no row is selected (btnDelete is visible only
                // while a row is selected, and relisting would drop that selection).
                if (NetworkLogging.TCPNetworkLogging && MainWorker.NeedToList && txtEntryCall.TextLength == 0 && !MainWorker.ListingNow
                        && !btnDelete.Visible)
                {
                    // The file timer is held off while the list is rebuilt so that a reload can't
                    // run in the middle of it. The finally turns it back on even when the listing
                    // throws.
                    fileTimer.Enabled = false;
                    try
                    {
                        MainWorker.ListCallsInMainList(this, listView1, -1);
                    }
                    finally
                    {
                        fileTimer.Enabled = true;
                    }
                }

                // TrackOperatingTime is set only at the end of Form1_Load, so seconds count from
                // the moment the form is fully loaded.
                if (TrackOperatingTime)
                {
                    // Goes up by one each tick, so it counts roughly elapsed seconds of operating.
                    MainWorker.ContestSecondsElapsed++;

                    UpdateTotalOperatingTime();
                }

                //NOTE: initial implementation does not allow keyboard CW mode when running by keyboarding to NIST.
                //Also, NCCC sprint allows it during a sprint, but not while the server to client hand shake is active
                if (CW.KeyingOption == 3 && Variables.currentMode == "CW" && lblSmallDialogue.Visible && Winkey.WKStatus == 0)
                {
                            if (CW.keyboardSending == false)
                            {
                                 FormFunctions.SetControlVisibility(this, lblSmallDialogue, false);
                            }
                 
                    FormFunctions.SetTextToControl(this, lblSmallDialogue, "Press F12 to exit keyboard CW.", 0, true);
                }

                // Runs each second to time out a TCP entry that the server hasn't echoed yet.
                CheckTCPEntryVerification();
            }

            catch (Exception ex)
            {
                FormFunctions.SetTextToControl(this, lblDialogue, ex.Message, 0, true);
            }
            
		}

        private void UpdateClocks()
        {
            // Both the local and UTC clock labels are updated by MainWorker.UpdateClocks.
            MainWorker.UpdateClocks(lblTimeRegular, lblAMPM, lblTimeUTC, label5);
        }
        
        private void UpdateTotalOperatingTime()
        {
            // The elapsed-seconds counter becomes a TimeSpan for formatting. For example, 3725
            // seconds is 1 hour, 2 minutes and 5 seconds.
            TimeSpan timeSpan = new TimeSpan(0, 0, MainWorker.ContestSecondsElapsed);

            lblOperatingTime.Text = StringFunctions.FormatElapsedTime(timeSpan);
        }

        /// <summary>
        /// Keeps the frequency label shown exactly while the rig is polled, and copies the polled
        /// frequency into it.
        /// </summary>
        private void DisplayFrequencyIfPolling()
        {
            //turn off when polling is off
        
            if (lblUserFrequency.Visible && !RigInterface.PollingRig)
            {
                // Hides the label once polling stops, so a stale frequency isn't left on screen.
                lblUserFrequency.Visible = false;
            }

            if (RigInterface.PollingRig)
            {
                if (!lblUserFrequency.Visible)
                {
                    lblUserFrequency.Visible = true;
                }
               
                //at least try to execute this...if the rigInterface class variable cannot be updated
                //because the rig control program thread isn't finished executing, then the display
                //just won't get updated this time slice
                if (RigInterface.strFrequency != lblUserFrequency.Text)
                {
                    FormFunctions.SetTextToControl(this, lblUserFrequency, RigInterface.strFrequency, 0, true);
                }
            }
        }

        //when networking, the second thread can actively be sending log lines to the server.
        //once the keyer thread gets the current log line, do not accept anymore entries until part of the list
        //is updated again to denote that the server successfully processed the previous entry.  Caution the operator
        //that the server maybe requires more repetitive confirmations of the entry if the server is either
        //under versed, or too slow to process the requests and the entry needs to be confirmed again.
        private void CheckTCPEntryVerification()
        {
            // Counts only while an entry sent to the server is waiting for its echo. LogContact
            // sets TCPEntryVerified false and resets the counter to 0.
            if (NetworkLogging.TCPNetworkLogging && TCPEntryVerified == false)
            {
                TCPSecondsElapsedForVerification++;

                // The counter rises once per one-second tick, so the check first passes on the
                // fifth tick after sending: 1, 2, 3, 4 stay under, and 5 > 4 fires the timeout.
                if ( TCPSecondsElapsedForVerification > 4)
                {
                    // The counter is reset and the gate reopened before the message is shown, so
                    // LogContact accepts a new entry again once the dialog is closed.
                    TCPSecondsElapsedForVerification = 0;
                    TCPEntryVerified = true; //return this to normal so the user is not locked out from logging
                    SystemSounds.Beep.Play();
                    // LogContact cleared the boxes after sending, so the unconfirmed call is put
                    // back into the call box for another try.
                    txtEntryCall.Text = LastEnteredCall; //restore the last entered call in the txtbox
                    FormFunctions.SetTextToControl(this, lblDialogue, "The server is taking an unexpectedly long time to process your last entry.  If the contact does not appear in your Recent Contacts list above, please check the server and then try entering the contact again.", 0, true);
                    MessageBox.Show("The server is taking an unexpectedly long time to process your last entry.  If the contact does not appear in your Recent Contacts list above, please check the server and then try entering the contact again.\r\n\r\nIf you continue to have trouble with the server, try using a PC with a faster processor for your server and make sure that there aren't any programs such as virus protection software blocking the TCP ports or adding unnecessary encryption overhead.  Also, for faster performance, make sure that your server is hosting your log file on its local hard drive, not over the network.\r\n\r\nIf that doesn't correct the problem, switch to the File Share networking option by clicking Settings > Network from the menu options and following the directions on the form that appears.", "Server Failed to Respond.", MessageBoxButtons.OK, MessageBoxIcon.Information);

                }
            }
        }

		private void PopulateExchangeLabels()
		{
            // The operator's own call and section are shown from the loaded settings.
            lblUrCall.Text = Variables.userCall;
            lblUrSec.Text = Variables.userState;
        }

		/// <summary>
		/// Scans the form's top-level controls once at load. The text of each label named lblSec*
		/// becomes a section abbreviation, and each txtEntry* text box gets the shared enter and
		/// leave colour handlers. Controls inside containers are not in this.Controls and are not
		/// scanned.
		/// </summary>
		private void AssignLabelsAndEventsOnLoad()
		{
			//this weird routine essentially assigns the correct labels, not just by names set on the form, but
			//even in the event of changes to the names on the form by the user.

			System.Collections.IEnumerator myEnumerator = this.Controls.GetEnumerator();
			int i = 0;

			while (myEnumerator.MoveNext())
			{
				if (myEnumerator.Current is Label)
				{
					Label l = (Label)myEnumerator.Current;

					// Abbreviation and label go into MainWorker's parallel arrays at the same
					// index i, in the order of this.Controls. Hover and click handlers are
					// attached so that every indexed label shows its name and can fill the section
					// box.
					if ( l.Name.StartsWith("lblSec") )
					{
                        // The abbreviation is stored upper-cased. PreLogCheck matches a typed
                        // section against these stored values with exact string equality.
                        MainWorker.lblSecAbbr[i] = l.Text.ToUpper();
                        MainWorker.lblSecCtl[i] = l;
                        l.MouseMove += new MouseEventHandler(SectionMouseHover);
                        l.MouseClick += new MouseEventHandler(SectionMouseClick);
                        ++i;
					}
				}

				if (myEnumerator.Current is TextBox)
				{
					TextBox t = (TextBox)myEnumerator.Current;

					//add the generic enter and leave events to any entry textbox...not required but make maintenance
					//easier
					if (t.Name.StartsWith("txtEntry"))
					{
						t.Enter += new System.EventHandler(TextEntryGenericEnterEvent);
						t.Leave += new System.EventHandler(TextEntryGenericLeaveEvent);
					}
				}
			}
            // The number of section labels found. SetToolTips, PreLogCheck and
            // LookupFullSectionName loop only to this count.
            MainWorker.SectionCounter = i;
 
        }

		private void AssignColors(bool adjustfonts = true)
		{
            //the background and foreground colors are set for the different form 1 controls needed.
            DarkMode.ColorContestConfigurable(this, listView1, lvDXSpot, adjustfonts);
        }

        private void lblRecentContacts_Click(object sender, EventArgs e)
        {
            // Clicking the recent-contacts label copies the last contact to the clipboard.
            MainWorker.CopyLastContactToClipboard();
        }

        private void ColorSectionsWorkedSingle(string section)
        {
            // Recolours the label of a single section, which AddContactToLog uses after one new
            // contact, instead of repainting every section.
            OtherMultiplierLists.ColorSectionsSingle(this, section);
        }

		private void ColorSectionsWorkedOnLoad()
		{
            // Recolours every section label from the multiplier lists, for load, delete and mode
            // changes.
            OtherMultiplierLists.ColorSectionsOnLoad(this);
	    }

		/// <summary>
		/// Normalises and checks the UTC time-on box when it loses focus.
		/// </summary>
		private void txtEntryTimeOn_Leave(object sender, EventArgs e)
		{
            //only deal with UTC times that get entered, not the local time box anymore
            //only a time that contains a : is accepted
            //need to qualify any other time that is input
            if ( txtEntryTimeOn.TextLength == 4)
            {
                if ( txtEntryTimeOn.Text.IndexOf(":") == -1)
                {
                    //need to add it in
                    txtEntryTimeOn.Text = txtEntryTimeOn.Text.Substring(0, 2) + ":" + txtEntryTimeOn.Text.Substring(2, 2);
                }
            }

            if (txtEntryTimeOn.TextLength > 0)
			{
				// An invalid time sends focus back to the box before the message, so the operator
				// lands on the field to correct. The bad text stays in the box.
				if (!StringFunctions.CheckValidDateTime(txtEntryTimeOn.Text))
				{	
					txtEntryTimeOn.Focus();
                    MessageBox.Show(txtEntryTimeOn.Text + " is an invalid time format.", "Invalid Time Format.", MessageBoxButtons.OK, MessageBoxIcon.Information);
				}
			}
		}
		
		/// <summary>
		/// Recomputes the score from the mode counts and the multiplier total, shows it, and copies
		/// the figures to the web status uploader.
		/// </summary>
		private void UpdateScoreLabels()
		{
            FormFunctions.SetTextToControl(this, lblQSO1, QSOList.QSOlist.Count.ToString("N0"), 0, true);

			int multipliers = OtherMultiplierLists.TotalMultipliers();
			
			// Each CW and each digital contact is worth 4 points and each phone contact 2. For
			// example, 10 CW, 5 PH and 0 DIG give 40 + 10 = 50 points, and with 20 multipliers the
			// score is 50 × 20 = 1,000.
			double points = (MainWorker.CWContactCount * 4) + (MainWorker.PHContactCount * 2) + (MainWorker.DIGContactCount * 4);

            FormFunctions.SetTextToControl(this, lblQSO2, multipliers.ToString("N0"), 0, true);
            FormFunctions.SetTextToControl(this, lblQSO3, points.ToString("N0"), 0, true);
            FormFunctions.SetTextToControl(this, lblQSOPoints, (multipliers * points).ToString("N0"), 0, true);
            
            UpdateTimeLabels();

            MainWorker.TotalScore = Convert.ToDouble(lblQSOPoints.Text);

			// The next serial number is shown through MainWorker.DetermineSerialNumberSent.
			FormFunctions.SetTextToControl(this, lblSerialNext, (MainWorker.DetermineSerialNumberSent(true)), 0, true);

            // The uploader gets the same text as the labels, group separators included.
            WebContestStatusUploader.ValueScore1 = lblQSO1.Text;
            WebContestStatusUploader.ValueScore2 = lblQSO2.Text;
            WebContestStatusUploader.ValueScore3 = lblQSO3.Text;
            WebContestStatusUploader.ValueScore4 = lblQSOPoints.Text;

            WebContestStatusUploader.Q20 = lblQSO20.Text;
            WebContestStatusUploader.Q60 = lblQSO60.Text;

        }
        /// <summary>
        /// Builds the rate labels by walking the log from its last record backwards and timing each
        /// contact against the current system time.
        /// </summary>
        private void UpdateTimeLabels()
        {
            int minutesCounter = 0; //will count down till 60 total minutes for the Q60 line
            int twentyMinsCounter = 0;
            DateTime qsoDateTime = Convert.ToDateTime("1900/01/01");
            // Holds this computer's host name for the "this PC only" filter; LogContact stores the
            // same value in each record's fldComputerName.
            string thisPC = Dns.GetHostName();

            for (int i = QSOList.QSOlist.Count - 1; i > -1; i--)
            {
                // Date and time strings are joined with a space and parsed. A record that doesn't
                // parse is skipped and does not end the walk.
                if (DateTime.TryParse(QSOList.QSOlist[i].fldDateStr + " " + QSOList.QSOlist[i].fldTimeOnStr, out qsoDateTime))
                {
                    // With the menu option checked, only contacts logged from this computer are
                    // counted.
                    if (!qSOsHrRateThisPCOnlyToolStripMenuItem.Checked || 
                            (qSOsHrRateThisPCOnlyToolStripMenuItem.Checked && QSOList.QSOlist[i].fldComputerName == thisPC) )
                    {
                        TimeSpan elapsed = GetAndSetSystemTime.GetCurrentSystemDateAndTimeFormatted() - qsoDateTime;
                        // Whole minutes since the contact, with seconds dropped. For example, 1
                        // day, 0 hours and 5 minutes gives 5 + 0 + 1440 = 1445.
                        int minutesElapsedForThisQSO = elapsed.Minutes + (elapsed.Hours * 60) + (elapsed.Days * 24 * 60);

                        // A contact less than 21 minutes old counts toward the 20-minute rate. A
                        // contact with a future time has a negative elapsed time and counts in
                        // both totals.
                        if (minutesElapsedForThisQSO < 21)
                        {
                            twentyMinsCounter++;

                        }
                        // The walk stops at the first counted contact 61 or more minutes old, so
                        // the 60-minute count relies on the log being in time order with the
                        // newest contacts last.
                        if (minutesElapsedForThisQSO >= 61)
                        {
                            break; //we don't care to look any further back
                        }
                        minutesCounter++;
                    }
                }
            }

            //update the labels
            FormFunctions.SetTextToControl(this, lblQSO20, (twentyMinsCounter * 3).ToString(), 0, true);
            FormFunctions.SetTextToControl(this, lblQSO60, minutesCounter.ToString(), 0, true);

            WebContestStatusUploader.Q20 = lblQSO20.Text;
            WebContestStatusUploader.Q60 = lblQSO60.Text;

        }

		//This is the event handler for the minute timer...it executes every ~60 seconds
		private void tmrMinute_Tick(object sender, EventArgs e)
		{
            // Any exception in the minute tick is swallowed, so the timer keeps running.
            try {
                UpdateTimeLabels();

                // The keep-alive counter only runs when telnet is enabled, its source is a DX
                // cluster and keep-alive is turned on.
                if (MainWorker.telnetWorker.TelnetEnabled() && MainWorker.telnetWorker.TelnetDXDataSource() == (int)Telnet.TelnetDXSource.DXCluster &&
                        MainWorker.telnetWorker.TelnetKeepAliveEnabled())
                {
                    MainWorker.telnetWorker.IncrementKeepAliveCounter(); //this gets reset everytime data is received
                }

                WebContestStatusUploader.MinuteTick();
            }
            catch { }
		}

		/// <summary>
		/// Runs every check that must pass before a contact is logged, in order. It returns false
		/// at the first failure, after leaving a message and usually a beep and focus on the field
		/// at fault.
		/// </summary>
		private bool PreLogCheck()
		{
            // The call is upper-cased here, before the checks and before LogContact copies it into
            // the record.
            txtEntryCall.Text = txtEntryCall.Text.ToUpper();

            if ( !MainWorker.PreLogCheck(txtEntryCall, lblDialogue, lblPossibleDuplicates))
            {
                   return false;
            }

			// Any mode text that PH_CWorDig doesn't class as PH or CW, such as a digital mode, is
			// rewritten to CW. A contact logged through this path is therefore counted as CW or
			// PH.
			if( txtEntryMode.TextLength > 0 && RigInterface.PH_CWorDig(txtEntryMode.Text) != "PH" 
                        && RigInterface.PH_CWorDig(txtEntryMode.Text) != "CW" )
			{
				txtEntryMode.Text = "CW"; //its either that or CW I guess
			}

			// The current mode is forced the same way, so a later empty mode box also falls back
			// to a PH or CW mode.
			if ( RigInterface.PH_CWorDig(Variables.currentMode) != "CW" && RigInterface.PH_CWorDig(Variables.currentMode) != "PH")
			{
				Variables.currentMode = "CW";
			}

			if ( txtEntryCall.TextLength == 0 )
			{
				System.Media.SystemSounds.Beep.Play();
				lblDialogue.Text = "Please type a call sign before pressing enter.\r\n\r\nYou can use the space bar or tab key to tab between fields.";
				txtEntryCall.Focus();
				return false;
			}
			
			if ( txtEntryRSTR.TextLength == 0 )
			{
                lblDialogue.Text = "Please type the RST received before pressing enter.\r\n\r\nYou can use the space bar or tab key to tab between fields.";
				System.Media.SystemSounds.Beep.Play();
				return false;
			}
		
			if ( txtEntryRSTS.TextLength == 0 )
			{
				lblDialogue.Text = "Please type the RST sent before pressing enter.\r\n\r\nYou can use the space bar or tab key to tab between fields.";
				System.Media.SystemSounds.Beep.Play();
				return false;
			}
			
			if ( txtEntryCountryWorked.TextLength == 0 )
			{
				lblDialogue.Text = "Please type the country before pressing enter.\r\n\r\nYou can use the space bar or tab key to tab between fields.";
				System.Media.SystemSounds.Beep.Play();
				return false;
			}

			int j = 0;
			bool found = false;

			// A numeric section of one digit gets a leading zero: "5" becomes "05". A longer
			// number is left as typed.
			found = Int32.TryParse(txtEntrySpcNum.Text, out j);

			//allow 0 prefixing state abbreviations and numbers
			if ( found && txtEntrySpcNum.TextLength == 1)
			{
				txtEntrySpcNum.Text = "0" + txtEntrySpcNum.Text;
			}
			
			// Any non-numeric text, an empty box included, must equal one of the upper-cased
			// abbreviations taken from the section labels. A value that matches no label is
			// rejected with the text echoed in the message.
			if ( !found )
			{
				for ( int i = 0; i < MainWorker.SectionCounter; i++ )
				{
					if ( txtEntrySpcNum.Text == MainWorker.lblSecAbbr[i] )
					{
						found = true;
						break;
					}
				}
				
				if ( !found )
				{
                    System.Media.SystemSounds.Beep.Play();
					txtEntrySpcNum.Focus();
					lblDialogue.Text = txtEntrySpcNum.Text + " is an invalid abbreviation.";
					return false;
				}
			}

            // In post-contest mode the typed date and time are used for the record, so they get
            // the same colon insertion as txtEntryTimeOn_Leave and both must pass
            // CheckValidDateTime.
            if (PostContestMode)
            {
                if (txtEntryTimeOn.TextLength == 4)
                {
                    if (txtEntryTimeOn.Text.IndexOf(":") == -1)
                    {
                        //need to add it in
                        txtEntryTimeOn.Text = txtEntryTimeOn.Text.Substring(0, 2) + ":" + txtEntryTimeOn.Text.Substring(2, 2);
                    }
                }

                if (!StringFunctions.CheckValidDateTime(txtEntryTimeOn.Text))
                {
                    txtEntryTimeOn.Focus();
                    MessageBox.Show(txtEntryTimeOn.Text + " is an invalid time format.", "Invalid Time Format.", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return false;
                }

                if (!StringFunctions.CheckValidDateTime(txtEntryDate.Text))
                {
                    txtEntryDate.Focus();
                    MessageBox.Show(txtEntryDate.Text + " is an invalid date format.", "Invalid Date Format", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return false;
                }
            }

            //this will check for duplicates
            if (DupeCheckForm1TabFromCall() > 0 && !MainWorker.AllowDuplicates )
            {      
				return false;
			}

            //check at the last minute when the client is configured
            if ( NetworkLogging.TCPNetworkLogging)
            {
               if ( LogServerClient.ClientConnectionStatus() == false )
               {
                    MessageBox.Show("You are networking via TCP, however, you have lost connection to the server.  Please wait until you reestablish TCP connection to the server and try again.\r\n\r\nAlternatively, switch to file share networking.  Click File > Open, navigate to the shared log file and select it.\r\n\r\nFor best results, All PCs on your network should either all be using file share networking or TCP networking.\r\n\r\nPlease try again.", "TCP Server Connection Lost", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return false;
               }
            }

			return true;
		}

		/// <summary>
		/// Accepts a class of at least two characters whose first character is a digit and whose
		/// last character compares at or after "A".
		/// </summary>
		private bool CheckClass()
		{
            //validates that the user has entered for the class 2 letters

            //first check -- make sure there are two values
            if ( txtEntryClass.TextLength < 2)
            {
                System.Media.SystemSounds.Beep.Play();
                txtEntryClass.Focus();
                lblDialogue.Text = "Please type a valid class before pressing enter, such as 2A.\r\n\r\nYou can use the space bar or tab key to tab between fields.";

                return false;
            }

            //subsequent checks

            int score = 0;
            // TryParse of the first character decides goodFirstCharNum. Its parsed value is then
            // overwritten, because score is reused for the comparison result.
            bool goodFirstCharNum = Int32.TryParse(txtEntryClass.Text.Substring(0,1), out score);
            // CompareTo against "A" gives 0 or more for a last character that sorts at or after
            // "A". "2A" gives 0 and passes; "22" ends in a digit, which sorts before letters, so
            // it fails with the "letter after the number" message.
            score = txtEntryClass.Text.Substring(txtEntryClass.Text.Length - 1).CompareTo("A"); //alpha?

            //good num AND alpha char we are good
            if (score > -1)
            {
                if ( goodFirstCharNum )
                {
                    return true;
                }
            }
            //all else is an error
            System.Media.SystemSounds.Beep.Play();
            
            //bad last char and first char isn't a num
            if (score < 0 && !goodFirstCharNum)
            {
                lblDialogue.Text = "Invalid class.  Please type a number followed by a letter, such as 2A.";
            }

            if (score < 0)
            {
                //good first num but last char isn't a letter
                if (goodFirstCharNum)
                {
                    lblDialogue.Text = "Invalid class.  Please type a letter after the number, such as 2A.";
                }
            }


            //good letter but first char isn't a num                    
            if ( score > -1 && !goodFirstCharNum)
            {
                lblDialogue.Text = "Invalid class.  Please type a number before the letter, such as 2A.";

            }
            return false;
        }

        //tool tips could help provide a state name in place of the name for a state in this case
        private void SetToolTips()
        {
            ToolTip[] tt = new ToolTip[MainWorker.SectionCounter];

            for (int i = 0; i < MainWorker.SectionCounter; ++i)
            {
                tt[i] = new ToolTip();
                tt[i].SetToolTip( MainWorker.lblSecCtl[i], LookupFullSectionName(MainWorker.lblSecAbbr[i]));
            }
        }


        /// <summary>
        /// Attached to MouseMove, so it runs on every mouse move over a section label. It shows the
        /// full name and contact totals, and the spot for that section when the label has the
        /// needed-spot colour.
        /// </summary>
        private void SectionMouseHover(Object sender, EventArgs e)
		{
			Label x = (Label)sender;

            lblPossibleDuplicates.Text = LookupFullSectionName(x.Text) + "   " + MainWorker.SectionContactTotals(x.Text);

            if (x.ForeColor == Variables.MultiplierColorNeededSpot)
            {
                DisplaySpotOnMouseHover(x.Text);

            }
		}

        /// <summary>
        /// Clicking a section label types that section into the section box, focuses it, and tunes
        /// to the last spot for it.
        /// </summary>
        private void SectionMouseClick(Object sender, EventArgs e)
        {
            Label x = (Label)sender;

            txtEntrySpcNum.Text = x.Text;
            txtEntrySpcNum.Focus();

            TuneToLastSpotAfterLblSectionClick(x.Text);

        }

		private void Form1_MouseMove(object sender, MouseEventArgs e)
		{
          
		}

        //the idea with this array is that we don't have to save the section files but instead store them here; therefore,
        //we save disk transactions on the fly.
        private void PopulateMasterSectionList()
        {
            // Abbreviation and full name pairs, copied by row index into the two parallel lookup
            // arrays. Those arrays are sized 100, so a table longer than the arrays throws
            // IndexOutOfRangeException.
            string[,] sections =
            {
                { "YT", "Yukon Territory" },
                { "CT", "Connecticut" },
                { "MA", "Massachusetts" },
                { "ME", "Maine" },
                { "NH", "New Hampshire" },
                { "RI", "Rhode Island" },
                { "VT", "Vermont" },
                { "NY", "New York" },
                { "NJ", "New Jersey" },
                { "DE", "Delaware" },
                { "MD", "Maryland" },
                { "PA", "Pennsylvania" },
                { "AL", "Alabama" },
                { "FL", "Florida" },
                { "GA", "Georgia" },
                { "KY", "Kentucky" },
                { "NC", "North Carolina" },
                { "SC", "South Carolina" },
                { "TN", "Tennessee" },
                { "VA", "Virginia" },
                { "AR", "Arkansas" },
                { "LA", "Louisiana" },
                { "MS", "Mississippi" },
                { "NM", "New Mexico" },
                { "TX", "Texas" },
                { "OK", "Oklahoma" },
                { "CA", "California" },
                { "DC", "District of Columbia" },
                { "AZ", "Arizona" },
                { "WA", "Washington" },
                { "ID", "Idaho" },
                { "MT", "Montana" },
                { "NV", "Nevada" },
                { "OR", "Oregon" },
                { "UT", "Utah" },
                { "WY", "Wyoming" },
                { "BC", "British Columbia" },
                { "MI", "Michigan" },
                { "OH", "Ohio" },
                { "WV", "West Virginia" },
                { "IL", "Illinois" },
                { "IN", "Indiana" },
                { "WI", "Wisconsin" },
                { "CO", "Colorado" },
                { "IA", "Iowa" },
                { "KS", "Kansas" },
                { "MN", "Minnesota" },
                { "MO", "Missouri" },
                { "NE", "Nebraska" },
                { "ND", "North Dakota" },
                { "SD", "South Dakota" },
                { "NF", "Newfoundland" },
                { "LB", "Labrador" },
                { "NB", "New Brunswick" },
                { "NS", "Nova Scotia" },
                { "PE", "Prince Edward Island" },
                { "QC", "Quebec" },
                { "ON", "Ontario" },
                { "MB", "Manitoba" },
                { "NT", "Nortwest Territories" },
                { "SK", "Saskatchewan" },
                { "AB", "Alberta" },
                { "NU", "Nunavut" },
                { "AK", "Alaska" },
                { "HI", "Hawaii" },
                { "R1", "Region 1" },
                { "R2", "Region 2" },
                { "R3", "Region 3" },
                { "ZAC", "Zacatecas" },
                { "AGS", "Aguascalientes" },
                { "BAC", "Baja California" },
                { "BCS", "Baja California Sur" },
                { "CAM", "Campeche" },
                { "CHI", "Chiapas" },
                { "CHH", "Chihuahua" },
                { "COA", "Coahuila" },
                { "COL", "Colima" },
                { "CMX", "Ciudad de Mexico" },
                { "DGO", "Durango" },
                { "EMX", "Estado de Mexico" },
                { "GTO", "Guanajuato" },
                { "GRO", "Guerrero" },
                { "HGO", "Hidalgo" },
                { "JAL", "Jalisco" },
                { "MIC", "Michoacán" },
                { "MOR", "Morelos" },
                { "NAY", "Nayarit" },
                { "NLE", "Nuevo León" },
                { "OAX", "Oaxaca" },
                { "PUE", "Puebla" },
                { "QRO", "Queretaro" },
                { "QUI", "Quintana Roo" },
                { "SLP", "San Luis Potosí" },
                { "SIN", "Sinaloa" },
                { "SON", "Sonora" },
                { "TAB", "Tabasco" },
                { "TAM", "Tamaulipas" },
                { "TLX", "Tlaxcala" },
                { "VER", "Veracruz" },
                { "YUC", "Yucatan" }
            };

            for (int i = 0; i < sections.GetLength(0); i++)
            {
                LookupSectionAbbreviation[i] = sections[i, 0];
                LookupSectionName[i] = sections[i, 1];
            }
        }

        /// <summary>
        /// Linear search returning the first matching name, or "" when no match is found within the
        /// first SectionCounter entries of the table.
        /// </summary>
        private string LookupFullSectionName(string q)
        {
            for (int i = 0; i < MainWorker.SectionCounter; ++i)
            {
                if ( LookupSectionAbbreviation[i] == q )
                {
                    return LookupSectionName[i];
                }
            }
            return "";
        }


        //matches the call in the entry box, and fills in either the name, or the section if they are populated
        //in the log from an audit file or some previous activity
        private void PreviousContactInfo(string call)
        {
            // Scans from the newest record, so only the most recent contact with exactly this call
            // is used, and the scan stops at it.
            for (int i = QSOList.QSOlist.Count-1; i>-1; i--)
            {
                if ( QSOList.QSOlist[i].fldCall == call)
                {
                    // The name is only filled into an empty box, so a typed name is never
                    // overwritten.
                    if (txtEntryNameR.TextLength == 0)
                    {
                        txtEntryNameR.Text = QSOList.QSOlist[i].fldNameR;
                    }

                    if ( txtEntrySpcNum.TextLength == 0)
                    {
                        int outint = 0;
                        //if not an integer, then fill in the spcNum as the last previous contact
                        if (!Int32.TryParse(QSOList.QSOlist[i].fldSPCNum, out outint))
                        {
                            txtEntrySpcNum.Text = QSOList.QSOlist[i].fldSPCNum;
                        }
                    }
                    return;                    
                }
            }
        }

        /// <summary>
        /// Loads the clicked spot into the entry boxes and tunes the rig. Column order follows the
        /// rows built in ShowNewDXSpot: 1 call, 2 frequency, 3 location.
        /// </summary>
        internal void lvDXSpot_Click(object sender, EventArgs e)
        {
            try
            {
                // The boxes are cleared first so nothing from the previous contact stays with the
                // spot's call.
                ClearLocalAllEntryTextBoxes();
                txtEntryCall.Focus();
                lblDialogue.BackColor = Color.FromArgb(0, 192, 192);
                if (lvDXSpot.SelectedItems.Count > 0)
                {
                    txtEntryCall.Text = lvDXSpot.SelectedItems[0].SubItems[1].Text;
                    txtEntryCall.SelectionLength = 0;
                    // The caret goes to the end of the call, so typing continues after it.
                    txtEntryCall.SelectionStart = txtEntryCall.TextLength;
                    lblDialogue.Text = lvDXSpot.SelectedItems[0].SubItems[1].Text + ": " +
                                                lvDXSpot.SelectedItems[0].SubItems[3].Text + " on " +
                                                lvDXSpot.SelectedItems[0].SubItems[2].Text + "!";

                    double freq = 0;
                    // A frequency that doesn't parse stays 0, which skips both the rig change and
                    // the frequency box.
                    double.TryParse(lvDXSpot.SelectedItems[0].SubItems[2].Text, out freq);

                    if (RigInterface.PollingRig  && freq > 0)
                    {
                        RigInterface.ChangeFrequency(freq, true, false);
                    }

                    string tmpmode = "SSB";

                    //re-write the detection of a mode based on frequency
                    //Needed for FT8 and also for Dave to not go into RTTY if the user clicked
                    //on the spot list but actually has already tuned the rig.

                    tmpmode = RigInterface.DetermineMode(freq, tmpmode, false);
                    if (tmpmode != "CW") tmpmode = "SSB"; //just make sure this isn't dig at this point

                    Variables.currentBand = BandSectionStateLookup.BandFromFrequency(freq.ToString());

                    //don't let the mode change on 160m
                    if (Variables.currentBand == "160") tmpmode = Variables.currentMode;

                    Variables.currentMode = tmpmode;

                    FormFunctions.SetTextToControl(this, txtEntryMode, tmpmode, 0, true);
                    FormFunctions.SetTextToControl(this, txtEntryBand, Variables.currentBand, 0, true);

                    // Reapplies band and mode to the menus, labels and multiplier colours.
                    CompletedBandMapClicking(); //if user is running FT8 button, clicking this button puts him into FT8 mode to listen

                    if (freq > 0)
                    {
                        FormFunctions.SetTextToControl(this, txtEntryFrequency, freq.ToString("N5"), 0, true);
                    }
                }
            }

            catch { }
        }

        private void checkBox1_CheckedChanged(object sender, EventArgs e)
        {
            // Stores the current-band-only choice and rebuilds the list at once.
            MainWorker.ListCurrentBandOnly = checkBox1.Checked;
            MainWorker.ListCallsInMainList(this, listView1, -1);
            txtEntryCall.Focus();
        }

        /// <summary>
        /// Master table of section abbreviations and full names, filled by
        /// PopulateMasterSectionList at the same indexes.
        /// </summary>
        private string[] LookupSectionAbbreviation = new string[100];
        private string[] LookupSectionName = new string[100];
        /// <summary>
        /// Set at the end of Form1_Load; the one-second tick counts operating time only while true.
        /// </summary>
        private bool TrackOperatingTime = false;
        /// <summary>
        /// False while a contact sent to the log server awaits its echo; LogContact refuses new
        /// entries until ContactFromServer or the timeout sets it back.
        /// </summary>
        private bool TCPEntryVerified = true;
        private int TCPSecondsElapsedForVerification = 0;
        /// <summary>
        /// Call of the last contact sent over TCP; matched against echoed contacts and restored to
        /// the call box on timeout.
        /// </summary>
        private string LastEnteredCall = "";
        /// <summary>
        /// When true, logged contacts take date and time from the entry boxes instead of the system
        /// clock.
        /// </summary>
        private bool PostContestMode = false;

        public Form1()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Load order matters: settings then log, the master table before tooltips need names, the
        /// label scan before tooltips and validation need SectionCounter, and counts before scores.
        /// Timers start last so no tick runs against a half-loaded form.
        /// </summary>
        private void Form1_Load(object sender, EventArgs e)
        {
            MainWorker.LoadSettings();
            QSOList.LoadLogFile();
            PopulateMasterSectionList();
            AssignLabelsAndEventsOnLoad();
            SetToolTips();
            PopulateExchangeLabels();
            AssignColors();
            listPreviousContactsToolStripMenuItem.Checked = Variables.ListPreviousMatchesOnCallTab;
            RecountLog();
            mnuBandChangeActions();
            ModeChangeActions(Variables.currentMode);
            MainWorker.ListCallsInMainList(this, listView1, -1);
            UpdateScoreLabels();
            ColorSectionsWorkedOnLoad();
            fileTimer.Interval = MainWorker.RefreshRate;
            tmrSecond.Enabled = true;
            tmrMinute.Enabled = true;
            fileTimer.Enabled = true;
            tmrOnStartAfterLoad.Enabled = true;
            TrackOperatingTime = true;
        }

        private void Form1_FormClosing(object sender, FormClosingEventArgs e)
        {
            // The CW port is closed and the settings saved as the form closes.
            CW.ClosePort();
            MainWorker.SaveSettings();
        }

        /// <summary>
        /// Rebuilds the multiplier lists and the mode counts from the whole log.
        /// </summary>
        private void RecountLog()
        {
            // Counts and lists are zeroed first, because CountContact only adds to the counts;
            // recounting without this would double every total.
            OtherMultiplierLists.ClearMultiplierLists();
            MainWorker.CWContactCount = MainWorker.PHContactCount = MainWorker.DIGContactCount = 0;
            // Section contacts are added by section and the others by country. Section label
            // colours are not changed here, so callers recolour afterwards.
            foreach (VariablesQSORecord q in QSOList.QSOlist)
            {
                bool section;
                string mode = CountContact(q, out section);
                if (section)
                {
                    OtherMultiplierLists.AddToListSec(mode, q.fldSPCNum);
                }
                else
                {
                    OtherMultiplierLists.AddToListDX(mode, q.fldCountryWorked);
                }
            }
            // The DX list is shown for the current mode class only.
            OtherMultiplierLists.RefreshListboxForCurrentBand(this, lstDXMultipliers, RigInterface.PH_CWorDig(Variables.currentMode));
        }

        /// <summary>
        /// Counts the contact in its mode and answers that mode (PH, CW or DIG); section is set when
        /// the contact counts its section rather than its country.
        /// </summary>
        private string CountContact(VariablesQSORecord q, out bool section)
        {
            // Any mode that PH_CWorDig doesn't class as CW or PH is counted as digital.
            string mode = RigInterface.PH_CWorDig(q.fldMode);
            if (mode == "CW")
            {
                MainWorker.CWContactCount++;
            }
            else if (mode == "PH")
            {
                MainWorker.PHContactCount++;
            }
            else
            {
                MainWorker.DIGContactCount++;
            }
            // Contacts from these five exact country names count their section as the multiplier;
            // others count their country. "Canada" uses fldSPCNum, "Japan" uses fldCountryWorked.
            section = new[] { "USA", "Canada", "Mexico", "Alaska", "Hawaii" }.Contains(q.fldCountryWorked);
            return mode;
        }

        /// <summary>
        /// Adds a contact to the log and its file, and updates multipliers, counts, list and score.
        /// </summary>
        private void AddContactToLog(VariablesQSORecord q)
        {
            // The record goes into the in-memory log and is appended to the log file before counts
            // and multipliers change.
            QSOList.QSOlist.Add(q);
            QSOList.AppendToLogFile(q);
            bool section;
            string mode = CountContact(q, out section);
            if (section)
            {
                OtherMultiplierLists.AddSingleToListSec(mode, q.fldSPCNum);
                // Section colours show only the current mode class, so a CW contact logged while
                // in SSB recolours nothing.
                if (mode == RigInterface.PH_CWorDig(Variables.currentMode))
                {
                    ColorSectionsWorkedSingle(q.fldSPCNum);
                }
            }
            else
            {
                OtherMultiplierLists.AddSingleToListDX(mode, q.fldCountryWorked, this, lstDXMultipliers);
            }
            // The list and score are refreshed after the counts, so the score uses the new counts.
            MainWorker.ListCallsInMainList(this, listView1, -1);
            UpdateScoreLabels();
        }

        /// <summary>
        /// A contact that the log server sent, from any networked computer.
        /// </summary>
        public void ContactFromServer(VariablesQSORecord q)
        {
            // The echo is matched by call alone, and any echoed contact with that call reopens
            // LogContact's gate.
            if (q.fldCall == LastEnteredCall)
            {
                TCPEntryVerified = true;
            }
            // The server sends all stored contacts again at each connect: the same contact is added once.
            if (!QSOList.QSOlist.Exists(x => x.fldCall == q.fldCall && x.fldDateStr == q.fldDateStr && x.fldTimeOnStr == q.fldTimeOnStr && x.fldBand == q.fldBand && x.fldMode == q.fldMode))
            {
                AddContactToLog(q);
                // Flags the one-second tick to relist once typing stops.
                MainWorker.NeedToList = true;
            }
        }

        private void TextEntryGenericEnterEvent(object sender, EventArgs e)
        {
            ((TextBox)sender).BackColor = Variables.ActiveTextBoxBackColor;
        }

        private void TextEntryGenericLeaveEvent(object sender, EventArgs e)
        {
            ((TextBox)sender).BackColor = SystemColors.Window;
        }

        private void ThisFormTxtEntryKeypressGeneric(object sender, KeyPressEventArgs e)
        {
            // In a box wired to this handler, Enter logs the contact and space moves to the next
            // control in tab order. Both keys are swallowed, so no space can be typed into such a
            // box.
            if (e.KeyChar == '\r')
            {
                e.KeyChar = '\0';
                e.Handled = true;
                LogContact();
            }
            else if (e.KeyChar == ' ')
            {
                e.KeyChar = '\0';
                e.Handled = true;
                SelectNextControl((Control)sender, true, true, false, true);
            }
        }

        internal void Form1_KeyDown(object sender, KeyEventArgs e)
        {
            // F1 sends the CW message in CW mode and plays the phone file when the mode is exactly
            // "SSB".
            if (e.KeyCode == Keys.F1 && Variables.currentMode == "CW")
            {
                CWtimerDelay_Tick(sender, e);
            }
            else if (e.KeyCode == Keys.F1 && Variables.currentMode == "SSB")
            {
                CW.PlayWav(CW.PhoneF1File, lblDialogue);
            }
            else if (e.KeyCode == Keys.Escape)
            {
                // Escape stops sending and turns off both the loop and keyer-status timers, so no
                // repeat starts afterwards.
                CW.StopSendingNow();
                LooptimerDelay.Enabled = false;
                tmrWinkeyStatus.Enabled = false;
            }
            // F12 clears keyboard sending; every other key leaves the flag as it was.
            CW.keyboardSending &= e.KeyCode != Keys.F12;
        }

        private void txtEntryCall_TextChanged(object sender, EventArgs e)
        {
            // Prefix and country are recomputed on every keystroke of the call.
            txtEntryPrefix.Text = BandSectionStateLookup.PrefixFromCall(txtEntryCall.Text);
            txtEntryCountryWorked.Text = BandSectionStateLookup.CountryFromCall(txtEntryCall.Text);
            // Each logged call once that starts with, or with the box checked contains, the text.
            List<string> calls = new List<string>();
            foreach (VariablesQSORecord q in QSOList.QSOlist)
            {
                // Collects each distinct logged call that starts with the typed text, or contains
                // it when the box is checked. Both tests are ordinal. An empty box collects
                // nothing and blanks the label.
                if (txtEntryCall.TextLength > 0 && !calls.Contains(q.fldCall) && (chkAnyPortionOfCall.Checked ? q.fldCall.Contains(txtEntryCall.Text) : q.fldCall.StartsWith(txtEntryCall.Text, StringComparison.Ordinal)))
                {
                    calls.Add(q.fldCall);
                }
            }
            // Overwrites any DUPE warning with the partial-match list.
            lblPossibleDuplicates.Text = string.Join(" ", calls);
            SuperCheckPartial.ShowMatches(txtEntryCall.Text, rtbSuperCP);
        }

        private void btnLogContact_Click(object sender, EventArgs e)
        {
            LogContact();
        }

        /// <summary>
        /// Logs the entry after the checks: to the log server when networking over TCP, which
        /// echoes it back, otherwise straight into the local log.
        /// </summary>
        private void LogContact()
        {
            // An entry still waiting for the server's echo holds off the next one.
            if (!TCPEntryVerified || !PreLogCheck())
            {
                // A pending TCP echo or any failed check stops logging; PreLogCheck leaves its own
                // message.
                return;
            }
            DateTime now = GetAndSetSystemTime.GetCurrentSystemDateAndTimeFormatted();
            VariablesQSORecord q = new VariablesQSORecord
            {
                fldDateStr = PostContestMode ? txtEntryDate.Text : now.ToString("yyyy/MM/dd"),
                fldTimeOnStr = PostContestMode ? txtEntryTimeOn.Text : now.ToString("HH:mm"),
                fldCall = txtEntryCall.Text,
                fldBand = txtEntryBand.TextLength > 0 ? txtEntryBand.Text : Variables.currentBand,
                fldMode = txtEntryMode.TextLength > 0 ? txtEntryMode.Text.ToUpper() : Variables.currentMode,
                fldFrequency = txtEntryFrequency.Text,
                fldRSTS = txtEntryRSTS.Text,
                fldRSTR = txtEntryRSTR.Text,
                fldSPCNum = txtEntrySpcNum.Text,
                fldNameR = txtEntryNameR.Text,
                fldCountryWorked = txtEntryCountryWorked.Text,
                fldPrefix = txtEntryPrefix.Text,
                fldComputerName = Dns.GetHostName()
            };
            // Over TCP the record is not added locally; it arrives through ContactFromServer when
            // the server echoes it. The gate and counter start the wait.
            if (NetworkLogging.TCPNetworkLogging)
            {
                LastEnteredCall = q.fldCall;
                TCPEntryVerified = false;
                TCPSecondsElapsedForVerification = 0;
                LogServerClient.SendContact(q);
            }
            else
            {
                AddContactToLog(q);
            }
            // The boxes are cleared on both paths; band, mode, frequency, date and time are kept.
            ClearLocalAllEntryTextBoxes();
            txtEntryCall.Focus();
        }

        private void btnClear_Click(object sender, EventArgs e)
        {
            ClearLocalAllEntryTextBoxes();
            txtEntryCall.Focus();
        }

        /// <summary>
        /// Empties the boxes of the contact; band, mode, frequency, date and time stay for the next.
        /// </summary>
        private void ClearLocalAllEntryTextBoxes()
        {
            foreach (TextBox t in new[] { txtEntryCall, txtEntryRSTS, txtEntryRSTR, txtEntrySpcNum, txtEntryNameR, txtEntryCountryWorked, txtEntryPrefix, txtEntryClass, txtEntryComments, txtEntryState, txtEntryCountyR })
            {
                t.Clear();
            }
        }

        private void listView1_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The delete button shows only with a selection; the one-second tick skips relisting
            // while it is shown.
            btnDelete.Visible = listView1.SelectedItems.Count > 0;
        }

        private void btnDelete_Click(object sender, EventArgs e)
        {
            if (listView1.SelectedItems.Count > 0)
            {
                // The row's Tag holds its log record. Remove takes out the first entry equal to
                // it, and the whole file is rewritten.
                QSOList.QSOlist.Remove((VariablesQSORecord)listView1.SelectedItems[0].Tag);
                QSOList.WriteLogFile();
                // Counts and lists are rebuilt from the log, then the sections recoloured, because
                // RecountLog doesn't colour them.
                RecountLog();
                ColorSectionsWorkedOnLoad();
                MainWorker.ListCallsInMainList(this, listView1, -1);
                UpdateScoreLabels();
            }
            btnDelete.Visible = false;
            txtEntryCall.Focus();
        }

        private void radioButtonLast20_CheckedChanged(object sender, EventArgs e)
        {
            MainWorker.ListCallsInMainList(this, listView1, -1);
            txtEntryCall.Focus();
        }

        private void FillFieldsWhenTabbingFromCallField()
        {
            // Phone gets "59" and CW or digital "599", and only empty RST boxes are filled.
            string rst = RigInterface.PH_CWorDig(Variables.currentMode) == "PH" ? "59" : "599";
            if (txtEntryRSTS.TextLength == 0)
            {
                txtEntryRSTS.Text = rst;
            }
            if (txtEntryRSTR.TextLength == 0)
            {
                txtEntryRSTR.Text = rst;
            }
        }

        /// <summary>
        /// The number of logged contacts with this call, band and PH/CW mode.
        /// </summary>
        private int DupeCheckForm1TabFromCall()
        {
            // The band and mode the contact will be logged with.
            string band = txtEntryBand.TextLength > 0 ? txtEntryBand.Text : Variables.currentBand;
            // Modes are compared by class, so two mode names that PH_CWorDig puts in one class
            // count as the same mode for dupes.
            string mode = RigInterface.PH_CWorDig(txtEntryMode.TextLength > 0 ? txtEntryMode.Text : Variables.currentMode);
            // The call is compared exactly. Logged "K1ABC" on 20 CW makes the count 1 and the
            // label "DUPE: K1ABC is already logged on 20 m CW!".
            int count = QSOList.QSOlist.Count(q => q.fldCall == txtEntryCall.Text && q.fldBand == band && RigInterface.PH_CWorDig(q.fldMode) == mode);
            if (count > 0)
            {
                lblPossibleDuplicates.Text = "DUPE: " + txtEntryCall.Text + " is already logged on " + band + " m " + mode + "!";
                // The super check display is hidden so the dupe warning stands out; a count of 0
                // leaves both unchanged.
                rtbSuperCP.Visible = false;
            }
            return count;
        }

        private void mnuBandChangeActions()
        {
            // The first Bands.Length items of the band menu must be ToolStripMenuItems in Bands
            // order; the item at each index is checked when its band is current.
            for (int i = 0; i < BandSectionStateLookup.Bands.Length; i++)
            {
                ((ToolStripMenuItem)mnuBand160.Owner.Items[i]).Checked = BandSectionStateLookup.Bands[i] == Variables.currentBand;
            }
            lblBand.Text = Variables.currentBand;
            txtEntryBand.Text = Variables.currentBand;
            // Open band map windows are repainted for the new band.
            foreach (frmBandMap o in OwnedForms.OfType<frmBandMap>())
            {
                o.Refresh();
            }
            // The list depends on the band only in current-band mode, so it is rebuilt only then.
            if (MainWorker.ListCurrentBandOnly)
            {
                MainWorker.ListCallsInMainList(this, listView1, -1);
            }
        }

        private void mnuBand160_Click(object sender, EventArgs e)
        {
            // Each band item stores its band text; it must equal the matching Bands entry for the
            // check mark to follow.
            Variables.currentBand = "160";
            mnuBandChangeActions();
        }

        private void mnuBand80_Click(object sender, EventArgs e)
        {
            Variables.currentBand = "80";
            mnuBandChangeActions();
        }

        private void mnuBand60_Click(object sender, EventArgs e)
        {
            Variables.currentBand = "60";
            mnuBandChangeActions();
        }

        private void mnuBand40_Click(object sender, EventArgs e)
        {
            Variables.currentBand = "40";
            mnuBandChangeActions();
        }

        private void mnuBand30_Click(object sender, EventArgs e)
        {
            Variables.currentBand = "30";
            mnuBandChangeActions();
        }

        private void mnuBand20_Click(object sender, EventArgs e)
        {
            Variables.currentBand = "20";
            mnuBandChangeActions();
        }

        private void mnuBand17_Click(object sender, EventArgs e)
        {
            Variables.currentBand = "17";
            mnuBandChangeActions();
        }

        private void mnuBand15_Click(object sender, EventArgs e)
        {
            Variables.currentBand = "15";
            mnuBandChangeActions();
        }

        private void mnuBand12_Click(object sender, EventArgs e)
        {
            Variables.currentBand = "12";
            mnuBandChangeActions();
        }

        private void mnuBand10_Click(object sender, EventArgs e)
        {
            Variables.currentBand = "10";
            mnuBandChangeActions();
        }

        private void mnuBand6_Click(object sender, EventArgs e)
        {
            Variables.currentBand = "6";
            mnuBandChangeActions();
        }

        private void mnuBand2_Click(object sender, EventArgs e)
        {
            Variables.currentBand = "2";
            mnuBandChangeActions();
        }

        private void mnuBand125_Click(object sender, EventArgs e)
        {
            // Band texts are not all numbers of metres, so "1.25" and later "6cm" are compared as
            // plain strings.
            Variables.currentBand = "1.25";
            mnuBandChangeActions();
        }

        private void mnuBand70_Click(object sender, EventArgs e)
        {
            Variables.currentBand = "70";
            mnuBandChangeActions();
        }

        private void mnuBand33_Click(object sender, EventArgs e)
        {
            Variables.currentBand = "33";
            mnuBandChangeActions();
        }

        private void mnuBand23_Click(object sender, EventArgs e)
        {
            Variables.currentBand = "23";
            mnuBandChangeActions();
        }

        private void mnuBand13_Click(object sender, EventArgs e)
        {
            Variables.currentBand = "13";
            mnuBandChangeActions();
        }

        private void mnuBand9_Click(object sender, EventArgs e)
        {
            Variables.currentBand = "9";
            mnuBandChangeActions();
        }

        private void mnuBand6cm_Click(object sender, EventArgs e)
        {
            Variables.currentBand = "6cm";
            mnuBandChangeActions();
        }

        private void mnuBand3_Click(object sender, EventArgs e)
        {
            Variables.currentBand = "3";
            mnuBandChangeActions();
        }

        private void mnuModeCW_Click(object sender, EventArgs e)
        {
            ModeChangeActions("CW");
        }

        private void mnuModePH_Click(object sender, EventArgs e)
        {
            // The phone item sets "SSB" and the digital item "RTTY"; PH_CWorDig maps them to their
            // class for multipliers.
            ModeChangeActions("SSB");
        }

        private void mnuModeDIG_Click(object sender, EventArgs e)
        {
            ModeChangeActions("RTTY");
        }

        /// <summary>
        /// Shows the mode, and the DX list and section colours of its multipliers.
        /// </summary>
        private void ModeChangeActions(string mode)
        {
            // Stores and shows the mode, then redraws the DX list and section colours for that
            // mode's class.
            Variables.currentMode = mode;
            lblMode.Text = mode;
            txtEntryMode.Text = mode;
            OtherMultiplierLists.RefreshListboxForCurrentBand(this, lstDXMultipliers, RigInterface.PH_CWorDig(mode));
            OtherMultiplierLists.ColorSectionsOnLoad(this);
        }

        internal void CompletedBandMapClicking()
        {
            // Reapplies band, then mode, after a band-map or spot click changed the current
            // values.
            mnuBandChangeActions();
            ModeChangeActions(Variables.currentMode);
        }

        private bool CheckFormWidthAndHeight()
        {
            // Returns true only for a normal-sized window; a minimized or maximized one gets a
            // message.
            if (WindowState != FormWindowState.Normal)
            {
                MessageBox.Show("Please restore this window to its normal size first.");
                return false;
            }
            return true;
        }

        private void fileTimer_Tick(object sender, EventArgs e)
        {
            // Held off while a call is typed.
            if (txtEntryCall.TextLength == 0 && QSOList.FileStamp() != QSOList.LastStamp)
            {
                ReloadLog();
            }
        }

        private void ReloadLog()
        {
            // Reload order: log, counts and multipliers, list, score, then ModeChangeActions for
            // the DX list and colours.
            QSOList.LoadLogFile();
            RecountLog();
            MainWorker.ListCallsInMainList(this, listView1, -1);
            UpdateScoreLabels();
            ModeChangeActions(Variables.currentMode);
        }

        private void openToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // CheckFileExists is off, so a new file name can be typed.
            OpenFileDialog d = new OpenFileDialog { Title = "Open Log File", CheckFileExists = false };
            if (d.ShowDialog() == DialogResult.OK)
            {
                // The chosen file is saved in settings before the reload.
                MainWorker.LogFile = d.FileName;
                MainWorker.SaveSettings();
                ReloadLog();
            }
        }

        private void ShowSeparateDXForm()
        {
            // Owned by this form, so it is refreshed by ShowNewDXSpot with the other owned forms.
            new frmDXSpots(lvDXSpot) { Owner = this }.Show();
        }

        private void dXSpotsSummaryGraphToolStripMenuItem_Click(object sender, EventArgs e)
        {
            new frmDXSpotsGraph { Owner = this }.Show();
        }

        // the section (a DX serial is no use) is the comment
        private void btnSpotLast_Click(object sender, EventArgs e)
        {
            // Spots the last record in the log; nothing is sent when the log is empty or its
            // frequency doesn't parse.
            VariablesQSORecord q = QSOList.QSOlist.LastOrDefault();
            double mhz;
            if (q != null && double.TryParse(q.fldFrequency, out mhz))
            {
                // Frequency times 1000, written with invariant culture to one decimal: "14.025"
                // becomes "14025.0". The section is the comment, or empty when it holds a digit,
                // giving "DX 14025.0 K1ABC CT".
                MainWorker.telnetWorker.SendLine("DX " + (mhz * 1000).ToString("0.0", System.Globalization.CultureInfo.InvariantCulture) + " " + q.fldCall + " " + (q.fldSPCNum.Any(char.IsDigit) ? "" : q.fldSPCNum));
            }
        }

        // a new spot goes on top; the call's older spot, and past 50 spots the oldest, goes
        public void ShowNewDXSpot(VariablesDXSpotRecord dx)
        {
            List<VariablesDXSpotRecord> spots = DXSpotsList.DXSpotslist;
            // The walk goes from the list's newest entry to its oldest, so removing at i never
            // shifts the indexes still to be visited.
            for (int i = spots.Count - 1; i > -1; i--)
            {
                // The call's older spots are removed, and at i == 0 the oldest too when 50 or more
                // remain. Once a same-call spot is removed, a list that held 50 drops to 49 and
                // keeps its oldest.
                if (spots[i].dxCall == dx.dxCall || i == 0 && spots.Count >= 50)
                {
                    RemoveOldSpotCheck(spots[i].dxComments);
                    // the rows run newest first, the list oldest first
                    lvDXSpot.Items.RemoveAt(spots.Count - 1 - i);
                    spots.RemoveAt(i);
                }
            }
            spots.Add(dx);
            // The new row goes on top with the UTC time; its columns are time, call, frequency,
            // location, needed flag and comments.
            ListViewItem row = lvDXSpot.Items.Insert(0, new ListViewItem(new[] { DateTime.UtcNow.ToString("HH:mm"), dx.dxCall, dx.dxFrequency, dx.dxQTH, NeededSpotCheck(dx), dx.dxComments }));
            if (WatchList.SearchWatchListBool(dx.dxCall))
            {
                // Watch-list calls are shown in yellow.
                row.BackColor = Color.Yellow;
            }
            foreach (Form o in OwnedForms)
            {
                o.Refresh();
            }
        }

        private void tmrWinkeyStatus_Tick(object sender, EventArgs e)
        {
            // Polls until the keyer reports status 0, then stops itself and starts the loop timer
            // when looping is enabled.
            if (Winkey.WKStatus == 0)
            {
                tmrWinkeyStatus.Enabled = false;
                // LoopDelay is in seconds and becomes milliseconds: 3 gives 3000. The minimum of 1
                // keeps the Interval above zero, since Timer.Interval rejects 0.
                LooptimerDelay.Interval = Math.Max(CW.LoopDelay * 1000, 1);
                LooptimerDelay.Enabled = CW.LoopEnabled;
            }
        }

        private void networkToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The client is started only when the network dialog returns OK, and this form is
            // passed to it.
            if (new frmNetwork().ShowDialog(this) == DialogResult.OK)
            {
                LogServerClient.StartClient(this);
            }
        }
    }
}
