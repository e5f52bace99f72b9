/*
 * Wraps a COM-based image processing engine and routes image loading, previewing, saving and batch
 * work through task objects. Most public methods first build IImageInfoRws records from file paths
 * (URI, file name, format), then create an IFrameJob from an XML settings profile on the engine,
 * and pass both to a task handed to RunTask. CreateImageProcessor2 has to run first, because every
 * method that casts imageProcessor to HDX4ImageProcessor relies on that field. Several methods
 * catch failures while building jobs, pack them into IP2ErrorInfo and pass them to ErrorManager
 * rather than throwing. User prompts go through ShowMessageBox, which depends on an optional
 * showMessageHandler delegate.
 */
namespace PhotoMizer3
{
    using System;
    using System.IO;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using System.Collections.Generic;
    using System.Windows;
    using System.Windows.Markup;
    using Microsoft.Win32;
    using Ralbevel.Exceptions;
    using Ralbevel.Graphics;
    using LORRONIX.ImageProcessor2.Interop;
    using Properties;
    using ViewModels;
    using Ralbevel.Localization;

    internal partial class HDIImageProcessorSystem : IImageProcessorSystem
    {
        /// <summary>
        /// Runs the next queued batch job, if any, and marks the queue as handled
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        private void ProcessBatchQueue(object e)
        {
            // ExecuteNextBatchQueueFrameJob is called once for the null test and again to get the
            // job handed to RunBatchJob. The object parameter is not read.
            if (ExecuteNextBatchQueueFrameJob() != null)
            {
                RunBatchJob(ExecuteNextBatchQueueFrameJob());
            }
            // The flag ends up true after every call, whether or not a job ran; the guard only
            // skips a write that would not change it.
            if (!LNMMDNCHLDAEFIJKKLIGPBINBCDMHPMGMNCK)
            {
                LNMMDNCHLDAEFIJKKLIGPBINBCDMHPMGMNCK = true;
            }
        }

        /// <summary>
        /// Is a batch job pending or still processing?
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        private bool IsBatchJobQeueEmpty(object e)
        {
            // Returns true while a job is still queued or IsProcessing is set, and false only when
            // neither holds, so true means work remains.
            if (ExecuteNextBatchQueueFrameJob() != null || IsProcessing == true)
                return true;
            else
                return false;
        }

        /// <summary>
        /// create ImageProcessor2 signleton Interop obejct
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public void CreateImageProcessor2()
        {
            try
            {
                // The engine is created first, and both interface fields are taken from it; if a
                // step throws, the fields after it keep their previous values.
                imageProcessor = new HDX4ImageProcessor();
                PEKKAOIGPNBEFFIMNEPEDNMIBLMAHEBJEIAO = GetIImageProcessor2(imageProcessor);
                BBMPAJCMKBHAGMPLDKCMLDOIFJHAMNGKNONM = GetIImageProcessor2General(imageProcessor);
            }
            catch (COMException)
            {
                // A COMException is rethrown as MissingComponentException with a translated
                // message and SOFTWARE_MODULE_MISSING, so the caller sees it. Other exceptions are
                // reported through ErrorManager and the method returns normally.
                throw new MissingComponentException(TranslationManager.Instance.GetString(20298), ActionType.SOFTWARE_MODULE_MISSING);
            }
            catch (Exception e)
            {
                var error = new IP2ErrorInfo();
                error.Error = ResultCode.ErrorUnclassified;
                error.Message = IP2ViewModel.IP2Error.INITIALIZE_HDX4IMAGEPROCESSOR2;
                error.Exception = e;
                ErrorManager(error, null);
            }
        }

        /// <summary>
        /// Starts loading the bitmap sources of the given images.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public void UpdateImagesToLoadAndDisplay(IList<IImageInfoRws> IImageInfoRws)
        {
            // A null or empty list does nothing. The task is constructed with false as its third
            // argument and is not passed to RunTask, unlike LoadImagesToDisplay, which passes true
            // and runs it.
            if (IImageInfoRws != null && IImageInfoRws.Count > 0)
            {
                var x = new GetBitmapSource(this, IImageInfoRws, false);
            }
        }

