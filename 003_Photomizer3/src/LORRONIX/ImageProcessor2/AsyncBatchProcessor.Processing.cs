/*
 * Runs each approved file of a batch: it opens the source, loads it through the serializer into a
 * receiver, optionally transforms each frame and streams it into a destination file, and routes
 * approvals, progress and warnings to the UI thread through the dispatcher. process_all drives the
 * per-file loop. FileItemReceiver takes frames from LoadFromStorage and opens the destination
 * storage and transmitter on the first frame that reaches saving; process_all commits and closes
 * them afterwards. Progressor relays progress and warnings and answers false once
 * m_CancelRequested is set. A cancel surfaces as TaskCanceledException, and a destination left
 * uncommitted is then deleted.
 */
using System;
using System.Threading.Tasks;
using System.IO;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using LORRONIX.ImageProcessor2.Interop;

namespace LORRONIX.ImageProcessor2
{
    public abstract partial class AsyncBatchProcessor
    {
        /// <summary>
        /// Runs exactly the count captured at entry, dequeuing one job per pass; i doubles as the
        /// item number given to receivers, progressors and events. A false answer from
        /// HandleItemError stops the remaining items.
        /// </summary>
        void process_all(Queue<FileJob> coll, Uri DestPath)
        {
            int i = 0, total_count = coll.Count;

            while (i < total_count)
            {
                var the_file = coll.Dequeue();

                // The finally at the end of the item's try closes this stream.
                var os_stream = storage_manager.OpenFileForReading(the_file.SourcePath.LocalPath, uint.MaxValue, uint.MaxValue, null);

                // Checked between items so a cancel request stops before the next file is loaded;
                // the exception reaches the task-level catch in StartProcessing, which posts the
                // cancel notification.
                if (m_CancelRequested)
                {
                    throw new TaskCanceledException();
                }

                // Set only in the inner finally; both catch clauses read it to decide whether an
                // uncommitted destination file exists and must be deleted.
                bool file_created = false;
                FileItemReceiver receiver = null;

                try
                {
                    // HandleItemError is told this stage on failure; the receiver advances it to
                    // Transforming and Saving as frames arrive.
                    m_CurrentStage = ProcessStage.Loading;

                    ulong file_size = WPFInterop.GetStorageSize(os_stream);
                    // Defaults handed to ApproveLoading, which may overwrite them; load_metadata
                    // then tells LoadFromStorage whether to read metadata.
                    var prio_raw = true; bool load_metadata = true;

                    // Runs synchronously on the UI thread; on false the file is skipped with no
                    // completion or error event, though overall progress is still posted.
                    if ((bool)dispatcher.Invoke(new WPFInterop.ApproveDelegate(() =>
                        ApproveLoading(the_file.SourcePath, the_file.SourceFormat, file_size,
                            out load_metadata, ref prio_raw)), new object[0]))
                    {
                        receiver = new FileItemReceiver(
                            this, i, the_file.SourcePath,
                            the_file.DestinationPath, the_file.DestinationFormat, the_file.Context);

                        try
                        {
                            // The serializer calls the receiver's ApproveFrame, ReceiveGlobalInfo
                            // and ReceiveFrame; transforming and writing happen inside
                            // ReceiveFrame, so the destination is filled during this call.
                            serializer.LoadFromStorage(os_stream, the_file.SourceFormat, load_metadata,
                                receiver, null, new Progressor(this, the_file.SourcePath, i, ProcessStage.Loading));

                            // The callbacks return early or false on cancel instead of throwing,
                            // so this check turns a cancel seen during loading into the exception
                            // that discards the partial output.
                            if (m_CancelRequested)
                            {
                                throw new TaskCanceledException();
                            }

                            if (receiver.Transmitter != null)
                            {
                                // Nulling each field after commit tells the finally that it has
                                // been handed off, so it is neither released nor closed again, and
                                // file_created ends false so a finished output is kept.
                                receiver.Transmitter.Commit(); // batch-mode
                                receiver.Transmitter = null;
                            }

                            if (receiver.DestinationStorage != null)
                            {
                                receiver.DestinationStorage.CommitAndClose();
                                receiver.DestinationStorage = null;
                            }

                            // Copied because the lambda runs later on the UI thread, after the
                            // loop has moved on.
                            int item_number = i;
                            dispatcher.AsyncInvoke(new Action(() =>
                            {
                                var handler = FileItemCompleted_internal;
                                if (handler != null)
                                    handler(item_number, the_file.SourcePath, receiver.m_DestinationPath);
                            }), null);
                        }
                        finally
                        {
                            // Non-null here only when an exception interrupted the item before the
                            // commit above cleared it.
                            file_created = receiver.DestinationStorage != null;

                            if (receiver.Transmitter != null)
                            {
                                // Reached only on the failure path; after a successful commit the
                                // field is already null.
                                Marshal.ReleaseComObject(receiver.Transmitter);
                            }

                            if (file_created)
                            {
                                receiver.DestinationStorage.Close();
                            }
                        }
                    }
                }
                catch (TaskCanceledException)
                {
                    // receiver is non-null whenever file_created is true, since the flag is read
                    // from it.
                    if (file_created)
                    {
                        File.Delete(receiver.m_DestinationPath.LocalPath);
                    }
                    // Rethrown so the whole batch stops; unlike other errors, HandleItemError is
                    // not consulted.
                    throw; // propergate to outer catch clause
                }
                catch (Exception exc)
                {
                    if (file_created)
                    {
                        File.Delete(receiver.m_DestinationPath.LocalPath);
                    }

                    // HandleItemError decides on the UI thread whether the batch goes on, given
                    // the stage that failed.
                    bool bContinue = (bool)dispatcher.Invoke(new WPFInterop.ApproveDelegate(() =>
                        HandleItemError(the_file.SourcePath,
                            the_file.DestinationPath,
                        m_CurrentStage, exc)), new object[0]);

                    if (!bContinue)
                    {
                        break;
                    }
                }
                finally
                {
                    os_stream.Close();
                }

                // Posted after every item that did not break the loop, including skipped and
                // failed ones, as a percentage of total_count.
                dispatcher.AsyncInvoke(new Action(() =>
                {
                    var handler = BatchOverallProgress_internal;
                    if (handler != null) handler((i) * 100.0f / total_count);
                }), null);

                ++i;
            }
        }

