// Stand-in for the Windows Media Player COM library (WMPLib), which does not exist off Windows.
// It holds only what Form1 calls: WindowsMediaPlayer, its URL and controls.play(), and hands
// the file to Debian's mpg123, which plays it through ALSA.
using System.Diagnostics;

namespace WMPLib
{
    public class WindowsMediaPlayer
    {
        public string URL;
        public readonly Controls controls;

        public WindowsMediaPlayer()
        {
            controls = new Controls(this);
        }

        public class Controls
        {
            private readonly WindowsMediaPlayer player;

            public Controls(WindowsMediaPlayer player)
            {
                this.player = player;
            }

            public void play()
            {
                ProcessStartInfo start = new ProcessStartInfo("mpg123", "-q \"" + player.URL + "\"");
                start.UseShellExecute = false;
                Process.Start(start);
            }
        }
    }
}
