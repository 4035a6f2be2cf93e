/*
 * Reads and writes screen saver settings in the registry, and reads a few hardware details.
 * Standard Windows screen saver values live under HKCU "Control Panel\Desktop", while the app's
 * own state, video count and video paths live under an app key below HKCU "SOFTWARE", and hardware
 * details come from HKLM. Every setter opens its key with write access, creates the key if it is
 * missing, writes one value, closes the key and returns true. Every getter opens its key read-only
 * and returns a fixed fallback when the key is missing. Video paths are stored as numbered values,
 * and a separate count value lets the delete method find each one.
 */
namespace StoreDemo {
    using Microsoft.Win32;
    using System;

    /// <summary>
    /// All members are static and keep no state between calls, so they can be called in any order.
    /// </summary>
    class Registry_Control {
        // ScreenSaver相關

        /// <summary>
        /// 設定SCRNSAVE.EXE指向，指定螢幕保護程式，參數EX: system32\\blank.scr
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static bool set_SSName_registry(string value) {
            // Points the desktop screen saver at the given file path. The result is true whenever
            // the method returns; registry failures leave as exceptions instead of a false result.
            bool success = false;

            RegistryKey woHKey = Registry.CurrentUser;
            string pathString = "Control Panel\\Desktop";
            // Passing true opens the key for writing. If the key is missing, CreateSubKey makes
            // it, so SetValue below always has a key to write to.
            RegistryKey wrKey = woHKey.OpenSubKey(pathString, true);

            if (wrKey == null) {
                wrKey = woHKey.CreateSubKey(pathString);
            }

            wrKey.SetValue("SCRNSAVE.EXE", value, RegistryValueKind.String);
            wrKey.Close();
            success = true;

            return success;
        }

        /// <summary>
        /// 設定螢幕保護等待時間
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static bool set_reg_ScreenSaverTimeOut(int value) {
            // The int is written with RegistryValueKind.String, so it is stored as its decimal
            // text, for example 600 becomes "600". That is the text form
            // get_reg_ScreenSaverTimeOut hands back.
            bool success = false;

            RegistryKey woHKey = Registry.CurrentUser;
            string pathString = "Control Panel\\Desktop";
            RegistryKey wrKey = woHKey.OpenSubKey(pathString, true);

            if (wrKey == null) {
                wrKey = woHKey.CreateSubKey(pathString);
            }

            wrKey.SetValue("ScreenSaveTimeOut", value, RegistryValueKind.String);
            wrKey.Close();
            success = true;

            return success;
        }

        /// <summary>
        /// 讀取螢幕保護等待時間
        /// </summary>
        /// <returns></returns>
        public static string get_reg_ScreenSaverTimeOut() {
            // Returns "" when the Desktop key is missing. When the key exists but the value does
            // not, GetValue returns the default 54088, so the result is "54088". Any other error
            // is swallowed and leaves "".
            int Int_Key = 54088;
            string value = "";

            string pathString = @"Control Panel\Desktop";
            RegistryKey wrKey = Registry.CurrentUser.OpenSubKey(pathString);

            if (wrKey == null) {
                return "";
            }

            try {
                value = wrKey.GetValue("ScreenSaveTimeOut", Int_Key).ToString();
            } catch {
            }

            wrKey.Close();

            return value;
        }

        /// <summary>
        /// Like the timeout, the flag is stored as text, so 1 is written as "1".
        /// </summary>
        public static bool set_reg_ScreenSaverActive(int value) {
            bool success = false;

            RegistryKey woHKey = Registry.CurrentUser;
            string pathString = "Control Panel\\Desktop";
            RegistryKey wrKey = woHKey.OpenSubKey(pathString, true);

            if (wrKey == null) {
                wrKey = woHKey.CreateSubKey(pathString);
            }

            wrKey.SetValue("ScreenSaveActive", value, RegistryValueKind.String);
            wrKey.Close();
            success = true;

            return success;
        }

        /// <summary>
        /// Stores the state as a DWORD in the app key. get_ScreenSaver_state reads it back, and
        /// delete_scrVideoPath_registry removes it.
        /// </summary>
        public static bool set_ScreenSaver_state(int value) {
            bool success = false;

            RegistryKey woHKey = Registry.CurrentUser;
            string pathString = "SOFTWARE\\BRIVERIA\\ScreenSaver";
            RegistryKey wrKey = woHKey.OpenSubKey(pathString, true);

            if (wrKey == null) {
                wrKey = woHKey.CreateSubKey(pathString);
            }

            wrKey.SetValue("ScreenSaver", value, RegistryValueKind.DWord);
            wrKey.Close();
            success = true;

            return success;
        }

