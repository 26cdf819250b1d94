/*
 * Watches a web page for version changes. Each poll downloads the page at websiteToCheck and cuts
 * a stable and a beta version string out of it, using fixed text markers and offsets. The Listen
 * button fills two snapshots (the fields ending in _2 and the ones without), then the timer
 * refreshes them in turn and listen4Updates compares the pair. On the first difference, polling
 * stops, the labels show the old and new values, and the user is alerted by an email sent with
 * their own credentials and by a chosen .wav or .mp3. Downloads and the SMTP send run on the UI
 * thread from button clicks and timer ticks, so the window does not respond while they run.
 */
using System;
using System.Windows.Forms;
using Net = System.Net;
using Mail = System.Net.Mail;

namespace DCS_VersionUpdateNotifier
{
    public partial class Form1 : Form
    {       
        public Form1()
        {
            InitializeComponent();
            // This runs after InitializeComponent, so it replaces the designer's 2000 ms interval
            // with 300000 ms, one poll every five minutes; only intervalShortcut lowers it again.
            Timer1.Interval = 300000;
        }

        /// <summary>
        /// Credentials are copied from the text boxes only in Button_listen4Updates_Click, so edits
        /// made while listening apply only after pressing the button again.
        /// </summary>
        private string userGmailAddress;
        private string userGmailPassword;
        /// <summary>
        /// Starts as an empty string rather than null, so the EndsWith checks in
        /// playUserSelectedSound never see null.
        /// </summary>
        private string userSelectedNotificationSound = "";
        private int userSetUpdateInterval;
        private bool hasUpdateHappened,
                     didUserSelectMusic,
                     doesUserHaveAddressAndPassword,
                     hasUserEnabledIntervalShortcut;
        /// <summary>
        /// Raw HTML of the two snapshots; getDcsVersions1 fills the first and getDcsVersions2 the
        /// second, and the version strings below are cut from them.
        /// </summary>
        string downloadString1; 
        string downloadString2;
        int indexStartOfStableVersionLine;
        int indexEndOfStableVersionLine;
        string LateststableversionString;
        int indexStartOfBetaVersionLine;
        int indexEndOfBetaVersionLine;
        string LatestBetaversionString;
        int indexStartOfStableVersionLine_2;
        int indexEndOfStableVersionLine_2;
        string LateststableversionString_2;
        int indexStartOfBetaVersionLine_2;
        int indexEndOfBetaVersionLine_2;
        string LatestBetaversionString_2;
        /// <summary>
        /// Both the download address and the page the DCS Updates Site button opens.
        /// </summary>
        private string websiteToCheck = "http://updates.digitalcombatsimulator.com/";
        /// <summary>
        /// Closing marker of each version heading. It is searched for from the start of the stable
        /// or beta marker, so each version ends at the first occurrence after its own heading.
        /// </summary>
        private string h2_endOfVersionNumber = "</a></h2>";
        private string h2_beginingOfStable = "<h2>Latest stable version is";
        private string h2_beginingOfBeta = "<h2>Current openbeta is";
        /// <summary>
        /// Starts true, so the first tick after listening starts refreshes snapshot 1 and compares
        /// it with the snapshot 2 taken by the button.
        /// </summary>
        bool isFetchingDownload1 = true;
        int indexforStableVersionNumber1,
            indexforStableVersionNumber2,
            indexforBetaVersionNumber1,
            indexforBetaVersionNumber2,
            indexforUpdaterVersionNumber1;
        string dot = "2.5";
        string test = "/\">";
        string versionNumberPattern = "(\\d+\\.\\d+\\.\\d+\\.\\d+)";
        
