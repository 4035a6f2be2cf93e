/*
 * Shows a password prompt centred over a parent window's rectangle and opens the dialog that the
 * entered password unlocks. On OK, the input is checked first against the "password" value and
 * then against the "server_password" value, both read through XMLControler. The first match opens
 * a SettingDialog with the same parent bounds, and the second opens a ServerConfirm. Static fields
 * hold the opened settings dialog and its creation flags, which other windows reset through the
 * static setters and close methods. MainWindow's dialog flag is cleared whenever this window
 * closes.
 */
using System;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace StoreDemo
{
    /// <summary>
    /// PasswordDialog.xaml 的互動邏輯
    /// </summary>
    public partial class PasswordDialog : Window
    {
        /// <summary>
        /// Kept static so close_setting and closeSD can still reach the settings dialog after this
        /// prompt has closed.
        /// </summary>
        static SettingDialog sd = null;
        static ServerConfirm sc = null;
        private double MotherLeft = 0.0;
        private double MotherTop = 0.0;
        private double MotherWidth = 0.0;
        private double MotherHeight = 0.0;
        public PasswordDialog(double MotherLeft, double MotherTop, double MotherWidth, double MotherHeight)
        {
            InitializeComponent();
            this.MotherLeft = MotherLeft;
            this.MotherTop = MotherTop;
            this.MotherWidth = MotherWidth;
            this.MotherHeight = MotherHeight;
            // Centres using this window's Width and Height as they stand after
            // InitializeComponent, e.g. parent Left 100, Width 800, own Width 400 gives 100 + 400
            // - 200 = 300.
            this.Left = MotherLeft + MotherWidth / 2.0 - this.Width / 2.0;
            this.Top = MotherTop + MotherHeight / 2.0 - this.Height / 2.0;
            // The Closed handler clears MainWindow's flag however the window is closed, including
            // by Escape or Back.
            this.Closed += new EventHandler(PasswordDialog_Closed);
            this.KeyDown += new System.Windows.Input.KeyEventHandler(PasswordDialog_KeyDown);
            InitUI();

            PWPassword.Focus();
            PWPassword.TouchUp += new EventHandler<TouchEventArgs>(PWPassword_TouchUp);
        }

        private void PWPassword_TouchUp(object sender, TouchEventArgs e)
        {
            // Starts the Windows on-screen keyboard only when the executable exists at this fixed
            // path; otherwise touching does nothing.
            if (File.Exists(@"C:\Windows\System32\osk.exe"))
            {
                System.Diagnostics.Process p = new System.Diagnostics.Process();
                p.StartInfo.FileName = @"C:\Windows\System32\osk.exe";
                p.Start();
            }
        }

        public static string xxxXmlPath = "./data/setting/setting.xml";
        public static Boolean isSettingDialogCreated = false;
        public static Boolean isServerConfirmCreated = false;

        private void PasswordDialog_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            // Enter runs the same check as the OK button, passing nulls that BOk_Click never
            // reads.
            if (e.Key.ToString().ToLower().Equals("return") || e.Key.ToString().ToLower().Equals("enter"))
            {
                BOk_Click(null, null);
            }
            if (e.Key.ToString().ToLower().Equals("escape") || e.Key.ToString().ToLower().Equals("back"))
            {
                this.Close();
            }
        }

        private void PasswordDialog_Closed(object sender, EventArgs e)
        {
            MainWindow.set_isPasswordDialogCreated(false);
        }

        public void InitUI()
        {
            SetUI.setUIElement(this);
            SetUI.setUIElement(mainGrid);
            SetUI.setUIElement(TBPassword);
            SetUI.setUIElement(PWPassword);
            SetUI.setUIElement(BClose);
            SetUI.setUIElement(BOk);
            SetUI.setUIElement(BVK);
        }

        protected override void OnMouseLeftButtonDown(System.Windows.Input.MouseButtonEventArgs e)
        {
            base.OnMouseLeftButtonDown(e);
            // Lets the user drag the window by pressing on any area that does not handle the mouse
            // itself.
            this.DragMove();
        }
        private void BClose_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
            MainWindow.set_isPasswordDialogCreated(false);
        }
        private void BOk_Click(object sender, RoutedEventArgs e)
        {
            // Re-read on every attempt, so changes to the setting file apply without reopening;
            // this comparison is exact and case-sensitive.
            String SettingPassword = XMLControler.readXML(MainWindow.XmlPath, MainWindow.NodeName, "password");
            if (PWPassword.Password.Equals(SettingPassword))
            {
                MainWindow.set_isPasswordDialogCreated(false);
                // Reuses the parent bounds so the settings dialog centres over the same window as
                // this prompt.
                sd = new SettingDialog(MotherLeft, MotherTop, MotherWidth, MotherHeight);
                sd.Show();
                isSettingDialogCreated = true;
                this.Close();
            }
            else if (PWPassword.Password.ToLower().Equals(XMLControler.readXML(MainWindow.XmlPath, MainWindow.NodeName, "server_password")))
            {
                MainWindow.set_isPasswordDialogCreated(false);
                sc = new ServerConfirm();
                sc.Show();
                isServerConfirmCreated = true;
                this.Close();
            }
            else
            {
                // A wrong password just empties the box, with no message.
                PWPassword.Password = "";
            }
        }

        public static void close_setting()
        {
            // The flag is cleared before Close, and any exception is swallowed, including the one
            // thrown when sd is still null.
            try
            {
                isSettingDialogCreated = false;
                sd.Close();
            }
            catch (Exception)
            {
            }


        }

        public static void set_isSettingDialogCreated(Boolean b)
        {
            isSettingDialogCreated = b;
        }

        public static void set_isServerConfirmCreated(Boolean b)
        {
            isServerConfirmCreated = b;
        }

        public static void closeSD()
        {
            // Unlike close_setting, this checks for null instead of catching.
            if (sd != null)
            {
                set_isSettingDialogCreated(false);
                sd.Close();
            }
        }

        private void BVK_Click(object sender, RoutedEventArgs e)
        {
            if (File.Exists(@"C:\Windows\System32\osk.exe"))
            {
                System.Diagnostics.Process p = new System.Diagnostics.Process();
                p.StartInfo.FileName = @"C:\Windows\System32\osk.exe";
                p.Start();
            }
        }
    }


}
