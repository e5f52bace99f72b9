using System;
using System.Linq;
using LORRONIX.ImageProcessor2.Interop;
using LORRONIX.ImageProcessor2;
using System.Windows.Media.Imaging;
using System.Threading.Tasks;

namespace LORRONIX.ImageProcessor2
{
    /// <summary>
    /// The AsyncImageLoader asynchronously creates a WPF WritebleBitmap from an external source
    /// (file, etc). It handles all the communications with the GUI thread so that no mutex or
    /// any other synchronization mechanism is necessary.
    /// To cancel a loading, call SignalCancelation and wait for the LoadingCanceled event.
    /// </summary>
    public abstract partial class AsyncImageLoader : CancelableOperation
    {
        protected SafeDispatcher dispatcher;
        private IHDX4ImageProcessor2 ImageProcessor;
        protected IImageSerializer serializer;
        private ImageFileFormat format;
        private IConstStorage storage;

        private bool decode_metadata;

        private volatile bool cancel_requested = false;

        private volatile uint currently_transferred_packets = 0;
        private volatile uint currently_transferred_bytes = 0;

        protected ICallbackHandler handler;

        Task current_task;

        private bool try_close_storage = false;

        private IStorageManager storage_manager;
        private Uri file_uri;

        private UInt64 MaxBitmapProcessingSize;

        public Task CurrentTask { [System.Diagnostics.DebuggerStepThrough]get { return current_task; } }

        #region CTors and main functions

        /// <summary>
        /// Loads a file using the supplied serializer, image processor and storage
        /// </summary>
        /// <param name="ImageProcessor">Where the serializer was created</param>
        /// <param name="Serializer">The serializer for loading the file</param>
        /// <param name="ImageFileFormat">The leading transcoder's ID. Required by the
        /// deserialzier to know where to search the transcoders</param>
        /// <param name="Storage">The storage of the file, can be a file or a compund
        /// file too</param>
        /// <param name="DecodeMetadata">If set to false, then the metadata won't be 
        /// generated while loading the file</param>
        /// <param name="MaxBitmapSize">Sets the upper boundary of the size (in bytes). Above
        /// this limit the loading should be aborted. 0 means maximum</param>
        [System.Diagnostics.DebuggerNonUserCode]
        public AsyncImageLoader(SafeDispatcher Dispatcher, IHDX4ImageProcessor2 ImageProcessor,
            IImageSerializer Serializer, ImageFileFormat ImageFileFormat,
            IConstStorage Storage, bool DecodeMetadata = true, 
            UInt64 MaxBitmapSize = (UInt64)0, UInt32 MaxInternalThreads = 2, UInt32 msCallbackInterval = 200)
        {
            dispatcher = Dispatcher;
            
            handler = new _CallbackHandler(this, MaxInternalThreads, msCallbackInterval);

            this.ImageProcessor = ImageProcessor;
            this.serializer = Serializer;

            this.storage = Storage;
            this.format = ImageFileFormat;

            this.decode_metadata = DecodeMetadata;

            MaxBitmapProcessingSize = MaxBitmapSize > 0 ? MaxBitmapSize : WPFInterop.DefaultMaxBitmapSize;
        }

        /// <summary>
        /// Loads a file using the default built-in serializer, image processor and storage
        /// for loading
        /// </summary>
        /// <param name="DecodeMetadata">If set to false, then the metadata won't be generated
        /// while loading the file</param>
        /// <param name="ResourceIdentifier">A valid URI</param>
        /// <param name="MaxBitmapSize">Sets the upper boundary of the size (in bytes). Above
        /// this limit the loading should be aborted. 0 means maximum</param>
        [System.Diagnostics.DebuggerNonUserCode]
        public AsyncImageLoader(SafeDispatcher Dispatcher, 
            IHDX4ImageProcessor2 ImageProcessor,
            Uri ResourceIdentifier,  bool DecodeMetadata = true,
            UInt64 MaxBitmapSize = (UInt64)0, UInt32 MaxInternalThreads = 2, UInt32 msCallbackInterval = 200)
        {
            dispatcher = Dispatcher;

            this.ImageProcessor = ImageProcessor;

            serializer = (IImageSerializer)ImageProcessor.CreateImageSerializer();

            // determine format
            format = WPFInterop.GetFormatFromPath(ResourceIdentifier.LocalPath);

            handler = new _CallbackHandler(this, MaxInternalThreads, msCallbackInterval);

            storage_manager = (IStorageManager)ImageProcessor.CreateStorageManager();

            this.file_uri = ResourceIdentifier;

            if (ResourceIdentifier.IsFile)
            {
                storage = storage_manager.OpenFileForReading(ResourceIdentifier.LocalPath,
                    uint.MaxValue, uint.MaxValue, null);
            }
            else
            {
                storage = storage_manager.OpenURLForReading(ResourceIdentifier.AbsoluteUri, handler,
                    uint.MaxValue, uint.MaxValue, null);
            }

            try_close_storage = true;

            this.decode_metadata = DecodeMetadata;

            MaxBitmapProcessingSize = MaxBitmapSize > 0 ? MaxBitmapSize : WPFInterop.DefaultMaxBitmapSize;
        }

