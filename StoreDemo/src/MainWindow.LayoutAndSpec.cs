/*
 * Lays out, animates and fills the main window's product showcase and specification page. InitUI
 * hands every scalable element to SetUI. getImagesOriSize records where the first four tiles start
 * and how far each tick must move them toward the video player's box. The two scale-timer handlers
 * then grow Image1 into that box to start a video, or shrink it back. The mouse enter and leave
 * handlers nudge each tile inside its border. Image1_Click builds the spec page from the product
 * XML, the localization file, a device info text file and the drive list.
 */
using System;
using System.Windows.Forms;
using System.Windows.Threading;
using System.Windows.Media;
using System.Windows;
using System.Runtime.InteropServices;   //DllImport
using Microsoft.Win32;
using System.IO;
using System.Net.NetworkInformation;
using System.Management;

namespace StoreDemo
{
    /// <summary>
    /// MainWindow.xaml 的互動邏輯
    /// </summary>
    public partial class MainWindow : Window
    {
        /// <summary>
        /// Passes each element to SetUI, starting with the window itself and then the grids, tiles,
        /// buttons and text blocks. The separators line1 to line8 go through setLineUIElement, and
        /// everything else goes through setUIElement. An element added to the layout gets this
        /// treatment only if it is given its own call here.
        /// </summary>
        public void InitUI()
        {            
            SetUI.setUIElement(this);
            SetUI.setUIElement(mainGrid);
            SetUI.setUIElement(TVideoText);
            SetUI.setUIElement(BaseGrid);
            SetUI.setUIElement(UILine1);
            SetUI.setUIElement(UILine2);
            SetUI.setUIElement(UILine3);
            SetUI.setUIElement(UILine4);
            SetUI.setUIElement(Image1);
            SetUI.setUIElement(GImage1_bar);
            SetUI.setUIElement(IImage1_bar);
            SetUI.setUIElement(TImage1_bar);
            SetUI.setUIElement(Image1Border);
            SetUI.setUIElement(Image2);
            SetUI.setUIElement(GImage2_bar);
            SetUI.setUIElement(IImage2_bar);
            SetUI.setUIElement(TImage2_bar);
            SetUI.setUIElement(Image2Border);
            SetUI.setUIElement(Image3);
            SetUI.setUIElement(GImage3_bar);
            SetUI.setUIElement(IImage3_bar);
            SetUI.setUIElement(TImage3_bar);
            SetUI.setUIElement(Image3Border);
            SetUI.setUIElement(Image4);
            SetUI.setUIElement(GImage4_bar);
            SetUI.setUIElement(IImage4_bar);
            SetUI.setUIElement(TImage4_bar);
            SetUI.setUIElement(Image4Border);
            SetUI.setUIElement(Image5);
            SetUI.setUIElement(GImage5_bar);
            SetUI.setUIElement(IImage5_bar);
            SetUI.setUIElement(TImage5_bar);
            SetUI.setUIElement(Image5Border);
            SetUI.setUIElement(BClose);
            SetUI.setUIElement(BMin);
            SetUI.setUIElement(BSetting);
            SetUI.setUIElement(BFeature);
            SetUI.setUIElement(GFeature_bar);
            SetUI.setUIElement(IFeature_bar);
            SetUI.setUIElement(TFeature_bar);
            SetUI.setUIElement(BFeatureBorder);
            SetUI.setUIElement(BFBack);
            SetUI.setUIElement(TFTitle);
            SetUI.setUIElement(GVFeature);
            SetUI.setUIElement(TFImageTitle);
            SetUI.setUIElement(TFImageDescription);
            SetUI.setUIElement(SpecGrid);
            SetUI.setUIElement(TSTitle);
            SetUI.setUIElement(BSBack);
            SetUI.setUIElement(TSSubGrid);
            SetUI.setUIElement(TSTitleGrid);
            SetUI.setUIElement(SpecPromotion);
            SetUI.setUIElement(TSPrice);
            SetUI.setUIElement(ISUnit);
            SetUI.setUIElement(SSData);
            SetUI.setUIElement(SSData_Grid);
            SetUI.setUIElement(TSCPUTitle);
            SetUI.setUIElement(TSCPUContent);
            // Each separator between spec rows is passed to setLineUIElement directly after the
            // title and content pair above it.
            SetUI.setLineUIElement(line1);
            SetUI.setUIElement(TSOSTitle);
            SetUI.setUIElement(TSOSContent);
            SetUI.setLineUIElement(line2);
            SetUI.setUIElement(TSGPTitle);
            SetUI.setUIElement(TSGPContent);
            SetUI.setLineUIElement(line3);
            SetUI.setUIElement(TSMMTitle);
            SetUI.setUIElement(TSMMContent);
            SetUI.setLineUIElement(line4);
            SetUI.setUIElement(TSSGTitle);
            SetUI.setUIElement(TSSGContent);
            SetUI.setLineUIElement(line5);
            SetUI.setUIElement(TSDITitle);
            SetUI.setUIElement(TSDIContent);
            SetUI.setLineUIElement(line6);
            SetUI.setUIElement(TSDPTitle);
            SetUI.setUIElement(TSDPContent);
            SetUI.setLineUIElement(line7);
            SetUI.setUIElement(TSWETitle);
            SetUI.setUIElement(TSWEContent);
            SetUI.setLineUIElement(line8);
            SetUI.setUIElement(TSODTitle);
            SetUI.setUIElement(TSODContent);
            // line0 sits beside the model row and goes through setUIElement, unlike line1 to
            // line8, which use setLineUIElement.
            SetUI.setUIElement(line0);
            SetUI.setUIElement(TSModel);
            SetUI.setUIElement(TSModelContent);
            SetUI.setUIElement(IPImage);
            SetUI.setUIElement(PriceGrid);
            SetUI.setUIElement(TPTitle);
            SetUI.setUIElement(BPBack);
            SetUI.setUIElement(ITUnit);
            SetUI.setUIElement(TPPrice);
            SetUI.setUIElement(TPromotion);
            SetUI.setUIElement(TPromotion_Title);
            SetUI.setUIElement(TPromotion_Description);
            SetUI.setUIElement(GVideosTitle);
            SetUI.setUIElement(VideoGrid);
            SetUI.setUIElement(BVBack);
            SetUI.setUIElement(BVNext);
            SetUI.setUIElement(BVLast);
            SetUI.setUIElement(GVVideos);
            SetUI.setUIElement(BVPlay);
            SetUI.setUIElement(MEVideo);
            SetUI.setUIElement(TVTitle);
            SetUI.setUIElement(TVVideo_Description);
            SetUI.setUIElement(RelatedGrid);
            SetUI.setUIElement(TRTitle);
            SetUI.setUIElement(BRBack);
            SetUI.setUIElement(GVRelatedGrid);
            SetUI.setUIElement(TRImageTitle);
            SetUI.setUIElement(TRImageDescription);
            SetUI.setUIElement(TRImageDescription2);
            SetUI.setUIElement(AccessoriesGrid);
            SetUI.setUIElement(TATitle);
            SetUI.setUIElement(BABack);
            SetUI.setUIElement(GVAccessoriesGrid);
            SetUI.setUIElement(TAImageTitle);
            SetUI.setUIElement(TAImageDescription);
            SetUI.setUIElement(TAImageDescription2);
        }

