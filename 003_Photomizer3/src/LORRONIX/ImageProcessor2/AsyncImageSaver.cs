/*
 * Saves a series of image frames to storage in the background by chaining tasks, in the order
 * StartSaving, then any number of SendFrame or SendBitmap calls, then Finish. StartSaving runs
 * SavingAction, which creates the callback relay and truncates the storage. Each send appends a
 * continuation that queues the frame in FrameBacklog and reports it through FrameTransmitted.
 * Finish appends FinishAction, which converts each queued frame where the target format needs it,
 * writes it and commits. Cancellation is a volatile flag checked between steps: CheckCancelation
 * closes owned storage, raises SavingCanceled on the dispatcher and throws, and every later
 * continuation then throws as well.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using LORRONIX.ImageProcessor2.Interop;
using System.Collections.Generic;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using PixelFormat = LORRONIX.ImageProcessor2.Interop.PixelFormat;

namespace LORRONIX.ImageProcessor2
{
  public abstract partial class AsyncImageSaver :
    CancelableOperation
  {
    /// <summary>An object used to make calls on the UI thread if using a
    /// multithreaded application. Could be <c>null</c>.</summary>
    /// <seealso cref="SafeDispatcher"/>
    protected SafeDispatcher dispatcher;
    
    /// <summary>Passed with the constructor.</summary>
    IHDX4ImageProcessor2 ImageProcessor;
    /// <summary>Passed with the constructor.</summary>
    IImageSerializer ImageSerializer;
    
    /// <summary>
    /// Decides what FinishAction does to each frame: quality parameters for Jpeg and Jpeg_xr, alpha
    /// removal for Jpeg, and square-pixel resampling for Bmp and Gif.
    /// </summary>
    readonly ImageFileFormat ImageFileFormat;
    /// <summary>
    /// Read only in FinishAction, and only for Jpeg and Jpeg_xr, where it is written into the
    /// encoder parameters.
    /// </summary>
    readonly float CompressionRatio;
    IMutableStorage DataStorage;
    IImageMetadata GlobalMetadata;
    /// <summary>
    /// Volatile because it is set on the dispatcher thread (WarningOnDispatcher) or by any caller
    /// (SignalCancelation) and read on task threads.
    /// </summary>
    volatile bool IsCanceled = false;
    /// <summary>
    /// True only with the Uri constructor, where this object opens the storage itself and so must
    /// also close or commit it.
    /// </summary>
    readonly bool DestroyStorage;

    /// <summary>
    /// Both values are handed to the CallbackRelay base constructor in SavingAction.
    /// </summary>
    readonly uint MaxInternalThreads, IntraMsCallbackInterval;
    /// <summary>
    /// Null until SavingAction runs in the first task; FinishAction passes it to SaveToStorage and
    /// asks it about alpha-loss warnings.
    /// </summary>
    protected ICallbackHandler handler;
    /// <summary>
    /// Tail of the continuation chain. Each public call replaces it with a continuation of the old
    /// tail, so steps run one after another in call order.
    /// </summary>
    Task TaskChain = null;
    public Task CurrentTask
    { [MethodImpl(MethodImplOptions.NoInlining)] get { return TaskChain; } }
    /// <summary>
    /// Frames wait here until FinishAction drains them. Only chained continuations touch it, and
    /// these never run at the same time.
    /// </summary>
    Queue<FrameOnHold> FrameBacklog;

    /// <summary>
    /// Raises SavingCanceled. CheckCancelation posts it to the dispatcher.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    void FinalizeHandler() { if (Canceled != null) Canceled(); }
    
    public delegate void FrameTransmissionHandler(uint Index, IImageFrame ImageFrame, IImageMetadata Metadata);
    public event FrameTransmissionHandler FrameTransmitted;

    WPFInterop.ProgressHandler
      Progressed;
    public event WPFInterop.ProgressHandler SavingProgressed
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      add
      {
        // Lock-free subscribe: it combines into a new delegate and retries if another thread
        // changed the field between the read and the CompareExchange.
        WPFInterop.ProgressHandler oldHandler = Progressed, newHandler = null;
        do
        {
          oldHandler = Progressed;
          newHandler = (WPFInterop.ProgressHandler)Delegate.Combine(oldHandler, value);
        } while (oldHandler != System.Threading.Interlocked.CompareExchange(ref Progressed, newHandler, oldHandler));
      }
      [MethodImpl(MethodImplOptions.NoInlining)]
      remove
      {
        // Same retry loop as add, but it removes the handler.
        WPFInterop.ProgressHandler oldHandler = Progressed, newHandler = null;
        do
        {
          oldHandler = Progressed;
          newHandler = (WPFInterop.ProgressHandler)Delegate.Remove(oldHandler, value);
        } while (oldHandler != System.Threading.Interlocked.CompareExchange(ref Progressed, newHandler, oldHandler));
      }
    }
    /// <summary>
    /// Backing delegate for SavingSucceeded, raised by RaiseSavingSucceeded after a commit.
    /// </summary>
    WPFInterop.CompletionHandler Completed;
    public event WPFInterop.CompletionHandler SavingSucceeded
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      add
      {
        WPFInterop.CompletionHandler oldHandler = Completed, newHandler = null;
        do
        {
          oldHandler = Completed;
          newHandler = (WPFInterop.CompletionHandler)Delegate.Combine(oldHandler, value);
        } while (oldHandler != System.Threading.Interlocked.CompareExchange(ref Completed, newHandler, oldHandler));
      }
      [MethodImpl(MethodImplOptions.NoInlining)]
      remove
      {
        WPFInterop.CompletionHandler oldHandler = Completed, newHandler = null;
        do
        {
          oldHandler = Completed;
          newHandler = (WPFInterop.CompletionHandler)Delegate.Remove(oldHandler, value);
        } while (oldHandler != System.Threading.Interlocked.CompareExchange(ref Completed, newHandler, oldHandler));
      }
    }
    /// <summary>
    /// Backing delegate for SavingCanceled, raised through FinalizeHandler.
    /// </summary>
    WPFInterop.CompletionHandler Canceled;
    public event WPFInterop.CompletionHandler SavingCanceled
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      add
      {
        WPFInterop.CompletionHandler oldHandler = Canceled, newHandler = null;
        do
        {
          oldHandler = Canceled;
          newHandler = (WPFInterop.CompletionHandler)Delegate.Combine(oldHandler, value);
        } while (oldHandler != System.Threading.Interlocked.CompareExchange(ref Canceled, newHandler, oldHandler));
      }
      [MethodImpl(MethodImplOptions.NoInlining)]
      remove
      {
        WPFInterop.CompletionHandler oldHandler = Canceled, newHandler = null;
        do
        {
          oldHandler = Canceled;
          newHandler = (WPFInterop.CompletionHandler)Delegate.Remove(oldHandler, value);
        } while (oldHandler != System.Threading.Interlocked.CompareExchange(ref Canceled, newHandler, oldHandler));
      }
    }
    
    /// <summary>
    /// The caller supplies the serializer and storage. DestroyStorage stays false, so this object
    /// never closes or commits that storage.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public AsyncImageSaver(
      SafeDispatcher Dispatcher,
      IHDX4ImageProcessor2 ImageProcessor,
      IImageSerializer ImageSerializer,
      ImageFileFormat ImageFileFormat,
      float CompressionRatio,
      IMutableStorage DataStorage,
      uint MaxInternalThreads = 2,
      uint msCallbackInterval = 200,
      IImageMetadata GlobalMetadata = null)
    {
      this.dispatcher = Dispatcher;
      this.ImageProcessor = ImageProcessor;
      this.ImageSerializer = ImageSerializer;
      this.ImageFileFormat = ImageFileFormat;
      this.CompressionRatio = CompressionRatio;
      this.DataStorage = DataStorage;
      this.IntraMsCallbackInterval = msCallbackInterval;
      this.MaxInternalThreads = MaxInternalThreads;
      this.FrameBacklog = new Queue<FrameOnHold>();
      this.GlobalMetadata = GlobalMetadata;
    }

    /// <summary>
    /// Creates its own serializer and opens FilePath.LocalPath for writing. The file format comes
    /// from the path, and the internal thread count is fixed at 2.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public AsyncImageSaver(
      SafeDispatcher Dispatcher,
      IHDX4ImageProcessor2 ImageProcessor,
      float CompressionRatio,
      Uri FilePath,
      uint msCallbackInterval = 200,
      IImageMetadata GlobalMetadata = null)
    {
      this.DestroyStorage = true;
      this.dispatcher = Dispatcher;
      this.ImageProcessor = ImageProcessor;
      this.ImageSerializer = ImageProcessor.CreateImageSerializer();
      this.ImageFileFormat = WPFInterop.GetFormatFromPath(FilePath.LocalPath);
      this.CompressionRatio = CompressionRatio;
      this.DataStorage = ImageProcessor.CreateStorageManager().OpenFileForWriting(FilePath.LocalPath, uint.MaxValue, uint.MaxValue, null);
      this.IntraMsCallbackInterval = msCallbackInterval;
      this.MaxInternalThreads = 2;
      this.FrameBacklog = new Queue<FrameOnHold>();
      this.GlobalMetadata = GlobalMetadata;
    }
    
    /// <summary>
    /// Runs on the dispatcher. The delegate is copied to a local so an unsubscribe between the null
    /// test and the call cannot leave it null.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private void AsyncTransmittedEvent(uint Index, IImageFrame i, IImageMetadata o)
    {
      FrameTransmissionHandler callback = FrameTransmitted;
      if (callback == null) return;
      callback(Index, i, o);
    }
    
    /// <summary>
    /// Does nothing unless canceled. Otherwise it closes owned storage without committing, posts
    /// SavingCanceled, and throws so the current task ends abnormally and later continuations see
    /// it.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private void CheckCancelation()
    {
      if (!IsCanceled)
        return;
      if (DestroyStorage)
        DataStorage.Close();
      dispatcher.AsyncInvoke(new Action(FinalizeHandler), null);
      throw new TaskCanceledException();
    }
    
    /// <summary>
    /// Throws if StartSaving has not run. Otherwise it queues the write-out after all sends made so
    /// far.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void Finish()
    {
      if (TaskChain == null)
        throw new InvalidOperationException("No image saving in progress");
      TaskChain = TaskChain.ContinueWith(FinishAction);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void FinishAction(Task previous)
    {
      // An earlier step failed or was canceled and has already been reported, so this only keeps
      // the chain in the failed state.
      if (previous.IsCanceled || previous.IsFaulted)
        throw new TaskCanceledException();
      try
      {
        // Stays null for every format except Jpeg and Jpeg_xr.
        IParamsContainer parameters = null;
        if (this.ImageFileFormat == ImageFileFormat.Jpeg ||
          this.ImageFileFormat == ImageFileFormat.Jpeg_xr)
        {
          parameters = ImageProcessor.CreateEmptyParamsContainer();
          WPFInterop.EncodeCompressionQuality(parameters, CompressionRatio);
        }
        IImageTransmitter Transmitter = ImageSerializer.SaveToStorage(DataStorage, this.ImageFileFormat, parameters, handler);
        try
        {
          try
          {
            // Frames come out in enqueue order, so the position in the output matches the index
            // given by FrameTransmitted.
            while (this.FrameBacklog.Count > 0)
            {
              FrameOnHold item = FrameBacklog.Dequeue();
              IImageFrame buffer = null;
              try
              {
                uint Width;
                uint Height;
                uint FrameIndex;
                PixelFormat Format;
                // The format is needed for the alpha test. Width, Height and Format are later
                // reused as outputs of TestExecute.
                item.ImageFrame.GetMetrics(out Width, out Height, out FrameIndex, out Format);
                // Alpha is removed only when the caller gave a background color, the frame has
                // alpha and the target is Jpeg, not Jpeg_xr. If the warning is refused, the save
                // is canceled.
                if (item.AlphaBackground.HasValue && WPFInterop.HasAlphaChannel(Format) &&
                  ImageFileFormat == ImageFileFormat.Jpeg)
                {
                  if (!handler.HandleWarning("The alpha channel is going to be removed.", ResultCode.WarningAlphaLoss, null))
                  {
                    IsCanceled = true;
                    CheckCancelation();
                  }
                  // Setting buffer marks this frame as created here, so the finally block releases
                  // it. Frames supplied by the caller are not released here.
                  item.ImageFrame = buffer = WPFInterop.ReduceAlphaChannel(ImageProcessor, item.ImageFrame, item.AlphaBackground.Value);
                }
                else if (ImageFileFormat == ImageFileFormat.Bmp ||
                  ImageFileFormat == ImageFileFormat.Gif)
                {
                  // Bmp and Gif output goes through this branch: when horizontal and vertical dpi
                  // differ, the frame is resampled so that each pixel is square.
                  WPFInterop.Resolution Resolution = new ResolutionReader(item.Metadata).Resolution;
                  if (Resolution.DpiX != Resolution.DpiY)
                  {
                    IJobComposer ResolutionOutRestorer = ImageProcessor.CreateJobComposer();
                    IAttributeComposer ResizeComposer = ResolutionOutRestorer.AddTransform(ImageProcessing.UniformResize, null);

                    // The axis with the higher dpi is shrunk. For example, with DpiX 144 and DpiY
                    // 72 the width zoom is 72/144 = 0.5 and the height zoom is 1. The Replace
                    // turns a culture decimal comma into a dot.
                    if (Resolution.DpiX > Resolution.DpiY)
                    {
                      ResizeComposer.SetAttribute(ImageProcessing.UniformResize.WidthZoomParam,
                        (Resolution.DpiY / Resolution.DpiX).ToString().Replace(',', '.'));
                      ResizeComposer.SetAttribute(ImageProcessing.UniformResize.HeightZoomParam, "1");
                    }
                    else
                    {
                      ResizeComposer.SetAttribute(ImageProcessing.UniformResize.WidthZoomParam, "1");
                      ResizeComposer.SetAttribute(ImageProcessing.UniformResize.HeightZoomParam,
                        (Resolution.DpiX / Resolution.DpiY).ToString().Replace(',', '.'));
                    }

                    ResizeComposer.SetAttribute(ImageProcessing.OutputResolution.ResolutionParam, "1");
                    ResizeComposer.Commit();
                    IFrameJob ResolutionOutRestorerJob = ResolutionOutRestorer.Commit();
                    // A dry run that only computes the output size and format, so that Resampled
                    // can be allocated before ExecuteClone fills it.
                    ResolutionOutRestorerJob.TestExecute(item.ImageFrame, item.Metadata, out Width, out Height, out Format);
                    IImageFrame Resampled = ImageProcessor.CreateImageFrame(Width, Height, Format);
                    IImageMetadata ResampledMetadata = ImageProcessor.CreateEmptyImageMetadata();
                    ResolutionOutRestorerJob.ExecuteClone(item.ImageFrame, item.Metadata, Resampled, ResampledMetadata, handler);

                    item.ImageFrame = buffer = Resampled;
                    item.Metadata = ResampledMetadata;
                  }
                }

                // Subclass hook, called on the task thread after any conversion and just before
                // writing. It may replace either the metadata or the frame.
                AsyncBeforeSaving(ref item.Metadata, ref item.ImageFrame);
                Transmitter.AddFrame(item.Metadata, item.ImageFrame, null);
              }
              finally
              {
                if (buffer != null)
                  Marshal.ReleaseComObject(buffer);
              }
              // Checked after each frame, so a cancel during a long save stops before the next
              // frame and before Commit.
              CheckCancelation();
            }
            Transmitter.Commit();
          }
          catch (COMException ExternalException)
          {
            // Owned storage is closed on any COM failure. One specific error code is swallowed and
            // execution continues after this block. Any other code is rethrown to the outer
            // handler.
            if (DestroyStorage)
              DataStorage.Close();
            if (ExternalException.ErrorCode != unchecked((int)0xA0000200))
              throw;
          }
        }
        finally
        {
          // Released on every path, including cancellation and errors.
          Marshal.ReleaseComObject(Transmitter);
        }

        // A last check before committing, so a cancel requested during the write never commits
        // owned storage.
        CheckCancelation();
        if (DestroyStorage)
          DataStorage.CommitAndClose();
        dispatcher.AsyncInvoke(new Action(RaiseSavingSucceeded), null);
      }
      catch (TaskCanceledException)
      {
        // Cancellation was already reported through SavingCanceled, so it is passed on without
        // calling HandleError.
        throw;
      }
      catch (Exception exception)
      {
        // Other errors close owned storage and are reported through HandleError on the dispatcher.
        // They are not rethrown, so this task ends normally.
        if (DestroyStorage)
          DataStorage.Close();
        dispatcher.AsyncInvoke(new Action(() => { HandleError(exception); }), null);
      }
    }
    
    [MethodImpl(MethodImplOptions.NoInlining)]
    private void RaiseSavingSucceeded()
    {
      WPFInterop.CompletionHandler e = Completed;
      if (e != null)
        e();
    }
    
    /// <summary>
    /// Works only once per instance. If another operation is running, it is signaled to cancel and
    /// this save is chained after its task, so the two never work on the storage at once. Otherwise
    /// a new task starts at once.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void StartSaving(CancelableOperation PreviousOperation, IImageMetadata GlobalMetadata = null)
    {
      if (TaskChain != null) throw new InvalidOperationException("CAN'T YOU READ?! >_<'");
      if (PreviousOperation == null || PreviousOperation.CurrentTask == null)
      {
        this.TaskChain = new Task(SavingAction);
        this.TaskChain.Start();
        return;
      }

      PreviousOperation.SignalCancelation();
      this.TaskChain = PreviousOperation.CurrentTask.ContinueWith(
        delegate(Task previous)
        {
          SavingAction();
        });
    }
    
    /// <summary>
    /// The first task of the chain. An exception that is rethrown here faults the chain, so every
    /// later send and FinishAction throws without saving.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private void SavingAction()
    {
      CheckCancelation();
      try
      {
        handler = new CallbackRelay(this, MaxInternalThreads, IntraMsCallbackInterval);
        WPFInterop.TruncateStorage(DataStorage);
      }
      catch (COMException ExternalException)
      {
        if (DestroyStorage)
          DataStorage.Close();
        // One specific COM error code makes this step return quietly after the storage is closed.
        // Any other COM error is reported and rethrown.
        if (ExternalException.ErrorCode != unchecked((int)0xA0000200))
        {
          dispatcher.AsyncInvoke(new Action(() => { HandleError(ExternalException); }), null);
          throw;
        }
        return;
      }
      catch (Exception exception)
      {
        if (DestroyStorage)
          DataStorage.Close();
        dispatcher.AsyncInvoke(new Action(() => { HandleError(exception); }), null);
        throw exception;
      }
      CheckCancelation();
    }
      
    /// <summary>
    /// Holds a queued frame. FinishAction works on the copy it dequeues, so overwriting these
    /// fields there changes nothing in the queue.
    /// </summary>
    struct FrameOnHold
    {
      public IImageFrame ImageFrame;
      public IImageMetadata Metadata;
      public Color? AlphaBackground;

      [MethodImpl(MethodImplOptions.NoInlining)]
      public FrameOnHold(IImageFrame ImageFrame, IImageMetadata Metadata, Color? AlphaBackground)
      {
        this.ImageFrame = ImageFrame;
        this.Metadata = Metadata;
        this.AlphaBackground = AlphaBackground;
      }
    }

    private partial class CallbackRelay : ManagedCallbacks.ImageProcessorCallbackHandler
    {
      AsyncImageSaver Owner;

      public CallbackRelay(AsyncImageSaver Owner, uint MaxInternalThreads, uint msCallbackInterval)
        : base(MaxInternalThreads, msCallbackInterval)
      {
        this.Owner = Owner;
      }

      /// <summary>
      /// Called from processing threads. It blocks on a synchronous dispatcher call until the UI
      /// answers, and once canceled it answers false at once so processing stops.
      /// </summary>
      [MethodImpl(MethodImplOptions.NoInlining)]
      public override bool HandleWarning(string Message, ResultCode WarningCode, IParamsContainer Parameters)
      {
        if (Owner.IsCanceled)
          return false;
        
        return (bool)Owner.dispatcher.Invoke(
            new WPFInterop.WarningHandler(WarningOnDispatcher),
            new object[] { Message, WarningCode });
      }

      /// <summary>
      /// Progress is posted without waiting, so a slow UI does not stall processing. It returns
      /// false to ask the processor to stop after cancellation.
      /// </summary>
      [MethodImpl(MethodImplOptions.NoInlining)]
      public override bool HandleProgress(float PercentCompleted)
      {
        if (Owner.IsCanceled)
          return false;

        Owner.dispatcher.AsyncInvoke(new Action(
          delegate () {
            WPFInterop.ProgressHandler callback = Owner.Progressed;
            if (callback == null) return;
            callback(PercentCompleted);
          }), null);
        
        return true;
      }

      /// <summary>
      /// Runs on the dispatcher and asks the subclass. A refusal also sets the cancel flag, so the
      /// next CheckCancelation ends the save.
      /// </summary>
      [MethodImpl(MethodImplOptions.NoInlining)]
      private bool WarningOnDispatcher(string Message, ResultCode WarningCode)
      {
        if (Owner.IsCanceled)
          return false;
        bool Result = Owner.HandleWarning(Message, WarningCode);
        if (!Result)
          Owner.IsCanceled = true;
        return Result;
      }
    }
    
    /// <summary>
    /// Only sets the flag. The save stops at the next CheckCancelation or callback.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void SignalCancelation() { IsCanceled = true; }

    /// <summary>
    /// Throws if StartSaving has not run. The index reported is the queue length minus one at
    /// enqueue time, so the third frame sent reports index 2.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void SendFrame(IImageFrame ImageFrame, IImageMetadata Metadata, Nullable<Color> AlphaBackground = null)
    {
      if (TaskChain == null)
        throw new InvalidOperationException("SendFrame Cannot get called before StartSaving!");
      
      // The frame and metadata references are captured now and queued only when this continuation
      // runs.
      this.TaskChain = this.TaskChain.ContinueWith(
        delegate (Task previous)
        {
          if (previous.IsCanceled || previous.IsFaulted)
            throw new TaskCanceledException();
          CheckCancelation();

          try
          {
            this.FrameBacklog.Enqueue(new FrameOnHold(ImageFrame, Metadata, AlphaBackground));
          }
          catch (Exception exception)
          {
            if (DestroyStorage)
              DataStorage.Close();
            this.dispatcher.AsyncInvoke(new Action(() => { HandleError(exception); }), null);
            throw exception;
          }
          // Cannot go negative here, because an item was just enqueued.
          uint FrameIndex = checked((uint)(this.FrameBacklog.Count - 1));
          CheckCancelation();
          dispatcher.AsyncInvoke(new Action(delegate()
            {
              AsyncTransmittedEvent(FrameIndex, ImageFrame, Metadata);
            }), null);
        });
    }

    /// <summary>
    /// Locks the back buffer on the calling thread and keeps it locked until the queued step
    /// finishes. TimeSpan(0, 0, 0, 400) is 400 seconds, and a failed lock throws TimeoutException.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void SendBitmap(WriteableBitmap Bitmap, IImageMetadata Metadata, Nullable<Color> AlphaBackground = null)
    {
      if (TaskChain == null)
        throw new InvalidOperationException("This object needs to be running for this method to work!");
      
      WriteableBitmap wpf_bitmap = Bitmap;
      if (! wpf_bitmap.TryLock(new System.Windows.Duration(new TimeSpan(0, 0, 0, 400))))
        throw new TimeoutException();
      try
      {
      uint width = checked((uint)wpf_bitmap.PixelWidth);
      uint height = checked((uint)wpf_bitmap.PixelHeight);
      // Size, stride, pointer and format are read now, on the bitmap's thread, because the
      // continuation runs on another thread.
      uint stride = checked((uint)wpf_bitmap.BackBufferStride);
      IntPtr buffer = wpf_bitmap.BackBuffer;
      System.Windows.Media.PixelFormat wpf_format = wpf_bitmap.Format;

      this.TaskChain = this.TaskChain.ContinueWith(
        delegate (Task previous)
        {
          try
          {
            if (previous.IsCanceled || previous.IsFaulted)
              throw new TaskCanceledException();
            CheckCancelation();

            IImageFrame ImageFrame;
            try
            {
              // The buffer length is height times stride, computed in 64 bits and checked. For
              // example, 1000 rows with a stride of 4000 give 4,000,000 bytes.
              ImageFrame = ImageProcessor.CreateImageFrameFromBuffer((UIntPtr)checked((ulong)height * (ulong)stride), buffer, stride, width, height, WPFInterop.ToHDX4Format(wpf_format));
              CheckCancelation();
              this.FrameBacklog.Enqueue(new FrameOnHold(ImageFrame, Metadata, AlphaBackground));
            }
            catch (Exception exception)
            {
              if (DestroyStorage)
                DataStorage.Close();
              this.dispatcher.AsyncInvoke(new Action(() => { HandleError(exception); }), null);
              throw exception;
            }
            uint FrameIndex = checked((uint)(this.FrameBacklog.Count - 1));
            CheckCancelation();
            dispatcher.AsyncInvoke(new Action(delegate()
              {
                AsyncTransmittedEvent(FrameIndex, ImageFrame, Metadata);
              }), null);
          }
          finally
          {
            // Unlock has to happen on the bitmap's thread, so it is posted to the dispatcher.
            // Being in finally, it also runs after a cancel or an error.
            dispatcher.AsyncInvoke(new Action(delegate()
              {
                wpf_bitmap.Unlock();
              }), null);
          }
        });
      }
      catch (Exception)
      {
        // Scheduling failed, so no continuation will unlock the bitmap. It is unlocked here before
        // rethrowing.
        wpf_bitmap.Unlock();
        throw;
      }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    protected virtual void AsyncBeforeSaving(ref IImageMetadata TheMetadata, ref IImageFrame TheFrame) { }

    /// <summary>
    /// Called through the dispatcher with any failure other than cancellation.
    /// </summary>
    protected abstract void HandleError(Exception Error);
    [MethodImpl(MethodImplOptions.NoInlining)]
    protected virtual bool HandleWarning(string Message, ResultCode WarningCode) { return true; }

    public IHDX4ImageProcessor2 TheImageProcessor { [MethodImpl(MethodImplOptions.NoInlining)] get { return ImageProcessor; } }
  }
}
