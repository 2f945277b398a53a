using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace PelbeDex
{
    /// <summary>
    /// A button drawn from images: Image_ButtonUp, Image_ButtonDown while the left mouse button
    /// is held on it, and Image_ButtonDisabled when disabled. The image is stretched over the
    /// whole control. Click is raised when the mouse is released over the control.
    /// </summary>
    public class BitmapButton : UserControl
    {
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// True from a left mouse press on the control until its release.
        /// </summary>
        protected bool _pressed;

        public BitmapButton()
        {
            this.SetStyle(System.Windows.Forms.ControlStyles.SupportsTransparentBackColor, true);
            this.BackColor = System.Drawing.Color.Transparent;

            // Click is raised by OnMouseUp, so every tap is a click, even two in quick
            // succession (no double click).
            this.SetStyle(System.Windows.Forms.ControlStyles.StandardClick | System.Windows.Forms.ControlStyles.StandardDoubleClick, false);

            InitializeComponent();
        }

        /// <summary>
        /// The image for the present state. A missing disabled image keeps the up image.
        /// </summary>
        protected virtual Image ShownImage()
        {
            if (!this.Enabled && _image_disabled != null)
                return _image_disabled;
            if (_pressed)
                return _image_down;
            return _image_up;
        }

        private void BitmapButton_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
        {
            Image image = ShownImage();

            if (image != null)
                e.Graphics.DrawImage(image, new Rectangle(0, 0, this.Width, this.Height));
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                _pressed = true;
                this.Invalidate();
            }
            base.OnMouseDown(e);
        }

        /// <summary>
        /// The pressed image goes before Click is raised, as a click handler may open a modal
        /// dialog or leave the page. A release outside the control is no click.
        /// </summary>
        protected override void OnMouseUp(MouseEventArgs e)
        {
            bool click = _pressed && e.Button == MouseButtons.Left && this.ClientRectangle.Contains(e.Location);

            if (e.Button == MouseButtons.Left)
            {
                _pressed = false;
                this.Invalidate();
            }
            base.OnMouseUp(e);

            if (click)
                this.OnClick(EventArgs.Empty);
        }

        protected override void OnEnabledChanged(EventArgs e)
        {
            _pressed = false;
            this.Invalidate();
            base.OnEnabledChanged(e);
        }

        #region Component Designer generated code
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            //
            // BitmapButton
            //
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Name = "BitmapButton";
            this.Size = new System.Drawing.Size(76, 76);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.BitmapButton_Paint);
            this.ResumeLayout(false);

        }
        #endregion

        private Image _image_up;
        [Category("Images")]
        [Description("Image shown when released")]
        public Image Image_ButtonUp
        {
            get
            {
                return _image_up;
            }
            set
            {
                _image_up = value;
            }
        }

        private Image _image_down;
        [Category("Images")]
        [Description("Image shown while pressed")]
        public Image Image_ButtonDown
        {
            get
            {
                return _image_down;
            }
            set
            {
                _image_down = value;
            }
        }

        private Image _image_disabled;
        [Category("Images")]
        [Description("Image shown when disabled (none: the released image)")]
        public Image Image_ButtonDisabled
        {
            get
            {
                return _image_disabled;
            }
            set
            {
                _image_disabled = value;
            }
        }
    }
}
