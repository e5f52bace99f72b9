using System;
using System.IO;
using LORRONIX.ImageProcessor2.Interop;
using System.Runtime.InteropServices;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace LORRONIX.ImageProcessor2
{
    /// <summary>
    /// A common base implementation for file batch operations.
    /// Thread synchronization notes :
    /// The public API is supposed to be called from GUI thread.
    /// The private helpers and the virtual methods are called from task thread.
    /// The callback delegates: you either call them from task thread -ONLY, or from GUI thread -ONLY.
    /// </summary>
    public abstract partial class AsyncBatchProcessor : CancelableOperation
    {
        protected SafeDispatcher dispatcher;
        IHDX4ImageProcessor2 m_ImageProcessor;
        protected IImageSerializer serializer; // off-thread stuffs.
        protected IStorageManager storage_manager;

        IFrameJob m_FrameJob;
        uint m_MaxThreadCount;
        uint m_MessageBoxInterval;
        ImageFileFormat m_DestinationFormat;
        float m_CompressionInterpolation;
        volatile bool m_CancelRequested;
        volatile int m_ApprovedCount;
        ProcessStage m_CurrentStage;

        public int ApprovedCount { get { return m_ApprovedCount; } } // must be read only after batch completion.

        /// <param name="Dispatcher">Used for synchronous/asynchronous communication with UI thread.</param>
        /// <param name="msCallbackInterval">For large and fast batch processing, you must specify a larger value, such as 500.</param>
        public AsyncBatchProcessor(SafeDispatcher Dispatcher, IHDX4ImageProcessor2 ImageProcessor, uint msCallbackInterval = 200)
        {
            dispatcher = Dispatcher;
            m_ImageProcessor = ImageProcessor;
            serializer = ImageProcessor.CreateImageSerializer();
            storage_manager = ImageProcessor.CreateStorageManager();
            m_MessageBoxInterval = msCallbackInterval;
        }

        /// <summary>
        /// The actual processing is done in a background thread to avoid lock-ups.
        /// </summary>
        /// <param name="PreviousOperation">The candidate files will be checked after the last file operation has completed.</param>
        /// <param name="PreventFromEnteringSleep">Prevents your desktop from entering sleep mode during the whole operation. It may take hours.</param>
        /// <param name="MaxThreadCount">Stored in [m_MaxThreadCount].</param>
        public void StartProcessing(CancelableOperation PreviousOperation, BatchItem[] FilePathCandidateList, IFrameJob FrameJob,
            Uri DestinationFolderPath, ImageFileFormat DestinationFormat, bool PreventFromEnteringSleep,
            float CompressionQuality, uint MaxThreadCount = 8)
        {
            var capturedFilePathCandidateList = FilePathCandidateList; // not-null
            var capturedFrameJob = FrameJob; // maybe null
            var capturedDestinationFolderPath = DestinationFolderPath; // not-null
            var capturedDestinationFormat = DestinationFormat;
            var capturedPreventFromEnteringSleep = PreventFromEnteringSleep;

            m_FrameJob = capturedFrameJob;
            m_DestinationFormat = capturedDestinationFormat;
            m_CompressionInterpolation = CompressionQuality;
            m_MaxThreadCount = MaxThreadCount;

            Action processing_action = new Action(() =>
            {
                IBackgroundThreadManager ThreadManager = (IBackgroundThreadManager)m_ImageProcessor;
                ThreadManager.SetThreadPriorityAsBackgroundWorker();

                uint PreviousState = 0;
                if (capturedPreventFromEnteringSleep)
                {
                    PreviousState = ThreadManager.PreventFromEnteringSleep();
                }

                try
                {
                    AsyncBeforeApprovalLoop(ref capturedFilePathCandidateList);

                    var QueuedWork = new Queue<FileJob>();

                    for (int i = 0; i < capturedFilePathCandidateList.Length; i++)
                    {
                        string file_path = (string)capturedFilePathCandidateList[i].FilePath.LocalPath;
                        var estimated_source_format = WPFInterop.GetFormatFromPath(file_path);

                        var suggested_job = capturedFrameJob;

                        Uri suggested_dest_uri = (capturedFilePathCandidateList[i].RelativeFolderPath == null) ?
                            new Uri(Path.Combine(capturedDestinationFolderPath.LocalPath, Path.GetFileNameWithoutExtension(file_path))) :
                            new Uri(Path.Combine(capturedDestinationFolderPath.LocalPath, capturedFilePathCandidateList[i].RelativeFolderPath, Path.GetFileNameWithoutExtension(file_path)));
                        var dest_format = capturedDestinationFormat;

                        bool Approved = (bool)dispatcher.Invoke(new WPFInterop.ApproveDelegate(() =>
                            ApproveSourceAndDestination(
                                capturedFilePathCandidateList[i].FilePath, ref estimated_source_format,
                                ref suggested_job, ref suggested_dest_uri, ref dest_format, capturedFilePathCandidateList[i].Context)), new object[0]);

                        if (Approved)
                        {
                            Directory.CreateDirectory(Path.GetDirectoryName(suggested_dest_uri.LocalPath));

                            QueuedWork.Enqueue(new FileJob(
                                capturedFilePathCandidateList[i].FilePath,
                                estimated_source_format,
                                suggested_job,
                                suggested_dest_uri,
                                dest_format,
                                capturedFilePathCandidateList[i].Context)); // excluded files are skipped.
                        }
                    }

                    m_ApprovedCount = QueuedWork.Count;

                    process_all(QueuedWork, capturedDestinationFolderPath);

                    dispatcher.AsyncInvoke(new Action(SafeNotifyRunCompletion), null);
                }
                catch (COMException com_exc)
                {
                    if (com_exc.ErrorCode != unchecked((int)0xA0000200)) // the abort code is not reported.
                    {
                        dispatcher.AsyncInvoke(new Action(() =>
                        {
                            HandleBatchError(com_exc);
                        }), null);
                    }
                }
                catch (TaskCanceledException)
                {
                    dispatcher.AsyncInvoke(new Action(SafeNotifyCancelCompletion), null);
                }
                catch (Exception exc)
                // FileNotFoundException, DirectoryNotFoundException, IOException(device full), UnauthorizedAccessException, SecurityException(missing constraints)
                {
                    dispatcher.AsyncInvoke(new Action(() =>
                    {
                        HandleBatchError(exc);
                    }), null);
                }
                finally
                {
                    if (capturedPreventFromEnteringSleep)
                    {
                        ThreadManager.ResetSleepEnteringPrevention(PreviousState);
                    }

                    ThreadManager.ResetThreadPriorityToForeground();
                }
            });

            // [PreviousOperation] may be null.
            if (PreviousOperation == null || PreviousOperation.CurrentTask == null)
            {
                CurrentTask = new Task(processing_action);
                CurrentTask.Start();
            }
            else
            {
                PreviousOperation.SignalCancelation();
                CurrentTask = PreviousOperation.CurrentTask.ContinueWith(previous => processing_action());
            }
        }


        /// <summary>
        /// [primary thread - synchronous]
        /// Called for each candidate file; return false to skip it.
        /// </summary>
        protected abstract bool ApproveSourceAndDestination(Uri SourcePath, ref ImageFileFormat EstimatedSourceImageFormat,
                ref IFrameJob SuggestedJob, ref Uri DestinationPath, ref ImageFileFormat DestinationFormat, Object Context);

        /// <summary>
        /// Handles 'task-thread' exceptions on processing a file item.
        /// </summary>
        protected abstract bool HandleItemError(Uri SourcePath, Uri DestinationPath, ProcessStage Stage, Exception Error);

        /// <summary>
        /// Handles 'task-thread' exceptions during the batch process of multiple image files.
        /// </summary>
        protected abstract void HandleBatchError(Exception Error);

        /// <summary>
        /// Only if overridden is meaning to be usable to the client.
        /// </summary>
        protected virtual void AsyncBeforeApprovalLoop(ref BatchItem[] FilePathCandidateList)
        {
        }

        /// <summary>
        /// [primary thread - synchronous]
        /// Only if overridden is meaning to be usable to the client.
        /// </summary>
        /// <param name="SourcePath">Local file path.</param>
        protected virtual bool ApproveLoading(Uri SourcePath, ImageFileFormat SourceFileFormat, ulong FileSize,
            out bool LoadMetadata, ref bool PrioterizeRawLoader)
        {
            LoadMetadata = true;
            return true;
        }

        // [primary thread - synchronous]
        // remember : this gets called many times for multiple large frames in a gif animation.
        protected virtual bool ApproveLoadingFrame(Uri SourcePath, uint Index, uint Width, uint Height, PixelFormat HDX4PixelFormat,
            IImageMetadata ImageMetadata)
        {
            // returns true on (GIF and TIFF) or (Index == 0)
            return m_DestinationFormat == ImageFileFormat.Gif
                || m_DestinationFormat == ImageFileFormat.Tiff
                || Index == 0; // index == 0 is never skipped.
        }

        /// <summary>
        /// For a demostration purpose.
        /// </summary>
        protected virtual void AsyncBeforeJobExecution(ref IImageMetadata TheMetadata, ref IImageFrame TheFrame)
        {
        }

        /// <summary>
        /// 1.This approval attempt is after the loading 'and' job construction.
        /// 2.Normally, it is called just before the costy job execution.
        /// </summary>
        protected virtual bool ApproveJobExecution(Uri SourcePath, uint Index, IImageFrame ImageFrame,
            IImageMetadata ImageMetadata, ref IFrameJob FrameJob)
        {
            return true;
        }

        /// <summary>
        /// For a demostration purpose.
        /// </summary>
        protected virtual void AsyncAfterJobExecution(ref IImageMetadata TheMetadata, ref IImageFrame TheFrame)
        {
        }

        /// <summary>
        /// Normally, it is called just before the serialization.
        /// </summary>
        protected virtual bool ApproveSaving(Uri SourcePath, ref Uri DestinationPath, ImageFileFormat DestinationFileFormat, ref float CompressionRatio,
            IImageMetadata GlobalMetadata, Object Context)
        {
            return true;
        }

        /// <summary>
        /// Called for each frame before it is saved.
        /// </summary>
        /// <param name="BackgroundAlpha">Background color used to fill the alpha channel.</param>
        protected virtual bool ApproveSavingFrame(Uri SourcePath, Uri DestinationPath, uint Index,
            ref IImageMetadata TheMetadata, ref IImageFrame TheFrame, ref System.Windows.Media.Color? BackgroundAlpha)
        {
            return true;
        }


        public Task CurrentTask { get; private set; }

        /// <summary>
        /// Set flag 'true' in order to halt the batch process at the earliest moment.
        /// </summary>
        public void SignalCancelation()
        {
            m_CancelRequested = true;
        }

        public IHDX4ImageProcessor2 TheImageProcessor
        {
            get { return m_ImageProcessor; }
        }

        StageProgressHandler FileItemProgress_internal;

        /// <summary>
        /// TaskThread, DelegateInvoke, AsyncSafe
        /// </summary>
        public event StageProgressHandler FileItemProgressed
        {
            add
            {
                StageProgressHandler oldHandler;
                StageProgressHandler newHandler;

                do
                {
                    oldHandler = FileItemProgress_internal;
                    newHandler = oldHandler + value;
                }
                while (oldHandler != System.Threading.Interlocked.CompareExchange(ref FileItemProgress_internal, newHandler, oldHandler));
            }
            remove
            {
                StageProgressHandler oldHandler;
                StageProgressHandler newHandler;

                do
                {
                    oldHandler = FileItemProgress_internal;
                    newHandler = oldHandler - value;
                }
                while (oldHandler != System.Threading.Interlocked.CompareExchange(ref FileItemProgress_internal, newHandler, oldHandler));
            }
        }
        WPFInterop.ProgressHandler BatchOverallProgress_internal;
        public event WPFInterop.ProgressHandler BatchOverallProgressed
        {
            add
            {
                WPFInterop.ProgressHandler oldHandler;
                WPFInterop.ProgressHandler newHandler;

                do
                {
                    oldHandler = BatchOverallProgress_internal;
                    newHandler = oldHandler + value;
                }
                while (oldHandler != System.Threading.Interlocked.CompareExchange(ref BatchOverallProgress_internal, newHandler, oldHandler));
            }
            remove
            {
                WPFInterop.ProgressHandler oldHandler;
                WPFInterop.ProgressHandler newHandler;

                do
                {
                    oldHandler = BatchOverallProgress_internal;
                    newHandler = oldHandler - value;
                }
                while (oldHandler != System.Threading.Interlocked.CompareExchange(ref BatchOverallProgress_internal, newHandler, oldHandler));
            }
        }

        FileCompletionHandler FileItemCompleted_internal;

        /// <summary>
        /// TaskThread, DelegateInvoke, AsyncSafe
        /// </summary>
        public event FileCompletionHandler FileItemCompleted
        {
            add
            {
                FileCompletionHandler oldHandler;
                FileCompletionHandler newHandler;

                do
                {
                    oldHandler = FileItemCompleted_internal;
                    newHandler = oldHandler + value;
                }
                while (oldHandler != System.Threading.Interlocked.CompareExchange(ref FileItemCompleted_internal, newHandler, oldHandler));
            }
            remove
            {
                FileCompletionHandler oldHandler;
                FileCompletionHandler newHandler;

                do
                {
                    oldHandler = FileItemCompleted_internal;
                    newHandler = oldHandler - value;
                }
                while (oldHandler != System.Threading.Interlocked.CompareExchange(ref FileItemCompleted_internal, newHandler, oldHandler));
            }
        }

        WPFInterop.CompletionHandler RunCompletion_internal;

        /// <summary>
        /// TaskThread, DelegateInvoke, AsyncSafe
        /// </summary>
        public event WPFInterop.CompletionHandler BatchSucceeded
        {
            add
            {
                WPFInterop.CompletionHandler oldHandler;
                WPFInterop.CompletionHandler newHandler;

                do
                {
                    oldHandler = RunCompletion_internal;
                    newHandler = oldHandler + value;
                }
                while (oldHandler != System.Threading.Interlocked.CompareExchange(ref RunCompletion_internal, newHandler, oldHandler));
            }
            remove
            {
                WPFInterop.CompletionHandler oldHandler;
                WPFInterop.CompletionHandler newHandler;

                do
                {
                    oldHandler = RunCompletion_internal;
                    newHandler = oldHandler - value;
                }
                while (oldHandler != System.Threading.Interlocked.CompareExchange(ref RunCompletion_internal, newHandler, oldHandler));
            }
        }

        WPFInterop.CompletionHandler CancelCompletion_internal;

        /// <summary>
        /// TaskThread, DelegateInvoke, AsyncSafe
        /// </summary>
        public event WPFInterop.CompletionHandler BatchCanceled
        {
            add
            {
                WPFInterop.CompletionHandler oldHandler;
                WPFInterop.CompletionHandler newHandler;

                do
                {
                    oldHandler = CancelCompletion_internal;
                    newHandler = oldHandler + value;
                }
                while (oldHandler != System.Threading.Interlocked.CompareExchange(ref CancelCompletion_internal, newHandler, oldHandler));
            }
            remove
            {
                WPFInterop.CompletionHandler oldHandler;
                WPFInterop.CompletionHandler newHandler;

                do
                {
                    oldHandler = CancelCompletion_internal;
                    newHandler = oldHandler - value;
                }
                while (oldHandler != System.Threading.Interlocked.CompareExchange(ref CancelCompletion_internal, newHandler, oldHandler));
            }
        }

        protected virtual bool HandleWarning(int ItemNumber, Uri PathInfo, ProcessStage Stage, string Message, ResultCode WarningCode)
        {
            return true;
        }

        void SafeNotifyRunCompletion()
        {
            var handler = RunCompletion_internal;
            if (handler != null) handler();
        }

        void SafeNotifyCancelCompletion()
        {
            var handler = CancelCompletion_internal;
            if (handler != null) handler();
        }

        public struct BatchItem
        {
            public Uri FilePath;
            public string RelativeFolderPath;
            public object Context;

            public BatchItem(Uri FilePath_, string RelativeFolderPath_ = null, object Context_ = null)
            {
                FilePath = FilePath_;
                RelativeFolderPath = RelativeFolderPath_;
                Context = Context_;
            }
        }

        public delegate void FileCompletionHandler(int ItemNumber, Uri SourcePath, Uri DestinationPath);

        public enum ProcessStage
        {
            Loading = 0,
            Transforming = 1,
            Saving = 2,
        }

        public delegate void StageProgressHandler(int ItemNumber, Uri PathInfo, ProcessStage Stage, float ProgressPercent);
    }
}
