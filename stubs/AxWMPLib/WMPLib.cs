// Stand-in for the media player's type library (namespace WMPLib): the interfaces and play states
// the program reads. It keeps state only and plays no sound.
using System.Collections.Generic;

namespace WMPLib
{
    public enum WMPPlayState
    {
        wmppsUndefined = 0,
        wmppsStopped = 1,
        wmppsPlaying = 3
    }

    public interface IWMPMedia
    {
        string getItemInfo(string bstrItemName);
    }

    public interface IWMPPlaylist
    {
        void appendItem(IWMPMedia pIWMPMedia);
        void clear();
    }

    public interface IWMPSettings
    {
        void setMode(string bstrMode, bool varfMode);
    }

    public interface IWMPControls
    {
        void stop();
    }

    /// <summary>A media item known by its source URL.</summary>
    internal class Media : IWMPMedia
    {
        private readonly string url;

        public Media(string url) { this.url = url; }

        public string getItemInfo(string bstrItemName)
        {
            return bstrItemName == "sourceURL" ? url : "";
        }
    }

    internal class Playlist : IWMPPlaylist
    {
        public readonly string Name;
        public readonly List<IWMPMedia> Items = new List<IWMPMedia>();

        public Playlist(string name) { Name = name; }

        public void appendItem(IWMPMedia pIWMPMedia) { Items.Add(pIWMPMedia); }

        public void clear() { Items.Clear(); }
    }

    internal class Settings : IWMPSettings
    {
        public readonly Dictionary<string, bool> Modes = new Dictionary<string, bool>();

        public void setMode(string bstrMode, bool varfMode) { Modes[bstrMode] = varfMode; }
    }
}
