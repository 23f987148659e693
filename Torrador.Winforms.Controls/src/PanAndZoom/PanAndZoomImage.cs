using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using Torrador.Winforms.Controls.Resources;

namespace Torrador.Winforms.Controls.PanAndZoom
{
    /// <summary>
    /// Shows a region of an image stretched over the whole client area, so the control's own size
    /// must keep the image's proportions; the parent panel sizes and centres it.
    /// </summary>
    public class PanAndZoomImage : UserControl
    {
        #region Fields

        private Image _image;
        private ViewPort _viewPort;
        private Point _mouseDownLocation;
        /// <summary>
        /// Fires once, 200 ms after a press on a zoomed view, to switch to the hand cursor; a drag
        /// fires it at once, and release cancels it.
        /// </summary>
        private System.Threading.Timer _cursorTimer;
        /// <summary>
        /// Last mouse position seen during a drag; each move pans only by the distance since this
        /// point, not since the press.
        /// </summary>
        private Point _lastStartLocation;
        /// <summary>
        /// The magnifier cursor, built on the first release and disposed with this control.
        /// </summary>
        private Cursor _magGlassCursor;

        #endregion

        public event EventHandler<ViewPortEventArgs> OnViewPortChanged;

        public PanAndZoomImage()
        {
            InitializeComponent();
            _cursorTimer = new System.Threading.Timer(new TimerCallback(TimerCallHandler));
        }

        #region Properties

        /// <summary>
        /// The image to display.  Cloning the passed image allows the caller to 
        /// manipulate it without it immediately affecting the view.  When manipulations are 
        /// complete, the caller can simply call back to reset the image to see its changes.
        /// </summary>
        public Image Image
        {
            // The previous image is disposed before the new one is cloned, so its reference must
            // not be used after this setter runs. Needs a parent, because the size is fitted to
            // the parent's client area.
            set
            {
                // release any existing resources
                if (_image != null)
                {
                    _image.Dispose();
                    _image = null;
                    Invalidate();
                }

                // If the image is not null, resize and redraw
                if (value != null)
                {
                    // The clone is owned by this control and disposed here or in Dispose; the
                    // caller keeps its own image.
                    _image = value.Clone() as Image;

                    // New set the viewport to the new image dimensions
                    var extents = new Rectangle(0, 0, _image.Width, _image.Height);
                    // A new image always resets the view to the whole picture.
                    _viewPort = new ViewPort(extents);

                    // Adjust to aspect ratio of page
                    ClientSize = AdjustForAspect(_viewPort.Extents, Parent.ClientRectangle).Size;
                    
                    // Redraw
                    Invalidate();
                }
            }
        }

        #endregion

        #region Privates

        /// <summary>
        /// This assures that the image ratio is preserved when it is expanded to fit the display,
        /// by returning that largest rectangle that has the same ratio of the source rectangle
        /// and that fits within the boundaries of the destination rectangle
        /// </summary>
        private Rectangle AdjustForAspect(Rectangle source, Rectangle destination)
        {
            // A zero height in either rectangle gives an infinite or NaN ratio, so callers need
            // both sizes non-zero.
            var dRatio = (float)destination.Width / (float)destination.Height;
            var sRatio = (float)source.Width / (float)source.Height;

            // First check if spaces are wider or taller than the dest color 
            // alter the other dimension to preserve the ratio

            if (sRatio > dRatio)        // set width and alter height
                return new Rectangle(destination.X, destination.Y,
                                     destination.Width,
                                     CalculateDimension(destination.Width, source.Width, source.Height));

            // Example: source 400x200 (ratio 2) into 300x300 (ratio 1) takes the first branch and
            // gives 300 wide by 150 high.
            if (sRatio < dRatio)       // set height and alter width
                return new Rectangle(destination.X, destination.Y,
                                     CalculateDimension(destination.Height, source.Height, source.Width),
                                     destination.Height);

            return destination;         // it was the same ratio
        }

        /// <summary>
        /// Scales z by x/y and truncates toward zero; e.g. x=300, y=400, z=200 gives 150.
        /// </summary>
        private int CalculateDimension(int x, int y, int z)
        {
            return (int)(((float)x / (float)y) * z);
        }

        /// <summary>
        /// The change is start minus end, so dragging right gives a negative percentage and the
        /// view moves left, which makes the image follow the cursor.
        /// </summary>
        private PointF PercentagePoint(Point start, Point end, Size canvas)
        {
            var xChange = start.X - end.X;
            var yChange = start.Y - end.Y;

            return PercentageLocation(xChange, yChange, canvas.Width, canvas.Height);
        }

