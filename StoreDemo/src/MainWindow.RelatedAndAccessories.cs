/*
 * Drives two full-screen image carousels, for related models and for accessories, and the grow and
 * shrink animations that move the third and fourth home-page tiles into and out of the shared
 * video player. Each carousel is built when it opens: its lists come from the Setfiles calls, one
 * screen-wide Image per item is placed side by side in a wide inner grid, and a row of dot buttons
 * goes below it. A page turn slides the inner grid's left margin to minus the page index times the
 * screen width. Swipes, dot clicks, edge bounces and tile animations all run on the one shared
 * scaleTimer. The shared isMove flag blocks a new move until the running one snaps into place, and
 * both carousels read and write the same FCurrentImage, isclicking and pointer fields.
 */
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Media.Animation;
using System.Windows.Threading;
using AppVisibilityNotifyLib;

namespace StoreDemo
{
	public partial class MainWindow : Window
	{
		//////////////////////////////////////////////////////////////////////////Video Function
		#region Video Function
		private void image3Timer_B_Tick(object sender, EventArgs e)
		{
			// Each tick grows the tile by the width and height steps in row 2 of setImageValue. It
			// also shifts the tile's top-left corner by setImageLeft[2] and setImageTop[2], so
			// size and position change together.
			this.Image3.Width += this.setImageValue[2, 0];
			this.Image3.Height += this.setImageValue[2, 1];
			this.Image3.Margin = new Thickness(this.Image3.Margin.Left + this.setImageLeft[2], this.Image3.Margin.Top + this.setImageTop[2], 0, 0);
			// Growth ends once the tile is at least as tall as the window. The last step can
			// overshoot, so the tile is set to MEVideo's exact size and margin before it is
			// hidden, and the video appears where the tile ended.
			if (this.Image3.Height >= this.Height)
			{
				this.Image3.Height = this.MEVideo.Height;
				this.Image3.Width = this.MEVideo.Width;
				this.Image3.Margin = new Thickness(this.MEVideo.Margin.Left, this.MEVideo.Margin.Top, 0, 0);
				this.Image3.Visibility = System.Windows.Visibility.Hidden;
				// The shared scaleTimer is stopped and dropped here, so the next animation or page
				// move can create a fresh one.
				this.scaleTimer.Stop();
				this.scaleTimer.Tick -= new EventHandler(Video_NextLimitTimer_Tick);
				this.scaleTimer = null;
				this.MEVideo.Visibility = System.Windows.Visibility.Visible;
				// The video comes from VideoList at currentImage, so currentImage must be a valid
				// index into VideoList when the growth finishes.
				this.MEVideo.Source = new Uri(this.VideoList[this.currentImage], UriKind.Absolute);
				// launchTimer stays stopped while the video plays. isLaunchTimerStart records
				// that, so MEVideo_MouseDown restarts it only once.
				this.launchTimer.Stop();
				this.isLaunchTimerStart = false;
				this.MEVideo.Play();
				this.isplay = true;
			}
		}

		/// <summary>
		/// Reverse of image3Timer_B_Tick: each tick shows the tile and takes the same width, height
		/// and margin steps back.
		/// </summary>
		private void image3Timer_S_Tick(object sender, EventArgs e)
		{
			this.Image3.Visibility = System.Windows.Visibility.Visible;
			this.Image3.Width -= this.setImageValue[2, 0];
			this.Image3.Height -= this.setImageValue[2, 1];
			this.Image3.Margin = new Thickness(this.Image3.Margin.Left - this.setImageLeft[2], this.Image3.Margin.Top - this.setImageTop[2], 0, 0);
			// When the height reaches or passes oriImagesize[2,1], size and margin are reset from
			// the stored originals. Example: original height 200, current 230, step 20: the next
			// tick gives 210, the one after gives 190, which passes the check and is set to 200.
			if (this.Image3.Height <= this.oriImagesize[2, 1])
			{
				this.Image3.Width = this.oriImagesize[2, 0];
				this.Image3.Height = this.oriImagesize[2, 1];
				this.Image3.Margin = new Thickness(this.oriImageLeft[2], this.oriImageTop[2], 0, 0);
				this.scaleTimer.Stop();
				this.scaleTimer.Tick -= new EventHandler(Video_NextLimitTimer_Tick);
				this.scaleTimer = null;
				// The other three tiles are shown again only once Image3 is back in its original
				// place.
				this.Image1.Visibility = System.Windows.Visibility.Visible;
				this.Image2.Visibility = System.Windows.Visibility.Visible;
				this.Image4.Visibility = System.Windows.Visibility.Visible;
			}
		}
		#endregion

