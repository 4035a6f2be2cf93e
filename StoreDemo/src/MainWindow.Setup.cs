using System;
using System.Collections.Generic;
using System.Management;
using System.Net.NetworkInformation;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;
using System.Windows.Threading;
using AppVisibilityNotifyLib;

namespace StoreDemo
{
    public partial class MainWindow : Window
    {
        #region Fields
        /// <summary>
        /// The folder the program and its data ship in. SettingDialog's static initializer reads it,
        /// so it is set by a static initializer too.
        /// </summary>
        public static string ProgramDataPath = AppDomain.CurrentDomain.BaseDirectory.TrimEnd('\\', '/');
        public static string XmlPath = ProgramDataPath + "/data/setting/setting.xml";
        public static string SpecXmlPath = ProgramDataPath + "/data/setting/spec.xml";
        public static string NodeName = "//store_demo";
        /// <summary>
        /// The UI culture's name in lower case, the attribute that holds each per-language text.
        /// </summary>
        public static string language = System.Globalization.CultureInfo.CurrentUICulture.ToString().ToLower();
        /// <summary>
        /// The screen saver found at start; SettingDialog.BShutdown_Click writes it back.
        /// </summary>
        public static string oriScr = "";
        private static bool isPasswordDialogCreated = false;

        // Ratios of the screen to the 1366x768 design, as SetUI computes them.
        private static double sw = SystemParameters.PrimaryScreenWidth / 1366;
        private static double sh = SystemParameters.PrimaryScreenHeight / 768;

        // Timer interval in milliseconds; strip steps in pixels per tick.
        private int scaleSpeed = 10;
        private double speed = 10;
        private double speedf = 40;
        private double sspeed;
        private double mspeed;
        private double c;
        // Video items: large and small sizes, and the distance between item centres.
        private double bvw = 400;
        private double bvh = 400;
        private double vw = 200;
        private double vh = 200;
        private double section = SystemParameters.PrimaryScreenWidth / 2;

        private DispatcherTimer scaleTimer;
        private DispatcherTimer launchTimer;
        private bool isLaunchTimerStart = false;
        private bool isMove = false;
        private bool isclicking = false;
        private bool isplay = false;
        private Point currentLocation;
        private Point mouseLocation;
        private int LimitCount;
        private int LimitDirect;
        private int movecount;
        private int currentImage = -1;
        private int GVCurrent;
        private int MECount;
        private int FCurrentImage;
        private int FCurrentSmallImage;
        private int countFI;
        private int countRG;
        private int countAC;

        private List<string> VideoList = new List<string>();
        private List<string> FeatureImageList = new List<string>();
        private List<string> FeatureSmallImageList = new List<string>();
        public static List<string> RelatedGridImageList = new List<string>();
        public static List<string> RelatedGridImageTitle = new List<string>();
        public static List<string> RelatedGridImageDescription = new List<string>();
        public static List<string> RelatedGridImageDescription2 = new List<string>();
        public static List<string> AccessoriesImageList = new List<string>();
        public static List<string> AccessoriesImageTitle = new List<string>();
        public static List<string> AccessoriesImageDescription = new List<string>();
        public static List<string> AccessoriesImageDescription2 = new List<string>();
        private List<TimeSpan> timeS1 = new List<TimeSpan>();

        private Image[] MES;
        private Image[] FeatureImages;
        private Button[] FeatureButtons;
        private Image[] RelatedGridImages;
        private Button[] RelatedGridButtons;
        private Image[] AccessoriesImages;
        private Button[] AccessoriesButtons;

        // Rows are Image1 to Image4: resting size and place, and the step of each grow tick.
        private double[,] oriImagesize = new double[4, 2];
        private double[,] setImageValue = new double[4, 2];
        private double[] oriImageLeft = new double[4];
        private double[] oriImageTop = new double[4];
        private double[] setImageLeft = new double[4];
        private double[] setImageTop = new double[4];

        private ReadSrt playSrt;
        private System.Windows.Forms.NotifyIcon noty;
        private OSVisbilityMgr osVisbilityMgr;
        #endregion

        public MainWindow()
        {
            InitializeComponent();
            InitUI();
            InitUIColor();
            getImagesOriSize();

            Setfiles.setImageList(FeatureSmallImageList, ProgramDataPath + "/data/images/feature_small/");
            if (FeatureSmallImageList.Count != 0)
            {
                BFeature.Source = new BitmapImage(new Uri(FeatureSmallImageList[0], UriKind.Absolute));
            }
            Setfiles.setVideoList(VideoList, ProgramDataPath + "/data/videos/");

            // Kiosk set-up: device information, screen saver, power scheme, rotation lock.
            getDeviceInfo2();
            oriScr = Registry_Control.get_SSName_registry();
            if (scr_Installer.install_scr().Equals("true"))
            {
                Registry_Control.set_SSName_registry(@"C:\Windows\System32\BRIVERIA.scr");
                Registry_Control.delete_scrVideoPath_registry();
                Registry_Control.set_scrVideoNumber_registry(VideoList.Count.ToString());
                for (int i = 0; i < VideoList.Count; i++)
                {
                    Registry_Control.set_scrVideoPath_registry((i + 1).ToString(), VideoList[i]);
                }
            }
            performance.set_high_performance();
            G_Sensor.set_0and180();

            noty = new System.Windows.Forms.NotifyIcon();
            noty.Icon = System.Drawing.Icon.ExtractAssociatedIcon(System.Reflection.Assembly.GetExecutingAssembly().Location);
            noty.Text = Title;
            noty.ContextMenu = new System.Windows.Forms.ContextMenu(new System.Windows.Forms.MenuItem[] {
                new System.Windows.Forms.MenuItem("Open", noty_menu_open_Click),
                new System.Windows.Forms.MenuItem("Close", noty_menu_close_Click) });
            noty.MouseClick += noty_MouseClick;

            // Attract videos: each tick grows the next tile into its video.
            launchTimer = new DispatcherTimer();
            launchTimer.Interval = TimeSpan.FromSeconds(30);
            launchTimer.Tick += launchTimer_Tick;
            launchTimer.Start();
            isLaunchTimerStart = true;

            // The callback comes on the manager's thread.
            osVisbilityMgr = new OSVisbilityMgr();
            osVisbilityMgr.OsVisibilityChangedCallback = (os, info) => Dispatcher.BeginInvoke(new Action(() => OsVisibilityChanged(os)));
            osVisbilityMgr.initialize();
        }

