// Stand-in for nVLC's implementation, a libvlc wrapper that no registry serves: the members that
// MainBoard calls, handing the work to LibVLCSharp over the machine's libvlc. Events are raised on
// one event thread of this file's own, because libvlc deadlocks when it is called back from inside
// its own event handlers.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Declarations;
using Declarations.Events;
using Declarations.Media;
using Declarations.Players;
using Implementation.Media;
using Implementation.Players;
using LibVLC = LibVLCSharp.Shared.LibVLC;
using VlcMedia = LibVLCSharp.Shared.Media;
using VlcPlayer = LibVLCSharp.Shared.MediaPlayer;
using VlcState = LibVLCSharp.Shared.VLCState;

namespace Implementation
{
    internal static class EventThread
    {
        private static readonly BlockingCollection<Action> _Queue = new BlockingCollection<Action>();

        static EventThread()
        {
            Thread thread = new Thread(() =>
            {
                foreach (Action action in _Queue.GetConsumingEnumerable())
                {
                    try
                    {
                        action();
                    }
                    catch (Exception ex)
                    {
                        Console.Error.WriteLine(ex);
                    }
                }
            });
            thread.IsBackground = true;
            thread.Name = "player events";
            thread.Start();
        }

        public static void Post(Action action)
        {
            _Queue.Add(action);
        }
    }
}

namespace Implementation.Factories
{
    public class MediaPlayerFactory : IMediaPlayerFactory
    {
        private static readonly object _Lock = new object();
        private static LibVLC _SharedVLC;
        private readonly LibVLC _VLC;

        public MediaPlayerFactory()
        {
            lock (_Lock)
            {
                if (_SharedVLC == null)
                {
                    LibVLCSharp.Shared.Core.Initialize();
                    // This machine has no sound card: ALSA's null device keeps volume and mute
                    // working. Without a display, video goes to a dummy output.
                    List<string> options = new List<string> { "--no-xlib", "--no-video-title-show", "--aout=alsa", "--alsa-audio-device=null" };
                    if (Environment.OSVersion.Platform == PlatformID.Unix && string.IsNullOrEmpty(Environment.GetEnvironmentVariable("DISPLAY")))
                        options.Add("--vout=dummy");
                    _SharedVLC = new LibVLC(options.ToArray());
                }
                _VLC = _SharedVLC;
            }
        }

        public T CreateMedia<T>(string input) where T : IMedia
        {
            return (T)(IMedia)new BasicMedia(_VLC, input);
        }

        public T CreateMediaList<T>() where T : IMediaList
        {
            return (T)(IMediaList)new MediaList();
        }

        public T CreateMediaListPlayer<T>(IMediaList mediaList) where T : IMediaListPlayer
        {
            return (T)(IMediaListPlayer)new MediaListPlayer(new VideoPlayer(_VLC), (MediaList)mediaList);
        }
    }
}

namespace Implementation.Media
{
    /// <summary>
    /// A file to play. libvlc's media is opened when it is first needed and opened again after
    /// Release, so a list keeps working after it is disposed.
    /// </summary>
    public class BasicMedia : IMedia, IMediaEvents
    {
        private readonly LibVLC _VLC;
        private readonly string _Path;
        private VlcMedia _Native;

        public BasicMedia(LibVLC vlc, string path)
        {
            _VLC = vlc;
            _Path = string.IsNullOrEmpty(path) ? "" : Path.GetFullPath(path);
            Input = _Path.Length == 0 ? "" : new Uri(_Path).AbsoluteUri;
        }

        public string Input { get; private set; }

        public IMediaEvents Events
        {
            get { return this; }
        }

        public event EventHandler<MediaDurationChange> DurationChanged;
        public event EventHandler<MediaStateChange> StateChanged;

        internal VlcMedia Native
        {
            get
            {
                lock (this)
                {
                    if (_Native == null && _Path.Length > 0)
                    {
                        _Native = new VlcMedia(_VLC, _Path, LibVLCSharp.Shared.FromType.FromPath);
                        _Native.DurationChanged += (s, e) =>
                        {
                            long duration = e.Duration;
                            EventThread.Post(() => DurationChanged?.Invoke(this, new MediaDurationChange(duration)));
                        };
                        _Native.StateChanged += (s, e) =>
                        {
                            MediaState state = (MediaState)e.State;
                            EventThread.Post(() => StateChanged?.Invoke(this, new MediaStateChange(state)));
                        };
                    }
                    return _Native;
                }
            }
        }