        /// <summary>
        /// Reads the current Width, Height and Margin of Image1 to Image4 and MEVideo, so the
        /// stored values are whatever those properties hold when this is called. Index 0 to 3
        /// stands for Image1 to Image4, and Image5 is not recorded. The tick handlers rely on these
        /// arrays, so this must run before a scale timer starts.
        /// </summary>
        private void getImagesOriSize()
        {
            // Number of ticks an animation takes. Each step is one thirtieth of the gap, so thirty
            // steps cover the whole distance between a tile and the player.
            double second = 30;

            oriImageTop[0] = Image1.Margin.Top;
            oriImageTop[1] = Image2.Margin.Top;
            oriImageTop[2] = Image3.Margin.Top;
            oriImageTop[3] = Image4.Margin.Top;


            oriImageLeft[0] = Image1.Margin.Left;
            oriImageLeft[1] = Image2.Margin.Left;
            oriImageLeft[2] = Image3.Margin.Left;
            oriImageLeft[3] = Image4.Margin.Left;

            // Per-tick offsets toward MEVideo's top-left corner. They are negative when the tile
            // lies below or to the right of the player, and the tick handlers add or subtract them
            // with their sign as is. For example, with MEVideo at left 0 and Image1 at left 372,
            // setImageLeft[0] is −12.4, and thirty ticks take the left edge from 372 to 0.
            setImageTop[0] = (MEVideo.Margin.Top - Image1.Margin.Top) / second;
            setImageTop[1] = (MEVideo.Margin.Top - Image2.Margin.Top) / second;
            setImageTop[2] = (MEVideo.Margin.Top - Image3.Margin.Top) / second;
            setImageTop[3] = (MEVideo.Margin.Top - Image4.Margin.Top) / second;
            setImageLeft[0] = (MEVideo.Margin.Left - Image1.Margin.Left ) / second;
            setImageLeft[1] = (MEVideo.Margin.Left - Image2.Margin.Left ) / second;
            setImageLeft[2] = (MEVideo.Margin.Left - Image3.Margin.Left ) / second;
            setImageLeft[3] = (MEVideo.Margin.Left - Image4.Margin.Left ) / second;

            // Second index 0 holds the width and 1 the height. image1Timer_S_Tick snaps Image1
            // back to these values when it finishes.
            oriImagesize[0, 0] = Image1.Width;
            oriImagesize[0, 1] = Image1.Height;
            oriImagesize[1, 0] = Image2.Width;
            oriImagesize[1, 1] = Image2.Height;
            oriImagesize[2, 0] = Image3.Width;
            oriImagesize[2, 1] = Image3.Height;
            oriImagesize[3, 0] = Image4.Width;
            oriImagesize[3, 1] = Image4.Height;

            // Per-tick size steps. For example, a tile 818 wide growing toward a player 1190 wide
            // gets (1190 − 818) / 30 = 12.4 added to its width on each tick.
            setImageValue[0, 0] = (MEVideo.Width - Image1.Width ) / second;
            setImageValue[0, 1] = (MEVideo.Height - Image1.Height) /second;
            setImageValue[1, 0] = (MEVideo.Width - Image2.Width ) / second;
            setImageValue[1, 1] = (MEVideo.Height - Image2.Height) / second;
            setImageValue[2, 0] = (MEVideo.Width - Image3.Width ) / second;
            setImageValue[2, 1] = (MEVideo.Height - Image3.Height) / second;
            setImageValue[3, 0] = (MEVideo.Width - Image4.Width )/ second;
            setImageValue[3, 1] = (MEVideo.Height - Image4.Height) /second;
        }