        /// <summary>
        /// Loads a collection of bitmap images based on path
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public void LoadImagesToDisplay(IList<Tuple<string, string>> BatchFiles)
        {
            // A null list returns at once; an empty list still builds an empty load list and runs
            // a GetBitmapSource task on it.
            if (BatchFiles == null)
                return;

            IList<IImageInfoRws> _ImagesToLoad = new List<IImageInfoRws>();
            foreach (var paths in BatchFiles)
            {
                var imageInfoRWS = new IImageInfoRws();

                // Item1 is the file path; new Uri needs it to be absolute, and a relative or
                // malformed path throws UriFormatException, which is not caught here.
                var uri = new Uri(paths.Item1);
                imageInfoRWS.File = uri;
                imageInfoRWS.FileName = Path.GetFileName(paths.Item1);
                imageInfoRWS.FileNameWithoutExtension = Path.GetFileNameWithoutExtension(paths.Item1);
                imageInfoRWS.FileFormat = GetFormatFromUri(uri);
                // The relative folder is kept only when the setting is on and Item2 has
                // non-whitespace text; for example ("C:\in\a\b.jpg", "a") with the setting on
                // gives RelativeFolderPath "a", otherwise it stays unset.
                if (!string.IsNullOrWhiteSpace(paths.Item2) && Settings.Default.SettingsKeepOutputSubdirectorys == true)
                {
                    imageInfoRWS.RelativeFolderPath = paths.Item2;
                }
                _ImagesToLoad.Add(imageInfoRWS);
            }
            RunTask(new GetBitmapSource(this, _ImagesToLoad, true));
        }

        /// <summary>
        /// Loads a single image object based on path for batch processing
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public void LoadImagesToDisplayBatch(string DragItems)
        {
            // The single path is wrapped in a one-item list because BatchImageTask takes a list of
            // images.
            IList<IImageInfoRws> _ImagesToLoad = new List<IImageInfoRws>();
            IImageInfoRws ImageInfoRWSob;

            ImageInfoRWSob = new IImageInfoRws();
            var uri = new Uri(DragItems);
            ImageInfoRWSob.File = uri;
            ImageInfoRWSob.FileName = GetFilenameFromUri(DragItems);
            ImageInfoRWSob.FileNameWithoutExtension = GetFilenameWithoutExtensionFromUri(DragItems);
            ImageInfoRWSob.FileFormat = GetFormatFromUri(uri);
            _ImagesToLoad.Add(ImageInfoRWSob);

            // The cast assumes imageProcessor holds the HDX4ImageProcessor made by
            // CreateImageProcessor2; if the field is null the call throws NullReferenceException.
            IFrameJob _FrameJob = ((HDX4ImageProcessor)imageProcessor).CreateFrameJobFromXml(CurrentXmlProfile, null);

            // SaveDir must be an absolute path, or new Uri throws before the LOADING task is run.
            RunTask(new BatchImageTask(this, IP2ViewModel.IP2BatchType.LOADING, _ImagesToLoad, _FrameJob, new Uri(SaveDir), TargetFileFormat));
        }

        /// <summary>
        /// Returns a image type based on extention of file
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public ImageFileFormat GetFormatFromUri(Uri uri)
        {
            // The extension is read from the URI and then mapped to an ImageFileFormat, so the
            // format depends only on the file name, not on the file's contents.
            string extension = GetFilenameExtensionFromUri(uri);
            return GetFormatFromFilenameExtension(extension);
        }

        /// <summary>
        /// Saves a a previewed image with settings and opens an exporer to display it
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public void SavePreview(IImageInfoRws IImageInfoRws)
        {
            // The task gets the image record as given; all saving and display happen inside
            // SavePreviewImage.
            RunTask(new SavePreviewImage(this, IImageInfoRws));
        }

        /// <summary>
        /// Saves the current image with the given xml settings profile
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public void SavePreview(string xmlSettingsProfile)
        {
            IList<IImageInfoRws> listImages;
            // If creating the frame job from CurrentXmlProfile throws, the error is reported with
            // CurrentImage attached and the method returns before SavePreview is constructed.
            try
            {
                IFrameJob _FrameJob = ((HDX4ImageProcessor)imageProcessor).CreateFrameJobFromXml(CurrentXmlProfile, null);
                listImages = new List<IImageInfoRws>();
            }
            catch (Exception e)
            {
                var error = new IP2ErrorInfo();
                error.Error = ResultCode.ErrorUnclassified;
                error.Message = IP2ViewModel.IP2Error.SAVING_IMAGE;
                error.Exception = e;
                error.CurrentImage = CurrentImage;
                ErrorManager(error, null);
                return;
            }
            listImages.Add(CurrentImage);
            // Unlike the other methods, the SavePreview object is constructed directly rather than
            // passed to RunTask, and it receives the xmlSettingsProfile argument.
            new SavePreview(this, CurrentImage, xmlSettingsProfile);
        }

