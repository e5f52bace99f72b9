/*
 * Runs an image frame job on a background task and delivers its results to a UI dispatcher, with
 * subclasses supplying ReceiveResult and HandleError. A caller builds the executor from an
 * existing frame or from a WriteableBitmap, then starts either in-place or clone execution,
 * optionally chained behind a previous operation that is first told to cancel. On the job thread
 * the job reports progress and warnings through a callback handler that forwards them to the
 * dispatcher; the result is then turned into a bitmap and thumbnail and passed to ReceiveResult on
 * the dispatcher. The volatile requested_cancel flag is shared by the caller, the job thread and
 * the callbacks, and is cleared once the success or cancel event has fired.
 */
using System;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using System.Windows.Media.Imaging;
using LORRONIX.ImageProcessor2.Interop;

namespace LORRONIX.ImageProcessor2 {
    public abstract class AsyncJobExecutor : CancelableOperation {
        /// <summary>
        /// Every result, error, warning and progress notification is marshalled through this
        /// dispatcher, so subclass overrides and event handlers run on its thread.
        /// </summary>
        protected SafeDispatcher dispatcher;

        private IHDX4ImageProcessor2 imageProcessor;
        private IFrameJob TheFrameJob;
        private IImageFrame TheSource;
        private IImageMetadata TheMetadata;
        /// <summary>
        /// Passed to every job execution; its HandleProgress and HandleWarning return values let
        /// the job stop early.
        /// </summary>
        protected ICallbackHandler handler;

        /// <summary>
        /// Volatile because SignalCancelation and dispatcher callbacks write it while the job
        /// thread and callback handler read it.
        /// </summary>
        private volatile bool requested_cancel;
        /// <summary>
        /// Set only by the bitmap constructor, which creates TheSource itself; StartExternExecution
        /// releases TheSource in its finally block when this is true.
        /// </summary>
        private bool owns_source_frame;
        private Task task;

        /// <summary>
        /// Size limit handed to WPFInterop.CreateWBitmap for the full bitmap; the constructors
        /// replace zero with WPFInterop.DefaultMaxBitmapSize.
        /// </summary>
        private ulong maximum_bitmap_size;
        private WPFInterop.ProgressHandler transformation_progress_handler;
        private WPFInterop.CompletionHandler transformation_succeeded_handler;
        private WPFInterop.CompletionHandler transformation_canceled_handler;

        /// <summary>
        /// COMExceptions with this code are treated as cancellation: they fire the success/cancel
        /// events instead of reaching HandleError.
        /// </summary>
        private const int OperationCanceledHResult = unchecked((int)0xA0000200);


        /// <summary>
        /// Called on the dispatcher; each argument not selected by the ApprovalOptions is null.
        /// </summary>
        protected abstract void ReceiveResult(IImageMetadata Metadata, IImageFrame ImageFrame, WriteableBitmap Bitmap, WriteableBitmap Thumbnail);
        protected abstract void HandleError(Exception Error);


        public AsyncJobExecutor(SafeDispatcher Dispatcher, IHDX4ImageProcessor2 ImageProcessor, IFrameJob FrameJob,
                                IImageFrame FrameObject, IImageMetadata Metadata = null,
                                ulong MaxBitmapSize = 0, uint MaxInternalThreads = 16, uint msCallbackInterval = 200) {
            // The callback handler keeps a reference back to this executor so it can read
            // requested_cancel and reach the dispatcher.
            handler = new CustomCallbackHandler(this, MaxInternalThreads, msCallbackInterval);
            this.imageProcessor = ImageProcessor;
            dispatcher = Dispatcher;
            TheFrameJob = FrameJob;
            TheSource = FrameObject;
            TheMetadata = Metadata;
            maximum_bitmap_size = (MaxBitmapSize > 0) ? MaxBitmapSize : WPFInterop.DefaultMaxBitmapSize;
        }