		//////////////////////////////////////////////////////////////////////////RELATEDimage Function
		#region RELATEDimage Function
		private void Image4_Click()
		{
			// After these two calls the related-model lists are read as the page content.
			// RelatedGridImageList gives one absolute image path per page, and the two description
			// lists are indexed by the same page number.
			Setfiles.setSelectedImageList(MainWindow.RelatedGridImageList, MainWindow.RelatedGridImageTitle, MainWindow.RelatedGridImageDescription, MainWindow.ProgramDataPath + "/data/images/related_models/", "//related_models_image_title", "//related_models_image_description", "//related_models_image_selected");
			Setfiles.setDescription2(MainWindow.RelatedGridImageDescription2, MainWindow.ProgramDataPath + "/data/images/related_models/", "//related_models_image_sub_description", "//related_models_image_selected");
			
			BaseGrid.Visibility = System.Windows.Visibility.Hidden;
			RelatedGrid.Visibility = System.Windows.Visibility.Visible;


			// countRG is the page count. It sizes the two arrays below and bounds the dot loops in
			// RelatedGridButtons_Click and BRBack_Click.
			this.countRG = RelatedGridImageList.Count;
			// Text is set only when titles exist, so an empty selection leaves the earlier text in
			// place. On this page the title box is always emptied, and only the two descriptions
			// show page 0.
			if (RelatedGridImageTitle.Count != 0)
			{
				
				TRImageTitle.Text = "";
				TRImageDescription.Text = RelatedGridImageDescription[0];
				TRImageDescription2.Text = RelatedGridImageDescription2[0];
				

			}
			// Every open starts on page 0, which matches the zero left margin set just below.
			FCurrentImage = 0;

			// The inner grid is as wide as all pages side by side. For 3 pages on a 1920-wide
			// screen it is 5760 wide, and page k starts at 1920 * k.
			GVRelatedGrid.Width = SystemParameters.PrimaryScreenWidth * countRG;
			GVRelatedGrid.Margin = new Thickness(0, GVRelatedGrid.Margin.Top, GVRelatedGrid.Margin.Right, GVRelatedGrid.Margin.Bottom);

			RelatedGridImages = new Image[countRG];
			RelatedGridButtons = new Button[countRG];

			// The text boxes get the same press, release and move handlers as the images, so a
			// drag that starts on the text also turns the page.
			TRImageTitle.MouseDown += RelatedGridImages_MouseDown;
			TRImageTitle.MouseUp += RelatedGridImages_MouseUp;
			TRImageTitle.MouseMove += RelatedGridImages_MouseMove;
			TRImageDescription.MouseDown += RelatedGridImages_MouseDown;
			TRImageDescription.MouseUp += RelatedGridImages_MouseUp;
			TRImageDescription.MouseMove += RelatedGridImages_MouseMove;

			for (int i = 0; i < countRG; i++)
			{
				RelatedGridImages[i] = new Image();
				RelatedGridImages[i].Stretch = System.Windows.Media.Stretch.Fill;
				RelatedGridImages[i].HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
				// Each image fills one screen width and the inner grid's height. Its left margin
				// puts it in its own page slot.
				RelatedGridImages[i].Source = new BitmapImage(new Uri(RelatedGridImageList[i], UriKind.Absolute));
				RelatedGridImages[i].Width = SystemParameters.PrimaryScreenWidth;
				RelatedGridImages[i].Height = GVRelatedGrid.Height;
				RelatedGridImages[i].Margin = new Thickness(SystemParameters.PrimaryScreenWidth * i, 0, 0, 0);
				RelatedGridImages[i].Visibility = Visibility.Visible;
				RelatedGridImages[i].MouseDown += RelatedGridImages_MouseDown;
				RelatedGridImages[i].MouseUp += RelatedGridImages_MouseUp;
				RelatedGridImages[i].MouseMove += RelatedGridImages_MouseMove;
				GVRelatedGrid.Children.Add(RelatedGridImages[i]);

				// sta is the left edge of the centred dot row, whose width is 24 * sw per dot plus
				// 20 * sw per gap. With 3 pages, sw of 1 and a 1920 screen: 72 + 40 = 112, so sta
				// = 960 - 56 = 904.
				double sta = SystemParameters.PrimaryScreenWidth / 2 - ((24 * countRG * sw) + (20 * (countRG - 1) * sw)) / 2;

				RelatedGridButtons[i] = new Button();
				// A non-focusable dot does not take keyboard focus when it is clicked.
				RelatedGridButtons[i].Focusable = false;
				RelatedGridButtons[i].HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
				RelatedGridButtons[i].VerticalAlignment = System.Windows.VerticalAlignment.Top;
				RelatedGridButtons[i].BorderThickness = new Thickness(0);
				RelatedGridButtons[i].Width = 24 * sw;
				RelatedGridButtons[i].Height = 24 * sw;
				RelatedGridButtons[i].Style = FindResource("nullButton") as Style;
				ImageBrush dot = new ImageBrush();
				dot.ImageSource = new BitmapImage(new Uri("pack://application:,,,/Resources/Images/dot_normal.png", UriKind.Absolute));
				dot.Stretch = Stretch.Fill;
				RelatedGridButtons[i].Background = dot;
				// Dot i sits (24 + 20) * sw to the right of dot i - 1, at a fixed top of 720 * sh.
				// In the example above the dots land at 904, 948 and 992.
				RelatedGridButtons[i].Margin = new Thickness(sta + (i * (24 + 20) * sw), 720 * sh, 0, 0);
				RelatedGridButtons[i].Click += RelatedGridButtons_Click;
				// The dots go into RelatedGrid rather than the sliding GVRelatedGrid, so their
				// places do not change when the margin of the inner grid moves.
				RelatedGrid.Children.Add(RelatedGridButtons[i]);
			}
			// setFeatureButtons gets the current page and the dot array after each page change in
			// this file, starting here with page 0.
			setFeatureButtons(FCurrentImage, RelatedGridButtons);
			

		}

		/// <summary>
		/// A dot click jumps straight to that dot's page. The sender is matched against
		/// RelatedGridButtons to find its index, and the signed distance from the current page
		/// picks the slide direction.
		/// </summary>
		private void RelatedGridButtons_Click(object sender, RoutedEventArgs e)
		{
			// isMove blocks a click while any slide or bounce is running. It is set before a timer
			// starts and cleared only when that timer finishes.
			if (isMove)
			{
				return;
			}

			isMove = true;

			int toCount = -1;

			for (int i = 0; i < this.countRG; i++)
			{
				if (sender == this.RelatedGridButtons[i])
				{
					toCount = i;
					break;
				}
			}

			// movecount keeps the signed page distance for the tick handlers, which multiply their
			// step by its absolute value. Example: from page 0 to page 3, movecount is 3 and each
			// tick moves 3 * speedf, so a long jump takes about as many ticks as a one-page slide.
			this.movecount = toCount - FCurrentImage;

			// FCurrentImage takes the target before the slide starts, because the ticks compare
			// the margin against the target page's position.
			this.FCurrentImage = toCount;

			if (this.movecount < 0)
			{
				this.scaleTimer = new DispatcherTimer();
				this.scaleTimer.Tick += new System.EventHandler(RelatedGrid_ButtonMoveLastTimer_Tick);
				this.scaleTimer.Interval = TimeSpan.FromMilliseconds(this.scaleSpeed);
				this.scaleTimer.Start();
			}
			else if (this.movecount > 0)
			{
				this.scaleTimer = new DispatcherTimer();
				this.scaleTimer.Tick += new System.EventHandler(RelatedGrid_ButtonMoveNextTimer_Tick);
				this.scaleTimer.Interval = TimeSpan.FromMilliseconds(this.scaleSpeed);
				this.scaleTimer.Start();
			}
			else
			{
				// The current page's dot: nothing moves, so the lock is released at once.
				this.isMove = false;
			}

			

			// The text switches to the target page at once, before the slide finishes.
			TRImageTitle.Text = "";
			TRImageDescription.Text = RelatedGridImageDescription[FCurrentImage];
			TRImageDescription2.Text = RelatedGridImageDescription2[FCurrentImage];
			
			setFeatureButtons(FCurrentImage, RelatedGridButtons);
		}

