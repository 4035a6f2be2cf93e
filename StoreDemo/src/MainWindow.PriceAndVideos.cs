/*
 * Drives the price screen and the video carousel of the main window. Image2_Click fills the price
 * grid from XML values, and the two Image2 tick handlers zoom that tile back to its resting place
 * or out to the video area. Image3_Click builds a horizontal strip of thumbnails, one per video.
 * Buttons, clicks and drags step the carousel by first changing GVCurrent and then starting a
 * DispatcherTimer in the shared scaleTimer field, whose ticks slide the strip and resize items
 * until a target offset is reached. isMove blocks a new step until that tick handler clears it,
 * and BVPlay_Click reuses scaleTimer to poll subtitles.
 */
#pragma warning disable 1591

namespace StoreDemo {
    using System;
    using System.IO;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using System.Windows.Media.Imaging;
    
    
    /// <summary>
    /// MainWindow
    /// </summary>
    public partial class MainWindow : Window
    {
        private void Image2_Click()
        {
            // The price view replaces the base view; both grids stay in the tree, so only their
            // visibility changes.
            this.BaseGrid.Visibility = System.Windows.Visibility.Hidden;
            this.PriceGrid.Visibility = System.Windows.Visibility.Visible;

            // The price image is optional; without the file, IPImage keeps whatever source it had.
            if (File.Exists(ProgramDataPath + @"\data\images\price\1.png"))
            {
                IPImage.Source = new BitmapImage(new System.Uri(ProgramDataPath + @"\data\images\price\1.png", UriKind.Absolute));
            }

            // The promotion period and price are shown only when the node's ispromotion value is
            // exactly "yes"; any other value clears both fields.
            if (XMLControler.readXML(XmlPath, NodeName, "ispromotion").Equals("yes"))
            {
                // The period reads as start year/month/day, " ~ ", end year/month/day, built from
                // six separate values.
                TPromotion.Text = XMLControler.readXML(XmlPath, NodeName, "s_year") + "/" + XMLControler.readXML(XmlPath, NodeName, "s_month") + "/"
                            + XMLControler.readXML(XmlPath, NodeName, "s_day") + " ~ " + XMLControler.readXML(XmlPath, NodeName, "e_year") + "/"
                            + XMLControler.readXML(XmlPath, NodeName, "e_month") + "/" + XMLControler.readXML(XmlPath, NodeName, "e_day");

                // An empty or blank price hides both the price text and the unit image, whatever
                // the unit says.
                if (XMLControler.readXML(XmlPath, NodeName, "price").Trim().Equals(""))
                {
                    TPPrice.Text = "";
                    ITUnit.Visibility = System.Windows.Visibility.Hidden;
                }
                else if (XMLControler.readXML(XmlPath, NodeName, "unit").ToLower().Equals("try"))
                {
                    TPPrice.Text = "     " + XMLControler.readXML(XmlPath, NodeName, "price");
                    ITUnit.Visibility = System.Windows.Visibility.Visible;
                }
                else if (XMLControler.readXML(XmlPath, NodeName, "unit").ToLower().Equals("€") || XMLControler.readXML(XmlPath, NodeName, "unit").ToLower().Equals("р."))
                {
                    TPPrice.Text = XMLControler.readXML(XmlPath, NodeName, "price") + " " + XMLControler.readXML(XmlPath, NodeName, "unit");
                    ITUnit.Visibility = System.Windows.Visibility.Hidden;
                }
                else
                {
                    // Any other unit goes before the number, so unit "$" with price 99 gives "$
                    // 99".
                    TPPrice.Text = XMLControler.readXML(XmlPath, NodeName, "unit") + " " + XMLControler.readXML(XmlPath, NodeName, "price");
                    ITUnit.Visibility = System.Windows.Visibility.Hidden;
                }
            }
            else
            {
                TPromotion.Text = "";
                TPPrice.Text = "";
                ITUnit.Visibility = System.Windows.Visibility.Hidden;
            }
            // The title comes from the price_info node for the current language whether or not a
            // promotion is active, and the description is always cleared.
            TPromotion_Description.Text = "";
            TPromotion_Title.Text = XMLControler.readXML(XmlPath, "//price_info", language);
        }

