/*
 * Backs the convert view. It turns the selected image's metadata into display strings and offers
 * commands to select, step through, check, remove and reveal images. It also switches between
 * convert and split modes. All image state lives in the ImagesViewModel reached through the static
 * MainViewModel.MainVM: its Images list and CurrentImage are read and changed here, but not owned.
 * Most commands first resolve their sender to an ImageViewModel, matching the exact type of a
 * ListView, ListBox or ImageViewModel. Selection changes then go through SelectionPropertyChanged,
 * which rebuilds every detail string. A missing thumbnail starts an extraction whose ImagesLoaded
 * event later fills CurrentThumbnail through OnThumbnailsLoaded.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Media.Imaging;
using System.Collections.ObjectModel;
using PhotoMizer3.View;
using System.Windows.Input;
using System.Windows.Controls;
using System.IO;
using Ralbevel.ApplicationAssembly;
using Ralbevel.Localization;
using LORRONIX.ImageProcessor2.Interop;
using PhotoMizer3.Properties;
using Photomizer3.Common;
using PhotoMizer3.Main;
using PhotoMizer3.Images;


namespace PhotoMizer3.ViewModel
{
    /// <summary>
    /// Most string and bitmap properties below use object-typed backing fields and cast on read, so
    /// only values of the property's own type may be stored in them. Every setter raises
    /// PropertyChanged unconditionally, even when the value is unchanged.
    /// </summary>
    internal class ConvertViewModel : NotifyPropertyChangedBase
    {
        public ConvertViewModel()
            : base()
        {
            // The teaser state is set only from this handler, so nothing about the teaser is known
            // until the first LanguageChanged event arrives.
            TranslationManager.Instance.LanguageChanged += OnCurrentLanguageChanged;
        }

        /// <summary>
        /// A minimal bindable text row that raises Text change notifications; UsedEffects builds
        /// its list from these.
        /// </summary>
        public class Item : NotifyPropertyChangedBase
        {
            private string m_Text;
            public string Text
            {
                get
                {
                    return this.m_Text;
                }
                set
                {
                    this.m_Text = value;
                    OnPropertyChanged("Text");
                }
            }
        }

        /// <summary>
        /// Shows the teaser only when teaser data exists and the registration state is anything
        /// other than RunningReal. The first entry is used as the text and the second as the link.
        /// The handler only ever turns the teaser on; nothing here sets IsTeaserVisible back to
        /// false.
        /// </summary>
        private void OnCurrentLanguageChanged(object sender, EventArgs e)
        {
            IList<string> teaserData = EMApplicationAssembly.Instance.GetTeaserData();
            if ((teaserData != null) && (teaserData.Count > 0) && (EMApplicationAssembly.Instance.GetRegistrationAppState() != Ralbevel.Registration.RegSys4.RegSys4.ApplicationState.RunningReal))
            {
                IsTeaserVisible = true;
                TeaserText = teaserData[0];
                TeaserUrl = teaserData[1];
            }
        }

        /// <summary>
        /// Resolves through the static MainViewModel.MainVM on every access, so all instances of
        /// this class share the same main view model.
        /// </summary>
        public MainViewModel MainVM
        {
            get
            {
                return MainViewModel.MainVM;
            }
        }

        /// <summary>
        /// The shared image list and current image used by nearly every command here live on this
        /// object, not on ConvertViewModel.
        /// </summary>
        public ImagesViewModel ImagesViewModel
        {
            get
            {
                return this.MainVM.ImagesViewModel;
            }
        }

        /// <summary>
        /// Raw coordinates of the selected image, kept alongside the formatted CurrentGeo so that
        /// OpenGeo can build a map query. A value of 0.0 for both is the marker for "no location",
        /// so a point at exactly 0,0 is treated the same as missing data.
        /// </summary>
        private double m_GeoLatitude;
        private double m_GeoLongitude;

        /// <summary>
        /// Holds the image whose details are currently shown. SelectionChanged and Edit compare
        /// against it by reference to skip rebuilding the details when the same item is chosen
        /// again.
        /// </summary>
        private object m_SelectedIP2ImageViewModel;
        public ImageViewModel SelectedIP2ImageViewModel
        {
            get
            {
                return (ImageViewModel)this.m_SelectedIP2ImageViewModel;
            }
            set
            {
                this.m_SelectedIP2ImageViewModel = value;
                this.OnPropertyChanged("SelectedIP2ImageViewModel");
            }
        }

        private object m_CurrentFileName;
        public string CurrentFileName
        {
            get
            {
                return (string)this.m_CurrentFileName;
            }
            set
            {
                this.m_CurrentFileName = value;
                this.OnPropertyChanged("CurrentFileName");
            }
        }

        private bool m_IsVisible;
        public bool IsVisible
        {
            get
            {
                return this.m_IsVisible;
            }
            set
            {
                this.m_IsVisible = value;
                this.OnPropertyChanged("IsVisible");
            }
        }

        private object m_CurrentSize;
        public string CurrentSize
        {
            get
            {
                return (string)this.m_CurrentSize;
            }
            set
            {
                this.m_CurrentSize = value;
                this.OnPropertyChanged("CurrentSize");
            }
        }

        private object m_CurrentFormat;
        public string CurrentFormat
        {
            get
            {
                return (string)this.m_CurrentFormat;
            }
            set
            {
                this.m_CurrentFormat = value;
                this.OnPropertyChanged("CurrentFormat");
            }
        }

        private object m_CurrentResolution;
        public string CurrentResolution
        {
            get
            {
                return (string)this.m_CurrentResolution;
            }
            set
            {
                this.m_CurrentResolution = value;
                this.OnPropertyChanged("CurrentResolution");
            }
        }

        private object m_CurrentCaptured;
        public string CurrentCaptured
        {
            get
            {
                return (string)this.m_CurrentCaptured;
            }
            set
            {
                this.m_CurrentCaptured = value;
                this.OnPropertyChanged("CurrentCaptured");
            }
        }

        private object m_CurrentCamera;
        public string CurrentCamera
        {
            get
            {
                return (string)this.m_CurrentCamera;
            }
            set
            {
                this.m_CurrentCamera = value;
                this.OnPropertyChanged("CurrentCamera");
            }
        }

        private object m_CurrentGeo;
        public string CurrentGeo
        {
            get
            {
                return (string)this.m_CurrentGeo;
            }
            set
            {
                this.m_CurrentGeo = value;
                this.OnPropertyChanged("CurrentGeo");
            }
        }

        private object m_CurrentThumbnail;
        public WriteableBitmap CurrentThumbnail
        {
            get
            {
                return (WriteableBitmap)this.m_CurrentThumbnail;
            }
            set
            {
                this.m_CurrentThumbnail = value;
                this.OnPropertyChanged("CurrentThumbnail");
            }
        }

        private double m_ScaleX;
        public double ScaleX
        {
            get
            {
                return this.m_ScaleX;
            }
            set
            {
                this.m_ScaleX = value;
                this.OnPropertyChanged("ScaleX");
            }
        }

        private double m_ScaleY;
        public double ScaleY
        {
            get
            {
                return this.m_ScaleY;
            }
            set
            {
                this.m_ScaleY = value;
                this.OnPropertyChanged("ScaleY");
            }
        }

        private double m_ScrollActualHeight;
        public double ScrollActualHeight
        {
            get
            {
                return this.m_ScrollActualHeight;
            }
            set
            {
                this.m_ScrollActualHeight = value;
                this.OnPropertyChanged("ScrollActualHeight");
            }
        }

        private bool m_IsTeaserVisible;
        public bool IsTeaserVisible
        {
            get
            {
                return this.m_IsTeaserVisible;
            }
            set
            {
                this.m_IsTeaserVisible = value;
                this.OnPropertyChanged("IsTeaserVisible");
            }
        }

        private object m_TeaserText;
        public string TeaserText
        {
            get
            {
                return (string)this.m_TeaserText;
            }
            set
            {
                this.m_TeaserText = value;
                this.OnPropertyChanged("TeaserText");
            }
        }

        private object m_TeaserUrl;
        public string TeaserUrl
        {
            get
            {
                return (string)this.m_TeaserUrl;
            }
            set
            {
                this.m_TeaserUrl = value;
                this.OnPropertyChanged("TeaserUrl");
            }
        }

        private double m_ScrollActualWidth;
        public double ScrollActualWidth
        {
            get
            {
                return this.m_ScrollActualWidth;
            }
            set
            {
                this.m_ScrollActualWidth = value;
                this.OnPropertyChanged("ScrollActualWidth");
            }
        }

        private bool m_IsPreviewScrollVisible;
        public bool IsPreviewScrollVisible
        {
            get
            {
                return this.m_IsPreviewScrollVisible;
            }
            set
            {
                this.m_IsPreviewScrollVisible = value;
                this.OnPropertyChanged("IsPreviewScrollVisible");
            }
        }

        private bool m_IsOriginalScrollVisible;
        public bool IsOriginalScrollVisible
        {
            get
            {
                return this.m_IsOriginalScrollVisible;
            }
            set
            {
                this.m_IsOriginalScrollVisible = value;
                this.OnPropertyChanged("IsOriginalScrollVisible");
            }
        }

        /// <summary>
        /// Doubles as the mode flag: true means convert mode (one scroll view plus a toggle), false
        /// means split mode. ChangeModeToConvert and ChangeModeToSplit use it as their guard.
        /// </summary>
        private bool m_IsToggleVisible;
        public bool IsToggleVisible
        {
            get
            {
                return this.m_IsToggleVisible;
            }
            set
            {
                this.m_IsToggleVisible = value;
                this.OnPropertyChanged("IsToggleVisible");
            }
        }

        /// <summary>
        /// Valid range is 0.0 to 10.0 inclusive.
        /// </summary>
        private double m_SliderValue;
        public double SliderValue
        {
            get
            {
                return this.m_SliderValue;
            }
            set
            {
                // Out-of-range values are dropped silently without a notification; for example,
                // setting 12.5 leaves the previous value, and a bound slider keeps showing the
                // value it tried to set.
                if ((value >= 0.0) && (value <= 10.0))
                {
                    this.m_SliderValue = value;
                    this.OnPropertyChanged("SliderValue");
                }
            }
        }

        private bool m_CutIsActive;
        public bool CutIsActive
        {
            get
            {
                return this.m_CutIsActive;
            }
            set
            {
                this.m_CutIsActive = value;
                this.OnPropertyChanged("CutIsActive");
            }
        }

        /// <summary>
        /// The value comes entirely from ImagesViewModel.IsSingleProcessing; this class stores
        /// nothing for it.
        /// </summary>
        public bool IsProcessing
        {
            get
            {
                return this.ImagesViewModel.IsSingleProcessing;
            }
            set
            {
                // The assigned value is discarded. Setting the property only raises
                // PropertyChanged so that bindings re-read IsSingleProcessing, which is how
                // RenderPreview refreshes the display.
                this.OnPropertyChanged("IsProcessing");
            }
        }

        /// <summary>
        /// Every read builds a new collection with two fixed text items, so bound controls get a
        /// fresh instance each time and earlier instances are not updated.
        /// </summary>
        public System.Collections.ObjectModel.ObservableCollection<Item> UsedEffects
        {
            get
            {
                System.Collections.ObjectModel.ObservableCollection<Item> collection = new System.Collections.ObjectModel.ObservableCollection<Item>();
                Item item = new Item();
                item.Text = "Effect 1";
                Item item2 = new Item();
                item2.Text = "Effect 2";
                collection.Add(item);
                collection.Add(item2);
                return collection;
            }
            set
            {
                // The incoming value is ignored; assigning only forces bindings to call the getter
                // again.
                OnPropertyChanged("UsedEffects");
            }
        }

        /// <summary>
        /// Rebuilds every detail string for the given image, or clears them all when it is null.
        /// Each metadata field is guarded on its own, so a bad size or date empties only that field
        /// and leaves the others filled. ReloadImageData reuses this method to refresh the display
        /// after the culture or the data changes.
        /// </summary>
        private void SelectionPropertyChanged(ImageViewModel sel)
        {
            // Assigned before anything else so that OnThumbnailsLoaded, which may fire later,
            // compares against the new selection.
            this.SelectedIP2ImageViewModel = sel;
            // A null selection also clears ImagesViewModel.CurrentImage, so the main image display
            // is emptied too, not just the detail panel.
            if (sel == null)
            {
                this.ImagesViewModel.CurrentImage = null;
                this.CurrentThumbnail = null;
                this.SelectedIP2ImageViewModel = null;
                this.CurrentFormat = "";
                this.CurrentFileName = "";
                this.CurrentResolution = "";
                this.CurrentSize = "";
                this.CurrentCaptured = "";
                this.CurrentCamera = "";
                this.m_GeoLatitude = 0.0;
                this.m_GeoLongitude = 0.0;
                this.CurrentGeo = "";
                return;
            }

            // The cast requires the thumbnail to be a WriteableBitmap or null.
            this.CurrentFormat = sel.FileFormat.ToString();
            this.CurrentThumbnail = (WriteableBitmap)sel.Thumbnail;
            this.CurrentFileName = sel.FileName;
            try
            {
                // Metadata access is wrapped so that a failure while reading width or height shows
                // an empty resolution instead of ending the whole update; for example, 4000 and
                // 3000 become "4000 x 3000".
                this.CurrentResolution = sel.MetaWidth.ToString() + " x " + sel.MetaHeight.ToString();
            }
            catch
            {
                this.CurrentResolution = "";
            }

            // With no thumbnail yet, extraction is started for just this image and
            // CurrentThumbnail stays null until ImagesLoaded fires.
            if (sel.Thumbnail == null)
            {
                this.ImagesViewModel.ExtractThumbnails(new List<ImageViewModel>() { sel });
                // Removing the handler before adding it keeps at most one subscription, however
                // many thumbnail-less images are selected in a row.
                this.ImagesViewModel.ImagesLoaded -= this.OnThumbnailsLoaded;
                this.ImagesViewModel.ImagesLoaded += new ImagesViewModel.ImagesProcessedHandler(this.OnThumbnailsLoaded);
            }

            if (sel.MetaSize != null)
            {
                try
                {
                    // The size is parsed from its string form and integer-divided, so it truncates
                    // rather than rounds; for example, 2,500,000 bytes becomes 2441 KB. Anything
                    // that will not parse as an unsigned number, such as a negative value, ends up
                    // as an empty string.
                    ulong size = ulong.Parse(sel.MetaSize.ToString()) / 1024UL;
                    this.CurrentSize = size.ToString() + " KB";
                }
                catch
                {
                    this.CurrentSize = "";
                }
            }
            else
            {
                this.CurrentSize = "";
            }

            if (sel.MetaCaptured != null)
            {
                try
                {
                    // If MetaCaptured is not a DateTime, the cast throws and the outer catch
                    // leaves the field empty.
                    DateTime metaCaptured = (DateTime)sel.MetaCaptured;
                    try
                    {
                        // Formats with the culture of the current UI language, not the thread
                        // culture, so the date follows the language chosen in the application.
                        this.CurrentCaptured = metaCaptured.ToString(new CultureInfo(TranslationManager.Instance.CurrentLanguage.IetfLanguageTag));
                    }
                    catch (System.Exception)
                    {
                        // Used when no CultureInfo can be built from the language tag; "D" is the
                        // long date pattern of the thread's current culture, so the time of day is
                        // dropped.
                        this.CurrentCaptured = metaCaptured.ToString("D");
                    }
                }
                catch
                {
                    this.CurrentCaptured = "";
                }
            }
            else
            {
                this.CurrentCaptured = "";
            }

            if (sel.MetaCamera != null)
            {
                this.CurrentCamera = sel.MetaCamera.ToString();
            }
            else
            {
                this.CurrentCamera = "";
            }

            // Both coordinates must be present; a latitude without a longitude, or the reverse,
            // counts as no location.
            if ((sel.MetaGeoLongitude != null) && (sel.MetaGeoLatitude != null))
            {
                try
                {
                    // Both values are stored before formatting so that OpenGeo can use them; any
                    // exception, including a failed cast, resets them to 0.0 in the catch.
                    this.m_GeoLatitude = (double)sel.MetaGeoLatitude;
                    this.m_GeoLongitude = (double)sel.MetaGeoLongitude;
                    NormalizedGeoCoordinates coordinates = new NormalizedGeoCoordinates(this.m_GeoLatitude, this.m_GeoLongitude);
                    string latitude = coordinates.FormatLatitude();
                    string longitude = coordinates.FormatLongitude();
                    // The hemisphere letter comes from the sign of the raw value, and the number
                    // comes from NormalizedGeoCoordinates. For example, latitude -33.9 gets "S"
                    // and longitude 18.4 gets "E", joined with two spaces.
                    this.CurrentGeo = (this.m_GeoLatitude < 0.0 ? "S" : "N") + latitude + "  " + (this.m_GeoLongitude < 0.0 ? "W" : "E") + longitude;
                }
                catch
                {
                    this.m_GeoLatitude = 0.0;
                    this.m_GeoLongitude = 0.0;
                    this.CurrentGeo = "";
                }
            }
            else
            {
                this.m_GeoLatitude = 0.0;
                this.m_GeoLongitude = 0.0;
                this.CurrentGeo = "";
            }
        }

        private ICommand m_DeleteSelectionCommand;
        /// <summary>
        /// Each command property creates its StandardCommand on the first read and returns that
        /// same cached instance afterwards; the command properties below follow the same pattern.
        /// </summary>
        public virtual ICommand DeleteSelectionCommand
        {
            get
            {
                if (this.m_DeleteSelectionCommand == null)
                {
                    this.m_DeleteSelectionCommand = new StandardCommand(new Action<object>(this.DeleteSelection));
                }
                return this.m_DeleteSelectionCommand;
            }
        }

        /// <summary>
        /// Accepts a ListView, whose selected item is removed, or an ImageViewModel, which is
        /// removed directly. Types are matched exactly, so a ListBox or a ListView subclass is
        /// ignored.
        /// </summary>
        private void DeleteSelection(object sender)
        {
            if (sender == null)
            {
                return;
            }
            if (sender.GetType() == typeof(ListView))
            {
                ListView lView = (ListView)sender;
                if (lView.SelectedItem != null)
                {
                    this.ImagesViewModel.Images.Remove((ImageViewModel)lView.SelectedItem);
                }
            }
            else if (sender.GetType() == typeof(ImageViewModel))
            {
                ImageViewModel imageViewModel = (ImageViewModel)sender;
                if (imageViewModel != null)
                {
                    this.ImagesViewModel.Images.Remove(imageViewModel);
                }
            }
        }

        private ICommand m_SelectionChangedCommand;
        public virtual ICommand SelectionChangedCommand
        {
            get
            {
                if (this.m_SelectionChangedCommand == null)
                {
                    this.m_SelectionChangedCommand = new StandardCommand(new Action<object>(this.SelectionChanged));
                }
                return this.m_SelectionChangedCommand;
            }
        }

        /// <summary>
        /// Any sender that is not exactly a ListView or an ImageViewModel resolves to null, which
        /// clears the detail panel. Null does not clear it while nothing is selected.
        /// </summary>
        private void SelectionChanged(object sender)
        {
            ImageViewModel selectedItem = null;
            if (sender != null)
            {
                if (sender.GetType() == typeof(ListView))
                {
                    ListView list = (ListView)sender;
                    selectedItem = (ImageViewModel)list.SelectedItem;
                }
                else if (sender.GetType() == typeof(ImageViewModel))
                {
                    selectedItem = (ImageViewModel)sender;
                }
            }
            // A reference comparison, so re-selecting the current item does not rebuild the
            // details or trigger another thumbnail extraction.
            if (this.SelectedIP2ImageViewModel != selectedItem)
            {
                this.SelectionPropertyChanged(selectedItem);
            }
        }

        /// <summary>
        /// Ignores the list of images that were loaded and simply copies the selected image's
        /// thumbnail once it exists, which also covers a selection change made while extraction was
        /// running.
        /// </summary>
        private void OnThumbnailsLoaded(object sender, IList<ImageViewModel> images)
        {
            if ((this.SelectedIP2ImageViewModel != null) && (this.SelectedIP2ImageViewModel.Thumbnail != null))
            {
                this.CurrentThumbnail = this.SelectedIP2ImageViewModel.Thumbnail;
            }
        }

        private ICommand m_OpenContainingFolderCommand;
        public virtual ICommand OpenContainingFolderCommand
        {
            get
            {
                if (this.m_OpenContainingFolderCommand == null)
                {
                    this.m_OpenContainingFolderCommand = new StandardCommand(new Action<object>(this.OpenContainingFolder));
                }
                return this.m_OpenContainingFolderCommand;
            }
        }

        /// <summary>
        /// Builds Explorer arguments from the sender. Null means highlight the file of
        /// ImagesViewModel.CurrentImage, a string opens that path as a folder view with "/e,", and
        /// an ImageViewModel highlights its file. For example, C:\a\b.jpg gives /select,
        /// "C:\a\b.jpg".
        /// </summary>
        private void OpenContainingFolder(object sender)
        {
            string str = "";
            if (sender == null)
            {
                if (this.ImagesViewModel.CurrentImage != null)
                {
                    str = "/select, \"" + this.ImagesViewModel.CurrentImage.File.LocalPath + "\"";
                }
            }
            else if (sender.GetType() == typeof(string))
            {
                str = "/e, \"" + (string)sender + "\"";
            }
            else if (sender.GetType() == typeof(ImageViewModel))
            {
                ImageViewModel info = (ImageViewModel)sender;
                if (info != null)
                {
                    str = "/select, \"" + info.File.LocalPath + "\"";
                }
            }
            // When no case matched, str is still empty and Explorer starts with no arguments.
            Process.Start("explorer.exe", str);
        }

        private ICommand m_EditCommand;
        public virtual ICommand EditCommand
        {
            get
            {
                if (this.m_EditCommand == null)
                {
                    this.m_EditCommand = new StandardCommand(new Action<object>(this.Edit));
                }
                return this.m_EditCommand;
            }
        }

        /// <summary>
        /// For a ListView or ListBox, the method only updates the detail panel from the selected
        /// item. An ImageViewModel sender also makes it the current image through Select and turns
        /// on edit mode. A MainViewModel sender only turns on edit mode. The two edit-mode paths
        /// also set the main window's selection-mode combo box to index 1 and return early.
        /// </summary>
        private void Edit(object sender)
        {
            ImageViewModel imageViewModel = null;
            MainWindow application = null;
            if (sender != null)
            {
                if (sender.GetType() == typeof(ListView))
                {
                    ListView list = (ListView)sender;
                    imageViewModel = (ImageViewModel)list.SelectedItem;
                }
                else if (sender.GetType() == typeof(ListBox))
                {
                    ListBox box = (ListBox)sender;
                    imageViewModel = (ImageViewModel)box.SelectedItem;
                }
                else if (sender.GetType() == typeof(ImageViewModel))
                {
                    imageViewModel = (ImageViewModel)sender;
                    // Called directly, without the reference check used below, so the details are
                    // always rebuilt for this path before Select changes CurrentImage.
                    this.SelectionPropertyChanged(imageViewModel);
                    this.Select(sender);
                    this.MainVM.EditMode = true;
                    application = (MainWindow)Application.Current.MainWindow;
                    if (application != null)
                    {
                        application.comboBoxSelectionMode.SelectedIndex = 1;
                    }
                    return;
                }
                else if (sender.GetType() == typeof(MainViewModel))
                {
                    ((MainViewModel)sender).EditMode = true;
                    application = (MainWindow)Application.Current.MainWindow;
                    if (application != null)
                    {
                        application.comboBoxSelectionMode.SelectedIndex = 1;
                    }
                    return;
                }
            }
            // Reached only from the ListView, ListBox or unrecognised-sender paths; an
            // unrecognised or null sender clears the details if something was selected.
            if (this.SelectedIP2ImageViewModel != imageViewModel)
            {
                this.SelectionPropertyChanged(imageViewModel);
            }
        }

        private ICommand m_CheckCommand;
        public virtual ICommand CheckCommand
        {
            get
            {
                if (this.m_CheckCommand == null)
                {
                    this.m_CheckCommand = new StandardCommand(new Action<object>(this.Check));
                }
                return this.m_CheckCommand;
            }
        }

        /// <summary>
        /// The sender must be an ImageViewModel or null; null is ignored, and any other type fails
        /// the cast. Uncheck follows the same rule.
        /// </summary>
        private void Check(object sender)
        {
            ImageViewModel imageViewModel = (ImageViewModel)sender;
            if (imageViewModel != null)
            {
                imageViewModel.IsChecked = true;
            }
        }

        private ICommand m_UncheckCommand;
        public virtual ICommand UncheckCommand
        {
            get
            {
                if (this.m_UncheckCommand == null)
                {
                    this.m_UncheckCommand = new StandardCommand(new Action<object>(this.Uncheck));
                }
                return this.m_UncheckCommand;
            }
        }

        private void Uncheck(object sender)
        {
            ImageViewModel imageViewModel = (ImageViewModel)sender;
            if (imageViewModel != null)
            {
                imageViewModel.IsChecked = false;
            }
        }

        private ICommand m_CheckAllCommand;
        public virtual ICommand CheckAllCommand
        {
            get
            {
                if (this.m_CheckAllCommand == null)
                {
                    this.m_CheckAllCommand = new StandardCommand(new Action<object>(this.CheckAll));
                }
                return this.m_CheckAllCommand;
            }
        }

        /// <summary>
        /// Goes through MainVM.ImagesViewModel, which is the same object as this.ImagesViewModel.
        /// The sender is not used, and UncheckAll below behaves the same way.
        /// </summary>
        private void CheckAll(object sender)
        {
            foreach (ImageViewModel imageViewModel in this.MainVM.ImagesViewModel.Images)
            {
                imageViewModel.IsChecked = true;
            }
        }

        private ICommand m_UncheckAllCommand;
        public virtual ICommand UncheckAllCommand
        {
            get
            {
                if (this.m_UncheckAllCommand == null)
                {
                    this.m_UncheckAllCommand = new StandardCommand(new Action<object>(this.UncheckAll));
                }
                return this.m_UncheckAllCommand;
            }
        }

        private void UncheckAll(object sender)
        {
            foreach (ImageViewModel imageViewModel in this.MainVM.ImagesViewModel.Images)
            {
                imageViewModel.IsChecked = false;
            }
        }

        private ICommand m_RemoveItemCommand;
        public virtual ICommand RemoveItemCommand
        {
            get
            {
                if (this.m_RemoveItemCommand == null)
                {
                    this.m_RemoveItemCommand = new StandardCommand(new Action<object>(this.RemoveItem));
                }
                return this.m_RemoveItemCommand;
            }
        }

        /// <summary>
        /// The sender must be an ImageViewModel or null. Remove does nothing when the item is not
        /// in the list.
        /// </summary>
        private void RemoveItem(object sender)
        {
            ImageViewModel imageViewModel = (ImageViewModel)sender;
            if (imageViewModel != null)
            {
                this.ImagesViewModel.Images.Remove(imageViewModel);
            }
        }

        private ICommand m_RemoveAllItemsCommand;
        public virtual ICommand RemoveAllItemsCommand
        {
            get
            {
                if (this.m_RemoveAllItemsCommand == null)
                {
                    this.m_RemoveAllItemsCommand = new StandardCommand(new Action<object>(this.RemoveAllItems));
                }
                return this.m_RemoveAllItemsCommand;
            }
        }

        /// <summary>
        /// Empties the whole shared image list whatever the sender is.
        /// </summary>
        private void RemoveAllItems(object sender)
        {
            this.ImagesViewModel.Images.Clear();
        }

        private ICommand m_SelectCommand;
        public virtual ICommand SelectCommand
        {
            get
            {
                if (this.m_SelectCommand == null)
                {
                    this.m_SelectCommand = new StandardCommand(new Action<object>(this.Select));
                }
                return this.m_SelectCommand;
            }
        }

        /// <summary>
        /// Makes the resolved image the current image, but only if its file still exists on disk.
        /// The sender must not be null, because GetType is called on it before any check.
        /// </summary>
        private void Select(object sender)
        {
            ImageViewModel selectedItem = null;
            if (sender.GetType() == typeof(ListBox))
            {
                ListBox box = (ListBox)sender;
                selectedItem = (ImageViewModel)box.SelectedItem;
            }
            else if (sender.GetType() == typeof(ListView))
            {
                ListView list = (ListView)sender;
                selectedItem = (ImageViewModel)list.SelectedItem;
            }
            else if (sender.GetType() == typeof(ImageViewModel))
            {
                selectedItem = (ImageViewModel)sender;
            }

            if (selectedItem == null)
            {
                return;
            }

            // An existing file ends the method here; the missing-file dialog below runs only when
            // the path is gone.
            if (File.Exists(selectedItem.File.LocalPath))
            {
                this.ImagesViewModel.CurrentImage = selectedItem;
                return;
            }

            // The localized message template receives the missing path as its {0} argument.
            string str = string.Format(TranslationManager.Instance.GetString("MessageFileNotFound"), selectedItem.File.LocalPath);
            MessageWindow window = new MessageWindow(str, MessageBoxButton.OK, MessageBoxImage.None);
            window.Owner = Application.Current.MainWindow;
            Nullable<bool> result = window.ShowDialog();
            // Only an explicit true result removes the item; false, or a dialog closed without a
            // result, takes the else branch. The index check means an item already removed
            // elsewhere is skipped without error.
            if (result.HasValue && result.Value)
            {
                int index = this.ImagesViewModel.Images.IndexOf(selectedItem);
                if ((index >= 0) && (index < this.ImagesViewModel.Images.Count))
                {
                    this.ImagesViewModel.Images.RemoveAt(index);
                }
            }
            else
            {
                // Re-runs thumbnail extraction over the whole list, not just the missing item.
                this.ImagesViewModel.ExtractThumbnails(this.ImagesViewModel.Images);
            }
        }

        private ICommand m_SelectNextCommand;
        public virtual ICommand SelectNextCommand
        {
            get
            {
                if (this.m_SelectNextCommand == null)
                {
                    this.m_SelectNextCommand = new StandardCommand(new Action<object>(this.SelectNext));
                }
                return this.m_SelectNextCommand;
            }
        }

        /// <summary>
        /// Moves CurrentImage forward and wraps from the last image to the first. With three images
        /// and the current one at index 2, index 3 is out of range, so index 0 is chosen. A single
        /// image stays selected. If CurrentImage is not in the list, IndexOf returns -1 and index 0
        /// is chosen.
        /// </summary>
        private void SelectNext(object sender)
        {
            if (this.ImagesViewModel.CurrentImage == null)
            {
                return;
            }
            int index = this.ImagesViewModel.Images.IndexOf(this.ImagesViewModel.CurrentImage);
            if ((index + 1) < this.ImagesViewModel.Images.Count)
            {
                this.ImagesViewModel.CurrentImage = this.ImagesViewModel.Images[index + 1];
            }
            else if (this.ImagesViewModel.Images.Count > 1)
            {
                this.ImagesViewModel.CurrentImage = this.ImagesViewModel.Images[0];
            }
        }

        private ICommand m_SelectPreviousCommand;
        public virtual ICommand SelectPreviousCommand
        {
            get
            {
                if (this.m_SelectPreviousCommand == null)
                {
                    this.m_SelectPreviousCommand = new StandardCommand(new Action<object>(this.SelectPrevious));
                }
                return this.m_SelectPreviousCommand;
            }
        }

        /// <summary>
        /// Mirrors SelectNext, wrapping from index 0 to the last image. With four images, index 0
        /// goes to index 3. If CurrentImage is not in the list, -1 - 1 is negative, so the last
        /// image is chosen when the list holds more than one.
        /// </summary>
        private void SelectPrevious(object sender)
        {
            if (this.ImagesViewModel.CurrentImage == null)
            {
                return;
            }
            int index = this.ImagesViewModel.Images.IndexOf(this.ImagesViewModel.CurrentImage);
            if ((index - 1) >= 0)
            {
                this.ImagesViewModel.CurrentImage = this.ImagesViewModel.Images[index - 1];
            }
            else if (this.ImagesViewModel.Images.Count > 1)
            {
                this.ImagesViewModel.CurrentImage = this.ImagesViewModel.Images[this.ImagesViewModel.Images.Count - 1];
            }
        }

        private ICommand m_TogglePreviewCommand;
        public virtual ICommand TogglePreviewCommand
        {
            get
            {
                if (this.m_TogglePreviewCommand == null)
                {
                    this.m_TogglePreviewCommand = new StandardCommand(new Action<object>(this.TogglePreview));
                }
                return this.m_TogglePreviewCommand;
            }
        }

        /// <summary>
        /// Swaps which scroll view is visible. In split mode both flags are true, so the first
        /// toggle leaves only the preview visible.
        /// </summary>
        private void TogglePreview(object sender)
        {
            if (this.IsOriginalScrollVisible)
            {
                this.IsOriginalScrollVisible = false;
                this.IsPreviewScrollVisible = true;
            }
            else
            {
                this.IsOriginalScrollVisible = true;
                this.IsPreviewScrollVisible = false;
            }
        }

        private ICommand m_PreviewSizeChangedCommand;
        public virtual ICommand PreviewSizeChangedCommand
        {
            get
            {
                if (this.m_PreviewSizeChangedCommand == null)
                {
                    this.m_PreviewSizeChangedCommand = new StandardCommand(new Action<object>(this.PreviewSizeChanged));
                }
                return this.m_PreviewSizeChangedCommand;
            }
        }

        /// <summary>
        /// Forwards to OnPreviewSizeChanged, whose body is empty, so the command has no visible
        /// effect.
        /// </summary>
        private void PreviewSizeChanged(object sender)
        {
            this.OnPreviewSizeChanged();
        }

        private ICommand m_NoActionCommand1;
        /// <summary>
        /// This and the three commands after it wrap handlers with empty bodies, so a control bound
        /// to any of them executes a command that changes nothing.
        /// </summary>
        public virtual ICommand NoActionCommand1
        {
            get
            {
                if (this.m_NoActionCommand1 == null)
                {
                    this.m_NoActionCommand1 = new StandardCommand(new Action<object>(this.NoAction1));
                }
                return this.m_NoActionCommand1;
            }
        }

        private void NoAction1(object o)
        {
        }

        private ICommand m_NoActionCommand2;
        public virtual ICommand NoActionCommand2
        {
            get
            {
                if (this.m_NoActionCommand2 == null)
                {
                    this.m_NoActionCommand2 = new StandardCommand(new Action<object>(this.NoAction2));
                }
                return this.m_NoActionCommand2;
            }
        }

        private void NoAction2(object o)
        {
        }

        private ICommand m_NoActionCommand3;
        public virtual ICommand NoActionCommand3
        {
            get
            {
                if (this.m_NoActionCommand3 == null)
                {
                    this.m_NoActionCommand3 = new StandardCommand(new Action<object>(this.NoAction3));
                }
                return this.m_NoActionCommand3;
            }
        }

        private void NoAction3(object o)
        {
        }

        private ICommand m_NoActionCommand4;
        public virtual ICommand NoActionCommand4
        {
            get
            {
                if (this.m_NoActionCommand4 == null)
                {
                    this.m_NoActionCommand4 = new StandardCommand(new Action<object>(this.NoAction4));
                }
                return this.m_NoActionCommand4;
            }
        }

        private void NoAction4(object o)
        {
        }

        private ICommand m_OpenGeoCommand;
        public virtual ICommand OpenGeoCommand
        {
            get
            {
                if (this.m_OpenGeoCommand == null)
                {
                    this.m_OpenGeoCommand = new StandardCommand(new Action<object>(this.OpenGeo));
                }
                return this.m_OpenGeoCommand;
            }
        }

        /// <summary>
        /// Opens the stored coordinates as a Google Maps query through the shell, which hands the
        /// URL to the default browser. Every failure is caught and ignored, so nothing is reported
        /// to the user.
        /// </summary>
        private void OpenGeo(object o)
        {
            try
            {
                // Both values at 0.0 is the "no location" state set by SelectionPropertyChanged,
                // so nothing is opened.
                if ((this.m_GeoLatitude != 0.0) || (this.m_GeoLongitude != 0.0))
                {
                    string latitude = this.m_GeoLatitude.ToString();
                    // ToString follows the current culture, which may use a decimal comma;
                    // replacing it keeps the "lat,long" query unambiguous. For example, 48,8584
                    // becomes 48.8584.
                    latitude = latitude.Replace(",", ".");
                    string longitude = this.m_GeoLongitude.ToString();
                    longitude = longitude.Replace(",", ".");
                    string url = "http://maps.google.com/maps?q=";
                    url = url + latitude + "," + longitude;
                    Process process = new Process();
                    process.StartInfo.FileName = url;
                    // UseShellExecute is required to open a URL as a document instead of starting
                    // it as an executable.
                    process.StartInfo.UseShellExecute = true;
                    try
                    {
                        process.Start();
                    }
                    catch
                    {
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Called by PreviewSizeChanged. Its body is empty, so a size change of the preview
        /// currently triggers no work.
        /// </summary>
        public void OnPreviewSizeChanged()
        {
        }

        /// <summary>
        /// Shows the processing state of the preview of the selected image; once the image is loaded, its preview is rendered.
        /// </summary>
        public void RenderPreview(bool isProcessing)
        {
            // The argument is not stored; the assignment only raises the change notification, and
            // the displayed state comes from ImagesViewModel.IsSingleProcessing.
            this.IsProcessing = isProcessing;
            if (!isProcessing)
                this.MainVM.ConvertJobViewModel.UpdatePreview();
        }

        /// <summary>
        /// Reloads the data shown for the selected image.
        /// </summary>
        public void ReloadImageData()
        {
            // Runs the full rebuild again on the same selection, so culture-dependent strings such
            // as the captured date pick up the current language, and a still-missing thumbnail is
            // requested again.
            this.SelectionPropertyChanged(this.SelectedIP2ImageViewModel);
        }

        /// <summary>
        /// Switches to convert mode: the toggle is shown and only the preview scroll view stays
        /// visible. The guard makes repeated calls do nothing, so the view's mode settings are
        /// reset only on a real switch.
        /// </summary>
        public void ChangeModeToConvert()
        {
            if (this.IsToggleVisible)
            {
                return;
            }
            MainWindow application = (MainWindow)Application.Current.MainWindow;
            this.IsToggleVisible = true;
            this.IsOriginalScrollVisible = false;
            this.IsPreviewScrollVisible = true;
            // The window's ConvertView is told the new mode with false for split, and the choice
            // is recorded in Settings.Default.SettingsShowSplitView. Nothing here calls Save on
            // the settings.
            application.ConvertView.ResetModeSettings(false);
            Settings.Default.SettingsShowSplitView = false;
        }

        /// <summary>
        /// Switches to split mode, where the original and preview scroll views are both visible and
        /// the toggle is hidden. It returns at once if the toggle is already hidden, that is, if
        /// split mode is already active.
        /// </summary>
        public void ChangeModeToSplit()
        {
            if (!this.IsToggleVisible)
            {
                return;
            }
            MainWindow application = (MainWindow)Application.Current.MainWindow;
            this.IsToggleVisible = false;
            this.IsOriginalScrollVisible = true;
            this.IsPreviewScrollVisible = true;
            application.ConvertView.ResetModeSettings(true);
            Settings.Default.SettingsShowSplitView = true;
        }
    }
}
