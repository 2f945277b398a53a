using System.Windows.Forms;

namespace PelbeDex
{
    /// <summary>
    /// Base class of every page: a 640x480 control that the pages fill with their own controls.
    /// </summary>
    public class MiddleClass : UserControl
    {
        private System.ComponentModel.IContainer components = null;

        public MiddleClass()
        {
            InitializeComponent();
        }

        /// <summary>
        /// True when id names this page. The base class names no page.
        /// </summary>
        public virtual bool IsType(string id)
        {
            return false;
        }

        /// <summary>
        /// Refreshes the page from its device. The base class shows nothing to refresh.
        /// </summary>
        public virtual void UpdateData()
        {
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
            // MiddleClass
            //
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Name = "MiddleClass";
            this.Size = new System.Drawing.Size(640, 480);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
