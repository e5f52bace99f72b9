/*
 * Saves one image item's preview frame through AsyncImageSaver, doing all of the work inside the
 * constructor. The constructor builds the base saver from the WPF application's dispatcher, the
 * owner's image processor and compression ratio, the target path as a Uri, and the item's preview
 * metadata. It then attaches handlers, starts the save with the owner's current operation, sends
 * the frame and calls Finish. Success, progress and cancellation are reported back to the owning
 * ImagesViewModel. Success and cancellation first clear the owner's current operation if it is
 * still this saver. Errors are wrapped as an ImageProcessingError, and warnings are ignored.
 */
using System;
using LORRONIX;
using LORRONIX.ImageProcessor2;
using LORRONIX.ImageProcessor2.Interop;

namespace PhotoMizer3.Images
{
	/// <summary>
	/// Constructing an instance starts the save. There is no separate start call.
	/// </summary>
	internal class ImageItemSaver : AsyncImageSaver
	{
		/// <summary>
		/// Owner, item and path are stored as object and cast back in every handler. Owner must be
		/// an ImagesViewModel and item an ImageViewModel, or those casts throw
		/// InvalidCastException.
		/// </summary>
		private object owner;

		private object item;

		private object targetPath;

		/// <summary>
		/// Application.Current must not be null, because GetDispatcher reads its Dispatcher. Path
		/// must be absolute, because new Uri(string) throws UriFormatException for a relative path.
		/// The preview metadata is fetched twice: once for the base constructor and once for
		/// SendFrame.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public ImageItemSaver(ImagesViewModel owner, ImageViewModel item, string path)
			: base(new SafeDispatcher((System.Windows.Threading.Dispatcher)GetDispatcher(System.Windows.Application.Current)), (IHDX4ImageProcessor2)owner.imageProcessor, GetCompressionRatio(owner), new Uri(path), 200, (IImageMetadata)GetPreviewMetaData(item))
		{
			this.owner = owner;
			this.item = item;
			this.targetPath = path;
			// Handlers are attached before StartSaving so that no event raised during StartSaving,
			// SendFrame or Finish is missed.
			SavingSucceeded += NotifySaved;
			SavingProgressed += NotifyProgress;
			SavingCanceled += NotifyStopped;
			// Start, send and finish run in this order, all inside the constructor.
			StartSaving((CancelableOperation)GetCurrentOperation(owner));
			SendFrame((IImageFrame)GetPreviewFrame(item), (IImageMetadata)GetPreviewMetaData(item), GetMagenta());
			Finish();
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void NotifySaved()
		{
			ImagesViewModel viewModel = (ImagesViewModel)owner;
			// The current operation is cleared only while it is still this saver, so an operation
			// the owner has switched to in the meantime is kept. The success report is sent either
			// way.
			if (viewModel.GetCurrentOperation() == this)
			{
				viewModel.SetCurrentOperation(null);
			}
			viewModel.OnImageSavingSucceeded((ImageViewModel)item, (string)targetPath);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void NotifyProgress(float progress)
		{
			ImagesViewModel viewModel = (ImagesViewModel)owner;
			// The progress value is forwarded unchanged, with no scaling or clamping.
			viewModel.OnItemProgress((ImageViewModel)item, progress);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void NotifyStopped()
		{
			ImagesViewModel viewModel = (ImagesViewModel)owner;
			// Uses the same rule as NotifySaved: clear only if this saver is still current, then
			// report the cancellation.
			if (viewModel.GetCurrentOperation() == this)
			{
				viewModel.SetCurrentOperation(null);
			}
			viewModel.OnImageSavingCanceled((ImageViewModel)item, (string)targetPath);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected override bool HandleWarning(string message, ResultCode code)
		{
			return true;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected override void HandleError(System.Exception ex)
		{
			// Every exception is reported with ErrorType SAVING_IMAGE and
			// ResultCode.ErrorUnclassified, whatever its type. The inherited dispatcher is passed
			// along with the error.
			ImageProcessingError error = default(ImageProcessingError);
			error.ErrorType = IP2ViewModel.IP2Error.SAVING_IMAGE;
			error.Code = ResultCode.ErrorUnclassified;
			error.Exception = ex;
			error.Image = (ImageViewModel)item;
			((ImagesViewModel)owner).OnImageProcessed(error, dispatcher);
			// Here the error is reported before the current operation is cleared, the reverse of
			// the order in NotifySaved and NotifyStopped.
			if (((ImagesViewModel)owner).GetCurrentOperation() == this)
			{
				((ImagesViewModel)owner).SetCurrentOperation(null);
			}
		}

		/// <summary>
		/// The body is empty, so calling this method has no effect.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static void EnsureRuntime()
		{
			
		}

		/// <summary>
		/// A null target passes the cast and then throws NullReferenceException when Dispatcher is
		/// read.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static object GetDispatcher(object target)
		{
			return ((System.Windows.Threading.DispatcherObject)target).Dispatcher;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static float GetCompressionRatio(object viewModel)
		{
			return ((ImagesViewModel)viewModel).CompressionRatio;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static object GetCurrentOperation(object viewModel)
		{
			return ((ImagesViewModel)viewModel).GetCurrentOperation();
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static object GetPreviewFrame(object imageItem)
		{
			return ((ImageViewModel)imageItem).PreviewFrame;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static object GetPreviewMetaData(object imageItem)
		{
			return ((ImageViewModel)imageItem).PreviewMetaData;
		}

		/// <summary>
		/// Supplies the colour passed as the third argument of SendFrame in the constructor.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static System.Windows.Media.Color GetMagenta()
		{
			return System.Windows.Media.Colors.Magenta;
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

		/// <summary>
		/// A null operation passes the cast and clears the owner's current operation.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static void SetCurrentOperation(object viewModel, object operation)
		{
			((ImagesViewModel)viewModel).SetCurrentOperation((CancelableOperation)operation);
		}

		/// <summary>
		/// These static methods call the same owner methods as the instance handlers, but they skip
		/// the check that the owner's current operation is this saver.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static void InvokeSaved(object viewModel, object imageItem, object path)
		{
			((ImagesViewModel)viewModel).OnImageSavingSucceeded((ImageViewModel)imageItem, (string)path);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static void InvokeProgress(object viewModel, object imageItem, float progress)
		{
			((ImagesViewModel)viewModel).OnItemProgress((ImageViewModel)imageItem, progress);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static void InvokeStopped(object viewModel, object imageItem, object path)
		{
			((ImagesViewModel)viewModel).OnImageSavingCanceled((ImageViewModel)imageItem, (string)path);
		}
	}
}