        /// <summary>
        /// Saves a collection of images with the current settings profile to the output path or the save directory
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public void SaveImageBatch(IList<IImageInfoRws> imagesToSave, string OutPutPath)
        {
            // A null output path falls back to SaveDir; an empty string does not.
            if (OutPutPath == null)
            {
                OutPutPath = SaveDir;
            }

            // For a missing folder the user is asked, and it is created only on OK. With no
            // showMessageHandler the result stays None, so the method returns without saving.
            if (!Directory.Exists(OutPutPath))
            {

                string mess = string.Format(TranslationManager.Instance.GetString(19982),
                OutPutPath);

                MessageBoxResult _messageBoxResult = MessageBoxResult.None;
                if (showMessageHandler != null)
                {
                    _messageBoxResult = ShowMessageBox(mess, MessageBoxButton.OKCancel, MessageBoxImage.Asterisk, MessageBoxResult.OK, MessageBoxOptions.DefaultDesktopOnly);
                }
                if (_messageBoxResult == MessageBoxResult.OK)
                {
                    Directory.CreateDirectory(OutPutPath);
                }
                else
                {
                    return;
                }
            }


            // The frame job is created only after the output folder exists; exceptions from it are
            // not caught here.
            IFrameJob _FrameJob = ((HDX4ImageProcessor)imageProcessor).CreateFrameJobFromXml(CurrentXmlProfile, null);

            // The caller's list is copied, so adding or removing items in imagesToSave later does
            // not change the task's list, though the image objects themselves are shared.
            IList<IImageInfoRws> images = new List<IImageInfoRws>();
            foreach (IImageInfoRws txt in imagesToSave)
            {
                images.Add(txt);
            }

            RunTask(new BatchImageTask(this, IP2ViewModel.IP2BatchType.SAVING, images, _FrameJob, new Uri(OutPutPath), TargetFileFormat));

        }

        /// <summary>
        /// Runs the settings profile on an image for the first batch preview
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public void SaveFirstBatchPreviewImage(IImageInfoRws imageInfo, string OutputSaveDir)
        {
            // Returns silently when there is no current image or its bitmap source is null. The
            // check uses CurrentImage, while the conversion below uses imageInfo.
            if (CurrentImage == null || ConvertFileNameToBitmapImageSource(CurrentImage) == null)
            {
                return;
            }

            // The profile path is built in order: saved directory, then OutputSaveDir, then the
            // current profile name, each appended through joinStrings.
            string newPath = Settings.Default.SettingsSaveDirectoryPath;
            IFrameJob _FrameJob;
            IImageFrame source;
            newPath = (string)joinStrings(newPath, OutputSaveDir);
            newPath = (string)joinStrings(newPath, Settings.Default.SettingsCurrentXmlProfile);

            try
            {
                _FrameJob = ((HDX4ImageProcessor)imageProcessor).CreateFrameJobFromXml(newPath, null);
                // The cast to IImageFrame sits inside the try, so a source of the wrong type is
                // reported through ErrorManager with imageInfo attached instead of propagating.
                source = (IImageFrame)ConvertFileNameToBitmapImageSource(imageInfo);
            }
            catch (Exception e)
            {
                var error = new IP2ErrorInfo();
                error.Error = ResultCode.ErrorUnclassified;
                error.Message = IP2ViewModel.IP2Error.EXECUTING;
                error.Exception = e;
                error.CurrentImage = imageInfo;
                ErrorManager(error, null);
                return;
            }
            // Passing true is the only difference from PreviewSelectedImage, which runs the same
            // steps and passes false.
            RunTask(new ProcessPreviewImage(this, imageInfo, source, _FrameJob, true));
        }

        /// <summary>
        /// Previews and image from a given path
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public void PreviewSelectedImage(IImageInfoRws imageInfo, string OutputSaveDir)
        {
            if (CurrentImage == null || ConvertFileNameToBitmapImageSource(CurrentImage) == null)
            {
                return;
            }

            string newPath = Settings.Default.SettingsSaveDirectoryPath;
            IFrameJob _FrameJob;
            IImageFrame source;
            newPath = (string)joinStrings(newPath, OutputSaveDir);
            newPath = (string)joinStrings(newPath, Settings.Default.SettingsCurrentXmlProfile);

            try
            {
                _FrameJob = ((HDX4ImageProcessor)imageProcessor).CreateFrameJobFromXml(newPath, null);
                source = (IImageFrame)ConvertFileNameToBitmapImageSource(imageInfo);
            }
            catch (Exception e)
            {
                var error = new IP2ErrorInfo();
                error.Error = ResultCode.ErrorUnclassified;
                error.Message = IP2ViewModel.IP2Error.EXECUTING;
                error.Exception = e;
                error.CurrentImage = imageInfo;
                ErrorManager(error, null);
                return;
            }
            // Same path and job building as SaveFirstBatchPreviewImage, with false as the task's
            // last argument.
            RunTask(new ProcessPreviewImage(this, imageInfo, source, _FrameJob, false));
        }

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public MessageBoxResult ShowMessageBox(string message, MessageBoxButton button, MessageBoxImage icon, MessageBoxResult defaultResult, MessageBoxOptions options)
        {
            // Without a handler the result is None, which SaveImageBatch treats as not OK.
            if (showMessageHandler != null)
            {
                return showMessageHandler(this, message, button, icon, defaultResult, options);
            }
            return MessageBoxResult.None;
        }
    }
}
