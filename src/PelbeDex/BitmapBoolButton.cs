/*
 * Draws a two-state image button. The base BitmapButton's paint handler asks ShownImage for an
 * image, and this override picks one of six image properties by Checked, the inherited pressed
 * flag and Enabled. Setting Checked repaints at once. Setting an image property does not, so a new
 * image shows only at the next repaint.
 */
using System.ComponentModel;
using System.Drawing;

namespace PelbeDex
{
    /// <summary>
    /// A radio-like BitmapButton showing one of six images by Checked, pressed and Enabled. A
    /// click raises Click only; Checked changes only when the owner sets it (for example, from
    /// what the device reports). A missing disabled image keeps the enabled one.
    /// </summary>
    public class BitmapBoolButton : BitmapButton
    {
        /// <summary>
        /// The base constructor runs first and sets the transparent background and the mouse-up
        /// click handling. InitializeComponent then shrinks the default size to 34 by 34 from the
        /// base's 76 by 76.
        /// </summary>
        public BitmapBoolButton()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Picks the checked or unchecked pair first, then the pressed or plain image within it.
        /// For example, Checked true while held gives Image_ButtonTruePressed. When disabled, a
        /// non-null disabled image of the matching pair replaces that choice, even a pressed one.
        /// </summary>
        protected override Image ShownImage()
        {
            Image image;

            // A null pressed image is returned as it is, as in the base class, so nothing is drawn
            // while the button is held.
            if (_checked)
                image = _pressed ? _image_true_pressed : _image_true;
            else
                image = _pressed ? _image_false_pressed : _image_false;

            if (!this.Enabled)
            {
                Image disabled = _checked ? _image_true_disabled : _image_false_disabled;
                if (disabled != null)
                    image = disabled;
            }
            return image;
        }

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            //
            // BitmapBoolButton
            //
            this.Name = "BitmapBoolButton";
            this.Size = new System.Drawing.Size(34, 34);
            this.ResumeLayout(false);

        }
        #endregion

        /// <summary>
        /// Read by ShownImage, and changed only through the Checked setter.
        /// </summary>
        private bool _checked;
        [Category("Appearance")]
        [Description("Selected state, shown by the True images")]
        public bool Checked
        {
            get
            {
                return _checked;
            }
            set
            {
                _checked = value;
                // Invalidate queues a repaint, so the new state shows without waiting for a mouse
                // event.
                this.Invalidate();
            }
        }

        /// <summary>
        /// None of the image setters invalidates. Replacing an image on a visible button shows only
        /// after some repaint, such as a press or a Checked change.
        /// </summary>
        private Image _image_true;
        [Category("Images")]
        [Description("Image shown when checked")]
        public Image Image_ButtonTrue
        {
            get
            {
                return _image_true;
            }
            set
            {
                _image_true = value;
            }
        }

        private Image _image_false;
        [Category("Images")]
        [Description("Image shown when not checked")]
        public Image Image_ButtonFalse
        {
            get
            {
                return _image_false;
            }
            set
            {
                _image_false = value;
            }
        }

        private Image _image_true_pressed;
        [Category("Images")]
        [Description("Image shown while pressed when checked")]
        public Image Image_ButtonTruePressed
        {
            get
            {
                return _image_true_pressed;
            }
            set
            {
                _image_true_pressed = value;
            }
        }

        private Image _image_false_pressed;
        [Category("Images")]
        [Description("Image shown while pressed when not checked")]
        public Image Image_ButtonFalsePressed
        {
            get
            {
                return _image_false_pressed;
            }
            set
            {
                _image_false_pressed = value;
            }
        }

        /// <summary>
        /// The disabled images are looked up only while Enabled is false. Each one needs its own
        /// image, as a null one falls back to the enabled image of the same pair.
        /// </summary>
        private Image _image_true_disabled;
        [Category("Images")]
        [Description("Image shown when disabled and checked")]
        public Image Image_ButtonTrueDisabled
        {
            get
            {
                return _image_true_disabled;
            }
            set
            {
                _image_true_disabled = value;
            }
        }

        private Image _image_false_disabled;
        [Category("Images")]
        [Description("Image shown when disabled and not checked")]
        public Image Image_ButtonFalseDisabled
        {
            get
            {
                return _image_false_disabled;
            }
            set
            {
                _image_false_disabled = value;
            }
        }
    }
}