        /// <summary>
        /// Determine a Point based on percentages given some sizes.
        /// </summary>
        private PointF PercentageLocation(int x, int y, int xLen, int yLen)
        {
            // Gives a percentage, not a fraction: x=50 on a width of 200 gives 25.
            var xPerc = ((float)x / (float)xLen) * 100;
            var yPerc = ((float)y / (float)yLen) * 100;

            return new PointF(xPerc, yPerc);
        }

        #endregion

        #region Overrides

        /// <summary>
        /// The background is erased only when no image is set, because the image then covers the
        /// whole client area.
        /// </summary>
        protected override void OnPaintBackground(PaintEventArgs e)
        {
            // when we have an image, we will completely draw the background on paint,
            // therefore, this bypasses the expensive erasing operation that normally takes
            // places first
            if (_image == null)
                base.OnPaintBackground(e); // we don't have an image, draw window background as usual
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            if (_image != null)
            {
                e.Graphics.InterpolationMode = InterpolationMode.HighQualityBicubic;
                // Maps only the viewport rectangle of the image onto the whole client area, which
                // is how zooming shows as enlargement.
                e.Graphics.DrawImage(_image, ClientRectangle, _viewPort.Extents, GraphicsUnit.Pixel);
            }

            base.OnPaint(e);
        }

        private bool IsOutOfBounds(int x, int y)
        {
            // The right and bottom edges themselves count as inside.
            return x < 0 || x > ClientSize.Width || y < 0 || y > ClientSize.Height;
        }

        protected override void OnMouseWheel(MouseEventArgs e)
        {
            if (_image != null && !IsOutOfBounds(e.X, e.Y))
            {
                // Only the sign of the wheel delta is used, so each notch steps by one fixed zoom
                // amount whatever its size.
                _viewPort.Zoom(Math.Sign(e.Delta), PercentageLocation(e.X, e.Y, ClientSize.Width, ClientSize.Height));
                Invalidate();
                NotifyViewPortChange();
            }
            base.OnMouseWheel(e);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            if (_image != null)
            {
                _mouseDownLocation = _lastStartLocation = e.Location;

                // The hand cursor is armed only when part of the image is hidden, since panning is
                // ignored at full view.
                if (!_viewPort.IsFullPage)
                    _cursorTimer.Change(200, Timeout.Infinite);
            }
            base.OnMouseDown(e);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            if (_image != null && !_viewPort.IsFullPage)
            {
                if (e.Button == MouseButtons.Left || e.Button == MouseButtons.Right)
                {
                    // A drag switches to the hand cursor at once instead of waiting for the timer.
                    _cursorTimer.Change(0, Timeout.Infinite);
                    var travel = _viewPort.Pan(PercentagePoint(_lastStartLocation, e.Location, ClientSize));
                    // Moving the reference point each time stops pan amounts from building up
                    // across move events; an axis whose travel truncated to no image pixel keeps
                    // its point, so slow moves add up until they pan.
                    if (travel.X != 0)
                        _lastStartLocation.X = e.X;
                    if (travel.Y != 0)
                        _lastStartLocation.Y = e.Y;
                    Invalidate();
                }
            }

            base.OnMouseMove(e);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            if (_image != null)
            {
                // Cancels a pending hand-cursor switch so it cannot fire after release and
                // override the magnifier cursor.
                _cursorTimer.Change(Timeout.Infinite, Timeout.Infinite);
                if (_magGlassCursor == null)
                {
                    var ms = new MemoryStream(Resource.MagGlassCursor);
                    _magGlassCursor = new Cursor(ms);
                    // The cursor is built from the stream before it is closed.
                    ms.Close();
                }
                Cursor = _magGlassCursor;

                // A release at the exact press point counts as a click: left zooms in, right zooms
                // out. Any movement counts as a drag.
                if (_mouseDownLocation.Equals(e.Location))
                {
                    var point = PercentageLocation(e.X, e.Y, ClientSize.Width, ClientSize.Height);
                    switch (e.Button)
                    {
                        case MouseButtons.Left:
                            _viewPort.Zoom(-1, point);
                            break;
                        case MouseButtons.Right:
                            _viewPort.Zoom(1, point);
                            break;
                    }
                    Invalidate();
                }

                // Raised on every release, so one notice covers a whole drag instead of one per
                // move.
                NotifyViewPortChange();
            }
            base.OnMouseUp(e);
        }

        private void TimerCallHandler(object state)
        {
            // TimerCallback is called on a non-UI thread, but we can't update the UI thread except in the GUI thread
            if (InvokeRequired)
                Invoke(new TimerCallback(TimerCallHandler), new[] { state });
            else
            {
                // Assigns only on a change so repeated callbacks don't reset the cursor each time.
                if (Cursor != System.Windows.Forms.Cursors.Hand)
                    Cursor = System.Windows.Forms.Cursors.Hand;
            }
        }
        #endregion

