/*
 * Paints a filled rectangle in the control's ForeColor over a transparent background, rounding
 * each corner to a quarter circle or leaving it square according to four flags. The Paint handler
 * reads Radius and the corner flags, which the designer-visible properties set, and builds the
 * shape from four corner pieces and three overlapping strips.
 */
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace PelbeDex
{
	public class BorderWindow : UserControl
	{
		private System.ComponentModel.IContainer components;

		public BorderWindow()
		{
			// WinForms rejects a transparent BackColor unless this style is set first, so these
			// two lines must stay in this order.
			this.SetStyle(System.Windows.Forms.ControlStyles.SupportsTransparentBackColor, true);
			this.BackColor = System.Drawing.Color.Transparent;

			InitializeComponent();
		}

		/// <summary>
		/// Worked on the default 150x130 size with Radius 10: Diameter is 20 and CornerRadius is
		/// 10. The top strip then covers x 10 to 140, the middle strip covers y 10 to 120, and the
		/// bottom strip starts at y 119.
		/// </summary>
		private void BorderWindow_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			SolidBrush ForeColorBrush = new System.Drawing.SolidBrush(this.ForeColor);

			int Diameter = (int)Radius * 2;

			// Only height caps the diameter, so top and bottom corners never overlap. For example,
			// Radius 20 on a 150x30 control gives Diameter 30 and CornerRadius 15.
			if (Diameter > this.Height)
				Diameter = this.Height;

			int CornerRadius = Diameter / 2;

			// A start angle of 180 with a sweep of 90 inside the Diameter square gives the
			// upper-left quarter circle. A disabled corner gets a CornerRadius square instead, so
			// the strips still meet it.
			if (top_left)
				e.Graphics.FillPie(ForeColorBrush, new Rectangle(0, 0, Diameter, Diameter), 180, 90);
			else
				e.Graphics.FillRectangle(ForeColorBrush, new Rectangle(0, 0, CornerRadius, CornerRadius));

			// The square fallbacks on the right side are one pixel wider, so they reach the
			// control's right edge.
			if (top_right)
				e.Graphics.FillPie(ForeColorBrush, new Rectangle(this.Size.Width - Diameter - 1, 0, Diameter, Diameter), 270, 90);
			else
				e.Graphics.FillRectangle(ForeColorBrush, new Rectangle(this.Size.Width - CornerRadius - 1, 0, CornerRadius + 1, CornerRadius));

			if (bottom_left)
				e.Graphics.FillPie(ForeColorBrush, new Rectangle(0, this.Size.Height - Diameter - 1, Diameter, Diameter), 90, 90);
			else
				e.Graphics.FillRectangle(ForeColorBrush, new Rectangle(0, this.Size.Height - CornerRadius - 1, CornerRadius, CornerRadius));

			if (bottom_right)
				e.Graphics.FillPie(ForeColorBrush, new Rectangle(this.Size.Width - Diameter - 1, this.Size.Height - Diameter - 1, Diameter, Diameter), 0, 90);
			else
				e.Graphics.FillRectangle(ForeColorBrush, new Rectangle(this.Size.Width - CornerRadius - 1, this.Size.Height - CornerRadius - 1, CornerRadius + 1, CornerRadius));


			e.Graphics.FillRectangle(ForeColorBrush, new Rectangle(CornerRadius, 0, this.Size.Width - Diameter, CornerRadius));
			e.Graphics.FillRectangle(ForeColorBrush, new Rectangle(CornerRadius, this.Size.Height - CornerRadius - 1, this.Size.Width - Diameter, CornerRadius));
			e.Graphics.FillRectangle(ForeColorBrush, new Rectangle(0, CornerRadius, this.Size.Width, this.Size.Height - Diameter));
			// A new brush is made on every paint, so it is disposed here.
			ForeColorBrush.Dispose();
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
			// BorderWindow
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.Name = "BorderWindow";
			this.Size = new System.Drawing.Size(150, 130);
			this.Paint += new System.Windows.Forms.PaintEventHandler(this.BorderWindow_Paint);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// With Radius 0, Diameter and CornerRadius are 0, so the middle strip alone covers the
		/// whole control.
		/// </summary>
		uint radius;
		/// <summary>
		/// Setting Radius or a corner flag does not repaint the control; the new value is used at
		/// the next Paint.
		/// </summary>
		[Category("Corners")]
		[Description("Radius of corner")]
		public uint Radius
		{
			get
			{
				return radius;
			}
			set
			{
				radius = value;
			}
		}

		/// <summary>
		/// All four flags start false, so a new control paints with square corners.
		/// </summary>
		bool top_left;
		[Category("Corners")]
		[Description("Top Left Enabled")]
		public bool TopLeft
		{
			get
			{
				return top_left;
			}
			set
			{
				top_left = value;
			}
		}

		bool top_right;
		[Category("Corners")]
		[Description("Top Right Enabled")]
		public bool TopRight
		{
			get
			{
				return top_right;
			}
			set
			{
				top_right = value;
			}
		}

		bool bottom_left;
		[Category("Corners")]
		[Description("Bottom Left Enabled")]
		public bool BottomLeft
		{
			get
			{
				return bottom_left;
			}
			set
			{
				bottom_left = value;
			}
		}

		bool bottom_right;
		[Category("Corners")]
		[Description("Bottom Right Enabled")]
		public bool BottomRight
		{
			get
			{
				return bottom_right;
			}
			set
			{
				bottom_right = value;
			}
		}
	}
}
