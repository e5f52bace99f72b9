/*
 * Runs one asynchronous image-processing job for a single image and writes its result back to that
 * image's view model, either as the full bitmap or as a preview with frame, metadata and an
 * optional thumbnail. Before the result is received, it can draw the selected SVG border onto the
 * rendered frame, scaled to the frame's size. Success, cancellation and error all report to the
 * owning images view model. Each of these paths also clears the owner's current operation, but
 * only while that operation is still this executor. The static helpers at the end do the casts and
 * property accesses that these methods use.
 */
using System;
namespace PhotoMizer3.Images
{
    class BorderPreviewExecutor : LORRONIX.ImageProcessor2.AsyncJobExecutor
    {
        /// <summary>
        /// Kept as object, so each use goes through a casting helper or an explicit cast to
        /// ImagesViewModel.
        /// </summary>
        private object owner;
        private object item;
        private object context;
        /// <summary>
        /// Chooses the result path in ReceiveResult: true writes only the item's Bitmap, false
        /// writes the preview fields.
        /// </summary>
        private bool isFullRender;
        /// <summary>
        /// Text reported for the item when the job finishes or is stopped.
        /// </summary>
        private object label;

        /// <summary>
        /// The base receives a SafeDispatcher wrapped around the application's dispatcher, the
        /// owner's image processor, the job, and the item's frame and metadata as input.
        /// </summary>
        public BorderPreviewExecutor(ImagesViewModel owner, ImageViewModel item, LORRONIX.ImageProcessor2.Interop.IFrameJob job, bool isFullRender, string label)
            : base(new LORRONIX.ImageProcessor2.SafeDispatcher((System.Windows.Threading.Dispatcher)GetDispatcher(System.Windows.Application.Current)), (LORRONIX.ImageProcessor2.Interop.IHDX4ImageProcessor2)owner.imageProcessor, job, item.Frame, item.MetaData)
        {
            this.owner = owner;
            this.item = item;
            this.context = job;
            this.isFullRender = isFullRender;
            this.label = label;
            // The handlers are attached before StartExternExecution, so events raised once
            // execution starts already reach them.
            TransformationSucceeded += OnJobFinished;
            TransformationProgressed += ReportProgress;
            TransformationCanceled += OnJobStopped;
            // Passes the owner's current operation and its thumbnail size as the arguments to
            // start execution.
            StartExternExecution(owner.GetCurrentOperation(), GetThumbnailSize(owner));
        }

        private void OnJobFinished()
        {
            NotifyJobFinished(owner, item, label);
            // The owner may have started another operation since this one began, so it is cleared
            // only while it still refers to this executor.
            if (GetCurrentOperation(owner) == (object)this)
            {
                SetCurrentOperation(owner, null);
            }
        }

        /// <summary>
        /// Forwards the progress value unchanged to the owner for this item.
        /// </summary>
        private void ReportProgress(float progress)
        {
            SetProgress(owner, item, progress);
        }

        private void OnJobStopped()
        {
            // A stop reports the label as an item message, where a finish reports it as an item
            // status.
            NotifyJobStopped(owner, item, label);
            if (GetCurrentOperation(owner) == (object)this)
            {
                SetCurrentOperation(owner, null);
            }
        }

        protected override void ReceiveResult(LORRONIX.ImageProcessor2.Interop.IImageMetadata metaData, LORRONIX.ImageProcessor2.Interop.IImageFrame frame, System.Windows.Media.Imaging.WriteableBitmap bitmap, System.Windows.Media.Imaging.WriteableBitmap thumbnail)
        {
            // A full render touches only Bitmap and leaves the preview frame, preview bitmap,
            // preview metadata and thumbnail as they were.
            if (isFullRender)
            {
                SetBitmap(item, bitmap);
                return;
            }
            // A null frame keeps the item's existing preview frame, so a result without a frame
            // does not clear it.
            SetPreviewFrame(item, frame != null ? frame : GetPreviewFrame(item));
            SetPreviewBitmap(item, bitmap);
            SetPreviewMetaData(item, metaData);
            // A thumbnail is stored only when the owner loads thumbnails and the item has none
            // yet, so the first one received is kept.
            if (GetLoadThumbnails(owner) && GetThumbnail(item) == null)
            {
                SetThumbnail(item, thumbnail);
            }
        }

        protected override void HandleError(System.Exception ex)
        {
            // Any exception is reported as an unclassified error of the EXECUTING type, tied to
            // this item.
            ImageProcessingError error = default(ImageProcessingError);
            error.ErrorType = IP2ViewModel.IP2Error.EXECUTING;
            error.Code = LORRONIX.ImageProcessor2.Interop.ResultCode.ErrorUnclassified;
            error.Exception = ex;
            error.Image = (ImageViewModel)item;
            ((ImagesViewModel)owner).OnImageProcessed(error, dispatcher);
            // Clearing happens after the error has been passed to the owner, and under the same
            // this-executor check as the other end paths.
            if (GetCurrentOperation(owner) == (object)this)
            {
                SetCurrentOperation(owner, null);
            }
        }