        /// <summary>
        /// Shrinks Image2 by a fixed step each tick: width and height by setImageValue row 1 and
        /// the margin by setImageLeft and setImageTop entry 1, so the tile moves back as it
        /// shrinks. Row and entry 1 hold Image2's values in these shared arrays.
        /// </summary>
        private void image2Timer_S_Tick(object sender, EventArgs e)
        {
            Image2.Visibility = System.Windows.Visibility.Visible;
            Image2.Width = Image2.Width - setImageValue[1, 0];
            Image2.Height = Image2.Height - setImageValue[1, 1];
            Image2.Margin = new System.Windows.Thickness(Image2.Margin.Left - setImageLeft[1], Image2.Margin.Top - setImageTop[1], 0, 0);
            // Height is the stop test. Overshoot is absorbed by snapping to the stored original
            // size and position, so rounding in the step sizes cannot leave the tile slightly off.
            if (Image2.Height <= oriImagesize[1, 1])
            {
                Image2.Width = oriImagesize[1, 0];
                Image2.Height = oriImagesize[1, 1];
                Image2.Margin = new System.Windows.Thickness(oriImageLeft[1], oriImageTop[1], 0, 0);
                // This handler stops scaleTimer itself, so it must be the handler that scaleTimer
                // is running.
                scaleTimer.Stop();
                scaleTimer.Tick -= new EventHandler(Video_NextLimitTimer_Tick);
                scaleTimer = null;
                // The other tiles appear again only once Image2 is fully back in place.
                Image1.Visibility = System.Windows.Visibility.Visible;
                Image3.Visibility = System.Windows.Visibility.Visible;
                Image4.Visibility = System.Windows.Visibility.Visible;
            }
        }

        /// <summary>
        /// Grows Image2 by the same steps in the opposite direction until its height reaches the
        /// window height. It then hands over to the video player at MEVideo's exact bounds and
        /// starts the video chosen by currentImage.
        /// </summary>
        private void image2Timer_B_Tick(object sender, EventArgs e)
        {
            Image2.Width = Image2.Width + setImageValue[1, 0];
            Image2.Height = Image2.Height + setImageValue[1, 1];
            Image2.Margin = new System.Windows.Thickness(Image2.Margin.Left + setImageLeft[1], Image2.Margin.Top + setImageTop[1], 0, 0);
            if (Image2.Height >= this.Height)
            {
                // The tile is snapped to MEVideo's size and margin before being hidden, so the
                // video appears where the zoom ended.
                Image2.Height = MEVideo.Height;
                Image2.Width = MEVideo.Width;
                Image2.Margin = new System.Windows.Thickness(MEVideo.Margin.Left, MEVideo.Margin.Top, 0, 0);
                Image2.Visibility = System.Windows.Visibility.Hidden;
                scaleTimer.Stop();
                scaleTimer.Tick -= new EventHandler(Video_NextLimitTimer_Tick);
                scaleTimer = null;
                MEVideo.Visibility = System.Windows.Visibility.Visible;
                MEVideo.Source = new System.Uri(VideoList[currentImage], UriKind.Absolute);
                // launchTimer is stopped and its flag cleared so the rest of the class sees that
                // it is not running while the video plays.
                launchTimer.Stop();
                isLaunchTimerStart = false;
                MEVideo.Play();
                isplay = true;
            }
        }

