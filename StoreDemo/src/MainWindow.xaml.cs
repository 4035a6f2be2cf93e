/*
 * Code-behind for a WPF kiosk window that steps through several full-screen panels (features,
 * videos, related items, accessories, specs, price) and can sit in the system tray. Five image
 * tiles and the BFeature surface share one pair of flags: isclicking is set on mouse-down and
 * consumed on mouse-up, so an action fires only after a completed press, and isMove blocks a new
 * slide or swipe until it is cleared. The key handler works out which panel is visible from the
 * Visibility of each grid. In the carousel panels, Left and Right move an index, load that item's
 * text, and restart the shared scaleTimer with a tick handler chosen by direction. Escape or Back
 * collapses the panel, shows BaseGrid again and discards the panel's generated children.
 * Separately, device details are written to deviceInfo.txt under ProgramDataPath, either by a
 * dxdiag run or by WMI queries, and devcon output is parsed into a list of display adapters.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Effects;
using System.Windows.Media.Imaging;
using System.Xml.Linq;
using System.Windows.Threading;
using System.Net.NetworkInformation;
using System.Windows.Forms;
using System.Management;
using System.Diagnostics;
using AppVisibilityNotifyLib;


namespace StoreDemo
{
    /// <summary>
    /// MainWindow.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class MainWindow : Window
    {

        #region 스마트 쇼케이스 XML 컨트롤러소스(NotDelete)
        /// <summary>
        /// Marking boundary feedback as handled stops WPF from shifting the whole window when a
        /// touch pan runs past the end of the scrollable content.
        /// </summary>
        private void SSData_ManipulationBoundaryFeedback(object sender, System.Windows.Input.ManipulationBoundaryFeedbackEventArgs e)
        {
            e.Handled = true;
        }
        /// <summary>
        /// The signature takes plain EventArgs, which fits a Windows Forms menu event rather than a
        /// routed WPF event; the handler ends the whole application, not just this window.
        /// </summary>
        private void MI_Click(object sender, EventArgs e)
        {
            System.Windows.Application.Current.Shutdown();
        }
        /// <summary>
        /// Fires on both transitions but acts only on collapse, so the generated video elements are
        /// dropped and the next visit starts with an empty GVVideos.
        /// </summary>
        private void VideoGrid_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (VideoGrid.Visibility == Visibility.Collapsed)
            {
                GVVideos.Children.Clear();
            }
        }

        #endregion

        #region 버튼이벤트 (각종 버튼을 누르면 실행)

        #region 지원 사양 이미지 클릭 이벤트
        /// <summary>
        /// The tile's action runs only if isclicking is still set from a press; a gesture that
        /// cleared the flag makes this release do nothing. The flag is shared by every tile, so a
        /// press on one tile followed by a release on another triggers the tile under the pointer
        /// at release.
        /// </summary>
        private void Image5_MouseUp(object sender, MouseButtonEventArgs e)
        {
            if (isclicking == true)
            {
                Image5_Click();
                // Consuming the flag here means a second release without a new press does nothing.
                isclicking = false;
            }
            // This is the same color that MouseDown applies, so the border keeps the pressed color
            // after release.
            Image5Border.BorderBrush = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#FF3731B9"));
        }

        /// <summary>
        /// A press only arms the click and colors the border; the action waits for the matching
        /// MouseUp.
        /// </summary>
        private void Image5_MouseDown(object sender, MouseButtonEventArgs e)
        {
            Image5Border.BorderBrush = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#FF3731B9"));
            isclicking = true;
        }
        #endregion

        #region 부가 기능 이미지 클릭 이벤트
        /// <summary>
        /// Same press-then-release pattern as Image5, running Image4_Click when the press flag is
        /// still set.
        /// </summary>
        private void Image4_MouseUp(object sender, MouseButtonEventArgs e)
        {
            if (isclicking == true)
            {
                Image4_Click();
                isclicking = false;
            }
            Image4Border.BorderBrush = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#FF3731B9"));
        }

        /// <summary>
        /// Arms the shared isclicking flag that Image4_MouseUp consumes.
        /// </summary>
        private void Image4_MouseDown(object sender, MouseButtonEventArgs e)
        {
            Image4Border.BorderBrush = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#FF3731B9"));
            isclicking = true;
        }
        #endregion
        #region 액세서리 클릭 이벤트
        /// <summary>
        /// Same press-then-release pattern, running Image2_Click on a completed press.
        /// </summary>
        private void Image2_MouseUp(object sender, MouseButtonEventArgs e)
        {
            if (isclicking == true)
            {
                Image2_Click();
                isclicking = false;
            }
            Image2Border.BorderBrush = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#FF3731B9"));
        }

        /// <summary>
        /// Arms the shared flag for Image2_MouseUp.
        /// </summary>
        private void Image2_MouseDown(object sender, MouseButtonEventArgs e)
        {
            Image2Border.BorderBrush = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#FF3731B9"));
            isclicking = true;
        }
        #endregion
        #region 핵심기능 이미지 클릭 이벤트
        /// <summary>
        /// Image3 releases call BFeature_Click, while the BFeature surface below calls
        /// Image3_Click; the pairing is crossed in both the mouse and the Enter-key paths.
        /// </summary>
        private void Image3_MouseUp(object sender, MouseButtonEventArgs e)
        {
            if (isclicking == true)
            {
                BFeature_Click();
                isclicking = false;
                
            }
            Image3Border.BorderBrush = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#FF3731B9"));
        }

        private void Image3_MouseDown(object sender, MouseButtonEventArgs e)
        {
            Image3Border.BorderBrush = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#FF3731B9"));
            isclicking = true;
        }
        #endregion
        #region 비디오 클릭 이벤트
        /// <summary>
        /// Same press-then-release pattern, running Image1_Click on a completed press.
        /// </summary>
        private void Image1_MouseUp(object sender, MouseButtonEventArgs e)
        {
            if (isclicking == true)
            {
                Image1_Click();
                isclicking = false;
            }
            Image1Border.BorderBrush = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#FF3731B9"));
        }

        /// <summary>
        /// Arms the shared flag for Image1_MouseUp.
        /// </summary>
        private void Image1_MouseDown(object sender, MouseButtonEventArgs e)
        {
            Image1Border.BorderBrush = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#FF3731B9"));
            isclicking = true;
        }
        #endregion

        #endregion

        #region 각 버튼에 마우스 올려놨을 때
        /// <summary>
        /// Each panel block tests its own grid's Visibility separately, so the key is handled by
        /// every block whose grid is visible. Keys are compared by their lowercased enum name.
        /// Key.Enter and Key.Return share one value, so checking both names catches whichever name
        /// ToString yields, and "back" is the Backspace key.
        /// </summary>
        private void this_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (mainGrid.Visibility == Visibility.Visible)
            {
                #region Enter
                // Enter acts on whatever the pointer hovers over, not on keyboard focus: the image
                // or either of its two bar elements counts as that tile.
                if (e.Key.ToString().ToLower().Equals("return") || e.Key.ToString().ToLower().Equals("enter"))
                {
                    if (Image4.IsMouseOver || TImage4_bar.IsMouseOver || IImage4_bar.IsMouseOver)
                    {
                        Image4_Click();
                        isclicking = false;
                        Image4Border.BorderBrush = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#FF3731B9"));
                    }
                }
                if (e.Key.ToString().ToLower().Equals("return") || e.Key.ToString().ToLower().Equals("enter"))
                {
                    if (Image5.IsMouseOver || TImage5_bar.IsMouseOver || IImage5_bar.IsMouseOver)
                    {
                        Image5_Click();
                        isclicking = false;
                        Image5Border.BorderBrush = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#FF3731B9"));
                    }
                }
                if (e.Key.ToString().ToLower().Equals("return") || e.Key.ToString().ToLower().Equals("enter"))
                {
                    if (Image3.IsMouseOver || TImage3_bar.IsMouseOver || IImage3_bar.IsMouseOver)
                    {
                        BFeature_Click();
                        isclicking = false;
                        Image3Border.BorderBrush = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#FF3731B9"));
                    }
                }
                if (e.Key.ToString().ToLower().Equals("return") || e.Key.ToString().ToLower().Equals("enter"))
                {
                    if (Image2.IsMouseOver || TImage2_bar.IsMouseOver || IImage2_bar.IsMouseOver)
                    {
                        Image2_Click();
                        isclicking = false;
                        Image2Border.BorderBrush = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#FF3731B9"));
                    }
                }
                if (e.Key.ToString().ToLower().Equals("return") || e.Key.ToString().ToLower().Equals("enter"))
                {
                    if (Image1.IsMouseOver || TImage1_bar.IsMouseOver || IImage1_bar.IsMouseOver)
                    {
                        Image1_Click();
                        isclicking = false;
                        Image1Border.BorderBrush = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#FF3731B9"));
                    }
                }
                // The BFeature surface answers Enter with Image3_Click and highlights
                // BFeatureBorder, the mirror of the Image3 block above.
                if (e.Key.ToString().ToLower().Equals("return") || e.Key.ToString().ToLower().Equals("enter"))
                {
                    if (BFeature.IsMouseOver || IFeature_bar.IsMouseOver || TFeature_bar.IsMouseOver)
                    {
                        Image3_Click();
                        isclicking = false;
                        BFeatureBorder.BorderBrush = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#FF3731B9"));
                    }
                }
                #endregion
            }
            // The feature panel accepts Escape or Back to leave, and Left or Right to step through
            // its countFI images.
            if (FeatureGrid.Visibility == Visibility.Visible)
            {
                if (e.Key.ToString().ToLower().Equals("escape") || e.Key.ToString().ToLower().Equals("back"))
                {
                    BaseGrid.Visibility = Visibility.Visible;
                    FeatureGrid.Visibility = Visibility.Collapsed;
                    if (FeatureButtons != null)
                    {
                        // Buttons are removed by reference, one per index from 0 to countFI - 1,
                        // so FeatureButtons must hold at least countFI entries or the indexer
                        // throws.
                        for (int i = 0; i < countFI; i++)
                        {
                            FeatureGrid.Children.Remove(FeatureButtons[i]);
                        }
                    }

                    // GVFeature is emptied as well, so the panel's content has to be rebuilt
                    // before it is shown again.
                    GVFeature.Children.Clear();
                }

                if (e.Key.ToString().ToLower().Equals("left"))
                {
                    // isMove is set when a slide starts and must be cleared before another arrow
                    // key has any effect.
                    if (isMove)
                    {
                        return;
                    }
                    // Left at index 0 is ignored; the carousel has no wraparound, unlike the
                    // BFeature swipe.
                    if (FCurrentImage == 0)
                    {
                        return;
                    }
                    else
                    {
                        isMove = true;
                        FCurrentImage--;
                        // XML element names are 1-based, so index 2 reads //features_image_title3
                        // and //features_image_description3.
                        TFImageTitle.Text = XMLControler.readXML(XmlPath, "//features_image_title" + (FCurrentImage + 1), language);
                        TFImageDescription.Text = XMLControler.readXML(XmlPath, "//features_image_description" + (FCurrentImage + 1), language);
                        // The previous animation timer is stopped and dropped before a new one is
                        // created, so only the new timer's tick handler drives the slide.
                        if (scaleTimer != null)
                        {
                            scaleTimer.Stop();
                            scaleTimer.Tick -= Video_NextLimitTimer_Tick;
                            scaleTimer = null;
                        }
                        // The new timer fires every scaleSpeed milliseconds; Left attaches the
                        // Last tick handler and Right the Next one.
                        scaleTimer = new DispatcherTimer();
                        scaleTimer.Tick += Feature_LastTimer_Tick;
                        scaleTimer.Interval = TimeSpan.FromMilliseconds(scaleSpeed);
                        scaleTimer.Start();
                        isclicking = false;
                        // setFeatureButtons is passed the new index together with the button array
                        // of the panel it belongs to.
                        setFeatureButtons(FCurrentImage, FeatureButtons);

                    }
                }
                else if (e.Key.ToString().ToLower().Equals("right"))
                {
                    if (isMove)
                    {
                        return;
                    }
                    // Right stops at countFI - 1; with countFI = 4 the index runs 0 to 3, and
                    // Right at 3 is ignored.
                    if (FCurrentImage == countFI - 1)
                    {
                        return;
                    }

                    isMove = true;
                    FCurrentImage++;
                    TFImageTitle.Text = XMLControler.readXML(XmlPath, "//features_image_title" + (FCurrentImage + 1), language);
                    TFImageDescription.Text = XMLControler.readXML(XmlPath, "//features_image_description" + (FCurrentImage + 1), language);
                    if (scaleTimer != null)
                    {
                        scaleTimer.Stop();
                        scaleTimer.Tick -= Video_NextLimitTimer_Tick;
                        scaleTimer = null;
                    }
                    scaleTimer = new DispatcherTimer();
                    scaleTimer.Tick += Feature_NextTimer_Tick;
                    scaleTimer.Interval = TimeSpan.FromMilliseconds(scaleSpeed);
                    scaleTimer.Start();
                    isclicking = false;
                    setFeatureButtons(FCurrentImage, FeatureButtons);
                }
            }
            // In the video panel, Escape or Back first stops playback; it leaves the panel only if
            // nothing is playing.
            if (VideoGrid.Visibility == Visibility.Visible)
            {
                if (e.Key.ToString().ToLower().Equals("escape") || e.Key.ToString().ToLower().Equals("back"))
                {
                    // A first press stops the video and hides MEVideo; a second press returns to
                    // BaseGrid.
                    if (isplay)
                    {
                        MEVideo.Stop();
                        isplay = false;
                        MEVideo.Visibility = Visibility.Collapsed;
                        // The flag means launchTimer is started at most once, no matter how often
                        // playback is stopped.
                        if (!isLaunchTimerStart)
                        {
                            launchTimer.Start();
                            isLaunchTimerStart = true;
                        }
                    }
                    else
                    {
                        // Leaving clears GVVideos and resets its margin to zero, the same steps
                        // BVBack_Click performs.
                        BaseGrid.Visibility = Visibility.Visible;
                        VideoGrid.Visibility = Visibility.Collapsed;
                        GVVideos.Children.Clear();
                        GVVideos.Margin = new Thickness(0, 0, 0, 0);
                    }
                }
                if (e.Key.ToString().ToLower().Equals("left"))
                {
                    if (isMove)
                    {
                        return;
                    }
                    if (GVCurrent == 0)
                    {
                        return;
                    }
                    else
                    {
                        isMove = true;
                        // The play button is hidden as soon as a slide starts; nothing in these
                        // branches shows it again.
                        BVPlay.Visibility = Visibility.Collapsed;
                        GVCurrent--;
                        // The video description uses the same 1-based suffix, so GVCurrent 0 reads
                        // //videos_video_description1.
                        TVVideo_Description.Text = XMLControler.readXML(XmlPath, "//videos_video_description" + (GVCurrent + 1), language);
                        if (scaleTimer != null)
                        {
                            scaleTimer.Stop();
                            scaleTimer.Tick -= Video_NextLimitTimer_Tick;
                            scaleTimer = null;
                        }
                        scaleTimer = new DispatcherTimer();
                        scaleTimer.Tick += LastTimer_Tick;
                        scaleTimer.Interval = TimeSpan.FromMilliseconds(scaleSpeed);
                        scaleTimer.Start();
                        isclicking = false;
                    }
                }
                else if (e.Key.ToString().ToLower().Equals("right"))
                {
                    if (isMove)
                    {
                        return;
                    }
                    // MECount is the number of videos, so GVCurrent stays within 0..MECount-1.
                    if (GVCurrent == MECount - 1)
                    {
                        return;
                    }
                    else
                    {
                        isMove = true;
                        BVPlay.Visibility = Visibility.Collapsed;
                        GVCurrent++;
                        TVVideo_Description.Text = XMLControler.readXML(XmlPath, "//videos_video_description" + (GVCurrent + 1), language);
                        if (scaleTimer != null)
                        {
                            scaleTimer.Stop();
                            scaleTimer.Tick -= Video_NextLimitTimer_Tick;
                            scaleTimer = null;
                        }
                        scaleTimer = new DispatcherTimer();
                        scaleTimer.Tick += NextTimer_Tick;
                        scaleTimer.Interval = TimeSpan.FromMilliseconds(scaleSpeed);
                        scaleTimer.Start();
                        isclicking = false;
                    }
                }
            }
            // The related panel reuses FCurrentImage as its index, bounded by countRG, and takes
            // its text from preloaded arrays instead of the XML.
            if (RelatedGrid.Visibility == Visibility.Visible)
            {
                if (e.Key.ToString().ToLower().Equals("escape") || e.Key.ToString().ToLower().Equals("back"))
                {
                    RelatedGrid.Visibility = Visibility.Collapsed;
                    BaseGrid.Visibility = Visibility.Visible;
                    if (RelatedGridButtons != null)
                    {
                        // Same removal rule as the feature panel: RelatedGridButtons needs at
                        // least countRG entries.
                        for (int i = 0; i < countRG; i++)
                        {
                            RelatedGrid.Children.Remove(RelatedGridButtons[i]);
                        }
                    }

                    GVRelatedGrid.Children.Clear();
                }

                if (e.Key.ToString().ToLower().Equals("left"))
                {
                    if (isMove)
                    {
                        return;
                    }
                    if (FCurrentImage == 0)
                    {
                        return;
                    }
                    else
                    {
                        isMove = true;
                        FCurrentImage--;
                        // The title is always blanked in this panel; only the two description
                        // fields change per item.
                        TRImageTitle.Text = "";
                        // The arrays are indexed directly by the 0-based FCurrentImage, unlike the
                        // 1-based XML element names.
                        TRImageDescription.Text = RelatedGridImageDescription[FCurrentImage];
                        TRImageDescription2.Text = RelatedGridImageDescription2[FCurrentImage];
                        if (scaleTimer != null)
                        {
                            scaleTimer.Stop();
                            scaleTimer.Tick -= Video_NextLimitTimer_Tick;
                            scaleTimer = null;
                        }
                        scaleTimer = new DispatcherTimer();
                        scaleTimer.Tick += RelatedGridImages_LastTimer_Tick;
                        scaleTimer.Interval = TimeSpan.FromMilliseconds(scaleSpeed);
                        scaleTimer.Start();
                        isclicking = false;
                        setFeatureButtons(FCurrentImage, RelatedGridButtons);

                    }
                }
                else if (e.Key.ToString().ToLower().Equals("right"))
                {
                    if (isMove)
                    {
                        return;
                    }
                    // Right stops at the last related item, index countRG - 1.
                    if (FCurrentImage == countRG - 1)
                    {
                        return;
                    }

                    isMove = true;
                    FCurrentImage++;
                    TRImageTitle.Text = "";
                    TRImageDescription.Text = RelatedGridImageDescription[FCurrentImage];
                    TRImageDescription2.Text = RelatedGridImageDescription2[FCurrentImage];
                    if (scaleTimer != null)
                    {
                        scaleTimer.Stop();
                        scaleTimer.Tick -= Video_NextLimitTimer_Tick;
                        scaleTimer = null;
                    }
                    scaleTimer = new DispatcherTimer();
                    scaleTimer.Tick += RelatedGridImages_NextTimer_Tick;
                    scaleTimer.Interval = TimeSpan.FromMilliseconds(scaleSpeed);
                    scaleTimer.Start();
                    isclicking = false;
                    setFeatureButtons(FCurrentImage, RelatedGridButtons);
                }
            }
            // The accessories panel follows the same pattern, bounded by countAC, and fills the
            // title, description and second description from the Accessories arrays.
            if (AccessoriesGrid.Visibility == Visibility.Visible)
            {
                if (e.Key.ToString().ToLower().Equals("escape") || e.Key.ToString().ToLower().Equals("back"))
                {
                    BaseGrid.Visibility = Visibility.Visible;
                    AccessoriesGrid.Visibility = Visibility.Collapsed;
                    if (AccessoriesButtons != null)
                    {
                        // AccessoriesButtons must hold at least countAC entries for this removal
                        // loop.
                        for (int i = 0; i < countAC; i++)
                        {
                            AccessoriesGrid.Children.Remove(AccessoriesButtons[i]);
                        }
                    }

                    GVAccessoriesGrid.Children.Clear();
                }

                if (e.Key.ToString().ToLower().Equals("left"))
                {
                    if (isMove)
                    {
                        return;
                    }
                    if (FCurrentImage == 0)
                    {
                        return;
                    }
                    else
                    {
                        isMove = true;
                        FCurrentImage--;
                        TAImageTitle.Text = AccessoriesImageTitle[FCurrentImage];
                        TAImageDescription.Text = AccessoriesImageDescription[FCurrentImage];
                        TAImageDescription2.Text = AccessoriesImageDescription2[FCurrentImage];
                        if (scaleTimer != null)
                        {
                            scaleTimer.Stop();
                            scaleTimer.Tick -= Video_NextLimitTimer_Tick;
                            scaleTimer = null;
                        }
                        scaleTimer = new DispatcherTimer();
                        scaleTimer.Tick += AccessoriesImages_LastTimer_Tick;
                        scaleTimer.Interval = TimeSpan.FromMilliseconds(scaleSpeed);
                        scaleTimer.Start();
                        isclicking = false;
                        setFeatureButtons(FCurrentImage, AccessoriesButtons);

                    }
                }
                else if (e.Key.ToString().ToLower().Equals("right"))
                {
                    if (isMove)
                    {
                        return;
                    }
                    // Right stops at countAC - 1.
                    if (FCurrentImage == countAC - 1)
                    {
                        return;
                    }

                    isMove = true;
                    FCurrentImage++;
                    TAImageTitle.Text = AccessoriesImageTitle[FCurrentImage];
                    TAImageDescription.Text = AccessoriesImageDescription[FCurrentImage];
                    TAImageDescription2.Text = AccessoriesImageDescription2[FCurrentImage];
                    if (scaleTimer != null)
                    {
                        scaleTimer.Stop();
                        scaleTimer.Tick -= Video_NextLimitTimer_Tick;
                        scaleTimer = null;
                    }
                    scaleTimer = new DispatcherTimer();
                    scaleTimer.Tick += AccessoriesImages_NextTimer_Tick;
                    scaleTimer.Interval = TimeSpan.FromMilliseconds(scaleSpeed);
                    scaleTimer.Start();
                    isclicking = false;
                    setFeatureButtons(FCurrentImage, AccessoriesButtons);
                }
            }
            // The spec and price panels support only going back to BaseGrid.
            if (SpecGrid.Visibility == Visibility.Visible)
            {
                if (e.Key.ToString().ToLower().Equals("escape") || e.Key.ToString().ToLower().Equals("back"))
                {
                    BaseGrid.Visibility = Visibility.Visible;
                    SpecGrid.Visibility = Visibility.Collapsed;
                }
            }
            if (PriceGrid.Visibility == Visibility.Visible)
            {
                if (e.Key.ToString().ToLower().Equals("escape") || e.Key.ToString().ToLower().Equals("back"))
                {
                    PriceGrid.Visibility = Visibility.Collapsed;
                    BaseGrid.Visibility = Visibility.Visible;
                }
            }
        }
        #endregion

        #region 트레이 메뉴 창 열기
        /// <summary>
        /// Restores the window from the tray. Show comes before Activate because a hidden window
        /// cannot take activation, and the tray icon is hidden once the window is back.
        /// </summary>
        private void noty_menu_open_Click(object sender, EventArgs e)
        {
            this.Show();
            this.Activate();
            this.WindowState = WindowState.Normal;

            noty.Visible = false;
        }

        /// <summary>
        /// Closing from the tray menu ends the whole application.
        /// </summary>
        private void noty_menu_close_Click(object sender, EventArgs e)
        {
            System.Windows.Application.Current.Shutdown();
        }

        /// <summary>
        /// Only a left click on the tray icon restores the window; other buttons do nothing here.
        /// </summary>
        private void noty_MouseClick(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                this.Show();
                this.Activate();
                this.WindowState = WindowState.Normal;

                noty.Visible = false;
            }
        }
        #endregion

        #region 핵심기능 부분 클릭, 마우스 무브
        /// <summary>
        /// Swipe detection while the mouse is pressed, measured in window coordinates from the
        /// press point stored in currentLocation. A pointer that moves more than 60 units left
        /// shows the next small image, and more than 60 units right shows the previous one. For
        /// example, a press at X = 500 and a move to X = 430 gives 70 &gt; 60, which advances.
        /// </summary>
        private void BFeature_MouseMove(object sender, System.Windows.Input.MouseEventArgs e)   // 이동중
        {
            if (isclicking)
            {
                mouseLocation = e.MouseDevice.GetPosition(this); //마우스 이동좌표
                if (currentLocation.X - mouseLocation.X > 60)
                {
                    if (isMove)
                    {
                        return;
                    }
                    isMove = true;
                    // The index wraps: with 3 images, index 2 becomes 3, which resets to 0.
                    FCurrentSmallImage++;
                    if (FCurrentSmallImage == FeatureSmallImageList.Count)
                    {
                        FCurrentSmallImage = 0;
                    }
                    // Each list entry is turned into an absolute URI, so entries must be absolute
                    // paths or URIs or the Uri constructor throws.
                    BFeature.Source = new BitmapImage(new System.Uri(FeatureSmallImageList[FCurrentSmallImage], UriKind.Absolute));
                    // Clearing isclicking ends the gesture, so the coming release does not also
                    // count as a tap. isMove stays set until MouseUp or MouseLeave clears it.
                    isclicking = false;
                }
                if (currentLocation.X - mouseLocation.X < -60)
                {
                    if (isMove)
                    {
                        return;
                    }
                    isMove = true;
                    FCurrentSmallImage--;
                    // Stepping back from index 0 wraps to the last image, Count - 1.
                    if (FCurrentSmallImage < 0)
                    {
                        FCurrentSmallImage = FeatureSmallImageList.Count - 1;
                    }
                    BFeature.Source = new BitmapImage(new System.Uri(FeatureSmallImageList[FCurrentSmallImage], UriKind.Absolute));
                    isclicking = false;
                }
            }


        }

        /// <summary>
        /// A release always clears isMove. If no swipe cleared isclicking, the press counts as a
        /// tap and Image3_Click runs. The border takes a different color here than on press.
        /// </summary>
        private void BFeature_MouseUp(object sender, MouseButtonEventArgs e) //손땜
        {
            isMove = false;
            BFeatureBorder.BorderBrush = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#FF08B9FB"));
            if (isclicking == true)
            {
                Image3_Click();
                isclicking = false;
            }
            // The release point is stored too, but the next MouseDown overwrites currentLocation
            // before any further swipe is measured.
            currentLocation = e.MouseDevice.GetPosition(this); //마우스 이동좌표
        }

        /// <summary>
        /// Stores the press point as the origin for the 60-unit swipe threshold in
        /// BFeature_MouseMove.
        /// </summary>
        private void BFeature_MouseDown(object sender, MouseButtonEventArgs e) //손가락
        {
            BFeatureBorder.BorderBrush = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#FF3731B9"));
            isclicking = true;
            currentLocation = e.MouseDevice.GetPosition(this); //마우스 이동좌표
        }
        #endregion

        #region 가격 파일 로드 시
        private void TPPrice_Loaded(object sender, RoutedEventArgs e)
        {

        }

        #endregion

        #region 시스템 목록 가져오기
        /// <summary>
        /// Runs only when deviceInfo.txt is absent. dxdiag is sent to a hidden cmd through
        /// redirected standard input, and /whql:off skips WHQL signature checks. Nothing here waits
        /// for dxdiag, so a caller cannot assume the file exists when this method returns.
        /// </summary>
        private void getDeviceInfo()
        {
            if (!File.Exists(ProgramDataPath + "/deviceInfo.txt"))
            {
                Process p = new Process();
                p.StartInfo.FileName = "cmd.exe";
                p.StartInfo.UseShellExecute = false;
                p.StartInfo.RedirectStandardInput = true;
                p.StartInfo.RedirectStandardOutput = true;
                p.StartInfo.RedirectStandardError = true;
                p.StartInfo.CreateNoWindow = true;
                p.Start();
                // The report path follows /t with no space between them.
                p.StandardInput.WriteLine(@"dxdiag /whql:off /t" + ProgramDataPath + "/deviceInfo.txt");
                p.Close();
            }
        }

        /// <summary>
        /// Runs devcon.exe from the current directory with "listclass display" and builds a
        /// comma-joined string from the text after the first colon on each output line. Lines
        /// without a colon are skipped. An empty string is returned if the tool is missing or
        /// prints no such line.
        /// </summary>
        private string getDevcon()
        {
            string GPUs = "";
            try
            {
                if (File.Exists(Environment.CurrentDirectory + "\\devcon.exe"))
                {
                    Process p = new Process();
                    p.StartInfo.FileName = Environment.CurrentDirectory + "\\devcon.exe";
                    p.StartInfo.UseShellExecute = false;
                    p.StartInfo.CreateNoWindow = true;
                    p.StartInfo.RedirectStandardInput = true;
                    p.StartInfo.RedirectStandardOutput = true;
                    p.StartInfo.Arguments = "listclass display";
                    p.Start();
                    StreamReader sr = p.StandardOutput;
                    string line = "";
                    while (!sr.EndOfStream)
                    {
                        line = sr.ReadLine();

                        // Only the segment between the first and second colon is kept, leading
                        // space included. Two lines "a: X" and "b: Y" give " X,  Y".
                        if (GPUs.Equals(""))
                        {
                            if (line.Split(':').Length > 1)
                            {
                                GPUs = line.Split(':')[1];
                            }

                        }
                        else
                        {
                            if (line.Split(':').Length > 1)
                            {
                                GPUs = GPUs + ", " + line.Split(':')[1];
                            }
                        }
                    }
                    sr.Close();
                    p.Close();
                }
            }
            catch (Exception exx)
            {
                // On failure the error is shown in a message box, and whatever was collected
                // before it is still returned.
                System.Windows.MessageBox.Show(exx.ToString());
            }
            return GPUs;
        }

        /// <summary>
        /// The file is overwritten with OS name, processor, rounded memory, disk size and video adapters. If
        /// any WMI query finds no object, First() throws. The error then shows in a message box,
        /// and the file keeps only the lines written before the failure.
        /// </summary>
        private void getDeviceInfo2()
        {
            try
            {
                using (StreamWriter sw = new StreamWriter(ProgramDataPath + "/deviceInfo.txt"))
                {
                    // Only the first OS object is used, and its Caption is trimmed before writing.
                    ManagementObject os = new ManagementObjectSearcher("select * from Win32_OperatingSystem").Get().Cast<ManagementObject>().First();
                    sw.WriteLine("Operating System: " + ((string)os["Caption"]).Trim());
                    ManagementObject processor = new ManagementObjectSearcher("select * from Win32_Processor").Get().Cast<ManagementObject>().First();
                    sw.WriteLine("Processor: " + processor["Name"]);


                    ManagementObjectSearcher searcher = new ManagementObjectSearcher("SELECT * FROM Win32_OperatingSystem");
                    ManagementObjectCollection results = searcher.Get();

                    string os_ram = "";
                    // If several objects come back, the loop keeps the last one's value.
                    foreach (ManagementObject result in results)
                    {
                        os_ram = result["TotalVisibleMemorySize"].ToString();
                    }
                    // TotalVisibleMemorySize is in kilobytes, so dividing by 1024 * 1024 gives
                    // gibibytes. 16,661,000 KB is about 15.89, which rounds to 16. Math.Round
                    // rounds midpoints to even, so 14.5 becomes 14 and 15.5 becomes 16.
                    sw.WriteLine("Memory: " + Math.Round(double.Parse(os_ram) / (1024 * 1024), 0) + " GB");
                    // Fourth line, within the five that the spec page reads.
                    sw.WriteLine("Disk Size: " + GetDeviceSize() + " GB");




                    ManagementObjectSearcher searcher2 = new ManagementObjectSearcher("root\\CIMV2",
                        "SELECT * FROM Win32_VideoController");

                    // Writes one "Card name:" line for each video controller, except the software
                    // adapter whose Description is "Microsoft Basic Render Driver".
                    foreach (ManagementObject queryObj in searcher2.Get())
                    {
                        if (!queryObj["Description"].ToString().Equals("Microsoft Basic Render Driver"))
                        {
                            sw.WriteLine("Card name: " + queryObj["Description"].ToString());
                        }
                    }



                }

            }
            catch (Exception exx)
            {
                System.Windows.MessageBox.Show(exx.ToString());
            }
        }


        #endregion

        #region 버튼클릭
        /// <summary>
        /// Leaves the video panel the same way the Escape path does, but it does not check isplay
        /// or stop MEVideo.
        /// </summary>
        private void BVBack_Click(object sender, RoutedEventArgs e)
        {
            BaseGrid.Visibility = Visibility.Visible;
            VideoGrid.Visibility = Visibility.Collapsed;
            GVVideos.Children.Clear();
            GVVideos.Margin = new Thickness(0, 0, 0, 0);
        }

        /// <summary>
        /// Returns from the spec panel, matching its Escape handling.
        /// </summary>
        private void BSBack_Click(object sender, RoutedEventArgs e)
        {
            BaseGrid.Visibility = Visibility.Visible;
            SpecGrid.Visibility = Visibility.Collapsed;
        }

        #endregion
        /// <summary>
        /// Leaving the image restores its full size, hides the border and clears both isMove and
        /// isclicking, so a press that drags off the image can no longer fire a tap or a swipe.
        /// </summary>
        private void BFeature_MouseLeave(object sender, System.Windows.Input.MouseEventArgs e)
        {
            BFeatureBorder.BorderBrush = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#FF3731B9"));
            BFeatureBorder.Visibility = Visibility.Collapsed;
            BFeature.Height = 768 * sh;
            BFeature.Width = 548 * sw;
            BFeature.Margin = new Thickness(0, 0, 0, 0);
            isMove = false;
            isclicking = false;
        }

        /// <summary>
        /// Hovering shows the border and shrinks the image by 3 units each way, scaled, and offsets
        /// it by 3 scaled units so it sits inside the border. MouseLeave reverses this.
        /// </summary>
        private void BFeature_MouseEnter(object sender, System.Windows.Input.MouseEventArgs e)
        {
            BFeatureBorder.Visibility = Visibility.Visible;
            BFeature.Height = 765 * sh;
            BFeature.Width = 545 * sw;
            BFeature.Margin = new Thickness(3 * sw, 3 * sw, 0, 0);
        }






    }
}