        /// <summary>
        /// While the window and its home page show and nothing plays, the next tile grows into its video; the
        /// other tiles are hidden until it shrinks back.
        /// </summary>
        private void launchTimer_Tick(object sender, EventArgs e)
        {
            if (!IsVisible || BaseGrid.Visibility != Visibility.Visible || isplay || VideoList.Count == 0)
            {
                return;
            }
            Image[] tiles = { Image1, Image2, Image3, Image4 };
            currentImage = (currentImage + 1) % Math.Min(tiles.Length, VideoList.Count);
            for (int i = 0; i < tiles.Length; i++)
            {
                if (i != currentImage)
                {
                    tiles[i].Visibility = Visibility.Hidden;
                }
            }
            startImageTimer(new EventHandler[] { image1Timer_B_Tick, image2Timer_B_Tick, image3Timer_B_Tick, image4Timer_B_Tick });
        }

        /// <summary>
        /// Runs the grow or shrink tick of the tile at currentImage.
        /// </summary>
        private void startImageTimer(EventHandler[] imageTicks)
        {
            if (scaleTimer != null)
            {
                scaleTimer.Stop();
                scaleTimer = null;
            }
            scaleTimer = new DispatcherTimer();
            scaleTimer.Tick += imageTicks[currentImage];
            scaleTimer.Interval = TimeSpan.FromMilliseconds(scaleSpeed);
            scaleTimer.Start();
        }

        /// <summary>
        /// While the Start screen or a modern app covers the desktop, no attract video runs.
        /// </summary>
        private void OsVisibilityChanged(OS_VISIBILITY os)
        {
            if (os == OS_VISIBILITY.DESKTOP)
            {
                if (!isLaunchTimerStart)
                {
                    launchTimer.Start();
                    isLaunchTimerStart = true;
                }
                return;
            }
            if (isplay && BaseGrid.Visibility == Visibility.Visible)
            {
                MEVideo_MouseDown(MEVideo, null);
            }
            launchTimer.Stop();
            isLaunchTimerStart = false;
        }

        public static void set_isPasswordDialogCreated(bool b)
        {
            isPasswordDialogCreated = b;
        }

        /// <summary>
        /// The BIOS serial number.
        /// </summary>
        public static string GetSNCode()
        {
            string sn = "";
            foreach (ManagementObject bios in new ManagementObjectSearcher("SELECT SerialNumber FROM Win32_BIOS").Get())
            {
                sn = bios["SerialNumber"].ToString().Trim();
            }
            return sn;
        }

        /// <summary>
        /// The MAC address of the first working network interface.
        /// </summary>
        public static string GetMacAddress()
        {
            foreach (NetworkInterface nic in NetworkInterface.GetAllNetworkInterfaces())
            {
                if (nic.OperationalStatus == OperationalStatus.Up && nic.NetworkInterfaceType != NetworkInterfaceType.Loopback)
                {
                    return nic.GetPhysicalAddress().ToString();
                }
            }
            return "";
        }

        [DllImport("gdi32.dll")]
        private static extern bool DeleteObject(IntPtr hObject);

        #region Buttons
        private void BSetting_Click(object sender, RoutedEventArgs e)
        {
            if (!isPasswordDialogCreated)
            {
                isPasswordDialogCreated = true;
                PasswordDialog pd = new PasswordDialog(Left, Top, Width, Height);
                pd.Owner = this;
                pd.Show();
            }
        }

        private void BClose_Click(object sender, RoutedEventArgs e)
        {
            System.Windows.Application.Current.Shutdown();
        }

        private void BMin_Click(object sender, RoutedEventArgs e)
        {
            noty.Visible = true;
            this.Hide();
        }

        /// <summary>
        /// The same as Escape on the features page.
        /// </summary>
        private void BFBack_Click(object sender, RoutedEventArgs e)
        {
            BaseGrid.Visibility = Visibility.Visible;
            FeatureGrid.Visibility = Visibility.Collapsed;
            if (FeatureButtons != null)
            {
                for (int i = 0; i < countFI; i++)
                {
                    FeatureGrid.Children.Remove(FeatureButtons[i]);
                }
            }
            GVFeature.Children.Clear();
        }

        private void BPBack_Click(object sender, RoutedEventArgs e)
        {
            PriceGrid.Visibility = Visibility.Collapsed;
            BaseGrid.Visibility = Visibility.Visible;
        }
        #endregion
    }
}