        /// <summary>
        /// Rebuilds the carousel from the files on disk each time it is called: the video list
        /// first, then one Image per entry, then the play button over the first slot.
        /// </summary>
        private void Image3_Click()
        {
            // MECount is taken from VideoList after it is filled, so the thumbnail count, the
            // strip width and the step limits all follow the number of videos found.
            Setfiles.setVideoList(VideoList, ProgramDataPath + "/data/videos/");
            MECount = VideoList.Count;
            TVVideo_Description.Text = XMLControler.readXML(XmlPath, "//videos_video_description1", language);
            BaseGrid.Visibility = System.Windows.Visibility.Hidden;
            VideoGrid.Visibility = System.Windows.Visibility.Visible;
            // c is the number of ticks in one step: each tick moves the strip by speed, and a step
            // covers half the primary screen width. With a width of 1920 and speed 40, c is 960 /
            // 40 = 24.
            c = System.Windows.SystemParameters.PrimaryScreenWidth / 2 / speed;
            // sspeed spreads the size difference bvw - vw * sw over those c ticks. mspeed is half
            // of it, so an item's left margin shifts by half of its growth and its centre stays
            // put. With a difference of 240 and c 24, sspeed is 10 and mspeed is 5.
            sspeed = (bvw - vw * sw) / c;
            mspeed = (bvw - vw * sw) / 2 / c;
            // Old thumbnails and their handlers go with the cleared children; MES is replaced by a
            // new array.
            GVVideos.Children.Clear();
            GVVideos.Width = 1366 * sw + MECount * 1000 * sw;
            MES = new Image[MECount];
            // Thumbnail i loads the file (i + 1).png, so image files are numbered from 1 while
            // indexes start at 0.
            for (int i = 0; i < MECount; i++)
            {
                // A failed image load shows the exception and goes on. MES[i] is created before
                // the source is set, so the item still gets a size, position and handlers.
                try
                {
                    MES[i] = new Image();
                    MES[i].HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                    MES[i].Source = new BitmapImage(new System.Uri(ProgramDataPath + "/data/images/videos/" + (i + 1) + ".png", UriKind.Absolute));
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.ToString());
                }
                // Item i is centred at (i + 1) * section. The first item starts at the large size
                // because GVCurrent is reset to 0 below, and every other item starts small.
                if (i == 0)
                {
                    MES[i].Margin = new System.Windows.Thickness((i + 1) * section - bvw * sw / 2, 0, 0, 0);
                    MES[i].Width = bvw * sw;
                    MES[i].Height = bvh * sh;
                }
                else
                {
                    MES[i].Margin = new System.Windows.Thickness((i + 1) * section - vw * sw / 2, 0, 0, 0);
                    MES[i].Width = vw * sw;
                    MES[i].Height = vh * sh;
                }
                MES[i].Visibility = System.Windows.Visibility.Visible;
                // Every thumbnail shares the same three handlers, and VV_MouseDown finds which one
                // was hit by its position in MES.
                MES[i].MouseDown +=new MouseButtonEventHandler(VV_MouseDown);
                MES[i].MouseUp += new MouseButtonEventHandler(VV_MouseUp);
                MES[i].MouseMove += new MouseEventHandler(VV_MouseMove);
                GVVideos.Children.Add(MES[i]);
            }
            BVPlay.Width = 100 * sw;
            BVPlay.Height = 100 * sw;
            // The play button is centred on the first slot, matching GVCurrent 0.
            BVPlay.Margin = new System.Windows.Thickness(section - 100 * sw / 2, 0, 0, 0);
            GVCurrent = 0;
        }

        /// <summary>
        /// Converts a System.Drawing bitmap to a WPF BitmapSource through a GDI bitmap handle.
        /// Freeze makes the result immutable, so it can be used from threads other than the one
        /// that made it.
        /// </summary>
        public static BitmapSource loadBitmap(System.Drawing.Bitmap source)
        {
            IntPtr ip = IntPtr.Zero;
            BitmapSource bs = null;
            try
            {
                ip = source.GetHbitmap();
                bs = System.Windows.Interop.Imaging.CreateBitmapSourceFromHBitmap(ip, IntPtr.Zero, Int32Rect.Empty, BitmapSizeOptions.FromEmptyOptions());
                bs.Freeze();
            }
            finally
            {
                // GetHbitmap creates a new GDI object that the garbage collector does not track.
                // The finally block deletes it on both success and failure, once WPF has copied
                // its pixels.
                DeleteObject(ip);
                ip = IntPtr.Zero;
            }
            return bs;
        }