        /// <summary>
        /// One approved candidate, built by the approval loop in StartProcessing and consumed in
        /// queue order by process_all.
        /// </summary>
        struct FileJob
        {
            public Uri SourcePath;
            public ImageFileFormat SourceFormat;
            public IFrameJob FrameJob;
            public Uri DestinationPath;
            public ImageFileFormat DestinationFormat;
            public object Context;

            public FileJob(Uri source_path, ImageFileFormat source_format, IFrameJob frame_job,
                Uri dest_path, ImageFileFormat dest_format, object context)
            {
                Context = context;
                SourcePath = source_path;
                SourceFormat = source_format;
                FrameJob = frame_job;
                DestinationPath = dest_path;
                DestinationFormat = dest_format;
            }
        }

        partial class Progressor : ManagedCallbacks.ImageProcessorCallbackHandler
        {
            AsyncBatchProcessor m_Owner;
            Uri m_Path;
            int m_ItemNumber;
            ProcessStage m_Stage;

            /// <summary>
            /// Item number, path and stage are fixed here and reported in every event, so a new
            /// Progressor is made for each stage of each item.
            /// </summary>
            public Progressor(AsyncBatchProcessor Owner, Uri Path, int ItemNumber, ProcessStage Stage)
                : base(Owner.m_MaxThreadCount, Owner.m_MessageBoxInterval)
            {
                m_Owner = Owner;
                m_Path = Path;
                m_ItemNumber = ItemNumber;
                m_Stage = Stage;
            }