        /// <summary>
        /// Has three fallbacks: -1 when the app key is missing, 54088 when the value is absent, and
        /// int.MinValue when the stored value is not an int and the cast throws.
        /// </summary>
        public static int get_ScreenSaver_state() {
            int Int_Key = 54088;
            int value = int.MinValue;

            string pathString = @"SOFTWARE\BRIVERIA\ScreenSaver";
            RegistryKey wrKey = Registry.CurrentUser.OpenSubKey(pathString);

            if (wrKey == null) {
                return -1;
            }

            try {
                // The unboxing cast succeeds only for a boxed int, which is what a DWORD value
                // returns.
                value = (int)wrKey.GetValue("ScreenSaver", Int_Key);
            } catch {
            }

            wrKey.Close();

            return value;
        }

        /// <summary>
        /// Reads the product name from HKLM through a read-only key. When the key is missing it
        /// returns the text "null", not a null reference.
        /// </summary>
        public static string get_Product_state() {
            int Int_Key = 54088;
            string value = "null";

            string pathString = @"SYSTEM\HardwareConfig\Current";
            RegistryKey wrKey = Registry.LocalMachine.OpenSubKey(pathString);

            if (wrKey == null) {
                return "null";
            }

            try {
                value = wrKey.GetValue("SystemProductName", Int_Key).ToString();
            } catch {
            }

            wrKey.Close();

            return value;
        }

        // CPU & Ram相關讀取
        public static int get_ram_size() {
            // Returns 0 when the key is missing or when the stored value is not an int, because
            // the cast throws and the catch keeps the initial 0. It returns 54088 when the value
            // is absent.
            int Int_Key = 54088;
            int value = 0;

            string pathString = @"HARDWARE\ResourceMap\System Resources\Physical Memory";
            RegistryKey wrKey = Registry.LocalMachine.OpenSubKey(pathString);

            if (wrKey == null) {
                return 0;
            }

            try {
                value = (int)wrKey.GetValue(".Translated", Int_Key);
            } catch {
            }

            wrKey.Close();

            return value;
        }
        /// <summary>
        /// Reads the name of processor 0 only. It returns "null" when that key is missing.
        /// </summary>
        public static string get_cpu_id() {
            int Int_Key = 54088;
            string value = "null";

            string pathString = @"HARDWARE\DESCRIPTION\System\CentralProcessor\0";
            RegistryKey wrKey = Registry.LocalMachine.OpenSubKey(pathString);

            if (wrKey == null) {
                return "null";
            }

            try {
                value = wrKey.GetValue("ProcessorNameString", Int_Key).ToString();
            } catch {
            }

            wrKey.Close();

            return value;
        }

        /// <summary>
        /// Writes the unnumbered path value. It is a separate value from the numbered
        /// ScreenSaverVideoPath1…N entries written by the overload below.
        /// </summary>
        public static bool set_scrVideoPath_registry(string value) {
            bool success = false;

            RegistryKey woHKey = Registry.CurrentUser;
            string pathString = "SOFTWARE\\BRIVERIA\\ScreenSaver";
            RegistryKey wrKey = woHKey.OpenSubKey(pathString, true);

            if (wrKey == null) {
                wrKey = woHKey.CreateSubKey(pathString);
            }

            wrKey.SetValue("ScreenSaverVideoPath", value, RegistryValueKind.String);
            wrKey.Close();
            success = true;

            return success;
        }
        /// <summary>
        /// The number is appended as text, so number "3" writes "ScreenSaverVideoPath3".
        /// delete_scrVideoPath_registry removes only the names numbered 1 up to the stored count.
        /// </summary>
        public static bool set_scrVideoPath_registry(String number, string value) {
            bool success = false;

            RegistryKey woHKey = Registry.CurrentUser;
            string pathString = "SOFTWARE\\BRIVERIA\\ScreenSaver";
            RegistryKey wrKey = woHKey.OpenSubKey(pathString, true);

            if (wrKey == null)
            {
                wrKey = woHKey.CreateSubKey(pathString);
            }

            wrKey.SetValue("ScreenSaverVideoPath" + number, value, RegistryValueKind.String);
            wrKey.Close();
            success = true;

            return success;
        }

