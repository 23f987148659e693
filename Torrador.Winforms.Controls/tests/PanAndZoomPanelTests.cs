/*
 * Tests PanAndZoomPanel by calling its image control's protected mouse handlers through reflection
 * and recording each OnViewPortChanged. The raised view port is in image pixels. A step in scales
 * it by 4/5 and a step out by 6/5 around the pointed image point, with the result kept inside the
 * image. Only the drag test shows the form and pumps messages.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using Torrador.Winforms.Controls.PanAndZoom;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Torrador.Winforms.Controls.Tests
{
    /// <summary>
    /// Drives a 300x300 PanAndZoomPanel showing a 400x200 image, which it fits as 300x150 at
    /// (0, 75), so one control pixel is 4/3 image pixels.
    /// </summary>
    public class PanAndZoomPanelTests : IDisposable
    {
        #region Fields

        private readonly Form _form = new Form { ClientSize = new Size(600, 300) };
        private readonly PanAndZoomPanel _panel = new PanAndZoomPanel { Size = new Size(300, 300) };
        /// <summary>
        /// Sender, view and count of the panel's raises. The handler is subscribed after the image
        /// is set, so only a test's own input counts.
        /// </summary>
        private object _sender;
        private Rectangle? _raised;
        private int _raisedCount;

        #endregion

        public PanAndZoomPanelTests()
        {
            _form.Controls.Add(_panel);
            _panel.Image = new Bitmap(400, 200);
            _panel.OnViewPortChanged += (sender, e) => { _sender = sender; _raised = e.ViewPort; _raisedCount++; };
        }

        public void Dispose()
        {
            _form.Dispose();
        }

        #region Privates

        private static Control ImageOf(PanAndZoomPanel panel)
        {
            // The image control is the panel's first child; mouse events go to it, not to the
            // panel.
            return panel.Controls[0];
        }

        /// <summary>
        /// Hands the image control a mouse event, as Windows Forms does for real input.
        /// </summary>
        private static void Mouse(PanAndZoomPanel panel, string what, MouseButtons button, int x, int y, int delta = 0)
        {
            // Coordinates are in the image control's client space, 1 is the click count, and delta
            // matters only for the wheel.
            typeof(Control).GetMethod("OnMouse" + what, BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(ImageOf(panel), new object[] { new MouseEventArgs(button, 1, x, y, delta) });
        }

        private void Click(MouseButtons button, int x, int y)
        {
            // No move between press and release, so this is a click, not a drag.
            Mouse(_panel, "Down", button, x, y);
            Mouse(_panel, "Up", button, x, y);
        }

        private void Drag(MouseButtons button, Point from, Point to)
        {
            Mouse(_panel, "Down", button, from.X, from.Y);
            Mouse(_panel, "Move", button, to.X, to.Y);
            WaitForCursor(Cursors.Hand);
            Assert.Same(Cursors.Hand, ImageOf(_panel).Cursor);
            Mouse(_panel, "Up", button, to.X, to.Y);
        }

        private void WaitForCursor(Cursor cursor)
        {
            var watch = Stopwatch.StartNew();
            // Gives up after 3 seconds and leaves the failure to the caller's assertion.
            while (ImageOf(_panel).Cursor != cursor && watch.ElapsedMilliseconds < 3000)
                Application.DoEvents();
        }

        #endregion

        [Theory]
        [InlineData(400, 200, 0, 75, 300, 150)]
        [InlineData(100, 200, 75, 0, 150, 300)]
        [InlineData(50, 50, 0, 0, 300, 300)]
        public void SettingAnImageFitsItWithItsAspectAndCentresIt(int width, int height, int x, int y, int fittedWidth, int fittedHeight)
        {
            _panel.Image = new Bitmap(width, height);

            // A 100x200 image scales by 1.5 to 150x300 and centres at x = (300 - 150) / 2 = 75; a
            // 50x50 image is enlarged six times.
            Assert.Equal(new Rectangle(x, y, fittedWidth, fittedHeight), ImageOf(_panel).Bounds);
        }

        [Fact]
        public void ResizingThePanelRefitsAndRecentresTheImage()
        {
            _panel.Size = new Size(200, 400);

            // A 400x200 image in 200x400 scales by 1/2 to 200x100, centred at y = (400 - 100) / 2
            // = 150.
            Assert.Equal(new Rectangle(0, 150, 200, 100), ImageOf(_panel).Bounds);
        }

        [Fact]
        public void AWheelNotchZoomsOneStepAroundTheCursorWhateverItsDelta()
        {
            // (150, 75) is image point (200, 100); keeping it at the centre of 320x160 gives left
            // 200 - 160 = 40 and top 100 - 80 = 20. The delta of four notches still zooms one
            // step.
            Mouse(_panel, "Wheel", MouseButtons.None, 150, 75, -480);

            Assert.Equal(1, _raisedCount);
            Assert.Same(_panel, _sender);
            Assert.Equal(new Rectangle(40, 20, 320, 160), _raised);
        }

        [Fact]
        public void ALeftClickZoomsInAndARightClickZoomsOutAroundThePoint()
        {
            // (75, 37) is image point (100, 49.3), a quarter across, so left = 100 - 80 = 20 and
            // top rounds to 10.
            Click(MouseButtons.Left, 75, 37);
            Assert.Equal(new Rectangle(20, 10, 320, 160), _raised);

            // A control pixel is now 16/15 image pixels, so (75, 37) is (100, 49.5); at 384x192
            // left = 100 - 96 = 4 and top rounds to 2.
            Click(MouseButtons.Right, 75, 37);
            Assert.Equal(new Rectangle(4, 2, 384, 192), _raised);
        }

        [Fact]
        public void DraggingPansInsideTheImageWithTheHandCursorThenTheMagnifier()
        {
            _form.Show();
            Click(MouseButtons.Left, 150, 75);

            Drag(MouseButtons.Left, new Point(150, 75), new Point(180, 75));
            // 30 control pixels are 32 image pixels, so the view moves from 40 to 8, and the
            // release after the drag does not zoom.
            Assert.Equal(new Rectangle(8, 20, 320, 160), _raised);
            Assert.NotSame(Cursors.Hand, ImageOf(_panel).Cursor);
            Assert.NotSame(Cursors.Default, ImageOf(_panel).Cursor);

            // A right drag pans too: the move would take the view to (168, 100), which is clamped
            // to (400 - 320, 200 - 160) = (80, 40).
            Drag(MouseButtons.Right, new Point(150, 75), new Point(0, 0));
            Assert.Equal(new Rectangle(80, 40, 320, 160), _raised);
        }

        [Fact]
        public void ZoomingOutAtAnEdgeShiftsTheViewInsideThenShowsTheWholeImage()
        {
            // The corner is image point (400, 200), so the view ends there: (80, 40).
            Click(MouseButtons.Left, 300, 150);
            Assert.Equal(new Rectangle(80, 40, 320, 160), _raised);

            Click(MouseButtons.Right, 0, 0);
            // (80, 40, 384, 192) would pass the right and bottom edges, so the view shifts to (400
            // - 384, 200 - 192) = (16, 8).
            Assert.Equal(new Rectangle(16, 8, 384, 192), _raised);

            Click(MouseButtons.Right, 0, 0);
            // The next step would be 460.8 wide, more than the image, so the whole image is shown.
            Assert.Equal(new Rectangle(0, 0, 400, 200), _raised);
        }

        [Fact]
        public void ZoomingInStopsAtTheLastStepThatLeavesAPixel()
        {
            for (var i = 0; i < 60; i++)
                Click(MouseButtons.Left, 150, 75);

            // 60 steps reach past one pixel; the view stops at 1x1 in both width and height.
            Assert.Equal(new Size(1, 1), _raised.Value.Size);
        }

        [Fact]
        public void LinkedPanelsFollowEachOtherWithoutRaisingAgain()
        {
            var other = new PanAndZoomPanel { Size = new Size(300, 300) };
            _form.Controls.Add(other);
            other.Image = new Bitmap(400, 200);
            Rectangle? otherRaised = null;
            other.OnViewPortChanged += (sender, e) => otherRaised = e.ViewPort;
            _panel.OnViewPortChanged += (sender, e) => other.ChangeView(e.ViewPort);
            // A linked panel that has no image yet takes no view.
            var empty = new PanAndZoomPanel { Size = new Size(300, 300) };
            _form.Controls.Add(empty);
            _panel.OnViewPortChanged += (sender, e) => empty.ChangeView(e.ViewPort);

            Click(MouseButtons.Left, 75, 37);
            // ChangeView does not raise, so panels linked both ways don't call each other back and
            // forth.
            Assert.Null(otherRaised);

            // A press and a release elsewhere with no move between raise the view as it is.
            Mouse(other, "Down", MouseButtons.Left, 10, 10);
            Mouse(other, "Up", MouseButtons.Left, 20, 20);
            // The raised view is the one taken from _panel.
            Assert.Equal(new Rectangle(20, 10, 320, 160), otherRaised);
        }

        [Fact]
        public void ThePanelsBackColorReachesTheImage()
        {
            _panel.BackColor = Color.DarkRed;

            Assert.Equal(Color.DarkRed, ImageOf(_panel).BackColor);
        }
    }
}
