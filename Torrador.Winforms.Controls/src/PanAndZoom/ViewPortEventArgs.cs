/*
 * Carries the visible part of a pan-and-zoom view, in image pixels, to view change subscribers.
 */
using System;
using System.Drawing;

namespace Torrador.Winforms.Controls.PanAndZoom
{
    public class ViewPortEventArgs : EventArgs
    {
        #region Privates

        private Rectangle _viewPort;

        #endregion

        public ViewPortEventArgs(Rectangle viewPort)
        {
            _viewPort = viewPort;
        }

        public Rectangle ViewPort
        {
            get { return _viewPort; }
        }
    }
}