        /// <summary>
        /// Returns Image1 to its resting box, 818 by 296 at left 372, scaled by sw and sh. It also
        /// resets the border brush, hides the border and clears isclicking. The top margin is 0 *
        /// sw, which stays 0 for any scale.
        /// </summary>
        private void Image1_MouseLeave(object sender, System.Windows.Input.MouseEventArgs e)
        {
            Image1Border.BorderBrush = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#FF3731B9"));
            Image1Border.Visibility = System.Windows.Visibility.Hidden;
            Image1.Height = 296 * sh;
            Image1.Width = 818 * sw;
            Image1.Margin = new Thickness(372 * sw, 0 * sw, 0, 0);

            isclicking = false;
        }

        /// <summary>
        /// Shrinks Image1 and moves its near edges inward while its far edges stay put. The width
        /// goes from 818 to 817 as the left edge goes from 372 to 373, so the right edge stays at
        /// 1190. The height goes from 296 to 293 as the top goes from 0 to 3, so the bottom stays
        /// at 296.
        /// </summary>
        private void Image1_MouseEnter(object sender, System.Windows.Input.MouseEventArgs e)
        {
            Image1Border.Visibility = System.Windows.Visibility.Visible;
            Image1.Height = 293 * sh;
            Image1.Width = 817 * sw;
            Image1.Margin = new Thickness(373 * sw, 3 * sh, 0, 0);
        }