        #region Internal Methods

        internal void ResizeToParent()
        {
            // With no image the parent's own rectangle is used, so the result is simply the
            // parent's size.
            Rectangle extents = (_image == null) ? Parent.ClientRectangle : _viewPort.Extents;
            ClientSize = AdjustForAspect(extents, Parent.ClientRectangle).Size;
            Invalidate();
        }

        #endregion

        #region Events

        private void NotifyViewPortChange()
        {
            if (OnViewPortChanged != null)
                OnViewPortChanged(this, new ViewPortEventArgs(_viewPort.Extents));
        }

        #endregion //Events

        #region Events Handling

        public void ChangeView(Rectangle viewPort)
        {
            // Sets the view only when it differs, so controls kept in step don't redraw again on a
            // view they already show. No change notice is raised, which stops linked controls from
            // calling each other back and forth. With no image yet there is no view to set.
            if (_viewPort != null && viewPort != _viewPort.Extents)
            {
                _viewPort.Extents = viewPort;
                Invalidate();
            }
        }

        #endregion //Event Handling

        #region IDisposable Support
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (_image != null)
            {
                _image.Dispose();
                _image = null;
            }

            if (_cursorTimer != null)
            {
                _cursorTimer.Dispose();
                _cursorTimer = null;
            }

            if (disposing && _magGlassCursor != null)
                _magGlassCursor.Dispose();

            if (disposing && components != null)
                components.Dispose();

            base.Dispose(disposing);
            // Disposes the image and timer whatever the value of disposing.
            GC.SuppressFinalize(this);
        }
        #endregion

        #region Component Designer generated code
        private void InitializeComponent()
        {
            SuspendLayout();

            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = SystemColors.Control;
            Name = "PanAndZoomImage";

            ResumeLayout(false);

        }
        #endregion //Component Designer generated code


        #region ViewPort

        /// <summary>
        /// Keeps the visible part of the image in image pixel coordinates, inside the image bounds
        /// and with the image's aspect ratio.
        /// </summary>
        private class ViewPort
        {
            #region Privates

            /// <summary>
            /// Contains the bounds of the image as a rectangle
            /// </summary>
            private Rectangle _extents;

            /// <summary>
            /// Contains the part of the image that needs to be drawn
            /// </summary>
            private Rectangle _viewPort;

            /// <summary>
            /// Determines the aspect ratio of the extents of the image.  This will maintain a fixed 
            /// aspect to the image when zooming.
            /// One of the properties of this ratio's size is guaranteed to equal one.
            /// </summary>
            private SizeF _aspectRatio;

            #endregion

            #region Constructors

            public ViewPort(Rectangle extents)
            {
                // Starts showing the whole image, which is what IsFullPage tests for.
                _viewPort = _extents = extents;
                _aspectRatio = AspectRatio(extents);
            }

            #endregion

            #region Internals

            internal bool IsFullPage
            {
                // True only when the view equals the bounds exactly; both move and size count.
                get { return _viewPort == _extents; }
            }

            /// <summary>
            /// The visible region, not the image bounds. The setter takes the value unchecked and
            /// does not clamp it.
            /// </summary>
            internal Rectangle Extents
            {
                get { return _viewPort; }
                set { _viewPort = value; }
            }

            internal Point Pan(PointF percentagePoint)
            {
                // Percentages are applied to the current view size, so one screen pixel moves
                // fewer image pixels the further the view is zoomed in.
                Point adjusted = AdjustedTravel(percentagePoint, _viewPort.Size);

                _viewPort.X += adjusted.X;
                _viewPort.Y += adjusted.Y;

                AdjustToExtents();
                return adjusted;
            }

            internal void Zoom(int direction, PointF percentagePoint)
            {
                Rectangle inflated = InflateAroundPoint(percentagePoint, direction, _viewPort);

                // A zoom step that would leave no width or height is dropped, which sets the
                // deepest zoom.
                if (inflated.Width < 1 || inflated.Height < 1)
                    return;

                _viewPort = inflated;
                AdjustToExtents();
            }

            #endregion

            #region Privates

            /// <summary>
            /// Determine the amount to inflate the view port given a distance
            /// </summary>
            /// <param name="direction">The direction to the inflation (positive or negative)</param>
            private float InflatePercent(int direction, int length)
            {
                //20% inflate or minimum of 1
                float retVal = ((length / 100f) * 20);
                // With direction -1 the view shrinks, which zooms in. Example: a length of 3 gives
                // 0.6, raised to 1 so small views still change.
                return direction * (retVal < 1 ? 1 : retVal);
            }