        /// <summary>
        /// Turns a drag into one step. While a press is active, a horizontal move of more than 60
        /// pixels from the press point steps forward (dragging left) or back (dragging right).
        /// Clearing isclicking afterwards makes one drag produce at most one step. Pressed at X 500
        /// and moved to X 430, the difference is 70, which steps forward.
        /// </summary>
        private void VV_MouseMove(object sender, MouseEventArgs e)
        {
            if (isclicking)
            {
                mouseLocation = e.MouseDevice.GetPosition(this);
                if (currentLocation.X - mouseLocation.X > 60)
                {
                    if (isMove)
                    {
                        return;
                    }
                    // At the last item there is nowhere to go, so a bounce starts instead of a
                    // step. LimitCount and LimitDirect must be zero before the timer starts,
                    // because the bounce handler counts from them.
                    if (GVCurrent == MECount - 1)
                    {
                        isMove = true;
                        LimitCount = 0;
                        LimitDirect = 0;
                        if (scaleTimer != null)
                        {
                            scaleTimer.Stop();
                        }
                        scaleTimer = new System.Windows.Threading.DispatcherTimer();
                        scaleTimer.Tick += new EventHandler(Video_NextLimitTimer_Tick);
                        scaleTimer.Interval = TimeSpan.FromMilliseconds(scaleSpeed);
                        scaleTimer.Start();
                        isclicking = false;
                        return;
                    }
                    isMove = true;
                    BVPlay.Visibility = System.Windows.Visibility.Hidden;
                    // GVCurrent changes before the timer starts, because NextTimer_Tick animates
                    // toward the new index. Description nodes are numbered from 1, hence GVCurrent
                    // + 1.
                    GVCurrent++;
                    TVVideo_Description.Text = XMLControler.readXML(XmlPath, "//videos_video_description" + (GVCurrent + 1), language);
                    if (scaleTimer != null)
                    {
                        scaleTimer.Stop();
                        scaleTimer.Tick -= new EventHandler(Video_NextLimitTimer_Tick);
                        scaleTimer = null;
                    }
                    scaleTimer = new System.Windows.Threading.DispatcherTimer();
                    scaleTimer.Tick += new EventHandler(NextTimer_Tick);
                    scaleTimer.Interval = TimeSpan.FromMilliseconds(scaleSpeed);
                    scaleTimer.Start();
                    isclicking = false;
                }
                // Mirror of the forward case: a drag to the right steps back, or bounces at the
                // first item.
                if (currentLocation.X - mouseLocation.X < -60)
                {
                    if (isMove)
                    {
                        return;
                    }
                    if (GVCurrent == 0)
                    {
                        isMove = true;
                        LimitCount = 0;
                        LimitDirect = 0;
                        if (scaleTimer != null)
                        {
                            scaleTimer.Stop();
                        }
                        scaleTimer = new System.Windows.Threading.DispatcherTimer();
                        scaleTimer.Tick += new EventHandler(Video_LastLimitTimer_Tick);
                        scaleTimer.Interval = TimeSpan.FromMilliseconds(scaleSpeed);
                        scaleTimer.Start();
                        isclicking = false;
                        return;
                    }
                    isMove = true;
                    BVPlay.Visibility = System.Windows.Visibility.Hidden;
                    GVCurrent--;
                    TVVideo_Description.Text = XMLControler.readXML(XmlPath, "//videos_video_description" + (GVCurrent + 1), language);
                    if (scaleTimer != null)
                    {
                        scaleTimer.Stop();
                        scaleTimer.Tick -= new EventHandler(Video_NextLimitTimer_Tick);
                        scaleTimer = null;
                    }
                    scaleTimer = new System.Windows.Threading.DispatcherTimer();
                    scaleTimer.Tick += new EventHandler(LastTimer_Tick);
                    scaleTimer.Interval = TimeSpan.FromMilliseconds(scaleSpeed);
                    scaleTimer.Start();
                    isclicking = false;
                }
            }
        }

        private void VV_MouseUp(object sender, MouseButtonEventArgs e)
        {
            isclicking = false;
            currentLocation = e.MouseDevice.GetPosition(this);
        }

