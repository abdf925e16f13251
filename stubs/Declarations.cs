// Stand-in for the declarations of nVLC, a libvlc wrapper that no registry serves: only the
// types and members that MainBoard uses. The implementation is in MediaPlayerFactory.cs.
using System;
using Declarations.Events;
using Declarations.Media;
using Declarations.Players;

namespace Declarations
{
    /// <summary>
    /// A player's or a media's state, in libvlc's order (NothingSpecial is 0).
    /// </summary>
    public enum MediaState
    {
        NothingSpecial,
        Opening,
        Buffering,
        Playing,
        Paused,
        Stopped,
        Ended,
        Error,
    }

    public interface IMediaPlayerFactory
    {
        T CreateMedia<T>(string input) where T : IMedia;
        T CreateMediaList<T>() where T : IMediaList;
        T CreateMediaListPlayer<T>(IMediaList mediaList) where T : IMediaListPlayer;
    }
}

namespace Declarations.Media
{
    public interface IMedia
    {
        /// <summary>
        /// The media's MRL (file:///...), or "" for an empty source.
        /// </summary>
        string Input { get; }
        IMediaEvents Events { get; }
        void Parse(bool aSync);
    }

    public interface IMediaEvents
    {
        event EventHandler<MediaDurationChange> DurationChanged;
        event EventHandler<MediaStateChange> StateChanged;
    }

    /// <summary>
    /// A list of media; null entries stand for a missing clip and play nothing.
    /// </summary>
    public interface IMediaList
    {
        void Add(IMedia media);
        void Clear();
        int Count { get; }
        IMedia this[int index] { get; }
    }
}

namespace Declarations.Players
{
    public interface IMediaListPlayer
    {
        void Play();
        void Pause();
        void PlayItemAt(int index);
        float Position { get; set; }
        long Time { get; }
        long Length { get; }
        MediaState PlayerState { get; }
        bool IsPlaying { get; }
        IVideoPlayer InnerPlayer { get; }
        IMediaPlayerEvents Events { get; }
    }

    public interface IVideoPlayer
    {
        IntPtr WindowHandle { get; set; }
        int Volume { get; set; }
        bool Mute { get; set; }
        void ToggleMute();
        float PlaybackRate { get; set; }
        float FPS { get; }
        float Position { get; set; }
        void Stop();
        void NextFrame();
        void TakeSnapShot(uint stream, string path);
    }
}

namespace Declarations.Events
{
    /// <summary>
    /// A player's events. They are raised on one event thread of their own, never on libvlc's.
    /// </summary>
    public interface IMediaPlayerEvents
    {
        event EventHandler<MediaPlayerPositionChanged> PlayerPositionChanged;
        event EventHandler<MediaPlayerTimeChanged> TimeChanged;
        event EventHandler MediaEnded;
        event EventHandler PlayerStopped;
        event EventHandler PlayerPlaying;
    }

    public class MediaPlayerPositionChanged : EventArgs
    {
        public MediaPlayerPositionChanged(float newPosition) { NewPosition = newPosition; }
        public float NewPosition { get; private set; }
    }

    public class MediaPlayerTimeChanged : EventArgs
    {
        public MediaPlayerTimeChanged(long newTime) { NewTime = newTime; }
        public long NewTime { get; private set; }
    }

    public class MediaStateChange : EventArgs
    {
        public MediaStateChange(MediaState newState) { NewState = newState; }
        public MediaState NewState { get; private set; }
    }

    public class MediaDurationChange : EventArgs
    {
        public MediaDurationChange(long newDuration) { NewDuration = newDuration; }
        public long NewDuration { get; private set; }
    }
}