        private void LoadingFinished()
        {
            if (cancel_requested)
            {
                var canceled = LoadingCanceled;
                if (canceled != null)
                    canceled();
            }
            else
            {
                var succeeded = LoadingSucceeded;
                if (succeeded != null)
                    succeeded();
            }
        }

        private void CanceledForLoadingProgress()
        {
            LoadingFinished();
        }

        private void CompletedForLoadingProgress()
        {
            LoadingFinished();
        }

        [System.Diagnostics.DebuggerStepThrough]
        public void StartLoading(CancelableOperation PreviousOperation, 
            bool PrioterizeRawLoader)
        {
            if (current_task != null)
                throw new InvalidOperationException(
                    "This object is been used for loading another image.");

            Action loading = () => loading_action(PrioterizeRawLoader);

            if (PreviousOperation != null && PreviousOperation.CurrentTask != null)
            {
                PreviousOperation.SignalCancelation();
                current_task = PreviousOperation.CurrentTask.ContinueWith(
                    (Task previous) =>
                {
                    loading();
                });
            }
            else
            {
                current_task = new Task(loading);

                current_task.Start();
            }
        }

        [System.Diagnostics.DebuggerStepThrough]
        public void SignalCancelation()
        {
            cancel_requested = true;
        }

        void loading_action(bool PrioterizeRawLoader)
        {
            try
            {
                if (cancel_requested)
                {
                    if (try_close_storage)
                        storage.Close();
                    dispatcher.AsyncInvoke(new Action(CanceledForLoadingProgress), (object[])null);
                    return;
                }

                try
                {
                    // record the length
                    UInt64 storage_size = WPFInterop.GetStorageSize(storage);

                    checked { currently_transferred_bytes = (UInt32)(storage_size & UInt32.MaxValue); }
                    checked { currently_transferred_packets = (UInt32)(storage_size >> 32 & UInt32.MaxValue); }
                }
                catch (System.Runtime.InteropServices.COMException e)
                {
                    if (try_close_storage)
                        storage.Close();

                    if (e.ErrorCode == unchecked((int)0xA0000100))
                    {
                        if (cancel_requested)
                        {
                            dispatcher.AsyncInvoke(new Action(CanceledForLoadingProgress), (object[])null);
                            // return from task
                            return;
                        }
                    }

                    throw;
                }

                // a little check again if the decoder hasn't started decoding yet
                if (cancel_requested)
                {
                    if (try_close_storage)
                        storage.Close();
                    dispatcher.AsyncInvoke(new Action(CanceledForLoadingProgress), (object[])null);
                    return;
                }

                IParamsContainer decoder_options = null;
                if (PrioterizeRawLoader)
                {
                    decoder_options = ImageProcessor.CreateEmptyParamsContainer();
                    decoder_options.SetValue("raw_output_format", "true");
                }

                // sending "this" as ImageReceiver
                serializer.LoadFromStorage(
                    storage, PrioterizeRawLoader ? ImageFileFormat.RawForPhotomizer : format,
                    decode_metadata, new _ImageReceiver(this), decoder_options, handler);

                if (try_close_storage)
                    storage.Close();

                // The reader has finished, we may pass the result to the GUI
                dispatcher.AsyncInvoke(new Action(CompletedForLoadingProgress), (object[])null);

            }
            catch (System.Runtime.InteropServices.COMException exc)
            {
                var com_exc = exc;
                if (try_close_storage)
                    storage.Close();

                if (com_exc.ErrorCode != unchecked((int)0xA0000200))
                {
                    dispatcher.AsyncInvoke(new Action(
                        () =>
                            {
                                HandleError(com_exc);
                            }
                        ), (object[])null);
                }
            }
            catch (Exception exc)
            {
                var exception = exc;

                if (try_close_storage)
                    storage.Close();

                dispatcher.AsyncInvoke(new Action(
                    () =>
                        {
                            HandleError(exception);
                        }), (object[])null);
            }
        }
        #endregion

        #region Progress event handlers

        /// <summary>
        /// Invoked when the loading has been completed. The loaded frames are
        /// passed in ReceiveFrame.
        /// </summary>
        public event WPFInterop.CompletionHandler LoadingSucceeded;

        /// <summary>
        /// Invoked when the loading has been successfully aborted as the result
        /// of the cancel query.
        /// </summary>
        public event WPFInterop.CompletionHandler LoadingCanceled;

