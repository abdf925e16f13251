using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace VehicleDataPlayer.Playlist
{
    public enum MediaInputType
    {
        File,
    }

    /// <summary>
    /// One camera's source of a playlist item. An empty source (a clip with no twin) and a path
    /// that does not exist are both accepted.
    /// </summary>
    public class MediaInput
    {
        public MediaInput(MediaInputType type, string source)
        {
            Type = type;
            Source = source ?? string.Empty;
        }

        public MediaInputType Type { get; private set; }
        public string Source { get; private set; }
    }

    /// <summary>
    /// A clip of the recorder: camera A's input and its twin from camera B.
    /// </summary>
    public class PlaylistItem
    {
        public PlaylistItem(MediaInput mediaInputA, MediaInput mediaInputB, string title, TimeSpan duration)
        {
            MediaInputA = mediaInputA;
            MediaInputB = mediaInputB;
            Title = title;
            Duration = duration;
        }

        public MediaInput MediaInputA { get; private set; }
        public MediaInput MediaInputB { get; private set; }
        public string Title { get; private set; }
        public TimeSpan Duration { get; private set; }
    }

    public class Playlist
    {
        private readonly List<PlaylistItem> _Items = new List<PlaylistItem>();

        public List<PlaylistItem> Items
        {
            get { return _Items; }
        }
    }

    /// <summary>
    /// Holds the main window's playlist; the designer keeps it hidden.
    /// </summary>
    public class PlaylistEditorControl : UserControl
    {
        private readonly Playlist _Playlist = new Playlist();

        public Playlist Playlist
        {
            get { return _Playlist; }
        }
    }
}
