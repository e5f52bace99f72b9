/*
 * Loads thumbnails and metadata for a list of image view models in the background and passes each
 * result back to the matching items and to the owning gallery view model. The constructor attaches
 * its own handlers to the base extractor's events, gathers each item's file Uri and starts
 * extraction, with the base given a dispatcher built on the application's UI dispatcher. Handlers
 * match results to items by Uri and report gallery additions with a progress percentage to the
 * owner. On completion or cancellation, the owner's current-operation slot is cleared only if this
 * instance still holds it. Static helpers repeat the same casts for callers that hold untyped
 * objects.
 */
using System;
using System.Collections.Generic;

namespace PhotoMizer3.Images
{
    class MultiImageInfoExtractor : LORRONIX.ImageProcessor2.AsyncMetaThumbnailExtractor
    {
        IList<ImageViewModel> items;
        /// <summary>
        /// Stored as object, so every use casts it back to ImagesViewModel.
        /// </summary>
        object owner;

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public MultiImageInfoExtractor(ImagesViewModel owner, IList<ImageViewModel> items, bool loadThumbnails)
            : base(new LORRONIX.ImageProcessor2.SafeDispatcher(System.Windows.Application.Current.Dispatcher), (LORRONIX.ImageProcessor2.Interop.IHDX4ImageProcessor2)owner.imageProcessor, owner.ThumbnailSize)
        {
            this.owner = owner;
            this.items = items;
            // Handlers are attached before StartExtraction so that events raised once extraction
            // begins reach them.
            ThumbnailExtracted += OnThumbnailExtracted;
            MetadataExtracted += OnMetadataExtracted;
            ExtractionStarted += OnExtractionStarted;
            ExtractionCompleted += OnExtractionCompleted;
            ExtractionCanceled += OnExtractionCanceled;
            List<Uri> files = new List<Uri>();
            // The Uri list keeps the same order as items, so a file's position matches its item's
            // index.
            for (int index = 0; index < items.Count; index++)
                files.Add(items[index].File);
            StartExtraction(owner.GetCurrentOperation(), files);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        void OnThumbnailExtracted(object sender, Uri file, System.Windows.Media.Imaging.WriteableBitmap thumbnail)
        {
            // Every item whose File equals the Uri gets the thumbnail, so a file listed twice
            // updates both entries.
            for (int index = 0; index < items.Count; index++)
            {
                if (items[index].File == file)
                {
                    items[index].Thumbnail = thumbnail;
                }
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        void OnMetadataExtracted(object sender, Uri file, LORRONIX.ImageProcessor2.Interop.IImageMetadata metadata)
        {
            for (int index = 0; index < items.Count; index++)
            {
                if (items[index].File == file)
                {
                    items[index].MetaData = metadata;
                    // Progress comes from the item's position in the list, not from how many files
                    // have finished; with 4 items, index 1 gives 100 / 4 * 2 = 50.
                    float progress = 100f / items.Count * (index + 1);
                    ((ImagesViewModel)owner).AddImageToGallery(items[index], progress);
                }
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        void OnExtractionCompleted(object sender)
        {
            // A reference comparison, so a newer operation that has replaced this one in the owner
            // is left in place.
            if (((ImagesViewModel)owner).GetCurrentOperation() == (object)this)
            {
                ((ImagesViewModel)owner).SetCurrentOperation(null);
            }
            ((ImagesViewModel)owner).OnItemListChanged(items);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        void OnExtractionStarted(object sender)
        {
            ((ImagesViewModel)owner).OnItemList(items);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        void OnExtractionCanceled(object sender)
        {
            if (((ImagesViewModel)owner).GetCurrentOperation() == (object)this)
            {
                ((ImagesViewModel)owner).SetCurrentOperation(null);
            }
            ((ImagesViewModel)owner).OnImagesCollectionChanged(items);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected override bool HandleExtractionError(object sender, uint index, Uri file, Exception exception)
        {
            // No image was produced, so Image is null and the error carries only the exception and
            // a generic loading code.
            ImageProcessingError error = new ImageProcessingError();
            error.Code = LORRONIX.ImageProcessor2.Interop.ResultCode.ErrorUnclassified;
            error.ErrorType = IP2ViewModel.IP2Error.LOADING_IMAGE;
            error.Exception = exception;
            error.Image = null;
            ((ImagesViewModel)owner).OnImageProcessed(error, dispatcher);

            // True is handed back to the base extractor for every error.
            return true;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetFile(object item)
        {
            // Throws InvalidCastException if item is not an ImageViewModel.
            return ((ImageViewModel)item).File;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static bool UrisEqual(object first, object second)
        {
            // Uri's == operator compares values rather than references, and two nulls count as
            // equal.
            return (Uri)first == (Uri)second;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetThumbnail(object item, object thumbnail)
        {
            ((ImageViewModel)item).Thumbnail = (System.Windows.Media.Imaging.WriteableBitmap)thumbnail;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static int GetCount(object list)
        {
            // The list must implement ICollection<ImageViewModel>; an IList of another element
            // type fails the cast.
            return ((ICollection<ImageViewModel>)list).Count;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static bool AlwaysTrue()
        {
            return true;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static bool AlwaysFalse()
        {
            return false;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetMetaData(object item, object metadata)
        {
            ((ImageViewModel)item).MetaData = (LORRONIX.ImageProcessor2.Interop.IImageMetadata)metadata;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void ReportProgress(object owner, object item, float progress)
        {
            ((ImagesViewModel)owner).AddImageToGallery((ImageViewModel)item, progress);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetCurrentOperation(object owner)
        {
            // Lets callers holding the owner only as object read its current operation without
            // casting it themselves.
            return ((ImagesViewModel)owner).GetCurrentOperation();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetCurrentOperation(object owner, object operation)
        {
            ((ImagesViewModel)owner).SetCurrentOperation((LORRONIX.ImageProcessor2.CancelableOperation)operation);
        }
    }
}
