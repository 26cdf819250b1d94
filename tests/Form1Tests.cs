using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using Xunit;
using Timer = System.Windows.Forms.Timer;

namespace DCS_VersionUpdateNotifier.Tests
{
    /// <summary>
    /// Drives Form1 as a user does, through its controls' Click events, against the updates-site
    /// and SMTP stand-ins. Needs Mono, a display, python3, python3-aiosmtpd, mpg123 and xdotool (see README).
    /// </summary>
    public class Form1Tests : IDisposable
    {
        /// <summary>
        /// These are the versions the template page holds; WritePage swaps them out, so a changed
        /// version must be a different string, or no update is seen.
        /// </summary>
        const string Stable = "2.5.5.39384", Beta = "2.5.5.41371";
        const BindingFlags Private = BindingFlags.NonPublic | BindingFlags.Instance;
        /// <summary>
        /// Found by walking up from the test binaries to the first directory that contains "stubs".
        /// </summary>
        static readonly string Root = FindRoot(AppDomain.CurrentDomain.BaseDirectory);
        /// <summary>
        /// Named after the process id, so parallel runs keep their page, sound and mail files
        /// apart.
        /// </summary>
        static readonly string Work = Directory.CreateDirectory(
            Path.Combine(Path.GetTempPath(), "vecano-tests-" + Process.GetCurrentProcess().Id)).FullName;
        static readonly string Page = Path.Combine(Work, "updates-page.html");
        static readonly string SoundOut = Path.Combine(Work, "played.raw");
        static readonly string Mailbox = Path.Combine(Work, "mailbox.txt");
        /// <summary>
        /// Used both as the site's listening port and as the HTTP proxy, so any host the program
        /// asks for is answered from Page.
        /// </summary>
        const int SitePort = 2580;
        const string Address = "vecano.user@gmail.com", Password = "app-password";

        static Form1Tests()
        {
            // ALSA, under both Mono's SoundPlayer and mpg123, writes what it plays into SoundOut.
            string alsaConfig = Path.Combine(Work, "asound.conf");
            // The default device is a file plugin over a null device: nothing reaches real
            // hardware, and the raw samples land in SoundOut for AssertSoundPlayed.
            File.WriteAllText(alsaConfig, "pcm.!default { type file slave.pcm null file \"" + SoundOut +
                                          "\" format raw }\npcm.null { type null }\n");
            Environment.SetEnvironmentVariable("ALSA_CONFIG_PATH", alsaConfig);

            StartStandIn("python3", "updates-site.py", SitePort, "\"" + Page + "\"");
            // The program reaches the site through a proxy, as README's start command does.
            WebRequest.DefaultWebProxy = new WebProxy("http://127.0.0.1:" + SitePort);
            // App.config points the mail at this port.
            StartStandIn("/usr/bin/python3", "smtp-server.py", 2525, Address + " " + Password + " \"" + Mailbox + "\"");
        }

        /// <summary>
        /// Starts a script from stubs with its port first, then polls that port so the tests run
        /// only once it accepts connections.
        /// </summary>
        static void StartStandIn(string python, string script, int port, string arguments)
        {
            var standIn = Process.Start(new ProcessStartInfo(python,
                "\"" + Path.Combine(Root, "stubs", script) + "\" " + port + " " + arguments) { UseShellExecute = false });
            // Killed when the test domain unloads, so the servers do not outlive the run.
            AppDomain.CurrentDomain.DomainUnload += (s, e) => standIn.Kill();
            // Tries every 100 ms, up to 100 times (about ten seconds); if none succeeds it returns
            // without error and the tests go on.
            for (int i = 0; i < 100; i++)
            {
                try { new TcpClient("127.0.0.1", port).Close(); return; }
                catch (SocketException) { Thread.Sleep(100); }
            }
        }

        /// <summary>
        /// xUnit builds a new instance per test, so each test starts with its own untouched Form1,
        /// disposed in Dispose.
        /// </summary>
        readonly Form1 form = new Form1();

        public Form1Tests()
        {
            // Resets the page a previous test may have changed, and removes its mail so an absent
            // file means nothing was sent.
            WritePage(Stable, Beta);
            File.Delete(Mailbox);
        }

        public void Dispose() => form.Dispose();