        /// <summary>
        /// Reads the file's duration and tracks; waits for them unless aSync is set.
        /// </summary>
        public void Parse(bool aSync)
        {
            VlcMedia native = Native;
            if (native == null)
                return;
            // Parse awaits libvlc's answer: it runs on the pool, away from the caller's UI context.
            Task parse = Task.Run(() => native.Parse(LibVLCSharp.Shared.MediaParseOptions.ParseLocal, 5000));
            if (!aSync)
                parse.Wait();
        }

        internal void Release()
        {
            lock (this)
            {
                if (_Native != null)
                    _Native.Dispose();
                _Native = null;
            }
        }
    }

    public class MediaList : IMediaList, IDisposable
    {
        private readonly List<IMedia> _Items = new List<IMedia>();

        public void Add(IMedia media)
        {
            lock (_Items)
                _Items.Add(media);
        }

        public void Clear()
        {
            lock (_Items)
                _Items.Clear();
        }

        public int Count
        {
            get { lock (_Items) return _Items.Count; }
        }

        public IMedia this[int index]
        {
            get { lock (_Items) return _Items[index]; }
        }

        /// <summary>
        /// Releases libvlc's media; the entries stay and are opened again when they are played.
        /// </summary>
        public void Dispose()
        {
            lock (_Items)
                foreach (BasicMedia media in _Items.OfType<BasicMedia>())
                    media.Release();
        }
    }
}

namespace Implementation.Players
{
    /// <summary>
    /// One libvlc player drawing into a window.
    /// </summary>
    public class VideoPlayer : IVideoPlayer, IMediaPlayerEvents, IDisposable
    {
        private VlcPlayer _Player;
        private readonly ManualResetEventSlim _Started = new ManualResetEventSlim(false);
        private volatile bool _Switching;
        private IntPtr _WindowHandle;
        private int _Volume = 100;
        private bool _Mute;

        internal VideoPlayer(LibVLC vlc)
        {
            _Player = new VlcPlayer(vlc);
            _Player.Playing += (s, e) =>
            {
                _Started.Set();
                EventThread.Post(() => PlayerPlaying?.Invoke(this, EventArgs.Empty));
            };
            _Player.EncounteredError += (s, e) => _Started.Set();
            _Player.EndReached += (s, e) =>
            {
                _Started.Set();
                EventThread.Post(() => MediaEnded?.Invoke(this, EventArgs.Empty));
            };
            // The stop that PlayAndWait makes before it opens the next clip is not reported.
            _Player.Stopped += (s, e) =>
            {
                if (!_Switching)
                    EventThread.Post(() => PlayerStopped?.Invoke(this, EventArgs.Empty));
            };
            _Player.PositionChanged += (s, e) =>
            {
                float position = e.Position;
                EventThread.Post(() => PlayerPositionChanged?.Invoke(this, new MediaPlayerPositionChanged(position)));
            };
            _Player.TimeChanged += (s, e) =>
            {
                long time = e.Time;
                EventThread.Post(() =>
                {
                    KeepAudio();
                    TimeChanged?.Invoke(this, new MediaPlayerTimeChanged(time));
                });
            };
        }

        public event EventHandler<MediaPlayerPositionChanged> PlayerPositionChanged;
        public event EventHandler<MediaPlayerTimeChanged> TimeChanged;
        public event EventHandler MediaEnded;
        public event EventHandler PlayerStopped;
        public event EventHandler PlayerPlaying;

        internal VlcPlayer Native
        {
            get { return _Player; }
        }

        public IntPtr WindowHandle
        {
            get { return _WindowHandle; }
            set
            {
                _WindowHandle = value;
                if (Environment.OSVersion.Platform == PlatformID.Unix)
                    _Player.XWindow = (uint)value.ToInt64();
                else
                    _Player.Hwnd = value;
            }
        }

