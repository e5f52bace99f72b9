/*
 * Declares the delegate types, nested in the partial image view model, for callbacks about
 * per-image and per-batch progress, completion, message boxes, destination lookup and errors.
 * Progress is passed as a float next to the image view models it concerns. Batch callbacks also
 * carry the batch type and the list of images.
 */
using LORRONIX;
using LORRONIX.ImageProcessor2;
using LORRONIX.ImageProcessor2.Interop;
using System;
using System.Collections.Generic;
using System.Windows;
namespace PhotoMizer3.Images
{
    internal partial class ImagesViewModel : Photomizer3.Common.NotifyPropertyChangedBase
    {
        public delegate void ImageStartedHandler(object sender, ImageViewModel imageViewModel, float progress);
        public delegate MessageBoxResult ShowMessageHandler(object sender, string messageBoxText, MessageBoxButton button, MessageBoxImage icon, MessageBoxResult defaultResult, MessageBoxOptions options);
        public delegate void ImageProgressHandler(object sender, ImageViewModel imageViewModel, float progress);
        public delegate void BatchImageProgressHandler(object sender, IP2ViewModel.IP2BatchType batchType, IList<ImageViewModel> imagesViewModel, ImageViewModel imageViewModel, float progress);
        public delegate void ImagesProcessedHandler(object sender, IList<ImageViewModel> imagesViewModel);
        /// <summary>
        /// Returns bool and takes the destination path and image format by ref, so a handler can
        /// replace both values and the caller then sees the new ones.
        /// </summary>
        public delegate bool RequestDestinationHandler(object sender, IList<ImageViewModel> imagesViewModel, ImageViewModel imageViewModel, ref Uri DestinationPath, ref ImageFileFormat DestinationImageFormat);
        public delegate void BatchProgressHandler(object sender, IP2ViewModel.IP2BatchType batchType, IList<ImageViewModel> imagesViewModel, float progress);
        public delegate void ErrorHandler(object sender, ImageProcessingError error, SafeDispatcher dispatcher = null);
    }
}