        private void Button_listen4Updates_Click(object sender, EventArgs e)
        {
            userGmailAddress = textBox_gmailAddress.Text;
            userGmailPassword = textBox_gmailPassword.Text;            
            // Outer width 350 is narrower than the designer's 479 client width, so the controls
            // placed at x 338 and beyond (the sound button and the Gmail fields) move out of view
            // while listening.
            Size = new System.Drawing.Size(350,130);   
            userSetUpdateInterval = 300;
            // 300 seconds times 1000 gives 300000 ms, the same value the constructor gives the
            // timer.
            userSetUpdateInterval *= 1000;
            // Must run before Timer1 is enabled below, so the shortcut interval is already in
            // place for the first tick.
            intervalShortcut();
            // Clearing the flag and resetting the arrows lets a new session report a change again
            // after an earlier one stopped polling.
            hasUpdateHappened = false;
            label_emailSent.Visible = false;
            label_topArrow.Text = "---";
            label_bottomArrow.Text = "---";
            label_updateStatus.Text = "Wait for first update check...";
            // Both snapshots are filled here; otherwise the first comparison would set null
            // against a real version and report a change. If either fails, polling does not start.
            try
            {
                getDcsVersions1();
                getDcsVersions2();
                Timer1.Enabled = true;                       
            }
            catch (Exception ex) when (ex is Net.WebException || ex is ArgumentOutOfRangeException)
            {
                // WebException comes from a failed download. ArgumentOutOfRangeException comes
                // from a page without the expected markers, since IndexOf then returns -1, which
                // the next IndexOf or Substring rejects.
                label_updateStatus.Text = "Update Check Failed";
            }
        }

        private void Button_selectNotification_Click(object sender, EventArgs e)
        {
            openFileDialog1.Title = "Choose mp3 or wav for DCS-VECANO";
            openFileDialog1.ShowDialog();
            // ShowDialog's result is not checked. If the first dialog is cancelled, FileName keeps
            // the designer value "openFileDialog1", which fails the extension test below and
            // brings up the message.
            userSelectedNotificationSound = openFileDialog1.FileName;
            // EndsWith is case-sensitive here, so a file named "song.WAV" is rejected.
            if (userSelectedNotificationSound.EndsWith(".wav") ||
                userSelectedNotificationSound.EndsWith(".mp3"))
            {
                didUserSelectMusic = true;
            }
            else
            {
                MessageBox.Show("You didn't chose a" +
                                    " .wav or .mp3 file. Try again, or don't.");
                userSelectedNotificationSound = "";
                didUserSelectMusic = false;
            }                
        }

        private void Button_visitDcsSite_Click(object sender, EventArgs e)
        {
            // Mono hands no address to a browser itself, so off Windows xdg-open is started directly.
            if (Environment.OSVersion.Platform == PlatformID.Unix)
                System.Diagnostics.Process.Start("xdg-open", websiteToCheck);
            else
                System.Diagnostics.Process.Start(websiteToCheck);
        }

        private void Timer1_Tick_1(object sender, EventArgs e)//Listen for Updates
        {
            // Ticks alternate which snapshot is refreshed, so each comparison sets the fresh
            // download against the one from the previous tick. On ticks that refresh the first
            // snapshot, the "Old" labels show the newer values. A download or parse that fails
            // leaves polling on, and the next tick refreshes the same snapshot again.
            try
            {
                if (isFetchingDownload1)
                {
                    getDcsVersions1();
                    isFetchingDownload1 = false;
                    listen4Updates();                
                }
                else
                {
                    getDcsVersions2();
                    isFetchingDownload1 = true;
                    listen4Updates();
                }  
            }
            catch (Exception ex) when (ex is Net.WebException || ex is ArgumentOutOfRangeException)
            {
                label_updateStatus.Text = "Update Check Failed";
            }
        }