        /// <summary>
        /// Resting box is 288 by 296 at left 902, so Image2's left edge meets Image1's right edge
        /// at 1190 − 288 = 902.
        /// </summary>
        private void Image2_MouseLeave(object sender, System.Windows.Input.MouseEventArgs e)
        {
            Image2Border.BorderBrush = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#FF3731B9"));
            Image2Border.Visibility = System.Windows.Visibility.Hidden;
            Image2.Height = 296 * sh;
            Image2.Width = 288 * sw;
            Image2.Margin = new Thickness(902 * sw, 0 * sw, 0, 0);
            isclicking = false;
        }

        /// <summary>
        /// Loses 4 units each way and moves in by 2, so Image2 stays centred: left 904 and right
        /// 1188, top 2 and bottom 294.
        /// </summary>
        private void Image2_MouseEnter(object sender, System.Windows.Input.MouseEventArgs e)
        {
            Image2Border.Visibility = System.Windows.Visibility.Visible;
            Image2.Height = 292 * sh;
            Image2.Width = 284 * sw;
            Image2.Margin = new Thickness(904 * sw, 2 * sh, 0, 0);
        }

        /// <summary>
        /// Resting box is 530 by 472 at (372, 296), directly under Image1. Unlike Image1 and
        /// Image2, this handler does not reset the border brush.
        /// </summary>
        private void Image3_MouseLeave(object sender, System.Windows.Input.MouseEventArgs e)
        {
            Image3Border.Visibility = System.Windows.Visibility.Hidden;
            Image3.Height = 472 * sh;
            Image3.Width = 530 * sw;
            Image3.Margin = new Thickness(372 * sw, 296 * sh, 0, 0);
            isclicking = false;
        }

        /// <summary>
        /// Moves in by 2 and loses 2, so the right edge stays at 902 and the bottom at 768, while
        /// the left and top edges move inward.
        /// </summary>
        private void Image3_MouseEnter(object sender, System.Windows.Input.MouseEventArgs e)
        {
            Image3Border.Visibility = System.Windows.Visibility.Visible;
            Image3.Height = 470 * sh;
            Image3.Width = 528 * sw;
            Image3.Margin = new Thickness(374 * sw, 298 * sh, 0, 0);
        }

        /// <summary>
        /// Resting box is 288 by 236 at (902, 296), so the bottom sits at 532, where Image5 starts.
        /// </summary>
        private void Image4_MouseLeave(object sender, System.Windows.Input.MouseEventArgs e)
        {
            Image4Border.Visibility = System.Windows.Visibility.Hidden;
            Image4.Height = 236 * sh;
            Image4.Width = 288 * sw;
            Image4.Margin = new Thickness(902 * sw, 296 * sh, 0, 0);
            isclicking = false;
        }

        /// <summary>
        /// Loses 4 and moves in by 2, so Image4 stays centred: 904 to 1188 across and 298 to 530
        /// down.
        /// </summary>
        private void Image4_MouseEnter(object sender, System.Windows.Input.MouseEventArgs e)
        {
            Image4Border.Visibility = System.Windows.Visibility.Visible;
            Image4.Height = 232 * sh;
            Image4.Width = 284 * sw;
            Image4.Margin = new Thickness(904 * sw, 298 * sh, 0, 0);
        }

        /// <summary>
        /// Resting box is 288 by 236 at (902, 532), so its bottom at 768 lines up with Image3's
        /// bottom.
        /// </summary>
        private void Image5_MouseLeave(object sender, System.Windows.Input.MouseEventArgs e)
        {
            Image5Border.Visibility = System.Windows.Visibility.Hidden;
            Image5.Height = 236 * sh;
            Image5.Width = 288 * sw;
            Image5.Margin = new Thickness(902 * sw, 532 * sh, 0, 0);
            isclicking = false;
        }

