/*
 * The main window's code-behind, which turns keyboard shortcuts, menu and toolbar clicks, and file
 * drops into calls on the MainViewModel. Most handlers take the view model from DataContext, and a
 * few use the static MainViewModel.MainVM instead. Registration, update and about dialogs all go
 * through the _appAssembly instance. Loaded initializes the view model and checks the license, and
 * may close the window. Closing saves settings, empties the session temp folder and stops
 * background threads. IsSavingAllowed gates saving, based on the registration state and on which
 * processing modules are enabled.
 */
using Ralbevel.ApplicationAssembly;
using Ralbevel.ApplicationUtils;
using Ralbevel.Localization;
using Ralbevel.Registration.RegSys4;
using LORRONIX.ImageProcessor2.Interop;
using Microsoft.Win32;
using PhotoMizer3.View;
using PhotoMizer3.ViewModel;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Shapes;
using Application = System.Windows.Application;
using Image = System.Windows.Controls.Image;
using MessageBox = System.Windows.MessageBox;
using Orientation = System.Windows.Controls.Orientation;
using PhotoMizer3.Main;

namespace PhotoMizer3
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        /// <summary>
        /// Application assembly (registration, updates, about dialog)
        /// </summary>
        private EMApplicationAssembly _appAssembly;

        /// <summary>
        /// FullscreenWindow instance
        /// </summary>
        public FullscreenWindow fullscreenWindow;

        public Visibility UpdateVisibility;

        /// <summary>
        /// Constructor initializes MainWindow, initializes license check
        /// </summary>
        public MainWindow()
        {
            // Init Mainwindow
            InitializeComponent();

            // Keyboard events
            AddHandler(Keyboard.KeyDownEvent, new KeyEventHandler(MainWindow_PreviewKeyDown));

            // Must be created before Loaded fires, because MainWindow_Loaded, IsSavingAllowed and
            // the registration, update and about menu handlers all call into this instance.
            _appAssembly = new EMApplicationAssembly(this, 0, 0);
        }

        /// <summary>
        /// Keyboard events (function keys)
        /// </summary>
        void MainWindow_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Help
            if (e.Key == Key.F1)
            {
                // Keys are tested in an else-if chain, so one key press triggers at most one
                // action. The sender and event args are passed on to the menu handlers, which do
                // not use them.
                this.MenuItem_Click_ShowHelp(sender, e);
            }else

            // Normal mode
            if (e.Key == Key.F6)
            {
                // F6 and F7 go through the menu handlers rather than setting EditMode directly, so
                // the selection-mode combo box is updated too.
                MenuItem_Click_NormalMode(sender, e);
            }else

            // Edit mode
            if (e.Key == Key.F7)
            {
                MenuItem_Click_EditMode(sender, e);
            }else

            // Normal view
            if (e.Key == Key.F8)
            {
                MenuItem_Click_NormalView(sender, e);
            }else

            // Split view
            if (e.Key == Key.F9)
            {
                MenuItem_Click_SplitView(sender, e);
            }
            else

            // F11: fullscreen
            if (e.Key == Key.F11)
            {
                // Fullscreen opens only when an image is current and this window is visible; see
                // MenuItem_Click_Fullscreen.
                MenuItem_Click_Fullscreen(sender, e);
            }
        }

        /// <summary>
        /// Check if saving is allowed (app state = demo, check registration)
        /// </summary>
        public bool IsSavingAllowed(int nNumberOfFilesToSave, bool bShowMessage = false)
        {
            // Cast here, but the view model is first used only after the registration-model check
            // below.
            MainViewModel viewModel = (MainViewModel)this.DataContext;

            // Only this registration model has limitations
            if (_appAssembly.emRegSysModel != EMREGSYSMODEL.RegSys4)
            {
                // Any other registration model puts no limit on saving, whatever modules are
                // enabled.
                return true;
            }

            // Query AppState

            RegSys4.ApplicationState state = _appAssembly.GetRegistrationAppState();

            var vm = viewModel.ModulesViewModel;

            // In demo states, the run limit applies only when at least one listed module is
            // enabled, and the per-feature checks further down are skipped. Example: with 5 runs
            // left and Optimize on, saving 6 files returns false and saving 5 returns true. With
            // only red-eye or rotate enabled, 6 files still return true.
            if (state == RegSys4.ApplicationState.DemoWithLimitation || state == RegSys4.ApplicationState.DemoExpired)
            {
                // The number of apply operations still available under the demo license; it is
                // compared against the requested file count.
                int nMaxRuns = _appAssembly.GetFeatureRunsAvailable(FeatureId.MaxNumberOfApplyOperations);

                if (vm.IsOptimizeEnabled || vm.IsNegativeEnabled || vm.IsRepairEnabled || vm.IsResizeEnabled || vm.IsTiltShiftEnabled
                    || vm.IsBlackWhiteEffectsEnabled || vm.IsAnalogEffectsEnabled || vm.IsDistortionEnabled || vm.IsBordersEnabled)
                {
                    if (nNumberOfFilesToSave > nMaxRuns)
                    {
                        return false;
                    }
                }

                return true;
            }

            // For every other state, each enabled module is checked against the feature that
            // covers it, and the first uncovered one blocks saving. RedEye also covers rotate,
            // Optimize covers negative, and BWColorEffect covers four effect modules. The file
            // count plays no part here.
            if (!_appAssembly.IsFeatureAvailable(FeatureId.RedEye) && (vm.IsRedEyesEnabled || vm.IsRotateEnabled))
            {
                return false;
            }

            if (!_appAssembly.IsFeatureAvailable(FeatureId.Optimize) && (vm.IsOptimizeEnabled || vm.IsNegativeEnabled))
            {
                return false;
            }

            if ((!_appAssembly.IsFeatureAvailable(FeatureId.Repair) && vm.IsRepairEnabled))
            {
                return false;
            }

            if ((!_appAssembly.IsFeatureAvailable(FeatureId.Resize) && vm.IsResizeEnabled))
            {
                return false;
            }

            if (!_appAssembly.IsFeatureAvailable(FeatureId.Tiltshift) && vm.IsTiltShiftEnabled)
            {
                return false;
            }

            if (!_appAssembly.IsFeatureAvailable(FeatureId.BWColorEffect)
                && (vm.IsBlackWhiteEffectsEnabled || vm.IsAnalogEffectsEnabled || vm.IsDistortionEnabled || vm.IsBordersEnabled))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Returns the image displayed in the preview area
        /// </summary>
        /// <returns>reference to the Image object</returns>
        public Image GetPreviewImage()
        {
            // The preview is reached through ConvertView's ImageContextView, so this works only
            // after InitializeComponent has built those elements.
            return this.ConvertView.ImageContextView.previewImage;
        }

        /// <summary>
        /// Converts WPF Image to Drawing Image
        /// </summary>
        /// <param name="image">Input image to convert</param>
        /// <returns>The converted image</returns>
        public static System.Drawing.Image ConvertWpfImageToImage(Image image)
        {
            // The image's Source must be a BitmapSource, otherwise the cast below throws
            // InvalidCastException.
            if (image == null) throw new ArgumentNullException("image", "Image must not be null.");

            var encoder = new BmpBitmapEncoder();
            // The WPF bitmap is encoded as BMP into a memory stream, and System.Drawing decodes it
            // again. This bridges the two imaging libraries without copying pixels by hand.
            encoder.Frames.Add(BitmapFrame.Create((BitmapSource)image.Source));

            System.Drawing.Image outputImage;
            // The stream is not disposed here. A System.Drawing image loaded from a stream needs
            // that stream to stay open for the image's lifetime.
            var stream = new MemoryStream();
            encoder.Save(stream);
            outputImage = System.Drawing.Image.FromStream(stream);
            return outputImage;
        }

        /// <summary>
        /// Event: Opens help
        /// </summary>
        private void MenuItem_Click_ShowHelp(object sender, RoutedEventArgs e)
        {
            AppHelper.Instance.CallHelp(null, "", false);
        }

        /// <summary>
        /// Event: Check for updates
        /// </summary>
        private void MenuItem_Click_ShowUpdate(object sender, RoutedEventArgs e)
        {
            _appAssembly.ShowUpdateDialog();
        }

        /// <summary>
        /// Event: Show license registration
        /// </summary>
        private void MenuItem_Click_ShowRegistration(object sender, RoutedEventArgs e)
        {
            _appAssembly.ShowRegistrationDialog();
        }

        /// <summary>
        /// Event: Open language selection
        /// </summary>
        private void MenuItem_Click_ShowLanguage(object sender, RoutedEventArgs e)
        {
            // OriginalSource is cast directly, so a source that is not a MenuItem throws before
            // the null check.
            MenuItem item = (MenuItem)e.OriginalSource;

            if (item == null)
            {
                return;
            }

            TranslationManager MyTranslationManager = TranslationManager.Instance;
            // A menu item's Uid holds a language LCID as text. For example, Uid "1031" selects the
            // language whose LCID is 1031. If no language matches, FirstOrDefault yields null and
            // that null is assigned.
            MyTranslationManager.CurrentLanguage = MyTranslationManager.Languages.Where(lang => lang.LCID.ToString().Equals(item.Uid)).FirstOrDefault();
        }

        /// <summary>
        /// Event: Shows about dialog
        /// </summary>
        private void MenuItem_Click_ShowAbout(object sender, RoutedEventArgs e)
        {
            _appAssembly.ShowAboutDialogEx(false, true, true);
        }

        /// <summary>
        /// Event: Close application
        /// </summary>
        private void MenuItem_Click_Close(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Event: Startup (auto updates, license)
        /// </summary>
        private void MainWindow_Loaded(object sender, System.Windows.RoutedEventArgs e)
        {
            // Both the cast and Initialize happen before the license check, so the view model is
            // ready even when the window then closes.
            MainViewModel vm = (MainViewModel)this.DataContext;
            // Kept true for the whole startup sequence and reset at the end, so the license
            // overview is not shown while registration and updates are checked.
            vm.ModulesViewModel.SuppressLicenseOverview = true;
            vm.Initialize();

            // Check Licence
            if (_appAssembly.CheckRegistration())
            {
                // Check Update Notifier
                _appAssembly.CheckUpgradeNotifier();

                // Check Update
                if (Properties.Settings.Default.SettingsAutomaticUpdate == true)
                {
                    // Auto-update runs only when the user setting is on. A true result closes the
                    // window.
                    if (_appAssembly.CheckUpdateAsync())
                    {
                        this.Close();
                    }
                }
            }
            else
            {
                // An unregistered or failed registration check closes the window. Execution still
                // continues below, so the maximize step and the flag reset run either way.
                this.Close();
            }

            // Maximize
            var viewmodel = vm.SettingsViewModel;
            // The saved StartMaximized setting is applied only after the license and update
            // checks.
            if (viewmodel.StartMaximized == true)
            {
                this.WindowState = WindowState.Maximized;
            }

            // Reset last, so later module changes may show the license overview again.
            vm.ModulesViewModel.SuppressLicenseOverview = false;
        }

        /// <summary>
        /// Event: Print image
        /// </summary>
        private void MenuItem_Click_PrintImage(object sender, RoutedEventArgs e)
        {
            // Uses the static MainVM rather than DataContext and runs PrintCommand with no
            // parameter.
            MainViewModel viewModel = MainViewModel.MainVM;
            ICommand command = viewModel.PrintCommand;
            command.Execute(null);
        }

        /// <summary>
        /// Event: Switch to normal view
        /// </summary>
        private void Button_Click_NormalView(object sender, RoutedEventArgs e)
        {
            // Same effect as MenuItem_Click_NormalView, but reached through MainVM.
            MainViewModel.MainVM.ConvertViewModel.ChangeModeToConvert();
        }

        /// <summary>
        /// Event: Switch to split view
        /// </summary>
        private void Button_Click_SplitView(object sender, RoutedEventArgs e)
        {
            // Same effect as MenuItem_Click_SplitView, but reached through MainVM.
            MainViewModel.MainVM.ConvertViewModel.ChangeModeToSplit();
        }

        /// <summary>
        /// Event: Camera dialog
        /// </summary>
        private void CameraView(object sender, RoutedEventArgs e)
        {
            CameraView cameraView = new CameraView();

            // Setting Owner keeps the camera dialog above this window. ShowDialog blocks until the
            // dialog closes.
            cameraView.Owner = this;
            cameraView.ShowDialog();
        }

        /// <summary>
        /// Event: Close application
        /// </summary>
        private void MainWindow_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Close loader
            MainViewModel vm = MainViewModel.MainVM;
            // The loader is closed only when it exists and is visible, so closing works even
            // before the view model is fully set up.
            if (vm != null && vm.LoaderViewModel != null && vm.LoaderViewModel.IsVisible)
            {
                vm.LoaderViewModel.Close();
            }
            // Settings are saved before the cleanup, so changes survive even if a later step
            // throws.
            Properties.Settings.Default.Save();

            // Clear session directory
            string tempPath = System.IO.Path.GetTempPath();
            // The session folder is the system temp path joined with the product title.
            string sessionPath = System.IO.Path.Combine(tempPath, AppHelper.Instance.ProductTitle);

            if (Directory.Exists(sessionPath) == false)
            {
                // A missing session folder is created instead of cleaned, so it exists for the
                // next run.
                Directory.CreateDirectory(sessionPath);
            }
            else
            {
                // Only top-level files are deleted; subfolders and their contents stay.
                string[] files = Directory.GetFiles(sessionPath);

                // The try wraps the whole loop. The first file that cannot be deleted stops the
                // loop, leaves the remaining files in place, and the error is swallowed.
                try
                {
                    foreach (string file in files)
                    {
                        System.IO.File.Delete(file);
                    }
                }
                catch (Exception)
                { }
            }

            // Stop Thread
            MainViewModel.MainVM.ImagesViewModel.BackgroundThreadManager.StopAllBackgroundThreads();
        }

        /// <summary>
        /// Event: Apply command
        /// </summary>
        private void MenuItem_ClickApplyCommand(object sender, RoutedEventArgs e)
        {
        }

        /// <summary>
        /// Event: Open profile editor
        /// </summary>
        private void Button_Click_ProfileEditor(object sender, RoutedEventArgs e)
        {
            var vm = (MainViewModel)this.DataContext;
            ProfileEditorWindow profileEditorWindow = new ProfileEditorWindow();
            // The editor binds to the main view model's ProfileEditorViewModel, so edits apply to
            // the shared profile state. The editor opens as a modal dialog owned by this window.
            profileEditorWindow.DataContext = vm.ProfileEditorViewModel;
            profileEditorWindow.Owner = this;
            profileEditorWindow.ShowDialog();
        }

        /// <summary>
        /// Event: Enable cutting of the current image
        /// </summary>
        private void Button_Click_Cut(object sender, RoutedEventArgs e)
        {
            var vm = (MainViewModel)this.DataContext;

            // Cutting is enabled only when an image is selected; otherwise the click does nothing.
            if (vm.ImagesViewModel.CurrentImage != null)
            {
                this.ConvertView.ImageContextView.EnableCut();
            }
        }

        /// <summary>
        /// Event: Reset cut
        /// </summary>
        private void Button_Click_CutReset(object sender, RoutedEventArgs e)
        {
            var vm = (MainViewModel)this.DataContext;
            // Resetting works by switching the cut flag off on the convert job.
            vm.ConvertJobViewModel.CutIsEnabled = false;
        }

        /// <summary>
        /// Event: selection mode changed (normal / edit)
        /// </summary>
        private void ComboBoxSelectionMode_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var vm = (MainViewModel)this.DataContext;

            // Returns early while no view model is attached to the window.
            if (vm == null)
            {
                return;
            }

            // Index 1 means edit mode. Any other index, including -1 for no selection, means
            // normal mode. This matches the indexes set by MenuItem_Click_NormalMode and
            // MenuItem_Click_EditMode.
            if (comboBoxSelectionMode.SelectedIndex == 1)
            {
                vm.EditMode = true;
            }
            else
            {
                vm.EditMode = false;
            }
        }

        /// <summary>
        /// Event: open selection mode list
        /// </summary>
        private void Button_Click_SelectionMode(object sender, RoutedEventArgs e)
        {
            // Only opens the list; choosing an entry raises SelectionChanged, which sets the mode.
            comboBoxSelectionMode.IsDropDownOpen = true;
        }

        /// <summary>
        /// Event: files or directories dropped onto the window
        /// </summary>
        private void MainWindow_Drop(object sender, DragEventArgs e)
        {
            // Only file-system drops are handled; dropped text or other formats are ignored.
            if (!e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                return;
            }

            string[] droppedPaths = (string[])e.Data.GetData(DataFormats.FileDrop);
            List<Tuple<string, string>> files = new List<Tuple<string, string>>();

            // A drop with no paths returns before the view model is touched.
            if (droppedPaths == null || droppedPaths.Count() <= 0)
            {
                return;
            }

            MainViewModel vm = (MainViewModel)this.DataContext;

            foreach (string path in droppedPaths)
            {
                // Dropped folders are searched recursively. Matching files keep their path
                // relative to the dropped folder, so subfolder structure can be reproduced.
                if (Directory.Exists(path))
                {
                    // Add all matching files of the directory with their relative directory
                    IEnumerable<string> foundFiles = Directory.GetFiles(path, "*", SearchOption.AllDirectories)
                        .Where(filepath => Regex.IsMatch(filepath, @"\.(" + vm.ImagesViewModel.OpenFileFilterDirectory + "|" + vm.ImagesViewModel.OpenFileFilterDirectory.ToUpper() + ")$"))
                        .AsEnumerable();

                    foreach (string file in foundFiles)
                    {
                        // The dropped folder's length is cut from the file's directory, and a
                        // leading backslash is trimmed. Example: dropping C:\Pics with file
                        // C:\Pics\Trips\a.jpg gives C:\Pics\Trips, then \Trips, then Trips. A file
                        // directly in C:\Pics gives an empty string.
                        string relativeDirectory = System.IO.Path.GetDirectoryName(file).Remove(0, path.Length).TrimStart(new char[] { '\\' });
                        files.Add(Tuple.Create(file, relativeDirectory));
                    }
                }
                else if (Regex.IsMatch(path, @"\.(" + vm.ImagesViewModel.OpenFileFilterDirectory + "|" + vm.ImagesViewModel.OpenFileFilterDirectory.ToUpper() + ")$"))
                {
                    // Single dropped files get an empty relative directory, like files at the top
                    // of a dropped folder.
                    files.Add(Tuple.Create(path, string.Empty));
                }
            }

            // Everything found is added in one call, even when no path matched the filter.
            vm.ImagesViewModel.AddFiles(files);
        }

        /// <summary>
        /// Event: switch to normal view
        /// </summary>
        private void MenuItem_Click_NormalView(object sender, RoutedEventArgs e)
        {
            var vm = (MainViewModel)this.DataContext;
            vm.ConvertViewModel.ChangeModeToConvert();
        }

        /// <summary>
        /// Event: switch to split view
        /// </summary>
        private void MenuItem_Click_SplitView(object sender, RoutedEventArgs e)
        {
            var vm = (MainViewModel)this.DataContext;
            vm.ConvertViewModel.ChangeModeToSplit();
        }

        /// <summary>
        /// Event: open fullscreen window
        /// </summary>
        private void MenuItem_Click_Fullscreen(object sender, RoutedEventArgs e)
        {
            var vm = (MainViewModel)this.DataContext;
            // Uses the application's main window rather than this, and stores the fullscreen
            // window on it.
            var window = (MainWindow)Application.Current.MainWindow;

            if (vm.ImagesViewModel.CurrentImage == null)
            {
                return;
            }

            // The window is hidden while fullscreen is shown, so this check prevents opening a
            // second fullscreen window.
            if (window.Visibility != Visibility.Visible)
            {
                return;
            }

            // Open new window
            window.fullscreenWindow = new FullscreenWindow();
            // The fullscreen window shares ConvertViewModel, so it shows the same image and view
            // mode.
            window.fullscreenWindow.DataContext = vm.ConvertViewModel;
            // Clearing the reference on close lets a later F11 create a fresh window.
            window.fullscreenWindow.Closed += (senderNew, args) => window.fullscreenWindow = null;
            // The main window is only hidden, not closed, so the application and its view model
            // stay alive.
            window.Visibility = Visibility.Hidden;
            window.fullscreenWindow.Show();
        }

        /// <summary>
        /// Event: set normal mode
        /// </summary>
        private void MenuItem_Click_NormalMode(object sender, RoutedEventArgs e)
        {
            var vm = (MainViewModel)this.DataContext;
            vm.EditMode = false;
            // Setting the index raises SelectionChanged, which sets EditMode again to the same
            // value and keeps the combo box in sync.
            comboBoxSelectionMode.SelectedIndex = 0;
        }

        /// <summary>
        /// Event: set edit mode
        /// </summary>
        private void MenuItem_Click_EditMode(object sender, RoutedEventArgs e)
        {
            var vm = (MainViewModel)this.DataContext;
            vm.EditMode = true;
            // Index 1 is what ComboBoxSelectionMode_SelectionChanged maps to edit mode.
            comboBoxSelectionMode.SelectedIndex = 1;
        }

        /// <summary>
        /// Event: check all files
        /// </summary>
        private void MenuItem_Click_CheckAll(object sender, RoutedEventArgs e)
        {
            MainViewModel vm = ((MainViewModel)this.DataContext);
            // The check, uncheck, remove and open-folder menu items each run a ConvertViewModel
            // command with a null parameter.
            vm.ConvertViewModel.CheckAllCommand.Execute(null);
        }

        /// <summary>
        /// Event: uncheck all files
        /// </summary>
        private void MenuItem_Click_UncheckAll(object sender, RoutedEventArgs e)
        {
            MainViewModel vm = ((MainViewModel)this.DataContext);
            vm.ConvertViewModel.UncheckAllCommand.Execute(null);
        }

        /// <summary>
        /// Event: remove all files
        /// </summary>
        private void MenuItem_Click_RemoveAll(object sender, RoutedEventArgs e)
        {
            MainViewModel vm = ((MainViewModel)this.DataContext);
            vm.ConvertViewModel.RemoveAllItemsCommand.Execute(null);
        }

        /// <summary>
        /// Event: open folder of the current file
        /// </summary>
        private void MenuItem_Click_OpenContainingFolder(object sender, RoutedEventArgs e)
        {
            MainViewModel vm = ((MainViewModel)this.DataContext);
            vm.ConvertViewModel.OpenContainingFolderCommand.Execute(null);
        }

        /// <summary>
        /// Keyboard events (CTRL shortcuts, preview toggle)
        /// </summary>
        private void MainWindow_KeyUpDown(object sender, KeyEventArgs e)
        {
            MainViewModel vm = (MainViewModel)this.DataContext;

            // Returns early while no view model is attached to the window.
            if (vm == null)
            {
                return;
            }

            // Open file
            if (Keyboard.IsKeyDown(Key.LeftCtrl) && Keyboard.IsKeyDown(Key.O))
            {
                vm.LoadFilesCommand.Execute(null);
                return;
            }

            // Open directory
            if (Keyboard.IsKeyDown(Key.LeftCtrl) && Keyboard.IsKeyDown(Key.D))
            {
                vm.ImagesViewModel.LoadDirectoryCommand.Execute(null);
                return;
            }

            // Camera
            if (Keyboard.IsKeyDown(Key.LeftCtrl) && Keyboard.IsKeyDown(Key.E))
            {
                CameraView(this, e);
                return;
            }

            // Save
            if (Keyboard.IsKeyDown(Key.LeftCtrl) && Keyboard.IsKeyDown(Key.S))
            {
                // Ctrl+S saves one file, so the demo limit is checked with a count of 1. The
                // command's CanExecute must also agree.
                if (IsSavingAllowed(1, true) && vm.ImagesViewModel.SaveFileCommand.CanExecute(null))
                    vm.ImagesViewModel.SaveFileCommand.Execute(null);
                return;
            }

            // Preview: show original while space is pressed
            if (Keyboard.IsKeyDown(Key.Space))
            {
                // Holding Space shows the original. The toggle runs only when the original is
                // hidden, so repeated key-down events while Space is held do not flip the view
                // back and forth.
                if (vm.ConvertViewModel.IsOriginalScrollVisible == false)
                {
                    vm.ConvertViewModel.TogglePreviewCommand.Execute(null);
                }
            }
            else if (Keyboard.IsKeyUp(Key.Space))
            {
                // Once Space is released, the view toggles back only if the preview is not already
                // visible.
                if (vm.ConvertViewModel.IsPreviewScrollVisible == false)
                {
                    vm.ConvertViewModel.TogglePreviewCommand.Execute(null);
                }
            }
        }
    }
}