        /// <summary>
        /// Invoked every time when a singe chunk of the file has been processed.
        /// </summary>
        public event WPFInterop.ProgressHandler LoadingProgressed;

        /// <summary>
        /// Represents the actually running image processor instance. Useful for
        /// using the image_loader without any defference 
        /// </summary>
        public IHDX4ImageProcessor2 TheImageProcessor
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return ImageProcessor; }
        }

        /// <summary>
        /// (ByteCount | PacketCount << 32
        /// Asynchronously takes time because the processor deserializes all the chunks
        /// </summary>
        public UInt64 InputStorageSize
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return (UInt64)currently_transferred_bytes | (UInt64)currently_transferred_packets << 32; }
        }

        /// <summary>
        /// Use this function to handle any errors that may occur during the image processing
        /// After this function the object should be disposed
        /// </summary>
        /// <param name="Error"></param>
        protected abstract void HandleError(Exception Error);

        /// <summary>
        /// The loading process can ask if we want to alter the gamut or not.
        /// It will be possible to alter the gamut here or set the pixel format to
        /// be device independent.
        /// </summary>
        /// <param name="Idx">The index of the coming frame.</param>
        /// <param name="Width">Width of the image, in pixels.</param>
        /// <param name="Height">Height of the image, in pixels.</param>
        /// <param name="PixelFormat">The pixelformat of the bitmap as described in 
        /// <see cref="LORRONIX.ImageProcessor2.Interop.PixelFormat"/>.</param>
        /// <param name="Metadata">Global and individual metadata of the frame.</param>
        /// <returns>How to handle the image.</returns>
        protected abstract ApprovalOptions Approve(
            UInt32 Idx, UInt32 Width, UInt32 Height,
            PixelFormat HDX4PixelFormat, Nullable<System.Windows.Media.PixelFormat> WPFPixelFormat,
            IImageMetadata Metadata,
            out UInt32 ThumbnailSize);

        /// <summary>
        /// Used for passing out the receiver image into users of this class. If your application (can be any GUI app)
        /// handles multiple document management, you should manage a list on that, where each ImageFrames is constantly
        /// alive for the document.
        /// </summary>
        /// <param name="Idx">Current frame command index</param>
        /// <param name="Metadata">Metadata of the current frame</param>
        /// <param name="ImageFrame">IImageFrame that stores the exact pixels as the original image did</param>
        /// <param name="Bitmap">The created WPF WriteableBitmap with the same content as the LORRONIX IImageFrame.</param>
        protected abstract void ReceiveFrame(UInt32 Idx, IImageMetadata Metadata,
            IImageFrame ImageFrame, WriteableBitmap Bitmap, WriteableBitmap Thumbnail);

        /// <summary>
        /// Gets a warning message
        /// </summary>
        /// <param name="Message">Message assigned to the warning</param>
        /// <param name="WarningCode">Warning ID.</param>
        /// <returns>Whether to continue the load. You may write a method to asnwer the
        /// same question for all warnings.</returns>
        protected virtual bool HandleWarning(string Message, ResultCode WarningCode)
        {
            return true;
        }

        /// <summary>
        /// General information such as the number of the frames will be sent
        /// prior to the loading of the first frame. 
        /// </summary>
        /// <param name="FrameCount">Number of frames contained by the image (or the 
        /// command)</param>
        /// <param name="GlobalMetadata">If any metadata is present in the image (or the
        /// command), this object will be created for accessing it.</param>
        protected virtual void ReceiveGlobalInfo(
            UInt32 FrameCount, IImageMetadata GlobalMetadata)
        {
        }

        /// <summary>
        /// If the receiving has been approved and the pixels will be received in the frame,
        /// there you may do any transcoding. You may alter the frame itself and the metadata.
        /// </summary>
        /// <param name="Idx"></param>
        /// <param name="ImageFrame"></param>
        /// <param name="Metadata"></param>
        protected virtual void AsyncBeforeReceive(UInt32 Idx, ref IImageFrame ImageFrame, ref IImageMetadata Metadata)
        {
        }

        /// <summary>
        /// Although the default loader does not know about any other metadata types,
        /// derivatives in conjuction with the Serializer can provide any object as long
        /// as it inherits the IUnknown interface.
        /// </summary>
        /// <param name="UnknownMetadata"></param>
        protected virtual void ReceiveUnknownMetadata(IImageMetadata UnknownMetadata)
        {

        }

        #endregion

        #region Receiver interface implementations (callbacks from LORRONIX xImageProcessor)

        private partial class _CallbackHandler : ManagedCallbacks.ImageProcessorCallbackHandler
        {
            private AsyncImageLoader parent;

            public _CallbackHandler(AsyncImageLoader p, uint MaxInternalThreads, uint msCallbackInterval)
                : base(MaxInternalThreads, msCallbackInterval)
            {
                parent = p;
            }

            public override bool HandleProgress(float estimate_percent)
            {
                // cancelation is signalled by the GUI, and this property gets changed
                // to true. Do not implement the cancelation here!
                if (parent.cancel_requested)
                    return false;

                parent.dispatcher.AsyncInvoke(new Action(() =>
                    {
                        var progressed = parent.LoadingProgressed;
                        if (progressed != null)
                            progressed(estimate_percent);
                    }
                    ), (object[])null);

                return true;
            }

            public override bool HandleWarning(string e, ResultCode i, IParamsContainer par)
            {
                if (parent.cancel_requested)
                    return false;
                // return the actual value, user can break the decode session while warning
                // use with care
                return (bool)parent.dispatcher.Invoke(
                    new WPFInterop.WarningHandler(HandleWarningOnGui), new object[] { e, i });

            }

            private bool HandleWarningOnGui(string Message, ResultCode WarningCode)
            {
                if (parent.cancel_requested)
                    return false;

                bool continue_loading = parent.HandleWarning(Message, WarningCode);

                if (!continue_loading)
                    parent.cancel_requested = true;

                return continue_loading;
            }
        }

        private partial class _ImageReceiver : LORRONIX.ImageProcessor2.Interop.IImageReceiver
        {
            AsyncImageLoader parent;

            private ApprovalOptions approveframe_res;

            private IImageMetadata frame_metadata;

            private UInt32 thumbnail_size;

            private delegate ApprovalOptions HDX4ApproveFrame();

            public _ImageReceiver(AsyncImageLoader p)
            {
                parent = p;
            }

            #region IImageReceiver Members

            public bool ApproveFrame(uint Idx, uint Width, uint Height,
                PixelFormat HDX4PixelFormat, IImageMetadata Metadata,
                IParamsContainer ExtraData)
            {
                thumbnail_size = 0;

                approveframe_res = (ApprovalOptions)parent.dispatcher.Invoke(
                    new HDX4ApproveFrame(() => parent.Approve(
                        Idx, Width, Height, HDX4PixelFormat,
                        WPFInterop.ToWPFFormat(HDX4PixelFormat),
                        Metadata,
                        out thumbnail_size)),
                    new object[0]);

                if ((UInt32)approveframe_res == 0)
                    return false;

                frame_metadata = Metadata;

                if (ExtraData != null)
                {
                    IImageMetadata unknown_metadata = ExtraData.GetReference("unknown_metadata") as IImageMetadata;

                    if (unknown_metadata != null)
                        parent.dispatcher.AsyncInvoke(new Action(
                            () =>
                            {
                                parent.ReceiveUnknownMetadata(unknown_metadata);
                            }), (object[])null);
                }

                return true;
            }

            public void ReceiveFrame(uint Idx, IImageFrame Frame)
            {
                if (parent.cancel_requested)
                    return;

                ApprovalOptions approval = approveframe_res;
                IImageMetadata metadata = frame_metadata;
                parent.AsyncBeforeReceive(Idx, ref Frame, ref metadata);

                var resolution = new ResolutionReader(metadata).Resolution;

                WPFInterop.LockedWBitmap bitmap = ((approval & ApprovalOptions.Bitmap) == ApprovalOptions.Bitmap) ?
                    WPFInterop.CreateWBitmap(parent.dispatcher, parent.ImageProcessor, Frame, resolution, parent.MaxBitmapProcessingSize) : null;
                WPFInterop.LockedWBitmap thumbnail = ((approval & ApprovalOptions.Thumbnail) == ApprovalOptions.Thumbnail) ?
                    WPFInterop.CreateThumbnailWBitmap(parent.dispatcher, parent.ImageProcessor, Frame, resolution, thumbnail_size) : null;

                parent.dispatcher.AsyncInvoke(new Action(
                    () =>
                    {
                        parent.ReceiveFrame(Idx,
                            ((approval & ApprovalOptions.Metadata) == ApprovalOptions.Metadata) ? metadata : null,
                            ((approval & ApprovalOptions.Frame) == ApprovalOptions.Frame) ? Frame : null,
                            (bitmap != null) ? bitmap.UnlockForGui() : null,
                            (thumbnail != null) ? thumbnail.UnlockForGui() : null);
                    }), (object[])null);
            }

            public void ReceiveGlobalInfo(uint FrameCount, IImageMetadata GlobalMetadata)
            {
                if (!parent.decode_metadata)
                    return;

                parent.dispatcher.Invoke(new Action(
                    () =>
                        {
                            parent.ReceiveGlobalInfo(FrameCount, GlobalMetadata);
                        }));
            }
            #endregion
        }
        #endregion
    }
}