        [Fact]
        public void ListenShowsBothVersionsAndKeepsPollingWhileNothingChanges()
        {
            // A page that can't be read when listening starts is reported, and polling does not start.
            File.WriteAllText(Page, "<html></html>");
            // The first check runs inside the click, so its outcome can be asserted straight away.
            Listen();
            Assert.Equal("Update Check Failed", LabelText("label_updateStatus"));
            Assert.False(Field<Timer>(form, "Timer1").Enabled);

            WritePage(Stable, Beta);
            Listen();
            string firstCheck = LabelText("label_timeOfLastUpdateCheck");
            // The time label changes only once the timer has run a second check, which shows
            // polling is live.
            PumpUntil(() => LabelText("label_timeOfLastUpdateCheck") != firstCheck);

            Assert.Equal("DCS Update in Two Weeks", LabelText("label_updateStatus"));
            // With no change, each old label and its new label hold the same version.
            Assert.Equal(new[] { Stable, Stable, Beta, Beta }, new[] { "label_DcsStableVersionOld",
                "label_DcsStableVersionNew", "label_DcsBetaVersionOld", "label_DcsBetaVersionNew" }.Select(LabelText));
            Assert.Equal("---", LabelText("label_topArrow"));
            Assert.True(Field<Timer>(form, "Timer1").Enabled);
            // 2000 ms is the interval the shortcut label sets in Listen.
            Assert.Equal(2000, Field<Timer>(form, "Timer1").Interval);

            // A page that can't be read is reported, and polling goes on until it reads again.
            File.WriteAllText(Page, "<html></html>");
            // The next tick reads the empty page; the timer keeps running, so a later tick sees
            // the restored page.
            PumpUntil(() => LabelText("label_updateStatus") != "DCS Update in Two Weeks");
            Assert.Equal("Update Check Failed", LabelText("label_updateStatus"));
            WritePage(Stable, Beta);
            PumpUntil(() => LabelText("label_updateStatus") != "Update Check Failed");
            Assert.Equal("DCS Update in Two Weeks", LabelText("label_updateStatus"));
        }

        [Fact]
        public void StableChangeIsAnnouncedStopsPollingAndPlaysTheChosenWav()
        {
            string wav = Path.Combine(Work, "tone.wav");
            // WriteSilentWav writes one second of silence, enough for ALSA to write samples to
            // SoundOut.
            WriteSilentWav(wav);
            ChooseSound(wav, null);
            Listen();

            ChangePageAndWaitForCheck("2.5.5.39999", Beta);

            Assert.Equal("DCS Stable Has Been Updated!", LabelText("label_updateStatus"));
            Assert.Equal("--->", LabelText("label_topArrow"));
            Assert.Equal("---", LabelText("label_bottomArrow"));
            // Sorted, because the test does not fix which label holds which; "2.5.5.39384" sorts
            // before "2.5.5.39999" at the sixth character, '3' before '9'.
            Assert.Equal(new[] { Stable, "2.5.5.39999" }, new[] { LabelText("label_DcsStableVersionOld"),
                LabelText("label_DcsStableVersionNew") }.OrderBy(v => v));
            // After a change is announced the timer is stopped.
            Assert.False(Field<Timer>(form, "Timer1").Enabled);
            AssertSoundPlayed();
        }

        [Fact]
        public void BetaChangeIsAnnouncedAndPlaysTheChosenMp3()
        {
            string mp3 = Path.Combine(Work, "tone.mp3");
            // Silent MPEG-1 Layer III frames (128 kbit/s, 44.1 kHz): a 4-byte header, then zeros.
            File.WriteAllBytes(mp3, Enumerable.Repeat(new byte[] { 0xFF, 0xFB, 0x90, 0x64 }.Concat(new byte[413]), 20)
                                              .SelectMany(frame => frame).ToArray());
            ChooseSound(mp3, null);
            Listen();

            ChangePageAndWaitForCheck(Stable, "2.5.5.41999");

            Assert.Equal("DCS Beta Has Been Updated!", LabelText("label_updateStatus"));
            Assert.Equal("---", LabelText("label_topArrow"));
            Assert.Equal("--->", LabelText("label_bottomArrow"));
            Assert.False(Field<Timer>(form, "Timer1").Enabled);
            AssertSoundPlayed();
        }