            private Rectangle InflateAroundPoint(PointF percentagePoint, int direction, Rectangle view)
            {
                // Calculate the point translation, which will be replicated later on the resulting Inflation of 
                // this rectangle
                // We use the original view to get the wanted translation
                var originalTranslation = AdjustedTravel(percentagePoint, view.Size);
                // We make a modifiable copy to adapt to the new location
                var translation = originalTranslation;
                // Since originalTranslation is relative to the position in the image, where it was 
                // taken from, we need to adapt to it 's actual location. This is in the image's coordinates.
                translation.Offset(view.Location);

                // The rectangle is a struct, so this is a copy and the view passed in is left as
                // it is.
                var inflated = view;

                float deltaX, deltaY;
                // Exactly one of the ratio's parts is 1, as AspectRatio sets it, so one axis steps
                // by the percentage and the other follows it.
                if (_aspectRatio.Width == 1)            //width is the limiting factor, adjust height accordingly 
                {
                    deltaX = InflatePercent(direction, view.Width);
                    // Example: a ratio of (1, 2) and a 400x200 view zoomed out add 80 to the width
                    // and (480/2)-200 = 40 to the height.
                    deltaY = ((view.Width + deltaX) / _aspectRatio.Height) - view.Height;
                }
                else                                   //height is limiting factor, adjust width accordingly
                {
                    deltaY = InflatePercent(direction, view.Height);
                    deltaX = ((view.Height + deltaY) / _aspectRatio.Width) - view.Width;
                }

                // Truncating to whole pixels may drift the ratio by up to a pixel on each step.
                var size = new Size((int)deltaX, (int)deltaY);
                inflated.Size += size;

                // Calculate the point translation again, with the new, modified image view
                var inflatedTranslation = AdjustedTravel(percentagePoint, inflated.Size);
                // We make a modifiable copy to adapt to the new, modified, location
                var inflatedTranslationLocation = inflatedTranslation;
                // The same screen percentage is taken in the resized view, giving the image point
                // that would now lie under the cursor.
                inflatedTranslationLocation.Offset(inflated.Location);

                // Now, we need to find out whether the translations are equally far away from each position.
                // They could be different by a few pixels, because built-in rounding of the Size which we added
                var correctionOfTranslations = new Point(
                    translation.X - inflatedTranslationLocation.X,
                    translation.Y - inflatedTranslationLocation.Y);
                // In order to compensate for this difference, we need to change the inflated position accordingly.
                var newTopLeft = inflated.Location;
                // Moving the top-left by the difference keeps the image point under the cursor
                // where it was, so the zoom centres on the cursor.
                newTopLeft.Offset(correctionOfTranslations);

                // Create a new Rectangle with the modified inflated Position and Size.
                inflated.Location = newTopLeft;

                return inflated;
            }

            private SizeF AspectRatio(Rectangle view)
            {
                // The larger side divided by the smaller goes on the shorter side; e.g. 400x200
                // gives (1, 2).
                if (view.Width > view.Height)         // need to adjust width
                    return new SizeF(1, (float)view.Width / (float)view.Height);

                return new SizeF((float)view.Height / (float)view.Width, 1);
            }

            private Point AdjustedTravel(PointF percentagePoint, Size rectSize)
            {
                // Truncates toward zero, so small negative travel can round to 0.
                return new Point((int)((percentagePoint.X / 100.0f) * rectSize.Width),
                                 (int)((percentagePoint.Y / 100.0f) * rectSize.Height));
            }

            /// <summary>
            /// Anything larger than the image on either axis becomes the whole image; otherwise the
            /// view is shifted back inside, keeping its size.
            /// </summary>
            private void AdjustToExtents()
            {
                // If its too big for the extents then fit it
                if (_viewPort.Width > _extents.Width || _viewPort.Height > _extents.Height)
                    _viewPort = _extents;
                else
                {// otherwise figure out what to adjust if any
                    // Shifting rather than cutting the view keeps the visible size and ratio the
                    // same at the edges.
                    if (_viewPort.X < 0)
                        _viewPort.X = 0;
                    else if (_viewPort.Right > _extents.Right)
                        _viewPort.X -= (_viewPort.Right - _extents.Right);

                    if (_viewPort.Y < 0)
                        _viewPort.Y = 0;
                    else if (_viewPort.Bottom > _extents.Bottom)
                        _viewPort.Y -= (_viewPort.Bottom - _extents.Bottom);
                }
            }

            #endregion
        }

        #endregion
    }

}