		/// <summary>
		/// Slides the inner grid right, toward earlier pages, by speedf times the page distance on
		/// each tick.
		/// </summary>
		private void RelatedGrid_ButtonMoveLastTimer_Tick(object sender, EventArgs e)
		{
			this.GVRelatedGrid.Margin = new Thickness( this.GVRelatedGrid.Margin.Left + this.speedf * Math.Abs(movecount), this.GVRelatedGrid.Margin.Top, this.GVRelatedGrid.Margin.Right, this.GVRelatedGrid.Margin.Bottom);
			// Once the margin passes the target, minus FCurrentImage times the screen width, it is
			// set to that exact value, so steps that don't divide the distance evenly still end on
			// the page. Example: target -1920, margin -2000, step 150: -1850 passes and becomes
			// -1920.
			if (this.GVRelatedGrid.Margin.Left > -1 * this.FCurrentImage * SystemParameters.PrimaryScreenWidth)
			{
				this.GVRelatedGrid.Margin = new Thickness(-1 * this.FCurrentImage * SystemParameters.PrimaryScreenWidth, this.GVRelatedGrid.Margin.Top, this.GVRelatedGrid.Margin.Right, this.GVRelatedGrid.Margin.Bottom);
				// Stopping the timer and clearing isMove together frees the lock for the next
				// swipe or dot click.
				this.scaleTimer.Stop();
				this.scaleTimer.Tick -= new System.EventHandler(Video_NextLimitTimer_Tick);
				this.scaleTimer = null;

				this.isMove = false;
			}
		}

		/// <summary>
		/// Mirror of the previous handler: it moves left toward later pages and stops once the
		/// margin falls below the target page's position.
		/// </summary>
		private void RelatedGrid_ButtonMoveNextTimer_Tick(object sender, EventArgs e)
		{
			this.GVRelatedGrid.Margin = new Thickness(this.GVRelatedGrid.Margin.Left - this.speedf  * Math.Abs(movecount), this.GVRelatedGrid.Margin.Top, this.GVRelatedGrid.Margin.Right, this.GVRelatedGrid.Margin.Bottom);
			if (this.GVRelatedGrid.Margin.Left < -1 * this.FCurrentImage * SystemParameters.PrimaryScreenWidth)
			{
				this.GVRelatedGrid.Margin = new Thickness(-1 * this.FCurrentImage * SystemParameters.PrimaryScreenWidth, this.GVRelatedGrid.Margin.Top, this.GVRelatedGrid.Margin.Right, this.GVRelatedGrid.Margin.Bottom);
				this.scaleTimer.Stop();
				this.scaleTimer.Tick -= new System.EventHandler(Video_NextLimitTimer_Tick);
				this.scaleTimer = null;

				this.isMove = false;
			}
		}

		/// <summary>
		/// Turns a drag into at most one page move. While the button is held, the horizontal
		/// distance from the press point is checked against 60 units. A leftward drag goes to the
		/// next page and a rightward one to the previous page, or plays the edge bounce when no
		/// page lies that way.
		/// </summary>
		private void RelatedGridImages_MouseMove(object sender, System.Windows.Input.MouseEventArgs e)
		{
			if (this.isclicking)
			{
				this.mouseLocation = e.MouseDevice.GetPosition(this);
				// The difference is positive when the pointer moved left. Example: pressed at X
				// 500 and now at 430, the difference is 70, which is over 60, so the next page is
				// asked for.
				if (this.currentLocation.X - this.mouseLocation.X > 60.0)
				{
					if (this.isMove)
					{
						return;
					}

					// The last page has no next page, so the bounce runs instead. LimitCount and
					// LimitDirect are reset so the bounce starts in its outward phase.
					if (this.FCurrentImage == countRG - 1)
					{
						this.isMove = true;
						this.LimitCount = 0;
						this.LimitDirect = 0;
						this.scaleTimer = new DispatcherTimer();
						this.scaleTimer.Tick += new System.EventHandler(Related_NextLimitTimer_Tick);
						this.scaleTimer.Interval = TimeSpan.FromMilliseconds(this.scaleSpeed);
						this.scaleTimer.Start();

						// With isclicking cleared, the rest of this drag does nothing, and a new
						// press is needed for another move.
						this.isclicking = false;

						return;
					}
					else
					{
						this.isMove = true;
						// The page index and text change before the slide starts, as they do on a
						// dot click.
						this.FCurrentImage = this.FCurrentImage + 1;
						
						TRImageTitle.Text = "";
						TRImageDescription.Text = RelatedGridImageDescription[FCurrentImage];
						TRImageDescription2.Text = RelatedGridImageDescription2[FCurrentImage];
						// Any scaleTimer still held is stopped and dropped before a new one is
						// made.
						if (this.scaleTimer != null)
						{
							this.scaleTimer.Stop();
							this.scaleTimer.Tick -= new System.EventHandler(Video_NextLimitTimer_Tick);
							this.scaleTimer = null;
						}
						this.scaleTimer = new DispatcherTimer();
						// A swipe moves one page, so this tick steps by speedf alone, not by a
						// multiple of it.
						this.scaleTimer.Tick += new System.EventHandler(RelatedGridImages_NextTimer_Tick);
						this.scaleTimer.Interval = TimeSpan.FromMilliseconds(this.scaleSpeed);
						this.scaleTimer.Start();

						this.isclicking = false;
					}
					
					// The dots are updated only when the page index changed. The bounce branch
					// returns before it reaches this line.
					setFeatureButtons(FCurrentImage, RelatedGridButtons);
				}

				// A rightward drag of more than 60 units mirrors the branch above: it goes to the
				// previous page, or bounces when already on page 0.
				if (this.currentLocation.X - this.mouseLocation.X < -60.0)
				{
					if (this.isMove)
					{
						return;
					}

					if (this.FCurrentImage == 0)
					{
						this.isMove = true;
						this.LimitCount = 0;
						this.LimitDirect = 0;
						this.scaleTimer = new DispatcherTimer();
						this.scaleTimer.Tick += new System.EventHandler(Related_LastLimitTimer_Tick);
						this.scaleTimer.Interval = TimeSpan.FromMilliseconds(this.scaleSpeed);
						this.scaleTimer.Start();

						this.isclicking = false;

						return;
					}
					else
					{
						this.isMove = true;
						this.FCurrentImage = this.FCurrentImage - 1;
						
						TRImageTitle.Text = "";
						TRImageDescription.Text = RelatedGridImageDescription[FCurrentImage];
						TRImageDescription2.Text = RelatedGridImageDescription2[FCurrentImage];
						if (this.scaleTimer != null)
						{
							this.scaleTimer.Stop();
							this.scaleTimer.Tick -= new System.EventHandler(Video_NextLimitTimer_Tick);
							this.scaleTimer = null;
						}
						this.scaleTimer = new DispatcherTimer();
						this.scaleTimer.Tick += new System.EventHandler(RelatedGridImages_LastTimer_Tick);
						this.scaleTimer.Interval = TimeSpan.FromMilliseconds(this.scaleSpeed);
						this.scaleTimer.Start();

						this.isclicking = false;
					}

					setFeatureButtons(FCurrentImage, RelatedGridButtons);
				}
			}
		}