        [Fact]
        public void ChoosingAFileOtherThanWavOrMp3IsRefusedWithAMessage()
        {
            string wav = Path.Combine(Work, "kept.wav"), upper = Path.Combine(Work, "chime.WAV");
            // Empty files are enough, as the choice is judged by extension, not content.
            File.WriteAllText(wav, "");
            File.WriteAllText(upper, "");
            ChooseSound(wav, null);
            Assert.Equal(wav, Field<string>(form, "userSelectedNotificationSound"));

            string message = null;
            // The uppercase extension is refused, and the refusal also clears the earlier,
            // accepted choice.
            ChooseSound(upper, box => message = MessageText(box));

            Assert.Equal("You didn't chose a .wav or .mp3 file. Try again, or don't.", message);
            Assert.Equal("", Field<string>(form, "userSelectedNotificationSound"));
            Assert.False(Field<bool>(form, "didUserSelectMusic"));
        }

        [Fact]
        public void UpdatesSiteButtonHandsTheSiteAddressToTheBrowser()
        {
            // A browser stand-in of the test's own, first on PATH, notes the address it is given.
            string bin = Directory.CreateDirectory(Path.Combine(Work, "bin")).FullName;
            string opened = Path.Combine(Work, "opened.txt");
            File.WriteAllText(Path.Combine(bin, "xdg-open"), "#!/bin/sh\necho \"$1\" > \"" + opened + "\"\n");
            // Waited on, so the script is executable before the click runs it.
            Process.Start("chmod", "+x \"" + Path.Combine(bin, "xdg-open") + "\"").WaitForExit();
            string path = Environment.GetEnvironmentVariable("PATH");
            // Prepended, so this directory is searched before the system ones.
            Environment.SetEnvironmentVariable("PATH", bin + ":" + path);
            try
            {
                Click(Field<Button>(form, "button_visitDcsSite"));
                PumpUntil(() => File.Exists(opened) && new FileInfo(opened).Length > 0);
            }
            finally
            {
                // Restored even if the click or the wait throws, so later tests resolve commands
                // as usual.
                Environment.SetEnvironmentVariable("PATH", path);
            }

            Assert.Equal("http://updates.digitalcombatsimulator.com/", File.ReadAllText(opened).Trim());
        }

        [Fact]
        public void HelpOpensTheInstructions()
        {
            string message = null;
            // Registered before the click, since the click blocks until the message box closes.
            Answer("MessageBoxForm", box => message = MessageText(box));
            Click(Field<Label>(form, "label_help"));

            Assert.StartsWith("Welcome to DCS-VECANO (Version Change Notifier)!!!", message);
            Assert.Contains("How to use this app:", message);
        }

        [Fact]
        public void ChangeIsMailedToTheUsersGmailAddress()
        {
            ListenWithGmail(Address, Password);
            ChangePageAndWaitForCheck("2.5.5.39999", Beta);

            Assert.Equal("Email Sent", LabelText("label_emailSent"));
            Assert.True(Field<Label>(form, "label_emailSent").Visible);
            string mail = File.ReadAllText(Mailbox);
            // Exactly one envelope header means exactly one message was delivered.
            Assert.Single(Regex.Matches(mail, "^Envelope-To: ", RegexOptions.Multiline));
            Assert.StartsWith("Envelope-To: " + Address + "\n", mail);
            Assert.Contains("\nSubject: DCS Version Has Changed!\n", mail);
            // The stable line is built from the labels, whose order the test does not fix; the
            // beta line repeats the unchanged version on both sides.
            Assert.Contains("\nStable: " + LabelText("label_DcsStableVersionOld") + " --> " +
                            LabelText("label_DcsStableVersionNew") + "\nBeta: " + Beta + " --> " + Beta + "\n", mail);
            Assert.Contains("2.5.5.39999", mail);
        }

        [Theory]
        [InlineData("not an address", Password, "Email Not Sent")]
        [InlineData(Address, "wrong-password", "Email Not Sent")]
        [InlineData("", "", null)]
        public void MailThatCannotGoIsNotSent(string address, string password, string label)
        {
            ListenWithGmail(address, password);
            ChangePageAndWaitForCheck("2.5.5.39999", Beta);

            Assert.Equal("DCS Stable Has Been Updated!", LabelText("label_updateStatus"));
            // Rejected address or login shows "Email Not Sent"; with both fields empty the label
            // stays hidden.
            Assert.Equal(label != null, Field<Label>(form, "label_emailSent").Visible);
            if (label != null) Assert.Equal(label, LabelText("label_emailSent"));
            Assert.False(File.Exists(Mailbox));
        }

