/*
 * Shows the current image twice, as an original and a processed preview, in two scroll viewers
 * kept in sync, with zoom, panning, a split-view mask and selection tools for cut, red-eye and
 * tilt-shift. Wheel, slider and button zooms set a shared scale on both scale transforms.
 * ScrollChanged then moves the offset back to an anchor held in ScrollPosPrev or ScrollPosOrg, and
 * copies each viewer's offset to the other. Mouse handlers pan both viewers together, or, while
 * cut is active on the view model, draw a rubber-band rectangle that becomes pixel cut values. The
 * Enable methods lay a SelectionCanvas over the preview and turn off panning until ResetSelection
 * turns it back on; the selection callbacks map preview coordinates back to image pixels and write
 * them to the convert job.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using Photomizer3.Selection;
using PhotoMizer3.Main;
using PhotoMizer3.Images;
using PhotoMizer3.ViewModel;

namespace PhotoMizer3.View
{
    /// <summary>
    /// Interaction logic for ImageContextView.xaml
    /// </summary>
    public partial class ImageContextView : UserControl
    {
        /// <summary>
        /// Ratio of Bitmap.Width to Bitmap.PixelWidth, set when the zoom is reset for a new image.
        /// It divides the zoom button step, so a ratio of 0.5 doubles the step from 0.01 to 0.02.
        /// </summary>
        public double ScaleCorrection { get { return scaleCorrection; } }

        /// <summary>
        /// Centre of the original viewport in scrollGridOriginal coordinates, recorded after each
        /// scroll and slider change. When the extent changes and no wheel anchor is pending, the
        /// view is scrolled so this point sits back at the centre.
        /// </summary>
        Point? ScrollPosOrg;
        /// <summary>
        /// Mouse position in scrollGridOriginal recorded just before a wheel zoom. The next extent
        /// change uses it once to keep the point under the cursor, then clears it.
        /// </summary>
        Point? ScrollPosPrev;
        /// <summary>
        /// Last mouse position of a pan drag in scrollSplitOriginal coordinates, or null when no
        /// drag is in progress. It is overwritten on each move, so every move scrolls only by the
        /// distance since the previous event.
        /// </summary>
        Point? DragStartPoint;
        /// <summary>
        /// The selection overlay of the active tool. While it is non-null a selection mode is on,
        /// panning handlers on the preview are detached, and the Enable methods do nothing.
        /// </summary>
        SelectionCanvas MoveSelection;
        Point MoveSelectionStartPos, MoveSelectionCurrentPos;
        /// <summary>
        /// Split position as a fraction of the visible image width, from 0 at the left edge to 1 at
        /// the right; it starts at the middle.
        /// </summary>
        double splitPosition = 0.5;
        bool RedEyeDrawing;
        Point? MouseDownPoint;
        double scaleCorrection = 1;
        /// <summary>
        /// True between the start and the end of a cut drag in UpdateCut. CutRectX and CutRectY
        /// hold the drag's anchor corner in gridImagePreviewWindow coordinates.
        /// </summary>
        bool CutMouseIsDown;
        double CutRectX, CutRectY;

        /// <summary>
        /// The key handler is attached to the application's main window, so Escape works wherever
        /// focus is in that window; Application.Current.MainWindow must already exist when this
        /// control is built.
        /// </summary>
        public ImageContextView()
        {
            // Any exception from InitializeComponent is caught and dropped, so construction still
            // goes on and the key handler is still attached.
            try
            {
                InitializeComponent();
            }
            catch (Exception)
            {
            }

            Application.Current.MainWindow.KeyDown += OnMainWindowKeyDown;
        }

        /// <summary>
        /// Requires the element's RenderTransform to be a TransformGroup that contains a
        /// TranslateTransform; otherwise the cast or First throws.
        /// </summary>
        private TranslateTransform GetTranslateTransform(UIElement element)
        {
            return (TranslateTransform)((TransformGroup)element.RenderTransform).Children.First(tr => tr is TranslateTransform);
        }

        private ScaleTransform GetScaleTransform(UIElement element)
        {
            return (ScaleTransform)((TransformGroup)element.RenderTransform).Children.First(tr => tr is ScaleTransform);
        }

        #region Zoom

        /// <summary>
        /// Rotates a point about the origin by an angle in degrees using the standard rotation
        /// matrix. For example, 90 degrees turns (1, 0) into about (0, 1), with float rounding
        /// leaving a tiny residue in X.
        /// </summary>
        static public System.Drawing.PointF RotatePoint(float angle, System.Drawing.Point pt)
        {
            double theta = angle * Math.PI / 180;

            var cosTheta = (float)Math.Cos(theta);
            var sinTheta = (float)Math.Sin(theta);

            var rotatedPoint = new System.Drawing.PointF(
                pt.X * cosTheta - pt.Y * sinTheta,
                pt.X * sinTheta + pt.Y * cosTheta);

            return rotatedPoint;
        }

        /// <summary>
        /// Zooms by one slider step per wheel notch and keeps the content point under the cursor
        /// still. The absolute position is mouse × scale + offset; after the scale changes, the new
        /// offset is that position minus mouse × new scale. Example: mouse X 100, scale 1, offset
        /// 50 gives 150; at scale 1.5 the new offset is 150 − 150 = 0.
        /// </summary>
        private void OnScrollWheel(object sender, MouseWheelEventArgs e)
        {
            ConvertViewModel model = (ConvertViewModel)this.DataContext;
            if (model == null || model.ImagesViewModel.CurrentImage == null)
                return;

            // Stored before the slider changes, so the extent change it triggers anchors on the
            // cursor rather than on the viewport centre.
            ScrollPosPrev = Mouse.GetPosition(scrollGridOriginal);

            Point point = new Point(scrollSplitOriginal.HorizontalOffset, scrollSplitOriginal.VerticalOffset);
            Point mousePosition = e.GetPosition(originalImage);
            double x = mousePosition.X * sliderScroll.Value + point.X;
            double y = mousePosition.Y * sliderScroll.Value + point.Y;

            // The step size is the slider's Minimum, so one notch at a fitted zoom of 0.25 moves
            // the scale by 0.25; the slider keeps the value inside its range.
            if (e.Delta > 0)
                sliderScroll.Value = sliderScroll.Value + sliderScroll.Minimum;
            else if (e.Delta < 0)
                sliderScroll.Value = sliderScroll.Value - sliderScroll.Minimum;

            if (e.Delta != 0 && MoveSelection != null)
                MoveSelection.UpdateScale(scrollGridPreview);

            point.X = x - mousePosition.X * sliderScroll.Value;
            point.Y = y - mousePosition.Y * sliderScroll.Value;

            // Both viewers get the same offsets so the original and the preview stay aligned.
            scrollSplitOriginal.ScrollToHorizontalOffset(point.X);
            scrollSplitOriginal.ScrollToVerticalOffset(point.Y);
            scrollSplitPreview.ScrollToHorizontalOffset(point.X);
            scrollSplitPreview.ScrollToVerticalOffset(point.Y);

            e.Handled = true;
        }

        private void OnPreviewScrollWheel(object sender, MouseWheelEventArgs e)
        {
            OnScrollWheel(sender, e);
        }

        /// <summary>
        /// Keeps the zoom anchor in place when the extent changes and
        /// synchronizes the scroll position of the original and the preview.
        /// </summary>
        private void OnScrollviewerScrollChanged(object sender, ScrollChangedEventArgs e)
        {
            // Two cases. When the extent changes (zoom), the offset is moved to put an anchor
            // point back at its target. When only the offset changes (scroll or pan), the new
            // centre is recorded and the other viewer is set to the same offsets.
            if (0 != e.ExtentHeightChange || 0 != e.ExtentWidthChange)
            {
                Point? anchor = null;
                Point? target = null;

                // A pending wheel anchor wins over the stored centre and is used only once. With
                // no wheel anchor, the previously recorded viewport centre is brought back to the
                // current centre.
                if (ScrollPosPrev.HasValue)
                {
                    anchor = ScrollPosPrev;
                    target = Mouse.GetPosition(scrollGridOriginal);
                    ScrollPosPrev = null;
                }
                else if (ScrollPosOrg.HasValue)
                {
                    Point center = new Point(scrollSplitOriginal.ViewportWidth / 2, scrollSplitOriginal.ViewportHeight / 2);
                    Point centerOnGrid = scrollSplitOriginal.TranslatePoint(center, scrollGridOriginal);
                    anchor = ScrollPosOrg;
                    target = centerOnGrid;
                }

                if (anchor.HasValue)
                {
                    double deltaX = target.Value.X - anchor.Value.X;
                    double deltaY = target.Value.Y - anchor.Value.Y;
                    // Converts a shift measured in grid units into scroll units. Example: grid
                    // ActualWidth 1000 and extent 2000 give a factor of 2, so a 10-unit shift
                    // moves the offset by 20.
                    double scaleX = e.ExtentWidth / scrollGridOriginal.ActualWidth;
                    double scaleY = e.ExtentHeight / scrollGridOriginal.ActualHeight;
                    double offsetX = scrollSplitOriginal.HorizontalOffset - deltaX * scaleX;
                    double offsetY = scrollSplitOriginal.VerticalOffset - deltaY * scaleY;

                    // Zero extent and zero grid size give 0/0; the NaN offset is dropped rather
                    // than passed to the viewers.
                    if (double.IsNaN(offsetX) || double.IsNaN(offsetY))
                        return;

                    scrollSplitOriginal.ScrollToHorizontalOffset(offsetX);
                    scrollSplitOriginal.ScrollToVerticalOffset(offsetY);
                    scrollSplitPreview.ScrollToHorizontalOffset(offsetX);
                    scrollSplitPreview.ScrollToVerticalOffset(offsetY);
                }
            }
            else if (0 != e.HorizontalChange || 0 != e.VerticalChange)
            {
                Point center = new Point(scrollSplitOriginal.ViewportWidth / 2, scrollSplitOriginal.ViewportHeight / 2);
                // Recorded on every plain scroll so a later zoom keeps this centre in place.
                ScrollPosOrg = scrollSplitOriginal.TranslatePoint(center, scrollGridOriginal);

                // The sender's offsets are copied to the other viewer. The echo event that follows
                // carries the same offsets back, so the two stay equal.
                if (sender == scrollSplitPreview)
                {
                    scrollSplitOriginal.ScrollToVerticalOffset(e.VerticalOffset);
                    scrollSplitOriginal.ScrollToHorizontalOffset(e.HorizontalOffset);
                }
                else
                {
                    scrollSplitPreview.ScrollToVerticalOffset(e.VerticalOffset);
                    scrollSplitPreview.ScrollToHorizontalOffset(e.HorizontalOffset);
                }
            }

            // The mask's edge depends on the horizontal offset and the extent width, so either
            // change requires a redraw.
            if (0 != e.HorizontalChange || 0 != e.ExtentWidthChange)
                UpdateSplitView();
        }

        private void OnPreviewScrollChanged(object sender, ScrollChangedEventArgs e)
        {
            OnScrollviewerScrollChanged(sender, e);
        }

        #endregion

        #region Split view

        /// <summary>
        /// Hides the preview to the left of the split line with a hard-edged horizontal opacity
        /// mask and centres the slider button on that line. A negative position keeps the stored
        /// splitPosition. In toggle mode, or without a model, the mask is cleared and the preview
        /// shows in full.
        /// </summary>
        private void UpdateSplitView(double position = -1)
        {
            ConvertViewModel model = (ConvertViewModel)this.DataContext;
            if (model == null || model.MainVM.ConvertViewModel.IsToggleVisible)
            {
                scrollGridPreview.OpacityMask = null;
                return;
            }

            if (position >= 0.0)
                splitPosition = position;

            // When the image is narrower than the viewport it is centred, so the line is measured
            // from `left`. Example: viewport 1000 and extent 600 give left 200 and visibleWidth
            // 600, and a split of 0.5 puts the button centre at 500.
            double visibleWidth = Math.Min(scrollSplitPreview.ExtentWidth, scrollSplitPreview.ViewportWidth);
            double left = (scrollSplitPreview.ViewportWidth - visibleWidth) / 2;

            Thickness margin = button_SplitViewSlider.Margin;
            margin.Left = left + splitPosition * visibleWidth - button_SplitViewSlider.ActualWidth / 2.0;
            button_SplitViewSlider.Margin = margin;

            var stops = new GradientStopCollection();
            // The mask spans the whole extent, so the split point is turned into a fraction of it.
            // Example: content offset 200, split 0.5 of 800 visible, extent 2000 gives (200 + 400)
            // / 2000 = 0.3.
            double relativeOffset = (scrollSplitPreview.ContentHorizontalOffset + splitPosition * visibleWidth) / scrollSplitPreview.ExtentWidth;
            stops.Add(new GradientStop(Colors.Transparent, 0.0));
            stops.Add(new GradientStop(Colors.White, 1.0001));
            // Two stops at the same offset make a hard step, transparent on the left and white
            // (opaque) on the right, with no gradient between them.
            stops.Add(new GradientStop(Colors.Transparent, relativeOffset));
            stops.Add(new GradientStop(Colors.White, relativeOffset));
            scrollGridPreview.OpacityMask = new LinearGradientBrush(stops, 0.0);
        }

        /// <summary>
        /// Clamps the cursor to the visible image span and turns it into a split fraction, but only
        /// while the left button is held. Example: left 200, visibleWidth 600, cursor at 350 gives
        /// (350 − 200) / 600 = 0.25.
        /// </summary>
        private void OnSplitterMouseMove(object sender, MouseEventArgs e)
        {
            double visibleWidth = Math.Min(scrollSplitPreview.ExtentWidth, scrollSplitPreview.ViewportWidth);
            double left = (scrollSplitPreview.ViewportWidth - visibleWidth) / 2;
            double x = e.GetPosition(scrollSplitPreview).X;

            if (x < left)
                x = left;
            if (x > scrollSplitPreview.ViewportWidth - left)
                x = scrollSplitPreview.ViewportWidth - left;

            if (e.LeftButton == MouseButtonState.Pressed)
                UpdateSplitView((x - left) / visibleWidth);
        }

        private void OnSplitterMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
        }

        /// <summary>
        /// Redraws the split view at the stored split position, for example after the view model
        /// changes between toggle and split mode.
        /// </summary>
        public void ResetModeSettings(bool split)
        {
            UpdateSplitView();
        }

        #endregion

        #region Event Handlers

        private void OnGridLoaded(object sender, RoutedEventArgs e)
        {
            // Starts with the split in the middle once the grid is laid out.
            UpdateSplitView(0.5);
        }

        private void OnGridSizeChanged(object sender, SizeChangedEventArgs e)
        {
        }

        private void OnGridLayoutUpdated(object sender, EventArgs e)
        {
            // Runs after every layout pass so the button and the mask follow size and scroll
            // changes.
            UpdateSplitView();
        }

        private void OnGridSearchingVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
        }

        /// <summary>
        /// Ends a pan drag: the cursors go back to arrows, any mouse capture is released, and
        /// DragStartPoint is cleared so later moves no longer scroll.
        /// </summary>
        private void OnMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (originalImage.Source != null)
            {
                scrollSplitOriginal.Cursor = Cursors.Arrow;
                scrollSplitPreview.Cursor = Cursors.Arrow;
            }

            if (scrollSplitOriginal.IsMouseCaptured)
                scrollSplitOriginal.ReleaseMouseCapture();
            if (scrollSplitPreview.IsMouseCaptured)
                scrollSplitPreview.ReleaseMouseCapture();

            DragStartPoint = null;
            DrawRedEyeMarker(false, true, false);
        }

        private void OnPreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            OnMouseLeftButtonUp(sender, e);
        }

        /// <summary>
        /// Starts a pan drag when the press lands inside the original viewport, or else inside the
        /// preview viewport. Both branches store the start point in scrollSplitOriginal
        /// coordinates, which OnScrollMouseMove also uses, so the deltas are comparable.
        /// </summary>
        private void OnMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            Point originalPosition = e.GetPosition(scrollSplitOriginal);
            Point previewPosition = e.GetPosition(scrollSplitPreview);

            if (originalPosition.X <= scrollSplitOriginal.ViewportWidth && originalPosition.Y < scrollSplitOriginal.ViewportHeight)
            {
                if (originalImage.Source != null)
                {
                    scrollSplitOriginal.Cursor = Cursors.SizeAll;
                    scrollSplitPreview.Cursor = Cursors.SizeAll;
                }

                DragStartPoint = originalPosition;
                Mouse.Capture(scrollSplitOriginal);
                Mouse.Capture(scrollSplitPreview);
            }
            else if (previewPosition.X <= scrollSplitPreview.ViewportWidth && previewPosition.Y < scrollSplitPreview.ViewportHeight)
            {
                scrollSplitOriginal.Cursor = Cursors.SizeAll;
                scrollSplitPreview.Cursor = Cursors.SizeAll;

                DragStartPoint = originalPosition;
                Mouse.Capture(scrollSplitOriginal);
                Mouse.Capture(scrollSplitPreview);
            }

            // The red-eye marker is told about every press, whether or not a pan started.
            DrawRedEyeMarker(true, false, false);
        }

        private void OnPreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            OnMouseLeftButtonDown(sender, e);
        }

        /// <summary>
        /// Scrolls both viewers against the mouse movement, so the content follows the cursor. The
        /// stored point moves with each event so the deltas add up to the total drag.
        /// </summary>
        private void OnScrollMouseMove(object sender, MouseEventArgs e)
        {
            if (DragStartPoint.HasValue)
            {
                Point movePosition = e.GetPosition(scrollSplitOriginal);
                double deltaX = movePosition.X - DragStartPoint.Value.X;
                double deltaY = movePosition.Y - DragStartPoint.Value.Y;
                DragStartPoint = movePosition;

                scrollSplitOriginal.ScrollToHorizontalOffset(scrollSplitOriginal.HorizontalOffset - deltaX);
                scrollSplitOriginal.ScrollToVerticalOffset(scrollSplitOriginal.VerticalOffset - deltaY);
                scrollSplitPreview.ScrollToHorizontalOffset(scrollSplitOriginal.HorizontalOffset - deltaX);
                scrollSplitPreview.ScrollToVerticalOffset(scrollSplitOriginal.VerticalOffset - deltaY);
            }

            DrawRedEyeMarker(false, false, true);
        }

        private void OnPreviewMouseMove(object sender, MouseEventArgs e)
        {
            OnScrollMouseMove(sender, e);
        }

        /// <summary>
        /// A resize fits the image again only when the zoom is still at its fitted level; otherwise
        /// the zoom stays and only the slider range is recalculated.
        /// </summary>
        private void OnScrollSizeChanged(object sender, SizeChangedEventArgs e)
        {
            ResetZoomScale(false, false);
        }

        private void OnPreviewSizeChanged(object sender, SizeChangedEventArgs e)
        {
            OnScrollSizeChanged(sender, e);
        }

        /// <summary>
        /// A held button starts or extends a cut drag. A released button ends any running cut drag,
        /// so the drag also ends on the first move after a release that happened elsewhere.
        /// </summary>
        private void OnUserControlMouseMove(object sender, MouseEventArgs e)
        {
            Point position = e.GetPosition(gridImagePreviewWindow);
            double x = position.X;
            double y = position.Y;

            if (e.LeftButton == MouseButtonState.Pressed)
                UpdateCut(x, y, false);
            else if (e.LeftButton == MouseButtonState.Released)
                UpdateCut(x, y, true);
        }

        private void OnUserControlMouseUp(object sender, MouseButtonEventArgs e)
        {
            Point position = e.GetPosition(gridImagePreviewWindow);
            double x = position.X;
            double y = position.Y;

            if (e.LeftButton == MouseButtonState.Released)
                UpdateCut(x, y, true);
        }

        private void OnUserControlKey(object sender, KeyEventArgs e)
        {
        }

        /// <summary>
        /// Escape leaves the active selection mode and turns panning on again.
        /// </summary>
        private void OnMainWindowKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape && MoveSelection != null)
                ResetSelection();
        }

        #endregion

        #region Slider

        /// <summary>
        /// Applies the slider value to both scale transforms and records the viewport centre. The
        /// extent change this causes then keeps that centre in place, unless the wheel handler has
        /// already set ScrollPosPrev.
        /// </summary>
        private void OnSliderValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            originalScaleTransform.ScaleX = e.NewValue;
            originalScaleTransform.ScaleY = e.NewValue;
            previewScaleTransform.ScaleX = e.NewValue;
            previewScaleTransform.ScaleY = e.NewValue;
            var zoomCenter = new Point(scrollSplitOriginal.ViewportWidth / 2, scrollSplitOriginal.ViewportHeight / 2);
            ScrollPosOrg = scrollSplitOriginal.TranslatePoint(zoomCenter, scrollGridOriginal);
        }

        /// <summary>
        /// Zoom is the fitted scale plus one tenth of the view model's SliderValue. Example: an
        /// 800×600 area and a 1600×900 bitmap fit at min(0.5, 0.667) = 0.5, and a SliderValue of 5
        /// gives 1.0. The DataContext must be set when this runs.
        /// </summary>
        private void OnZoomValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            ConvertViewModel model = (ConvertViewModel)this.DataContext;
            if (model.ImagesViewModel != null && model.ImagesViewModel.CurrentImage != null && model.ImagesViewModel.CurrentImage.Bitmap != null)
            {
                double zoom = model.SliderValue / 10d;
                double scaleX = model.ScrollActualWidth / model.ImagesViewModel.CurrentImage.Bitmap.Width;
                double scaleY = model.ScrollActualHeight / model.ImagesViewModel.CurrentImage.Bitmap.Height;
                double fitScale = Math.Min(scaleX, scaleY);
                model.ScaleX = fitScale + zoom;
                model.ScaleY = fitScale + zoom;

                Point position = Mouse.GetPosition(scrollSplitOriginal);
                scrollSplitOriginal.ScrollToHorizontalOffset(position.X);
                scrollSplitOriginal.ScrollToVerticalOffset(position.Y);
                scrollSplitPreview.ScrollToHorizontalOffset(position.X);
                scrollSplitPreview.ScrollToVerticalOffset(position.Y);
            }
        }

        /// <summary>
        /// Step of 1 / ScaleCorrection / 100, which is 0.01 at a correction of 1; the slider keeps
        /// the result within its range.
        /// </summary>
        private void OnZoomInClick(object sender, RoutedEventArgs e)
        {
            sliderScroll.Value += 1 / ScaleCorrection / 100;
            // The selection overlay is rescaled so it stays over the same image area.
            if (MoveSelection != null)
                MoveSelection.UpdateScale(scrollGridPreview);
        }

        private void OnZoomOutClick(object sender, RoutedEventArgs e)
        {
            sliderScroll.Value -= 1 / ScaleCorrection / 100;
            if (MoveSelection != null)
                MoveSelection.UpdateScale(scrollGridPreview);
        }

        /// <summary>
        /// Fits the image into the view and sets the zoom range of the slider.
        /// </summary>
        public void ResetZoomScale(bool bNewImage = false, bool bImageResized = false)
        {
            ConvertViewModel model = (ConvertViewModel)this.DataContext;
            if (model == null || model.ImagesViewModel.CurrentImage == null || model.ImagesViewModel.CurrentImage.Bitmap == null)
                return;

            var image = model.ImagesViewModel.CurrentImage;
            var job = model.MainVM.ConvertJobViewModel;
            // A Minimum of 0 means the range has never been set; Value equal to Minimum means the
            // user has not zoomed in past the fit.
            bool isInitialZoom = sliderScroll.Minimum == sliderScroll.Value || sliderScroll.Minimum == 0;

            if (isInitialZoom || bNewImage || bImageResized)
            {
                double imageWidth = image.Bitmap.Width;
                double imageHeight = image.Bitmap.Height;

                // A resize in the job changes the size the preview will have. PERCENT scales by
                // the percentages. PIXEL scales by the target size over the metadata size. Any
                // other mode uses the metadata size.
                if (bImageResized && job.IsResizeEnabled)
                {
                    if (job.ResizeParams == IP2ViewModel.IP2RESIZEPARAMS.PERCENT)
                    {
                        imageWidth *= job.ResizeScaleWidth / 100d;
                        imageHeight *= job.ResizeScaleHeight / 100d;
                    }
                    else if (job.ResizeParams == IP2ViewModel.IP2RESIZEPARAMS.PIXEL)
                    {
                        imageWidth *= job.ResizeScaleWidth / double.Parse(image.MetaWidth.ToString());
                        imageHeight *= job.ResizeScaleHeight / double.Parse(image.MetaHeight.ToString());
                    }
                    else
                    {
                        imageWidth = double.Parse(image.MetaWidth.ToString());
                        imageHeight = double.Parse(image.MetaHeight.ToString());
                    }
                }

                // Example: an 800×600 viewport and a 2000×1000 image give min(0.4, 0.6) = 0.4.
                double zoomScaleWidth = scrollSplitOriginal.ActualWidth / imageWidth;
                double zoomScaleHeight = scrollSplitOriginal.ActualHeight / imageHeight;
                double zoom = Math.Min(zoomScaleWidth, zoomScaleHeight);

                double metaWidth;
                if (double.TryParse(image.MetaWidth.ToString(), out metaWidth))
                    scaleCorrection = image.Bitmap.Width / image.Bitmap.PixelWidth;

                // The lower bound is the fit or 1, whichever is smaller, and the upper bound is 18
                // times the fit. In the example this gives 0.4 to 7.2, starting at 0.4.
                sliderScroll.Minimum = Math.Min(zoom, 1d);
                sliderScroll.Maximum = zoom * 18d;
                sliderScroll.Value = zoom;
                originalScaleTransform.ScaleX = zoom;
                originalScaleTransform.ScaleY = zoom;
                previewScaleTransform.ScaleX = zoom;
                previewScaleTransform.ScaleY = zoom;
            }
            else if (sliderScroll.Value > sliderScroll.Minimum)
            {
                double imageWidth = image.Bitmap.Width;
                double imageHeight = image.Bitmap.Height;
                // The current zoom is kept; the fit below only moves the bounds.
                double zoom = sliderScroll.Value;

                // This branch applies the resize whenever it is enabled. Any mode other than
                // PERCENT uses the metadata size, so it has no separate PIXEL case.
                if (job.IsResizeEnabled)
                {
                    if (job.ResizeParams == IP2ViewModel.IP2RESIZEPARAMS.PERCENT)
                    {
                        imageWidth *= job.ResizeScaleWidth / 100d;
                        imageHeight *= job.ResizeScaleHeight / 100d;
                    }
                    else
                    {
                        imageWidth = double.Parse(image.MetaWidth.ToString());
                        imageHeight = double.Parse(image.MetaHeight.ToString());
                    }
                }

                double zoomScaleWidth = scrollSplitOriginal.ActualWidth / imageWidth;
                double zoomScaleHeight = scrollSplitOriginal.ActualHeight / imageHeight;
                double fitZoom = Math.Min(zoomScaleWidth, zoomScaleHeight);

                // Minimum and Maximum are set before Value, so the slider checks the kept zoom
                // against the new bounds.
                sliderScroll.Minimum = Math.Min(fitZoom, 1d);
                sliderScroll.Maximum = fitZoom * 18d;
                sliderScroll.Value = zoom;
                originalScaleTransform.ScaleX = zoom;
                originalScaleTransform.ScaleY = zoom;
                previewScaleTransform.ScaleX = zoom;
                previewScaleTransform.ScaleY = zoom;
            }

            if (MoveSelection != null)
                MoveSelection.UpdateScale(scrollGridPreview);
        }

        #endregion

        #region Cut

        /// <summary>
        /// A state machine driven by mouse events, active only while CutIsActive is set. The first
        /// call with the button held anchors a zero-size rectangle. Later calls stretch it from the
        /// anchor. A call with isMouseUp after a drag hides the rectangle and sends the cut to the
        /// job. Calls with isMouseUp outside a drag return at the CutMouseIsDown check.
        /// </summary>
        private void UpdateCut(double x = 0, double y = 0, bool isMouseUp = false)
        {
            ConvertViewModel model = (ConvertViewModel)this.DataContext;
            if (!model.CutIsActive)
                return;

            if (!CutMouseIsDown && !isMouseUp)
            {
                CutMouseIsDown = true;
                cutRectangle.HorizontalAlignment = HorizontalAlignment.Left;
                cutRectangle.VerticalAlignment = VerticalAlignment.Top;
                CutRectX = x;
                CutRectY = y;

                Thickness margin = cutRectangle.Margin;
                // An anchor outside the grid falls back to 0 on that axis.
                if (CutRectX < 0 || CutRectX > gridImagePreviewWindow.ActualWidth)
                    CutRectX = 0;
                if (CutRectY < 0 || CutRectY > gridImagePreviewWindow.ActualHeight)
                    CutRectY = 0;
                margin.Left = CutRectX;
                margin.Top = CutRectY;
                cutRectangle.Width = 0;
                cutRectangle.Height = 0;
                cutRectangle.Margin = margin;
                cutRectangle.Visibility = Visibility.Visible;
            }

            if (CutMouseIsDown && isMouseUp)
            {
                CutMouseIsDown = false;
                cutRectangle.HorizontalAlignment = HorizontalAlignment.Left;
                cutRectangle.VerticalAlignment = VerticalAlignment.Top;
                cutRectangle.Width = 0;
                cutRectangle.Height = 0;
                cutRectangle.Visibility = Visibility.Hidden;

                // ActualWidth and ActualHeight keep the last laid-out size until the next layout
                // pass. So the rectangle dragged is measured even though Width and Height were
                // just set to zero.
                Point cutTopLeft = cutRectangle.PointToScreen(new Point(0, 0));
                Point cutBottomRight = cutRectangle.PointToScreen(new Point(cutRectangle.ActualWidth, cutRectangle.ActualHeight));
                Point imageTopLeft = previewImage.PointToScreen(new Point(0, 0));
                Point imageBottomRight = previewImage.PointToScreen(new Point(previewImage.ActualWidth, previewImage.ActualHeight));
                Point imageExtent = new Point(imageBottomRight.X - imageTopLeft.X, imageBottomRight.Y - imageTopLeft.Y);

                // Edges are taken as percentages of the preview image on screen, so zoom and
                // scroll do not matter. Example: image 400 px wide on screen, cut starting 100 px
                // from its left edge gives 25%.
                double left = 100d * (cutTopLeft.X - imageTopLeft.X) / imageExtent.X;
                double top = 100d * (cutTopLeft.Y - imageTopLeft.Y) / imageExtent.Y;
                double right = 100d * (cutBottomRight.X - imageTopLeft.X) / imageExtent.X;
                double bottom = 100d * (cutBottomRight.Y - imageTopLeft.Y) / imageExtent.Y;

                var currentImage = MainViewModel.MainVM.ConvertViewModel.ImagesViewModel.CurrentImage;
                // The percentages are scaled to the metadata size: 25% of a 2000-pixel width gives
                // a CutX of 500. If the image has zero extent on screen the values become infinite
                // or NaN, and the checked casts throw OverflowException.
                uint imageHeight = uint.Parse(currentImage.MetaHeight.ToString());
                uint imageWidth = uint.Parse(currentImage.MetaWidth.ToString());

                MainViewModel.MainVM.ConvertJobViewModel.SetCut(
                    checked((int)(left * imageWidth / 100d)),
                    checked((int)(top * imageHeight / 100d)),
                    checked((int)((right - left) * imageWidth / 100d)),
                    checked((int)((bottom - top) * imageHeight / 100d)));
            }

            // Only a running drag reaches the resizing below; the rectangle is resized only while
            // the cursor is inside the grid, so outside it keeps its last size.
            if (!CutMouseIsDown)
                return;

            Thickness cutMargin = cutRectangle.Margin;

            if (x >= CutRectX && x <= gridImagePreviewWindow.ActualWidth)
            {
                cutMargin.Left = CutRectX;
                cutRectangle.Width = x - cutMargin.Left;
            }

            if (y >= CutRectY && y <= gridImagePreviewWindow.ActualHeight)
            {
                cutMargin.Top = CutRectY;
                cutRectangle.Height = y - cutMargin.Top;
            }

            // When dragging left of or above the anchor, the margin moves to the cursor and the
            // size is measured back to the anchor. The rectangle therefore never has a negative
            // width or height.
            if (x < CutRectX && x >= 0)
            {
                cutMargin.Left = x;
                cutRectangle.Width = CutRectX - x;
            }

            if (y < CutRectY && y >= 0)
            {
                cutMargin.Top = y;
                cutRectangle.Height = CutRectY - y;
            }

            cutRectangle.Margin = cutMargin;
        }

        #endregion

        #region Red eyes

        /// <summary>
        /// Works in two steps while RedEyeDrawing is set. A press records MouseDownPoint in
        /// originalImage coordinates. Later calls with only mouseMove set fill an ellipse at that
        /// point, sized by the difference between the start point and the cursor. Up and down calls
        /// never draw.
        /// </summary>
        private void DrawRedEyeMarker(bool mouseDown = false, bool mouseUp = false, bool mouseMove = false)
        {
            if (RedEyeDrawing && MouseDownPoint.HasValue)
            {
                if (!mouseMove || mouseDown || mouseUp)
                    return;

                using (System.Drawing.Graphics graphics = System.Drawing.Graphics.FromImage(MainWindow.ConvertWpfImageToImage(originalImage)))
                using (var brush = new System.Drawing.SolidBrush(System.Drawing.ColorTranslator.FromHtml("")))
                {
                    Point position = Mouse.GetPosition(originalImage);
                    graphics.FillEllipse(brush,
                        checked((int)MouseDownPoint.Value.X),
                        checked((int)MouseDownPoint.Value.Y),
                        checked((int)(MouseDownPoint.Value.X - position.X)),
                        checked((int)(MouseDownPoint.Value.Y - position.Y)));
                }
            }
            else if (RedEyeDrawing && mouseDown)
            {
                MouseDownPoint = Mouse.GetPosition(originalImage);
            }
        }

        #endregion

        #region Selection

        /// <summary>
        /// One selection mode at a time: the call does nothing while a selection is active. The
        /// preview's pan handlers are detached so drags reach the canvas. ResetSelection attaches
        /// them again, keeping the pairs balanced.
        /// </summary>
        public void EnableTiltShift()
        {
            if (MoveSelection != null)
                return;

            scrollSplitOriginal.Cursor = Cursors.Cross;
            scrollSplitPreview.Cursor = Cursors.Cross;
            scrollSplitPreview.MouseMove -= new MouseEventHandler(this.OnPreviewMouseMove);
            scrollSplitPreview.PreviewMouseLeftButtonDown -= new MouseButtonEventHandler(this.OnPreviewMouseLeftButtonDown);
            scrollSplitPreview.MouseLeftButtonUp -= new MouseButtonEventHandler(this.OnPreviewMouseLeftButtonUp);

            MoveSelection = new SelectionCanvas(SelectionCanvas.SELECTION_TYPE.RECT, scrollGridPreview);
            MoveSelection.Background = Brushes.Transparent;
            MoveSelection.Visibility = Visibility.Visible;
            MoveSelection.SetRectangleSelectedHandler(new SelectionCanvas.RectangleSelectedHandler(OnTiltShiftSelected));
            // The canvas is sized to the preview grid as it is now; later zooms reach it through
            // UpdateScale.
            MoveSelection.Width = scrollGridPreview.ActualWidth;
            MoveSelection.Height = scrollGridPreview.ActualHeight;
            scrollGridPreview.Children.Add(MoveSelection);
        }

        /// <summary>
        /// Same setup as tilt-shift, but with an ellipse selection whose result goes to
        /// OnRedEyeSelected.
        /// </summary>
        public void EnableRedEyes()
        {
            if (MoveSelection != null)
                return;

            scrollSplitOriginal.Cursor = Cursors.Cross;
            scrollSplitPreview.Cursor = Cursors.Cross;
            scrollSplitPreview.MouseMove -= new MouseEventHandler(this.OnPreviewMouseMove);
            scrollSplitPreview.PreviewMouseLeftButtonDown -= new MouseButtonEventHandler(this.OnPreviewMouseLeftButtonDown);
            scrollSplitPreview.MouseLeftButtonUp -= new MouseButtonEventHandler(this.OnPreviewMouseLeftButtonUp);

            MoveSelection = new SelectionCanvas(SelectionCanvas.SELECTION_TYPE.CIRCLE, scrollGridPreview);
            MoveSelection.Background = Brushes.Transparent;
            MoveSelection.Visibility = Visibility.Visible;
            MoveSelection.SetEllipseSelectedHandler(new SelectionCanvas.EllipseSelectedHandler(OnRedEyeSelected));
            MoveSelection.Width = scrollGridPreview.ActualWidth;
            MoveSelection.Height = scrollGridPreview.ActualHeight;
            scrollGridPreview.Children.Add(MoveSelection);
        }

        /// <summary>
        /// Same setup with a rectangle selection whose result becomes the job's cut in
        /// OnCutSelected.
        /// </summary>
        public void EnableCut()
        {
            if (MoveSelection != null)
                return;

            scrollSplitOriginal.Cursor = Cursors.Cross;
            scrollSplitPreview.Cursor = Cursors.Cross;
            scrollSplitPreview.MouseMove -= new MouseEventHandler(this.OnPreviewMouseMove);
            scrollSplitPreview.PreviewMouseLeftButtonDown -= new MouseButtonEventHandler(this.OnPreviewMouseLeftButtonDown);
            scrollSplitPreview.MouseLeftButtonUp -= new MouseButtonEventHandler(this.OnPreviewMouseLeftButtonUp);

            MoveSelection = new SelectionCanvas(SelectionCanvas.SELECTION_TYPE.RECT, scrollGridPreview);
            MoveSelection.Background = Brushes.Transparent;
            MoveSelection.Visibility = Visibility.Visible;
            MoveSelection.SetRectangleSelectedHandler(new SelectionCanvas.RectangleSelectedHandler(OnCutSelected));
            MoveSelection.Width = scrollGridPreview.ActualWidth;
            MoveSelection.Height = scrollGridPreview.ActualHeight;
            scrollGridPreview.Children.Add(MoveSelection);
        }

        /// <summary>
        /// Returns early when no mode is active, so the handlers are attached again only after an
        /// Enable call detached them. The overlay is removed from the grid before it is disposed.
        /// </summary>
        public void ResetSelection()
        {
            if (MoveSelection == null)
                return;

            scrollSplitOriginal.Cursor = null;
            scrollSplitPreview.Cursor = null;
            scrollSplitPreview.MouseMove += new MouseEventHandler(this.OnPreviewMouseMove);
            scrollSplitPreview.PreviewMouseLeftButtonDown += new MouseButtonEventHandler(this.OnPreviewMouseLeftButtonDown);
            scrollSplitPreview.MouseLeftButtonUp += new MouseButtonEventHandler(this.OnPreviewMouseLeftButtonUp);

            if (scrollGridPreview.Children.Count > 0)
                scrollGridPreview.Children.Remove(MoveSelection);

            MoveSelection.Dispose();
            MoveSelection = null;
        }

        /// <summary>
        /// Converts a selection on the preview into coordinates of the processed image,
        /// taking the preview scale, the rotation and an active cut into account.
        /// </summary>
        private void ConvertSelectionToImage(double left, double top, double width, double height, double displayWidth, double displayHeight,
            out double x, out double y, out double selectionWidth, out double selectionHeight)
        {
            x = left;
            y = top;
            selectionWidth = width;
            selectionHeight = height;

            ConvertViewModel model = (ConvertViewModel)this.DataContext;
            var job = model.MainVM.ConvertJobViewModel;

            uint frameWidth, frameHeight, frameStride;
            LORRONIX.ImageProcessor2.Interop.PixelFormat pixelFormat;
            ((LORRONIX.ImageProcessor2.Interop.IImageFrame)model.MainVM.ImagesViewModel.CurrentImage.PreviewFrame)
                .GetMetrics(out frameWidth, out frameHeight, out frameStride, out pixelFormat);

            int imageWidth = 0;
            int imageHeight = 0;

            // When RotateValue is 0, or 180 with rotation enabled, width and height are used as
            // they are; in every other case they are swapped. An active cut uses the cut size in
            // place of the metadata size.
            if (job.RotateValue == 0 || (job.RotateIsEnabled && job.RotateValue == 180))
            {
                if (job.CutIsEnabled)
                {
                    imageWidth = job.CutWidth;
                    imageHeight = job.CutHeight;
                }
                else
                {
                    imageWidth = int.Parse(model.MainVM.ImagesViewModel.CurrentImage.MetaWidth.ToString());
                    imageHeight = int.Parse(model.MainVM.ImagesViewModel.CurrentImage.MetaHeight.ToString());
                }
            }
            else
            {
                if (job.CutIsEnabled)
                {
                    imageWidth = job.CutHeight;
                    imageHeight = job.CutWidth;
                }
                else
                {
                    imageWidth = int.Parse(model.MainVM.ImagesViewModel.CurrentImage.MetaHeight.ToString());
                    imageHeight = int.Parse(model.MainVM.ImagesViewModel.CurrentImage.MetaWidth.ToString());
                }
            }

            if (model.MainVM.ImagesViewModel.CurrentImage != null)
            {
                // The preview frame width is used when the frame reports one, otherwise the
                // metadata width. If it equals the displayed width, display units are already
                // image pixels.
                int previewWidth = frameWidth > 0u
                    ? checked((int)frameWidth)
                    : int.Parse(model.MainVM.ImagesViewModel.CurrentImage.MetaWidth.ToString());

                if (previewWidth != checked((int)displayWidth))
                {
                    // One factor from the width is used for both axes. Example: a 4000 px image
                    // shown 800 wide gives 5, so a left edge of 100 becomes 500.
                    double scale = imageWidth / displayWidth;
                    x = x * scale;
                    y = y * scale;
                    selectionWidth = selectionWidth * scale;
                    selectionHeight = selectionHeight * scale;
                }
            }

            if (job.RotateIsEnabled && job.RotateValue != 0)
            {
                // Example for 90 degrees: with imageHeight 3000, the point (500, 100) maps to
                // (3000 − 100, 500) = (2900, 500).
                if (job.RotateValue == 90)
                {
                    double previousX = x;
                    x = imageHeight - y;
                    y = previousX;
                }
                else if (job.RotateValue == 180)
                {
                    x = imageWidth - x;
                    y = imageHeight - y;
                }
                else if (job.RotateValue == 270)
                {
                    double previousX = x;
                    x = y;
                    y = imageWidth - previousX;
                }

                // A quarter turn swaps the axes, so the selection's width and height swap too.
                if (job.RotateValue == 270 || job.RotateValue == 90)
                {
                    double previousWidth = selectionWidth;
                    selectionWidth = selectionHeight;
                    selectionHeight = previousWidth;
                }
            }

            // With a cut, the displayed image starts at the cut origin, so that origin is added to
            // get full-image coordinates.
            if (job.CutIsEnabled)
            {
                x = x + job.CutX;
                y = y + job.CutY;
            }
        }

        /// <summary>
        /// Ends red-eye mode first, then stores the converted selection as a red-eye entry whose
        /// radii are half the selection size. It also turns on red-eye processing and its undo.
        /// </summary>
        private void OnRedEyeSelected(object sender, double left, double top, double width, double height, double displayWidth, double displayHeight)
        {
            ConvertViewModel model = (ConvertViewModel)this.DataContext;
            ResetSelection();

            double x = 0;
            double y = 0;
            double selectionWidth = 0;
            double selectionHeight = 0;
            ConvertSelectionToImage(left, top, width, height, displayWidth, displayHeight, out x, out y, out selectionWidth, out selectionHeight);

            var redEye = new ConvertJobViewModel.RedEyeValue();
            redEye.X = x;
            redEye.Y = y;
            redEye.RadiusX = selectionWidth / 2d;
            redEye.RadiusY = selectionHeight / 2d;

            var job = model.MainVM.ConvertJobViewModel;
            job.RedEyesValues.Add(redEye);
            job.RedEyesIsEnabled = true;
            job.RedEyesUndoIsEnabled = true;
        }

        /// <summary>
        /// The job's rectangle is moved back by half the size, so the converted x and y are taken
        /// as the selection's centre. Example: x 500 and width 200 give TiltShiftX 400. Checked
        /// casts throw on values outside the int range.
        /// </summary>
        private void OnTiltShiftSelected(object sender, double left, double top, double width, double height, double displayWidth, double displayHeight)
        {
            ResetSelection();
            ConvertViewModel model = (ConvertViewModel)this.DataContext;

            double x = 0;
            double y = 0;
            double selectionWidth = 0;
            double selectionHeight = 0;
            ConvertSelectionToImage(left, top, width, height, displayWidth, displayHeight, out x, out y, out selectionWidth, out selectionHeight);

            var job = model.MainVM.ConvertJobViewModel;
            job.TiltShiftX = checked((int)(x - selectionWidth / 2d));
            job.TiltShiftY = checked((int)(y - selectionHeight / 2d));
            job.TiltShiftWidth = checked((int)selectionWidth);
            job.TiltShiftHeight = checked((int)selectionHeight);
            job.TiltShiftIsTechnicalEnabled = true;
            job.TiltShiftUndoIsEnabled = true;
        }

        /// <summary>
        /// Same centre-to-corner step as tilt-shift. Note that ConvertSelectionToImage reads the
        /// job's cut state before these assignments, so an existing cut offsets the new one.
        /// </summary>
        private void OnCutSelected(object sender, double left, double top, double width, double height, double displayWidth, double displayHeight)
        {
            ConvertViewModel model = (ConvertViewModel)this.DataContext;
            ResetSelection();

            double x = 0;
            double y = 0;
            double selectionWidth = 0;
            double selectionHeight = 0;
            ConvertSelectionToImage(left, top, width, height, displayWidth, displayHeight, out x, out y, out selectionWidth, out selectionHeight);

            var job = model.MainVM.ConvertJobViewModel;
            job.CutX = checked((int)(x - selectionWidth / 2d));
            job.CutY = checked((int)(y - selectionHeight / 2d));
            job.CutWidth = checked((int)selectionWidth);
            job.CutHeight = checked((int)selectionHeight);
            job.CutIsEnabled = true;
        }

        #endregion
    }
}