		/// <summary>
		/// Releasing the button ends the drag, so later movement is ignored until the next press.
		/// </summary>
		private void RelatedGridImages_MouseUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
		{
			this.isclicking = false;
			currentLocation = e.MouseDevice.GetPosition(this);
		}

		private void RelatedGridImages_MouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
		{
			// The press point becomes the reference that the MouseMove handlers measure the drag
			// from. Both carousels use these two handlers.
			this.isclicking = true;
			currentLocation = e.MouseDevice.GetPosition(this);
		}

		private void Related_LastLimitTimer_Tick(object sender, EventArgs e)
		{
			// The bounce after a rightward drag on the first page. LimitDirect 0 is the outward
			// phase and 1 the return phase, and LimitCount counts ticks within a phase. Six steps
			// of speedf/4 go right, then six come back, so the grid ends where it began. With
			// speedf of 40, it moves out 60 in steps of 10.
			if (LimitDirect == 0)
			{
				if (LimitCount < 6)
				{
					GVRelatedGrid.Margin = new Thickness(GVRelatedGrid.Margin.Left + speedf/4, GVRelatedGrid.Margin.Top, GVRelatedGrid.Margin.Right, GVRelatedGrid.Margin.Bottom);
					LimitCount++;
				}
					
				// The check follows the increment in the same tick, so the phase switches right
				// after the sixth step and no idle tick comes between the phases.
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
					GVRelatedGrid.Margin = new Thickness(GVRelatedGrid.Margin.Left - speedf/4, GVRelatedGrid.Margin.Top, GVRelatedGrid.Margin.Right, GVRelatedGrid.Margin.Bottom);
					LimitCount++;
				}
					
				if (LimitCount >= 6)
				{
					// Only after the return phase does the timer stop and isMove clear, so no
					// swipe or dot click can start in the middle of a bounce.
					this.scaleTimer.Stop();
					this.scaleTimer.Tick -= new System.EventHandler(Video_NextLimitTimer_Tick);
					this.scaleTimer = null;

					isMove = false;
				}
			}
		}

		private void Related_NextLimitTimer_Tick(object sender, EventArgs e)
		{
			// The bounce after a leftward drag on the last page: the same twelve ticks, but
			// outward to the left first and then back to the right.
			if (LimitDirect == 0)
			{
				if (LimitCount < 6)
				{
					GVRelatedGrid.Margin = new Thickness(GVRelatedGrid.Margin.Left - speedf/4, GVRelatedGrid.Margin.Top, GVRelatedGrid.Margin.Right, GVRelatedGrid.Margin.Bottom);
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
					GVRelatedGrid.Margin = new Thickness(GVRelatedGrid.Margin.Left + speedf/4, GVRelatedGrid.Margin.Top, GVRelatedGrid.Margin.Right, GVRelatedGrid.Margin.Bottom);
					LimitCount++;
				}

				if (LimitCount >= 6)
				{
					this.scaleTimer.Stop();
					this.scaleTimer.Tick -= new System.EventHandler(Video_NextLimitTimer_Tick);
					this.scaleTimer = null;

					isMove = false;
				}
			}
		}

		private void RelatedGridImages_NextTimer_Tick(object sender, EventArgs e)
		{
			// A one-page slide to the next page. FCurrentImage already holds the target, so the
			// stop point is minus FCurrentImage times the screen width.
			this.GVRelatedGrid.Margin = new Thickness(this.GVRelatedGrid.Margin.Left - this.speedf, this.GVRelatedGrid.Margin.Top, this.GVRelatedGrid.Margin.Right, this.GVRelatedGrid.Margin.Bottom);
			
			// Example: from page 1 to page 2 on a 1920 screen, the margin goes down from -1920,
			// passes -3840, and is then set to exactly -3840.
			if (this.GVRelatedGrid.Margin.Left < -1 * this.FCurrentImage * SystemParameters.PrimaryScreenWidth)
			{
				this.GVRelatedGrid.Margin = new Thickness(-1 * this.FCurrentImage * SystemParameters.PrimaryScreenWidth, this.GVRelatedGrid.Margin.Top, this.GVRelatedGrid.Margin.Right, this.GVRelatedGrid.Margin.Bottom);
				this.scaleTimer.Stop();
				this.scaleTimer.Tick -= new System.EventHandler(Video_NextLimitTimer_Tick);
				this.scaleTimer = null;

				this.isMove = false;
			}
		}