        [Fact]
        public void ClosingTheWindowEndsTheProgram()
        {
            // Runs the built program as its own process so a real close of its window can end it.
            string exe = Path.Combine(Root, "src", "bin", "Debug", "net48", "DCS_VersionUpdateNotifier.exe");
            var program = Process.Start(new ProcessStartInfo("mono", "\"" + exe + "\"") { UseShellExecute = false });
            try
            {
                // --sync waits until a visible window with that name exists, and timeout caps the
                // wait at 20 seconds; the first output line is the window id.
                var search = Process.Start(new ProcessStartInfo("timeout", "20 xdotool search --sync --onlyvisible --name DCS-VECANO")
                                           { UseShellExecute = false, RedirectStandardOutput = true });
                var window = (IntPtr)long.Parse(search.StandardOutput.ReadLine());
                // What a window manager sends when the user closes the window: WM_DELETE_WINDOW.
                IntPtr display = XOpenDisplay(null);
                // 24 longs is the size of an XEvent on 64-bit; slot 0 holds the event type, slot 4
                // the window, slot 5 the message-type atom, slot 6 the format of 32 and slot 7 the
                // first data long.
                var clientMessage = new long[24];
                clientMessage[0] = 33;
                clientMessage[4] = (long)window;
                clientMessage[5] = (long)XInternAtom(display, "WM_PROTOCOLS", false);
                clientMessage[6] = 32;
                clientMessage[7] = (long)XInternAtom(display, "WM_DELETE_WINDOW", false);
                XSendEvent(display, window, false, IntPtr.Zero, clientMessage);
                XCloseDisplay(display);

                // The program must exit within 10 seconds, with exit code 0.
                Assert.True(program.WaitForExit(10000));
                Assert.Equal(0, program.ExitCode);
            }
            finally
            {
                // Kills the program if any step failed, so it does not linger after the test.
                if (!program.HasExited) program.Kill();
            }
        }

        /// <summary>
        /// Raw Xlib calls that post the close message the way a window manager does.
        /// </summary>
        [DllImport("libX11.so.6")] static extern IntPtr XOpenDisplay(string name);
        [DllImport("libX11.so.6")] static extern IntPtr XInternAtom(IntPtr display, string name, bool onlyIfExists);
        [DllImport("libX11.so.6")] static extern int XSendEvent(IntPtr display, IntPtr window, bool propagate, IntPtr mask, long[] e);
        [DllImport("libX11.so.6")] static extern int XCloseDisplay(IntPtr display);

        /// <summary>Clicks "~Talnorio" for the 2-second interval, then "Listen For Updates".</summary>
        void Listen()
        {
            Click(Field<Label>(form, "label_intervalShortcut"));
            Click(Field<Button>(form, "button_listen4Updates"));
        }

        /// <summary>Shows the window, fills in the Gmail fields, then listens.</summary>
        void ListenWithGmail(string address, string password)
        {
            form.Show();
            Field<TextBox>(form, "textBox_gmailAddress").Text = address;
            Field<TextBox>(form, "textBox_gmailPassword").Text = password;
            Listen();
        }

        /// <summary>Picks a file in the sound dialog; answers the message box that may follow.</summary>
        void ChooseSound(string file, Action<Form> answerMessage)
        {
            var dialog = Field<OpenFileDialog>(form, "openFileDialog1");
            // Field values are set inside the dialog's own loop, as it only exists while
            // ShowDialog runs.
            Answer("DialogForm", dialogForm =>
            {
                // These fields are declared on FileDialog, which a private lookup on the derived
                // type does not search, hence the explicit declaring type.
                Field<ComboBox>(dialog, "fileNameComboBox", typeof(FileDialog)).Text = file;
                Field<Button>(dialog, "openSaveButton", typeof(FileDialog)).PerformClick();
                // Registered after Open is pressed, so it catches the message box Form1 may show
                // once the dialog returns.
                if (answerMessage != null) Answer("MessageBoxForm", answerMessage);
            });
            Click(Field<Button>(form, "button_selectNotification"));
        }

