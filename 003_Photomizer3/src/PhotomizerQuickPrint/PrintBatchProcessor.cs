/*
 * Runs an asynchronous image batch for a list of ImageViewModel items and reports its progress and
 * results to an ImagesViewModel. The constructor subscribes the event handlers, builds the batch
 * items and starts processing straight away. The overridden callbacks use the batch type to decide
 * whether loading, job execution and saving go ahead, and only the first frame of each file is
 * saved. For saving batches, the view model supplies the output target. After each job, an SVG
 * border taken from an application resource can be scaled over the frame. Errors are wrapped in
 * ImageProcessingError and handed to the view model for confirmation.
 */
#region Using Directives

using LORRONIX.ImageProcessor2;
using LORRONIX.ImageProcessor2.Interop;
using Svg;
using PhotoMizer3.Images;
using Photomizer3.Imaging;
using IP2ViewModel;
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Resources;
using Color = System.Windows.Media.Color;

#endregion  // Using Directives

namespace PhotomizerQuickPrint
{
    #region PrintBatchProcessor

    /// <summary>
    /// BatchProcessor internal class 
    /// </summary>
    class PrintBatchProcessor
        : AsyncBatchProcessor
    {
        #region Declarations

        /// <summary>
        /// Stored as object but always cast back to ImagesViewModel, which holds because the
        /// constructor only accepts that type.
        /// </summary>
        private object viewModel;
        private IP2BatchType batchType;
        /// <summary>
        /// The list passed in, kept in the same order as the BatchItem array, so an index reported
        /// by the base class can be used directly as an index into it.
        /// </summary>
        private IList<ImageViewModel> items;

        #endregion  // Declarations

        #region Constructor

        /// <summary>
        /// The base class gets a SafeDispatcher around the running application's dispatcher and the
        /// view model's imageProcessor cast to IHDX4ImageProcessor2, so Application.Current must
        /// exist when this runs.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public PrintBatchProcessor(ImagesViewModel viewModel, IP2BatchType batchType, IList<ImageViewModel> items, IFrameJob job, Uri destination, ImageFileFormat format)
            : base(new SafeDispatcher(Application.Current.Dispatcher), (IHDX4ImageProcessor2)viewModel.imageProcessor)
        {
            this.viewModel = viewModel;
            this.batchType = batchType;
            this.items = items;
            // The handlers are attached before StartProcessing below, so events raised early in
            // the batch still reach them.
            BatchSucceeded += OnCompleted;
            BatchCanceled += OnCancelled;
            FileItemProgressed += OnFileProgress;
            BatchOverallProgressed += OnTotalProgress;
            FileItemCompleted += OnFileSaved;
            // One BatchItem per item, in the same order. The relative folder is passed only when
            // KeepOutputSubdirectorys is set and null otherwise. The ImageViewModel itself becomes
            // the user object that ApproveSourceAndDestination and ApproveSaving receive back.
            BatchItem[] list = new BatchItem[items.Count];
            for (int i = 0; i < items.Count; ++i)
                list[i] = new BatchItem(items[i].File, items[i].KeepOutputSubdirectorys ? items[i].RelativeFolderPath : null, items[i]);
            // The view model is marked busy and told about the batch before processing starts, so
            // it has seen the request before any callback or event.
            viewModel.IsMultiProcessing = true;
            viewModel.OnBatchRequested(batchType, items);
            // The current operation, the sleep setting and the compression ratio are read once
            // here, so later changes in the view model do not affect this batch.
            StartProcessing(viewModel.GetCurrentOperation(), list, job, destination, format, viewModel.PreventEnteringFromSleep, viewModel.CompressionRatio);
        }

        #endregion // Constructor

        #region Private Methods

        /// <summary>
        /// Releases the current operation and reports the completed batch.
        /// </summary> 
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnCompleted()
        {
            ImagesViewModel vm = (ImagesViewModel)viewModel;

            // The operation is cleared only while the view model still points at this instance, so
            // a newer operation that replaced it is not reset. OnBatchEnded is called in either
            // case.
            if (object.ReferenceEquals(vm.GetCurrentOperation(), this))
            {
                vm.SetCurrentOperation(null);
                vm.IsMultiProcessing = false;
            }

            vm.OnBatchEnded(batchType, items);
        }

        /// <summary>
        /// Releases the current operation and reports the cancelled batch.
        /// </summary> 
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnCancelled()
        {
            ImagesViewModel vm = (ImagesViewModel)viewModel;

            // Uses the same guard as OnCompleted, so a cancelled batch also clears only its own
            // registration before reporting the end.
            if (object.ReferenceEquals(vm.GetCurrentOperation(), this))
            {
                vm.SetCurrentOperation(null);
                vm.IsMultiProcessing = false;
            }

            vm.OnBatchEnded(batchType, items);
        }

        /// <summary>
        /// 
        /// </summary> 
        /// <param name="index"></param> 
        /// <param name="dest"></param> 
        /// <param name="stage"></param> 
        /// <param name="percent"></param> 
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnFileProgress(int index, Uri dest, AsyncBatchProcessor.ProcessStage stage, float percent)
        {
            ((ImagesViewModel)viewModel).OnBatchImageProgress(batchType, items, index == items.Count ? items[index - 1] : items[index], percent);
        }

        /// <summary>
        /// 
        /// </summary> 
        /// <param name="percent"></param> 
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnTotalProgress(float percent)
        {
            ((ImagesViewModel)viewModel).OnBatchProgress(batchType, items, percent);
        }

        /// <summary>
        /// 
        /// </summary> 
        /// <param name="index"></param> 
        /// <param name="dest"></param> 
        /// <param name="cur"></param> 
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnFileSaved(int index, Uri dest, Uri cur)
        {
            ((ImagesViewModel)viewModel).OnImageSaved(batchType, items, index == items.Count ? items[index - 1] : items[index], cur);
        }
        #endregion // Private Methods

        #region Protected Virtual Methods

        /// <summary>
        /// Callback routine to prompt for approving image file.
        /// </summary> 
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override bool ApproveSourceAndDestination(Uri Source, ref ImageFileFormat SourceFormat, ref IFrameJob DestJob, ref Uri DestFile, ref ImageFileFormat DestFormat, object UserObject)
        {
            // UserObject is the ImageViewModel placed in the BatchItem by the constructor. A null
            // value makes the method return false without asking the view model.
            ImageViewModel vm = (ImageViewModel)UserObject;

            if (vm == null)
                return false;

            ((ImagesViewModel)viewModel).OnPrepareSave(items, vm, ref DestJob, ref DestFile, ref DestFormat);

            // Accepts the item after the view model has had the chance to change the job,
            // destination file and destination format through the ref parameters.
            return true;
        }

        /// <summary>
        /// Callback routine to approve saving image file
        /// </summary> 
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override bool ApproveSavingFrame(Uri SourcePath, Uri DestinationPath, uint FrameIndex, ref IImageMetadata MetaData, ref IImageFrame ImageFrame, ref Color? BorderColor)
        {
            // Sets an opaque RGB 255,0,255 border color for each frame offered for saving.
            BorderColor = Color.FromRgb(255, 0, 255);

            // Only frame 0 is approved, so a multi-frame source produces just its first frame.
            return FrameIndex == 0;
        }

        /// <summary>
        /// Draws the selected border onto the processed frame.
        /// </summary> 
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void AsyncAfterJobExecution(ref IImageMetadata MetaData, ref IImageFrame ImageFrame)
        {
            // The border settings are read from the view model's current JobViewModel each time a
            // job finishes, not captured when the batch starts.
            ImagesViewModel vm = (ImagesViewModel)viewModel;
            ConvertJobViewModel job = (ConvertJobViewModel)vm.JobViewModel;

            if (!job.BordersIsEnabled)
                return;

            if (job.SelectedBorder == null)
                return;

            // The frame is converted to a GDI+ bitmap, the SVG is drawn on it, and the result is
            // copied back into the frame further down.
            System.Drawing.Bitmap bmp = (System.Drawing.Bitmap)FrameBitmapConverter.ToBitmap(ImageFrame);

            try
            {
                ISvgRenderer renderer = SvgRenderer.FromImage(bmp);

                // The selected border's EffectCommand is used as the URI string of the SVG
                // resource.
                string str = (string)((Photomizer3.ViewModels.EffectViewModel)job.SelectedBorder).EffectCommand;

                StreamResourceInfo uriInfo = (StreamResourceInfo)Application.GetResourceStream(new Uri(str));

                SvgDocument doc = SvgDocument.Open<SvgDocument>(uriInfo.Stream);

                // Scales the SVG so it covers the whole bitmap. For example, a 1200x800 bitmap and
                // a 600x400 document give scale 2 on both axes, and the document becomes 1200x800.
                float scaleX = bmp.Width / (float)doc.Width;
                float scaleY = bmp.Height / (float)doc.Height;

                doc.Width = new SvgUnit(doc.Width.Type, (float)doc.Width * scaleX);
                doc.Height = new SvgUnit(doc.Height.Type, (float)doc.Height * scaleY);

                doc.Draw(renderer);

                // The drawn bitmap is written back into ImageFrame, so the border is part of the
                // frame that gets saved.
                FrameBitmapConverter.CopyBitmapToFrame(vm.imageProcessor, ref bmp, ImageFrame);
            }

            finally
            {
                // The bitmap is disposed even when opening or drawing the SVG throws, and that
                // exception still leaves this method.
                if (bmp != null)
                {
                    bmp.Dispose();
                }
            }
        }

        /// <summary>
        /// Reports an error of a single batch item.
        /// </summary> 
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override bool HandleItemError(Uri SrcFile, Uri DestFile, AsyncBatchProcessor.ProcessStage stage, Exception ex)
        {
            ImageViewModel item = null;

            // A linear match on LocalPath with no break, so if paths repeat the last matching item
            // wins. With no match, item stays null.
            for (int i = 0; i < items.Count; ++i)
            {
                if (items[i].File.LocalPath == SrcFile.LocalPath)
                {
                    item = items[i];
                }
            }

            var val = new ImageProcessingError();

            val.Image = item;

            val.Exception = ex;

            val.Code = ResultCode.ErrorUnclassified;

            val.ErrorType = IP2Error.BATCH;

            // The view model's answer is returned unchanged to the base class. The base class's
            // dispatcher is passed along with it.
            return ((ImagesViewModel)viewModel).OnBatchImageConfirm(batchType, items, item, val, dispatcher);
        }

        /// <summary>
        /// Reports an error of the whole batch.
        /// </summary> 
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void HandleBatchError(Exception ex)
        {
            ImageProcessingError error = new ImageProcessingError();

            // Image is null because the error belongs to the whole batch rather than to one file.
            // The confirmation result is discarded.
            error.Image = null;

            error.Exception = ex;

            error.Code = ResultCode.ErrorUnclassified;

            error.ErrorType = IP2Error.BATCH;

            ((ImagesViewModel)viewModel).OnBatchImageConfirm(batchType, items, null, error, dispatcher);
        }

        /// <summary>
        /// Every warning is accepted, and its message and code are not passed on.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override bool HandleWarning(int index, Uri dest, AsyncBatchProcessor.ProcessStage stage, string message, ResultCode code)
        {
            return true;
        }

        /// <summary>
        /// Callback routine to approve loading image file. 
        /// </summary> 
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override bool ApproveLoading(Uri Source, ImageFileFormat SourceFormat, ulong FileSize, out bool MakeCopy, ref bool ApproveMetaLoad)
        {
            // MakeCopy is always set to true and metadata loading is always declined, whatever the
            // batch type.
            MakeCopy = true;
            ApproveMetaLoad = false;

            // Loading is allowed for NONE, SAVING and TRANSORMING and refused for any other batch
            // type.
            if (batchType == IP2BatchType.NONE)
                return true;

            if (batchType == IP2BatchType.SAVING || batchType == IP2BatchType.TRANSORMING)
                return true;

            return false;
        }

        /// <summary>
        /// Callback routine to approve loading image file. 
        /// </summary> 
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override bool ApproveLoadingFrame(Uri Source, uint Frame, uint WidthLoad, uint HeightLoad, PixelFormat LoadingPixelFormat, IImageMetadata MetaData)
        {
            ImageViewModel mvm = null;

            // Finds the item by LocalPath in the same way as HandleItemError, so the last matching
            // item wins.
            for (int i = 0; i < items.Count; i++)
            {
                if (items[i].File.LocalPath == Source.LocalPath)
                {
                    mvm = items[i];
                }
            }

            // The metadata, size and pixel format are stored on the item before the decision
            // below, so they are recorded even when the frame is refused.
            mvm.MetaData = MetaData;

            mvm.MetaHeight = HeightLoad;

            mvm.MetaWidth = WidthLoad;

            mvm.PixelFormat = LoadingPixelFormat;

            // A NONE batch loads the file but refuses the frame here, and only SAVING and
            // TRANSORMING go on to the frame.
            if (batchType == IP2BatchType.SAVING || batchType == IP2BatchType.TRANSORMING)
                return true;

            return false;
        }

        /// <summary>
        /// Callback routine to prompt approval of a particular job.
        /// </summary> 
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override bool ApproveJobExecution(Uri Source, uint Frame, IImageFrame ImageFrame, IImageMetadata MetaData, ref IFrameJob DestJob)
        {
            // Jobs run only for TRANSORMING and SAVING batches, matching the frame check in
            // ApproveLoadingFrame.
            if (batchType == IP2BatchType.TRANSORMING || batchType == IP2BatchType.SAVING)
                return true;
            else
                return false;
        }

        /// <summary>
        /// Saving is approved only for SAVING batches. The view model may rewrite DestFile through
        /// TryGetOutputTarget before the save proceeds.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override bool ApproveSaving(Uri SrcFile, ref Uri DestFile, ImageFileFormat DestFormat, ref float DestQuality, IImageMetadata MetaDataTags, object UserObject)
        {
            if (batchType == IP2BatchType.SAVING)
            {
                ((ImagesViewModel)viewModel).TryGetOutputTarget(items, (ImageViewModel)UserObject, ref DestFile, ref DestFormat);

                return true;
            }

            return false;
        }

        #endregion // Protected Virtual Methods
    }
    #endregion // PrintBatchProcessor
}