        /// <summary>
        /// A press on a thumbnail left of the current one steps back once, and a press on one to
        /// its right steps forward once, however far away it is. A press on the current item only
        /// starts drag tracking. If the sender is not in MES, m_Click stays -1 and counts as left
        /// of the current item.
        /// </summary>
        private void VV_MouseDown(object sender, MouseButtonEventArgs e)
        {
            int m_Click = -1;
            for (int i = 0; i < MES.Length; i++)
            {
                if (sender == MES[i])
                {
                    m_Click = i;
                    break;
                }
            }
            // At the ends a click does nothing, unlike a drag, which bounces.
            if (m_Click < GVCurrent)
            {
                if (isMove)
                {
                    return;
                }
                if (GVCurrent == 0)
                {
                    return;
                }
                isMove = true;
                BVPlay.Visibility = System.Windows.Visibility.Hidden;
                GVCurrent--;
                TVVideo_Description.Text = XMLControler.readXML(XmlPath, "//videos_video_description" + (GVCurrent + 1), language);
                if (scaleTimer != null)
                {
                    scaleTimer.Stop();
                    scaleTimer.Tick -= new EventHandler(Video_NextLimitTimer_Tick);
                    scaleTimer = null;
                }
                scaleTimer = new System.Windows.Threading.DispatcherTimer();
                scaleTimer.Tick += new EventHandler(LastTimer_Tick);
                scaleTimer.Interval = TimeSpan.FromMilliseconds(scaleSpeed);
                scaleTimer.Start();
            }
            else if (m_Click > GVCurrent)
            {
                if (isMove)
                {
                    return;
                }
                if (GVCurrent == MECount - 1)
                {
                    return;
                }
                isMove = true;
                BVPlay.Visibility = System.Windows.Visibility.Hidden;
                GVCurrent++;
                TVVideo_Description.Text = XMLControler.readXML(XmlPath, "//videos_video_description" + (GVCurrent + 1), language);
                if (scaleTimer != null)
                {
                    scaleTimer.Stop();
                    scaleTimer.Tick -= new EventHandler(Video_NextLimitTimer_Tick);
                    scaleTimer = null;
                }
                scaleTimer = new System.Windows.Threading.DispatcherTimer();
                scaleTimer.Tick += new EventHandler(NextTimer_Tick);
                scaleTimer.Interval = TimeSpan.FromMilliseconds(scaleSpeed);
                scaleTimer.Start();
            }
            // The press point is recorded even after a click step, but VV_MouseMove returns early
            // while isMove is set, so a drag cannot start a second step during the slide.
            isclicking = true;
            currentLocation = e.MouseDevice.GetPosition(this);
        }

        /// <summary>
        /// At the first item a backward swipe gives a bounce rather than a move. The strip moves
        /// right by speedf / 4 for 6 ticks, then LimitDirect flips to 1 and it moves back the same
        /// 6 steps, so it ends where it started. With speedf 40 that is 10 px per tick, 60 px out
        /// and back.
        /// </summary>
        private void Video_LastLimitTimer_Tick(object sender, EventArgs e)
        {
            if (LimitDirect == 0)
            {
                if (LimitCount < 6)
                {
                    GVVideos.Margin = new System.Windows.Thickness(GVVideos.Margin.Left + speedf / 4, GVVideos.Margin.Top, GVVideos.Margin.Right, GVVideos.Margin.Bottom);
                    LimitCount++;
                }
                if (LimitCount >= 6)
                {
                    LimitDirect = 1;
                    LimitCount = 0;
                    return;
                }
            }
            else
            {
                if (LimitCount < 6)
                {
                    GVVideos.Margin = new System.Windows.Thickness(GVVideos.Margin.Left - speedf / 4, GVVideos.Margin.Top, GVVideos.Margin.Right, GVVideos.Margin.Bottom);
                    LimitCount++;
                }
                if (LimitCount >= 6)
                {
                    scaleTimer.Stop();
                    scaleTimer.Tick -= new EventHandler(Video_NextLimitTimer_Tick);
                    scaleTimer = null;
                    isMove = false;
                }
            }
        }

        /// <summary>
        /// Mirror of Video_LastLimitTimer_Tick for the last item: the strip moves left by speedf /
        /// 4 for 6 ticks, then back right the same 6 steps, and isMove is cleared only at the end
        /// so no step can start during the bounce.
        /// </summary>
        private void Video_NextLimitTimer_Tick(object sender, EventArgs e)
        {
            if (LimitDirect == 0)
            {
                if (LimitCount < 6)
                {
                    GVVideos.Margin = new System.Windows.Thickness(GVVideos.Margin.Left - speedf / 4, GVVideos.Margin.Top, GVVideos.Margin.Right, GVVideos.Margin.Bottom);
                    LimitCount++;
                }
                if (LimitCount >= 6)
                {
                    LimitDirect = 1;
                    LimitCount = 0;
                    return;
                }
            }
            else
            {
                if (LimitCount < 6)
                {
                    GVVideos.Margin = new System.Windows.Thickness(GVVideos.Margin.Left + speedf / 4, GVVideos.Margin.Top, GVVideos.Margin.Right, GVVideos.Margin.Bottom);
                    LimitCount++;
                }
                if (LimitCount >= 6)
                {
                    scaleTimer.Stop();
                    scaleTimer.Tick -= new EventHandler(Video_NextLimitTimer_Tick);
                    scaleTimer = null;
                    isMove = false;
                }
            }
        }