        /// <summary>
        /// Called after one of the two snapshots has been refreshed; it compares the old and new
        /// strings by value. Stable is checked first, so when both channels changed in the same
        /// poll only the stable change is announced and only the top arrow is set, though the email
        /// body lists both.
        /// </summary>
        public void listen4Updates()
        {
            // Once a change is reported this method does nothing until Button_listen4Updates_Click
            // clears the flag.
            if (!hasUpdateHappened)
            {
                label_timeOfLastUpdateCheck.Text = "Last Checked: " + DateTime.Now.ToString();
                // The labels are updated before the comparison, so the values that triggered an
                // alert stay on screen after the timer stops.
                label_DcsStableVersionOld.Text = LateststableversionString;
                label_DcsStableVersionNew.Text = LateststableversionString_2;
                label_DcsBetaVersionOld.Text = LatestBetaversionString;
                label_DcsBetaVersionNew.Text = LatestBetaversionString_2;

                if (LateststableversionString != LateststableversionString_2)
                {
                    hasUpdateHappened = true;
                    // Stopping the timer ends polling; only pressing the Listen button starts it
                    // again.
                    Timer1.Enabled = false;
                    label_updateStatus.Text = "DCS Stable Has Been Updated!";
                    label_topArrow.Text = "--->";
                    // SmtpClient.Send below blocks, so the sound starts only after the email
                    // attempt has finished or failed.
                    sendEmailToUser();
                    playUserSelectedSound();                                                    
                }
                else if (LatestBetaversionString != LatestBetaversionString_2)
                {
                    hasUpdateHappened = true;
                    Timer1.Enabled = false;
                    label_updateStatus.Text = "DCS Beta Has Been Updated!";
                    label_bottomArrow.Text = "--->";
                    sendEmailToUser();
                    playUserSelectedSound();
                }
                else
                {
                    hasUpdateHappened = false;//Do this for safety
                    label_updateStatus.Text = "DCS Update in Two Weeks";
                }                
            }                               
           
        }
        
        /// <summary>
        /// Fills the first snapshot; getDcsVersions2 does the same for the _2 fields. A failed
        /// download or a missing marker throws out of here, and the caller catches it, leaving the
        /// previous values of the fields after the failing step unchanged.
        /// </summary>
        public void getDcsVersions1()//Get first run of versions. 
        {
            using (Net.WebClient c = new Net.WebClient())
                downloadString1 = c.DownloadString(websiteToCheck);
            
            //This part gets the stable version using <h2> and </h2>
            indexStartOfStableVersionLine = downloadString1.IndexOf(h2_beginingOfStable);
            // If the stable marker is missing, the start index is -1 and this IndexOf throws
            // ArgumentOutOfRangeException.
            indexEndOfStableVersionLine = downloadString1.IndexOf(h2_endOfVersionNumber, indexStartOfStableVersionLine);
            // The text starts 116 characters past the marker start and ends at the closing marker.
            // With the marker at 1000 and the closing marker at 1130, this is Substring(1116, 14);
            // a closing marker closer than 116 characters gives a negative length and throws.
            LateststableversionString = downloadString1.Substring(indexStartOfStableVersionLine + 116,
                                                             indexEndOfStableVersionLine - indexStartOfStableVersionLine - 116);


            //This part gets the beta version using <h2> and </h2>
            indexStartOfBetaVersionLine = downloadString1.IndexOf(h2_beginingOfBeta);
            indexEndOfBetaVersionLine = downloadString1.IndexOf(h2_endOfVersionNumber, indexStartOfBetaVersionLine);
            // Same cut as for stable, with an offset of 113. With the beta marker at 2000 and its
            // closing marker at 2125, this is Substring(2113, 12).
            LatestBetaversionString = downloadString1.Substring(indexStartOfBetaVersionLine + 113,
                                                             indexEndOfBetaVersionLine - indexStartOfBetaVersionLine - 113);
            
        }

        /// <summary>
        /// Kept separate from getDcsVersions1 so the two snapshots live in distinct fields and one
        /// can be refreshed while the other holds the previous page.
        /// </summary>
        public void getDcsVersions2()//Get second run of versions
        {
            using (Net.WebClient c = new Net.WebClient())
                downloadString2 = c.DownloadString(websiteToCheck);

            //This part gets the stable version using <h2> and </h2>
            indexforStableVersionNumber2 = downloadString2.IndexOf(versionNumberPattern);
            indexStartOfStableVersionLine_2 = downloadString2.IndexOf(h2_beginingOfStable);
            indexEndOfStableVersionLine_2 = downloadString2.IndexOf(h2_endOfVersionNumber, indexStartOfStableVersionLine_2);
            LateststableversionString_2 =
                downloadString2.Substring(indexStartOfStableVersionLine_2 +
                                                                       116,
                                                             indexEndOfStableVersionLine_2 -
                                                                           indexStartOfStableVersionLine_2 - 
                                                                           116);


            //This part gets the beta version using <h2> and </h2>
            indexStartOfBetaVersionLine_2 = downloadString2.IndexOf(h2_beginingOfBeta);
            indexEndOfBetaVersionLine_2 = downloadString2.IndexOf(h2_endOfVersionNumber, indexStartOfBetaVersionLine_2);
            LatestBetaversionString_2 = downloadString2.Substring(indexStartOfBetaVersionLine_2 +
                                                                                      113,
                                                             indexEndOfBetaVersionLine_2 - 
                                                                           indexStartOfBetaVersionLine_2 - 
                                                                           113);            
        }