        /// <summary>
        /// The frame is edited in place here before the result is received, so both the full render
        /// and the preview carry the border.
        /// </summary>
        protected override void AsyncBeforeReceive(ref LORRONIX.ImageProcessor2.Interop.IImageMetadata metaData, ref LORRONIX.ImageProcessor2.Interop.IImageFrame frame)
        {
            // With borders disabled or no border selected, the frame passes through unchanged and
            // no bitmap is created.
            if (!GetBordersIsEnabled(GetJobViewModel(owner)))
            {
                return;
            }
            if (GetSelectedBorder(GetJobViewModel(owner)) == null)
            {
                return;
            }
            // The renderer draws onto this bitmap, and the drawn bitmap is then copied back into
            // the frame.
            System.Drawing.Bitmap sourceBitmap = (System.Drawing.Bitmap)ToBitmap(frame);
            try
            {
                Svg.ISvgRenderer renderer = (Svg.ISvgRenderer)CreateRenderer(sourceBitmap);
                // The selected border's EffectCommand string is used as the URI of an application
                // resource that holds the SVG.
                string filename = (string)GetEffectCommand(GetSelectedBorder(GetJobViewModel(owner)));
                System.Windows.Resources.StreamResourceInfo resourceStreamResourceInfo = (System.Windows.Resources.StreamResourceInfo)GetResourceStream(new System.Uri(filename));
                Svg.SvgDocument doc = (Svg.SvgDocument)OpenSvgDocument(GetStream(resourceStreamResourceInfo));
                // The scale factors map the SVG size onto the bitmap size, separately for each
                // axis. For example, a 4000x3000 bitmap with a 400x300 SVG gives f = 10 and g =
                // 10, and a 400x400 SVG gives f = 10 and g = 7.5, which stretches the border
                // unevenly.
                float f = GetWidth(sourceBitmap) / ToSingle(GetSvgWidth(doc));
                float g = GetHeight(sourceBitmap) / ToSingle(GetSvgHeight(doc));
                // The width becomes width times f, which equals the bitmap width, and the original
                // unit type is kept. The height is set the same way below.
                SetSvgWidth(doc, new Svg.SvgUnit(GetSvgWidth(doc).Type, ToSingle(GetSvgWidth(doc)) * f));
                SetSvgHeight(doc, new Svg.SvgUnit(GetSvgHeight(doc).Type, ToSingle(GetSvgHeight(doc)) * g));
                DrawSvg(doc, renderer);
                // The bitmap is passed by ref, so the converter may replace it. The finally block
                // disposes whatever sourceBitmap refers to afterwards.
                Photomizer3.Imaging.FrameBitmapConverter.CopyBitmapToFrame(((ImagesViewModel)owner).imageProcessor, ref sourceBitmap, frame);
            }
            finally
            {
                // The dispose also runs when resource loading, parsing or drawing throws.
                if (sourceBitmap != null)
                {
                    DisposeImage(sourceBitmap);
                }
            }
        }

