/*
 * A transparent control that draws one straight line in its ForeColor, from its top-left corner to
 * the point given by LineSize, using a pen of width LineWidth.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace PelbeDex
{
	public class Line : System.Windows.Forms.UserControl
	{
		private System.ComponentModel.IContainer components;

		public Line()
		{
			this.SetStyle(System.Windows.Forms.ControlStyles.SupportsTransparentBackColor, true);
			this.BackColor = System.Drawing.Color.Transparent;

			InitializeComponent();
		}

		/// <summary>
		/// The end point comes from LineSize, not from the control's Size, so any part outside the
		/// bounds is clipped. With the default empty LineSize the line has zero length.
		/// </summary>
		private void Line_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			System.Drawing.Pen Pen;

			Pen = new System.Drawing.Pen(this.ForeColor);
			Pen.Width = line_width;

			e.Graphics.DrawLine(Pen, 0, 0, line_size.Width, line_size.Height);
			Pen.Dispose();
		}

		#region Component Designer generated code
		/// <summary>
		/// components is never assigned in this class, so the null check skips it.
		/// </summary>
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
			// Line
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.Name = "Line";
			this.Paint += new System.Windows.Forms.PaintEventHandler(Line_Paint);
			this.ResumeLayout(false);

		}
		#endregion

		private int line_width;
		[Category("Layout")]
		[Description("Line width")]
		public int LineWidth
		{
			get
			{
				return line_width;
			}
			set
			{
				line_width = value;
			}
		}
				
		private System.Drawing.Size line_size;
		[Category("Layout")]
		[Description("Line size")]
		public System.Drawing.Size LineSize
		{
			get
			{
				return line_size;
			}
			set
			{
				line_size = value;
			}
		}
	}
}
