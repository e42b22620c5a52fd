// Stand-in for the media player ActiveX control (namespace AxWMPLib): a plain control that keeps
// the URL, play list, current media and play state, and raises PlayStateChange when the state
// changes. It plays no sound.
using System;
using System.ComponentModel;
using System.Windows.Forms;
using WMPLib;

namespace AxWMPLib
{
    public class _WMPOCXEvents_PlayStateChangeEvent
    {
        public int newState;

        public _WMPOCXEvents_PlayStateChangeEvent(int newState) { this.newState = newState; }
    }

    public delegate void _WMPOCXEvents_PlayStateChangeEventHandler(object sender, _WMPOCXEvents_PlayStateChangeEvent e);

    public class AxWindowsMediaPlayer : Control, ISupportInitialize
    {
        private string url = "";
        private WMPPlayState state = WMPPlayState.wmppsUndefined;
        private readonly Settings playerSettings = new Settings();
        private readonly PlayerControls controls;

        public event _WMPOCXEvents_PlayStateChangeEventHandler PlayStateChange;

        public AxWindowsMediaPlayer()
        {
            controls = new PlayerControls(this);
        }

        /// <summary>Saved control state of the designer; nothing of it is needed here.</summary>
        public AxHost.State OcxState { get; set; }

        public IWMPMedia currentMedia { get; set; }

        public IWMPPlaylist currentPlaylist { get; set; }

        public IWMPSettings settings { get { return playerSettings; } }

        public IWMPControls Ctlcontrols { get { return controls; } }

        public WMPPlayState playState { get { return state; } }

        /// <summary>Setting a URL makes it the current media and starts it, as autoStart does.</summary>
        public string URL
        {
            get { return url; }
            set
            {
                url = value ?? "";
                currentMedia = newMedia(url);
                SetState(url == "" ? WMPPlayState.wmppsStopped : WMPPlayState.wmppsPlaying);
            }
        }

        public IWMPMedia newMedia(string bstrURL)
        {
            return new Media(bstrURL);
        }

        public IWMPPlaylist newPlaylist(string bstrName, string bstrURL)
        {
            return new Playlist(bstrName);
        }

        public void BeginInit() { }

        public void EndInit() { }

        internal void SetState(WMPPlayState newState)
        {
            if (state == newState) return;
            state = newState;
            if (PlayStateChange != null) PlayStateChange(this, new _WMPOCXEvents_PlayStateChangeEvent((int)newState));
        }

        private class PlayerControls : IWMPControls
        {
            private readonly AxWindowsMediaPlayer player;

            public PlayerControls(AxWindowsMediaPlayer player) { this.player = player; }

            public void stop() { player.SetState(WMPPlayState.wmppsStopped); }
        }
    }
}
