/*
 * Lets the user drag out a rectangle or ellipse with the left mouse button over an image area held
 * in a Grid, and reports the result through events. Pressing records the start point and captures
 * the mouse. Each move sizes and places a single shape on the canvas. Releasing recomputes the
 * same box and raises RectangleSelected or EllipseSelected with its centre, its size and the
 * grid's size. Both mouse handlers treat the difference between the canvas size and the grid size
 * as a margin split evenly on each side, and they keep the box inside it; the control element must
 * be a Grid, since both handlers cast it.
 */
using System;
using System.Linq;
using System.Windows.Controls;
using System.Windows;
using System.Windows.Shapes;
using System.Windows.Media;
using System.Windows.Input;
namespace Photomizer3.Selection
{
    class SelectionCanvas : Canvas, IDisposable
    {
        public readonly object SyncRoot;
        SELECTION_TYPE selectionType;
        /// <summary>
        /// Position in canvas coordinates where the current drag began; it is set only when the
        /// button goes down while capture is not already held.
        /// </summary>
        Point startPoint;
        /// <summary>
        /// Created on the first move of a drag and kept afterwards, so later drags resize and move
        /// this same shape instead of adding new ones.
        /// </summary>
        Shape selectionShape;
        UIElement controlElement;
        public event RectangleSelectedHandler RectangleSelected;
        public event EllipseSelectedHandler EllipseSelected;
        public delegate void RectangleSelectedHandler(object sender, double x, double y, double width, double height, double totalWidth, double totalHeight);
        public delegate void EllipseSelectedHandler(object sender, double x, double y, double width, double height, double totalWidth, double totalHeight);
        public SelectionCanvas(SELECTION_TYPE shapeType, UIElement controlElement)
        {
            selectionType = shapeType;
            this.controlElement = controlElement;
        }
        public void SetRectangleSelectedHandler(RectangleSelectedHandler handler)
        {
            // Handlers accumulate, so registering the same handler twice makes it run twice per
            // selection.
            RectangleSelected += handler;
        }
        public void SetEllipseSelectedHandler(EllipseSelectedHandler handler)
        {
            EllipseSelected += handler;
        }
        public void UpdateScale(Grid grid)
        {
            // Sizing the canvas to the grid makes the margins computed in the mouse handlers zero
            // once layout applies the new size.
            controlElement = grid;
            Width = grid.ActualWidth;
            Height = grid.ActualHeight;
        }
        public void SetControlElement(UIElement element) 
        {
            controlElement = element;
        }
        protected override void OnMouseLeftButtonUp(MouseButtonEventArgs e)
        {
            base.OnMouseLeftButtonUp(e);
            // A click with no movement has created no shape, so capture is simply dropped and no
            // event is raised.
            if (IsMouseCaptured && selectionShape == null)
                ReleaseMouseCapture();
            if (IsMouseCaptured && selectionShape != null)
            {
                ReleaseMouseCapture();
                Point currentPoint = e.GetPosition(this);
                double gridActualWidth = ((Grid)controlElement).ActualWidth;
                double gridActualHeight = ((Grid)controlElement).ActualHeight;
                // x and y are the total spare space around the grid, and half of each is the
                // margin on one side. For example, a canvas 500 wide around a grid 400 wide gives
                // x = 100, so the image spans 50 to 450.
                double x = ActualWidth - gridActualWidth,
                            y = ActualHeight - gridActualHeight,
                            width = Math.Abs(startPoint.X - currentPoint.X),
                            height = Math.Abs(startPoint.Y - currentPoint.Y),
                            markLeft = Math.Min(startPoint.X, currentPoint.X),
                            markTop = Math.Min(startPoint.Y, currentPoint.Y);

                // Left of the margin, the box is pinned to x / 2 and keeps the width the shape
                // already had from the last move, instead of growing into the margin.
                if (currentPoint.X < x / 2)
                {
                    markLeft = x / 2;
                    width = selectionShape.Width;
                }

                // Right of the margin, the box stops at the grid's right edge: with the example
                // above and markLeft 100, width = 500 - 50 - 100 = 350.
                if (currentPoint.X > ActualWidth - (x / 2))
                    width = ActualWidth - x / 2 - markLeft;

                if (currentPoint.Y < y / 2)
                {
                    markTop = y / 2;
                    height = selectionShape.Height;
                }

                if (currentPoint.Y > ActualHeight - (y / 2))
                    height = ActualHeight - y / 2 - markTop;

                if (selectionType == SELECTION_TYPE.RECT)
                {
                    if (RectangleSelected != null)
                        RectangleSelected(this, markLeft + (width / 2), markTop + (height / 2), width, height, gridActualWidth, gridActualHeight);
                }
                else if (selectionType == SELECTION_TYPE.CIRCLE)
                {
                    if (EllipseSelected != null)
                        EllipseSelected(this, markLeft + (width / 2), markTop + (height / 2), width, height, gridActualWidth, gridActualHeight);
                }
            }
        }
        protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e) 
        {
            base.OnMouseLeftButtonDown(e);
            if (!IsMouseCaptured)
            {
                startPoint = e.GetPosition(this);
                // Capture keeps move and release events coming to this canvas while the pointer is
                // outside it, which the edge handling relies on.
                CaptureMouse();
            }
        }
        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (IsMouseCaptured)
            {
                Point currentPoint = e.GetPosition(this);
                double gridActualWidth = ((Grid)controlElement).ActualWidth;
                double gridActualHeight = ((Grid)controlElement).ActualHeight;
                double x = ActualWidth - gridActualWidth,
                            y = ActualHeight - gridActualHeight;

                if (selectionShape == null)
                {
                    if (selectionType == SELECTION_TYPE.RECT)
                        selectionShape = new System.Windows.Shapes.Rectangle();
                    else if (selectionType == SELECTION_TYPE.CIRCLE)
                        selectionShape = new System.Windows.Shapes.Ellipse();
                    selectionShape.Style = new System.Windows.Style();
                    selectionShape.Stroke = System.Windows.Media.Brushes.LightBlue;
                    selectionShape.Fill = (System.Windows.Media.Brush)new BrushConverter().ConvertFromString("#FFFFFF");
                    selectionShape.StrokeThickness = 0.5;
                    Children.Add(selectionShape);
                }

                double width = Math.Abs(startPoint.X - currentPoint.X),
                            height = Math.Abs(startPoint.Y - currentPoint.Y),
                            markLeft = Math.Min(startPoint.X, currentPoint.X),
                            markTop = Math.Min(startPoint.Y, currentPoint.Y);

                // Same clamping as on release, so the drawn shape matches the box reported when
                // the button goes up.
                if (currentPoint.X < x / 2)
                {
                    markLeft = x / 2;
                    width = selectionShape.Width;
                }

                if (currentPoint.X > ActualWidth - (x / 2))
                    width = ActualWidth - x / 2 - markLeft;

                if (currentPoint.Y < y / 2)
                {
                    markTop = y / 2;
                    height = selectionShape.Height;
                }

                if (currentPoint.Y > ActualHeight - (y / 2))
                    height = ActualHeight - y / 2 - markTop;

                selectionShape.Width = width;
                selectionShape.Height = height;
                Canvas.SetLeft(selectionShape, markLeft);
                Canvas.SetTop(selectionShape, markTop);
            }
        }
        public void Dispose() 
        {
            // Only the reference is dropped; the shape object stays among the canvas children.
            if (selectionShape != null)
            {
                selectionShape = null;
            }
        }
        public enum SELECTION_TYPE { RECT = 0, CIRCLE = 1 }
    }
}