        public AsyncJobExecutor(SafeDispatcher Dispatcher, IHDX4ImageProcessor2 ImageProcessor, IFrameJob FrameJob,
                                WriteableBitmap Bitmap, IImageMetadata Metadata = null,
                                ulong MaxBitmapSize = 0, uint MaxInternalThreads = 16, uint msCallbackInterval = 200) {
            // Lock keeps BackBuffer and the stride stable while the frame is created from them,
            // and the finally block unlocks even if creation throws.
            Bitmap.Lock();
            try {
                // Buffer length is stride times height in checked ulong arithmetic; a stride of
                // 4000 and height of 3000 give 12,000,000 bytes, and an overflow throws instead of
                // wrapping.
                this.TheSource = ImageProcessor.CreateImageFrameFromBuffer((UIntPtr)checked((ulong)Bitmap.BackBufferStride * (ulong)Bitmap.PixelHeight), Bitmap.BackBuffer, (uint)Bitmap.BackBufferStride, (uint)Bitmap.PixelWidth, (uint)Bitmap.PixelHeight, WPFInterop.ToHDX4Format(Bitmap.Format));
                this.owns_source_frame = true;
            } finally {
                Bitmap.Unlock();
            }

            this.TheFrameJob = FrameJob;
            this.TheMetadata = Metadata;
            this.imageProcessor = ImageProcessor;
            handler = new CustomCallbackHandler(this, MaxInternalThreads, msCallbackInterval);
            dispatcher = Dispatcher;
            maximum_bitmap_size = (MaxBitmapSize > 0) ? MaxBitmapSize : WPFInterop.DefaultMaxBitmapSize;
        }

        /// <summary>
        /// Null until a Start method runs; a later executor reads it to chain its own task behind
        /// this one.
        /// </summary>
        public Task CurrentTask {
            get {
                return task;
            }
        }

        /// <summary>
        /// Runs on the dispatcher as the last step of every run, firing TransformationCanceled if
        /// cancellation was requested and TransformationSucceeded otherwise, then clearing the
        /// flag.
        /// </summary>
        private void RemoveProcessingHandlersForDispatching() {
            if (requested_cancel) {
                if (transformation_canceled_handler != null) {
                    transformation_canceled_handler();
                }
            } else if (transformation_succeeded_handler != null) {
                transformation_succeeded_handler();
            }
            requested_cancel = false;
        }