		private void RelatedGridImages_LastTimer_Tick(object sender, EventArgs e)
		{
			// A one-page slide to the previous page. It moves right until the margin rises above
			// the target page's position, then sets the margin to it.
			this.GVRelatedGrid.Margin = new Thickness(this.GVRelatedGrid.Margin.Left + this.speedf, this.GVRelatedGrid.Margin.Top, this.GVRelatedGrid.Margin.Right, this.GVRelatedGrid.Margin.Bottom);
			if (this.GVRelatedGrid.Margin.Left > -1 * this.FCurrentImage * SystemParameters.PrimaryScreenWidth)
			{
				this.GVRelatedGrid.Margin = new Thickness(-1 * this.FCurrentImage * SystemParameters.PrimaryScreenWidth, this.GVRelatedGrid.Margin.Top, this.GVRelatedGrid.Margin.Right, this.GVRelatedGrid.Margin.Bottom);
				this.scaleTimer.Stop();
				this.scaleTimer.Tick -= new System.EventHandler(Video_NextLimitTimer_Tick);
				this.scaleTimer = null;

				this.isMove = false;
			}
		}

		private void BRBack_Click(object sender, RoutedEventArgs e)
		{
			// Closing the page shows BaseGrid again and removes what Image4_Click built, so the
			// next open starts from empty grids.
			RelatedGrid.Visibility = System.Windows.Visibility.Hidden;
			BaseGrid.Visibility = System.Windows.Visibility.Visible;

			// The null check covers closing before any open has built the dot array. Dots are
			// removed one by one from RelatedGrid, while every child of GVRelatedGrid, page images
			// included, is cleared at once.
			if (this.RelatedGridButtons != null)
			{
				for (int i = 0; i < this.countRG; i++)
				{
					this.RelatedGrid.Children.Remove(this.RelatedGridButtons[i]);
				}
			}
			this.GVRelatedGrid.Children.Clear();
		}
		#endregion

		//////////////////////////////////////////////////////////////////////////ACCESSORIES Function
		#region ACCESSORIES Function
		/// <summary>
		/// The accessories page pages its selected items the way the related-models page does, and shows
		/// each item's title as well.
		/// </summary>
		private void Image5_Click()
		{
			// These calls use the accessories folder and keys. Afterwards AccessoriesImageList
			// gives one image per page, and the title and both description lists are indexed by
			// the same page number.
			Setfiles.setSelectedImageList(MainWindow.AccessoriesImageList, MainWindow.AccessoriesImageTitle, MainWindow.AccessoriesImageDescription, MainWindow.ProgramDataPath + "/data/images/Accessories/", "//accessories_image_title", "//accessories_image_description", "//accessories_image_selected");
			Setfiles.setDescription2(MainWindow.AccessoriesImageDescription2, MainWindow.ProgramDataPath + "/data/images/Accessories/", "//accessories_image_sub_description", "//accessories_image_selected");

			BaseGrid.Visibility = System.Windows.Visibility.Hidden;
			AccessoriesGrid.Visibility = System.Windows.Visibility.Visible;

			// countAC has the role countRG has on the related page: it sizes the arrays and bounds
			// the dot loops in AccessoriesButtons_Click and BABack_Click.
			this.countAC = AccessoriesImageList.Count;
			if (AccessoriesImageTitle.Count != 0)
			{
				TAImageTitle.Text = AccessoriesImageTitle[0];
				TAImageDescription.Text = AccessoriesImageDescription[0];
				TAImageDescription2.Text = AccessoriesImageDescription2[0];
			}
			// This is the same FCurrentImage field the related page uses, reset to 0 here.
			FCurrentImage = 0;

			GVAccessoriesGrid.Width = SystemParameters.PrimaryScreenWidth * countAC;
			GVAccessoriesGrid.Margin = new Thickness(0, GVAccessoriesGrid.Margin.Top, GVAccessoriesGrid.Margin.Right, GVAccessoriesGrid.Margin.Bottom);

			AccessoriesImages = new Image[countAC];
			AccessoriesButtons = new Button[countAC];

			// Press and release reuse the related page's handlers, which only record pointer
			// state. Movement goes to AccessoriesImages_MouseMove, so a swipe acts on this page's
			// grid and lists.
			TAImageTitle.MouseDown += RelatedGridImages_MouseDown;
			TAImageTitle.MouseUp += RelatedGridImages_MouseUp;
			TAImageTitle.MouseMove += AccessoriesImages_MouseMove;
			TAImageDescription.MouseDown += RelatedGridImages_MouseDown;
			TAImageDescription.MouseUp += RelatedGridImages_MouseUp;
			TAImageDescription.MouseMove += AccessoriesImages_MouseMove;

			for (int i = 0; i < countAC; i++)
			{
				AccessoriesImages[i] = new Image();
				AccessoriesImages[i].Stretch = System.Windows.Media.Stretch.Fill;
				AccessoriesImages[i].HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
				AccessoriesImages[i].Source = new BitmapImage(new Uri(AccessoriesImageList[i], UriKind.Absolute));
				AccessoriesImages[i].Width = SystemParameters.PrimaryScreenWidth;
				AccessoriesImages[i].Height = GVAccessoriesGrid.Height;
				AccessoriesImages[i].Margin = new Thickness(SystemParameters.PrimaryScreenWidth * i, 0, 0, 0);
				AccessoriesImages[i].Visibility = Visibility.Visible;
				AccessoriesImages[i].MouseDown += RelatedGridImages_MouseDown;
				AccessoriesImages[i].MouseUp += RelatedGridImages_MouseUp;
				AccessoriesImages[i].MouseMove += AccessoriesImages_MouseMove;
				GVAccessoriesGrid.Children.Add(AccessoriesImages[i]);

				// The same centring as on the related page. With 4 items, sw of 1 and a 1920
				// screen, the row is 96 + 60 = 156 wide, and sta = 960 - 78 = 882.
				double sta = SystemParameters.PrimaryScreenWidth / 2 - ((24 * countAC * sw) + (20 * (countAC - 1) * sw)) / 2;

				AccessoriesButtons[i] = new Button();
				AccessoriesButtons[i].Focusable = false;
				AccessoriesButtons[i].HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
				AccessoriesButtons[i].VerticalAlignment = System.Windows.VerticalAlignment.Top;
				AccessoriesButtons[i].BorderThickness = new Thickness(0);
				AccessoriesButtons[i].Width = 24 * sw;
				AccessoriesButtons[i].Height = 24 * sw;
				AccessoriesButtons[i].Style = FindResource("nullButton") as Style;
				ImageBrush dot = new ImageBrush();
				dot.ImageSource = new BitmapImage(new Uri("pack://application:,,,/Resources/Images/dot_normal.png", UriKind.Absolute));
				dot.Stretch = Stretch.Fill;
				AccessoriesButtons[i].Background = dot;
				// Dot i sits at sta plus 44 * sw per step, so in the example above the dots land
				// at 882, 926, 970 and 1014.
				AccessoriesButtons[i].Margin = new Thickness(sta + (i * (24 + 20) * sw), 720 * sh, 0, 0);
				AccessoriesButtons[i].Click += AccessoriesButtons_Click;
				// As on the related page, the dots go into AccessoriesGrid, not the sliding inner
				// grid.
				AccessoriesGrid.Children.Add(AccessoriesButtons[i]);
			}
			setFeatureButtons(FCurrentImage, AccessoriesButtons);
		}