        /// <summary>
        /// Steps back one item, unless a step or bounce is running or the first item is already
        /// current.
        /// </summary>
        private void BVLast_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            if (isMove)
            {
                return;
            }
            if (GVCurrent == 0)
            {
                return;
            }
            isMove = true;
            BVPlay.Visibility = System.Windows.Visibility.Hidden;
            GVCurrent--;
            TVVideo_Description.Text = XMLControler.readXML(XmlPath, "//videos_video_description" + (GVCurrent + 1), language);
            if (scaleTimer != null)
            {
                scaleTimer.Stop();
                scaleTimer.Tick -= new EventHandler(Video_NextLimitTimer_Tick);
                scaleTimer = null;
            }
            scaleTimer = new System.Windows.Threading.DispatcherTimer();
            scaleTimer.Tick += new EventHandler(LastTimer_Tick);
            scaleTimer.Interval = TimeSpan.FromMilliseconds(scaleSpeed);
            scaleTimer.Start();
        }

        /// <summary>
        /// Steps forward one item, unless a step or bounce is running or the last item is already
        /// current.
        /// </summary>
        private void BVNext_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            if (isMove)
            {
                return;
            }
            if (GVCurrent == MECount - 1)
            {
                return;
            }
            isMove = true;
            BVPlay.Visibility = System.Windows.Visibility.Hidden;
            GVCurrent++;
            TVVideo_Description.Text = XMLControler.readXML(XmlPath, "//videos_video_description" + (GVCurrent + 1), language);
            if (scaleTimer != null)
            {
                scaleTimer.Stop();
                scaleTimer.Tick -= new EventHandler(Video_NextLimitTimer_Tick);
                scaleTimer = null;
            }
            scaleTimer = new System.Windows.Threading.DispatcherTimer();
            scaleTimer.Tick += new EventHandler(NextTimer_Tick);
            scaleTimer.Interval = TimeSpan.FromMilliseconds(scaleSpeed);
            scaleTimer.Start();
        }

        /// <summary>
        /// One tick of a forward step. The strip moves left by speed, the item left of the new
        /// current one shrinks by sspeed and the new current item grows by sspeed, and their
        /// margins shift by mspeed to keep them centred.
        /// </summary>
        private void NextTimer_Tick(object sender, EventArgs e)
        {
            try
            {
                GVVideos.Margin = new System.Windows.Thickness(GVVideos.Margin.Left - speed, GVVideos.Margin.Top, GVVideos.Margin.Right, GVVideos.Margin.Bottom);
                if (GVCurrent - 1 >= 0)
                {
                    MES[GVCurrent - 1].Width = MES[GVCurrent - 1].Width - sspeed;
                    // The shrinking item's height stops short of going negative, since a negative
                    // Height would not be accepted.
                    if (MES[GVCurrent - 1].Height - sspeed >= 0)
                    {
                        MES[GVCurrent - 1].Height = MES[GVCurrent - 1].Height - sspeed;
                    }
                    MES[GVCurrent - 1].Margin = new System.Windows.Thickness(MES[GVCurrent - 1].Margin.Left + mspeed, MES[GVCurrent - 1].Margin.Top, MES[GVCurrent - 1].Margin.Right, MES[GVCurrent - 1].Margin.Bottom);
                }
                MES[GVCurrent].Width = MES[GVCurrent].Width + sspeed;
                MES[GVCurrent].Height = MES[GVCurrent].Height + sspeed;
                MES[GVCurrent].Margin = new System.Windows.Thickness(MES[GVCurrent].Margin.Left - mspeed, MES[GVCurrent].Margin.Top, MES[GVCurrent].Margin.Right, MES[GVCurrent].Margin.Bottom);
                // The step ends once the strip passes its target of -GVCurrent times half the
                // screen width; with GVCurrent 2 and a width of 1920 that is -1920. Everything is
                // then snapped to exact sizes and slot positions, so rounding during the ticks
                // does not build up over many steps.
                if (GVVideos.Margin.Left < -1 * GVCurrent * System.Windows.SystemParameters.PrimaryScreenWidth / 2)
                {
                    GVVideos.Margin = new System.Windows.Thickness(-1 * GVCurrent * System.Windows.SystemParameters.PrimaryScreenWidth / 2, GVVideos.Margin.Top, GVVideos.Margin.Right, GVVideos.Margin.Bottom);
                    scaleTimer.Stop();
                    scaleTimer.Tick -= new EventHandler(Video_NextLimitTimer_Tick);
                    scaleTimer = null;
                    if (GVCurrent - 1 >= 0)
                    {
                        MES[GVCurrent - 1].Width = vw * sw;
                        MES[GVCurrent - 1].Height = vh * sh;
                        MES[GVCurrent - 1].Margin = new System.Windows.Thickness(GVCurrent * section - vw * sw / 2, MES[GVCurrent].Margin.Top, MES[GVCurrent].Margin.Right, MES[GVCurrent].Margin.Bottom);
                    }
                    MES[GVCurrent].Width = bvw * sw;
                    MES[GVCurrent].Height = bvh * sh;
                    MES[GVCurrent].Margin = new System.Windows.Thickness((GVCurrent + 1) * section - bvw * sw / 2, MES[GVCurrent].Margin.Top, MES[GVCurrent].Margin.Right, MES[GVCurrent].Margin.Bottom);
                    // Clearing isMove here is what lets the next step, click or drag start.
                    isMove = false;
                    BVPlay.Visibility = System.Windows.Visibility.Visible;
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// One tick of a backward step, mirroring NextTimer_Tick: the strip moves right by speed,
        /// and the new current item grows while the one to its right shrinks.
        /// </summary>
        private void LastTimer_Tick(object sender, EventArgs e)
        {
            try
            {
                GVVideos.Margin = new System.Windows.Thickness(GVVideos.Margin.Left + speed, GVVideos.Margin.Top, GVVideos.Margin.Right, GVVideos.Margin.Bottom);
                MES[GVCurrent].Width = MES[GVCurrent].Width + sspeed;
                MES[GVCurrent].Height = MES[GVCurrent].Height + sspeed;
                MES[GVCurrent].Margin = new System.Windows.Thickness(MES[GVCurrent].Margin.Left - mspeed, MES[GVCurrent].Margin.Top, MES[GVCurrent].Margin.Right, MES[GVCurrent].Margin.Bottom);
                // GVCurrent + 2 <= MECount means there is an item to the right of the current one
                // to shrink back.
                if (GVCurrent + 2 <= MECount)
                {
                    MES[GVCurrent + 1].Width = MES[GVCurrent + 1].Width - sspeed;
                    if (MES[GVCurrent + 1].Height - sspeed >= 0)
                    {
                        MES[GVCurrent + 1].Height = MES[GVCurrent + 1].Height - sspeed;
                    }
                    MES[GVCurrent + 1].Margin = new System.Windows.Thickness(MES[GVCurrent + 1].Margin.Left + mspeed, MES[GVCurrent + 1].Margin.Top, MES[GVCurrent + 1].Margin.Right, MES[GVCurrent + 1].Margin.Bottom);
                }
                // The step ends once the strip passes its target from the left side, and the two
                // items are then snapped to their slot sizes and centres.
                if (GVVideos.Margin.Left > -1 * GVCurrent * System.Windows.SystemParameters.PrimaryScreenWidth / 2)
                {
                    GVVideos.Margin = new System.Windows.Thickness(-1 * GVCurrent * System.Windows.SystemParameters.PrimaryScreenWidth / 2, GVVideos.Margin.Top, GVVideos.Margin.Right, GVVideos.Margin.Bottom);
                    scaleTimer.Stop();
                    scaleTimer.Tick -= new EventHandler(Video_NextLimitTimer_Tick);
                    scaleTimer = null;
                    MES[GVCurrent].Width = bvw * sw;
                    MES[GVCurrent].Height = bvh * sh;
                    MES[GVCurrent].Margin = new System.Windows.Thickness((GVCurrent + 1) * section - bvw * sw / 2, MES[GVCurrent].Margin.Top, MES[GVCurrent].Margin.Right, MES[GVCurrent].Margin.Bottom);
                    if (GVCurrent + 2 <= MECount)
                    {
                        MES[GVCurrent + 1].Width = vw * sw;
                        MES[GVCurrent + 1].Height = vh * sh;
                        MES[GVCurrent + 1].Margin = new System.Windows.Thickness((GVCurrent + 2) * section - vw * sw / 2, MES[GVCurrent].Margin.Top, MES[GVCurrent].Margin.Right, MES[GVCurrent].Margin.Bottom);
                    }
                    isMove = false;
                    BVPlay.Visibility = System.Windows.Visibility.Visible;
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Plays the video at GVCurrent in MEVideo and stops the launch timer first if it is
        /// running.
        /// </summary>
        private void BVPlay_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            if (isLaunchTimerStart)
            {
                launchTimer.Stop();
                isLaunchTimerStart = false;
            }
            MEVideo.Visibility = System.Windows.Visibility.Visible;
            MEVideo.Source = new System.Uri(VideoList[GVCurrent], UriKind.Absolute);
            MEVideo.Play();

            // Subtitles are looked up per item in a folder numbered from 1. The file for the
            // current language comes first, then en-us; with neither, playSrt is null and no
            // caption is set.
            if (File.Exists(ProgramDataPath + "/data/srt/" + (GVCurrent + 1) + "/" + language + ".srt"))
            {
                playSrt = new ReadSrt();
                playSrt.setFilePath(ProgramDataPath + "/data/srt/" + (GVCurrent + 1) + "/" + language + ".srt");
                playSrt = new ReadSrt(ProgramDataPath + "/data/srt/" + (GVCurrent + 1) + "/" + language + ".srt");
            }
            else if (File.Exists(ProgramDataPath + "/data/srt/" + (GVCurrent + 1) + "/en-us.srt"))
            {
                playSrt = new ReadSrt();
                playSrt.setFilePath(ProgramDataPath + "/data/srt/" + (GVCurrent + 1) + "/en-us.srt");
            }
            else
            {
                playSrt = null;
            }
            // Subtitles are polled once a second from the player position, so a caption can appear
            // up to a second late. The timer of an earlier play stops first; a running slide keeps
            // its own.
            if (scaleTimer != null && !isMove)
            {
                scaleTimer.Stop();
            }
            scaleTimer = new System.Windows.Threading.DispatcherTimer();
            scaleTimer.Tick += new EventHandler(VideoTimer_Tick);
            scaleTimer.Interval = TimeSpan.FromMilliseconds(1000);
            scaleTimer.Start();

            TVideoText.Visibility = System.Windows.Visibility.Visible;
            isplay = true;
        }

        public void readsrt()
        {
            int count=1;
            string str;
            using (System.IO.StreamReader srtReader = new System.IO.StreamReader(@".\inf-silver.linings.playbook-720p.eng.srt"))
            {
                while ((str=srtReader.ReadLine())!=null)
                {
                    // A line equal to the running count is taken as a cue number, and the line
                    // after it holds the cue's time range, split on the arrow.
                    if (str.Trim().Equals(count.ToString()))
                    {
                        string[] Substr = srtReader.ReadLine().Replace("-->", "*").Split('*');
                        timeS1.Add(default(TimeSpan));
                        count++;
                    }
                }
            }
        }

        /// <summary>
        /// Runs once a second while a video plays and sets the caption for the player's current
        /// position. With no subtitle file the text is left as it was.
        /// </summary>
        private void VideoTimer_Tick(object sender, EventArgs e)
        {
            if (playSrt != null)
            {
                TVideoText.Text = playSrt.GetSubTitle(MEVideo.Position);
            }

            TVideoText.Visibility = System.Windows.Visibility.Visible;
        }
    }
}

#pragma warning restore 1591
