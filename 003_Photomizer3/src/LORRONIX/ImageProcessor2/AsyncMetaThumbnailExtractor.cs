using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using System.Windows.Media.Imaging;
using LORRONIX.ImageProcessor2.Interop;

namespace LORRONIX.ImageProcessor2
{
    /// <summary>
    /// Extracts the thumbnail and the metadata of many files in a background task
    /// (IImageSerializer.ExtractThumbnailFromFile) and hands them to the GUI thread one file after another.
    /// To cancel, call SignalCancelation and wait for the ExtractionCanceled event.
    /// </summary>
    public abstract class AsyncMetaThumbnailExtractor : CancelableOperation
    {
        protected SafeDispatcher dispatcher;
        private IHDX4ImageProcessor2 ImageProcessor;
        private IImageSerializer serializer;
        private IStorageManager storage_manager;
        protected ICallbackHandler handler;
        private uint thumbnail_size;
        private bool fast_only;
        private volatile bool cancel_requested;
        private Task current_task;

        public delegate void ThumbnailHandler(object sender, Uri File, WriteableBitmap Thumbnail);
        public delegate void MetadataHandler(object sender, Uri File, IImageMetadata Metadata);
        public delegate void ExtractionHandler(object sender);

        public event ThumbnailHandler ThumbnailExtracted;
        public event MetadataHandler MetadataExtracted;
        public event ExtractionHandler ExtractionStarted;
        public event ExtractionHandler ExtractionCompleted;
        public event ExtractionHandler ExtractionCanceled;

        public AsyncMetaThumbnailExtractor(SafeDispatcher Dispatcher, IHDX4ImageProcessor2 ImageProcessor, uint ThumbnailSize,
            bool FastOnly = false, uint MaxInternalThreads = 2, uint msCallbackInterval = 200)
        {
            dispatcher = Dispatcher;
            this.ImageProcessor = ImageProcessor;
            serializer = ImageProcessor.CreateImageSerializer();
            storage_manager = ImageProcessor.CreateStorageManager();
            handler = new _CallbackHandler(this, MaxInternalThreads, msCallbackInterval);
            thumbnail_size = ThumbnailSize;
            fast_only = FastOnly;
        }

        public Task CurrentTask { get { return current_task; } }

        public IHDX4ImageProcessor2 TheImageProcessor { get { return ImageProcessor; } }

        public void SignalCancelation()
        {
            cancel_requested = true;
        }

        public void StartExtraction(CancelableOperation PreviousOperation, IEnumerable<Uri> Files)
        {
            if (current_task != null)
                throw new InvalidOperationException("This object is been used for another extraction.");

            Uri[] files = Files.ToArray();
            Action extraction = () => extraction_action(files);

            if (PreviousOperation != null && PreviousOperation.CurrentTask != null)
            {
                PreviousOperation.SignalCancelation();
                current_task = PreviousOperation.CurrentTask.ContinueWith((Task previous) => extraction());
            }
            else
            {
                current_task = new Task(extraction);
                current_task.Start();
            }
        }

        /// <summary>
        /// Called on the GUI thread for a file that could not be read; return false to stop the extraction.
        /// </summary>
        protected virtual bool HandleExtractionError(object sender, uint Index, Uri File, Exception Error)
        {
            return true;
        }

        void extraction_action(Uri[] files)
        {
            dispatcher.AsyncInvoke(new Action(() => Raise(ExtractionStarted)));

            for (uint i = 0; i < files.Length && !cancel_requested; i++)
            {
                Uri file = files[i];
                uint index = i;
                try
                {
                    IImageMetadata metadata = ImageProcessor.CreateEmptyImageMetadata();
                    IImageFrame frame = serializer.ExtractThumbnailFromFile(file.LocalPath, ImageProcessor, storage_manager,
                        metadata, handler, thumbnail_size, fast_only, null);
                    WPFInterop.LockedWBitmap thumbnail;
                    try
                    {
                        thumbnail = WPFInterop.CreateThumbnailWBitmap(dispatcher, ImageProcessor, frame,
                            new ResolutionReader(metadata).Resolution, thumbnail_size);
                    }
                    finally
                    {
                        Marshal.ReleaseComObject(frame);
                    }

                    dispatcher.AsyncInvoke(new Action(() =>
                    {
                        var thumbnail_extracted = ThumbnailExtracted;
                        if (thumbnail_extracted != null)
                            thumbnail_extracted(this, file, thumbnail.UnlockForGui());
                        var metadata_extracted = MetadataExtracted;
                        if (metadata_extracted != null)
                            metadata_extracted(this, file, metadata);
                    }));
                }
                catch (COMException com_exc) when (com_exc.ErrorCode == unchecked((int)0xA0000200))
                {
                    break;
                }
                catch (Exception exc)
                {
                    if (!(bool)dispatcher.Invoke(new WPFInterop.ApproveDelegate(() =>
                        HandleExtractionError(this, index, file, exc)), new object[0]))
                    {
                        cancel_requested = true;
                    }
                }
            }

            dispatcher.AsyncInvoke(new Action(() => Raise(cancel_requested ? ExtractionCanceled : ExtractionCompleted)));
        }

        void Raise(ExtractionHandler extraction_event)
        {
            if (extraction_event != null)
                extraction_event(this);
        }

        private class _CallbackHandler : ManagedCallbacks.ImageProcessorCallbackHandler
        {
            private AsyncMetaThumbnailExtractor parent;

            public _CallbackHandler(AsyncMetaThumbnailExtractor p, uint MaxInternalThreads, uint msCallbackInterval)
                : base(MaxInternalThreads, msCallbackInterval)
            {
                parent = p;
            }

            public override bool HandleProgress(float estimate_percent)
            {
                return !parent.cancel_requested;
            }

            public override bool HandleWarning(string Message, ResultCode WarningCode, IParamsContainer Params)
            {
                return !parent.cancel_requested;
            }
        }
    }
}
