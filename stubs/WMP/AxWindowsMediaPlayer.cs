// Stand-in for the Windows Media Player ActiveX control (AxWMPLib / WMPLib interop), a renderer
// that can't be had here. It decodes nothing and draws a plain area, but keeps a real playback
// clock: URL loads the media (duration from a WAV header), play/stop raise PlayStateChange,
// currentPosition runs in real time while playing, setting it raises PositionChange, and the
// media ends at its duration. Only the members the player uses are here.
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;

namespace WMPLib
{
    public enum WMPPlayState
    {
        wmppsUndefined, wmppsStopped, wmppsPaused, wmppsPlaying, wmppsScanForward, wmppsScanReverse,
        wmppsBuffering, wmppsWaiting, wmppsMediaEnded, wmppsTransitioning, wmppsReady, wmppsReconnecting, wmppsLast
    }

    public interface IWMPControls
    {
        double currentPosition { get; set; }
        void play();
        void stop();
    }

    public interface IWMPControls3 : IWMPControls
    {
        int audioLanguageCount { get; }
        int currentAudioLanguage { get; set; }
        int getAudioLanguageID(int index);
        string getLanguageName(int languageId);
    }

    public interface IWMPMedia
    {
        double duration { get; }
        string sourceURL { get; }
        string getAttributeName(int index);
        string getItemInfo(string name);
    }

    public interface IWMPMedia3 : IWMPMedia
    {
        int attributeCount { get; }
    }

    public interface IWMPSettings
    {
        int volume { get; set; }
        double rate { get; set; }
    }

    public interface IWMPSettings2 : IWMPSettings
    {
        void setMode(string modeName, bool value);
    }
}

namespace AxWMPLib
{
    using WMPLib;

    public class _WMPOCXEvents_PlayStateChangeEvent
    {
        public int newState;
        public _WMPOCXEvents_PlayStateChangeEvent(int newState) { this.newState = newState; }
    }

    public class _WMPOCXEvents_PositionChangeEvent
    {
        public double oldPosition;
        public double newPosition;
        public _WMPOCXEvents_PositionChangeEvent(double oldPosition, double newPosition)
        {
            this.oldPosition = oldPosition;
            this.newPosition = newPosition;
        }
    }

    public class _WMPOCXEvents_MediaChangeEvent
    {
        public object item;
        public _WMPOCXEvents_MediaChangeEvent(object item) { this.item = item; }
    }

    public delegate void _WMPOCXEvents_PlayStateChangeEventHandler(object sender, _WMPOCXEvents_PlayStateChangeEvent e);
    public delegate void _WMPOCXEvents_PositionChangeEventHandler(object sender, _WMPOCXEvents_PositionChangeEvent e);
    public delegate void _WMPOCXEvents_MediaChangeEventHandler(object sender, _WMPOCXEvents_MediaChangeEvent e);

    public class AxWindowsMediaPlayer : Control, ISupportInitialize
    {
        private readonly Player player;
        private readonly Timer endTimer = new Timer();

        public event _WMPOCXEvents_PlayStateChangeEventHandler PlayStateChange;
        public event _WMPOCXEvents_PositionChangeEventHandler PositionChange;
        public event _WMPOCXEvents_MediaChangeEventHandler MediaChange;

        public AxWindowsMediaPlayer()
        {
            player = new Player(this);
            BackColor = System.Drawing.Color.Black;
            endTimer.Interval = 100;
            endTimer.Tick += delegate {
                if (player.state == WMPPlayState.wmppsPlaying && player.currentPosition >= player.duration) {
                    player.clockStop(player.duration);
                    setState(WMPPlayState.wmppsMediaEnded);
                    if (player.loop) {
                        player.clockStop(0);
                        player.play();
                    } else if (player.state == WMPPlayState.wmppsMediaEnded) {
                        setState(WMPPlayState.wmppsStopped);
                    }
                }
            };
        }

        public AxHost.State OcxState { get; set; }
        public bool stretchToFit { get; set; }
        public IWMPControls Ctlcontrols { get { return player; } }
        public IWMPMedia currentMedia { get { return player.sourceURL == null ? null : player; } }
        public IWMPSettings settings { get { return player; } }

        public string URL
        {
            get { return player.sourceURL ?? ""; }
            // Setting URL always starts playback in this stub, whereas WMP starts only when
            // settings.autoStart is true, which is its default.
            set
            {
                player.clockStop(0);
                player.state = WMPPlayState.wmppsUndefined;
                player.load(value);
                if (MediaChange != null) {
                    MediaChange(this, new _WMPOCXEvents_MediaChangeEvent(player));
                }
                setState(WMPPlayState.wmppsTransitioning);
                player.play();
            }
        }