		private void AccessoriesButtons_Click(object sender, RoutedEventArgs e)
		{
			// This dot click works like RelatedGridButtons_Click, but it searches
			// AccessoriesButtons and also sets the title.
			if (isMove)
			{
				return;
			}

			isMove = true;

			int toCount = -1;

			for (int i = 0; i < this.countAC; i++)
			{
				if (sender == this.AccessoriesButtons[i])
				{
					toCount = i;
					break;
				}
			}

			// Example: on page 3, clicking the first dot gives movecount -3, so the grid slides
			// right at 3 * speedf per tick.
			this.movecount = toCount - FCurrentImage;

			this.FCurrentImage = toCount;

			if (this.movecount < 0)
			{
				this.scaleTimer = new DispatcherTimer();
				this.scaleTimer.Tick += new System.EventHandler(Accessories_ButtonMoveLastTimer_Tick);
				this.scaleTimer.Interval = TimeSpan.FromMilliseconds(this.scaleSpeed);
				this.scaleTimer.Start();
			}
			else if (this.movecount > 0)
			{
				this.scaleTimer = new DispatcherTimer();
				this.scaleTimer.Tick += new System.EventHandler(Accessories_ButtonMoveNextTimer_Tick);
				this.scaleTimer.Interval = TimeSpan.FromMilliseconds(this.scaleSpeed);
				this.scaleTimer.Start();
			}
			else
			{
				// The current page's dot: nothing moves, so the lock is released at once.
				this.isMove = false;
			}

			// All three text fields switch to the target page before the slide finishes.
			TAImageTitle.Text = AccessoriesImageTitle[FCurrentImage];
			TAImageDescription.Text = AccessoriesImageDescription[FCurrentImage];
			TAImageDescription2.Text = AccessoriesImageDescription2[FCurrentImage];

			setFeatureButtons(FCurrentImage, AccessoriesButtons);
		}

		private void Accessories_ButtonMoveLastTimer_Tick(object sender, EventArgs e)
		{
			// A rightward multi-page slide. The step grows with the page distance, and the final
			// margin is set to the target page's position.
			this.GVAccessoriesGrid.Margin = new Thickness( this.GVAccessoriesGrid.Margin.Left + this.speedf * Math.Abs(movecount), this.GVAccessoriesGrid.Margin.Top, this.GVAccessoriesGrid.Margin.Right, this.GVAccessoriesGrid.Margin.Bottom);
			if (this.GVAccessoriesGrid.Margin.Left > -1 * this.FCurrentImage * SystemParameters.PrimaryScreenWidth)
			{
				this.GVAccessoriesGrid.Margin = new Thickness(-1 * this.FCurrentImage * SystemParameters.PrimaryScreenWidth, this.GVAccessoriesGrid.Margin.Top, this.GVAccessoriesGrid.Margin.Right, this.GVAccessoriesGrid.Margin.Bottom);
				this.scaleTimer.Stop();
				this.scaleTimer.Tick -= new System.EventHandler(Video_NextLimitTimer_Tick);
				this.scaleTimer = null;

				this.isMove = false;
			}
		}

		private void Accessories_ButtonMoveNextTimer_Tick(object sender, EventArgs e)
		{
			// A leftward multi-page slide that stops and sets the margin once it drops below the
			// target page's position.
			this.GVAccessoriesGrid.Margin = new Thickness(this.GVAccessoriesGrid.Margin.Left - this.speedf  * Math.Abs(movecount), this.GVAccessoriesGrid.Margin.Top, this.GVAccessoriesGrid.Margin.Right, this.GVAccessoriesGrid.Margin.Bottom);
			if (this.GVAccessoriesGrid.Margin.Left < -1 * this.FCurrentImage * SystemParameters.PrimaryScreenWidth)
			{
				this.GVAccessoriesGrid.Margin = new Thickness(-1 * this.FCurrentImage * SystemParameters.PrimaryScreenWidth, this.GVAccessoriesGrid.Margin.Top, this.GVAccessoriesGrid.Margin.Right, this.GVAccessoriesGrid.Margin.Bottom);
				this.scaleTimer.Stop();
				this.scaleTimer.Tick -= new System.EventHandler(Video_NextLimitTimer_Tick);
				this.scaleTimer = null;

				this.isMove = false;
			}
		}