        /// <summary>
        /// Does nothing unless Button_selectNotification_Click accepted a file. SoundPlayer.Play
        /// plays the .wav on another thread, and the .mp3 goes through the Windows Media Player COM
        /// object.
        /// </summary>
        public void playUserSelectedSound()
        {
            if (didUserSelectMusic)
            {
                if (userSelectedNotificationSound.EndsWith(".wav"))
                {
                    System.Media.SoundPlayer player = new
                              System.Media.SoundPlayer(userSelectedNotificationSound);
                    player.Play();
                }
                else if (userSelectedNotificationSound.EndsWith(".mp3"))
                {                    
                   WMPLib.WindowsMediaPlayer someMedia = new WMPLib.WindowsMediaPlayer();
                    someMedia.URL = userSelectedNotificationSound;
                    someMedia.controls.play();                                             
                }
            }
        }  

        /// <summary>
        /// Called only after the Listen button has copied the text boxes, so both values are
        /// strings. An empty address or password skips email silently, leaving label_emailSent
        /// hidden as the button left it.
        /// </summary>
        public void sendEmailToUser()//with these results
        {
            if (userGmailAddress == "") return;
            if (userGmailPassword == "") return;

            Mail.MailMessage mail = new Mail.MailMessage();
            Mail.SmtpClient smtpClientObject = new Mail.SmtpClient();
            
            // The user's address goes in Bcc, not To, and the sender line is this fixed address
            // rather than the account that signs in.
            mail.From = new Mail.MailAddress("vecano.notifier@mail.example");

            try
            {
                // MailAddressCollection.Add throws FormatException for text that is not an email
                // address, so a bad address is reported before any connection is tried.
                mail.Bcc.Add(userGmailAddress);
            }
            catch(System.FormatException)
            {                
                label_emailSent.Text = "Email Not Sent";
                label_emailSent.Visible = true;
                return;
            }
            mail.Subject = "DCS Version Has Changed!";            

            // Both snapshots appear in the body, so the recipient sees every value that was
            // compared, not just the one that changed.
            mail.Body = "Stable: " + LateststableversionString + " --> " + LateststableversionString_2 +
                "\nBeta: " + LatestBetaversionString + " --> " + LatestBetaversionString_2 +
                "\nSent via DCS-VECANO by Talnorio.";

            // The host and port (smtp.gmail.com, 587) come from the program's .exe.config; with
            // EnableSsl the connection is upgraded through STARTTLS, and the user's own account signs in.

            smtpClientObject.Credentials = new Net.NetworkCredential(userGmailAddress, userGmailPassword);
            smtpClientObject.EnableSsl = true;
            
            // The using blocks dispose the message and the client whether Send succeeds or a catch
            // returns early.
            using (mail)
            using (smtpClientObject)
            try
            {
                // Any failure, such as rejected credentials or no connection, lands in one of the
                // catches below and shows "Email Not Sent"; nothing is retried.
                smtpClientObject.Send(mail);
            }
            catch(Mail.SmtpFailedRecipientsException)
            {
                label_emailSent.Text = "Email Not Sent";
                label_emailSent.Visible = true;
                return;
            }
            catch (Exception)
            {
                label_emailSent.Text = "Email Not Sent";
                label_emailSent.Visible = true;
                return;
            }

            label_emailSent.Text = "Email Sent";
            label_emailSent.Visible = true;
            
        }
        
