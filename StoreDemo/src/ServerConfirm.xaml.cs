/*
 * Shows a topmost dialog with device details: serial number, MAC address, a fixed brand, the
 * product name from the registry and an operating system name. The OS name starts as a fixed
 * default and is replaced when DeviceInfo.txt has an "Operating System" line. When the window
 * closes, PasswordDialog's created flag is reset.
 */
namespace StoreDemo {
    using System;
    using System.IO;
    using System.Windows;
    using System.Windows.Controls;

    public partial class ServerConfirm : Window {
        public ServerConfirm() {
            InitializeComponent();

            // Centres the window on the primary screen using the Width and Height set at design
            // time.
            this.Left = SystemParameters.PrimaryScreenWidth / 2 - this.Width / 2;
            this.Top = SystemParameters.PrimaryScreenHeight / 2 - this.Height / 2;
            this.Topmost = true;
            this.Closed += ServerConfirm_Closed;
            initUI();

            TSN_Content.Text = MainWindow.GetSNCode();
            TMAC_Content.Text = MainWindow.GetMacAddress();
            TBrand_Content.Text = "BRIVERIA";
            TModel_Content.Text = Registry_Control.get_Product_state();
            TOS_Content.Text = "Windows 8";
            // Only the first five lines are checked (i runs from 0 to 4). A line such as
            // "Operating System: X" sets the field to "X".
            if (File.Exists(MainWindow.ProgramDataPath + "\\DeviceInfo.txt")) {
                StreamReader sr = new StreamReader(MainWindow.ProgramDataPath + "\\DeviceInfo.txt");
                string line = "";
                for(int i = 0; i <= 4; i++) {
                    try {
                        // At end of file ReadLine returns null. Split then throws, and the catch
                        // ignores it, so short files are handled.
                        line = sr.ReadLine();
                        if (line.Split(':')[0].Trim().Equals("Operating System"))
                            TOS_Content.Text = line.Split(':')[1].Trim();
                    } catch(Exception) {
                    }
                } 
                sr.Close();
            }
        }

        private void initUI() {
            SetUI.setUIElement(this);
            SetUI.setUIElement(TTitle);
            SetUI.setUIElement(TSN_Title);
            SetUI.setUIElement(TMAC_Title);
            SetUI.setUIElement(TBrand_Title);
            SetUI.setUIElement(TModel_Title);
            SetUI.setUIElement(TOS_Title);
            SetUI.setUIElement(BSubmit);
            SetUI.setUIElement(TSN_Content);
            SetUI.setUIElement(TMAC_Content);
            SetUI.setUIElement(TBrand_Content);
            SetUI.setUIElement(TModel_Content);
            SetUI.setUIElement(TOS_Content);
            SetUI.setUIElement(TBkey);
            SetUI.setUIElement(TKey);
            SetUI.setUIElement(BClose);
        }

        /// <summary>
        /// Runs for every way the window closes, including BSubmit, so the flag is reset however
        /// the dialog ends.
        /// </summary>
        private void ServerConfirm_Closed(object sender, EventArgs e) {
            PasswordDialog.set_isServerConfirmCreated(false);
        }

        private void BSubmit_Click(object sender, RoutedEventArgs e) {
            this.Close();
        }

        private void BClose_Click(object sender, RoutedEventArgs e) {
            this.Close();
            PasswordDialog.set_isServerConfirmCreated(false);
        }
    }
}
