/*
 * Gathers image files into the view model and starts their saving, each through a long-running
 * operation that is registered with SetCurrentOperation. The three load paths each build
 * ImageViewModel objects carrying a file URI, file name, name without extension and detected
 * format: a recursive folder scan, a multi-select file dialog, and a single file taken from the
 * command parameter or a dialog. The folder scan also records each file's path relative to the
 * chosen folder. The shown Can* predicates each require GetCurrentOperation() to be null, so no
 * command here starts while another operation is pending. Commands are created on first access and
 * cached in fields.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using Ralbevel.Util;
using LORRONIX.ImageProcessor2.Interop;
using Microsoft.Win32;

namespace PhotoMizer3.Images {
    internal partial class ImagesViewModel : Photomizer3.Common.NotifyPropertyChangedBase {

        /// <summary>
        /// Saves every loaded image into SaveDir as a batch, first confirming and creating the
        /// folder if it does not exist.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void ExecuteSaveAllFiles(object e)
        {
            if (!Directory.Exists(SaveDir))
            {
                // The translated text is a format string whose placeholder receives SaveDir.
                string message = string.Format((string)Translate(GetTranslationManager(), LookupString(19982)), SaveDir);
                // Starting from None means that when no message handler is attached, the check
                // below fails and the save is abandoned instead of creating the folder silently.
                MessageBoxResult result = MessageBoxResult.None;
                if (showMessageHandler != null)
                {
                    result = RaiseShowMessage(message, MessageBoxButton.OKCancel, MessageBoxImage.Asterisk, MessageBoxResult.OK, MessageBoxOptions.DefaultDesktopOnly);
                }
                // Cancel or any answer other than OK leaves the folder uncreated and stops the
                // save.
                if (result != MessageBoxResult.OK)
                {
                    return;
                }
                Directory.CreateDirectory(SaveDir);
            }

            // One frame job is built from the current XML profile and shared by the whole batch.
            IFrameJob frameJob = ((HDX4ImageProcessor)imageProcessor).CreateFrameJobFromXml(CurrentXmlProfile, null);
            IList<ImageViewModel> images = new List<ImageViewModel>();
            foreach (ImageViewModel image in Images)
            {
                // The current setting is copied onto each image just before saving, so a change to
                // the setting between saves takes effect on the next batch.
                image.KeepOutputSubdirectorys = GetKeepOutputSubdirectories(GetSettings());
                images.Add(image);
            }
            // new Uri requires SaveDir to be an absolute path and throws UriFormatException
            // otherwise.
            SetCurrentOperation(new PhotomizerQuickPrint.PrintBatchProcessor(this, IP2ViewModel.IP2BatchType.SAVING, images, frameJob, new Uri(SaveDir), TargetFileFormat));
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private bool CanSaveAllFiles(object e)
        {
            // Saving is offered only when nothing is running and at least one image is loaded.
            return GetCurrentOperation() == null && Images.Count() > 0;
        }

        /// <summary>
        /// The command is created once on first access and reused; the UI re-queries
        /// CanLoadDirectory to enable or disable it.
        /// </summary>
        public virtual ICommand LoadDirectoryCommand
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                if (loadDirectoryCommand == null)
                {
                    loadDirectoryCommand = new Photomizer3.Common.StandardCommand(new Action<object>(LoadDirectory), new Predicate<object>(CanLoadDirectory));
                }
                return (ICommand)loadDirectoryCommand;
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void LoadDirectory(object e)
        {
            // Falls back to the user's Pictures folder so the dialog opens on an existing
            // location.
            if (!Directory.Exists(InputDir))
            {
                InputDir = Environment.GetFolderPath(Environment.SpecialFolder.MyPictures);
            }

            EMFolderBrowserDialog dialog = new EMFolderBrowserDialog();
            SetFolderDialogTitle(dialog, Translate(GetTranslationManager(), LookupString(20106)));
            SetFolderDialogDescription(dialog, Translate(GetTranslationManager(), LookupString(20170)));
            SetShowNewFolderButton(dialog, false);
            SetShowEditBox(dialog, false);
            SetSelectedPath(dialog, InputDir);
            SetShowFullPathInEditBox(dialog, true);
            // Rooting at My Computer lets the user browse every drive, while SelectedPath
            // preselects InputDir.
            SetRootFolder(dialog, Environment.SpecialFolder.MyComputer);

            System.Windows.Forms.DialogResult dialogResult = ShowDialog(dialog);
            if (dialogResult != System.Windows.Forms.DialogResult.OK)
            {
                return;
            }

            // Round-tripping through Uri and its local path stores the chosen folder as a plain
            // local path in InputDir.
            Uri selectedUri = new Uri((string)GetSelectedPath(dialog));
            InputDir = (string)GetLocalPath(selectedUri);

            IList<ImageViewModel> images = new List<ImageViewModel>();
            // Searches all subfolders and keeps only files that MatchesOpenFileFilter accepts.
            IEnumerable<string> files = ((IEnumerable<string>)GetFiles(InputDir, LookupString(542), SearchOption.AllDirectories))
                .Where(new Func<string, bool>(MatchesOpenFileFilter))
                .AsEnumerable();
            foreach (string file in files)
            {
                ImageViewModel image = new ImageViewModel();
                Uri uri = new Uri(file);
                // Strips the first InputDir.Length characters of the file's folder, then leading
                // backslashes. With InputDir "C:\Pics" and file "C:\Pics\2020\a.jpg", the folder
                // "C:\Pics\2020" becomes "\2020" and then "2020". A file lying directly in
                // InputDir gets an empty relative path.
                string subDirectory = (string)TrimStart(RemoveChars(GetDirectoryName(file), 0, InputDir.Length), new char[] { '\\' });
                SetImageFile(image, uri);
                SetImageFileName(image, GetPathFileName(file));
                SetImageFileNameWithoutExtension(image, GetPathFileNameWithoutExtension(file));
                SetImageFileFormat(image, GetFormatFromPath(GetLocalPath(uri)));
                // The relative path is kept alongside the file so its subfolder can be reproduced
                // on save.
                SetRelativeFolderPath(image, subDirectory);
                images.Add(image);
            }

            ((HDX4ImageProcessor)imageProcessor).CreateFrameJobFromXml(CurrentXmlProfile, null);
            // The extractor receives the whole list at once. An empty folder still starts an
            // operation, with an empty list.
            SetCurrentOperation(new MultiImageInfoExtractor(this, images, true));
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private bool CanLoadDirectory(object e)
        {
            return GetCurrentOperation() == null;
        }

        public virtual ICommand LoadFilesCommand
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                if (loadFilesCommand == null)
                {
                    loadFilesCommand = new Photomizer3.Common.StandardCommand(new Action<object>(LoadFiles), new Predicate<object>(CanLoadFiles));
                }
                return (ICommand)loadFilesCommand;
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void LoadFiles(object e)
        {
            OpenFileDialog dialog = new OpenFileDialog();
            // Same Pictures fallback as the folder command.
            if (!Directory.Exists(InputDir))
            {
                InputDir = Environment.GetFolderPath(Environment.SpecialFolder.MyPictures);
            }
            // Checked again because the fallback folder may not exist either; the dialog then uses
            // its own default start folder.
            if (Directory.Exists(InputDir))
            {
                dialog.InitialDirectory = InputDir;
            }
            // The index is restored from the stored value so the dialog reopens on the filter last
            // chosen in the single-file command.
            dialog.FilterIndex = OpenFileFilterIndex;
            try
            {
                // The translated filter is tried first. An exception here, such as the one thrown
                // for a malformed filter string, falls back to OpenFileFilter.
                dialog.Filter = (string)Translate(GetTranslationManager(), LookupString(20234));
            }
            catch (Exception)
            {
                dialog.Filter = OpenFileFilter;
            }
            SetCheckFileExists(dialog, true);
            dialog.Multiselect = true;

            bool? result = dialog.ShowDialog((Window)dialogOwner);
            // A cancelled or closed dialog returns false and nothing is loaded.
            if (!result.HasValue || !result.Value)
            {
                return;
            }
            if (dialog.FileNames == null || dialog.FileNames.Length == 0)
            {
                return;
            }

            IList<ImageViewModel> images = new List<ImageViewModel>();
            string[] fileNames = dialog.FileNames;
            // Unlike the folder scan, no relative folder path is set here.
            for (int index = 0; index < fileNames.Length; index++)
            {
                string file = fileNames[index];
                ImageViewModel image = new ImageViewModel();
                Uri uri = new Uri(file);
                SetImageFile(image, uri);
                SetImageFileName(image, GetPathFileName(file));
                SetImageFileNameWithoutExtension(image, GetPathFileNameWithoutExtension(file));
                SetImageFileFormat(image, GetFormatFromPath(GetLocalPath(uri)));
                images.Add(image);
            }

            if (images.Count > 0)
            {
                // Remembers the folder of the first selected file so the next dialog opens there.
                InputDir = (string)GetDirectoryName(GetLocalPath(GetFile(images.First())));
            }

            ((HDX4ImageProcessor)imageProcessor).CreateFrameJobFromXml(CurrentXmlProfile, null);
            SetCurrentOperation(new MultiImageInfoExtractor(this, images, true));
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private bool CanLoadFiles(object e)
        {
            return GetCurrentOperation() == null;
        }

        /// <summary>
        /// Exposed as a method rather than a property but cached the same way.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public ICommand GetLoadFileCommand()
        {
            if (loadFileCommand == null)
            {
                loadFileCommand = new Photomizer3.Common.StandardCommand(new Action<object>(LoadFile), new Predicate<object>(CanLoadFile));
            }
            return (ICommand)loadFileCommand;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void LoadFile(object e)
        {
            // A non-null parameter is taken as the file path via ToString, which skips the dialog
            // entirely. The Uri constructor throws for a relative or malformed path.
            if (e != null)
            {
                ImageViewModel image = new ImageViewModel();
                Uri uri = new Uri(e.ToString());
                SetImageFile(image, uri);
                SetImageFileName(image, GetPathFileName(e.ToString()));
                SetImageFileNameWithoutExtension(image, GetPathFileNameWithoutExtension(e.ToString()));
                SetImageFileFormat(image, GetFormatFromPath(GetLocalPath(uri)));
                // A single image is handed to ThumbnailLoader instead of the multi-image
                // extractor.
                SetCurrentOperation(new ThumbnailLoader(this, image));
                return;
            }

            OpenFileDialog dialog = new OpenFileDialog();
            // Any exception raised while checking InputDir also resets it to the Pictures folder.
            try
            {
                if (!Directory.Exists(InputDir))
                {
                    InputDir = Environment.GetFolderPath(Environment.SpecialFolder.MyPictures);
                }
            }
            catch
            {
                InputDir = Environment.GetFolderPath(Environment.SpecialFolder.MyPictures);
            }
            if (Directory.Exists(InputDir))
            {
                dialog.InitialDirectory = InputDir;
            }
            dialog.FilterIndex = OpenFileFilterIndex;
            try
            {
                dialog.Filter = (string)Translate(GetTranslationManager(), LookupString(20234));
            }
            catch (Exception)
            {
                dialog.Filter = OpenFileFilter;
            }
            SetCheckFileExists(dialog, true);
            // Only one file can be picked in this path.
            dialog.Multiselect = false;

            bool? result = dialog.ShowDialog((Window)dialogOwner);
            if (!result.HasValue || !result.Value)
            {
                return;
            }
            // An empty file name is treated like a cancel.
            if (dialog.FileName == null || dialog.FileName.Length <= 0)
            {
                return;
            }
            // Only this single-file path stores the user's filter choice back into
            // OpenFileFilterIndex, which the multi-file dialog also reads.
            if (dialog.FilterIndex != OpenFileFilterIndex)
            {
                OpenFileFilterIndex = dialog.FilterIndex;
            }

            ImageViewModel selectedImage = new ImageViewModel();
            Uri selectedUri = new Uri(dialog.FileName);
            SetImageFile(selectedImage, selectedUri);
            SetImageFileName(selectedImage, GetPathFileName(dialog.FileName));
            SetImageFileNameWithoutExtension(selectedImage, GetPathFileNameWithoutExtension(dialog.FileName));
            SetImageFileFormat(selectedImage, GetFormatFromPath(GetLocalPath(selectedUri)));
            SetCurrentOperation(new ThumbnailLoader(this, selectedImage));
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private bool CanLoadFile(object e)
        {
            return GetCurrentOperation() == null;
        }

        /// <summary>
        /// Created lazily and cached like the other commands, binding Abort with CanAbort.
        /// </summary>
        public ICommand AbortCommand
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                if (abortCommand == null)
                {
                    abortCommand = new Photomizer3.Common.StandardCommand(new Action<object>(Abort), new Predicate<object>(CanAbort));
                }
                return (ICommand)abortCommand;
            }
        }
    }
}
