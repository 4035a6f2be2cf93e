/*
 * Fills caller-owned lists with file paths that follow a numbered pattern. Each helper builds
 * names by appending 1, 2, 3… and an extension to the folder text, and stops at the first missing
 * number. The selection helpers also read an XML file and keep only the entries marked "yes",
 * adding each entry's title and description in the current language.
 */
namespace StoreDemo{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Windows;
    using System.Windows.Controls;

    class Setfiles {

        /// <summary>
        /// The folder is joined directly to the number, so it must end with a path separator; for
        /// example, "C:\imgs\" gives "C:\imgs\1.png". If 1.png and 2.png exist but 3.png does not,
        /// the list holds two paths.
        /// </summary>
        public static void setImageList(List<string> ImageList, string folder) {
            ImageList.Clear();
            for (int i = 1; i <= 10; i++) {
                if (!File.Exists(folder + i + ".png")) {
                    return;
                }

                ImageList.Add(folder + i + ".png");
            }
        }

        public static void setSelectedImageList(List<string> ImageList, List<string> ImageTitleList, List<string> ImageDescriptionList, string folder, string titleNode, string descriptionNode, string selectedNode) {
            ImageList.Clear();
            ImageTitleList.Clear();
            ImageDescriptionList.Clear();

            try {
                // For each index, a .jpg is preferred over a .png. An index is skipped when its
                // selection node is not "yes", but the scan stops at the first index that has
                // neither file. The three lists are filled together, so one index refers to the
                // same image in each list.
                for (int i = 1; i <= 25; i++) {
                    if (System.IO.File.Exists(folder + i + ".jpg") == true) {
                        if (XMLControler.readXML(MainWindow.XmlPath, selectedNode + i, "value").Equals("yes")) {
                            ImageList.Add(folder + i + ".jpg");
                            ImageTitleList.Add(XMLControler.readXML(MainWindow.XmlPath, titleNode + i, MainWindow.language));
                            ImageDescriptionList.Add(XMLControler.readXML(MainWindow.XmlPath, descriptionNode + i, MainWindow.language));
                        }
                    } else if (System.IO.File.Exists(folder + i + ".png") == true) {
                        if (XMLControler.readXML(MainWindow.XmlPath, selectedNode + i, "value").Equals("yes")) {
                            ImageList.Add(folder + i + ".png");
                            ImageTitleList.Add(XMLControler.readXML(MainWindow.XmlPath, titleNode + i, MainWindow.language));
                            ImageDescriptionList.Add(XMLControler.readXML(MainWindow.XmlPath, descriptionNode + i, MainWindow.language));
                        }
                    } else {
                        break;
                    }
                }
            } catch (Exception ex) {
                MessageBox.Show(ex.ToString());
            }
        }

        /// <summary>
        /// Checks .png files only and fills descriptions only. An error on one description is shown
        /// in a message box and the loop continues.
        /// </summary>
        public static void setDescription2(List<string> ImageDescriptionList2, string folder, string descriptionNode, string selectedNode) {
            ImageDescriptionList2.Clear();

            for (int i = 1; i <= 25; i++) {
                if (!File.Exists(folder + i + ".png")) {
                    return;
                }

                if (XMLControler.readXML(MainWindow.XmlPath, selectedNode + i, "value").Equals("yes")) {
                    try {
                        ImageDescriptionList2.Add(XMLControler.readXML(MainWindow.XmlPath, descriptionNode + i, MainWindow.language));
                    } catch (Exception ex) {
                        MessageBox.Show(ex.ToString());
                    }
                }
            }
        }

        /// <summary>
        /// Collects 1.mp4 up to 10.mp4 from the folder and stops at the first missing number.
        /// </summary>
        public static void setVideoList(List<string> VideoList, string folder) {
            VideoList.Clear();
            for (int i = 1; i <= 10; i++) {
                if (!File.Exists(folder + i + ".mp4")) {
                    return;
                }

                VideoList.Add(folder + i + ".mp4");
            }
        }
    }
}