        /// <summary>
        /// The top moves in by only 1 while the height loses 4, so the hovered box spans 533 to
        /// 765. That leaves a gap of 1 at the top and 3 at the bottom.
        /// </summary>
        private void Image5_MouseEnter(object sender, System.Windows.Input.MouseEventArgs e)
        {
            Image5Border.Visibility = System.Windows.Visibility.Visible;
            Image5.Height = 232 * sh;
            Image5.Width = 284 * sw;
            Image5.Margin = new Thickness(904 * sw, 533 * sh, 0, 0);
        }
        /// <summary>
        /// SpecGrid perform
        /// </summary>
        private void Image1_Click()
        {
            

            //Check weather Promotion Information is "yes"

            if (XMLControler.readXML(XmlPath, NodeName, "ispromotion").Equals("yes"))
            {

                // Only reached when the product node's ispromotion value is exactly "yes"; the
                // comparison is case-sensitive.
                SpecPromotion.Visibility = System.Windows.Visibility.Visible;
                // Built from six separate XML values: start year, month and day joined by "/",
                // then " ~ ", then the end values in the same form. Each part is used as stored,
                // with no padding or checking.
                SpecPromotion.Text = XMLControler.readXML(XmlPath, NodeName, "s_year") + "/" + XMLControler.readXML(XmlPath, NodeName, "s_month") + "/" + XMLControler.readXML(XmlPath, NodeName, "s_day") + " ~ " + XMLControler.readXML(XmlPath, NodeName, "e_year")+"/"+XMLControler.readXML(XmlPath, NodeName, "e_month")+"/"+XMLControler.readXML(XmlPath, NodeName, "e_day");

                // Price == "" set promotion
                if (XMLControler.readXML(XmlPath, NodeName, "price").Trim().Equals(""))
                {
                    // An empty or whitespace-only price shows no price. The spec list moves up to
                    // 120 * sh and takes 600 * sh of height with its scrollbar hidden, the same
                    // layout as when there is no promotion.
                    TSPrice.Text = "";
                    ISUnit.Visibility = System.Windows.Visibility.Hidden;
                    SSData.Margin = new Thickness(SSData.Margin.Left, 120 * sh, SSData.Margin.Right, 0);
                    SSData.Height = 600 * sh;
                    SSData.VerticalScrollBarVisibility = System.Windows.Controls.ScrollBarVisibility.Hidden;
                    
                }
                else
                {
                    // With a price present, the list starts lower at 235 * sh and ends at 704 * sh
                    // instead of 720 * sh. Its scrollbar turns to Auto because the shorter list
                    // may no longer fit its rows.
                    SSData.Margin = new Thickness(SSData.Margin.Left, 235 * sh, SSData.Margin.Right, 0);
                    SSData.Height = 469 * sh;
                    SSData.VerticalScrollBarVisibility = System.Windows.Controls.ScrollBarVisibility.Auto;

                    // The unit "try", in any letter case, gets extra spaces before the price. The
                    // ISUnit element is then shown in place of writing the unit as text.
                    if (XMLControler.readXML(XmlPath, NodeName, "unit").ToLower().Equals("try"))
                    {
                        TSPrice.Text = "‧     " + XMLControler.readXML(XmlPath, NodeName, "price");
                        ISUnit.Visibility = System.Windows.Visibility.Visible;
                    }
                    else if (XMLControler.readXML(XmlPath, NodeName, "unit").ToLower().Equals("€") || XMLControler.readXML(XmlPath, NodeName, "unit").ToLower().Equals("р."))
                    {
                        // The units "€" and "р." go after the number. For example, price "999"
                        // with unit "€" gives "‧ 999 €".
                        TSPrice.Text = "‧ " + XMLControler.readXML(XmlPath, NodeName, "price") + " " + XMLControler.readXML(XmlPath, NodeName, "unit");
                        ISUnit.Visibility = System.Windows.Visibility.Hidden;
                    }
                    else
                    {
                        // Any other unit goes before the number. For example, unit "$" with price
                        // "999" gives "‧ $ 999".
                        TSPrice.Text = "‧ " + XMLControler.readXML(XmlPath, NodeName, "unit") + " " + XMLControler.readXML(XmlPath, NodeName, "price");
                        ISUnit.Visibility = System.Windows.Visibility.Hidden;
                    }
                }
            }
            else
            {
                // Without a promotion, the price and ISUnit are cleared, and the list takes the
                // same compact 120/600 layout as the empty-price case.
                SpecPromotion.Visibility = System.Windows.Visibility.Hidden;
                ISUnit.Visibility = System.Windows.Visibility.Hidden;
                TSPrice.Text = "";
                SSData.Margin = new Thickness(SSData.Margin.Left, 120 * sh, SSData.Margin.Right, 0);
                SSData.Height = 600 * sh;
                SSData.VerticalScrollBarVisibility = System.Windows.Controls.ScrollBarVisibility.Hidden;
            }

            //setting localization


            TSModel.Text = XMLControler.readXML(ProgramDataPath + "/data/setting/localization.xml", "//model_title", language);
            // Each row title comes from localization.xml under ProgramDataPath. The call passes
            // the XPath node name and the current language value.
            TSCPUTitle.Text = XMLControler.readXML(ProgramDataPath + "/data/setting/localization.xml", "//cpu_title", language);
            TSOSTitle.Text = XMLControler.readXML(ProgramDataPath + "/data/setting/localization.xml", "//os_title", language);
            TSGPTitle.Text = XMLControler.readXML(ProgramDataPath + "/data/setting/localization.xml", "//graphics_title", language);
            TSMMTitle.Text = XMLControler.readXML(ProgramDataPath + "/data/setting/localization.xml", "//memory_title", language);
            TSSGTitle.Text = XMLControler.readXML(ProgramDataPath + "/data/setting/localization.xml", "//storage_title", language);
            TSDPTitle.Text = XMLControler.readXML(ProgramDataPath + "/data/setting/localization.xml", "//display_title", language);
            TSODTitle.Text = XMLControler.readXML(ProgramDataPath + "/data/setting/localization.xml", "//od_title", language);
            TSDITitle.Text = XMLControler.readXML(ProgramDataPath + "/data/setting/localization.xml", "//dimension_title", language);
            TSWETitle.Text = XMLControler.readXML(ProgramDataPath + "/data/setting/localization.xml", "//weight_title", language);
            

            // Spec content
            BaseGrid.Visibility = System.Windows.Visibility.Hidden;
            // The page switch happens before the device file is opened. If the StreamReader
            // constructor on the next line throws, the exception leaves this method with SpecGrid
            // already shown.
            SpecGrid.Visibility = System.Windows.Visibility.Visible;

            string line;
            StreamReader sr = new StreamReader(ProgramDataPath + "\\DeviceInfo.txt");
            // Slot 0 holds the processor, 1 the operating system, 2 the graphics card and 3 the
            // memory. Keys not found leave their slot null.
            string[] deviceContent = new string[5];
            // Only the first five lines are examined. Each line is taken as "key: value", and the
            // text before the first colon is trimmed and compared exactly, including case.
            for (int loop = 0; loop <= 4; loop++)
            {
                try
                {
                    // Past the end of the file ReadLine returns null, and the loop ends there.
                    line = sr.ReadLine();
                    if (line == null)
                    {
                        break;
                    }

                    // Disk Size is written straight to the storage row instead of going into the
                    // array.
                    if (line.Split(new char[] { ':' })[0].Trim().Equals("Disk Size"))
                    {
                        // Split cuts at every colon, so only the text between the first and second
                        // colon is kept. For example, "Disk Size: 512 GB" gives "512 GB". A line
                        // with no colon makes index 1 throw, and the catch below handles it.
                        TSSGContent.Text = line.Split(new char[] { ':' })[1].Trim();
                    }
                    else if (line.Split(new char[] { ':' })[0].Trim().Equals("Operating System"))
                    {
                        deviceContent[1] = line.Split(new char[] { ':' })[1].Trim();
                    }
                    else if (!line.Split(new char[] { ':' })[0].Trim().Equals("System Manufacturer"))
                    {
                        if (!line.Split(new char[] { ':' })[0].Trim().Equals("System Model"))
                        {
                            if (line.Split(new char[] { ':' })[0].Trim().Equals("Processor"))
                            {
                                deviceContent[0] = line.Split(new char[] { ':' })[1].Trim();
                            }
                            else if (line.Split(new char[] { ':' })[0].Trim().Equals("Memory"))
                            {
                                deviceContent[3] = line.Split(new char[] { ':' })[1].Trim();
                            }
                            else if (line.Split(new char[] { ':' })[0].Trim().Equals("Card name"))
                            {
                                // A Card name within the first five lines fills slot 2; a later
                                // one is handled after the loop.
                                deviceContent[2] = line.Split(new char[] { ':' })[1].Trim();
                            }
                        }
                    }
                }
                catch (Exception ex)
                {                    
                    // A failing line is reported in a message box, and the loop carries on with
                    // the next line.
                    System.Windows.MessageBox.Show(ex.ToString());                   
                }
            }
            try
            {
                // Reads one more line after the first five. If it is another Card name, it is
                // appended after a comma, so "A" and "B" become "A, B". When the loop stopped at
                // the end of the file, EndOfStream is true and nothing is read. Any error here is
                // ignored.
                if (!sr.EndOfStream)
                {
                    line = sr.ReadLine();
                    if (line.Split(new char[] { ':' })[0].Trim().Equals("Card name"))
                    {
                        // If no "Card name" was found in the first five lines, deviceContent[2]
                        // is null here, and the string concatenation gives ", B".
                        deviceContent[2] = deviceContent[2] + ", " + line.Split(new char[] { ':' })[1].Trim();
                    }
                }
            }
            catch (Exception)
            {
                
            }
            
            sr.Close();

            // Sets TSODContent to "Yes" at the first drive whose type name matches and stops
            // there. Each earlier non-matching drive writes "No". With no drives at all, the text
            // keeps its previous value.
            System.IO.DriveInfo[] Driveinfo = System.IO.DriveInfo.GetDrives();

            foreach (System.IO.DriveInfo drive in Driveinfo)
            {
                if (drive.DriveType.ToString().Equals("CDRom") || drive.DriveType.ToString().Equals("DVDRom"))
                {
                    TSODContent.Text = "Yes";
                    break;
                }
                else
                {
                    TSODContent.Text = "No";
                }
            }


            // The model name comes from the product XML first.
            TSModelContent.Text = XMLControler.readXML(XmlPath, NodeName, "model");

            if (TSModelContent.Text.Equals(""))
            {
                // Only an exactly empty model value falls back to Registry_Control's product
                // value.
                TSModelContent.Text = Registry_Control.get_Product_state();
            }

            // The array slots are copied only after the whole file pass, so the row order on
            // screen does not depend on line order in the file.
            TSCPUContent.Text = deviceContent[0];
            TSOSContent.Text = deviceContent[1];
            TSMMContent.Text = deviceContent[3];
            TSGPContent.Text = deviceContent[2];

            if (File.Exists(SpecXmlPath))
            {
                // Dimensions, weight and display are read from SpecXmlPath in the current
                // language. When that file is absent, only TSDIContent is set, and the weight and
                // display rows keep whatever text they already had.
                TSDIContent.Text = XMLControler.readXML(SpecXmlPath, "//spec_dimensions", language);
                TSWEContent.Text = XMLControler.readXML(SpecXmlPath, "//spec_weight", language);
                TSDPContent.Text = XMLControler.readXML(SpecXmlPath, "//spec_display", language);
            }
            else
            {
                TSDIContent.Text = "xxx";  
            }

            
            
            
        }