        /// <summary>
        /// Runs on the job thread after the job finished; a cancellation requested during the job
        /// skips all conversion and goes straight to the events.
        /// </summary>
        private void ReceiveFromThread(ApprovalOptions approval, uint ThumbnailSize, IImageFrame frame_result, IImageMetadata metadata_result) {
            WPFInterop.LockedWBitmap wpf_thumbnail;
            if (requested_cancel) {
                dispatcher.AsyncInvoke(RemoveProcessingHandlersForDispatching);
                return;
            }
            // Subclasses may swap the metadata or frame here before they are converted and
            // delivered.
            AsyncBeforeReceive(ref metadata_result, ref frame_result);
            var resolution = new ResolutionReader(metadata_result).Resolution;
            uint w, h, s;
            PixelFormat f;
            frame_result.GetMetrics(out w, out h, out s, out f);

            {
                // The full bitmap is built on a separate task so it runs in parallel with the
                // thumbnail below; it yields null when Bitmap is not approved.
                Task<WPFInterop.LockedWBitmap> wpf_bitmap_t = new Task<WPFInterop.LockedWBitmap>(() => ((approval & ApprovalOptions.Bitmap) == ApprovalOptions.Bitmap) ?
                    WPFInterop.CreateWBitmap(dispatcher, TheImageProcessor, frame_result, resolution, maximum_bitmap_size) :
                    null);
                wpf_bitmap_t.Start();
                if ((approval & ApprovalOptions.Thumbnail) == ApprovalOptions.Thumbnail) {
                    // ThumbnailSize is passed in the position where the full bitmap receives
                    // maximum_bitmap_size.
                    wpf_thumbnail = WPFInterop.CreateWBitmap(dispatcher, TheImageProcessor, frame_result, resolution, ThumbnailSize);
                } else wpf_thumbnail = null;
                // Wait rethrows a conversion failure as AggregateException, which the Start
                // methods' general catch sends to HandleError.
                wpf_bitmap_t.Wait();
                var wpf_bitmap = wpf_bitmap_t.Result;
                // Synchronous Invoke makes ReceiveResult finish before the events are queued; the
                // flag is checked again because cancellation may have arrived during conversion.
                dispatcher.Invoke(() => {
                    if (!requested_cancel) {
                        // UnlockForGui is called inside the dispatcher callback, so the bitmaps
                        // are released on the dispatcher's thread.
                        ReceiveResult(metadata_result, ((approval & ApprovalOptions.Frame) == ApprovalOptions.Frame) ? frame_result : null, (wpf_bitmap != null) ? wpf_bitmap.UnlockForGui() : null, (wpf_thumbnail != null) ? wpf_thumbnail.UnlockForGui() : null);
                    }
                });
                dispatcher.AsyncInvoke(RemoveProcessingHandlersForDispatching);
            }
        }
        /// <summary>
        /// With a running predecessor, it is signalled to cancel and this body runs as a
        /// continuation after it ends, whatever its outcome; otherwise a fresh task starts at once.
        /// </summary>
        private void InvokeProcessingTask(CancelableOperation previous, Action inplacing) {
            if (previous != null && previous.CurrentTask != null) {
                previous.SignalCancelation();
                this.task = previous.CurrentTask.ContinueWith(p => inplacing());
            } else {
                this.task = new Task(inplacing);
                this.task.Start();
            }
        }
        /// <summary>
        /// The job modifies TheSource and TheMetadata directly, so those same objects are what
        /// ReceiveFromThread delivers.
        /// </summary>
        public void StartInplaceExecution(CancelableOperation PreviousOperation, uint ThumbnailSize, ApprovalOptions Approval = ApprovalOptions.Frame | ApprovalOptions.Metadata | ApprovalOptions.Bitmap) {
            var body = new Action(() => {
                try {
                    // Catches a cancellation that arrived while this task waited behind a previous
                    // operation.
                    if (requested_cancel) {
                        dispatcher.AsyncInvoke(RemoveProcessingHandlersForDispatching);
                    } else {
                        TheFrameJob.ExecuteInplace(
                            TheSource,
                            TheMetadata,
                            handler);
                        ReceiveFromThread(Approval, ThumbnailSize, TheSource, TheMetadata);
                    }
                } catch (COMException com_exc) {
                    // Real errors go to HandleError and clear the flag; the cancellation code
                    // takes the normal event path.
                    if (com_exc.ErrorCode != OperationCanceledHResult) {
                        dispatcher.AsyncInvoke(() => HandleError(com_exc));
                        this.requested_cancel = false;
                    } else {
                        dispatcher.AsyncInvoke(RemoveProcessingHandlersForDispatching);
                    }
                } catch (Exception exception) {
                    dispatcher.AsyncInvoke(() => HandleError(exception));
                    this.requested_cancel = false;
                }
            });
            InvokeProcessingTask(PreviousOperation, body);
        }