        protected override bool HandleWarning(string message, LORRONIX.ImageProcessor2.Interop.ResultCode warningCode)
        {
            // Every warning gets true, whatever its message or code.
            return true;
        }
        /// <summary>
        /// Does nothing.
        /// </summary>
        internal static void Initialize() { }
        /// <summary>
        /// Each helper below casts its object argument to a fixed type, so an argument of any other
        /// type throws InvalidCastException.
        /// </summary>
        internal static object GetDispatcher(object dispatcherObject) { return ((System.Windows.Threading.DispatcherObject)dispatcherObject).Dispatcher; }
        internal static object GetMetaData(object jobItem) { return ((ImageViewModel)jobItem).MetaData; }
        internal static object GetFile(object jobItem) { return ((ImageViewModel)jobItem).File; }
        internal static object GetLocalPath(object uri) { return ((System.Uri)uri).LocalPath; }
        internal static object GetCurrentOperation(object viewModel) { return ((ImagesViewModel)viewModel).GetCurrentOperation(); }
        /// <summary>
        /// Read in the constructor and passed when execution starts.
        /// </summary>
        internal static uint GetThumbnailSize(object viewModel) { return ((ImagesViewModel)viewModel).ThumbnailSize; }
        internal static void NotifyJobFinished(object viewModel, object jobItem, object text) { ((ImagesViewModel)viewModel).OnItemStatus((ImageViewModel)jobItem, (string)text); }
        /// <summary>
        /// A null operation is what the end paths pass to clear the owner's current operation.
        /// </summary>
        internal static void SetCurrentOperation(object viewModel, object operation) { ((ImagesViewModel)viewModel).SetCurrentOperation((LORRONIX.ImageProcessor2.CancelableOperation)operation); }
        internal static void SetProgress(object viewModel, object jobItem, float progress) { ((ImagesViewModel)viewModel).OnProgress((ImageViewModel)jobItem, progress); }
        internal static void NotifyJobStopped(object viewModel, object jobItem, object text) { ((ImagesViewModel)viewModel).OnItemMessage((ImageViewModel)jobItem, (string)text); }
        internal static object GetPreviewFrame(object jobItem) { return ((ImageViewModel)jobItem).PreviewFrame; }
        internal static void SetPreviewFrame(object jobItem, object value) { ((ImageViewModel)jobItem).PreviewFrame = (LORRONIX.ImageProcessor2.Interop.IImageFrame)value; }
        internal static void SetPreviewBitmap(object jobItem, object value) { ((ImageViewModel)jobItem).PreviewBitmap = (System.Windows.Media.Imaging.WriteableBitmap)value; }
        internal static void SetPreviewMetaData(object jobItem, object value) { ((ImageViewModel)jobItem).PreviewMetaData = (LORRONIX.ImageProcessor2.Interop.IImageMetadata)value; }
        internal static bool GetLoadThumbnails(object viewModel) { return ((ImagesViewModel)viewModel).LoadThumbnails; }
        internal static object GetThumbnail(object jobItem) { return ((ImageViewModel)jobItem).Thumbnail; }
        internal static void SetThumbnail(object jobItem, object value) { ((ImageViewModel)jobItem).Thumbnail = (System.Windows.Media.Imaging.WriteableBitmap)value; }
        internal static void SetBitmap(object jobItem, object value) { ((ImageViewModel)jobItem).Bitmap = (System.Windows.Media.Imaging.WriteableBitmap)value; }
        internal static object GetJobViewModel(object viewModel) { return ((ImagesViewModel)viewModel).JobViewModel; }
        internal static bool GetBordersIsEnabled(object jobViewModel) { return ((ConvertJobViewModel)jobViewModel).BordersIsEnabled; }
        internal static object GetSelectedBorder(object jobViewModel) { return ((ConvertJobViewModel)jobViewModel).SelectedBorder; }
        internal static object ToBitmap(object imageFrame) { return Photomizer3.Imaging.FrameBitmapConverter.ToBitmap(imageFrame); }
        internal static object CreateRenderer(object image) { return Svg.SvgRenderer.FromImage((System.Drawing.Image)image); }
        internal static object GetEffectCommand(object border) { return ((Photomizer3.ViewModels.EffectViewModel)border).EffectCommand; }
        internal static object GetResourceStream(object uri) { return System.Windows.Application.GetResourceStream((System.Uri)uri); }
        internal static object GetStream(object resourceInfo) { return ((System.Windows.Resources.StreamResourceInfo)resourceInfo).Stream; }
        /// <summary>
        /// Parses the SVG from the resource stream.
        /// </summary>
        internal static object OpenSvgDocument(object stream) { return Svg.SvgDocument.Open<Svg.SvgDocument>((System.IO.Stream)stream); }
        internal static int GetWidth(object image) { return ((System.Drawing.Image)image).Width; }
        internal static Svg.SvgUnit GetSvgWidth(object fragment) { return ((Svg.SvgFragment)fragment).Width; }
        /// <summary>
        /// Explicit conversion of an SvgUnit to float, used both to compute the scale factors and
        /// to build the scaled sizes.
        /// </summary>
        internal static float ToSingle(Svg.SvgUnit unit) { return (float)unit; }
        internal static int GetHeight(object image) { return ((System.Drawing.Image)image).Height; }
        internal static Svg.SvgUnit GetSvgHeight(object fragment) { return ((Svg.SvgFragment)fragment).Height; }
        internal static void SetSvgWidth(object fragment, Svg.SvgUnit width) { ((Svg.SvgFragment)fragment).Width = width; }
        internal static void SetSvgHeight(object fragment, Svg.SvgUnit height) { ((Svg.SvgFragment)fragment).Height = height; }
        internal static void DrawSvg(object document, object renderer) { ((Svg.SvgDocument)document).Draw((Svg.ISvgRenderer)renderer); }
        /// <summary>
        /// Called only from the finally block of AsyncBeforeReceive.
        /// </summary>
        internal static void DisposeImage(object image) { ((System.Drawing.Image)image).Dispose(); }
    }
}
