/*
 * Raises the batch notifications for the images view model: per-image progress, overall progress,
 * batch requested, batch ended and a per-image confirmation. It also asks a destination handler
 * for each image's output target. Each event keeps its subscribers in a delegate field that is
 * shared between its add/remove accessors and its On… raiser. The accessors update that field with
 * a lock-free compare-and-swap loop, and each raiser reads the field into a local once before
 * invoking. For the default batch type, OnBatchRequested first merges the requested images into
 * Images and then notifies subscribers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using LORRONIX.ImageProcessor2;
using LORRONIX.ImageProcessor2.Interop;
using IP2ViewModel;

namespace PhotoMizer3.Images
{
	internal partial class ImagesViewModel : Photomizer3.Common.NotifyPropertyChangedBase
	{
		/// <summary>
		/// Because of the &amp;&amp; short-circuit, this returns false when no destination handler
		/// is set, and outputUri and outputFormat then stay as the caller passed them. Otherwise
		/// the handler may overwrite both refs, and its result is returned.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public bool TryGetOutputTarget(IList<ImageViewModel> images, ImageViewModel image, ref Uri outputUri, ref ImageFileFormat outputFormat)
		{
			return batchImageRequestDestinationHandler != null && batchImageRequestDestinationHandler.Invoke(this, images, image, ref outputUri, ref outputFormat);
		}

		/// <summary>
		/// The custom accessors replace the compiler-generated ones, but they keep the same
		/// thread-safe add/remove behaviour through the retry loops below.
		/// </summary>
		public event BatchImageProgressHandler BatchImageProgress
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			add
			{
				// Take a snapshot of the current list; the loop builds a new combined delegate
				// from this snapshot.
				BatchImageProgressHandler handler = batchImageProgressHandler;
				BatchImageProgressHandler handler2;
				do
				{
					handler2 = handler;
					BatchImageProgressHandler combined = (BatchImageProgressHandler)Delegate.Combine(handler2, value);
					// CompareExchange stores combined only if the field still holds handler2, and
					// it returns what the field held. For example, if another thread subscribed in
					// between, the return value differs from handler2, so the loop retries with
					// the newer list and that thread's subscription is kept.
					handler = Interlocked.CompareExchange(ref batchImageProgressHandler, combined, handler2);
				}
				while (handler != handler2);
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			remove
			{
				BatchImageProgressHandler handler = batchImageProgressHandler;
				BatchImageProgressHandler handler2;
				do
				{
					handler2 = handler;
					// Delegate.Remove drops the last matching occurrence of value and returns the
					// list unchanged if value is absent. Removing the only subscriber yields null,
					// which leaves the field empty.
					BatchImageProgressHandler remaining = (BatchImageProgressHandler)Delegate.Remove(handler2, value);
					handler = Interlocked.CompareExchange(ref batchImageProgressHandler, remaining, handler2);
				}
				while (handler != handler2);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void OnBatchImageProgress(IP2BatchType batchType, IList<ImageViewModel> images, ImageViewModel image, float progress)
		{
			// Reading the field once means a concurrent unsubscribe cannot turn it null between
			// the null check and the call.
			BatchImageProgressHandler handler = this.batchImageProgressHandler;
			handler?.Invoke(this, batchType, images, image, progress);
		}

		public event BatchProgressHandler BatchProgress
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			add
			{
				BatchProgressHandler handler = batchProgressHandler;
				BatchProgressHandler handler2;
				do
				{
					handler2 = handler;
					BatchProgressHandler combined = (BatchProgressHandler)Delegate.Combine(handler2, value);
					handler = Interlocked.CompareExchange(ref batchProgressHandler, combined, handler2);
				}
				while (handler != handler2);
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			remove
			{
				BatchProgressHandler handler = batchProgressHandler;
				BatchProgressHandler handler2;
				do
				{
					handler2 = handler;
					BatchProgressHandler remaining = (BatchProgressHandler)Delegate.Remove(handler2, value);
					handler = Interlocked.CompareExchange(ref batchProgressHandler, remaining, handler2);
				}
				while (handler != handler2);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void OnBatchProgress(IP2BatchType batchType, IList<ImageViewModel> images, float progress)
		{
			BatchProgressHandler handler = this.batchProgressHandler;
			handler?.Invoke(this, batchType, images, progress);
		}

		public event BatchCompletedHandler BatchRequested
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			add
			{
				BatchCompletedHandler handler = batchRequestedHandler;
				BatchCompletedHandler handler2;
				do
				{
					handler2 = handler;
					BatchCompletedHandler combined = (BatchCompletedHandler)Delegate.Combine(handler2, value);
					handler = Interlocked.CompareExchange(ref batchRequestedHandler, combined, handler2);
				}
				while (handler != handler2);
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			remove
			{
				BatchCompletedHandler handler = this.batchRequestedHandler;
				BatchCompletedHandler handler2;
				do
				{
					handler2 = handler;
					BatchCompletedHandler remaining = (BatchCompletedHandler)Delegate.Remove(handler2, value);
					handler = Interlocked.CompareExchange(ref batchRequestedHandler, remaining, handler2);
				}
				while (handler != handler2);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void OnBatchRequested(IP2BatchType batchType, IList<ImageViewModel> images)
		{
			// The images list is wrapped so that the loop state, and its HasSameFile predicate,
			// can reach it.
			BatchRequestState requestState = new BatchRequestState();
			requestState.imagesViewModel = images;
			// Only the default batch type merges the incoming images into Images; other types go
			// straight to notification.
			if (batchType == default(IP2BatchType))
			{
				BatchRequestLoopState loopState = new BatchRequestLoopState();
				loopState.requestState = requestState;
				loopState.i = 0;
				checked
				{
					// Count is re-read on every pass. The checked block makes an overflow of the
					// index throw instead of wrapping.
					while (loopState.i < loopState.requestState.imagesViewModel.Count)
					{
						// An image is skipped if Images already contains it, or if any existing
						// entry satisfies HasSameFile for the current index. Count() walks the
						// whole Images collection to decide this.
						if (!Images.Contains(loopState.requestState.imagesViewModel[loopState.i]) && Images.Where(new Func<ImageViewModel, bool>(loopState.HasSameFile)).Count() == 0)
						{
							Images.Add(loopState.requestState.imagesViewModel[loopState.i]);
							// A property-changed notification is raised once for each image that
							// is actually added, not once per batch.
							OnPropertyChanged(Photomizer3.Resources.StringTable.Get(19132));
						}
						loopState.i++;
					}
				}
			}
			BatchCompletedHandler handler = this.batchRequestedHandler;
			// Subscribers receive the full requested list, not just the images that were newly
			// added.
			handler?.Invoke(this, batchType, requestState.imagesViewModel);
		}

		public event BatchCompletedHandler BatchEnded
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			add
			{
				BatchCompletedHandler handler = batchEndedHandler;
				BatchCompletedHandler handler2;
				do
				{
					handler2 = handler;
					BatchCompletedHandler combined = (BatchCompletedHandler)Delegate.Combine(handler2, value);
					handler = Interlocked.CompareExchange(ref batchEndedHandler, combined, handler2);
				}
				while (handler != handler2);
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			remove
			{
				BatchCompletedHandler handler = this.batchEndedHandler;
				BatchCompletedHandler handler2;
				do
				{
					handler2 = handler;
					BatchCompletedHandler remaining = (BatchCompletedHandler)Delegate.Remove(handler2, value);
					handler = Interlocked.CompareExchange(ref batchEndedHandler, remaining, handler2);
				}
				while (handler != handler2);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void OnBatchEnded(IP2BatchType batchType, IList<ImageViewModel> images)
		{
			BatchCompletedHandler handler = this.batchEndedHandler;
			handler?.Invoke(this, batchType, images);
		}

		public event BatchErrorHandler BatchImageConfirm
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			add
			{
				BatchErrorHandler handler = batchImageConfirmHandler;
				BatchErrorHandler handler2;
				do
				{
					handler2 = handler;
					BatchErrorHandler combined = (BatchErrorHandler)Delegate.Combine(handler2, value);
					handler = Interlocked.CompareExchange(ref batchImageConfirmHandler, combined, handler2);
				}
				while (handler != handler2);
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			remove
			{
				BatchErrorHandler handler = this.batchImageConfirmHandler;
				BatchErrorHandler handler2;
				do
				{
					handler2 = handler;
					BatchErrorHandler remaining = (BatchErrorHandler)Delegate.Remove(handler2, value);
					handler = Interlocked.CompareExchange(ref batchImageConfirmHandler, remaining, handler2);
				}
				while (handler != handler2);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public bool OnBatchImageConfirm(IP2BatchType batchType, IList<ImageViewModel> images, ImageViewModel image, ImageProcessingError settings, SafeDispatcher dispatcher = null)
		{
			BatchErrorHandler handler = this.batchImageConfirmHandler;
			// With no subscribers this returns true, so processing goes ahead by default. With
			// several subscribers, only the last handler's return value counts, following
			// multicast delegate rules.
			return handler == null || handler.Invoke(this, batchType, images, image, settings, dispatcher);
		}
	}
}
