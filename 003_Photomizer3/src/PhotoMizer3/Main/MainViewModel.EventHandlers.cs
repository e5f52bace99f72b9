/*
 * Handles the events raised while images are loaded, converted and saved, and turns them into
 * window, progress and settings updates. Loading opens one loader window through LoaderViewModel,
 * feeds it progress, and closes it when the images have loaded or have failed to load. During a
 * batch, progress events update ConvertProgressViewModel and each saved image is recorded in
 * convertedFiles. OnBatchFinished reads that map to copy timestamps and then tears both down, so
 * image-saved events must come before the finish event. Saved images are also counted against the
 * registration feature runs and the settings job counter.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Ralbevel.ApplicationAssembly;
using Photomizer3.Common;
using PhotoMizer3.Images;
using Photomizer.People;
using Photomizer;
using STR = Photomizer3.Resources.StringTable;

namespace PhotoMizer3.Main
{
    internal partial class MainViewModel : NotifyPropertyChangedBase
    {
        /// <summary>
        /// Cast to EMApplicationAssembly wherever it is used, to read the registration state and
        /// the remaining feature runs.
        /// </summary>
        private Object applicationAssembly;
        /// <summary>
        /// While this is non-null, OnImageError opens no further error window, so at most one is
        /// shown at a time.
        /// </summary>
        private global::PhotoMizer3.View.MessageWindow errorMessageWindow;
        /// <summary>
        /// Maps each converted source image to the path its result was saved to. OnBatchImageSaved
        /// fills it and OnBatchFinished reads it and then sets it to null.
        /// </summary>
        private IDictionary<ImageViewModel, String> convertedFiles;
        private Boolean flag1;
        private static Object sharedValue;
        private Boolean flag2;
        private Object value1;
        private Object value2;
        private Int32 number1;
        private Boolean flag3;
        private Int32 number2;
        private Boolean flag4;
        private Object value3;
        private Object value4;
        private Boolean flag5;
        private Boolean flag6;
        private Object selectedItem1;
        private System.Collections.ObjectModel.ObservableCollection<BeforeImageObject> items1;
        private Object selectedItem2;
        private System.Collections.ObjectModel.ObservableCollection<BeforeImageObject> items2;
        private Boolean flag7;
        private Boolean flag8;
        private Boolean flag9;
        private Boolean flag10;
        private Object selectedItem3;
        private System.Collections.ObjectModel.ObservableCollection<BeforeImageObject> items3;
        private Object selectedItem4;
        private System.Collections.ObjectModel.ObservableCollection<BeforeImageObject> items4;
        private Object selectedItem5;
        private System.Collections.ObjectModel.ObservableCollection<BeforeImageObject> items5;
        private Object selectedItem6;
        private System.Collections.ObjectModel.ObservableCollection<BeforeImageObject> items6;
        private Object value5;
        private Object value6;
        private Object value7;
        private Object value8;
        private Object value9;
        private Object value10;
        private Object value11;
        private Object value12;
        private Object value13;
        private Object value14;
        private Object value15;
        private Object value16;
        private Object value17;
        private Object value18;
        private Object value19;
        private Object value20;
        private Object value21;
        private IList<String> stringList;

        /// <summary>
        /// Rewrites targetFile through ref according to the filename-extension setting and always
        /// returns true, so resolving never cancels a save. The format argument is left unchanged.
        /// </summary>
        private bool OnTargetFileResolving(object sender, IList<ImageViewModel> images, ImageViewModel image, ref Uri targetFile, ref LORRONIX.ImageProcessor2.Interop.ImageFileFormat format)
        {
            if (SettingsViewModel.ExtendFilenames == global::PhotoMizer3.ViewModel.SettingsViewModel.TYPE_EXTEND_FILENAMES.AUTO_NUMERIC)
            {
                // In automatic numbering mode, only a path that already exists is replaced, using
                // the helper that builds a unique path.
                if (File.Exists(targetFile.LocalPath))
                {
                    targetFile = new Uri(Ralbevel.ApplicationUtils.EMPath.GetUniqueFilePath(targetFile.LocalPath));
                }
            }
            else
            {
                if (SettingsViewModel.ExtendFilenames == global::PhotoMizer3.ViewModel.SettingsViewModel.TYPE_EXTEND_FILENAMES.EXTEND_WITH)
                {
                    String extension = SettingsViewModel.ExtendFilenameString;
                    String path = targetFile.LocalPath;
                    // A null or empty extension string leaves targetFile as it came in, even when
                    // that file exists.
                    if(extension != null)
                    {
                        if(extension.Length > 0)
                        {
                            // Each pass rebuilds the name from the current path without its last
                            // extension, so the suffix stacks up until a free name is found. For
                            // example, if "a.jpg" and the first candidate both exist, the second
                            // pass appends the extension string, separator and format string to
                            // the already extended name.
                            while(File.Exists(path))
                            {
                                path = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(path), System.IO.Path.GetFileNameWithoutExtension(path) + SettingsViewModel.ExtendFilenameString + STR.Get(4540) + ImagesViewModel.TargetFileFormatString);
                            }
                            // This runs even when the loop never ran, and then it just rewraps the
                            // unchanged path.
                            targetFile = new Uri(path);
                        }
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Only the message and the buttons reach the window, which is created with no icon. A true
        /// dialog result maps to OK, and false or a closed dialog with no result maps to Cancel.
        /// Callers therefore get OK or Cancel even for Yes/No buttons.
        /// </summary>
        private MessageBoxResult OnShowMessage(object sender, string message, MessageBoxButton buttons, MessageBoxImage icon, MessageBoxResult defaultResult, MessageBoxOptions options)
        {
            global::PhotoMizer3.View.MessageWindow messageWindow;
            // The window is created without an icon, whatever icon was requested.
            messageWindow = (new global::PhotoMizer3.View.MessageWindow(message, buttons, System.Windows.MessageBoxImage.None));
            // Owning the window by the main window keeps the dialog above it while it is modal.
            messageWindow.Owner = System.Windows.Application.Current.MainWindow;
            Nullable<bool> result = messageWindow.ShowDialog();
            if ((result.HasValue))
            {
                if ((result.Value))
                {
                    return MessageBoxResult.OK;
                }
                else
                {
                    return MessageBoxResult.Cancel;
                }
            }
            return MessageBoxResult.Cancel;
        }

        /// <summary>
        /// Only assigns the setting in memory. Nothing in this method persists it.
        /// </summary>
        private void OnSourceFolderChanged(object sender, string value)
        {
            PhotoMizer3.Properties.Settings.Default.LastSourceFolder = value;
        }

        private void OnTargetFolderChanged(object sender, string value)
        {
            PhotoMizer3.Properties.Settings.Default.LastTargetFolder = value;
        }

        /// <summary>
        /// Clears EditModeString first so the string is rebuilt from the active module rather than
        /// kept from the old one.
        /// </summary>
        private void OnModulesChanged(object sender, System.EventArgs e)
        {
            EditModeString = null;
            ModulesViewModel.updateEditModeString(ModulesViewModel.ActiveModule);
        }

        private void OnImagesChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Every other property change is ignored. A new current image is passed to the convert
            // view's selection-changed command so the preview follows the selection.
            if (e.PropertyName == "CurrentImage")
                ExecuteCommand(GetSelectionChangedCommand(ConvertViewModel), GetCurrentImage(ImagesViewModel));
        }

        /// <summary>
        /// Only loading and executing errors produce a window, and other error types are ignored. A
        /// loading error uses a modeless window so loading can go on behind it. An executing error
        /// uses a modal window that blocks until it is closed.
        /// </summary>
        private void OnImageError(object sender, ImageProcessingError error, LORRONIX.ImageProcessor2.SafeDispatcher dispatcher = null)
        {
            if((error.ErrorType == IP2ViewModel.IP2Error.LOADING_IMAGE))
            {
                if((errorMessageWindow == null))
                {
                    errorMessageWindow = (new PhotoMizer3.View.MessageWindow(Ralbevel.Localization.TranslationManager.Instance.Translate(STR.Get(4966)).ToString(), MessageBoxButton.OK, MessageBoxImage.None));
                    errorMessageWindow.Owner = System.Windows.Application.Current.MainWindow;
                    // Each error kind gets its own Closed handler, so the two cases can be told
                    // apart when the window goes away.
                    errorMessageWindow.Closed += new System.EventHandler(this.OnLoadingErrorWindowClosed);
                    errorMessageWindow.Show();
                }
            }
            else
            {
                if((error.ErrorType == IP2ViewModel.IP2Error.EXECUTING))
                {
                    if((errorMessageWindow == null))
                    {
                        errorMessageWindow = (new PhotoMizer3.View.MessageWindow(Ralbevel.Localization.TranslationManager.Instance.Translate(STR.Get(5030)).ToString(), MessageBoxButton.OK, MessageBoxImage.None));
                        errorMessageWindow.Owner = System.Windows.Application.Current.MainWindow;
                        errorMessageWindow.Closed += new System.EventHandler(this.OnExecutingErrorWindowClosed);
                        errorMessageWindow.ShowDialog();
                    }
                }
            }
        }

        /// <summary>
        /// Lifts the module, image, size and format restrictions only when the registration state
        /// is LICENSED or NOT_FORTRIAL and the selected profile equals the last saved profile. Edit
        /// mode is then reloaded from settings and mirrored into the main window's selection-mode
        /// combo box.
        /// </summary>
        public void UpdateRegistrationState()
        {
            if(((((EMApplicationAssembly)this.applicationAssembly).GetRegistrationAppState() == Ralbevel.Registration.RegSys4.RegSys4.ApplicationState.LICENSED) 
                        || (((EMApplicationAssembly)this.applicationAssembly).GetRegistrationAppState() == Ralbevel.Registration.RegSys4.RegSys4.ApplicationState.NOT_FORTRIAL)))
            {
                if((System.Object.Equals(this.SelectedProfile, PhotoMizer3.Properties.Settings.Default.LastProfile)))
                {
                    this.ModulesViewModel.ApplyImageRestrictions(true);
                    this.ConvertJobViewModel.ApplyImageRestrictions(true);
                    this.ConvertJobViewModel.ApplySizeRestrictions(true);
                    this.ConvertJobViewModel.ApplyFormatRestrictions(true);
                }
            }
            EditMode = PhotoMizer3.Properties.Settings.Default.SettingsEditMode;
            PhotoMizer3.MainWindow mainWindow = ((PhotoMizer3.MainWindow)System.Windows.Application.Current.MainWindow);
            // The main window can be null, for example before it is shown, so the combo box is
            // only touched when it exists.
            if((mainWindow != null))
            {
                // Index 1 means edit mode and index 0 means the other mode.
                mainWindow.comboBoxSelectionMode.SelectedIndex = (this.EditMode ? 1 : 0);
            }
        }

        /// <summary>
        /// Closes the loader window first, then picks the first image of the batch when nothing is
        /// selected yet. In edit mode it always jumps to the newly loaded first image. An empty
        /// list gives FirstOrDefault() a null, and that null is still passed to the command.
        /// </summary>
        private void OnImagesLoaded(object sender, IList<ImageViewModel> images)
        {
            if((LoaderViewModel != null))
            {
                LoaderViewModel.Close();
                LoaderViewModel = null;
            }
            if((ImagesViewModel.CurrentImage == null))
            {
                ImagesViewModel.CurrentImage = images.FirstOrDefault();
                ConvertViewModel.SelectionChangedCommand.Execute(ImagesViewModel.CurrentImage);
            }
            else
            {
                if((EditMode))
                {
                    ImagesViewModel.CurrentImage = images.FirstOrDefault();
                    ConvertViewModel.SelectionChangedCommand.Execute(ImagesViewModel.CurrentImage);
                }
            }
        }

        private void OnImageLoadProgress(object sender, ImageViewModel image, float progress)
        {
            // Relies on OnImagesLoading having created LoaderViewModel before progress arrives.
            LoaderViewModel.Current = image;
            // The thumbnail is refreshed only for the image that is selected in the convert view,
            // so loading other images leaves the preview alone.
            if((ConvertViewModel.SelectedIP2ImageViewModel == image))
            {
                ConvertViewModel.CurrentThumbnail = image.PreviewBitmap;
            }
        }

        private void OnImagesLoading(object sender, IList<ImageViewModel> images)
        {
            // Remembers the folder the images came from as the default input folder for the
            // settings.
            SettingsViewModel.DefaultInputDir = ImagesViewModel.InputDir;
            // A loader window that is already open is reused, so overlapping loads keep the first
            // batch's view model.
            if((LoaderViewModel == null))
            {
                LoaderViewModel = new ImageLoadingViewModel(images);
                PhotoMizer3.View.LoaderWindow loaderWindow = new PhotoMizer3.View.LoaderWindow();
                loaderWindow.DataContext = LoaderViewModel;
                loaderWindow.Owner = System.Windows.Application.Current.MainWindow;
                loaderWindow.Show();
            }
        }

        /// <summary>
        /// Acts only while a loader window is open. It closes the loader and asks a Yes/No
        /// question. Yes removes the failed images from the list, and afterwards the first
        /// remaining image is selected if nothing is selected.
        /// </summary>
        private void OnImagesLoadFailed(object sender, IList<ImageViewModel> images)
        {
            if((LoaderViewModel != null))
            {
                LoadFailedMessageClosure closure = new LoadFailedMessageClosure();
                LoaderViewModel.Close();
                LoaderViewModel = null;
                closure.messageWindow = new global::PhotoMizer3.View.MessageWindow(Ralbevel.Localization.TranslationManager.Instance.Translate(STR.Get(5098)).ToString(), MessageBoxButton.YesNo, MessageBoxImage.None);
                closure.messageWindow.Owner = System.Windows.Application.Current.MainWindow;
                // The closure holds the message window so its Closed handler can reach it.
                closure.messageWindow.Closed += new System.EventHandler(closure.OnMessageWindowClosed);
                Nullable<bool> result;
                result = (closure.messageWindow.ShowDialog());
                if((((result).HasValue) && ((result).Value)))
                {
                    // Walks backwards so each RemoveAt leaves the indices still to visit
                    // untouched. With [A, B, C] and B failed, index 2 keeps C, index 1 removes B
                    // and index 0 keeps A.
                    for(Int32 index = ImagesViewModel.Images.Count - 1; index >= 0; index--)
                    {
                        if(images.Contains(ImagesViewModel.Images[index]))
                        {
                            ImagesViewModel.Images.RemoveAt(index);
                        }
                    }
                }
                if((ImagesViewModel.Images.Count > 0))
                {
                    if((ImagesViewModel.CurrentImage == null))
                    {
                        ImagesViewModel.CurrentImage = ImagesViewModel.Images.FirstOrDefault();
                        ConvertViewModel.SelectionChangedCommand.Execute(ImagesViewModel.CurrentImage);
                    }
                }
            }
        }

        /// <summary>
        /// Does nothing unless a progress window exists. It reads the shutdown choice before the
        /// view model is closed and cleared, then runs the end-of-batch actions.
        /// </summary>
        private void OnBatchFinished(object sender, IP2ViewModel.IP2BatchType batchType, IList<ImageViewModel> images)
        {
            if((ConvertProgressViewModel != null))
            {
                // Read first, because ConvertProgressViewModel is set to null a few lines below.
                System.Boolean shutdown = ConvertProgressViewModel.ShutdownAfterConvert;
                ConvertProgressViewModel.ImageViewModels = null;
                ConvertProgressViewModel.IsVisible = false;
                ConvertProgressViewModel.Close();
                ConvertProgressViewModel = null;
                if((shutdown))
                {
                    System.Diagnostics.Process.Start(STR.Get(5136), STR.Get(5156));
                }
                if((SettingsViewModel.ConvertEndSound))
                {
                    System.Media.SystemSounds.Beep.Play();
                }
                if((SettingsViewModel.KeepOriginalCreatedDate))
                {
                    // Copies the creation, write and access times of each source file onto its
                    // converted file. A failure on one file is swallowed so the remaining files
                    // are still processed.
                    foreach (System.Collections.Generic.KeyValuePair<ImageViewModel, String> kvp in convertedFiles)
                    {
                        try
                        {
                            DateTime created = System.IO.File.GetCreationTime(kvp.Key.File.LocalPath);
                            DateTime lastWrite = System.IO.File.GetLastWriteTime(kvp.Key.File.LocalPath);
                            DateTime lastAccess = System.IO.File.GetLastAccessTime(kvp.Key.File.LocalPath);
                            System.IO.File.SetCreationTime(kvp.Value, created);
                            System.IO.File.SetLastWriteTime(kvp.Value, lastWrite);
                            System.IO.File.SetLastAccessTime(kvp.Value, lastAccess);
                        }
                        catch
                        {
                        }
                    }
                }
                // convertedFiles must hold a new dictionary again before the next batch saves,
                // because OnBatchImageSaved calls ContainsKey on it.
                convertedFiles = null;
            }
        }

        private void OnBatchImageProgress(object sender, IP2ViewModel.IP2BatchType batchType, IList<ImageViewModel> images, ImageViewModel image, float progress)
        {
            ConvertProgressViewModel.Current = image;
            ConvertProgressViewModel.Progress = progress;
            // Shows only the file name, without its folder.
            ConvertProgressViewModel.CurrentFileName = Path.GetFileName(image.File.LocalPath);
        }

        private void OnBatchProgress(object sender, IP2ViewModel.IP2BatchType batchType, IList<ImageViewModel> images, float progress)
        {
            // TotalProgress only grows, so a late lower value is ignored. Reports of 0.4 and then
            // 0.3 leave it at 0.4.
            if(progress > ConvertProgressViewModel.TotalProgress)
            {
                ConvertProgressViewModel.TotalProgress = progress;
            }
        }

        private void OnBatchImageSaved(object sender, IP2ViewModel.IP2BatchType batchType, IList<ImageViewModel> images, ImageViewModel image, Uri targetFile)
        {
            // If an image is saved more than once, only its first target path is kept.
            if(!(convertedFiles.ContainsKey(image)))
            {
                convertedFiles.Add(image, targetFile.LocalPath);
            }
            // A feature run is used up per saved image only while runs remain and the state is
            // LICENSED or NOT_FORTRIAL. Red-eye and rotate count only when LICENSED, while any
            // other enabled module counts in either state.
            if(((EMApplicationAssembly)applicationAssembly).GetFeatureRunsAvailable(STR.Get(262)) > 0)
            {
                Ralbevel.Registration.RegSys4.RegSys4.ApplicationState state = ((EMApplicationAssembly)applicationAssembly).GetRegistrationAppState();
                if(((state == Ralbevel.Registration.RegSys4.RegSys4.ApplicationState.LICENSED) || (state == Ralbevel.Registration.RegSys4.RegSys4.ApplicationState.NOT_FORTRIAL)))
                {
                    if((((this.ModulesViewModel.IsRedEyesEnabled) && (state == Ralbevel.Registration.RegSys4.RegSys4.ApplicationState.LICENSED)) 
                                || ((this.ModulesViewModel.IsRotateEnabled) && (state == Ralbevel.Registration.RegSys4.RegSys4.ApplicationState.LICENSED)) 
                                || (this.ModulesViewModel.IsOptimizeEnabled) 
                                || (this.ModulesViewModel.IsNegativeEnabled) 
                                || (this.ModulesViewModel.IsRepairEnabled) 
                                || (this.ModulesViewModel.IsResizeEnabled) 
                                || (this.ModulesViewModel.IsTiltShiftEnabled) 
                                || (this.ModulesViewModel.IsBlackWhiteEffectsEnabled) 
                                || (this.ModulesViewModel.IsAnalogEffectsEnabled) 
                                || (this.ModulesViewModel.IsDistortionEnabled) 
                                || (this.ModulesViewModel.IsBordersEnabled)))
                    {
                        ((EMApplicationAssembly)applicationAssembly).DecrementFeatureRuns(STR.Get(262), 1);
                    }
                }
            }
            PhotoMizer3.ViewModel.SettingsViewModel settings = this.SettingsViewModel;
            // Incremented for every saved image, whatever the registration state.
            settings.CountExecutedPhotoJobs = settings.CountExecutedPhotoJobs + 1;
        }
    }
}
