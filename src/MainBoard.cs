/*
 * Plays two lists of video clips side by side and shows GPS and G-sensor data in step with
 * playback. OpenVideo turns each selected file and its twin from the other folder into a playlist
 * item, and can copy the GPS text tail of the video into a sidecar file. PlayVideo rebuilds both
 * media lists when needed, starts both players, picks a screen layout, parses the current left
 * clip's sidecar and spreads its records evenly over the clip's duration, after which the left
 * player's time events pick a record by time for the gauges, chart and map window. Both lists
 * share _MediaListIndex and _IsReOpenMedia decides whether they are rebuilt; the layout methods
 * branch on the panels' Visible flags, so visibility is always set before they run.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Implementation;
using Implementation.Factories;
using Implementation.Media;
using Declarations.Players;
using Declarations.Media;
using Declarations;
using System.Configuration;
using System.Text;
using System.Diagnostics;
using System.Text.RegularExpressions;
using VehicleDataPlayer.Playlist;
using Declarations.Events;
using System.Threading;
using NLog;
using System.Collections.Concurrent;
using System.Drawing;

namespace VehicleVideoPlayer
{
    public class MainBoard : Form
    {
        /// <summary>
        /// System-command codes matched against WParam in WndProc; a maximize or a title-bar double
        /// click becomes a FullScreen toggle.
        /// </summary>
        private const long SC_MAXIMIZE = 0xF030;
        private const long SC_RESTORE = 0xF120;
        private const long SC_TITLEDOUBLECLICK = 0xF032;

        /// <summary>
        /// Message ids: WndProc filters on WM_SYSCOMMAND and ProcessCmdKey on WM_KEYDOWN.
        /// </summary>
        private const int WM_SYSCOMMAND = 0x0112;
        private const int WM_KEYDOWN = 0x0100;

        static Logger logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Creates both media lists, both list players and, in PlayMedias, every media item, so all
        /// of them come from this one factory instance.
        /// </summary>
        IMediaPlayerFactory _PlayerFactory;
        IMediaListPlayer _LeftPlayer;
        IMediaListPlayer _RightPlayer;
        /// <summary>
        /// Each list gets one entry per playlist item, so the same index addresses the twin clips
        /// on both sides; an item without a B input leaves a null entry in the right list.
        /// </summary>
        IMediaList _LeftMedia;
        IMediaList _RightMedia;
        /// <summary>
        /// True while the form is full screen; FullScreen toggles it and ExtendDashboardPanel(true)
        /// also sets it.
        /// </summary>
        private bool _IsFullScreen = false;
        /// <summary>
        /// When true, full-screen video panels leave room below them for the dashboard height plus
        /// 2 pixels.
        /// </summary>
        private bool _IsShowDashboard = true;
        /// <summary>
        /// Read once in the constructor from the screen holding the form, and used only by the
        /// full-screen layout.
        /// </summary>
        private int _ScreenWidth;
        private int _ScreenHeight;
        #region 各类窗口实例
        GoogleMapWin _GoogleWin;
        FormatDisk _FormatDisk;
        Configuration _Configuration;
        BackupMedias _BackupMedias;
        #endregion

        /// <summary>
        /// 盘表区域宽度
        /// </summary>
        private readonly int _DashboardWidth = int.Parse(ConfigurationManager.AppSettings["DashboardWidth"]);
        /// <summary>
        /// 盘表区域高度
        /// </summary>
        private readonly int _DashboardHeight = int.Parse(ConfigurationManager.AppSettings["DashboardHeight"]);
        /// <summary>
        /// 盘表区域 X 方向坐标
        /// </summary>
        private readonly int _DashboardLocationX = int.Parse(ConfigurationManager.AppSettings["DashboardLocationX"]);
        /// <summary>
        /// 盘表区域 Y 方向坐标
        /// </summary>
        private readonly int _DashboardLocationY = int.Parse(ConfigurationManager.AppSettings["DashboardLocationY"]);
        /// <summary>
        /// 盘表子区域 Y 坐标
        /// </summary>
        private readonly int _DashboardChildLocY = int.Parse(ConfigurationManager.AppSettings["DashboardChildLocY"]);
        /// <summary>
        /// 视频播放区域宽度
        /// </summary>
        private readonly int _VideoWidth = int.Parse(ConfigurationManager.AppSettings["VideoWidth"]);
        /// <summary>
        /// 视频播放区域高度
        /// </summary>
        private readonly int _VideoHeight = int.Parse(ConfigurationManager.AppSettings["VideoHeight"]);
        /// <summary>
        /// 视频播放区域 X 方向坐标
        /// </summary>
        private readonly int _VideoLocationX = int.Parse(ConfigurationManager.AppSettings["VideoLocationX"]);
        /// <summary>
        /// 视频播放区域 Y 方向坐标
        /// </summary>
        private readonly int _VideoLocationY = int.Parse(ConfigurationManager.AppSettings["VideoLocationY"]);
        /// <summary>
        /// GPS 数据文件存放位置
        /// </summary>
        private readonly string _GPSDataPath = AppDomain.CurrentDomain.BaseDirectory + ConfigurationManager.AppSettings["GPSFolder"];
        /// <summary>
        /// 是否在解析视频的同时也解析 GPS 数据
        /// </summary>
        private readonly bool _IsParseMedia = Boolean.Parse(ConfigurationManager.AppSettings["IsParseMedia"]);
        /// <summary>
        /// A/B 文件夹关键字
        /// </summary>
        private readonly string _FolderKeyWords = ConfigurationManager.AppSettings["FolderKeyWords"];
        /// <summary>
        /// Built in the constructor as FolderKeyWords plus "A" or "B"; a path containing one of
        /// them is treated as a clip of that side and paired with its twin by MatchTwins.
        /// </summary>
        private string _FolderA = string.Empty;
        private string _FolderB = string.Empty;
        /// <summary>
        /// 播放页面集合
        /// </summary>
        private List<DashboardObject> _GPSData = new List<DashboardObject>();
        /// <summary>
        /// 记录当前视频播放总长
        /// </summary>
        private TimeSpan _TotalTimeSpan = TimeSpan.MinValue;
        /// <summary>
        /// 记录当前视频播放速率
        /// </summary>
        private float _PlayingRate = 0;
        /// <summary>
        /// Index of the current clip, shared by both lists; Prev and Next wrap it, and GetGPSData,
        /// GetActiveMedia and Events_DurationChanged read it.
        /// </summary>
        private int _MediaListIndex = 0;
        /// <summary>
        /// Set only after OpenVideo has added every selected file, so it stays 0 until then and
        /// Prev/Next return early.
        /// </summary>
        private int _MediaCount = 0;
        /// <summary>
        /// 用来保存解析后记录GPS值得次序列表
        /// </summary>
        private Dictionary<long, DashboardObject> _GPSDatas = new Dictionary<long, DashboardObject>();
        /// <summary>
        /// Set by OpenVideo so that PlayMedias rebuilds both lists from the playlist; PauseVideo
        /// clears it so the next play resumes the paused lists instead.
        /// </summary>
        private bool _IsReOpenMedia = false;

        /// <summary>
        /// Defaults that SetLanguages replaces with texts from the language file; OpenVideo joins
        /// filter with the VideoFilter setting to form the dialog filter.
        /// </summary>
        private string filter = "打开";
        private string dialogTitle = "视频文件";
        /// <summary>
        /// Runs through BeginInvoke in the constructor, so the modal ShowDialog blocks a pool
        /// thread and not the constructor, which goes on building the form meanwhile.
        /// </summary>
        private static AsyncMethodCaller _ShowLoadingCaller = () =>
        {
            Program.LoadingFrm = new LoadingForm();
            Program.LoadingFrm.ShowDialog();
            Program.LoadingFrm.Activate();
        };

        private delegate void AsyncMethodCaller();

        /// <summary>
        /// Selects which input of a playlist item PlayMedias loads: A feeds the left list, B the
        /// right.
        /// </summary>
        private enum MediaInputIndex
        {
            MediaInputA = 0,
            MediaInputB = 1,
        }

        public MainBoard()
        {
            // Started first so the loading form is up while the players are being created.
            _ShowLoadingCaller.BeginInvoke(null, null);
            InitializeComponent();
            // Needs the tooltip, menu items and buttons that InitializeComponent has just created.
            SetLanguages();
            this._ScreenWidth = Screen.GetBounds(this).Width;
            this._ScreenHeight = Screen.GetBounds(this).Height;
            this._PlayerFactory = new MediaPlayerFactory();
            this._LeftMedia = _PlayerFactory.CreateMediaList<IMediaList>();
            this._LeftPlayer = _PlayerFactory.CreateMediaListPlayer<IMediaListPlayer>(_LeftMedia);
            this._RightMedia = _PlayerFactory.CreateMediaList<IMediaList>();
            this._RightPlayer = _PlayerFactory.CreateMediaListPlayer<IMediaListPlayer>(_RightMedia);
            // Only the left player's position, time, playing and stopped events are handled, so
            // that player alone drives the sliders, time labels and dashboard.
            _LeftPlayer.Events.PlayerPositionChanged += new EventHandler<MediaPlayerPositionChanged>(Events_PlayerPositionChanged);
            _LeftPlayer.Events.TimeChanged += new EventHandler<MediaPlayerTimeChanged>(Events_TimeChanged);
            _LeftPlayer.Events.MediaEnded += new EventHandler(Events_MediaEnded);
            _LeftPlayer.Events.PlayerStopped += new EventHandler(Events_PlayerStopped);
            _LeftPlayer.Events.PlayerPlaying += new EventHandler(Events_PlayerPlaying);
            // MediaEnded is handled from both players, so whichever side ends first stops both
            // through StopVideo.
            _RightPlayer.Events.MediaEnded += new EventHandler(Events_MediaEnded);

            //视频缩略图控制窗口句柄
            this._LeftPlayer.InnerPlayer.WindowHandle = this.pl_LeftVideo.Handle;
            // The players draw into the two panels through their handles, which exist only after
            // InitializeComponent.
            this._RightPlayer.InnerPlayer.WindowHandle = this.pl_RightVideo.Handle;
            // The volume slider starts at the left player's volume; SetVolume later gives both
            // players the slider value.
            track_Volume.Value = this._LeftPlayer.InnerPlayer.Volume;
            //关闭计时器,等显示盘表仪表和曲线图的时候再显示
            dashboard.Chart.StopProcess();
            dashboard.Gauges.StopProcess();

            // For example, a FolderKeyWords of "Cam" gives "CamA" and "CamB".
            this._FolderA = _FolderKeyWords + "A";
            this._FolderB = _FolderKeyWords + "B";

            //添加标题和车辆编号文本
            IniFile iniFile = new IniFile();
            playerHeader1.TitleString = iniFile.ReadValue("CarCaption");

            // UISync is initialised with this form before any player event handler can call
            // UISync.Execute.
            UISync.Init(this);
            Program.IsStarted = true;
            Activate();
        }

        /// <summary>
        /// 设置语言
        /// </summary>
        public void SetLanguages()
        {
            // Texts come from the MainBoard section of the selected file under Globalization, each
            // keyed by the name of its control.
            string languageFilePath = Program.GetSelectedIniFile();
            IniFile iniFile = new IniFile(Path.Combine("Globalization", languageFilePath), "MainBoard");
            dialogTitle = iniFile.ReadValue("DialogTitle");
            filter = iniFile.ReadValue("Filter");
            toolTip1.SetToolTip(vbtn_Prev, iniFile.ReadValue("vbtn_Prev"));
            toolTip1.SetToolTip(vbtn_PrevFrame, iniFile.ReadValue("vbtn_PrevFrame"));
            toolTip1.SetToolTip(vbtn_FastBackward, iniFile.ReadValue("vbtn_FastBackward"));
            toolTip1.SetToolTip(vbtn_Pause, iniFile.ReadValue("vbtn_Pause"));
            toolTip1.SetToolTip(vbtn_Stop, iniFile.ReadValue("vbtn_Stop"));
            toolTip1.SetToolTip(vbtn_PlayVideo, iniFile.ReadValue("vbtn_PlayVideo"));
            toolTip1.SetToolTip(vbtn_NextFrame, iniFile.ReadValue("vbtn_NextFrame"));
            toolTip1.SetToolTip(vbtn_Next, iniFile.ReadValue("vbtn_Next"));
            toolTip1.SetToolTip(vbtn_OpenVideos, iniFile.ReadValue("vbtn_OpenVideos"));
            toolTip1.SetToolTip(vbtn_Backup, iniFile.ReadValue("vbtn_Backup"));
            toolTip1.SetToolTip(vbtn_GoogleMap, iniFile.ReadValue("vbtn_GoogleMap"));
            toolTip1.SetToolTip(vbtn_Configure, iniFile.ReadValue("vbtn_Configure"));
            toolTip1.SetToolTip(vbtn_Snapshot, iniFile.ReadValue("vbtn_Snapshot"));
            toolTip1.SetToolTip(vbtn_Format, iniFile.ReadValue("vbtn_Format"));
            tsmi_Dashboard.Text = iniFile.ReadValue("tsmi_Dashboard");
            tsmi_Screen.Text = iniFile.ReadValue("tsmi_Screen");
            menu_GaugesChart.Text = iniFile.ReadValue("menu_GaugesChart");
            menu_Gauges.Text = iniFile.ReadValue("menu_Gauges");
            menu_Chart.Text = iniFile.ReadValue("menu_Chart");
            menu_CloseDashboard.Text = iniFile.ReadValue("menu_CloseDashboard");
            menu_DoubleScreen.Text = iniFile.ReadValue("menu_DoubleScreen");
            menu_LeftScreen.Text = iniFile.ReadValue("menu_LeftScreen");
            menu_RightScreen.Text = iniFile.ReadValue("menu_RightScreen");
        }

        /// <summary>
        /// 关闭窗体,退出程序
        /// </summary>
        public void CloseForm()
        {
            // Close raises FormClosing, which releases the players before Application.Exit ends
            // the message loop.
            this.Close();
            Application.Exit();
        }

        //实现视频全屏消息
        protected override void WndProc(ref Message m)
        {
            // The maximize and title double-click commands toggle full screen and are still passed
            // on to base.WndProc.
            if (m.Msg == WM_SYSCOMMAND)
            {
                if (m.WParam.ToInt64() == SC_MAXIMIZE
                    || m.WParam.ToInt64() == SC_TITLEDOUBLECLICK)
                {
                    FullScreen();
                }
            }
            base.WndProc(ref m);
        }

        /// <summary>
        /// 监听ESC键退出全屏
        /// </summary>
        /// <param name="msg"></param>
        /// <param name="keyData"></param>
        /// <returns></returns>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (msg.Msg == WM_KEYDOWN)
            {
                switch (keyData)
                {
                    case Keys.Escape:
                        // Escape only leaves full screen.
                        if (_IsFullScreen)
                            FullScreen();
                        break;
                }
            }
            // The base runs the menu's shortcut keys; a key it leaves unhandled goes on to
            // MainBoard_KeyDown through KeyPreview.
            return base.ProcessCmdKey(ref msg, keyData);
        }

        /// <summary>
        /// Resets the position slider and time labels and halts gauge and chart updates; the player
        /// stopped and ended events run it through UISync.
        /// </summary>
        private void InitControls()
        {
            track_Position.Value = 0;
            lblTime.Text = "00:00:00";
            lblDuration.Text = "00:00:00";
            dashboard.Gauges.StopProcess();
            dashboard.Chart.StopProcess();
        }

        public void FullScreen()
        {
            try
            {
                // The form's own flag, since Mono reports a maximized window as Normal.
                if (_IsFullScreen)
                {
                    this.WindowState = FormWindowState.Normal;
                    this.FormBorderStyle = FormBorderStyle.None;
                    // Leaving full screen restores the size from the FormWidth and FormHeight
                    // settings and shows the dashboard again.
                    this.Width = int.Parse(ConfigurationManager.AppSettings["FormWidth"]);
                    this.Height = int.Parse(ConfigurationManager.AppSettings["FormHeight"]);
                    _IsShowDashboard = true;
                    ExtendVideoPanel(false);
                    ExtendDashboardPanel(false);

                    // Cleared before ShowDashboard4FullScreen, which passes _IsFullScreen to both
                    // layout methods; left true, it would lay the dashboard out for full screen.
                    _IsFullScreen = false;

                    ShowDashboard4FullScreen();
                }
                else
                {
                    this.FormBorderStyle = FormBorderStyle.None;
                    this.WindowState = FormWindowState.Maximized;
                    // Video first: the full-screen dashboard is placed at pl_LeftVideo.Height, so
                    // the video height must already be final.
                    ExtendVideoPanel(true);
                    ExtendDashboardPanel(true);
                    _IsFullScreen = true;
                    // Full screen starts with the dashboard hidden and the video panels laid over
                    // the freed height; the menu can show it again under them.
                    CloseDashboard4FullScreen();
                }
            }
            catch (Exception ex)
            {
                // Any layout error is shown to the user in a message box.
                MessageBox.Show(ex.ToString());
            }
        }

        /// <summary>
        /// 扩展播放面板
        /// </summary>
        /// <param name="isFull"></param>
        private void ExtendVideoPanel(bool isFull)
        {
            // Windowed layout uses the configured size: with both panels the left sits at x 8 and
            // the right at VideoLocationX; a single panel is centred, e.g. a 912-pixel form and
            // VideoWidth 448 give x (912 - 448) / 2 = 232. With neither panel visible nothing
            // moves.
            if (!isFull)
            {
                playerHeader1.Visible = true;
                if (pl_LeftVideo.Visible && pl_RightVideo.Visible)
                {
                    pl_LeftVideo.Width = pl_RightVideo.Width = _VideoWidth;
                    pl_LeftVideo.Height = pl_RightVideo.Height = _VideoHeight;
                    pl_LeftVideo.Location = new System.Drawing.Point(8, _VideoLocationY);
                    pl_RightVideo.Location = new System.Drawing.Point(_VideoLocationX, _VideoLocationY);
                }
                else if (pl_LeftVideo.Visible && !pl_RightVideo.Visible)
                {
                    pl_LeftVideo.Width = _VideoWidth;
                    pl_LeftVideo.Height = _VideoHeight;
                    pl_LeftVideo.Location = new System.Drawing.Point((this.Width - pl_LeftVideo.Width) / 2, _VideoLocationY);
                }
                else if (!pl_LeftVideo.Visible && pl_RightVideo.Visible)
                {
                    pl_RightVideo.Width = _VideoWidth;
                    pl_RightVideo.Height = _VideoHeight;
                    pl_RightVideo.Location = new System.Drawing.Point((this.Width - pl_RightVideo.Width) / 2, _VideoLocationY);
                }
            }
            else
            {
                // Full screen hides the header; two panels share the screen width with a 6-pixel
                // gap, e.g. width 1920 gives (1920 - 6) / 2 = 957 each and the right one at x 963.
                // Height is the screen height minus the control bar and, if shown, the dashboard
                // plus 2: 1080 - (69 + 198 + 2) = 811.
                playerHeader1.Visible = false;
                if (pl_LeftVideo.Visible && pl_RightVideo.Visible)
                {
                    pl_LeftVideo.Width = pl_RightVideo.Width = (_ScreenWidth - 6) / 2;
                    pl_LeftVideo.Height = pl_RightVideo.Height = _ScreenHeight - (pl_Controls.Height + (_IsShowDashboard ? dashboard.Height + 2 : 0));
                    pl_LeftVideo.Location = new System.Drawing.Point(0, 0);
                    pl_RightVideo.Location = new System.Drawing.Point(_ScreenWidth - pl_LeftVideo.Width, 0);
                }
                else if (pl_LeftVideo.Visible && !pl_RightVideo.Visible)
                {
                    pl_LeftVideo.Width = _ScreenWidth;
                    pl_LeftVideo.Height = _ScreenHeight - (pl_Controls.Height + (_IsShowDashboard ? dashboard.Height + 2 : 0));
                    pl_LeftVideo.Location = new System.Drawing.Point(0, 0);
                }
                else if (!pl_LeftVideo.Visible && pl_RightVideo.Visible)
                {
                    pl_RightVideo.Width = _ScreenWidth;
                    pl_RightVideo.Height = _ScreenHeight - (pl_Controls.Height + (_IsShowDashboard ? dashboard.Height + 2 : 0));
                    pl_RightVideo.Location = new System.Drawing.Point(0, 0);
                }
            }
        }

        /// <summary>
        /// 扩展盘表区域
        /// </summary>
        /// <param name="isFull"></param>
        private void ExtendDashboardPanel(bool isFull)
        {
            // Windowed, the dashboard spans the form at DashboardLocationY; with both children
            // shown they share DashboardWidth and only the chart is moved, to DashboardLocationX;
            // a single child spans the form width.
            if (!isFull)
            {
                dashboard.Width = this.Width;
                dashboard.Location = new Point(0, _DashboardLocationY);

                if (dashboard.Gauges.Visible && dashboard.Chart.Visible)
                {
                    dashboard.Gauges.Width = dashboard.Chart.Width = _DashboardWidth;
                    dashboard.Chart.Location = new Point(_DashboardLocationX, _DashboardChildLocY);
                }
                else if (dashboard.Gauges.Visible && !dashboard.Chart.Visible)
                {
                    dashboard.Gauges.Width = this.Width;
                    dashboard.Gauges.Location = new Point(0, _DashboardChildLocY);
                }
                else if (!dashboard.Gauges.Visible && dashboard.Chart.Visible)
                {
                    dashboard.Chart.Width = this.Width;
                    dashboard.Chart.Location = new Point(0, _DashboardChildLocY);
                }
            }
            else
            {
                // Full screen puts the dashboard directly under the video panels, which start at y
                // 0, and splits two children like the video panels: (screen width - 6) / 2 each,
                // the chart 6 pixels right of the gauges.
                dashboard.Width = this.Width;
                dashboard.Location = new Point(0, pl_LeftVideo.Height);

                if (dashboard.Gauges.Visible && dashboard.Chart.Visible)
                {
                    dashboard.Gauges.Width = dashboard.Chart.Width = (_ScreenWidth - 6) / 2;
                    dashboard.Gauges.Location = new Point(0, _DashboardChildLocY);
                    dashboard.Chart.Location = new Point(dashboard.Gauges.Width + 6, _DashboardChildLocY);
                }
                else if (dashboard.Gauges.Visible && !dashboard.Chart.Visible)
                {
                    dashboard.Gauges.Width = this.Width;
                    dashboard.Gauges.Location = new Point(0, _DashboardChildLocY);
                }
                else if (!dashboard.Gauges.Visible && dashboard.Chart.Visible)
                {
                    dashboard.Chart.Width = this.Width;
                    dashboard.Chart.Location = new Point(0, _DashboardChildLocY);
                }
                // Calling with true also marks the form full screen, whichever method calls it.
                _IsFullScreen = true;
            }
        }

        /// <summary>
        /// 播放视频
        /// </summary>
        private void PlayVideo()
        {
            try
            {
                // Each flag is false only when PlayMedias caught an exception, since
                // ContinuePlayOrReplay reports true on every branch.
                bool isLeftVideoPlayed = PlayMedias(this._LeftPlayer, this._LeftMedia, MediaInputIndex.MediaInputA);
                bool isRightVideoPlayed = PlayMedias(this._RightPlayer, this._RightMedia, MediaInputIndex.MediaInputB);

                // The duration is read after both sides have started; GetActivePlayer picks the
                // side whose length is shown.
                SetDuration();

                // The screen layout follows which sides started; when neither did, the layout is
                // left as it was.
                if (isLeftVideoPlayed && isRightVideoPlayed)
                    ShowDoubleScreen();
                else if (isLeftVideoPlayed && !isRightVideoPlayed)
                    OnlyShowLeftScreen();
                else if (!isLeftVideoPlayed && isRightVideoPlayed)
                    OnlyShowRightScreen();

                // GPS records are loaded for the current left clip and then spread over that
                // clip's timeline, which Events_TimeChanged reads through RefreshDashboard.
                List<DashboardObject> dataList = GetGPSData();

                dashboard.Chart.StartProcess();

                DisplayVideoTitle();

                DistributeGPSData4TimeLine(dataList);

                // Starts the 5-second forced garbage collection that StopVideo and
                // Events_MediaEnded stop again.
                gcCollectTimer.Start();
            }
            catch (Exception ex)
            {
                logger.Error(ex);
            }
        }

        private void SetDuration()
        {
            IMediaListPlayer OperatingMediaPlayer;
            OperatingMediaPlayer = GetActivePlayer();

            if (OperatingMediaPlayer != null)
            {
                _TotalTimeSpan = TimeSpan.FromMilliseconds(OperatingMediaPlayer.Length);
                // Keeps the first 8 characters of the TimeSpan text, e.g. 00:03:25.5000000 shows
                // as 00:03:25.
                UISync.Execute(() => lblDuration.Text = _TotalTimeSpan.ToString().Substring(0, 8));
            }
        }

        private void DistributeGPSData4TimeLine(List<DashboardObject> dataList)
        {
            // The time index is rebuilt from scratch on every clip change, after the duration is
            // read again.
            _GPSDatas.Clear();

            SetDuration();
            // FPS cancels out of allframes, leaving _PlayingRate = 1 / (10 × seconds), the
            // position fraction of one tenth of a second: a 300-second clip gives 1/3000, about
            // 0.00033, which RewindVideo subtracts from the position.
            float allframes = (float)_TotalTimeSpan.TotalSeconds * GetActivePlayer().InnerPlayer.FPS;
            this._PlayingRate = GetActivePlayer().InnerPlayer.FPS / allframes / 10;

            // Records are spaced evenly over the clip: 300 seconds and 150 records give 2000 ms,
            // so keys are the ticks of 0 s, 2 s, 4 s and so on. Equal keys keep only the first
            // record; if the spacing rounds to 0 ms every key is 0 and one record remains. An
            // empty list adds nothing. RefreshDashboard picks entries by position, not by key.
            int aveTotalMSecs = (int)(_TotalTimeSpan.TotalSeconds / dataList.Count * 1000);
            TimeSpan aveTotalTimeSpan = new TimeSpan(0, 0, 0, 0, aveTotalMSecs);
            TimeSpan t = TimeSpan.Zero;
            foreach (DashboardObject obj in dataList)
            {
                if (!_GPSDatas.ContainsKey(t.Ticks))
                    _GPSDatas.Add(t.Ticks, obj);
                t = t.Add(aveTotalTimeSpan);
            }
        }

        private void DisplayVideoTitle()
        {
            //字符串解码还原GB2312  
            string playingMedia = Uri.UnescapeDataString(GetActiveMedia().Input);
            playingMedia = Path.GetFileName(playingMedia);
            UpdateMainBoardTitle(Path.GetFileNameWithoutExtension(playingMedia));
        }

        private bool PlayMedias(IMediaListPlayer mediaListPlayer, IMediaList mediaList, MediaInputIndex index)
        {
            bool isPlayMedia = false;
            try
            {
                // Only when reopening are the lists cleared and rebuilt from every playlist item;
                // otherwise the existing lists are played as they are.
                if (_IsReOpenMedia)
                {
                    mediaList.Clear();
                    foreach (PlaylistItem item in playlistEditorControl.Playlist.Items)
                    {
                        // A media object for input A is created on both sides and replaced by one
                        // for input B on the right.
                        IMedia media = _PlayerFactory.CreateMedia<IMedia>(item.MediaInputA.Source);
                        string input = item.MediaInputA.Source;
                        if (index == MediaInputIndex.MediaInputB)
                        {
                            media = _PlayerFactory.CreateMedia<IMedia>(item.MediaInputB.Source);
                            input = item.MediaInputB.Source;
                        }
                        // An empty input adds a null entry instead, keeping the indices of both
                        // lists aligned. Each real clip reports its duration and state changes to
                        // this form and is parsed before it is added.
                        if (!string.IsNullOrEmpty(input))
                        {
                            media.Events.DurationChanged += new EventHandler<Declarations.Events.MediaDurationChange>(Events_DurationChanged);
                            media.Events.StateChanged += new EventHandler<Declarations.Events.MediaStateChange>(Events_StateChanged);
                            media.Parse(false);
                            mediaList.Add(media);
                        }
                        else
                            mediaList.Add(null);
                    }
                }
                // Muting is re-evaluated after each side starts, so only one side is heard.
                isPlayMedia = ContinuePlayOrReplay(mediaListPlayer, mediaList);

                SwitchVolume();
            }
            catch (Exception ex)
            {
                logger.Error(ex);
            }
            return isPlayMedia;
        }

        private bool ContinuePlayOrReplay(IMediaListPlayer mediaListPlayer, IMediaList mediaList)
        {
            bool isPlayMedia = false;
            //两条件为继续播放条件
            //决定是否从头开始
            if (mediaList.Count > 0 && _MediaListIndex > 0 && _IsReOpenMedia)
            {
                mediaListPlayer.PlayItemAt(_MediaListIndex);
                isPlayMedia = true;
            }
            else if (mediaList.Count > 0 && _MediaListIndex > 0 && !_IsReOpenMedia)
            {
                mediaListPlayer.Play();
                isPlayMedia = true;
            }
            else if (!string.IsNullOrEmpty(mediaList[0].Input) && _IsReOpenMedia)
            {
                mediaListPlayer.PlayItemAt(0);
                isPlayMedia = true;
            }
            else
            {
                mediaListPlayer.Play();
                isPlayMedia = true;
            }
            return isPlayMedia;
        }

        /// <summary>
        /// 获取GPS数据
        /// </summary>
        private List<DashboardObject> GetGPSData()
        {
            // Reads the sidecar of the current left clip: the file prefix is stripped, the path
            // unescaped, and the file in the GPS folder named like the clip without extension is
            // read, e.g. .../CamA/0001A.mp4 maps to 0001A. A null left entry, a missing file or an
            // empty file gives an empty list. The GPS folder is created if absent.
            if (_LeftMedia.Count > 0)
            {
                IMedia m = _LeftMedia[_MediaListIndex];
                if (m != null)
                {
                    if (!Directory.Exists(_GPSDataPath))
                        Directory.CreateDirectory(_GPSDataPath);

                    string mediaPath = m.Input.Replace("file:///", "");
                    mediaPath = Uri.UnescapeDataString(mediaPath);
                    string gpsFilePath = Path.Combine(_GPSDataPath, Path.GetFileNameWithoutExtension(mediaPath));
                    if (File.Exists(gpsFilePath))
                    {
                        string sData = ReadGPSData(gpsFilePath);
                        if (!string.IsNullOrEmpty(sData))
                            return ParseGPSData(sData);
                    }
                }
            }

            return new List<DashboardObject>();
        }

        /// <summary>
        /// 解析GPS数据GPS格式为：
        /// $GPS000N WGS84纬度 E WGS84经度 V(正整数速度)kmph 
        /// </summary>
        /// <param name="str"></param>
        private List<DashboardObject> ParseGPSData(string str)
        {
            List<DashboardObject> dataList = new List<DashboardObject>();
            string sData = str;
            // Text from "$G_sensor" on belongs to ParseG_SensorData; only the part before it holds
            // GPS records.
            if (str.IndexOf("$G_sensor") > -1)
            {
                sData = str.Substring(0, str.IndexOf("$G_sensor"));
            }
            // With an empty left list nothing is parsed and the result is empty.
            if (this._LeftMedia.Count > 0)
            {
                sData = sData.TrimStart(new char[] { '$' });
                // Records are separated by '$'; an empty record or one shorter than 7 characters
                // is skipped.
                string[] array = sData.Split(new char[] { '$' });
                double latitude = 0;
                double longitude = 0;

                foreach (string s in array)
                {
                    if (s.Length == 0)
                        continue;
                    DashboardObject d = new DashboardObject();
                    if (s.Length < 7)
                        continue;
                    // The first 7 characters are the id, e.g. GPS0001, and the digits after GPS
                    // give Index 1; int.Parse is outside the try, so a non-numeric id throws out
                    // of this method.
                    d.Id = s.Substring(0, 7);
                    d.Index = int.Parse(d.Id.Replace("GPS", ""));
                    try
                    {
                        // Latitude lies between N and E, longitude between E and V, and speed is
                        // the 3 characters after V. A missing letter makes Substring throw; the
                        // error is logged and the record is still added with whatever fields were
                        // parsed.
                        Double.TryParse(s.Substring(s.IndexOf("N") + 1, s.IndexOf("E") - s.IndexOf("N") - 1), out d.Latitude);
                        Double.TryParse(s.Substring(s.IndexOf("E") + 1, s.IndexOf("V") - s.IndexOf("E") - 1), out d.Longitude);
                        float.TryParse(s.Substring(s.IndexOf("V") + 1, 3), out d.Speed);//最后一位为@不能用int？
                    }
                    catch (Exception ex)
                    {
                        logger.Error(ex);
                    }
                    // Heading comes from the step since the previous record, the first record
                    // measuring from 0,0; latitude and longitude keep the raw values, so steps are
                    // taken before conversion.
                    double difflat = d.Latitude - latitude;
                    double difflong = d.Longitude - longitude;
                    latitude = d.Latitude;
                    longitude = d.Longitude;
                    double distance = Math.Sqrt(Math.Pow(difflat, 2) + Math.Pow(difflong, 2));
                    //方向在复合里面是北逆时针到西 +,北顺时针到东 -
                    d.Angle = (float)(Math.Acos(Math.Abs(difflat / distance)) * 180 / Math.PI);
                    // A zero step (a standing car) gives 0/0, which is NaN; it counts as heading 0.
                    if (float.IsNaN(d.Angle)) d.Angle = 0;
                    // Acos gives the angle from the north-south axis, 0 to 90, and the quadrant
                    // sets the full heading: a step of +1 latitude and +1 longitude stays 45, +1
                    // and -1 gives 315, -1 and -1 gives 225, -1 and +1 gives 135.
                    if (difflat > 0 && difflong < 0)
                        d.Angle = 360 - d.Angle;
                    else if (difflat < 0 && difflong < 0)
                        d.Angle = d.Angle + 180;
                    else if (difflat < 0 && difflong > 0)
                        d.Angle = 180 - d.Angle;
                    // Both coordinates are converted with TransformGPS2 only after the heading,
                    // e.g. a latitude of 23.4950 becomes 23.825.
                    d.Latitude = TransformGPS2(d.Latitude);
                    d.Longitude = TransformGPS2(d.Longitude);
                    dataList.Add(d);
                    // The debug line prints the raw values held in latitude and longitude next to
                    // the converted ones.
                    System.Diagnostics.Debug.WriteLine(string.Format("编号：{0} 原始Lat：{1} 原始Long：{2} 转换Lat：{3} 转换Long：{4} Angle:{5}", d.Id, latitude, longitude, d.Latitude, d.Longitude, d.Angle));
                }
                // Receives the full text so it can find the G-sensor section itself.
                ParseG_SensorData(ref dataList, str, sData);
            }
            return dataList;
        }

        /// <summary>
        /// 解析GSeonser参数(汽车的惯性参数)
        /// </summary>
        /// <param name="dashboardList">DashboardObject数据集合</param>
        /// <param name="str">全部的GPS参数的参数</param>
        /// <param name="dataString">DashboardObject参数的字符串</param>
        private static void ParseG_SensorData(ref List<DashboardObject> dashboardList, string str, string dataString)
        {
            try
            {
                // The G-sensor section is split by '$' like the GPS records, its entries starting
                // with the one that begins with G_sensor, and entry o fills record o. Nothing is
                // filled unless there are at least as many entries as records. X, Y and Z each
                // take the 3 characters after the letter; an exception stops the filling and is
                // logged, leaving later records unfilled.
                if (str.IndexOf("$G_sensor") > -1)
                {
                    dataString = str.Substring(str.IndexOf("$G_sensor"));
                    string[] array = dataString.TrimStart(new char[] { '$' }).Split(new char[] { '$' });
                    if (array.Length >= dashboardList.Count)
                        for (int o = 0; o < dashboardList.Count; o++)
                        {
                            if (array[o].Length == 0)
                                continue;
                            float.TryParse(array[o].Substring(array[o].IndexOf("X") + 1, 3), out dashboardList[o].GSensorX);
                            float.TryParse(array[o].Substring(array[o].IndexOf("Y") + 1, 3), out dashboardList[o].GSensorY);
                            float.TryParse(array[o].Substring(array[o].IndexOf("Z") + 1, 3), out dashboardList[o].GSensorZ);
                        }
                }
            }
            catch (Exception ex)
            {
                logger.Error(ex);
            }
        }

        /// <summary>
        /// 转换GPS数据.方法一.(按照0 - 60进行转换，计算有精度及乘数问题，所以一在版随后改用方法二.)
        /// </summary>
        /// <param name="data">原始数据</param>
        /// <returns></returns>
        private static double TransformGPS(double data)
        {
            // Zero is returned as is. The fraction is scaled by 1,000,000 / 60 and cut as text
            // into two digits placed after the degrees and a remainder read as minutes; an error
            // shows a message box and the partial sum is returned, and the result passes through
            // float, keeping about 7 significant digits.
            if (data == 0) return data;
            double dblGPSM = 0, dblGPSH = 0, dblGPSS2 = 0,
                dblGPSS1 = 0, dblGPSS0 = 0;
            try
            {
                double Integer = Math.Truncate(data);
                double Float = data - Integer;

                double Integer2 = Float * 1000000 / 60; //例如 23.825806 获得 473.8
                string tempStrGPS2 = "0";
                string tempStrGPS3 = "0";
                string sGPSDataAfterMed = Integer2.ToString("F6"); //存在格式化小数点精度
                if (sGPSDataAfterMed.IndexOf('.') >= 4)
                {
                    tempStrGPS2 = sGPSDataAfterMed.Substring(0, 2);
                    tempStrGPS3 = sGPSDataAfterMed.Substring(2);
                }
                else
                {
                    if (Integer2 == 0)  //判断小数点后6位是否为零 0.666666->666666
                    {
                        tempStrGPS2 = "00";
                        tempStrGPS3 = "00.00";
                    }
                    else
                    {
                        // Fewer than 4 integer digits are left-padded to 4, e.g. 473.800000 gives
                        // 0473, so tempStrGPS2 is 04 and tempStrGPS3 is 73.800000; with data
                        // 23.028428 that makes dblGPSH 23.04.
                        string tempStrGPS1 = sGPSDataAfterMed.Substring(0,
                            sGPSDataAfterMed.IndexOf('.'));

                        for (int intTemp = 1; intTemp <= 4 - tempStrGPS1.Length; intTemp++)
                        {
                            tempStrGPS1 = "0" + tempStrGPS1;
                        }
                        tempStrGPS2 = tempStrGPS1.Substring(0, 2);
                        tempStrGPS3 = tempStrGPS1.Substring(2) + sGPSDataAfterMed.Substring(sGPSDataAfterMed.IndexOf('.'));
                    }
                }

                dblGPSH = double.Parse(Integer + "." + tempStrGPS2);
                dblGPSM = double.Parse(tempStrGPS3) / 60;

                // dblGPSS1 and dblGPSS0 are the first and second digit pairs after the point of
                // dblGPSM in F6 form, scaled by 0.01 and 0.0001; e.g. 73.8 / 60 = 1.23 gives 0.23
                // and 0.
                if (dblGPSM == 0)
                    dblGPSS1 = 0;
                else
                    dblGPSS1 = double.Parse(dblGPSM.ToString("F6").Split('.')[1].Substring(0, 2)) * 0.01;
                if (dblGPSM == 0)
                    dblGPSS0 = 0;
                else
                    dblGPSS0 = double.Parse(dblGPSM.ToString("F6").Split('.')[1].Substring(2, 2)) * 0.0001;

                dblGPSS2 = dblGPSS0 / 60;
                if ((dblGPSS2 * 1000000) > 60)
                {
                    dblGPSS2 = dblGPSS2 * 0.1;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
            return (float)(dblGPSH + dblGPSS0 + dblGPSS2);
        }

        private static double TransformGPS1(double data)
        {
            // Zero is returned as is. The fraction is cut into three two-digit groups and the
            // result is the integer part plus first/216000 + second/3600 + third/60, e.g. 23.5
            // gives groups 50, 0, 0 and about 23.000231. Each group is truncated, so binary
            // rounding of the fraction can lower a group by one.
            if (data == 0)
                return data;
            //*******************方法二********************
            //整数部分直接赋值
            //小数部分处理，每两位数为一段，每位数除以60
            //合并结果
            //结果=整数部分+小数部分
            double p1 = Math.Truncate(data);
            double p2 = data - p1;

            double m1 = p2 * 100;
            double m2 = Math.Truncate(m1);
            m1 -= m2;
            m1 *= 100;
            double m3 = Math.Truncate(m1);
            m1 -= m3;
            m1 *= 100;
            double n = Math.Truncate(m1);

            double s = m2 / 60;
            s = (s + m3) / 60;
            s = (s + n) / 60;

            return p1 + s;
        }

        private static double TransformGPS2(double data)
        {
            // Reads the fraction as hundredths and scales it by 100/60: 23.4950 gives 23 + 0.495 ×
            // 100 / 60 = 23.825. Truncate works toward zero, so a negative value keeps its sign,
            // -23.4950 giving -23.825. Zero is returned unchanged.
            if (data == 0)
                return data;
            double d1 = Math.Truncate(data);
            double d2 = data - d1;

            return d1 + d2 * 100 / 60;
        }

        private static double TransformGPS3(double data)
        {
            // Works on the F06 text of the fraction, where the first '0' is the leading zero. For
            // 23.495, s1 is 0.495000, so d3 parses .49, scales to 0.816667 and is cut back to
            // 0.81; d4 takes 5000 × 0.000001 = 0.005, scales to 0.083333 and keeps 0.003333; the
            // result is 23.813333.
            if (data == 0)
                return data;

            double d1 = Math.Truncate(data);
            double d2 = data - d1;
            string s1 = d2.ToString("F06");
            double d3 = double.Parse(s1.Substring(s1.IndexOf("0") + 1, 3));
            d3 = d3 * 100 / 60;
            string s2 = d3.ToString("F06");
            d3 = double.Parse(s2.Substring(s2.IndexOf("0") + 1, 3));
            double d4 = double.Parse(s1.Substring(s1.IndexOf("0") + 4, 4)) * 0.000001;
            d4 = d4 * 1000 / 60;
            string s3 = d4.ToString("F06");
            d4 = double.Parse(s3.Substring(s3.IndexOf("0") + 4, 4)) * 0.000001;

            return d1 + d3 + d4;
        }

        /// <summary>
        /// 读取文件的二进制信息
        /// </summary>
        /// <param name="filePath"></param>
        /// <returns></returns>
        private static byte[] ReadFully(string filePath)
        {
            // Opened for reading while others may also read; reading starts with a 10 KB buffer
            // that Read2Buffer grows as needed.
            using (var input = new FileStream(filePath, FileMode.Open, FileAccess.Read, FileShare.Read))
            {
                return Read2Buffer(input, 1024 * 10);
            }
        }

        /// <summary>
        /// Read a input stream.
        /// Automatic resize buffer.
        /// Alloc many buffer if the stream is big,steam not copy.
        /// </summary>
        /// <param name="stream">input stream</param>
        /// <param name="BufferLen">buffer len</param>
        /// <returns></returns>
        public static byte[] Read2Buffer(Stream stream, int BufferLen)
        {
            // A non-positive length falls back to 32 KB.
            if (BufferLen < 1)
            {
                BufferLen = 1024 * 32;
            }

            byte[] buffer = new byte[BufferLen];
            int len = 0, r;

            try
            {
                // Each read fills the free tail of the buffer. When it is full, one extra byte is
                // read as a probe: end of stream returns the buffer, which then holds exactly the
                // stream; otherwise the buffer doubles and keeps the probe byte. A 15 KB file with
                // a 10 KB buffer fills 10 KB, probes, grows to 20 KB holding 10241 bytes, reads
                // the rest and ends with 15 KB.
                while ((r = stream.Read(buffer, len, buffer.Length - len)) > 0)
                {
                    len += r;
                    if (len == buffer.Length)
                    {
                        //do not have remain,try read 1 bytes
                        int b = stream.ReadByte();
                        if (b == -1)
                        {
                            return buffer;//end of stream
                        }
                        else
                        { //resize buffer  
                            byte[] newbuff = new byte[buffer.Length * 2];
                            Array.Copy(buffer, newbuff, buffer.Length);
                            newbuff[len] = (byte)b;
                            buffer = newbuff;//<--new buffer 
                            len++;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // After a read error the stack trace is shown and the bytes read so far are still
                // returned.
                MessageBox.Show(ex.StackTrace);
            }
            //Trim
            byte[] data = new byte[len];
            // Trims the buffer to the bytes actually read.
            Array.Copy(buffer, data, len);
            return data;
        }

        private IMediaListPlayer GetActivePlayer()
        {
            // Returns the right player only when it is paused and the left one is not; in every
            // other case, including neither paused, the left player.
            IMediaListPlayer OperatingMediaPlayer = this._LeftPlayer;
            if (this._LeftPlayer.PlayerState == MediaState.Paused
                && this._RightPlayer.PlayerState == MediaState.Paused)
            {
                OperatingMediaPlayer = this._LeftPlayer;
            }
            else if (this._LeftPlayer.PlayerState == MediaState.Paused)
            {
                OperatingMediaPlayer = this._LeftPlayer;
            }
            else if (this._RightPlayer.PlayerState == MediaState.Paused)
            {
                OperatingMediaPlayer = this._RightPlayer;
            }
            return OperatingMediaPlayer;
        }

        private IMedia GetActiveMedia()
        {
            // The left clip at the current index, or the right one when the left entry is null.
            IMedia m = _LeftMedia[_MediaListIndex];
            if (this._LeftMedia[this._MediaListIndex] == null)
            {
                m = this._RightMedia[this._MediaListIndex];
            }
            return m;
        }

        private void SwitchVolume()
        {
            // Only one side is heard: the left whenever it plays, the right only when the left
            // does not; with neither playing the mute flags stay as they were.
            if (this._LeftPlayer.IsPlaying && this._RightPlayer.IsPlaying)
            {
                this._LeftPlayer.InnerPlayer.Mute = false;
                this._RightPlayer.InnerPlayer.Mute = true;
            }
            else if (this._LeftPlayer.IsPlaying && !this._RightPlayer.IsPlaying)
            {
                this._LeftPlayer.InnerPlayer.Mute = false;
                this._RightPlayer.InnerPlayer.Mute = true;
            }
            else if (!this._LeftPlayer.IsPlaying && this._RightPlayer.IsPlaying)
            {
                this._LeftPlayer.InnerPlayer.Mute = true;
                this._RightPlayer.InnerPlayer.Mute = false;
            }
        }

        /// <summary>
        /// Sets the same whole-number rate on both players; fast forward passes 2.
        /// </summary>
        private void SetRate4Player(int rate)
        {
            _LeftPlayer.InnerPlayer.PlaybackRate = rate;
            _RightPlayer.InnerPlayer.PlaybackRate = rate;
        }

        /// <summary>
        /// 暂停播放
        /// </summary>
        private void PauseVideo()
        {
            // Only a playing side is paused. Clearing _IsReOpenMedia makes the next PlayVideo
            // resume these lists rather than rebuild them, and the rewind timer stops.
            if (this._LeftPlayer.IsPlaying)
                this._LeftPlayer.Pause();
            if (this._RightPlayer.IsPlaying)
                this._RightPlayer.Pause();
            this.dashboard.Chart.PauseProcess();
            this._IsReOpenMedia = false;
            this.rewindTimer.Stop();
        }

        /// <summary>
        /// 选择播放视频
        /// </summary>
        private void OpenVideo()
        {
            // Any playback is stopped before the dialog opens; the filter joins the localised
            // label with the VideoFilter setting.
            StopVideo();
            using (OpenFileDialog ofd = new OpenFileDialog()
            {
                Title = dialogTitle,
                Filter = filter + "|" + ConfigurationManager.AppSettings["VideoFilter"],
                Multiselect = true
            })
            {
                DialogResult dr = ofd.ShowDialog();
                if (dr == DialogResult.OK || dr == DialogResult.Yes)
                {
                    lbl_StateString.Text = "Load data...";
                    pl_Controls.Enabled = false;
                    // Index, count, playlist and both media lists are reset before the selection
                    // is loaded, and the control bar stays disabled until every file has been
                    // handled.
                    _MediaListIndex = _MediaCount = 0;
                    playlistEditorControl.Playlist.Items.Clear();
                    _LeftMedia.Clear();
                    _RightMedia.Clear();
                    foreach (var item in ofd.FileNames)
                    {
                        try
                        {
                            if (File.Exists(item))
                            {
                                MediaInput leftMediaInput;
                                MediaInput rightMediaInput = null;
                                // A file from the A or B folder plays on the left with its twin
                                // from the other folder on the right, so a B file shows on the
                                // left; any other file gets an empty right input, which PlayMedias
                                // turns into a null entry.
                                if (item.IndexOf(_FolderA, StringComparison.CurrentCulture) > -1)
                                {
                                    leftMediaInput = new MediaInput(MediaInputType.File, item);
                                    rightMediaInput = new MediaInput(MediaInputType.File, MatchTwins(item));
                                }
                                else if (item.IndexOf(_FolderB, StringComparison.CurrentCulture) > -1)
                                {
                                    leftMediaInput = new MediaInput(MediaInputType.File, item);
                                    rightMediaInput = new MediaInput(MediaInputType.File, MatchTwins(item));
                                }
                                else
                                {
                                    leftMediaInput = new MediaInput(MediaInputType.File, item);
                                    rightMediaInput = new MediaInput(MediaInputType.File, "");
                                }
                                PlaylistItem playlistItem = new PlaylistItem(leftMediaInput, rightMediaInput, item, TimeSpan.Zero);
                                playlistEditorControl.Playlist.Items.Add(playlistItem);
                                
                                // With IsParseMedia set, the GPS tail of the video is written to
                                // the GPS folder unless a file for it already exists.
                                if (_IsParseMedia)
                                    OutputGPSData(item, _GPSDataPath);
                                
                                // PlayVideo runs after each added file with reopening set, so the
                                // lists are rebuilt from all items added so far and playback
                                // restarts from index 0 each time; the map is cleared for the new
                                // data. A failing file is logged and the loop goes on.
                                _IsReOpenMedia = true;
                                PlayVideo();
                                if (_GoogleWin != null && !_GoogleWin.IsDisposed)
                                    _GoogleWin.ClearData();
                                GC.Collect();
                            }
                        }
                        catch (Exception ex)
                        {
                            logger.Error(ex);
                        }
                    }
                    // The count is taken once all files are in, which enables Prev and Next.
                    _MediaCount = playlistEditorControl.Playlist.Items.Count;
                    pl_Controls.Enabled = true;
                    lbl_StateString.Text = "Ready";
                }
            }
        }

        /// <summary>
        /// 检查GPS数据是否已存在
        /// </summary>
        /// <param name="inputFilePath"></param>
        /// <param name="outputFilePath"></param>
        /// <returns></returns>
        private static bool CheckGPSData(string inputFilePath, string outputFilePath)
        {
            // True when the GPS folder already holds a file named like the video without its
            // extension.
            if (File.Exists(Path.Combine(outputFilePath, Path.GetFileNameWithoutExtension(inputFilePath))))
                return true;
            return false;
        }

        /// <summary>
        /// 解析GPS数据
        /// </summary>
        /// <param name="inputFilePath"></param>
        /// <param name="outputFilePath"></param>
        private static void OutputGPSData(string inputFilePath, string outputFilePath)
        {
            // An existing sidecar is never rewritten.
            if (CheckGPSData(inputFilePath, outputFilePath))
            {
                return;
            }

            inputFilePath = Uri.UnescapeDataString(inputFilePath);
            byte[] b = ReadFully(inputFilePath);
            // The search for "$GPS00" starts at the middle of the video, e.g. at byte 100,000,000
            // of a 200,000,000-byte file, and everything from the first match to the end becomes
            // the sidecar text. Without a match an empty file is written, which CheckGPSData then
            // counts as existing.
            int GPSPosition = Search(b, b.Length / 2, Encoding.UTF8.GetBytes("$GPS00"));
            List<byte> lByte = new List<byte>();
            if (GPSPosition != -1)
            {
                for (int i = GPSPosition; i < b.Length; i++)
                    lByte.Add(b[i]);
            }
            string sParam = Encoding.UTF8.GetString(lByte.ToArray());
            // The folder is built from BaseDirectory and the GPSFolder setting, while the file
            // goes to outputFilePath, which OpenVideo sets to _GPSDataPath.
            string tempFolder = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, ConfigurationManager.AppSettings["GPSFolder"]);
            if (!Directory.Exists(tempFolder))
                Directory.CreateDirectory(tempFolder);

            string fileName = Path.GetFileNameWithoutExtension(inputFilePath);
            // Overwrites with UTF-8 text under the video name without extension, the name
            // GetGPSData looks up.
            using (StreamWriter sw = new StreamWriter(Path.Combine(outputFilePath, fileName), false, Encoding.UTF8))
            {
                sw.Write(sParam);
            }
        }

        /// <summary>
        /// Search [key]
        /// </summary>
        /// <param name="arr"></param>
        /// <param name="beginPosition"></param>
        /// <param name="key"></param>
        /// <returns></returns>
        public static int Search(byte[] arr, int beginPosition, byte[] key)
        {
            // Returns -1 for a null array or key, a start at or past the end, a key longer than
            // the array, or no match; otherwise the first index at or after beginPosition where
            // all key bytes match, e.g. key $GPS00 in xx$GPS00 from 0 gives 2. The scan stops once
            // fewer bytes than the key remain, and an empty key matches at beginPosition.
            if (arr == null || arr.Length <= beginPosition)
                return -1;
            if (key == null || arr.Length < key.Length)
                return -1;
            int startIndex = -1;
            int index = -1;
            for (startIndex = beginPosition; startIndex < arr.Length; startIndex++)
            {
                if (arr.Length < key.Length + startIndex)
                {
                    break;
                }
                for (index = 0; index < key.Length; index++)
                {
                    if (arr[startIndex + index] != key[index])  //找到起始位置，退出动循环
                        break;
                }
                if (index == key.Length)    //如果index等于长度，则代表找完了
                    return startIndex;
            }
            return -1;
        }

        /// <summary>
        /// 读取GPS数据转换为字符串
        /// </summary>
        /// <param name="filePath"></param>
        /// <returns></returns>
        private static string ReadGPSData(string filePath)
        {
            // Reads the whole sidecar as UTF-8 text.
            string ret = string.Empty;
            using (StreamReader sr = new StreamReader(filePath, Encoding.UTF8))
            {
                ret = sr.ReadToEnd();
            }
            return ret;
        }

        /// <summary>
        /// 修改标题栏名称
        /// </summary>
        /// <param name="value"></param>
        public void UpdateMainBoardTitle(string value)
        {
            // The same text goes to the window title and the header control.
            this.Text = playerHeader1.TitleString = value;
        }

        /// <summary>
        /// 匹配A/B孪生视频
        /// </summary>
        /// <param name="broPath">兄弟视频位置</param>
        /// <returns></returns>
        private string MatchTwins(string broPath)
        {
            // Starts from the given path, so a path with neither keyword comes back unchanged, and
            // the A keyword is checked first. Regex.Replace swaps every occurrence of the folder
            // keyword and then of the side letter before the extension, e.g. with keyword Cam,
            // D:\Rec\CamA\0001A.mp4 becomes D:\Rec\CamB\0001B.mp4.
            string FoundPath = broPath;
            string extensionStr = Path.GetExtension(broPath);
            if (broPath.IndexOf(_FolderA, StringComparison.CurrentCulture) > -1)
            {
                FoundPath = Regex.Replace(broPath, _FolderA, _FolderB, RegexOptions.None);
                FoundPath = Regex.Replace(FoundPath, "A" + extensionStr, "B" + extensionStr, RegexOptions.None);
            }
            else if (broPath.IndexOf(_FolderB, StringComparison.CurrentCulture) > -1)
            {
                FoundPath = Regex.Replace(broPath, _FolderB, _FolderA, RegexOptions.None);
                FoundPath = Regex.Replace(FoundPath, "B" + extensionStr, "A" + extensionStr, RegexOptions.None);
            }

            return FoundPath;
        }

        private void menu_CloseDashboard_Click(object sender, EventArgs e)
        {
            CloseDashboard4FullScreen();
        }

        /// <summary>
        /// 关闭盘表
        /// </summary>
        private void CloseDashboard4FullScreen()
        {
            // Hides the dashboard and both children, then lays the video out again; in full screen
            // the panels grow by the dashboard height plus 2, e.g. from 811 to 1011 pixels high.
            dashboard.Visible = false;
            dashboard.Gauges.Visible = dashboard.Chart.Visible = false;
            _IsShowDashboard = false;
            ExtendVideoPanel(_IsFullScreen);
        }

        private void menu_DoubleScreen_Click(object sender, EventArgs e)
        {
            ShowDoubleScreen();
        }

        /// <summary>
        /// 双屏显示
        /// </summary>
        private void ShowDoubleScreen()
        {
            pl_LeftVideo.Visible = pl_RightVideo.Visible = true;
            pl_LeftVideo.Width = pl_RightVideo.Width = _VideoWidth;
            pl_LeftVideo.Height = pl_RightVideo.Height = _VideoHeight;
            // These locations are overridden by ExtendVideoPanel right after, in both modes.
            pl_LeftVideo.Location = new Point(0, 0);
            pl_RightVideo.Location = new Point(_VideoLocationX, 0);
            ExtendVideoPanel(_IsFullScreen);
        }

        private void menu_LeftScreen_Click(object sender, EventArgs e)
        {
            OnlyShowLeftScreen();
        }

        /// <summary>
        /// 只显示左屏
        /// </summary>
        private void OnlyShowLeftScreen()
        {
            // Visibility is set before ExtendVideoPanel, whose layout branches on it.
            pl_LeftVideo.Visible = true;
            pl_RightVideo.Visible = false;
            ExtendVideoPanel(_IsFullScreen);
        }

        private void menu_RightScreen_Click(object sender, EventArgs e)
        {
            OnlyShowRightScreen();
        }

        /// <summary>
        /// 只显示右屏
        /// </summary>
        private void OnlyShowRightScreen()
        {
            pl_RightVideo.Visible = true;
            pl_LeftVideo.Visible = false;
            ExtendVideoPanel(_IsFullScreen);
        }

        private void menu_GaugesChart_Click(object sender, EventArgs e)
        {
            ShowDashboard4FullScreen();
        }

        /// <summary>
        /// 显示盘表
        /// </summary>
        private void ShowDashboard4FullScreen()
        {
            // Shows both children and lays out the video before the dashboard, whose full-screen
            // top is the video height.
            dashboard.Gauges.Visible = dashboard.Chart.Visible = true;
            dashboard.Visible = true;
            _IsShowDashboard = true;
            ExtendVideoPanel(_IsFullScreen);
            ExtendDashboardPanel(_IsFullScreen);
        }

        private void menu_Gauges_Click(object sender, EventArgs e)
        {
            // Shows the gauges alone, starts their updates and stops the chart's, then lays out as
            // for the full dashboard.
            dashboard.Gauges.Visible = true;
            dashboard.Chart.Visible = false;
            dashboard.Visible = true;
            _IsShowDashboard = true;
            dashboard.Gauges.StartProcess();
            dashboard.Chart.StopProcess();
            ExtendVideoPanel(_IsFullScreen);
            ExtendDashboardPanel(_IsFullScreen);
        }

        private void menu_Chart_Click(object sender, EventArgs e)
        {
            // The same for the chart alone: its updates start and the gauges' stop.
            dashboard.Chart.Visible = true;
            dashboard.Gauges.Visible = false;
            dashboard.Visible = true;
            _IsShowDashboard = true;
            dashboard.Chart.StartProcess();
            dashboard.Gauges.StopProcess();
            ExtendVideoPanel(_IsFullScreen);
            ExtendDashboardPanel(_IsFullScreen);
        }

        private void vbtn_Prev_Click(object sender, EventArgs e)
        {
            // Steps back one clip and wraps from the first to the last, e.g. with 3 clips index 0
            // becomes 2. Both players jump to the same index, the map is cleared and the GPS index
            // is rebuilt for the new clip before the title changes.
            if (_MediaListIndex > 0)
                _MediaListIndex--;
            else if (_MediaListIndex == 0)
            {
                _MediaListIndex = _MediaCount - 1;
            }
            if (_MediaCount == 0)
                return;
            _LeftPlayer.PlayItemAt(_MediaListIndex);
            _RightPlayer.PlayItemAt(_MediaListIndex);
            if (_GoogleWin != null && !_GoogleWin.IsDisposed)
                _GoogleWin.ClearData();
            DistributeGPSData4TimeLine(GetGPSData());
            DisplayVideoTitle();
        }

        private void vbtn_PrevFrame_Click(object sender, EventArgs e)
        {
            // Stops a running rewind and pauses, then steps back once by three times _PlayingRate:
            // 3/3000 = 0.001 of a 300-second clip, about 0.3 seconds.
            StopRewindTimer();
            PauseVideo();
            RewindVideo(true);
        }

        private void vbtn_Pause_Click(object sender, EventArgs e)
        {
            PauseVideo();
        }

        private void vbtn_OpenVideos_Click(object sender, EventArgs e)
        {
            OpenVideo();
        }

        private void vbtn_Backup_Click(object sender, EventArgs e)
        {
            // Each tool window is created once and recreated only after it has been disposed;
            // pressing again shows the same instance.
            if (_BackupMedias == null || _BackupMedias.IsDisposed)
                _BackupMedias = new BackupMedias();
            _BackupMedias.Show();
        }

        private void vbtn_GoogleMap_Click(object sender, EventArgs e)
        {
            // The map window is shown and its data cleared; RefreshDashboard fills it from then
            // on.
            if (_GoogleWin == null || _GoogleWin.IsDisposed)
                _GoogleWin = new GoogleMapWin();
            _GoogleWin.Show();
            if (_GoogleWin != null && !_GoogleWin.IsDisposed)
                _GoogleWin.ClearData();
        }

        private void vbtn_Configure_Click(object sender, EventArgs e)
        {
            // Shown with this form as owner, and only when not already visible.
            if (_Configuration == null || _Configuration.IsDisposed)
                _Configuration = new Configuration();
            if (!_Configuration.Visible)
                _Configuration.Show(this);
        }

        private void vbtn_Snapshot_Click(object sender, EventArgs e)
        {
            // Returns while the player is in its first state, NothingSpecial.
            if (!(GetActivePlayer().PlayerState > MediaState.NothingSpecial))
                return;
            // The time label text names the files, e.g. 00:01:23 gives A_00_01_23.png and
            // B_00_01_23.png in the SnapshotPath folder; only a playing or paused side is
            // captured. Explorer then opens with the A file name selected.
            string timeString = lblTime.Text.Replace(":", "_");
            string snapshotPath = AppDomain.CurrentDomain.BaseDirectory + ConfigurationManager.AppSettings["SnapshotPath"];
            if (!Directory.Exists(snapshotPath))
            {
                Directory.CreateDirectory(snapshotPath);
            }
            if (_LeftPlayer.PlayerState == MediaState.Playing || _LeftPlayer.PlayerState == MediaState.Paused)
                _LeftPlayer.InnerPlayer.TakeSnapShot(0u, snapshotPath + "\\A_" + timeString + ".png");
            if (_RightPlayer.PlayerState == MediaState.Playing || _RightPlayer.PlayerState == MediaState.Paused)
                _RightPlayer.InnerPlayer.TakeSnapShot(0u, snapshotPath + "\\B_" + timeString + ".png");
            Process.Start("explorer.exe", "/select," + snapshotPath + "\\A_" + timeString + ".png");
        }

        private void vbtn_Format_Click(object sender, EventArgs e)
        {
            if (_FormatDisk == null || _FormatDisk.IsDisposed)
                _FormatDisk = new FormatDisk();
            _FormatDisk.Show();
        }

        private void vbtn_plusRate_Click(object sender, EventArgs e)
        {
            // The rate slider moves in steps of 5 within 0 to 100, half a unit of rate per step,
            // e.g. 10 becomes 15; a step past either end is ignored.
            int value = track_Rate.Value + 5;
            if (value >= 0 && value <= 100)
            {
                track_Rate.Value = value;
                SetVideoPlayRate();
            }
        }

        private void vbtn_minuRate_Click(object sender, EventArgs e)
        {
            int value = track_Rate.Value - 5;
            if (value >= 0 && value <= 100)
            {
                track_Rate.Value = value;
                SetVideoPlayRate();
            }
        }

        private void btn_plusVolume_Click(object sender, EventArgs e)
        {
            // Volume moves in steps of 5 within 0 to 100; a step past either end is ignored, e.g.
            // 98 + 5 = 103 leaves the value at 98.
            int value = track_Volume.Value + 5;
            if (value >= 0 && value <= 100)
            {
                track_Volume.Value = value;
                SetVolume();
            }
        }

        private void btn_minuVolume_Click(object sender, EventArgs e)
        {
            int value = track_Volume.Value - 5;
            if (value >= 0 && value <= 100)
            {
                track_Volume.Value = value;
                SetVolume();
            }
        }

        private void vbtn_NextFrame_Click(object sender, EventArgs e)
        {
            // Stops a running rewind, then advances both players by one frame each.
            StopRewindTimer();
            _LeftPlayer.InnerPlayer.NextFrame();
            _RightPlayer.InnerPlayer.NextFrame();
        }

        private void StartRewindTimer()
        {
            // rewindTimer ticks every 150 ms, each tick calling RewindVideo(false).
            rewindTimer.Start();
        }

        private void StopRewindTimer()
        {
            // Tag is reset to false here; RewindVideo sets it to true after each step.
            rewindTimer.Stop();
            rewindTimer.Tag = false;
        }

        private void vbtn_Stop_Click(object sender, EventArgs e)
        {
            // Stops both sides and the rewind timer; the lists stay loaded, so play starts them
            // again.
            StopVideo();
            StopRewindTimer();
        }

        /// <summary>
        /// 停止播放
        /// </summary>
        private void StopVideo()
        {
            try
            {
                // Stops the inner players directly, halts the chart and the periodic collection,
                // then collects once.
                _LeftPlayer.InnerPlayer.Stop();
                _RightPlayer.InnerPlayer.Stop();
                dashboard.Chart.StopProcess();
                gcCollectTimer.Stop();
                GC.Collect();
            }
            catch (Exception ex)
            {
                logger.Error(ex);
            }
        }

        private void vbtn_Next_Click(object sender, EventArgs e)
        {
            // Steps forward one clip and wraps from the last to the first, e.g. with 3 clips index
            // 2 becomes 0; the rest mirrors vbtn_Prev_Click.
            if (_MediaListIndex < _MediaCount - 1)
                _MediaListIndex++;
            else if (_MediaListIndex == _MediaCount - 1)
            {
                _MediaListIndex = 0;
            }
            if (_MediaCount == 0)
                return;
            _LeftPlayer.PlayItemAt(_MediaListIndex);
            _RightPlayer.PlayItemAt(_MediaListIndex);
            if (_GoogleWin != null && !_GoogleWin.IsDisposed)
                _GoogleWin.ClearData();
            DistributeGPSData4TimeLine(GetGPSData());
            DisplayVideoTitle();
        }

        private void vbtn_FastForward_Click(object sender, EventArgs e)
        {
            // Stops a running rewind, then both sides play at twice the normal rate.
            StopRewindTimer();
            SetRate4Player(2);
        }

        private void vbtn_FastBackward_Click(object sender, EventArgs e)
        {
            // Pauses, then the timer steps back by _PlayingRate every 150 ms: for any clip length
            // that is a tenth of a second per tick, so the picture runs backwards at about
            // two-thirds speed.
            PauseVideo();
            StartRewindTimer();
        }

        private void track_Volume_Scroll(object sender, ScrollEventArgs e)
        {
            SetVolume();
        }

        private void track_Rate_Scroll(object sender, ScrollEventArgs e)
        {
            SetVideoPlayRate();
        }

        private void backwardTimer_Tick(object sender, EventArgs e)
        {
            RewindVideo(false);
        }

        /// <summary>
        /// 后退播放
        /// </summary>
        /// <param name="isStep">是否单步后退</param>
        private void RewindVideo(bool isStep)
        {
            // Moves both positions back by the same fraction, three times as far for a single
            // step. The slider is updated only for positions within 0 to 100 percent, while the
            // time label and dashboard follow the active player's time. An error shows a message
            // and stops the timer.
            float rate;
            try
            {
                rate = _PlayingRate;
                if (isStep)
                    rate = 3 * rate;
                _LeftPlayer.InnerPlayer.Position = _LeftPlayer.InnerPlayer.Position - rate;
                _RightPlayer.InnerPlayer.Position = _RightPlayer.InnerPlayer.Position - rate;
                int position = (int)(GetActivePlayer().InnerPlayer.Position * 100);
                if (position >= 0 && position <= 100)
                    UISync.Execute(() => track_Position.Value = position);
                UISync.Execute(() => lblTime.Text = TimeSpan.FromMilliseconds(GetActivePlayer().Time).ToString().Substring(0, 8));
                UISync.Execute(() => RefreshDashboard(GetActivePlayer().Time));
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                rewindTimer.Stop();
            }
            // Tag marks that a rewind step has run; StopRewindTimer clears it.
            rewindTimer.Tag = true;
        }

        private void vbtn_PlayVideo_Click(object sender, EventArgs e)
        {
            // Ends a rewind before playing.
            StopRewindTimer();
            PlayVideo();
        }

        private void gcCollectTimer_Tick(object sender, EventArgs e)
        {
            // Forces a collection every 5 seconds while playback runs.
            GC.Collect();
        }

        private void dashboard_Load(object sender, EventArgs e)
        {
        }

        private void Events_StateChanged(object sender, MediaStateChange e)
        {
            // The state name goes to lbl_StateString, which the designer keeps hidden.
            UISync.Execute(() => lbl_StateString.Text = e.NewState.ToString());
        }

        private void Events_DurationChanged(object sender, MediaDurationChange e)
        {
            // Every clip of both lists reports its own duration when it is parsed; only the clip
            // being played, at _MediaListIndex in either list, sets the length.
            int i = _MediaListIndex;
            IMedia left = i < _LeftMedia.Count ? _LeftMedia[i] : null, right = i < _RightMedia.Count ? _RightMedia[i] : null;
            if ((left == null || sender != left.Events) && (right == null || sender != right.Events))
                return;
            // The duration label keeps the first 8 characters, hours to seconds.
            _TotalTimeSpan = TimeSpan.FromMilliseconds(e.NewDuration);
            UISync.Execute(() => lblDuration.Text = TimeSpan.FromMilliseconds(e.NewDuration).ToString().Substring(0, 8));
        }

        private void Events_PlayerPlaying(object sender, EventArgs e)
        {
            // Muting is re-evaluated whenever the left player starts playing.
            SwitchVolume();
        }

        private void Events_PlayerStopped(object sender, EventArgs e)
        {
            UISync.Execute(() => InitControls());
        }

        private void Events_MediaEnded(object sender, EventArgs e)
        {
            // Either side ending stops both and resets the controls.
            StopVideo();
            UISync.Execute(() => InitControls());
            gcCollectTimer.Stop();
            GC.Collect();
        }

        private void Events_TimeChanged(object sender, MediaPlayerTimeChanged e)
        {
            // The left player's time updates the time label and the dashboard on the UI thread
            // through UISync.
            UISync.Execute(() => lblTime.Text = TimeSpan.FromMilliseconds(e.NewTime).ToString().Substring(0, 8));
            UISync.Execute(() => RefreshDashboard(e.NewTime));
        }

        /// <summary>
        /// 按播放时间刷新盘表和地图
        /// </summary>
        /// <param name="newTime"></param>
        private void RefreshDashboard(long newTime)
        {
            // The same record is shown on gauges, chart and, if open, the map; an index at or past
            // the record count shows nothing, and errors go to the console.
            int index = FindDataIndexByNewTime(newTime);
            try
            {
                if (index < _GPSDatas.Count)
                {
                    dashboard.Gauges.DisplayData(_GPSDatas.ElementAt(index).Value);
                    dashboard.Chart.DisplayData(_GPSDatas.ElementAt(index).Value);
                    if (_GoogleWin != null && !_GoogleWin.IsDisposed)
                        _GoogleWin.DisplayData(_GPSDatas.ElementAt(index).Value);
                }
            }
            catch (Exception ex)
            {
                Console.Write(ex);
            }
        }

        private int FindDataIndexByNewTime(long newTime)
        {
            // Maps a time to a record by the even spacing DistributeGPSData4TimeLine used: 300000
            // ms and 150 records give 2000 ms, so 61000 ms is index 30. A zero interval, from a
            // zero duration, gives index 0.
            int index = 0;
            TimeSpan newTimeSpan = TimeSpan.FromMilliseconds(newTime);
            double interval = _TotalTimeSpan.TotalMilliseconds / _GPSDatas.Count;
            if (interval == 0)
                index = 0;
            else
                index = (int)(newTimeSpan.TotalMilliseconds / interval);
            return index;
        }

        private void Events_PlayerPositionChanged(object sender, MediaPlayerPositionChanged e)
        {
            try
            {
                // Position is a fraction from 0 to 1, shown as 0 to 100 on the slider; larger
                // values are skipped and errors ignored.
                if (e.NewPosition * 100 <= 100)
                {
                    UISync.Execute(() => track_Position.Value = (int)(e.NewPosition * 100));
                }
            }
            catch
            {
            }
        }

        private void SetVolume()
        {
            // Both players get the slider volume; SwitchVolume's mute flags decide which one is
            // heard.
            _LeftPlayer.InnerPlayer.Volume = _RightPlayer.InnerPlayer.Volume = track_Volume.Value;
        }

        private void SetVideoPlayRate()
        {
            // The rate follows the slider in tenths. For example, a slider value of 15 gives rate
            // 1.5, and 5 gives 0.5.
            _LeftPlayer.InnerPlayer.PlaybackRate = _RightPlayer.InnerPlayer.PlaybackRate = track_Rate.Value / 10f;
        }

        private void track_Position_Scroll(object sender, ScrollEventArgs e)
        {
            try
            {
                // The slider's 0 to 100 becomes a position fraction for both list players, e.g. 25
                // gives 0.25; errors are ignored.
                _LeftPlayer.Position = _RightPlayer.Position = track_Position.Value / 100f;
            }
            catch
            {
            }
        }

        private void btn_Mute_Click(object sender, EventArgs e)
        {
            // Toggles mute on the left player only.
            _LeftPlayer.InnerPlayer.ToggleMute();
        }

        private void btn_NextFrame_Click(object sender, EventArgs e)
        {
            // Steps both players one frame without stopping the rewind timer.
            _LeftPlayer.InnerPlayer.NextFrame();
            _RightPlayer.InnerPlayer.NextFrame();
        }

        private void btn_OpenVideos_Click(object sender, EventArgs e)
        {
            OpenVideo();
        }

        private void btn_GoogleMap_Click(object sender, EventArgs e)
        {
            // Shows the map window without clearing its data.
            if (_GoogleWin == null || _GoogleWin.IsDisposed)
                _GoogleWin = new GoogleMapWin();
            _GoogleWin.Show();
        }

        private void btn_Backup_Click(object sender, EventArgs e)
        {
            if (_BackupMedias == null || _BackupMedias.IsDisposed)
                _BackupMedias = new BackupMedias();
            _BackupMedias.Show();
        }

        private void btn_Configure_Click(object sender, EventArgs e)
        {
            if (_Configuration == null || _Configuration.IsDisposed)
                _Configuration = new Configuration();
            // Shows the configuration window with this form as owner, whether or not it is already
            // visible.
            _Configuration.Show(this);
        }

        private void btn_Snapshot_Click(object sender, EventArgs e)
        {
            // Works like vbtn_Snapshot_Click but without the check on the player state.
            string timeString = lblTime.Text.Replace(":", "_");
            string snapshotPath = AppDomain.CurrentDomain.BaseDirectory + ConfigurationManager.AppSettings["SnapshotPath"];
            if (!Directory.Exists(snapshotPath))
            {
                Directory.CreateDirectory(snapshotPath);
            }
            if (_LeftPlayer.PlayerState == MediaState.Playing || _LeftPlayer.PlayerState == MediaState.Paused)
                _LeftPlayer.InnerPlayer.TakeSnapShot(0u, snapshotPath + "\\A_" + timeString + ".png");
            if (_RightPlayer.PlayerState == MediaState.Playing || _RightPlayer.PlayerState == MediaState.Paused)
                _RightPlayer.InnerPlayer.TakeSnapShot(0u, snapshotPath + "\\B_" + timeString + ".png");
            Process.Start("explorer.exe", "/select," + snapshotPath + "\\A_" + timeString + ".png");
        }

        private void btn_Format_Click(object sender, EventArgs e)
        {
            if (_FormatDisk == null || _FormatDisk.IsDisposed)
                _FormatDisk = new FormatDisk();
            _FormatDisk.Show();
        }

        private void MainBoard_DoubleClick(object sender, EventArgs e)
        {
            // Double clicking the form toggles full screen.
            FullScreen();
        }

        private void MainBoard_KeyDown(object sender, KeyEventArgs e)
        {
            // The letter actions run only without Ctrl: Ctrl+B, Ctrl+F and Ctrl+N belong to the Ctrl
            // branch below.
            switch (e.Control ? Keys.None : e.KeyCode)
            {
                case Keys.A:
                    vbtn_Pause_Click(this, EventArgs.Empty);
                    break;
                case Keys.B:
                    vbtn_FastForward_Click(this, EventArgs.Empty);
                    break;
                case Keys.F:
                    vbtn_FastBackward_Click(this, EventArgs.Empty);
                    break;
                case Keys.P:
                    vbtn_NextFrame_Click(this, EventArgs.Empty);
                    break;
                case Keys.V:
                    vbtn_Prev_Click(this, EventArgs.Empty);
                    break;
                case Keys.N:
                    vbtn_Next_Click(this, EventArgs.Empty);
                    break;
            }

            // Ctrl combinations open tools or take a snapshot; the else-if chain runs at most one
            // of them.
            if (e.KeyCode == Keys.O && e.Control)
            {
                vbtn_OpenVideos_Click(this, EventArgs.Empty);
            }
            else if (e.KeyCode == Keys.B && e.Control)
            {
                vbtn_Backup_Click(this, EventArgs.Empty);
            }
            else if (e.KeyCode == Keys.G && e.Control)
            {
                vbtn_GoogleMap_Click(this, EventArgs.Empty);
            }
            else if (e.KeyCode == Keys.T && e.Control)
            {
                vbtn_Configure_Click(this, EventArgs.Empty);
            }
            else if (e.KeyCode == Keys.F && e.Control)
            {
                vbtn_Format_Click(this, EventArgs.Empty);
            }
            else if (e.KeyCode == Keys.N && e.Control)
            {
                vbtn_Snapshot_Click(this, EventArgs.Empty);
            }
        }

        private void MainBoard_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Gauge and chart updates stop first, then both players and lists are released, and
            // UISync last.
            dashboard.Gauges.StopProcess();
            dashboard.Chart.StopProcess();
            // The players and lists play again after a stop, so they are released only here.
            ((IDisposable)_LeftPlayer.InnerPlayer).Dispose();
            ((IDisposable)_RightPlayer.InnerPlayer).Dispose();
            ((IDisposable)_LeftMedia).Dispose();
            ((IDisposable)_RightMedia).Dispose();
            UISync.Dispose();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Releases the designer components, which include the context menu, the tooltip and
            // both timers.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.Panel pl_Controls;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label lblDuration;
        private System.Windows.Forms.Label lblTime;
        /// <summary>
        /// Hidden control whose playlist holds one item per opened file, pairing its A and B
        /// inputs; PlayMedias rebuilds both lists from it.
        /// </summary>
        private VehicleDataPlayer.Playlist.PlaylistEditorControl playlistEditorControl;
        private System.Windows.Forms.Label lbl_StateString;
        /// <summary>
        /// Context menu of the form and both video panels; its Alt shortcuts reach the menu through
        /// base.ProcessCmdKey.
        /// </summary>
        private System.Windows.Forms.ContextMenuStrip ccms_Control;
        private System.Windows.Forms.ToolStripMenuItem tsmi_Dashboard;
        private System.Windows.Forms.ToolStripMenuItem tsmi_Screen;
        private System.Windows.Forms.ToolStripMenuItem menu_Gauges;
        private System.Windows.Forms.ToolStripMenuItem menu_Chart;
        private System.Windows.Forms.ToolStripMenuItem menu_CloseDashboard;
        private System.Windows.Forms.ToolStripMenuItem menu_DoubleScreen;
        private System.Windows.Forms.ToolStripMenuItem menu_LeftScreen;
        private System.Windows.Forms.ToolStripMenuItem menu_RightScreen;
        private System.Windows.Forms.ToolStripMenuItem menu_GaugesChart;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.ToolTip toolTip1;
        /// <summary>
        /// Slider values run 0 to 100: track_Position is a percent of the clip, track_Rate the rate
        /// in tenths and track_Volume the player volume.
        /// </summary>
        private MB.Controls.ColorSlider track_Position;
        private MB.Controls.ColorSlider track_Rate;
        private MB.Controls.ColorSlider track_Volume;
        private VistaButtonTest.VistaButton vbtn_plusRate;
        private VistaButtonTest.VistaButton vbtn_minuRate;
        private System.Windows.Forms.Button btn_plusVolume;
        private System.Windows.Forms.Button btn_minuVolume;
        private DashboardControl dashboard;
        private PlayerHeader playerHeader1;
        /// <summary>
        /// Both video panels receive the players' output through their window handles.
        /// </summary>
        private System.Windows.Forms.Panel pl_RightVideo;
        private System.Windows.Forms.Panel pl_LeftVideo;
        /// <summary>
        /// 150 ms between rewind steps.
        /// </summary>
        private System.Windows.Forms.Timer rewindTimer;
        /// <summary>
        /// 5000 ms between forced collections.
        /// </summary>
        private System.Windows.Forms.Timer gcCollectTimer;
        private System.Windows.Forms.Button vbtn_Next;
        private System.Windows.Forms.Button vbtn_Format;
        private System.Windows.Forms.Button vbtn_PlayVideo;
        private System.Windows.Forms.Button vbtn_NextFrame;
        private System.Windows.Forms.Button vbtn_Stop;
        private System.Windows.Forms.Button vbtn_Pause;
        private System.Windows.Forms.Button vbtn_FastBackward;
        private System.Windows.Forms.Button vbtn_PrevFrame;
        private System.Windows.Forms.Button vbtn_Prev;
        private System.Windows.Forms.Button vbtn_Snapshot;
        private System.Windows.Forms.Button vbtn_Configure;
        private System.Windows.Forms.Button vbtn_GoogleMap;
        private System.Windows.Forms.Button vbtn_Backup;
        private System.Windows.Forms.Button vbtn_OpenVideos;

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainBoard));
            this.ccms_Control = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.tsmi_Dashboard = new System.Windows.Forms.ToolStripMenuItem();
            this.menu_GaugesChart = new System.Windows.Forms.ToolStripMenuItem();
            this.menu_Gauges = new System.Windows.Forms.ToolStripMenuItem();
            this.menu_Chart = new System.Windows.Forms.ToolStripMenuItem();
            this.menu_CloseDashboard = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmi_Screen = new System.Windows.Forms.ToolStripMenuItem();
            this.menu_DoubleScreen = new System.Windows.Forms.ToolStripMenuItem();
            this.menu_LeftScreen = new System.Windows.Forms.ToolStripMenuItem();
            this.menu_RightScreen = new System.Windows.Forms.ToolStripMenuItem();
            this.pl_Controls = new System.Windows.Forms.Panel();
            this.vbtn_Next = new System.Windows.Forms.Button();
            this.vbtn_Format = new System.Windows.Forms.Button();
            this.vbtn_PlayVideo = new System.Windows.Forms.Button();
            this.vbtn_NextFrame = new System.Windows.Forms.Button();
            this.vbtn_Stop = new System.Windows.Forms.Button();
            this.vbtn_Pause = new System.Windows.Forms.Button();
            this.vbtn_FastBackward = new System.Windows.Forms.Button();
            this.vbtn_PrevFrame = new System.Windows.Forms.Button();
            this.vbtn_Prev = new System.Windows.Forms.Button();
            this.vbtn_Snapshot = new System.Windows.Forms.Button();
            this.vbtn_Configure = new System.Windows.Forms.Button();
            this.vbtn_GoogleMap = new System.Windows.Forms.Button();
            this.vbtn_Backup = new System.Windows.Forms.Button();
            this.vbtn_OpenVideos = new System.Windows.Forms.Button();
            this.btn_minuVolume = new System.Windows.Forms.Button();
            this.btn_plusVolume = new System.Windows.Forms.Button();
            this.vbtn_minuRate = new VistaButtonTest.VistaButton();
            this.vbtn_plusRate = new VistaButtonTest.VistaButton();
            this.track_Volume = new MB.Controls.ColorSlider();
            this.track_Rate = new MB.Controls.ColorSlider();
            this.panel1 = new System.Windows.Forms.Panel();
            this.track_Position = new MB.Controls.ColorSlider();
            this.playlistEditorControl = new VehicleDataPlayer.Playlist.PlaylistEditorControl();
            this.lbl_StateString = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.lblDuration = new System.Windows.Forms.Label();
            this.lblTime = new System.Windows.Forms.Label();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.pl_RightVideo = new System.Windows.Forms.Panel();
            this.pl_LeftVideo = new System.Windows.Forms.Panel();
            this.rewindTimer = new System.Windows.Forms.Timer(this.components);
            this.gcCollectTimer = new System.Windows.Forms.Timer(this.components);
            this.playerHeader1 = new PlayerHeader();
            this.dashboard = new DashboardControl();
            this.ccms_Control.SuspendLayout();
            this.pl_Controls.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // ccms_Control
            // 
            this.ccms_Control.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmi_Dashboard,
            this.tsmi_Screen});
            this.ccms_Control.Name = "ccms_DashBoard";
            this.ccms_Control.Size = new System.Drawing.Size(119, 48);
            // 
            // tsmi_Dashboard
            // 
            this.tsmi_Dashboard.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menu_GaugesChart,
            this.menu_Gauges,
            this.menu_Chart,
            this.menu_CloseDashboard});
            this.tsmi_Dashboard.Name = "tsmi_Dashboard";
            this.tsmi_Dashboard.Size = new System.Drawing.Size(118, 22);
            this.tsmi_Dashboard.Text = "盘表控制";
            // 
            // menu_GaugesChart
            // 
            this.menu_GaugesChart.Name = "menu_GaugesChart";
            this.menu_GaugesChart.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Alt | System.Windows.Forms.Keys.O)));
            this.menu_GaugesChart.Size = new System.Drawing.Size(171, 22);
            this.menu_GaugesChart.Text = "打开盘表(&O)";
            this.menu_GaugesChart.Click += new System.EventHandler(this.menu_GaugesChart_Click);
            // 
            // menu_Gauges
            // 
            this.menu_Gauges.Name = "menu_Gauges";
            this.menu_Gauges.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Alt | System.Windows.Forms.Keys.G)));
            this.menu_Gauges.Size = new System.Drawing.Size(171, 22);
            this.menu_Gauges.Text = "仪盘表(&G)";
            this.menu_Gauges.Click += new System.EventHandler(this.menu_Gauges_Click);
            // 
            // menu_Chart
            // 
            this.menu_Chart.Name = "menu_Chart";
            this.menu_Chart.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Alt | System.Windows.Forms.Keys.T)));
            this.menu_Chart.Size = new System.Drawing.Size(171, 22);
            this.menu_Chart.Text = "曲线图(&T)";
            this.menu_Chart.Click += new System.EventHandler(this.menu_Chart_Click);
            // 
            // menu_CloseDashboard
            // 
            this.menu_CloseDashboard.Name = "menu_CloseDashboard";
            this.menu_CloseDashboard.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Alt | System.Windows.Forms.Keys.C)));
            this.menu_CloseDashboard.Size = new System.Drawing.Size(171, 22);
            this.menu_CloseDashboard.Text = "关闭盘表(&C)";
            this.menu_CloseDashboard.Click += new System.EventHandler(this.menu_CloseDashboard_Click);
            // 
            // tsmi_Screen
            // 
            this.tsmi_Screen.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menu_DoubleScreen,
            this.menu_LeftScreen,
            this.menu_RightScreen});
            this.tsmi_Screen.Name = "tsmi_Screen";
            this.tsmi_Screen.Size = new System.Drawing.Size(118, 22);
            this.tsmi_Screen.Text = "屏幕控制";
            // 
            // menu_DoubleScreen
            // 
            this.menu_DoubleScreen.Name = "menu_DoubleScreen";
            this.menu_DoubleScreen.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Alt | System.Windows.Forms.Keys.D)));
            this.menu_DoubleScreen.Size = new System.Drawing.Size(129, 22);
            this.menu_DoubleScreen.Text = "双屏";
            this.menu_DoubleScreen.Click += new System.EventHandler(this.menu_DoubleScreen_Click);
            // 
            // menu_LeftScreen
            // 
            this.menu_LeftScreen.Name = "menu_LeftScreen";
            this.menu_LeftScreen.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Alt | System.Windows.Forms.Keys.L)));
            this.menu_LeftScreen.Size = new System.Drawing.Size(129, 22);
            this.menu_LeftScreen.Text = "左屏";
            this.menu_LeftScreen.Click += new System.EventHandler(this.menu_LeftScreen_Click);
            // 
            // menu_RightScreen
            // 
            this.menu_RightScreen.Name = "menu_RightScreen";
            this.menu_RightScreen.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Alt | System.Windows.Forms.Keys.R)));
            this.menu_RightScreen.Size = new System.Drawing.Size(129, 22);
            this.menu_RightScreen.Text = "右屏";
            this.menu_RightScreen.Click += new System.EventHandler(this.menu_RightScreen_Click);
            // 
            // pl_Controls
            // 
            this.pl_Controls.BackColor = System.Drawing.SystemColors.Control;
            this.pl_Controls.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("pl_Controls.BackgroundImage")));
            this.pl_Controls.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.pl_Controls.Controls.Add(this.vbtn_Next);
            this.pl_Controls.Controls.Add(this.vbtn_Format);
            this.pl_Controls.Controls.Add(this.vbtn_PlayVideo);
            this.pl_Controls.Controls.Add(this.vbtn_NextFrame);
            this.pl_Controls.Controls.Add(this.vbtn_Stop);
            this.pl_Controls.Controls.Add(this.vbtn_Pause);
            this.pl_Controls.Controls.Add(this.vbtn_FastBackward);
            this.pl_Controls.Controls.Add(this.vbtn_PrevFrame);
            this.pl_Controls.Controls.Add(this.vbtn_Prev);
            this.pl_Controls.Controls.Add(this.vbtn_Snapshot);
            this.pl_Controls.Controls.Add(this.vbtn_Configure);
            this.pl_Controls.Controls.Add(this.vbtn_GoogleMap);
            this.pl_Controls.Controls.Add(this.vbtn_Backup);
            this.pl_Controls.Controls.Add(this.vbtn_OpenVideos);
            this.pl_Controls.Controls.Add(this.btn_minuVolume);
            this.pl_Controls.Controls.Add(this.btn_plusVolume);
            this.pl_Controls.Controls.Add(this.vbtn_minuRate);
            this.pl_Controls.Controls.Add(this.vbtn_plusRate);
            this.pl_Controls.Controls.Add(this.track_Volume);
            this.pl_Controls.Controls.Add(this.track_Rate);
            this.pl_Controls.Controls.Add(this.panel1);
            this.pl_Controls.Controls.Add(this.playlistEditorControl);
            this.pl_Controls.Controls.Add(this.lbl_StateString);
            this.pl_Controls.Controls.Add(this.label2);
            this.pl_Controls.Controls.Add(this.lblDuration);
            this.pl_Controls.Controls.Add(this.lblTime);
            this.pl_Controls.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pl_Controls.Location = new System.Drawing.Point(0, 556);
            this.pl_Controls.Name = "pl_Controls";
            this.pl_Controls.Size = new System.Drawing.Size(912, 69);
            this.pl_Controls.TabIndex = 36;
            // 
            // vbtn_Next
            // 
            this.vbtn_Next.BackColor = System.Drawing.Color.Transparent;
            this.vbtn_Next.Image = ((System.Drawing.Image)(resources.GetObject("vbtn_Next.Image")));
            this.vbtn_Next.Location = new System.Drawing.Point(304, 11);
            this.vbtn_Next.Name = "vbtn_Next";
            this.vbtn_Next.Size = new System.Drawing.Size(46, 46);
            this.vbtn_Next.TabIndex = 97;
            this.vbtn_Next.UseVisualStyleBackColor = false;
            this.vbtn_Next.Click += new System.EventHandler(this.vbtn_Next_Click);
            // 
            // vbtn_Format
            // 
            this.vbtn_Format.BackColor = System.Drawing.Color.Transparent;
            this.vbtn_Format.Image = ((System.Drawing.Image)(resources.GetObject("vbtn_Format.Image")));
            this.vbtn_Format.Location = new System.Drawing.Point(860, 11);
            this.vbtn_Format.Name = "vbtn_Format";
            this.vbtn_Format.Size = new System.Drawing.Size(46, 46);
            this.vbtn_Format.TabIndex = 98;
            this.vbtn_Format.UseVisualStyleBackColor = false;
            this.vbtn_Format.Click += new System.EventHandler(this.vbtn_Format_Click);
            // 
            // vbtn_PlayVideo
            // 
            this.vbtn_PlayVideo.BackColor = System.Drawing.Color.Transparent;
            this.vbtn_PlayVideo.Image = ((System.Drawing.Image)(resources.GetObject("vbtn_PlayVideo.Image")));
            this.vbtn_PlayVideo.Location = new System.Drawing.Point(218, 11);
            this.vbtn_PlayVideo.Name = "vbtn_PlayVideo";
            this.vbtn_PlayVideo.Size = new System.Drawing.Size(46, 46);
            this.vbtn_PlayVideo.TabIndex = 96;
            this.vbtn_PlayVideo.UseVisualStyleBackColor = false;
            this.vbtn_PlayVideo.Click += new System.EventHandler(this.vbtn_PlayVideo_Click);
            // 
            // vbtn_NextFrame
            // 
            this.vbtn_NextFrame.BackColor = System.Drawing.Color.Transparent;
            this.vbtn_NextFrame.Image = ((System.Drawing.Image)(resources.GetObject("vbtn_NextFrame.Image")));
            this.vbtn_NextFrame.Location = new System.Drawing.Point(261, 11);
            this.vbtn_NextFrame.Name = "vbtn_NextFrame";
            this.vbtn_NextFrame.Size = new System.Drawing.Size(46, 46);
            this.vbtn_NextFrame.TabIndex = 95;
            this.vbtn_NextFrame.UseVisualStyleBackColor = false;
            this.vbtn_NextFrame.Click += new System.EventHandler(this.vbtn_NextFrame_Click);
            // 
            // vbtn_Stop
            // 
            this.vbtn_Stop.BackColor = System.Drawing.Color.Transparent;
            this.vbtn_Stop.Image = ((System.Drawing.Image)(resources.GetObject("vbtn_Stop.Image")));
            this.vbtn_Stop.Location = new System.Drawing.Point(175, 11);
            this.vbtn_Stop.Name = "vbtn_Stop";
            this.vbtn_Stop.Size = new System.Drawing.Size(46, 46);
            this.vbtn_Stop.TabIndex = 94;
            this.vbtn_Stop.UseVisualStyleBackColor = false;
            this.vbtn_Stop.Click += new System.EventHandler(this.vbtn_Stop_Click);
            // 
            // vbtn_Pause
            // 
            this.vbtn_Pause.BackColor = System.Drawing.Color.Transparent;
            this.vbtn_Pause.Image = ((System.Drawing.Image)(resources.GetObject("vbtn_Pause.Image")));
            this.vbtn_Pause.Location = new System.Drawing.Point(132, 11);
            this.vbtn_Pause.Name = "vbtn_Pause";
            this.vbtn_Pause.Size = new System.Drawing.Size(46, 46);
            this.vbtn_Pause.TabIndex = 93;
            this.vbtn_Pause.UseVisualStyleBackColor = false;
            this.vbtn_Pause.Click += new System.EventHandler(this.vbtn_Pause_Click);
            // 
            // vbtn_FastBackward
            // 
            this.vbtn_FastBackward.BackColor = System.Drawing.Color.Transparent;
            this.vbtn_FastBackward.Image = ((System.Drawing.Image)(resources.GetObject("vbtn_FastBackward.Image")));
            this.vbtn_FastBackward.Location = new System.Drawing.Point(88, 11);
            this.vbtn_FastBackward.Name = "vbtn_FastBackward";
            this.vbtn_FastBackward.Size = new System.Drawing.Size(46, 46);
            this.vbtn_FastBackward.TabIndex = 92;
            this.vbtn_FastBackward.UseVisualStyleBackColor = false;
            this.vbtn_FastBackward.Click += new System.EventHandler(this.vbtn_FastBackward_Click);
            // 
            // vbtn_PrevFrame
            // 
            this.vbtn_PrevFrame.BackColor = System.Drawing.Color.Transparent;
            this.vbtn_PrevFrame.Image = ((System.Drawing.Image)(resources.GetObject("vbtn_PrevFrame.Image")));
            this.vbtn_PrevFrame.Location = new System.Drawing.Point(45, 11);
            this.vbtn_PrevFrame.Name = "vbtn_PrevFrame";
            this.vbtn_PrevFrame.Size = new System.Drawing.Size(46, 46);
            this.vbtn_PrevFrame.TabIndex = 91;
            this.vbtn_PrevFrame.UseVisualStyleBackColor = false;
            this.vbtn_PrevFrame.Click += new System.EventHandler(this.vbtn_PrevFrame_Click);
            // 
            // vbtn_Prev
            // 
            this.vbtn_Prev.BackColor = System.Drawing.Color.Transparent;
            this.vbtn_Prev.Image = ((System.Drawing.Image)(resources.GetObject("vbtn_Prev.Image")));
            this.vbtn_Prev.Location = new System.Drawing.Point(3, 11);
            this.vbtn_Prev.Name = "vbtn_Prev";
            this.vbtn_Prev.Size = new System.Drawing.Size(46, 46);
            this.vbtn_Prev.TabIndex = 90;
            this.vbtn_Prev.UseVisualStyleBackColor = false;
            this.vbtn_Prev.Click += new System.EventHandler(this.vbtn_Prev_Click);
            // 
            // vbtn_Snapshot
            // 
            this.vbtn_Snapshot.BackColor = System.Drawing.Color.Transparent;
            this.vbtn_Snapshot.Image = ((System.Drawing.Image)(resources.GetObject("vbtn_Snapshot.Image")));
            this.vbtn_Snapshot.Location = new System.Drawing.Point(808, 11);
            this.vbtn_Snapshot.Name = "vbtn_Snapshot";
            this.vbtn_Snapshot.Size = new System.Drawing.Size(46, 46);
            this.vbtn_Snapshot.TabIndex = 89;
            this.vbtn_Snapshot.UseVisualStyleBackColor = false;
            this.vbtn_Snapshot.Click += new System.EventHandler(this.vbtn_Snapshot_Click);
            // 
            // vbtn_Configure
            // 
            this.vbtn_Configure.BackColor = System.Drawing.Color.Transparent;
            this.vbtn_Configure.Image = ((System.Drawing.Image)(resources.GetObject("vbtn_Configure.Image")));
            this.vbtn_Configure.Location = new System.Drawing.Point(762, 11);
            this.vbtn_Configure.Name = "vbtn_Configure";
            this.vbtn_Configure.Size = new System.Drawing.Size(46, 46);
            this.vbtn_Configure.TabIndex = 88;
            this.vbtn_Configure.UseVisualStyleBackColor = false;
            this.vbtn_Configure.Click += new System.EventHandler(this.vbtn_Configure_Click);
            // 
            // vbtn_GoogleMap
            // 
            this.vbtn_GoogleMap.BackColor = System.Drawing.Color.Transparent;
            this.vbtn_GoogleMap.Image = ((System.Drawing.Image)(resources.GetObject("vbtn_GoogleMap.Image")));
            this.vbtn_GoogleMap.Location = new System.Drawing.Point(715, 11);
            this.vbtn_GoogleMap.Name = "vbtn_GoogleMap";
            this.vbtn_GoogleMap.Size = new System.Drawing.Size(46, 46);
            this.vbtn_GoogleMap.TabIndex = 87;
            this.vbtn_GoogleMap.UseVisualStyleBackColor = false;
            this.vbtn_GoogleMap.Click += new System.EventHandler(this.vbtn_GoogleMap_Click);
            // 
            // vbtn_Backup
            // 
            this.vbtn_Backup.BackColor = System.Drawing.Color.Transparent;
            this.vbtn_Backup.Image = ((System.Drawing.Image)(resources.GetObject("vbtn_Backup.Image")));
            this.vbtn_Backup.Location = new System.Drawing.Point(668, 11);
            this.vbtn_Backup.Name = "vbtn_Backup";
            this.vbtn_Backup.Size = new System.Drawing.Size(46, 46);
            this.vbtn_Backup.TabIndex = 86;
            this.vbtn_Backup.UseVisualStyleBackColor = false;
            this.vbtn_Backup.Click += new System.EventHandler(this.vbtn_Backup_Click);
            // 
            // vbtn_OpenVideos
            // 
            this.vbtn_OpenVideos.BackColor = System.Drawing.Color.Transparent;
            this.vbtn_OpenVideos.Image = ((System.Drawing.Image)(resources.GetObject("vbtn_OpenVideos.Image")));
            this.vbtn_OpenVideos.Location = new System.Drawing.Point(622, 11);
            this.vbtn_OpenVideos.Name = "vbtn_OpenVideos";
            this.vbtn_OpenVideos.Size = new System.Drawing.Size(46, 46);
            this.vbtn_OpenVideos.TabIndex = 85;
            this.vbtn_OpenVideos.UseVisualStyleBackColor = false;
            this.vbtn_OpenVideos.Click += new System.EventHandler(this.vbtn_OpenVideos_Click);
            // 
            // btn_minuVolume
            // 
            this.btn_minuVolume.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(52)))), ((int)(((byte)(54)))), ((int)(((byte)(72)))));
            this.btn_minuVolume.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btn_minuVolume.BackgroundImage")));
            this.btn_minuVolume.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btn_minuVolume.FlatAppearance.BorderSize = 0;
            this.btn_minuVolume.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btn_minuVolume.Location = new System.Drawing.Point(589, 37);
            this.btn_minuVolume.Name = "btn_minuVolume";
            this.btn_minuVolume.Size = new System.Drawing.Size(24, 24);
            this.btn_minuVolume.TabIndex = 84;
            this.btn_minuVolume.UseVisualStyleBackColor = false;
            this.btn_minuVolume.Click += new System.EventHandler(this.btn_plusVolume_Click);
            // 
            // btn_plusVolume
            // 
            this.btn_plusVolume.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(52)))), ((int)(((byte)(54)))), ((int)(((byte)(72)))));
            this.btn_plusVolume.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btn_plusVolume.BackgroundImage")));
            this.btn_plusVolume.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btn_plusVolume.FlatAppearance.BorderSize = 0;
            this.btn_plusVolume.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btn_plusVolume.Location = new System.Drawing.Point(488, 38);
            this.btn_plusVolume.Name = "btn_plusVolume";
            this.btn_plusVolume.Size = new System.Drawing.Size(16, 25);
            this.btn_plusVolume.TabIndex = 83;
            this.btn_plusVolume.UseVisualStyleBackColor = false;
            this.btn_plusVolume.Click += new System.EventHandler(this.btn_minuVolume_Click);
            // 
            // vbtn_minuRate
            // 
            this.vbtn_minuRate.BackColor = System.Drawing.Color.Transparent;
            this.vbtn_minuRate.BaseColor = System.Drawing.Color.Transparent;
            this.vbtn_minuRate.ButtonColor = System.Drawing.Color.Transparent;
            this.vbtn_minuRate.ButtonText = null;
            this.vbtn_minuRate.CornerRadius = 0;
            this.vbtn_minuRate.ForeColor = System.Drawing.Color.Transparent;
            this.vbtn_minuRate.HighlightColor = System.Drawing.Color.Transparent;
            this.vbtn_minuRate.Image = ((System.Drawing.Image)(resources.GetObject("vbtn_minuRate.Image")));
            this.vbtn_minuRate.ImageAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.vbtn_minuRate.ImageSize = new System.Drawing.Size(16, 16);
            this.vbtn_minuRate.Location = new System.Drawing.Point(453, 41);
            this.vbtn_minuRate.Name = "vbtn_minuRate";
            this.vbtn_minuRate.Size = new System.Drawing.Size(17, 18);
            this.vbtn_minuRate.TabIndex = 80;
            this.vbtn_minuRate.Click += new System.EventHandler(this.vbtn_plusRate_Click);
            // 
            // vbtn_plusRate
            // 
            this.vbtn_plusRate.BackColor = System.Drawing.Color.Transparent;
            this.vbtn_plusRate.BaseColor = System.Drawing.Color.Transparent;
            this.vbtn_plusRate.ButtonColor = System.Drawing.Color.Transparent;
            this.vbtn_plusRate.ButtonText = null;
            this.vbtn_plusRate.CornerRadius = 0;
            this.vbtn_plusRate.ForeColor = System.Drawing.Color.Transparent;
            this.vbtn_plusRate.HighlightColor = System.Drawing.Color.Transparent;
            this.vbtn_plusRate.Image = ((System.Drawing.Image)(resources.GetObject("vbtn_plusRate.Image")));
            this.vbtn_plusRate.ImageAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.vbtn_plusRate.ImageSize = new System.Drawing.Size(16, 16);
            this.vbtn_plusRate.Location = new System.Drawing.Point(349, 41);
            this.vbtn_plusRate.Name = "vbtn_plusRate";
            this.vbtn_plusRate.Size = new System.Drawing.Size(17, 18);
            this.vbtn_plusRate.TabIndex = 79;
            this.vbtn_plusRate.Click += new System.EventHandler(this.vbtn_minuRate_Click);
            // 
            // track_Volume
            // 
            this.track_Volume.BackColor = System.Drawing.Color.Transparent;
            this.track_Volume.BarInnerColor = System.Drawing.Color.FromArgb(((int)(((byte)(120)))), ((int)(((byte)(120)))), ((int)(((byte)(120)))));
            this.track_Volume.BarOuterColor = System.Drawing.Color.FromArgb(((int)(((byte)(163)))), ((int)(((byte)(163)))), ((int)(((byte)(163)))));
            this.track_Volume.BarPenColor = System.Drawing.SystemColors.AppWorkspace;
            this.track_Volume.BorderRoundRectSize = new System.Drawing.Size(10, 10);
            this.track_Volume.ElapsedInnerColor = System.Drawing.Color.FromArgb(((int)(((byte)(52)))), ((int)(((byte)(137)))), ((int)(((byte)(111)))));
            this.track_Volume.ElapsedOuterColor = System.Drawing.Color.FromArgb(((int)(((byte)(100)))), ((int)(((byte)(172)))), ((int)(((byte)(141)))));
            this.track_Volume.LargeChange = ((uint)(5u));
            this.track_Volume.Location = new System.Drawing.Point(509, 44);
            this.track_Volume.Name = "track_Volume";
            this.track_Volume.Size = new System.Drawing.Size(74, 11);
            this.track_Volume.SmallChange = ((uint)(1u));
            this.track_Volume.TabIndex = 78;
            this.track_Volume.Text = "colorSlider4";
            this.track_Volume.ThumbRoundRectSize = new System.Drawing.Size(2, 2);
            this.track_Volume.ThumbSize = 10;
            this.track_Volume.Value = 0;
            this.track_Volume.Scroll += new System.Windows.Forms.ScrollEventHandler(this.track_Volume_Scroll);
            // 
            // track_Rate
            // 
            this.track_Rate.BackColor = System.Drawing.Color.Transparent;
            this.track_Rate.BarInnerColor = System.Drawing.Color.FromArgb(((int)(((byte)(120)))), ((int)(((byte)(120)))), ((int)(((byte)(120)))));
            this.track_Rate.BarOuterColor = System.Drawing.Color.FromArgb(((int)(((byte)(163)))), ((int)(((byte)(163)))), ((int)(((byte)(163)))));
            this.track_Rate.BarPenColor = System.Drawing.SystemColors.AppWorkspace;
            this.track_Rate.BorderRoundRectSize = new System.Drawing.Size(10, 10);
            this.track_Rate.ElapsedInnerColor = System.Drawing.Color.FromArgb(((int)(((byte)(52)))), ((int)(((byte)(137)))), ((int)(((byte)(111)))));
            this.track_Rate.ElapsedOuterColor = System.Drawing.Color.FromArgb(((int)(((byte)(100)))), ((int)(((byte)(172)))), ((int)(((byte)(141)))));
            this.track_Rate.LargeChange = ((uint)(5u));
            this.track_Rate.Location = new System.Drawing.Point(372, 44);
            this.track_Rate.Name = "track_Rate";
            this.track_Rate.Size = new System.Drawing.Size(74, 11);
            this.track_Rate.SmallChange = ((uint)(1u));
            this.track_Rate.TabIndex = 41;
            this.track_Rate.Text = "colorSlider4";
            this.track_Rate.ThumbRoundRectSize = new System.Drawing.Size(2, 2);
            this.track_Rate.ThumbSize = 10;
            this.track_Rate.Value = 0;
            this.track_Rate.Scroll += new System.Windows.Forms.ScrollEventHandler(this.track_Rate_Scroll);
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(92)))), ((int)(((byte)(102)))), ((int)(((byte)(109)))));
            this.panel1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("panel1.BackgroundImage")));
            this.panel1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.panel1.Controls.Add(this.track_Position);
            this.panel1.Location = new System.Drawing.Point(343, 3);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(273, 20);
            this.panel1.TabIndex = 77;
            // 
            // track_Position
            // 
            this.track_Position.BackColor = System.Drawing.Color.Transparent;
            this.track_Position.BarInnerColor = System.Drawing.Color.FromArgb(((int)(((byte)(120)))), ((int)(((byte)(120)))), ((int)(((byte)(120)))));
            this.track_Position.BarOuterColor = System.Drawing.Color.FromArgb(((int)(((byte)(163)))), ((int)(((byte)(163)))), ((int)(((byte)(163)))));
            this.track_Position.BarPenColor = System.Drawing.SystemColors.AppWorkspace;
            this.track_Position.BorderRoundRectSize = new System.Drawing.Size(10, 10);
            this.track_Position.ElapsedInnerColor = System.Drawing.Color.FromArgb(((int)(((byte)(52)))), ((int)(((byte)(137)))), ((int)(((byte)(111)))));
            this.track_Position.ElapsedOuterColor = System.Drawing.Color.FromArgb(((int)(((byte)(100)))), ((int)(((byte)(172)))), ((int)(((byte)(141)))));
            this.track_Position.LargeChange = ((uint)(5u));
            this.track_Position.Location = new System.Drawing.Point(5, 4);
            this.track_Position.Name = "track_Position";
            this.track_Position.Size = new System.Drawing.Size(262, 11);
            this.track_Position.SmallChange = ((uint)(1u));
            this.track_Position.TabIndex = 40;
            this.track_Position.Text = "colorSlider4";
            this.track_Position.ThumbRoundRectSize = new System.Drawing.Size(2, 2);
            this.track_Position.ThumbSize = 10;
            this.track_Position.Value = 0;
            this.track_Position.Scroll += new System.Windows.Forms.ScrollEventHandler(this.track_Position_Scroll);
            // 
            // playlistEditorControl
            // 
            this.playlistEditorControl.AutoSize = true;
            this.playlistEditorControl.BackColor = System.Drawing.Color.Black;
            this.playlistEditorControl.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.playlistEditorControl.Location = new System.Drawing.Point(612, 67);
            this.playlistEditorControl.Margin = new System.Windows.Forms.Padding(0);
            this.playlistEditorControl.Name = "playlistEditorControl";
            this.playlistEditorControl.Size = new System.Drawing.Size(286, 11);
            this.playlistEditorControl.TabIndex = 58;
            this.playlistEditorControl.Visible = false;
            // 
            // lbl_StateString
            // 
            this.lbl_StateString.AutoSize = true;
            this.lbl_StateString.Location = new System.Drawing.Point(25, 49);
            this.lbl_StateString.Name = "lbl_StateString";
            this.lbl_StateString.Size = new System.Drawing.Size(0, 12);
            this.lbl_StateString.TabIndex = 24;
            this.lbl_StateString.Visible = false;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.BackColor = System.Drawing.Color.Transparent;
            this.label2.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.label2.Location = new System.Drawing.Point(480, 23);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(11, 12);
            this.label2.TabIndex = 42;
            this.label2.Text = "/";
            // 
            // lblDuration
            // 
            this.lblDuration.AutoSize = true;
            this.lblDuration.BackColor = System.Drawing.Color.Transparent;
            this.lblDuration.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.lblDuration.Location = new System.Drawing.Point(493, 23);
            this.lblDuration.Name = "lblDuration";
            this.lblDuration.Size = new System.Drawing.Size(53, 12);
            this.lblDuration.TabIndex = 41;
            this.lblDuration.Text = "00:00:00";
            // 
            // lblTime
            // 
            this.lblTime.AutoSize = true;
            this.lblTime.BackColor = System.Drawing.Color.Transparent;
            this.lblTime.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.lblTime.Location = new System.Drawing.Point(420, 23);
            this.lblTime.Name = "lblTime";
            this.lblTime.Size = new System.Drawing.Size(53, 12);
            this.lblTime.TabIndex = 40;
            this.lblTime.Text = "00:00:00";
            // 
            // pl_RightVideo
            // 
            this.pl_RightVideo.BackColor = System.Drawing.SystemColors.ControlText;
            this.pl_RightVideo.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("pl_RightVideo.BackgroundImage")));
            this.pl_RightVideo.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.pl_RightVideo.ContextMenuStrip = this.ccms_Control;
            this.pl_RightVideo.Location = new System.Drawing.Point(457, 47);
            this.pl_RightVideo.Name = "pl_RightVideo";
            this.pl_RightVideo.Size = new System.Drawing.Size(448, 298);
            this.pl_RightVideo.TabIndex = 40;
            // 
            // pl_LeftVideo
            // 
            this.pl_LeftVideo.BackColor = System.Drawing.SystemColors.ControlText;
            this.pl_LeftVideo.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("pl_LeftVideo.BackgroundImage")));
            this.pl_LeftVideo.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.pl_LeftVideo.ContextMenuStrip = this.ccms_Control;
            this.pl_LeftVideo.Location = new System.Drawing.Point(8, 47);
            this.pl_LeftVideo.Name = "pl_LeftVideo";
            this.pl_LeftVideo.Size = new System.Drawing.Size(448, 298);
            this.pl_LeftVideo.TabIndex = 39;
            // 
            // rewindTimer
            // 
            this.rewindTimer.Interval = 150;
            this.rewindTimer.Tick += new System.EventHandler(this.backwardTimer_Tick);
            // 
            // gcCollectTimer
            // 
            this.gcCollectTimer.Interval = 5000;
            this.gcCollectTimer.Tick += new System.EventHandler(this.gcCollectTimer_Tick);
            // 
            // playerHeader1
            // 
            this.playerHeader1.Dock = System.Windows.Forms.DockStyle.Top;
            this.playerHeader1.Location = new System.Drawing.Point(0, 0);
            this.playerHeader1.Name = "playerHeader1";
            this.playerHeader1.Size = new System.Drawing.Size(912, 352);
            this.playerHeader1.TabIndex = 38;
            // 
            // dashboard
            // 
            this.dashboard.Location = new System.Drawing.Point(0, 354);
            this.dashboard.Name = "dashboard";
            this.dashboard.Size = new System.Drawing.Size(912, 198);
            this.dashboard.TabIndex = 37;
            this.dashboard.Load += new System.EventHandler(this.dashboard_Load);
            // 
            // MainBoard
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.SystemColors.ControlText;
            this.ClientSize = new System.Drawing.Size(912, 625);
            this.ContextMenuStrip = this.ccms_Control;
            this.Controls.Add(this.pl_RightVideo);
            this.Controls.Add(this.pl_LeftVideo);
            this.Controls.Add(this.playerHeader1);
            this.Controls.Add(this.pl_Controls);
            this.Controls.Add(this.dashboard);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.MinimumSize = new System.Drawing.Size(907, 527);
            this.Name = "MainBoard";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "MainBoard";
            this.DoubleClick += new System.EventHandler(this.MainBoard_DoubleClick);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainBoard_FormClosing);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.MainBoard_KeyDown);
            this.ccms_Control.ResumeLayout(false);
            this.pl_Controls.ResumeLayout(false);
            this.pl_Controls.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