        public void BeginInit() { }
        public void EndInit() { }

        internal void setState(WMPPlayState state)
        {
            player.state = state;
            endTimer.Enabled = state == WMPPlayState.wmppsPlaying;
            if (PlayStateChange != null) {
                PlayStateChange(this, new _WMPOCXEvents_PlayStateChangeEvent((int)state));
            }
        }

        internal void positionChanged(double oldPosition, double newPosition)
        {
            if (PositionChange != null) {
                PositionChange(this, new _WMPOCXEvents_PositionChangeEvent(oldPosition, newPosition));
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing) {
                endTimer.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>Media, controls and settings of the stand-in, on one real clock.</summary>
        private class Player : IWMPControls3, IWMPMedia3, IWMPSettings2
        {
            private readonly AxWindowsMediaPlayer owner;
            private readonly Stopwatch clock = new Stopwatch();
            private double startPosition;
            private double playRate = 1.0;

            internal volatile WMPPlayState state;
            internal bool loop;

            public Player(AxWindowsMediaPlayer owner) { this.owner = owner; volume = 50; }

            public string sourceURL { get; private set; }
            public double duration { get; private set; }
            public int volume { get; set; }
            /// <summary>
            /// This stub reports no audio languages, and getAudioLanguageID and getLanguageName
            /// give 0 and an empty string. WMP gives the media's own languages.
            /// </summary>
            public int audioLanguageCount { get { return 0; } }
            public int currentAudioLanguage { get; set; }
            /// <summary>
            /// This stub reports no attributes, and getAttributeName and getItemInfo return empty
            /// strings, unlike WMP, which exposes the media's metadata such as its title.
            /// </summary>
            public int attributeCount { get { return 0; } }

            public double rate
            {
                get { return playRate; }
                set { double position = currentPosition; playRate = value; startPosition = position; if (clock.IsRunning) clock.Restart(); }
            }

            public double currentPosition
            {
                get { lock (clock) { return Math.Min(duration, startPosition + clock.Elapsed.TotalSeconds * playRate); } }
                set
                {
                    double oldPosition = currentPosition;
                    lock (clock) {
                        startPosition = Math.Max(0, Math.Min(duration, value));
                        if (clock.IsRunning) clock.Restart(); else clock.Reset();
                    }
                    owner.positionChanged(oldPosition, startPosition);
                }
            }

            internal void load(string url)
            {
                sourceURL = url;
                duration = readDuration(url);
            }

            internal void clockStop(double position)
            {
                lock (clock) { clock.Reset(); startPosition = position; }
            }

            public void play()
            {
                if (sourceURL == null || state == WMPPlayState.wmppsPlaying) return;
                if (currentPosition >= duration) clockStop(0);
                lock (clock) { clock.Start(); }
                owner.setState(WMPPlayState.wmppsPlaying);
            }

            public void stop()
            {
                clockStop(0);
                owner.setState(WMPPlayState.wmppsStopped);
            }

            public void setMode(string modeName, bool value)
            {
                // Only the loop mode is kept. Other modes such as shuffle or autoRewind are
                // ignored here, though WMP honours them.
                if (modeName == "loop") loop = value;
            }

            public int getAudioLanguageID(int index) { return 0; }
            public string getLanguageName(int languageId) { return ""; }
            public string getAttributeName(int index) { return ""; }
            public string getItemInfo(string name) { return ""; }

            /// <summary>Duration of a RIFF/WAVE file: data chunk size / byte rate.</summary>
            private static double readDuration(string url)
            {
                // Anything but a readable WAV yields duration 0, so playback ends at the first
                // timer tick. WMP reports the length of any format it can play.
                try {
                    using (BinaryReader reader = new BinaryReader(File.OpenRead(url))) {
                        reader.ReadBytes(12);
                        int byteRate = 0;
                        while (reader.BaseStream.Position + 8 <= reader.BaseStream.Length) {
                            string id = new string(reader.ReadChars(4));
                            int size = reader.ReadInt32();
                            if (id == "fmt ") {
                                byte[] fmt = reader.ReadBytes(size);
                                byteRate = BitConverter.ToInt32(fmt, 8);
                            } else if (id == "data" && byteRate > 0) {
                                return (double)size / byteRate;
                            } else {
                                reader.BaseStream.Seek(size + (size & 1), SeekOrigin.Current);
                            }
                        }
                    }
                } catch (Exception) {
                }
                return 0;
            }
        }
    }
}