        /**
         * return a total size in GB
         * */
        private double GetDeviceSize()
        {
            // Adds up TotalSize for drives reporting IsReady only. A drive that is not ready, such
            // as an empty disc drive, is skipped and not queried for its size.
            double driveSize = 0;
            System.IO.DriveInfo[] AllDrive = System.IO.DriveInfo.GetDrives();
            double getValue;

            try
            {
                foreach (var drive in AllDrive)
                {
                    if (drive.IsReady == true)
                        driveSize += drive.TotalSize;
                }
                // Converts bytes to GB by dividing by 1024 three times, then truncates with the
                // int cast. For example, 500,107,862,016 bytes gives 465.76, which becomes 465.
                getValue = (int)(driveSize / 1024 / 1024 / 1024);
            }
            catch (Exception ex)
            {
                Console.WriteLine("ex:" + ex.Message);
                // Any exception during the sum makes the method return −1 in place of a size.
                getValue = -1;
            }
            return getValue;
        }

        /// <summary>
        /// One shrink step. Each tick removes one thirtieth of the size and offset gap, taking
        /// Image1 from MEVideo's box back toward its recorded place.
        /// </summary>
        private void image1Timer_S_Tick(object sender, EventArgs e)
        {
            Image1.Visibility = System.Windows.Visibility.Visible;
            Image1.Width = Image1.Width - setImageValue[0, 0];
            Image1.Height = Image1.Height - setImageValue[0, 1];
            Image1.Margin = new Thickness((Image1.Margin.Left - setImageLeft[0]), (Image1.Margin.Top - setImageTop[0]), 0, 0);

            // Stops once the height reaches or passes the original. The exact stored values are
            // then written back so leftover fractions from the steps do not remain. The timer is
            // stopped and the field set to null, and Image2 to Image4 are shown again; Image5 is
            // not changed here.
            if (Image1.Height <= oriImagesize[0, 1])
            {
                Image1.Width = oriImagesize[0, 0];
                Image1.Height = oriImagesize[0, 1];
                Image1.Margin = new Thickness(oriImageLeft[0],oriImageTop[0] , 0, 0);
                scaleTimer.Stop();
                scaleTimer.Tick -= Video_NextLimitTimer_Tick;
                scaleTimer = null;

                Image2.Visibility = System.Windows.Visibility.Visible;
                Image3.Visibility = System.Windows.Visibility.Visible;
                Image4.Visibility = System.Windows.Visibility.Visible;
            }
        }

       