		private void AccessoriesImages_MouseMove(object sender, System.Windows.Input.MouseEventArgs e)
		{
			// The same 60-unit drag rule as RelatedGridImages_MouseMove, applied to countAC, the
			// accessories lists and the accessories timers.
			if (this.isclicking)
			{
				this.mouseLocation = e.MouseDevice.GetPosition(this);
				if (this.currentLocation.X - this.mouseLocation.X > 60.0)
				{
					if (this.isMove)
					{
						return;
					}

					// On the last item a leftward drag plays the bounce instead of moving a page.
					if (this.FCurrentImage == countAC - 1)
					{
						this.isMove = true;
						this.LimitCount = 0;
						this.LimitDirect = 0;
						this.scaleTimer = new DispatcherTimer();
						this.scaleTimer.Tick += new System.EventHandler(Accessories_NextLimitTimer_Tick);
						this.scaleTimer.Interval = TimeSpan.FromMilliseconds(this.scaleSpeed);
						this.scaleTimer.Start();

						this.isclicking = false;

						return;
					}
					else
					{
						this.isMove = true;
						// The index and all three text fields change before the one-page slide
						// begins.
						this.FCurrentImage = this.FCurrentImage + 1;

						TAImageTitle.Text = AccessoriesImageTitle[FCurrentImage];
						TAImageDescription.Text = AccessoriesImageDescription[FCurrentImage];
						TAImageDescription2.Text = AccessoriesImageDescription2[FCurrentImage];
						if (this.scaleTimer != null)
						{
							this.scaleTimer.Stop();
							this.scaleTimer.Tick -= new System.EventHandler(Video_NextLimitTimer_Tick);
							this.scaleTimer = null;
						}
						this.scaleTimer = new DispatcherTimer();
						this.scaleTimer.Tick += new System.EventHandler(AccessoriesImages_NextTimer_Tick);
						this.scaleTimer.Interval = TimeSpan.FromMilliseconds(this.scaleSpeed);
						this.scaleTimer.Start();

						this.isclicking = false;
					}

					// The dots are updated only after a real page change, since the bounce branch
					// returns early.
					setFeatureButtons(FCurrentImage, AccessoriesButtons);
				}

				if (this.currentLocation.X - this.mouseLocation.X < -60.0)
				{
					if (this.isMove)
					{
						return;
					}

					// On the first item a rightward drag plays the bounce instead.
					if (this.FCurrentImage == 0)
					{
						this.isMove = true;
						this.LimitCount = 0;
						this.LimitDirect = 0;
						this.scaleTimer = new DispatcherTimer();
						this.scaleTimer.Tick += new System.EventHandler(Accessories_LastLimitTimer_Tick);
						this.scaleTimer.Interval = TimeSpan.FromMilliseconds(this.scaleSpeed);
						this.scaleTimer.Start();

						this.isclicking = false;

						return;
					}
					else
					{
						this.isMove = true;
						this.FCurrentImage = this.FCurrentImage - 1;

						TAImageTitle.Text = AccessoriesImageTitle[FCurrentImage];
						TAImageDescription.Text = AccessoriesImageDescription[FCurrentImage];
						TAImageDescription2.Text = AccessoriesImageDescription2[FCurrentImage];
						if (this.scaleTimer != null)
						{
							this.scaleTimer.Stop();
							this.scaleTimer.Tick -= new System.EventHandler(Video_NextLimitTimer_Tick);
							this.scaleTimer = null;
						}
						this.scaleTimer = new DispatcherTimer();
						this.scaleTimer.Tick += new System.EventHandler(AccessoriesImages_LastTimer_Tick);
						this.scaleTimer.Interval = TimeSpan.FromMilliseconds(this.scaleSpeed);
						this.scaleTimer.Start();

						this.isclicking = false;
					}

					setFeatureButtons(FCurrentImage, AccessoriesButtons);
				}
			}
		}

		private void Accessories_LastLimitTimer_Tick(object sender, EventArgs e)
		{
			// The bounce on the first item: six steps of speedf/4 to the right, six back, and only
			// then is the lock released.
			if (LimitDirect == 0)
			{
				if (LimitCount < 6)
				{
					GVAccessoriesGrid.Margin = new Thickness(GVAccessoriesGrid.Margin.Left + speedf/4, GVAccessoriesGrid.Margin.Top, GVAccessoriesGrid.Margin.Right, GVAccessoriesGrid.Margin.Bottom);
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
					GVAccessoriesGrid.Margin = new Thickness(GVAccessoriesGrid.Margin.Left - speedf/4, GVAccessoriesGrid.Margin.Top, GVAccessoriesGrid.Margin.Right, GVAccessoriesGrid.Margin.Bottom);
					LimitCount++;
				}

				if (LimitCount >= 6)
				{
					this.scaleTimer.Stop();
					this.scaleTimer.Tick -= new System.EventHandler(Video_NextLimitTimer_Tick);
					this.scaleTimer = null;

					isMove = false;
				}
			}
		}

		private void Accessories_NextLimitTimer_Tick(object sender, EventArgs e)
		{
			// The bounce on the last item: six steps of speedf/4 to the left, then six back to the
			// start.
			if (LimitDirect == 0)
			{
				if (LimitCount < 6)
				{
					GVAccessoriesGrid.Margin = new Thickness(GVAccessoriesGrid.Margin.Left - speedf/4, GVAccessoriesGrid.Margin.Top, GVAccessoriesGrid.Margin.Right, GVAccessoriesGrid.Margin.Bottom);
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
					GVAccessoriesGrid.Margin = new Thickness(GVAccessoriesGrid.Margin.Left + speedf/4, GVAccessoriesGrid.Margin.Top, GVAccessoriesGrid.Margin.Right, GVAccessoriesGrid.Margin.Bottom);
					LimitCount++;
				}

				if (LimitCount >= 6)
				{
					this.scaleTimer.Stop();
					this.scaleTimer.Tick -= new System.EventHandler(Video_NextLimitTimer_Tick);
					this.scaleTimer = null;

					isMove = false;
				}
			}
		}

		private void AccessoriesImages_NextTimer_Tick(object sender, EventArgs e)
		{
			// A one-page slide to the next item, ending exactly at minus FCurrentImage times the
			// screen width.
			this.GVAccessoriesGrid.Margin = new Thickness(this.GVAccessoriesGrid.Margin.Left - this.speedf, this.GVAccessoriesGrid.Margin.Top, this.GVAccessoriesGrid.Margin.Right, this.GVAccessoriesGrid.Margin.Bottom);

			if (this.GVAccessoriesGrid.Margin.Left < -1 * this.FCurrentImage * SystemParameters.PrimaryScreenWidth)
			{
				this.GVAccessoriesGrid.Margin = new Thickness(-1 * this.FCurrentImage * SystemParameters.PrimaryScreenWidth, this.GVAccessoriesGrid.Margin.Top, this.GVAccessoriesGrid.Margin.Right, this.GVAccessoriesGrid.Margin.Bottom);
				this.scaleTimer.Stop();
				this.scaleTimer.Tick -= new System.EventHandler(Video_NextLimitTimer_Tick);
				this.scaleTimer = null;

				this.isMove = false;
			}
		}

