/*
 * Loads one image asynchronously for an ImageViewModel and reports each outcome to the owning
 * ImagesViewModel. The constructor hooks the events and starts loading at once. Approve and
 * ReceiveFrame copy the first frame's details and the bitmap onto the item. Completion,
 * cancellation and errors each notify the owner, then clear the owner's current operation if it
 * still refers to this loader.
 */
using System;
using System.Runtime.CompilerServices;
using System.Windows.Media.Imaging;
using LORRONIX.ImageProcessor2;
using LORRONIX.ImageProcessor2.Interop;
using IP2ViewModel;

namespace PhotoMizer3.Images
{
	internal class ThumbnailLoader : AsyncImageLoader
	{
		private ImagesViewModel owner;

		private ImageViewModel item;

		private string localPath;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public ThumbnailLoader(ImagesViewModel owner, ImageViewModel item)
			: base(new SafeDispatcher(System.Windows.Application.Current.Dispatcher), (IHDX4ImageProcessor2)owner.imageProcessor, item.File)
		{
			this.owner = owner;
			this.item = item;
			// The path is captured once here, so the completion and cancel callbacks report the
			// path this load started with.
			this.localPath = item.File.LocalPath;
			LoadingSucceeded += OnLoadCompleted;
			LoadingProgressed += OnProgress;
			LoadingCanceled += OnLoadCanceled;
			// The handlers are attached before this call so that any event raised once loading
			// starts reaches them.
			StartLoading(owner.GetCurrentOperation(), false);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void OnLoadCompleted()
		{
			owner.OnImageLoadingSucceeded(item, localPath);
			// The slot is cleared only when it still holds this loader, so a newer operation set
			// in the meantime is kept.
			if (owner.GetCurrentOperation() == this)
			{
				owner.SetCurrentOperation(null);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void OnProgress(float progress)
		{
			owner.OnImageLoadingProgressed(item, progress);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void OnLoadCanceled()
		{
			owner.OnImageLoadingCanceled(item, localPath);
			if (owner.GetCurrentOperation() == this)
			{
				owner.SetCurrentOperation(null);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected override void HandleError(Exception e)
		{
			ImageProcessingError error = default(ImageProcessingError);
			error.ErrorType = IP2Error.LOADING_IMAGE;
			error.Code = ResultCode.ErrorUnclassified;
			error.Exception = e;
			error.Image = item;
			owner.OnImageProcessed(error, dispatcher);
			if (owner.GetCurrentOperation() == this)
			{
				owner.SetCurrentOperation(null);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected override void AsyncBeforeReceive(uint index, ref IImageFrame frame, ref IImageMetadata metadata)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected override bool HandleWarning(string message, ResultCode warningCode)
		{
			return true;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected override ApprovalOptions Approve(uint index, uint width, uint height, PixelFormat pixelFormat, System.Windows.Media.PixelFormat? wpfPixelFormat, IImageMetadata metadata, out uint thumbnailSize)
		{
			// Every frame gets the owner's thumbnail size. Only frame 0 records its size, pixel
			// format and metadata on the item and asks for Exif, Format and CreateLoader; later
			// frames get None.
			thumbnailSize = owner.ThumbnailSize;
			if (index == 0)
			{
				item.MetaData = metadata;
				item.MetaHeight = height;
				item.MetaWidth = width;
				item.PixelFormat = pixelFormat;
				return ApprovalOptions.Exif | ApprovalOptions.Format | ApprovalOptions.CreateLoader;
			}
			return ApprovalOptions.None;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected override void ReceiveFrame(uint index, IImageMetadata metadata, IImageFrame frame, WriteableBitmap bitmap, WriteableBitmap thumbnail)
		{
			if (item.Frame == null)
			{
				// Frame is assigned only while it is still null, so the first non-null frame
				// sticks and a null frame leaves it null. Bitmap is replaced on every call.
				item.Frame = frame ?? item.Frame;
			}
			item.Bitmap = bitmap;
		}
	}
}