        /// <summary>
        /// TestExecute reports the output width, height and format, a destination frame and empty
        /// metadata are created from them, and ExecuteClone writes the result there while leaving
        /// the source intact.
        /// </summary>
        public void StartExternExecution(CancelableOperation PreviousOperation, uint ThumbnailSize, ApprovalOptions Approval = ApprovalOptions.Frame | ApprovalOptions.Metadata | ApprovalOptions.Bitmap) {
            var body = new Action(() => {
                IImageFrame dest = null;                
                try {
                    if (requested_cancel) {
                        dispatcher.AsyncInvoke(RemoveProcessingHandlersForDispatching);
                    } else {
                        uint width, height;
                        PixelFormat format;
                        TheFrameJob.TestExecute(TheSource, TheMetadata, out width, out height, out format);
                        // From here on dest is released by the finally block unless ownership
                        // passes to ReceiveResult below.
                        dest = TheImageProcessor.CreateImageFrame(width, height, format);
                        var destm = TheImageProcessor.CreateEmptyImageMetadata();
                        TheFrameJob.ExecuteClone(TheSource, TheMetadata, dest, destm, handler);
                        ReceiveFromThread(Approval, ThumbnailSize, dest, destm);
                        if ((Approval & ApprovalOptions.Frame) == ApprovalOptions.Frame) {
                            // frame must not be deleted by this thread/scope                           
                            dest = null;
                        }
                    }
                } catch (COMException com_exc) {
                    if (com_exc.ErrorCode != OperationCanceledHResult) {
                        dispatcher.AsyncInvoke(() => HandleError(com_exc));
                        this.requested_cancel = false;
                        throw;
                    }
                    dispatcher.AsyncInvoke(RemoveProcessingHandlersForDispatching);
                } catch (Exception exception) {
                    dispatcher.AsyncInvoke(() => HandleError(exception));
                    this.requested_cancel = false;
                } finally {
                    // Runs on success, cancellation and error alike, so an unapproved or failed
                    // destination frame is released here.
                    if (dest != null) {
                        Marshal.ReleaseComObject(dest);
                    }
                    // A source created from a WriteableBitmap belongs to this executor and is
                    // released after the clone run.
                    if (owns_source_frame) {
                        Marshal.ReleaseComObject(TheSource);                        
                    }
                }                
            });

            InvokeProcessingTask(PreviousOperation, body);
        }

        /// <summary>
        /// Tells the job classes to end processing. Somewhat equal to TASK's cancelation token.
        /// </summary>
        public void SignalCancelation() {
            // Only sets the flag; the job stops when the next progress or warning callback returns
            // false, and the task bodies check the flag before starting and before delivering.
            requested_cancel = true;
        }

        public IHDX4ImageProcessor2 TheImageProcessor {
            get {
                return imageProcessor;
            }
        }

        /// <summary>
        /// Lock-free add and remove: take a snapshot, build the combined delegate, and
        /// CompareExchange it in, retrying if another thread replaced the field meanwhile.
        /// Delegates are immutable, so a snapshot never changes underneath.
        /// </summary>
        public event WPFInterop.ProgressHandler TransformationProgressed {
            add {
                WPFInterop.ProgressHandler oldHandler, current = transformation_progress_handler;
                do {
                    oldHandler = current;
                    current = System.Threading.Interlocked.CompareExchange(
                        ref transformation_progress_handler,
                        (WPFInterop.ProgressHandler)Delegate.Combine(oldHandler, value),
                        oldHandler);
                } while (current != oldHandler);
            }
            remove {
                WPFInterop.ProgressHandler oldHandler, current = transformation_progress_handler;
                do {
                    oldHandler = current;
                    current = System.Threading.Interlocked.CompareExchange(
                        ref transformation_progress_handler,
                        (WPFInterop.ProgressHandler)Delegate.Remove(current, value),
                        oldHandler);
                } while (current != oldHandler);
            }
        }
        /// <summary>
        /// Same compare-and-swap pattern as TransformationProgressed; raised on the dispatcher when
        /// a run ends without cancellation.
        /// </summary>
        public event WPFInterop.CompletionHandler TransformationSucceeded {
            add {
                WPFInterop.CompletionHandler oldHandler, current = transformation_succeeded_handler;
                do {
                    oldHandler = current;
                    current = System.Threading.Interlocked.CompareExchange(
                        ref transformation_succeeded_handler,
                        (WPFInterop.CompletionHandler)Delegate.Combine(oldHandler, value),
                        oldHandler);
                } while (current != oldHandler);
            }
            remove {
                WPFInterop.CompletionHandler oldHandler, current = transformation_succeeded_handler;
                do {
                    oldHandler = current;
                    current = System.Threading.Interlocked.CompareExchange(
                        ref transformation_succeeded_handler,
                        (WPFInterop.CompletionHandler)Delegate.Remove(oldHandler, value),
                        oldHandler);
                } while (current != oldHandler);
            }
        }
        /// <summary>
        /// Same compare-and-swap pattern with the steps split into named locals; raised on the
        /// dispatcher when a run ends after cancellation was requested.
        /// </summary>
        public event WPFInterop.CompletionHandler TransformationCanceled {
            add {
                WPFInterop.CompletionHandler oldHandler, newHandler, exchanged, current;
                current = transformation_canceled_handler;
                do {
                    oldHandler = current;
                    newHandler = (WPFInterop.CompletionHandler)Delegate.Combine(oldHandler, value);
                    exchanged = System.Threading.Interlocked.CompareExchange(
                        ref transformation_canceled_handler, newHandler, oldHandler);
                    current = exchanged;
                } while (oldHandler != exchanged);
            }
            remove {
                WPFInterop.CompletionHandler oldHandler, current = transformation_canceled_handler;
                WPFInterop.CompletionHandler newHandler;
                do {
                    oldHandler = current;
                    newHandler = (WPFInterop.CompletionHandler)Delegate.Remove(oldHandler, value);
                    current = System.Threading.Interlocked.CompareExchange(ref transformation_canceled_handler, newHandler, oldHandler);
                } while (oldHandler != current);
            }
        }

