/*
 * A 640x480 settings menu page whose icon buttons ask the host to show another page, through the
 * ChangePageDelegate passed in. The constructor picks one of three layouts from the device's OEM
 * type, moving or hiding the buttons and captions the designer placed, and then hides the
 * calibration entry in every case. UpdateData refreshes the clock label in the header.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using RalsaRo;


namespace PelbeDex
{
	public class Panel_Settings : MiddleClass
	{
		/// <summary>
		/// Stored at construction; in this class only the constructor uses the device, to choose
		/// the layout.
		/// </summary>
		protected GenericModbusDevice _device;
		/// <summary>
		/// Every click handler calls this through Invoke, passing the PageListItem to show.
		/// </summary>
		protected ChangePageDelegate _changepage;
		private System.ComponentModel.IContainer components;
		private BitmapButton ExitButton;
		private System.Windows.Forms.Label DateTimeLabel;
		private System.Windows.Forms.PictureBox PageLogo;
		private System.Windows.Forms.Label PageLabel1;
		private BitmapButton EmissivityButton;
		private BitmapButton ProcessingButton;
		private BitmapButton OutputButton;
		private System.Windows.Forms.Label OutputLabel1;
		private System.Windows.Forms.Label ProcessingLabel1;
		private System.Windows.Forms.Label EmissivityLabel1;
		private System.Windows.Forms.Label ProcessingLabel2;
		private System.Windows.Forms.Label EmissivityLabel2;
		private System.Windows.Forms.Label OutputLabel2;
		private BitmapButton DataLoggingButton;
		private System.Windows.Forms.Label DataLoggingLabel;
		private BitmapButton CalibrationButton;
		private System.Windows.Forms.Label CalibrationLabel;
		private BitmapButton ModbusButton;
		private System.Windows.Forms.Label ModbusLabel;
		
		/// <summary>
		/// Case-sensitive match against this class's name only; any other id, including null,
		/// returns false.
		/// </summary>
		public override bool IsType(string id)
		{
			if (String.Compare(id, "Panel_Settings") == 0)
				return true;
			else
				return false;
		}
		
		public Panel_Settings(GenericModbusDevice device, ChangePageDelegate ChangePage)
		{
			// This must run first, because it creates the controls that the layout code below
			// moves.
			InitializeComponent();

			_device = device;
			_changepage = ChangePage;

			// Each caption sits 50 pixels left of its button and 80 pixels below it (106 for the
			// second line), so the 176-wide label centres on the 76-wide button: 50 + 38 = 88,
			// which is half of 176. A button at (110,100) gets captions at (60,180) and (60,206).
			if (device.IsType(OEM_Info.OEM.ExTemp) || device.IsType(OEM_Info.OEM.PyroUSB) || device.IsType(OEM_Info.OEM.CI5344_Digi) || device.IsType(OEM_Info.OEM.PyroNFC))
			{
				OutputButton.Location = new System.Drawing.Point(110, 100);
				OutputLabel1.Location = new System.Drawing.Point(60, 180);
				OutputLabel2.Location = new System.Drawing.Point(60, 206);

				ProcessingButton.Location = new System.Drawing.Point(282, 100);
				ProcessingLabel1.Location = new System.Drawing.Point(232, 180);
				ProcessingLabel2.Location = new System.Drawing.Point(232, 206);

				EmissivityButton.Location = new System.Drawing.Point(454, 100);
				EmissivityLabel1.Location = new System.Drawing.Point(404, 180);
				EmissivityLabel2.Location = new System.Drawing.Point(404, 206);

				ModbusButton.Visible = false;
				ModbusLabel.Visible = false;

				DataLoggingButton.Location = new System.Drawing.Point(282,270);
				DataLoggingLabel.Location = new System.Drawing.Point(232, 350);
				
			}
			else if (device.IsType(OEM_Info.OEM.PyroMiniUSB))
			{
				// For this device the menu is a single row at y 185, with no Output or Modbus
				// entry.
				OutputButton.Visible = false;
				OutputLabel1.Visible = false;
				OutputLabel2.Visible = false;

				ProcessingButton.Location = new System.Drawing.Point(110, 185);
				ProcessingLabel1.Location = new System.Drawing.Point(60, 265);
				ProcessingLabel2.Location = new System.Drawing.Point(60, 291);

				EmissivityButton.Location = new System.Drawing.Point(280, 185);
				EmissivityLabel1.Location = new System.Drawing.Point(232, 265);
				EmissivityLabel2.Location = new System.Drawing.Point(232, 291);

				ModbusButton.Visible= false;
				ModbusLabel.Visible= false;

				DataLoggingButton.Location = new System.Drawing.Point(454,185);
				DataLoggingLabel.Location = new System.Drawing.Point(404, 265);
						
			}
			else
			{
				// All other devices hide the Output entry and show Modbus in the top row, with
				// Data Logging below.
				OutputButton.Visible = false;
				OutputLabel1.Visible = false;
				OutputLabel2.Visible = false;

				ProcessingButton.Location = new System.Drawing.Point(110, 100);
				ProcessingLabel1.Location = new System.Drawing.Point(60, 180);
				ProcessingLabel2.Location = new System.Drawing.Point(60, 206);

				EmissivityButton.Location = new System.Drawing.Point(280, 100);
				EmissivityLabel1.Location = new System.Drawing.Point(232, 180);
				EmissivityLabel2.Location = new System.Drawing.Point(232, 206);

				ModbusButton.Location = new System.Drawing.Point(454, 100);
				ModbusLabel.Location = new System.Drawing.Point(404, 180);

				DataLoggingButton.Location = new System.Drawing.Point(280,270);
				DataLoggingLabel.Location = new System.Drawing.Point(232, 350);
			}

			// This runs after every branch, so no layout shows the calibration entry.
			CalibrationButton.Visible = false;
			CalibrationLabel.Visible = false;
		}

		public override void UpdateData()
		{
			// Formatted with the current culture's default date and time pattern.
			DateTimeLabel.Text = System.DateTime.Now.ToString();
		}

		private void ExitButton_Click(object sender, System.EventArgs e)
		{
			// Invoke runs the delegate on the thread that owns this control and waits for it to
			// return.
			this.Invoke(_changepage, new object[] { PageListItem.P_Previous });
		}

		private void OutputButton_Click(object sender, System.EventArgs e)
		{
			this.Invoke(_changepage, new object[] { PageListItem.P_4to20mA});
		}

		private void ProcessingButton_Click(object sender, System.EventArgs e)
		{
			this.Invoke(_changepage, new object[] { PageListItem.P_Processing});
		}

		private void EmissivityButton_Click(object sender, System.EventArgs e)
		{
			this.Invoke(_changepage, new object[] { PageListItem.P_Emissivity});
		}

		private void SerialNoButton_Click(object sender, System.EventArgs e)
		{
			this.Invoke(_changepage, new object[] { PageListItem.P_SerialNo_FOV});
		}

		private void DataLoggingButton_Click(object sender, System.EventArgs e)
		{
			this.Invoke(_changepage, new object[] { PageListItem.P_DataLogging});
		} 

		private void CalibrationButton_Click(object sender, System.EventArgs e)
		{
			this.Invoke(_changepage, new object[] { PageListItem.P_CalibrationSettings});
		}

		private void ModbusButton_Click(object sender, System.EventArgs e)
		{
			this.Invoke(_changepage, new object[] { PageListItem.P_ModbusAddress });
		}

		#region Component Designer generated code
		/// <summary>
		/// InitializeComponent never assigns components, so it stays null and the check skips it.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Sets the designer layout, whose positions the constructor then overrides. The two
		/// caption labels under a button read as one title, and "&amp;&amp;" shows as a single
		/// ampersand in a Label.
		/// </summary>
		private void InitializeComponent()
		{
			this.DateTimeLabel = new System.Windows.Forms.Label();
			this.PageLabel1 = new System.Windows.Forms.Label();
			this.OutputLabel1 = new System.Windows.Forms.Label();
			this.ProcessingLabel1 = new System.Windows.Forms.Label();
			this.EmissivityLabel1 = new System.Windows.Forms.Label();
			this.ProcessingLabel2 = new System.Windows.Forms.Label();
			this.EmissivityLabel2 = new System.Windows.Forms.Label();
			this.OutputLabel2 = new System.Windows.Forms.Label();
			this.DataLoggingButton = new PelbeDex.BitmapButton();
			this.EmissivityButton = new PelbeDex.BitmapButton();
			this.ProcessingButton = new PelbeDex.BitmapButton();
			this.OutputButton = new PelbeDex.BitmapButton();
			this.PageLogo = new System.Windows.Forms.PictureBox();
			this.ExitButton = new PelbeDex.BitmapButton();
			this.DataLoggingLabel = new System.Windows.Forms.Label();
			this.CalibrationButton = new PelbeDex.BitmapButton();
			this.CalibrationLabel = new System.Windows.Forms.Label();
			this.ModbusButton = new PelbeDex.BitmapButton();
			this.ModbusLabel = new System.Windows.Forms.Label();
			((System.ComponentModel.ISupportInitialize)(this.PageLogo)).BeginInit();
			this.SuspendLayout();
			// 
			// DateTimeLabel
			// 
			this.DateTimeLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.DateTimeLabel.Font = new System.Drawing.Font("Arial", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.DateTimeLabel.ForeColor = System.Drawing.Color.White;
			this.DateTimeLabel.Location = new System.Drawing.Point(260, 10);
			this.DateTimeLabel.Name = "DateTimeLabel";
			this.DateTimeLabel.Size = new System.Drawing.Size(369, 24);
			this.DateTimeLabel.TabIndex = 38;
			this.DateTimeLabel.Text = "..";
			this.DateTimeLabel.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// PageLabel1
			// 
			this.PageLabel1.AutoSize = true;
			this.PageLabel1.Font = new System.Drawing.Font("Arial", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.PageLabel1.ForeColor = System.Drawing.Color.White;
			this.PageLabel1.Location = new System.Drawing.Point(110, 10);
			this.PageLabel1.Name = "PageLabel1";
			this.PageLabel1.Size = new System.Drawing.Size(86, 24);
			this.PageLabel1.TabIndex = 40;
			this.PageLabel1.Text = "Settings";
			// 
			// OutputLabel1
			// 
			this.OutputLabel1.Font = new System.Drawing.Font("Arial", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.OutputLabel1.ForeColor = System.Drawing.Color.White;
			this.OutputLabel1.Location = new System.Drawing.Point(60, 180);
			this.OutputLabel1.Name = "OutputLabel1";
			this.OutputLabel1.Size = new System.Drawing.Size(176, 24);
			this.OutputLabel1.TabIndex = 44;
			this.OutputLabel1.Text = "Output";
			this.OutputLabel1.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// ProcessingLabel1
			// 
			this.ProcessingLabel1.Font = new System.Drawing.Font("Arial", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.ProcessingLabel1.ForeColor = System.Drawing.Color.White;
			this.ProcessingLabel1.Location = new System.Drawing.Point(232, 180);
			this.ProcessingLabel1.Name = "ProcessingLabel1";
			this.ProcessingLabel1.Size = new System.Drawing.Size(176, 24);
			this.ProcessingLabel1.TabIndex = 45;
			this.ProcessingLabel1.Text = "Output";
			this.ProcessingLabel1.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// EmissivityLabel1
			// 
			this.EmissivityLabel1.Font = new System.Drawing.Font("Arial", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.EmissivityLabel1.ForeColor = System.Drawing.Color.White;
			this.EmissivityLabel1.Location = new System.Drawing.Point(404, 180);
			this.EmissivityLabel1.Name = "EmissivityLabel1";
			this.EmissivityLabel1.Size = new System.Drawing.Size(176, 24);
			this.EmissivityLabel1.TabIndex = 46;
			this.EmissivityLabel1.Text = "Emissivity &&";
			this.EmissivityLabel1.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// ProcessingLabel2
			// 
			this.ProcessingLabel2.Font = new System.Drawing.Font("Arial", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.ProcessingLabel2.ForeColor = System.Drawing.Color.White;
			this.ProcessingLabel2.Location = new System.Drawing.Point(232, 206);
			this.ProcessingLabel2.Name = "ProcessingLabel2";
			this.ProcessingLabel2.Size = new System.Drawing.Size(176, 24);
			this.ProcessingLabel2.TabIndex = 47;
			this.ProcessingLabel2.Text = "Processing";
			this.ProcessingLabel2.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// EmissivityLabel2
			// 
			this.EmissivityLabel2.Font = new System.Drawing.Font("Arial", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.EmissivityLabel2.ForeColor = System.Drawing.Color.White;
			this.EmissivityLabel2.Location = new System.Drawing.Point(404, 206);
			this.EmissivityLabel2.Name = "EmissivityLabel2";
			this.EmissivityLabel2.Size = new System.Drawing.Size(176, 24);
			this.EmissivityLabel2.TabIndex = 48;
			this.EmissivityLabel2.Text = "Compensation";
			this.EmissivityLabel2.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// OutputLabel2
			// 
			this.OutputLabel2.Font = new System.Drawing.Font("Arial", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.OutputLabel2.ForeColor = System.Drawing.Color.White;
			this.OutputLabel2.Location = new System.Drawing.Point(60, 206);
			this.OutputLabel2.Name = "OutputLabel2";
			this.OutputLabel2.Size = new System.Drawing.Size(176, 24);
			this.OutputLabel2.TabIndex = 49;
			this.OutputLabel2.Text = "Range";
			this.OutputLabel2.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// DataLoggingButton
			// 
			this.DataLoggingButton.Image_ButtonDisabled = null;
			this.DataLoggingButton.Image_ButtonDown = global::PelbeDex.Properties.Resources.b152_logging_p;
			this.DataLoggingButton.Image_ButtonUp = global::PelbeDex.Properties.Resources.b152_logging;
			this.DataLoggingButton.Location = new System.Drawing.Point(282, 270);
			this.DataLoggingButton.Margin = new System.Windows.Forms.Padding(8, 7, 8, 7);
			this.DataLoggingButton.Name = "DataLoggingButton";
			this.DataLoggingButton.Size = new System.Drawing.Size(76, 76);
			this.DataLoggingButton.TabIndex = 4;
			this.DataLoggingButton.Click += new System.EventHandler(this.DataLoggingButton_Click);
			// 
			// EmissivityButton
			// 
			this.EmissivityButton.Image_ButtonDisabled = null;
			this.EmissivityButton.Image_ButtonDown = global::PelbeDex.Properties.Resources.b152_emissivity_p;
			this.EmissivityButton.Image_ButtonUp = global::PelbeDex.Properties.Resources.b152_emissivity;
			this.EmissivityButton.Location = new System.Drawing.Point(454, 100);
			this.EmissivityButton.Margin = new System.Windows.Forms.Padding(8, 7, 8, 7);
			this.EmissivityButton.Name = "EmissivityButton";
			this.EmissivityButton.Size = new System.Drawing.Size(76, 76);
			this.EmissivityButton.TabIndex = 2;
			this.EmissivityButton.Click += new System.EventHandler(this.EmissivityButton_Click);
			// 
			// ProcessingButton
			// 
			this.ProcessingButton.Image_ButtonDisabled = null;
			this.ProcessingButton.Image_ButtonDown = global::PelbeDex.Properties.Resources.b152_processing_p;
			this.ProcessingButton.Image_ButtonUp = global::PelbeDex.Properties.Resources.b152_processing;
			this.ProcessingButton.Location = new System.Drawing.Point(282, 100);
			this.ProcessingButton.Margin = new System.Windows.Forms.Padding(8, 7, 8, 7);
			this.ProcessingButton.Name = "ProcessingButton";
			this.ProcessingButton.Size = new System.Drawing.Size(76, 76);
			this.ProcessingButton.TabIndex = 1;
			this.ProcessingButton.Click += new System.EventHandler(this.ProcessingButton_Click);
			// 
			// OutputButton
			// 
			this.OutputButton.Image_ButtonDisabled = null;
			this.OutputButton.Image_ButtonDown = global::PelbeDex.Properties.Resources.b152_ma_p;
			this.OutputButton.Image_ButtonUp = global::PelbeDex.Properties.Resources.b152_ma;
			this.OutputButton.Location = new System.Drawing.Point(110, 100);
			this.OutputButton.Margin = new System.Windows.Forms.Padding(8, 7, 8, 7);
			this.OutputButton.Name = "OutputButton";
			this.OutputButton.Size = new System.Drawing.Size(76, 76);
			this.OutputButton.TabIndex = 0;
			this.OutputButton.Click += new System.EventHandler(this.OutputButton_Click);
			// 
			// PageLogo
			// 
			this.PageLogo.Image =  global::PelbeDex.Properties.Resources.b152_settings;
			this.PageLogo.Location = new System.Drawing.Point(10, 10);
			this.PageLogo.Name = "PageLogo";
			this.PageLogo.Size = new System.Drawing.Size(76, 76);
			this.PageLogo.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.PageLogo.TabIndex = 39;
			this.PageLogo.TabStop = false;
			// 
			// ExitButton
			// 
			this.ExitButton.Image_ButtonDisabled = null;
			this.ExitButton.Image_ButtonDown = global::PelbeDex.Properties.Resources.b152_exit_p;
			this.ExitButton.Image_ButtonUp = global::PelbeDex.Properties.Resources.b152_exit;
			this.ExitButton.Location = new System.Drawing.Point(552, 400);
			this.ExitButton.Margin = new System.Windows.Forms.Padding(8, 7, 8, 7);
			this.ExitButton.Name = "ExitButton";
			this.ExitButton.Size = new System.Drawing.Size(76, 76);
			this.ExitButton.TabIndex = 6;
			this.ExitButton.Click += new System.EventHandler(this.ExitButton_Click);
			// 
			// DataLoggingLabel
			// 
			this.DataLoggingLabel.Font = new System.Drawing.Font("Arial", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.DataLoggingLabel.ForeColor = System.Drawing.Color.White;
			this.DataLoggingLabel.Location = new System.Drawing.Point(232, 350);
			this.DataLoggingLabel.Name = "DataLoggingLabel";
			this.DataLoggingLabel.Size = new System.Drawing.Size(176, 24);
			this.DataLoggingLabel.TabIndex = 55;
			this.DataLoggingLabel.Text = "Data Logging";
			this.DataLoggingLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// CalibrationButton
			// 
			this.CalibrationButton.Image_ButtonDisabled = null;
			this.CalibrationButton.Image_ButtonDown = global::PelbeDex.Properties.Resources.b152_processing_p;
			this.CalibrationButton.Image_ButtonUp = global::PelbeDex.Properties.Resources.b152_processing;
			this.CalibrationButton.Location = new System.Drawing.Point(454, 270);
			this.CalibrationButton.Margin = new System.Windows.Forms.Padding(8, 7, 8, 7);
			this.CalibrationButton.Name = "CalibrationButton";
			this.CalibrationButton.Size = new System.Drawing.Size(76, 76);
			this.CalibrationButton.TabIndex = 5;
			this.CalibrationButton.Click += new System.EventHandler(this.CalibrationButton_Click);
			// 
			// CalibrationLabel
			// 
			this.CalibrationLabel.Font = new System.Drawing.Font("Arial", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.CalibrationLabel.ForeColor = System.Drawing.Color.White;
			this.CalibrationLabel.Location = new System.Drawing.Point(404, 350);
			this.CalibrationLabel.Name = "CalibrationLabel";
			this.CalibrationLabel.Size = new System.Drawing.Size(176, 24);
			this.CalibrationLabel.TabIndex = 61;
			this.CalibrationLabel.Text = "Calibration";
			this.CalibrationLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// ModbusButton
			// 
			this.ModbusButton.Image_ButtonDisabled = null;
			this.ModbusButton.Image_ButtonDown = global::PelbeDex.Properties.Resources.b152_ma_p;
			this.ModbusButton.Image_ButtonUp = global::PelbeDex.Properties.Resources.b152_ma;
			this.ModbusButton.Location = new System.Drawing.Point(110, 270);
			this.ModbusButton.Margin = new System.Windows.Forms.Padding(8, 7, 8, 7);
			this.ModbusButton.Name = "ModbusButton";
			this.ModbusButton.Size = new System.Drawing.Size(76, 76);
			this.ModbusButton.TabIndex = 3;
			this.ModbusButton.Click += new System.EventHandler(this.ModbusButton_Click);
			// 
			// ModbusLabel
			// 
			this.ModbusLabel.Font = new System.Drawing.Font("Arial", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.ModbusLabel.ForeColor = System.Drawing.Color.White;
			this.ModbusLabel.Location = new System.Drawing.Point(60, 350);
			this.ModbusLabel.Name = "ModbusLabel";
			this.ModbusLabel.Size = new System.Drawing.Size(176, 24);
			this.ModbusLabel.TabIndex = 63;
			this.ModbusLabel.Text = "Modbus Address";
			this.ModbusLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// Panel_Settings
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.BackColor = System.Drawing.Color.Black;
			this.Controls.Add(this.ModbusLabel);
			this.Controls.Add(this.ModbusButton);
			this.Controls.Add(this.CalibrationLabel);
			this.Controls.Add(this.CalibrationButton);
			this.Controls.Add(this.DataLoggingButton);
			this.Controls.Add(this.DataLoggingLabel);
			this.Controls.Add(this.OutputLabel2);
			this.Controls.Add(this.EmissivityLabel2);
			this.Controls.Add(this.ProcessingLabel2);
			this.Controls.Add(this.EmissivityLabel1);
			this.Controls.Add(this.ProcessingLabel1);
			this.Controls.Add(this.OutputLabel1);
			this.Controls.Add(this.EmissivityButton);
			this.Controls.Add(this.ProcessingButton);
			this.Controls.Add(this.OutputButton);
			this.Controls.Add(this.PageLabel1);
			this.Controls.Add(this.PageLogo);
			this.Controls.Add(this.DateTimeLabel);
			this.Controls.Add(this.ExitButton);
			this.Name = "Panel_Settings";
			this.Size = new System.Drawing.Size(640, 480);
			((System.ComponentModel.ISupportInitialize)(this.PageLogo)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
		#endregion
	}
}