		private void AccessoriesImages_LastTimer_Tick(object sender, EventArgs e)
		{
			// A one-page slide to the previous item, moving right until it passes the target and
			// then setting the margin to it.
			this.GVAccessoriesGrid.Margin = new Thickness(this.GVAccessoriesGrid.Margin.Left + this.speedf, this.GVAccessoriesGrid.Margin.Top, this.GVAccessoriesGrid.Margin.Right, this.GVAccessoriesGrid.Margin.Bottom);
			if (this.GVAccessoriesGrid.Margin.Left > -1 * this.FCurrentImage * SystemParameters.PrimaryScreenWidth)
			{
				this.GVAccessoriesGrid.Margin = new Thickness(-1 * this.FCurrentImage * SystemParameters.PrimaryScreenWidth, this.GVAccessoriesGrid.Margin.Top, this.GVAccessoriesGrid.Margin.Right, this.GVAccessoriesGrid.Margin.Bottom);
				this.scaleTimer.Stop();
				this.scaleTimer.Tick -= new System.EventHandler(Video_NextLimitTimer_Tick);
				this.scaleTimer = null;

				this.isMove = false;
			}
		}

		private void BABack_Click(object sender, RoutedEventArgs e)
		{
			// Closing the accessories page shows BaseGrid and removes only the dots this page
			// added to AccessoriesGrid, then clears the inner grid.
			AccessoriesGrid.Visibility = System.Windows.Visibility.Hidden;
			BaseGrid.Visibility = System.Windows.Visibility.Visible;

			if (this.AccessoriesButtons != null)
			{
				for (int i = 0; i < this.countAC; i++)
				{
					this.AccessoriesGrid.Children.Remove(this.AccessoriesButtons[i]);
				}
			}
			this.GVAccessoriesGrid.Children.Clear();
		}
		#endregion

		//////////////////////////////////////////////////////////////////////////BIGLIVE Function
		#region BIGLIVE Function
		private void image4Timer_B_Tick(object sender, EventArgs e)
		{
			// Image4's grow step uses row 3 of the step tables. It works like the Image3 grow
			// tick: it grows until as tall as the window, then matches MEVideo and starts the
			// video.
			this.Image4.Width += this.setImageValue[3, 0];
			this.Image4.Height += this.setImageValue[3, 1];
			this.Image4.Margin = new Thickness(this.Image4.Margin.Left + this.setImageLeft[3], this.Image4.Margin.Top + this.setImageTop[3], 0, 0);
			// Reaching the window height ends the growth, and overshoot is removed by copying
			// MEVideo's size and margin.
			if (this.Image4.Height >= this.Height)
			{
				this.Image4.Height = this.MEVideo.Height;
				this.Image4.Width = this.MEVideo.Width;
				this.Image4.Margin = new Thickness(this.MEVideo.Margin.Left, this.MEVideo.Margin.Top, 0, 0);
				this.Image4.Visibility = System.Windows.Visibility.Hidden;
				this.scaleTimer.Stop();
				this.scaleTimer.Tick -= new EventHandler(Video_NextLimitTimer_Tick);
				this.scaleTimer = null;
				this.MEVideo.Visibility = System.Windows.Visibility.Visible;
				// As with Image3, the video is taken from VideoList at currentImage.
				this.MEVideo.Source = new Uri(this.VideoList[this.currentImage], UriKind.Absolute);
				this.launchTimer.Stop();
				this.isLaunchTimerStart = false;
				this.MEVideo.Play();
				this.isplay = true;
			}
		}

		private void image4Timer_S_Tick(object sender, EventArgs e)
		{
			// Image4's shrink steps back by row 3 of the step tables until the tile is no taller
			// than oriImagesize[3,1].
			this.Image4.Visibility = System.Windows.Visibility.Visible;
			this.Image4.Width -= this.setImageValue[3, 0];
			this.Image4.Height -= this.setImageValue[3, 1];
			this.Image4.Margin = new Thickness(this.Image4.Margin.Left - this.setImageLeft[3], this.Image4.Margin.Top - this.setImageTop[3], 0, 0);
			if (this.Image4.Height <= this.oriImagesize[3, 1])
			{
				// Size and margin come from the stored originals, so repeated subtraction leaves
				// no drift.
				this.Image4.Width = this.oriImagesize[3, 0];
				this.Image4.Height = this.oriImagesize[3, 1];
				this.Image4.Margin = new Thickness(this.oriImageLeft[3], this.oriImageTop[3], 0, 0);
				this.scaleTimer.Stop();
				this.scaleTimer.Tick -= new EventHandler(Video_NextLimitTimer_Tick);
				this.scaleTimer = null;
				// Here the other three tiles are Image1, Image2 and Image3.
				this.Image1.Visibility = System.Windows.Visibility.Visible;
				this.Image2.Visibility = System.Windows.Visibility.Visible;
				this.Image3.Visibility = System.Windows.Visibility.Visible;
			}
		}
		#endregion

		//////////////////////////////////////////////////////////////////////////MEDIA Function
		#region MEDIA Function
		private void MEVideo_MouseDown(object sender, MouseButtonEventArgs e)
		{
			// A touch stops and hides the video and clears isplay.
			this.MEVideo.Stop();
			this.isplay = false;
			this.MEVideo.Visibility = System.Windows.Visibility.Hidden;
			// launchTimer restarts only if it isn't already marked as running, so a second touch
			// or a video end does not start it again.
			if (!this.isLaunchTimerStart)
			{
				this.launchTimer.Start();
				this.isLaunchTimerStart = true;
			}
			// An attract video plays over the home page; its tile shrinks back.
			if (this.BaseGrid.Visibility == System.Windows.Visibility.Visible)
			{
				this.startImageTimer(new EventHandler[] { image1Timer_S_Tick, image2Timer_S_Tick, image3Timer_S_Tick, image4Timer_S_Tick });
			}
		}

		/// <summary>
		/// An attract video that ends is stopped as a touch stops it; the end of the videos page's own
		/// playback changes nothing.
		/// </summary>
		private void MEVideo_MediaEnded(object sender, RoutedEventArgs e)
		{
			if (this.BaseGrid.Visibility == System.Windows.Visibility.Visible)
			{
				// The event args are passed as null, which MEVideo_MouseDown never reads, so an
				// ending video and a touch take the same path.
				MEVideo_MouseDown(sender, null);
			}
		}
		#endregion
	}
}