            /// <summary>
            /// A false return is how a cancel request is passed back to the caller; progress is
            /// posted asynchronously so the worker does not wait on the UI.
            /// </summary>
            public override bool HandleProgress(float EstimatePercent)
            {
                if (m_Owner.m_CancelRequested)
                {
                    return false;
                }

                m_Owner.dispatcher.AsyncInvoke(new Action(() =>
                {
                    var handler = m_Owner.FileItemProgress_internal;
                    if (handler != null) handler(m_ItemNumber, m_Path, m_Stage, EstimatePercent);
                }), null);

                return true;
            }

            public override bool HandleWarning(string Message, ResultCode WarningCode, IParamsContainer Params)
            {
                if (m_Owner.m_CancelRequested)
                {
                    return false;
                }

                // Unlike progress, warnings block on the UI thread because the owner's
                // HandleWarning answer is returned to the caller.
                return (bool)m_Owner.dispatcher.Invoke(new WPFInterop.WarningHandler(ForwardWarning), new object[] { Message, WarningCode });
            }

            bool ForwardWarning(string Message, ResultCode WarningCode)
            {
                return m_Owner.HandleWarning(m_ItemNumber, m_Path, m_Stage, Message, WarningCode);
            }
        }

        partial class FileItemReceiver : IImageReceiver
        {
            AsyncBatchProcessor m_Owner;
            Uri m_SourcePath;
            /// <summary>
            /// Internal so process_all can read the final path, which ApproveSaving may change, for
            /// the completion event and for deletion.
            /// </summary>
            internal Uri m_DestinationPath;
            object m_Context;
            ImageFileFormat m_DestinationFormat;
            IImageMetadata m_FrameMetadata;
            IImageMetadata m_GlobalMetadata;
            IParamsContainer m_SavingParams;
            int m_ItemNumber;
            /// <summary>
            /// Null until the first frame reaches saving, then the boxed ApproveSaving result, so
            /// approval and opening the destination happen once per file and later frames reuse the
            /// answer.
            /// </summary>
            object m_SaveState;

            public FileItemReceiver(
                AsyncBatchProcessor owner, int ItemNumber, System.Uri src_path, System.Uri dest_path,
                ImageFileFormat DestinationFormat, Object Context = null)
            {
                m_Owner = owner;
                m_SourcePath = src_path;
                m_DestinationPath = dest_path;
                m_DestinationFormat = DestinationFormat;
                m_ItemNumber = ItemNumber;
                m_Context = Context;

                // Only JPEG and JPEG XR get a params container carrying compression quality; other
                // formats pass null saving params to SaveToStorage.
                if (m_DestinationFormat == ImageFileFormat.Jpeg || m_DestinationFormat == ImageFileFormat.Jpeg_xr)
                {
                    m_SavingParams = owner.TheImageProcessor.CreateEmptyParamsContainer();
                    WPFInterop.EncodeCompressionQuality(m_SavingParams, owner.m_CompressionInterpolation);
                }
            }

            public IMutableStorage DestinationStorage;
            public IImageTransmitter Transmitter;

            public bool ApproveFrame(uint Index, uint Width, uint Height, PixelFormat Format, IImageMetadata Metadata, IParamsContainer TheParams)
            {
                if (m_Owner.m_CancelRequested)
                {
                    return false;
                }

                // Kept for ReceiveFrame, which receives no metadata of its own.
                m_FrameMetadata = Metadata;

                bool outcome = (bool)m_Owner.dispatcher.Invoke(new WPFInterop.ApproveDelegate(() =>
                    m_Owner.ApproveLoadingFrame(m_SourcePath,
                        Index, Width, Height, Format, Metadata)), new object[0]);

                return outcome;
            }

