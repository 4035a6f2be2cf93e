/*
 * Shows a modal-style settings window that loads store display settings from an XML file, lets the
 * user edit them, and writes them back when OK is pressed. The constructor reads every value,
 * builds the unit list and two columns of generated check boxes (one per image found in the
 * related-model and accessory folders), and only then attaches the promotion check box handlers.
 * The XML file is the only state shared with the rest of the program; the check box arrays and the
 * image lists are parallel, so index i always refers to the XML elements numbered i + 1. BOk_Click
 * validates first and returns early on any problem, so nothing is written unless every check
 * passes.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Threading;
using System.Windows.Automation;
using System.Windows.Automation.Peers;
using System.Windows.Automation.Provider;
using System.Globalization;
using System.Timers;



namespace StoreDemo
{
    /// <summary>
    /// Interaction logic for SettingDialog.xaml
    /// </summary>
    public partial class SettingDialog : Window
    {
        /// <summary>
        /// Settings file read on open and written on OK; the same path is used for every value,
        /// including the per-image title and selection elements.
        /// </summary>
        public static string XmlPath = MainWindow.ProgramDataPath + "/data/setting/setting.xml";

        /// <summary>
        /// XPath-style selector for the element holding the main settings; the per-image elements
        /// use their own selectors instead.
        /// </summary>
        public static string NodeName = "//store_demo";

        /// <summary>
        /// Horizontal scale factor against a 1366-wide reference screen, e.g. 1920 / 1366 ≈ 1.41;
        /// used for horizontal gaps in SettingDialog_Loaded.
        /// </summary>
        private static double sw = System.Windows.SystemParameters.PrimaryScreenWidth / 1366;
        /// <summary>
        /// Vertical scale factor against a 768-high reference screen, e.g. 1080 / 768 ≈ 1.41; used
        /// for the unit image size and check box scaling.
        /// </summary>
        private static double sh = System.Windows.SystemParameters.PrimaryScreenHeight / 768;


        /// <summary>
        /// One check box per related-model image, sized from TotalRelatedGridImageList in the
        /// constructor; entry i maps to the XML elements ending in i + 1.
        /// </summary>
        private CheckBox[] RelatedCheckBox ;

        private CheckBox[] AccessoriesCheckBox;

        /// <summary>
        /// Filled by Setfiles.setImageList; only its Count is used here, to decide how many
        /// related-model check boxes to build and loop over.
        /// </summary>
        private List<String> TotalRelatedGridImageList = new List<string>();

        private List<String> TotalAccessoriesImageList = new List<string>();

        public SettingDialog(double MotherLeft,double MotherTop,double MotherWidth, double MotherHeight)
        {
            InitializeComponent();

            // Centres the dialog on the parent rectangle, e.g. parent Left 100 and Width 800 with
            // a dialog Width of 400 gives 100 + 400 - 200 = 300.
            this.Left = MotherLeft + (MotherWidth / 2) - (this.Width / 2);
            this.Top = MotherTop + (MotherHeight / 2) - (this.Height / 2);

            InitUI();
            // Localization overwrites label texts, so the colour resets below run afterwards and
            // the promotion branch can then grey some labels again.
            Localization();
            TBPrice.Foreground = System.Windows.Media.Brushes.Black;
            TBPromotionPeriod.Foreground = System.Windows.Media.Brushes.Black;
            TRelated.Foreground = System.Windows.Media.Brushes.Black;
            TAccessories.Foreground = System.Windows.Media.Brushes.Black;

            

            #region Read XMl
            // Any failure here, such as int.Parse on an empty date part or an impossible date in
            // the DateTime constructor, lands in the catch, which shows the exception and closes
            // the dialog.
            try
            {
                

                TBoxModel_Name.Text = StoreDemo.XMLControler.readXML(XmlPath,NodeName,"model");
                // An empty stored model name falls back to the value supplied by Registry_Control.
                if(TBoxModel_Name.Text.Equals(""))
                {
                    TBoxModel_Name.Text = Registry_Control.get_Product_state();
                }
                TBoxPrice.Text = StoreDemo.XMLControler.readXML(XmlPath,NodeName,"price");
                // The unit list is one comma-separated value, e.g. "USD, EUR" becomes the items
                // "USD" and "EUR" after Trim.
                String[] UnitList = StoreDemo.XMLControler.readXML(XmlPath,"//spec_unit","value").Split(',');
                for(int i=0;i<UnitList.Length;i++)
                {
                    CUnit.Items.Add(UnitList[i].Trim());
                } 


                // An image-only item is appended after the text units, so it is always the last
                // entry; BOk_Click relies on that position to store it as "TRY".
                StackPanel unitImagePanel = new StackPanel();
                unitImagePanel.Orientation = Orientation.Horizontal;
                unitImagePanel.Width = 20 * sh;
                unitImagePanel.Height = 20 * sh;
                Image unitImage = new Image();
                unitImage.Width = 20 * sh;
                unitImage.Height = 20 * sh;
                unitImage.Source = new System.Windows.Media.Imaging.BitmapImage(new System.Uri("pack://application:,,,/StoreDemo;component/Resources/Images/T2.PNG"));
                unitImagePanel.Children.Add(unitImage);

                CUnit.Items.Add(unitImagePanel);


                string storedUnit = StoreDemo.XMLControler.readXML(XmlPath,NodeName,"unit");
                
                // "TRY" is the marker BOk_Click writes when the last (image) item is chosen, so it
                // selects the last index rather than matching by text.
                if (storedUnit.Equals("TRY"))
                {
                    CUnit.SelectedIndex = CUnit.Items.Count - 1;
                }
                else
                {
                    for (int i = 0; i < CUnit.Items.Count; i++)
                    {
                        // Text items are plain strings, so ToString gives the unit text; the first
                        // exact match wins.
                        if(CUnit.Items[i].ToString().Equals(storedUnit))
                        {
                            CUnit.SelectedIndex = i;
                            break;
                        }
                    }
                }

                // An empty stored unit, or one that matches no item, falls back to the first item.
                // This runs after the search above and overrides any match it made.
                if (storedUnit.Equals("") || storedUnit == null || CUnit.SelectedIndex == -1)
                {
                    CUnit.SelectedIndex = 0;
                }


                TBoxPromotion_Title.Text = StoreDemo.XMLControler.readXML(XmlPath,NodeName,"promotion_title");
                TBoxPromotion.Text = StoreDemo.XMLControler.readXML(XmlPath,NodeName,"promotion");

                // The stored start date is split into three elements; the date picker shows that
                // month and Text is set from it so the control also has a date selected.
                Date1.DisplayDate = new DateTime(int.Parse(StoreDemo.XMLControler.readXML(XmlPath,NodeName,"s_year")), int.Parse(StoreDemo.XMLControler.readXML(XmlPath,NodeName,"s_month")), int.Parse(StoreDemo.XMLControler.readXML(XmlPath,NodeName,"s_day")));
                Date1.Text = Date1.DisplayDate.ToString();

                Date2.DisplayDate = new DateTime(int.Parse(StoreDemo.XMLControler.readXML(XmlPath,NodeName,"e_year")), int.Parse(StoreDemo.XMLControler.readXML(XmlPath,NodeName,"e_month")), int.Parse(StoreDemo.XMLControler.readXML(XmlPath,NodeName,"e_day")));
                Date2.Text = Date2.DisplayDate.ToString();

                // Only the literal "yes" turns the promotion fields on; any other stored value
                // leaves them disabled and their labels grey.
                if (StoreDemo.XMLControler.readXML(XmlPath,NodeName,"ispromotion").Equals("yes"))
                {
                    CUnit.IsEnabled = true;
                    TBoxPrice.IsEnabled = true;
                    CPromotionEnable.IsChecked = true;
                    Date1.IsEnabled = true;
                    Date2.IsEnabled = true;
                   

                    TBPromotionPeriod.Foreground = System.Windows.Media.Brushes.Black;
                    TBUnit.Foreground = System.Windows.Media.Brushes.Black;
                    TBPrice.Foreground = System.Windows.Media.Brushes.Black;
                }
                else
                {

                    CUnit.IsEnabled = false;
                    TBoxPrice.IsEnabled = false;
                    CPromotionEnable.IsChecked = false;
                    Date1.IsEnabled = false;
                    Date2.IsEnabled = false;
               

                    TBPromotionPeriod.Foreground = System.Windows.Media.Brushes.Gray;
                    TBUnit.Foreground = System.Windows.Media.Brushes.Gray;
                    TBPrice.Foreground = System.Windows.Media.Brushes.Gray;


                }
            }
            catch (Exception ex)
            {
                System.Windows.MessageBox.Show(ex.ToString());
                this.Close();
            }

            #endregion

            // Handlers are attached after IsChecked was set above, so that initial assignment does
            // not fire them; the branch above does the same enabling work inline.
            CPromotionEnable.Checked += new RoutedEventHandler(CPromotionEnable_Checked);
            CPromotionEnable.Unchecked += new RoutedEventHandler(CPromotionEnable_Unchecked);


            // The number of image files found decides the number of check boxes; the grid grows 40
            // units per box plus 40, e.g. 3 images give a height of 160.
            Setfiles.setImageList(TotalRelatedGridImageList, MainWindow.ProgramDataPath + "/data/images/related_models/");
            RelatedCheckBox = new CheckBox[TotalRelatedGridImageList.Count];
            GRelated.Height = 40 + TotalRelatedGridImageList.Count * 40;

            for (int i = 0; i < TotalRelatedGridImageList.Count; i++)
            {
                RelatedCheckBox[i] = new CheckBox();
                RelatedCheckBox[i].Focusable = false;
                // The label is read from the per-image title element using the lowercase UI
                // culture name as the attribute, e.g. "en-us", the same key Localization uses.
                RelatedCheckBox[i].Content = (i + 1) + ". " + StoreDemo.XMLControler.readXML(XmlPath,"//related_models_image_title" + (i + 1), System.Globalization.CultureInfo.CurrentUICulture.ToString().ToLower());
                // Boxes are stacked 40 units apart starting at 20, e.g. tops of 20, 60 and 100 for
                // three images.
                RelatedCheckBox[i].Margin = new System.Windows.Thickness(5, 20 + i * 40, 0, 0);
                RelatedCheckBox[i].FontSize = 12;

                // Scales each box by 1.4 times the vertical screen factor, anchored at its
                // top-left, e.g. about 1.97 on a 1080-high screen.
                ScaleTransform TST = new ScaleTransform(1.4 * sh,1.4 * sh,0,0);
                RelatedCheckBox[i].RenderTransform = TST;

                // "yes" and "no" (any case) set the tick; any other value, including a missing
                // one, leaves the box unticked and disabled, and BOk_Click neither counts nor
                // saves disabled boxes.
                if (StoreDemo.XMLControler.readXML(XmlPath, "//related_models_image_selected" + (i + 1), "value").ToLower().Equals("yes"))
                {
                    RelatedCheckBox[i].IsChecked = true;
                }
                else if (StoreDemo.XMLControler.readXML(XmlPath, "//related_models_image_selected" + (i + 1), "value").ToLower().Equals("no"))
                {
                    RelatedCheckBox[i].IsChecked = false;
                }
                else
                {
                    RelatedCheckBox[i].IsChecked = false;
                    RelatedCheckBox[i].IsEnabled = false;
                }




                GRelated.Children.Add(RelatedCheckBox[i]);

            }

            // Same construction as the related-model column, using the accessory folder and the
            // accessories_image_* elements.
            Setfiles.setImageList(TotalAccessoriesImageList, MainWindow.ProgramDataPath + "/data/images/Accessories/");
            AccessoriesCheckBox = new CheckBox[TotalAccessoriesImageList.Count];
            GAccessories.Height = 40 + TotalAccessoriesImageList.Count * 40;

            for (int i = 0; i < TotalAccessoriesImageList.Count; i++)
            {
                AccessoriesCheckBox[i] = new CheckBox();
                AccessoriesCheckBox[i].Focusable = false;
                AccessoriesCheckBox[i].Content = (i + 1) + ". " + StoreDemo.XMLControler.readXML(XmlPath,"//accessories_image_title" + (i + 1), System.Globalization.CultureInfo.CurrentUICulture.ToString().ToLower());
                AccessoriesCheckBox[i].Margin = new System.Windows.Thickness(5, 20 + i * 40, 0, 0);
                AccessoriesCheckBox[i].FontSize = 12;

                ScaleTransform TST = new ScaleTransform(1.4 * sh, 1.4 * sh, 0, 0);
                AccessoriesCheckBox[i].RenderTransform = TST;

                if (StoreDemo.XMLControler.readXML(XmlPath, "//accessories_image_selected" + (i + 1), "value").ToLower().Equals("yes"))
                {
                    AccessoriesCheckBox[i].IsChecked = true;
                }
                else if (StoreDemo.XMLControler.readXML(XmlPath, "//accessories_image_selected" + (i + 1), "value").ToLower().Equals("no"))
                {
                    AccessoriesCheckBox[i].IsChecked = false;
                }
                else
                {
                    AccessoriesCheckBox[i].IsChecked = false;
                    AccessoriesCheckBox[i].IsEnabled = false;
                }

                


                GAccessories.Children.Add(AccessoriesCheckBox[i]);

            }


            // Shows the culture key used to look up every localized text in this dialog.
            TLanguage.Content = System.Globalization.CultureInfo.CurrentUICulture.ToString().ToLower();

            // Label positions depend on ActualWidth, which is only known after layout, so they are
            // adjusted on Loaded rather than in the constructor.
            Loaded += new RoutedEventHandler(SettingDialog_Loaded);


        }

        /// <summary>
        /// Places each input just to the right of its label's measured width plus a gap of 10 * sw,
        /// e.g. a label at Left 20 with width 80 on a 1920-wide screen puts the box at about 20 +
        /// 80 + 14 = 114.
        /// </summary>
        void SettingDialog_Loaded(object sender, RoutedEventArgs e)
        {
            TBoxModel_Name.Margin = new Thickness(TModel_Name.Margin.Left + TModel_Name.ActualWidth + 10 * sw,TBoxModel_Name.Margin.Top,0,0);
            CUnit.Margin = new Thickness(TBUnit.Margin.Left + TBUnit.ActualWidth + 10 * sw, CUnit.Margin.Top, 0, 0);
            TBoxPrice.Margin = new Thickness(TBPrice.Margin.Left + TBPrice.ActualWidth + 10 * sw, TBoxPrice.Margin.Top, 0, 0);
            TBoxPromotion_Title.Margin = new Thickness(TPromotion_Title.Margin.Left + TPromotion_Title.ActualWidth + 10 * sw, TBoxPromotion_Title.Margin.Top, 0, 0);
            CPromotionEnable.Margin = new Thickness(TBPromotionPeriod.Margin.Left + TBPromotionPeriod.ActualWidth+10* sw, CPromotionEnable.Margin.Top,0,0);
           
        }

        /// <summary>
        /// Fills every label and button text from localization.xml, using the lowercase current UI
        /// culture name as the key under each element.
        /// </summary>
        public void Localization()
        {
            string Lang = System.Globalization.CultureInfo.CurrentUICulture.ToString().ToLower();


            TBTitle.Text = StoreDemo.XMLControler.readXML(MainWindow.ProgramDataPath + "/data/setting/localization.xml","//setting_title",Lang);
            TSpec.Text = StoreDemo.XMLControler.readXML(MainWindow.ProgramDataPath + "/data/setting/localization.xml", "//spec_title", Lang);
            TModel_Name.Text = StoreDemo.XMLControler.readXML(MainWindow.ProgramDataPath + "/data/setting/localization.xml", "//model_title", Lang);
            TPrice.Text = StoreDemo.XMLControler.readXML(MainWindow.ProgramDataPath + "/data/setting/localization.xml", "//price_title", Lang);
            TBPromotionPeriod.Text = StoreDemo.XMLControler.readXML(MainWindow.ProgramDataPath + "/data/setting/localization.xml", "//promotion_period_title", Lang);
            TBUnit.Text = StoreDemo.XMLControler.readXML(MainWindow.ProgramDataPath + "/data/setting/localization.xml", "//unit_title", Lang);
            TBPrice.Text = StoreDemo.XMLControler.readXML(MainWindow.ProgramDataPath + "/data/setting/localization.xml", "//sub_price_title", Lang);
            TPromotion_Title.Text = StoreDemo.XMLControler.readXML(MainWindow.ProgramDataPath + "/data/setting/localization.xml", "//title_title", Lang);
            TPromotion.Text = StoreDemo.XMLControler.readXML(MainWindow.ProgramDataPath + "/data/setting/localization.xml", "//description_title", Lang);
            TRelated.Text = StoreDemo.XMLControler.readXML(MainWindow.ProgramDataPath + "/data/setting/localization.xml", "//related_title", Lang);
            TAccessories.Text = StoreDemo.XMLControler.readXML(MainWindow.ProgramDataPath + "/data/setting/localization.xml", "//accessories_title", Lang);
            
            BOk.Content = StoreDemo.XMLControler.readXML(MainWindow.ProgramDataPath + "/data/setting/localization.xml", "//b_ok", Lang);
            BCancel.Content = StoreDemo.XMLControler.readXML(MainWindow.ProgramDataPath + "/data/setting/localization.xml", "//b_cancel", Lang);

        }

        /// <summary>
        /// Passes the window and each named control to SetUI.setUIElement; the constructor calls
        /// this before Localization and before any values are loaded.
        /// </summary>
        public void InitUI()
        {
            SetUI.setUIElement(this);
            SetUI.setUIElement(mainGrid);
            SetUI.setUIElement(TBTitle);
            SetUI.setUIElement(BClose);
            SetUI.setUIElement(BOk);
            SetUI.setUIElement(TLanguage);
            SetUI.setUIElement(TModel_Name);
            SetUI.setUIElement(TBoxModel_Name);
            SetUI.setUIElement(TBPrice);
            SetUI.setUIElement(TBoxPrice);

            SetUI.setUIElement(TBoxPromotion);

            SetUI.setUIElement(Date1);
            SetUI.setUIElement(Date2);

            SetUI.setUIElement(TDate);
            SetUI.setUIElement(TBPromotionPeriod);
            SetUI.setUIElement(CPromotionEnable);
            SetUI.setUIElement(TSpec);
            SetUI.setUIElement(TPrice);
            SetUI.setUIElement(TRelated);
            SetUI.setUIElement(TAccessories);
            
            SetUI.setUIElement(BCancel);

            SetUI.setUIElement(TBUnit);
            SetUI.setUIElement(CUnit);
            SetUI.setUIElement(TPromotion_Title);
            SetUI.setUIElement(TBoxPromotion_Title);
            SetUI.setUIElement(TPromotion);

            SetUI.setUIElement(SAccessories);
            SetUI.setUIElement(GAccessories);
            SetUI.setUIElement(SRelated);
            SetUI.setUIElement(GRelated);
            SetUI.setUIElement(BASelectAll);
            SetUI.setUIElement(BRSelectAll);
            SetUI.setUIElement(BShutdown);


        }




        /// <summary>
        /// Disables the price, unit and date inputs and greys their labels; their stored values
        /// stay untouched because BOk_Click only writes them while the box is ticked.
        /// </summary>
        void CPromotionEnable_Unchecked(object sender, RoutedEventArgs e)
        {
            CUnit.IsEnabled = false;
            TBoxPrice.IsEnabled = false;
            Date1.IsEnabled = false;
            Date2.IsEnabled = false;

            TBPromotionPeriod.Foreground = System.Windows.Media.Brushes.Gray;
            TBUnit.Foreground = System.Windows.Media.Brushes.Gray;
            TBPrice.Foreground = System.Windows.Media.Brushes.Gray;
        }

        /// <summary>
        /// Mirror of the unchecked handler: re-enables the promotion inputs and restores black
        /// labels.
        /// </summary>
        void CPromotionEnable_Checked(object sender, RoutedEventArgs e)
        {
            CUnit.IsEnabled = true;
            TBoxPrice.IsEnabled = true;
            Date1.IsEnabled = true;
            Date2.IsEnabled = true;

            TBPromotionPeriod.Foreground = System.Windows.Media.Brushes.Black;
            TBUnit.Foreground = System.Windows.Media.Brushes.Black;
            TBPrice.Foreground = System.Windows.Media.Brushes.Black;
        }

        private void Date1_TextInput(object sender, System.Windows.Input.TextCompositionEventArgs e)
        {
            TBTitle.Text = Date1.DisplayDate.ToString();
        }


        /// <summary>
        /// Lets the borderless window be dragged by pressing the left button anywhere on it.
        /// </summary>
        protected override void OnMouseLeftButtonDown(System.Windows.Input.MouseButtonEventArgs e)
        {
            base.OnMouseLeftButtonDown(e);
            DragMove();
        }

        /// <summary>
        /// Leaves without writing anything; the PasswordDialog flag is reset the same way as on a
        /// successful OK.
        /// </summary>
        private void BClose_Click(object sender, RoutedEventArgs e)
        {
            PasswordDialog.set_isSettingDialogCreated(false);
            GRelated.Children.Clear();
            GAccessories.Children.Clear();
            this.Close();
        }

       

        /// <summary>
        /// Validates in two stages and saves only if both pass: at least one enabled, ticked box in
        /// each image list, then valid dates and a price when the promotion is on.
        /// </summary>
        private void BOk_Click(object sender, RoutedEventArgs e)
        {
            bool isRelatedEnabled = false;
            bool isAccessoriesEnabled = false;

            // Disabled boxes are skipped, so a list whose boxes are all disabled can never satisfy
            // this check and OK stays blocked.
            for(int i=0;i<TotalRelatedGridImageList.Count;i++)
            {
                if (RelatedCheckBox[i].IsEnabled)
                {
                    if (RelatedCheckBox[i].IsChecked == true)
                    {
                        isRelatedEnabled = true;
                    }
                }
            }

            for (int i = 0; i < TotalAccessoriesImageList.Count; i++)
            {
                if (AccessoriesCheckBox[i].IsEnabled)
                {
                    if (AccessoriesCheckBox[i].IsChecked == true)
                    {
                        isAccessoriesEnabled = true;
                    }
                }
            }

            // The heading of each failing list turns red and a passing one is reset to black, so a
            // second press clears an earlier warning.
            if (!isRelatedEnabled)
            {
                TRelated.Foreground = System.Windows.Media.Brushes.Red;

            }
            else
            {
                TRelated.Foreground = System.Windows.Media.Brushes.Black;
            }

            if (!isAccessoriesEnabled)
            {
                TAccessories.Foreground = System.Windows.Media.Brushes.Red;
            }
            else
            {
                TAccessories.Foreground = System.Windows.Media.Brushes.Black;
            }

            // Returns before any write, so a failed check leaves the XML file exactly as it was.
            if (!isRelatedEnabled || !isAccessoriesEnabled)
            {
                return;
            }



            if (CPromotionEnable.IsChecked == true)
            {
                bool flag = false;

                // Labels are reset to black first so only the fields failing this pass end up red.
                TBPrice.Foreground = System.Windows.Media.Brushes.Black;
                TBPromotionPeriod.Foreground = System.Windows.Media.Brushes.Black;

                try
                {
                    // Reading Value on a date picker with no selected date throws, which is how an
                    // empty start or end date is detected; the Year results are discarded.
                    Date1.SelectedDate.Value.Year.ToString();
                    Date2.SelectedDate.Value.Year.ToString();

                }
                catch (System.Exception)
                {
                    TBPromotionPeriod.Foreground = System.Windows.Media.Brushes.Red;
                    flag = true;
                }
                // Only emptiness is checked; the price text is saved as typed without parsing.
                if(TBoxPrice.Text.Trim().Equals(""))
                {
                    TBPrice.Foreground = System.Windows.Media.Brushes.Red;
                    flag = true;
                }


                // Both problems are marked before returning, so the user sees every failing field
                // at once.
                if (flag)
                {
                    return;
                }

                StoreDemo.XMLControler.writeXML(XmlPath,NodeName,"s_year",Date1.SelectedDate.Value.Year.ToString());
                StoreDemo.XMLControler.writeXML(XmlPath, NodeName, "s_month", Date1.SelectedDate.Value.Month.ToString());
                StoreDemo.XMLControler.writeXML(XmlPath, NodeName, "s_day", Date1.SelectedDate.Value.Day.ToString());

                StoreDemo.XMLControler.writeXML(XmlPath, NodeName, "e_year", Date2.SelectedDate.Value.Year.ToString());
                StoreDemo.XMLControler.writeXML(XmlPath, NodeName, "e_month", Date2.SelectedDate.Value.Month.ToString());
                StoreDemo.XMLControler.writeXML(XmlPath, NodeName, "e_day", Date2.SelectedDate.Value.Day.ToString());


                StoreDemo.XMLControler.writeXML(XmlPath,NodeName,"price",TBoxPrice.Text);
                // The last item is the image panel appended in the constructor; it has no unit
                // text, so the marker "TRY" is saved, and on reload that marker selects the last
                // item again.
                if(CUnit.SelectedIndex == CUnit.Items.Count - 1)
                {
                    StoreDemo.XMLControler.writeXML(XmlPath,NodeName,"unit","TRY");
                }
                else
                {
                    StoreDemo.XMLControler.writeXML(XmlPath,NodeName,"unit",CUnit.Items[CUnit.SelectedIndex].ToString());   
                }
                
               
                
            }

            // Title, description and model are saved whether or not the promotion is on, while
            // price, unit and dates are saved only in the branch above.
            StoreDemo.XMLControler.writeXML(XmlPath,NodeName,"promotion_title",TBoxPromotion_Title.Text);
            StoreDemo.XMLControler.writeXML(XmlPath, NodeName, "promotion", TBoxPromotion.Text);
            StoreDemo.XMLControler.writeXML(XmlPath, NodeName, "model", TBoxModel_Name.Text);
             
            if (CPromotionEnable.IsChecked == true)
            {
                StoreDemo.XMLControler.writeXML(XmlPath,NodeName,"ispromotion","yes");
            }
            else
            {
                StoreDemo.XMLControler.writeXML(XmlPath, NodeName, "ispromotion", "no");
            }


            // Only enabled boxes are written back, so an entry that was neither "yes" nor "no"
            // keeps its stored value.
            for (int i = 0; i < TotalRelatedGridImageList.Count; i++)
            {
                if (RelatedCheckBox[i].IsEnabled)
                {
                    if (RelatedCheckBox[i].IsChecked == true)
                    {
                        XMLControler.writeXML(XmlPath, "//related_models_image_selected" + (i + 1), "value", "yes");
                    }
                    else
                    {
                        XMLControler.writeXML(XmlPath, "//related_models_image_selected" + (i + 1), "value", "no");

                    }
                }
            }

            for (int i = 0; i < TotalAccessoriesImageList.Count; i++)
            {
                if (AccessoriesCheckBox[i].IsEnabled)
                {
                    if (AccessoriesCheckBox[i].IsChecked == true)
                    {
                        XMLControler.writeXML(XmlPath, "//accessories_image_selected" + (i + 1), "value", "yes");
                    }
                    else
                    {
                        XMLControler.writeXML(XmlPath, "//accessories_image_selected" + (i + 1), "value", "no");

                    }
                }
            }
            
            // Reached only after all writes succeed; BClose_Click resets the same flag when
            // leaving without saving.
            PasswordDialog.set_isSettingDialogCreated(false);
            this.Close();
        }

        /// <summary>
        /// Writes MainWindow.oriScr through Registry_Control, then ends the whole application
        /// instead of just closing the dialog.
        /// </summary>
        private void BShutdown_Click(object sender, RoutedEventArgs e)
        {
            Registry_Control.set_SSName_registry(MainWindow.oriScr);
            System.Windows.Application.Current.Shutdown();
        }

        /// <summary>
        /// Ticks every accessory box, including disabled ones, but BOk_Click still ignores disabled
        /// boxes both when checking and when saving.
        /// </summary>
        private void BASelectAll_Click(object sender, RoutedEventArgs e)
        {
            for (int i = 0; i < TotalAccessoriesImageList.Count; i++)
            {
                AccessoriesCheckBox[i].IsChecked = true;
            }
        }

        private void BRSelectAll_Click(object sender, RoutedEventArgs e)
        {
            for (int i = 0; i < TotalRelatedGridImageList.Count; i++)
            {
                RelatedCheckBox[i].IsChecked = true;
            }
        }

       
    }
}
