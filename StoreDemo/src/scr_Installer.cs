/*
 * Installs the screen saver file by copying it from a fixed source path into System32.
 * Uninstalling clears the desktop screen saver setting and deletes the installed copies.
 */
namespace StoreDemo {
using System;
using System.IO;
using System.Windows;
    class scr_Installer {
        /// <summary>
        /// Returns the text "true" on success and "false" when the source file is missing. When the
        /// copy throws, it returns the exception text. An existing target file is overwritten.
        /// </summary>
        public static string install_scr() {
            String success;
            //Step 1. 判斷檔案是否存在c:\\windows\\briveria\\pdk\\scr\\briveria.scr
            if (File.Exists(@"C:\Windows\BRIVERIA\PDK\SCR\BRIVERIA.scr")) {
                try
                {
                    File.Copy(@"C:\Windows\BRIVERIA\PDK\SCR\BRIVERIA.scr", @"C:\Windows\System32\BRIVERIA.scr", true);
                    success = "true";

                }
                catch (Exception ex)
                {
                    success = ex.ToString();
                }
            } else {
                success = "false";
            }
            return success;
        }

        public static bool uninstall_scr()
        {
            // The registry entry is cleared before the files are deleted. If a deletion then
            // fails, the result is false but the setting stays cleared. File.Delete does not throw
            // when a file is absent, so a missing copy does not cause a false result.
            try {

                    //刪除檔案
                    Registry_Control.set_SSName_registry("");
                    File.Delete(@"C:\Windows\system32\BRIVERIA.scr");
                    File.Delete(@"C:\Windows\SysWOW64\BRIVERIA.scr");

                    return true;

            }
            catch (Exception) {
                return  false;
            }
        }
    }
}