        /// <summary>
        /// The count is stored as a string, but delete_scrVideoPath_registry parses it with
        /// Int32.Parse, so it must be integer text.
        /// </summary>
        public static bool set_scrVideoNumber_registry(string value) {
            bool success = false;

            RegistryKey woHKey = Registry.CurrentUser;
            string pathString = "SOFTWARE\\BRIVERIA\\ScreenSaver";
            RegistryKey wrKey = woHKey.OpenSubKey(pathString, true);

            if (wrKey == null) {
                wrKey = woHKey.CreateSubKey(pathString);
            }

            wrKey.SetValue("ScreenSaverVideoNumber", value, RegistryValueKind.String);
            wrKey.Close();
            success = true;

            return success;
        }

        /// <summary>
        /// Returns "null" when the Desktop key is missing, and "54088" when the key exists but the
        /// SCRNSAVE.EXE value is absent.
        /// </summary>
        public static string get_SSName_registry() {
            int Int_Key = 54088;
            string value = "null";

            string pathString = @"Control Panel\Desktop";
            RegistryKey wrKey = Registry.CurrentUser.OpenSubKey(pathString);

            if (wrKey == null) {
                return "null";
            }

            try {
                value = wrKey.GetValue("SCRNSAVE.EXE", Int_Key).ToString();
            } catch {
            }

            wrKey.Close();

            return value;
        }

        /// <summary>
        /// Reads the unnumbered path value, with the same "null" and "54088" fallbacks as the other
        /// string getters.
        /// </summary>
        public static string get_scrVideoPath_registry() {
            int Int_Key = 54088;
            string value = "null";

            string pathString = @"SOFTWARE\BRIVERIA\ScreenSaver";
            RegistryKey wrKey = Registry.CurrentUser.OpenSubKey(pathString);

            if (wrKey == null) {
                return "null";
            }

            try {
                value = wrKey.GetValue("ScreenSaverVideoPath", Int_Key).ToString();
            } catch {
            }

            wrKey.Close();

            return value;
        }

        /// <summary>
        /// Returns the count as raw text. This getter is the one delete_scrVideoPath_registry
        /// calls.
        /// </summary>
        public static string get_scrVideoNumber_registry() {
            int Int_Key = 54088;
            string value = "null";

            string pathString = @"SOFTWARE\BRIVERIA\ScreenSaver";
            RegistryKey wrKey = Registry.CurrentUser.OpenSubKey(pathString);

            if (wrKey == null) {
                return "null";
            }

            try {
                value = wrKey.GetValue("ScreenSaverVideoNumber", Int_Key).ToString();
            } catch {
            }

            wrKey.Close();

            return value;
        }
        /// <summary>
        /// Builds the value name the same way the two-argument setter does, so number "2" reads
        /// "ScreenSaverVideoPath2".
        /// </summary>
        public static string get_scrVideoPath_registry(string number)
        {
            int Int_Key = 54088;
            string value = "null";

            string pathString = @"SOFTWARE\BRIVERIA\ScreenSaver";
            RegistryKey wrKey = Registry.CurrentUser.OpenSubKey(pathString);

            if (wrKey == null)
            {
                return "null";
            }

            try
            {
                value = wrKey.GetValue("ScreenSaverVideoPath" + number, Int_Key).ToString();
            }
            catch
            {
            }

            wrKey.Close();

            return value;
        }

        /// <summary>
        /// Removes the state value, the count value and every numbered video path. The key is
        /// created if it is missing, so the DeleteValue calls always have a key to work on.
        /// </summary>
        public static void delete_scrVideoPath_registry() {
            string pathString = "SOFTWARE\\BRIVERIA\\ScreenSaver";
            RegistryKey masterKey = Registry.CurrentUser;
            RegistryKey wrKeyWrite = masterKey.OpenSubKey(pathString, true);
            if(wrKeyWrite == null) {
                wrKeyWrite = masterKey.CreateSubKey(pathString);
            }

            // The count is read before its value is deleted below. Int32.Parse throws if the text
            // read is not an integer, and that exception leaves this method.
            int videoNumber = Int32.Parse(get_scrVideoNumber_registry());

            try {
                // DeleteValue throws when the value does not exist. Each deletion is wrapped in
                // its own try, so one missing value does not stop the rest.
                wrKeyWrite.DeleteValue("ScreenSaver");
            } catch (Exception) {
            }

            try {
                wrKeyWrite.DeleteValue("ScreenSaverVideoNumber");
            } catch (Exception) {
            }

            // The loop uses i+1, so the names run from 1 to the count. For example, a count of 3
            // deletes ScreenSaverVideoPath1, ScreenSaverVideoPath2 and ScreenSaverVideoPath3.
            for(int i = 0; i < videoNumber; i++) {
                try {
                    wrKeyWrite.DeleteValue("ScreenSaverVideoPath" + (i+1));
                } catch (Exception) {
                }
            }


            wrKeyWrite.Close();
        }
    }
}
