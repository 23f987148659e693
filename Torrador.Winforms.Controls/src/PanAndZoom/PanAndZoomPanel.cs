/*
 * Hosts a PanAndZoomImage child, keeps it sized to the largest area of the image's aspect ratio
 * that fits the panel, keeps it centered, and re-raises the child's view change events as this
 * panel's own. Setting Image or resizing the panel recenters the child. ChangeView passes a view
 * down to the child, which applies it without raising an event, so one panel's event can drive
 * another panel's ChangeView without the two calling each other back and forth.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Torrador.Winforms.Controls.Resources;

namespace Torrador.Winforms.Controls.PanAndZoom
{
    public class PanAndZoomPanel : UserControl
    {
        #region IDisposable Support
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            // Unhooks from the child so that it no longer holds a reference back to this panel.
            if (_panAndZoomImage != null)
                _panAndZoomImage.OnViewPortChanged -= ViewChangedHandler;

            if (disposing && components != null)
                components.Dispose();

            if (disposing)
                _magGlassCursor.Dispose();

            base.Dispose(disposing);
            GC.SuppressFinalize(this);
        }
        #endregion

        #region Component Designer generated code
        private void InitializeComponent()
        {
            this._panAndZoomImage = new Torrador.Winforms.Controls.PanAndZoom.PanAndZoomImage();
            this.SuspendLayout();

            this._panAndZoomImage.BackColor = SystemColors.Control;
            this._panAndZoomImage.Location = new System.Drawing.Point(33, 30);
            this._panAndZoomImage.Name = "_panAndZoomImage";
            this._panAndZoomImage.Size = new System.Drawing.Size(150, 150);
            this._panAndZoomImage.TabIndex = 0;

            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = SystemColors.Control;
            Controls.Add(this._panAndZoomImage);
            Name = "PanAndZoomPanel";
            Size = new Size(224, 207);
            ResumeLayout(false);
        }
        #endregion

        #region Fields

        private PanAndZoomImage _panAndZoomImage;
        private Cursor _magGlassCursor;

        #endregion

        public event EventHandler<ViewPortEventArgs> OnViewPortChanged;

        public PanAndZoomPanel()
        {
            InitializeComponent();
            var ms = new MemoryStream(Resource.MagGlassCursor);
            var cursor = new Cursor(ms);
            ms.Close();
            Cursor = cursor;
            // Kept in a field so that Dispose can release the same cursor the panel displays.
            _magGlassCursor = cursor;

            _panAndZoomImage.OnViewPortChanged += ViewChangedHandler;
        }

        #region Properties

        public Image Image
        {
            set
            {
                _panAndZoomImage.Image = value;
                // The child sizes itself in its own setter, so only its position needs redoing
                // here.
                CenterImage();
            }
        }

        #endregion

        #region Events

        /// <summary>
        /// Internal event handler for view port changes.  
        /// Allows for setting unified view port across multiple controls
        /// </summary>
        private void ViewChangedHandler(object source, ViewPortEventArgs e)
        {
            if (OnViewPortChanged != null)
                OnViewPortChanged(this, e);
        }

        #endregion

        #region Public Methods

        public void ChangeView(Rectangle viewPort)
        {
            _panAndZoomImage.ChangeView(viewPort);
        }

        #endregion

        #region Overrides

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            CenterImage();
        }

        protected override void OnBackColorChanged(EventArgs e)
        {
            base.OnBackColorChanged(e);
            _panAndZoomImage.BackColor = BackColor;
        }

        #endregion

        #region Privates

        /// <summary>
        /// For example, a 224x207 panel showing a 400x200 image gives a child of 224x112, placed at
        /// (0, 47).
        /// </summary>
        private void CenterImage()
        {
            _panAndZoomImage.ResizeToParent();
            _panAndZoomImage.Location = new Point((ClientSize.Width - _panAndZoomImage.ClientSize.Width) / 2,
                                                  (ClientSize.Height - _panAndZoomImage.ClientSize.Height) / 2);
        }

        #endregion
    }

}