        // Called on a job thread...
        protected virtual void AsyncBeforeReceive(ref IImageMetadata Metadata, ref IImageFrame ImageFrame) {
        }

        /// <summary>
        /// Runs on the dispatcher; returning false marks the executor as cancelled and tells the
        /// job to stop, while the default keeps going.
        /// </summary>
        protected virtual bool HandleWarning(string Message, ResultCode WarningCode) {
            return true;
        }

        /// <summary>
        /// Bridges the image processor's callbacks back to the executor, casting the stored owner
        /// to AsyncJobExecutor on every call.
        /// </summary>
        private class CustomCallbackHandler : ManagedCallbacks.ImageProcessorCallbackHandler {

            private object owner;
            public CustomCallbackHandler(object owner, uint maxInternalThreads, uint callbackIntervalMs)
                : base(maxInternalThreads, callbackIntervalMs) {
                this.owner = owner;
            }

            /// <summary>
            /// Answers false without touching the dispatcher once cancelled; otherwise the job
            /// thread blocks until the dispatcher has run HandleWarning with Source and Code as
            /// message and warning code.
            /// </summary>
            public override bool HandleWarning(string Source, ResultCode Code, IParamsContainer Params) {
                if (((AsyncJobExecutor)owner).requested_cancel)
                    return false;
                return (bool)((AsyncJobExecutor)owner).dispatcher.Invoke(new WPFInterop.WarningHandler((message, warningCode) => {
                    if (((AsyncJobExecutor)owner).requested_cancel)
                        return false;
                    var ers = ((AsyncJobExecutor)owner).HandleWarning(message, warningCode);
                    // A rejected warning also sets the shared cancel flag, so later callbacks stop
                    // the job and the run ends by firing TransformationCanceled.
                    if (!ers) {
                        ((AsyncJobExecutor)owner).requested_cancel = true;
                    }
                    return ers;
                }), new object[] { Source, Code });
            }

            /// <summary>
            /// Progress is posted asynchronously so the job never waits on the UI; returning false
            /// once cancellation is requested tells the job to stop.
            /// </summary>
            public override bool HandleProgress(float ProgressPercent) {
                {
                    var executor = (AsyncJobExecutor)owner;
                    if (executor.requested_cancel)
                        return false;
                    executor.dispatcher.AsyncInvoke(() => {
                        // The field is read when the dispatcher runs the callback, so handlers
                        // attached or removed in the meantime are honoured.
                        if (executor.transformation_progress_handler != null) {
                            executor.transformation_progress_handler(ProgressPercent);
                        }
                    });
                    return true;
                }
            }
        }
    }
}