        /// <summary>
        /// One grow step, the reverse of image1Timer_S_Tick. Each tick adds one thirtieth of the
        /// gap toward MEVideo's box.
        /// </summary>
        private void image1Timer_B_Tick(object sender, EventArgs e)
        {            
            Image1.Width = Image1.Width + setImageValue[0, 0];
            Image1.Height = Image1.Height + setImageValue[0, 1];
            Image1.Margin = new Thickness((Image1.Margin.Left + setImageLeft[0]), (Image1.Margin.Top + setImageTop[0]) , 0, 0);
            // The end test compares against the window's Height rather than MEVideo's height. Once
            // it is met, Image1 is snapped to MEVideo's box exactly and hidden behind the player.
            if (Image1.Height >= this.Height)
            {
                Image1.Height = MEVideo.Height;
                Image1.Width = MEVideo.Width;
                Image1.Margin = new Thickness(MEVideo.Margin.Left, MEVideo.Margin.Top, 0, 0);
                Image1.Visibility = System.Windows.Visibility.Hidden;
                scaleTimer.Stop();
                scaleTimer.Tick -= Video_NextLimitTimer_Tick;
                scaleTimer = null;

                MEVideo.Visibility = System.Windows.Visibility.Visible;
                // The video is picked from VideoList by currentImage and must be an absolute URI;
                // a relative string makes this Uri constructor throw.
                MEVideo.Source = new Uri(VideoList[currentImage], UriKind.Absolute);
                // The launch timer is stopped before playback so it does not fire while the video
                // is playing. isLaunchTimerStart records that it has been stopped.
                launchTimer.Stop();
                isLaunchTimerStart = false;
                MEVideo.Play();
                // isplay is set only after Play has been called.
                isplay = true;
            }
        }
    }
}
