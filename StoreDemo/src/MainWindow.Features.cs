/*
 * Runs the features carousel of the main window and applies the per-section text colors.
 * BFeature_Click loads the feature images, lays them side by side on GVFeature one screen width
 * apart, and adds a centred row of dot buttons. A dot click or a mouse drag of more than 60 pixels
 * then pages the strip by stepping GVFeature's left margin on a DispatcherTimer until it reaches
 * minus FCurrentImage times the screen width. Every path shares scaleTimer, FCurrentImage and
 * isMove, which stays true while a slide or bounce runs so that new input is ignored. InitUIColor
 * reads color.xml separately and recolors text blocks section by section.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Media.Imaging;
using System.Management;
using System.Windows.Interop;

namespace StoreDemo
{
    /// <summary>
    /// MainWindow.xaml 的互動邏輯
    /// </summary>
    public partial class MainWindow : Window
    {
        #region XML
        /// <summary>
        /// Builds the features page and must run before any of the handlers below, because they
        /// index FeatureImages and FeatureButtons and rely on countFI.
        /// </summary>
        private void BFeature_Click()
        {
            // Fills FeatureImageList with the image paths found for the features folder; its count
            // sets the number of pages and dots.
            Setfiles.setImageList(FeatureImageList, ProgramDataPath + "/data/images/features/");
            // The XML keys are numbered from 1 while FCurrentImage counts from 0, so page 0 reads
            // the keys ending in 1.
            TFImageTitle.Text = XMLControler.readXML(XmlPath, "//features_image_title1", language);
            TFImageDescription.Text = XMLControler.readXML(XmlPath, "//features_image_description1", language);
            countFI = FeatureImageList.Count;
            FCurrentImage = 0;

            BaseGrid.Visibility = Visibility.Hidden;
            FeatureGrid.Visibility = Visibility.Visible;
            // The strip is one screen width per image, so 4 images on a 1920-pixel screen give a
            // width of 7680.
            GVFeature.Width = SystemParameters.PrimaryScreenWidth * countFI;
            // A left margin of 0 shows the first image; paging later sets it to minus the page
            // index times the screen width.
            GVFeature.Margin = new Thickness(0, GVFeature.Margin.Top, GVFeature.Margin.Right, GVFeature.Margin.Bottom);
            FeatureImages = new Image[countFI];
            FeatureButtons = new Button[countFI];

            // The title and description get the same press, release and move handlers, so a drag
            // that starts on either text also pages.
            TFImageTitle.MouseDown += new MouseButtonEventHandler(FeatureImages_MouseDown);
            TFImageTitle.MouseUp += new MouseButtonEventHandler(FeatureImages_MouseUp);
            TFImageTitle.MouseMove += new MouseEventHandler(FeatureImages_MouseMove);
            TFImageDescription.MouseDown += new MouseButtonEventHandler(FeatureImages_MouseDown);
            TFImageDescription.MouseUp += new MouseButtonEventHandler(FeatureImages_MouseUp);
            TFImageDescription.MouseMove += new MouseEventHandler(FeatureImages_MouseMove);
            for (int i = 0; i < countFI; i++)
            {
                FeatureImages[i] = new Image();
                FeatureImages[i].Stretch = Stretch.Fill;
                FeatureImages[i].HorizontalAlignment = HorizontalAlignment.Left;
                // UriKind.Absolute makes the Uri constructor throw for a path that is not
                // absolute, so setImageList has to supply full paths.
                FeatureImages[i].Source = new BitmapImage(new Uri(FeatureImageList[i], UriKind.Absolute));
                FeatureImages[i].Width = SystemParameters.PrimaryScreenWidth;
                FeatureImages[i].Height = GVFeature.Height;
                // Image i starts at i screen widths, which tiles the images across the strip with
                // no gap.
                FeatureImages[i].Margin = new Thickness(SystemParameters.PrimaryScreenWidth * i, 0, 0, 0);
                FeatureImages[i].Visibility = System.Windows.Visibility.Visible;

                FeatureImages[i].MouseDown += new MouseButtonEventHandler(FeatureImages_MouseDown);
                FeatureImages[i].MouseUp += new MouseButtonEventHandler(FeatureImages_MouseUp);
                FeatureImages[i].MouseMove += new MouseEventHandler(FeatureImages_MouseMove);

                GVFeature.Children.Add(FeatureImages[i]);

                // tx is the left edge of the dot row, centred on the screen. The row is countFI
                // dots of 24*sw plus countFI-1 gaps of 20*sw. With 3 dots, sw = 1 and a 1920
                // screen, the row is 72 + 40 = 112 wide, so tx = 960 - 56 = 904.
                double tx = ((SystemParameters.PrimaryScreenWidth / 2) - (6 * 4 * countFI * sw + 5 * 4 * (countFI - 1) * sw) / 2);

                FeatureButtons[i] = new Button();
                FeatureButtons[i].Focusable = false;
                FeatureButtons[i].HorizontalAlignment = HorizontalAlignment.Left;
                FeatureButtons[i].VerticalAlignment = VerticalAlignment.Top;
                FeatureButtons[i].BorderThickness = new Thickness(0);
                // Each dot is 24*sw square. Its pitch of 44*sw on the next margin line is this
                // size plus the 20*sw gap used in tx.
                FeatureButtons[i].Width = 6 * 4 * sw;
                FeatureButtons[i].Height = 6 * 4 * sw;
                FeatureButtons[i].Style = this.FindResource("nullButton") as Style;
                ImageBrush backgroundBrush = new ImageBrush(new BitmapImage(new Uri("pack://application:,,,/Resources/Images/dot_normal.png", UriKind.Absolute)));
                backgroundBrush.Stretch = Stretch.Fill;
                FeatureButtons[i].Background = backgroundBrush;
                // With the 3-dot example the dots start at 904, 948 and 992, and the last one ends
                // at 1016, 112 pixels after tx.
                FeatureButtons[i].Margin = new Thickness((tx + i * 44 * sw), (720 * sh), 0, 0);
                FeatureButtons[i].Click += new RoutedEventHandler(FeatureButtons_Click);

                FeatureGrid.Children.Add(FeatureButtons[i]);
            }

            // Marks dot 0 as selected, matching FCurrentImage = 0.
            setFeatureButtons(FCurrentImage, FeatureButtons);
        }

        /// <summary>
        /// Jumps straight to the clicked dot's page, any number of pages away.
        /// </summary>
        private void FeatureButtons_Click(object sender, RoutedEventArgs e)
        {
            // Clicks that arrive while a slide or bounce is running are dropped; the lock is
            // released by the tick handler that finishes the move.
            if (isMove)
                return;
            else
                isMove = true;

            // Finds the clicked dot by reference among FeatureButtons.
            int num = -1;
            for (int i = 0; i < countFI; i++)
            {
                if (sender == FeatureButtons[i])
                {
                    num = i;
                    break;
                }
            }

            // movecount is the signed page distance. Its sign picks the direction, and its size
            // scales the step in the tick handlers.
            movecount = num - FCurrentImage;
            FCurrentImage = num;

            if (movecount < 0)
            {
                scaleTimer = new System.Windows.Threading.DispatcherTimer();
                scaleTimer.Tick += new EventHandler(Feature_ButtonMoveLastTimer_Tick);
                scaleTimer.Interval = TimeSpan.FromMilliseconds(scaleSpeed);
                scaleTimer.Start();
            }
            else if (movecount > 0)
            {
                scaleTimer = new System.Windows.Threading.DispatcherTimer();
                scaleTimer.Tick += new EventHandler(Feature_ButtonMoveNextTimer_Tick);                
                scaleTimer.Interval = TimeSpan.FromMilliseconds(scaleSpeed);
                scaleTimer.Start();
            }
            else
            {
                // Clicking the current dot has nothing to animate, so the lock is released at
                // once.
                isMove = false;
            }

            // The texts and dots change right away, before the strip has finished moving.
            TFImageTitle.Text = XMLControler.readXML(XmlPath, "//features_image_title" + (FCurrentImage + 1).ToString(), language);
            TFImageDescription.Text = XMLControler.readXML(XmlPath, "//features_image_description" + (FCurrentImage + 1).ToString(), language);

            setFeatureButtons(FCurrentImage, FeatureButtons);
        }

        /// <summary>
        /// Moves the strip right toward an earlier page chosen by a dot. The step is speedf times
        /// the page distance, so long and short jumps take about the same number of ticks.
        /// </summary>
        private void Feature_ButtonMoveLastTimer_Tick(object sender, EventArgs e)
        {
            // Example: with speedf 100 and a jump from page 3 to page 1 on a 1920 screen, the
            // margin goes from -5760 by 200 per tick toward -1920.
            GVFeature.Margin = new Thickness(GVFeature.Margin.Left + (speedf * Math.Abs(movecount)), GVFeature.Margin.Top, GVFeature.Margin.Right, GVFeature.Margin.Bottom);

            // Once the margin passes the target it is snapped to the exact page position, so
            // overshoot never shows. In the example this happens on the twentieth tick, at -1760.
            if (GVFeature.Margin.Left > -1 * FCurrentImage * SystemParameters.PrimaryScreenWidth)
            {
                GVFeature.Margin = new Thickness(-1 * FCurrentImage * SystemParameters.PrimaryScreenWidth, GVFeature.Margin.Top, GVFeature.Margin.Right, GVFeature.Margin.Bottom);
                // Stopping and clearing scaleTimer, then clearing isMove, lets the next click or
                // drag start its own timer.
                scaleTimer.Stop();
                scaleTimer.Tick -= Video_NextLimitTimer_Tick;
                scaleTimer = null;

                isMove = false;
            }
        }

        /// <summary>
        /// Mirror of the handler above: it moves the strip left toward a later page and snaps once
        /// the margin drops below the target.
        /// </summary>
        private void Feature_ButtonMoveNextTimer_Tick(object sender, EventArgs e)
        {
            GVFeature.Margin = new Thickness(GVFeature.Margin.Left - (speedf * Math.Abs(movecount)), GVFeature.Margin.Top, GVFeature.Margin.Right, GVFeature.Margin.Bottom);

            if (GVFeature.Margin.Left < -1 * FCurrentImage * SystemParameters.PrimaryScreenWidth)
            {
                GVFeature.Margin = new Thickness(-1 * FCurrentImage * SystemParameters.PrimaryScreenWidth, GVFeature.Margin.Top, GVFeature.Margin.Right, GVFeature.Margin.Bottom);
                scaleTimer.Stop();
                scaleTimer.Tick -= Video_NextLimitTimer_Tick;
                scaleTimer = null;

                isMove = false;
            }
        }

        /// <summary>
        /// Gives the dot at index current the selected image and every other dot the normal image,
        /// making new brushes on each call.
        /// </summary>
        private void setFeatureButtons(int current, Button[] Buttons)
        {
            for (int i = 0; i < Buttons.Length; i++)
            {
                if (current == i)
                {
                    Buttons[i].Background = new ImageBrush(new BitmapImage(new Uri("pack://application:,,,/Resources/Images/dot_select.png", UriKind.Absolute)));
                }
                else
                {
                    Buttons[i].Background = new ImageBrush(new BitmapImage(new Uri("pack://application:,,,/Resources/Images/dot_normal.png", UriKind.Absolute)));
                }
            }
        }

        /// <summary>
        /// Turns a press-and-drag into at most one page change. The horizontal distance from the
        /// MouseDown point decides the direction.
        /// </summary>
        private void FeatureImages_MouseMove(object sender, MouseEventArgs e)
        {
            if (isclicking)
            {
                // The position is taken relative to the window, the same frame as currentLocation,
                // so the difference is the drag distance.
                mouseLocation = e.MouseDevice.GetPosition(this);
                // Dragging more than 60 pixels to the left goes to the next page.
                if ((currentLocation.X - mouseLocation.X) > 60)
                {
                    // While an animation runs the drag is ignored, but isclicking stays true, so a
                    // later move in the same drag can still page once the lock clears.
                    if (isMove)
                     
                        return;


                    // On the last page a short bounce plays instead of a page change; the counters
                    // are reset so it starts with its outward phase.
                    if (FCurrentImage == (countFI - 1))
                    {
                        isMove = true;

                        LimitCount = 0;
                        LimitDirect = 0;
                        scaleTimer = new System.Windows.Threading.DispatcherTimer();
                        scaleTimer.Tick += new EventHandler(Feature_NextLimitTimer_Tick);
                        scaleTimer.Interval = TimeSpan.FromMilliseconds(scaleSpeed);
                        scaleTimer.Start();
                        // Clearing isclicking ends this drag, so the user has to press again for
                        // another page.
                        isclicking = false;
                        return;
                    }


                    isMove = true;

                    FCurrentImage++;
                    TFImageTitle.Text = XMLControler.readXML(XmlPath, "//features_image_title" + (FCurrentImage + 1).ToString(), language);
                    TFImageDescription.Text = XMLControler.readXML(XmlPath, "//features_image_description" + (FCurrentImage + 1).ToString(), language);
                    // Any timer still held is stopped and dropped before a new one replaces it in
                    // the shared field.
                    if (scaleTimer != null)
                    {
                        scaleTimer.Stop();
                        scaleTimer.Tick -= Video_NextLimitTimer_Tick;
                        scaleTimer = null;
                    }
                    scaleTimer = new System.Windows.Threading.DispatcherTimer();
                    scaleTimer.Tick += new EventHandler(Feature_NextTimer_Tick);
                    scaleTimer.Interval = TimeSpan.FromMilliseconds(scaleSpeed);
                    scaleTimer.Start();
                    isclicking = false;
                    setFeatureButtons(FCurrentImage, FeatureButtons);
                }

                // Dragging more than 60 pixels to the right goes to the previous page, with a
                // bounce on the first page.
                if ((currentLocation.X - mouseLocation.X) < -60)
                {
                    if (isMove)

                        return;



                    if (FCurrentImage == 0)
                    {
                        isMove = true;
                        LimitCount = 0;
                        LimitDirect = 0;
                        scaleTimer = new System.Windows.Threading.DispatcherTimer();
                        scaleTimer.Tick += new EventHandler(Feature_LastLimitTimer_Tick);
                        scaleTimer.Interval = TimeSpan.FromMilliseconds(scaleSpeed);
                        scaleTimer.Start();
                        isclicking = false;
                        return;
                    }


                    isMove = true;

                    FCurrentImage--;
                    TFImageTitle.Text = XMLControler.readXML(XmlPath, "//features_image_title" + (FCurrentImage + 1).ToString(), language);
                    TFImageDescription.Text = XMLControler.readXML(XmlPath, "//features_image_description" + (FCurrentImage + 1).ToString(), language);
                    if (scaleTimer != null)
                    {
                        scaleTimer.Stop();
                        scaleTimer.Tick -= Video_NextLimitTimer_Tick;
                        scaleTimer = null;
                    }
                    scaleTimer = new System.Windows.Threading.DispatcherTimer();
                    scaleTimer.Tick += new EventHandler(Feature_LastTimer_Tick);
                    scaleTimer.Interval = TimeSpan.FromMilliseconds(scaleSpeed);
                    scaleTimer.Start();
                    isclicking = false;
                    setFeatureButtons(FCurrentImage, FeatureButtons);
                }
            }
        }

        /// <summary>
        /// Releasing the button ends the drag, so later moves do nothing until the next press.
        /// </summary>
        private void FeatureImages_MouseUp(object sender, MouseButtonEventArgs e)
        {
            isclicking = false;
            currentLocation = e.MouseDevice.GetPosition(this);
        }

        /// <summary>
        /// Records the drag start point that MouseMove measures against.
        /// </summary>
        private void FeatureImages_MouseDown(object sender, MouseButtonEventArgs e)
        {
            isclicking = true;
            currentLocation = e.MouseDevice.GetPosition(this);
        }

        /// <summary>
        /// Bounce played at the first page. For 6 ticks the strip moves right by speedf/4, then
        /// moves left by the same amount for 6 more ticks, so it ends where it started. With speedf
        /// 40 that is 10-pixel steps, 60 pixels out and back, over 12 ticks.
        /// </summary>
        private void Feature_LastLimitTimer_Tick(object sender, EventArgs e)
        {
            if (LimitDirect == 0)
            {
                if (LimitCount < 6)
                {
                    GVFeature.Margin = new Thickness(GVFeature.Margin.Left + (speedf / 4), GVFeature.Margin.Top, GVFeature.Margin.Right, GVFeature.Margin.Bottom);
                    LimitCount++;
                }
                // This check is a separate if, not an else, so the switch to the return phase
                // happens on the same tick as the sixth step.
                if (LimitCount >= 6)
                {
                    LimitDirect = 1;
                    LimitCount = 0;
                }
            }
            else
            {
                if (LimitCount < 6)
                {
                    GVFeature.Margin = new Thickness(GVFeature.Margin.Left - (speedf / 4), GVFeature.Margin.Top, GVFeature.Margin.Right, GVFeature.Margin.Bottom);
                    LimitCount++;
                }
                // After the sixth return step the timer stops and the lock is released; the margin
                // is back at the page position without snapping.
                if (LimitCount >= 6)
                {
                    scaleTimer.Stop();
                    scaleTimer.Tick -= Video_NextLimitTimer_Tick;
                    scaleTimer = null;

                    isMove = false;
                }
            }
        }

        /// <summary>
        /// Bounce played at the last page, the mirror of the one above: it moves left first, then
        /// back right by the same 6 steps.
        /// </summary>
        private void Feature_NextLimitTimer_Tick(object sender, EventArgs e)
        {
            if (LimitDirect == 0)
            {
                if (LimitCount < 6)
                {
                    GVFeature.Margin = new Thickness(GVFeature.Margin.Left - (speedf / 4), GVFeature.Margin.Top, GVFeature.Margin.Right, GVFeature.Margin.Bottom);
                    LimitCount++;
                }
                if (LimitCount >= 6)
                {
                    LimitDirect = 1;
                    LimitCount = 0;
                }
            }
            else
            {
                if (LimitCount < 6)
                {
                    GVFeature.Margin = new Thickness(GVFeature.Margin.Left + (speedf / 4), GVFeature.Margin.Top, GVFeature.Margin.Right, GVFeature.Margin.Bottom);
                    LimitCount++;
                }
                if (LimitCount >= 6)
                {
                    scaleTimer.Stop();
                    scaleTimer.Tick -= Video_NextLimitTimer_Tick;
                    scaleTimer = null;

                    isMove = false;
                }
            }
        }

        /// <summary>
        /// Slides one page left at a constant speedf per tick, then snaps to the exact position.
        /// Example: page 0 to 1 on a 1920 screen with speedf 100 passes -1920 on the twentieth tick
        /// (-2000) and is set to -1920.
        /// </summary>
        private void Feature_NextTimer_Tick(object sender, EventArgs e)
        {
            GVFeature.Margin = new Thickness(GVFeature.Margin.Left - speedf, GVFeature.Margin.Top, GVFeature.Margin.Right, GVFeature.Margin.Bottom);

            if (GVFeature.Margin.Left < -1 * FCurrentImage * SystemParameters.PrimaryScreenWidth)
            {
                GVFeature.Margin = new Thickness(-1 * FCurrentImage * SystemParameters.PrimaryScreenWidth, GVFeature.Margin.Top, GVFeature.Margin.Right, GVFeature.Margin.Bottom);
                scaleTimer.Stop();
                scaleTimer.Tick -= Video_NextLimitTimer_Tick;
                scaleTimer = null;

                isMove = false;
            }
        }

        /// <summary>
        /// Slides one page right at speedf per tick, then snaps once the margin rises above the
        /// target.
        /// </summary>
        private void Feature_LastTimer_Tick(object sender, EventArgs e)
        {
            GVFeature.Margin = new Thickness(GVFeature.Margin.Left + speedf, GVFeature.Margin.Top, GVFeature.Margin.Right, GVFeature.Margin.Bottom);

            if (GVFeature.Margin.Left > -1 * FCurrentImage * SystemParameters.PrimaryScreenWidth)
            {
                GVFeature.Margin = new Thickness(-1 * FCurrentImage * SystemParameters.PrimaryScreenWidth, GVFeature.Margin.Top, GVFeature.Margin.Right, GVFeature.Margin.Bottom);
                scaleTimer.Stop();
                scaleTimer.Tick -= Video_NextLimitTimer_Tick;
                scaleTimer = null;

                isMove = false;
            }
        }

        # endregion

        /// <summary>
        /// Recolors the text of each section from color.xml. Each of the six keys is read on its
        /// own, and each key sets one brush that is shared by all the controls of that section.
        /// </summary>
        public void InitUIColor()
        {
            BrushConverter bc = new BrushConverter();
            // Every read uses the same file and the same third argument, "value", in place of the
            // language argument used for texts.
            string cm = XMLControler.readXML(ProgramDataPath + "/data/setting/color.xml", "//main", "value");
            string cv = XMLControler.readXML(ProgramDataPath + "/data/setting/color.xml", "//video", "value");
            string cf = XMLControler.readXML(ProgramDataPath + "/data/setting/color.xml", "//features", "value");
            string cr = XMLControler.readXML(ProgramDataPath + "/data/setting/color.xml", "//related", "value");
            string ca = XMLControler.readXML(ProgramDataPath + "/data/setting/color.xml", "//accessories", "value");
            string cs = XMLControler.readXML(ProgramDataPath + "/data/setting/color.xml", "//spec", "value");
            // An empty value leaves that section's colors as they already are, so any section can
            // be left out of the settings.
            if (!cm.Equals(""))
            {
                // BrushConverter accepts color names or hex strings such as #FF0000. A string it
                // cannot parse throws, which stops the remaining sections from being colored.
                Brush cmb = (Brush)bc.ConvertFrom(cm);
                TFeature_bar.Foreground = cmb;
                TImage1_bar.Foreground = cmb;
                TImage3_bar.Foreground = cmb;
                TImage5_bar.Foreground = cmb;
                TImage4_bar.Foreground = cmb;
                TImage2_bar.Foreground = cmb;
            }
            if (!cv.Equals(""))
            {
                // Colors the video section's title and description.
                Brush cvb = (Brush)bc.ConvertFrom(cv);
                TVTitle.Foreground = cvb;
                TVVideo_Description.Foreground = cvb;
            }
            if (!cf.Equals(""))
            {
                // Colors the features title and the per-image title and description that the
                // carousel rewrites on each page change.
                Brush cfb = (Brush)bc.ConvertFrom(cf);
                TFTitle.Foreground = cfb;
                TFImageTitle.Foreground = cfb;
                TFImageDescription.Foreground = cfb;
            }
            if (!cr.Equals(""))
            {
                // Colors the related section's title, image title and both description texts.
                Brush crb = (Brush)bc.ConvertFrom(cr);
                TRTitle.Foreground = crb;
                TRImageTitle.Foreground = crb;
                TRImageDescription.Foreground = crb;
                TRImageDescription2.Foreground = crb;
            }
            if (!ca.Equals(""))
            {
                // Colors the accessories section's title, image title and both description texts.
                Brush cab = (Brush)bc.ConvertFrom(ca);
                TATitle.Foreground = cab;
                TAImageTitle.Foreground = cab;
                TAImageDescription.Foreground = cab;
                TAImageDescription2.Foreground = cab;
            }
            if (!cs.Equals(""))
            {
                // The spec section has the most text: title, price, promotion and every title and
                // content pair of the spec table.
                Brush csb = (Brush)bc.ConvertFrom(cs);
                TSTitle.Foreground = csb;
                TSPrice.Foreground = csb;
                SpecPromotion.Foreground = csb;
                TSModel.Foreground = csb;
                TSModelContent.Foreground = csb;
                TSCPUTitle.Foreground = csb;
                TSCPUContent.Foreground = csb;
                TSOSTitle.Foreground = csb;
                TSOSContent.Foreground = csb;
                TSGPTitle.Foreground = csb;
                TSGPContent.Foreground = csb;
                TSMMTitle.Foreground = csb;
                TSMMContent.Foreground = csb;
                TSSGTitle.Foreground = csb;
                TSSGContent.Foreground = csb;
                TSDPTitle.Foreground = csb;
                TSDPContent.Foreground = csb;
                TSODTitle.Foreground = csb;
                TSODContent.Foreground = csb;
                TSDITitle.Foreground = csb;
                TSDIContent.Foreground = csb;
                TSWETitle.Foreground = csb;
                TSWEContent.Foreground = csb;
            }
        }
    }
}