        /// <summary>Answers, then closes, the next modal window of a kind while the click that opens it runs.</summary>
        static void Answer(string kind, Action<Form> answer)
        {
            // A Forms timer ticks on the UI thread, and a modal window pumps that thread, so the
            // tick fires while ShowDialog blocks inside the click.
            var timer = new Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                Form modal = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name == kind);
                if (modal == null) return;
                // Disposed on the first tick that finds the window, so each call answers one
                // window only.
                timer.Dispose();
                answer(modal);
                // Closed only if the answer left it open.
                if (!modal.IsDisposed && modal.Visible) modal.Close();
            };
            timer.Start();
        }

        static string MessageText(Form box) => Field<string>(box, "msgbox_text");

        void AssertSoundPlayed()
        {
            // Asserted after the wait, since PumpUntil gives up silently after its deadline; the
            // file is then deleted so the next test starts empty.
            PumpUntil(() => File.Exists(SoundOut) && new FileInfo(SoundOut).Length > 0);
            Assert.True(new FileInfo(SoundOut).Length > 0, "nothing was played");
            File.Delete(SoundOut);
        }

        string LabelText(string name) => Field<Control>(form, name).Text;

        /// <summary>
        /// Reads a private instance field by name; a wrong name makes GetField return null and this
        /// throws.
        /// </summary>
        static T Field<T>(object owner, string name, Type declaringType = null) =>
            (T)(declaringType ?? owner.GetType()).GetField(name, Private).GetValue(owner);

        /// <summary>
        /// Invokes the protected OnClick, which raises Click and runs the form's handlers without
        /// any input or focus.
        /// </summary>
        static void Click(Control control) =>
            typeof(Control).GetMethod("OnClick", Private).Invoke(control, new object[] { EventArgs.Empty });

        static void PumpUntil(Func<bool> done)
        {
            // Pumps messages every 20 ms until done holds or 15 seconds pass; on timeout it just
            // returns and the caller's asserts report the failure.
            for (DateTime end = DateTime.Now.AddSeconds(15); !done() && DateTime.Now < end; Thread.Sleep(20))
                Application.DoEvents();
        }

        /// <summary>Puts new versions on the page, then pumps until a check has read them.</summary>
        void ChangePageAndWaitForCheck(string stable, string beta)
        {
            WritePage(stable, beta);
            // Ends on the first status other than "Wait for first update check...", so the asserts
            // see what the next check made of the new page.
            PumpUntil(() => LabelText("label_updateStatus") != "Wait for first update check...");
        }

        /// <summary>
        /// Starts from the template each time, so (Stable, Beta) restores the page unchanged.
        /// </summary>
        static void WritePage(string stable, string beta) =>
            File.WriteAllText(Page, File.ReadAllText(Path.Combine(Root, "stubs", "updates-page.html"))
                                        .Replace(Stable, stable).Replace(Beta, beta));

        static void WriteSilentWav(string path)
        {
            // 16-bit mono PCM at 22050 Hz: a second of silence, more than ALSA buffers before writing.
            var samples = new byte[44100];
            // A 44-byte header: the RIFF size is 36 + 44100; one mono 16-bit channel at 22050 Hz
            // gives a byte rate of 22050 × 2 = 44100 and a block align of 2.
            using (var writer = new BinaryWriter(File.Create(path)))
            {
                writer.Write(Encoding.ASCII.GetBytes("RIFF"));
                writer.Write(36 + samples.Length);
                writer.Write(Encoding.ASCII.GetBytes("WAVEfmt "));
                writer.Write(16);
                writer.Write((short)1);
                writer.Write((short)1);
                writer.Write(22050);
                writer.Write(44100);
                writer.Write((short)2);
                writer.Write((short)16);
                writer.Write(Encoding.ASCII.GetBytes("data"));
                writer.Write(samples.Length);
                writer.Write(samples);
            }
        }

        /// <summary>
        /// The trailing slash is trimmed first, because GetDirectoryName of "/a/b/" is "/a/b" and
        /// the walk would never move up.
        /// </summary>
        static string FindRoot(string dir) =>
            Directory.Exists(Path.Combine(dir, "stubs")) ? dir : FindRoot(Path.GetDirectoryName(dir.TrimEnd('/')));
    }
}
