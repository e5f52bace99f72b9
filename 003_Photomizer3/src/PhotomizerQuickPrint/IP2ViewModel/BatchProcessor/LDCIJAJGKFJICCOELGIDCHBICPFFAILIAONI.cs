#region Using Directives

using LORRONIX.ImageProcessor2;
using LORRONIX.ImageProcessor2.Interop;
using HDX4SVGLoader;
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

        private object viewModel;
        private IP2BatchType batchType;
        private IList<BatchItemViewModel> items;

        #endregion  // Declarations

        #region Private Methods

        /// <summary>
        /// Releases the current operation and reports the completed batch.
        /// </summary> 
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnCompleted()
        {
            BatchProcessorViewModel vm = (BatchProcessorViewModel)viewModel;

            if (object.ReferenceEquals(vm.GetCurrentOperation(), this))
            {
                vm.SetCurrentOperation(null);
                vm.IsMultiProcessing = false;
            }

            vm.BatchCompleted(batchType, items);
        }

        /// <summary>
        /// Releases the current operation and reports the cancelled batch.
        /// </summary> 
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnCancelled()
        {
            BatchProcessorViewModel vm = (BatchProcessorViewModel)viewModel;

            if (object.ReferenceEquals(vm.GetCurrentOperation(), this))
            {
                vm.SetCurrentOperation(null);
                vm.IsMultiProcessing = false;
            }

            vm.BatchCancelled(batchType, items);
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
            ((BatchProcessorViewModel)viewModel).FileProgress(batchType, items, index == items.Count ? items[index - 1] : items[index], percent);
        }

        /// <summary>
        /// 
        /// </summary> 
        /// <param name="percent"></param> 
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnTotalProgress(float percent)
        {
            ((BatchProcessorViewModel)viewModel).TotalProgress(batchType, items, percent);
        }

        /// <summary>
        /// 
        /// </summary> 
        /// <param name="index"></param> 
        /// <param name="dest"></param> 
        /// <param name="cur"></param> 
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnMovingPath(int index, Uri dest, Uri cur)
        {
            ((BatchProcessorViewModel)viewModel).MovingPath(batchType, items, index == items.Count ? items[index - 1] : items[index], cur);
        }
        #endregion // Private Methods

        #region Protected Virtual Methods

        /// <summary>
        /// Callback routine to prompt for approving image file.
        /// </summary> 
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override bool ApproveSourceAndDestination(Uri Source, ref ImageFileFormat SourceFormat, ref IFrameJob DestJob, ref Uri DestFile, ref ImageFileFormat DestFormat, object UserObject)
        {
            BatchItemViewModel vm = (BatchItemViewModel)UserObject;

            if (vm == null)
                return false;

            var ret = ((BatchProcessorViewModel)viewModel).ApproveSourceAndDestination(items, vm, ref DestJob, ref DestFile, ref DestFormat);

            return true;
        }

        /// <summary>
        /// Callback routine to approve saving image file
        /// </summary> 
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override bool ApproveSavingFrame(Uri DestFile, Uri TempFile, uint FrameIndex, ref IImageMetadata MetaData, ref IImageFrame WicHWICHSource, ref Color? BorderColor)
        {
            BorderColor = Color.FromRgb(255, 0, 255);

            return FrameIndex == 0;
        }

        /// <summary>
        /// Draws the selected border onto the processed frame.
        /// </summary> 
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void AsyncAfterJobExecution(ref IImageMetadata MetaData, ref IImageFrame WicHWICHSource)
        {
            BatchProcessorViewModel vm = (BatchProcessorViewModel)viewModel;
            PrintJobViewModel job = (PrintJobViewModel)vm.JobViewModel;

            if (!job.BordersIsEnabled)
                return;

            if (job.SelectedBorder == null)
                return;

            System.Drawing.Bitmap bmp = (System.Drawing.Bitmap)BitmapHelper.ToBitmap(WicHWICHSource);

            try
            {
                SvgRenderer renderer = (SvgRenderer)SvgRenderer.FromImage(bmp);

                string str = (string)((BorderViewModel)job.SelectedBorder).EffectCommand;

                StreamResourceInfo uriInfo = (StreamResourceInfo)Application.GetResourceStream(new Uri(str));

                SvgDocument doc = (SvgDocument)SvgDocument.Open(uriInfo.Stream);

                float scaleX = bmp.Width / (float)doc.Width;
                float scaleY = bmp.Height / (float)doc.Height;

                doc.Width = new SvgUnit(doc.Width.Type, (float)doc.Width * scaleX);
                doc.Height = new SvgUnit(doc.Height.Type, (float)doc.Height * scaleY);

                doc.Draw(renderer);

                BitmapHelper.CopyToFrame(vm.ImagingFactory, ref bmp, WicHWICHSource);
            }

            finally
            {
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
            BatchItemViewModel bis = null;

            for (int i = 0; i < items.Count; ++i)
            {
                if (((Uri)items[i].File).LocalPath == SrcFile.LocalPath)
                {
                    bis = items[i];
                }
            }

            var val = new IP2ErrorInfo();

            val.Item = bis;

            val.Exception = ex;

            val.Code = ResultCode.ErrorUnclassified;

            val.ErrorType = IP2Error.BATCH;

            return ((BatchProcessorViewModel)viewModel).CheckItemError(batchType, items, bis, val, dispatcher);
        }

        /// <summary>
        /// Reports an error of the whole batch.
        /// </summary> 
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void HandleBatchError(Exception ex)
        {
            IP2ErrorInfo error = new IP2ErrorInfo();

            error.Item = null;

            error.Exception = ex;

            error.Code = ResultCode.ErrorUnclassified;

            error.ErrorType = IP2Error.BATCH;

            ((BatchProcessorViewModel)viewModel).CheckItemError(batchType, items, null, error, dispatcher);
        }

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
            MakeCopy = true;
            ApproveMetaLoad = false;

            if (batchType == IP2BatchType.NONE)
                return true;

            if (batchType == IP2BatchType.SAVING)
                return true;

            return false;
        }

        /// <summary>
        /// Callback routine to approve loading image file. 
        /// </summary> 
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override bool ApproveLoadingFrame(Uri Source, uint Frame, uint WidthLoad, uint HeightLoad, PixelFormat LoadingPixelFormat, IImageMetadata MetaData)
        {
            BatchItemViewModel mvm = null;

            for (int i = 0; i < items.Count; i++)
            {
                if (((Uri)items[i].File).LocalPath == Source.LocalPath)
                {
                    mvm = items[i];
                }
            }

            mvm.MetaData = MetaData;

            mvm.MetaHeight = HeightLoad;

            mvm.MetaWidth = WidthLoad;

            mvm.PixelFormat = LoadingPixelFormat;

            if (batchType == IP2BatchType.SAVING || batchType == IP2BatchType.TRANSORMING)
                return true;

            return false;
        }

        /// <summary>
        /// Callback routine to prompt approval of a particular job.
        /// </summary> 
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override bool ApproveJobExecution(Uri Source, uint Frame, IImageFrame WicHWICHSource, IImageMetadata MetaData, ref IFrameJob DestJob)
        {
            if (batchType == IP2BatchType.TRANSORMING || batchType == IP2BatchType.SAVING)
                return true;
            else
                return false;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override bool ApproveSaving(Uri SrcFile, ref Uri DestFile, ImageFileFormat DestFormat, ref float DestQuality, IImageMetadata MetaDataTags, object UserObject)
        {
            if (batchType == IP2BatchType.SAVING)
            {
                var ret = ((BatchProcessorViewModel)viewModel).ApproveSaving(items, (BatchItemViewModel)UserObject, ref DestFile, ref DestFormat);

                return true;
            }

            return false;
        }

        #endregion // Protected Virtual Methods
    }
    #endregion // PrintBatchProcessor
}