        private void Label_help_Click(object sender, EventArgs e)
        {
            MessageBox.Show("Welcome to DCS-VECANO (Version Change Notifier)!!!" +

                "\r\n\r\nThis project is for the DCS community. It will notify you when the DCS update site's HTML has changed. This is usually a good" +
                " way to know that a version number changed. My personal " +
                " strategy is to turn it on within a few hours before a known update. Or run it on a spare computer before you go to work or" +
                " to sleep ;) " +

                "\r\n\r\n How to use this app:" +
                "\r\n1. Open this program." +
                "\r\n2. If you want a .wav or .mp3 sound to play when a change has been detected, select it using the \"Select Notification Sound\" button. " +
                "\r\n3. If you would like to be notified via email when a changed has been detected, put in your email address and password. No information is saved and none" +
                " of your info is sent anywhere. Those with two-factor authentication on their Gmail Account may have to take some extra steps" +
                " to use the Gmail notification feature. If you have two-factor" +
                " authentication on your Gmail Account, follow these instructions: " +
                "" +
                "\r\n   -a. Sign into your Gmail account at https://mail.google.com, then go to Settings > Accounts and Import > Other Google Account settings. (You can make Gmail accounts for free if you want one.)" +
                "\r\n   -b. Under Security, scroll down and enable access for less secure apps. This is essential for IMAP, POP and SMTP connections. " +
                "The Gmail notification is 100% optional.  " +
                "" +                
                "\r\n5. When you are ready, click the \"Listen for Updates\" button. The app will evaluate the HTML code of the DCS Update webpage on an timer.  " +

                "\r\n\r\nThis application was created to monitor the release of DCS World updates. It has been redesigned from a command line interface to what you " +
                "see here. Thank you Orrin from the DCS Discord for the motivation for this project and Velmar of the DCS Discord for the idea. If you have any questions," +
                " comments, improvements, suggestions, concerns, just want to say Hi, etc., please feel free to contact me on Discord: Talnorio#6230." +


                "\r\n\r\n ~Talnorio 01DEC2019");
        }
        
        /// <summary>
        /// Clicking label_intervalShortcut sets the flag this reads. Once lowered to 2000 ms, the
        /// interval is not set back to 300000 by anything here, so later sessions also poll every
        /// two seconds.
        /// </summary>
        public void intervalShortcut()
        {
            if (hasUserEnabledIntervalShortcut)
            {
                Timer1.Interval = 2000;
            }
        }

        /// <summary>
        /// Environment.Exit ends the process right after disposal, so no further tick can run.
        /// </summary>
        private void Form1_FormClosed(object sender, FormClosedEventArgs e)
        {
            this.Dispose();
            System.Environment.Exit(0);
        }

        /// <summary>
        /// Hides Component.Dispose with new, so only calls made through a Form1 reference, as in
        /// Form1_FormClosed, reach it. Dispose(true) is the designer override, which disposes
        /// components, including Timer1, before the base form.
        /// </summary>
        public new void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Empty handlers such as this one are named in InitializeComponent, so removing one makes
        /// the designer code fail to compile.
        /// </summary>
        private void Label_DcsStableVersionOld_Click(object sender, EventArgs e)
        {

        }

        private void Label_DcsStableVersionNew_Click(object sender, EventArgs e)
        {

        }

        private void Label_emailPassword_Click(object sender, EventArgs e)
        {

        }

        private void TextBox_timeOfLastUpdateCheck_TextChanged(object sender, EventArgs e)
        {

        }

        private void OpenFileDialog1_FileOk(object sender, System.ComponentModel.CancelEventArgs e)
        {

        }

        private void Label_intervalShortcut_Click(object sender, EventArgs e)
        {
            // This takes effect the next time Button_listen4Updates_Click runs intervalShortcut.
            hasUserEnabledIntervalShortcut = true;
        }

        /// <summary>
        /// Wired to Load in InitializeComponent; all setup happens in the constructor and the
        /// Listen button instead.
        /// </summary>
        private void Form1_Load(object sender, EventArgs e)
        {

        }

        private void TextBox_gmailAddress_TextChanged(object sender, EventArgs e)
        {

        }

        private void TextBox_gmailPassword_TextChanged(object sender, EventArgs e)
        {

        }

        private void Label_timeOfLastUpdateCheck_Click(object sender, EventArgs e)
        {

        }

        private void Label_emailSent_Click(object sender, EventArgs e)
        {

        }

        private void Label_updateStatus_Click(object sender, EventArgs e)
        {

        }

        private void Timer2_Tick(object sender, EventArgs e)
        {

        }
    }
}