            public void ReceiveFrame(uint Index, IImageFrame Frame)
            {
                if (m_Owner.m_CancelRequested)
                {
                    return;
                }

                IImageMetadata metadata = m_FrameMetadata;
                IImageFrame frame = Frame;
                IImageFrame result = null;
                IFrameJob job = m_Owner.m_FrameJob;

                m_Owner.m_CurrentStage = ProcessStage.Transforming;
                // ApproveJobExecution may swap the job through ref; with no job or a refusal, the
                // loaded frame and metadata go to saving unchanged.
                if (job != null && m_Owner.ApproveJobExecution(m_SourcePath, Index, frame, metadata, ref job))
                {
                    m_Owner.AsyncBeforeJobExecution(ref metadata, ref frame);

                    uint width, height;
                    PixelFormat format;
                    // TestExecute supplies the output size and pixel format used to allocate the
                    // result frame that ExecuteClone then fills.
                    job.TestExecute(frame, metadata, out width, out height, out format);
                    result = m_Owner.TheImageProcessor.CreateImageFrame(width, height, format);
                    IImageMetadata result_metadata = m_Owner.TheImageProcessor.CreateEmptyImageMetadata();
                    job.ExecuteClone(frame, metadata, result, result_metadata,
                        new Progressor(m_Owner, m_SourcePath, m_ItemNumber, ProcessStage.Transforming));
                    frame = result;
                    metadata = result_metadata;

                    m_Owner.AsyncAfterJobExecution(ref metadata, ref frame);
                }

                if (m_Owner.m_CancelRequested)
                {
                    return;
                }

                m_Owner.m_CurrentStage = ProcessStage.Saving;
                // ApproveSaving sees whatever global metadata ReceiveGlobalInfo has stored so far
                // and may change the destination path and ratio by ref.
                if (m_SaveState == null)
                {
                    Uri destination = m_DestinationPath;
                    float ratio = m_Owner.m_CompressionInterpolation;
                    m_SaveState = (bool)m_Owner.dispatcher.Invoke(new WPFInterop.ApproveDelegate(() =>
                        m_Owner.ApproveSaving(m_SourcePath, ref destination, m_DestinationFormat, ref ratio,
                            m_GlobalMetadata, m_Context)), new object[0]);

                    if ((bool)m_SaveState)
                    {
                        m_DestinationPath = destination;
                        // A changed ratio is re-encoded only when a JPEG params container exists;
                        // for other formats it has no effect.
                        if (m_SavingParams != null)
                        {
                            WPFInterop.EncodeCompressionQuality(m_SavingParams, ratio);
                        }

                        DestinationStorage = m_Owner.storage_manager.OpenFileForWriting(m_DestinationPath.LocalPath, uint.MaxValue, uint.MaxValue, null);
                        Transmitter = m_Owner.serializer.SaveToStorage(DestinationStorage, m_DestinationFormat, m_SavingParams,
                            new Progressor(m_Owner, m_DestinationPath, m_ItemNumber, ProcessStage.Saving));
                    }
                }

                // Once saving is refused, every later frame of this file is dropped and no
                // destination file is created.
                if (!(bool)m_SaveState)
                {
                    return;
                }

                System.Windows.Media.Color? background = null;
                if (m_Owner.ApproveSavingFrame(m_SourcePath, m_DestinationPath, Index, ref metadata, ref frame, ref background))
                {
                    IImageFrame reduced = null;
                    // Alpha is flattened onto the background only for JPEG; when
                    // ReduceAlphaChannel hands back the same frame, reduced is reset to null so
                    // that frame is not released below.
                    if (background.HasValue && m_DestinationFormat == ImageFileFormat.Jpeg)
                    {
                        reduced = WPFInterop.ReduceAlphaChannel(m_Owner.TheImageProcessor, frame, background.Value);
                        if (reduced == frame)
                        {
                            reduced = null;
                        }
                        else
                        {
                            frame = reduced;
                        }
                    }

                    Transmitter.AddFrame(metadata, frame, null);

                    if (reduced != null)
                    {
                        Marshal.ReleaseComObject(reduced);
                    }
                }

                // The job's result frame is owned here and released once the transmitter has been
                // given it.
                if (result != null)
                {
                    Marshal.ReleaseComObject(result);
                }
            }

            /// <summary>
            /// Stored for the ApproveSaving call made when the first frame reaches saving.
            /// </summary>
            public void ReceiveGlobalInfo(uint SequenceLength, IImageMetadata InfoContainer)
            {
                m_GlobalMetadata = InfoContainer;
            }
        }
    }
}