        /// <summary>
        /// 0 to 100. libvlc drops a volume or mute set while its audio output restarts (a clip
        /// starts, the rate changes), so the player keeps the values and KeepAudio sets them again.
        /// </summary>
        public int Volume
        {
            get { return _Volume; }
            set
            {
                _Volume = value;
                _Player.Volume = value;
            }
        }

        public bool Mute
        {
            get { return _Mute; }
            set
            {
                _Mute = value;
                _Player.Mute = value;
            }
        }

        public void ToggleMute()
        {
            Mute = !_Mute;
        }

        private void KeepAudio()
        {
            int volume = _Player.Volume;
            if (volume < 0)
                return;
            if (volume != _Volume)
                _Player.Volume = _Volume;
            if (_Player.Mute != _Mute)
                _Player.Mute = _Mute;
        }

        public float PlaybackRate
        {
            get { return _Player.Rate; }
            set { _Player.SetRate(value); }
        }

#pragma warning disable 618
        public float FPS
        {
            get { return _Player.Fps; }
        }
#pragma warning restore 618

        public float Position
        {
            get { return _Player.Position; }
            set { _Player.Position = value; }
        }

        public void Stop()
        {
            _Player.Stop();
        }

        public void NextFrame()
        {
            _Player.NextFrame();
        }

        /// <summary>
        /// Writes the shown frame as a PNG; a path written with '\' is taken with '/' here.
        /// </summary>
        public void TakeSnapShot(uint stream, string path)
        {
            if (Environment.OSVersion.Platform == PlatformID.Unix)
                path = path.Replace('\\', '/');
            _Player.TakeSnapshot(stream, path, 0, 0);
        }

        /// <summary>
        /// Stops and lets go of libvlc's player, which the collector then releases; like any
        /// disposed object, this player can't be used again.
        /// </summary>
        public void Dispose()
        {
            if (_Player == null)
                return;
            _Player.Stop();
            _Player = null;
        }

        /// <summary>
        /// Plays media from its start and returns once it plays (or failed), so that Length and
        /// FPS hold the clip's values. Null shows nothing.
        /// </summary>
        internal void PlayAndWait(VlcMedia media)
        {
            _Switching = true;
            try
            {
                _Started.Reset();
                _Player.Stop();
                if (media == null)
                    return;
                _Player.Play(media);
                _Started.Wait(5000);
            }
            finally
            {
                _Switching = false;
            }
        }
    }

    /// <summary>
    /// Plays the entries of a MediaList through one VideoPlayer.
    /// </summary>
    public class MediaListPlayer : IMediaListPlayer
    {
        private readonly VideoPlayer _Inner;
        private readonly MediaList _List;
        private int _Index;

        internal MediaListPlayer(VideoPlayer inner, MediaList list)
        {
            _Inner = inner;
            _List = list;
        }

        public IVideoPlayer InnerPlayer
        {
            get { return _Inner; }
        }

        public IMediaPlayerEvents Events
        {
            get { return _Inner; }
        }

        /// <summary>
        /// Resumes a paused clip, else plays the current entry from its start.
        /// </summary>
        public void Play()
        {
            VlcState state = _Inner.Native.State;
            if (state == VlcState.Paused)
                _Inner.Native.SetPause(false);
            else if (state != VlcState.Playing && _List.Count > 0)
                PlayItemAt(Math.Min(_Index, _List.Count - 1));
        }

        public void Pause()
        {
            _Inner.Native.SetPause(true);
        }

        public void PlayItemAt(int index)
        {
            BasicMedia media = _List[index] as BasicMedia;
            _Index = index;
            _Inner.PlayAndWait(media == null ? null : media.Native);
        }

        public float Position
        {
            get { return _Inner.Position; }
            set { _Inner.Position = value; }
        }

        public long Time
        {
            get { return _Inner.Native.Time; }
        }

        public long Length
        {
            get { return _Inner.Native.Length; }
        }

        public MediaState PlayerState
        {
            get { return (MediaState)_Inner.Native.State; }
        }

        public bool IsPlaying
        {
            get { return _Inner.Native.IsPlaying; }
        }
    }
}
